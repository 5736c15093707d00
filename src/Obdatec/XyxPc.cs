/*
 * Cross-promotion off Android: there is no platform to list items, so every pool is empty and
 * promotion slots stay hidden.
 */
namespace Obdatec
{
    class XyxPc : XyxBase
    {
    }
}

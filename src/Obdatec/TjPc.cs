/*
 * Analytics off Android: there is no analytics service, so the events go nowhere (GameTJ logs
 * each one).
 */
namespace Obdatec
{
    class TjPc : TjBase
    {
    }
}

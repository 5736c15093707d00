/*
 * Payment platform off Android: there is none, so nothing is paid, there is no more-games page
 * and no platform exit screen (the game shows its own exit panel).
 */
namespace Obdatec
{
    class PayPc : PayBase
    {
    }
}

/*
 * What every platform manager offers: init, which installs the implementation for the platform
 * the game runs on.
 */
namespace Obdatec.Extend
{
    public interface SingletonInterface<T>
    {
        void init();
    }
}

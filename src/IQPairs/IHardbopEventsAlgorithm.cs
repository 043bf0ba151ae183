/*
 * Contract for registering and removing hardbop event handlers, each paired with a Guid.
 */
namespace Agilent.SAPhysics.IQPairs
{

    public interface IHardbopEventsAlgorithm
    {
        void AddHardbopEventHandler(HardbopEventHandler d, System.Guid guid);
        void RemoveHardbopEventHandler(HardbopEventHandler d, System.Guid guid);
    }

}

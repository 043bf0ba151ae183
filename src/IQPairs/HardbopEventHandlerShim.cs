/*
 * Wraps a HardbopEventHandler in an object derived from PhysicsResultShim1 and returns a delegate
 * bound to that object's forwarding method, which calls the wrapped handler with the same ref
 * sender and outputs.
 */
using Agilent.Physics;

namespace Agilent.SAPhysics.IQPairs {
    public class HardbopEventHandlerShim : PhysicsResultShim1
    {
        private HardbopEventHandler m_HardbopEvent;

        private HardbopEventHandlerShim( HardbopEventHandler hardbopEvent )
        {
            m_HardbopEvent += hardbopEvent;
        }

        public void HardbopEventShim(ref FeldsparHardbopControl sender, 
											   object outputs )
        {
            m_HardbopEvent(ref sender, outputs);
        }

        // ------- Create
        public static HardbopEventHandler Create(HardbopEventHandler target)
        {
            return new HardbopEventHandler(new HardbopEventHandlerShim(target).HardbopEventShim);
        }
    }
}

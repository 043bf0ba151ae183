/*
 * Contract for adding and removing three kinds of handlers, for completion, triggered and
 * wait-for-trigger, each call carrying a Guid; triggered handlers use the standard
 * System.EventHandler.
 */
using System;
using Agilent.Physics;


namespace Agilent.SAPhysics.ListSequence
{

    public interface IListSequenceEventsAlgorithm
    {
        void AddCompleteEventHandler(CompleteEventHandler d, System.Guid guid);
        void RemoveCompleteEventHandler(CompleteEventHandler d, System.Guid guid);
        void AddTriggeredEventHandler(System.EventHandler d, System.Guid guid);
        void RemoveTriggeredEventHandler(System.EventHandler d, System.Guid guid);        
        void AddWaitForTriggerEventHandler(WaitForTriggerEventHandler d, System.Guid guid);
        void RemoveWaitForTriggerEventHandler(WaitForTriggerEventHandler d, System.Guid guid);
    }
}

/*
 * Contract for adding and removing this namespace's CompleteEventHandler handlers, each with a
 * Guid.
 */
using System;

namespace Agilent.SAPhysics.WBDIFFpgaControl
{

    public interface IWBDIFFpgaControlEventsAlgorithm {
        void AddCompleteEventHandler( CompleteEventHandler d, System.Guid guid );
        void RemoveCompleteEventHandler( CompleteEventHandler d, System.Guid guid );
    }
}

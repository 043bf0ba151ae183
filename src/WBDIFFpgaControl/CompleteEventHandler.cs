namespace Agilent.SAPhysics.WBDIFFpgaControl
{
    using System;

    /// <summary>
    /// This is done instead of using EventHandler so that other clients can
    /// map Interface events to their own event types.
    /// </summary>
    public delegate void CompleteEventHandler(object sender, object outputs);
}

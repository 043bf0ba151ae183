namespace Agilent.SAPhysics.ListSequence
{
    /// <summary>
    /// Raised while a list sequence waits for its trigger.
    /// </summary>
    public delegate void WaitForTriggerEventHandler(object sender, object outputs);
}

/*
 * Drives one hardware cycle of a FeldsparHardbopControl from start to finish. Settings are staged
 * in NewState and a few are written to CurrentState. Two stage handlers are subscribed through
 * HardbopEventHandlerShim.Create, and then OnHardbopEvent is raised once for every
 * HardbopEventType. After each stage it prints whether that stage has a subscriber, along with the
 * CallAgain and DoApply outputs. At the end it prints the staged table and the register accesses
 * queued by the LateConfigure handler.
 */
using System;
using System.Collections;
using Agilent.SAPhysics.IQPairs;
using Holder = Agilent.SAPhysics.IQPairs.FeldsparHardbopStateHolder;

namespace Example
{
    /// <summary>
    /// Stages receiver settings, subscribes two stage handlers and runs one hardware cycle.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            FeldsparHardbopControl control = new FeldsparHardbopControl();

            Holder staged = control.NewState;
            staged.Options = Holder.FeldsparReceiverOptionsEnum.Hardbop;
            staged.AuxiliaryMuxConnections = Holder.FeldsparMuxConnectionsEnum.FromAdc_ToFeldA
                                           | Holder.FeldsparMuxConnectionsEnum.FromFeldB_ToExt1;
            staged.SyncMode = Holder.FeldsparSyncModesEnum.Master;
            staged.SyncScope = Holder.FeldsparSyncScopesEnum.Instrument;
            staged.MultiCaptureMode = true;

            // CurrentState is a separate table from NewState, so these writes leave the staged
            // Options and SyncMode as set above.
            control.CurrentState.Options = Holder.FeldsparReceiverOptionsEnum.None;
            control.CurrentState.SyncMode = Holder.FeldsparSyncModesEnum.Slave;

            // The indexer accepts only channels 0 and 1; any other index throws
            // IndexOutOfRangeException.
            FeldsparReceiverChannel channel = control.NewState.Channel[1];
            Console.WriteLine("Addressed receiver channel 1: {0}", channel != null);

            control.LateConfigureEvent += HardbopEventHandlerShim.Create(
                delegate (ref FeldsparHardbopControl sender, object outputs)
                {
                    // The copy of the control handed to the handler may carry no list yet, so one
                    // is created before the write is queued.
                    if (sender.RegisterReadWriteAddressValuePairs == null)
                        sender.RegisterReadWriteAddressValuePairs = new ArrayList();
                    FeldsparHardbopControl.RegisterAddressValueSpec write;
                    write.Address = 0x1040;
                    write.Value = 0x3;
                    write.RegisterWrite = true;
                    sender.RegisterReadWriteAddressValuePairs.Add(write);
                    sender.DoApply = true;
                });
            control.VerifyTriggerEvent += HardbopEventHandlerShim.Create(
                delegate (ref FeldsparHardbopControl sender, object outputs)
                {
                    sender.CallAgain = true;
                });

            // Enum.GetValues lists the stages sorted by their underlying values, so the handlers
            // run in that order. Stages with no subscriber are still raised and leave the outputs
            // as they were.
            foreach (FeldsparHardbopControl.HardbopEventType stage in Enum.GetValues(typeof(FeldsparHardbopControl.HardbopEventType)))
            {
                control.OnHardbopEvent(stage);
                Console.WriteLine("{0,-15} subscribed={1,-5} callAgain={2,-5} doApply={3}",
                    stage, control.IsSubscribed(stage), control.CallAgain, control.DoApply);
            }

            Console.WriteLine("Staged settings:");
            // The five settings staged above are the only entries, since neither handler writes to
            // NewState.
            foreach (DictionaryEntry entry in control.NewStateTable)
                Console.WriteLine("  {0} = {1}", entry.Key, entry.Value);

            Console.WriteLine("Register accesses:");
            // The list is non-null here only because the LateConfigure handler created or reused
            // it.
            foreach (FeldsparHardbopControl.RegisterAddressValueSpec spec in control.RegisterReadWriteAddressValuePairs)
                Console.WriteLine("  {0} 0x{1:X} = 0x{2:X}", spec.RegisterWrite ? "write" : "read", spec.Address, spec.Value);
        }
    }
}

/*
 * Checks how OnHardbopEvent dispatches one stage at a time. A handler runs only for the stage it
 * subscribed to and receives that stage as its outputs argument, whether it was wrapped by
 * CreateHandler or by HardbopEventHandlerShim.Create. The handler works on a copy of the control
 * passed by ref. Afterwards only NewState, CallAgain, DoApply and the register list are taken
 * back, read from whatever object the ref then points at. Outputs are reset only when the raised
 * stage has a subscriber, and a handler's exception is traced and rethrown with nothing taken
 * back.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using Agilent.SAPhysics.IQPairs;
using Xunit;
using Stage = Agilent.SAPhysics.IQPairs.FeldsparHardbopControl.HardbopEventType;
using Holder = Agilent.SAPhysics.IQPairs.FeldsparHardbopStateHolder;

namespace SAPhysics.Tests
{
    public class EventTests
    {
        [Fact]
        public void WrappedHandlersRunForTheirOwnStageOnly()
        {
            var calls = new ArrayList();
            var control = new FeldsparHardbopControl();
            control.EarlyConfigureEvent += FeldsparHardbopControl.CreateHandler((ref FeldsparHardbopControl s, object o) => calls.Add(o));
            control.DataEvent += HardbopEventHandlerShim.Create((ref FeldsparHardbopControl s, object o) => calls.Add(o));

            foreach (Stage stage in Enum.GetValues(typeof(Stage)))
                control.OnHardbopEvent(stage);

            // Each handler records its outputs argument, so the recorded values show both which
            // stages fired and that the stage itself is passed as outputs.
            Assert.Equal(new object[] { Stage.EarlyConfigure, Stage.Data }, calls.ToArray());
            Assert.True(control.IsSubscribed(Stage.EarlyConfigure));
            Assert.True(control.IsSubscribed(Stage.Data));
            Assert.False(control.IsSubscribed(Stage.PostAcquire));
        }

        [Fact]
        public void OnlyTheOutputsComeBackFromTheWorkingCopy()
        {
            var control = new FeldsparHardbopControl();
            control.PreAlignEvent += (ref FeldsparHardbopControl s, object o) =>
            {
                s.NewState.SyncMode = Holder.FeldsparSyncModesEnum.Master;
                // This write to CurrentState goes to the working copy and is expected to be
                // dropped, as the empty table asserted below shows.
                s.CurrentState.SyncMode = Holder.FeldsparSyncModesEnum.Master;
                s.CallAgain = true;
                s.DoApply = true;
                s.RegisterReadWriteAddressValuePairs = new ArrayList { new FeldsparHardbopControl.RegisterAddressValueSpec() };
            };

            control.OnHardbopEvent(Stage.PreAlign);

            Assert.Equal(Holder.FeldsparSyncModesEnum.Master, control.NewState.SyncMode);
            Assert.Empty(control.CurrentStateTable);
            Assert.True(control.CallAgain);
            Assert.True(control.DoApply);
            Assert.Single(control.RegisterReadWriteAddressValuePairs);
        }

        [Fact]
        public void OutputsAreReadFromAReplacedWorkingCopy()
        {
            var control = new FeldsparHardbopControl();
            control.NewState.MultiCaptureMode = true;
            var replacement = new FeldsparHardbopControl { CallAgain = true, DoApply = true, RegisterReadWriteAddressValuePairs = new ArrayList() };
            // Assigning through the ref parameter swaps the whole working copy. The assertions
            // check that the control then shares the replacement's table and list instances rather
            // than copies of them.
            control.SetupTriggerEvent += (ref FeldsparHardbopControl s, object o) => s = replacement;

            control.OnHardbopEvent(Stage.SetupTrigger);

            Assert.Same(replacement.NewStateTable, control.NewStateTable);
            Assert.Same(replacement.RegisterReadWriteAddressValuePairs, control.RegisterReadWriteAddressValuePairs);
            Assert.True(control.CallAgain);
            Assert.True(control.DoApply);
        }

        [Fact]
        public void OutputsAreClearedOnlyWhenASubscriberRuns()
        {
            var control = new FeldsparHardbopControl { CallAgain = true, DoApply = true };
            control.ArmTriggerEvent += (ref FeldsparHardbopControl s, object o) => { };

            // VerifyTrigger has no subscriber here, so both flags keep their preset true values.
            control.OnHardbopEvent(Stage.VerifyTrigger);
            Assert.True(control.CallAgain);
            Assert.True(control.DoApply);

            // The ArmTrigger handler sets nothing, yet both flags end false, so they are cleared
            // before a subscriber runs.
            control.OnHardbopEvent(Stage.ArmTrigger);
            Assert.False(control.CallAgain);
            Assert.False(control.DoApply);
        }

        [Fact]
        public void AThrowingHandlerIsTracedAndPassedOnWithNothingCopiedBack()
        {
            var trace = new StringWriter();
            var listener = new TextWriterTraceListener(trace);
            var control = new FeldsparHardbopControl();
            control.DoneWithHwEvent += (ref FeldsparHardbopControl s, object o) =>
            {
                s.NewState.MultiCaptureMode = true;
                s.DoApply = true;
                throw new InvalidOperationException("register bus timeout");
            };

            // Trace.Listeners is process-wide, so the listener is removed in finally to keep this
            // capture out of other tests even when the assertion fails.
            Trace.Listeners.Add(listener);
            try
            {
                Assert.Throws<InvalidOperationException>(() => control.OnHardbopEvent(Stage.DoneWithHw));
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            Assert.Contains("Got exception: register bus timeout", trace.ToString());
            // The handler set DoApply and a NewState value before throwing; neither reaches the
            // control.
            Assert.False(control.DoApply);
            Assert.Empty(control.NewStateTable);
        }
    }
}

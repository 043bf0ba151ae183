/*
 * Checks that FeldsparHardbopControl survives serialization, both through BinaryFormatter and
 * through GetObjectData with the serialization constructor called directly. Filled sets every
 * state table and output to a non-default value. ReadWithout drops one entry from the written
 * SerializationInfo to mimic a stream that lacks that field. The tests show that fields are read
 * in groups: a missing m_DataBuffer resets DataBuffer, CallAgain, ReadChannel and the register
 * list. A missing m_DoApply affects only DoApply, and a missing m_CurrentState cannot be read at
 * all.
 */
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Agilent.SAPhysics.IQPairs;
using Xunit;
using Holder = Agilent.SAPhysics.IQPairs.FeldsparHardbopStateHolder;

namespace SAPhysics.Tests
{
    public class SerializationTests
    {
        static FeldsparHardbopControl Filled()
        {
            var control = new FeldsparHardbopControl();
            control.NewState.SyncMode = Holder.FeldsparSyncModesEnum.Master;
            control.CurrentState.Options = Holder.FeldsparReceiverOptionsEnum.BypassInputFilter;
            control.DataBuffer = new[] { 1.5, -2.0 };
            control.CallAgain = true;
            control.ReadChannel = 1;
            control.DoApply = true;
            control.RegisterReadWriteAddressValuePairs = new ArrayList {
                new FeldsparHardbopControl.RegisterAddressValueSpec { Address = 0x40, Value = 7, RegisterWrite = true } };
            return control;
        }

        // What GetObjectData writes, less the one key that an older stream lacks.
        static FeldsparHardbopControl ReadWithout(string missingKey)
        {
            // Entries are named FeldsparHardbopControl+ followed by the field name, so dropping
            // m_DoApply removes the entry FeldsparHardbopControl+m_DoApply.
            var written = new SerializationInfo(typeof(FeldsparHardbopControl), new FormatterConverter());
            Filled().GetObjectData(written, default);
            var info = new SerializationInfo(typeof(FeldsparHardbopControl), new FormatterConverter());
            foreach (SerializationEntry entry in written)
                if (entry.Name != "FeldsparHardbopControl+" + missingKey)
                    info.AddValue(entry.Name, entry.Value, entry.ObjectType);
            // The serialization constructor is called directly with a default StreamingContext, as
            // GetObjectData was above.
            return new FeldsparHardbopControl(info, default);
        }

        [Fact]
        public void BinaryFormatterRoundTripKeepsEverything()
        {
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, Filled());
            stream.Position = 0;
            var read = (FeldsparHardbopControl)new BinaryFormatter().Deserialize(stream);

            Assert.Equal(Holder.FeldsparSyncModesEnum.Master, read.NewState.SyncMode);
            Assert.Equal(Holder.FeldsparReceiverOptionsEnum.BypassInputFilter, read.CurrentState.Options);
            Assert.Equal(new[] { 1.5, -2.0 }, read.DataBuffer);
            Assert.True(read.CallAgain);
            Assert.Equal(1, read.ReadChannel);
            Assert.True(read.DoApply);
            var spec = (FeldsparHardbopControl.RegisterAddressValueSpec)Assert.Single(read.RegisterReadWriteAddressValuePairs);
            // The three fields are compared as one tuple; the 0x40u literal matches the unsigned
            // type of Address.
            Assert.Equal((0x40u, 7, true), (spec.Address, spec.Value, spec.RegisterWrite));
        }

        [Fact]
        public void StreamWithoutDataBufferResetsThatWholeGroupButKeepsDoApply()
        {
            FeldsparHardbopControl read = ReadWithout("m_DataBuffer");

            Assert.Null(read.DataBuffer);
            Assert.False(read.CallAgain);
            Assert.Equal(0, read.ReadChannel);
            Assert.Null(read.RegisterReadWriteAddressValuePairs);
            // DoApply is read outside the DataBuffer group, so it keeps its filled value true.
            Assert.True(read.DoApply);
        }

        [Fact]
        public void StreamWithoutDoApplyKeepsTheEarlierGroup()
        {
            FeldsparHardbopControl read = ReadWithout("m_DoApply");

            Assert.False(read.DoApply);
            Assert.True(read.CallAgain);
            Assert.Equal(1, read.ReadChannel);
            Assert.Single(read.RegisterReadWriteAddressValuePairs);
        }

        [Fact]
        public void StreamWithoutCurrentStateThrows()
        {
            // SerializationInfo throws SerializationException when a requested name is absent, and
            // this test expects no default to stand in for CurrentState.
            Assert.Throws<SerializationException>(() => ReadWithout("m_CurrentState"));
        }

        [Fact]
        public void SubscribedEventsAreCarriedThroughGetObjectData()
        {
            var calls = new ArrayList();
            var control = new FeldsparHardbopControl();
            // The lambdas capture calls; the delegates keep working because info is only held in
            // memory and never written to a stream.
            control.EarlyConfigureEvent += (ref FeldsparHardbopControl s, object o) => calls.Add(o);
            control.DataEvent += (ref FeldsparHardbopControl s, object o) => calls.Add(o);
            var info = new SerializationInfo(typeof(FeldsparHardbopControl), new FormatterConverter());
            control.GetObjectData(info, default);

            var read = new FeldsparHardbopControl(info, default);
            read.OnHardbopEvent(FeldsparHardbopControl.HardbopEventType.EarlyConfigure);
            read.OnHardbopEvent(FeldsparHardbopControl.HardbopEventType.Data);

            // PreAlign had no handler before and must still have none after the round trip.
            Assert.False(read.IsSubscribed(FeldsparHardbopControl.HardbopEventType.PreAlign));
            Assert.Equal(new object[] { FeldsparHardbopControl.HardbopEventType.EarlyConfigure,
                                        FeldsparHardbopControl.HardbopEventType.Data }, calls.ToArray());
        }
    }
}

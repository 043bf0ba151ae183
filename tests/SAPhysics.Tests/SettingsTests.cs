/*
 * Checks how settings are stored. Each property written through NewState or CurrentState lands as
 * one entry in that state's own table. The key comes from FeldsparHardbopContext.ToString and
 * leaves out the state, so one setting has the same key in both tables. The key tests trace the
 * length-prefixed format, ClearNewState and ClearCurrentState each empty one table, and reading a
 * setting never stored in a table throws instead of falling back. Further tests cover the two
 * valid channel indices and a clone whose tables are independent of the original's.
 */
using System;
using Agilent.SAPhysics.IQPairs;
using Xunit;
using Holder = Agilent.SAPhysics.IQPairs.FeldsparHardbopStateHolder;

namespace SAPhysics.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void EachSettingIsStoredInNewStateApartFromCurrentState()
        {
            var control = new FeldsparHardbopControl();
            // Three mux flags are combined so the round trip checks a whole bit set, not a single
            // flag.
            var mux = Holder.FeldsparMuxConnectionsEnum.FromFeldB_ToExt1
                    | Holder.FeldsparMuxConnectionsEnum.FromAdc_ToFeldA
                    | Holder.FeldsparMuxConnectionsEnum.FromDsp_ToFarb;
            Holder staged = control.NewState;
            staged.Options = Holder.FeldsparReceiverOptionsEnum.Hardbop;
            staged.AuxiliaryMuxConnections = mux;
            staged.MultiCaptureMode = true;
            staged.SyncMode = Holder.FeldsparSyncModesEnum.Master;
            staged.SyncScope = Holder.FeldsparSyncScopesEnum.Global;

            Holder read = control.NewState;
            Assert.Equal(Holder.FeldsparReceiverOptionsEnum.Hardbop, read.Options);
            Assert.Equal(mux, read.AuxiliaryMuxConnections);
            Assert.True(read.MultiCaptureMode);
            Assert.Equal(Holder.FeldsparSyncModesEnum.Master, read.SyncMode);
            Assert.Equal(Holder.FeldsparSyncScopesEnum.Global, read.SyncScope);
            // One entry per property written: five writes give five entries, none of them in
            // CurrentStateTable.
            Assert.Equal(5, control.NewStateTable.Count);
            Assert.Empty(control.CurrentStateTable);
        }

        [Fact]
        public void OneSettingHasTheSameKeyInBothTables()
        {
            var control = new FeldsparHardbopControl();
            control.NewState.SyncMode = Holder.FeldsparSyncModesEnum.Master;
            control.CurrentState.SyncMode = Holder.FeldsparSyncModesEnum.Slave;

            Assert.Equal(control.NewStateTable.Keys, control.CurrentStateTable.Keys);
            Assert.Equal(Holder.FeldsparSyncModesEnum.Master, control.NewState.SyncMode);
            Assert.Equal(Holder.FeldsparSyncModesEnum.Slave, control.CurrentState.SyncMode);
        }

        [Fact]
        public void KeyChangesWithEachNameAndTheChannelButNotWithState()
        {
            var control = new FeldsparHardbopControl();
            Func<string, string, string, int, FeldsparHardbopContext> make = (c, i, p, ch) =>
                new FeldsparHardbopContext(control) { ClassName = c, InstanceName = i, PropertyName = p, Channel = ch };
            // With ClassName Receiver, an empty InstanceName, PropertyName Options and channel 0,
            // the key is 8:Receiver|0:|7:Options|0.
            string key = make("Receiver", "", "Options", 0).ToString();
            var staged = make("Receiver", "", "Options", 0);
            staged.State = FeldsparHardbopContext.StateType.New;

            Assert.Equal(key, staged.ToString());
            Assert.NotEqual(key, make("Receiver", "", "Options", 1).ToString());
            // The same letters split differently give 7:Receive|0:|8:rOptions|0, which the length
            // prefixes keep apart from the key above.
            Assert.NotEqual(key, make("Receive", "", "rOptions", 0).ToString());
            Assert.NotEqual(key, make("Receiver", "", "SyncMode", 0).ToString());
            // A null name prints no length, giving 8:Receiver|:|7:Options|0, so a null name and an
            // empty name produce different keys.
            Assert.NotEqual(key, make("Receiver", null, "Options", 0).ToString());
            // A name moved from one slot to the other gives 8:Receiver|1:x|0:|0 against
            // 8:Receiver|0:|1:x|0.
            Assert.NotEqual(make("Receiver", "x", "", 0).ToString(), make("Receiver", "", "x", 0).ToString());
        }

        [Fact]
        public void ClearEmptiesOnlyItsOwnTable()
        {
            var control = new FeldsparHardbopControl();
            control.NewState.MultiCaptureMode = true;
            control.CurrentState.MultiCaptureMode = false;

            control.ClearNewState();
            Assert.Empty(control.NewStateTable);
            Assert.False(control.CurrentState.MultiCaptureMode);

            control.NewState.MultiCaptureMode = true;
            control.ClearCurrentState();
            Assert.Empty(control.CurrentStateTable);
            Assert.True(control.NewState.MultiCaptureMode);
        }

        [Fact]
        public void ReadingASettingNeverStoredThrows()
        {
            var control = new FeldsparHardbopControl();
            control.CurrentState.Options = Holder.FeldsparReceiverOptionsEnum.BypassFeldspar;

            // Options was stored only in CurrentState, so the NewState read finds no entry and
            // throws.
            Assert.Throws<NullReferenceException>(() => control.NewState.Options);
        }

    }

    public class ChannelTests
    {
        [Fact]
        public void OnlyChannelsZeroAndOneExist()
        {
            var channels = new FeldsparHardbopControl().NewState.Channel;

            Assert.NotNull(channels[0]);
            Assert.NotNull(channels[1]);
            Assert.Throws<IndexOutOfRangeException>(() => channels[2]);
            Assert.Throws<IndexOutOfRangeException>(() => channels[-1]);
        }

    }

    public class CloneTests
    {
        [Fact]
        public void CloneTablesAreApartFromTheOriginal()
        {
            var control = new FeldsparHardbopControl();
            control.NewState.SyncScope = Holder.FeldsparSyncScopesEnum.Local;

            FeldsparHardbopControl clone = control.Clone();
            clone.NewState.SyncScope = Holder.FeldsparSyncScopesEnum.Instrument;
            clone.CurrentState.SyncScope = Holder.FeldsparSyncScopesEnum.Global;

            Assert.Equal(Holder.FeldsparSyncScopesEnum.Local, control.NewState.SyncScope);
            // The clone also wrote to CurrentState, yet the original's table stays empty.
            Assert.Empty(control.CurrentStateTable);
        }
    }
}

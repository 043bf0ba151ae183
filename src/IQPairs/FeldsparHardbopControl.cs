/*
 * Keeps two keyed value tables, current and new, plus acquisition fields, and raises one of ten
 * phase events to subscribers. OnHardbopEvent gives the phase's subscribers a clone with CallAgain
 * and DoApply cleared, then copies the new table, CallAgain, the register pairs and DoApply back
 * from it. FeldsparHardbopStateHolder and FeldsparReceiverChannelIndexer fill in a
 * FeldsparHardbopContext bound to this control, and GetValue and SetValue use the context's string
 * form as the key and its State to pick the table. Tables, handlers and fields are serialized
 * under fixed names, and deserialization falls back to defaults when the later fields are absent.
 */
using System;
using System.Diagnostics;
using System.Collections;

namespace Agilent.SAPhysics.IQPairs {
    /// <summary>
    /// sender is passed by ref, so a subscriber may substitute another control, and OnHardbopEvent
    /// reads its outputs from whatever instance the reference holds afterwards; OnHardbopEvent
    /// passes the boxed HardbopEventType as outputs.
    /// </summary>
    public delegate void HardbopEventHandler(ref FeldsparHardbopControl sender, object outputs);

    [Serializable]
    public class FeldsparHardbopControl : System.Runtime.Serialization.ISerializable 
    {
        /// <summary>
        /// Each value selects one event in both OnHardbopEvent and IsSubscribed, so a new value
        /// needs a case in both switches to be dispatched or reported.
        /// </summary>
        public enum HardbopEventType
        {
            EarlyConfigure, 
            LateConfigure, 
            PreAlign, 
            SetupTrigger, 
            ArmTrigger, 
            VerifyTrigger, 
            AutoRetrieval, 
            PostAcquire, 
            DoneWithHw, 
            Data
        }

        [Serializable]
        public struct RegisterAddressValueSpec
        {
            public uint Address;
            public int Value;
            public bool RegisterWrite;
        }

        /// <summary>
        /// Each event's delegate is written out by GetObjectData and read back on deserialization,
        /// so serializing the control also serializes the objects its subscribers are bound to.
        /// </summary>
        public event HardbopEventHandler EarlyConfigureEvent;
        public event HardbopEventHandler LateConfigureEvent;
        public event HardbopEventHandler PreAlignEvent;
        public event HardbopEventHandler SetupTriggerEvent;
        public event HardbopEventHandler ArmTriggerEvent;
        public event HardbopEventHandler VerifyTriggerEvent;
        public event HardbopEventHandler AutoRetrievalEvent;
        public event HardbopEventHandler PostAcquireEvent;
        public event HardbopEventHandler DoneWithHwEvent;
        public event HardbopEventHandler DataEvent;

        /// <summary>
        /// A new control starts with empty tables; DataBuffer and the register list stay null and
        /// ReadChannel is 0 until set.
        /// </summary>
        public FeldsparHardbopControl() 
        {
            m_CurrentState = new Hashtable();
            m_NewState = new Hashtable();
            m_CallAgain = false;
            m_DoApply = false;
        }

        /// <summary>
        /// Called by the formatter. The two tables and the first nine handlers are read with no
        /// fallback, so a stream lacking any of them fails with a SerializationException.
        /// </summary>
        public FeldsparHardbopControl(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // In a real way, these should be fatal as without serializing these we don't know which hardware we're talking to.
            // Use the "try" blocks so these hardware strings can be versioned.

            m_CurrentState = (Hashtable)info.GetValue("FeldsparHardbopControl+m_CurrentState", typeof(Hashtable));
            m_NewState = (Hashtable)info.GetValue("FeldsparHardbopControl+m_NewState", typeof(Hashtable));

            this.EarlyConfigureEvent = (HardbopEventHandler)info.GetValue("FeldsparHardbopControl+EarlyConfigureEvent", typeof(HardbopEventHandler));
            this.LateConfigureEvent = (HardbopEventHandler)info.GetValue("FeldsparHardbopControl+LateConfigureEvent", typeof(HardbopEventHandler));
            this.PreAlignEvent = (HardbopEventHandler)info.GetValue("FeldsparHardbopControl+PreAlignEvent", typeof(HardbopEventHandler));
            this.SetupTriggerEvent = (HardbopEventHandler)info.GetValue("FeldsparHardbopControl+SetupTriggerEvent", typeof(HardbopEventHandler));
            this.ArmTriggerEvent = (HardbopEventHandler)info.GetValue("FeldsparHardbopControl+ArmTriggerEvent", typeof(HardbopEventHandler));
            this.VerifyTriggerEvent = (HardbopEventHandler)info.GetValue("FeldsparHardbopControl+VerifyTriggerEvent", typeof(HardbopEventHandler));
            this.AutoRetrievalEvent = (HardbopEventHandler)info.GetValue("FeldsparHardbopControl+AutoRetrievalEvent", typeof(HardbopEventHandler));
            this.PostAcquireEvent = (HardbopEventHandler)info.GetValue("FeldsparHardbopControl+PostAcquireEvent", typeof(HardbopEventHandler));
            this.DoneWithHwEvent = (HardbopEventHandler)info.GetValue("FeldsparHardbopControl+DoneWithHwEvent", typeof(HardbopEventHandler));
                        
            // The five values in this block fall back together: if any one is absent, all five are
            // reset, so a stream holding m_DataBuffer but not DataEvent still ends with
            // m_DataBuffer null.
            try
            {
                m_DataBuffer = (double[])info.GetValue("FeldsparHardbopControl+m_DataBuffer", typeof(double[]));
                m_CallAgain = (bool)info.GetValue("FeldsparHardbopControl+m_CallAgain", typeof(bool));
                m_ReadChannel = (int)info.GetValue("FeldsparHardbopControl+m_ReadChannel", typeof(int));
                m_RegisterReadWriteAddressValuePairs = (ArrayList)info.GetValue("FeldsparHardbopControl+m_RegisterReadWriteAddressValuePairs", typeof(ArrayList));
                this.DataEvent = (HardbopEventHandler)info.GetValue("FeldsparHardbopControl+DataEvent", typeof(HardbopEventHandler));
            } 
            catch
            {
                m_DataBuffer = null;
                m_CallAgain = false;
                m_ReadChannel = 0;
                m_RegisterReadWriteAddressValuePairs = null;
                this.DataEvent = null;
            }

            // m_DoApply is read in its own block so that a stream lacking only this value keeps
            // the five values restored above.
            try
            {
                m_DoApply = (bool)info.GetValue("FeldsparHardbopControl+m_DoApply", typeof(bool));
            }
            catch
            {
                m_DoApply = false;
            }
        }

        // This is the other essential method for implementing ISerializable.
        // It returns all of the data stored on the object.
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Entry names must match the ones the serialization constructor reads; null handlers,
            // buffers and lists are stored as null values.
            info.AddValue("FeldsparHardbopControl+m_CurrentState", m_CurrentState);
            info.AddValue("FeldsparHardbopControl+m_NewState", m_NewState);
            info.AddValue("FeldsparHardbopControl+EarlyConfigureEvent", this.EarlyConfigureEvent);
            info.AddValue("FeldsparHardbopControl+LateConfigureEvent", this.LateConfigureEvent);
            info.AddValue("FeldsparHardbopControl+PreAlignEvent", this.PreAlignEvent);
            info.AddValue("FeldsparHardbopControl+SetupTriggerEvent", this.SetupTriggerEvent);
            info.AddValue("FeldsparHardbopControl+ArmTriggerEvent", this.ArmTriggerEvent);
            info.AddValue("FeldsparHardbopControl+VerifyTriggerEvent", this.VerifyTriggerEvent);
            info.AddValue("FeldsparHardbopControl+AutoRetrievalEvent", this.AutoRetrievalEvent);
            info.AddValue("FeldsparHardbopControl+PostAcquireEvent", this.PostAcquireEvent);
            info.AddValue("FeldsparHardbopControl+DoneWithHwEvent", this.DoneWithHwEvent);
            info.AddValue("FeldsparHardbopControl+m_DataBuffer", m_DataBuffer);
            info.AddValue("FeldsparHardbopControl+m_CallAgain", m_CallAgain);
            info.AddValue("FeldsparHardbopControl+m_ReadChannel", m_ReadChannel);
            info.AddValue("FeldsparHardbopControl+m_RegisterReadWriteAddressValuePairs", m_RegisterReadWriteAddressValuePairs);
            info.AddValue("FeldsparHardbopControl+DataEvent", this.DataEvent);
            info.AddValue("FeldsparHardbopControl+m_DoApply", m_DoApply);
        }

        // ------- CreateHandler
        public static HardbopEventHandler CreateHandler(HardbopEventHandler target) 
        {
            // The returned delegate is bound to a new shim rather than to target, so each call
            // yields a delegate unequal to any other; removing a subscription needs the very
            // delegate this returned.
            return HardbopEventHandlerShim.Create(target);
        }      

        // ------- OnHardbopEvent
        public virtual void OnHardbopEvent(HardbopEventType whichEvent)
        {
            // An enum value with no case leaves handler null, so the call does nothing.
            HardbopEventHandler handler = null;
            switch (whichEvent)
            {
                case HardbopEventType.EarlyConfigure:
                    handler = EarlyConfigureEvent;
                    break;

                case HardbopEventType.LateConfigure:
                    handler = LateConfigureEvent;
                    break;

                case HardbopEventType.PreAlign:
                    handler = PreAlignEvent;
                    break;

                case HardbopEventType.SetupTrigger:
                    handler = SetupTriggerEvent;
                    break;

                case HardbopEventType.ArmTrigger:
                    handler = ArmTriggerEvent;
                    break;

                case HardbopEventType.VerifyTrigger:
                    handler = VerifyTriggerEvent;
                    break;

                case HardbopEventType.AutoRetrieval:
                    handler = AutoRetrievalEvent;
                    break;

                case HardbopEventType.PostAcquire:
                    handler = PostAcquireEvent;
                    break;

                case HardbopEventType.DoneWithHw:
                    handler = DoneWithHwEvent;
                    break;

                case HardbopEventType.Data:
                    handler = DataEvent;
                    break;
            }


            // With no subscribers nothing is cloned or copied back, so CallAgain, DoApply and the
            // new table keep their earlier values.
            if (handler != null)
            {
                // Since we're modifying the next state of the algorithm we should reset the DoApply field
                // after we've cloned our object.
                // Finally, by cloning we don't modify the original one from which we cloned.
                FeldsparHardbopControl workingCopy = this.Clone();
                // Clearing both on the copy means a subscriber must set them on every call; for
                // example, CallAgain left true by the previous phase becomes false unless this
                // phase's subscriber sets it again.
                workingCopy.CallAgain = false;
                workingCopy.DoApply = false;

                try
                {
                    // Every subscriber runs on the same workingCopy. A throwing subscriber stops
                    // the remaining ones in the invocation list; its exception is traced and
                    // passed on to the caller, and nothing is copied back below.
                    handler(ref workingCopy, whichEvent);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(string.Format("Got exception: {0}", e.Message));
                    throw;
                }

                // Retrieve our output values.
                this.m_NewState = workingCopy.m_NewState;
                this.CallAgain = workingCopy.CallAgain;
                // Clone shares the ArrayList, so in-place edits by a subscriber already show here;
                // this line matters when a subscriber assigns a new list.
                this.RegisterReadWriteAddressValuePairs = workingCopy.RegisterReadWriteAddressValuePairs;
                this.DoApply = workingCopy.DoApply;
            }
        }

        // ------- IsSubscribed
        public bool IsSubscribed(HardbopEventType whichEvent)
        {
            // Returns true when the chosen event has at least one handler; an enum value with no
            // case returns false.
            bool isSubscribed = false;

            switch (whichEvent)
            {
                case HardbopEventType.EarlyConfigure:
                    isSubscribed = (EarlyConfigureEvent != null);
                    break;

                case HardbopEventType.LateConfigure:
                    isSubscribed = (LateConfigureEvent != null);
                    break;

                case HardbopEventType.PreAlign:
                    isSubscribed = (PreAlignEvent != null);
                    break;

                case HardbopEventType.SetupTrigger:
                    isSubscribed = (SetupTriggerEvent != null);
                    break;

                case HardbopEventType.ArmTrigger:
                    isSubscribed = (ArmTriggerEvent != null);
                    break;

                case HardbopEventType.VerifyTrigger:
                    isSubscribed = (VerifyTriggerEvent != null);
                    break;

                case HardbopEventType.AutoRetrieval:
                    isSubscribed = (AutoRetrievalEvent != null);
                    break;

                case HardbopEventType.PostAcquire:
                    isSubscribed = (PostAcquireEvent != null);
                    break;

                case HardbopEventType.DoneWithHw:
                    isSubscribed = (DoneWithHwEvent != null);
                    break;

                case HardbopEventType.Data:
                    isSubscribed = (DataEvent != null);
                    break;
            }

            return isSubscribed;
        }

        // ------- ClearCurrentState
        public void ClearCurrentState()
        {
            // Empties only the current table; the new table and the other fields are untouched.
            m_CurrentState.Clear();
        }

        // ------- ClearNewState
        public void ClearNewState()
        {
            // Empties only the new table; the current table is untouched.
            m_NewState.Clear();

        }

        /// <summary>
        /// Cleared on the working copy before each dispatch; a subscriber sets it to report back
        /// through OnHardbopEvent, which copies it here.
        /// </summary>
        public bool CallAgain
        {
            get { return m_CallAgain; }
            set { m_CallAgain = value; }
        }
        /// <summary>
        /// Like CallAgain, cleared on the working copy before each dispatch and copied back
        /// afterwards.
        /// </summary>
        public bool DoApply
        {
            get { return m_DoApply; }
            set { m_DoApply = value;  }
        }
        public double[] DataBuffer
        {
            get { return m_DataBuffer; }
            set { m_DataBuffer = value; }
        }
        public int ReadChannel
        {
            get { return m_ReadChannel; }
            set { m_ReadChannel = value; }
        }
        /// <summary>
        /// Unlike CallAgain and DoApply this is not cleared before dispatch, so a subscriber sees
        /// the list left by earlier calls, and its reference is copied back after each one.
        /// </summary>
        public ArrayList RegisterReadWriteAddressValuePairs
        {
            get { return m_RegisterReadWriteAddressValuePairs; }
            set { m_RegisterReadWriteAddressValuePairs = value; }
        }

        /// <summary>
        /// Each read builds a fresh context bound to this control and a holder on it; State is set
        /// after the holder is built, which works because the holder keeps the same context object.
        /// </summary>
        public FeldsparHardbopStateHolder CurrentState
        {
            get
            {
                FeldsparHardbopContext context = new FeldsparHardbopContext(this);
                FeldsparHardbopStateHolder state = new FeldsparHardbopStateHolder(context);
                context.State = FeldsparHardbopContext.StateType.Current;

                return state;
            }
        }

        /// <summary>
        /// Same as CurrentState but targets the new table; separate reads give holders with
        /// separate contexts.
        /// </summary>
        public FeldsparHardbopStateHolder NewState
        {
            get
            {
                FeldsparHardbopContext context = new FeldsparHardbopContext(this);
                FeldsparHardbopStateHolder state = new FeldsparHardbopStateHolder(context);
                context.State = FeldsparHardbopContext.StateType.New;

                return state;
            }
        }

        /// <summary>
        /// Exposes the live table, not a copy, so writes through it go straight into the current
        /// state.
        /// </summary>
        public Hashtable CurrentStateTable
        {
            get { return m_CurrentState; }
        }

        /// <summary>
        /// OnHardbopEvent may swap m_NewState for another table object, so this should be read
        /// again after a dispatch rather than cached.
        /// </summary>
        public Hashtable NewStateTable
        {
            get { return m_NewState; }
        }

        // ------- GetValue
        public object GetValue(FeldsparHardbopContext context)
        {
            // The key is the context's string form, so two contexts with equal strings reach the
            // same entry.
            string keyString = context.ToString();

            object returnValue = null;

            // A missing key returns null, as the Hashtable indexer does; a State other than
            // Current or New also yields null.
            switch(context.State)
            {
                case FeldsparHardbopContext.StateType.Current:
                    returnValue = m_CurrentState[keyString];
                    break;

                case FeldsparHardbopContext.StateType.New:
                    returnValue = m_NewState[keyString];
                    break;
            }

            return returnValue;

        }

        // -------SetValue
        public void SetValue(FeldsparHardbopContext context, object value)
        {
            string keyString = context.ToString();

            // Assigning through the indexer adds the key or overwrites its value; a State other
            // than Current or New writes nothing.
            switch(context.State)
            {
                case FeldsparHardbopContext.StateType.Current:
                    m_CurrentState[keyString] = value;
                    break;

                case FeldsparHardbopContext.StateType.New:
                    m_NewState[keyString] = value;
                    break;
            }
        }

        // ------- Clone
		public FeldsparHardbopControl Clone()
        {
            // MemberwiseClone copies every field, including the event delegates, so the clone has
            // the same subscribers and shares DataBuffer and the register list.
            FeldsparHardbopControl returnValue = this.MemberwiseClone() as FeldsparHardbopControl;
            // The tables are cloned shallowly: new Hashtables holding the same keys and value
            // references, so adding or replacing entries on one side leaves the other unchanged.
            returnValue.m_CurrentState = m_CurrentState.Clone() as Hashtable;
            returnValue.m_NewState = m_NewState.Clone() as Hashtable;

            return returnValue;
        }

        /// <summary>
        /// Maps context key strings to values; OnHardbopEvent replaces m_NewState with the working
        /// copy's table after each dispatch.
        /// </summary>
        private Hashtable m_CurrentState;
        private Hashtable m_NewState;

        // new fields should be added towards the end of the list because when we version this
        // structure it is assumed that they were added to the end.
        double[] m_DataBuffer;
        bool m_CallAgain;
        int m_ReadChannel;
        bool m_DoApply;
        ArrayList m_RegisterReadWriteAddressValuePairs;

    }

    /// <summary>
    /// Typed view onto one control's table, chosen by the context's State. Every property stamps
    /// class name Receiver, its own property name and an empty instance name onto the shared
    /// context before reading or writing, leaving Channel as the indexer last set it.
    /// </summary>
    public class FeldsparHardbopStateHolder
    {
        /// <summary>
        /// One bit per connection, so connections combine with |; e.g. FromAdc_ToFeldA |
        /// FromFeldA_ToMeas0 is 0x3. FromFeldB_ToExt1 is bit 31, written unchecked because
        /// 0x80000000 is beyond int range, which makes its int value negative.
        /// </summary>
        [Flags]
        public enum FeldsparMuxConnectionsEnum
        {
            None = 0
                 , FromAdc_ToFeldA = 0x00000001
                 , FromFeldA_ToMeas0 = 0x00000002
                 , FromMeas0_ToCap0 = 0x00000004
                 , FromCap0_ToProc1 = 0x00000008
                 , FromAdc_ToFeldB = 0x00000010
                 , FromProc_ToFeldA = 0x00000020
                 , FromFeldB_ToMeas1 = 0x00000040
                 , FromMeas1_ToCap1 = 0x00000080
                 , FromCap1_ToProc2 = 0x00000100
                 , FromProc_ToDsp = 0x00000200
                 , FromCap0_ToDsp = 0x00000400
                 , FromDsp_ToFarb = 0x00000800
                 , FromDsp_ToProc2 = 0x00001000
                 , FromFeldAMagSq_ToMeas0 = 0x00002000
                 , FromFeldBMagSq_ToMeas1 = 0x00004000
                 , FromFeldA_ToProc1 = 0x00008000
                 , FromMeas0_ToProc2 = 0x00010000
                 , FromProc_ToCap0 = 0x00020000
                 , FromMeas0_ToFastCap = 0x00040000
                 , FromFastCap_ToProc1 = 0x00080000
                 , FromAdc_ToProc1 = 0x00100000
                 , FromFeldB_ToProc2 = 0x00200000
                 , FromAdc_ToMeas0 = 0x00400000
                 , FromProc_ToProc1 = 0x00800000
                 , FromMeas0Ovld_ToCap0 = 0x01000000
                 , FromMeas1Ovld_ToCap1 = 0x02000000
                 , FromMeas0Ovld_ToFastCap = 0x04000000
                 , FromCap0_ToFastIO = 0x08000000
                 , FromProc_ToCtrl = 0x10000000
                 , FromCap0Cap1_ToHardbop_ToProc1Proc2 = 0x20000000
                 , FromFeldA_ToExt0 = 0x40000000
                 , FromFeldB_ToExt1 = unchecked((int)0x80000000)
        }

        /// <summary>
        /// Values are distinct bits and can be ORed, but without Flags, ToString prints a
        /// combination such as 3 as a bare number.
        /// </summary>
        public enum FeldsparReceiverOptionsEnum
        {
            None = 0,
            BypassFeldspar = 1,
            BypassInputFilter = 2,
            Hardbop = 4,
        }

        public enum FeldsparSyncModesEnum
        {
            Slave = 0,
            Master = 1,
        }

        public enum FeldsparSyncScopesEnum
        {
            Local = 0,
            LocalMultiChannel = 1,
            Instrument = 2,
            Global = 3,
        }

        /// <summary>
        /// The same context object is shared with every indexer and channel view obtained through
        /// Channel, and it is mutated on each property access.
        /// </summary>
        private FeldsparHardbopContext m_feldsparHardbopContext;

        public FeldsparHardbopStateHolder(FeldsparHardbopContext contextIn)
        {
            m_feldsparHardbopContext = contextIn;
        }

        public FeldsparReceiverChannelIndexer Channel
        {
            get { return new FeldsparReceiverChannelIndexer(m_feldsparHardbopContext); }
        }

        public FeldsparReceiverOptionsEnum Options
        {
            get
            {
                this.m_feldsparHardbopContext.ClassName = "Receiver";
                this.m_feldsparHardbopContext.PropertyName = "Options";
                this.m_feldsparHardbopContext.InstanceName = "";
                // A property never set yields null from GetValue, and unboxing null to an enum or
                // bool throws a NullReferenceException; the other getters behave the same.
                return (FeldsparReceiverOptionsEnum)this.m_feldsparHardbopContext.Control.GetValue(this.m_feldsparHardbopContext);
            }
            set
            {
                this.m_feldsparHardbopContext.ClassName = "Receiver";
                this.m_feldsparHardbopContext.PropertyName = "Options";
                this.m_feldsparHardbopContext.InstanceName = "";
                this.m_feldsparHardbopContext.Control.SetValue(this.m_feldsparHardbopContext, value);
            }
        }

        public FeldsparMuxConnectionsEnum AuxiliaryMuxConnections
        {
            get
            {
                this.m_feldsparHardbopContext.ClassName = "Receiver";
                this.m_feldsparHardbopContext.PropertyName = "AuxiliaryMuxConnections";
                this.m_feldsparHardbopContext.InstanceName = "";
                return (FeldsparMuxConnectionsEnum)this.m_feldsparHardbopContext.Control.GetValue(this.m_feldsparHardbopContext);
            }
            set
            {
                this.m_feldsparHardbopContext.ClassName = "Receiver";
                this.m_feldsparHardbopContext.PropertyName = "AuxiliaryMuxConnections";
                this.m_feldsparHardbopContext.InstanceName = "";
                this.m_feldsparHardbopContext.Control.SetValue(this.m_feldsparHardbopContext, value);
            }
        }

        public bool MultiCaptureMode
        {
            get
            {
                this.m_feldsparHardbopContext.ClassName = "Receiver";
                this.m_feldsparHardbopContext.PropertyName = "MultiCaptureMode";
                this.m_feldsparHardbopContext.InstanceName = "";
                return (bool)this.m_feldsparHardbopContext.Control.GetValue(this.m_feldsparHardbopContext);
            }
            set
            {
                this.m_feldsparHardbopContext.ClassName = "Receiver";
                this.m_feldsparHardbopContext.PropertyName = "MultiCaptureMode";
                this.m_feldsparHardbopContext.InstanceName = "";
                this.m_feldsparHardbopContext.Control.SetValue(this.m_feldsparHardbopContext, value);
            }
        }

        public FeldsparSyncModesEnum SyncMode
        {
            get
            {
                this.m_feldsparHardbopContext.ClassName = "Receiver";
                this.m_feldsparHardbopContext.PropertyName = "SyncMode";
                this.m_feldsparHardbopContext.InstanceName = "";
                return (FeldsparSyncModesEnum)this.m_feldsparHardbopContext.Control.GetValue(this.m_feldsparHardbopContext);
            }
            set
            {
                this.m_feldsparHardbopContext.ClassName = "Receiver";
                this.m_feldsparHardbopContext.PropertyName = "SyncMode";
                this.m_feldsparHardbopContext.InstanceName = "";
                this.m_feldsparHardbopContext.Control.SetValue(this.m_feldsparHardbopContext, value);
            }
        }

        public FeldsparSyncScopesEnum SyncScope
        {
            get
            {
                this.m_feldsparHardbopContext.ClassName = "Receiver";
                this.m_feldsparHardbopContext.PropertyName = "SyncScope";
                this.m_feldsparHardbopContext.InstanceName = "";
                return (FeldsparSyncScopesEnum)this.m_feldsparHardbopContext.Control.GetValue(this.m_feldsparHardbopContext);
            }
            set
            {
                this.m_feldsparHardbopContext.ClassName = "Receiver";
                this.m_feldsparHardbopContext.PropertyName = "SyncScope";
                this.m_feldsparHardbopContext.InstanceName = "";
                this.m_feldsparHardbopContext.Control.SetValue(this.m_feldsparHardbopContext, value);
            }
        }

    }

    public class FeldsparReceiverChannelIndexer
    {
        private FeldsparHardbopContext m_feldsparHardbopContext;

        public FeldsparReceiverChannelIndexer(FeldsparHardbopContext contextIn)
        {
            m_feldsparHardbopContext = contextIn;
        }

        /// <summary>
        /// Accepts only 0 and 1. It writes Channel into the shared context and the returned channel
        /// keeps that context, so a later index changes what an earlier one sees: after ch0 =
        /// Channel[0] and then Channel[1], ch0's context has Channel 1.
        /// </summary>
        public FeldsparReceiverChannel this[int index]
        {
            get
            {
                if ((index >= 0) && (index <= 1))
                {
                    m_feldsparHardbopContext.Channel = index;

                    return new FeldsparReceiverChannel(m_feldsparHardbopContext);
                }
                else
                {
                    throw new System.IndexOutOfRangeException();
                }
            }
        }
    }
}

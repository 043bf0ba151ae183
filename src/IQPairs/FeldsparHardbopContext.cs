namespace Agilent.SAPhysics.IQPairs
{
    /// <summary>
    /// Addresses one setting of a FeldsparHardbopControl: State picks the table, and the names and
    /// channel make the key within it.
    /// </summary>
    public class FeldsparHardbopContext
    {
        public enum StateType
        {
            Current,
            New
        }

        public FeldsparHardbopContext(FeldsparHardbopControl control)
        {
            m_Control = control;
        }

        public FeldsparHardbopControl Control
        {
            get { return m_Control; }
        }
        public StateType State
        {
            get { return m_State; }
            set { m_State = value; }
        }
        public string ClassName
        {
            get { return m_ClassName; }
            set { m_ClassName = value; }
        }
        public string PropertyName
        {
            get { return m_PropertyName; }
            set { m_PropertyName = value; }
        }
        public string InstanceName
        {
            get { return m_InstanceName; }
            set { m_InstanceName = value; }
        }
        public int Channel
        {
            get { return m_Channel; }
            set { m_Channel = value; }
        }

        // ------- ToString
        public override string ToString()
        {
            // Each name is led by its length, so no two different sets of names and channel can
            // print the same key. State is left out: the same setting has one key in both tables.
            return string.Format("{0}:{1}|{2}:{3}|{4}:{5}|{6}",
                m_ClassName?.Length, m_ClassName,
                m_InstanceName?.Length, m_InstanceName,
                m_PropertyName?.Length, m_PropertyName,
                m_Channel);
        }

        private FeldsparHardbopControl m_Control;
        private StateType m_State;
        private string m_ClassName;
        private string m_PropertyName;
        private string m_InstanceName;
        private int m_Channel;
    }
}

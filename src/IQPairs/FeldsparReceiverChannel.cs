namespace Agilent.SAPhysics.IQPairs
{
    /// <summary>
    /// One receiver channel, reached through FeldsparReceiverChannelIndexer; it holds the context
    /// whose Channel the indexer has set.
    /// </summary>
    public class FeldsparReceiverChannel
    {
        private FeldsparHardbopContext m_feldsparHardbopContext;

        public FeldsparReceiverChannel(FeldsparHardbopContext contextIn)
        {
            m_feldsparHardbopContext = contextIn;
        }
    }
}

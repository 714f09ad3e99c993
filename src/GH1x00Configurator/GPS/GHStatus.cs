namespace GH1x00Configurator.GPS
{
    /// <summary>
    /// The tracker's own lock: whether its PIN is needed and how many PIN tries are left before
    /// only the password recovery code opens it.
    /// </summary>
    public class GHStatus
    {
        public GHStatus(bool locked, int leftRetryCount)
        {
            Locked = locked;
            LeftRetryCount = leftRetryCount;
        }

        public bool Locked { get; private set; }

        public int LeftRetryCount { get; private set; }
    }
}

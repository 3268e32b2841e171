namespace Assets.Scripts.Commom
{
    /// <summary>
    /// Listener of one SDK call: the first callback when it is not completed, the second when it is.
    /// </summary>
    public class WatchingVedio
    {
        public System.Action onNotCompleted;
        public System.Action onCompleted;

        public WatchingVedio(System.Action onNotCompleted, System.Action onCompleted)
        {
            this.onNotCompleted = onNotCompleted;
            this.onCompleted = onCompleted;
        }
    }
}

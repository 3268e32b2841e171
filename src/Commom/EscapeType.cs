namespace Assets.Scripts.Commom
{
    /// <summary>
    /// Where the back key leads: home, or back from an ad that is showing.
    /// </summary>
    public enum EscapeType
    {
        Home,
        AD
    }
}

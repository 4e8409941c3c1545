namespace com.mivenia.framework.common
{
    public delegate void OnlineStateChanged(bool isOnline);

    /// <summary>
    /// Tells whether the program is online and when that changes.
    /// </summary>
    public interface INetworkConnectionAvailability
    {
        event OnlineStateChanged OnlineStateChangedEvent;

        bool IsOnline { get; set; }
    }
}

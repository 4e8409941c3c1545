/*
 * Tracks whether the machine is online and reports changes through OnlineStateChangedEvent. The
 * constructor subscribes to the system's network-availability notifications and starts one
 * asynchronous ping, whose completion handler sets the first state. Later changes come from the
 * notifications. Both paths write through the IsOnline setter, which stores the value and raises
 * the event.
 */
using System;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using com.mivenia.framework.common.logging;
namespace com.mivenia.framework.common
{
    public class NetworkConnectionAvailability : INetworkConnectionAvailability
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof (NetworkConnectionAvailability));

        /// <summary>
        /// Handlers can attach only after construction, and the ping may already have completed by
        /// then, so they should read IsOnline rather than wait for a first event.
        /// </summary>
        public NetworkConnectionAvailability()
        {
            using (LogManager.GetTracer(Logger))
            {
                NetworkChange.NetworkAvailabilityChanged += NetworkChangeNetworkAvailabilityChanged;
                CheckOnlineMode();
            }
        }
        #region Implementation of INetworkConnectionAvailability

        public event OnlineStateChanged OnlineStateChangedEvent;
        /// <summary>
        /// False until the ping or a network notification reports otherwise.
        /// </summary>
        private bool _isOnline;

        /// <summary>
        /// Liefert oder setzt den Zustand ob online oder offline
        /// </summary>
        public bool IsOnline
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _isOnline;
                }
            }
            // Raises the event on every assignment, even when the value is unchanged, so handlers
            // may run repeatedly for the same state.
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _isOnline = value;
                    OnOnlineStateChanged(value);
                }
            }
        }

        #endregion

        private void OnOnlineStateChanged(bool bOnlineState)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (OnlineStateChangedEvent != null)
                    OnlineStateChangedEvent(bOnlineState);
            }
        }

        /// <summary>
        /// NetworkChange may raise this on a system thread, so subscribers can be called off the
        /// thread that created the instance.
        /// </summary>
        private void NetworkChangeNetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                IsOnline = e.IsAvailable;
            }
        }

        private void CheckOnlineMode()
        {
            using (LogManager.GetTracer(Logger))
            {
                var waiter = new AutoResetEvent(false);
                Ping pingSender = new Ping();
                byte[] buffer = Encoding.ASCII.GetBytes("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");

                // Wait 10 seconds for a reply.
                int timeout = 10000;

                // The ping uses TTL 64 with the don't-fragment flag, a 32-byte payload and a
                // 10,000 ms timeout. It runs without blocking, and the outcome arrives in
                // PingSenderPingCompleted.
                PingOptions options = new PingOptions(64, true);

                // Set the ping completed event handler to a function that checks the
                // status of the roundtrip and signals the waiter object.
                pingSender.PingCompleted += PingSenderPingCompleted;

                try
                {
                    // The AutoResetEvent travels as the user state and is signalled when the ping
                    // completes.
                    pingSender.SendAsync("www.mivenia.example", timeout, buffer, options, waiter);
                }
                catch (System.Net.Sockets.SocketException)
                {
                    // Mono resolves the host name before sending: an unknown host throws here
                    IsOnline = false;
                }
            }
        }


        private void PingSenderPingCompleted(object sender, PingCompletedEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    if (e.Cancelled)
                    {
                        IsOnline = false;
                        ((AutoResetEvent) e.UserState).Set();
                        return;
                    }
                    if (e.Error != null)
                    {
                        IsOnline = false;
                        ((AutoResetEvent) e.UserState).Set();
                        return;
                    }
                    // Only a Success reply counts as online; a timeout or an unreachable status
                    // counts as offline.
                    IsOnline = e.Reply.Status == IPStatus.Success;
                    ((AutoResetEvent) e.UserState).Set();
                }
                catch (Exception)
                {
                    // Also reached if a subscriber throws during an earlier assignment, which then
                    // sets the state to offline and raises the event again. The waiter is not
                    // signalled on this path.
                    IsOnline = false;
                }
            }
        }

    }
}

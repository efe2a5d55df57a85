using System;

namespace Melviren.IPC.Remoting.Server
{
    /// <summary>
    /// The sender of a connection's events; its Guid finds its instance in the manager.
    /// </summary>
    public interface IServerToClientConnection
    {
        Guid Guid { get; }
    }

    public class SetupConnectionEventArgs : EventArgs
    {
    }

    public class DisconnectingEventArgs : EventArgs
    {
    }

    public class StartClientEventArgs : EventArgs
    {
    }

    public delegate void SetupConnectionsEventHandler(IServerToClientConnection sender, SetupConnectionEventArgs args);
    public delegate void DisconnectingEventHandler(IServerToClientConnection sender, DisconnectingEventArgs args);
    public delegate void StartClientEventHandler(IServerToClientConnection sender, StartClientEventArgs args);

    /// <summary>
    /// A server-side connection to one client, known by the Guid made when it is constructed.
    /// </summary>
    public class ServerToClientConnection : IServerToClientConnection
    {
        private Guid guid;
        private bool isOpen;

        public event SetupConnectionsEventHandler OnSetupConnection;
        public event DisconnectingEventHandler OnDisconnectingConnection;
        public event StartClientEventHandler OnStartClient;

        public ServerToClientConnection()
        {
            this.guid = Guid.NewGuid();
        }

        public Guid Guid
        {
            get { return this.guid; }
        }

        /// <summary>
        /// Opens the connection: raises the setup event, then the start-client event.
        /// </summary>
        public void OpenClientAndConnect()
        {
            this.isOpen = true;
            this.OnSetupConnection?.Invoke(this, new SetupConnectionEventArgs());
            this.OnStartClient?.Invoke(this, new StartClientEventArgs());
        }

        /// <summary>
        /// Closes an open connection and raises the disconnecting event; does nothing on one that
        /// is not open.
        /// </summary>
        public void ForceCloseClientAndDisconnect()
        {
            if (this.isOpen)
            {
                this.isOpen = false;
                this.OnDisconnectingConnection?.Invoke(this, new DisconnectingEventArgs());
            }
        }
    }
}

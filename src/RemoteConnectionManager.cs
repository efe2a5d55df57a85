/*
 * Keeps a table of server-to-client connections keyed by each connection's Guid, each paired with
 * an object the caller supplies. A caller registers a connection with CreateNewClientConnection,
 * keeps the returned Guid, then passes it to OpenClientAndConnect. That method routes the
 * connection's setup, disconnecting and start events to the one handler given to the constructor,
 * then opens the connection. ForceDisconnectAll closes every stored connection at once.
 */
using System;
using System.Collections.Generic;

using Melviren.IPC.Remoting.Server;

namespace Melviren.IPC.Remoting.RemotingConnectionManager
{
    public interface IServerToClientConnectionEventHandler
    {
        void SetupConnection(IServerToClientConnection sender, SetupConnectionEventArgs args);
        void ClientDisconnecting(IServerToClientConnection sender, DisconnectingEventArgs args);
        void StartClient(IServerToClientConnection sender, StartClientEventArgs args);
    }

    public class RemoteConnectionManager
    {
        /// <summary>
        /// Entries are only ever added, so ForceDisconnectAll also reaches connections that were
        /// never opened.
        /// </summary>
        private Dictionary<Guid, ServerToClientConnectionInstance> clientConnectionInstances;
        private IServerToClientConnectionEventHandler serverToClientConnectionEventHandler;

        public RemoteConnectionManager(IServerToClientConnectionEventHandler serverToClientConnectionEventHandler)
        {
            this.serverToClientConnectionEventHandler = serverToClientConnectionEventHandler;
            this.clientConnectionInstances = new Dictionary<Guid, ServerToClientConnectionInstance>();
        }

        public Guid CreateNewClientConnection(object instanceObject)
        {
            ServerToClientConnection serverConnection = new ServerToClientConnection();
            // Dictionary.Add throws ArgumentException if a connection with the same Guid is
            // already stored.
            clientConnectionInstances.Add(serverConnection.Guid, new ServerToClientConnectionInstance(serverConnection, instanceObject));
            
            return serverConnection.Guid;
        }

        /// <summary>
        /// An unknown guid gives a null instance and throws here.
        /// </summary>
        public Common.ConnectionResult OpenClientAndConnect(Guid guid)
        {
            ServerToClientConnectionInstance instance = this[guid];

            // Handlers are attached before the open call below so events raised while connecting
            // reach the handler; attaching them afterwards would miss those events.
            instance.ServerToClientConnection.OnSetupConnection +=
            new SetupConnectionsEventHandler(serverToClientConnectionEventHandler.SetupConnection);
            instance.ServerToClientConnection.OnDisconnectingConnection +=
            new DisconnectingEventHandler(serverToClientConnectionEventHandler.ClientDisconnecting);

            instance.ServerToClientConnection.OnStartClient += 
            new StartClientEventHandler(serverToClientConnectionEventHandler.StartClient);

            instance.ServerToClientConnection.OpenClientAndConnect();
            // Success is returned whenever the open call returns without throwing; this method
            // produces no other result.
            return Common.ConnectionResult.Success;
        }

        public ServerToClientConnectionInstance this[Guid guid]
        {
            get
            {
                // TryGetValue leaves instance null for an unknown guid, so callers get null
                // instead of a KeyNotFoundException.
                ServerToClientConnectionInstance instance = null;
                this.clientConnectionInstances.TryGetValue(guid, out instance);
                return instance;
            }
        }

        public void ForceDisconnectAll()
        {
            foreach (KeyValuePair<Guid, ServerToClientConnectionInstance> instance in this.clientConnectionInstances)
            {
                instance.Value.ServerToClientConnection.ForceCloseClientAndDisconnect();
            }
        }
    }



}

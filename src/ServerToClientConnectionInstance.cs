/*
 * Pairs one server-to-client connection with an object the caller associates with it, both fixed
 * at construction and exposed read-only. RemoteConnectionManager stores these pairs by Guid and
 * uses the connection to wire events, open it and force-close it.
 */
using Melviren.IPC.Remoting.Server;

namespace Melviren.IPC.Remoting.RemotingConnectionManager
{
    public class ServerToClientConnectionInstance
    {
        private ServerToClientConnection serverToClientConnection;
        private object connectionInstanceObject;

        public ServerToClientConnectionInstance(ServerToClientConnection serverToClientConnection, object connectionInstanceObject)
        {
            this.serverToClientConnection = serverToClientConnection;
            this.connectionInstanceObject = connectionInstanceObject;
        }

        public object ConnectionInstanceObject
        {
            get { return this.connectionInstanceObject; }
        }

        public ServerToClientConnection ServerToClientConnection
        {
            get { return this.serverToClientConnection; }
        }
    }
}

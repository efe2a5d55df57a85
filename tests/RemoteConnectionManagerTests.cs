/*
 * Tests the manager by acting as its event handler, where each callback appends the event name and
 * the sender's Guid to a list so tests can check which events fired, in what order and for which
 * connection. xUnit builds a new instance for each test, so the list and the manager start empty
 * every time.
 */
using System;
using System.Collections.Generic;

using Melviren.IPC.Remoting.Common;
using Melviren.IPC.Remoting.RemotingConnectionManager;
using Melviren.IPC.Remoting.Server;
using Xunit;

namespace Melviren.IPC.Remoting.Tests
{
    public class RemoteConnectionManagerTests : IServerToClientConnectionEventHandler
    {
        private List<string> events = new List<string>();
        private RemoteConnectionManager manager;

        public RemoteConnectionManagerTests()
        {
            this.manager = new RemoteConnectionManager(this);
        }

        public void SetupConnection(IServerToClientConnection sender, SetupConnectionEventArgs args)
        {
            this.events.Add("Setup " + sender.Guid);
        }

        public void ClientDisconnecting(IServerToClientConnection sender, DisconnectingEventArgs args)
        {
            this.events.Add("Disconnecting " + sender.Guid);
        }

        public void StartClient(IServerToClientConnection sender, StartClientEventArgs args)
        {
            this.events.Add("Start " + sender.Guid);
        }

        [Fact]
        public void CreatedConnectionIsFoundByItsGuid()
        {
            object first = new object();
            Guid firstGuid = this.manager.CreateNewClientConnection(first);
            Guid secondGuid = this.manager.CreateNewClientConnection(new object());

            Assert.NotEqual(firstGuid, secondGuid);
            Assert.Same(first, this.manager[firstGuid].ConnectionInstanceObject);
            Assert.Equal(firstGuid, this.manager[firstGuid].ServerToClientConnection.Guid);
            // An unknown Guid gives null from the indexer rather than throwing.
            Assert.Null(this.manager[Guid.NewGuid()]);
        }

        [Fact]
        public void OpeningTellsTheHandlerToSetUpThenStart()
        {
            Guid guid = this.manager.CreateNewClientConnection(new object());

            Assert.Equal(ConnectionResult.Success, this.manager.OpenClientAndConnect(guid));
            // Setup must come before Start, and both must name the opened connection's Guid.
            Assert.Equal(new[] { "Setup " + guid, "Start " + guid }, this.events);
            // Opening an unknown Guid, by contrast, throws NullReferenceException.
            Assert.Throws<NullReferenceException>(() => this.manager.OpenClientAndConnect(Guid.NewGuid()));
        }

        [Fact]
        public void ForceDisconnectAllDisconnectsOnlyOpenedConnectionsOnce()
        {
            Guid first = this.manager.CreateNewClientConnection(new object());
            Guid second = this.manager.CreateNewClientConnection(new object());
            Guid unopened = this.manager.CreateNewClientConnection(new object());
            this.manager.OpenClientAndConnect(first);
            this.manager.OpenClientAndConnect(second);
            // Clearing drops the setup and start entries, leaving only the disconnect events to
            // compare.
            this.events.Clear();

            this.manager.ForceDisconnectAll();
            // The second call must add nothing, since the expected list holds exactly one event
            // per opened connection, in creation order.
            this.manager.ForceDisconnectAll();

            Assert.Equal(new[] { "Disconnecting " + first, "Disconnecting " + second }, this.events);
            // Disconnecting does not remove entries, so every connection, opened or not, is still
            // found by its Guid.
            Assert.NotNull(this.manager[unopened]);
            Assert.NotNull(this.manager[first]);
            Assert.NotNull(this.manager[second]);
        }
    }
}

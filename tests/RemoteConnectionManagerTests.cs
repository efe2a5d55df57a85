using System;

using Melviren.IPC.Remoting.RemotingConnectionManager;
using Xunit;

namespace Melviren.IPC.Remoting.Tests
{
    public class RemoteConnectionManagerTests
    {
        [Fact]
        public void CreatedConnectionIsFoundByItsGuid()
        {
            RemoteConnectionManager manager = new RemoteConnectionManager();
            object first = new object();
            Guid firstGuid = manager.CreateNewClientConnection(first);
            Guid secondGuid = manager.CreateNewClientConnection(new object());

            Assert.NotEqual(firstGuid, secondGuid);
            Assert.Same(first, manager[firstGuid].ConnectionInstanceObject);
            Assert.Equal(firstGuid, manager[firstGuid].ServerToClientConnection.Guid);
            Assert.Null(manager[Guid.NewGuid()]);
        }
    }
}

/*
 * Runs a console demo in which each command-line argument becomes the instance object of a new
 * connection, which is then opened and its result printed. All connections are force-disconnected
 * at the end. Program is also the event handler the manager is built with, so each setup, start
 * and disconnecting event prints its name with the argument stored under the sender's Guid.
 */
using System;

using Melviren.IPC.Remoting.RemotingConnectionManager;
using Melviren.IPC.Remoting.Server;

namespace Melviren.IPC.Remoting.Example
{
    /// <summary>
    /// Opens a connection for each argument, printing every event with its connection's object.
    /// </summary>
    public class Program : IServerToClientConnectionEventHandler
    {
        private RemoteConnectionManager manager;

        public static void Main(string[] args)
        {
            Program program = new Program();
            // The field must be set before any connection opens, because the event callbacks read
            // it through Print.
            program.manager = new RemoteConnectionManager(program);
            foreach (string arg in args)
            {
                Guid guid = program.manager.CreateNewClientConnection(arg);
                Console.WriteLine("Open " + arg + ": " + program.manager.OpenClientAndConnect(guid));
            }
            program.manager.ForceDisconnectAll();
        }

        public void SetupConnection(IServerToClientConnection sender, SetupConnectionEventArgs args)
        {
            this.Print("SetupConnection", sender);
        }

        public void ClientDisconnecting(IServerToClientConnection sender, DisconnectingEventArgs args)
        {
            this.Print("ClientDisconnecting", sender);
        }

        public void StartClient(IServerToClientConnection sender, StartClientEventArgs args)
        {
            this.Print("StartClient", sender);
        }

        private void Print(string eventName, IServerToClientConnection sender)
        {
            Console.WriteLine(eventName + " " + this.manager[sender.Guid].ConnectionInstanceObject);
        }
    }
}

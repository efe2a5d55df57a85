namespace Melviren.IPC.Remoting.Common
{
    /// <summary>
    /// The outcome of opening a connection through the manager.
    /// </summary>
    public enum ConnectionResult
    {
        Success
    }
}

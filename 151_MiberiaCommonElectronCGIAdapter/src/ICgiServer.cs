namespace Miberia.Common.ElectronCGIAdapter;

/// <summary>
/// Interface for modular execution servers that subscribe to CGI communication of the CodeProcessor.
/// </summary>
public interface ICgiServer
{
    /// <summary>
    /// The request type prefix
    /// </summary>
    public string Prefix { get; }

    /// <summary>
    /// Connects the module to CGI execution
    /// </summary>
    public void SubscribeConnection(IExecutionConnection connection);
}

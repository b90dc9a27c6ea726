using System;
using System.Threading.Tasks;

namespace Miberia.Common.ElectronCGIAdapter;

/// <summary>
/// Abstraction over the message channel, so handlers can be registered through wrappers such as
/// PrefixedExecutionConnection.
/// </summary>
public interface IExecutionConnection
{
    /// <summary>
    /// Starts listening for and handling incoming messages
    /// </summary>
    void Listen();

    /// <summary>
    /// Registers the specified handler as the handler for messages with the specified requestType
    /// </summary>
    /// <param name="requestType"></param>
    /// <param name="handler"></param>
    /// <remarks>
    /// In the R request, you have to provide a value for args. If you don't, the corresponding Action<T> will not be invoked.
    /// </remarks>
    void On(string requestType, Action handler);

    /// <summary>
    /// Registers the specified handler as the handler for messages with the specified requestType
    /// </summary>
    /// <param name="requestType"></param>
    /// <param name="handler"></param>
    /// <remarks>
    /// In the R request, you have to provide a value for args. If you don't, the corresponding Action<T> will not be invoked.
    /// </remarks>
    void On<T>(string requestType, Action<T> handler);

    /// <summary>
    /// Registers the specified handler as the handler for messages with the specified requestType
    /// </summary>
    /// <param name="requestType"></param>
    /// <param name="handler"></param>
    /// <remarks>
    /// In the R request, you have to provide a value for args. If you don't, the corresponding Func<TIn, TOut> will not be invoked.
    /// </remarks>
    void On<TIn, TOut>(string requestType, Func<TIn, TOut> handler);

    /// <summary>
    /// Registers the specified async handler as the handler for messages with the specified requestType
    /// </summary>
    /// <param name="requestType"></param>
    /// <param name="handler"></param>
    /// <remarks>
    /// In the R request, you have to provide a value for args. If you don't, the corresponding Func<T, Task> will not be invoked.
    /// </remarks>
    void OnAsync<T>(string requestType, Func<T, Task> handler);

    /// <summary>
    /// Registers the specified async handler as the handler for messages with the specified requestType
    /// </summary>
    /// <param name="requestType"></param>
    /// <param name="handler"></param>
    /// <remarks>
    /// In the R request, you have to provide a value for args. If you don't, the corresponding Func<TIn, TOut> will not be invoked.
    /// </remarks>
    void OnAsync<TIn, TOut>(string requestType, Func<TIn, Task<TOut>> handler);

    /// <summary>
    /// Sends an event with the specified parameters to the calling application
    /// </summary>
    /// <param name="requestType"></param>
    /// <param name="args"></param>
    /// <typeparam name="TRequestArgs"></typeparam>
    void Send<TRequestArgs>(string requestType, TRequestArgs args);
}

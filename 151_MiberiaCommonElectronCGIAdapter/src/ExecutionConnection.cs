using System;
using System.Threading.Tasks;

namespace Miberia.Common.ElectronCGIAdapter
{
    /// <summary>
    /// Thin adapter over an ElectronCgi connection built with default builder settings. Each On and
    /// OnAsync overload forwards its registration unchanged, and Send also flushes both console
    /// streams after sending. As a MarshalByRefObject with no lease, it stays reachable through
    /// remoting proxies for as long as it is referenced.
    /// </summary>
    public class ExecutionConnection : MarshalByRefObject, IExecutionConnection
    {
        private readonly ElectronCgi.DotNet.Connection connection;

        public ExecutionConnection()
        {
            connection = new ElectronCgi.DotNet.ConnectionBuilder().Build();
        }

        /// <summary>
        /// Called by Executer.Start after all handlers have been registered.
        /// </summary>
        public void Listen() => connection.Listen();

        public void On(string requestType, Action handler)
        {
            connection.On(requestType, handler);
        }

        public void On<T>(string requestType, Action<T> handler)
        {
            connection.On(requestType, handler);
        }

        public void On<TIn, TOut>(string requestType, Func<TIn, TOut> handler)
        {
            connection.On(requestType, handler);
        }

        public void OnAsync<T>(string requestType, Func<T, Task> handler)
        {
            connection.OnAsync(requestType, handler);
        }

        public void OnAsync<TIn, TOut>(string requestType, Func<TIn, Task<TOut>> handler)
        {
            connection.OnAsync(requestType, handler);
        }

        public void Send<TRequestArgs>(string requestType, TRequestArgs args)
        {
            connection.Send(requestType, args);
            // Flushing both console streams pushes buffered output out right after each message
            // instead of waiting for the buffer to fill.
            Console.Out.Flush();
            Console.Error.Flush();
        }

        #pragma warning disable S3875
        /// <summary>
        /// Under .NET remoting, a null lease means the object never expires, so remote callers
        /// holding a proxy are not cut off after idle time.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null; // This removes the expiration time issue, refer to http://neosmart.net/blog/2017/fixing-timeout-issues-in-redis-net-client-and-similar-remoting-problems/ for more information
        }
        #pragma warning restore S3875
    }
}

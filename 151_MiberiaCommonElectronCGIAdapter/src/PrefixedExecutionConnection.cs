/*
 * Wraps another connection so that every request type it registers or sends becomes prefix + "::"
 * + name; for example, prefix db with convert gives db::convert. Listen passes through unchanged.
 * Handlers registered through wrappers with different prefixes therefore get distinct names on the
 * same underlying connection.
 */
using System;
using System.Threading.Tasks;

namespace Miberia.Common.ElectronCGIAdapter
{
    public class PrefixedExecutionConnection : IExecutionConnection
    {
        private readonly IExecutionConnection executionConnection;
        private readonly string prefix;
        
        public PrefixedExecutionConnection(IExecutionConnection executionConnection, string prefix)
        {
            this.executionConnection = executionConnection;
            this.prefix = prefix;
        }
        
        public void Listen()
        {
            this.executionConnection.Listen();
        }

        public void On(string requestType, Action handler)
        {
            this.executionConnection.On(PrefixRequestType(requestType), handler);
        }

        public void On<T>(string requestType, Action<T> handler)
        {
            this.executionConnection.On(PrefixRequestType(requestType), handler);
        }

        public void On<TIn, TOut>(string requestType, Func<TIn, TOut> handler)
        {
            this.executionConnection.On(PrefixRequestType(requestType), handler);
        }

        public void OnAsync<T>(string requestType, Func<T, Task> handler)
        {
            this.executionConnection.OnAsync(PrefixRequestType(requestType), handler);
        }

        public void OnAsync<TIn, TOut>(string requestType, Func<TIn, Task<TOut>> handler)
        {
            this.executionConnection.OnAsync(PrefixRequestType(requestType), handler);
        }

        /// <summary>
        /// Outgoing names are prefixed too, so sent events follow the same naming scheme as
        /// registered handlers.
        /// </summary>
        public void Send<TRequestArgs>(string requestType, TRequestArgs args)
        {
            this.executionConnection.Send(PrefixRequestType(requestType), args);
        }


        /// <summary>
        /// The prefix is not checked; a null prefix concatenates as empty, so convert becomes
        /// ::convert.
        /// </summary>
        private string PrefixRequestType(string requestType)
        {
            return this.prefix + "::" + requestType;
        }
    }
}

/*
 * Contract for a named request channel. It offers Listen, handler registration keyed by request
 * type in synchronous and Task-returning forms with and without a result, and Send for pushing
 * messages. Executer depends only on this interface.
 */
using System;
using System.Threading.Tasks;

namespace Miberia.Common.ElectronCGIAdapter
{
    public interface IExecutionConnection
    {
        void Listen();
        void On(string requestType, Action handler);
        void On<T>(string requestType, Action<T> handler);
        void On<TIn, TOut>(string requestType, Func<TIn, TOut> handler);
        void OnAsync<T>(string requestType, Func<T, Task> handler);
        void OnAsync<TIn, TOut>(string requestType, Func<TIn, Task<TOut>> handler);
        void Send<TRequestArgs>(string requestType, TRequestArgs args);
    }
}

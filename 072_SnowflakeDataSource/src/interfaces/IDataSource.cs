/*
 * Operations a data source offers to IPC handlers: opening a session from credentials, then
 * running queries, procedures and transactions on it using the Guid that connecting returns. Each
 * method reports its outcome through IpcResponse.
 */
using Snowflake.DataSource.models;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;

namespace Snowflake.DataSource.interfaces
{
    public interface IDataSource
    {
        IpcResponse Connect(ICredentials credentials);
        Task<IpcResponse> ConnectAsync(ICredentials credentials);
        Task<IpcResponse> ExecuteStoredProcedure(string spCall, Guid connectionId, List<StoredProcedureParam>? parameters = null);
        Task<IpcResponse> BeginTransaction(Guid connectionId);
        Task<IpcResponse> CommitTransaction(DbTransaction dbTransaction, Guid connectionId);
        Task<IpcResponse> RollbackTransaction(DbTransaction dbTransaction, Guid connectionId);
        IpcResponse ExecuteNonAsyncQuery(string query, Guid connectionId);
        Task<IpcResponse> ExecuteQuery(string query, Guid connectionId);
        /// <summary>
        /// A call with only a query and an id resolves to the overload above, because C# prefers
        /// the candidate that needs no default arguments.
        /// </summary>
        Task<IpcResponse> ExecuteQuery(string query, Guid connectionId, List<string>? parameters = null);
    }
}

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core;
using Snowflake.SnowConvert.Databases.Core.Identifiers;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Teradata.Queries;

namespace Snowflake.SnowConvert.Databases.Teradata.Operations
{
    /// <summary>
    /// Teradata-specific implementation of deployment operations.
    /// Handles creation and lifecycle management of database objects with Teradata DDL semantics.
    /// </summary>
    public class TeradataDeploymentOperations : DefaultDeploymentOperations
    {
        /// <summary>
        /// The Teradata dictionary user that owns seeded objects.
        /// </summary>
        private const string CapturedDatabaseOwner = "DBC";

        /// <summary>
        /// Captures the CREATE DATABASE keyword, the database name and the FROM keyword so the name
        /// and the owner can be replaced while the original spacing and casing are kept. The
        /// trailing word boundary keeps an owner such as DBCX from matching.
        /// </summary>
        private static readonly Regex CreateDatabaseOwnerPattern = new Regex(
            $@"(CREATE\s+DATABASE\s+)(\S+)(\s+FROM\s+){Regex.Escape(CapturedDatabaseOwner)}\b",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Takes the first run of non-whitespace after CREATE DATABASE as the name, so a name
        /// written with a qualifier or quotes comes back as written.
        /// </summary>
        private static readonly Regex CreateDatabaseNamePattern = new Regex(
            @"CREATE\s+DATABASE\s+(\S+)",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Teradata error tags treated as object-not-found failures when dropping by object name.
        /// </summary>
        private static readonly string[] ObjectNotFoundErrorTags = new[]
        {
            "[Error 3807]",
            "[Error 5495]",
            "[Error 5589]"
        };

        /// <summary>
        /// Gets the connection-string keys mapped to the target Teradata database name in cross-database deployment.
        /// </summary>
        protected override (string Preferred, string Fallback)? DatabaseConnectionStringKeys =>
            DatabaseCatalogConnectionString.KeysFor(DbType.Teradata);

        /// <summary>
        /// Initializes a new instance of the <see cref="TeradataDeploymentOperations"/> class.
        /// </summary>
        /// <param name="queryProvider">Provider for generating database queries.</param>
        /// <param name="executorProvider">Provider for database execution.</param>
        /// <param name="logger">Logger instance.</param>
        public TeradataDeploymentOperations(
            IQueryProvider queryProvider,
            IExecutorProvider executorProvider,
            ILogger<TeradataDeploymentOperations> logger)
            : base(queryProvider, executorProvider, logger)
        {
        }

        /// <summary>
        /// Deploys source DDL in the target database.
        /// </summary>
        /// <remarks>
        /// Databases are created with the selected database name (or the name in the DDL) and with
        /// <c>FROM DBC</c> replaced by the connecting user. When a database is selected, the leading
        /// database qualifier is stripped from other CREATE statements.
        /// </remarks>
        public override async Task DeployObjectAsync(TopLevelObjectType objectType, string objectDefinitions, string? selectedDatabase)
        {
            // Leading comments are stripped first so the CREATE DATABASE patterns and the
            // database-qualifier stripping see the statement at the start of the text.
            objectDefinitions = DdlUtils.StripLeadingComments(objectDefinitions);

            // Databases are routed out before qualifier stripping, because their DDL needs the
            // name and owner rewritten, not a qualifier removed.
            if (objectType == TopLevelObjectType.Database)
            {
                await DeployDatabaseAsync(objectDefinitions, selectedDatabase);
                return;
            }

            if (!string.IsNullOrEmpty(selectedDatabase))
            {
                // With a selected database the connection already targets it, so the qualifier
                // written in the source DDL is dropped to keep the object in that database.
                objectDefinitions = TeradataIdentifiers.StripLeadingDatabaseQualifierFromCreateStatement(objectDefinitions);
            }

            if (objectType == TopLevelObjectType.Procedure)
            {
                // Procedure DDL goes through the driver's own create-procedure call instead of the
                // plain statement path.
                await CreateProcedureAsync(objectDefinitions);
                return;
            }

            // The selected database is passed as null here because any qualifier has already been
            // handled above.
            await base.DeployObjectAsync(objectType, objectDefinitions, selectedDatabase: null);
        }

        private async Task DeployDatabaseAsync(string objectDefinitions, string? selectedDatabase)
        {
            // The connecting user becomes the owner, replacing the dictionary user named in
            // captured DDL.
            var owner = GetConnectingUser();
            // A selected database wins over the name in the DDL; when neither exists the target
            // stays null and no grants are issued.
            var targetDatabase = !string.IsNullOrEmpty(selectedDatabase)
                ? selectedDatabase!
                : ExtractDatabaseName(objectDefinitions);

            // Only the first CREATE DATABASE ... FROM DBC is rewritten (count: 1). DDL that names
            // another owner is deployed unchanged, yet it still gets the self-grants below.
            var rewrittenDdl = CreateDatabaseOwnerPattern.Replace(
                objectDefinitions,
                match => match.Groups[1].Value + targetDatabase + match.Groups[3].Value + owner,
                count: 1);

            // The database has to exist before the grants below can be executed against it.
            await base.DeployObjectAsync(TopLevelObjectType.Database, rewrittenDdl, null);

            if (!string.IsNullOrEmpty(targetDatabase))
            {
                // Each owner self-grant is run as its own statement, in the order the query
                // builder returns them.
                foreach (var grant in TeradataDeploymentQueries.GetOwnerSelfGrants(targetDatabase!, owner))
                {
                    await ExecuteStatementAsync(grant);
                }
            }
        }

        /// <summary>
        /// Drops an existing object before deployment using Teradata semantics.
        /// </summary>
        /// <remarks>
        /// Only the object-name part of a qualified name is passed down to the query builder.
        /// </remarks>
        public override Task DropObjectIfExistsAsync(TopLevelObjectType objectType, string objectName, string? selectedDatabase, IReadOnlyList<string>? argTypes = null)
        {
            // Teradata drops take the bare object name, so a qualified name such as db.obj is
            // passed down as obj, and the selected database supplies the context.
            return base.DropObjectIfExistsAsync(
                objectType,
                TeradataIdentifiers.GetObjectNamePart(objectName),
                selectedDatabase,
                argTypes);
        }

        /// <summary>
        /// Identifies Teradata object-not-found failures by the error tags in the exception message.
        /// </summary>
        protected override bool IsObjectNotFoundError(Exception ex) =>
            ObjectNotFoundErrorTags.Any(tag => ex.Message.Contains(tag, StringComparison.Ordinal));

        /// <summary>
        /// Every call goes through the provider for the current connection string with a 60 setting
        /// and a true flag. A pending cancellation is raised only after the executor has been
        /// obtained.
        /// </summary>
        private IDbExecutor GetDeployExecutor()
        {
            var executor = ExecutorProvider.GetOrCreateExecutorAsync(
                GetConnectionString(),
                new DbExecutionConfiguration(60, true));
            GetCancellationToken().ThrowIfCancellationRequested();
            return executor;
        }

        private async Task ExecuteStatementAsync(string sql)
        {
            // The statement takes no parameters, so a null parameter dictionary is passed.
            await GetDeployExecutor().ExecuteQuery(sql, null!);
        }

        /// <summary>
        /// Executes captured Teradata procedure DDL through the driver's <c>ExecuteCreateProcedure(true)</c> method.
        /// </summary>
        /// <remarks>
        /// The method is looked up on the driver's command type by reflection, so it is only reachable
        /// when the Teradata driver is loaded.
        /// </remarks>
        private async Task CreateProcedureAsync(string objectDefinitions)
        {
            await GetDeployExecutor().ExecuteWithCommandAsync(objectDefinitions, InvokeExecuteCreateProcedureAsync);
        }

        private static Task InvokeExecuteCreateProcedureAsync(DbCommand command)
        {
            // The method is found by exact signature at run time. If the loaded driver type lacks
            // an ExecuteCreateProcedure(bool) overload, this fails before any SQL is sent.
            var extension = command.GetType()
                                   .GetMethod("ExecuteCreateProcedure", new[] { typeof(bool) })
                ?? throw new InvalidOperationException(
                    "The loaded Teradata driver does not expose ExecuteCreateProcedure(bool); "
                    + "verify the Teradata.Client.Provider version.");

            // The reflected call is synchronous, so it runs on the thread pool to keep the
            // returned Task asynchronous.
            return Task.Run(() =>
            {
                try
                {
                    extension.Invoke(command, new object[] { true });
                }
                catch (TargetInvocationException tie) when (tie.InnerException is not null)
                {
                    // Rethrows the driver's own exception with its original stack trace, so
                    // callers see the database error and not the reflection wrapper.
                    ExceptionDispatchInfo.Capture(tie.InnerException).Throw();
                }
            });
        }

        private static string? ExtractDatabaseName(string objectDefinitions)
        {
            var match = CreateDatabaseNamePattern.Match(objectDefinitions);
            // Returns null when the DDL holds no CREATE DATABASE, and the owner rewrite then finds
            // nothing to replace.
            return match.Success ? match.Groups[1].Value : null;
        }

        /// <summary>
        /// Resolves the connecting user, used as the owner of databases created by a deploy.
        /// </summary>
        private string GetConnectingUser()
            => TeradataDeploymentQueries.ExtractUser(new System.Data.Common.DbConnectionStringBuilder { ConnectionString = GetConnectionString() });
    }
}

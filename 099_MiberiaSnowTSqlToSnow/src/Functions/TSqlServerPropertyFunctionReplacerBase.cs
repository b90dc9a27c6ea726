using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Shared base for replacers that handle SQL Server SERVERPROPERTY() calls.
    /// </summary>
    public abstract class TSqlServerPropertyFunctionReplacerBase
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// Every SERVERPROPERTY replacer selects on this key, and each subclass's IsApplicable
        /// picks its own case.
        /// </summary>
        private const string ServerProperty = "SERVERPROPERTY";

        /// <inheritdoc/>
        protected override object SelectionKey => ServerProperty;
    }
}

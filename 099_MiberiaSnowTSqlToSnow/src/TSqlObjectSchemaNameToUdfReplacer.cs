using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Registered only for T-SQL sources, unlike the OBJECTPROPERTY replacer, which is also
    /// registered for Sy.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlObjectSchemaNameToUdfReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {

        private const string UDFName = "OBJECT_SCHEMA_NAME_UDF";
        private const string FunctionName = "OBJECT_SCHEMA_NAME";
        private const string VariablePrefix = "@";

        /// <summary>
        /// Same priority as the OBJECTPROPERTY replacer.
        /// </summary>
        public override PriorityLevel SCPriority => (PriorityLevel)(-10);

        protected override object SelectionKey => FunctionName;

        protected override SqlExpr NewNode(
            SqlFunctionExpr node,
            TSqlToSnowContext ctx
        )
        {
            var arguments = node.ArgumentList?.Arguments;
            // A call with no arguments is left as it is, with no warning.
            if (arguments == null || !arguments.Any()) return node;

            var objectIdExpr = arguments[0].GetExpression();
            if (objectIdExpr == null) return node;

            // Only the object id is passed to the UDF; any database_id argument is dropped and
            // marked with a warning below.
            var functionArguments = new SqlArgument[] { Sql.Argument(objectIdExpr) };

            // The cast assumes the invocation is a function expression. A missing UdfManager
            // yields null, and the original call is then returned.
            var snowflakeCall = (SqlFunctionExpr)ctx.UdfManager?.GetUdfInvocation(
                UDFName,
                Sql.ArgumentList(functionArguments),
                ctx
            );
            if (snowflakeCall == null) return node;

            // The optional second argument (database_id) has no Snowflake equivalent.
            if (arguments.Count >= 2)
            {
                EwiProcessor.AddEwiDecoration(snowflakeCall, ctx, IssueName.Tsql0709_OptionalArgumentNotSupported);
            }

            // A warning is always attached, because the schema name is computed at run time. The
            // issue reported depends on the kind of argument.
            IssueName unresolvedIssue = IssueName.Tsql0708_FunctionNotConverted;
            if (IsColumnArgument(objectIdExpr, ctx))
            {
                unresolvedIssue = IssueName.Tsql0712_ValueNotResolvedFromColumnCatalog;
            }

            EwiProcessor.AddEwiDecoration(snowflakeCall, ctx, unresolvedIssue);
            return snowflakeCall;
        }

        /// <summary>
        /// True when the converted argument is a column mapped from the system catalog, or when
        /// the first argument of the original call is a name that is not a local variable.
        /// </summary>
        private static bool IsColumnArgument(SqlExpr convertedArgument, TSqlToSnowContext ctx)
        {
            // Checks the converted argument, which may already have been rewritten from a system
            // catalog column.
            if (TSqlSystemCatalogMappedColumnDecorations.IsSystemCatalogMappedColumn(convertedArgument, ctx.ItemInstance))
                return true;

            // A name that does not start with the variable prefix is a column reference.
            if (ctx.OriginalNode is SqlFunctionExpr originalFunction
                && originalFunction.ArgumentList?.Arguments.FirstOrDefault()?.GetExpression() is ISqlName { } nm
                && !nm.GetName(NameFormat.LoadedCaseSensitivity).StartsWith(VariablePrefix, StringComparison.Ordinal))
                return true;

            // Variables, literals and other expressions fall back to the generic not-converted
            // warning.
            return false;
        }
    }
}

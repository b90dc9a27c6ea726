/*
 * Replaces ERROR_LINE, ERROR_PROCEDURE, ERROR_NUMBER, ERROR_STATE and ERROR_SEVERITY calls inside
 * embedded-statement contexts with invocations of matching UDFs. The invocations come from the
 * context's UDF manager and keep the original arguments. ERROR_SEVERITY additionally carries an
 * ErrorSeverityNotSupported EWI that names its UDF.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlErrorFunctionToUdfReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlEmbeddedStatementContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Post;

        /// <summary>
        /// Uses a case-insensitive comparer, so "error_number" is matched. The keys double as the
        /// selection keys.
        /// </summary>
        private static Dictionary<string, string> ErrorFunctions { get; } = new(StringComparer.OrdinalIgnoreCase)
        {
            { "ERROR_LINE", "ERROR_LINE_UDF" },
            { "ERROR_PROCEDURE", "ERROR_PROCEDURE_UDF" },
            { "ERROR_NUMBER", "ERROR_NUMBER_UDF" },
            { "ERROR_STATE", "ERROR_STATE_UDF" },
            { "ERROR_SEVERITY", "ERROR_SEVERITY_UDF" },
        };

        protected override object[] GetSelectionKeys() => ErrorFunctions.Keys.ToArray();

        /// <summary>
        /// Checks the name again with the same comparer, so only the five mapped names are
        /// replaced.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlEmbeddedStatementContext context) =>
            ErrorFunctions.ContainsKey(node.GetFunctionName());

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlEmbeddedStatementContext ctx)
        {
            var functionName = node.GetFunctionName();
            // The indexer uses the same case-insensitive comparer, so a lower-case call still
            // finds its UDF name.
            var udxName = ErrorFunctions[functionName];
            var newNode = ctx.UdfManager?.GetUdfInvocation(udxName, node.ArgumentList, ctx);

            // Only ERROR_SEVERITY gets a warning. The other four are replaced silently.
            if (functionName.Equals("ERROR_SEVERITY", StringComparison.OrdinalIgnoreCase))
            {
                EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.ErrorSeverityNotSupported, CommentPos.Unknown, udxName);
            }

            return newNode;
        }
    }
}

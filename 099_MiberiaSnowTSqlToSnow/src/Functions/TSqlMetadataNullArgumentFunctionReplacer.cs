/*
 * Collapses a call to one of a fixed set of metadata functions into a NULL literal when any
 * argument is a NULL expression. The set supplies the selection keys, so IsApplicable checks only
 * arguments, not the function name. It runs at Highest priority.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Replaces calls to metadata/identifier built-ins (<c>OBJECT_NAME</c>,
    /// <c>SCHEMA_NAME</c>, ...) that receive a <c>NULL</c> argument with a
    /// <c>NULL</c> literal.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlMetadataNullArgumentFunctionReplacer
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// Case-insensitive, so object_name and OBJECT_NAME select the same replacer.
        /// </summary>
        private static readonly HashSet<string> NullSensitiveFunctions =
            new HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
            {
                "OBJECT_NAME",
                "SCHEMA_NAME",
                "DATABASEPROPERTYEX",
                "HAS_DBACCESS",
                "SERVERPROPERTY",
                "COLUMNPROPERTY",
                "COL_NAME",
                "SCHEMA_ID",
                "TYPE_NAME"
            };

        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        protected override object[] GetSelectionKeys()
        {
            // Key order follows HashSet enumeration, which is not guaranteed to match declaration
            // order.
            return System.Linq.Enumerable.ToArray(NullSensitiveFunctions);
        }

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // One NULL among several arguments is enough, e.g. COL_NAME(1, NULL) is replaced; an
            // empty argument list returns false.
            foreach (var argument in node.ArgumentList.Arguments)
            {
                // Arguments that yield no expression are skipped rather than treated as NULL.
                var expression = FunctionArgumentUtils.GetExpression(argument);
                if (expression != null && ExpressionUtils.IsNullExpression(expression))
                {
                    return true;
                }
            }

            return false;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // The output type is SqlExpr, which lets a function node be replaced by a plain
            // literal.
            return Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
        }
    }
}

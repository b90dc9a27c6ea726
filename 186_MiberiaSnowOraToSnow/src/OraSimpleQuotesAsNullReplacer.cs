/*
 * Replaces an Oracle empty-string literal '' with a NULL name expression, since Oracle treats the
 * two alike. The literal is left alone when any enclosing node is an ignored function or a
 * concatenation, when it is marked to avoid conversion, or when it lies inside a comment.
 * IsApplicable gates the swap and NewNode builds the replacement.
 */
using System;
using System.ComponentModel.Composition;
using System.Buffers;
using System.Collections.Generic;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSimpleQuotesAsNullReplacer : OraSingleReplaceAstDelegate<SqlLiteralExpr, SqlSingleNameExpr, OraToSnowContext>
    {
        private const string OracleNull = "''";
        private const string NullKeyw = "NULL";

        /// <summary>
        /// Names are matched ignoring case, so nvl and NVL both count as ignored.
        /// </summary>
        private readonly HashSet<string> ignoredFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "NVL", "REGEXP_REPLACE", "REGEXP_SUBSTR", "CONCAT", "TO_YMINTERVAL", "TO_DSINTERVAL" };

        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override bool IsApplicable(SqlLiteralExpr node, OraToSnowContext context)
        {
            // The literal text must equal the two quote characters exactly; any other literal,
            // such as 'a', is left unchanged.
            return node.Literal != null &&
                   node.Literal.Text.Equals(OracleNull) &&
                   !ParentIsIgnoredFunction(context) &&
                   !OraDecorations.GetAvoidConvertToNull(node, context.ItemInstance) &&
                   !context.IsInsideComment;
        }

        protected override SqlSingleNameExpr NewNode(SqlLiteralExpr node, OraToSnowContext ctx)
        {
            return Sql.SingleNameExpr(SqlEmit.Instance.Ident(NullKeyw));
        }

        private bool ParentIsIgnoredFunction(OraToSnowContext context)
        {
            // Every ancestor returned by GetParents is checked, not just the immediate parent, so
            // a '' nested anywhere under NVL or under a concatenation stays an empty string.
            foreach (var parent in context.GetParents())
            {
                if (parent is SqlFunctionExpr parentFunction && ignoredFunctions.Contains(FunctionArgumentUtils.GetFunctionName(parentFunction, NameFormat.ValueName)))
                {
                    return true;
                }

                //Check for concat as allowing "" || null, is transformed by = "" || null OR != "" to is null and is not null respectively.
                if (parent is SqlConcatenation)
                    return true;
            }
            return false;
        }
    }
}

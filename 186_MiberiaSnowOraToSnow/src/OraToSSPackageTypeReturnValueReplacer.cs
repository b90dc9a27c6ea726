/*
 * Rewrites a RETURN whose value is an expression, when that statement carries the package-type
 * empty-to-null decoration, into RETURN NULLIF(value, ''), so that an empty string returned there
 * becomes NULL.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSPackageTypeReturnValueReplacer
        : OraToSSSingleReplaceAstDelegate<SqlReturnStatement, SqlStat, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Default;

        protected override bool CustomIsApplicable(SqlReturnStatement node, OraToSnowContext context)
        {
            return node.ReturnValue.HasValue
                && node.ReturnValue.Value is SqlExpr
                && OraDecorations.GetPackageTypeReturnEmptyToNull(node, context.ItemInstance);
        }

        protected override SqlStat NewNode(SqlReturnStatement node, OraToSnowContext ctx)
        {
            // NULLIF yields NULL when its two arguments are equal: RETURN v with v = '' becomes
            // NULL, and any other v is returned unchanged.
            var arguments = new List<SqlArgumentBase>
            {
                Sql.Argument((SqlExpr)node.ReturnValue.Value),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(string.Empty))),
            };

            return Sql.ReturnStatement(
                Sql.FunctionExpr(
                    Sql.SingleNameExpr((SqlIdent)"NULLIF"),
                    Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(arguments))));
        }
    }
}

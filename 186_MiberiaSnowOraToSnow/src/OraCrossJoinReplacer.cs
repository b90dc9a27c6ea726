/*
 * Replaces Oracle cross-join elements that carry a Natural or Natural2 value during Ora->Snow
 * conversion; IsApplicable filters the join nodes and NewNode builds the replacement.
 */
namespace Miberia.Snow.OraToSnow
{
    using Common;
    using AnsiSql.AST;
    using Ora.Sql.Ast;
    using Zenletia.Common.Tools.Composition;
    using System.ComponentModel.Composition;
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCrossJoinReplacer : OraSingleReplaceAstDelegate<SqlJoinElement, SqlJoinElement, OraToSnowContext>
    {
        protected override bool IsApplicable(SqlJoinElement node, OraToSnowContext context)
        {
            // Any other join element, or a cross join with neither value set, is left untouched.
            return node is OraCrossJoin crossJoin
                && (crossJoin.Natural.HasValue || crossJoin.Natural2.HasValue);
        }
        protected override SqlJoinElement NewNode(SqlJoinElement node, OraToSnowContext ctx)
        {
            var crossJoin = node as OraCrossJoin;
            // Natural wins when both values are set, and a missing TableReference2 is passed on as
            // null.
            return crossJoin is not null
                && crossJoin.Natural.HasValue
                ? OraEmit.Instance.CrossJoin(tableReference2: crossJoin.TableReference2.HasValue ? crossJoin.TableReference2.Value : null)
                : Sql.NaturalQualifiedJoin(null, true, tableReference2: crossJoin is not null ? (crossJoin.TableReference2.HasValue ? crossJoin.TableReference2.Value : null) : null);
        }
    }
}

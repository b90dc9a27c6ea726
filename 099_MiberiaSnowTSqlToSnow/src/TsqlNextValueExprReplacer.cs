/*
 * Rewrites T-SQL NEXT VALUE FOR into the Snowflake form sequence.NEXTVAL, but only for expressions
 * without an OVER clause. Simple, dotted and double-dot sequence names keep their structure as
 * name expressions. Any other name kind is flattened into a single name built from its
 * symbol-table text.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.Snow.Constants;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TsqlNextValueExprReplacer : SingleReplaceAstDelegate<TSqlNextValueExpr, SqlQualifiedNameExpr, TSqlToSnowContext>
    {
        private const string NextVal = "NEXTVAL";
        protected override bool IsApplicable(TSqlNextValueExpr node, TSqlToSnowContext context)
        {
            // An expression with an OVER clause is left untouched by this replacer.
            return !node.OverClause.HasValue;
        }

        protected override SqlQualifiedNameExpr NewNode(TSqlNextValueExpr node, TSqlToSnowContext ctx)
        {
            var name = Sql.SingleNameExpr(NextVal);
            return Sql.QualifiedNameExpr(BuildSequenceName(node.QualifiedName), name);
        }

        private static SqlExprName BuildSequenceName(SqlName name)
        {
            // Example: dbo.MySeq stays a two-part name, giving dbo.MySeq.NEXTVAL, while any other
            // name kind becomes one single name.
            return name switch
            {
                SqlSimpleName or SqlDotName or TSqlDoubleDotIdentifier => name.ToNameExpr(),
                _ => Sql.SingleNameExpr(name.GetName(NameFormat.TSqlNameSymTable))
            };
        }
    }
}

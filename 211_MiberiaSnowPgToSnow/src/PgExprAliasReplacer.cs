/*
 * Flags expression aliases whose direct parent is a PostgreSQL assignment or a RETURN statement,
 * for the GP, Nz, Pg and RS conversions. The issue reports an unsupported type and is placed on
 * the right of the alias. The alias node itself is returned unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgExprAliasReplacer : SingleReplaceAstDelegate<SqlExprAlias, SqlExprAlias, PgToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(SqlExprAlias node, PgToSnowContext context)
        {
            Compound parent = context.Parent;
            // The double negation reduces to "parent is PgAssignStat or SqlReturnStatement". Any
            // other parent, including null, leaves the alias alone.
            return !(!(parent is PgAssignStat) && !(parent is SqlReturnStatement));
        }

        protected override SqlExprAlias NewNode(SqlExprAlias node, PgToSnowContext ctx)
        {
            SqlExprAlias result = node;
            // The compound name of the alias's type id is the text reported in the issue.
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.TypeNotSupported,
                CommentPos.Right,
                node.Services.GetCompoundName(node.TypeId));
            
            return result;
        }
    }
}

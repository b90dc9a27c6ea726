/*
 * Decorates PL/SQL assignment statements at high priority with a rewrite classification where one
 * applies. It also adds a guard against member-access transformation for record targets that sit
 * inside queries.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraQualifiedNameExprAssignmentTargetPreProcess
    : BaseSearchAstDelegate<OraPlAssignmentStatement, OraPreprocessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override void EnterNodeLogic(OraPlAssignmentStatement node, OraPreprocessContext ctx)
    {
        // Classification needs the symbol resolver, so without one no rewrite decoration is set;
        // when a left-hand qualifier is reported, that qualifier is also marked as an associative
        // write target.
        if (ctx.SymbolResolver is not null
            && OraAssignmentRewrite.TryClassify(node, ctx.SymbolResolver, out var assignRewrite, out var lhsQualifier))
        {
            OraDecorations.SetAssignmentRewrite(node, ctx.ItemInstance, assignRewrite);
            if (lhsQualifier is not null)
                OraDecorations.MarkAssociativeWriteLhs(lhsQualifier, ctx.ItemInstance);
        }

        if (node.AssigmentTarget is OraPlExpressionTarget target)
        {
            // Only a member access on a record or row-type value with a SqlQuery among its
            // ancestors qualifies, and the decoration goes on the target expression rather than on
            // the statement.
            if (target.Expr is SqlMemberAccessExpr targetMemberAccess
                && OraRecordsUtils.IsExprRecordOrRowType(targetMemberAccess, ctx.SymbolResolver, out _)
                && ctx.GetParents().HasOfType<SqlQuery>(ctx))
            {
                OraDecorations.SetDecorationAvoidMemberAccessTransformation(target.Expr, ctx.ItemInstance);
            }
        }

        base.EnterNodeLogic(node, ctx);
    }
}

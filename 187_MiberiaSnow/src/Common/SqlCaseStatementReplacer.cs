/*
 * Rebuilds a CASE statement so that each WHEN arm holds exactly one match expression: an arm
 * listing several expressions is split into one arm per expression, and every copy shares the
 * original arm's statements. When the context asks for migration to Snow script, each WHEN arm and
 * the ELSE arm first pass through EmptyBranchGuard, and the guarded arm is the one that gets
 * split. The value to match and the Case2 flag carry over unchanged. The class is exported under
 * one MEF contract name per source dialect listed.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlCaseStatementReplacer : SingleReplaceAstDelegate<SqlCaseStatement, SqlCaseStatement, ToSnowContext>
    {
        protected override SqlCaseStatement NewNode(SqlCaseStatement node, ToSnowContext ctx)
        {
            // Read once and used for both the WHEN arms and the ELSE arm, so the two are always
            // guarded under the same setting.
            var migrate = ctx.ShouldMigrateToSnowScript;
            var newWhenCases = new List<SqlCaseWhenStatement>();
            foreach (var whenStatement in node.WhenCases)
            {
                var arm = whenStatement;
                if (migrate)
                {
                    arm = EmptyBranchGuard.GuardWhenArm(whenStatement, ctx.ItemInstance, ctx);
                }
                // Splitting step: WHEN 1, 2 THEN x yields WHEN 1 THEN x followed by WHEN 2 THEN x,
                // in the original order, so the first matching value still wins.
                foreach (var expr in arm.CaseExpr)
                {
                    // Each expression goes into a new one-element sequence.
                    newWhenCases.Add(
                        Sql.CaseWhenStatement(
                            new SequenceBuilder<SqlExpr, SqlComma>(null) { expr }.Build(),
                            arm.Stats));
                }
            }
            // ElseCase is optional; an absent ELSE becomes null, which skips the guard below and
            // is passed on as null.
            var elseCase = node.ElseCase.HasValue ? node.ElseCase.Value : null;
            if (migrate && elseCase != null)
            {
                elseCase = EmptyBranchGuard.GuardElseArm(elseCase, ctx.ItemInstance, ctx);
            }

            return Sql.CaseStatement(node.ValueToMatch.Value, newWhenCases.ToSeq(), elseCase, node.Case2.HasValue);
        }
    }
}

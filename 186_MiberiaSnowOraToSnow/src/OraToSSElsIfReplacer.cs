/*
 * Converts an ELSIF branch to a Snowflake ElseIf and keeps its condition and THEN flag. Its
 * statements pass first through the procedure-call capture helper and then through the
 * empty-branch guard, so the guard checks the result with the captures included.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;



namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSElsIfReplacer : OraToSSSingleReplaceAstDelegate<Miberia.AnsiSql.AST.SqlElseIf, SfElseIf, OraToSnowContext>
{
    protected override SfElseIf NewNode(Miberia.AnsiSql.AST.SqlElseIf node, OraToSnowContext ctx) =>
        Sf.ElseIf(
            Sql.ElseIfStartDefinition(),
            node.ConditionalExpression, 
            node.Then.HasValue, 
            EmptyBranchGuard.EnsureNonEmpty(OraProcedureCallCaptureHelper.WithCaptures(node.Statements, ctx.ItemInstance), ctx.ItemInstance));
}

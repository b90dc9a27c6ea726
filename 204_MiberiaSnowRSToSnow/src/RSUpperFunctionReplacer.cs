/*
 * Keeps one-argument UPPER calls whose argument cannot be shown to hold only ASCII characters. It
 * records a Direct migration status on the original call and attaches the
 * RsUpperLowercasesNonAscii EWI to the emitted call. Applicability is judged on the context's
 * original node when one exists, so earlier rewrites of the argument do not change the decision.
 * NULLs, all-ASCII literals and fixed-length CHAR arguments are never selected and pass through
 * unmarked.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Keeps UPPER on an argument that may hold non-ASCII characters and marks it with an EWI.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSUpperFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
{
    public override PriorityLevel SCPriority { get { return PriorityLevel.High; } }

    protected override object SelectionKey => "UPPER";

    protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
    {
        SqlFunctionExpr source = context.OriginalNode as SqlFunctionExpr ?? node;
        // Calls with zero or several arguments are left to other handling.
        if (source.ArgumentList.Arguments.Count != 1)
            return false;
        if (source.ArgumentList.Arguments[0] is not SqlArgument { Expr: { } expression })
            return false;

        return !HoldsOnlyAscii(expression, context);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        Assessment.Decorations.AssessmentDecorations.SetMigrationStatus(
            ctx.OriginalNode as SqlFunctionExpr ?? node,
            ctx.ItemInstance,
            Assessment.FunctionMigrationStatus.Direct);

        // The EWI is attached to this copy rather than to node, so the marker travels with the
        // emitted call.
        SqlFunctionExpr result = node.Copy(Sql.SingleNameExpr("UPPER"), null, ctx);
        EwiProcessor.AddEwiDecoration(
            result,
            ctx,
            IssueName.RsUpperLowercasesNonAscii,
            CommentPos.Left);
        return result;
    }

    /// <summary>
    /// A NULL, a literal of only ASCII characters, or a fixed-length CHAR argument needs no EWI.
    /// </summary>
    private static bool HoldsOnlyAscii(SqlExpr argument, RSToSnowContext context)
    {
        if (ExpressionUtils.IsNullExpression(argument))
            return true;
        // Null, N-prefixed and string literals are checked character by character: 'abc' needs no
        // EWI, while 'straße' contains ß and is flagged.
        if (argument is SqlLiteralExpr { Literal: { Kind: LiteralKind.Null or LiteralKind.NLiteral or LiteralKind.String } } literalExpr)
            return literalExpr.GetLiteral().All(char.IsAscii);
        // A CHAR argument whose length can be resolved counts as ASCII-only. Any other
        // non-literal, such as a VARCHAR column, returns false and gets the EWI.
        return RSFixedCharType.TryGetLength(argument, context, out _);
    }
}

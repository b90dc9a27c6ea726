/*
 * Builds the pattern operand for POSIX regex operators in the Redshift-to-Snowflake pass. A
 * right-hand character or N literal that is not an error has its escapes rewritten when
 * RSPosixPatternEscapeRewriter succeeds. Any other operand goes to the PostgreSQL base conversion.
 */
namespace Miberia.Snow.RSToSnow;

using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.PgToSnow;

/// <summary>
/// Redshift-specific <see cref="PgPosixOperatorsReplacer"/> that first rewrites the escapes of literal
/// character patterns and otherwise falls back to the base pattern conversion.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSPosixOperatorsReplacer : PgPosixOperatorsReplacer
{
    [ImportingConstructor]
    public RSPosixOperatorsReplacer(IPatternMatchingHelper patternMatchingHelper)
        : base(patternMatchingHelper)
    {
    }

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override SqlExpr GetPattern(PgBinaryOperatorBase node, PgToSnowContext ctx)
    {
        // All four conditions must hold, including TryRewrite returning true; a single failure
        // sends the node to the base conversion.
        if (node.Right is SqlLiteralExpr literal
            && !literal.IsError
            && literal.Literal is { Kind: Miberia.AnsiSql.AST.LiteralKind.character or Miberia.AnsiSql.AST.LiteralKind.NLiteral }
            && RSPosixPatternEscapeRewriter.TryRewrite(literal.Literal.Text, out string rewrittenLiteral))
        {
            // Copy yields a literal node of the same kind (character or N) carrying the rewritten
            // text.
            return literal.Copy(
                Sql.Literal(rewrittenLiteral, literal.Literal.Kind),
                ctx);
        }

        // Reached by non-literal patterns, error literals, other literal kinds and text that
        // TryRewrite rejects.
        return base.GetPattern(node, ctx);
    }
}

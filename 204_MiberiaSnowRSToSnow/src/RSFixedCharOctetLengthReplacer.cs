/*
 * Rewrites a one-argument OCTET_LENGTH call into OCTET_LENGTH(RPAD(arg, length, ' ')) whenever
 * RSFixedCharType.TryGetLength finds a length for that argument. IsApplicable and NewNode both
 * read the length through TryGetLength, which prefers the context's original node over the current
 * one. For example, OCTET_LENGTH(c) with a found length of 10 becomes OCTET_LENGTH(RPAD(c, 10, '
 * ')). The original call is marked as a transformation.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSFixedCharOctetLengthReplacer: SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
{
    private const string Blank = " ";

    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;
    
    protected override object SelectionKey => "OCTET_LENGTH";

    protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
    {
        // The length check reads the original node's arguments, while the count check reads the
        // current node's arguments, so both must have exactly one argument.
        return TryGetLength(node, context, out _) && node.ArgumentList.Arguments.Count == 1;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        // IsApplicable has already succeeded, so the length is taken as found here.
        TryGetLength(node, ctx, out var length);

        // The migration status goes on the pre-rewrite node when the context has one, so it lands
        // on the call as it was first parsed.
        var originalNode = ctx.OriginalNode as SqlFunctionExpr ?? node;

        originalNode.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);

        // The padding wraps the current node's argument, not the original one, so earlier rewrites
        // of the argument are kept.
        var padded = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("RPAD")), Sql.ArgumentList(CreatePadArguments(node.ArgumentList.Arguments[0], length)));

        return node.Copy(
            Sql.SingleNameExpr(Sql.Ident("OCTET_LENGTH")),
            Sql.ArgumentList(CreateOctetLengthArguments(padded)),
            ctx);
    }


    private static bool TryGetLength(SqlFunctionExpr node, RSToSnowContext context, out long length)
    {
        length = 0;
        
        // Falls back to the node itself when the context's original node is missing or is not a
        // function call.
        var originalNode = context.OriginalNode as SqlFunctionExpr ?? node;

        if (originalNode.ArgumentList.Arguments.Count == 1 && originalNode.ArgumentList.Arguments[0] is SqlArgument { Expr: { } expr })
        {
            return RSFixedCharType.TryGetLength(expr, context, out length);
        }
        return false;
    }

    private static List<SqlArgumentBase> CreatePadArguments(SqlArgumentBase argument, long length)
    {
        return
        [
            argument,
            Sql.Argument(Sql.SignedNumericLiteral(Sql.Literal(length.ToString(System.Globalization.CultureInfo.InvariantCulture), LiteralKind.Number)!)),
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(Blank))),
        ];
    }

    private static List<SqlArgumentBase> CreateOctetLengthArguments(SqlExpr padded)
    {
        return
        [
            Sql.Argument(padded)
        ];
    }
}

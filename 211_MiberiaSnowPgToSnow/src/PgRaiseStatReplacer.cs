/*
 * Flags PostgreSQL RAISE statements that are not carried over. Every RAISE is marked, except one
 * whose level is NOTICE or EXCEPTION and whose first option is an expression. A marked statement
 * gets an UnsupportedRaiseInstructions EWI on its left, with "RAISE STAT" as its argument, and is
 * otherwise returned as it came in.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Keyword = Miberia.Pg.Sql.Ast.Keyword;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.PgToSnow;

[ExcludeFromCodeCoverage]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgRaiseStatReplacer : SingleReplaceAstDelegate<PgRaiseStat, PgRaiseStat, PgToSnowContext>
{
    protected override void EnterNode(PgRaiseStat node, PgToSnowContext ctx)
    {
        ctx.Visitor.SkipChildren(false);
    }

    protected override bool IsApplicable(PgRaiseStat node, PgToSnowContext context)
    {
        // This is the negation of the supported shape. RAISE NOTICE 'x' yields false and is left
        // alone, while RAISE WARNING 'x', or a RAISE with no level, yields true.
        return !(IsLevelValid(node) && HasRaiseExpression(node));
    }

    protected override PgRaiseStat NewNode(PgRaiseStat node, PgToSnowContext ctx)
    {
        // No new node is built: the incoming statement itself is decorated and returned as its own
        // replacement.
        PgRaiseStat raiseStat = node;

        EwiProcessor.AddEwiDecoration(
            convertedNode: raiseStat,
            context: ctx,
            issue: IssueName.UnsupportedRaiseInstructions,
            position: CommentPos.Left,
            args: new[]
            {
                "RAISE STAT"
            });

        return raiseStat;
    }

    private bool IsLevelNotice(PgRaiseLevelKeyword keyword)
    {
        return keyword.Kind.Equals(Keyword.Notice);
    }

    private bool IsLevelValid(PgRaiseStat node)
    {
        // A missing level counts as invalid, so a bare RAISE is always flagged.
        return node.Level.HasValue &&
               (IsLevelNotice(node.Level.Value) ||
                IsLevelException(node.Level.Value));
    }

    private bool IsLevelException(PgRaiseLevelKeyword keyword)
    {
        return keyword.Kind.Equals(Keyword.Exception);
    }

    private bool HasRaiseExpression(PgRaiseStat node)
    {
        return node.Options.First is SqlExpr;
    }
}

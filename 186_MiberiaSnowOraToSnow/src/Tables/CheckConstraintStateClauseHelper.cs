using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Tables;

/// <summary>
/// Classifies Oracle's <c>CHECK</c> constraint state options:
/// <c>[NOT] DEFERRABLE</c>, <c>INITIALLY [DEFERRED|IMMEDIATE]</c>,
/// <c>[NOT] RELY</c>, and <c>ENABLE</c> / <c>DISABLE</c>.
/// </summary>
internal static class CheckConstraintStateClauseHelper
{
    /// <summary>Returns the NORVEVEX label suffix for a recognised state element.</summary>
    internal static string GetNorvevexLabel(OraConstraintStateItem node) =>
        node switch
        {
            OraNotDeferrable => "[NOT] DEFERRABLE",
            OraInitially => "INITIALLY",
            OraConstraintStateRelyNoRely => "[NOT] RELY",
            OraConstraintStateEnableDisable => "DISABLE",
            _ => node.GetType().Name
        };
}

/// <summary>
/// Handles the Oracle trailing <c>COLLATE &lt;name&gt;</c> column option. Known mappings from
/// <see cref="OraCollationMapper"/> are rewritten to Snowflake's equivalent
/// <c>COLLATE '&lt;spec&gt;'</c>; stripped names are removed; unrecognised names are
/// commented out and flagged with an EWI.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraCollateColumnOptionReplacer : OraSingleReplaceAstDelegate<OraCollate, OraCollate, OraToSnowContext>
{
    /// <summary>
    /// Only a COLLATE option attached directly to a column definition is handled; COLLATE elsewhere
    /// is left to other rules.
    /// </summary>
    protected override bool IsApplicable(OraCollate node, OraToSnowContext context)
        => context.Parent is SqlColumnDefinition;

    protected override OraCollate? NewNode(OraCollate node, OraToSnowContext ctx)
    {
        var oracleName = node.CollationName.GetName();
        switch (OraCollationMapper.Classify(oracleName, out var snowSpec))
        {
            case OraCollationKind.Strip:
                // Returning null removes the option from the column entirely.
                return null;
            case OraCollationKind.Mapped:
                // The spec is known to be non-null for Mapped, as Classify sets it in that case.
                return EmitSpecification(snowSpec!, ctx);
            default:
                return CommentOutCollation(node, oracleName, ctx);
        }
    }

    private OraCollate EmitSpecification(string specification, OraToSnowContext ctx)
    {
        // Snowflake uses a single-quoted string literal for the collation specification;
        // specifications containing "ci" are flagged with an EWI.
        var collationArg = SqlEmit.Instance.SimpleName("'" + specification + "'");
        var collate = OraEmit.Instance.Collate(collationArg);

        // The check is ordinal and case-sensitive, so "CI" in upper case is not flagged.
        if (specification.Contains("ci", StringComparison.Ordinal))
        {
            // The EWI goes before the emitted clause, while the comment-out path places it after.
            EwiProcessor.AddEwiDecoration(collate, ctx, IssueName.UnsupportedNode, CommentPos.Before);
        }

        return collate;
    }

    private OraCollate CommentOutCollation(OraCollate node, string collationName, OraToSnowContext ctx)
    {
        // The original node is kept and only decorated and commented out, so the unrecognised name
        // still appears in the output for review.
        var collate = node;
        EwiProcessor.AddEwiDecoration(collate, ctx, IssueName.UnsupportedNode, CommentPos.After, collationName);
        PrettyPrinter.CommentOut(ctx.ItemInstance, collate);
        return collate;
    }
}

/*
 * Converts a BTEQ .IMPORT VARTEXT statement and the DML that follows it into Snowflake code.
 * IsApplicable and Transform both resolve the statement's parts through BteqImportPartsResolver.
 * Transform then packs the file path, delimiter, skip count and USING column names into a
 * BteqImportRequest and hands it, with the DML and repeat setting, to BteqDmlDispatcher. Unlike
 * the REPORT/FILE transformer, it sends no column widths.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Transforms <c>.IMPORT VARTEXT 'sep' FILE = [dd.]name [SKIP = N] USING ...; dml;</c>
/// into the Snowflake equivalent.
/// </summary>
[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsBteqImportVartextTransformer
    : TdBaseTransformAstDelegate<TdsStatementSColon, T12ScriptsToSnowTransformerContext>
{
    private const string DefaultDelimiter = "|";

    /// <summary>
    /// Smaller value = higher priority.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override void BeforeChildren(TdsStatementSColon node, T12ScriptsToSnowTransformerContext ctx)
    {
        // Keeps the visitor out of the nested DML and modifiers, because the whole import is
        // rewritten here as one unit.
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }

    protected override bool IsApplicable(TdsStatementSColon delegator, T12ScriptsToSnowTransformerContext context)
    {
        return TryResolveParts(delegator, context, out _);
    }

    protected override void Transform(TdsStatementSColon node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
    {
        // Parts are resolved again because IsApplicable throws them away; if resolution fails,
        // nothing is emitted and the node stays unmarked.
        if (!TryResolveParts(node, ctx, out var parts))
        {
            return;
        }

        var request = new BteqImportRequest(
            PathInfo: BteqImportPathInfoBuilder.Build(parts.File.Filename.FullOriginalPath, parts.File, ctx),
            Delimiter: ResolveDelimiter(parts.Import),
            SkipHeader: ResolveSkipHeader(parts.File),
            ColumnNames: ExtractColumnNames(parts.UsingModifier),
            ColumnWidths: null,
            UsingModifier: parts.UsingModifier,
            Target: target,
            Ctx: ctx);

        // The node is marked as transformed only when the dispatcher reports that it handled the
        // DML.
        if (BteqDmlDispatcher.Dispatch(parts.Dml, request, parts.Repeat))
        {
            node.MarkTransformation(ctx);
        }
    }

    private static bool TryResolveParts(
        TdsStatementSColon node,
        T12ScriptsToSnowTransformerContext ctx,
        [NotNullWhen(true)] out BteqImportParts<TdsImportVartext>? parts)
    {
        parts = null;

        // Only VARTEXT imports qualify here; REPORT and FILE imports go to the other import
        // transformer.
        if (node.Statement is not TdsImportVartext vartextImport)
        {
            return false;
        }

        return BteqImportPartsResolver.TryResolve(vartextImport, ctx, out parts);
    }

    private static string ResolveDelimiter(TdsImportVartext import)
    {
        var separator = import.GetSeparator();
        // A missing or empty separator falls back to "|"; otherwise the surrounding single quotes
        // are stripped, so the text ',' yields a bare comma.
        return string.IsNullOrEmpty(separator)
            ? DefaultDelimiter
            : separator.Trim('\'');
    }

    /// <summary>
    /// BTEQ <c>SKIP = N</c> means skip the first N input rows. Returns 0 when no
    /// SKIP is given or its value is not a number.
    /// </summary>
    internal static int ResolveSkipHeader(TdsFileOrDdName file)
    {
        // For example, SKIP = 3 gives 3. This method is internal so that the REPORT/FILE
        // transformer applies the same rule.
        return !file.Skip.HasValue || !int.TryParse(file.Skip.Value.N.Text, out var n)
            ? 0
            : n;
    }

    private static IReadOnlyList<string> ExtractColumnNames(TdUsingRequestModifier? usingModifier)
        => [.. usingModifier.Columns().Select(c => c.Name.GetName(Miberia.AnsiSql.AST.NameFormat.DisplayName))];
}

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Transforms <c>.IMPORT REPORT</c> and <c>.IMPORT FILE</c> statements, together with their
/// USING modifier and DML, into the Snowflake equivalent.
///
/// The field widths of the USING columns (<c>USING col (CHAR(10))</c>) are passed along
/// with the column names.
/// </summary>
[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsBteqImportReportTransformer
    : TdBaseTransformAstDelegate<TdsStatementSColon, T12ScriptsToSnowTransformerContext>
{
    /// <summary>
    /// Smaller value = higher priority.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    // Field separator used for REPORT imports.
    private const string ReportDelimiter = @"\x7f";

    // Width used for USING columns that are not declared with a simple data type.
    private const int DefaultColumnWidth = 1;

    protected override void BeforeChildren(TdsStatementSColon node, T12ScriptsToSnowTransformerContext ctx)
    {
        // The whole statement (import, USING and DML) is rebuilt as one unit, so its children are
        // not visited again on their own.
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }

    /// <summary>
    /// Applicability repeats the full resolution, so a statement that cannot be resolved is left to
    /// other transformers.
    /// </summary>
    protected override bool IsApplicable(TdsStatementSColon delegator, T12ScriptsToSnowTransformerContext context)
    {
        return TryResolveParts(delegator, context, out _);
    }

    protected override void Transform(TdsStatementSColon node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
    {
        // Transform runs the same resolution again because the parts are not kept between
        // IsApplicable and Transform.
        if (!TryResolveParts(node, ctx, out var parts))
        {
            return;
        }

        // Ordered (name, width) pairs of the USING columns.
        var columns = ExtractColumnsWithWidths(parts.UsingModifier);

        // SKIP = N skips the first N rows as header lines (0 without SKIP or with unparsable
        // text), and the widths list keeps the same order as the column names.
        var request = new BteqImportRequest(
            PathInfo: BteqImportPathInfoBuilder.Build(parts.File.Filename.FullOriginalPath, parts.File, ctx),
            Delimiter: ReportDelimiter,
            SkipHeader: TdsBteqImportVartextTransformer.ResolveSkipHeader(parts.File),
            ColumnNames: columns.Select(c => c.name).ToList(),
            ColumnWidths: columns.Select(c => c.width).ToList(),
            UsingModifier: parts.UsingModifier,
            Target: target,
            Ctx: ctx);

        // The statement is marked as transformed only when the dispatcher reports it handled the
        // DML; otherwise it stays unmarked.
        if (BteqDmlDispatcher.Dispatch(parts.Dml, request, parts.Repeat))
        {
            node.MarkTransformation(ctx);
        }
    }

    private static bool TryResolveParts(
        TdsStatementSColon node,
        T12ScriptsToSnowTransformerContext ctx,
        [NotNullWhen(true)] out BteqImportParts<TdsImport>? parts)
    {
        parts = null;

        // The first test limits the match to REPORT and FILE imports; the second only binds them
        // as TdsImport for the resolver.
        if (node.Statement is not (TdsImportReport or TdsImportFile) ||
            node.Statement is not TdsImport import)
        {
            return false;
        }

        return BteqImportPartsResolver.TryResolve(import, ctx, out parts);
    }

    /// <summary>
    /// Turns the USING modifier columns (<c>col1 (charfmt), col2 (charfmt)</c>) into
    /// ordered (name, width) pairs.
    /// </summary>
    private static List<(string name, int width)> ExtractColumnsWithWidths(TdUsingRequestModifier? usingModifier)
        => [.. usingModifier.Columns().Select(c => (
            name: c.Name.GetName(NameFormat.DisplayName),
            width: ExtractCharWidth(c.DataType)))];

    /// <summary>
    /// Reads the width from a USING column declared with a simple data type such as
    /// <c>CHAR(n)</c>. Returns <see cref="DefaultColumnWidth"/> for any other declaration.
    /// </summary>
    private static int ExtractCharWidth(SqlDataType? dataType)
    {
        // The precision is cast to int, so a CHAR(10) column gives width 10, while a non-simple
        // type such as a structured one gives 1.
        return dataType is not SqlSimpleDataType simpleDataType
            ? DefaultColumnWidth
            : (int)simpleDataType.GetSize().Precision;
    }
}

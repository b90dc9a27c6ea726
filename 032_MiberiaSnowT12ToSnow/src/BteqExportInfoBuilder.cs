using System.Collections.Generic;
using System.Linq;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Builds <see cref="BteqExportInfo"/> from a parsed <c>.EXPORT</c> element.
///
/// This is the single source of truth for export shape resolution: format kind
/// (<c>.EXPORT REPORT</c> vs <c>.EXPORT DATA</c>), the destination filename (slash-style
/// preserved from the bteq), the most recent active <c>.SEPARATOR</c>, and the optional
/// row limit.
/// </summary>
internal static class BteqExportInfoBuilder
{
    /// <summary>
    /// Builds the descriptor for one export occurrence. Callers that know which segment's
    /// SQL should be emitted pass <paramref name="omittedColumns"/> and
    /// <paramref name="nullString"/>; <see cref="WithAllColumns"/> upgrades those fields
    /// post-hoc once the export is known to occupy a unique destination path.
    /// </summary>
    public static BteqExportInfo Build(
        TdsExportFile export,
        TdsStatementSColon exportWrapper,
        Miberia.AnsiSql.AST.ISqlSelect boundSelect,
        TdsStatementSColon boundSelectWrapper,
        TdsPathInformation pathInfo,
        string? activeSeparator,
        IReadOnlyList<int> omittedColumns,
        string nullString)
    {
        // The single-computed-column check uses the kept columns only, so the delimiter and header
        // follow what the emitted SELECT returns after omissions.
        BteqExportFormatKind formatKind = ResolveFormatKind(export);
        bool hasSingleComputedColumn = HasSingleComputedColumn(boundSelect, omittedColumns);
        return new BteqExportInfo(
            export,
            exportWrapper,
            boundSelectWrapper,
            boundSelect,
            formatKind,
            pathInfo,
            SnowflakeFileName: pathInfo.SnowflakeFileName,
            FieldDelimiter: ResolveFieldDelimiter(activeSeparator, hasSingleComputedColumn),
            EmitHeader: ShouldEmitHeader(formatKind, hasSingleComputedColumn),
            LimitRowCount: ResolveLimitRowCount(export.File),
            // An explicit `.EXPORT REPORT` documents intent — omitting the header there would be
            // indistinguishable from a mistake. Automatic routing is not an authoring statement.
            DefaultedToReport: formatKind == BteqExportFormatKind.Report &&
                !(export is TdsExportReport),
            OmittedColumns: omittedColumns,
            NullString: nullString);
    }

    /// <summary>
    /// Returns a copy of <paramref name="info"/> that keeps every column: no omitted indices,
    /// with the header and a missing delimiter recomputed for the full column list.
    /// </summary>
    /// <remarks>
    /// The emitter calls this for an <c>.EXPORT</c> block that no other segment reaches. With
    /// nothing left to collide with, the single-computed-column exceptions would only hide what
    /// the bteq asked for.
    /// </remarks>
    public static BteqExportInfo WithAllColumns(BteqExportInfo info)
    {
        // Empty omission list: the check now sees every column, so a previously single kept column
        // may become multi-column and regain a header.
        bool hasSingleComputedColumn = HasSingleComputedColumn(info.BoundSelect, []);
        return info with
        {
            FieldDelimiter = info.FieldDelimiter ?? ResolveFieldDelimiter(null, hasSingleComputedColumn),
            EmitHeader = ShouldEmitHeader(info.FormatKind, hasSingleComputedColumn),
            OmittedColumns = [],
        };
    }

    /// <summary>
    /// Used only when no .SEPARATOR is active and the result has more than one column or a plain
    /// column reference.
    /// </summary>
    private const string DefaultFieldDelimiter = "|";

    /// <summary>
    /// Strips the surrounding quotes from a <c>.SEPARATOR</c> argument. The parser exposes the
    /// literal as the raw token text including its quote characters; downstream the
    /// emitter writes the bare delimiter into the generated builder.
    /// </summary>
    public static string? ParseSeparatorLiteral(TdsSeparator? separator)
    {
        // A missing separator or absent token yields null, which callers treat as "no active
        // separator" rather than an empty delimiter.
        string? raw = separator?.ColumSeparator.HasValue == true
            ? separator.ColumSeparator.Value.Text
            : null;
        if (string.IsNullOrEmpty(raw))
        {
            return null;
        }
        char quote = raw[0];
        // Only strips when the first and last characters are the same quote; a lone quote or
        // mismatched ends is returned unchanged, e.g. 'x' gives x, 'x stays 'x.
        if (raw.Length >= 2 && raw[raw.Length - 1] == quote && (quote == '\'' || quote == '"'))
        {
            return raw.Substring(1, raw.Length - 2);
        }
        return raw;
    }

    /// <summary>
    /// Resolves the <c>.EXPORT</c> block's target format from its AST subtype. A bare
    /// <c>.EXPORT</c> with no format token behaves as <c>.EXPORT REPORT</c> in Teradata, so
    /// only an explicit <see cref="TdsExportData"/> subtype switches us to <c>.EXPORT DATA</c>.
    /// </summary>
    public static BteqExportFormatKind ResolveFormatKind(TdsExportFile export)
    {
        if (export is TdsExportData)
        {
            return BteqExportFormatKind.Data;
        }
        return BteqExportFormatKind.Report;
    }

    /// <summary>
    /// A pipe delimiter only splits when there is more than one column to split. Teradata
    /// writes one column per line for a single-column result, so <c>| FORMAT('x')</c> would
    /// embed the delimiter into every emitted value.
    /// </summary>
    private static string? ResolveFieldDelimiter(
        string? activeSeparator,
        bool hasSingleComputedColumn)
    {
        // An explicit separator always wins, even for a single computed column.
        if (activeSeparator != null)
        {
            return activeSeparator;
        }
        // Null here means no delimiter at all, not an empty string.
        return hasSingleComputedColumn ? null : DefaultFieldDelimiter;
    }

    /// <summary>
    /// A header line only exists to name columns — a single-column result has no neighbor to
    /// disambiguate — and a REPORT only exists to produce one.
    /// </summary>
    private static bool ShouldEmitHeader(
        BteqExportFormatKind formatKind,
        bool hasSingleComputedColumn) =>
        formatKind == BteqExportFormatKind.Report && !hasSingleComputedColumn;

    /// <summary>
    /// True only when exactly one column survives omission and it is an expression rather than a
    /// plain name; a bare column reference still counts as multi for delimiter and header purposes.
    /// </summary>
    private static bool HasSingleComputedColumn(
        Miberia.AnsiSql.AST.ISqlSelect boundSelect,
        IReadOnlyList<int> omittedColumns)
    {
        // Anything other than a plain SqlSelect with a column list, such as a set operation, is
        // treated as not single.
        if (boundSelect is not Miberia.AnsiSql.AST.SqlSelect { SelectBody.Columns: { } columns })
        {
            return false;
        }
        var keptPositions = BteqExportOmitRewriter.GetKeptPositions(columns.Count, omittedColumns).ToList();
        if (keptPositions.Count != 1)
        {
            return false;
        }
        // Kept positions are 1-based, hence the subtraction; position 1 indexes columns[0].
        var column = columns[keptPositions[0] - 1];
        // An alias is looked through so `col AS x` still counts as a plain name.
        Miberia.AnsiSql.AST.SqlExpr expr = column is Miberia.AnsiSql.AST.SqlExprAlias alias ? alias.Expr : column;
        return expr is not Miberia.AnsiSql.AST.SqlExprName;
    }

    /// <summary>
    /// Reads the literal of <c>.EXPORT … LIMIT &lt;n&gt;</c>, when one is specified.
    /// </summary>
    public static int? ResolveLimitRowCount(TdsFileOrDdName? file)
    {
        if (file?.Limit.HasValue != true)
        {
            return null;
        }
        string? maxText = file.Limit.Value.MaxLimit?.Literal?.Text;
        if (string.IsNullOrEmpty(maxText))
        {
            return null;
        }
        // A non-numeric or out-of-range literal yields no limit rather than failing.
        return int.TryParse(maxText, out int parsed) ? parsed : null;
    }
}

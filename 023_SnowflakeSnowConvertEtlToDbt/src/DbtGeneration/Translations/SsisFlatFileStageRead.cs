/*
 * Turns an SSIS flat-file source model into the Snowflake pieces a dbt model needs: eligibility
 * checks, a CREATE FILE FORMAT statement, stage FROM/WHERE clauses and typed positional column
 * projections. Columns are addressed by position. Delimited files use $1..$n, and fixed-width
 * files slice the single $1 field with SUBSTR. The same positional references feed the
 * projections, the redirect predicates and the error codes. Row skipping is split two ways.
 * GenerateFileFormatDdl skips only header rows and BuildStageSelectBodyClauses filters the rest
 * with METADATA$FILE_ROW_NUMBER. GenerateCopyFileFormatDdl folds every skipped line into
 * SKIP_HEADER, and the copy clauses carry no WHERE.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

internal static class SsisFlatFileStageRead
{
    /// <summary>
    /// Shared emitter for every SQL AST node built here.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private const string CoalesceFn = "COALESCE";
    /// <summary>
    /// Connection manager creation names are compared case-insensitively; direct copy needs exactly
    /// FLATFILE, and a bound land stage rejects only MULTIFLATFILE.
    /// </summary>
    private const string FlatFileCreationName = "FLATFILE";
    private const string MultiFlatFileCreationName = "MULTIFLATFILE";
    private const int LocaleIdUSEnglish = 1033;
    /// <summary>
    /// Only these encoded header row delimiters count as standard in
    /// HasNonStandardHeaderRowDelimiter when header rows are skipped.
    /// </summary>
    private static readonly HashSet<string> NewlineDelimiters = new()
    {
        "_x000D__x000A_",
        "_x000A_",
        "_x000D_"
    };
    private static readonly SsisToSnowflakeTypeMapper TypeMapper = SsisToSnowflakeTypeMapper.Instance;
    /// <summary>
    /// Encoded column delimiters and their FIELD_DELIMITER text; the tab is written as a backslash
    /// escape, not a raw control character, and anything unmapped falls back to a comma in
    /// DecodeDelimiter.
    /// </summary>
    private static readonly Dictionary<string, string> EncodedDelimiterToChar = new()
    {
        { "_x002C_", "," },
        { "_x007C_", "|" },
        { "_x0009_", "\\t" },
        { "_x003B_", ";" }
    };
    /// <summary>
    /// Encoded row delimiters that get an explicit RECORD_DELIMITER; any delimiter not listed here
    /// gets no option, so Snowflake's default record delimiter applies.
    /// </summary>
    private static readonly Dictionary<string, string> EncodedRowDelimiterToChar = new()
    {
        { "_x000D_", "\\r" },
        { "_x003B_", ";" },
        { "_x003A_", ":" },
        { "_x002C_", "," },
        { "_x0009_", "\\t" },
        { "_x007C_", "|" }
    };
    /// <summary>
    /// Locales that get a day-first DATE_FORMAT; together with 1033 these are the only locales
    /// HasUnsupportedLocale accepts.
    /// </summary>
    private static readonly Dictionary<int, string> LocaleIdToDateFormat = new()
    {
        { 2057, "DD/MM/YYYY" },
        { 3081, "DD/MM/YYYY" },
        { 10250, "DD/MM/YYYY" }
    };
    /// <summary>
    /// A stage read is possible when the connection manager is resolved and is not a multi-file
    /// one, and the format can be landed; fixed-width files also need a complete column layout so
    /// every column can be sliced.
    /// </summary>
    internal static bool HasBoundLandStage(FlatFileSourceTransformation source)
        => source.IsConnectionManagerResolved
           && !string.Equals(source.ConnectionManagerCreationName, MultiFlatFileCreationName, System.StringComparison.OrdinalIgnoreCase)
           && SsisFixedWidthLayout.IsLandableFormat(source.Format)
           && (!SsisFixedWidthLayout.IsFixedWidthFormat(source.Format)
               || SsisFixedWidthLayout.HasCompleteLayout(source.FlatFileColumns));

    internal static string BuildFileFormatName(FlatFileSourceTransformation source)
    {
        // The name is the package-less component name prefixed by the package name, or by the
        // scoped package's object name when there is one, then sanitized and upper-cased, so it
        // matches the name GenerateFileFormatDdl sanitizes again.
        var componentName = SsisNameUtilities.GetComponentNameWithoutPackage(source.Id);
        return EtlNameUtilities.SanitizeIdentifier(source.ScopedPackageName is null
            ? $"{source.PackageName}_{componentName}"
            : $"{SsisNameUtilities.ObjectPackageName(source.ScopedPackageName)}_{componentName}", forceUpperCase: true);
    }

    /// <summary>
    /// Direct copy is stricter than HasBoundLandStage: it needs exactly a FLATFILE manager, no row
    /// redirection, a resolvable file name unless waived, and supported property expressions,
    /// header delimiter, code page and locale. The four column and qualifier checks apply only to
    /// delimited files, since fixed-width rows are sliced from one field.
    /// </summary>
    internal static bool IsDirectCopySupported(FlatFileSourceTransformation source, bool requireResolvableFileName = true, string forEachMappedVariable = null)
        => source.IsConnectionManagerResolved
           && !source.RedirectsRows
           && string.Equals(source.ConnectionManagerCreationName, FlatFileCreationName, System.StringComparison.OrdinalIgnoreCase)
           && SsisFixedWidthLayout.IsLandableFormat(source.Format)
           && (!SsisFixedWidthLayout.IsFixedWidthFormat(source.Format)
               || SsisFixedWidthLayout.HasCompleteLayout(source.FlatFileColumns))
           && (!requireResolvableFileName || FlatFileStageHelper.HasResolvableFileName(source.ConnectionString))
           && HasSupportedPropertyExpressions(source, forEachMappedVariable)
           && !HasNonStandardHeaderRowDelimiter(source)
           && !HasUnsupportedCodePage(source)
           && !HasUnsupportedLocale(source)
           && (SsisFixedWidthLayout.IsFixedWidthFormat(source.Format)
               || (!HasMixedColumnDelimiters(source)
                   && !HasMixedTextQualified(source)
                   && !HasMultiCharacterTextQualifier(source)
                   && !SkipsDataRowsWithTextQualifier(source)));

    private static bool HasSupportedPropertyExpressions(FlatFileSourceTransformation source, string forEachMappedVariable)
    {
        // With no property expressions the file name is static.
        if (source.PropertyExpressions.Count == 0)
        {
            return true;
        }

        // Otherwise only one expression is allowed, and only inside a Foreach loop that maps a
        // variable.
        if (string.IsNullOrWhiteSpace(forEachMappedVariable) || source.PropertyExpressions.Count != 1)
        {
            return false;
        }

        var expression = source.PropertyExpressions.Single();
        if (!string.Equals(expression.Key, "ConnectionString", System.StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // Spaces are removed first, so "@[A] + @[B]" compares as "@[A]+@[B]".
        var normalizedExpression = expression.Value.Replace(" ", string.Empty, System.StringComparison.Ordinal);
        var mappedVariableExpression = $"@[{forEachMappedVariable}]";
        if (string.Equals(normalizedExpression, mappedVariableExpression, System.StringComparison.Ordinal))
        {
            return true;
        }

        // Also accepts a variable prefix joined to the mapped variable, e.g.
        // "@[User::Dir]+@[User::File]" with mapped variable User::File. The text after the last
        // '+' must equal "@[User::File]" and the text before it must start with "@[" and end with
        // "]". A leading '+' gives suffixStart 0 and is rejected.
        var suffixStart = normalizedExpression.LastIndexOf('+');
        return suffixStart > 0
               && string.Equals(normalizedExpression[(suffixStart + 1)..], mappedVariableExpression, System.StringComparison.Ordinal)
               && normalizedExpression[..suffixStart].StartsWith("@[", System.StringComparison.Ordinal)
               && normalizedExpression[..suffixStart].EndsWith(']');
    }

    internal static List<SqlSelectBodyClause> BuildStageSelectBodyClauses(FlatFileSourceTransformation source, string boundStagePath, string formatName, ForEachFileDbtBinding forEachFileBinding = null, SqlExpr rowFilter = null, bool isExpressionLocation = false)
    {
        var filterConditions = new List<SqlExpr>();
        SqlSelectBodyClause fromClause;
        // A quoted location is used only outside a Foreach binding, when the caller marks the path
        // as an expression or the path would not form a valid stage identifier.
        if (forEachFileBinding is null
            && (isExpressionLocation || RequiresQuotedLocation(boundStagePath)))
        {
            // The location becomes the escaped string literal '@path'. The WHERE then pins
            // METADATA$FILENAME to the path with any "public.landing_stage/" prefix removed, so
            // only the file named by the path is read.
            var locationLiteral = Sql.LiteralExpr(Sql.Literal(SsisForEachFileEnumeratorUtils.EscapeSqlStringLiteralContent($"@{boundStagePath}")));
            fromClause = Sql.FromClause(true, new SqlFromElement[] { FlatFileStageHelper.BuildBoundLandStageCall(locationLiteral, formatName) });
            filterConditions.Add(Sql.Eql(Sql.SingleNameExpr("METADATA$FILENAME"), Sql.LiteralExpr(Sql.Literal(SsisForEachFileEnumeratorUtils.EscapeSqlStringLiteralContent(StageRelativePath(boundStagePath))))));
        }
        else
        {
            fromClause = BuildStageFromClause(boundStagePath, formatName);
        }
        var clauses = new List<SqlSelectBodyClause>
        {
            fromClause
        };

        if (forEachFileBinding is not null)
        {
            // The file name is extracted from METADATA$FILENAME according to the retrieve mode and
            // compared with the dbt variable. For variable FILE the interpolation emits the
            // literal '{{ var('FILE') }}', which dbt renders per file.
            var fileNameExpression = SsisForEachFileEnumeratorUtils.EmitFileNameExtractionExpression(
                forEachFileBinding.RetrieveMode,
                Sql.SingleNameExpr("METADATA$FILENAME"));

            var varName = SsisNameUtilities.SanitizeName(forEachFileBinding.MappedVariable);
            filterConditions.Add(Sql.Eql(
                fileNameExpression,
                Sql.LiteralExpr(Sql.Literal($"{{{{ var('{varName}') }}}}"))));

            if (!forEachFileBinding.TraverseSubfolders)
            {
                // Without subfolder traversal, names matching the pattern built for this stage
                // path are excluded with NOT LIKE.
                var pattern = SsisForEachFileEnumeratorUtils.GetBoundStageNonRecursiveFilterPattern(boundStagePath);
                filterConditions.Add(Sql.LikeExpression(
                    Sql.SingleNameExpr("METADATA$FILENAME"),
                    Sql.LiteralExpr(Sql.Literal(pattern)),
                    Sql.NotKeyword()));
            }
        }

        // Header rows are skipped by SKIP_HEADER in the file format, so only the column-name row
        // and data rows are filtered here. Example: column names in the first data row plus
        // DataRowsToSkip 2 gives 3, so only METADATA$FILE_ROW_NUMBER > 3 passes.
        var totalRowsToSkip = CalculateTotalRowsToSkip(source);
        if (totalRowsToSkip > 0)
        {
            filterConditions.Add(Sql.Gt(
                Sql.SingleNameExpr("METADATA$FILE_ROW_NUMBER"),
                Sql.LiteralExpr(Sql.Literal(totalRowsToSkip))));
        }

        // A caller-supplied row filter is ANDed after the built-in conditions.
        if (rowFilter is not null)
        {
            filterConditions.Add(rowFilter);
        }

        // Aggregate throws on an empty sequence, so the WHERE is added only when there is at least
        // one condition; conditions are ANDed left to right.
        if (filterConditions.Any())
        {
            clauses.Add(Sql.WhereClause(filterConditions.Aggregate((left, right) => Sql.And(left, right))));
        }

        return clauses;
    }

    /// <summary>
    /// Copy reads need no WHERE because GenerateCopyFileFormatDdl puts every skipped line into
    /// SKIP_HEADER.
    /// </summary>
    internal static List<SqlSelectBodyClause> BuildCopyStageSelectBodyClauses(string boundStagePath, string formatName)
        => [BuildStageFromClause(boundStagePath, formatName)];

    /// <summary>
    /// Variant for a location that is already an expression; it is passed to the stage call as is.
    /// </summary>
    internal static List<SqlSelectBodyClause> BuildCopyStageSelectBodyClauses(SqlExpr boundStagePath, string formatName)
    {
        var tableFactor = FlatFileStageHelper.BuildBoundLandStageCall(boundStagePath, formatName);
        return [Sql.FromClause(true, new SqlFromElement[] { tableFactor })];
    }

    private static bool RequiresQuotedLocation(string boundStagePath)
        => boundStagePath.Contains('\'') || !SqlIdent.IsValidIdentifier($"@{boundStagePath}");

    private static string StageRelativePath(string boundStagePath)
    {
        // Paths under the public landing stage are compared against METADATA$FILENAME without this
        // prefix; other paths are kept whole.
        const string publicStagePrefix = "public.landing_stage/";
        return boundStagePath.StartsWith(publicStagePrefix, System.StringComparison.OrdinalIgnoreCase)
            ? boundStagePath[publicStagePrefix.Length..]
            : boundStagePath;
    }

    private static SqlSelectBodyClause BuildStageFromClause(string boundStagePath, string formatName)
        => Sql.FromClause(
            true,
            new SqlFromElement[] { FlatFileStageHelper.BuildBoundLandStageCall(boundStagePath, formatName) });

    /// <summary>
    /// Each column is cast by position (column i reads $i+1 or its fixed-width slice) and aliased
    /// with its sanitized upper-case name. An optional file-name column from METADATA$FILENAME is
    /// appended last.
    /// </summary>
    internal static List<SqlExpr> BuildColumnExpressions(FlatFileSourceTransformation src)
    {
        var expressions = new List<SqlExpr>();

        for (var i = 0; i < src.FlatFileColumns.Count; i++)
        {
            var col = src.FlatFileColumns[i];
            var castExpr = BuildColumnExpression(src, col, i);
            var alias = Sql.AsClause(Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(col.Name, forceUpperCase: true)), true);
            expressions.Add(Sql.ExprAlias(castExpr, alias));
        }

        if (!string.IsNullOrEmpty(src.FileNameColumnName))
        {
            var alias = Sql.AsClause(Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(src.FileNameColumnName, forceUpperCase: true)), true);
            expressions.Add(Sql.ExprAlias(Sql.SingleNameExpr("METADATA$FILENAME"), alias));
        }

        return expressions;
    }

    internal static bool TryBuildCopyProjection(
        FlatFileSourceTransformation source,
        TargetTransformation target,
        out IReadOnlyList<SqlExpr> expressions)
    {
        // Target columns are matched by their TableColumnReference, and a single unmatched column
        // fails the whole projection with an empty list. A target with no columns also returns
        // false.
        var result = new List<SqlExpr>(target.Columns.Count);
        foreach (var targetColumn in target.Columns)
        {
            var sourceName = targetColumn.TableColumnReference;
            if (!TryBuildCopyColumnExpression(source, sourceName, out var expression))
            {
                expressions = [];
                return false;
            }
            result.Add(ExternalMetadataCastHelper.Apply(expression, targetColumn));
        }

        expressions = result;
        return result.Count > 0;
    }

    internal static bool TryBuildCopyColumnExpression(
        FlatFileSourceTransformation source,
        string sourceName,
        out SqlExpr expression)
    {
        // Blank names fail at once. Otherwise the first flat-file column whose name matches
        // case-insensitively supplies both the definition and the position.
        if (string.IsNullOrWhiteSpace(sourceName))
        {
            expression = null;
            return false;
        }

        var position = source.FlatFileColumns.FindIndex(column =>
            string.Equals(column.Name, sourceName, System.StringComparison.OrdinalIgnoreCase));
        if (position < 0)
        {
            expression = null;
            return false;
        }

        expression = BuildColumnExpression(source, source.FlatFileColumns[position], position);
        return true;
    }

    /// <summary>
    /// Returns predicate the matching error-output DataConvert would redirect,
    /// or null when redirect has no conditions.
    /// </summary>
    internal static SqlExpr BuildRedirectPredicate(FlatFileSourceTransformation source)
    {
        // Sources that do not redirect rows get no predicate at all.
        if (!source.RedirectsRows)
        {
            return null;
        }

        var predicates = new List<SqlExpr>();

        // Conversions whose source column is not among the flat-file columns are dropped by
        // GetPositionedConversions. The positional reference is passed as a factory, so it is
        // built only if the rule asks for it.
        foreach (var (conversion, position) in GetPositionedConversions(source))
        {
            var predicate = DataConvertDispositionRules.BuildRedirectPredicate(
                conversion,
                () => BuildPositionalReference(source, position));
            if (predicate is not null)
            {
                predicates.Add(predicate);
            }
        }

        return predicates.Count == 0
            ? null
            : DataConvertDispositionRules.CombineRedirectPredicates(predicates);
    }

    internal static SqlExpr BuildErrorCode(FlatFileSourceTransformation source)
    {
        // Materialized so the lambda below can map each conversion back to its position. It picks
        // the first positioned item whose conversion compares equal with ==.
        var positioned = GetPositionedConversions(source).ToList();
        return DataConvertDispositionRules.BuildErrorCode(
            positioned.Select(item => item.conversion),
            conversion => BuildPositionalReference(source, positioned.First(item => item.conversion == conversion).position),
            SsisErrorCodes.FlatFileSource);
    }

    internal static SqlExpr BuildRawRow(FlatFileSourceTransformation source)
    {
        // Fixed-width files are read as a single field (FIELD_DELIMITER NONE), so $1 is already
        // the whole raw line.
        if (SsisFixedWidthLayout.IsFixedWidthFormat(source.Format))
        {
            return Sql.SingleNameExpr("$1");
        }

        // Delimited rows are rebuilt by joining $1..$n with the decoded delimiter. Three columns
        // with "_x007C_" give ARRAY_TO_STRING(ARRAY_CONSTRUCT($1,$2,$3), '|').
        var positionalArguments = Enumerable.Range(1, source.FlatFileColumns.Count)
            .Select(position => Sql.Argument(Sql.SingleNameExpr($"${position}")))
            .ToArray();
        var positionalArray = Sql.FunctionExpr(
            Sql.SingleNameExpr("ARRAY_CONSTRUCT"),
            Sql.ArgumentList((Zenletia.Common.AST.Sequence<SqlArgumentBase, SqlComma>)positionalArguments));
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("ARRAY_TO_STRING"),
            Sql.ArgumentList((Zenletia.Common.AST.Sequence<SqlArgumentBase, SqlComma>)new SqlArgument[]
            {
                Sql.Argument(positionalArray),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(DecodeDelimiter(source.ColumnDelimiter))))
            }));
    }

    private static IEnumerable<(Snowflake.SnowConvert.EtlToDbt.Models.Columns.ColumnConversion conversion, int position)> GetPositionedConversions(FlatFileSourceTransformation source)
    {
        foreach (var conversion in source.ColumnConversions)
        {
            // Name matching is case-insensitive and takes the first matching column.
            var position = source.FlatFileColumns.FindIndex(column => string.Equals(column.Name, conversion.SourceName, System.StringComparison.OrdinalIgnoreCase));
            if (position >= 0)
            {
                yield return (conversion, position);
            }
        }
    }

    private static SqlExpr BuildPositionalReference(FlatFileSourceTransformation source, int position)
    {
        // For fixed-width files with a known slice, the column is SUBSTR($1, start, length). If no
        // slice is found, the code falls through to the plain positional form.
        if (SsisFixedWidthLayout.IsFixedWidthFormat(source.Format)
            && SsisFixedWidthLayout.TryGetSlice(source.FlatFileColumns, position, out var start, out var length))
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("SUBSTR"),
                Sql.ArgumentList((Zenletia.Common.AST.Sequence<SqlArgumentBase, SqlComma>)new SqlArgument[] {
                    Sql.Argument(Sql.SingleNameExpr("$1")),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(start))),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(length)))
                }));
        }

        // Positions are zero-based, and Snowflake stage columns are one-based, so position 0
        // becomes $1.
        return Sql.SingleNameExpr($"${position + 1}");
    }

    private static SqlExpr BuildColumnExpression(FlatFileSourceTransformation source, FlatFileColumnDefinition column, int position)
    {
        var dataType = MapToSqlDataType(column);
        var singleNameExpr = BuildPositionalReference(source, position);

        // With RetainNulls, empty fields stay NULL; otherwise they surface as the per-type default.
        if (source.RetainNulls)
        {
            return Sql.ExplicitCast(singleNameExpr, dataType);
        }

        // EMPTY_FIELD_AS_NULL TRUE in the file format turns empty fields into NULL, which COALESCE
        // then replaces before the cast, e.g. CAST(COALESCE($2, 0) AS NUMBER(10,2)).
        var defaultValue = GetCoalesceDefault(column.DtsDataType);
        var coalesceExpr = Sql.FunctionExpr(
            Sql.SingleNameExpr(CoalesceFn),
            Sql.ArgumentList((Zenletia.Common.AST.Sequence<SqlArgumentBase, SqlComma>)new SqlArgument[] {
                Sql.Argument(singleNameExpr),
                Sql.Argument(defaultValue)
            }));

        return Sql.ExplicitCast(coalesceExpr, dataType);
    }

    private static SqlDataType MapToSqlDataType(FlatFileColumnDefinition col)
    {
        // String types become VARCHAR(width) only when MaximumWidth parses to a positive integer;
        // otherwise the mapper's default type is used.
        var sfType = TypeMapper.MapToSnowflakeType(col.DtsDataType);

        if (SnowflakeTypeUtils.StringTypes.Contains(sfType)
            && int.TryParse(col.MaximumWidth, out var width)
            && width > 0)
        {
            return Sql.SimpleDataType(
                Sql.TypeAliasKeyword(Miberia.AnsiSql.AST.SqlTypeAlias.Varchar),
                Sql.DataTypeSize(Sql.LiteralPrecision(width)));
        }

        // NUMBER gets explicit precision and scale only when both are present. int.Parse throws
        // FormatException if either is not an integer.
        if (sfType == "NUMBER"
            && !string.IsNullOrEmpty(col.DataPrecision)
            && !string.IsNullOrEmpty(col.DataScale))
        {
            return Sql.SimpleDataType(
                Sql.TypeAliasKeyword(Miberia.AnsiSql.AST.SqlTypeAlias.Number),
                Sql.DataTypeSize(
                    Sql.LiteralPrecision(int.Parse(col.DataPrecision, System.Globalization.CultureInfo.InvariantCulture)),
                    true,
                    Sql.LiteralPrecision(int.Parse(col.DataScale, System.Globalization.CultureInfo.InvariantCulture))));
        }

        return TypeMapper.GetSqlDataTypeFromSfType(sfType);
    }

    /// <summary>
    /// One extra row when the first data row holds column names, plus the data rows to skip. Header
    /// rows are counted separately.
    /// </summary>
    private static int CalculateTotalRowsToSkip(FlatFileSourceTransformation src)
        => (src.ColumnNamesInFirstDataRow ? 1 : 0) + src.DataRowsToSkip;

    /// <summary>
    /// Header rows plus the rows above. Example: 1 header row, a column-name row and 2 data rows
    /// give SKIP_HEADER = 4.
    /// </summary>
    private static int CalculateTotalCopySkipLines(FlatFileSourceTransformation src)
        => src.HeaderRowsToSkip + CalculateTotalRowsToSkip(src);

    internal static string GenerateFileFormatDdl(FlatFileSourceTransformation src, string formatName)
        => GenerateFileFormatDdl(src, formatName, src.HeaderRowsToSkip);

    internal static string GenerateCopyFileFormatDdl(FlatFileSourceTransformation src, string formatName)
        => GenerateFileFormatDdl(src, formatName, CalculateTotalCopySkipLines(src));

    private static string GenerateFileFormatDdl(
        FlatFileSourceTransformation src,
        string formatName,
        int skipHeaderLines)
    {
        var options = BuildFileFormatOptions(src, skipHeaderLines);

        // Emits CREATE FILE FORMAT IF NOT EXISTS under the sanitized upper-case name,
        // pretty-printed with trailing whitespace trimmed.
        var stmt = Sf.CreateFileFormat(
            name: Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(formatName, forceUpperCase: true)),
            ifNotExist: Sql.IfNotExists(true),
            options: options);

        return Miberia.Snow.Common.CommonUtils.PrettyPrint(Sf.Stat(stmt), null).TrimEnd();
    }

    private static SfEmit Sf => SfEmit.Instance;

    private const string Type = "TYPE";
    private const string Csv = "CSV";
    private const string FieldDelimiter = "FIELD_DELIMITER";
    private const string RecordDelimiter = "RECORD_DELIMITER";
    private const string FieldEnclosedBy = "FIELD_OPTIONALLY_ENCLOSED_BY";
    private const string Encoding = "ENCODING";
    private const string SkipHeader = "SKIP_HEADER";
    private const string DateFormat = "DATE_FORMAT";
    private const string EmptyFieldAsNull = "EMPTY_FIELD_AS_NULL";
    /// <summary>
    /// Date and timestamp columns without RetainNulls default to this value when a field is empty.
    /// </summary>
    private const string OleAutomationEpoch = "1899-12-30";
    private const string NoneDelimiter = "NONE";

    private static List<SqlNameExprValue> BuildFileFormatOptions(
        FlatFileSourceTransformation src,
        int skipHeaderLines)
    {
        // TYPE = CSV is always first and EMPTY_FIELD_AS_NULL = TRUE always last; the options
        // between appear only when their condition holds.
        var options = new List<SqlNameExprValue>
        {
            Sf.NameExprValue(Sql.SimpleName(Type), true, Sql.LiteralExpr(Csv))
        };

        // Snowflake TYPE=CSV reads fixed-width rows as one field; delimit in the SELECT.
        if (SsisFixedWidthLayout.IsFixedWidthFormat(src.Format))
        {
            options.Add(Sf.NameExprValue(
                Sql.SimpleName(FieldDelimiter),
                true,
                Sql.SingleNameExpr(NoneDelimiter)));
        }
        else
        {
            var fieldDelimiter = DecodeDelimiter(src.ColumnDelimiter);
            options.Add(Sf.NameExprValue(Sql.SimpleName(FieldDelimiter), true, Sql.LiteralExpr(Sql.Literal(fieldDelimiter))));
        }

        if (EncodedRowDelimiterToChar.TryGetValue(src.RowDelimiter, out var fileRowDelimiter))
        {
            options.Add(Sf.NameExprValue(Sql.SimpleName(RecordDelimiter), true, Sql.LiteralExpr(Sql.Literal(fileRowDelimiter))));
        }

        if (!SsisFixedWidthLayout.IsFixedWidthFormat(src.Format))
        {
            // Only single-character qualifiers become FIELD_OPTIONALLY_ENCLOSED_BY. Longer ones
            // are excluded from direct copy by HasMultiCharacterTextQualifier.
            var quote = DecodeTextQualifier(src.TextQualifier);
            if (quote != null && quote.Length == 1)
            {
                // A single-quote qualifier is doubled before it becomes the literal.
                var snowflakeQuote = quote == "'" ? "''" : quote;
                options.Add(Sf.NameExprValue(Sql.SimpleName(FieldEnclosedBy), true, Sql.LiteralExpr(Sql.Literal(snowflakeQuote))));
            }
        }

        // Unicode files are read as UTF16 whatever their code page. Otherwise ENCODING is set only
        // when the code page maps, and HasUnsupportedCodePage screens the rest for direct copy.
        if (src.Unicode)
        {
            options.Add(Sf.NameExprValue(Sql.SimpleName(Encoding), true, Sql.LiteralExpr(Sql.Literal("UTF16"))));
        }
        else if (SsisEncodingUtils.TryMapCodePage(src.CodePage, out var snowflakeEncoding))
        {
            options.Add(Sf.NameExprValue(Sql.SimpleName(Encoding), true, Sql.LiteralExpr(Sql.Literal(snowflakeEncoding))));
        }

        if (skipHeaderLines > 0)
        {
            // The count is emitted as a bare number, not a quoted string.
            options.Add(Sf.NameExprValue(Sql.SimpleName(SkipHeader), true, Sql.SingleNameExpr(skipHeaderLines.ToString())));
        }

        if (LocaleIdToDateFormat.TryGetValue(src.LocaleId, out var dateFormat))
        {
            options.Add(Sf.NameExprValue(Sql.SimpleName(DateFormat), true, Sql.LiteralExpr(Sql.Literal(dateFormat))));
        }

        // Needed so the COALESCE defaults in BuildColumnExpression apply to empty fields; with
        // RetainNulls those fields stay NULL.
        options.Add(Sf.NameExprValue(Sql.SimpleName(EmptyFieldAsNull), true, Sql.SingleNameExpr("TRUE")));

        return options;
    }

    private static string DecodeDelimiter(string encoded)
        => EncodedDelimiterToChar.GetValueOrDefault(encoded, ",");

    private static string DecodeTextQualifier(string encoded)
    {
        if (string.IsNullOrEmpty(encoded))
            return null;
        var decoded = SsisEncodingUtils.Decode(encoded);
        return decoded == "<none>" ? null : decoded;
    }

    private static SqlExpr GetCoalesceDefault(string dtsDataType)
    {
        var sfType = TypeMapper.MapToSnowflakeType(dtsDataType);

        // Defaults by mapped type: 0 for numbers, FALSE for booleans, '1899-12-30' cast to DATE or
        // TIMESTAMP_NTZ for dates and timestamps, and an empty string for everything else.
        return sfType switch
        {
            "NUMBER" or "FLOAT"
                => Sql.LiteralExpr(Sql.Literal(0)),
            "BOOLEAN"
                => Sql.SingleNameExpr("FALSE"),
            "DATE"
                => Sql.ExplicitCast(Sql.LiteralExpr(Sql.Literal(OleAutomationEpoch)), Sql.SimpleDataType(Sql.TypeAliasKeyword(Miberia.AnsiSql.AST.SqlTypeAlias.Date))),
            "TIMESTAMP" or "TIMESTAMP_NTZ"
                => Sql.ExplicitCast(Sql.LiteralExpr(Sql.Literal(OleAutomationEpoch)), Sql.SimpleDataType(Sql.TypeAliasKeyword(Miberia.AnsiSql.AST.SqlTypeAlias.Timestamp_Ntz))),
            _
                => Sql.LiteralExpr(Sql.Literal(string.Empty))
        };
    }

    /// <summary>
    /// The last column is left out of the comparison, so its delimiter may differ from the others
    /// without counting as mixed.
    /// </summary>
    internal static bool HasMixedColumnDelimiters(FlatFileSourceTransformation src)
        => HasMixedValues(src.FlatFileColumns, col => col.ColumnDelimiter, excludeLast: true);

    internal static bool HasMixedTextQualified(FlatFileSourceTransformation src)
        => HasMixedValues(src.FlatFileColumns, col => col.IsTextQualified);

    /// <summary>
    /// Matters only when header rows are skipped; any header row delimiter outside the three
    /// newline encodings then blocks direct copy.
    /// </summary>
    internal static bool HasNonStandardHeaderRowDelimiter(FlatFileSourceTransformation source)
        => source.HeaderRowsToSkip >= 1
           && !NewlineDelimiters.Contains(source.HeaderRowDelimiter);

    internal static bool HasMultiCharacterTextQualifier(FlatFileSourceTransformation source)
    {
        var decoded = DecodeTextQualifier(source.TextQualifier);
        return decoded is not null && decoded.Length > 1;
    }

    internal static bool HasUnsupportedCodePage(FlatFileSourceTransformation source)
        => SsisEncodingUtils.IsUnsupportedCodePage(source.CodePage, source.Unicode);

    /// <summary>
    /// US English and the locales with a mapped date format are supported; every other locale id is
    /// not.
    /// </summary>
    internal static bool HasUnsupportedLocale(FlatFileSourceTransformation source)
        => source.LocaleId != LocaleIdUSEnglish
            && !LocaleIdToDateFormat.ContainsKey(source.LocaleId);

    /// <summary>
    /// Any data-row skip combined with any text qualifier blocks direct copy for delimited files.
    /// </summary>
    private static bool SkipsDataRowsWithTextQualifier(FlatFileSourceTransformation source)
        => source.DataRowsToSkip > 0 && DecodeTextQualifier(source.TextQualifier) is not null;

    private static bool HasMixedValues<T>(
        List<FlatFileColumnDefinition> columns,
        System.Func<FlatFileColumnDefinition, T> selector,
        bool excludeLast = false)
    {
        // Zero or one column can never be mixed. Otherwise each value is compared to the first
        // column's with object.Equals. Example: delimiters A, A, B with excludeLast scan only
        // index 1 and return false.
        if (columns.Count <= 1)
            return false;

        var expected = selector(columns[0]);
        var scanEnd = excludeLast ? columns.Count - 1 : columns.Count;
        for (var i = 1; i < scanEnd; i++)
        {
            if (!Equals(expected, selector(columns[i])))
                return true;
        }

        return false;
    }
}

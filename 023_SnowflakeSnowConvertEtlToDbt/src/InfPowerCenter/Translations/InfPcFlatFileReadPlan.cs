using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

/// <summary>
/// The single compute of how an Informatica flat-file source is READ as a
/// stage SELECT + boundary CAST — shared by every caller that reads a file
/// source, so a stage read and a lookup re-read of the same file decode it
/// identically. Takes the file source itself.
/// </summary>
/// <param name="Source">The file source being read.</param>
/// <param name="Kind">The chosen read mechanism for that source.</param>
/// <param name="StagePathName">The stage path the read selects from; empty
/// when the source has no stage read.</param>
/// <param name="RuntimePathExpression">A session <c>$PM</c> variable
/// source-dir expression reaching this source file, or <c>null</c> when
/// there is none.</param>
/// <param name="FileFormatName">The private file format the stage read
/// references; empty when the source has no stage read.</param>
/// <param name="Disclosures">EWIs carrying the fidelity marks for this
/// source.</param>
public sealed record InfPcFlatFileReadPlan(
    InfPcFlatFileSource Source,
    InfPcFlatFileReadKind Kind,
    string StagePathName,
    string RuntimePathExpression,
    string FileFormatName,
    IReadOnlyList<PendingEwi> Disclosures)
{
    private const string PositionalColumnPrefix = "$";
    private const string FileFormatTypeOption = "TYPE";
    private const string CsvFormatType = "CSV";
    private const string FieldDelimiterOption = "FIELD_DELIMITER";
    private const string FieldEnclosedByOption = "FIELD_OPTIONALLY_ENCLOSED_BY";
    private const string EncodingOption = "ENCODING";
    private const string SkipHeaderOption = "SKIP_HEADER";
    private const string EmptyFieldAsNullOption = "EMPTY_FIELD_AS_NULL";
    private const string EscapeUnenclosedFieldOption = "ESCAPE_UNENCLOSED_FIELD";
    private const string SkipBlankLinesOption = "SKIP_BLANK_LINES";
    private const string TrueLiteral = "TRUE";
    private const string NoneLiteral = "NONE";
    private const string LinePositional = "$1";
    private const string RecordDelimiterOption = "RECORD_DELIMITER";
    private const string FileBodyColumn = "FILE_BODY";
    private const string FileRowNumberColumn = "FILE_ROW_NUMBER";
    private const string FlattenValueColumn = "VALUE";
    private const string FlattenIndexColumn = "INDEX";
    private const string AsciiNullCharType = "ASCII";
    private const string BinaryNullCharType = "BINARY";

    /// <summary>
    /// Whether this plan reads a stage file — <c>true</c> for a delimited or
    /// a sliced fixed-width read, <c>false</c> for an unsliced fixed-width
    /// source, which has no stage file.
    /// </summary>
    public bool HasStageRead => Kind is InfPcFlatFileReadKind.Delimited or InfPcFlatFileReadKind.FixedWidthSliced;

    /// <summary>
    /// Whether this source's read file comes from a session <c>$PM</c>
    /// variable rather than a static pathname.
    /// </summary>
    public bool HasRuntimePath => !string.IsNullOrWhiteSpace(RuntimePathExpression);

    /// <summary>
    /// <see cref="StagePathName"/> with its <c>$$</c> variable tokens
    /// substituted for dbt placeholders. A path without a runtime path is
    /// returned unchanged.
    /// </summary>
    /// <returns>
    /// The substituted path and the (alias, literal) bindings the
    /// substitution produced; empty when there is no runtime path. Keeping
    /// the bindings off this record keeps value-equality stable.
    /// </returns>
    public (string Path, IReadOnlyList<(string Alias, string Literal)> Bindings) BuildDbtStagePathPlaceholder()
    {
        // A static path carries no $$ tokens, so it is returned unchanged with no bindings.
        if (!HasRuntimePath)
        {
            return (StagePathName, System.Array.Empty<(string, string)>());
        }

        var (path, tokens) = SqlPlaceholderUtils.SubstituteVariableTokens(StagePathName);
        return (path, tokens);
    }

    /// <summary>
    /// The number of leading records Informatica itself skips — the file
    /// source's <c>SkipRows</c> attribute.
    /// </summary>
    public int SkipRows
    {
        get
        {
            return Source.SkipRows;
        }
    }

    private static Miberia.AnsiSql.AST.SqlEmit Sql
    {
        get
        {
            return SqlEmit.Instance;
        }
    }

    private static Miberia.SnowFlake.Sql.Ast.SfEmit Sf
    {
        get
        {
            return SfEmit.Instance;
        }
    }

    /// <summary>The multi-byte code pages: such sources cannot be
    /// byte-sliced, so they are never read as
    /// <see cref="InfPcFlatFileReadKind.FixedWidthSliced"/>.</summary>
    internal static readonly System.Collections.Generic.HashSet<string> MultiByteCodePages =
        new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
    {
        "MS932",
        "MS936",
        "MS949",
        "MS950",
        "UTF-8",
        "UTF8",
    };

    /// <summary>
    /// The read plan for <paramref name="source"/> — a component connector
    /// or a mapping's own file source alike. <c>null</c> when there is no
    /// source, or when a readable source has no columns.
    /// </summary>
    public static InfPcFlatFileReadPlan For(InfPcFlatFileSource source, string mappingName, string folderName, bool slicesFixedWidth = false)
    {
        if (source == null)
        {
            return null;
        }

        var kind = InfPcFlatFileReadKind.Delimited;
        // Fixed-width sources are sliced only when the caller asks for it and the source passes
        // every slicing check. Otherwise they fall to the unsliced FixedWidth plan below, which
        // has no stage path and no file format.
        if (!source.IsDelimited && slicesFixedWidth && CanSliceFixedWidth(source))
        {
            kind = InfPcFlatFileReadKind.FixedWidthSliced;
        }

        // The FixedWidth plan is returned before the column check, so such a source yields a plan
        // even when it has no columns.
        if (!source.IsDelimited && kind != InfPcFlatFileReadKind.FixedWidthSliced)
        {
            return new InfPcFlatFileReadPlan(
                source,
                InfPcFlatFileReadKind.FixedWidth,
                string.Empty,
                null,
                string.Empty,
                ToPendingEwis(InfPcFlatFileDiagnostics.ForSource(source, false)));
        }

        // A source without columns has nothing to select.
        if (source.SourceColumns is not { Count: > 0 })
        {
            return null;
        }

        string tableName = source.TableName ?? source.Name;

        // The source's own folder wins over the mapping's folder.
        string folder = source.SourceFolderName;
        if (string.IsNullOrWhiteSpace(folder))
        {
            folder = folderName;
        }

        // A per-session source file key becomes a $$ variable; otherwise a
        // $PM source file expression is used only when there is no file name.
        string folderExpression = null;

        // The per-session file key takes precedence over a source-file expression. That expression
        // is used only when there is no static file name and the expression contains a '$'.
        if (!string.IsNullOrWhiteSpace(source.PerSessionSourceFileKey))
        {
            folderExpression = "$$" + source.PerSessionSourceFileKey;
        }
        else if (string.IsNullOrWhiteSpace(source.SourceFileName)
                 && source.SourceFileExpression?.Contains('$', System.StringComparison.Ordinal) == true)
        {
            folderExpression = source.SourceFileExpression;
        }

        // A runtime-bound read joins its normalized path expression below the
        // land stage path; an expression that cannot be normalized falls back
        // to the plain land stage path.
        string stagePath;
        if (folderExpression != null)
        {
            string landStagePath = FlatFileStageHelper.BuildInfBoundSourceLandStagePath(folder, tableName);
            if (LandStageNaming.TryNormalizeFilesystemPathExpression(folderExpression, "$", out string pathSuffix))
            {
                stagePath = landStagePath + pathSuffix;
            }
            else
            {
                // Clearing the expression also makes HasRuntimePath false, so placeholder
                // substitution is skipped for the fallback path.
                folderExpression = null;
                stagePath = landStagePath;
            }
        }
        else
        {
            stagePath = FlatFileStageHelper.BuildInfBoundSourceLandStageFilePath(folder, tableName, source.SourceFileName ?? string.Empty);
        }

        // The format name is built from the mapping's folder, not the source's own folder that the
        // stage path uses.
        string fileFormatName = FlatFileStageHelper.ComposeFileFormatName(folderName, mappingName, tableName);

        // A source file that cannot be resolved at translation time — no
        // file name and no runtime path, or an external storage URI — is
        // disclosed with the stage path it is read from.
        var disclosures = InfPcFlatFileDiagnostics.ForSource(
            source,
            kind == InfPcFlatFileReadKind.FixedWidthSliced).ToList();
        // An external storage URI counts only for a static file name. Runtime-bound reads are
        // never flagged for it.
        bool externalFile = folderExpression == null
                            && LandStageNaming.IsExternalStorageUri(source.SourceFileName);
        if ((string.IsNullOrWhiteSpace(source.SourceFileName) && folderExpression == null) || externalFile)
        {
            disclosures.Add((IssueName.InfPcSourceFileUnresolvableAtTranslation, new object[] { "@" + stagePath }));
        }

        return new InfPcFlatFileReadPlan(
            source,
            kind,
            stagePath,
            folderExpression,
            fileFormatName,
            ToPendingEwis(disclosures));
    }

    private static IReadOnlyList<PendingEwi> ToPendingEwis(
        IReadOnlyList<(IssueName Issue, object[] Params)> diagnostics)
    {
        return diagnostics.Select(d => new PendingEwi(d.Issue, d.Params)).ToList();
    }

    /// <summary>
    /// Positional <c>$n</c> references cast to the flat file layout's
    /// Snowflake types and aliased back to the source column names.
    /// </summary>
    public SqlExpr[] BuildPositionalColumns(string columnAliasPrefix = "")
    {
        return Source.SourceColumns
            .Select((column, index) =>
            {
                // Positional references are 1-based, so the first column reads $1.
                var stagePositional = Sql.SingleNameExpr($"{PositionalColumnPrefix}{index + 1}");
                var stageCast = Sql.ExplicitCast(
                    stagePositional,
                    InfPcDataTypeMapping.BuildSizedSnowflakeType(
                        column.DataType,
                        column.Precision,
                        column.Scale));
                var aliasIdent = EtlNameUtilities.SanitizeIdentifier(columnAliasPrefix + column.Name, true);
                var aliasClause = Sql.AsClause(Sql.SimpleName(aliasIdent));
                return (SqlExpr)Sql.ExprAlias(stageCast, aliasClause);
            })
            .ToArray();
    }

    /// <summary>
    /// The shared bound stage read: positional references cast to the flat
    /// file layout's Snowflake types and aliased back to the source column
    /// names, read from the bound stage call. A
    /// <see cref="InfPcFlatFileReadKind.FixedWidthSliced"/> read instead
    /// slices each field by its offset and length, casts it, and keeps only
    /// rows whose number fields are empty or castable. The optional file row
    /// number column is carried through either form.
    /// </summary>
    public SqlSelect BuildStageRead(string fileRowNumberColumn = null)
    {
        // The sliced form reuses this FROM clause, wrapped in subqueries when the source has no
        // line framing.
        var from = BuildBoundLandStageFromClause(StagePathName, FileFormatName);
        SqlExpr[] fileRowNumber = System.Array.Empty<SqlExpr>();

        if (fileRowNumberColumn != null)
        {
            fileRowNumber = new SqlExpr[]
            {
                Sql.ExprAlias(
                    Sql.SingleNameExpr(Kind == InfPcFlatFileReadKind.FixedWidthSliced && !Source.IsLineSequential
                        ? FileRowNumberColumn
                        : "METADATA$FILE_ROW_NUMBER"),
                    Sql.AsClause(Sql.SimpleName(fileRowNumberColumn))),
            };
        }

        // Delimited reads select positional columns $1..$n directly in column order.
        if (Kind != InfPcFlatFileReadKind.FixedWidthSliced)
        {
            return Sql.Select(
                Sql.SelectBody(
                    columns: BuildPositionalColumns()
                        .Concat(fileRowNumber)
                        .ToArray(),
                    selectBodyClauses: new SqlSelectBodyClause[] { from }
                )
            );
        }

        int recordLength = 0;
        var fields = Source.SourceColumns
            .Zip(Source.FieldLayouts, (column, layout) =>
            {
                // Without line framing, each field starts where the previous one ended,
                // accumulated from physical lengths. Line-sequential sources use their own
                // physical offset instead. recordLength ends as the sum of every field length.
                int offset = recordLength;
                if (Source.IsLineSequential)
                {
                    offset = layout.PhysicalOffset.GetValueOrDefault();
                }

                recordLength += layout.PhysicalLength.GetValueOrDefault();
                return (offset,
                    length: layout.PhysicalLength.GetValueOrDefault(),
                    Name: EtlNameUtilities.SanitizeIdentifier(column.Name, true),
                    DataType: InfPcDataTypeMapping.BuildSizedSnowflakeType(
                        column.DataType,
                        column.Precision,
                        column.Scale),
                    IsNumber: IsNumberField(column));
            })
            .ToList();

        var recordsFrom = from;
        // Line-sequential sources get one stage row per line from the format's own record
        // delimiter, so records are sliced straight from $1.
        if (!Source.IsLineSequential)
        {
            // Without line framing the file arrives as one body and is cut into records here; the
            // last field's offset bounds where a final record may start.
            recordsFrom = BuildFixedLengthRecordsFrom(from, recordLength, fields[^1].offset);
        }

        // A repeatable null character marks a field made up only of that
        // character; a non-repeatable one marks a field that starts with it.
        TryBuildNullCharacter(Source, out SqlExpr nullCharacter);
        SqlSelect slicedStageQuery = Sql.Select(
            Sql.SelectBody(
                columns: fields
                    .Select(field => (SqlExpr)Sql.ExprAlias(
                        BuildFieldSlice(field.offset, field.length, nullCharacter),
                        Sql.AsClause(Sql.SimpleName(field.Name))))
                    .Concat(fileRowNumber)
                    .ToArray(),
                selectBodyClauses: new SqlSelectBodyClause[] { recordsFrom }
            )
        );

        // Each sliced field is cast to its boundary type.
        List<SqlExpr> positionalColumns = fields
            .Select(field =>
            {
                SqlExpr value = Sql.SingleNameExpr(field.Name);
                if (field.IsNumber)
                {
                    // An empty (all-blank) number field reads as zero; any
                    // other value goes through TRY_CAST.
                    value = Call(
                        "IFF",
                        Sql.Eql(Call("TRIM", value), EmptyString()),
                        Sql.LiteralExpr(Sql.Literal(0)),
                        Sf.TryCastFunction(Call("TRIM", value), field.DataType));
                }
                else
                {
                    // Trailing blanks are stripped only when the source asks
                    // for it; the value is then cast to its boundary type.
                    if (Source.StripTrailingBlanks)
                    {
                        value = Call("RTRIM", value);
                    }

                    value = Sql.ExplicitCast(value, field.DataType);
                }

                return (SqlExpr)Sql.ExprAlias(value, Sql.AsClause(Sql.SimpleName(field.Name)));
            })
            .ToList();

        // In the sliced form the row number is aliased in the inner query, so the outer query only
        // passes it through by name.
        if (fileRowNumberColumn != null)
        {
            positionalColumns.Add(Sql.SingleNameExpr(fileRowNumberColumn));
        }

        SqlFromClause fromClause = Sql.FromClause(
            tables: new SqlFromElement[]
            {
                Sql.DerivedTableFactor(Sql.SubQuery(slicedStageQuery)),
            }
        );

        // Only number fields are tested. A source with no number fields keeps every row and needs
        // no WHERE clause.
        var warnedFieldTests = fields
            .Where(field => field.IsNumber)
            .Select(field =>
                // Every predicate is itself parenthesized so the row
                // judgment reaches the outer predicate unchanged whatever
                // precedence the operands carry.
                (SqlExpr)Sql.ParenthesizedExpr(new List<SqlExpr>
                {
                    Sql.Or(
                        Sql.Or(
                            Sql.NullPredicate(
                                Sql.SingleNameExpr(field.Name),
                                Sql.NullPredicateIsNotNull()),
                            Sql.Eql(Call("TRIM", Sql.SingleNameExpr(field.Name)), EmptyString())
                        ),
                        Sql.NullPredicate(Sf.TryCastFunction(
                                Call("TRIM", Sql.SingleNameExpr(field.Name)),
                                field.DataType),
                            Sql.NullPredicateIsNotNull(Sql.NotKeyword()))
                    ),
                })
            )
            .ToList();

        if (warnedFieldTests.Count == 0)
        {
            return Sql.Select(
                Sql.SelectBody(
                    columns: positionalColumns,
                    selectBodyClauses: new SqlSelectBodyClause[] { fromClause }
                )
            );
        }

        // A row is kept only when every number field passes its test: NULL, blank, or castable. A
        // single unconvertible number field drops the whole row.
        SqlExpr failedCast = warnedFieldTests
            .Aggregate((left, right) => Sql.And(left, right));

        return Sql.Select(
            Sql.SelectBody(
                columns: positionalColumns,
                selectBodyClauses: new SqlSelectBodyClause[] { fromClause, Sql.WhereClause(failedCast) }
            )
        );
    }

    private static bool CanSliceFixedWidth(InfPcFlatFileSource source)
    {
        // Slicing works on bytes, so the code page must map to a known encoding and must not be
        // multi-byte. Every column also needs exactly one layout, because the slice code pairs
        // columns with layouts by position.
        if (source.HasDisagreeingSessionLayouts
            || source.CodePage == null
            || !FlatFileStageHelper.CodePageToEncoding.ContainsKey(source.CodePage)
            || MultiByteCodePages.Contains(source.CodePage)
            || !TryBuildNullCharacter(source, out _)
            || source.SourceColumns.Count == 0
            || source.FieldLayouts.Count != source.SourceColumns.Count)
        {
            return false;
        }

        // Only number and string columns can be sliced.
        if (source.SourceColumns.Any(column => !IsNumberField(column) && !IsStringField(column)))
        {
            return false;
        }

        // In-order, non-overlapping layouts only: the slice algebra advances
        // through the layouts as one monotone cursor.
        int nextOffset = 0;
        // Line-sequential layouts are checked in offset order; unframed layouts in list order and
        // without gaps, as slicing accumulates their lengths. Every layout needs an offset and a
        // positive length, with no occurs count and no field property. Each offset must not fall
        // before the previous field's end, so overlapping fields are refused.
        foreach (var layout in source.FieldLayouts.OrderBy(layout => source.IsLineSequential ? layout.PhysicalOffset : 0))
        {
            if (layout?.PhysicalOffset is not { } offset
                || layout.PhysicalLength is not > 0
                || layout.Occurs != 0
                || layout.FieldProperty != 0
                || offset < nextOffset
                || (!source.IsLineSequential && offset != nextOffset))
            {
                return false;
            }

            nextOffset = offset + layout.PhysicalLength.Value;
        }

        return true;
    }

    /// <summary>
    /// Builds Informatica's null-character as a Snowflake SQL value — an
    /// empty string, and <c>false</c>, when none can be built. ASCII is a
    /// single-character literal, escaped for a single-quoted Snowflake
    /// literal; BINARY is constructed via Snowflake's CHR function for a
    /// byte value up to 127.
    /// </summary>
    private static bool TryBuildNullCharacter(InfPcFlatFileSource source, out SqlExpr nullCharacter)
    {
        // The out value is an empty string on failure. CanSliceFixedWidth refuses such sources, so
        // a sliced read always has a real marker.
        nullCharacter = EmptyString();
        // An ASCII null character must be exactly one character long. Backslashes and quotes are
        // escaped so the single-quoted literal keeps that one character.
        if (string.Equals(source.NullCharType, AsciiNullCharType, System.StringComparison.OrdinalIgnoreCase)
            && source.NullCharacter.Length == 1)
        {
            var escaped = source.NullCharacter.Replace(@"\", @"\\").Replace("'", "''");
            nullCharacter = Sql.LiteralExpr(Sql.Literal(escaped));
            return true;
        }

        // A BINARY null character must be a plain non-negative decimal with no sign or spaces, at
        // most 127, so that CHR yields a single ASCII character.
        if (string.Equals(source.NullCharType, BinaryNullCharType, System.StringComparison.OrdinalIgnoreCase)
            && int.TryParse(source.NullCharacter, NumberStyles.None, CultureInfo.InvariantCulture, out int byteValue)
            && byteValue <= 127)
        {
            nullCharacter = Call("CHR", Sql.LiteralExpr(Sql.Literal(byteValue)));
            return true;
        }

        return false;
    }

    private static bool IsNumberField(Snowflake.SnowConvert.EtlToDbt.Models.Columns.Column column)
    {
        return InfPcToSnowflakeTypeMapper.Instance.MapToSnowflakeType(column.DataType) == "NUMBER";
    }

    private static bool IsStringField(Snowflake.SnowConvert.EtlToDbt.Models.Columns.Column column)
    {
        return InfPcToSnowflakeTypeMapper.Instance.MapToSnowflakeType(column.DataType) == "VARCHAR";
    }

    // Slices one field out of the record line with SUBSTR at its 1-based
    // offset, projecting NULL where the null character marks the field.
    private SqlExpr BuildFieldSlice(int offset, int length, SqlExpr nullCharacter)
    {
        SqlExpr line = Sql.SingleNameExpr(LinePositional);
        SqlExpr slice = Call(
            "SUBSTR",
            line,
            Sql.LiteralExpr(Sql.Literal(offset + 1)),
            Sql.LiteralExpr(Sql.Literal(length)));

        // Without repeatability, a field counts as null when it starts with the null character.
        // When the character is repeatable, the field counts as null only if removing every
        // occurrence leaves it empty.
        SqlExpr repeatedMarker = Call("STARTSWITH", slice, nullCharacter);
        if (Source.IsNullCharacterRepeatable)
        {
            repeatedMarker = Sql.Eql(
                Call("REPLACE", slice, nullCharacter, EmptyString()),
                EmptyString());
        }

        // Field length semantics follow Informatica's source reader. A short
        // fixed-width record is not a rejected row: it contributes a shorter,
        // possibly empty, field.
        SqlGt slicedFieldInBounds = Sql.Gt(Call("LENGTH", line), Sql.LiteralExpr(Sql.Literal(offset)));
        SqlLiteralExpr nullProjection = Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null));

        // Here the null marker applies only when the field lies within the record. A field past
        // the record end keeps its slice, which SUBSTR returns empty.
        if (!Source.IsLineSequential)
        {
            // The null marker is consulted only for an in-bounds field; a
            // field past the record end keeps its slice.
            return Call(
                "IFF",
                Sql.And(slicedFieldInBounds, repeatedMarker),
                nullProjection,
                slice);
        }

        // For line-sequential records a field past the line end, or one the
        // null marker marks, projects NULL while the row continues.
        return Call(
            "IFF",
            Sql.And(slicedFieldInBounds, Sql.Not(repeatedMarker)),
            slice,
            nullProjection);
    }

    private SqlFromClause BuildFixedLengthRecordsFrom(SqlFromClause stageFrom, int recordLength, int lastFieldOffset)
    {
        SqlExpr records = Sql.SingleNameExpr(LinePositional);
        if (Source.SkipRows > 0)
        {
            // With no record delimiter, SKIP_HEADER cannot apply, so the first SkipRows
            // newline-ended lines are cut from the body with a regex instead. For example,
            // SkipRows = 2 yields ^([^\n]*(\n|$)){2}.
            var skippedPrefix = Sql.LiteralExpr(Sql.Literal($"^([^\\n]*(\\n|$)){{{Source.SkipRows}}}"));
            records = Call("REGEXP_REPLACE", records, skippedPrefix, EmptyString());
        }

        SqlSelect boundedFile = Sql.Select(
            Sql.SelectBody(
                columns: new SqlExpr[]
                {
                    Sql.ExprAlias(records, Sql.AsClause(Sql.SimpleName(FileBodyColumn))),
                },
                selectBodyClauses: new SqlSelectBodyClause[] { stageFrom }));

        var fileBody = Sql.SingleNameExpr(FileBodyColumn);
        var fileLength = Call("LENGTH", fileBody);
        // Lowering the generated range's upper bound by the last field's offset minus one keeps
        // out trailing record starts too short to reach the last field. For example, a
        // 100-character body whose last field sits at offset 30 generates starts below 71.
        var finalRecordStart = Math.Max(lastFieldOffset, 1);
        if (finalRecordStart > 1)
        {
            fileLength = Sql.Minus(fileLength, Sql.LiteralExpr(Sql.Literal(finalRecordStart - 1)));
        }

        SqlTableValuedFunctionCall recordGenerator = Sql.TableValuedFunctionCall(
            Sql.SimpleName("FLATTEN"),
            Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(Call(
                    "ARRAY_GENERATE_RANGE",
                    Sql.LiteralExpr(Sql.Literal(0)),
                    fileLength,
                    Sql.LiteralExpr(Sql.Literal(recordLength + Source.PadBytes)))),
            }));

        SqlSelect recordSource = Sql.Select(
            Sql.SelectBody(
                columns: new SqlExpr[]
                {
                    Call("SUBSTR", fileBody, Sql.Plus(Sql.SingleNameExpr(FlattenValueColumn), Sql.LiteralExpr(Sql.Literal(1))), Sql.LiteralExpr(Sql.Literal(recordLength))),
                    // The whole body is one stage row, so each record is numbered by its 1-based
                    // position in the body instead of METADATA$FILE_ROW_NUMBER.
                    Sql.ExprAlias(Sql.Plus(Sql.SingleNameExpr(FlattenIndexColumn), Sql.LiteralExpr(Sql.Literal(1))), Sql.AsClause(Sql.SimpleName(FileRowNumberColumn))),
                },
                selectBodyClauses: new SqlSelectBodyClause[]
                {
                    Sql.FromClause(
                        tables: new SqlFromElement[]
                        {
                            Sql.DerivedTableFactor(Sql.SubQuery(boundedFile)),
                            Sql.LateralTableFactor(recordGenerator),
                        }),
                }));

        return Sql.FromClause(
            tables: new SqlFromElement[]
            {
                Sql.DerivedTableFactor(Sql.SubQuery(recordSource)),
            }
        );
    }

    private static SqlExpr Call(string functionName, params SqlExpr[] arguments)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr(functionName),
            Sql.ArgumentList(
                arguments
                    .Select(argument => Sql.Argument(argument))
                    .ToArray()));
    }

    private static SqlExpr EmptyString()
    {
        return Sql.LiteralExpr(Sql.Literal(string.Empty));
    }

    /// <summary>
    /// The shared bound-stage FROM clause — one well-known place for this
    /// construct, so every stage read and every lookup query build identical
    /// FROM clauses without cross-depending on each other.
    /// </summary>
    public static SqlFromClause BuildBoundLandStageFromClause(string boundStagePath, string fileFormatName)
    {
        SqlTableOrQueryFactor boundCall = FlatFileStageHelper.BuildBoundLandStageCall(boundStagePath, fileFormatName);
        return Sql.FromClause(
            tables: new SqlFromElement[]
            {
                boundCall,
            });
    }

    /// <summary>
    /// The composed <c>CREATE FILE FORMAT IF NOT EXISTS</c> DDL the bound
    /// call's <c>format_name</c> references, or <c>null</c> when the plan has
    /// no stage file at all (a FixedWidth read).
    /// </summary>
    public string BuildFileFormatDdl()
    {
        if (!HasStageRead)
        {
            return null;
        }

        var fileFormatProperties = BuildFileFormatOptions();
        var createFileFormat = Sf.CreateFileFormat(
            Sql.SimpleName(FileFormatName),
            null,
            null,
            Sql.IfNotExists(),
            fileFormatProperties);
        // The trailing whitespace from pretty-printing is trimmed so callers get the bare
        // statement.
        return Miberia.Snow.Common.CommonUtils
            .PrettyPrint(Sf.Stat(createFileFormat), null, true, false, null)
            .TrimEnd();
    }

    private List<SqlNameExprValue> BuildFileFormatOptions()
    {
        var source = Source;

        // TYPE is always CSV; the remaining options follow the read kind
        // and the source's own attributes.
        var options = new List<SqlNameExprValue>
        {
            Sf.NameExprValue(
                Sql.SimpleName(FileFormatTypeOption),
                true,
                Sql.LiteralExpr(Sql.Literal(CsvFormatType))),
        };
        bool sliced = Kind == InfPcFlatFileReadKind.FixedWidthSliced;

        // A sliced source without line framing is read as one body and split
        // into records by offset, so no record delimiter applies.
        bool sentinel = sliced && !source.IsLineSequential;

        if (sentinel)
        {
            options.Add(Sf.NameExprValue(
                Sql.SimpleName(RecordDelimiterOption),
                true,
                Sql.SingleNameExpr(NoneLiteral)));
        }

        if (sliced)
        {
            // A sliced read takes the whole line as one field: no field
            // delimiter and no escape character.
            options.Add(Sf.NameExprValue(
                Sql.SimpleName(FieldDelimiterOption),
                true,
                Sql.SingleNameExpr(NoneLiteral)));
            options.Add(Sf.NameExprValue(
                Sql.SimpleName(EscapeUnenclosedFieldOption),
                true,
                Sql.SingleNameExpr(NoneLiteral)));
        }
        else if (!string.IsNullOrEmpty(source.Delimiter))
        {
            options.Add(Sf.NameExprValue(
                Sql.SimpleName(FieldDelimiterOption),
                true,
                Sql.LiteralExpr(Sql.Literal(source.Delimiter))));
        }

        // A decoded text qualifier becomes the optional enclosing character
        // of a delimited read.
        var textQualifier = FlatFileStageHelper.DecodeTextQualifier(source.TextQualifier);
        // A text qualifier encloses fields only in a delimited read. A sliced read takes each line
        // whole, so the qualifier is ignored there.
        if (!sliced && textQualifier is { Length: > 0 })
        {
            var escaped = textQualifier.Replace("'", "''");
            options.Add(Sf.NameExprValue(
                Sql.SimpleName(FieldEnclosedByOption),
                true,
                Sql.LiteralExpr(Sql.Literal(escaped))));
        }

        // UTF8 is left out of the options, and an unmapped code page adds no ENCODING option.
        if (!string.IsNullOrEmpty(source.CodePage)
            && FlatFileStageHelper.CodePageToEncoding.TryGetValue(source.CodePage, out var encoding)
            && !string.Equals(encoding, "UTF8", StringComparison.OrdinalIgnoreCase))
        {
            options.Add(Sf.NameExprValue(
                Sql.SimpleName(EncodingOption),
                true,
                Sql.LiteralExpr(Sql.Literal(encoding))));
        }

        // A sliced read without line framing skips its leading rows in the body regex, so
        // SKIP_HEADER is added only for framed reads.
        if (source.SkipRows > 0 && !sentinel)
        {
            options.Add(Sf.NameExprValue(
                Sql.SimpleName(SkipHeaderOption),
                true,
                Sql.SingleNameExpr(source.SkipRows.ToString(CultureInfo.InvariantCulture))));
        }

        // Blank lines are skipped only for a line-framed sliced read. Delimited reads read empty
        // fields as NULL instead, and a sentinel read gets neither option.
        if (sliced && !sentinel)
        {
            options.Add(Sf.NameExprValue(
                Sql.SimpleName(SkipBlankLinesOption),
                true,
                Sql.SingleNameExpr(TrueLiteral)));
        }
        else if (!sliced)
        {
            options.Add(Sf.NameExprValue(
                Sql.SimpleName(EmptyFieldAsNullOption),
                true,
                Sql.SingleNameExpr(TrueLiteral)));
        }

        return options;
    }
}

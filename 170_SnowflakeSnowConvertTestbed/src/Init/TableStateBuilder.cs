/*
 * Turns one artifact's description of a table into a replayable TestbedTableState and adds it to
 * the context's accumulator. Build walks the artifact's columns and resolves each one's integer
 * bounds, string width and null refusal through the consumer helpers. It maps each column to a
 * ColumnState and passes it through the used-type adopter. A flat file or spreadsheet layout, when
 * present, reshapes those columns; foreign keys, indexes, checks and byte budgets are converted
 * afterwards. Every resolver and converter appends its messages to one shared diagnostics list,
 * which ends up on the table state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Testbed.Spec;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init
{
    /// <summary>
    /// Builds the replayable table state from a single <see cref="ObjectBuildContext"/> and adds it to
    /// the context's accumulator.
    /// </summary>
    internal sealed class TableStateBuilder : IObjectStateBuilder
    {

        // The placeholder a warning uses for an index with no name.
        private const string UnnamedIndex = "(unnamed)";

        // The type of the numeric columns a spreadsheet sink maps onto; those are generated as whole numbers.
        private const string SpreadsheetNumberType = "FLOAT";

        /// <summary>
        /// Turns mined expressions into value or predicate expressions: the computed value of a
        /// computed column and the root of each check decomposition.
        /// </summary>
        private readonly IExprNormalizer _normalizer;
        /// <summary>
        /// These four helpers are created once in the constructor and reused by every Build call on
        /// this builder instance.
        /// </summary>
        private readonly UsedTypeAdopter _usedTypes;
        private readonly ConsumerStringWidth _consumerWidths;
        private readonly ConsumerNonNull _nonNullReads;
        private readonly ConsumerNonZero _divisorReads;

        /// <summary>The phrase a warning uses for a compound, non-variable file path expression.</summary>
        internal const string CompoundExpressionPhrase = "is the expression";

        /// <summary>
        /// Matches an expression that is exactly one bracketed variable reference with optional
        /// surrounding whitespace, for example "  @[User::InPath] " captures the name
        /// "User::InPath". The name cannot contain ']', and a match running past one second throws
        /// a RegexMatchTimeoutException instead of returning.
        /// </summary>
        private static readonly Regex SingleVariableExpression = new Regex(
            "^\\s*@\\[(?<name>[^\\]]+)\\]\\s*$", RegexOptions.CultureInvariant, TimeSpan.FromSeconds(1));

        /// <summary>
        /// The normalizer is stored as given; the consumer helpers are built here rather than
        /// injected.
        /// </summary>
        public TableStateBuilder(IExprNormalizer normalizer)
        {
            _normalizer = normalizer;
            _usedTypes = new UsedTypeAdopter();
            _consumerWidths = new ConsumerStringWidth();
            _nonNullReads = new ConsumerNonNull();
            _divisorReads = new ConsumerNonZero();
        }

        public void Build(ObjectBuildContext context)
        {
            TestbedArtifact artifact = context.Artifact;
            string objectName = artifact.ResolvedName(context.Stem);
            // A null column list is treated as empty, so the column loop, foreign key merge and
            // index checks all run over no columns instead of failing.
            var columns = artifact.Columns ?? Array.Empty<ArtifactColumn>();

            // The one list every resolver below appends to; it becomes the table's Diagnostics, so
            // messages appear in the order the calls are made.
            var diag = new List<string>();

            // A partition column needs structured range bounds, as a date range or a numeric range;
            // without either the partition is dropped with a diagnostic.
            RangeState range = artifact.DateRange is { } dateRange ? new RangeState { Low = dateRange.Low, High = dateRange.High } : null;
            // Both a date range and a numeric range may be present; each is copied onto the
            // partition column independently.
            PeriodState period = artifact.NumericRange is { } numericRange ? new PeriodState { Low = numericRange.Low, High = numericRange.High } : null;
            // The drop message is added only when neither range exists. The column still counts as
            // the partition column below, so it stays non-nullable but carries no Range or
            // PartitionPeriod.
            if (artifact.PartitionColumn != null && range == null && period == null)
            {
                diag.Add($"Partition column '{artifact.PartitionColumn}' has no structured range bounds (unsupported partition kind or out-of-range numeric bounds); partition dropped.");
            }

            var columnStates = new List<ColumnState>(columns.Count);
            var nonNullColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var column in columns)
            {
                // The partition name match is ordinal and case-sensitive, while the non-null set
                // and the index lookups ignore case.
                bool isPartitionColumn = artifact.PartitionColumn != null && string.Equals(column.Name, artifact.PartitionColumn, StringComparison.Ordinal);

                // The partition column is never nullable.
                bool nullable = column.Nullable && !isPartitionColumn;

                // The integer range is resolved first and handed to the divisor reader, whose
                // returned pair becomes the column's final IntegerLow and IntegerHigh.
                var divisor = _divisorReads.Resolve(column, ConsumerIntegerRange.Resolve(column, diag), diag);
                long? min = divisor.Item1, max = divisor.Item2;
                int? width = _consumerWidths.Resolve(column, diag);
                // A column whose consumers refuse nulls gets no null rows.
                bool nonNull = _nonNullReads.RefusesNulls(column, diag);
                // The name is remembered so that foreign keys on this column also lose their null
                // fraction after the loop.
                if (nonNull)
                {
                    nonNullColumns.Add(column.Name);
                }
                // Adopt receives the finished state together with the column's UsedType, and its
                // result is what gets stored. An empty enum domain is stored as null, and IsXml
                // and IsComputed become null unless true. A column that refuses nulls gets a null
                // fraction of 0 even when it is declared nullable, and Precision holds the
                // consumer-resolved width rather than a declared precision.
                columnStates.Add(_usedTypes.Adopt(new ColumnState
                {
                    Name = column.Name,
                    Type = column.Type,
                    Nullable = nullable,
                    Unique = column.Unique,
                    Enum = column.EnumDomain is { Count: > 0 } ? column.EnumDomain : null,
                    NullFraction = nonNull ? 0 : SpecDefaults.InitialNullFraction(nullable, column.HasDefault),
                    // Range bounds are carried on the partition column only.
                    Range = isPartitionColumn ? range : null,
                    PartitionPeriod = isPartitionColumn ? period : null,
                    CheckPredicate = column.CheckDecomposition?.Raw,
                    IsInteger = column.IsInteger,
                    IsNumber = column.IsNumber,
                    IsString = column.IsString,
                    IsDate = column.IsDate,
                    IsDatetime = column.IsDatetime,
                    IsXml = column.IsXml == true ? true : null,
                    IsBoolean = column.IsBoolean,
                    IsBinary = column.IsBinary,
                    IsIdentity = column.IsIdentity,
                    // The computed details are carried only for a computed column.
                    IsComputed = column.IsComputed == true ? true : null,
                    ComputedExpression = column.IsComputed == true ? column.ComputedExpression : null,
                    ComputedInputs = column.IsComputed == true ? column.ComputedInputs : null,
                    ComputedCallsFunction = column.IsComputed == true ? column.ComputedCallsFunction : null,
                    ComputedValue = column.IsComputed == true ? _normalizer.ToValueExprOrNull(column.ComputedValue) : null,
                    HasDefault = column.HasDefault,
                    DefaultValue = column.DefaultValue,
                    SemanticType = column.SemanticClass,
                    Precision = width,
                    Scale = column.Scale,
                    IntegerLow = min,
                    IntegerHigh = max,
                    NumericLow = column.NumericLow,
                    NumericHigh = column.NumericHigh,
                    KeyByteWidth = column.KeyByteWidth,
                    RowByteWidth = column.RowByteWidth,
                    RowByteFixed = column.RowByteFixed,
                    StringLayout = column.StringLayout == null ? null : ToStringLayoutState(column.StringLayout),
                    Check = column.CheckDecomposition == null ? null : ToCheckState(column.CheckDecomposition),
                    // The column's own case sensitivity when the context knows it; otherwise null.
                    CaseInsensitive = context.ColumnCaseInsensitive?.TryGetValue(column.Name, out var columnCaseInsensitive) == true
                        ? columnCaseInsensitive : null,
                }, column.UsedType));
            }

            // Each layout converter adds mining issues and override warnings to the same
            // diagnostics list.
            FlatFileLayoutState flatFileLayout = artifact.FlatFile is { } flatFileArtifact
                ? ToFlatFileLayoutState(flatFileArtifact, diag) : null;
            // If both layouts exist, the flat file layout wins when shaping the table columns
            // below; both layouts are still stored on the table.
            ExcelFileLayoutState excelFileLayout = artifact.ExcelFile is { } excelArtifact
                ? ToExcelFileLayoutState(excelArtifact, diag) : null;

            // A flat file layout clamps the table columns; a spreadsheet retypes them.
            var tableColumns = flatFileLayout == null
                ? excelFileLayout == null ? columnStates : ToSheetColumns(columnStates)
                : flatFileLayout.ClampTableColumns(columnStates);

            // Every table built here starts with the same row count and seed.
            int rowCount = 500;
            int seed = 42;

            // The foreign keys, with the null fraction cleared on columns that refuse nulls.
            IReadOnlyList<ForeignKeyState> foreignKeys = WithoutNulls(
                ForeignKeyMerger.Build(columns, diag), nonNullColumns);

            // Property initializers run in textual order, so the messages from primary key
            // resolution, foreign key groups, checks and indexes reach diag in that order.
            var table = new TestbedTableState
            {
                Object = objectName,
                ObjectType = "TABLE",
                Backend = "faker",
                Seed = seed,
                RowCount = rowCount,
                PrimaryKey = new PrimaryKeyResolver().Resolve(objectName, artifact.PrimaryKey, columns, diag),
                Columns = tableColumns,
                ForeignKeys = foreignKeys,
                ForeignKeyGroups = new ForeignKeyGroupResolver().Resolve(artifact.ForeignKeys, diag),
                TableChecks = (artifact.TableChecks ?? Array.Empty<ArtifactPredicateDecomposition>())
                    .Select(ToCheckState).ToList(),
                Indexes = BuildIndexes(artifact.Indexes, columns, diag),
                Budget = artifact.IndexKeyByteBudget is { } ixBudget
                    ? new IndexKeyByteBudgetState { ClusteredBytes = ixBudget.ClusteredBytes, NonClusteredBytes = ixBudget.NonClusteredBytes }
                    : null,
                RowBudget = artifact.RowByteBudget is { } rowBudget
                    ? new RowByteBudgetState { MaxRowBytes = rowBudget.MaxRowBytes }
                    : null,
                Diagnostics = diag,
                CodeUnitId = context.CodeUnitId,
                ArtifactsPath = context.ArtifactsPath,
                SourceDatabase = context.SourceDatabase,
                SourceSchema = context.SourceSchema,
                SourceName = context.SourceName,
                TargetDatabase = context.TargetDatabase,
                TargetSchema = context.TargetSchema,
                TargetName = context.TargetName,
                FlatFile = flatFileLayout,
                ExcelFile = excelFileLayout,
            };
            // The table is added only after every conversion has finished, so the stored
            // Diagnostics list is complete.
            context.Accumulator.AddTable(table);
        }

        /// <summary>
        /// Clears the null fraction of each foreign key whose column refuses nulls.
        /// </summary>
        private static IReadOnlyList<ForeignKeyState> WithoutNulls(IReadOnlyList<ForeignKeyState> foreignKeys,
            IReadOnlySet<string> nonNullColumns)
        {
            // With no non-null columns, the input list itself is returned unchanged.
            if (nonNullColumns.Count == 0)
            {
                return foreignKeys;
            }
            // Each foreign key whose column is in the set is replaced by a copy with NullFraction
            // 0. The set built in Build ignores case, so "CustomerId" matches "customerid".
            var adjusted = new List<ForeignKeyState>();
            adjusted.AddRange(foreignKeys.Select(fk =>
                nonNullColumns.Contains(fk.Column) ? fk with { NullFraction = 0 } : fk));
            return adjusted;
        }

        /// <summary>
        /// Each mined issue becomes a warning naming the connection manager and package. The
        /// override is resolved from the connection string expression.
        /// </summary>
        private static FlatFileLayoutState ToFlatFileLayoutState(ArtifactFlatFileLayout layout, List<string> warnings)
        {
            foreach (var issue in layout.Issues ?? Array.Empty<string>())
            {
                warnings.Add($"Flat file '{layout.ConnectionManagerName}' in '{layout.PackagePath}': mining reported '{issue}'.");
            }

            var (overrideKind, overrideName) = OverrideOf("Flat file", "connection string",
                layout.ConnectionStringExpression, layout.ConnectionManagerName, layout.PackagePath,
                layout.ExpressionVariables, warnings);

            // A negative skip count becomes 0, and a missing one also gives 0; a missing header
            // flag means no header row. SourcePath falls back to DesignTimePath.
            return new FlatFileLayoutState
            {
                Format = layout.Format,
                Columns = (layout.Columns ?? Array.Empty<ArtifactFlatFileColumn>())
                    .Select(ToFlatFileColumnState).ToList(),
                HeaderRow = layout.ColumnNamesInFirstDataRow ?? false,
                HeaderRowsToSkip = Math.Max(0, layout.HeaderRowsToSkip ?? 0),
                DataRowsToSkip = Math.Max(0, layout.DataRowsToSkip ?? 0),
                HeaderRowDelimiter = layout.HeaderRowDelimiter,
                RowDelimiter = layout.RowDelimiter,
                TextQualifier = layout.TextQualifier,
                CodePage = layout.CodePage,
                Unicode = layout.Unicode ?? false,
                PackagePath = layout.PackagePath,
                ConnectionManagerName = layout.ConnectionManagerName,
                IsProjectLevel = layout.IsProjectLevelConnection ?? false,
                SourcePath = layout.SourcePath ?? layout.DesignTimePath,
                FileName = layout.FileName,
                StagePath = layout.StagePath,
                OverrideKind = overrideKind,
                OverrideName = overrideName,
                HeaderRecord = layout.HeaderRecord,
                TrailerRecord = layout.TrailerRecord,
            };
        }

        /// <summary>
        /// Mirrors the flat file conversion, but resolves the override from the ExcelFilePath
        /// expression.
        /// </summary>
        private static ExcelFileLayoutState ToExcelFileLayoutState(ArtifactExcelFileLayout layout, List<string> warnings)
        {
            foreach (var issue in layout.Issues ?? Array.Empty<string>())
            {
                warnings.Add($"Excel file '{layout.ConnectionManagerName}' in '{layout.PackagePath}': mining reported '{issue}'.");
            }

            var (overrideKind, overrideName) = OverrideOf("Excel file", "ExcelFilePath",
                layout.FilePathExpression, layout.ConnectionManagerName, layout.PackagePath,
                layout.ExpressionVariables, warnings);

            // Unlike the flat file layout, a missing header flag here means the first row is a
            // header.
            return new ExcelFileLayoutState
            {
                Sheet = layout.Sheet,
                // Absent the flag, the first row is taken as a header.
                HeaderRow = layout.HeaderRow ?? true,
                PackagePath = layout.PackagePath,
                ConnectionManagerName = layout.ConnectionManagerName,
                IsProjectLevel = layout.IsProjectLevelConnection ?? false,
                SourcePath = layout.SourcePath ?? layout.DesignTimePath,
                FileName = layout.FileName,
                OverrideKind = overrideKind,
                OverrideName = overrideName,
            };
        }

        /// <summary>
        /// Adjusts the columns for a spreadsheet: none is nullable, a number of the spreadsheet number
        /// type is generated as an integer, and a datetime is generated as a date.
        /// </summary>
        private static List<ColumnState> ToSheetColumns(IReadOnlyList<ColumnState> columns) =>
            columns.Select(column => column with
            {
                Nullable = false,
                NullFraction = SpecDefaults.InitialNullFraction(false, column.HasDefault),
                IsInteger = column.IsInteger || (column.IsNumber && string.Equals(column.Type, SpreadsheetNumberType, StringComparison.OrdinalIgnoreCase)),
                IsDate = column.IsDate || column.IsDatetime,
                IsDatetime = false,
            }).ToList();

        /// <summary>
        /// Resolves how a run can repoint the file: through the connection manager when there is no
        /// expression, through the variable when the expression is a single variable. Any other
        /// expression is warned about and yields no override.
        /// </summary>
        private static (string OverrideKind, string OverrideName) OverrideOf(string fileKind,
            string expressionProperty, string expression, string connectionManager, string packagePath,
            IReadOnlyList<ArtifactFlatFileVariable> expressionVariables, List<string> warnings)
        {
            // With no expression, the file is repointed through its connection manager.
            if (string.IsNullOrWhiteSpace(expression))
            {
                return ("connection_manager", connectionManager);
            }
            // "@[User::InPath]" yields ("variable", "User::InPath"); a compound expression such as
            // "@[User::Dir] + \"a.csv\"" fails the match and falls through to the warning.
            var match = SingleVariableExpression.Match(expression);
            if (match.Success)
            {
                return ("variable", match.Groups["name"].Value);
            }
            // The variables the expression reads are listed for the warning; OfType drops entries
            // with a null name, and an empty result omits the "(reading ...)" part.
            string read = string.Join(", ", (expressionVariables ?? Array.Empty<ArtifactFlatFileVariable>())
                .Select(v => v.Name).OfType<string>());
            warnings.Add($"{fileKind} '{connectionManager}' in '{packagePath}': its {expressionProperty} {CompoundExpressionPhrase} '{expression}'"
                + (read.Length == 0 ? string.Empty : " (reading " + read + ")")
                + ", so a run cannot repoint it; the file is to be delivered to the path the expression evaluates to.");
            // A pair of nulls means the run has no way to repoint this file.
            return (null, null);
        }

        private static FlatFileColumnState ToFlatFileColumnState(ArtifactFlatFileColumn column)
        {
            // Takes the smaller of the positive widths: MaximumWidth 50 and SinkWidth 30 give 30,
            // while 0 and null give null, because Min over an empty nullable sequence returns
            // null.
            var width = new[] { column.MaximumWidth, column.SinkWidth }
                .Where(w => w.HasValue && w.Value > 0).Min();
            // A null name becomes empty, and the table column falls back to this name when no
            // output column is given.
            string name = column.Name ?? string.Empty;
            return new FlatFileColumnState
            {
                Name = name,
                TableColumn = string.IsNullOrEmpty(column.OutputColumn) ? name : column.OutputColumn,
                Delimiter = column.ColumnDelimiter,
                EffectiveWidth = width,
                TextQualified = column.TextQualified ?? false,
                SinkTable = column.SinkTable,
                SinkColumn = column.SinkColumn,
            };
        }

        /// <summary>
        /// Drops, with a warning, each index that has no key columns or names a column the table
        /// does not declare; the rest are copied in their original order.
        /// </summary>
        private static IReadOnlyList<IndexState> BuildIndexes(
            IReadOnlyList<ArtifactIndex> indexes,
            IReadOnlyList<ArtifactColumn> artifactColumns,
            List<string> warnings)
        {
            // A missing or empty index list yields an empty array, never null.
            if (indexes is null || indexes.Count == 0)
            {
                return Array.Empty<IndexState>();
            }

            // Index columns are checked against the declared names ignoring case, so an index on
            // "ID" matches a column "Id".
            var declaredColumns = new HashSet<string>(artifactColumns.Select(column => column.Name), StringComparer.OrdinalIgnoreCase);
            var built = new List<IndexState>(indexes.Count);
            foreach (var index in indexes)
            {
                var keyColumns = index.Columns;
                if (keyColumns is null || keyColumns.Count == 0)
                {
                    // An index with no key columns is not built.
                    warnings.Add($"Index '{index.Name ?? UnnamedIndex}' has no key columns; dropped.");
                    continue;
                }
                // Every unknown column is listed: an index on (Id, Foo) with Foo undeclared warns
                // about 'Foo' alone and drops the whole index.
                var unknown = keyColumns.Where(column => !declaredColumns.Contains(column)).ToList();
                if (unknown.Count > 0)
                {
                    // An index on a column the table does not declare is dropped.
                    warnings.Add($"Index '{index.Name ?? UnnamedIndex}' references unknown column(s) " +
                                 $"'{string.Join(", ", unknown)}'; dropped.");
                    continue;
                }
                // The key columns are copied into a new array rather than kept as the artifact's
                // list.
                built.Add(new IndexState
                {
                    Columns = keyColumns.ToArray(),
                    Name = index.Name,
                    IsUnique = index.IsUnique,
                    IsClustered = index.IsClustered,
                });
            }
            return built;
        }

        /// <summary>
        /// Null sublists stay null. A null literal or middle value becomes an empty string, and a
        /// slice width of 0 or less becomes null.
        /// </summary>
        private static StringLayoutState ToStringLayoutState(ArtifactStringLayout layout) => new()
        {
            MinLength = layout.MinLength,
            RequiredLiterals = layout.RequiredLiterals?.Select(l => new RequiredLiteralState
            {
                Literal = l.Literal ?? string.Empty,
                MinPosition = l.MinPosition,
            }).ToList(),
            Prefixes = layout.Prefixes,
            Suffixes = layout.Suffixes,
            Segments = layout.Segments?.Select(s => new StringSegmentState
            {
                OffsetFromEnd = s.OffsetFromEnd,
                Width = s.Width,
                ValueDomain = s.ValueDomain,
            }).ToList(),
            MiddleValues = layout.MiddleValues?.Select(m => new MiddleValueState
            {
                Position = m.Position,
                Value = m.Value ?? string.Empty,
                SliceWidth = m.SliceWidth > 0 ? m.SliceWidth : null,
            }).ToList(),
        };

        /// <summary>
        /// An instance method because the root goes through the normalizer; it serves both a
        /// column's own check and each table-level check.
        /// </summary>
        private CheckConstraintState ToCheckState(ArtifactPredicateDecomposition decomposition) => new()
        {
            Raw = decomposition.Raw,
            Root = _normalizer.ToExprOrNull(decomposition.Root),
            Diagnostics = decomposition.Diagnostics?.Select(d => new PredicateDiagnosticState
            {
                Reason = d.Reason,
                Expression = d.Expression,
            }).ToList(),
        };
    }
}

using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
/// Lifts one source component's flat-file layout — its connection manager facts plus the columns it writes —
/// into the testbed layout shape.
/// </summary>
public sealed class SsisFlatFileLayoutBuilder
{
    public const string ConnectionManagerUnresolved = "connection_manager_unresolved";
    public const string DynamicPathUnresolved = "dynamic_path_unresolved";
    public const string ForEachFileLoopUnsupported = "for_each_file_loop_unsupported";
    public const string FileNameUnresolved = "file_name_unresolved";
    public const string NoFlatFileColumns = "no_flat_file_columns";
    public const string UnsupportedFormatPrefix = "unsupported_format:";

    private const string DelimitedFormat = "Delimited";

    /// <summary>
    /// The SSIS text-qualifier value for "no qualifier"; a qualifier equal to it is reported as none.
    /// </summary>
    private const string NoTextQualifier = "<none>";

    private readonly SsisFlatFileConnectionManagerReader reader = new SsisFlatFileConnectionManagerReader();
    private readonly SsisPathExpressionEvaluator expressions = new SsisPathExpressionEvaluator();

    public TestbedFlatFileLayout Build(
        DtsxComponent source,
        SsisFlatFileConnection connection,
        SsisPreConversionAssessmentContext ctx)
    {
        var flags = new List<string>();

        SsisFlatFileConnectionFacts? facts = null;
        // Without a connection manager, facts stay null and every connection-derived setting falls
        // back to its default.
        if (connection.ConnectionManager is { } connectionManager)
        {
            facts = reader.Read(connectionManager, connection.RawConnectionManagerId);
        }
        else
        {
            flags.Add(ConnectionManagerUnresolved);
        }

        var data = facts?.Data;

        // With no stated format the file is assumed to be delimited. Any other format is still
        // reported but is flagged by its name, for example unsupported_format:FixedWidth.
        var format = DelimitedFormat;
        if (!string.IsNullOrWhiteSpace(data?.Format))
        {
            format = data!.Format;
        }
        // The comparison ignores case, so a format of delimited is not flagged.
        if (!string.Equals(format, DelimitedFormat, StringComparison.OrdinalIgnoreCase))
        {
            flags.Add(UnsupportedFormatPrefix + format);
        }

        var columns = BuildColumns(source, data, ColumnSinks.For(ctx.CurrentDataFlow), ctx);
        if (columns.Count == 0)
        {
            flags.Add(NoFlatFileColumns);
        }

        var designTimePath = EtlTestbedPaths.Absent(data?.ConnectionString);
        var propertyExpression = facts == null
            ? null
            : SsisPathExpressionUtils.GetConnectionStringExpression(facts.PropertyExpressions);

        var tokenValues = new List<TestbedFlatFileVariable>();
        var tokenPairs = new List<(string, string)>();
        string? resolvedPath = designTimePath;
        // The dynamic path replaces the design-time path only when a connection-string expression
        // exists. If evaluation fails, resolvedPath becomes null and the design-time path is left
        // in DesignTimePath.
        if (!string.IsNullOrWhiteSpace(propertyExpression))
        {
            resolvedPath = expressions.Evaluate(propertyExpression!, ctx, tokenValues, tokenPairs);
            if (resolvedPath == null)
            {
                flags.Add(DynamicPathUnresolved);
            }
        }

        // When the expression failed, the file name falls back to the design-time path.
        var fileName = FlatFileStageHelper.ExtractFileName(resolvedPath ?? designTimePath);
        if (fileName == null)
        {
            flags.Add(FileNameUnresolved);
        }

        /* A loop that walks a folder rotates the file the Data Flow reads, so the statically resolved file name
         * would not be the files the loop iterates. Leave the stage path unbound and flag it rather than emit a
         * plausible-looking wrong load. */
        string? stagePath = null;
        if (ReadsThroughAForEachFileLoop(source, ctx.Package))
        {
            flags.Add(ForEachFileLoopUnsupported);
        }
        else
        {
            // The token pairs filled by Evaluate above are what bind a runtime stage path, so this
            // call must come after that evaluation.
            stagePath = BoundStagePath(propertyExpression, resolvedPath, designTimePath, tokenPairs, connection, facts, ctx);
        }

        var rowDelimiter = data?.RowDelimiter;
        // When no row delimiter is set, the last column's delimiter ends each row instead.
        if (string.IsNullOrEmpty(rowDelimiter))
        {
            rowDelimiter = data?.LastColumnDelimiter;
        }

        return new TestbedFlatFileLayout(
            Format: format!,
            Columns: columns,
            ColumnNamesInFirstDataRow: data?.ColumnNamesInFirstDataRow ?? false,
            HeaderRowsToSkip: data?.HeaderRowsToSkip ?? 0,
            DataRowsToSkip: data?.DataRowsToSkip ?? 0,
            HeaderRowDelimiter: Decoded(data?.HeaderRowDelimiter),
            RowDelimiter: Decoded(rowDelimiter),
            TextQualifier: DecodedQualifier(data?.TextQualifier),
            CodePage: data?.CodePage,
            Unicode: data?.Unicode ?? false,
            LocaleId: data?.LocaleId,
            PackagePath: ctx.PackageKey,
            ConnectionManagerName: connection.Name,
            ConnectionManagerDtsId: EtlTestbedPaths.Absent(facts?.DtsId),
            IsProjectLevelConnection: connection.IsProjectLevel,
            DesignTimePath: designTimePath,
            SourcePath: resolvedPath,
            FileName: fileName,
            StagePath: stagePath,
            ConnectionStringExpression: EtlTestbedPaths.Absent(propertyExpression),
            ExpressionVariables: NullWhenEmpty(tokenValues),
            Issues: NullWhenEmpty(flags));
    }

    private static List<TestbedFlatFileColumn> BuildColumns(
        DtsxComponent source,
        SsisFlatFileConnectionData? data,
        ColumnSinks scope,
        SsisPreConversionAssessmentContext ctx)
    {
        var byExternalMetadataId = OutputColumnsByFileColumn(source);
        var columns = new List<TestbedFlatFileColumn>();

        /* Without a connection manager's column list the output columns are the only schema left. */
        if (data == null || data.Columns.Count == 0)
        {
            foreach (var (name, outputColumn) in byExternalMetadataId)
            {
                columns.Add(WithSink(Typed(
                    name: name,
                    outputColumn: outputColumn.Name.Value?.AsString(),
                    columnDelimiter: null,
                    maximumWidth: EtlTestbedPaths.ParseInt(outputColumn.Length.Value?.AsString()),
                    columnWidth: null,
                    ssisDataType: outputColumn.DataType.Value?.AsString(),
                    precision: EtlTestbedPaths.ParseInt(outputColumn.Precision.Value?.AsString()),
                    scale: EtlTestbedPaths.ParseInt(outputColumn.Scale.Value?.AsString()),
                    textQualified: false)
                    , outputColumn, scope, ctx));
            }
            return columns;
        }

        foreach (var definition in data.Columns)
        {
            // Connection-manager columns keep their declared order. Only those matched to an
            // output column get sink details, and unmatched ones are still listed without a sink.
            if (byExternalMetadataId.TryGetValue(definition.Name, out var outputColumn))
            {
                columns.Add(WithSink(ToColumn(definition, outputColumn), outputColumn, scope, ctx));
            }
            else
            {
                columns.Add(ToColumn(definition, null));
            }
        }

        return columns;
    }

    private static TestbedFlatFileColumn ToColumn(FlatFileColumnDefinition definition, DtsxOutputColumn? outputColumn)
    {
        return Typed(
            name: definition.Name,
            outputColumn: outputColumn?.Name.Value?.AsString(),
            columnDelimiter: Decoded(definition.ColumnDelimiter),
            maximumWidth: EtlTestbedPaths.ParseInt(definition.MaximumWidth),
            columnWidth: EtlTestbedPaths.ParseInt(definition.ColumnWidth),
            ssisDataType: definition.DtsDataType,
            precision: EtlTestbedPaths.ParseInt(definition.DataPrecision),
            scale: EtlTestbedPaths.ParseInt(definition.DataScale),
            textQualified: definition.IsTextQualified);
    }

    private static TestbedFlatFileColumn Typed(
        string name,
        string? outputColumn,
        string? columnDelimiter,
        int? maximumWidth,
        int? columnWidth,
        string? ssisDataType,
        int? precision,
        int? scale,
        bool textQualified)
    {
        // A blank SSIS type leaves the SQL type null, while the category is still classified from
        // the same value.
        var sqlType = string.IsNullOrWhiteSpace(ssisDataType)
            ? null
            : SsisToSnowflakeTypeMapper.Instance.MapToSnowflakeType(ssisDataType!);

        var category = EtlColumnTypeCategory.ClassifySsis(ssisDataType);
        return new TestbedFlatFileColumn(
            Name: name,
            OutputColumn: outputColumn,
            ColumnDelimiter: columnDelimiter,
            MaximumWidth: maximumWidth,
            ColumnWidth: columnWidth,
            Type: sqlType,
            IsInteger: category.IsInteger,
            IsNumber: category.IsNumber,
            IsString: category.IsString,
            IsDate: category.IsDate,
            IsDatetime: category.IsDatetime,
            IsBoolean: category.IsBoolean,
            IsBinary: category.IsBinary,
            Precision: precision,
            Scale: scale,
            TextQualified: textQualified);
    }

    /// <summary>
    /// Attaches the narrowest width among the downstream sinks that read the column, and the sink's table and column
    /// when there is exactly one sink.
    /// </summary>
    private static TestbedFlatFileColumn WithSink(
        TestbedFlatFileColumn column,
        DtsxOutputColumn outputColumn,
        ColumnSinks scope,
        SsisPreConversionAssessmentContext ctx)
    {
        var sinks = scope.Of(outputColumn, ctx);
        if (sinks.Count == 0)
        {
            return column;
        }

        // One column feeds possibly several loads, so the *bound* sink is carried only when there is exactly one.
        // The width keeps the narrowest across every sink regardless.
        var single = sinks.Count == 1 ? sinks[0] : null;
        return column with
        {
            SinkWidth = sinks.Min(sink => sink.Width),
            SinkTable = EtlTestbedPaths.Absent(single?.Table),
            SinkColumn = EtlTestbedPaths.Absent(single?.Column)
        };
    }

    /// <summary>
    /// Whether the source sits inside a Foreach File loop — the innermost enclosing file-enumerator container — whose
    /// file options can be read.
    /// </summary>
    private static bool ReadsThroughAForEachFileLoop(DtsxComponent source, DtsxExecutable? package)
    {
        var componentRefId = source.RefId.Value?.AsString();
        if (package?.Executables is not { HasValue: true } || string.IsNullOrEmpty(componentRefId))
        {
            return false;
        }

        /* Nesting is a property of the RefId prefix chain, not of declaration order: the innermost container whose
         * RefId prefixes the component's own reference is the one it reads through. */
        var enclosingFileLoop = DtsxExecutableWalker.WalkAll(package.Executables.Value.Executables)
            .Where(IsForEachFileContainer)
            .Select(container => (Container: container, Ref: container.RefId.Value.AsString()))
            .Where(candidate => candidate.Ref != null && componentRefId.StartsWith(candidate.Ref + "\\", StringComparison.Ordinal))
            .OrderByDescending(candidate => candidate.Ref!.Length)
            .Select(candidate => candidate.Container)
            .FirstOrDefault();
        if (enclosingFileLoop == null)
        {
            return false;
        }

        // A file loop counts only when its enumerator options can be read. If they cannot, the
        // source is treated as not looping and gets a bound stage path.
        return DtsxSsis.DataFlowStrategy.FlatFileDirectCopyPlan.TryGetForEachFileOptions(
            enclosingFileLoop,
            out _,
            out _,
            out _,
            out _,
            out _);
    }

    private static bool IsForEachFileContainer(DtsxControlFlowExecutable container)
        => container.ForEachEnumerator.Any(enumerator => string.Equals(
            enumerator.CreationName.Value.AsString(),
            "Microsoft.ForEachFileEnumerator",
            StringComparison.Ordinal));

    /// <summary>
    /// The stage path bound for the lander: a runtime landing path derived from the connection expression, else the
    /// file name a variable-driven expression resolves to, else the design-time file; null when none applies.
    /// </summary>
    private string? BoundStagePath(
        string? expression,
        string? sourcePath,
        string? designTimePath,
        List<(string Token, string Value)> tokenValues,
        SsisFlatFileConnection connection,
        SsisFlatFileConnectionFacts? facts,
        SsisPreConversionAssessmentContext ctx)
    {
        /* Name the lander for the package it reads off; the declaring file's name is the fallback. */
        var packageName = ctx.LandPackageName ?? Path.GetFileNameWithoutExtension(ctx.ParentFilePath);

        // An absent DtsId becomes null before it goes into the land prefix and stage path
        // builders.
        var dtsId = EtlTestbedPaths.Absent(facts?.DtsId);

        var fileProjectScope = SsisFlatFileConnectionManagerReader.ExtractProjectScope(ctx.ParentFilePath);

        var landPrefix = SsisNameUtilities.BuildLandPrefix(
            packageName,
            connection.Name,
            connection.IsProjectLevel,
            dtsId,
            fileProjectScope);

        /* First see whether this is a runtime-valid GetDirectoryName-based expression that becomes
         * a package-derived lander path. */
        if (SsisPathExpressionUtils.TryBuildRuntimeLandPath(expression, landPrefix, out _, out var runtimeStagePath, out _))
        {
            // A runtime land path is bound only when the expression evaluated. When the path could
            // not resolve, no stage path is returned, and the later fallbacks are deliberately not
            // tried.
            return sourcePath == null
                ? null
                : BindRuntimeStagePath(runtimeStagePath, tokenValues);
        }

        // A file-name expression is recognised using design-time token values, then evaluated with
        // variable values. When that evaluation yields no name, null is returned without falling
        // back to the design-time file.
        if (SsisFileNameExpression.TryCreate(
                expression,
                token => expressions.DesignValue(token, ctx),
                out var fileNameExpression))
        {
            /* Resolve the filename from the design-time variables and use the unified stage path builder. */
            var variableResolvedFileName = fileNameExpression.EvaluateFileName(token => expressions.VariableValue(token, ctx));
            return variableResolvedFileName == null
                ? null
                : FlatFileStageHelper.BuildSsisBoundLandStageFilePath(packageName, variableResolvedFileName, connection.Name, connection.IsProjectLevel, dtsId, fileProjectScope);
        }

        /*Expression could be only file name or any other unsupported token or mix of static and dynamic*/
        if (FlatFileStageHelper.HasResolvableFileName(designTimePath))
        {
            /* For design-time paths or unsupported dynamic expressions, reuse the same package-scope stage path. */
            return FlatFileStageHelper.BuildSsisBoundLandStageFilePath(packageName, designTimePath!, connection.Name, connection.IsProjectLevel, dtsId, fileProjectScope);
        }

        return null;
    }

    /// <summary>
    /// Replaces every token in the runtime lander stage path with its resolved value. A file component that is
    /// exactly a token is replaced by the last segment of that token's value.
    /// </summary>
    private static string BindRuntimeStagePath(
        string runtimeStagePath,
        List<(string Token, string Value)> tokenValues)
    {
        /* Split the file component from the directory at the path's own last '/'. */
        var fileSeparator = runtimeStagePath.LastIndexOf('/') + 1;
        var fileComponent = runtimeStagePath[fileSeparator..];
        var bound = new System.Text.StringBuilder(runtimeStagePath[..fileSeparator]);
        var boundFile = new System.Text.StringBuilder(fileComponent);

        foreach (var (token, value) in tokenValues)
        {
            // A file component that is exactly one token is replaced by the last path segment of
            // the token's value, so a value holding a full path cannot add directories to the
            // leaf.
            if (string.Equals(fileComponent, token, StringComparison.Ordinal))
            {
                boundFile.Clear();
                /* The exact token leaf is replaced by the last segment of its value, separator-agnostic because the
                 * value may be a Windows path. */
                var pathSegments = value.Replace('\\', '/').Split('/');
                boundFile.Append(pathSegments[pathSegments.Length - 1]);
            }
            else
            {
                // A token that is only part of the file component is replaced by its full value in
                // place.
                boundFile.Replace(token, value);
            }
            // The directory part is replaced for every token, whether or not the file component
            // matched exactly.
            bound.Replace(token, value);
        }

        return bound.Append(boundFile).ToString();
    }

    /// <summary>
    /// Writer columns (error outputs excluded) keyed by their external metadata column's name, falling back to the
    /// output column's own name.
    /// </summary>
    private static Dictionary<string, DtsxOutputColumn> OutputColumnsByFileColumn(DtsxComponent source)
    {
        var index = new Dictionary<string, DtsxOutputColumn>(StringComparer.OrdinalIgnoreCase);
        foreach (var output in source.Outputs.Where(output =>
                     !DtsxPipeline.IsMiningErrorOutput(output) && output.OutputColumns.HasValue))
        {
            var external = output.ExternalMetadataColumns.HasValue
                ? output.ExternalMetadataColumns.Value
                : null;
            foreach (var column in output.OutputColumns.Value.Columns)
            {
                var externalId = column.ExternalMetadataColumnId.Value?.Value.AsString();
                // The external metadata column's name is the file column's name, matched by RefId.
                // The output column's own name is used only when no external column matches.
                var name = external?.Columns
                               .FirstOrDefault(external => string.Equals(external.RefId.Value.AsString(), externalId, StringComparison.Ordinal))
                               ?.Name.Value?.Value.AsString()
                           ?? column.Name.Value?.AsString();
                if (!string.IsNullOrEmpty(name))
                {
                    // TryAdd keeps the first column under a case-insensitive name. A later
                    // duplicate, including one from another output, is dropped.
                    index.TryAdd(name, column);
                }
            }
        }
        return index;
    }

    private static string? Decoded(string? encoded)
    {
        // Both null and empty encoded values are reported as null rather than decoded.
        if (string.IsNullOrEmpty(encoded))
        {
            return null;
        }
        return SsisEncodingUtils.Decode(encoded);
    }

    private static string? DecodedQualifier(string? encoded)
    {
        var decoded = Decoded(encoded);
        // Decoding comes first, so an encoded form of the none marker is also reported as no
        // qualifier. The match ignores case.
        if (decoded == null || string.Equals(decoded, NoTextQualifier, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }
        return decoded;
    }

    /// <summary>
    /// Empty lists are reported as null, so the layout carries either no variables or flags, or at
    /// least one.
    /// </summary>
    private static IReadOnlyList<T>? NullWhenEmpty<T>(List<T> items)
    {
        if (items.Count == 0)
        {
            return null;
        }
        return items;
    }

    /// <summary>
    /// One column's downstream sink index, built once per writer: the destination readers keyed by input lineage id
    /// and the data conversions' copies keyed by the lineage they convert. A column reached through several
    /// conversions and fanned out to several destinations resolves to ALL of its sinks; the caller takes the narrowest
    /// width and — when there is exactly one sink — its table and column, for the respective binding.
    /// </summary>
    private sealed class ColumnSinks
    {
        private const string SourceInputColumnLineageIdProperty = "SourceInputColumnLineageID";

        private readonly Dictionary<string, List<(DtsxComponent Destination, DtsxInput Input, DtsxInputColumn Column)>> consumers;
        private readonly Dictionary<string, List<DtsxOutputColumn>> conversions;

        private ColumnSinks(
            Dictionary<string, List<(DtsxComponent, DtsxInput, DtsxInputColumn)>> consumers,
            Dictionary<string, List<DtsxOutputColumn>> conversions)
        {
            this.consumers = consumers;
            this.conversions = conversions;
        }

        public static ColumnSinks For(DtsxPipeline? pipeline)
        {
            var consumers = new Dictionary<string, List<(DtsxComponent, DtsxInput, DtsxInputColumn)>>(StringComparer.OrdinalIgnoreCase);
            var conversions = new Dictionary<string, List<DtsxOutputColumn>>(StringComparer.OrdinalIgnoreCase);
            if (pipeline == null)
            {
                return new ColumnSinks(consumers, conversions);
            }

            foreach (var component in pipeline.Components.Components
                         .Where(component => component.GetMiningDestinationKind() != Snowflake.Etl.AST.Mining.EtlMiningSourceKind.None))
            {
                foreach (var input in component.Inputs.Where(input => input.InputColumns != null))
                {
                    foreach (var column in input.InputColumns!.Columns)
                    {
                        // Keys are lineage ids with their decoration stripped and compared without
                        // regard to case. Ids that come out empty are skipped.
                        var key = LineageKey(column.LineageId.Value?.AsString());
                        if (key != null)
                        {
                            Append(consumers, key, (component, input, column));
                        }
                    }
                }
            }

            // Conversions are indexed by the lineage they convert, taken from the
            // SourceInputColumnLineageID property of each copy. Copies without that property are
            // not indexed.
            foreach (var copy in pipeline.Components.Components
                         .Where(IsDataConversion)
                         .SelectMany(ConversionCopies))
            {
                var key = LineageKey(ConvertedLineage(copy));
                if (key != null)
                {
                    Append(conversions, key, copy);
                }
            }

            return new ColumnSinks(consumers, conversions);
        }

        /// <summary>
        /// Every sink reached from this output column's lineage.
        /// </summary>
        public IReadOnlyList<SsisColumnSink> Of(DtsxOutputColumn outputColumn, SsisPreConversionAssessmentContext ctx)
        {
            // An output column with no usable lineage has no sinks.
            var key = LineageKey(outputColumn.LineageId.Value?.AsString());
            if (key == null)
            {
                return [];
            }
            // Each call starts a fresh visited set, so one column's walk does not hide sinks from
            // another column's walk.
            return Reached(key, ctx, new HashSet<string>(StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The lineage id with its mining decoration stripped, or null when nothing is left.
        /// </summary>
        private static string? LineageKey(string? lineage)
        {
            var key = DtsxComponent.StripMiningLineage(lineage);
            return key is { Length: > 0 } ? key : null;
        }

        private static void Append<T>(Dictionary<string, List<T>> index, string key, T value)
        {
            if (!index.TryGetValue(key, out var values))
            {
                values = [];
                index[key] = values;
            }
            values.Add(value);
        }

        private static bool IsDataConversion(DtsxComponent component)
            => string.Equals(component.ComponentClassID.Value.AsString(), "Microsoft.DataConvert", StringComparison.OrdinalIgnoreCase);

        private static IEnumerable<DtsxOutputColumn> ConversionCopies(DtsxComponent conversion)
            => conversion.Outputs
                .Where(output => !DtsxPipeline.IsMiningErrorOutput(output) && output.OutputColumns.HasValue)
                .SelectMany(output => output.OutputColumns.Value.Columns);

        /// <summary>The input lineage a conversion's copy converts.</summary>
        private static string? ConvertedLineage(DtsxOutputColumn copy)
            => copy.Properties.Value?.Properties
                   .FirstOrDefault(property => string.Equals(property.Name.Value.AsString(), SourceInputColumnLineageIdProperty, StringComparison.OrdinalIgnoreCase))
                   ?.TextContents.Value.AsString();

        private static int? Narrower(int? left, int? right)
            => left is { } l && right is { } r ? Math.Min(l, r) : left ?? right;

        private static SsisColumnSink DestinationSink(
            DtsxComponent destination,
            DtsxInput input,
            DtsxInputColumn column,
            SsisPreConversionAssessmentContext ctx)
        {
            // A destination column with no matching external metadata gives a sink with no width
            // and no column name, but it still names its table.
            var externalId = column.ExternalMetadataColumnId.Value?.Value.AsString();
            var metadata = input.ExternalMetadataColumns?.Columns
                .FirstOrDefault(candidate => string.Equals(candidate.RefId.Value.AsString(), externalId, StringComparison.Ordinal));
            return new SsisColumnSink(
                EtlTestbedPaths.ParseInt(metadata?.Length.Value?.AsString()),
                EtlDestinationIndex.ObjectNameOf(destination, ctx),
                metadata?.Name.Value?.Value.AsString());
        }

        /// <summary>
        /// Every reader of this lineage: a destination's input (the column lands), and each data conversion's copies
        /// followed on to their own readers, narrowed by the copy's width. A copy nobody reads is a sink of its own.
        /// </summary>
        private IReadOnlyList<SsisColumnSink> Reached(
            string key,
            SsisPreConversionAssessmentContext ctx,
            HashSet<string> visited)
        {
            // The visited set stops a lineage that conversions lead back to from recursing
            // forever. A key seen before contributes no sinks the second time.
            if (!visited.Add(key))
            {
                return [];
            }

            var sinks = new List<SsisColumnSink>();

            if (consumers.TryGetValue(key, out var readers))
            {
                sinks.AddRange(readers.Select(reader => DestinationSink(reader.Destination, reader.Input, reader.Column, ctx)));
            }

            foreach (var copy in conversions.GetValueOrDefault(key) ?? [])
            {
                var width = EtlTestbedPaths.ParseInt(copy.Length.Value?.AsString());
                var beyond = new List<SsisColumnSink>();
                var copyKey = LineageKey(copy.LineageId.Value?.AsString());
                if (copyKey != null)
                {
                    beyond.AddRange(Reached(copyKey, ctx, visited));
                }
                if (beyond.Count == 0)
                {
                    // A copy no destination reads still bounds the width, so it becomes a sink of
                    // its own with its width, an empty table name and no column.
                    sinks.Add(new SsisColumnSink(width, string.Empty, null));
                }
                else
                {
                    // Each sink beyond a conversion keeps the narrower of its own width and the
                    // copy's. For example, a destination width of 50 reached through a copy of
                    // width 20 is reported as 20. When only one of the two is known, that one is
                    // kept.
                    sinks.AddRange(beyond.Select(sink => sink with { Width = Narrower(sink.Width, width) }));
                }
            }

            return sinks;
        }
    }
}

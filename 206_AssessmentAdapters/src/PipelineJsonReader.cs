/*
 * Reads a pipeline description written as JSON and turns it into a graph of Transformation nodes,
 * along with side tables that a later conversion step uses. ParsePipeline walks the node array
 * once. It passes each descriptor to CreateTransformation, which dispatches on a type string to
 * builders that return either a convertible transformation or an UnsupportedTransformation
 * carrying a reason. The same descriptor then feeds BuildWriteEntry and
 * BuildTransformationSummary, which record how each target writes. Links, statements and the
 * parameter file are read only after every node exists, so each link endpoint can be resolved. The
 * nested classes are value-like holders with field-wise equality that carry the results out.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using App.Resources;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;

namespace AssessmentAdapters
{
    /// <summary>
    /// Every member is static and no call keeps state for the next one. The only shared state is
    /// the three static arrays at the bottom, and the shown code only reads them.
    /// </summary>
    internal static class PipelineJsonReader
    {
        internal const string AppendMode = "append";
        internal const string ReplaceMode = "replace";

        /// <summary>
        /// Parses the text v as one JSON document. Malformed JSON throws JsonException from
        /// JsonDocument.Parse, and a missing required property or a reused id throws
        /// InvalidOperationException, so the caller gets either a complete result or an exception,
        /// never a partial one. platformId goes only to CreateTransformation, where it selects the
        /// issue code for one unsupported type.
        /// </summary>
        internal static ConversionResult ParsePipeline(string v, string? platformId = null)
        {
            // The document is disposed when the method returns. Every value taken from it is first
            // copied into strings, lists and model objects, so no JsonElement ends up in the
            // result.
            using var document = JsonDocument.Parse(v);
            var root = document.RootElement;

            // nodes keeps document order, and nodeIndex gives id lookup for the link pass. Every
            // dictionary here is keyed by node id with ordinal, case-sensitive comparison, so ids
            // that differ only in case count as distinct nodes.
            var nodes = new List<DagNode<Transformation>>();
            var nodeIndex = new Dictionary<string, DagNode<Transformation>>(StringComparer.Ordinal);
            var physicalTableNames = new Dictionary<string, string>(StringComparer.Ordinal);
            var sourceQueries = new Dictionary<string, string>(StringComparer.Ordinal);
            var parseFailures = new List<ComponentInfo>();
            var postFilters = new Dictionary<string, IReadOnlyList<PatchEntry>>(StringComparer.Ordinal);
            // Holds ids of entries whose type is JSON null. They get no graph node, and links that
            // touch them are dropped instead of rejected.
            var failedNodeIds = new HashSet<string>(StringComparer.Ordinal);
            var targetWrites = new Dictionary<string, ResultEntry>(StringComparer.Ordinal);
            var sinkWrites = new Dictionary<string, TransformationSummary>(StringComparer.Ordinal);

            // The node array is required. A missing property throws, and a value that is not an
            // array makes EnumerateArray throw.
            foreach (var nodeEntry in GetRequiredProperty(root, StringTable.GetString216()).EnumerateArray())
            {
                var nodeId = GetRequiredString(nodeEntry, StringTable.GetString217());
                var descriptor = GetRequiredProperty(nodeEntry, StringTable.GetString218());
                var typeElement = GetRequiredProperty(descriptor, StringTable.GetString219());

                // A JSON null type sends the entry down the failure path. Only the name is
                // required there: the source name becomes empty when absent or null, and the model
                // name may be missing.
                if (typeElement.ValueKind == JsonValueKind.Null)
                {
                    var failureName = GetRequiredString(descriptor, StringTable.GetString220());
                    var sourceName = descriptor.TryGetProperty(StringTable.GetString221(), out var sourceEl)
                        ? sourceEl.GetString() ?? string.Empty
                        : string.Empty;
                    // The model name is read as optional from the same property that converted
                    // nodes must supply as their physical table name.
                    parseFailures.Add(new ComponentInfo(
                        nodeId,
                        failureName,
                        sourceName,
                        nodeEntry.TryGetProperty(StringTable.GetString222(), out var modelEl) ? modelEl.GetString() : null));
                    // Failed stages are kept apart from the graph, but their ids must still be
                    // unique among all stages, failed or converted.
                    if (!failedNodeIds.Add(nodeId) || nodeIndex.ContainsKey(nodeId))
                        throw new InvalidOperationException(StringTable.GetString223() + nodeId + StringTable.GetString213());
                    // Skipping here means a failed stage records no transformation, write entry,
                    // post-filter or source query.
                    continue;
                }

                // Converted nodes must have both the transform key and the physical table name;
                // either one missing throws.
                var transformKey = GetRequiredString(nodeEntry, StringTable.GetString224());
                var physicalTableName = GetRequiredString(nodeEntry, StringTable.GetString222());
                // CreateTransformation may itself return an UnsupportedTransformation. Such a node
                // still joins the graph and keeps its links, unlike a stage whose type was null.
                var node = new DagNode<Transformation>(nodeId, transformKey, CreateTransformation(descriptor, nodeId, platformId));
                nodes.Add(node);
                // The id is checked after the node is appended, which is harmless only because the
                // throw abandons the whole result. The failedNodeIds test catches a converted
                // stage that reuses the id of an earlier failed stage.
                if (!nodeIndex.TryAdd(nodeId, node) || failedNodeIds.Contains(nodeId))
                    throw new InvalidOperationException(StringTable.GetString223() + nodeId + StringTable.GetString213());
                // This Add cannot meet a duplicate because the id check above has passed.
                // physicalTableNames, targetWrites and sinkWrites therefore hold at most one entry
                // per node.
                physicalTableNames.Add(nodeId, physicalTableName);

                // BuildWriteEntry has to run first, because BuildTransformationSummary uses its
                // result to pick the write mode and the key columns.
                var targetWrite = BuildWriteEntry(node.Element, descriptor);
                if (targetWrite != null) targetWrites.Add(nodeId, targetWrite);

                var sinkWrite = BuildTransformationSummary(node.Element, descriptor, targetWrite);
                if (sinkWrite != null) sinkWrites.Add(nodeId, sinkWrite);

                // Post-filters are optional. A missing or non-array property is ignored, and an
                // empty array adds nothing, so postFilters contains only nodes that have at least
                // one filter. In each filter the name and type are required, and the default
                // becomes empty when absent or null.
                if (nodeEntry.TryGetProperty(StringTable.GetString225(), out var filtersEl) &&
                    filtersEl.ValueKind == JsonValueKind.Array)
                {
                    var postFilterList = new List<PatchEntry>();
                    foreach (var filterEntry in filtersEl.EnumerateArray())
                    {
                        var filterName = GetRequiredString(filterEntry, StringTable.GetString226());
                        var filterType = GetRequiredString(filterEntry, StringTable.GetString227());
                        var filterDefault = filterEntry.TryGetProperty(StringTable.GetString228(), out var defaultEl)
                            ? defaultEl.GetString() ?? string.Empty
                            : string.Empty;
                        postFilterList.Add(new PatchEntry(filterName, filterType, filterDefault));
                    }
                    if (postFilterList.Count > 0)
                        postFilters.Add(nodeId, postFilterList);
                }

                // Only nodes that CreateTransformation turned into a SourceQualifier record SQL
                // text. A qualifier downgraded to UnsupportedTransformation is skipped, and absent
                // or empty text adds no entry.
                if (node.Element is SourceQualifier)
                {
                    var sqlText = GetOptionalString(descriptor, StringTable.GetString229());
                    if (sqlText != null && sqlText.Length > 0)
                        sourceQueries.Add(nodeId, sqlText);
                }
            }

            // The link pass runs after all nodes are built, so a link may point forward in the
            // document. A link with either end on a failed stage is stored in droppedLinks as the
            // from id, a separator and the to id. Any other unknown endpoint throws through
            // GetNode.
            var edges = new List<DagEdge<Transformation>>();
            var droppedLinks = new List<string>();
            foreach (var linkEntry in GetRequiredProperty(root, StringTable.GetString230()).EnumerateArray())
            {
                var linkFrom = GetRequiredString(linkEntry, StringTable.GetString231());
                var linkTo = GetRequiredString(linkEntry, StringTable.GetString232());

                if (failedNodeIds.Contains(linkFrom) || failedNodeIds.Contains(linkTo))
                {
                    droppedLinks.Add(linkFrom + StringTable.GetString233() + linkTo);
                    continue;
                }

                var fromNode = GetNode(nodeIndex, linkFrom);
                var toNode = GetNode(nodeIndex, linkTo);
                // The link name is optional, and a JSON null gives null. The fourth DagEdge
                // argument is always null here.
                var linkName = linkEntry.TryGetProperty(StringTable.GetString234(), out var linkNameEl) ? linkNameEl.GetString() : null;
                edges.Add(new DagEdge<Transformation>(fromNode, toNode, linkName, null));
            }

            // Two statement arrays are read in this order; the first marks its statements as
            // required and the second does not. Either array may be missing or not an array, and
            // is then skipped without error, so statements can end up empty.
            var statements = new List<ComponentModel>();
            foreach (var (propertyName, isRequired) in new[] { (StringTable.GetString235(), true), (StringTable.GetString236(), false) })
            {
                if (!root.TryGetProperty(propertyName, out var statementsEl) || statementsEl.ValueKind != JsonValueKind.Array)
                    continue;

                foreach (var statementEntry in statementsEl.EnumerateArray())
                {
                    // Only the name is required. A missing data type becomes empty, and an absent
                    // or empty default or scope is replaced by a fixed fallback string from
                    // StringTable.
                    var name = GetRequiredString(statementEntry, StringTable.GetString237());
                    var dataType = GetOptionalString(statementEntry, StringTable.GetString238()) ?? string.Empty;
                    var defaultValue = GetOptionalString(statementEntry, StringTable.GetString224());
                    var scope = GetOptionalString(statementEntry, StringTable.GetString240());
                    statements.Add(new ComponentModel(
                        name,
                        dataType,
                        defaultValue != null && defaultValue.Length > 0 ? defaultValue : StringTable.GetString239(),
                        isRequired,
                        scope != null && scope.Length > 0 ? scope : StringTable.GetString241()));
                }
            }

            // The parameter file entry is used only when the property is a JSON object. Its name
            // field may still be missing, which leaves parameterFile null.
            string? parameterFile = null;
            if (root.TryGetProperty(StringTable.GetString242(), out var parameterFileEl) && parameterFileEl.ValueKind == JsonValueKind.Object)
            {
                parameterFile = GetOptionalString(parameterFileEl, StringTable.GetString237());
            }

            // OrderEdges receives the nodes, table names and write entries, and the list it
            // returns replaces edges. The result's edge order is therefore whatever that call
            // decides, not the order of links in the document.
            edges = EdgeOrderer.OrderEdges(nodes, edges, physicalTableNames, targetWrites);

            // The local collections are handed over without copying, so the result holds the same
            // List and Dictionary instances filled above.
            return new ConversionResult(
                new DagPipeline<Transformation> { Nodes = nodes, Edges = edges },
                physicalTableNames,
                parseFailures,
                droppedLinks,
                sourceQueries,
                postFilters,
                statements,
                targetWrites,
                parameterFile,
                sinkWrites);
        }

        /// <summary>
        /// Decides how a node writes to its table, and returns null when the node needs no special
        /// write handling. The tests run in order: a strategy entry from BuildStrategyEntry wins,
        /// then the optimized update case, then truncate. Example for the optimized case: keys [ID]
        /// and update list [id, NAME] leave [NAME], because keys are removed case-insensitively.
        /// With the GetString245 flag not truthy this gives Passthrough; otherwise it gives Update.
        /// </summary>
        private static ResultEntry? BuildWriteEntry(Transformation v, JsonElement w)
        {
            // Unsupported nodes skip the strategy lookup, so a strategy descriptor that failed
            // validation never gets a Delete, Lookup or Merge entry.
            if (v is not UnsupportedTransformation)
            {
                var strategyEntry = BuildStrategyEntry(w);
                if (strategyEntry != null)
                    return strategyEntry;
            }

            if (v is OptimizedUpdateStrategyTargetTransformation)
            {
                // Throws when the key list is missing or empty once blank names are dropped.
                var keyColumns = GetRequiredStringList(w, StringTable.GetString243());
                var updateColumns = GetStringList(w, StringTable.GetString244())
                    .Where(name => !keyColumns.Contains(name, StringComparer.OrdinalIgnoreCase))
                    .ToList();
                // An empty update list always leads to Update, whatever the flag says.
                if (!IsTruthy(w, StringTable.GetString245()) && updateColumns.Count != 0)
                    return new ResultEntry(ResultStatus.Passthrough, keyColumns, updateColumns);

                return new ResultEntry(ResultStatus.Update, keyColumns, Array.Empty<string>());
            }

            // Truncate needs both flags truthy. CreateTransformation sets TruncateTarget only when
            // the first flag is truthy and the second is not, so a target gets either that flag or
            // a Truncate entry, never both.
            if (v is TargetTransformation && IsTruthy(w, StringTable.GetString246()) && IsTruthy(w, StringTable.GetString247()))
                return new ResultEntry(ResultStatus.Truncate, Array.Empty<string>(), Array.Empty<string>());

            return null;
        }

        /// <summary>
        /// Builds one of three command-style node kinds named by v, or an UnsupportedTransformation
        /// when a check fails. The checks run in order and the first issue wins. First, any
        /// GetString249 entry that differs from FetchString706 after trimming gives one reason.
        /// Otherwise, a key missing from the output columns gives another. Last, for the
        /// GetString253 kind only, outputs made up entirely of keys give a third.
        /// </summary>
        private static Transformation BuildCommandTransformation(string v, JsonElement w)
        {
            // The table name, key list and output columns are read before any check, so a missing
            // table name or an empty key list throws instead of producing an issue.
            var tableName = IdentifierNormalizer.NormalizeTableName(GetRequiredString(w, StringTable.GetString229()));
            var keyColumns = GetRequiredStringList(w, StringTable.GetString243());
            var outputNames = ReadColumns(w, StringTable.GetString248()).Select(column => column.Name).ToList();

            string? issue;
            // This test passes when the list is empty or absent, or when every entry trims to
            // FetchString706.
            if (!GetStringList(w, StringTable.GetString249()).Any(name => name.Trim() != StringTable.FetchString706()))
            {
                // Keys are matched case-insensitively against the output names, and the first key
                // with no match is named in the reason.
                var missingKey = keyColumns.FirstOrDefault(name => !outputNames.Contains(name, StringComparer.OrdinalIgnoreCase));
                issue = missingKey != null ? StringTable.GetString250() + missingKey + StringTable.GetString251() : null;
            }
            else
            {
                issue = StringTable.GetString252();
            }

            // With keys [ID] and outputs [id], every output is a key and nothing is left to
            // update, so this kind is rejected. Outputs [id, NAME] pass this test.
            if (v == StringTable.GetString253()
                && !outputNames.Any(name => !keyColumns.Contains(name, StringComparer.OrdinalIgnoreCase))
                && issue == null)
            {
                issue = StringTable.GetString254();
            }

            // The unsupported text is the descriptor's optional name property (or the type when
            // the name is absent), then a separator, then the reason.
            if (issue != null)
            {
                return new UnsupportedTransformation
                {
                    OriginalTransformationText = (GetOptionalString(w, StringTable.GetString221()) ?? v) + StringTable.GetString178() + issue,
                    IssueCodeForNotConverted = IssueName.Snow_ETL_UNH_005,
                };
            }

            // Type strings are compared with ordinal equality, so the casing in the document must
            // match exactly.
            if (v == StringTable.GetString255())
            {
                return new OptimizedUpdateStrategyTargetTransformation
                {
                    TableName = tableName,
                    InlinedUpdateStrategyExpression = StringTable.GetString256(),
                };
            }

            // Update columns are the outputs that are not keys, with duplicates removed
            // case-insensitively while keeping the first spelling. Key columns are copied into a
            // new list.
            if (v == StringTable.GetString253())
            {
                return new OleDbCommandTransformation
                {
                    TableName = tableName,
                    CommandType = OleDbCommandType.ExecuteNonQuery,
                    UniqueKeyColumns = keyColumns.ToList(),
                    UpdateColumns = outputNames
                        .Where(name => !keyColumns.Contains(name, StringComparer.OrdinalIgnoreCase))
                        .Distinct(StringComparer.OrdinalIgnoreCase)
                        .ToList(),
                };
            }

            // CreateTransformation passes only three types, so only the GetString261 type reaches
            // this ExecuteScalar branch, which has no update columns.
            return new OleDbCommandTransformation
            {
                TableName = tableName,
                CommandType = OleDbCommandType.ExecuteScalar,
                UniqueKeyColumns = keyColumns.ToList(),
            };
        }

        /// <summary>
        /// Maps one node descriptor to a Transformation using its required type string, then fills
        /// the fields shared by all kinds and applies column adjustments for specific kinds. w is
        /// the node id and becomes the Id. A type that matches no branch throws
        /// NotSupportedException naming the id and the type, which aborts the whole parse.
        /// </summary>
        private static Transformation CreateTransformation(JsonElement v, string w, string? platformId)
        {
            var type = GetRequiredString(v, StringTable.GetString219());
            Transformation transformation;

            // A source qualifier is downgraded when GetSourceQualifierIssue returns a reason. Its
            // text is the name or type followed by that reason.
            if (type == StringTable.GetString257())
            {
                var issue = GetSourceQualifierIssue(v);
                if (issue == null)
                {
                    transformation = new SourceQualifier();
                }
                else
                {
                    transformation = new UnsupportedTransformation
                    {
                        OriginalTransformationText = (GetOptionalString(v, StringTable.GetString221()) ?? type) + StringTable.GetString178() + issue,
                        IssueCodeForNotConverted = IssueName.Snow_ETL_UNH_005,
                    };
                }
            }
            else if (type == StringTable.GetString258())
            {
                transformation = new ExpressionTransformation();
            }
            else if (type == StringTable.GetString259())
            {
                // The filter condition is required, so a filter without one throws instead of
                // being downgraded.
                transformation = new FilterTransformation
                {
                    FilterConditions = GetRequiredString(v, StringTable.GetString267()),
                };
            }
            else if (type == StringTable.GetString260())
            {
                // The table name passes through IdentifierNormalizer. Schema and database stay
                // null when absent.
                transformation = new TargetTransformation
                {
                    TableName = IdentifierNormalizer.NormalizeTableName(GetRequiredString(v, StringTable.GetString229())),
                    SchemaName = GetOptionalString(v, StringTable.GetString268()),
                    Database = GetOptionalString(v, StringTable.GetString269()),
                    TruncateTarget = IsTruthy(v, StringTable.GetString246()) && !IsTruthy(v, StringTable.GetString247()),
                };
            }
            else if (type == StringTable.GetString255() || type == StringTable.GetString253() || type == StringTable.GetString261())
            {
                transformation = BuildCommandTransformation(type, v);
            }
            else if (type == StringTable.GetString262() || type == StringTable.GetString263() || type == StringTable.GetString264())
            {
                transformation = BuildStrategyTransformation(type, v);
            }
            else if (type == StringTable.GetString265())
            {
                transformation = BuildEtlTransformation(v);
            }
            else if (type == StringTable.GetString266())
            {
                // The result is the same unsupported node in both cases; only the issue code
                // changes, depending on whether PlatformResolver accepts platformId.
                transformation = new UnsupportedTransformation
                {
                    OriginalTransformationText = GetOriginalText(v),
                    IssueCodeForNotConverted = PlatformResolver.IsSupportedPlatform(platformId)
                        ? IssueName.Snow_ETL_UNH_671
                        : IssueName.Snow_ETL_UNH_005,
                };
            }
            else
            {
                throw new NotSupportedException(
                    StringTable.GetString270() + w + StringTable.GetString271() + type + StringTable.GetString272() + StringTable.GetString273());
            }

            // These shared steps run for every kind, including UnsupportedTransformation, so even
            // an unsupported node must have a name.
            transformation.Name = GetRequiredString(v, StringTable.GetString220());
            transformation.Id = w;
            transformation.InputColumns = ReadColumns(v, StringTable.GetString274());
            transformation.OutputColumns = ReadColumns(v, StringTable.GetString248());
            // Columns and OutputColumns now point to the same list instance. Later Add calls made
            // through OutputColumns in this method therefore also show up in Columns.
            transformation.Columns = transformation.OutputColumns;

            // ReadColumns builds exactly one Column per entry of this same array, in order, or
            // throws, so position idx lines up with OutputColumns. A non-empty GetString275 value
            // replaces the reference ReadColumns took from GetString297; an empty or absent value
            // leaves it as it was.
            if (transformation is TargetTransformation && v.TryGetProperty(StringTable.GetString248(), out var colArray))
            {
                var idx = 0;
                foreach (var col in colArray.EnumerateArray())
                {
                    var tblRef = GetOptionalString(col, StringTable.GetString275());
                    if (tblRef != null && tblRef.Length > 0)
                        transformation.OutputColumns[idx].TableColumnReference = tblRef;
                    idx++;
                }
            }

            // Primary-key flags are set by position. Output i is flagged when its name is in the
            // key list (case-insensitive), and input i gets the same flag only if it exists, which
            // pairs inputs with outputs by index. Example: keys [ID], outputs [ID, NAME] and
            // inputs [ID] give outputs true and false, and the input true.
            if (transformation is OptimizedUpdateStrategyTargetTransformation)
            {
                var keyColumns = GetRequiredStringList(v, StringTable.GetString243());
                for (int i = 0; i < transformation.OutputColumns.Count; i++)
                {
                    var inKeyList = keyColumns.Contains(transformation.OutputColumns[i].Name, StringComparer.OrdinalIgnoreCase);
                    transformation.OutputColumns[i].IsPrimaryKey = inKeyList;
                    if (i < transformation.InputColumns.Count)
                        transformation.InputColumns[i].IsPrimaryKey = inKeyList;
                }
            }

            // This runs after the flag loop, so columns that AddKeyColumns adds keep the
            // IsPrimaryKey value a new Column starts with.
            if (transformation is OptimizedUpdateStrategyTargetTransformation)
            {
                AddKeyColumns(transformation, v);
            }

            // The ETL node gains one output column named after its model name. Because Columns
            // shares the list, it gains the column too.
            if (transformation is EtlTransformation etlTransformation)
            {
                transformation.OutputColumns.Add(new Column { Name = etlTransformation.GetModelName() });
            }

            // Command nodes replace the column lists read above. Inputs are rebuilt from the
            // output array, dropping later duplicates case-insensitively and turning empty
            // references into null. Outputs become fresh copies holding only the name, so the two
            // lists no longer share Column objects, and Columns is pointed at the new output list.
            if (transformation is OleDbCommandTransformation && v.TryGetProperty(StringTable.GetString248(), out var commandColumns))
            {
                var fields = new List<Column>();
                foreach (var col in commandColumns.EnumerateArray())
                {
                    var columnName = GetRequiredString(col, StringTable.GetString220());
                    if (fields.Any(f => string.Equals(f.Name, columnName, StringComparison.OrdinalIgnoreCase)))
                        continue;
                    var tableColRef = GetOptionalString(col, StringTable.GetString275());
                    fields.Add(new Column
                    {
                        Name = columnName,
                        TableColumnReference = tableColRef != null && tableColRef.Length > 0 ? tableColRef : null,
                    });
                }
                transformation.InputColumns = fields;
                transformation.OutputColumns = fields.Select(f => new Column { Name = f.Name }).ToList();
                transformation.Columns = transformation.OutputColumns;
            }

            return transformation;
        }

        /// <summary>
        /// Returns true only when the property holds a string that, once trimmed and upper-cased
        /// with the invariant culture, equals one of four StringTable values. A missing or JSON
        /// null property gives false, while a JSON boolean or number makes GetString throw
        /// InvalidOperationException.
        /// </summary>
        private static bool IsTruthy(JsonElement v, string w)
        {
            var text = GetOptionalString(v, w);
            if (text == null)
                return false;

            var normalized = text.Trim().ToUpperInvariant();
            return normalized == StringTable.GetString276()
                || normalized == StringTable.GetString277()
                || normalized == StringTable.GetString278()
                || normalized == StringTable.GetString279();
        }

        /// <summary>
        /// Returns the reason a source qualifier cannot be converted, or null. A non-blank query
        /// under GetString280 comes first and is quoted twice in the text. Otherwise a truthy
        /// GetString284 flag gives a fixed reason.
        /// </summary>
        private static string? GetSourceQualifierIssue(JsonElement v)
        {
            var query = GetOptionalString(v, StringTable.GetString280())?.Trim();
            if (!string.IsNullOrEmpty(query))
            {
                return StringTable.GetString281() + query + StringTable.GetString282() + StringTable.GetString34() + query + StringTable.GetString283();
            }

            if (!IsTruthy(v, StringTable.GetString284()))
                return null;

            return StringTable.GetString285();
        }

        /// <summary>
        /// Works like GetStringList but throws InvalidOperationException naming the property when
        /// nothing remains. For example, [""] counts as empty and throws.
        /// </summary>
        private static IReadOnlyList<string> GetRequiredStringList(JsonElement v, string w)
        {
            var list = GetStringList(v, w);
            if (list.Count <= 0)
            {
                throw new InvalidOperationException(StringTable.GetString286() + w + StringTable.GetString287());
            }

            return list;
        }

        /// <summary>
        /// A missing or JSON null property gives an empty array, and a non-array value throws. Null
        /// items become empty strings and every empty string is dropped, so ["a", "", null] gives
        /// ["a"]. Non-string items make GetString throw. Entries are not trimmed, so a single space
        /// survives.
        /// </summary>
        private static IReadOnlyList<string> GetStringList(JsonElement v, string w)
        {
            if (!v.TryGetProperty(w, out var jsonElement) || jsonElement.ValueKind == JsonValueKind.Null)
            {
                return Array.Empty<string>();
            }

            if (jsonElement.ValueKind != JsonValueKind.Array)
            {
                throw new InvalidOperationException(StringTable.GetString286() + w + StringTable.GetString288());
            }

            return jsonElement.EnumerateArray()
                .Select(item => item.GetString() ?? string.Empty)
                .Where(name => name.Length > 0)
                .ToList();
        }

        /// <summary>
        /// Builds the unsupported text from the optional name property, using empty when it is
        /// absent. The separator and detail are appended only when the detail is non-empty.
        /// </summary>
        private static string GetOriginalText(JsonElement v)
        {
            var name = GetOptionalString(v, StringTable.GetString221()) ?? string.Empty;
            var detail = GetOptionalString(v, StringTable.GetString289());
            return string.IsNullOrEmpty(detail) ? name : name + StringTable.GetString178() + detail;
        }

        /// <summary>
        /// Returns a new list with one Column per array entry in order, or an empty list when the
        /// property is missing; a present non-array value makes EnumerateArray throw. A missing
        /// type or the GetString290 type gives a plain Column. GetString291 gives a
        /// ColumnExpression whose expression is required. Any other type throws
        /// NotSupportedException.
        /// </summary>
        private static List<Column> ReadColumns(JsonElement v, string w)
        {
            var list = new List<Column>();
            if (!v.TryGetProperty(w, out var arr))
            {
                return list;
            }

            foreach (var colEntry in arr.EnumerateArray())
            {
                var type = colEntry.TryGetProperty(StringTable.GetString219(), out var typeEl) ? typeEl.GetString() : null;
                Column column;
                if (type == null || type == StringTable.GetString290())
                {
                    column = new Column();
                }
                else if (type == StringTable.GetString291())
                {
                    column = new ColumnExpression
                    {
                        Expression = GetRequiredString(colEntry, StringTable.GetString135()),
                    };
                }
                else
                {
                    throw new NotSupportedException(StringTable.GetString292() + type + StringTable.GetString293());
                }

                column.Name = GetRequiredString(colEntry, StringTable.GetString220());
                // Data type, precision, scale and table reference are optional. Precision and
                // scale must be JSON numbers that fit in an int, or GetInt32 throws. A JSON null
                // data type becomes empty.
                if (colEntry.TryGetProperty(StringTable.GetString294(), out var dataTypeEl))
                {
                    column.DataType = dataTypeEl.GetString() ?? string.Empty;
                }
                if (colEntry.TryGetProperty(StringTable.GetString295(), out var precisionEl))
                {
                    column.Precision = precisionEl.GetInt32();
                }
                if (colEntry.TryGetProperty(StringTable.GetString296(), out var scaleEl))
                {
                    column.Scale = scaleEl.GetInt32();
                }
                if (colEntry.TryGetProperty(StringTable.GetString297(), out var tblRefEl))
                {
                    column.TableColumnReference = tblRefEl.GetString();
                }
                list.Add(column);
            }

            return list;
        }

        /// <summary>
        /// Resolves a link endpoint. Failed stages are filtered out before this is called, so an id
        /// missing from the map ends the parse with InvalidOperationException.
        /// </summary>
        private static DagNode<Transformation> GetNode(IReadOnlyDictionary<string, DagNode<Transformation>> v, string w)
        {
            if (!v.TryGetValue(w, out var dagNode))
            {
                throw new InvalidOperationException(StringTable.GetString298() + w + StringTable.GetString299());
            }

            return dagNode;
        }

        /// <summary>
        /// Checks only that the property exists. A property whose value is JSON null is still
        /// returned, which lets ParsePipeline detect a null type.
        /// </summary>
        private static JsonElement GetRequiredProperty(JsonElement v, string w)
        {
            if (!v.TryGetProperty(w, out var jsonElement))
            {
                throw new InvalidOperationException(StringTable.GetString300() + w + StringTable.GetString213());
            }

            return jsonElement;
        }

        /// <summary>
        /// Throws when the property is missing, and also when it is JSON null because GetString
        /// then returns null. Non-string values throw from GetString itself. An empty string is
        /// accepted.
        /// </summary>
        private static string GetRequiredString(JsonElement v, string w)
        {
            return GetRequiredProperty(v, w).GetString()
                ?? throw new InvalidOperationException(StringTable.GetString286() + w + StringTable.GetString301());
        }

        /// <summary>
        /// Returns null for a missing or JSON null property and the untrimmed string otherwise. A
        /// non-string value still throws from GetString.
        /// </summary>
        private static string? GetOptionalString(JsonElement v, string w)
        {
            return !v.TryGetProperty(w, out var jsonElement) || jsonElement.ValueKind == JsonValueKind.Null ? null : jsonElement.GetString();
        }

        /// <summary>
        /// Produces a write summary for command and target nodes, and null for every other kind.
        /// Command nodes choose one of two operation labels from their command type and copy their
        /// key list. A target with no write entry gets one of two labels based on the GetString246
        /// flag and no keys. A target with an entry uses that entry's kind label and a copy of its
        /// keys.
        /// </summary>
        private static TransformationSummary? BuildTransformationSummary(Transformation element, JsonElement v, ResultEntry? w)
        {
            if (element is OleDbCommandTransformation command)
            {
                var operation = command.CommandType == OleDbCommandType.ExecuteScalar ? StringTable.GetString303() : StringTable.GetString302();
                return new TransformationSummary(command.TableName, element.Name, operation, command.UniqueKeyColumns.ToList());
            }

            if (element is not TargetTransformation target)
            {
                return null;
            }

            if (w is null)
            {
                var unmatchedOp = IsTruthy(v, StringTable.GetString246()) ? StringTable.GetString305() : StringTable.GetString304();
                return new TransformationSummary(target.TableName, element.Name, unmatchedOp, Array.Empty<string>());
            }

            var keyCols = w.GetKeyColumns().ToList();

            // For lookup entries, the Spec value under GetString306 (filled by BuildStrategyEntry
            // from the required GetString335 property) is added as an extra key unless it is
            // already present, case-insensitive. Example: keys [ID] with value id stay [ID], while
            // value TS gives [ID, TS].
            if (w.GetKind() == ResultStatus.Lookup)
            {
                var extraKey = w.Spec?.GetValueOrDefault(StringTable.GetString306()) as string;
                if (extraKey != null && !keyCols.Contains(extraKey, StringComparer.OrdinalIgnoreCase))
                {
                    keyCols.Add(extraKey);
                }
            }

            return new TransformationSummary(target.TableName, element.Name, GetWriteModeName(w.GetKind()), keyCols);
        }

        /// <summary>
        /// Maps each of the six ResultStatus values to a label from StringTable. Any other value,
        /// such as an integer cast to the enum, throws.
        /// </summary>
        private static string GetWriteModeName(ResultStatus v)
        {
            return v switch
            {
                ResultStatus.Passthrough => StringTable.GetString307(),
                ResultStatus.Update => StringTable.GetString308(),
                ResultStatus.Truncate => StringTable.GetString309(),
                ResultStatus.Delete => StringTable.GetString310(),
                ResultStatus.Lookup => StringTable.GetString311(),
                ResultStatus.Merge => StringTable.GetString312(),
                _ => throw new InvalidOperationException(StringTable.GetString313() + v),
            };
        }

        /// <summary>
        /// Validates one of the three strategy types and returns an
        /// OptimizedUpdateStrategyTargetTransformation when it passes. The check for the specific
        /// type runs first; only if it finds nothing are the keys checked against the output names.
        /// Any reason yields an UnsupportedTransformation with code UNH_005.
        /// </summary>
        private static Transformation BuildStrategyTransformation(string v, JsonElement w)
        {
            // The key list and output columns are read up front, so an empty key list throws
            // instead of being reported as an issue.
            var keyColumns = GetRequiredStringList(w, StringTable.GetString243());
            var outputNames = ReadColumns(w, StringTable.GetString248()).Select(column => column.Name).ToList();

            string? issue;
            // GetString262 selects the delete check and GetString264 the lookup check. Every other
            // type gets the merge check; CreateTransformation sends only GetString263 here.
            if (v == StringTable.GetString262())
            {
                issue = GetDeleteIssue(w, keyColumns, outputNames);
            }
            else if (v == StringTable.GetString264())
            {
                issue = GetLookupIssue(w);
            }
            else
            {
                issue = GetMergeIssue(w);
            }

            if (issue == null)
            {
                var missingKey = keyColumns.FirstOrDefault(name => !outputNames.Contains(name, StringComparer.OrdinalIgnoreCase));
                issue = missingKey != null ? StringTable.GetString250() + missingKey + StringTable.GetString251() : null;
            }

            if (issue != null)
            {
                return new UnsupportedTransformation
                {
                    OriginalTransformationText = (GetOptionalString(w, StringTable.GetString221()) ?? v) + StringTable.GetString178() + issue,
                    IssueCodeForNotConverted = IssueName.Snow_ETL_UNH_005,
                };
            }

            // The table name is read only when validation passes, so a rejected descriptor may
            // leave it out.
            return new OptimizedUpdateStrategyTargetTransformation
            {
                TableName = IdentifierNormalizer.NormalizeTableName(GetRequiredString(w, StringTable.GetString229())),
                InlinedUpdateStrategyExpression = StringTable.GetString256(),
            };
        }

        /// <summary>
        /// Returns the first reason found, checking in this order: a truthy GetString314 flag; a
        /// GetString249 entry that is not FetchString706 after trimming; GetString317, GetString318
        /// and GetString319 all empty or absent; and finally the required GetString321 column
        /// appearing among the output names x. That last check passes only when the column is not
        /// in x.
        /// </summary>
        private static string? GetDeleteIssue(JsonElement v, IReadOnlyList<string> w, IReadOnlyList<string> x)
        {
            if (IsTruthy(v, StringTable.GetString314()))
            {
                return StringTable.GetString315();
            }

            if (GetStringList(v, StringTable.GetString249()).Any(name => name.Trim() != StringTable.FetchString706()))
            {
                return StringTable.GetString316();
            }

            var requiredNames = new[] { StringTable.GetString317(), StringTable.GetString318(), StringTable.GetString319() };
            // At least one of the three must be non-empty; for example, setting only GetString318
            // is enough.
            if (requiredNames.All(name => string.IsNullOrEmpty(GetOptionalString(v, name))))
            {
                return StringTable.GetString320();
            }

            // GetRequiredString throws when this property is missing, so a delete descriptor
            // without it aborts the parse instead of producing a reason.
            if (!x.Contains(GetRequiredString(v, StringTable.GetString321()), StringComparer.OrdinalIgnoreCase))
            {
                return null;
            }

            return StringTable.GetString322();
        }

        /// <summary>
        /// Checks run in order and the first failure wins. The GetString323 flag must be truthy,
        /// and the cursor mode must be in CursorModes. The GetString329 mode needs GetString330,
        /// and the GetString332 mode needs GetString333. Three more properties must be non-empty,
        /// and the advance mode must be in AdvanceModes.
        /// </summary>
        private static string? GetLookupIssue(JsonElement v)
        {
            if (!IsTruthy(v, StringTable.GetString323()))
            {
                return StringTable.GetString324();
            }

            var cursorMode = GetCursorMode(v, CursorModes);
            if (cursorMode is null)
            {
                // The message quotes the raw property value, not the normalized one, followed by
                // the allowed modes joined with a separator.
                return StringTable.GetString325() + GetOptionalString(v, StringTable.GetString326()) + StringTable.GetString327()
                    + StringTable.GetString328() + string.Join(StringTable.GetString66(), CursorModes) + StringTable.GetString30();
            }

            if (cursorMode == StringTable.GetString329() && string.IsNullOrEmpty(GetOptionalString(v, StringTable.GetString330())))
            {
                return StringTable.GetString331();
            }
            if (cursorMode == StringTable.GetString332() && string.IsNullOrEmpty(GetOptionalString(v, StringTable.GetString333())))
            {
                return StringTable.GetString334();
            }

            // The first of the three that is empty or absent is named. BuildStrategyEntry later
            // reads these same properties as required, so this check turns that later throw into a
            // reported reason.
            foreach (var name in new[] { StringTable.GetString335(), StringTable.GetString336(), StringTable.GetString337() })
            {
                if (string.IsNullOrEmpty(GetOptionalString(v, name)))
                {
                    return StringTable.GetString338() + name + StringTable.GetString339();
                }
            }

            var advanceMode = GetAdvanceMode(v);
            // The comparison is exact, and GetAdvanceMode has already trimmed and lower-cased the
            // value.
            if (!AdvanceModes.Contains(advanceMode))
            {
                return StringTable.GetString340() + advanceMode + StringTable.GetString341()
                    + string.Join(StringTable.GetString66(), AdvanceModes) + StringTable.GetString30();
            }

            return null;
        }

        /// <summary>
        /// A truthy GetString342 flag rejects the descriptor first. Then the resolved cursor mode
        /// must be one of the two MergeCursorModes, and the GetString329 mode also needs a
        /// non-empty GetString330.
        /// </summary>
        private static string? GetMergeIssue(JsonElement v)
        {
            if (IsTruthy(v, StringTable.GetString342()))
            {
                return StringTable.GetString343();
            }

            var cursorMode = ResolveMergeCursorMode(v);
            if (!MergeCursorModes.Contains(cursorMode))
            {
                return StringTable.GetString325() + cursorMode + StringTable.GetString341()
                    + string.Join(StringTable.GetString66(), MergeCursorModes) + StringTable.GetString30();
            }

            if (cursorMode != StringTable.GetString329() || !string.IsNullOrEmpty(GetOptionalString(v, StringTable.GetString330())))
            {
                return null;
            }

            return StringTable.GetString331();
        }

        /// <summary>
        /// An absent or JSON null mode falls back to GetString344 before normalizing. The method
        /// returns the trimmed, lower-cased mode if it is in w, and null otherwise.
        /// </summary>
        private static string? GetCursorMode(JsonElement v, IReadOnlyCollection<string> w)
        {
            var mode = (GetOptionalString(v, StringTable.GetString326()) ?? StringTable.GetString344()).Trim().ToLowerInvariant();
            return !w.Contains(mode) ? null : mode;
        }

        /// <summary>
        /// An explicit non-empty mode wins, normalized but not validated. Otherwise a truthy
        /// GetString345 flag gives GetString346, then a non-empty GetString330 gives GetString329,
        /// and GetString344 is the final fallback. Example: with no mode and no flag, but
        /// GetString330 set, the result is GetString329.
        /// </summary>
        private static string ResolveMergeCursorMode(JsonElement v)
        {
            var mode = GetOptionalString(v, StringTable.GetString326());
            if (mode != null && mode.Length > 0)
            {
                return mode.Trim().ToLowerInvariant();
            }

            if (IsTruthy(v, StringTable.GetString345()))
            {
                return StringTable.GetString346();
            }

            return !string.IsNullOrEmpty(GetOptionalString(v, StringTable.GetString330())) ? StringTable.GetString329() : StringTable.GetString344();
        }

        /// <summary>
        /// Returns GetString348 whenever the GetString347 flag is not truthy, ignoring
        /// GetString349. When the flag is truthy, GetString349 is trimmed and lower-cased, falling
        /// back to GetString348 when absent.
        /// </summary>
        private static string GetAdvanceMode(JsonElement v)
        {
            if (!IsTruthy(v, StringTable.GetString347()))
            {
                return StringTable.GetString348();
            }

            return (GetOptionalString(v, StringTable.GetString349()) ?? StringTable.GetString348()).Trim().ToLowerInvariant();
        }

        /// <summary>
        /// Makes sure key columns named by the descriptor exist on the node. For GetString262 that
        /// is the required GetString321 column. For GetString264 it is the optional GetString350
        /// column, plus GetString333 when the cursor mode is GetString332. Other types add nothing.
        /// </summary>
        private static void AddKeyColumns(Transformation v, JsonElement w)
        {
            // The type is read again from the descriptor, so a node built from a command type,
            // which produces the same class, adds no keys.
            var type = GetOptionalString(w, StringTable.GetString219());
            string?[] keys;
            if (type == StringTable.GetString262())
            {
                keys = new string?[] { GetRequiredString(w, StringTable.GetString321()) };
            }
            else if (type == StringTable.GetString264())
            {
                keys = new string?[]
                {
                    GetOptionalString(w, StringTable.GetString350()),
                    GetCursorMode(w, CursorModes) == StringTable.GetString332() ? GetOptionalString(w, StringTable.GetString333()) : null,
                };
            }
            else
            {
                keys = Array.Empty<string?>();
            }

            // Nulls and empty names are skipped. Each name is checked against OutputColumns as the
            // list grows, so a name listed twice is added only once.
            foreach (var keyName in keys.OfType<string>().Where(name => name.Length > 0))
            {
                if (!v.OutputColumns.Any(c => string.Equals(c.Name, keyName, StringComparison.OrdinalIgnoreCase)))
                {
                    // Inputs and outputs each get their own Column object. Because Columns shares
                    // the output list, it grows as well.
                    v.InputColumns.Add(new Column
                    {
                        Name = keyName,
                    });
                    v.OutputColumns.Add(new Column
                    {
                        Name = keyName,
                    });
                }
            }
        }

        /// <summary>
        /// Builds the write entry for the three strategy types and returns null for every other
        /// type. Each of delete, lookup and merge packs its settings into a Spec dictionary keyed
        /// by StringTable names. outputNames is deduplicated case-insensitively, keeping the first
        /// spelling.
        /// </summary>
        private static ResultEntry? BuildStrategyEntry(JsonElement v)
        {
            // Turns an empty string into null, so each optional Spec value is either non-empty
            // text or null.
            string? GetOptionalText(string name)
            {
                var text = GetOptionalString(v, name);
                return text == null || text.Length <= 0 ? null : text;
            }

            var type = GetOptionalString(v, StringTable.GetString219());
            if (!(type == StringTable.GetString262() || type == StringTable.GetString264() || type == StringTable.GetString263()))
            {
                return null;
            }

            var keyColumns = GetRequiredStringList(v, StringTable.GetString243());
            var outputNames = ReadColumns(v, StringTable.GetString248())
                .Select(column => column.Name)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            // For delete, update columns exclude keys case-insensitively. The GetString321 column
            // is read again as required here, so its absence throws.
            if (type == StringTable.GetString262())
            {
                var updateColumns = GetStringList(v, StringTable.GetString244())
                    .Where(name => !keyColumns.Contains(name, StringComparer.OrdinalIgnoreCase))
                    .ToList();
                // The trailing ! only silences the nullability mismatch between object? values and
                // the declared parameter type. Null values still remain at runtime.
                return new ResultEntry(ResultStatus.Delete, keyColumns, updateColumns, new Dictionary<string, object?>
                {
                    [StringTable.GetString351()] = keyColumns,
                    [StringTable.GetString175()] = outputNames,
                    [StringTable.GetString352()] = updateColumns,
                    [StringTable.GetString353()] = GetRequiredString(v, StringTable.GetString321()),
                    [StringTable.GetString354()] = GetOptionalText(StringTable.GetString317()),
                    [StringTable.GetString355()] = GetOptionalText(StringTable.GetString318()),
                    [StringTable.GetString356()] = GetOptionalText(StringTable.GetString319()),
                }!);
            }

            if (type == StringTable.GetString264())
            {
                var cursorMode = GetCursorMode(v, CursorModes);
                var keyColumn = GetOptionalText(StringTable.GetString350());
                var advanceMode = GetAdvanceMode(v);
                // Offset and limit come from optional text with StringTable defaults and are
                // parsed as invariant-culture integers, so non-numeric or out-of-range text throws
                // FormatException or OverflowException. Later they are formatted back into strings
                // through StringTable format strings.
                var offset = int.Parse(GetOptionalText(StringTable.GetString357()) ?? StringTable.GetString358(), CultureInfo.InvariantCulture);
                var limit = int.Parse(GetOptionalText(StringTable.GetString359()) ?? StringTable.GetString360(), CultureInfo.InvariantCulture);
                // Values tied to a cursor mode are stored only for that mode and are null
                // otherwise. The FetchString385 entry is the inverse of the FetchString386 flag,
                // and the FetchString387 entry picks one of two values depending on whether the
                // mode equals FetchString388.
                return new ResultEntry(ResultStatus.Lookup, keyColumns, Array.Empty<string>(), new Dictionary<string, object?>
                {
                    [StringTable.GetString351()] = keyColumns,
                    [StringTable.GetString361()] = GetRequiredString(v, StringTable.GetString362()),
                    [StringTable.GetString363()] = cursorMode,
                    [StringTable.GetString329()] = cursorMode == StringTable.GetString329() ? GetOptionalText(StringTable.GetString330()) : null,
                    [StringTable.GetString364()] = cursorMode == StringTable.GetString332() ? GetOptionalText(StringTable.GetString333()) : null,
                    [StringTable.GetString306()] = GetRequiredString(v, StringTable.GetString335()),
                    [StringTable.GetString365()] = GetRequiredString(v, StringTable.GetString336()),
                    [StringTable.GetString366()] = GetRequiredString(v, StringTable.GetString337()),
                    [StringTable.GetString367()] = keyColumn,
                    [StringTable.GetString368()] = GetStringList(v, StringTable.GetString369()),
                    [StringTable.GetString352()] = GetStringList(v, StringTable.GetString244()),
                    [StringTable.GetString370()] = GetStringList(v, StringTable.GetString371()),
                    [StringTable.GetString372()] = GetStringList(v, StringTable.GetString373()),
                    [StringTable.GetString374()] = GetStringList(v, StringTable.FetchString375()),
                    [StringTable.FetchString376()] = GetStringList(v, StringTable.FetchString377()),
                    [StringTable.FetchString378()] = GetStringList(v, StringTable.FetchString379()),
                    [StringTable.FetchString380()] = string.Format(CultureInfo.InvariantCulture, StringTable.FetchString381(), offset),
                    [StringTable.FetchString382()] = string.Format(CultureInfo.InvariantCulture, StringTable.FetchString383(), limit),
                    [StringTable.FetchString384()] = advanceMode,
                    [StringTable.FetchString385()] = !IsTruthy(v, StringTable.FetchString386()),
                    [StringTable.FetchString387()] = cursorMode == StringTable.FetchString388() ? StringTable.FetchString390() : StringTable.FetchString389(),
                    [StringTable.GetString172()] = GetTrackedColumns(v, keyColumn, advanceMode),
                }!);
            }

            // Merge is the only type left. Its Spec stores the resolved mode, stores GetString330
            // only for the GetString329 mode, and gets a tracked-column list that holds just the
            // optional source column, or nothing.
            var mergeMode = ResolveMergeCursorMode(v);
            var sourceColumn = GetOptionalText(StringTable.FetchString391());
            var spec = new Dictionary<string, object?>();
            spec[StringTable.GetString351()] = keyColumns;
            spec[StringTable.GetString361()] = GetRequiredString(v, StringTable.GetString362());
            spec[StringTable.GetString363()] = mergeMode;
            spec[StringTable.GetString329()] = mergeMode == StringTable.GetString329() ? GetOptionalText(StringTable.GetString330()) : null;
            spec[StringTable.FetchString392()] = sourceColumn;
            spec[StringTable.GetString172()] = sourceColumn == null ? Array.Empty<string>() : new[] { sourceColumn };
            return new ResultEntry(ResultStatus.Merge, keyColumns, Array.Empty<string>(), spec!);
        }

        /// <summary>
        /// streamDate is the lookup key column. When it is null, or the advance mode w is not
        /// GetString348, the two required values from GetString336 and GetString337 start the list.
        /// Three optional lists follow, and duplicates are removed case-insensitively, keeping the
        /// first. Example: key column null, values A and B, and GetString373 list [a, C] give [A,
        /// B, C].
        /// </summary>
        private static IReadOnlyList<string> GetTrackedColumns(JsonElement v, string? streamDate, string w)
        {
            var list = new List<string>();
            if (streamDate == null || w != StringTable.GetString348())
            {
                list.Add(GetRequiredString(v, StringTable.GetString336()));
                list.Add(GetRequiredString(v, StringTable.GetString337()));
            }

            list.AddRange(GetStringList(v, StringTable.GetString373()));
            list.AddRange(GetStringList(v, StringTable.FetchString375()));
            list.AddRange(GetStringList(v, StringTable.FetchString377()));
            return list.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// A non-empty query under FetchString393 makes the node unsupported with a fixed reason.
        /// Otherwise inputs, model name, schema and alias are required while outputs are optional,
        /// and any missing required value throws. CreateTransformation later adds the model name
        /// set here as an extra output column.
        /// </summary>
        private static Transformation BuildEtlTransformation(JsonElement v)
        {
            var query = GetOptionalString(v, StringTable.FetchString393());
            if (query != null && query.Length > 0)
            {
                return new UnsupportedTransformation
                {
                    OriginalTransformationText = (GetOptionalString(v, StringTable.GetString221()) ?? StringTable.FetchString394()) + StringTable.FetchString395(),
                    IssueCodeForNotConverted = IssueName.Snow_ETL_UNH_005,
                };
            }

            var transformation = new EtlTransformation();
            transformation.SetInputs(GetRequiredStringList(v, StringTable.FetchString396()).ToList());
            transformation.SetOutputs(GetStringList(v, StringTable.FetchString397()).ToList());
            transformation.SetModelName(GetRequiredString(v, StringTable.FetchString398()));
            transformation.SetSchema(GetRequiredString(v, StringTable.FetchString399()));
            transformation.SetAlias(GetRequiredString(v, StringTable.FetchString400()));
            return transformation;
        }

        /// <summary>
        /// Allowed values for the cursor and advance checks. Membership is tested with exact
        /// comparison against values the callers have already trimmed and lower-cased.
        /// </summary>
        private static readonly string[] CursorModes = [StringTable.GetString344(), StringTable.GetString329(), StringTable.FetchString388(), StringTable.GetString332()];
        private static readonly string[] MergeCursorModes = [StringTable.GetString344(), StringTable.GetString329()];
        private static readonly string[] AdvanceModes = [StringTable.GetString348(), StringTable.FetchString401(), StringTable.FetchString402()];

        /// <summary>
        /// Carries everything ParsePipeline gathers: the graph, the id-to-table-name map, failed
        /// stages, dropped links, source SQL, post-filters, statements, write entries, the
        /// parameter file name and write summaries. Getters return the stored references, so the
        /// caller sees the same collection instances ParsePipeline built.
        /// </summary>
        internal sealed class ConversionResult : IEquatable<ConversionResult>
        {
            private DagPipeline<Transformation> pipeline;

            /// <summary>
            /// Maps node id to physical table name, for converted nodes only.
            /// </summary>
            private IReadOnlyDictionary<string, string> nodeAliases;

            /// <summary>
            /// Failure records for stages whose type was JSON null, in document order.
            /// </summary>
            private IReadOnlyList<ComponentInfo> sourceModels;

            /// <summary>
            /// Dropped links, each stored as the from id, a separator and the to id.
            /// </summary>
            private IReadOnlyList<string> skippedEdges;

            private IReadOnlyDictionary<string, string> sourceQueries;

            /// <summary>
            /// Maps node id to its post-filter entries; only nodes with at least one filter appear.
            /// </summary>
            private IReadOnlyDictionary<string, IReadOnlyList<PatchEntry>> nodeFields;

            private IReadOnlyList<ComponentModel> parameters;

            /// <summary>
            /// Maps node id to its write entry; nodes without special write handling are absent.
            /// </summary>
            private IReadOnlyDictionary<string, ResultEntry> nodeSpecs;

            private string? parameterFile;

            private IReadOnlyDictionary<string, TransformationSummary>? sinkWritesByNodeId;

            public ConversionResult(
                DagPipeline<Transformation> pipeline,
                IReadOnlyDictionary<string, string> nodeAliases,
                IReadOnlyList<ComponentInfo> sourceModels,
                IReadOnlyList<string> skippedEdges,
                IReadOnlyDictionary<string, string> sourceQueries,
                IReadOnlyDictionary<string, IReadOnlyList<PatchEntry>> nodeFields,
                IReadOnlyList<ComponentModel> parameters,
                IReadOnlyDictionary<string, ResultEntry> nodeSpecs,
                string? ParameterFile = null,
                IReadOnlyDictionary<string, TransformationSummary>? SinkWritesByNodeId = null)
            {
                this.pipeline = pipeline;
                this.nodeAliases = nodeAliases;
                this.sourceModels = sourceModels;
                this.skippedEdges = skippedEdges;
                this.sourceQueries = sourceQueries;
                this.nodeFields = nodeFields;
                this.parameters = parameters;
                this.nodeSpecs = nodeSpecs;
                parameterFile = ParameterFile;
                sinkWritesByNodeId = SinkWritesByNodeId;
            }

            /// <summary>
            /// Equals compares this, so a value can equal only another instance of exactly this
            /// type.
            /// </summary>
            private Type EqualityContract
            {
                get { return typeof(ConversionResult); }
            }

            public DagPipeline<Transformation> GetPipeline() { return pipeline; }

            public void SetPipeline(DagPipeline<Transformation> v) { pipeline = v; }

            public IReadOnlyDictionary<string, string> GetNodeAliases() { return nodeAliases; }

            public void SetNodeAliases(IReadOnlyDictionary<string, string> v) { nodeAliases = v; }

            public IReadOnlyList<ComponentInfo> GetSourceModels() { return sourceModels; }

            public void SetParameters(IReadOnlyList<ComponentInfo> v) { sourceModels = v; }

            public IReadOnlyList<string> GetSkippedEdges() { return skippedEdges; }

            public void SetParameters(IReadOnlyList<string> v) { skippedEdges = v; }

            public IReadOnlyDictionary<string, string> GetSourceQueries() { return sourceQueries; }

            public void SetSourceQueries(IReadOnlyDictionary<string, string> v) { sourceQueries = v; }

            public IReadOnlyDictionary<string, IReadOnlyList<PatchEntry>> GetNodeFields() { return nodeFields; }

            public void SetNodeAliases(IReadOnlyDictionary<string, IReadOnlyList<PatchEntry>> v) { nodeFields = v; }

            public IReadOnlyList<ComponentModel> GetParameters() { return parameters; }

            public void SetParameters(IReadOnlyList<ComponentModel> v) { parameters = v; }

            public IReadOnlyDictionary<string, ResultEntry> GetNodeSpecs() { return nodeSpecs; }

            public void SetNodeAliases(IReadOnlyDictionary<string, ResultEntry> v) { nodeSpecs = v; }

            /// <summary>
            /// An init-only property over the same field the constructor sets, so an object
            /// initializer can override it right after construction.
            /// </summary>
            public string? ParameterFile
            {
                get { return parameterFile; }
                init { parameterFile = value; }
            }

            public IReadOnlyDictionary<string, TransformationSummary>? SinkWritesByNodeId
            {
                get { return sinkWritesByNodeId; }
                init { sinkWritesByNodeId = value; }
            }

            /// <summary>
            /// Writes a StringTable header, the members written by PrintMembers, a space and a
            /// closing brace. Collections are appended using their own ToString.
            /// </summary>
            public override string ToString()
            {
                var builder = new StringBuilder();
                builder.Append(StringTable.FetchString674());
                builder.Append(StringTable.FetchString484());

                if (PrintMembers(builder))
                    builder.Append(' ');
                builder.Append('}');

                return builder.ToString();
            }

            private bool PrintMembers(StringBuilder builder)
            {
                // Throws InsufficientExecutionStackException instead of overflowing the stack when
                // nested ToString calls go deep.
                RuntimeHelpers.EnsureSufficientExecutionStack();
                builder.Append(StringTable.FetchString675());
                builder.Append(GetPipeline());
                builder.Append(StringTable.FetchString676());
                builder.Append(GetNodeAliases());
                builder.Append(StringTable.FetchString677());
                builder.Append(GetSourceModels());
                builder.Append(StringTable.FetchString678());
                builder.Append(GetSkippedEdges());
                builder.Append(StringTable.FetchString679());
                builder.Append(GetSourceQueries());
                builder.Append(StringTable.FetchString680());
                builder.Append(GetNodeFields());
                builder.Append(StringTable.FetchString681());
                builder.Append(GetParameters());
                builder.Append(StringTable.FetchString682());
                builder.Append(GetNodeSpecs());
                builder.Append(StringTable.FetchString496());
                builder.Append(ParameterFile);
                builder.Append(StringTable.FetchString683());
                builder.Append(SinkWritesByNodeId);
                return true;
            }

            public static bool operator !=(ConversionResult v, ConversionResult w) { return !(v == w); }

            /// <summary>
            /// Two nulls are equal through ReferenceEquals; otherwise the left operand's Equals
            /// decides. != is the negation.
            /// </summary>
            public static bool operator ==(ConversionResult v, ConversionResult w) { return ReferenceEquals(v, w) || (v is not null && v.Equals(w)); }

            public override int GetHashCode()
            {
                // Mixes the hash of each field with a fixed multiplier, in the same field order
                // Equals compares, so equal values hash alike. The ! marks only silence
                // nullability warnings.
                return (((((((((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295
                    + EqualityComparer<DagPipeline<Transformation>>.Default.GetHashCode(pipeline)) * -1521134295
                    + EqualityComparer<IReadOnlyDictionary<string, string>>.Default.GetHashCode(nodeAliases)) * -1521134295
                    + EqualityComparer<IReadOnlyList<ComponentInfo>>.Default.GetHashCode(sourceModels)) * -1521134295
                    + EqualityComparer<IReadOnlyList<string>>.Default.GetHashCode(skippedEdges)) * -1521134295
                    + EqualityComparer<IReadOnlyDictionary<string, string>>.Default.GetHashCode(sourceQueries)) * -1521134295
                    + EqualityComparer<IReadOnlyDictionary<string, IReadOnlyList<PatchEntry>>>.Default.GetHashCode(nodeFields)) * -1521134295
                    + EqualityComparer<IReadOnlyList<ComponentModel>>.Default.GetHashCode(parameters)) * -1521134295
                    + EqualityComparer<IReadOnlyDictionary<string, ResultEntry>>.Default.GetHashCode(nodeSpecs)) * -1521134295
                    + EqualityComparer<string?>.Default.GetHashCode(parameterFile!)) * -1521134295
                    + EqualityComparer<IReadOnlyDictionary<string, TransformationSummary>?>.Default.GetHashCode(sinkWritesByNodeId!);
            }

            public override bool Equals(object? v) { return Equals(v as ConversionResult); }

            /// <summary>
            /// Compares each field with its default comparer. For the List and Dictionary instances
            /// ParsePipeline passes, that is reference equality, so two results parsed separately
            /// from the same text are not equal.
            /// </summary>
            public bool Equals(ConversionResult? v)
            {
                return ReferenceEquals(this, v) || (v is not null
                    && EqualityContract == v.EqualityContract
                    && EqualityComparer<DagPipeline<Transformation>>.Default.Equals(pipeline, v.pipeline)
                    && EqualityComparer<IReadOnlyDictionary<string, string>>.Default.Equals(nodeAliases, v.nodeAliases)
                    && EqualityComparer<IReadOnlyList<ComponentInfo>>.Default.Equals(sourceModels, v.sourceModels)
                    && EqualityComparer<IReadOnlyList<string>>.Default.Equals(skippedEdges, v.skippedEdges)
                    && EqualityComparer<IReadOnlyDictionary<string, string>>.Default.Equals(sourceQueries, v.sourceQueries)
                    && EqualityComparer<IReadOnlyDictionary<string, IReadOnlyList<PatchEntry>>>.Default.Equals(nodeFields, v.nodeFields)
                    && EqualityComparer<IReadOnlyList<ComponentModel>>.Default.Equals(parameters, v.parameters)
                    && EqualityComparer<IReadOnlyDictionary<string, ResultEntry>>.Default.Equals(nodeSpecs, v.nodeSpecs)
                    && EqualityComparer<string?>.Default.Equals(parameterFile, v.parameterFile)
                    && EqualityComparer<IReadOnlyDictionary<string, TransformationSummary>?>.Default.Equals(sinkWritesByNodeId, v.sinkWritesByNodeId));
            }

            /// <summary>
            /// A shallow copy: the clone shares the pipeline and every collection with the
            /// original.
            /// </summary>
            public ConversionResult Clone() { return new ConversionResult(this); }

            private ConversionResult(ConversionResult v)
            {
                pipeline = v.pipeline;
                nodeAliases = v.nodeAliases;
                sourceModels = v.sourceModels;
                skippedEdges = v.skippedEdges;
                sourceQueries = v.sourceQueries;
                nodeFields = v.nodeFields;
                parameters = v.parameters;
                nodeSpecs = v.nodeSpecs;
                parameterFile = v.parameterFile;
                sinkWritesByNodeId = v.sinkWritesByNodeId;
            }

            /// <summary>
            /// Returns the fields in constructor order, so positional deconstruction lines up with
            /// the constructor arguments.
            /// </summary>
            public void Deconstruct(
                out DagPipeline<Transformation> pipeline,
                out IReadOnlyDictionary<string, string> nodeAliases,
                out IReadOnlyList<ComponentInfo> sourceModels,
                out IReadOnlyList<string> skippedEdges,
                out IReadOnlyDictionary<string, string> sourceQueries,
                out IReadOnlyDictionary<string, IReadOnlyList<PatchEntry>> nodeFields,
                out IReadOnlyList<ComponentModel> parameters,
                out IReadOnlyDictionary<string, ResultEntry> nodeSpecs,
                out string? ParameterFile,
                out IReadOnlyDictionary<string, TransformationSummary>? SinkWritesByNodeId)
            {
                pipeline = GetPipeline();
                nodeAliases = GetNodeAliases();
                sourceModels = GetSourceModels();
                skippedEdges = GetSkippedEdges();
                sourceQueries = GetSourceQueries();
                nodeFields = GetNodeFields();
                parameters = GetParameters();
                nodeSpecs = GetNodeSpecs();
                ParameterFile = this.ParameterFile;
                SinkWritesByNodeId = this.SinkWritesByNodeId;
            }
        }

        /// <summary>
        /// Write handling for one node: its kind, key columns, update columns and an optional Spec
        /// dictionary keyed by StringTable names.
        /// </summary>
        internal sealed class ResultEntry : IEquatable<ResultEntry>
        {
            private ResultStatus kind;

            private IReadOnlyList<string> keyColumns;

            private IReadOnlyList<string> updateColumns;

            /// <summary>
            /// Null for Passthrough, Update and Truncate entries; BuildStrategyEntry fills it for
            /// Delete, Lookup and Merge.
            /// </summary>
            private IReadOnlyDictionary<string, object>? spec;

            public ResultEntry(
                ResultStatus kind,
                IReadOnlyList<string> keyColumns,
                IReadOnlyList<string> updateColumns,
                IReadOnlyDictionary<string, object>? Spec = null)
            {
                this.kind = kind;
                this.keyColumns = keyColumns;
                this.updateColumns = updateColumns;
                spec = Spec;
            }

            private Type EqualityContract
            {
                get { return typeof(ResultEntry); }
            }

            public ResultStatus GetKind() { return kind; }

            public void SetKind(ResultStatus v) { kind = v; }

            public IReadOnlyList<string> GetKeyColumns() { return keyColumns; }

            public void SetKeyColumns(IReadOnlyList<string> v) { keyColumns = v; }

            public IReadOnlyList<string> GetUpdateColumns() { return updateColumns; }

            public void SetUpdateColumns(IReadOnlyList<string> v) { updateColumns = v; }

            public IReadOnlyDictionary<string, object>? Spec
            {
                get { return spec; }
                init { spec = value; }
            }

            public override string ToString()
            {
                var builder = new StringBuilder();
                builder.Append(StringTable.FetchString684());
                builder.Append(StringTable.FetchString484());

                if (PrintMembers(builder))
                    builder.Append(' ');
                builder.Append('}');

                return builder.ToString();
            }

            private bool PrintMembers(StringBuilder builder)
            {
                RuntimeHelpers.EnsureSufficientExecutionStack();
                builder.Append(StringTable.FetchString685());
                builder.Append(GetKind().ToString());
                builder.Append(StringTable.FetchString686());
                builder.Append(GetKeyColumns());
                builder.Append(StringTable.FetchString687());
                builder.Append(GetUpdateColumns());
                builder.Append(StringTable.FetchString688());
                builder.Append(Spec);
                return true;
            }

            public static bool operator !=(ResultEntry v, ResultEntry w) { return !(v == w); }

            public static bool operator ==(ResultEntry v, ResultEntry w) { return ReferenceEquals(v, w) || (v is not null && v.Equals(w)); }

            public override int GetHashCode()
            {
                return (((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295
                    + EqualityComparer<ResultStatus>.Default.GetHashCode(kind)) * -1521134295
                    + EqualityComparer<IReadOnlyList<string>>.Default.GetHashCode(keyColumns)) * -1521134295
                    + EqualityComparer<IReadOnlyList<string>>.Default.GetHashCode(updateColumns)) * -1521134295
                    + EqualityComparer<IReadOnlyDictionary<string, object>?>.Default.GetHashCode(spec!);
            }

            public override bool Equals(object? v) { return Equals(v as ResultEntry); }

            /// <summary>
            /// Key lists, update lists and Spec use default equality, which for the arrays, lists
            /// and dictionaries built in this code means reference equality.
            /// </summary>
            public bool Equals(ResultEntry? v)
            {
                return ReferenceEquals(this, v) || (v is not null
                    && EqualityContract == v.EqualityContract
                    && EqualityComparer<ResultStatus>.Default.Equals(kind, v.kind)
                    && EqualityComparer<IReadOnlyList<string>>.Default.Equals(keyColumns, v.keyColumns)
                    && EqualityComparer<IReadOnlyList<string>>.Default.Equals(updateColumns, v.updateColumns)
                    && EqualityComparer<IReadOnlyDictionary<string, object>?>.Default.Equals(spec, v.spec));
            }

            /// <summary>
            /// A shallow copy that shares the key, update and Spec collections.
            /// </summary>
            public ResultEntry Clone() { return new ResultEntry(this); }

            private ResultEntry(ResultEntry v)
            {
                kind = v.kind;
                keyColumns = v.keyColumns;
                updateColumns = v.updateColumns;
                spec = v.spec;
            }

            public void Deconstruct(out ResultStatus kind, out IReadOnlyList<string> keyColumns, out IReadOnlyList<string> updateColumns, out IReadOnlyDictionary<string, object>? Spec)
            {
                kind = GetKind();
                keyColumns = GetKeyColumns();
                updateColumns = GetUpdateColumns();
                Spec = this.Spec;
            }
        }

        /// <summary>
        /// One statement read from the two statement arrays: name, data type, default value,
        /// whether it came from the required array, and scope. ParsePipeline always passes a scope,
        /// so it never uses the constructor's default.
        /// </summary>
        internal sealed class ComponentModel : IEquatable<ComponentModel>
        {
            private string name;

            private string dataType;

            private string defaultValue;

            private bool isRequired;

            private string scope;

            public ComponentModel(
                string name,
                string dataType,
                string defaultValue,
                bool isRequired = true,
                string scope = "package")
            {
                this.name = name;
                this.dataType = dataType;
                this.defaultValue = defaultValue;
                this.isRequired = isRequired;
                this.scope = scope;
            }

            private Type EqualityContract
            {
                get { return typeof(ComponentModel); }
            }

            public string GetName() { return name; }

            public void SetName(string v) { name = v; }

            public string GetDataType() { return dataType; }

            public void SetDataType(string v) { dataType = v; }

            public string GetDefaultValue() { return defaultValue; }

            public void SetDefaultValue(string v) { defaultValue = v; }

            public bool GetIsRequired() { return isRequired; }

            public void AppendMembers(bool v) { isRequired = v; }

            public string GetScope() { return scope; }

            public void SetScope(string v) { scope = v; }

            public override string ToString()
            {
                var builder = new StringBuilder();
                builder.Append(StringTable.FetchString689());
                builder.Append(StringTable.FetchString484());

                if (PrintMembers(builder))
                    builder.Append(' ');
                builder.Append('}');

                return builder.ToString();
            }

            private bool PrintMembers(StringBuilder builder)
            {
                RuntimeHelpers.EnsureSufficientExecutionStack();
                builder.Append(StringTable.FetchString491());
                builder.Append(GetName());
                builder.Append(StringTable.FetchString690());
                builder.Append(GetDataType());
                builder.Append(StringTable.FetchString691());
                builder.Append(GetDefaultValue());
                builder.Append(StringTable.FetchString692());
                builder.Append(GetIsRequired().ToString());
                builder.Append(StringTable.FetchString693());
                builder.Append(GetScope());
                return true;
            }

            public static bool operator !=(ComponentModel v, ComponentModel w) { return !(v == w); }

            public static bool operator ==(ComponentModel v, ComponentModel w) { return ReferenceEquals(v, w) || (v is not null && v.Equals(w)); }

            public override int GetHashCode()
            {
                return ((((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295
                    + EqualityComparer<string>.Default.GetHashCode(name)) * -1521134295
                    + EqualityComparer<string>.Default.GetHashCode(dataType)) * -1521134295
                    + EqualityComparer<string>.Default.GetHashCode(defaultValue)) * -1521134295
                    + EqualityComparer<bool>.Default.GetHashCode(isRequired)) * -1521134295
                    + EqualityComparer<string>.Default.GetHashCode(scope);
            }

            public override bool Equals(object? v) { return Equals(v as ComponentModel); }

            /// <summary>
            /// Every field is a string or a bool, so equality here is by value. Two statements with
            /// the same name, type, default, flag and scope are equal.
            /// </summary>
            public bool Equals(ComponentModel? v)
            {
                return ReferenceEquals(this, v) || (v is not null
                    && EqualityContract == v.EqualityContract
                    && EqualityComparer<string>.Default.Equals(name, v.name)
                    && EqualityComparer<string>.Default.Equals(dataType, v.dataType)
                    && EqualityComparer<string>.Default.Equals(defaultValue, v.defaultValue)
                    && EqualityComparer<bool>.Default.Equals(isRequired, v.isRequired)
                    && EqualityComparer<string>.Default.Equals(scope, v.scope));
            }

            public ComponentModel Clone() { return new ComponentModel(this); }

            private ComponentModel(ComponentModel v)
            {
                name = v.name;
                dataType = v.dataType;
                defaultValue = v.defaultValue;
                isRequired = v.isRequired;
                scope = v.scope;
            }

            public void Deconstruct(out string name, out string dataType, out string defaultValue, out bool isRequired, out string scope)
            {
                name = GetName();
                dataType = GetDataType();
                defaultValue = GetDefaultValue();
                isRequired = GetIsRequired();
                scope = GetScope();
            }
        }

        /// <summary>
        /// One post-filter entry holding name, type and default value. All three are strings and
        /// compare by value, and ParsePipeline always supplies a non-null default by substituting
        /// empty.
        /// </summary>
        internal sealed class PatchEntry : IEquatable<PatchEntry>
        {
            private string name;

            private string dataType;

            private string defaultValue;

            public PatchEntry(string name, string dataType, string defaultValue)
            {
                this.name = name;
                this.dataType = dataType;
                this.defaultValue = defaultValue;
            }

            private Type EqualityContract
            {
                get { return typeof(PatchEntry); }
            }

            public string GetName() { return name; }

            public void SetName(string v) { name = v; }

            public string GetDataType() { return dataType; }

            public void SetDataType(string v) { dataType = v; }

            public string GetDefaultValue() { return defaultValue; }

            public void SetDefaultValue(string v) { defaultValue = v; }

            public override string ToString()
            {
                var builder = new StringBuilder();
                builder.Append(StringTable.FetchString694());
                builder.Append(StringTable.FetchString484());

                if (PrintMembers(builder))
                    builder.Append(' ');
                builder.Append('}');

                return builder.ToString();
            }

            private bool PrintMembers(StringBuilder builder)
            {
                RuntimeHelpers.EnsureSufficientExecutionStack();
                builder.Append(StringTable.FetchString695());
                builder.Append(GetName());
                builder.Append(StringTable.FetchString696());
                builder.Append(GetDataType());
                builder.Append(StringTable.FetchString697());
                builder.Append(GetDefaultValue());
                return true;
            }

            public static bool operator !=(PatchEntry v, PatchEntry w) { return !(v == w); }

            public static bool operator ==(PatchEntry v, PatchEntry w) { return ReferenceEquals(v, w) || (v is not null && v.Equals(w)); }

            public override int GetHashCode()
            {
                return ((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295
                    + EqualityComparer<string>.Default.GetHashCode(name)) * -1521134295
                    + EqualityComparer<string>.Default.GetHashCode(dataType)) * -1521134295
                    + EqualityComparer<string>.Default.GetHashCode(defaultValue);
            }

            public override bool Equals(object? v) { return Equals(v as PatchEntry); }

            public bool Equals(PatchEntry? v)
            {
                return ReferenceEquals(this, v) || (v is not null
                    && EqualityContract == v.EqualityContract
                    && EqualityComparer<string>.Default.Equals(name, v.name)
                    && EqualityComparer<string>.Default.Equals(dataType, v.dataType)
                    && EqualityComparer<string>.Default.Equals(defaultValue, v.defaultValue));
            }

            public PatchEntry Clone() { return new PatchEntry(this); }

            private PatchEntry(PatchEntry v)
            {
                name = v.name;
                dataType = v.dataType;
                defaultValue = v.defaultValue;
            }

            public void Deconstruct(out string name, out string dataType, out string defaultValue)
            {
                name = GetName();
                dataType = GetDataType();
                defaultValue = GetDefaultValue();
            }
        }

        /// <summary>
        /// Record of a stage whose type was JSON null: node id, name, source name (empty when
        /// absent) and an optional model name. All fields are strings, so equality is by value.
        /// </summary>
        internal sealed class ComponentInfo : IEquatable<ComponentInfo>
        {
            private string nodeId;

            private string name;

            private string sourceName;

            private string? modelName;

            public ComponentInfo(string nodeId, string name, string sourceName, string? ModelName = null)
            {
                this.nodeId = nodeId;
                this.name = name;
                this.sourceName = sourceName;
                modelName = ModelName;
            }

            private Type EqualityContract
            {
                get { return typeof(ComponentInfo); }
            }

            public string GetNodeId() { return nodeId; }

            public void SetNodeId(string v) { nodeId = v; }

            public string GetName() { return name; }

            public void SetName(string v) { name = v; }

            public string GetSourceName() { return sourceName; }

            public void SetSourceName(string v) { sourceName = v; }

            public string? ModelName
            {
                get { return modelName; }
                init { modelName = value; }
            }

            public override string ToString()
            {
                var builder = new StringBuilder();
                builder.Append(StringTable.FetchString698());
                builder.Append(StringTable.FetchString484());

                if (PrintMembers(builder))
                    builder.Append(' ');
                builder.Append('}');

                return builder.ToString();
            }

            private bool PrintMembers(StringBuilder builder)
            {
                RuntimeHelpers.EnsureSufficientExecutionStack();
                builder.Append(StringTable.FetchString699());
                builder.Append(GetNodeId());
                builder.Append(StringTable.FetchString486());
                builder.Append(GetName());
                builder.Append(StringTable.FetchString664());
                builder.Append(GetSourceName());
                builder.Append(StringTable.FetchString700());
                builder.Append(ModelName);
                return true;
            }

            public static bool operator !=(ComponentInfo v, ComponentInfo w) { return !(v == w); }

            public static bool operator ==(ComponentInfo v, ComponentInfo w) { return ReferenceEquals(v, w) || (v is not null && v.Equals(w)); }

            public override int GetHashCode()
            {
                return (((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295
                    + EqualityComparer<string>.Default.GetHashCode(nodeId)) * -1521134295
                    + EqualityComparer<string>.Default.GetHashCode(name)) * -1521134295
                    + EqualityComparer<string>.Default.GetHashCode(sourceName)) * -1521134295
                    + EqualityComparer<string?>.Default.GetHashCode(modelName!);
            }

            public override bool Equals(object? v) { return Equals(v as ComponentInfo); }

            public bool Equals(ComponentInfo? v)
            {
                return ReferenceEquals(this, v) || (v is not null
                    && EqualityContract == v.EqualityContract
                    && EqualityComparer<string>.Default.Equals(nodeId, v.nodeId)
                    && EqualityComparer<string>.Default.Equals(name, v.name)
                    && EqualityComparer<string>.Default.Equals(sourceName, v.sourceName)
                    && EqualityComparer<string?>.Default.Equals(modelName, v.modelName));
            }

            public ComponentInfo Clone() { return new ComponentInfo(this); }

            private ComponentInfo(ComponentInfo v)
            {
                nodeId = v.nodeId;
                name = v.name;
                sourceName = v.sourceName;
                modelName = v.modelName;
            }

            public void Deconstruct(out string nodeId, out string name, out string sourceName, out string? ModelName)
            {
                nodeId = GetNodeId();
                name = GetName();
                sourceName = GetSourceName();
                ModelName = this.ModelName;
            }
        }

        /// <summary>
        /// Write summary for one node: table name, node name, a write-mode label and key columns.
        /// Equality compares the key list by reference, so summaries with matching keys are equal
        /// only when they share the same list instance.
        /// </summary>
        internal sealed class TransformationSummary : IEquatable<TransformationSummary>
        {
            private string tableName;

            private string nodeName;

            private string writeMode;

            private IReadOnlyList<string> keyColumns;

            public TransformationSummary(string tableName, string nodeName, string writeMode, IReadOnlyList<string> keyColumns)
            {
                this.tableName = tableName;
                this.nodeName = nodeName;
                this.writeMode = writeMode;
                this.keyColumns = keyColumns;
            }

            private Type EqualityContract
            {
                get { return typeof(TransformationSummary); }
            }

            public string GetTableName() { return tableName; }

            public void SetTableName(string v) { tableName = v; }

            public string GetNodeName() { return nodeName; }

            public void SetNodeName(string v) { nodeName = v; }

            public string GetWriteMode() { return writeMode; }

            public void SetWriteMode(string v) { writeMode = v; }

            public IReadOnlyList<string> GetKeyColumns() { return keyColumns; }

            public void SetKeyColumns(IReadOnlyList<string> v) { keyColumns = v; }

            public override string ToString()
            {
                var builder = new StringBuilder();
                builder.Append(StringTable.FetchString701());
                builder.Append(StringTable.FetchString484());

                if (PrintMembers(builder))
                    builder.Append(' ');
                builder.Append('}');

                return builder.ToString();
            }

            private bool PrintMembers(StringBuilder builder)
            {
                RuntimeHelpers.EnsureSufficientExecutionStack();
                builder.Append(StringTable.FetchString702());
                builder.Append(GetTableName());
                builder.Append(StringTable.FetchString703());
                builder.Append(GetNodeName());
                builder.Append(StringTable.FetchString704());
                builder.Append(GetWriteMode());
                builder.Append(StringTable.FetchString705());
                builder.Append(GetKeyColumns());
                return true;
            }

            public static bool operator !=(TransformationSummary v, TransformationSummary w) { return !(v == w); }

            public static bool operator ==(TransformationSummary v, TransformationSummary w) { return ReferenceEquals(v, w) || (v is not null && v.Equals(w)); }

            public override int GetHashCode()
            {
                return (((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295
                    + EqualityComparer<string>.Default.GetHashCode(tableName)) * -1521134295
                    + EqualityComparer<string>.Default.GetHashCode(nodeName)) * -1521134295
                    + EqualityComparer<string>.Default.GetHashCode(writeMode)) * -1521134295
                    + EqualityComparer<IReadOnlyList<string>>.Default.GetHashCode(keyColumns);
            }

            public override bool Equals(object? v) { return Equals(v as TransformationSummary); }

            public bool Equals(TransformationSummary? v)
            {
                return ReferenceEquals(this, v) || (v is not null
                    && EqualityContract == v.EqualityContract
                    && EqualityComparer<string>.Default.Equals(tableName, v.tableName)
                    && EqualityComparer<string>.Default.Equals(nodeName, v.nodeName)
                    && EqualityComparer<string>.Default.Equals(writeMode, v.writeMode)
                    && EqualityComparer<IReadOnlyList<string>>.Default.Equals(keyColumns, v.keyColumns));
            }

            public TransformationSummary Clone() { return new TransformationSummary(this); }

            private TransformationSummary(TransformationSummary v)
            {
                tableName = v.tableName;
                nodeName = v.nodeName;
                writeMode = v.writeMode;
                keyColumns = v.keyColumns;
            }

            public void Deconstruct(out string tableName, out string nodeName, out string writeMode, out IReadOnlyList<string> keyColumns)
            {
                tableName = GetTableName();
                nodeName = GetNodeName();
                writeMode = GetWriteMode();
                keyColumns = GetKeyColumns();
            }
        }

        /// <summary>
        /// The kinds of write handling. GetWriteModeName has a label for each value, and the
        /// explicit numbers stay fixed even if members are reordered.
        /// </summary>
        internal enum ResultStatus
        {
            Passthrough = 0,
            Update = 1,
            Truncate = 2,
            Delete = 3,
            Lookup = 4,
            Merge = 5,
        }
    }
}

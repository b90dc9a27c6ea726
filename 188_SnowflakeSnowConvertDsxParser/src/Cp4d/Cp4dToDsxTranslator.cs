/*
 * Converts a parsed CP4D flow JSON document into a DsxUnit tree. Translate picks one pipeline, and
 * BuildJob turns its stage nodes into Stage objects with sequential V0S identifiers. CollectLinks
 * gathers links from each stage's input ports and assigns pin identifiers, and the record builders
 * then emit a root job record, one record per stage and one record per link end. Pin identifiers
 * must be assigned before any record is built, because stage records list them and pin records
 * reference their partner's. All JSON access beyond the root and pipeline checks goes through
 * helpers that treat missing or wrongly typed values as absent, so such input yields omitted
 * properties instead of exceptions.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.Dsx.Parser.DSJobDefSDO;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace Snowflake.SnowConvert.Dsx.Parser.Cp4d
{
    /// <summary>
    /// Translates a CP4D <c>flow.json</c> document into the semantic <see cref="DsxUnit"/>
    /// model. The translator produces <see cref="DsxUnit"/> trees ONLY; rendering of
    /// those trees into DSX text is owned by
    /// <c>Snowflake.SnowConvert.Dsx.AST.DsxRenderer</c>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Expects the payload already parsed into a <see cref="JsonDocument"/>. Output is
    /// DataStage-native: a <c>CJobDefn</c> record, <c>CParameters</c> for declared job
    /// parameters, one <c>CCustomStage</c> (or <c>CTransformerStage</c> for transformer stages) per
    /// flow stage, and <c>CCustomOutput</c>/<c>CCustomInput</c> (or the transformer
    /// equivalents) per link direction. Stage / link <c>Identifier</c> values are assigned
    /// deterministically by a pre-pass (<c>V0S&lt;n&gt;</c> for stages,
    /// <c>V0S&lt;stage&gt;P&lt;n&gt;</c> for pins) so that output is stable across runs.
    /// </para>
    /// </remarks>
    public static class Cp4dToDsxTranslator
    {
        /// <summary>
        /// Shared emitter instance used for the unit, header and job nodes; records and properties
        /// are built through DsxNodeBuilder instead.
        /// </summary>
        private static readonly DsxEmit Emit = DsxEmit.Instance;

        /// <summary>
        /// Stage ops whose stage type is emitted as-is, without the CP4D provenance prefix.
        /// </summary>
        private static readonly HashSet<string> StructureOnlyOps = new(StringComparer.Ordinal)
        {
            "PxCopy"
        };

        /// <summary>
        /// Translates a parsed CP4D flow document into a translated <see cref="DsxUnit"/>.
        /// </summary>
        /// <param name="document">The parsed CP4D <c>flow.json</c> payload.</param>
        /// <param name="jobName">The DataStage job name.</param>
        /// <returns>The translated DS unit.</returns>
        public static DsxUnit Translate(JsonDocument document, string jobName)
        {
            // Only the document is null-checked. The root must then be a JSON object and at least
            // one pipeline object must exist, otherwise InvalidOperationException is thrown.
            ArgumentNullException.ThrowIfNull(document);

            var root = document.RootElement;
            if (root.ValueKind != JsonValueKind.Object)
            {
                throw new InvalidOperationException("The CP4D flow document is not a JSON object.");
            }

            var pipeline = FindPrimaryPipeline(root) ?? throw new InvalidOperationException("The CP4D flow document has no pipeline.");
            // The unit always holds exactly two top-level elements in this order: a header with an
            // empty property list, then the single job.
            var elements = new List<DsxTopLevelElement> { Emit.Header(Sequence.Create(new List<DsxProperty>()), default), BuildJob(root, pipeline, jobName) };
            return Emit.Unit(Sequence.Create(elements));
        }

        private static JsonElement? FindPrimaryPipeline(JsonElement root)
        {
            // Materialised so the list can be scanned twice, once for the primary id and once for
            // the fallback.
            var pipelines = Array(root, "pipelines").ToList();
            var primaryId = String(root, "primary_pipeline");
            // FirstOrDefault yields a default JsonElement (ValueKind Undefined) when nothing
            // matches, hence the ValueKind test below. When primary_pipeline is absent its id is
            // null, which equals what String returns for a pipeline without a string id, so such a
            // pipeline is picked.
            var primary = pipelines.FirstOrDefault(p => String(p, "id") == primaryId);
            if (primary.ValueKind == JsonValueKind.Object)
            {
                return primary;
            }

            // Fallback is the first pipeline entry that is an object; null only when no pipeline
            // object exists.
            var first = pipelines.FirstOrDefault(p => p.ValueKind == JsonValueKind.Object);
            return first.ValueKind == JsonValueKind.Object ? first : null;
        }

        private static DsxJob BuildJob(JsonElement root, JsonElement pipeline, string jobName)
        {
            // Schemas are indexed by id. Schemas with no string id are dropped, and for duplicate
            // ids the first one wins.
            var schemas = Array(root, "schemas")
                .Where(s => String(s, "id") is not null)
                .GroupBy(s => String(s, "id")!)
                .ToDictionary(g => g.Key, g => g.First(), StringComparer.Ordinal);
            // The index counts only nodes that pass IsStageNode, so identifiers are dense in
            // document order. For example, nodes A, X, B, C where X is not a stage become V0S1,
            // V0S2, V0S3.
            var stages = Array(pipeline, "nodes")
                .Where(IsStageNode)
                .Select((node, index) => new Stage(node, $"V0S{index + 1}"))
                .ToList();

            // Maps flow node ids to stages for resolving link sources. Stages without an id can
            // still be targets but never sources, and duplicate ids resolve to the first stage.
            var stagesByNodeId = stages
                .Where(s => s.NodeId is not null)
                .GroupBy(s => s.NodeId!)
                .ToDictionary(g => g.Key, g => g.First(), StringComparer.Ordinal);

            // Must run before any record is built, because it assigns the pin identifiers that
            // stage and pin records read.
            var links = CollectLinks(stages, stagesByNodeId);
            // Record order is the root job record first, then, for each stage in document order,
            // its stage record followed by its pin records.
            var records = new List<DsxRecord> { BuildRootRecord(root, pipeline, jobName) };
            foreach (var stage in stages)
            {
                records.AddRange(BuildStageRecords(stage, links, schemas));
            }

            // The job element's own Identifier is the job name, while the root record inside it
            // uses the fixed identifier ROOT.
            var properties = new List<DsxProperty> { DsxNodeBuilder.Property("Identifier", jobName) };
            return Emit.Job(Sequence.Create(properties), Sequence.Create(records), default);
        }

        private static bool IsStageNode(JsonElement node)
        {
            // A node counts as a stage when its type is execution_node or super_node, or when it
            // carries any string op regardless of type.
            var type = String(node, "type");
            return type == "execution_node" || type == "super_node" || String(node, "op") is not null;
        }

        private static List<Link> CollectLinks(List<Stage> stages, Dictionary<string, Stage> stagesByNodeId)
        {
            // Links are discovered only from the target side: each input port's links name the
            // source node and the source output port.
            var links = new List<Link>();
            foreach (var stage in stages)
            {
                foreach (var port in Array(stage.Node, "inputs"))
                {
                    foreach (var linkElement in Array(port, "links"))
                    {
                        var nodeIdRef = String(linkElement, "node_id_ref");
                        // A link whose node_id_ref is missing or names no known stage is skipped,
                        // so it gets no pins and no records.
                        if (nodeIdRef is not null && stagesByNodeId.TryGetValue(nodeIdRef, out var source))
                        {
                            links.Add(new Link(source, String(linkElement, "port_id_ref"), stage, port, linkElement));
                        }
                    }
                }
            }

            // Pin Identifiers are derived once, before any record is built. Per stage,
            // input pins are numbered first, then output pins in output-port order.
            foreach (var stage in stages)
            {
                var pinNumber = 0;
                // Input links are taken in collection order, which follows this stage's input
                // ports and their links. For example, a stage V0S2 with two inbound links and one
                // outbound link gets V0S2P1 and V0S2P2 for the inputs and V0S2P3 for the output.
                foreach (var incoming in links.Where(l => ReferenceEquals(l.Target, stage)))
                {
                    incoming.TargetPinId = $"{stage.Id}P{++pinNumber}";
                }

                // Every link's source and target are both in stages, so each collected link
                // receives both pin identifiers exactly once across this loop.
                foreach (var outgoing in OutputLinksInPortOrder(stage, links))
                {
                    outgoing.SourcePinId = $"{stage.Id}P{++pinNumber}";
                }
            }

            return links;
        }

        private static IEnumerable<Link> OutputLinksInPortOrder(Stage stage, List<Link> links)
        {
            // Output port ids are listed in the order the node gives them; a port's position is
            // the sort key for outgoing links.
            var portOrder = Array(stage.Node, "outputs")
                .Select(port => String(port, "id"))
                .ToList();

            // OrderBy is stable, so links from the same port, or from unlisted ports, keep their
            // collection order.
            return links
                .Where(l => ReferenceEquals(l.Source, stage))
                .OrderBy(l => PortIndex(portOrder, l.SourcePortId));
        }

        private static int PortIndex(List<string?> portOrder, string? portId)
        {
            // A source port id not found among the listed outputs sorts after every listed port by
            // returning int.MaxValue.
            var index = portOrder.IndexOf(portId);
            return index < 0 ? int.MaxValue : index;
        }

        private static DsxRecord BuildRootRecord(JsonElement root, JsonElement pipeline, string jobName)
        {
            var members = new List<IDsxRecordMember>
            {
                DsxNodeBuilder.Property("Identifier", "ROOT"),
                DsxNodeBuilder.Property("OLEType", "CJobDefn"),
                DsxNodeBuilder.Property("Name", jobName)
            };
            // Description comes from the pipeline, not the document root, and is omitted when
            // absent or empty.
            AddIfPresent(members, "description", "Description", pipeline);
            members.Add(DsxNodeBuilder.Property("Container", "V0"));
            members.Add(DsxNodeBuilder.Property("JobType", "3"));

            // Materialised to test for emptiness; the Parameters marker property is written only
            // when at least one sub-record follows it.
            var parameterSubRecords = BuildParameterSubRecords(root).ToList();
            if (parameterSubRecords.Count > 0)
            {
                members.Add(DsxNodeBuilder.Property("Parameters", "CParameters"));
                members.AddRange(parameterSubRecords);
            }

            return DsxNodeBuilder.Record(members);
        }

        private static IEnumerable<DsxSubRecord> BuildParameterSubRecords(JsonElement root)
        {
            // A missing parameters object yields a default element, for which Array returns
            // nothing, so the loop does not run.
            var parameters = Object(root, "parameters");
            foreach (var local in Array(parameters, "local_parameters"))
            {
                var name = String(local, "name");
                // Unnamed parameters are skipped entirely, including any prompt or value they
                // carry.
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }

                var properties = new List<DsxProperty> { DsxNodeBuilder.Property("Name", name) };
                AddIfPresent(properties, "Prompt", String(local, "prompt"));
                // ScalarText keeps strings as-is and writes booleans and numbers as raw JSON text,
                // so a value of 10 becomes "10" and true becomes "true". Objects, arrays and null
                // give no Default.
                AddIfPresent(properties, "Default", ScalarText(local, "value"));
                yield return DsxNodeBuilder.SubRecord(properties);
            }

            // Parameter-set references are emitted as parameters of their own.
            foreach (var paramSet in Array(root, "external_paramsets"))
            {
                var name = String(paramSet, "name");
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }

                // Each referenced parameter set becomes a single sub-record with only a name and
                // the fixed ParamType; the set's contents are not expanded.
                yield return DsxNodeBuilder.SubRecord(new List<DsxProperty>
                {
                    DsxNodeBuilder.Property("Name", name),
                    DsxNodeBuilder.Property("ParamType", "13")
                });
            }
        }

        private static IEnumerable<DsxRecord> BuildStageRecords(Stage stage, List<Link> links, Dictionary<string, JsonElement> schemas)
        {
            // Both lists use the same filtering and ordering as when pin identifiers were
            // assigned, so the joined pin lists and the pin records line up with those numbers.
            var inputLinks = links.Where(l => ReferenceEquals(l.Target, stage)).ToList();
            var outputLinks = OutputLinksInPortOrder(stage, links).ToList();
            // Only the exact op string CTransformerStage switches the stage and its pins to the
            // transformer OLE types.
            var isTransformer = stage.Op == "CTransformerStage";

            var stageMembers = new List<IDsxRecordMember>
            {
                DsxNodeBuilder.Property("Identifier", stage.Id),
                DsxNodeBuilder.Property("OLEType", ResolveStageOleType(isTransformer)),
                DsxNodeBuilder.Property("Name", stage.Name)
            };
            // Pin ids are joined with '|', for example "V0S2P1|V0S2P2". A stage with no links in a
            // direction gets no property for it.
            AddIfPresent(stageMembers, "InputPins", JoinPins(inputLinks.Select(l => l.TargetPinId)));
            AddIfPresent(stageMembers, "OutputPins", JoinPins(outputLinks.Select(l => l.SourcePinId)));
            stageMembers.Add(DsxNodeBuilder.Property("StageType", ResolveStageType(stage.Op)));
            // Super nodes get Op "SuperNode" from Stage.ResolveOp, so only they carry the subflow
            // name.
            if (stage.Op == "SuperNode")
            {
                AddIfPresent(stageMembers, "SubflowName", String(Object(stage.Node, "subflow_ref"), "name"));
            }

            var connection = Object(stage.Node, "connection");
            AddIfPresent(stageMembers, "ConnectionName", String(connection, "name"));

            // The node's parameters object is copied first, then the connection's properties
            // object, each under its own marker and only when non-empty.
            AddParametersSection(stageMembers, stage.Node);
            AddVerbatimSection(stageMembers, "Cp4dConnection", Object(connection, "properties"));

            // The stage record precedes its input pin records, which in turn precede its output
            // pin records.
            yield return DsxNodeBuilder.Record(stageMembers);

            foreach (var link in inputLinks)
            {
                yield return BuildInputPinRecord(link, isTransformer);
            }

            foreach (var link in outputLinks)
            {
                yield return BuildOutputPinRecord(link, isTransformer, schemas);
            }
        }

        private static string ResolveStageOleType(bool isTransformer)
        {
            return isTransformer ? "CTransformerStage" : "CCustomStage";
        }

        /// <summary>
        /// Every op outside StructureOnlyOps gets the Cp4d prefix: "PxJoin" becomes "Cp4dPxJoin",
        /// "SuperNode" becomes "Cp4dSuperNode", and an empty op becomes just "Cp4d".
        /// </summary>
        private static string ResolveStageType(string op) => StructureOnlyOps.Contains(op) ? op : "Cp4d" + op;

        private static string? JoinPins(IEnumerable<string?> pinIds)
        {
            // Null ids are dropped; returning null for an empty result makes AddIfPresent omit the
            // property.
            var joined = string.Join('|', pinIds.Where(id => id is not null));
            return joined.Length == 0 ? null : joined;
        }

        private static DsxRecord BuildInputPinRecord(Link link, bool isTransformer)
        {
            var ole = isTransformer ? "CTrxInput" : "CCustomInput";
            // Partner points back at the source stage and its output pin, for example
            // "V0S1|V0S1P3".
            var members = new List<IDsxRecordMember>
            {
                DsxNodeBuilder.Property("Identifier", link.TargetPinId),
                DsxNodeBuilder.Property("OLEType", ole),
                DsxNodeBuilder.Property("Name", link.Name),
                DsxNodeBuilder.Property("Partner", link.Source.Id + "|" + link.SourcePinId)
            };
            // Only PRIMARY maps to "1" and REFERENCE to "2"; any other or missing type_attr omits
            // LinkType.
            AddIfPresent(members, "LinkType", ResolveLinkType(String(link.LinkElement, "type_attr")));
            // Parameters of an input pin come from the target stage's input port that owns the
            // link.
            AddParametersSection(members, link.TargetPort);
            return DsxNodeBuilder.Record(members);
        }

        private static string? ResolveLinkType(string? typeAttr) => typeAttr switch
        {
            "PRIMARY" => "1",
            "REFERENCE" => "2",
            _ => null
        };

        private static DsxRecord BuildOutputPinRecord(Link link, bool isTransformer, Dictionary<string, JsonElement> schemas)
        {
            var ole = isTransformer ? "CTrxOutput" : "CCustomOutput";
            var members = new List<IDsxRecordMember>
            {
                DsxNodeBuilder.Property("Identifier", link.SourcePinId),
                DsxNodeBuilder.Property("OLEType", ole),
                DsxNodeBuilder.Property("Name", link.Name),
                DsxNodeBuilder.Property("Partner", link.Target.Id + "|" + link.TargetPinId)
            };

            // Yields a default element when the source port id is missing or unmatched. The
            // helpers then read it as empty, so there are no derivations and only the target
            // port's schema_ref applies.
            var port = FindOutputPort(link);
            var derivations = ReadValueDerivations(port);

            // The output port's schema_ref wins, and the target input port's is the fallback. An
            // unknown schema id or an empty field list leaves the record without Columns.
            var schemaRef = String(port, "schema_ref") ?? String(link.TargetPort, "schema_ref");
            if (schemaRef is not null && schemas.TryGetValue(schemaRef, out var schema))
            {
                var fields = Array(schema, "fields").ToList();
                if (fields.Count > 0)
                {
                    members.Add(DsxNodeBuilder.Property("Columns", "COutputColumn"));
                    members.AddRange(fields.Select(field => BuildColumnSubRecord(field, derivations)));
                }
            }

            // Added after the column sub-records, so the parameters section follows the columns.
            AddParametersSection(members, port);
            return DsxNodeBuilder.Record(members);
        }

        private static JsonElement FindOutputPort(Link link) => Array(link.Source.Node, "outputs")
            .FirstOrDefault(port => link.SourcePortId is not null && String(port, "id") == link.SourcePortId);

        /// <summary>
        /// Column name to parsed expression, read from the output port's
        /// <c>parameters.valueDerivation</c> array (<c>columnName</c> +
        /// <c>parsedExpression</c>); the map feeds DSX <c>Derivation</c> properties.
        /// </summary>
        private static Dictionary<string, string> ReadValueDerivations(JsonElement port)
        {
            var derivations = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (var entry in Array(Object(port, "parameters"), "valueDerivation"))
            {
                var column = String(entry, "columnName");
                var expression = String(entry, "parsedExpression");
                if (column is not null && expression is not null)
                {
                    // TryAdd keeps the first expression listed for a column and ignores later
                    // duplicates; entries missing either the name or the expression are skipped.
                    derivations.TryAdd(column, expression);
                }
            }

            return derivations;
        }

        private static DsxSubRecord BuildColumnSubRecord(JsonElement field, Dictionary<string, string> derivations)
        {
            var dataTypeRecord = Object(field, "app_data");
            var metadata = Object(field, "metadata");
            var nativeSqlType = String(dataTypeRecord, "odbc_type");
            // The mapping combines the field's odbc_type with its generic type, and its result
            // drives both SqlType and the precision rule.
            var resolvedSqlType = Cp4dSqlTypeMap.Resolve(nativeSqlType, String(field, "type"));

            var properties = new List<DsxProperty>
            {
                DsxNodeBuilder.Property("Name", String(field, "name")),
                // The original odbc_type is carried only in the NativeType property.
                DsxNodeBuilder.Property("SqlType", resolvedSqlType)
            };
            // Precision needs a value of at least 1, so a zero length is omitted, while Scale
            // accepts 0. For example, decimal_precision 10 and decimal_scale 2 give Precision "10"
            // and Scale "2".
            AddIfPresent(properties, "Precision", ResolvePrecision(metadata, resolvedSqlType));
            AddIfPresent(properties, "Scale", NumberText(metadata, "decimal_scale", 0));
            // Flags are "1" only for a literal JSON true; missing, false or non-boolean values all
            // give "0".
            properties.Add(DsxNodeBuilder.Property("Nullable", ToDsxBooleanFlag(Boolean(field, "nullable"))));
            properties.Add(DsxNodeBuilder.Property("KeyPosition", ToDsxBooleanFlag(Boolean(metadata, "is_key"))));
            AddIfPresent(properties, "NativeType", nativeSqlType);
            // Derivation is added only when the field name appears in the output port's
            // valueDerivation map.
            if (String(field, "name") is { } columnName && derivations.TryGetValue(columnName, out var derivation))
            {
                properties.Add(DsxNodeBuilder.Property("Derivation", derivation));
            }

            return DsxNodeBuilder.SubRecord(properties);
        }

        /// <summary>
        /// Exact numeric types prefer decimal_precision and fall back to max_length when it is
        /// missing or below 1; other types use max_length only.
        /// </summary>
        private static string? ResolvePrecision(JsonElement metadata, string? sqlType) => Cp4dSqlTypeMap.IsExactNumeric(sqlType)
            ? NumberText(metadata, "decimal_precision", 1) ?? NumberText(metadata, "max_length", 1)
            : NumberText(metadata, "max_length", 1);

        private static string? NumberText(JsonElement element, string key, long minimum)
        {
            // Only integers that fit in a long pass TryGetInt64, so 3.5 or a numeric string yields
            // null, as does any value below the minimum.
            if (element.ValueKind == JsonValueKind.Object
                && element.TryGetProperty(key, out var number)
                && number.ValueKind == JsonValueKind.Number
                && number.TryGetInt64(out var value)
                && value >= minimum)
            {
                // Invariant culture keeps the text free of locale-specific formatting.
                return value.ToString(CultureInfo.InvariantCulture);
            }

            return null;
        }

        private static string ToDsxBooleanFlag(bool value) => value ? "1" : "0";

        private static void AddParametersSection(List<IDsxRecordMember> elements, JsonElement owner) =>
            AddVerbatimSection(elements, "Cp4dParameters", Object(owner, "parameters"));

        private static void AddVerbatimSection(List<IDsxRecordMember> elements, string marker, JsonElement values)
        {
            // Missing, non-object or default elements add nothing.
            if (values.ValueKind != JsonValueKind.Object)
            {
                return;
            }

            // Each JSON property becomes a Name/Value sub-record, in the object's own property
            // order.
            var properties = values.EnumerateObject()
                .Select(p => DsxNodeBuilder.SubRecord(new List<DsxProperty> { DsxNodeBuilder.Property("Name", p.Name), DsxNodeBuilder.Property("Value", ValueText(p.Value)) }))
                .ToList();
            if (properties.Count == 0)
            {
                return;
            }

            // The marker property is written before its sub-records.
            elements.Add(DsxNodeBuilder.Property(marker, "CCustomProperty"));
            elements.AddRange(properties);
        }

        /// <summary>
        /// Strings are unquoted, and objects and arrays are reserialised as JSON text. Numbers,
        /// booleans and null use their raw text, so null becomes the literal "null".
        /// </summary>
        private static string ValueText(JsonElement value) => value.ValueKind switch
        {
            JsonValueKind.String => value.GetString() ?? string.Empty,
            JsonValueKind.Object or JsonValueKind.Array => JsonSerializer.Serialize(value),
            _ => value.GetRawText(),
        };

        private static void AddIfPresent(List<IDsxRecordMember> elements, string jsonKey, string dsxName, JsonElement owner)
        {
            // Reads a string property from owner and adds it under a different DSX name.
            AddIfPresent(elements, dsxName, String(owner, jsonKey));
        }

        private static void AddIfPresent(List<IDsxRecordMember> elements, string name, string? value)
        {
            // Empty strings are treated like null and produce no property.
            if (!string.IsNullOrEmpty(value))
            {
                elements.Add(DsxNodeBuilder.Property(name, value));
            }
        }

        /// <summary>
        /// Same rule for sub-record property lists, which are typed as DsxProperty rather than
        /// record members.
        /// </summary>
        private static void AddIfPresent(List<DsxProperty> properties, string name, string? value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                properties.Add(DsxNodeBuilder.Property(name, value));
            }
        }

        private static string? ScalarText(JsonElement element, string key)
        {
            // A non-object element or a missing key yields null.
            if (element.ValueKind != JsonValueKind.Object || !element.TryGetProperty(key, out var value))
            {
                return null;
            }

            return value.ValueKind switch
            {
                JsonValueKind.String => value.GetString(),
                JsonValueKind.True or JsonValueKind.False or JsonValueKind.Number => value.GetRawText(),
                _ => null
            };
        }

        private static string? String(JsonElement element, string key)
        {
            // Every accessor first checks for an object, so a default JsonElement from a failed
            // lookup can be chained, as in Object(Object(node, "app_data"), "ui_data"), without
            // throwing. A value of the wrong JSON type counts as missing.
            return element.ValueKind == JsonValueKind.Object
                   && element.TryGetProperty(key, out var property)
                   && property.ValueKind == JsonValueKind.String
                ? property.GetString()
                : null;
        }

        private static bool Boolean(JsonElement element, string key)
        {
            return element.ValueKind == JsonValueKind.Object
                   && element.TryGetProperty(key, out var property)
                   && property.ValueKind == JsonValueKind.True;
        }

        private static JsonElement Object(JsonElement element, string key)
        {
            // Returns default rather than null, which keeps the result chainable into further
            // lookups.
            return element.ValueKind == JsonValueKind.Object
                   && element.TryGetProperty(key, out var property)
                   && property.ValueKind == JsonValueKind.Object
                ? property
                : default;
        }

        private static IEnumerable<JsonElement> Array(JsonElement element, string key)
        {
            // Returns an empty sequence for missing or non-array values, so callers can loop
            // without checks.
            return element.ValueKind == JsonValueKind.Object
                   && element.TryGetProperty(key, out var property)
                   && property.ValueKind == JsonValueKind.Array
                ? property.EnumerateArray()
                : [];
        }

        /// <summary>
        /// Wraps one stage node with its generated identifier and the values read from it once at
        /// construction.
        /// </summary>
        private sealed class Stage
        {
            public Stage(JsonElement node, string id)
            {
                Node = node;
                Id = id;
                NodeId = String(node, "id");
                var uiLabel = String(Object(Object(node, "app_data"), "ui_data"), "label");
                // The display name falls back from the UI label to the node id, then to the
                // generated identifier.
                Name = uiLabel ?? NodeId ?? id;
                Op = ResolveOp(node);
            }

            public JsonElement Node { get; }

            public string Id { get; }

            public string? NodeId { get; }

            public string Name { get; }

            public string Op { get; }

            private static string ResolveOp(JsonElement node)
            {
                // A super_node type always maps to "SuperNode", ignoring any op; a node with
                // neither gives an empty op.
                return String(node, "type") == "super_node"
                    ? "SuperNode"
                    : String(node, "op") ?? string.Empty;
            }
        }

        /// <summary>
        /// One edge from a source stage's output port to a target stage's input port; CollectLinks
        /// fills in the pin identifiers after construction.
        /// </summary>
        private sealed class Link
        {
            public Link(Stage source, string? sourcePortId, Stage target, JsonElement targetPort, JsonElement linkElement)
            {
                Source = source;
                SourcePortId = sourcePortId;
                Target = target;
                TargetPort = targetPort;
                LinkElement = linkElement;
                // The name falls back from link_name to the link id, then to an empty string.
                Name = String(linkElement, "link_name") ?? String(linkElement, "id") ?? string.Empty;
            }

            public Stage Source { get; }

            public string? SourcePortId { get; }

            public Stage Target { get; }

            public JsonElement TargetPort { get; }

            public JsonElement LinkElement { get; }

            public string Name { get; }

            /// <summary>
            /// Set once during CollectLinks, and read for the source's output pin record and for
            /// the target pin's Partner value.
            /// </summary>
            public string? SourcePinId { get; set; }

            public string? TargetPinId { get; set; }
        }
    }
}

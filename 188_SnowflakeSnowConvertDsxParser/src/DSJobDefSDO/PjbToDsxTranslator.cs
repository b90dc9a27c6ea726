using System.Xml.Linq;
using Snowflake.SnowConvert.Dsx.AST;
using Zenletia.Common.AST;
using static Snowflake.SnowConvert.Dsx.Parser.DSJobDefSDO.PjbNames;

namespace Snowflake.SnowConvert.Dsx.Parser.DSJobDefSDO
{
    /// <summary>
    /// Static translator that converts a parsed <c>.pjb</c> XMI document into the equivalent
    /// DataStage <c>.dsx</c> AST (<see cref="DsxUnit"/>).
    ///
    /// The translation is structured as two top-level elements emitted in order:
    /// 1. A <see cref="DsxHeader"/> carrying the <c>ToolInstanceID</c> derived from <c>dSNameSpace</c>.
    /// 2. A <see cref="DsxJob"/> containing one <see cref="DsxRecord"/> for the job root,
    ///    one record per stage, and one record per pin.
    ///
    /// Stage and pin records are emitted in the same document order as the <c>.pjb</c> source.
    /// </summary>
    internal static class PjbToDsxTranslator
    {
        /// <summary>Translates a parsed <c>.pjb</c> document into a <see cref="DsxUnit"/>.</summary>
        public static DsxUnit Translate(XDocument document)
        {
            // A document without a root element cannot be translated, so this fails at once
            // instead of emitting an empty unit.
            XElement root = document.Root ?? throw new System.InvalidOperationException("The .pjb document has no root element.");

            // The header must come before the job, because this list order is the order of the
            // top-level elements in the unit.
            var elements = new System.Collections.Generic.List<DsxTopLevelElement>
            {
                BuildHeader(root),
                BuildJob(root),
            };

            return DsxEmit.Instance.Unit(Sequence.Create(elements));
        }

        /// <summary>
        /// Builds the header. Only the segment of <c>dSNameSpace</c> after the first colon
        /// becomes the header <c>ToolInstanceID</c>.
        /// </summary>
        private static DsxHeader BuildHeader(XElement root)
        {
            // Example: "prefix:Proj" yields "Proj", "Proj" stays "Proj", and a missing attribute
            // yields null.
            string? toolInstanceId = ExtractProjectSegment(root.Attribute("dSNameSpace")?.Value);

            var properties = new System.Collections.Generic.List<DsxProperty>();
            // With no dSNameSpace the header has no properties at all, not a ToolInstanceID with a
            // null value.
            if (toolInstanceId is not null)
            {
                properties.Add(DsxNodeBuilder.Property("ToolInstanceID", toolInstanceId));
            }

            return DsxEmit.Instance.Header(Sequence.Create(properties), default);
        }

        /// <summary>
        /// Slices the project segment out of a <c>dSNameSpace</c> value of the form
        /// <c>prefix:&lt;project&gt;</c>. Values without a colon are returned
        /// as-is; a missing value yields <c>null</c>.
        /// </summary>
        private static string? ExtractProjectSegment(string? dsNameSpace)
        {
            if (dsNameSpace is null)
            {
                return null;
            }

            int separator = dsNameSpace.IndexOf(':');
            // Only the first colon splits, so "a:b:c" yields "b:c", and "a:" yields an empty
            // string.
            return separator >= 0 ? dsNameSpace.Substring(separator + 1) : dsNameSpace;
        }

        /// <summary>
        /// Builds the job. It consists of the root record followed
        /// by one record per stage and its pin records, in document order.
        /// </summary>
        private static DsxJob BuildJob(XElement root)
        {
            // Only direct children are read, so job objects nested deeper are neither stages nor
            // links.
            var jobObjects = root.Elements("contains_JobObject").ToList();
            var stages = jobObjects.Where(IsStage).ToList();

            // Links are looked up by their xmi:id from the pins that reference them.
            var linksById = jobObjects.Where(IsLink).ToDictionary(GetXmiId);

            // The root record is always first; each stage record is then followed directly by its
            // own pin records.
            var records = new System.Collections.Generic.List<DsxRecord> { BuildRootRecord(root) };

            foreach (XElement stage in stages)
            {
                records.Add(BuildStageRecord(stage));
                records.AddRange(BuildPinRecords(stage, linksById));
            }

            var properties = new System.Collections.Generic.List<DsxProperty>
            {
                DsxNodeBuilder.Property("Identifier", root.Attribute("name")?.Value),
            };

            return DsxEmit.Instance.Job(Sequence.Create(properties), Sequence.Create(records), default);
        }

        // ---- jobObjects helpers ----

        private static bool IsStage(XElement jobObject) =>
            jobObject.Attribute(Xsi + "type")?.Value == "com.ibm.datastage.ai.dtm.ds:DSStageSDO";

        /// <summary>
        /// Objects that are neither stages nor links are skipped without any record.
        /// </summary>
        private static bool IsLink(XElement jobObject) =>
            jobObject.Attribute(Xsi + "type")?.Value == "com.ibm.datastage.ai.dtm.ds:DSLinkSDO";

        /// <summary>Reads the XMI id of a jobObject.</summary>
        private static string GetXmiId(XElement element)
        {
            string? id = element.Attribute(Xmi + "id")?.Value;
            if (id is null)
            {
                throw new System.InvalidOperationException("A .pjb element is missing its xmi:id.");
            }

            return id;
        }

        // ---- CJobDefn root record ----

        private static DsxRecord BuildRootRecord(XElement root)
        {
            // Name and JobType are always emitted, even when the attribute is missing, unlike the
            // optional properties added below.
            var elements = new System.Collections.Generic.List<IDsxRecordMember>
            {
                DsxNodeBuilder.Property("Identifier", "ROOT"),
                DsxNodeBuilder.Property("OLEType", "CJobDefn"),
                DsxNodeBuilder.Property("Name", root.Attribute("name")?.Value),
                DsxNodeBuilder.Property("JobType", root.Attribute("dSJobType")?.Value),
            };

            AddIfPresent(elements, "Container", root.Attribute("container_")?.Value);
            AddIfPresent(elements, "NextID", root.Attribute("nextID")?.Value);

            var parameterDefs = root.Elements("has_ParameterDef").ToList();
            // The Parameters marker is emitted only when at least one ParameterDef follows it.
            if (parameterDefs.Count > 0)
            {
                elements.Add(DsxNodeBuilder.Property("Parameters", "CParameters"));
                elements.AddRange(parameterDefs.Select(BuildParameterDefSubRecord));
            }

            return DsxNodeBuilder.Record(elements);
        }

        private static DsxSubRecord BuildParameterDefSubRecord(XElement parameterDef)
        {
            var properties = new System.Collections.Generic.List<DsxProperty>
            {
                DsxNodeBuilder.Property("Name", parameterDef.Attribute("name")?.Value),
            };

            AddIfPresent(properties, "Prompt", parameterDef.Attribute("displayCaption")?.Value);
            AddIfPresent(properties, "Default", parameterDef.Attribute("defaultValue")?.Value);

            return DsxNodeBuilder.SubRecord(properties);
        }

        // ---- CCustomStage / CTransformerStage record ----

        private static DsxRecord BuildStageRecord(XElement stage)
        {
            // Identifier, Name and StageType are always present, with a null value when the
            // attribute is missing.
            var elements = new System.Collections.Generic.List<IDsxRecordMember>
            {
                DsxNodeBuilder.Property("Identifier", stage.Attribute("internalID")?.Value),
                DsxNodeBuilder.Property("OLEType", ResolveStageOleType(stage)),
                DsxNodeBuilder.Property("Name", stage.Attribute("name")?.Value),
                DsxNodeBuilder.Property("StageType", stage.Attribute("stageType")?.Value),
            };

            AddIfPresent(elements, "InputPins", stage.Attribute("inputPins")?.Value);
            AddIfPresent(elements, "OutputPins", stage.Attribute("outputPins")?.Value);

            AddPropertiesSection(elements, stage.Elements("has_ParameterVal").ToList());

            return DsxNodeBuilder.Record(elements);
        }

        /// <summary>
        /// Maps a <c>DSStageSDO</c> to its DataStage OLE type. The transformer stage is detected
        /// by <c>stageTypeClassName</c> alone; every other stage is a custom stage.
        /// </summary>
        private static string ResolveStageOleType(XElement stage) =>
            stage.Attribute("stageTypeClassName")?.Value == "TransformerStage"
                ? "CTransformerStage"
                : "CCustomStage";

        /// <summary>
        /// Emits the <c>&lt;Properties&gt;</c> section, typed <c>CCustomProperty</c>, followed by
        /// one sub-record per parameter value. Nothing is emitted when there are no values.
        /// </summary>
        private static void AddPropertiesSection(System.Collections.Generic.List<IDsxRecordMember> elements, System.Collections.Generic.List<XElement> parameterVals)
        {
            // An empty list adds no Properties marker, so no section header is ever left without
            // sub-records.
            if (parameterVals.Count == 0)
            {
                return;
            }

            elements.Add(DsxNodeBuilder.Property("Properties", "CCustomProperty"));
            elements.AddRange(parameterVals.Select(BuildParameterValSubRecord));
        }

        private static DsxSubRecord BuildParameterValSubRecord(XElement parameterVal)
        {
            var properties = new System.Collections.Generic.List<DsxProperty>
            {
                DsxNodeBuilder.Property("Name", parameterVal.Attribute("parameterName")?.Value),
            };

            AddIfPresent(properties, "Value", parameterVal.Attribute("valueExpression")?.Value);

            return DsxNodeBuilder.SubRecord(properties);
        }

        // ---- pin records ----

        /// <summary>
        /// Emits one record per pin in document order: output pins first, then input pins.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<DsxRecord> BuildPinRecords(XElement stage, System.Collections.Generic.Dictionary<string, XElement> linksById)
        {
            // The same test as ResolveStageOleType, so the pin OLE types always agree with their
            // stage's OLE type.
            bool isTransformerStage = stage.Attribute("stageTypeClassName")?.Value == "TransformerStage";

            // Output pins are emitted before input pins whatever their order in the source, so
            // document order holds only within each kind.
            foreach (XElement outputPin in stage.Elements("has_OutputPin"))
            {
                yield return BuildPinRecord(
                    outputPin,
                    incomingLinkAttribute: "isSourceOf_Link",
                    oleType: isTransformerStage ? "CTrxOutput" : "CCustomOutput",
                    columnsSectionKind: "COutputColumn",
                    parameterUsage: "Out",
                    includeColumns: true,
                    linksById);
            }

            foreach (XElement inputPin in stage.Elements("has_InputPin"))
            {
                // Input pins never get a Columns section, because includeColumns is false here.
                yield return BuildPinRecord(
                    inputPin,
                    incomingLinkAttribute: "isTargetOf_Link",
                    oleType: isTransformerStage ? "CTrxInput" : "CCustomInput",
                    columnsSectionKind: "CInputColumn",
                    parameterUsage: "In",
                    includeColumns: false,
                    linksById);
            }
        }

        private static DsxRecord BuildPinRecord(
            XElement pin,
            string incomingLinkAttribute,
            string oleType,
            string columnsSectionKind,
            string parameterUsage,
            bool includeColumns,
            System.Collections.Generic.Dictionary<string, XElement> linksById)
        {
            string? incomingLinkId = pin.Attribute(incomingLinkAttribute)?.Value;
            // A missing attribute or an id that does not match any link both give null, so the pin
            // record keeps its base properties and gets no link-derived sections.
            XElement? incomingLink = incomingLinkId is not null && linksById.TryGetValue(incomingLinkId, out var link)
                ? link
                : null;

            // The pin's internalID is its Identifier; its name is taken from the referenced link,
            // falling back to the internalID when no link is found.
            string? identifier = pin.Attribute("internalID")?.Value;
            string? pinName = incomingLink?.Attribute("name")?.Value ?? identifier;

            var elements = new System.Collections.Generic.List<IDsxRecordMember>
            {
                DsxNodeBuilder.Property("Identifier", identifier),
                DsxNodeBuilder.Property("OLEType", oleType),
                DsxNodeBuilder.Property("Name", pinName),
            };

            AddIfPresent(elements, "Partner", pin.Attribute("partner")?.Value);

            if (incomingLink is not null)
            {
                // Only parameter values whose usage matches this pin's direction, "Out" or "In",
                // go into its Properties section.
                var linkParameterVals = incomingLink.Elements("has_ParameterVal")
                    .Where(p => p.Attribute("usage")?.Value == parameterUsage)
                    .ToList();
                AddPropertiesSection(elements, linkParameterVals);

                if (includeColumns)
                {
                    // Columns come from the linked link's flow variables, not from the pin element
                    // itself.
                    var flowVariables = incomingLink.Elements("contains_FlowVariable").ToList();
                    AddColumnsSection(elements, flowVariables, columnsSectionKind);
                }
            }

            return DsxNodeBuilder.Record(elements);
        }

        // ---- column sub-records ----

        /// <summary>
        /// Emits the columns section, one sub-record per flow variable, when the link carries any.
        /// </summary>
        private static void AddColumnsSection(System.Collections.Generic.List<IDsxRecordMember> elements, System.Collections.Generic.List<XElement> flowVariables, string columnsSectionKind)
        {
            if (flowVariables.Count == 0)
            {
                return;
            }

            elements.Add(DsxNodeBuilder.Property("Columns", columnsSectionKind));
            elements.AddRange(flowVariables.Select(BuildColumnSubRecord));
        }

        /// <summary>
        /// Builds the column sub-record of a flow variable. The boolean flags become
        /// <c>1</c>/<c>0</c> and the derivation expression is added when present.
        /// </summary>
        private static DsxSubRecord BuildColumnSubRecord(XElement flowVariable)
        {
            string? typeCode = flowVariable.Attribute("typeCode")?.Value;
            string? nativeType = flowVariable.Attribute("nativeType")?.Value;

            var properties = new System.Collections.Generic.List<DsxProperty>
            {
                DsxNodeBuilder.Property("Name", flowVariable.Attribute("name")?.Value),
                DsxNodeBuilder.Property("SqlType", PjbSqlTypeMap.Resolve(typeCode, nativeType)),
            };

            // Precision and Scale are added only when the attributes are present; an absent
            // attribute does not become 0.
            AddIfPresent(properties, "Precision", flowVariable.Attribute("maximumLength")?.Value);
            AddIfPresent(properties, "Scale", flowVariable.Attribute("fractionDigits")?.Value);
            // A missing or differently cased value such as "True" counts as false and becomes "0".
            properties.Add(DsxNodeBuilder.Property("Nullable", ToDsxBooleanFlag(flowVariable.Attribute("isNullable")?.Value)));
            // KeyPosition holds only the 1/0 flag, not a position within a key.
            properties.Add(DsxNodeBuilder.Property("KeyPosition", ToDsxBooleanFlag(flowVariable.Attribute("isKey")?.Value)));
            AddIfPresent(properties, "NativeType", nativeType);
            AddIfPresent(properties, "ColumnReference", flowVariable.Attribute("columnReference")?.Value);
            AddIfPresent(properties, "TableDef", flowVariable.Attribute("tableDef")?.Value);
            AddIfPresent(properties, "FieldPos", flowVariable.Attribute("sequenceNumber")?.Value);

            // A hasValue_Derivation element without an expression attribute adds no Derivation
            // property.
            string? derivation = flowVariable.Element("hasValue_Derivation")?.Attribute("expression")?.Value;
            AddIfPresent(properties, "Derivation", derivation);

            return DsxNodeBuilder.SubRecord(properties);
        }

        /// <summary>Maps the <c>"true"</c>/<c>"false"</c> flags onto DSX's <c>1</c>/<c>0</c>.</summary>
        private static string ToDsxBooleanFlag(string? value) => value == "true" ? "1" : "0";

        /// <summary>
        /// The two overloads differ only in list type, because a sub-record takes DsxProperty and a
        /// record takes IDsxRecordMember.
        /// </summary>
        private static void AddIfPresent(System.Collections.Generic.List<DsxProperty> properties, string name, string? value)
        {
            if (value is not null)
            {
                properties.Add(DsxNodeBuilder.Property(name, value));
            }
        }

        private static void AddIfPresent(System.Collections.Generic.List<IDsxRecordMember> elements, string name, string? value)
        {
            if (value is not null)
            {
                elements.Add(DsxNodeBuilder.Property(name, value));
            }
        }
    }
}

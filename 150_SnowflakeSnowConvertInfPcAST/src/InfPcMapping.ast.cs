/*
 * Represents one MAPPING element of a PowerCenter XML export as an immutable tree node and
 * converts it to and from XML, binary serialization and an editable builder. ReadFrom takes the
 * element's attributes into one required literal and six optional literals and gathers the
 * recognised child elements into eight typed sequences, which WriteTo emits again. The mining
 * interface methods expose transformations as definitions, instances as components, and turn every
 * connector into an upstream-to-downstream port link. Slot access, the serializer, Replace and the
 * constructors all share one fixed member order (name, six options, eight sequences), so any added
 * member must be placed consistently in each of them. Builder holds mutable copies of the members
 * and produces a new node either as a copy of its origin or through InfPcEmit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Semantic = Zenletia.Common.AST;

using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /*
<!ELEMENT MAPPING (TRANSFORMATION*, INSTANCE*, CONNECTOR*, ASSOCIATED_SOURCE_INSTANCE*, MAPDEPENDENCY*, TARGETLOADORDER*, ERPINFO*, METADATAEXTENSION*, MAPPINGVARIABLE*, CONFIGREFERENCE*, ATTRIBUTEMAPPING*) >
    */

    /// <summary>
    /// InfPcMapping compound node
    /// </summary>
    /// <remarks>
    /// <code>&lt;!ELEMENT MAPPING (TRANSFORMATION*, INSTANCE*, CONNECTOR*, ASSOCIATED_SOURCE_INSTANCE*, MAPDEPENDENCY*, TARGETLOADORDER*, ERPINFO*, METADATAEXTENSION*, MAPPINGVARIABLE*, CONFIGREFERENCE*, ATTRIBUTEMAPPING*) &gt;</code>
    /// </remarks>
    public class InfPcMapping : InfPcCompound, IInfPcPipelineContainer, IEtlMiningDefinitionScope, IEtlMiningLineageScope, IEtlMiningFlow
    {
        /// <summary>
        /// Required mapping name, taken from the NAME attribute; GetName, WriteTo and slot 0 read
        /// it directly without any null check.
        /// </summary>
        public readonly InfPcLiteral Name;
        /// <summary>
        /// Optional attribute values; each holds a literal only when the matching attribute was
        /// present, and WriteTo emits an attribute only for those that hold one.
        /// </summary>
        public readonly Semantic.Option<InfPcLiteral> Description;
        public readonly Semantic.Option<InfPcLiteral> ObjectVersion;
        public readonly Semantic.Option<InfPcLiteral> IsValid;
        public readonly Semantic.Option<InfPcLiteral> IsProfileMapping;
        public readonly Semantic.Option<InfPcLiteral> VersionNumber;
        public readonly Semantic.Option<InfPcLiteral> CrcValue;
        /// <summary>
        /// Child element lists in document order within each kind; MemberValidation rejects a null
        /// sequence, so an absent kind is held as an empty sequence.
        /// </summary>
        public readonly Semantic.Sequence<InfPcTransformation> Transformations;
        public readonly Semantic.Sequence<InfPcInstanceElement> Instances;
        public readonly Semantic.Sequence<InfPcConnector> Connectors;
        public readonly Semantic.Sequence<InfPcMapDependency> MapDependencies;
        public readonly Semantic.Sequence<InfPcTargetLoadOrder> TargetLoadOrders;
        public readonly Semantic.Sequence<InfPcErpInfo> ErpInfos;
        public readonly Semantic.Sequence<InfPcMetadataExtension> MetadataExtensions;
        public readonly Semantic.Sequence<InfPcMappingVariable> MappingVariables;
        /// <summary>
        /// Node name constant; it differs in case from the XML tag "MAPPING" that ReadFrom expects
        /// and WriteTo writes.
        /// </summary>
        public const string NodeName = "Mapping";
        /// <summary>
        /// Cached factory, created on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory? factory;
        /// <summary>
        /// Key the Serializer reports for this node type; it must stay unchanged for data already
        /// serialized with it to be read back.
        /// </summary>
        private const long uniqueKey = 639276723730805730L;

        /// <summary>
        /// Transformations owned by this mapping as mining definitions.
        /// </summary>
        public IEnumerable<IEtlMiningDefinition> GetMiningDefinitions() => Transformations;

        /// <summary>
        /// Mining links derived from CONNECTOR elements in this mapping.
        /// Downstream comes from CONNECTOR.ToInstance/ToField; upstream comes from
        /// CONNECTOR.FromInstance/FromField/FromInstanceType.
        /// </summary>
        public IEnumerable<EtlMiningLink> GetMiningLinks()
            => MiningLinksOf(GetConnectors(), GetInstances());

        /// <summary>
        /// Derives mining links from connectors, resolving each upstream instance by name
        /// among the given instances.
        /// </summary>
        public static List<EtlMiningLink> MiningLinksOf(
            IEnumerable<InfPcConnector> connectors, IEnumerable<InfPcInstanceElement> instances)
        {
            // Builds one link per connector, in connector order; an empty connector list gives an
            // empty list, and nothing is de-duplicated.
            var links = new List<EtlMiningLink>();
            foreach (var connector in connectors) {
                // The three upstream values come from the connector's FROMINSTANCE, FROMFIELD and
                // FROMINSTANCETYPE data and feed both the instance lookup and the upstream port
                // key.
                var fromInstance = connector.FromInstance.Value.AsString();
                var fromField = connector.FromField.Value.AsString();
                var fromInstanceType = connector.FromInstanceType.Value.AsString();

                // Only a case-insensitive match of "Source Definition" marks the link as coming
                // from a source; every other instance type, such as a transformation, stays
                // Unknown.
                var sourceKind = EtlMiningSourceKind.Unknown;
                if (string.Equals(fromInstanceType, "Source Definition", StringComparison.OrdinalIgnoreCase)) {
                    sourceKind = EtlMiningSourceKind.Source;
                }

                // Finds the upstream instance by case-insensitive name, so "sq_orders" matches an
                // instance named "SQ_ORDERS"; if several share the name the first one wins, and if
                // none match the link carries null.
                var sourceInstance = instances
                    .FirstOrDefault(instance => string.Equals(instance.GetName(), fromInstance, StringComparison.OrdinalIgnoreCase));

                // Example: a connector from SQ_ORDERS.ID typed "Source Definition" to
                // EXP_CALC.ORDER_ID gives the downstream key Port("EXP_CALC","ORDER_ID"), the
                // upstream key Port("SQ_ORDERS","ID"), kind Source and the matched instance; a
                // null upstream field becomes the empty string.
                links.Add(new EtlMiningLink(
                    EtlMiningKeys.Port(connector.ToInstance.Value.AsString(), connector.ToField.Value.AsString()),
                    false,
                    sourceInstance,
                    fromField ?? string.Empty,
                    null,
                    sourceKind,
                    EtlMiningKeys.Port(fromInstance, fromField)) {
                    // The role is derived from the raw instance type text by
                    // InfPcInstanceElement.MiningRoleOf, and both names fall back to the empty
                    // string so consumers never see null names.
                    UpstreamRole = InfPcInstanceElement.MiningRoleOf(fromInstanceType),
                    UpstreamName = fromInstance ?? string.Empty,
                    DownstreamName = connector.ToInstance.Value.AsString() ?? string.Empty,
                    CopiedReferenceColumn = null,
                });
            }

            // The list is freshly built on each call, so callers may modify it without affecting
            // the mapping.
            return links;
        }

        /// <summary>
        /// Instances in this mapping as component declarations.
        /// </summary>
        public IEnumerable<IEtlMiningComponent> GetMiningComponents() => Instances;

        /// <summary>
        /// Returns the stored sequences as they are; GetMiningLinks relies on these two accessors
        /// rather than on the fields directly.
        /// </summary>
        public Semantic.Sequence<InfPcConnector> GetConnectors()
            => Connectors;

        public Semantic.Sequence<InfPcInstanceElement> GetInstances()
            => Instances;

        /// <summary>
        /// Reads the name literal's text; on a node whose Name is null this throws.
        /// </summary>
        public string GetName()
            => Name.Value.AsString();

        public Semantic.Sequence<InfPcTransformation> GetTransformations()
            => Transformations;

        public Semantic.Sequence<InfPcMappingVariable> GetMappingVariables()
            => MappingVariables;

        /// <summary>
        /// Provides the node factory instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<InfPcMapping, InfPcMapping.Builder> Factory
            => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Reads a node and all its children from its XML representation.
        /// </summary>
        /// <param name="reader">The XmlReader positioned on the start tag.</param>
        /// <returns>The resulting ASG node.</returns>
        public static InfPcMapping ReadFrom(XmlReader reader)
        {
            // Stays null until a NAME attribute is seen; the null-forgiving default only silences
            // the compiler and does not supply a value.
            InfPcLiteral name = default!;
            // Optional attributes start as null and remain null when the element lacks them; they
            // are handed to InfPcEmit.Mapping in that state.
            InfPcLiteral? description = default;
            InfPcLiteral? objectVersion = default;
            InfPcLiteral? isValid = default;
            InfPcLiteral? isProfileMapping = default;
            InfPcLiteral? versionNumber = default;
            InfPcLiteral? crcValue = default;
            // One list per recognised child element kind; children are appended in the order they
            // appear, and each list is turned into an array at the end.
            var transConsumer = new List<InfPcTransformation>();
            var instanceConsumer = new List<InfPcInstanceElement>();
            var connectorConsumer = new List<InfPcConnector>();
            var mapDependencyConsumer = new List<InfPcMapDependency>();
            var targetLoadOrderConsumer = new List<InfPcTargetLoadOrder>();
            var erpInfoConsumer = new List<InfPcErpInfo>();
            var metadataExtensionConsumer = new List<InfPcMetadataExtension>();
            var mappingVariableConsumer = new List<InfPcMappingVariable>();
            // Visits attributes by index; MoveToAttribute moves the reader off the element, which
            // is why MoveToElement follows the loop.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                // Every attribute value is converted to a literal before its name is examined,
                // including the one that is about to be rejected.
                var attToken = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "NAME":
                        name = attToken;
                        break;
                    case "DESCRIPTION":
                        description = attToken;
                        break;
                    case "OBJECTVERSION":
                        objectVersion = attToken;
                        break;
                    case "ISVALID":
                        isValid = attToken;
                        break;
                    case "ISPROFILEMAPPING":
                        isProfileMapping = attToken;
                        break;
                    case "VERSIONNUMBER":
                        versionNumber = attToken;
                        break;
                    case "CRCVALUE":
                        crcValue = attToken;
                        break;
                    default:
                        // Any attribute other than the seven listed stops parsing with an
                        // exception, unlike unknown child elements, which are skipped.
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // Returns the reader to the element node so that IsEmptyElement reports on the MAPPING
            // element itself rather than the last attribute.
            reader.MoveToElement();
            // A self-closing MAPPING has no end tag, so a single Read consumes it and all eight
            // sequences stay empty.
            if (reader.IsEmptyElement)
            {
                reader.Read();
            }
            else
            {
                // Moves past the start tag to the first child node; the loop below runs until the
                // reader sits on this element's end tag.
                reader.ReadStartElement();
                // Each child ReadFrom is expected to consume its whole element and leave the
                // reader on the next node; otherwise this loop would revisit the same node or stop
                // at the wrong end tag.
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Dispatches on the child tag name with an exact, case-sensitive match, so
                        // a lowercase tag falls to the default branch.
                        switch (reader.Name)
                        {
                            case "TRANSFORMATION":
                                transConsumer.Add(InfPcTransformation.ReadFrom(reader));
                                break;
                            case "INSTANCE":
                                instanceConsumer.Add(InfPcInstanceElement.ReadFrom(reader));
                                break;
                            case "CONNECTOR":
                                connectorConsumer.Add(InfPcConnector.ReadFrom(reader));
                                break;
                            case "MAPDEPENDENCY":
                                mapDependencyConsumer.Add(InfPcMapDependency.ReadFrom(reader));
                                break;
                            case "TARGETLOADORDER":
                                targetLoadOrderConsumer.Add(InfPcTargetLoadOrder.ReadFrom(reader));
                                break;
                            case "ERPINFO":
                                erpInfoConsumer.Add(InfPcErpInfo.ReadFrom(reader));
                                break;
                            case "METADATAEXTENSION":
                                metadataExtensionConsumer.Add(InfPcMetadataExtension.ReadFrom(reader));
                                break;
                            case "MAPPINGVARIABLE":
                                mappingVariableConsumer.Add(InfPcMappingVariable.ReadFrom(reader));
                                break;
                            default:
                                // Any other child, for example ASSOCIATED_SOURCE_INSTANCE or
                                // CONFIGREFERENCE, is passed over together with its subtree and is
                                // not kept, so WriteTo will not reproduce it.
                                reader.Skip();
                                break;
                        }
                    }
                    else
                    {
                        // Whitespace, comments and other non-element nodes between children are
                        // stepped over one at a time.
                        reader.Read();
                    }
                }
                // Consumes the closing MAPPING tag, leaving the reader on whatever follows this
                // element for the caller.
                reader.ReadEndElement();
            }
            // Arguments follow the member order used throughout the class; the arrays are passed
            // as the eight sequences.
            return InfPcEmit.Instance.Mapping(
                name!,
                description!,
                objectVersion!,
                isValid!,
                isProfileMapping!,
                versionNumber!,
                crcValue!,
                transConsumer.ToArray(),
                instanceConsumer.ToArray(),
                connectorConsumer.ToArray(),
                mapDependencyConsumer.ToArray(),
                targetLoadOrderConsumer.ToArray(),
                erpInfoConsumer.ToArray(),
                metadataExtensionConsumer.ToArray(),
                mappingVariableConsumer.ToArray()
            );
        }


        /// <summary>
        /// Writes this node and its children to an XmlWriter.
        /// </summary>
        /// <param name="writer">The XmlWriter target.</param>
        public override void WriteTo(XmlWriter writer)
        {
            // The element is written with the uppercase tag that ReadFrom accepts.
            writer.WriteStartElement("MAPPING");
            // NAME is written unconditionally, so this throws if Name is null, as it is on an
            // error node.
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            // Each optional attribute is written only when present, keeping absent attributes
            // absent on a read-then-write pass.
            Description.IfSome(desc => writer.WriteAttributeString("DESCRIPTION", desc.Value.AsString()));
            ObjectVersion.IfSome(ver => writer.WriteAttributeString("OBJECTVERSION", ver.Value.AsString()));
            IsValid.IfSome(valid => writer.WriteAttributeString("ISVALID", valid.Value.AsString()));
            IsProfileMapping.IfSome(profile => writer.WriteAttributeString("ISPROFILEMAPPING", profile.Value.AsString()));
            VersionNumber.IfSome(version => writer.WriteAttributeString("VERSIONNUMBER", version.Value.AsString()));
            CrcValue.IfSome(crc => writer.WriteAttributeString("CRCVALUE", crc.Value.AsString()));
            // Children are written grouped by kind in a fixed order, not in their original
            // interleaving: a mapping read as CONNECTOR then TRANSFORMATION is written as
            // TRANSFORMATION then CONNECTOR.
            foreach (var transformation in Transformations)
            {
                transformation.WriteTo(writer);
            }
            foreach (var instance in Instances)
            {
                instance.WriteTo(writer);
            }
            foreach (var connector in Connectors)
            {
                connector.WriteTo(writer);
            }
            foreach (var mapDependency in MapDependencies)
            {
                mapDependency.WriteTo(writer);
            }
            foreach (var targetLoadOrder in TargetLoadOrders)
            {
                targetLoadOrder.WriteTo(writer);
            }
            foreach (var erpInfo in ErpInfos)
            {
                erpInfo.WriteTo(writer);
            }
            foreach (var metadataExtension in MetadataExtensions)
            {
                metadataExtension.WriteTo(writer);
            }
            foreach (var mappingVariable in MappingVariables)
            {
                mappingVariable.WriteTo(writer);
            }
            // Closes MAPPING; with no children written the writer may emit it as an empty element,
            // which ReadFrom also accepts.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Helper constructor for better inheritance support.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcMapping(
            InfPcLiteral name,
            Semantic.Option<InfPcLiteral> description,
            Semantic.Option<InfPcLiteral> objectVersion,
            Semantic.Option<InfPcLiteral> isValid,
            Semantic.Option<InfPcLiteral> isProfileMapping,
            Semantic.Option<InfPcLiteral> versionNumber,
            Semantic.Option<InfPcLiteral> crcValue,
            Semantic.Sequence<InfPcTransformation> transformations,
            Semantic.Sequence<InfPcInstanceElement> instances,
            Semantic.Sequence<InfPcConnector> connectors,
            Semantic.Sequence<InfPcMapDependency> mapDependencies,
            Semantic.Sequence<InfPcTargetLoadOrder> targetLoadOrders,
            Semantic.Sequence<InfPcErpInfo> erpInfos,
            Semantic.Sequence<InfPcMetadataExtension> metadataExtensions,
            Semantic.Sequence<InfPcMappingVariable> mappingVariables
            ) : this(MemberValidation(name, transformations, instances, connectors, mapDependencies, targetLoadOrders, erpInfos, metadataExtensions, mappingVariables) ? name : null, description, objectVersion, isValid, isProfileMapping, versionNumber, crcValue, transformations, instances, connectors, mapDependencies, targetLoadOrders, erpInfos, metadataExtensions, mappingVariables, 0)
        {
        }

        /// <summary>
        /// Checks the required name and the eight sequences, naming the first null one found; the
        /// Option members are not checked. It returns true so it can run inside a constructor
        /// initializer expression, which cannot hold statements.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            InfPcLiteral name,
            Semantic.Sequence<InfPcTransformation> transformations,
            Semantic.Sequence<InfPcInstanceElement> instances,
            Semantic.Sequence<InfPcConnector> connectors,
            Semantic.Sequence<InfPcMapDependency> mapDependencies,
            Semantic.Sequence<InfPcTargetLoadOrder> targetLoadOrders,
            Semantic.Sequence<InfPcErpInfo> erpInfos,
            Semantic.Sequence<InfPcMetadataExtension> metadataExtensions,
            Semantic.Sequence<InfPcMappingVariable> mappingVariables)
        {
            // The conditional chain tests members in declaration order and stops at the first
            // null, so if both instances and connectors are null the exception names only
            // "Instances".
            string? param = name is null ? "Name" : transformations is null ? "Transformations" : instances is null ? "Instances" : connectors is null ? "Connectors" : mapDependencies is null ? "MapDependencies" : targetLoadOrders is null ? "TargetLoadOrders" : erpInfos is null ? "ErpInfos" : metadataExtensions is null ? "MetadataExtensions" : mappingVariables is null ? "MappingVariables" : null;
            if (param != null)
                throw new ArgumentNullException(param, "InfPcMapping must not contain null members.");
            // The caller's "? name : null" therefore always yields name; the null branch exists
            // only to make the call part of the expression.
            return true;
        }

        /// <summary>
        /// The trailing int only gives this assigning constructor a signature distinct from the
        /// validating internal one with the same other parameters; callers pass 0 and it is not
        /// read. It performs no validation, so the serializer, which calls it directly, can build a
        /// node from whatever was stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcMapping(
            InfPcLiteral name,
            Semantic.Option<InfPcLiteral> description,
            Semantic.Option<InfPcLiteral> objectVersion,
            Semantic.Option<InfPcLiteral> isValid,
            Semantic.Option<InfPcLiteral> isProfileMapping,
            Semantic.Option<InfPcLiteral> versionNumber,
            Semantic.Option<InfPcLiteral> crcValue,
            Semantic.Sequence<InfPcTransformation> transformations,
            Semantic.Sequence<InfPcInstanceElement> instances,
            Semantic.Sequence<InfPcConnector> connectors,
            Semantic.Sequence<InfPcMapDependency> mapDependencies,
            Semantic.Sequence<InfPcTargetLoadOrder> targetLoadOrders,
            Semantic.Sequence<InfPcErpInfo> erpInfos,
            Semantic.Sequence<InfPcMetadataExtension> metadataExtensions,
            Semantic.Sequence<InfPcMappingVariable> mappingVariables,
            int __filler
            ) : base(0)
        {
            // Plain assignment of every member in the shared order; no copies of the sequences are
            // taken here.
            Name = name;
            Description = description;
            ObjectVersion = objectVersion;
            IsValid = isValid;
            IsProfileMapping = isProfileMapping;
            VersionNumber = versionNumber;
            CrcValue = crcValue;
            Transformations = transformations;
            Instances = instances;
            Connectors = connectors;
            MapDependencies = mapDependencies;
            TargetLoadOrders = targetLoadOrders;
            ErpInfos = erpInfos;
            MetadataExtensions = metadataExtensions;
            MappingVariables = mappingVariables;
        }

        /// <summary>
        /// Location-carrying counterpart of the validating constructor: it runs MemberValidation
        /// first and then chains to the assigning constructor that forwards the location to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcMapping(
            InfPcLiteral name,
            Semantic.Option<InfPcLiteral> description,
            Semantic.Option<InfPcLiteral> objectVersion,
            Semantic.Option<InfPcLiteral> isValid,
            Semantic.Option<InfPcLiteral> isProfileMapping,
            Semantic.Option<InfPcLiteral> versionNumber,
            Semantic.Option<InfPcLiteral> crcValue,
            Semantic.Sequence<InfPcTransformation> transformations,
            Semantic.Sequence<InfPcInstanceElement> instances,
            Semantic.Sequence<InfPcConnector> connectors,
            Semantic.Sequence<InfPcMapDependency> mapDependencies,
            Semantic.Sequence<InfPcTargetLoadOrder> targetLoadOrders,
            Semantic.Sequence<InfPcErpInfo> erpInfos,
            Semantic.Sequence<InfPcMetadataExtension> metadataExtensions,
            Semantic.Sequence<InfPcMappingVariable> mappingVariables,
            ref Semantic.LocationInfo locationInfo
            ) : this(ref locationInfo,
                MemberValidation(name, transformations, instances, connectors, mapDependencies, targetLoadOrders, erpInfos, metadataExtensions, mappingVariables) ? name : null, description, objectVersion, isValid, isProfileMapping, versionNumber, crcValue, transformations, instances, connectors, mapDependencies, targetLoadOrders, erpInfos, metadataExtensions, mappingVariables)
        {
        }
        /// <summary>
        /// Assigns the same members as the other assigning constructor but passes the location to
        /// the base with the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcMapping(ref Semantic.LocationInfo locationInfo,
            InfPcLiteral name,
            Semantic.Option<InfPcLiteral> description,
            Semantic.Option<InfPcLiteral> objectVersion,
            Semantic.Option<InfPcLiteral> isValid,
            Semantic.Option<InfPcLiteral> isProfileMapping,
            Semantic.Option<InfPcLiteral> versionNumber,
            Semantic.Option<InfPcLiteral> crcValue,
            Semantic.Sequence<InfPcTransformation> transformations,
            Semantic.Sequence<InfPcInstanceElement> instances,
            Semantic.Sequence<InfPcConnector> connectors,
            Semantic.Sequence<InfPcMapDependency> mapDependencies,
            Semantic.Sequence<InfPcTargetLoadOrder> targetLoadOrders,
            Semantic.Sequence<InfPcErpInfo> erpInfos,
            Semantic.Sequence<InfPcMetadataExtension> metadataExtensions,
            Semantic.Sequence<InfPcMappingVariable> mappingVariables
            ) : base(ref locationInfo, false)
        {
            Name = name;
            Description = description;
            ObjectVersion = objectVersion;
            IsValid = isValid;
            IsProfileMapping = isProfileMapping;
            VersionNumber = versionNumber;
            CrcValue = crcValue;
            Transformations = transformations;
            Instances = instances;
            Connectors = connectors;
            MapDependencies = mapDependencies;
            TargetLoadOrders = targetLoadOrders;
            ErpInfos = erpInfos;
            MetadataExtensions = metadataExtensions;
            MappingVariables = mappingVariables;
        }

        /// <summary>
        /// Base-only constructor for a node flagged as an error or not; all members stay at their
        /// defaults (null or default Option values).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcMapping(ref Semantic.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// Error-node constructor from raw text, used by NodeFactory; its members are never
        /// assigned, so accessors such as GetName or WriteTo fail on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcMapping(Semantic.Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Error-node constructor from a location, also used by NodeFactory; it always passes true
        /// as the error flag and leaves every member unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcMapping(ref Semantic.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Constructor from a single atom that only initialises the base part; the members stay
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcMapping(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Exposes type id info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
            => InfPcConstants.Mapping;

        /// <summary>
        /// Returns children number for this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
            => 15;

        /// <summary>
        /// Gets a slot child by index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Semantic.Slot slot)
        {
            // Index order must match SlotCount (15) and the member order in the serializer and
            // Replace: 0 is the name, 1 to 6 the options, 7 to 14 the sequences.
            switch (index)
            {
                case 0: return slot.Fill(this.Name);
                case 1: return this.Description.Fill(ref slot);
                case 2: return this.ObjectVersion.Fill(ref slot);
                case 3: return this.IsValid.Fill(ref slot);
                case 4: return this.IsProfileMapping.Fill(ref slot);
                case 5: return this.VersionNumber.Fill(ref slot);
                case 6: return this.CrcValue.Fill(ref slot);
                case 7: return this.Transformations.Fill(ref slot);
                case 8: return this.Instances.Fill(ref slot);
                case 9: return this.Connectors.Fill(ref slot);
                case 10: return this.MapDependencies.Fill(ref slot);
                case 11: return this.TargetLoadOrders.Fill(ref slot);
                case 12: return this.ErpInfos.Fill(ref slot);
                case 13: return this.MetadataExtensions.Fill(ref slot);
                case 14: return this.MappingVariables.Fill(ref slot);
                // Indexes outside 0 to 14 are rejected instead of returning an empty slot.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// A factory type with fixed semantic node and builder types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcMapping, InfPcMapping.Builder>
        {
            /// <summary>
            /// Error nodes are built with the constructors that leave all members unset, and
            /// builders wrap an existing node as their origin.
            /// </summary>
            protected override InfPcMapping CreateErrorNode(ref Semantic.LocationInfo location) => new InfPcMapping(ref location);
            protected override InfPcMapping CreateErrorNode(Semantic.Sequence<PlainAtom> text) => new InfPcMapping(text);
            public override InfPcMapping.Builder CreateBuilder(InfPcMapping node)
                => new InfPcMapping.Builder(node);
        }

        /// <summary>
        /// Exports serialization metadata information.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<InfPcMapping>
        {
            /// <summary>
            /// Returns the fixed key so that this serializer is picked for InfPcMapping data.
            /// </summary>
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes the fifteen members in slot order; CreateObject must read them back in
            /// exactly this order, or values would land in the wrong members.
            /// </summary>
            protected override void WriteChildren(InfPcMapping node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.Description.Serialize(ctx);
                node.ObjectVersion.Serialize(ctx);
                node.IsValid.Serialize(ctx);
                node.IsProfileMapping.Serialize(ctx);
                node.VersionNumber.Serialize(ctx);
                node.CrcValue.Serialize(ctx);
                node.Transformations.Serialize(ctx);
                node.Instances.Serialize(ctx);
                node.Connectors.Serialize(ctx);
                node.MapDependencies.Serialize(ctx);
                node.TargetLoadOrders.Serialize(ctx);
                node.ErpInfos.Serialize(ctx);
                node.MetadataExtensions.Serialize(ctx);
                node.MappingVariables.Serialize(ctx);
            }

            /// <summary>
            /// Reads members in the order WriteChildren wrote them and uses the filler constructor,
            /// so deserialized nodes skip MemberValidation and get no location.
            /// </summary>
            protected override InfPcMapping CreateObject(SerializerContext ctx) => new InfPcMapping(
                (InfPcLiteral)ctx.Read(),
                Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx),
                Option<InfPcLiteral>.Read(ctx),
                Sequence<InfPcTransformation>.Read(ctx),
                Sequence<InfPcInstanceElement>.Read(ctx),
                Sequence<InfPcConnector>.Read(ctx),
                Sequence<InfPcMapDependency>.Read(ctx),
                Sequence<InfPcTargetLoadOrder>.Read(ctx),
                Sequence<InfPcErpInfo>.Read(ctx),
                Sequence<InfPcMetadataExtension>.Read(ctx),
                Sequence<InfPcMappingVariable>.Read(ctx),
                0);
        }

        /// <summary>
        /// Copy factory method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new InfPcMapping Copy(
            InfPcLiteral? name = default,
            Option<InfPcLiteral>? description = default,
            Option<InfPcLiteral>? objectVersion = default,
            Option<InfPcLiteral>? isValid = default,
            Option<InfPcLiteral>? isProfileMapping = default,
            Option<InfPcLiteral>? versionNumber = default,
            Option<InfPcLiteral>? crcValue = default,
            Semantic.Sequence<InfPcTransformation>? transformations = default,
            Semantic.Sequence<InfPcInstanceElement>? instances = default,
            Semantic.Sequence<InfPcConnector>? connectors = default,
            Semantic.Sequence<InfPcMapDependency>? mapDependencies = default,
            Semantic.Sequence<InfPcTargetLoadOrder>? targetLoadOrders = default,
            Semantic.Sequence<InfPcErpInfo>? erpInfos = default,
            Semantic.Sequence<InfPcMetadataExtension>? metadataExtensions = default,
            Semantic.Sequence<InfPcMappingVariable>? mappingVariables = default,
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Each argument left null keeps this node's current member, so Copy(connectors:
            // newList) replaces only the connectors; the node is created through
            // InfPcEmit.CreateMapping.
            var result = InfPcEmit.Instance.CreateMapping(
                name ?? this.Name,
                description.HasValue ? description.Value : this.Description,
                objectVersion.HasValue ? objectVersion.Value : this.ObjectVersion,
                isValid.HasValue ? isValid.Value : this.IsValid,
                isProfileMapping.HasValue ? isProfileMapping.Value : this.IsProfileMapping,
                versionNumber.HasValue ? versionNumber.Value : this.VersionNumber,
                crcValue.HasValue ? crcValue.Value : this.CrcValue,
                transformations ?? this.Transformations,
                instances ?? this.Instances,
                connectors ?? this.Connectors,
                mapDependencies ?? this.MapDependencies,
                targetLoadOrders ?? this.TargetLoadOrders,
                erpInfos ?? this.ErpInfos,
                metadataExtensions ?? this.MetadataExtensions,
                mappingVariables ?? this.MappingVariables);
            // Runs only after the new node exists, so the tracking sees the finished copy; the
            // token source may be null.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Copy factory method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Semantic.Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to each member in slot order and builds a new node from
            // the results through CreateMapping.
            return InfPcEmit.Instance.CreateMapping(
                ctx.Apply(this.Name),
                ctx.Apply(this.Description),
                ctx.Apply(this.ObjectVersion),
                ctx.Apply(this.IsValid),
                ctx.Apply(this.IsProfileMapping),
                ctx.Apply(this.VersionNumber),
                ctx.Apply(this.CrcValue),
                ctx.Apply(this.Transformations),
                ctx.Apply(this.Instances),
                ctx.Apply(this.Connectors),
                ctx.Apply(this.MapDependencies),
                ctx.Apply(this.TargetLoadOrders),
                ctx.Apply(this.ErpInfos),
                ctx.Apply(this.MetadataExtensions),
                ctx.Apply(this.MappingVariables));
        }
        ///  <summary>
        /// Builder for InfPcMapping node.
        ///  </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcMapping>
        {
            /// <summary>
            /// With an origin, the builder starts from the origin's values: the name and present
            /// options are copied into member holders and the sequences are referenced, not cloned.
            /// </summary>
            public Builder(InfPcMapping? origin = default) : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    // Options without a value leave the builder member unset, so its Value reads
                    // null and the option is taken as absent.
                    if (origin.Description.HasValue)
                        this.description.Value = origin.Description.Value;
                    if (origin.ObjectVersion.HasValue)
                        this.objectVersion.Value = origin.ObjectVersion.Value;
                    if (origin.IsValid.HasValue)
                        this.isValid.Value = origin.IsValid.Value;
                    if (origin.IsProfileMapping.HasValue)
                        this.isProfileMapping.Value = origin.IsProfileMapping.Value;
                    if (origin.VersionNumber.HasValue)
                        this.versionNumber.Value = origin.VersionNumber.Value;
                    if (origin.CrcValue.HasValue)
                        this.crcValue.Value = origin.CrcValue.Value;
                    // Sequences are shared with the origin until a sequence builder or setter
                    // replaces them.
                    this.transformations = origin.Transformations;
                    this.instances = origin.Instances;
                    this.connectors = origin.Connectors;
                    this.mapDependencies = origin.MapDependencies;
                    this.targetLoadOrders = origin.TargetLoadOrders;
                    this.erpInfos = origin.ErpInfos;
                    this.metadataExtensions = origin.MetadataExtensions;
                    this.mappingVariables = origin.MappingVariables;
                }
            }

            /// <summary>
            /// Same type id as the node's AstType, so builder and node report the same type.
            /// </summary>
            public override int TypeId => InfPcConstants.Mapping;
            public InfPcLiteral Name
            { 
                get => this.name.Value;
                // Name is the only member whose setter rejects null; the optional members accept
                // null to mean absent.
                set => this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }

            /// <summary>
            /// Holder for the name value or for a nested builder that produces it; BuildImpl
            /// prefers what GetValue returns over a raw Value read.
            /// </summary>
            private Semantic.BaseBuilder.Member<InfPcLiteral> name;
            /// <summary>
            /// Returns a nested builder for the name, created through the given factory and stored
            /// in the name holder, so later edits to it reach the built node.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.name);

            /// <summary>
            /// Stores an external builder as the source of the name, in place of a plain value.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => this.name.SetBuilder(builder, this);

            /// <summary>
            /// Exposes the name holder by reference, so writes through the proxy change this
            /// builder's state directly.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetNameSlot() => CreateMemberProxy(this, obj => ref obj.name);

            public InfPcLiteral? Description
            { 
                get => this.description.Value;
                // Assigning null clears the description; when building, a nested description
                // builder, if one exists, wins over this value.
                set => this.description.SetValue(value, this);
            }

            private Semantic.BaseBuilder.Member<InfPcLiteral> description;
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.description);

            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => this.description.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral?> GetDescriptionSlot() => CreateMemberProxy(this, obj => ref obj.description);

            public InfPcLiteral? ObjectVersion
            { 
                get => this.objectVersion.Value;
                set => this.objectVersion.SetValue(value, this);
            }

            private Semantic.BaseBuilder.Member<InfPcLiteral> objectVersion;
            public TBuilder GetObjectVersionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.objectVersion);

            public void SetObjectVersionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => this.objectVersion.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral?> GetObjectVersionSlot() => CreateMemberProxy(this, obj => ref obj.objectVersion);

            public InfPcLiteral? IsValid
            { 
                get => this.isValid.Value;
                set => this.isValid.SetValue(value, this);
            }

            private Semantic.BaseBuilder.Member<InfPcLiteral> isValid;
            public TBuilder GetIsValidBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.isValid);

            public void SetIsValidBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => this.isValid.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral?> GetIsValidSlot() => CreateMemberProxy(this, obj => ref obj.isValid);

            public InfPcLiteral? IsProfileMapping
            { 
                get => this.isProfileMapping.Value;
                set => this.isProfileMapping.SetValue(value, this);
            }

            private Semantic.BaseBuilder.Member<InfPcLiteral> isProfileMapping;
            public TBuilder GetIsProfileMappingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.isProfileMapping);

            public void SetIsProfileMappingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => this.isProfileMapping.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral?> GetIsProfileMappingSlot() => CreateMemberProxy(this, obj => ref obj.isProfileMapping);

            public InfPcLiteral? VersionNumber
            { 
                get => this.versionNumber.Value;
                set => this.versionNumber.SetValue(value, this);
            }

            private Semantic.BaseBuilder.Member<InfPcLiteral> versionNumber;
            public TBuilder GetVersionNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.versionNumber);

            public void SetVersionNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => this.versionNumber.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral?> GetVersionNumberSlot() => CreateMemberProxy(this, obj => ref obj.versionNumber);

            public InfPcLiteral? CrcValue
            { 
                get => this.crcValue.Value;
                set => this.crcValue.SetValue(value, this);
            }

            private Semantic.BaseBuilder.Member<InfPcLiteral> crcValue;
            public TBuilder GetCrcValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.crcValue);

            public void SetCrcValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => this.crcValue.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral?> GetCrcValueSlot() => CreateMemberProxy(this, obj => ref obj.crcValue);

            /// <summary>
            /// Created on first use from the current sequence; edits made through it are applied
            /// when the node is built.
            /// </summary>
            public SequenceBuilder<InfPcTransformation> TransformationsBuilder
                => this.transformationsBuilder ?? (this.transformationsBuilder = CreateSequenceBuilder(this.transformations));

            public Semantic.Sequence<InfPcTransformation> Transformations
            {
                get => this.transformations; 
                // Assigning a whole sequence drops any sequence builder, so edits made through an
                // earlier TransformationsBuilder are discarded and the new value is used. The same
                // pattern holds for the other seven sequences.
                set 
                { 
                    this.transformations = value; 
                    this.transformationsBuilder = null; 
                    SetModified(); 
                } 
            }

            public SequenceBuilder<InfPcInstanceElement> InstancesBuilder
                => this.instancesBuilder ?? (this.instancesBuilder = CreateSequenceBuilder(this.instances));

            public Semantic.Sequence<InfPcInstanceElement> Instances
            {
                get => this.instances; 
                set 
                { 
                    this.instances = value; 
                    this.instancesBuilder = null; 
                    SetModified(); 
                } 
            }

            public SequenceBuilder<InfPcConnector> ConnectorsBuilder
                => this.connectorsBuilder ?? (this.connectorsBuilder = CreateSequenceBuilder(this.connectors));

            public Semantic.Sequence<InfPcConnector> Connectors
            {
                get => this.connectors; 
                set 
                { 
                    this.connectors = value; 
                    this.connectorsBuilder = null; 
                    SetModified(); 
                } 
            }

            public SequenceBuilder<InfPcMapDependency> MapDependenciesBuilder
                => this.mapDependenciesBuilder ?? (this.mapDependenciesBuilder = CreateSequenceBuilder(this.mapDependencies));

            public Semantic.Sequence<InfPcMapDependency> MapDependencies
            {
                get => this.mapDependencies; 
                set 
                { 
                    this.mapDependencies = value; 
                    this.mapDependenciesBuilder = null; 
                    SetModified(); 
                } 
            }

            public SequenceBuilder<InfPcTargetLoadOrder> TargetLoadOrdersBuilder
                => this.targetLoadOrdersBuilder ?? (this.targetLoadOrdersBuilder = CreateSequenceBuilder(this.targetLoadOrders));

            public Semantic.Sequence<InfPcTargetLoadOrder> TargetLoadOrders
            {
                get => this.targetLoadOrders; 
                set 
                { 
                    this.targetLoadOrders = value; 
                    this.targetLoadOrdersBuilder = null; 
                    SetModified(); 
                } 
            }

            public SequenceBuilder<InfPcErpInfo> ErpInfosBuilder
                => this.erpInfosBuilder ?? (this.erpInfosBuilder = CreateSequenceBuilder(this.erpInfos));

            public Semantic.Sequence<InfPcErpInfo> ErpInfos
            {
                get => this.erpInfos; 
                set 
                { 
                    this.erpInfos = value; 
                    this.erpInfosBuilder = null; 
                    SetModified(); 
                } 
            }

            public SequenceBuilder<InfPcMetadataExtension> MetadataExtensionsBuilder
                => this.metadataExtensionsBuilder ?? (this.metadataExtensionsBuilder = CreateSequenceBuilder(this.metadataExtensions));

            public Semantic.Sequence<InfPcMetadataExtension> MetadataExtensions
            {
                get => this.metadataExtensions; 
                set 
                { 
                    this.metadataExtensions = value; 
                    this.metadataExtensionsBuilder = null; 
                    SetModified(); 
                } 
            }

            public SequenceBuilder<InfPcMappingVariable> MappingVariablesBuilder
                => this.mappingVariablesBuilder ?? (this.mappingVariablesBuilder = CreateSequenceBuilder(this.mappingVariables));

            public Semantic.Sequence<InfPcMappingVariable> MappingVariables
            {
                get => this.mappingVariables; 
                set 
                { 
                    this.mappingVariables = value; 
                    this.mappingVariablesBuilder = null; 
                    SetModified(); 
                } 
            }

            /// <summary>
            /// Sequence values and their lazily created builders; a sequence stays null on a
            /// builder created without an origin until it is assigned or its builder is used.
            /// </summary>
            private Semantic.Sequence<InfPcTransformation>? transformations;
            private SequenceBuilder<InfPcTransformation>? transformationsBuilder;
            private Semantic.Sequence<InfPcInstanceElement>? instances;
            private SequenceBuilder<InfPcInstanceElement>? instancesBuilder;
            private Semantic.Sequence<InfPcConnector>? connectors;
            private SequenceBuilder<InfPcConnector>? connectorsBuilder;
            private Semantic.Sequence<InfPcMapDependency>? mapDependencies;
            private SequenceBuilder<InfPcMapDependency>? mapDependenciesBuilder;
            private Semantic.Sequence<InfPcTargetLoadOrder>? targetLoadOrders;
            private SequenceBuilder<InfPcTargetLoadOrder>? targetLoadOrdersBuilder;
            private Semantic.Sequence<InfPcErpInfo>? erpInfos;
            private SequenceBuilder<InfPcErpInfo>? erpInfosBuilder;
            private Semantic.Sequence<InfPcMetadataExtension>? metadataExtensions;
            private SequenceBuilder<InfPcMetadataExtension>? metadataExtensionsBuilder;
            private Semantic.Sequence<InfPcMappingVariable>? mappingVariables;
            private SequenceBuilder<InfPcMappingVariable>? mappingVariablesBuilder;
            /// <summary>
            /// For every member, a nested builder's result takes precedence over the stored value,
            /// and the stored value is used otherwise.
            /// </summary>
            protected override InfPcMapping BuildImpl()
            {
                // With an origin, the result is a copy of it, so members left null fall back to
                // the origin's values, and the builder's copy tracker token links the new node to
                // the origin.
                if (this.Origin != null)
                    return this.Origin.Copy(this.name.GetValue(), 
                        this.description.Builder?.Build() ?? this.description.Value, 
                        this.objectVersion.Builder?.Build() ?? this.objectVersion.Value, 
                        this.isValid.Builder?.Build() ?? this.isValid.Value, 
                        this.isProfileMapping.Builder?.Build() ?? this.isProfileMapping.Value, 
                        this.versionNumber.Builder?.Build() ?? this.versionNumber.Value, 
                        this.crcValue.Builder?.Build() ?? this.crcValue.Value, 
                        this.transformationsBuilder?.Build() ?? this.transformations, 
                        this.instancesBuilder?.Build() ?? this.instances, 
                        this.connectorsBuilder?.Build() ?? this.connectors, 
                        this.mapDependenciesBuilder?.Build() ?? this.mapDependencies, 
                        this.targetLoadOrdersBuilder?.Build() ?? this.targetLoadOrders, 
                        this.erpInfosBuilder?.Build() ?? this.erpInfos, 
                        this.metadataExtensionsBuilder?.Build() ?? this.metadataExtensions, 
                        this.mappingVariablesBuilder?.Build() ?? this.mappingVariables, this.CopyTrackerToken);
                // Without an origin the node is created from the builder's values alone, so a
                // required member that was never set can reach the creation call as null.
                try
                {
                    return InfPcEmit.Instance.Mapping(
                    this.name.GetValue(), 
                    this.description.Builder?.Build() ?? this.description.Value, 
                    this.objectVersion.Builder?.Build() ?? this.objectVersion.Value, 
                    this.isValid.Builder?.Build() ?? this.isValid.Value, 
                    this.isProfileMapping.Builder?.Build() ?? this.isProfileMapping.Value, 
                    this.versionNumber.Builder?.Build() ?? this.versionNumber.Value, 
                    this.crcValue.Builder?.Build() ?? this.crcValue.Value, 
                    this.transformationsBuilder?.Build() ?? this.transformations, 
                    this.instancesBuilder?.Build() ?? this.instances, 
                    this.connectorsBuilder?.Build() ?? this.connectors, 
                    this.mapDependenciesBuilder?.Build() ?? this.mapDependencies, 
                    this.targetLoadOrdersBuilder?.Build() ?? this.targetLoadOrders, 
                    this.erpInfosBuilder?.Build() ?? this.erpInfos, 
                    this.metadataExtensionsBuilder?.Build() ?? this.metadataExtensions, 
                    this.mappingVariablesBuilder?.Build() ?? this.mappingVariables);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from creation is turned into the builder's
                    // missing-member exception, so the caller learns which member was left unset.
                    throw this.GetMissingMemberException(ex);
                }
            }

        }

    }
}

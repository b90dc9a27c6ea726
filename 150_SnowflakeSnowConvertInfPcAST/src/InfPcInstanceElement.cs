/*
 * Holds one INSTANCE element of the mapping XML as a tree node with readonly fields. ReadFrom
 * parses the element's attributes and known child elements from an XmlReader, and WriteTo writes
 * the same element back out. The mining methods map the TRANSFORMATION_TYPE text to a component
 * role and build port keys from the instance name. GetSlot, Replace, Copy, the Serializer and the
 * Builder all use one fixed member order: the name, then nine optional literals, then four
 * sequences. Adding or reordering a member therefore means changing all of them together.
 * Constructors are internal or protected, so outside code gets nodes from InfPcEmit, the Builder,
 * the Factory or deserialization.
 */
using System.Collections.Generic;
using System.Xml;
using Zenletia.Common.AST;
using JetBrains.Annotations;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// A pipeline element that also serves mining as a flow component, a definition reference and a
    /// lineage component. All three interfaces are answered from the same Name, TransformationType
    /// and TransformationName members parsed by ReadFrom.
    /// </summary>
    public class InfPcInstanceElement : InfPcBasePipelineElement, IEtlMiningFlowComponent, IEtlMiningDefinitionReference, IEtlMiningLineageComponent
    {
        /// <summary>
        /// Gives the TRANSFORMATION_NAME text. When that attribute was absent, the Option's Value
        /// is null and the null-conditional makes the result null, so callers must handle null.
        /// </summary>
        public string GetMiningDefinitionName()
        {
            return TransformationName.Value?.Value.AsString();
        }

        /// <summary>
        /// Builds the key for one port of this instance by handing the instance name and the port
        /// name to EtlMiningKeys.Port. Two instances with the same name therefore produce the same
        /// key for a port of the same name.
        /// </summary>
        public string GetMiningFeedKey(string portName)
        {
            return EtlMiningKeys.Port(GetName(), portName);
        }

        /// <summary>
        /// Substitutes an empty string when GetName yields null, so mining callers always receive a
        /// non-null instance name.
        /// </summary>
        public string GetMiningInstanceName()
        {
            return GetName() ?? string.Empty;
        }

        /// <summary>
        /// Classifies this instance from its TRANSFORMATION_TYPE attribute. A missing attribute
        /// returns Unknown directly, and any present text goes through MiningRoleOf.
        /// </summary>
        public EtlMiningComponentRole GetMiningComponentRole()
        {
            var type = TransformationType.Value?.Value.AsString();
            if (type == null)
            {
                return EtlMiningComponentRole.Unknown;
            }

            return MiningRoleOf(type);
        }

        /// <summary>
        /// Public and static so raw type text can be classified without a node. It checks a null
        /// argument itself because outside callers can pass one. Eight labels are tested in a fixed
        /// order and the first match wins; any other text, such as "Expression", gives Unknown.
        /// </summary>
        public static EtlMiningComponentRole MiningRoleOf(string type)
        {
            if (type == null)
            {
                return EtlMiningComponentRole.Unknown;
            }

            // Only leading and trailing whitespace is removed. For example, " joiner " becomes
            // "joiner" and matches Joiner, but "Source  Definition" with two inner spaces matches
            // nothing and returns Unknown.
            var normalizedType = type.Trim();
            if (IsMiningType(normalizedType, "Source Definition"))
            {
                return EtlMiningComponentRole.SourceDefinition;
            }

            if (IsMiningType(normalizedType, "Target Definition"))
            {
                return EtlMiningComponentRole.TargetDefinition;
            }

            if (IsMiningType(normalizedType, "Mapplet"))
            {
                return EtlMiningComponentRole.Mapplet;
            }

            if (IsMiningType(normalizedType, "Input Transformation"))
            {
                return EtlMiningComponentRole.InputTransformation;
            }

            if (IsMiningType(normalizedType, "Output Transformation"))
            {
                return EtlMiningComponentRole.OutputTransformation;
            }

            if (IsMiningType(normalizedType, "Source Qualifier"))
            {
                return EtlMiningComponentRole.SourceQualifier;
            }

            if (IsMiningType(normalizedType, "Lookup Procedure"))
            {
                return EtlMiningComponentRole.LookupProcedure;
            }

            if (IsMiningType(normalizedType, "Joiner"))
            {
                return EtlMiningComponentRole.Joiner;
            }

            return EtlMiningComponentRole.Unknown;
        }

        /// <summary>
        /// Uses an ordinal, case-insensitive comparison, so results do not depend on the current
        /// culture and "SOURCE QUALIFIER" and "source qualifier" both match.
        /// </summary>
        private static bool IsMiningType(string type, string expected)
        {
            return string.Equals(type, expected, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads the text of the base-class Name literal. The mining key methods use it, and
        /// WriteTo reads the same literal for the NAME attribute.
        /// </summary>
        public string GetName() => Name.Value.AsString();
        public const string NodeName = "InstanceElement";
        /// <summary>
        /// Each optional literal holds the value of the XML attribute of the same meaning and is
        /// empty when ReadFrom found no such attribute.
        /// </summary>
        public readonly Option<InfPcLiteral> Description;
        public readonly Option<InfPcLiteral> Type;
        public readonly Option<InfPcLiteral> Reusable;
        /// <summary>
        /// GetMiningComponentRole uses this attribute to choose the mining role.
        /// </summary>
        public readonly Option<InfPcLiteral> TransformationType;
        /// <summary>
        /// GetMiningDefinitionName returns this attribute's text.
        /// </summary>
        public readonly Option<InfPcLiteral> TransformationName;
        public readonly Option<InfPcLiteral> DbdName;
        public readonly Option<InfPcLiteral> AssociatedDsq;
        public readonly Option<InfPcLiteral> AssociatedDsqType;
        public readonly Option<InfPcLiteral> InstanceId;
        /// <summary>
        /// The sequences hold child elements of one kind each, in document order, and are empty
        /// when the element had none. The validating constructors reject null sequences.
        /// </summary>
        public readonly Sequence<InfPcNameValuePair> TableAttributes;
        public readonly Sequence<InfPcNamedElement> ExprMacroDependencies;
        public readonly Sequence<InfPcInitProp> InitProps;
        public readonly Sequence<InfPcNamedElement> AssociatedSourceInstances;

        /// <summary>
        /// Precondition: the reader is positioned on the start of the element to parse. On return
        /// the reader has moved past this element, including its end tag, so a caller's loop can
        /// continue with the next sibling.
        /// </summary>
        public static InfPcInstanceElement ReadFrom(XmlReader reader)
        {
            // Each literal stays null when its attribute is missing, and null is what reaches
            // InfPcEmit for that member.
            InfPcLiteral name = null;
            InfPcLiteral description = null;
            InfPcLiteral type = null;
            InfPcLiteral reusable = null;
            InfPcLiteral transformationType = null;
            InfPcLiteral transformationName = null;
            InfPcLiteral dbdName = null;
            InfPcLiteral associatedDsq = null;
            InfPcLiteral associatedDsqType = null;
            InfPcLiteral instanceId = null;

            // Attributes are strict: every value is turned into a literal first, and then any name
            // outside the ten known ones throws InvalidOperationException. Unknown child elements,
            // by contrast, are skipped further down.
            for (var i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                var value = InfPcEmit.Instance.LiteralFromString(reader.Value);

                switch (reader.Name)
                {
                    case "NAME":
                        name = value;
                        break;
                    case "DESCRIPTION":
                        description = value;
                        break;
                    case "TYPE":
                        type = value;
                        break;
                    case "REUSABLE":
                        reusable = value;
                        break;
                    case "TRANSFORMATION_TYPE":
                        transformationType = value;
                        break;
                    case "TRANSFORMATION_NAME":
                        transformationName = value;
                        break;
                    case "DBDNAME":
                        dbdName = value;
                        break;
                    case "ASSOCIATED_DSQ":
                        associatedDsq = value;
                        break;
                    case "ASSOCIATED_DSQ_TYPE":
                        associatedDsqType = value;
                        break;
                    case "INSTANCEID":
                        instanceId = value;
                        break;
                    default:
                        throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }

            // One list per child kind gathers elements in the order they appear. Each list becomes
            // an array when the node is created.
            var tableAttributes = new List<InfPcNameValuePair>();
            var exprMacroDependencies = new List<InfPcNamedElement>();
            var initProps = new List<InfPcInitProp>();
            var associatedSourceInstances = new List<InfPcNamedElement>();

            // The attribute loop leaves the reader on the last attribute, and IsEmptyElement is
            // only meaningful on the element node itself, so the reader must first return to the
            // element.
            reader.MoveToElement();
            // A self-closing element has no content and no end tag, so a single Read moves past it
            // and all four sequences stay empty.
            if (reader.IsEmptyElement)
                reader.Read();
            else
            {
                // Consumes the start tag and leaves the reader on the first child node, which may
                // be whitespace.
                reader.ReadStartElement();

                // The loop stops at this element's own end tag only because every branch consumes
                // a whole child subtree. A child reader that stopped inside its element would make
                // a nested end tag end the loop too early.
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            // Each known child is parsed by its type's ReadFrom, which is expected
                            // to leave the reader after that child.
                            case "TABLEATTRIBUTE":
                                tableAttributes.Add(InfPcNameValuePair.ReadFrom(reader));
                                break;

                            case "EXPRMACRODEPENDENCY":
                                exprMacroDependencies.Add(InfPcNamedElement.ReadFrom(reader));
                                break;

                            case "INITPROP":
                                initProps.Add(InfPcInitProp.ReadFrom(reader));
                                break;

                            case "ASSOCIATED_SOURCE_INSTANCE":
                                associatedSourceInstances.Add(InfPcNamedElement.ReadFrom(reader));
                                break;

                            // An unrecognised child element is skipped together with everything
                            // nested inside it, so unknown content does not stop parsing.
                            default:
                                reader.Skip();
                                break;
                        }

                        // No Read here, because the child parser or Skip has already moved the
                        // reader past the child element.
                        continue;
                    }

                    // Whitespace, text and comment nodes between children are stepped over one at
                    // a time.
                    reader.Read();
                }

                // Consumes this element's end tag, which satisfies the precondition the caller
                // relies on.
                reader.ReadEndElement();
            }

            // Absent attributes are passed as null and the child lists as arrays, and InfPcEmit
            // builds the node from them.
            return InfPcEmit.Instance.InstanceElement(name,
                description,
                type,
                reusable,
                transformationType,
                transformationName,
                dbdName,
                associatedDsq,
                associatedDsqType,
                instanceId,
                tableAttributes.ToArray(),
                exprMacroDependencies.ToArray(),
                initProps.ToArray(),
                associatedSourceInstances.ToArray());
        }

        /// <summary>
        /// Attributes are all written before any child element, because XmlWriter does not allow
        /// attributes after content. Children are written grouped by kind, so if the input
        /// interleaved, for example, INITPROP and TABLEATTRIBUTE elements, the output lists all
        /// TABLEATTRIBUTE elements first.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("INSTANCE");
            // NAME is always written because the validating constructors require a name. Every
            // other attribute appears only when its Option holds a value.
            writer.WriteAttributeString("NAME", Name.Value.AsString());

            Description.IfSome(desc => writer.WriteAttributeString("DESCRIPTION", desc.Value.AsString()));
            Type.IfSome(type => writer.WriteAttributeString("TYPE", type.Value.AsString()));
            Reusable.IfSome(reusable => writer.WriteAttributeString("REUSABLE", reusable.Value.AsString()));
            TransformationType.IfSome(transformationType => writer.WriteAttributeString("TRANSFORMATION_TYPE",
                transformationType.Value.AsString()));
            TransformationName.IfSome(transformationName => writer.WriteAttributeString("TRANSFORMATION_NAME",
                transformationName.Value.AsString()));
            DbdName.IfSome(dbdName => writer.WriteAttributeString("DBDNAME", dbdName.Value.AsString()));
            AssociatedDsq.IfSome(associatedDsq => writer.WriteAttributeString("ASSOCIATED_DSQ",
                associatedDsq.Value.AsString()));
            AssociatedDsqType.IfSome(associatedDsqType => writer.WriteAttributeString("ASSOCIATED_DSQ_TYPE",
                associatedDsqType.Value.AsString()));
            InstanceId.IfSome(instanceId => writer.WriteAttributeString("INSTANCEID", instanceId.Value.AsString()));

            // Empty sequences write nothing, so a node with no children produces an element with
            // attributes only.
            foreach (var tableAttribute in TableAttributes)
            {
                tableAttribute.WriteTo(writer, "TABLEATTRIBUTE");
            }

            foreach (var exprMacroDependency in ExprMacroDependencies)
            {
                exprMacroDependency.WriteAs(writer, "EXPRMACRODEPENDENCY");
            }

            // InitProp children are written without a tag argument, so the InitProp type chooses
            // its own element name.
            foreach (var initProp in InitProps)
            {
                initProp.WriteTo(writer);
            }

            foreach (var associatedSourceInstance in AssociatedSourceInstances)
            {
                associatedSourceInstance.WriteAs(writer, "ASSOCIATED_SOURCE_INSTANCE");
            }

            writer.WriteEndElement();
        }

        #region Generated members

        /// <summary>
        /// Returns a new node and leaves this one untouched. A null argument keeps the current
        /// member. For the Option parameters the nullable wrapper tells "keep" (null) apart from
        /// "replace": any Option passed, even one holding nothing, replaces the member. The name
        /// and sequences use ?? instead, so they cannot be cleared through Copy.
        /// </summary>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcInstanceElement Copy(InfPcLiteral name = null, Option<InfPcLiteral>? description = null,
            Option<InfPcLiteral>? type = null, Option<InfPcLiteral>? reusable = null,
            Option<InfPcLiteral>? transformationType = null, Option<InfPcLiteral>? transformationName = null,
            Option<InfPcLiteral>? dbdName = null, Option<InfPcLiteral>? associatedDsq = null,
            Option<InfPcLiteral>? associatedDsqType = null, Option<InfPcLiteral>? instanceId = null,
            Sequence<InfPcNameValuePair> tableAttributes = null,
            Sequence<InfPcNamedElement> exprMacroDependencies = null, Sequence<InfPcInitProp> initProps = null,
            Sequence<InfPcNamedElement> associatedSourceInstances = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The arguments follow the fixed member order, and CreateInstanceElement receives the
            // merged values.
            var node = InfPcEmit.Instance.CreateInstanceElement(
                name ?? Name,
                (description.HasValue ? description.Value : Description),
                (type.HasValue ? type.Value : Type),
                (reusable.HasValue ? reusable.Value : Reusable),
                (transformationType.HasValue ? transformationType.Value : TransformationType),
                (transformationName.HasValue ? transformationName.Value : TransformationName),
                (dbdName.HasValue ? dbdName.Value : DbdName),
                (associatedDsq.HasValue ? associatedDsq.Value : AssociatedDsq),
                (associatedDsqType.HasValue ? associatedDsqType.Value : AssociatedDsqType),
                (instanceId.HasValue ? instanceId.Value : InstanceId),
                tableAttributes ?? TableAttributes,
                exprMacroDependencies ?? ExprMacroDependencies,
                initProps ?? InitProps,
                associatedSourceInstances ?? AssociatedSourceInstances);

            // The optional token source is handed to TrackCopy together with the new node before
            // it is returned.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => InfPcConstants.InstanceElement;

        /// <summary>
        /// Validates before anything is stored. MemberValidation runs inside the argument list of
        /// the chained constructor, so a null member throws before the base constructor runs. The
        /// ternary always yields name, because validation either returns true or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcInstanceElement(
            [NotNull] InfPcLiteral name, Option<InfPcLiteral> description,
            Option<InfPcLiteral> type, Option<InfPcLiteral> reusable,
            Option<InfPcLiteral> transformationType, Option<InfPcLiteral> transformationName,
            Option<InfPcLiteral> dbdName, Option<InfPcLiteral> associatedDsq,
            Option<InfPcLiteral> associatedDsqType, Option<InfPcLiteral> instanceId,
            [NotNull] Sequence<InfPcNameValuePair> tableAttributes,
            [NotNull] Sequence<InfPcNamedElement> exprMacroDependencies, [NotNull] Sequence<InfPcInitProp> initProps,
            [NotNull] Sequence<InfPcNamedElement> associatedSourceInstances)
            : this(MemberValidation(name, tableAttributes, exprMacroDependencies, initProps,
                    associatedSourceInstances)
                    ? name
                    : null,
                description,
                type,
                reusable,
                transformationType,
                transformationName,
                dbdName,
                associatedDsq,
                associatedDsqType,
                instanceId,
                tableAttributes,
                exprMacroDependencies,
                initProps,
                associatedSourceInstances,
                0)
        {
        }

        /// <summary>
        /// Returns true or throws ArgumentNullException. Only the name and the four sequences are
        /// checked; the Option members are not.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfPcLiteral name, Sequence<InfPcNameValuePair> tableAttributes,
            Sequence<InfPcNamedElement> exprMacroDependencies, Sequence<InfPcInitProp> initProps,
            Sequence<InfPcNamedElement> associatedSourceInstances)
        {
            // Reports only the first null member, checked in the order Name, TableAttributes,
            // ExprMacroDependencies, InitProps, AssociatedSourceInstances. For example, if both
            // the name and InitProps are null, the exception names Name.
            var parameterName = name == null
                ? nameof(Name)
                : tableAttributes == null
                    ? nameof(TableAttributes)
                    : exprMacroDependencies == null
                        ? nameof(ExprMacroDependencies)
                        : initProps == null
                            ? nameof(InitProps)
                            : associatedSourceInstances == null
                                ? nameof(AssociatedSourceInstances)
                                : null;
            if (parameterName != null)
            {
                throw new System.ArgumentNullException(parameterName,
                    "InfPcInstanceElement must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores members without validation. The trailing int parameter gives this overload a
        /// signature distinct from the internal validating one. The Serializer and the validating
        /// constructor both reach it with 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcInstanceElement(
            [NotNull] InfPcLiteral name, Option<InfPcLiteral> description, Option<InfPcLiteral> type,
            Option<InfPcLiteral> reusable, Option<InfPcLiteral> transformationType,
            Option<InfPcLiteral> transformationName, Option<InfPcLiteral> dbdName, Option<InfPcLiteral> associatedDsq,
            Option<InfPcLiteral> associatedDsqType, Option<InfPcLiteral> instanceId,
            [NotNull] Sequence<InfPcNameValuePair> tableAttributes,
            [NotNull] Sequence<InfPcNamedElement> exprMacroDependencies, [NotNull] Sequence<InfPcInitProp> initProps,
            [NotNull] Sequence<InfPcNamedElement> associatedSourceInstances, int __filler)
            : base(name, 0)
        {
            Description = description;
            Type = type;
            Reusable = reusable;
            TransformationType = transformationType;
            TransformationName = transformationName;
            DbdName = dbdName;
            AssociatedDsq = associatedDsq;
            AssociatedDsqType = associatedDsqType;
            InstanceId = instanceId;
            TableAttributes = tableAttributes;
            ExprMacroDependencies = exprMacroDependencies;
            InitProps = initProps;
            AssociatedSourceInstances = associatedSourceInstances;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but it carries source location info
        /// through to the base class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcInstanceElement(
            [NotNull] InfPcLiteral name, Option<InfPcLiteral> description, Option<InfPcLiteral> type,
            Option<InfPcLiteral> reusable, Option<InfPcLiteral> transformationType,
            Option<InfPcLiteral> transformationName, Option<InfPcLiteral> dbdName, Option<InfPcLiteral> associatedDsq,
            Option<InfPcLiteral> associatedDsqType, Option<InfPcLiteral> instanceId,
            [NotNull] Sequence<InfPcNameValuePair> tableAttributes,
            [NotNull] Sequence<InfPcNamedElement> exprMacroDependencies, [NotNull] Sequence<InfPcInitProp> initProps,
            [NotNull] Sequence<InfPcNamedElement> associatedSourceInstances, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(name, tableAttributes, exprMacroDependencies, initProps,
                    associatedSourceInstances)
                    ? name
                    : null,
                description,
                type,
                reusable,
                transformationType,
                transformationName,
                dbdName,
                associatedDsq,
                associatedDsqType,
                instanceId,
                tableAttributes,
                exprMacroDependencies,
                initProps,
                associatedSourceInstances)
        {
        }

        /// <summary>
        /// Like the unvalidated constructor above, but it takes the location first so its signature
        /// differs from the validating location overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcInstanceElement([NotNull] ref LocationInfo locationInfo, InfPcLiteral name,
            Option<InfPcLiteral> description, Option<InfPcLiteral> type, Option<InfPcLiteral> reusable,
            Option<InfPcLiteral> transformationType, Option<InfPcLiteral> transformationName,
            Option<InfPcLiteral> dbdName, Option<InfPcLiteral> associatedDsq, Option<InfPcLiteral> associatedDsqType,
            Option<InfPcLiteral> instanceId, [NotNull] Sequence<InfPcNameValuePair> tableAttributes,
            [NotNull] Sequence<InfPcNamedElement> exprMacroDependencies, [NotNull] Sequence<InfPcInitProp> initProps,
            [NotNull] Sequence<InfPcNamedElement> associatedSourceInstances)
            : base(ref locationInfo, name)
        {
            Description = description;
            Type = type;
            Reusable = reusable;
            TransformationType = transformationType;
            TransformationName = transformationName;
            DbdName = dbdName;
            AssociatedDsq = associatedDsq;
            AssociatedDsqType = associatedDsqType;
            InstanceId = instanceId;
            TableAttributes = tableAttributes;
            ExprMacroDependencies = exprMacroDependencies;
            InitProps = initProps;
            AssociatedSourceInstances = associatedSourceInstances;
        }

        /// <summary>
        /// Builds a node that records only a location and an error flag. The members stay unset, so
        /// member accessors on such a node cannot be relied upon.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcInstanceElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node that keeps the raw text atoms instead of parsed members. NodeFactory uses it
        /// for unparseable input.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfPcInstanceElement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node with isError forced to true, used by
        /// NodeFactory.CreateErrorNode.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfPcInstanceElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Node wrapping a single plain atom, passed straight to the base class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcInstanceElement(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Exposes the members by index, 0 for the name through 13 for AssociatedSourceInstances,
        /// in the same order as Replace and the Serializer. Any index outside 0 to 13 throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Name);
                case 1:
                    return Description.Fill(ref slot);
                case 2:
                    return Type.Fill(ref slot);
                case 3:
                    return Reusable.Fill(ref slot);
                case 4:
                    return TransformationType.Fill(ref slot);
                case 5:
                    return TransformationName.Fill(ref slot);
                case 6:
                    return DbdName.Fill(ref slot);
                case 7:
                    return AssociatedDsq.Fill(ref slot);
                case 8:
                    return AssociatedDsqType.Fill(ref slot);
                case 9:
                    return InstanceId.Fill(ref slot);
                case 10:
                    return TableAttributes.Fill(ref slot);
                case 11:
                    return ExprMacroDependencies.Fill(ref slot);
                case 12:
                    return InitProps.Fill(ref slot);
                case 13:
                    return AssociatedSourceInstances.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; 14 = 1 name + 9 optional literals + 4
        /// sequences.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 14;

        /// <summary>
        /// Backing field for Factory. It is null until the first access creates a NodeFactory.
        /// </summary>
        [NotNull]
        private static NodeFactory factory;

        /// <summary>
        /// Creates the NodeFactory on first use and returns the same instance afterwards.
        /// </summary>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<InfPcInstanceElement, InfPcInstanceElement.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Supplies error nodes and builders for this type to the shared AST factory machinery.
        /// Each method delegates to a constructor or the Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<InfPcInstanceElement, InfPcInstanceElement.Builder>
        {
            protected override InfPcInstanceElement CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcInstanceElement(ref location);
            }

            protected override InfPcInstanceElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcInstanceElement(text);
            }

            public override InfPcInstanceElement.Builder CreateBuilder(InfPcInstanceElement node)
            {
                return new InfPcInstanceElement.Builder(node);
            }
        }

        /// <summary>
        /// Passes null for every member, so Copy keeps all current values and yields a node with
        /// the same content, tracked through trackerTokenSource.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override InfPcBasePipelineElement CopyBasePipelineElement(InfPcLiteralValue value,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                trackerTokenSource);
        }

        /// <summary>
        /// Rebuilds the node with ctx.Apply run on each member in the fixed order, so a replacement
        /// anywhere in a child's subtree yields a new node carrying the replaced child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return InfPcEmit.Instance.CreateInstanceElement(
                ctx.Apply(Name),
                ctx.Apply(Description),
                ctx.Apply(Type),
                ctx.Apply(Reusable),
                ctx.Apply(TransformationType),
                ctx.Apply(TransformationName),
                ctx.Apply(DbdName),
                ctx.Apply(AssociatedDsq),
                ctx.Apply(AssociatedDsqType),
                ctx.Apply(InstanceId),
                ctx.Apply(TableAttributes),
                ctx.Apply(ExprMacroDependencies),
                ctx.Apply(InitProps),
                ctx.Apply(AssociatedSourceInstances));
        }

        /// <summary>
        /// Serializer.Key returns this constant to tie serialized records to this node type, so it
        /// must stay unique among serializer keys.
        /// </summary>
        private const long uniqueKey = 639276723730791594L;

        /// <summary>
        /// Exported as an ISerializerDelegate through System.ComponentModel.Composition, so a
        /// composition container can discover it without an explicit registration.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<InfPcInstanceElement>
        {
            public override long Key => InfPcInstanceElement.uniqueKey;

            /// <summary>
            /// The write order is the read order in CreateObject; changing one without the other
            /// misaligns every later member on deserialization.
            /// </summary>
            protected override void WriteChildren(InfPcInstanceElement node,
                Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.Description.Serialize(ctx);
                node.Type.Serialize(ctx);
                node.Reusable.Serialize(ctx);
                node.TransformationType.Serialize(ctx);
                node.TransformationName.Serialize(ctx);
                node.DbdName.Serialize(ctx);
                node.AssociatedDsq.Serialize(ctx);
                node.AssociatedDsqType.Serialize(ctx);
                node.InstanceId.Serialize(ctx);
                node.TableAttributes.Serialize(ctx);
                node.ExprMacroDependencies.Serialize(ctx);
                node.InitProps.Serialize(ctx);
                node.AssociatedSourceInstances.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members back in write order and uses the unvalidated constructor with the
            /// trailing 0, so MemberValidation does not run on deserialized nodes.
            /// </summary>
            protected override InfPcInstanceElement CreateObject(
                Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new InfPcInstanceElement(
                    (InfPcLiteral)ctx.Read(),
                    Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx),
                    Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx),
                    Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx),
                    Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx),
                    Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx),
                    Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx),
                    Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx),
                    Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx),
                    Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx),
                    Zenletia.Common.AST.Sequence<InfPcNameValuePair>.Read(ctx),
                    Zenletia.Common.AST.Sequence<InfPcNamedElement>.Read(ctx),
                    Zenletia.Common.AST.Sequence<InfPcInitProp>.Read(ctx),
                    Zenletia.Common.AST.Sequence<InfPcNamedElement>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. It starts empty or from an existing node, lets each
        /// member be set directly or through a nested builder, and BuildImpl produces a new node
        /// from that state.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<InfPcInstanceElement>
        {
            /// <summary>
            /// Each Member holds either a value or a nested builder for one literal member.
            /// BuildImpl prefers a nested builder's result over the stored value.
            /// </summary>
            BaseBuilder.Member<InfPcLiteral> name;
            BaseBuilder.Member<InfPcLiteral> description;
            BaseBuilder.Member<InfPcLiteral> type;
            BaseBuilder.Member<InfPcLiteral> reusable;
            BaseBuilder.Member<InfPcLiteral> transformationType;
            BaseBuilder.Member<InfPcLiteral> transformationName;
            BaseBuilder.Member<InfPcLiteral> dbdName;
            BaseBuilder.Member<InfPcLiteral> associatedDsq;
            BaseBuilder.Member<InfPcLiteral> associatedDsqType;
            BaseBuilder.Member<InfPcLiteral> instanceId;
            /// <summary>
            /// Each sequence is paired with a lazily created builder. When the builder exists,
            /// BuildImpl builds from it and ignores the plain sequence.
            /// </summary>
            Sequence<InfPcNameValuePair> tableAttributes;
            SequenceBuilder<InfPcNameValuePair> tableAttributesBuilder;
            Sequence<InfPcNamedElement> exprMacroDependencies;
            SequenceBuilder<InfPcNamedElement> exprMacroDependenciesBuilder;
            Sequence<InfPcInitProp> initProps;
            SequenceBuilder<InfPcInitProp> initPropsBuilder;
            Sequence<InfPcNamedElement> associatedSourceInstances;
            SequenceBuilder<InfPcNamedElement> associatedSourceInstancesBuilder;

            /// <summary>
            /// With an origin, the builder starts from that node's values, so members left
            /// untouched carry over when BuildImpl calls Origin.Copy.
            /// </summary>
            public Builder(InfPcInstanceElement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    // An absent Option leaves its Member unset rather than storing null in it.
                    if (origin.Description.HasValue) description.Value = origin.Description.Value;
                    if (origin.Type.HasValue) type.Value = origin.Type.Value;
                    if (origin.Reusable.HasValue) reusable.Value = origin.Reusable.Value;
                    if (origin.TransformationType.HasValue) transformationType.Value = origin.TransformationType.Value;
                    if (origin.TransformationName.HasValue) transformationName.Value = origin.TransformationName.Value;
                    if (origin.DbdName.HasValue) dbdName.Value = origin.DbdName.Value;
                    if (origin.AssociatedDsq.HasValue) associatedDsq.Value = origin.AssociatedDsq.Value;
                    if (origin.AssociatedDsqType.HasValue) associatedDsqType.Value = origin.AssociatedDsqType.Value;
                    if (origin.InstanceId.HasValue) instanceId.Value = origin.InstanceId.Value;
                    // The sequences are taken as they are; their builders are created only when
                    // first requested.
                    tableAttributes = origin.TableAttributes;
                    exprMacroDependencies = origin.ExprMacroDependencies;
                    initProps = origin.InitProps;
                    associatedSourceInstances = origin.AssociatedSourceInstances;
                }
            }

            /// <summary>
            /// Same type id as the node's AstType.
            /// </summary>
            public override int TypeId => InfPcConstants.InstanceElement;

            /// <summary>
            /// Name is the only literal whose setter rejects null, matching the constructors'
            /// requirement for a name.
            /// </summary>
            public InfPcLiteral Name
            {
                get { return name.Value; }
                set
                {
                    name.SetValue(value
                                  ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."),
                        this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the name, obtained through the given factory and tied
            /// to the name member, so edits made through it reach BuildImpl.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            /// <summary>
            /// Attaches an existing builder as the source of the name, which BuildImpl builds
            /// instead of any stored value.
            /// </summary>
            public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                name.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns the field by reference, so the proxy reads and writes this
            /// builder's own member without capturing state.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.name);
            }

            /// <summary>
            /// Unlike Name, this setter accepts null.
            /// </summary>
            public InfPcLiteral Description
            {
                get { return description.Value; }
                set { description.SetValue(value, this); }
            }

            /// <summary>
            /// Same pattern as GetNameBuilder, for the description member.
            /// </summary>
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(
                Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref description);
            }

            public void SetDescriptionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                description.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.description);
            }

            /// <summary>
            /// The type attribute here is the TYPE attribute, distinct from TransformationType.
            /// </summary>
            public InfPcLiteral Type
            {
                get { return type.Value; }
                set { type.SetValue(value, this); }
            }

            public TBuilder GetTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref type);
            }

            public void SetTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                type.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.type);
            }

            public InfPcLiteral Reusable
            {
                get { return reusable.Value; }
                set { reusable.SetValue(value, this); }
            }

            public TBuilder GetReusableBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref reusable);
            }

            public void SetReusableBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                reusable.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetReusableSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.reusable);
            }

            /// <summary>
            /// This is the member that GetMiningComponentRole reads on the built node.
            /// </summary>
            public InfPcLiteral TransformationType
            {
                get { return transformationType.Value; }
                set { transformationType.SetValue(value, this); }
            }

            public TBuilder GetTransformationTypeBuilder<TNode, TBuilder>(
                Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref transformationType);
            }

            public void SetTransformationTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                transformationType.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetTransformationTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.transformationType);
            }

            /// <summary>
            /// This is the member that GetMiningDefinitionName reads on the built node.
            /// </summary>
            public InfPcLiteral TransformationName
            {
                get { return transformationName.Value; }
                set { transformationName.SetValue(value, this); }
            }

            public TBuilder GetTransformationNameBuilder<TNode, TBuilder>(
                Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref transformationName);
            }

            public void SetTransformationNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                transformationName.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetTransformationNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.transformationName);
            }

            public InfPcLiteral DbdName
            {
                get { return dbdName.Value; }
                set { dbdName.SetValue(value, this); }
            }

            public TBuilder GetDbdNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref dbdName);
            }

            public void SetDbdNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                dbdName.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetDbdNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.dbdName);
            }

            public InfPcLiteral AssociatedDsq
            {
                get { return associatedDsq.Value; }
                set { associatedDsq.SetValue(value, this); }
            }

            public TBuilder GetAssociatedDsqBuilder<TNode, TBuilder>(
                Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref associatedDsq);
            }

            public void SetAssociatedDsqBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                associatedDsq.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetAssociatedDsqSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.associatedDsq);
            }

            public InfPcLiteral AssociatedDsqType
            {
                get { return associatedDsqType.Value; }
                set { associatedDsqType.SetValue(value, this); }
            }

            public TBuilder GetAssociatedDsqTypeBuilder<TNode, TBuilder>(
                Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref associatedDsqType);
            }

            public void SetAssociatedDsqTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                associatedDsqType.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetAssociatedDsqTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.associatedDsqType);
            }

            /// <summary>
            /// Last of the nine optional literals; the four sequence members follow.
            /// </summary>
            public InfPcLiteral InstanceId
            {
                get { return instanceId.Value; }
                set { instanceId.SetValue(value, this); }
            }

            public TBuilder GetInstanceIdBuilder<TNode, TBuilder>(
                Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref instanceId);
            }

            public void SetInstanceIdBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                instanceId.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetInstanceIdSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.instanceId);
            }

            /// <summary>
            /// Created on first access from the current sequence, so edits made through it extend
            /// or change that sequence when BuildImpl runs.
            /// </summary>
            public SequenceBuilder<InfPcNameValuePair> TableAttributesBuilder =>
                tableAttributesBuilder ?? (tableAttributesBuilder = CreateSequenceBuilder(tableAttributes));

            /// <summary>
            /// Assigning a new sequence discards any existing sequence builder. Without that,
            /// BuildImpl would still build from the builder made over the old sequence and ignore
            /// the new value.
            /// </summary>
            public Sequence<InfPcNameValuePair> TableAttributes
            {
                get => tableAttributes;
                set
                {
                    tableAttributes = value;
                    base.SetModified();
                    tableAttributesBuilder = null;
                }
            }

            public SequenceBuilder<InfPcNamedElement> ExprMacroDependenciesBuilder =>
                exprMacroDependenciesBuilder ?? (exprMacroDependenciesBuilder = CreateSequenceBuilder(exprMacroDependencies));

            public Sequence<InfPcNamedElement> ExprMacroDependencies
            {
                get => exprMacroDependencies;
                set
                {
                    exprMacroDependencies = value;
                    base.SetModified();
                    exprMacroDependenciesBuilder = null;
                }
            }

            public SequenceBuilder<InfPcInitProp> InitPropsBuilder =>
                initPropsBuilder ?? (initPropsBuilder = CreateSequenceBuilder(initProps));

            public Sequence<InfPcInitProp> InitProps
            {
                get => initProps;
                set
                {
                    initProps = value;
                    base.SetModified();
                    initPropsBuilder = null;
                }
            }

            public SequenceBuilder<InfPcNamedElement> AssociatedSourceInstancesBuilder =>
                associatedSourceInstancesBuilder ?? (associatedSourceInstancesBuilder = CreateSequenceBuilder(associatedSourceInstances));

            public Sequence<InfPcNamedElement> AssociatedSourceInstances
            {
                get => associatedSourceInstances;
                set
                {
                    associatedSourceInstances = value;
                    base.SetModified();
                    associatedSourceInstancesBuilder = null;
                }
            }

            /// <summary>
            /// Both branches merge each nested builder's result with the stored values. Option.New
            /// wraps every result, even an empty one, so the built node takes each optional member
            /// exactly as the builder holds it.
            /// </summary>
            protected override InfPcInstanceElement BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, Copy is used so the copy is tracked through the builder's
                    // CopyTrackerToken; members never changed still hold the origin's values from
                    // the constructor.
                    return Origin.Copy(
                        name.GetValue(),
                        Zenletia.Common.AST.Option.New(description.Builder?.Build() ?? description.Value),
                        Zenletia.Common.AST.Option.New(type.Builder?.Build() ?? type.Value),
                        Zenletia.Common.AST.Option.New(reusable.Builder?.Build() ?? reusable.Value),
                        Zenletia.Common.AST.Option.New(transformationType.Builder?.Build() ??
                                                        transformationType.Value),
                        Zenletia.Common.AST.Option.New(transformationName.Builder?.Build() ??
                                                        transformationName.Value),
                        Zenletia.Common.AST.Option.New(dbdName.Builder?.Build() ?? dbdName.Value),
                        Zenletia.Common.AST.Option.New(associatedDsq.Builder?.Build() ?? associatedDsq.Value),
                        Zenletia.Common.AST.Option.New(associatedDsqType.Builder?.Build() ?? associatedDsqType.Value),
                        Zenletia.Common.AST.Option.New(instanceId.Builder?.Build() ?? instanceId.Value),
                        tableAttributesBuilder?.Build() ?? tableAttributes,
                        exprMacroDependenciesBuilder?.Build() ?? exprMacroDependencies,
                        initPropsBuilder?.Build() ?? initProps,
                        associatedSourceInstancesBuilder?.Build() ?? associatedSourceInstances,
                        base.CopyTrackerToken);
                }
                else
                {
                    // Without an origin there is nothing to inherit, so a required member left
                    // unset arrives as null and creation can fail.
                    try
                    {
                        return InfPcEmit.Instance.CreateInstanceElement(
                            name.GetValue(),
                            Zenletia.Common.AST.Option.New(description.Builder?.Build() ?? description.Value),
                            Zenletia.Common.AST.Option.New(type.Builder?.Build() ?? type.Value),
                            Zenletia.Common.AST.Option.New(reusable.Builder?.Build() ?? reusable.Value),
                            Zenletia.Common.AST.Option.New(transformationType.Builder?.Build() ??
                                                            transformationType.Value),
                            Zenletia.Common.AST.Option.New(transformationName.Builder?.Build() ??
                                                            transformationName.Value),
                            Zenletia.Common.AST.Option.New(dbdName.Builder?.Build() ?? dbdName.Value),
                            Zenletia.Common.AST.Option.New(associatedDsq.Builder?.Build() ?? associatedDsq.Value),
                            Zenletia.Common.AST.Option.New(associatedDsqType.Builder?.Build() ?? associatedDsqType.Value),
                            Zenletia.Common.AST.Option.New(instanceId.Builder?.Build() ?? instanceId.Value),
                            tableAttributesBuilder?.Build() ?? tableAttributes,
                            exprMacroDependenciesBuilder?.Build() ?? exprMacroDependencies,
                            initPropsBuilder?.Build() ?? initProps,
                            associatedSourceInstancesBuilder?.Build() ?? associatedSourceInstances);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        // An ArgumentNullException raised while creating the node, such as for a
                        // missing name or sequence, is turned into the exception
                        // GetMissingMemberException returns and thrown instead.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }

        #endregion

    }
}

/*
 * Defines an immutable AST node for a target. It holds a name and a database type that are both
 * required, nine optional literals, two optional child nodes and six child sequences. The internal
 * constructors null-check the required members and sequences through MemberValidation, then chain
 * to protected constructors that only assign fields. The remaining constructors build error nodes
 * for the factory. GetSlot, Serializer.WriteChildren and Serializer.CreateObject all walk the 19
 * members in one fixed order, so a member added or moved must change all three together. Copy,
 * Replace and the nested Builder produce changed nodes through the emitter instead of mutating
 * this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public partial class InfPcTarget : InfPcBasePipelineElement
    {
        /// <summary>
        /// Optional literal attributes are wrapped in Option, a struct (Copy takes it as Nullable),
        /// so these fields cannot be null and are not validated. Name is passed to the base class
        /// and read back from there.
        /// </summary>
        public readonly Option<InfPcLiteral> BusinessName;

        public readonly Option<InfPcLiteral> Description;

        public readonly Option<InfPcLiteral> ObjectVersion;

        public readonly Option<InfPcLiteral> Constraint;

        public readonly Option<InfPcLiteral> TableOptions;

        public readonly Option<InfPcLiteral> TableType;

        /// <summary>
        /// Required: MemberValidation and the Builder setter both reject null.
        /// </summary>
        public readonly InfPcLiteral DatabaseType;

        public readonly Option<InfPcLiteral> VersionNumber;

        public readonly Option<InfPcLiteral> ComponentVersion;

        public readonly Option<InfPcLiteral> CrcValue;

        /// <summary>
        /// Every sequence must be non-null for the validating constructors; an empty sequence is
        /// allowed.
        /// </summary>
        public readonly Sequence<InfPcNamedElement> Keywords;

        /// <summary>
        /// A single optional child element, not checked by MemberValidation.
        /// </summary>
        public readonly Option<InfPcFlatFile> FlatFile;

        public readonly Option<InfPcXmlInfo> XmlInfo;

        public readonly Sequence<InfPcGroup> Groups;

        public readonly Sequence<InfPcTargetField> TargetFields;

        public readonly Sequence<InfPcTargetIndex> TargetIndexes;

        public readonly Sequence<InfPcNameValuePair> TableAttributes;

        public readonly Sequence<InfPcMetadataExtension> MetadataExtensions;

        /// <summary>
        /// Validation runs inside the chained-call arguments because a constructor initializer
        /// cannot be preceded by statements. MemberValidation either throws or returns true, so
        /// name passes through unchanged. The trailing 0 selects the protected overload that takes
        /// __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcTarget(InfPcLiteral name, Option<InfPcLiteral> businessName, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> constraint, Option<InfPcLiteral> tableOptions, Option<InfPcLiteral> tableType, InfPcLiteral databaseType, Option<InfPcLiteral> versionNumber, Option<InfPcLiteral> componentVersion, Option<InfPcLiteral> crcValue, Sequence<InfPcNamedElement> keywords, Option<InfPcFlatFile> flatFile, Option<InfPcXmlInfo> xmlInfo, Sequence<InfPcGroup> groups, Sequence<InfPcTargetField> targetFields, Sequence<InfPcTargetIndex> targetIndexes, Sequence<InfPcNameValuePair> tableAttributes, Sequence<InfPcMetadataExtension> metadataExtensions) :
            this(
                MemberValidation(name, databaseType, keywords, groups, targetFields, targetIndexes, tableAttributes, metadataExtensions) ? name : default,
                businessName, description, objectVersion, constraint, tableOptions, tableType, databaseType, versionNumber, componentVersion, crcValue, keywords, flatFile, xmlInfo, groups, targetFields, targetIndexes, tableAttributes, metadataExtensions,
                0
            )
        {

        }

        /// <summary>
        /// Reports only the first null member in this order. For example, if both name and keywords
        /// are null, the exception's ParamName is "Name". Option members are structs and need no
        /// check here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfPcLiteral name, InfPcLiteral databaseType, Sequence<InfPcNamedElement> keywords, Sequence<InfPcGroup> groups, Sequence<InfPcTargetField> targetFields, Sequence<InfPcTargetIndex> targetIndexes, Sequence<InfPcNameValuePair> tableAttributes, Sequence<InfPcMetadataExtension> metadataExtensions)
        {
            var argumentName = name == null ? "Name" :
                databaseType == null ? "DatabaseType" :
                keywords == null ? "Keywords" :
                groups == null ? "Groups" :
                targetFields == null ? "TargetFields" :
                targetIndexes == null ? "TargetIndexes" :
                tableAttributes == null ? "TableAttributes" :
                metadataExtensions == null ? "MetadataExtensions" :
                default(string);
            if (argumentName != default(string)) throw new ArgumentNullException(argumentName, $"{nameof(InfPcTarget)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns members without any null check. Serializer.CreateObject calls this overload
        /// directly, so deserialized members skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcTarget(InfPcLiteral name, Option<InfPcLiteral> businessName, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> constraint, Option<InfPcLiteral> tableOptions, Option<InfPcLiteral> tableType, InfPcLiteral databaseType, Option<InfPcLiteral> versionNumber, Option<InfPcLiteral> componentVersion, Option<InfPcLiteral> crcValue, Sequence<InfPcNamedElement> keywords, Option<InfPcFlatFile> flatFile, Option<InfPcXmlInfo> xmlInfo, Sequence<InfPcGroup> groups, Sequence<InfPcTargetField> targetFields, Sequence<InfPcTargetIndex> targetIndexes, Sequence<InfPcNameValuePair> tableAttributes, Sequence<InfPcMetadataExtension> metadataExtensions, int __filler) :
            base(name, 0)
        {
            BusinessName = businessName;
            Description = description;
            ObjectVersion = objectVersion;
            Constraint = constraint;
            TableOptions = tableOptions;
            TableType = tableType;
            DatabaseType = databaseType;
            VersionNumber = versionNumber;
            ComponentVersion = componentVersion;
            CrcValue = crcValue;
            Keywords = keywords;
            FlatFile = flatFile;
            XmlInfo = xmlInfo;
            Groups = groups;
            TargetFields = targetFields;
            TargetIndexes = targetIndexes;
            TableAttributes = tableAttributes;
            MetadataExtensions = metadataExtensions;
        }

        /// <summary>
        /// Same validation as the constructor above, but keeps source location info by chaining to
        /// the location-taking overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcTarget(InfPcLiteral name, Option<InfPcLiteral> businessName, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> constraint, Option<InfPcLiteral> tableOptions, Option<InfPcLiteral> tableType, InfPcLiteral databaseType, Option<InfPcLiteral> versionNumber, Option<InfPcLiteral> componentVersion, Option<InfPcLiteral> crcValue, Sequence<InfPcNamedElement> keywords, Option<InfPcFlatFile> flatFile, Option<InfPcXmlInfo> xmlInfo, Sequence<InfPcGroup> groups, Sequence<InfPcTargetField> targetFields, Sequence<InfPcTargetIndex> targetIndexes, Sequence<InfPcNameValuePair> tableAttributes, Sequence<InfPcMetadataExtension> metadataExtensions, ref LocationInfo locationInfo) :
            this(
                ref locationInfo,
                MemberValidation(name, databaseType, keywords, groups, targetFields, targetIndexes, tableAttributes, metadataExtensions) ? name : default,
                businessName, description, objectVersion, constraint, tableOptions, tableType, databaseType, versionNumber, componentVersion, crcValue, keywords, flatFile, xmlInfo, groups, targetFields, targetIndexes, tableAttributes, metadataExtensions
            )
        {

        }

        /// <summary>
        /// Like the __filler overload, but the base receives the location together with the name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcTarget(ref LocationInfo locationInfo, InfPcLiteral name, Option<InfPcLiteral> businessName, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> constraint, Option<InfPcLiteral> tableOptions, Option<InfPcLiteral> tableType, InfPcLiteral databaseType, Option<InfPcLiteral> versionNumber, Option<InfPcLiteral> componentVersion, Option<InfPcLiteral> crcValue, Sequence<InfPcNamedElement> keywords, Option<InfPcFlatFile> flatFile, Option<InfPcXmlInfo> xmlInfo, Sequence<InfPcGroup> groups, Sequence<InfPcTargetField> targetFields, Sequence<InfPcTargetIndex> targetIndexes, Sequence<InfPcNameValuePair> tableAttributes, Sequence<InfPcMetadataExtension> metadataExtensions) :
            base(ref locationInfo, name)
        {
            BusinessName = businessName;
            Description = description;
            ObjectVersion = objectVersion;
            Constraint = constraint;
            TableOptions = tableOptions;
            TableType = tableType;
            DatabaseType = databaseType;
            VersionNumber = versionNumber;
            ComponentVersion = componentVersion;
            CrcValue = crcValue;
            Keywords = keywords;
            FlatFile = flatFile;
            XmlInfo = xmlInfo;
            Groups = groups;
            TargetFields = targetFields;
            TargetIndexes = targetIndexes;
            TableAttributes = tableAttributes;
            MetadataExtensions = metadataExtensions;
        }

        /// <summary>
        /// Error node: only the base state is set, so the Option fields hold their default value
        /// and the sequence fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcTarget(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {

        }

        /// <summary>
        /// Error node built from plain text atoms; used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcTarget(Sequence<PlainAtom> text) :
            base(text)
        {

        }

        /// <summary>
        /// Error node at a location, always marked as an error through the isError overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcTarget(ref LocationInfo locationInfo) :
            this(ref locationInfo, true)
        {

        }
        [ExcludeFromCodeCoverage]
        protected InfPcTarget(PlainAtom node) : base(node) { }

        /// <summary>
        /// Same id as Builder.TypeId, so builders and nodes agree on the type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => InfPcConstants.Target;

        /// <summary>
        /// Maps slot indexes to members in constructor order; for example, 7 is DatabaseType and 11
        /// is Keywords. The two required members are filled directly, and the others fill through
        /// their Option or Sequence. Any index outside 0 to 18 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Name);
                case 1: return BusinessName.Fill(ref slot);
                case 2: return Description.Fill(ref slot);
                case 3: return ObjectVersion.Fill(ref slot);
                case 4: return Constraint.Fill(ref slot);
                case 5: return TableOptions.Fill(ref slot);
                case 6: return TableType.Fill(ref slot);
                case 7: return slot.Fill(DatabaseType);
                case 8: return VersionNumber.Fill(ref slot);
                case 9: return ComponentVersion.Fill(ref slot);
                case 10: return CrcValue.Fill(ref slot);
                case 11: return Keywords.Fill(ref slot);
                case 12: return FlatFile.Fill(ref slot);
                case 13: return XmlInfo.Fill(ref slot);
                case 14: return Groups.Fill(ref slot);
                case 15: return TargetFields.Fill(ref slot);
                case 16: return TargetIndexes.Fill(ref slot);
                case 17: return TableAttributes.Fill(ref slot);
                case 18: return MetadataExtensions.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of GetSlot cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 19;

        /// <summary>
        /// Created on first access and kept in the static field declared in the other part of this
        /// class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<InfPcTarget, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Supplies error nodes for both error forms and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcTarget, Builder>
        {
            protected override InfPcTarget CreateErrorNode(ref LocationInfo location) => new InfPcTarget(ref location);

            protected override InfPcTarget CreateErrorNode(Sequence<PlainAtom> text) => new InfPcTarget(text);

            public override Builder CreateBuilder(InfPcTarget node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        protected override InfPcBasePipelineElement CopyBasePipelineElement(InfPcLiteralValue value, ICopyTrackerTokenSource trackerTokenSource)
            => Copy(
                trackerTokenSource: trackerTokenSource
            );

        /// <summary>
        /// A null argument means keep the current value. Option members are Nullable, so a caller
        /// can tell keep from clear: Copy() keeps Description, while Copy(description:
        /// Option&lt;InfPcLiteral&gt;.Empty) removes it. Required members and sequences cannot be
        /// cleared this way, because null means keep. The new node is registered with the tracker
        /// token source before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcTarget Copy(InfPcLiteral name = null, Option<InfPcLiteral>? businessName = null, Option<InfPcLiteral>? description = null, Option<InfPcLiteral>? objectVersion = null, Option<InfPcLiteral>? constraint = null, Option<InfPcLiteral>? tableOptions = null, Option<InfPcLiteral>? tableType = null, InfPcLiteral databaseType = null, Option<InfPcLiteral>? versionNumber = null, Option<InfPcLiteral>? componentVersion = null, Option<InfPcLiteral>? crcValue = null, Sequence<InfPcNamedElement> keywords = null, Option<InfPcFlatFile>? flatFile = null, Option<InfPcXmlInfo>? xmlInfo = null, Sequence<InfPcGroup> groups = null, Sequence<InfPcTargetField> targetFields = null, Sequence<InfPcTargetIndex> targetIndexes = null, Sequence<InfPcNameValuePair> tableAttributes = null, Sequence<InfPcMetadataExtension> metadataExtensions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var replacement = InfPcEmit.Instance.CreateTarget(name ?? Name, businessName.HasValue ? businessName.Value : BusinessName, description.HasValue ? description.Value : Description, objectVersion.HasValue ? objectVersion.Value : ObjectVersion, constraint.HasValue ? constraint.Value : Constraint, tableOptions.HasValue ? tableOptions.Value : TableOptions, tableType.HasValue ? tableType.Value : TableType, databaseType ?? DatabaseType, versionNumber.HasValue ? versionNumber.Value : VersionNumber, componentVersion.HasValue ? componentVersion.Value : ComponentVersion, crcValue.HasValue ? crcValue.Value : CrcValue, keywords ?? Keywords, flatFile.HasValue ? flatFile.Value : FlatFile, xmlInfo.HasValue ? xmlInfo.Value : XmlInfo, groups ?? Groups, targetFields ?? TargetFields, targetIndexes ?? TargetIndexes, tableAttributes ?? TableAttributes, metadataExtensions ?? MetadataExtensions);
            TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }

        /// <summary>
        /// Rebuilds the node with the context applied to every member, in constructor order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => InfPcEmit.Instance.CreateTarget(
                name: ctx.Apply(Name),
                businessName: ctx.Apply(BusinessName),
                description: ctx.Apply(Description),
                objectVersion: ctx.Apply(ObjectVersion),
                constraint: ctx.Apply(Constraint),
                tableOptions: ctx.Apply(TableOptions),
                tableType: ctx.Apply(TableType),
                databaseType: ctx.Apply(DatabaseType),
                versionNumber: ctx.Apply(VersionNumber),
                componentVersion: ctx.Apply(ComponentVersion),
                crcValue: ctx.Apply(CrcValue),
                keywords: ctx.Apply(Keywords),
                flatFile: ctx.Apply(FlatFile),
                xmlInfo: ctx.Apply(XmlInfo),
                groups: ctx.Apply(Groups),
                targetFields: ctx.Apply(TargetFields),
                targetIndexes: ctx.Apply(TargetIndexes),
                tableAttributes: ctx.Apply(TableAttributes),
                metadataExtensions: ctx.Apply(MetadataExtensions)
            );

        /// <summary>
        /// Mutable builder for a target. Single members sit in Member structs, which hold either a
        /// value or a nested builder. Each sequence is held as a plain sequence plus a sequence
        /// builder created on demand. BuildImpl copies from the origin when one exists and
        /// otherwise emits a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcTarget>
        {
            private BaseBuilder.Member<InfPcLiteral> name;
            private BaseBuilder.Member<InfPcLiteral> businessName;
            private BaseBuilder.Member<InfPcLiteral> description;
            private BaseBuilder.Member<InfPcLiteral> objectVersion;
            private BaseBuilder.Member<InfPcLiteral> constraint;
            private BaseBuilder.Member<InfPcLiteral> tableOptions;
            private BaseBuilder.Member<InfPcLiteral> tableType;
            private BaseBuilder.Member<InfPcLiteral> databaseType;
            private BaseBuilder.Member<InfPcLiteral> versionNumber;
            private BaseBuilder.Member<InfPcLiteral> componentVersion;
            private BaseBuilder.Member<InfPcLiteral> crcValue;
            private Sequence<InfPcNamedElement> keywords;
            private SequenceBuilder<InfPcNamedElement> keywordsBuilder;
            private BaseBuilder.Member<InfPcFlatFile> flatFile;
            private BaseBuilder.Member<InfPcXmlInfo> xmlInfo;
            private Sequence<InfPcGroup> groups;
            private SequenceBuilder<InfPcGroup> groupsBuilder;
            private Sequence<InfPcTargetField> targetFields;
            private SequenceBuilder<InfPcTargetField> targetFieldsBuilder;
            private Sequence<InfPcTargetIndex> targetIndexes;
            private SequenceBuilder<InfPcTargetIndex> targetIndexesBuilder;
            private Sequence<InfPcNameValuePair> tableAttributes;
            private SequenceBuilder<InfPcNameValuePair> tableAttributesBuilder;
            private Sequence<InfPcMetadataExtension> metadataExtensions;
            private SequenceBuilder<InfPcMetadataExtension> metadataExtensionsBuilder;

            public Builder(InfPcTarget origin = null) :
                base(origin)
            {
                // Without an origin every member starts unset; Name and DatabaseType must be given
                // before building.
                if (origin is null) return;
                name.Value = origin.Name;
                // Only present options are copied, so absent ones stay unset and BuildImpl passes
                // default for them.
                if (origin.BusinessName.HasValue) businessName.Value = origin.BusinessName.Value;
                if (origin.Description.HasValue) description.Value = origin.Description.Value;
                if (origin.ObjectVersion.HasValue) objectVersion.Value = origin.ObjectVersion.Value;
                if (origin.Constraint.HasValue) constraint.Value = origin.Constraint.Value;
                if (origin.TableOptions.HasValue) tableOptions.Value = origin.TableOptions.Value;
                if (origin.TableType.HasValue) tableType.Value = origin.TableType.Value;
                databaseType.Value = origin.DatabaseType;
                if (origin.VersionNumber.HasValue) versionNumber.Value = origin.VersionNumber.Value;
                if (origin.ComponentVersion.HasValue) componentVersion.Value = origin.ComponentVersion.Value;
                if (origin.CrcValue.HasValue) crcValue.Value = origin.CrcValue.Value;
                // The sequence is taken as-is; its sequence builder is made only when
                // KeywordsBuilder is first read.
                keywords = origin.Keywords;
                if (origin.FlatFile.HasValue) flatFile.Value = origin.FlatFile.Value;
                if (origin.XmlInfo.HasValue) xmlInfo.Value = origin.XmlInfo.Value;
                groups = origin.Groups;
                targetFields = origin.TargetFields;
                targetIndexes = origin.TargetIndexes;
                tableAttributes = origin.TableAttributes;
                metadataExtensions = origin.MetadataExtensions;
            }

            public override int TypeId => InfPcConstants.Target;

            public InfPcLiteral Name
            {
                get => name.Value;
                // Required, so null is rejected here; the setters of optional members accept null.
                set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder for this member made through the given factory; the same
            /// Get, Set and Slot trio repeats for every single member below.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref name);

            /// <summary>
            /// Attaches an external builder whose result BuildImpl uses in place of the stored
            /// value.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => name.SetBuilder(builder, this);

            /// <summary>
            /// Member is a struct stored in this builder, so the proxy gets a ref to the field;
            /// working on a copy would lose writes. The lambda is static, so it captures nothing.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.name);
            }

            public InfPcLiteral BusinessName
            {
                get => businessName.Value;
                set => businessName.SetValue(value, this);
            }

            public TBuilder GetBusinessNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref businessName);

            public void SetBusinessNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => businessName.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral> GetBusinessNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.businessName);
            }

            public InfPcLiteral Description
            {
                get => description.Value;
                set => description.SetValue(value, this);
            }

            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref description);

            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => description.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.description);
            }

            public InfPcLiteral ObjectVersion
            {
                get => objectVersion.Value;
                set => objectVersion.SetValue(value, this);
            }

            public TBuilder GetObjectVersionBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref objectVersion);

            public void SetObjectVersionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => objectVersion.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral> GetObjectVersionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.objectVersion);
            }

            public InfPcLiteral Constraint
            {
                get => constraint.Value;
                set => constraint.SetValue(value, this);
            }

            public TBuilder GetConstraintBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref constraint);

            public void SetConstraintBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => constraint.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral> GetConstraintSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.constraint);
            }

            public InfPcLiteral TableOptions
            {
                get => tableOptions.Value;
                set => tableOptions.SetValue(value, this);
            }

            public TBuilder GetTableOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref tableOptions);

            public void SetTableOptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => tableOptions.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral> GetTableOptionsSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.tableOptions);
            }

            public InfPcLiteral TableType
            {
                get => tableType.Value;
                set => tableType.SetValue(value, this);
            }

            public TBuilder GetTableTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref tableType);

            public void SetTableTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => tableType.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral> GetTableTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.tableType);
            }

            public InfPcLiteral DatabaseType
            {
                get => databaseType.Value;
                // Required like Name: null is rejected before reaching the member.
                set => databaseType.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(DatabaseType)} value can't be null."), this);
            }

            public TBuilder GetDatabaseTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref databaseType);

            public void SetDatabaseTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => databaseType.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral> GetDatabaseTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.databaseType);
            }

            public InfPcLiteral VersionNumber
            {
                get => versionNumber.Value;
                set => versionNumber.SetValue(value, this);
            }

            public TBuilder GetVersionNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref versionNumber);

            public void SetVersionNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => versionNumber.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral> GetVersionNumberSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.versionNumber);
            }

            public InfPcLiteral ComponentVersion
            {
                get => componentVersion.Value;
                set => componentVersion.SetValue(value, this);
            }

            public TBuilder GetComponentVersionBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref componentVersion);

            public void SetComponentVersionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => componentVersion.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral> GetComponentVersionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.componentVersion);
            }

            public InfPcLiteral CrcValue
            {
                get => crcValue.Value;
                set => crcValue.SetValue(value, this);
            }

            public TBuilder GetCrcValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref crcValue);

            public void SetCrcValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                => crcValue.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral> GetCrcValueSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.crcValue);
            }

            /// <summary>
            /// Created from the current keywords on first access; BuildImpl prefers its result over
            /// the keywords field.
            /// </summary>
            public SequenceBuilder<InfPcNamedElement> KeywordsBuilder => keywordsBuilder ?? (keywordsBuilder = CreateSequenceBuilder(keywords));

            public Sequence<InfPcNamedElement> Keywords
            {
                get => keywords;
                // Replacing the sequence drops any sequence builder. For example, items added
                // through KeywordsBuilder and then followed by a set to s are lost, and s is
                // built.
                set
                {
                    keywords = value;
                    SetModified();
                    keywordsBuilder = null;
                }
            }

            public InfPcFlatFile FlatFile
            {
                get => flatFile.Value;
                set => flatFile.SetValue(value, this);
            }

            public TBuilder GetFlatFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcFlatFile where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref flatFile);

            public void SetFlatFileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcFlatFile
                => flatFile.SetBuilder(builder, this);

            public MemberProxy<InfPcFlatFile> GetFlatFileSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.flatFile);
            }

            public InfPcXmlInfo XmlInfo
            {
                get => xmlInfo.Value;
                set => xmlInfo.SetValue(value, this);
            }

            public TBuilder GetXmlInfoBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : InfPcXmlInfo where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref xmlInfo);

            /// <summary>
            /// Shortcut using InfPcXmlInfo's own factory.
            /// </summary>
            public InfPcXmlInfo.Builder GetXmlInfoBuilder() => GetXmlInfoBuilder<InfPcXmlInfo, InfPcXmlInfo.Builder>(InfPcXmlInfo.Factory);

            public void SetXmlInfoBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcXmlInfo
                => xmlInfo.SetBuilder(builder, this);

            public MemberProxy<InfPcXmlInfo> GetXmlInfoSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.xmlInfo);
            }

            public SequenceBuilder<InfPcGroup> GroupsBuilder => groupsBuilder ?? (groupsBuilder = CreateSequenceBuilder(groups));

            public Sequence<InfPcGroup> Groups
            {
                get => groups;
                set
                {
                    groups = value;
                    SetModified();
                    groupsBuilder = null;
                }
            }

            public SequenceBuilder<InfPcTargetField> TargetFieldsBuilder => targetFieldsBuilder ?? (targetFieldsBuilder = CreateSequenceBuilder(targetFields));

            public Sequence<InfPcTargetField> TargetFields
            {
                get => targetFields;
                set
                {
                    targetFields = value;
                    SetModified();
                    targetFieldsBuilder = null;
                }
            }

            public SequenceBuilder<InfPcTargetIndex> TargetIndexesBuilder => targetIndexesBuilder ?? (targetIndexesBuilder = CreateSequenceBuilder(targetIndexes));

            public Sequence<InfPcTargetIndex> TargetIndexes
            {
                get => targetIndexes;
                set
                {
                    targetIndexes = value;
                    SetModified();
                    targetIndexesBuilder = null;
                }
            }

            public SequenceBuilder<InfPcNameValuePair> TableAttributesBuilder => tableAttributesBuilder ?? (tableAttributesBuilder = CreateSequenceBuilder(tableAttributes));

            public Sequence<InfPcNameValuePair> TableAttributes
            {
                get => tableAttributes;
                set
                {
                    tableAttributes = value;
                    SetModified();
                    tableAttributesBuilder = null;
                }
            }

            public SequenceBuilder<InfPcMetadataExtension> MetadataExtensionsBuilder => metadataExtensionsBuilder ?? (metadataExtensionsBuilder = CreateSequenceBuilder(metadataExtensions));

            public Sequence<InfPcMetadataExtension> MetadataExtensions
            {
                get => metadataExtensions;
                set
                {
                    metadataExtensions = value;
                    SetModified();
                    metadataExtensionsBuilder = null;
                }
            }

            /// <summary>
            /// Each optional member uses its nested builder's result when present, otherwise its
            /// stored value, and passes default when unset. In the origin branch that default is a
            /// null Nullable, which Copy treats as keep the origin's value. Likewise, a null name
            /// or database type keeps the origin's.
            /// </summary>
            protected override InfPcTarget BuildImpl()
            {

                if (Origin != null)
                {
                    // Copying from the origin carries CopyTrackerToken, so the result is tracked
                    // as a copy of that node.
                    return Origin.Copy(
                        name.GetValue(),
                        businessName.HasValue ? Option.New(businessName.Builder?.Build() ?? businessName.Value) : default,
                        description.HasValue ? Option.New(description.Builder?.Build() ?? description.Value) : default,
                        objectVersion.HasValue ? Option.New(objectVersion.Builder?.Build() ?? objectVersion.Value) : default,
                        constraint.HasValue ? Option.New(constraint.Builder?.Build() ?? constraint.Value) : default,
                        tableOptions.HasValue ? Option.New(tableOptions.Builder?.Build() ?? tableOptions.Value) : default,
                        tableType.HasValue ? Option.New(tableType.Builder?.Build() ?? tableType.Value) : default,
                        databaseType.GetValue(),
                        versionNumber.HasValue ? Option.New(versionNumber.Builder?.Build() ?? versionNumber.Value) : default,
                        componentVersion.HasValue ? Option.New(componentVersion.Builder?.Build() ?? componentVersion.Value) : default,
                        crcValue.HasValue ? Option.New(crcValue.Builder?.Build() ?? crcValue.Value) : default,
                        keywordsBuilder?.Build() ?? keywords,
                        flatFile.HasValue ? Option.New(flatFile.Builder?.Build() ?? flatFile.Value) : default,
                        xmlInfo.HasValue ? Option.New(xmlInfo.Builder?.Build() ?? xmlInfo.Value) : default,
                        groupsBuilder?.Build() ?? groups,
                        targetFieldsBuilder?.Build() ?? targetFields,
                        targetIndexesBuilder?.Build() ?? targetIndexes,
                        tableAttributesBuilder?.Build() ?? tableAttributes,
                        metadataExtensionsBuilder?.Build() ?? metadataExtensions,

                        CopyTrackerToken
                    );
                }

                try
                {
                    // Without an origin the node is emitted fresh, and unset optional members pass
                    // null literals.
                    return InfPcEmit.Instance.Target(
                        name.GetValue(),
                        databaseType.GetValue(),
                        businessName.HasValue ? businessName.Builder?.Build() ?? businessName.Value : default,
                        description.HasValue ? description.Builder?.Build() ?? description.Value : default,
                        objectVersion.HasValue ? objectVersion.Builder?.Build() ?? objectVersion.Value : default,
                        constraint.HasValue ? constraint.Builder?.Build() ?? constraint.Value : default,
                        tableOptions.HasValue ? tableOptions.Builder?.Build() ?? tableOptions.Value : default,
                        tableType.HasValue ? tableType.Builder?.Build() ?? tableType.Value : default,
                        versionNumber.HasValue ? versionNumber.Builder?.Build() ?? versionNumber.Value : default,
                        componentVersion.HasValue ? componentVersion.Builder?.Build() ?? componentVersion.Value : default,
                        crcValue.HasValue ? crcValue.Builder?.Build() ?? crcValue.Value : default,
                        keywordsBuilder?.Build() ?? keywords,
                        flatFile.HasValue ? flatFile.Builder?.Build() ?? flatFile.Value : default,
                        xmlInfo.HasValue ? xmlInfo.Builder?.Build() ?? xmlInfo.Value : default,
                        groupsBuilder?.Build() ?? groups,
                        targetFieldsBuilder?.Build() ?? targetFields,
                        targetIndexesBuilder?.Build() ?? targetIndexes,
                        tableAttributesBuilder?.Build() ?? tableAttributes,
                        metadataExtensionsBuilder?.Build() ?? metadataExtensions
                    );
                }
                catch (ArgumentNullException ex) when (ex.ParamName == nameof(name) || ex.ParamName == nameof(databaseType))
                {
                    // Only a null name or databaseType becomes the builder's missing-member
                    // exception; other null-argument errors propagate unchanged.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so it can be found by type through MEF.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<InfPcTarget>
        {
            /// <summary>
            /// Tags this node type in the serialized stream.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes members in GetSlot order. Required literals go through ctx.Write; the others
            /// use their own Serialize, which pairs with Option.Read or Sequence.Read in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(InfPcTarget node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.BusinessName.Serialize(ctx);
                node.Description.Serialize(ctx);
                node.ObjectVersion.Serialize(ctx);
                node.Constraint.Serialize(ctx);
                node.TableOptions.Serialize(ctx);
                node.TableType.Serialize(ctx);
                ctx.Write(node.DatabaseType);
                node.VersionNumber.Serialize(ctx);
                node.ComponentVersion.Serialize(ctx);
                node.CrcValue.Serialize(ctx);
                node.Keywords.Serialize(ctx);
                node.FlatFile.Serialize(ctx);
                node.XmlInfo.Serialize(ctx);
                node.Groups.Serialize(ctx);
                node.TargetFields.Serialize(ctx);
                node.TargetIndexes.Serialize(ctx);
                node.TableAttributes.Serialize(ctx);
                node.MetadataExtensions.Serialize(ctx);
            }

            protected override InfPcTarget CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads happen in the order
                // WriteChildren wrote them. The trailing 0 picks the non-validating overload.
                return new InfPcTarget(
                    (InfPcLiteral)ctx.Read(),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    (InfPcLiteral)ctx.Read(),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Sequence<InfPcNamedElement>.Read(ctx),
                    Option<InfPcFlatFile>.Read(ctx),
                    Option<InfPcXmlInfo>.Read(ctx),
                    Sequence<InfPcGroup>.Read(ctx),
                    Sequence<InfPcTargetField>.Read(ctx),
                    Sequence<InfPcTargetIndex>.Read(ctx),
                    Sequence<InfPcNameValuePair>.Read(ctx),
                    Sequence<InfPcMetadataExtension>.Read(ctx),
                    0
                );
            }
        }
    }
}

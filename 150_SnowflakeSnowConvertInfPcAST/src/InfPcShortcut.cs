/*
 * Holds one shortcut entry of the InfPc tree as an immutable node with six required literal
 * children and seven optional ones, and converts it to and from XML, binary serialization and an
 * editable builder. ReadFrom turns an element's attributes into literals and hands them to
 * InfPcEmit, and WriteTo writes the same attribute names back out. GetSlot, the Serializer and
 * Replace all walk the children in one fixed order, with DbdName second and TemplateId last, and
 * that order is what keeps them consistent with each other. The Builder collects member values or
 * nested builders, and BuildImpl either copies an origin node or asks InfPcEmit for a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcShortcut : InfPcCompound
    {
        /// <summary>
        /// Public name constant for this node kind; WriteTo does not read it and writes its own
        /// upper-case element name.
        /// </summary>
        public const string NodeName = "Shortcut";

        /// <summary>
        /// Required child: the validating constructors, MemberValidation and the Builder setter all
        /// reject null here, and WriteTo dereferences it without a check.
        /// </summary>
        public readonly InfPcLiteral Name;
        /// <summary>
        /// Optional child kept in an Option wrapper; GetSlot, the Serializer and WriteTo test for
        /// presence through the wrapper rather than comparing with null, and error nodes leave it
        /// at the wrapper's default.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<InfPcLiteral> DbdName;
        public readonly InfPcLiteral RepositoryName;
        public readonly InfPcLiteral RefObjectName;
        public readonly Zenletia.Common.AST.Option<InfPcLiteral> ReferencedDbd;
        public readonly InfPcLiteral ReferenceType;
        public readonly InfPcLiteral ObjectType;
        public readonly Zenletia.Common.AST.Option<InfPcLiteral> ObjectSubType;
        public readonly InfPcLiteral FolderName;
        public readonly Zenletia.Common.AST.Option<InfPcLiteral> FolderVersionName;
        /// <summary>
        /// Bound to the XML attribute COMMENTS, whose name differs from the field name.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<InfPcLiteral> CommentSequence;
        public readonly Zenletia.Common.AST.Option<InfPcLiteral> VersionNumber;
        public readonly Zenletia.Common.AST.Option<InfPcLiteral> TemplateId;

        /// <summary>
        /// Filled on first use by the Factory property and reused for every later call.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Exposed only through the Serializer's Key property.
        /// </summary>
        private const long uniqueKey = 639276723730868001L;

        /// <summary>
        /// Checks the six required children and throws ArgumentNullException naming the first null
        /// one. It returns true instead of void so that it can run inside a constructor initializer
        /// expression, before the base constructor, where a statement is not allowed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            InfPcLiteral name, 
            InfPcLiteral repositoryName, 
            InfPcLiteral refObjectName, 
            InfPcLiteral referenceType, 
            InfPcLiteral objectType, 
            InfPcLiteral folderName)
        {
            // The chained conditionals stop at the first null, so only the earliest missing member
            // is reported; for example, a non-null name with null repositoryName and null
            // folderName gives the parameter name "RepositoryName".
            var message = name == null ? "Name" : repositoryName == null ? "RepositoryName" : refObjectName == null ? "RefObjectName" : referenceType == null ? "ReferenceType" : objectType == null ? "ObjectType" : folderName == null ? "FolderName" : null;
            if(message != null)
            {
                throw new ArgumentNullException(message, "InfPcShortcut must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validating path without a source location: MemberValidation either throws or returns
        /// true, so the conditional always passes name on. The trailing 0 only selects the
        /// protected overload, whose parameter list would otherwise be identical to this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcShortcut(
            InfPcLiteral name, 
            Zenletia.Common.AST.Option<InfPcLiteral> dbdName, 
            InfPcLiteral repositoryName, 
            InfPcLiteral refObjectName, 
            Zenletia.Common.AST.Option<InfPcLiteral> referencedDbd, 
            InfPcLiteral referenceType, 
            InfPcLiteral objectType, 
            Zenletia.Common.AST.Option<InfPcLiteral> objectSubType, 
            InfPcLiteral folderName, 
            Zenletia.Common.AST.Option<InfPcLiteral> folderVersionName, 
            Zenletia.Common.AST.Option<InfPcLiteral> commentSequence, 
            Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, 
            Zenletia.Common.AST.Option<InfPcLiteral> templateId) : this(MemberValidation(name, repositoryName, refObjectName, referenceType, objectType, folderName) ? name : null, dbdName, repositoryName, refObjectName, referencedDbd, referenceType, objectType, objectSubType, folderName, folderVersionName, commentSequence, versionNumber, templateId, 0)
        {
        }

        /// <summary>
        /// Assigns all thirteen children with no null check and ignores __filler in its body. The
        /// Serializer's CreateObject calls this constructor directly, so values read from a stream
        /// skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcShortcut(InfPcLiteral name, 
            Zenletia.Common.AST.Option<InfPcLiteral> dbdName, 
            InfPcLiteral repositoryName, 
            InfPcLiteral refObjectName, 
            Zenletia.Common.AST.Option<InfPcLiteral> referencedDbd, 
            InfPcLiteral referenceType, 
            InfPcLiteral objectType, 
            Zenletia.Common.AST.Option<InfPcLiteral> objectSubType, 
            InfPcLiteral folderName, 
            Zenletia.Common.AST.Option<InfPcLiteral> folderVersionName, 
            Zenletia.Common.AST.Option<InfPcLiteral> commentSequence, 
            Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, 
            Zenletia.Common.AST.Option<InfPcLiteral> templateId, 
            int __filler) : base(0)
        {
            this.Name = name;
            this.DbdName = dbdName;
            this.RepositoryName = repositoryName;
            this.RefObjectName = refObjectName;
            this.ReferencedDbd = referencedDbd;
            this.ReferenceType = referenceType;
            this.ObjectType = objectType;
            this.ObjectSubType = objectSubType;
            this.FolderName = folderName;
            this.FolderVersionName = folderVersionName;
            this.CommentSequence = commentSequence;
            this.VersionNumber = versionNumber;
            this.TemplateId = templateId;
        }

        /// <summary>
        /// Same validation as the overload above, but for a node that carries a source location.
        /// The protected target takes the ref parameter first, which gives it a different signature
        /// from this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcShortcut(
            InfPcLiteral name, 
            Zenletia.Common.AST.Option<InfPcLiteral> dbdName, 
            InfPcLiteral repositoryName, 
            InfPcLiteral refObjectName, 
            Zenletia.Common.AST.Option<InfPcLiteral> referencedDbd, 
            InfPcLiteral referenceType, 
            InfPcLiteral objectType, 
            Zenletia.Common.AST.Option<InfPcLiteral> objectSubType, 
            InfPcLiteral folderName, 
            Zenletia.Common.AST.Option<InfPcLiteral> folderVersionName, 
            Zenletia.Common.AST.Option<InfPcLiteral> commentSequence, 
            Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, 
            Zenletia.Common.AST.Option<InfPcLiteral> templateId, 
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, repositoryName, refObjectName, referenceType, objectType, folderName) ? name : null, dbdName, repositoryName, refObjectName, referencedDbd, referenceType, objectType, objectSubType, folderName, folderVersionName, commentSequence, versionNumber, templateId)
        {
        }

        /// <summary>
        /// Stores the children and passes false as the base's error flag, which marks a well-formed
        /// node; the location-only constructor further down passes true instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcShortcut(
            ref LocationInfo locationInfo, 
            InfPcLiteral name, 
            Zenletia.Common.AST.Option<InfPcLiteral> dbdName, 
            InfPcLiteral repositoryName, 
            InfPcLiteral refObjectName, 
            Zenletia.Common.AST.Option<InfPcLiteral> referencedDbd, 
            InfPcLiteral referenceType, 
            InfPcLiteral objectType, 
            Zenletia.Common.AST.Option<InfPcLiteral> objectSubType, 
            InfPcLiteral folderName, 
            Zenletia.Common.AST.Option<InfPcLiteral> folderVersionName, 
            Zenletia.Common.AST.Option<InfPcLiteral> commentSequence, 
            Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, 
            Zenletia.Common.AST.Option<InfPcLiteral> templateId) : base(ref locationInfo, false)
        {
            this.Name = name;
            this.DbdName = dbdName;
            this.RepositoryName = repositoryName;
            this.RefObjectName = refObjectName;
            this.ReferencedDbd = referencedDbd;
            this.ReferenceType = referenceType;
            this.ObjectType = objectType;
            this.ObjectSubType = objectSubType;
            this.FolderName = folderName;
            this.FolderVersionName = folderVersionName;
            this.CommentSequence = commentSequence;
            this.VersionNumber = versionNumber;
            this.TemplateId = templateId;
        }

        /// <summary>
        /// Lets derived types set the error flag themselves. No children are assigned, so required
        /// members stay null and optional ones keep their default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcShortcut(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructor built from raw text, used by NodeFactory.CreateErrorNode; every
        /// child field is left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcShortcut(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node: passes true as the error flag, and
        /// NodeFactory.CreateErrorNode(ref LocationInfo) builds its nodes through this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcShortcut(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Builds the node from a single PlainAtom through the base class; no children are
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcShortcut(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Returns the same constant as Builder.TypeId, so a node and its builder report the same
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return InfPcConstants.Shortcut; }
        }

        /// <summary>
        /// Maps child positions 0 to 12 to members in declaration order. Required literals fill the
        /// slot directly, while Option members fill it themselves, so Option.Fill handles an absent
        /// child. A negative index or one of 13 or more throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Name);
                // DbdName sits in slot 1, between two required names, so slot numbers do not group
                // required and optional children apart.
                case 1: return DbdName.Fill(ref slot);
                case 2: return slot.Fill(RepositoryName);
                case 3: return slot.Fill(RefObjectName);
                case 4: return ReferencedDbd.Fill(ref slot);
                case 5: return slot.Fill(ReferenceType);
                case 6: return slot.Fill(ObjectType);
                case 7: return ObjectSubType.Fill(ref slot);
                case 8: return slot.Fill(FolderName);
                case 9: return FolderVersionName.Fill(ref slot);
                case 10: return CommentSequence.Fill(ref slot);
                case 11: return VersionNumber.Fill(ref slot);
                case 12: return TemplateId.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot. Adding a child means updating this count,
        /// GetSlot, the Serializer, Replace, Copy and the Builder together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 13; }
        }

        /// <summary>
        /// The ??= style expression creates the NodeFactory on the first read; later reads return
        /// the stored instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<InfPcShortcut, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Returns a new node in which each argument left null keeps this node's value. Optional
        /// children take Option&lt;InfPcLiteral&gt;? so a caller can pass an Option holding no
        /// value to clear that child, which a plain null could not express. Required children
        /// cannot be cleared this way, because null for them means keep the current value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcShortcut Copy(
            InfPcLiteral name = null, 
            Option<InfPcLiteral>? dbdName = null, 
            InfPcLiteral repositoryName = null, 
            InfPcLiteral refObjectName = null, 
            Option<InfPcLiteral>? referencedDbd = null, 
            InfPcLiteral referenceType = null, 
            InfPcLiteral objectType = null, 
            Option<InfPcLiteral>? objectSubType = null, 
            InfPcLiteral folderName = null, 
            Option<InfPcLiteral>? folderVersionName = null, 
            Option<InfPcLiteral>? commentSequence = null, 
            Option<InfPcLiteral>? versionNumber = null, 
            Option<InfPcLiteral>? templateId = null, 
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Arguments follow slot order, not the required-first order that InfPcEmit.Shortcut
            // uses.
            var node = InfPcEmit.Instance.CreateShortcut(name ?? this.Name, dbdName.HasValue ? dbdName.Value : this.DbdName, repositoryName ?? this.RepositoryName, refObjectName ?? this.RefObjectName, referencedDbd.HasValue ? referencedDbd.Value : this.ReferencedDbd, referenceType ?? this.ReferenceType, objectType ?? this.ObjectType, objectSubType.HasValue ? objectSubType.Value : this.ObjectSubType, folderName ?? this.FolderName, folderVersionName.HasValue ? folderVersionName.Value : this.FolderVersionName, commentSequence.HasValue ? commentSequence.Value : this.CommentSequence, versionNumber.HasValue ? versionNumber.Value : this.VersionNumber, templateId.HasValue ? templateId.Value : this.TemplateId);
            // Records the link between this node and its copy using the optional token source; the
            // Builder passes its CopyTrackerToken here.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node with ctx.Apply run on every child in slot order, optional ones
        /// included, so a replacement anywhere in the children appears in the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return InfPcEmit.Instance.CreateShortcut(ctx.Apply(Name), ctx.Apply(DbdName), ctx.Apply(RepositoryName), ctx.Apply(RefObjectName), ctx.Apply(ReferencedDbd), ctx.Apply(ReferenceType), ctx.Apply(ObjectType), ctx.Apply(ObjectSubType), ctx.Apply(FolderName), ctx.Apply(FolderVersionName), ctx.Apply(CommentSequence), ctx.Apply(VersionNumber), ctx.Apply(TemplateId));
        }

        /// <summary>
        /// Supplies both error-node shapes and the Builder for this type; one instance is shared
        /// through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcShortcut, Builder>
        {
            protected override InfPcShortcut CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcShortcut(ref location);
            }

            protected override InfPcShortcut CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcShortcut(text);
            }

            public override Builder CreateBuilder(InfPcShortcut node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Binary serializer for this node, exported through MEF as an ISerializerDelegate so the
        /// composition container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<InfPcShortcut>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes children in slot order: required ones through ctx.Write and optional ones
            /// through Option.Serialize, which handles the absent case. CreateObject reads them
            /// back in exactly this sequence, so the two lists must change together.
            /// </summary>
            protected override void WriteChildren(InfPcShortcut node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.DbdName.Serialize(ctx);
                ctx.Write(node.RepositoryName);
                ctx.Write(node.RefObjectName);
                node.ReferencedDbd.Serialize(ctx);
                ctx.Write(node.ReferenceType);
                ctx.Write(node.ObjectType);
                node.ObjectSubType.Serialize(ctx);
                ctx.Write(node.FolderName);
                node.FolderVersionName.Serialize(ctx);
                node.CommentSequence.Serialize(ctx);
                node.VersionNumber.Serialize(ctx);
                node.TemplateId.Serialize(ctx);
            }

            /// <summary>
            /// Reads children in the order WriteChildren wrote them. Passing 0 selects the
            /// protected constructor, which has no null check, so a null required child coming from
            /// the stream is not rejected here.
            /// </summary>
            protected override InfPcShortcut CreateObject(SerializerContext ctx)
            {
                return new InfPcShortcut(
                    (InfPcLiteral)ctx.Read(), 
                    Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx), 
                    (InfPcLiteral)ctx.Read(), 
                    (InfPcLiteral)ctx.Read(), 
                    Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx), 
                    (InfPcLiteral)ctx.Read(), 
                    (InfPcLiteral)ctx.Read(), 
                    Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx), 
                    (InfPcLiteral)ctx.Read(), 
                    Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx), 
                    Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx), 
                    Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx), 
                    Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx), 
                    0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. Each child lives in a Member field that can hold a
        /// value or a nested builder, and BuildImpl turns the collected state back into a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcShortcut>
        {
            /// <summary>
            /// With an origin, copies every required child but only the optional children that are
            /// present, so an absent optional child stays unset in the builder. With no origin, all
            /// members start empty.
            /// </summary>
            public Builder(InfPcShortcut origin = null) : base(origin)
            {
                if(origin != null)
                {
                    name.Value = origin.Name;
                    // Presence is tested first, because reading Value from an absent Option is not
                    // the intent here and the Member must stay unset.
                    if(origin.DbdName.HasValue)
                    {
                        dbdName.Value = origin.DbdName.Value;
                    }
                    repositoryName.Value = origin.RepositoryName;
                    refObjectName.Value = origin.RefObjectName;
                    if(origin.ReferencedDbd.HasValue)
                    {
                        referencedDbd.Value = origin.ReferencedDbd.Value;
                    }
                    referenceType.Value = origin.ReferenceType;
                    objectType.Value = origin.ObjectType;
                    if(origin.ObjectSubType.HasValue)
                    {
                        objectSubType.Value = origin.ObjectSubType.Value;
                    }
                    folderName.Value = origin.FolderName;
                    if(origin.FolderVersionName.HasValue)
                    {
                        folderVersionName.Value = origin.FolderVersionName.Value;
                    }
                    if(origin.CommentSequence.HasValue)
                    {
                        commentSequence.Value = origin.CommentSequence.Value;
                    }
                    if(origin.VersionNumber.HasValue)
                    {
                        versionNumber.Value = origin.VersionNumber.Value;
                    }
                    if(origin.TemplateId.HasValue)
                    {
                        templateId.Value = origin.TemplateId.Value;
                    }
                }
            }

            /// <summary>
            /// Same constant that the node's AstType returns.
            /// </summary>
            public override int TypeId { get { return InfPcConstants.Shortcut; } }

            /// <summary>
            /// Required child, slot 0. The setter throws ArgumentNullException on null, so the
            /// member can be replaced but never cleared. BuildImpl reads it through GetValue.
            /// </summary>
            private Member<InfPcLiteral> name;
            public InfPcLiteral Name
            {
                get { return name.Value; }
                set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }			
			/// <summary>
			/// Gets a nested builder of type TBuilder for this member from the given factory,
			/// through the base GetBuilder acting on the name field by reference.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : InfPcLiteral
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref name);
			}
			
			/// <summary>
			/// Attaches an external builder to the name member through Member.SetBuilder, with this
			/// builder passed as owner.
			/// </summary>
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : InfPcLiteral
			{
				name.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// Returns a proxy over the name field. The static lambda returns the field by
			/// reference, so the proxy reads and writes this builder's own member without capturing
			/// any state.
			/// </summary>
			public MemberProxy<InfPcLiteral> GetNameSlot()
			{
				return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.name);
			}


            /// <summary>
            /// Optional child, slot 1. Unlike the required members, its setter accepts null. In
            /// BuildImpl, a nested builder set here takes precedence over the stored value.
            /// </summary>
            private Member<InfPcLiteral> dbdName;
            public InfPcLiteral DbdName
            {
                get { return dbdName.Value; }
                set { dbdName.SetValue(value, this); }
            }			
			public TBuilder GetDbdNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : InfPcLiteral
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref dbdName);
			}
			
			public void SetDbdNameBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : InfPcLiteral
			{
				dbdName.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPcLiteral> GetDbdNameSlot()
			{
				return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.dbdName);
			}


            /// <summary>
            /// Required child, slot 2, with the same null rule as Name.
            /// </summary>
            private Member<InfPcLiteral> repositoryName;
            public InfPcLiteral RepositoryName
            {
                get { return repositoryName.Value; }
                set { repositoryName.SetValue(value ?? throw new ArgumentNullException("value", "RepositoryName value can't be null."), this); }
            }			
			public TBuilder GetRepositoryNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : InfPcLiteral
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref repositoryName);
			}
			
			public void SetRepositoryNameBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : InfPcLiteral
			{
				repositoryName.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPcLiteral> GetRepositoryNameSlot()
			{
				return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.repositoryName);
			}


            /// <summary>
            /// Required child, slot 3, with the same null rule as Name.
            /// </summary>
            private Member<InfPcLiteral> refObjectName;
            public InfPcLiteral RefObjectName
            {
                get { return refObjectName.Value; }
                set { refObjectName.SetValue(value ?? throw new ArgumentNullException("value", "RefObjectName value can't be null."), this); }
            }			
			public TBuilder GetRefObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : InfPcLiteral
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref refObjectName);
			}
			
			public void SetRefObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : InfPcLiteral
			{
				refObjectName.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPcLiteral> GetRefObjectNameSlot()
			{
				return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.refObjectName);
			}


            /// <summary>
            /// Optional child, slot 4; its setter accepts null.
            /// </summary>
            private Member<InfPcLiteral> referencedDbd;
            public InfPcLiteral ReferencedDbd
            {
                get { return referencedDbd.Value; }
                set { referencedDbd.SetValue(value, this); }
            }			
			public TBuilder GetReferencedDbdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : InfPcLiteral
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref referencedDbd);
			}
			
			public void SetReferencedDbdBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : InfPcLiteral
			{
				referencedDbd.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPcLiteral> GetReferencedDbdSlot()
			{
				return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.referencedDbd);
			}


            /// <summary>
            /// Required child, slot 5; a null assignment throws.
            /// </summary>
            private Member<InfPcLiteral> referenceType;
            public InfPcLiteral ReferenceType
            {
                get { return referenceType.Value; }
                set { referenceType.SetValue(value ?? throw new ArgumentNullException("value", "ReferenceType value can't be null."), this); }
            }			
			public TBuilder GetReferenceTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : InfPcLiteral
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref referenceType);
			}
			
			public void SetReferenceTypeBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : InfPcLiteral
			{
				referenceType.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPcLiteral> GetReferenceTypeSlot()
			{
				return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.referenceType);
			}


            /// <summary>
            /// Required child, slot 6; a null assignment throws.
            /// </summary>
            private Member<InfPcLiteral> objectType;
            public InfPcLiteral ObjectType
            {
                get { return objectType.Value; }
                set { objectType.SetValue(value ?? throw new ArgumentNullException("value", "ObjectType value can't be null."), this); }
            }			
			public TBuilder GetObjectTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : InfPcLiteral
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref objectType);
			}
			
			public void SetObjectTypeBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : InfPcLiteral
			{
				objectType.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPcLiteral> GetObjectTypeSlot()
			{
				return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.objectType);
			}


            /// <summary>
            /// Optional child, slot 7; its setter accepts null.
            /// </summary>
            private Member<InfPcLiteral> objectSubType;
            public InfPcLiteral ObjectSubType
            {
                get { return objectSubType.Value; }
                set { objectSubType.SetValue(value, this); }
            }			
			public TBuilder GetObjectSubTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : InfPcLiteral
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref objectSubType);
			}
			
			public void SetObjectSubTypeBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : InfPcLiteral
			{
				objectSubType.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPcLiteral> GetObjectSubTypeSlot()
			{
				return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.objectSubType);
			}


            /// <summary>
            /// Required child, slot 8 and the last required one in slot order.
            /// </summary>
            private Member<InfPcLiteral> folderName;
            public InfPcLiteral FolderName
            {
                get { return folderName.Value; }
                set { folderName.SetValue(value ?? throw new ArgumentNullException("value", "FolderName value can't be null."), this); }
            }			
			public TBuilder GetFolderNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : InfPcLiteral
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref folderName);
			}
			
			public void SetFolderNameBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : InfPcLiteral
			{
				folderName.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPcLiteral> GetFolderNameSlot()
			{
				return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.folderName);
			}


            /// <summary>
            /// Optional child, slot 9; its setter accepts null.
            /// </summary>
            private Member<InfPcLiteral> folderVersionName;
            public InfPcLiteral FolderVersionName
            {
                get { return folderVersionName.Value; }
                set { folderVersionName.SetValue(value, this); }
            }			
			public TBuilder GetFolderVersionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : InfPcLiteral
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref folderVersionName);
			}
			
			public void SetFolderVersionNameBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : InfPcLiteral
			{
				folderVersionName.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPcLiteral> GetFolderVersionNameSlot()
			{
				return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.folderVersionName);
			}


            /// <summary>
            /// Optional child, slot 10, written to and read from XML as COMMENTS.
            /// </summary>
            private Member<InfPcLiteral> commentSequence;
            public InfPcLiteral CommentSequence
            {
                get { return commentSequence.Value; }
                set { commentSequence.SetValue(value, this); }
            }			
			public TBuilder GetCommentSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : InfPcLiteral
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref commentSequence);
			}
			
			public void SetCommentSequenceBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : InfPcLiteral
			{
				commentSequence.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPcLiteral> GetCommentSequenceSlot()
			{
				return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.commentSequence);
			}


            /// <summary>
            /// Optional child, slot 11; its setter accepts null.
            /// </summary>
            private Member<InfPcLiteral> versionNumber;
            public InfPcLiteral VersionNumber
            {
                get { return versionNumber.Value; }
                set { versionNumber.SetValue(value, this); }
            }			
			public TBuilder GetVersionNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : InfPcLiteral
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref versionNumber);
			}
			
			public void SetVersionNumberBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : InfPcLiteral
			{
				versionNumber.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPcLiteral> GetVersionNumberSlot()
			{
				return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.versionNumber);
			}


            /// <summary>
            /// Optional child, slot 12 and the last slot; its setter accepts null.
            /// </summary>
            private Member<InfPcLiteral> templateId;
            public InfPcLiteral TemplateId
            {
                get { return templateId.Value; }
                set { templateId.SetValue(value, this); }
            }			
			public TBuilder GetTemplateIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : InfPcLiteral
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref templateId);
			}
			
			public void SetTemplateIdBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : InfPcLiteral
			{
				templateId.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPcLiteral> GetTemplateIdSlot()
			{
				return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.templateId);
			}


            /// <summary>
            /// With an Origin, builds through Copy so the result is tracked with CopyTrackerToken.
            /// Each optional child is wrapped by Option.New, so every Option argument reaching Copy
            /// is non-null and Copy uses it as given instead of falling back to the origin's value.
            /// For optional members, a nested builder's Build result wins over the stored value.
            /// </summary>
            protected override InfPcShortcut BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(name.GetValue(), Option.New<InfPcLiteral>(dbdName.Builder?.Build() ?? dbdName.Value), repositoryName.GetValue(), refObjectName.GetValue(), Option.New<InfPcLiteral>(referencedDbd.Builder?.Build() ?? referencedDbd.Value), referenceType.GetValue(), objectType.GetValue(), Option.New<InfPcLiteral>(objectSubType.Builder?.Build() ?? objectSubType.Value), folderName.GetValue(), Option.New<InfPcLiteral>(folderVersionName.Builder?.Build() ?? folderVersionName.Value), Option.New<InfPcLiteral>(commentSequence.Builder?.Build() ?? commentSequence.Value), Option.New<InfPcLiteral>(versionNumber.Builder?.Build() ?? versionNumber.Value), Option.New<InfPcLiteral>(templateId.Builder?.Build() ?? templateId.Value), CopyTrackerToken);
                }
                // Without an origin, the node comes from InfPcEmit.Shortcut, which takes the six
                // required children first and then the seven optional ones.
                try
                {
                    return InfPcEmit.Instance.Shortcut(name.GetValue(), repositoryName.GetValue(), refObjectName.GetValue(), referenceType.GetValue(), objectType.GetValue(), folderName.GetValue(), dbdName.Builder?.Build() ?? dbdName.Value, referencedDbd.Builder?.Build() ?? referencedDbd.Value, objectSubType.Builder?.Build() ?? objectSubType.Value, folderVersionName.Builder?.Build() ?? folderVersionName.Value, commentSequence.Builder?.Build() ?? commentSequence.Value, versionNumber.Builder?.Build() ?? versionNumber.Value, templateId.Builder?.Build() ?? templateId.Value);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null required member reported by the emitter into the base builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Reads one shortcut element whose attributes carry all thirteen children. The reader must
        /// be on the element and is left just past it. Attribute order does not matter, and any
        /// attribute missing from the element leaves its local null.
        /// </summary>
        public static InfPcShortcut ReadFrom(XmlReader reader)
        {
            InfPcLiteral name = null;
            InfPcLiteral dbdName = null;
            InfPcLiteral repositoryName = null;
            InfPcLiteral refObjectName = null;
            InfPcLiteral referencedDbd = null;
            InfPcLiteral referenceType = null;
            InfPcLiteral objectType = null;
            InfPcLiteral objectSubType = null;
            InfPcLiteral folderName = null;
            InfPcLiteral folderVersionName = null;
            InfPcLiteral commentSequence = null;
            InfPcLiteral versionNumber = null;
            InfPcLiteral templateId = null;
            // Each value is converted by LiteralFromString before its name is checked, so an
            // unknown attribute is converted first and then rejected with
            // InvalidOperationException.
            for(var i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch(reader.Name)
                {
                    case "NAME":
                        name = value;
                        break;
                    case "DBDNAME":
                        dbdName = value;
                        break;
                    case "REPOSITORYNAME":
                        repositoryName = value;
                        break;
                    case "REFOBJECTNAME":
                        refObjectName = value;
                        break;
                    case "REFERENCEDDBD":
                        referencedDbd = value;
                        break;
                    case "REFERENCETYPE":
                        referenceType = value;
                        break;
                    case "OBJECTTYPE":
                        objectType = value;
                        break;
                    case "OBJECTSUBTYPE":
                        objectSubType = value;
                        break;
                    case "FOLDERNAME":
                        folderName = value;
                        break;
                    case "FOLDERVERSIONNAME":
                        folderVersionName = value;
                        break;
                    // The XML attribute COMMENTS feeds CommentSequence.
                    case "COMMENTS":
                        commentSequence = value;
                        break;
                    case "VERSIONNUMBER":
                        versionNumber = value;
                        break;
                    case "TEMPLATEID":
                        templateId = value;
                        break;
                    default:
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // Moves back from the last attribute to the element, so that IsEmptyElement and the
            // following reads refer to the element itself.
            reader.MoveToElement();
            if (!reader.IsEmptyElement)
            {
                // A non-empty element may hold only its end tag. ReadStartElement consumes the
                // start tag, and ReadEndElement throws XmlException if a child element or text
                // comes next.
                reader.ReadStartElement();
                reader.ReadEndElement();
            }
            else
            {
                // For a self-closing element, a single Read moves past it.
                reader.Read();
            }
            // Required literals go first, matching the Builder's no-origin path; a null for a
            // missing required attribute reaches InfPcEmit unchanged.
            return InfPcEmit.Instance.Shortcut(name, repositoryName, refObjectName, referenceType, objectType, folderName, dbdName, referencedDbd, objectSubType, folderVersionName, commentSequence, versionNumber, templateId);
        }

        /// <summary>
        /// Writes a SHORTCUT element with the six required attributes in a fixed order, then each
        /// optional attribute only when present. It uses the same names ReadFrom accepts, so its
        /// output can be read back.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("SHORTCUT");
            // Required members are dereferenced directly, so they must be set on the node being
            // written.
            writer.WriteAttributeString("NAME", this.Name.Value.AsString());
            writer.WriteAttributeString("REPOSITORYNAME", this.RepositoryName.Value.AsString());
            writer.WriteAttributeString("REFOBJECTNAME", this.RefObjectName.Value.AsString());
            writer.WriteAttributeString("REFERENCETYPE", this.ReferenceType.Value.AsString());
            writer.WriteAttributeString("OBJECTTYPE", this.ObjectType.Value.AsString());
            writer.WriteAttributeString("FOLDERNAME", this.FolderName.Value.AsString());

            // IfSome runs the lambda only when the option holds a value, so an absent child
            // produces no attribute rather than an empty one.
            this.DbdName.IfSome(val => {
                writer.WriteAttributeString("DBDNAME", val.Value.AsString());
            });
            this.ReferencedDbd.IfSome(val => {
                writer.WriteAttributeString("REFERENCEDDBD", val.Value.AsString());
            });
            this.ObjectSubType.IfSome(val => {
                writer.WriteAttributeString("OBJECTSUBTYPE", val.Value.AsString());
            });
            this.FolderVersionName.IfSome(val => {
                writer.WriteAttributeString("FOLDERVERSIONNAME", val.Value.AsString());
            });
            // CommentSequence is written as COMMENTS, the name ReadFrom maps back to it.
            this.CommentSequence.IfSome(val => {
                writer.WriteAttributeString("COMMENTS", val.Value.AsString());
            });
            this.VersionNumber.IfSome(val => {
                writer.WriteAttributeString("VERSIONNUMBER", val.Value.AsString());
            });
            this.TemplateId.IfSome(val => {
                writer.WriteAttributeString("TEMPLATEID", val.Value.AsString());
            });
            // Closes the element with no child content, which matches ReadFrom expecting none.
            writer.WriteEndElement();
        }
    }
}

/*
 * Represents one Scala class parameter as an immutable syntax-tree node: annotations, modifiers,
 * an optional val/var keyword, the name, the colon, the parameter type and an optional
 * default-value assignment. Children are exposed in one fixed order that GetSlot, Replace and the
 * serializer all follow, and new nodes are built through SclEmit rather than by mutating this one.
 * The nested Builder collects edits and, in BuildImpl, either calls Copy on the node it started
 * from or asks SclEmit.Instance to create a fresh node. Null checks on the required children run
 * in the validating constructors, while deserialization and error nodes skip them.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.Scala.AST;
namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclClassParam : SclCompound, ISclParam
    {
        #region Fields and properties

        /// <summary>
        /// Annotation, Modifier, Id, Colon and ParamType are rejected when null by the validating
        /// constructors. The Option members are value types (Copy wraps them in Nullable), so they
        /// cannot be null and are not checked.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<SclAnnotation> Annotation;
        public readonly Zenletia.Common.AST.Sequence<SclModifier> Modifier;
        public readonly Zenletia.Common.AST.Option<SclValOrVar> ValOrVar;
        public readonly SclIdent Id;
        public readonly SclPunctuator Colon;
        public readonly SclParamType ParamType;
        public readonly Zenletia.Common.AST.Option<SclAssignExpr> AssignExpr;
        /// <summary>
        /// True exactly when a default-value assignment is present, for example a parameter written
        /// with "= 0" after its type.
        /// </summary>
        public bool IsOptional => AssignExpr.HasValue;
        /// <summary>
        /// A type test on the parameter type node, so it depends only on which SclParamType
        /// subclass was parsed, not on any text.
        /// </summary>
        public bool HasAsterisk => ParamType is SclParamTypeTypeAsterix;
        public const string NodeName = "ClassParam";
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SclConstants.ClassParam; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices 0 to 6 follow source order and match SlotCount. Optional and sequence
            // children fill the slot themselves, and single nodes go through slot.Fill.
            switch(index)
            {
                case 0:
                    return Annotation.Fill(ref slot);
                case 1:
                    return Modifier.Fill(ref slot);
                case 2:
                    return ValOrVar.Fill(ref slot);
                case 3:
                    return slot.Fill(Id);
                case 4:
                    return slot.Fill(Colon);
                case 5:
                    return slot.Fill(ParamType);
                case 6:
                    return AssignExpr.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static Factory195 factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SclClassParam, SclClassParam.Builder> Factory
        {
            get { return factory = factory ?? new Factory195(); }
        }

        [ExcludeFromCodeCoverage]
        public SclClassParam Copy(
            Zenletia.Common.AST.Sequence<SclAnnotation> annotation = null, 
            Zenletia.Common.AST.Sequence<SclModifier> modifier = null, 
            System.Nullable<Zenletia.Common.AST.Option<SclValOrVar>> valOrVar = default(System.Nullable<Zenletia.Common.AST.Option<SclValOrVar>>), 
            SclIdent id = null, 
            SclParamType paramType = null, 
            System.Nullable<Zenletia.Common.AST.Option<SclAssignExpr>> assignExpr = default(System.Nullable<Zenletia.Common.AST.Option<SclAssignExpr>>), 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments, or Nullable arguments without a value, keep the current child. The
            // Nullable wrapper lets a caller pass an empty Option on purpose: Copy(assignExpr: an
            // Option with no value) takes the HasValue branch, drops the default, and the copy's
            // IsOptional is false. Colon cannot be changed here and is always reused.
            var node = SclEmit.Instance.CreateClassParam(
                annotation ?? this.Annotation, 
                modifier ?? this.Modifier, 
                valOrVar.HasValue ? valOrVar.Value : this.ValOrVar, 
                id != null ? id : this.Id, 
                this.Colon, 
                paramType ?? this.ParamType, 
                assignExpr.HasValue ? assignExpr.Value : this.AssignExpr);
            // Links the new node to this one as its copy, passing along the optional tracker token
            // source, before it is returned.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, every child goes through the replacer context, Colon included, in slot
            // order.
            return SclEmit.Instance.CreateClassParam(
                ctx.Apply(this.Annotation), 
                ctx.Apply(this.Modifier), 
                ctx.Apply(this.ValOrVar), 
                ctx.Apply(this.Id), 
                ctx.Apply(this.Colon), 
                ctx.Apply(this.ParamType), 
                ctx.Apply(this.AssignExpr));
        }

        [ExcludeFromCodeCoverage]
        private class Factory195 : Factory<SclClassParam, Builder>
        {
            /// <summary>
            /// Error nodes skip member validation, so their children stay unset.
            /// </summary>
            protected override SclClassParam CreateErrorNode(ref LocationInfo location)
            {
                return new SclClassParam(ref location);
            }
            protected override SclClassParam CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclClassParam(text);
            }
            public override Builder CreateBuilder(SclClassParam node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the constructor initializer because no statement can run
        /// before chaining. It either throws or returns true, so annotation passes through
        /// unchanged. The trailing 0 selects the overload that only assigns fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclClassParam(
                        Zenletia.Common.AST.Sequence<SclAnnotation> annotation, 
                        Zenletia.Common.AST.Sequence<SclModifier> modifier, 
                        Zenletia.Common.AST.Option<SclValOrVar> valOrVar, 
                        SclIdent id, 
                        SclPunctuator colon, 
                        SclParamType paramType, 
                        Zenletia.Common.AST.Option<SclAssignExpr> assignExpr)
            : this(MemberValidation(annotation, modifier, id, colon, paramType) ? annotation : null,
                modifier,
                valOrVar,
                id,
                colon,
                paramType,
                assignExpr,
                0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<SclAnnotation> annotation, Zenletia.Common.AST.Sequence<SclModifier> modifier, SclIdent id, SclPunctuator colon, SclParamType paramType)
        {
            // Only the first null child in this order is reported. With annotation present but
            // modifier and id both null, the exception names "Modifier".
            var nullMemberName = 
                annotation == null ? "Annotation" : 
                modifier == null ? "Modifier" : 
                id == null ? "Id" : 
                colon == null ? "Colon" : 
                paramType == null ? "ParamType" : 
                null;
            if (nullMemberName != null) throw new ArgumentNullException(nullMemberName, "SclClassParam must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns fields without any null check. The serializer's CreateObject and the validating
        /// constructor both reach it, and the unused int only tells this overload apart from the
        /// public-facing one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclClassParam(
                        Zenletia.Common.AST.Sequence<SclAnnotation> annotation, 
                        Zenletia.Common.AST.Sequence<SclModifier> modifier, 
                        Zenletia.Common.AST.Option<SclValOrVar> valOrVar, 
                        SclIdent id, 
                        SclPunctuator colon, 
                        SclParamType paramType, 
                        Zenletia.Common.AST.Option<SclAssignExpr> assignExpr,
                        int __filler)
            : base(0)
        {
            Annotation = annotation;
            Modifier = modifier;
            ValOrVar = valOrVar;
            Id = id;
            Colon = colon;
            ParamType = paramType;
            AssignExpr = assignExpr;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but also records source location and
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclClassParam(
                        Zenletia.Common.AST.Sequence<SclAnnotation> annotation, 
                        Zenletia.Common.AST.Sequence<SclModifier> modifier, 
                        Zenletia.Common.AST.Option<SclValOrVar> valOrVar, 
                        SclIdent id, 
                        SclPunctuator colon, 
                        SclParamType paramType, 
                        Zenletia.Common.AST.Option<SclAssignExpr> assignExpr,
                        ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(annotation, modifier, id, colon, paramType) ? annotation : null, modifier, valOrVar, id, colon, paramType, assignExpr) { }

        [ExcludeFromCodeCoverage]
        protected SclClassParam(
                        ref LocationInfo locationInfo, 
                        Zenletia.Common.AST.Sequence<SclAnnotation> annotation, 
                        Zenletia.Common.AST.Sequence<SclModifier> modifier, 
                        Zenletia.Common.AST.Option<SclValOrVar> valOrVar, 
                        SclIdent id, 
                        SclPunctuator colon, 
                        SclParamType paramType, 
                        Zenletia.Common.AST.Option<SclAssignExpr> assignExpr)
            : base(ref locationInfo, isError: false)
        {
            Annotation = annotation;
            Modifier = modifier;
            ValOrVar = valOrVar;
            Id = id;
            Colon = colon;
            ParamType = paramType;
            AssignExpr = assignExpr;
        }

        /// <summary>
        /// Lets subclasses choose whether a located node counts as an error, with no children
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclClassParam(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {}

        /// <summary>
        /// Error node made from raw text atoms, used by Factory195.CreateErrorNode(text).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclClassParam(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text) {}

        /// <summary>
        /// Error node carrying only a location, used by Factory195.CreateErrorNode(ref location).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclClassParam(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true) {}

        [ExcludeFromCodeCoverage]
        protected SclClassParam(PlainAtom node)
            : base(node) {}
        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it is found by discovery rather than
        /// by direct reference. Key ties serialized data to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclClassParam>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SclClassParam node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject exactly, or children would
                // be read into the wrong members.
                node.Annotation.Serialize(ctx);
                node.Modifier.Serialize(ctx);
                node.ValOrVar.Serialize(ctx);
                ctx.Write(node.Id);
                ctx.Write(node.Colon);
                ctx.Write(node.ParamType);
                node.AssignExpr.Serialize(ctx);
            }

            protected override SclClassParam CreateObject(SerializerContext ctx)
            {
                // Reads back in write order and uses the non-validating constructor, so a
                // deserialized node is not null-checked again.
                return new SclClassParam(
                    Zenletia.Common.AST.Sequence<SclAnnotation>.Read(ctx), 
                    Zenletia.Common.AST.Sequence<SclModifier>.Read(ctx), 
                    Zenletia.Common.AST.Option<SclValOrVar>.Read(ctx), 
                    (SclIdent)ctx.Read(), 
                    (SclPunctuator)ctx.Read(), 
                    (SclParamType)ctx.Read(), 
                    Zenletia.Common.AST.Option<SclAssignExpr>.Read(ctx), 
                    0);
            }
        }

        /// <summary>
        /// Must stay distinct from the keys of other serializers and unchanged, so that serialized
        /// data written with it reads back as this type.
        /// </summary>
        private const long uniqueKey = 637654928056854389L;
        #endregion

        #region Getter Methods
        public override string GetName()
        {
            return Id.Text;
        }
        public string GetTypeName()
        {
            // Returns an empty string instead of null when the type node reports no name.
            return ParamType.GetName() ?? "";
        }
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclClassParam>
        {
            /// <summary>
            /// ValOrVar and AssignExpr are copied only when present, so an absent option leaves the
            /// builder member unset. Colon is not held at all; BuildImpl relies on Copy to reuse
            /// the origin's colon.
            /// </summary>
            public Builder(SclClassParam origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.annotation = origin.Annotation;
                    this.modifier = origin.Modifier;
                    if (origin.ValOrVar.HasValue)
                    {
                        this.valOrVar = origin.ValOrVar.Value;
                    }
                    this.id = origin.Id;
                    this.paramType.Value = origin.ParamType;
                    if (origin.AssignExpr.HasValue)
                    {
                        this.assignExpr.Value = origin.AssignExpr.Value;
                    }
                }
            }

            public override int TypeId { get { return SclConstants.ClassParam; } }

            private Zenletia.Common.AST.Sequence<SclAnnotation> annotation;
            private Zenletia.Common.AST.SequenceBuilder<SclAnnotation> annotationBuilder;

            /// <summary>
            /// Created lazily from the current sequence. Once it exists, BuildImpl builds from it
            /// and ignores the plain annotation field.
            /// </summary>
            public SequenceBuilder<SclAnnotation> AnnotationBuilder { get { return annotationBuilder ?? (annotationBuilder = CreateSequenceBuilder(annotation)); } }
            public Zenletia.Common.AST.Sequence<SclAnnotation> Annotation
            {
                get { return this.annotation; }
                set
                {
                    this.annotation = value;
                    SetModified();
                    // Dropping the builder makes the assigned sequence win. Otherwise an earlier
                    // AnnotationBuilder would still be built and would override the new value.
                    this.annotationBuilder = null;
                }
            }

            private Zenletia.Common.AST.Sequence<SclModifier> modifier;
            private Zenletia.Common.AST.SequenceBuilder<SclModifier> modifierBuilder;

            /// <summary>
            /// Same lazy pattern as AnnotationBuilder, and the Modifier setter below resets it for
            /// the same reason.
            /// </summary>
            public SequenceBuilder<SclModifier> ModifierBuilder { get { return modifierBuilder ?? (modifierBuilder = CreateSequenceBuilder(modifier)); } }
            public Zenletia.Common.AST.Sequence<SclModifier> Modifier
            {
                get { return this.modifier; }
                set
                {
                    this.modifier = value;
                    SetModified();
                    this.modifierBuilder = null;
                }
            }

            private SclValOrVar valOrVar;

            public SclValOrVar ValOrVar
            {
                get { return this.valOrVar; }
                set
                {
                    this.valOrVar = value;
                    SetModified();
                }
            }

            private SclIdent id;

            public SclIdent Id
            {
                get { return this.id; }
                set
                {
                    // A null Id is refused only when there is no origin. With an origin, null
                    // simply makes Copy keep the origin's Id.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Id value can't be null.");
                    }
                    this.id = value;
                    SetModified();
                }
            }

            private Member<SclParamType> paramType;

            public SclParamType ParamType
            {
                get { return this.paramType.Value; }
                set
                {
                    // Null is always refused, even with an origin, because Copy would treat null
                    // as "keep the current type".
                    if (value != null)
                    {
                        this.paramType.SetValue(value, this);
                    }
                    else
                    {
                        throw new ArgumentNullException("value", "ParamType value can't be null.");
                    }
                }
            }

            public TBuilder GetParamTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SclParamType
                where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Supplies a nested builder for the type through the given factory. BuildImpl
                // later reads the result back through paramType.GetValue().
                return GetBuilder<SclParamType, TNode, TBuilder>(factory, ref this.paramType);
            }

            public void SetParamTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode: SclParamType
            {
                this.paramType.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SclParamType> GetParamTypeSlot()
            {
                // Gives callers a proxy that reaches the paramType member of this builder by
                // reference.
                return CreateMemberProxy(this, (Builder builder) => ref builder.paramType);
            }

            private Member<SclAssignExpr> assignExpr;

            public SclAssignExpr AssignExpr
            {
                get { return this.assignExpr.Value; }
                // No null check here, because the default-value assignment is optional.
                set { this.assignExpr.SetValue(value, this); }
            }

            public TBuilder GetAssignExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SclAssignExpr
                where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder<SclAssignExpr, TNode, TBuilder>(factory, ref this.assignExpr);
            }

            /// <summary>
            /// Shortcut that uses the standard SclAssignExpr factory and builder types.
            /// </summary>
            public SclAssignExpr.Builder GetAssignExprBuilder()
            {
                return GetAssignExprBuilder<SclAssignExpr, SclAssignExpr.Builder>(SclAssignExpr.Factory);
            }

            public void SetAssignExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode: SclAssignExpr
            {
                this.assignExpr.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SclAssignExpr> GetAssignExprSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.assignExpr);
            }

            protected override SclClassParam BuildImpl()
            {
                // Editing an existing node goes through Copy, so unset members fall back to the
                // origin's values. For each child, a pending child builder takes precedence over a
                // plain value.
                if (Origin != null)
                {
                    return Origin.Copy(
                        annotation: annotationBuilder?.Build() ?? annotation,
                        modifier: modifierBuilder?.Build() ?? modifier,
                        valOrVar: valOrVar,
                        id: id,
                        paramType: paramType.GetValue(),
                        assignExpr: assignExpr.Builder?.Build() ?? assignExpr.Value,
                        trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    // Without an origin, required members that were never set reach the emitter as
                    // null. Any ArgumentNullException raised is rethrown through
                    // GetMissingMemberException.
                    try
                    {
                        return SclEmit.Instance.ClassParam(
                            id,
                            paramType.GetValue(),
                            annotation: annotationBuilder?.Build() ?? annotation,
                            modifier: modifierBuilder?.Build() ?? modifier,
                            valOrVar: valOrVar,
                            assignExpr: assignExpr.Builder?.Build() ?? assignExpr.Value,
                            comments: Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion
    }
}

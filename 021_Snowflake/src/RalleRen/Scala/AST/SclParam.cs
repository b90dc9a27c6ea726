/*
 * Models one Scala parameter in the syntax tree: annotations, a name, an optional type annotation
 * and an optional default-value expression. Helpers report the parameter's name and type name,
 * whether it has a default, and whether its type is the asterisk form. Public constructors reject
 * null annotations or a null name, while the serializer and error paths bypass that check, and
 * GetSlot exposes the four members by position. The nested Builder holds each member separately,
 * with a sequence builder for annotations and nested builders for the optional parts. It builds
 * either a tracked copy of an origin node or a new node through SclEmit.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
   public class SclParam : SclCompound, ISclParam
   {
        /// <summary>
        /// Annotations must be non-null but may be an empty sequence, and Id is required. ParamType
        /// and Expr may be absent.
        /// </summary>
        public readonly Sequence<SclAnnotation> Annotations;
        public readonly SclIdent Id;
        public readonly Option<SclColonParamType> ParamType;
        public readonly Option<SclAssignExpr> Expr;
        public const string NodeName = "Param";
        static Factory<SclParam, Builder> factory;
        /// <summary>
        /// Serializer key for this node type; it differs from the one in SclImplicitParams.
        /// </summary>
        const long uniqueKey = 637642996725165199;
        /// <summary>
        /// IsOptional checks if the parameter has a default value
        /// </summary>
        public bool IsOptional => Expr.HasValue;
        /// <summary>
        /// HasAsterisk checks if the parameter is also type *
        /// </summary>
        public bool HasAsterisk => ParamType.Value?.ParamType is SclParamTypeTypeAsterix;
        /// <summary>
        /// Returns the identifier's text as it stands, without annotations or type.
        /// </summary>
        public override string GetName() => Id.Text;
        /// <summary>
        /// Returns null when ParamType.Value is null.
        /// </summary>
        public string GetTypeName() => ParamType.Value?.GetName();

/// <summary>
/// Constructs a new instance of the <see cref="SclParam"/> class.
/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclParam(Sequence<SclAnnotation> annotations, SclIdent id, Option<SclColonParamType> paramType, Option<SclAssignExpr> expr) : this(MemberValidation(annotations, id) ? annotations : null, id, paramType, expr, 0) { }
        /// <summary>
        /// Throws for the first null member, checking annotations before id, and names that member
        /// in the exception. ParamType and Expr are not checked because an absent Option is
        /// allowed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<SclAnnotation> annotations, SclIdent id)
        {
            string __pn =
                annotations == null ? "Annotations" :
                id == null ? "Id" :
                null;
            if (__pn != null) throw new System.ArgumentNullException(__pn, $"SclParam must not contain null members.");
            return true;
        }
        /// <summary>
        /// The trailing int only separates this signature from the validating internal constructor.
        /// The serializer calls this constructor directly, which skips the null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclParam(Sequence<SclAnnotation> annotations, SclIdent id, Option<SclColonParamType> paramType, Option<SclAssignExpr> expr, int __filler) : base(0)
        {
            Annotations = annotations;
            Id = id;
            ParamType = paramType;
            Expr = expr;
        }

/// <summary>
/// Constructs a new instance of the <see cref="SclParam"/> class.
/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclParam(Sequence<SclAnnotation> annotations, SclIdent id, Option<SclColonParamType> paramType, Option<SclAssignExpr> expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(annotations, id) ? annotations : null, id, paramType, expr) { }
        /// <summary>
        /// Counterpart that takes a location and passes false as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclParam(ref LocationInfo locationInfo, Sequence<SclAnnotation> annotations, SclIdent id, Option<SclColonParamType> paramType, Option<SclAssignExpr> expr) : base(ref locationInfo, false)
        {
            Annotations = annotations;
            Id = id;
            ParamType = paramType;
            Expr = expr;
        }
        /// <summary>
        /// These error-node constructors leave every member at its default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclParam(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclParam(Sequence<PlainAtom> text) : base(text) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclParam(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

/// <summary>
/// Don't use this constructor. It's for internal use only, to drastically improve serialization performance.
/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclParam(PlainAtom node) : base(node) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.Param;
        /// <summary>
        /// Slot order follows declaration order and matches WriteChildren, CreateObject and
        /// Replace. Annotations and the two Options fill their own slots, and an index outside 0 to
        /// 3 throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                default: throw new System.ArgumentException($"Index out of bounds");
                case 0: return Annotations.Fill(ref slot);
                case 1: return slot.Fill(Id);
                case 2: return ParamType.Fill(ref slot);
                case 3: return Expr.Fill(ref slot);
            }
        }
        /// <summary>
        /// Kept equal to the number of cases handled by GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<SclParam, Builder> Factory => factory ?? (factory = new Factory240());
        /// <summary>
        /// Each null argument keeps the matching member. For the Option parameters, null means
        /// keep, while an Option without a value removes that part. For example, Copy(id: newId)
        /// changes only the name and keeps the annotations, type and default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclParam Copy(Sequence<SclAnnotation> annotations = null, SclIdent id = null, Option<SclColonParamType>? paramType = null, Option<SclAssignExpr>? expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The test on id behaves the same as the ?? used for the other members.
            SclParam new_node = SclEmit.Instance.CreateParam(annotations ?? Annotations, id == null ? Id : id, paramType ?? ParamType, expr ?? Expr);
            // Records the copy relation; the token source defaults to null.
            TrackCopy(new_node, trackerTokenSource);
            return new_node;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through the replacer context, so replacements in annotations, name,
            // type or default are carried into the new node.
            return SclEmit.Instance.CreateParam(ctx.Apply<SclAnnotation>(Annotations), ctx.Apply<SclIdent>(Id), ctx.Apply<SclColonParamType>(ParamType), ctx.Apply<SclAssignExpr>(Expr));
        }
        /// <summary>
        /// Connects SclParam's error-node and builder creation to the shared factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class Factory240 : Factory<SclParam, Builder>
        {
            protected override SclParam CreateErrorNode(ref LocationInfo location)
            {
                return new SclParam(ref location);
            }
            protected override SclParam CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclParam(text);
            }
            public override Builder CreateBuilder(SclParam node) =>
              new Builder(node);
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that it can be discovered by
        /// composition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclParam>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order here fixes the read order in CreateObject. Changing one without the
            /// other misreads every field after the change.
            /// </summary>
            protected override void WriteChildren(SclParam node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Annotations.Serialize(ctx);
                ctx.Write<SclIdent>(node.Id);
                node.ParamType.Serialize(ctx);
                node.Expr.Serialize(ctx);
            }
            /// <summary>
            /// Reads in write order and uses the filler constructor, so deserialized members get no
            /// null check.
            /// </summary>
            protected override SclParam CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SclParam(Zenletia.Common.AST.Sequence<SclAnnotation>.Read(ctx), (SclIdent)ctx.Read(), Zenletia.Common.AST.Option<SclColonParamType>.Read(ctx), Zenletia.Common.AST.Option<SclAssignExpr>.Read(ctx), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclParam>
        {
            /// <summary>
            /// Static and shared by all builders. Each ref-returning lambda is created once and,
            /// given a builder, returns a reference to that builder's member field.
            /// </summary>
            static MemberAccessor<SclColonParamType, SclParam.Builder> paramTypeAccessor;
            static MemberAccessor<SclAssignExpr, SclParam.Builder> exprAccessor;
            /// <summary>
            /// The plain sequence and its optional builder are kept side by side, and BuildImpl
            /// prefers the builder's result when one exists.
            /// </summary>
            Sequence<SclAnnotation> annotations;
            SequenceBuilder<SclAnnotation> annotationsBuilder;
            SclIdent id;
            Member<SclColonParamType> paramType;
            Member<SclAssignExpr> expr;
            /// <summary>
            /// Copies the origin's members. Optional parts are copied only when present, and
            /// otherwise the Member fields stay empty.
            /// </summary>
            public Builder(SclParam origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.annotations = origin.Annotations;
                    this.id = origin.Id;
                    if (origin.ParamType.HasValue)
                        paramType.Value = origin.ParamType.Value;
                    if (origin.Expr.HasValue)
                        expr.Value = origin.Expr.Value;
                }
            }
            public override int TypeId => SclConstants.Param;
            /// <summary>
            /// The first access creates a sequence builder seeded with the current annotations, and
            /// later edits go to that builder.
            /// </summary>
            public SequenceBuilder<SclAnnotation> AnnotationsBuilder => annotationsBuilder ?? (annotationsBuilder = CreateSequenceBuilder(annotations));
            public Sequence<SclAnnotation> Annotations
            {
                get => annotations;
                // Dropping the sequence builder makes BuildImpl use the assigned sequence instead
                // of edits made through an earlier AnnotationsBuilder.
                set
                {
                    annotations = value;
                    SetModified();
                    annotationsBuilder = null;
                }
            }
            public SclIdent Id
            {
                get => id;
                set
                {
                    // Null is accepted only when editing an origin, because Copy then treats a
                    // null id as keeping the origin's Id.
                    if (Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), "Id value can't be null.");
                    id = value;
                    SetModified();
                }
            }
            public SclColonParamType ParamType
            {
                get => paramType.Value;
                set => paramType.SetValue(value, this);
            }
            /// <summary>
            /// Returns a typed nested builder for the type annotation through GetBuilder, which
            /// works on the paramType field by reference.
            /// </summary>
            public TBuilder GetParamTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclColonParamType where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder<SclColonParamType, TNode, TBuilder>(factory, ref paramType);
            public void SetParamTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclColonParamType =>
                paramType.SetBuilder(builder, this);
            /// <summary>
            /// Writes made through the proxy go to this builder's paramType field by way of the
            /// cached accessor.
            /// </summary>
            public MemberProxy<SclColonParamType> GetParamTypeSlot() =>
                CreateMemberProxy<SclParam.Builder, SclColonParamType>(this, paramTypeAccessor ?? (paramTypeAccessor = static builder => ref builder.paramType));
            public SclAssignExpr Expr
            {
                get => expr.Value;
                set => expr.SetValue(value, this);
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclAssignExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder<SclAssignExpr, TNode, TBuilder>(factory, ref expr);
            /// <summary>
            /// Uses SclAssignExpr's own factory to supply a default nested builder.
            /// </summary>
            public SclAssignExpr.Builder GetExprBuilder() =>
                GetExprBuilder<SclAssignExpr, SclAssignExpr.Builder>(SclAssignExpr.Factory);
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclAssignExpr =>
                expr.SetBuilder(builder, this);
            public MemberProxy<SclAssignExpr> GetExprSlot() =>
                CreateMemberProxy<SclParam.Builder, SclAssignExpr>(this, exprAccessor ?? (exprAccessor = static builder => ref builder.expr));
            /// <summary>
            /// For each member, a nested builder's result wins over the stored value. With an
            /// origin, the result is a tracked Copy, and a null id keeps the origin's name.
            /// </summary>
            protected override SclParam BuildImpl()
            {
                if (Origin != null) return Origin.Copy(annotationsBuilder?.Build() ?? annotations, id, paramType.Builder?.Build() ?? paramType.Value, expr.Builder?.Build() ?? expr.Value, CopyTrackerToken);
                // SclEmit.Param takes the id before the annotations. An ArgumentNullException
                // raised while creating the node is rethrown through GetMissingMemberException.
                try { return SclEmit.Instance.Param(id, annotationsBuilder?.Build() ?? annotations, paramType.Builder?.Build() ?? paramType.Value, expr.Builder?.Build() ?? expr.Value); }
                catch (System.ArgumentNullException __e) { throw GetMissingMemberException(__e); }
            }
        }
   }
}

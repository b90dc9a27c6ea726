/*
 * Two syntax-tree node kinds for Scala source: a binary expression whose operator is an identifier
 * with optional type arguments, and an abstract block expression with a brace-delimited variant.
 * Each concrete node keeps its children in readonly fields and null-checks the required ones in
 * its validating constructors. It exposes the children by position through GetSlot and SlotCount,
 * in the same order its serializer writes them. A node is never changed in place: Copy, Replace
 * and the nested Builder each produce a fresh node through SclEmit.Instance, while a nested
 * factory creates error nodes and builders. The serializer, slot order and builder must stay in
 * step with the field order, since reads come back in the order writes went out.
 */
namespace Snowflake.SnowConvert.Scala.AST {
    /// <summary>
    /// Immutable node for an infix expression of the form left ident [typeArgs] right; it also
    /// answers through ISclBinaryExpr so code can treat it alongside other binary expression kinds.
    /// </summary>
    public class SclBinaryIdentExpr : SclInfixExpr, ISclBinaryExpr, ISclCompound, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, ISclAst {
        public readonly SclInfixExpr Left;
        public readonly SclIdent Ident;
        /// <summary>
        /// Empty when the operator carries no explicit type arguments; the only optional child, so
        /// it is the one member not checked for null.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SclTypeArgs> TypeArgs;
        public readonly SclInfixExpr Right;
        public const string NodeName = "BinaryIdentExpr";
        /// <summary>
        /// Shared across all instances; filled lazily by the Factory property on first access.
        /// </summary>
        private static SclBinaryIdentExpr.Factory93 factory;
        /// <summary>
        /// Identifies this node kind in serialized data; the Serializer returns it as its Key, so
        /// writer and reader must agree on it.
        /// </summary>
        private const long uniqueKey = 637678910334514905L;
        SclInfixExpr ISclBinaryExpr.Left {
            get {
                return Left;
            }
        }
        /// <summary>
        /// The operator is exposed as the identifier itself, typed as the more general ISclAtom the
        /// interface asks for.
        /// </summary>
        ISclAtom ISclBinaryExpr.Operator {
            get {
                return Ident;
            }
        }
        /// <summary>
        /// Converts the optional field to a plain SclTypeArgs through the Option conversion.
        /// </summary>
        SclTypeArgs ISclBinaryExpr.TypeArgs {
            get {
                return (SclTypeArgs)TypeArgs;
            }
        }
        SclInfixExpr ISclBinaryExpr.Right {
            get {
                return Right;
            }
        }
        /// <summary>
        /// Validating constructor: MemberValidation runs inside the argument list of the chained
        /// call, so the null check happens before any base constructor executes; it either throws
        /// or returns true, so left is passed on unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclBinaryIdentExpr(SclInfixExpr left, SclIdent ident, Zenletia.Common.AST.Option<SclTypeArgs> typeArgs, SclInfixExpr right) : this(MemberValidation(left, ident, right) ? left : null, ident, typeArgs, right, 0) {
        }
        /// <summary>
        /// Reports only the first missing member in the order Left, Ident, Right; for example, with
        /// both ident and right null the exception names "Ident". TypeArgs is not checked since it
        /// is an Option.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclInfixExpr left, SclIdent ident, SclInfixExpr right) {
            string missing = left == null ? "Left" : ident == null ? "Ident" : right == null ? "Right" : null;
            if (missing != null) {
                throw new System.ArgumentNullException(missing, "SclBinaryIdentExpr must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Unchecked constructor; the int parameter only distinguishes this overload from the
        /// validating one. The serializer uses it, so deserialized nodes skip the null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBinaryIdentExpr(SclInfixExpr left, SclIdent ident, Zenletia.Common.AST.Option<SclTypeArgs> typeArgs, SclInfixExpr right, int __filler) : base(0) {
            Left = left;
            Ident = ident;
            TypeArgs = typeArgs;
            Right = right;
        }
        /// <summary>
        /// Same validation as the constructor above, but keeps source location; the location
        /// parameter comes last here so the call lands on the protected overload that takes it
        /// first.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclBinaryIdentExpr(SclInfixExpr left, SclIdent ident, Zenletia.Common.AST.Option<SclTypeArgs> typeArgs, SclInfixExpr right, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, ident, right) ? left : null, ident, typeArgs, right) {
        }
        /// <summary>
        /// Passes false to mark the node as not an error node, unlike the location-only constructor
        /// below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBinaryIdentExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, SclInfixExpr left, SclIdent ident, Zenletia.Common.AST.Option<SclTypeArgs> typeArgs, SclInfixExpr right) : base(ref locationInfo, false) {
            Left = left;
            Ident = ident;
            TypeArgs = typeArgs;
            Right = right;
        }
        /// <summary>
        /// Leaves all four children unset and passes the caller's error flag through.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBinaryIdentExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        /// <summary>
        /// Error-node constructor from raw text; used by Factory93, and the children stay unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclBinaryIdentExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
        }
        /// <summary>
        /// Location-only error node: passes true for isError, and Factory93 uses it for error nodes
        /// at a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclBinaryIdentExpr(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBinaryIdentExpr(Zenletia.Common.AST.PlainAtom node) : base(node) {
        }
        /// <summary>
        /// Numeric kind id from SclConstants; the builder's TypeId returns the same constant.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return SclConstants.BinaryIdentExpr;
            }
        }
        /// <summary>
        /// Positional child access: 0 Left, 1 Ident, 2 TypeArgs, 3 Right, matching SlotCount of 4.
        /// Left and Right fill as compounds, Ident as an atom, and the optional TypeArgs fills the
        /// slot itself. Any other index, such as 4, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
            case 0:
                return slot.Fill((Zenletia.Common.AST.ICompound)Left);
            case 1:
                return slot.Fill((Zenletia.Common.AST.Atom)Ident);
            case 2:
                return TypeArgs.Fill(ref slot);
            case 3:
                return slot.Fill((Zenletia.Common.AST.ICompound)Right);
            default:
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 4;
            }
        }
        /// <summary>
        /// Creates Factory93 on first access and caches it in the static field, then returns the
        /// cached instance on later calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclBinaryIdentExpr, SclBinaryIdentExpr.Builder> Factory {
            get {
                return factory ?? (factory = new SclBinaryIdentExpr.Factory93());
            }
        }
        /// <summary>
        /// Returns a new node rather than changing this one: each null argument keeps the current
        /// child. TypeArgs is wrapped in Nullable so that omitting it keeps the current type
        /// arguments, while passing an empty Option clears them. For example, Copy(right: r) yields
        /// a node with the same Left, Ident and TypeArgs and r on the right. The copy is registered
        /// with TrackCopy using the given token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclBinaryIdentExpr Copy(SclInfixExpr left = null, SclIdent ident = null, System.Nullable<Zenletia.Common.AST.Option<SclTypeArgs>> typeArgs = default, SclInfixExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            SclBinaryIdentExpr copy = SclEmit.Instance.CreateBinaryIdentExpr(left ?? Left, ident == null ? Ident : ident, typeArgs.HasValue ? typeArgs.Value : TypeArgs, right ?? Right);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Rebuilds the node with each child passed through the replacer context, in slot order;
        /// the result is always a new node from SclEmit.Instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return SclEmit.Instance.CreateBinaryIdentExpr(ctx.Apply<SclInfixExpr>(Left), ctx.Apply<SclIdent>(Ident), ctx.Apply<SclTypeArgs>(TypeArgs), ctx.Apply<SclInfixExpr>(Right));
        }
        /// <summary>
        /// Supplies error nodes, from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory93 : Zenletia.Common.AST.Factory<SclBinaryIdentExpr, SclBinaryIdentExpr.Builder> {
            protected override SclBinaryIdentExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new SclBinaryIdentExpr(ref location);
            }
            protected override SclBinaryIdentExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new SclBinaryIdentExpr(text);
            }
            public override SclBinaryIdentExpr.Builder CreateBuilder(SclBinaryIdentExpr node) {
                return new SclBinaryIdentExpr.Builder(node);
            }
            public Factory93() {
            }
        }
        /// <summary>
        /// Exported as an ISerializerDelegate for discovery through composition; writes and reads
        /// children in the fixed order Left, Ident, TypeArgs, Right.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclBinaryIdentExpr> {
            public override long Key {
                get {
                    return SclBinaryIdentExpr.uniqueKey;
                }
            }
            /// <summary>
            /// The optional TypeArgs is written by its own Serialize call and read back by
            /// Option.Read in CreateObject at the same position.
            /// </summary>
            protected override void WriteChildren(SclBinaryIdentExpr node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write<SclInfixExpr>(node.Left);
                ctx.Write<SclIdent>(node.Ident);
                node.TypeArgs.Serialize(ctx);
                ctx.Write<SclInfixExpr>(node.Right);
            }
            /// <summary>
            /// Arguments are evaluated left to right, so the four reads consume children in the
            /// order WriteChildren wrote them; reordering these reads would hand children to the
            /// wrong parameters.
            /// </summary>
            protected override SclBinaryIdentExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new SclBinaryIdentExpr((SclInfixExpr)ctx.Read(), (SclIdent)ctx.Read(), Zenletia.Common.AST.Option<SclTypeArgs>.Read(ctx), (SclInfixExpr)ctx.Read(), 0);
            }
            public Serializer() {
            }
        }
        /// <summary>
        /// Mutable counterpart used to assemble or edit a node; when given an origin it starts from
        /// that node's children, and BuildImpl produces a copy of the origin rather than a fresh
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclBinaryIdentExpr> {
            /// <summary>
            /// Member wrappers can hold either a finished value or a child builder; Ident is held
            /// as a plain field since it has no builder form here.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SclInfixExpr> left;
            private SclIdent ident;
            private Zenletia.Common.AST.BaseBuilder.Member<SclTypeArgs> typeArgs;
            private Zenletia.Common.AST.BaseBuilder.Member<SclInfixExpr> right;
            /// <summary>
            /// Seeds each field from the origin; TypeArgs is copied only when present, so an origin
            /// without type arguments leaves the member empty.
            /// </summary>
            public Builder(SclBinaryIdentExpr origin = null) : base(origin) {
                if (origin != null) {
                    left.Value = origin.Left;
                    ident = origin.Ident;
                    if (origin.TypeArgs.HasValue) {
                        typeArgs.Value = origin.TypeArgs.Value;
                    }
                    right.Value = origin.Right;
                }
            }
            public override int TypeId {
                get {
                    return SclConstants.BinaryIdentExpr;
                }
            }
            /// <summary>
            /// Setter rejects null outright, whether or not an origin exists, because the left
            /// operand is required.
            /// </summary>
            public SclInfixExpr Left {
                get {
                    return left.Value;
                }
                set {
                    left.SetValue(value ?? throw new System.ArgumentNullException("value", "Left value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a child builder for Left created from the given factory and tied to this
            /// builder's left member.
            /// </summary>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclInfixExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclInfixExpr, TNode, TBuilder>(factory, ref left);
            }
            /// <summary>
            /// Attaches an existing child builder in place of a value for Left.
            /// </summary>
            public void SetLeftBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclInfixExpr {
                left.SetBuilder((Zenletia.Common.AST.IAstBuilder<SclInfixExpr>)builder, this);
            }
            /// <summary>
            /// Proxy over the left member reached by reference, so edits through it land in this
            /// builder's field.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SclInfixExpr> GetLeftSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SclBinaryIdentExpr.Builder, SclInfixExpr>(this, (SclBinaryIdentExpr.Builder builder) => ref builder.left);
            }
            /// <summary>
            /// Unlike Left and Right, null is accepted when an origin exists: BuildImpl then passes
            /// null to Copy, which keeps the origin's Ident. Without an origin, null throws.
            /// </summary>
            public SclIdent Ident {
                get {
                    return ident;
                }
                set {
                    if (Origin == null && value == null) {
                        throw new System.ArgumentNullException("value", "Ident value can't be null.");
                    }
                    ident = value;
                    // ident is a plain field, so this setter marks the builder modified itself.
                    base.SetModified();
                }
            }
            /// <summary>
            /// Null is accepted here, unlike Left and Right, since type arguments are optional.
            /// </summary>
            public SclTypeArgs TypeArgs {
                get {
                    return typeArgs.Value;
                }
                set {
                    typeArgs.SetValue(value, this);
                }
            }
            public TBuilder GetTypeArgsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclTypeArgs where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclTypeArgs, TNode, TBuilder>(factory, ref typeArgs);
            }
            /// <summary>
            /// Convenience overload that uses SclTypeArgs.Factory for the common case.
            /// </summary>
            public SclTypeArgs.Builder GetTypeArgsBuilder() {
                return this.GetTypeArgsBuilder<SclTypeArgs, SclTypeArgs.Builder>(SclTypeArgs.Factory);
            }
            public void SetTypeArgsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclTypeArgs {
                typeArgs.SetBuilder((Zenletia.Common.AST.IAstBuilder<SclTypeArgs>)builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<SclTypeArgs> GetTypeArgsSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SclBinaryIdentExpr.Builder, SclTypeArgs>(this, (SclBinaryIdentExpr.Builder builder) => ref builder.typeArgs);
            }
            /// <summary>
            /// Null rejected for the same reason as Left: the right operand is required.
            /// </summary>
            public SclInfixExpr Right {
                get {
                    return right.Value;
                }
                set {
                    right.SetValue(value ?? throw new System.ArgumentNullException("value", "Right value can't be null."), this);
                }
            }
            public TBuilder GetRightBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclInfixExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclInfixExpr, TNode, TBuilder>(factory, ref right);
            }
            public void SetRightBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclInfixExpr {
                right.SetBuilder((Zenletia.Common.AST.IAstBuilder<SclInfixExpr>)builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<SclInfixExpr> GetRightSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SclBinaryIdentExpr.Builder, SclInfixExpr>(this, (SclBinaryIdentExpr.Builder builder) => ref builder.right);
            }
            /// <summary>
            /// With an origin, builds by copying it: left and right come from their members, and
            /// ident may be null to keep the origin's. A TypeArgs child builder, when set, takes
            /// priority over a stored value. Without an origin, the node is created by
            /// SclEmit.Instance.BinaryIdentExpr, whose parameter order puts TypeArgs last. A null
            /// required child surfaces there as ArgumentNullException and is rethrown as the
            /// builder's missing-member exception.
            /// </summary>
            protected override SclBinaryIdentExpr BuildImpl() {
                if (Origin != null) {
                    return base.Origin.Copy(left.GetValue(), ident, new System.Nullable<Zenletia.Common.AST.Option<SclTypeArgs>>((Zenletia.Common.AST.Option<SclTypeArgs>)(((Zenletia.Common.AST.IBuilder<SclTypeArgs>)typeArgs.Builder)?.Build() ?? typeArgs.Value)), right.GetValue(), base.CopyTrackerToken);
                }
                try {
                    return SclEmit.Instance.BinaryIdentExpr(left.GetValue(), ident, right.GetValue(), ((Zenletia.Common.AST.IBuilder<SclTypeArgs>)typeArgs.Builder)?.Build() ?? typeArgs.Value);
                } catch (System.ArgumentNullException ex) {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
    /// <summary>
    /// Abstract base for block expressions; it only forwards each constructor form to SclCompound,
    /// so concrete kinds share the same error and location handling.
    /// </summary>
    public abstract class SclBlockExpr : SclCompound {
        public const string NodeName = "BlockExpr";
        /// <summary>
        /// Plain construction; the filler argument only selects this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockExpr(int __filler) : base(0) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
        }
        /// <summary>
        /// Location-only form always creates an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockExpr(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockExpr(Zenletia.Common.AST.PlainAtom node) : base(node) {
        }
    }
    /// <summary>
    /// Block expression written with braces; the braces are required while the inner block may be
    /// empty, as in {}.
    /// </summary>
    public class SclBlockExprBlock : SclBlockExpr {
        public readonly SclPunctuator Lbrace;
        public readonly Zenletia.Common.AST.Option<SclBlock> Block;
        public readonly SclPunctuator Rbrace;
        public const string NodeName = "BlockExprBlock";
        /// <summary>
        /// Filled lazily by the Factory property.
        /// </summary>
        private static SclBlockExprBlock.Factory94 factory;
        private const long uniqueKey = 637665983508156149L;
        /// <summary>
        /// Validating constructor; the check runs before the base constructor, and only the braces
        /// are checked because Block is optional.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclBlockExprBlock(SclPunctuator lbrace, Zenletia.Common.AST.Option<SclBlock> block, SclPunctuator rbrace) : this(MemberValidation(lbrace, rbrace) ? lbrace : null, block, rbrace, 0) {
        }
        /// <summary>
        /// Names Lbrace first when both braces are null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPunctuator lbrace, SclPunctuator rbrace) {
            string missing = lbrace == null ? "Lbrace" : rbrace == null ? "Rbrace" : null;
            if (missing != null) {
                throw new System.ArgumentNullException(missing, "SclBlockExprBlock must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Unchecked constructor used by the serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockExprBlock(SclPunctuator lbrace, Zenletia.Common.AST.Option<SclBlock> block, SclPunctuator rbrace, int __filler) : base(0) {
            Lbrace = lbrace;
            Block = block;
            Rbrace = rbrace;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclBlockExprBlock(SclPunctuator lbrace, Zenletia.Common.AST.Option<SclBlock> block, SclPunctuator rbrace, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lbrace, rbrace) ? lbrace : null, block, rbrace) {
        }
        /// <summary>
        /// Marks the node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockExprBlock(ref Zenletia.Common.AST.LocationInfo locationInfo, SclPunctuator lbrace, Zenletia.Common.AST.Option<SclBlock> block, SclPunctuator rbrace) : base(ref locationInfo, false) {
            Lbrace = lbrace;
            Block = block;
            Rbrace = rbrace;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockExprBlock(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclBlockExprBlock(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclBlockExprBlock(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockExprBlock(Zenletia.Common.AST.PlainAtom node) : base(node) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return SclConstants.BlockExprBlock;
            }
        }
        /// <summary>
        /// Slot 0 is Lbrace, 1 the optional Block, 2 Rbrace, matching SlotCount of 3; index 3 or
        /// higher throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
            case 0:
                return slot.Fill((Zenletia.Common.AST.Atom)Lbrace);
            case 1:
                return Block.Fill(ref slot);
            case 2:
                return slot.Fill((Zenletia.Common.AST.Atom)Rbrace);
            default:
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 3;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclBlockExprBlock, SclBlockExprBlock.Builder> Factory {
            get {
                return factory ?? (factory = new SclBlockExprBlock.Factory94());
            }
        }
        /// <summary>
        /// Only the inner block can be replaced; both braces always come from this node. Omitting
        /// block keeps the current one, while an empty Option removes it, leaving {} with the same
        /// brace tokens.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclBlockExprBlock Copy(System.Nullable<Zenletia.Common.AST.Option<SclBlock>> block = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            SclBlockExprBlock copy = SclEmit.Instance.CreateBlockExprBlock(Lbrace, block.HasValue ? block.Value : Block, Rbrace);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Applies the replacer context to every child, braces included, so replacements can reach
        /// the punctuators even though Copy cannot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return SclEmit.Instance.CreateBlockExprBlock(ctx.Apply<SclPunctuator>(Lbrace), ctx.Apply<SclBlock>(Block), ctx.Apply<SclPunctuator>(Rbrace));
        }
        /// <summary>
        /// Creates error nodes from a location or raw text, and builders seeded from a node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory94 : Zenletia.Common.AST.Factory<SclBlockExprBlock, SclBlockExprBlock.Builder> {
            protected override SclBlockExprBlock CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new SclBlockExprBlock(ref location);
            }
            protected override SclBlockExprBlock CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new SclBlockExprBlock(text);
            }
            public override SclBlockExprBlock.Builder CreateBuilder(SclBlockExprBlock node) {
                return new SclBlockExprBlock.Builder(node);
            }
            public Factory94() {
            }
        }
        /// <summary>
        /// Writes Lbrace, Block, Rbrace in that order; CreateObject reads them back in the same
        /// order through the unchecked constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclBlockExprBlock> {
            public override long Key {
                get {
                    return SclBlockExprBlock.uniqueKey;
                }
            }
            protected override void WriteChildren(SclBlockExprBlock node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write<SclPunctuator>(node.Lbrace);
                node.Block.Serialize(ctx);
                ctx.Write<SclPunctuator>(node.Rbrace);
            }
            protected override SclBlockExprBlock CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new SclBlockExprBlock((SclPunctuator)ctx.Read(), Zenletia.Common.AST.Option<SclBlock>.Read(ctx), (SclPunctuator)ctx.Read(), 0);
            }
            public Serializer() {
            }
        }
        /// <summary>
        /// Exposes only the inner block; the braces have no builder member, so they come from the
        /// origin when an existing node is edited.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclBlockExprBlock> {
            private Zenletia.Common.AST.BaseBuilder.Member<SclBlock> block;
            /// <summary>
            /// The block is copied only when the origin has one; otherwise the member stays empty.
            /// </summary>
            public Builder(SclBlockExprBlock origin = null) : base(origin) {
                if (origin != null) {
                    if (origin.Block.HasValue) {
                        block.Value = origin.Block.Value;
                    }
                }
            }
            public override int TypeId {
                get {
                    return SclConstants.BlockExprBlock;
                }
            }
            /// <summary>
            /// Null allowed since the block is optional.
            /// </summary>
            public SclBlock Block {
                get {
                    return block.Value;
                }
                set {
                    block.SetValue(value, this);
                }
            }
            /// <summary>
            /// Returns a child builder for Block created from the given factory and tied to this
            /// builder's block member.
            /// </summary>
            public TBuilder GetBlockBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclBlock where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclBlock, TNode, TBuilder>(factory, ref block);
            }
            public SclBlock.Builder GetBlockBuilder() {
                return this.GetBlockBuilder<SclBlock, SclBlock.Builder>(SclBlock.Factory);
            }
            public void SetBlockBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclBlock {
                block.SetBuilder((Zenletia.Common.AST.IAstBuilder<SclBlock>)builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<SclBlock> GetBlockSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SclBlockExprBlock.Builder, SclBlock>(this, (SclBlockExprBlock.Builder builder) => ref builder.block);
            }
            /// <summary>
            /// With an origin, copies it with the new block, preferring a child builder over a
            /// stored value, so the origin's braces are kept. Without an origin,
            /// SclEmit.Instance.BlockExprBlock is given the block and the builder's collected
            /// comments; an ArgumentNullException from it is rethrown as a missing-member
            /// exception.
            /// </summary>
            protected override SclBlockExprBlock BuildImpl() {
                if (Origin != null) {
                    return base.Origin.Copy(new System.Nullable<Zenletia.Common.AST.Option<SclBlock>>((Zenletia.Common.AST.Option<SclBlock>)(((Zenletia.Common.AST.IBuilder<SclBlock>)block.Builder)?.Build() ?? block.Value)), base.CopyTrackerToken);
                }
                try {
                    return SclEmit.Instance.BlockExprBlock(((Zenletia.Common.AST.IBuilder<SclBlock>)block.Builder)?.Build() ?? block.Value, base.Comments);
                } catch (System.ArgumentNullException ex) {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}

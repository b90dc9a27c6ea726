/*
 * Defines an immutable syntax-tree node for a moving-function call, made of a name, an opening
 * parenthesis, a value expression, a comma, a width expression, a comma, a comma-separated
 * sequence of order directions and a closing parenthesis. Parsed nodes come from the validating
 * internal constructors, which reject any null member before a field is set. Stored nodes are
 * rebuilt by the nested Serializer, which writes and reads children in the same fixed order that
 * GetSlot exposes. Edited nodes come from the mutable Builder, which either copies its origin node
 * through Copy or emits a fresh node through TdEmit. Copy and Replace both produce new nodes
 * through TdEmit.CreateMovingFunction rather than changing this one.
 */
namespace Miberia.T12Data.Sql.Ast {
    using P = Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    /// <summary>
    ///MOVINGFUNCTION
    ///</summary>
    public class TdMovingFunction : P.SqlExpr, IT12DataAst {
        /// <summary>
        /// The eight member fields follow source order; GetSlot indices 0 to 7, the serializer's
        /// write and read order, and the argument order of every constructor all follow this order
        /// too.
        /// </summary>
        public readonly P.SqlSimpleName Name;
        public readonly P.SqlPunctuator Lpar;
        public readonly P.SqlExpr Value;
        public readonly P.SqlPunctuator Comma1;
        public readonly P.SqlExpr Width;
        public readonly P.SqlPunctuator Comma2;
        /// <summary>
        /// Holds the order directions interleaved with their comma separators; the whole sequence
        /// fills a single slot, index 6, through its own Fill method.
        /// </summary>
        public readonly Sequence<P.SqlOrderDirection, P.SqlComma> Sort;
        public readonly P.SqlPunctuator Rpar;
        public const string NodeName = "MovingFunction";
        /// <summary>
        /// Reported as atomic because the call is closed off by its own Lpar and Rpar punctuators.
        /// </summary>
        protected override P.Precedence Precedence {
            get { return P.Precedence.Atomic; }
        }
        static readonly Nil InitToken;
        /// <summary>
        /// Reading TdLanguageServices.InitToken here makes that class's static initialization run
        /// before any node of this type is constructed.
        /// </summary>
        static TdMovingFunction() {
            InitToken = TdLanguageServices.InitToken;
        }
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so it throws before any field
        /// is assigned. It returns true, which passes name through unchanged, and the trailing 0
        /// selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdMovingFunction(P.SqlSimpleName name, P.SqlPunctuator lpar, P.SqlExpr value, P.SqlPunctuator comma1, P.SqlExpr width, P.SqlPunctuator comma2, Sequence<P.SqlOrderDirection, P.SqlComma> sort, P.SqlPunctuator rpar)
            : this(MemberValidation(name, lpar, value, comma1, width, comma2, sort, rpar) ? name : default(P.SqlSimpleName), lpar, value, comma1, width, comma2, sort, rpar, 0) {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(P.SqlSimpleName name, P.SqlPunctuator lpar, P.SqlExpr value, P.SqlPunctuator comma1, P.SqlExpr width, P.SqlPunctuator comma2, Sequence<P.SqlOrderDirection, P.SqlComma> sort, P.SqlPunctuator rpar) {
            // Members are checked in declaration order and the first null one names the
            // exception's parameter; for example, if both lpar and width are null, the parameter
            // name is "Lpar".
            var message = (object)name == null ? "Name" : (object)lpar == null ? "Lpar" : (object)value == null ? "Value" : (object)comma1 == null ? "Comma1" : (object)width == null ? "Width" : (object)comma2 == null ? "Comma2" : (object)sort == null ? "Sort" : (object)rpar == null ? "Rpar" : default(string);
            if (message != null) throw new ArgumentNullException(message, "TdMovingFunction must not contain null members.");
            return true;
        }
        /// <summary>
        /// Factory method used by serializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMovingFunction(P.SqlSimpleName name, P.SqlPunctuator lpar, P.SqlExpr value, P.SqlPunctuator comma1, P.SqlExpr width, P.SqlPunctuator comma2, Sequence<P.SqlOrderDirection, P.SqlComma> sort, P.SqlPunctuator rpar, int __filler)
            : base(0) {
            {
                // Touches the static field so the type's static constructor, and with it the
                // language services' initialization, has run; the value itself is discarded.
                _ = InitToken;
            }
            // Assigns members without checking them; the serializer's CreateObject reaches this
            // overload directly, so null children read from a stream are not rejected here.
            this.Name = name;
            this.Lpar = lpar;
            this.Value = value;
            this.Comma1 = comma1;
            this.Width = width;
            this.Comma2 = comma2;
            this.Sort = sort;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Same validation as the location-free constructor, but it forwards the source location by
        /// reference to the overload that passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdMovingFunction(P.SqlSimpleName name, P.SqlPunctuator lpar, P.SqlExpr value, P.SqlPunctuator comma1, P.SqlExpr width, P.SqlPunctuator comma2, Sequence<P.SqlOrderDirection, P.SqlComma> sort, P.SqlPunctuator rpar, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(name, lpar, value, comma1, width, comma2, sort, rpar) ? name : default(P.SqlSimpleName), lpar, value, comma1, width, comma2, sort, rpar) {
        }
        [ExcludeFromCodeCoverage]
        protected TdMovingFunction(ref LocationInfo locationInfo, P.SqlSimpleName name, P.SqlPunctuator lpar, P.SqlExpr value, P.SqlPunctuator comma1, P.SqlExpr width, P.SqlPunctuator comma2, Sequence<P.SqlOrderDirection, P.SqlComma> sort, P.SqlPunctuator rpar)
            : base(ref locationInfo, false) {
            {
                _ = InitToken;
            }
            this.Name = name;
            this.Lpar = lpar;
            this.Value = value;
            this.Comma1 = comma1;
            this.Width = width;
            this.Comma2 = comma2;
            this.Sort = sort;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Leaves every member field null; only the base node receives the location and the error
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMovingFunction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
            {
                _ = InitToken;
            }
        }
        /// <summary>
        /// Constructor for Error nodes
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdMovingFunction(Sequence<PlainAtom> text)
            : base(text) {
            {
                _ = InitToken;
            }
        }
        /// <summary>
        /// Constructor for Error nodes
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdMovingFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
            {
                _ = InitToken;
            }
        }
        /// <summary>
        /// Creates an ast node based on an existing token
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMovingFunction(PlainAtom node)
            : base(node) {
            {
                _ = InitToken;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                // The same type id is returned by Builder.TypeId, tying builders to this node
                // kind.
                return TdConstants.MovingFunction;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Each index maps to one field in declaration order. Index 6 lets the Sort sequence
            // fill the slot itself instead of calling slot.Fill, and any index outside 0 to 7
            // throws ArgumentException.
            switch (index) {
                case 0:
                    return slot.Fill(this.Name);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.Value);
                case 3:
                    return slot.Fill(this.Comma1);
                case 4:
                    return slot.Fill(this.Width);
                case 5:
                    return slot.Fill(this.Comma2);
                case 6:
                    return Sort.Fill(ref slot);
                case 7:
                    return slot.Fill(this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                // Must equal the number of cases handled in GetSlot.
                return 8;
            }
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdMovingFunction> {
            /// <summary>
            /// Returns the private uniqueKey constant, which identifies this serializer among the
            /// exported ISerializerDelegate parts.
            /// </summary>
            public override long Key {
                get { return TdMovingFunction.uniqueKey; }
            }
            /// <summary>
            /// The write order must match the read order in CreateObject exactly. Sort serializes
            /// itself instead of going through ctx.Write.
            /// </summary>
            protected override void WriteChildren(TdMovingFunction node, SerializerContext ctx) {
                ctx.Write(node.Name);
                ctx.Write(node.Lpar);
                ctx.Write(node.Value);
                ctx.Write(node.Comma1);
                ctx.Write(node.Width);
                ctx.Write(node.Comma2);
                node.Sort.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            protected override TdMovingFunction CreateObject(SerializerContext ctx) {
                // Reads children in the order WriteChildren wrote them and casts each one back.
                // Passing 0 picks the constructor that performs no null check.
                return new TdMovingFunction((P.SqlSimpleName)ctx.Read(), (P.SqlPunctuator)ctx.Read(), (P.SqlExpr)ctx.Read(), (P.SqlPunctuator)ctx.Read(), (P.SqlExpr)ctx.Read(), (P.SqlPunctuator)ctx.Read(), (Sequence<P.SqlOrderDirection, P.SqlComma>.Read(ctx)), (P.SqlPunctuator)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Serializer key exposed through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723624136401L;
        /// <summary>
        /// Exposes a way to create TdMovingFunction instances that does not depend
        /// on the specific Node's constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdMovingFunction> {
            /// <summary>
            /// Only Name, Value, Width and Sort are taken from the origin; the four punctuators are
            /// not held by the builder, and a build from an origin keeps the origin's punctuators
            /// through Copy.
            /// </summary>
            public Builder(TdMovingFunction origin = null)
                : base(origin) {
                if ((origin != null)) {
                    this.name.Value = origin.Name;
                    this.value.Value = origin.Value;
                    this.width.Value = origin.Width;
                    this.sort = origin.Sort;
                }
            }
            public override int TypeId {
                get { return TdConstants.MovingFunction; }
            }
            private Member<P.SqlSimpleName> name;
            public P.SqlSimpleName Name {
                get { return this.name.Value; }
                // Null is rejected here. SetValue receives this builder as its owner.
                set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : P.SqlSimpleName
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Hands a reference to the name member so the nested builder is attached to this
                // builder's own field.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<P.SqlSimpleName, TNode, TBuilder>(factory, ref this.name);
            }
            public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : P.SqlSimpleName {
                this.name.SetBuilder(builder, this);
            }
            public MemberProxy<P.SqlSimpleName> GetNameSlot() {
                // The accessor returns the field by reference, so the proxy reads and writes this
                // builder's name member rather than a copy.
                return BaseBuilder.CreateMemberProxy(this, new MemberAccessor<P.SqlSimpleName, Builder>(builder => ref builder.name));
            }
            private Member<P.SqlExpr> value;
            public P.SqlExpr Value {
                get { return this.value.Value; }
                set { this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this); }
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : P.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<P.SqlExpr, TNode, TBuilder>(factory, ref this.value);
            }
            public void SetValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : P.SqlExpr {
                this.value.SetBuilder(builder, this);
            }
            public MemberProxy<P.SqlExpr> GetValueSlot() {
                return BaseBuilder.CreateMemberProxy(this, new MemberAccessor<P.SqlExpr, Builder>(builder => ref builder.value));
            }
            private Member<P.SqlExpr> width;
            public P.SqlExpr Width {
                get { return this.width.Value; }
                set { this.width.SetValue(value ?? throw new ArgumentNullException("value", "Width value can't be null."), this); }
            }
            public TBuilder GetWidthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : P.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<P.SqlExpr, TNode, TBuilder>(factory, ref this.width);
            }
            public void SetWidthBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : P.SqlExpr {
                this.width.SetBuilder(builder, this);
            }
            public MemberProxy<P.SqlExpr> GetWidthSlot() {
                return BaseBuilder.CreateMemberProxy(this, new MemberAccessor<P.SqlExpr, Builder>(builder => ref builder.width));
            }
            private SequenceBuilder<P.SqlOrderDirection, P.SqlComma> sortBuilder;
            public SequenceBuilder<P.SqlOrderDirection, P.SqlComma> SortBuilder {
                get {
                    // Created on first access from the current sort sequence and cached after
                    // that.
                    return this.sortBuilder ?? (this.sortBuilder = base.CreateSequenceBuilder(this.sort));
                }
            }
            Sequence<P.SqlOrderDirection, P.SqlComma> sort;
            public Sequence<P.SqlOrderDirection, P.SqlComma> Sort {
                get { return this.sort; }
                // Replacing the sequence drops any cached sort builder, so later builds use the
                // new sequence and the next SortBuilder access starts from it.
                set { this.sort = value; base.SetModified(); this.sortBuilder = null; }
            }
            protected override TdMovingFunction BuildImpl() {
                if (((object)this.Origin != null)) {
                    // When a sort builder was requested, its result takes precedence over the
                    // plain sort field. The origin's Copy supplies the punctuators.
                    return this.Origin.Copy(name.GetValue(), value.GetValue(), width.GetValue(), (this.sortBuilder?.Build() ?? this.sort), this.CopyTrackerToken);
                }
                else try {
                        // Without an origin, a new node is emitted together with the builder's
                        // collected comments.
                        return TdEmit.Instance.MovingFunction(name.GetValue(), value.GetValue(), width.GetValue(), (this.sortBuilder?.Build() ?? this.sort), this.Comments);
                    }
                    catch (ArgumentNullException e) {
                        // A null member surfaces from emission as ArgumentNullException and is
                        // turned into the builder's missing-member exception.
                        throw this.GetMissingMemberException(e);
                    }
            }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdMovingFunction, Builder> {
            /// <summary>
            /// Error nodes built by the factory carry no members, only a location or the raw text.
            /// </summary>
            protected override TdMovingFunction CreateErrorNode(ref LocationInfo location) {
                return new TdMovingFunction(ref location);
            }
            protected override TdMovingFunction CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdMovingFunction(text);
            }
            public override Builder CreateBuilder(TdMovingFunction node) {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdMovingFunction, Builder> Factory {
            get {
                // Created on first access and reused after that.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public TdMovingFunction Copy(P.SqlSimpleName name = default(P.SqlSimpleName), P.SqlExpr value = default(P.SqlExpr), P.SqlExpr width = default(P.SqlExpr), Sequence<P.SqlOrderDirection, P.SqlComma> sort = default(Sequence<P.SqlOrderDirection, P.SqlComma>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)) {
            // Each null argument keeps this node's value, and the four punctuators are always
            // taken from this node; for example, Copy(width: w) yields a node with the same Name,
            // Value and Sort and the new width.
            var newNode = TdEmit.Instance.CreateMovingFunction((name ?? this.Name), (this.Lpar), (value ?? this.Value), (this.Comma1), (width ?? this.Width), (this.Comma2), (sort ?? this.Sort), (this.Rpar));
            // Records that the new node was copied from this one, using the given tracker token
            // source.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Every child, including the punctuators and the Sort sequence, is passed through
            // ctx.Apply, and a new node is built from the results.
            return TdEmit.Instance.CreateMovingFunction(ctx.Apply(this.Name), ctx.Apply(this.Lpar), ctx.Apply(this.Value), ctx.Apply(this.Comma1), ctx.Apply(this.Width), ctx.Apply(this.Comma2), ctx.Apply(this.Sort), ctx.Apply(this.Rpar));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services {
            get {
                // Every node of this type reports the same shared TdLanguageServices instance.
                return global::Miberia.T12Data.Sql.Ast.TdLanguageServices.Instance;
            }
        }
    }
}

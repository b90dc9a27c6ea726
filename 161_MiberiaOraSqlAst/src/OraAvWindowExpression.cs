namespace Miberia.Ora.Sql.Ast
{
    using System;
    #region ATTRIBUTES
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    #endregion
    #region USINGS
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    #endregion

    /// <summary>
    /// Represents an analytical window invocation.
    /// </summary>
    /// <seealso cref="OraEmit.CreateAvWindowExpression"/>
    public class OraAvWindowExpression : SqlExpr, IOraAst {

        /// <summary>
        /// The typefull Ast child instance for name "AggregateFunction".
        /// </summary>
        public readonly SqlExpr AggregateFunction;
        /// <summary>
        /// The typefull Ast child instance for name "Over".
        /// </summary>
        public readonly SqlKeyword Over;
        /// <summary>
        /// The typefull Ast child instance for name "Lpar".
        /// </summary>
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// The typefull Ast child instance for name "WindowsClause".
        /// </summary>
        public readonly OraAvWindowClause WindowsClause;
        /// <summary>
        /// The typefull Ast child instance for name "Rpar".
        /// </summary>
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Gets the short name of this node type, without language nor other prefix.
        /// </summary>
        public new const string NodeName = "AvWindowExpression";
        /// <summary>
        /// Call this sctatic field method to trigger this class static constructor.
        /// </summary>
        static readonly Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// Provides operations to build nodes.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// The unique key for this type of node, used as a signature at serialization.
        /// </summary>
        const long uniqueKey = 639276723780043872L;

        /// <summary>
        /// Gets the precedence of this expression.
        /// </summary>
        protected override Precedence Precedence { get { return Precedence.Primary; } }

        /// <summary>
        /// Ensures the member validation, the node does not have nulls as members.
        /// </summary>
        /// <param name="aggregateFunction">The instance to use for the property <see cref="AggregateFunction"/>.</param>
        /// <param name="over">The instance to use for the property <see cref="Over"/>.</param>
        /// <param name="lpar">The instance to use for the property <see cref="Lpar"/>.</param>
        /// <param name="windowsClause">The instance to use for the property <see cref="WindowsClause"/>.</param>
        /// <param name="rpar">The instance to use for the property <see cref="Rpar"/>.</param>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr aggregateFunction, SqlKeyword over, SqlPunctuator lpar, OraAvWindowClause windowsClause, SqlPunctuator rpar) {
            // Checks the members in declaration order and reports only the first null one, so a
            // call with both Over and Rpar null names Over in the exception. It returns true or
            // throws and never returns false, which lets the calling constructors use it inside a
            // conditional expression in their this(...) initializer.
            string nullName;
            if (aggregateFunction == null)
                nullName = "AggregateFunction";
            else if (over == null)
                nullName = "Over";
            else if (lpar == null)
                nullName = "Lpar";
            else if (windowsClause == null)
                nullName = "WindowsClause";
            else if (rpar == null)
                nullName = "Rpar";
            else
                return true;
            // The parameter name passed is the member name, such as "WindowsClause", not the
            // constructor parameter name, so callers see which child of the node was missing.
            throw new ArgumentNullException(nullName, "OraAvWindowExpression must not contain null members.");
        }
        /// <summary>
        /// <c>OraEmit.CreateAvWindowExpression</c> Creates a new node instance and intilizes its properties.
        /// </summary>
        /// <param name="aggregateFunction">The instance to use for the property <see cref="AggregateFunction"/>.</param>
        /// <param name="over">The instance to use for the property <see cref="Over"/>.</param>
        /// <param name="lpar">The instance to use for the property <see cref="Lpar"/>.</param>
        /// <param name="windowsClause">The instance to use for the property <see cref="WindowsClause"/>.</param>
        /// <param name="rpar">The instance to use for the property <see cref="Rpar"/>.</param>
        /// <seealso cref="OraEmit"/>
        [ExcludeFromCodeCoverage]
        internal OraAvWindowExpression(SqlExpr aggregateFunction, SqlKeyword over, SqlPunctuator lpar, OraAvWindowClause windowsClause, SqlPunctuator rpar) : this(MemberValidation(aggregateFunction, over, lpar, windowsClause, rpar) ? aggregateFunction : null, over, lpar, windowsClause, rpar, 0) {}
        /// <summary>
        /// Initializes a new instance of the see cref="Miberia.Ora.Sql.Ast.OraAvWindowExpression"> class.
        /// </summary>
        /// <param name="aggregateFunction">The instance to use for the property <see cref="AggregateFunction"> of this node.</param>
        /// <param name="over">The instance to use for the property <see cref="Over"> of this node.</param>
        /// <param name="lpar">The instance to use for the property <see cref="Lpar"> of this node.</param>
        /// <param name="windowsClause">The instance to use for the property <see cref="WindowsClause"> of this node.</param>
        /// <param name="rpar">The instance to use for the property <see cref="Rpar"> of this node.</param>
        /// <param name="__filler">Parameter ignored.</param>
        [ExcludeFromCodeCoverage]
        protected OraAvWindowExpression(SqlExpr aggregateFunction, SqlKeyword over, SqlPunctuator lpar, OraAvWindowClause windowsClause, SqlPunctuator rpar, int __filler) : base(0) {
            //The static InitToken is referenced at the contructor beginning to ensure
            // the static initializer is called before any use of this class.
            _ = InitToken;
            // These constructors store their arguments without checking them. Validation happens
            // only in the internal constructors that call MemberValidation first, and the
            // deserializer calls this one directly, so it rebuilds whatever the stream holds
            // without null checks.
            this.AggregateFunction = aggregateFunction;
            this.Over = over;
            this.Lpar = lpar;
            this.WindowsClause = windowsClause;
            this.Rpar = rpar;
        }
        /// <summary>
        /// <c>OraEmit.CreateAvWindowExpression</c> Creates a new node instance and intilizes its properties.
        /// </summary>
        /// <param name="aggregateFunction">The instance to use for the property <see cref="AggregateFunction"/>.</param>
        /// <param name="over">The instance to use for the property <see cref="Over"/>.</param>
        /// <param name="lpar">The instance to use for the property <see cref="Lpar"/>.</param>
        /// <param name="windowsClause">The instance to use for the property <see cref="WindowsClause"/>.</param>
        /// <param name="rpar">The instance to use for the property <see cref="Rpar"/>.</param>
        /// <param name="locationInfo">The location info to be used for the node.</param>
        /// <seealso cref="OraEmit"/>
        [ExcludeFromCodeCoverage]
        internal OraAvWindowExpression(SqlExpr aggregateFunction, SqlKeyword over, SqlPunctuator lpar, OraAvWindowClause windowsClause, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(aggregateFunction, over, lpar, windowsClause, rpar) ? aggregateFunction : null, over, lpar, windowsClause, rpar) { }
        /// <summary>
        /// Initializes a new instance of the see cref="Miberia.Ora.Sql.Ast.OraAvWindowExpression"> class.
        /// </summary>
        /// <param name="locationInfo">The location info to use when constructing the node.</param>
        /// <param name="aggregateFunction">The instance to use for the property <see cref="AggregateFunction"> of this node.</param>
        /// <param name="over">The instance to use for the property <see cref="Over"> of this node.</param>
        /// <param name="lpar">The instance to use for the property <see cref="Lpar"> of this node.</param>
        /// <param name="windowsClause">The instance to use for the property <see cref="WindowsClause"> of this node.</param>
        /// <param name="rpar">The instance to use for the property <see cref="Rpar"> of this node.</param>
        [ExcludeFromCodeCoverage]
        protected OraAvWindowExpression(ref LocationInfo locationInfo, SqlExpr aggregateFunction, SqlKeyword over, SqlPunctuator lpar, OraAvWindowClause windowsClause, SqlPunctuator rpar)
            : base(ref locationInfo, false) {
            //The static InitToken is referenced at the contructor beginning to ensure
            // the static initializer is called before any use of this class.
            _ = InitToken;
            // This also stores the arguments without checking them. The internal overload that
            // takes a location validates before chaining here.
            this.AggregateFunction = aggregateFunction;
            this.Over = over;
            this.Lpar = lpar;
            this.WindowsClause = windowsClause;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Constructs a node at the given location, marked as an error node or not.
        /// </summary>
        /// <param name="locationInfo">The location info to use when constructing the node.</param>
        /// <param name="isError">Value to pick the right constructor.</param>
        [ExcludeFromCodeCoverage]
        protected OraAvWindowExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            //The static InitToken is referenced at the contructor beginning to ensure
            // the static initializer is called before any use of this class.
            _ = InitToken;
        }
        /// <summary>
        /// Constructor used for introducing plain atoms as node children.
        /// </summary>
        /// <param name="text">Sequence of nodes (atoms) that form the code of a node.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraAvWindowExpression(Sequence<PlainAtom> text) : base(text) {
            //The static InitToken is referenced at the contructor beginning to ensure
            // the static initializer is called before any use of this class.
            _ = InitToken;
        }
        /// <summary>
        /// This one has no summary, but it always passes true as isError to the base, so it builds
        /// an error node with no children set. NodeFactory uses it for error recovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAvWindowExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            //The static InitToken is referenced at the contructor beginning to ensure
            // the static initializer is called before any use of this class.
            _ = InitToken;
        }
        /// <summary>
        /// Constructs a new node with a single atom.
        /// </summary>
        /// <param name="node">The node to use for creating this instance.</param>
        [ExcludeFromCodeCoverage]
        protected OraAvWindowExpression(PlainAtom node) : base(node) {
            //The static InitToken is referenced at the contructor beginning to ensure
            // the static initializer is called before any use of this class.
            _ = InitToken;
        }

        /// <summary>
        /// Gets the type identifier of this node.
        /// </summary>
        /// <value>The type identifier of this node.</value>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AvWindowExpression; } }

        /// <summary>
        /// Overrides <see cref="Compound.GetSlot"> returning the slot for the requested index: 0 is <c>AggregateFunction</c>, 1 is <c>Over</c>, 2 is <c>Lpar</c>, 3 is <c>WindowsClause</c>, 4 is <c>Rpar</c>.
        /// </summary>
        /// <param name="index">The index of the slot to retrieve.</param>
        /// <returns>The slot for the child node at the specified index.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // The index order must match SlotCount, WriteChildren, CreateObject and the argument
            // order in Replace. Reordering any one of them alone changes how children are walked
            // or deserialized.
            switch (index) {
                case 0: return slot.Fill(this.AggregateFunction);
                case 1: return slot.Fill(this.Over);
                case 2: return slot.Fill(this.Lpar);
                case 3: return slot.Fill(this.WindowsClause);
                case 4: return slot.Fill(this.Rpar);
                // Valid indexes are 0 to 4. Anything outside that range, including negative
                // values, throws instead of returning an empty slot.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets <see cref="Compound.SlotCount"> for the count of nodes on <see cref="Compound.GetSlot">.
        /// </summary>
        /// <value>The node count.</value>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Gets the factory for creating nodes.
        /// </summary>
        /// <value>The factory for creating nodes.</value>
        [ExcludeFromCodeCoverage]
        public static Factory<OraAvWindowExpression, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Creates a copy of the node changing what it is necessary.
        /// </summary>
        /// <param name="aggregateFunction">The instance to use for the property <see cref="AggregateFunction"/>.</param>
        /// <param name="windowsClause">The instance to use for the property <see cref="WindowsClause"/>.</param>
        /// <param name="trackerTokenSource">The token source to use to track the new copy created. By default, a copy doesn't share the token with the ancestor, to indicate to not. Inheriting any changes made onto the original node.</param>
        /// <returns>A newly created instance of OraAvWindowExpression if any of the parameters is not null and has different value than the correspondent member of this instance. Same instance otherwise.</returns>
        [ExcludeFromCodeCoverage]
        public OraAvWindowExpression Copy(SqlExpr aggregateFunction = null, OraAvWindowClause windowsClause = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // Over, Lpar and Rpar are always carried over from this node, so a copy can change
            // only the aggregate function and the window clause. A null argument means keep the
            // current member, so a null can never be passed in to clear one. The call always
            // creates a new node, even when nothing differs.
            OraAvWindowExpression copy = OraEmit.Instance.CreateAvWindowExpression(aggregateFunction ?? this.AggregateFunction, this.Over, this.Lpar, windowsClause ?? this.WindowsClause, this.Rpar);
            // The copy is linked to its source through the tracker only when a token source is
            // given. Without one, changes made later to the original are not carried over to the
            // copy.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Provides the implementation for node replacement.
        /// </summary>
        /// <returns>The new node replacer context.</returns>
        /// <param name="ctx">Replacer context.</param>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Every child, including the punctuation and keyword tokens, goes through the
            // replacer, so a replacement applies to any slot. The result is rebuilt through
            // OraEmit.
            return OraEmit.Instance.CreateAvWindowExpression(
                /* aggregateFunction */ ctx.Apply(this.AggregateFunction),
                /* over */ ctx.Apply(this.Over),
                /* lpar */ ctx.Apply(this.Lpar),
                /* windowsClause */ ctx.Apply(this.WindowsClause),
                /* rpar */ ctx.Apply(this.Rpar));
        }

        /// <summary>
        /// Gets the language services used as context to proccess this node.
        /// </summary>
        /// <value>The language services.</value>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }


        /// <summary>
        /// A factory to create <see cref="Miberia.Ora.Sql.Ast.OraAvWindowExpression"> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraAvWindowExpression, Builder> {
            /// <summary>
            /// Error nodes bypass member validation, so their typed child fields stay null. Code
            /// reading AggregateFunction or other members must handle error nodes.
            /// </summary>
            protected override OraAvWindowExpression CreateErrorNode(ref LocationInfo location) {
                    return new OraAvWindowExpression(ref location);
            }
            protected override OraAvWindowExpression CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraAvWindowExpression(text);
            }
            /// <summary>
            /// Creates a new builder having the specified origin.
            /// </summary>
            /// <param name="node">The origin of the copy.</param>
            /// <returns>The new instance of the <see cref="Builder">.</returns>
            public override Builder CreateBuilder(OraAvWindowExpression node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Implements the serialization for nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAvWindowExpression> {
            /// <summary>
            /// Gets the unique key for this type of node, used as a signature at serialization and as the key when dispatching requests.
            /// </summary>
            /// <value>The unique key for this type of node.</value>
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the children nodes.
            /// </summary>
            /// <param name="node">The node being serialized.</param>
            /// <param name="ctx">Serializer context.</param>
            protected override void WriteChildren(OraAvWindowExpression node, SerializerContext ctx) {
                // The write order is the wire format, and CreateObject reads it back in the same
                // order with positional casts. Any change here needs a matching change there, and
                // the unique key ties stored data to this layout.
                ctx.Write(node.AggregateFunction);
                ctx.Write(node.Over);
                ctx.Write(node.Lpar);
                ctx.Write(node.WindowsClause);
                ctx.Write(node.Rpar);
            }
            /// <summary>
            /// Constructs the object for the node.
            /// </summary>
            /// <param name="ctx">Serializer context.</param>
            /// <returns>The new node object.</returns>
            protected override OraAvWindowExpression CreateObject(SerializerContext ctx) {
                // The casts are hard casts, so a stream written in a different order fails with
                // InvalidCastException. The filler 0 selects the unvalidated constructor.
                return new OraAvWindowExpression((SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (OraAvWindowClause)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The builder for nodes of type <see cref="Miberia.Ora.Sql.Ast.OraAvWindowExpression">.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAvWindowExpression> {
            /// <summary>
            /// The builder tracks only the two members that Copy can change. The keyword and
            /// parentheses are not exposed here and come either from the origin or from OraEmit.
            /// </summary>
            Member<SqlExpr> aggregateFunction;
            Member<OraAvWindowClause> windowsClause;
            /// <summary>
            /// Initializes a new instance of the see cref="BuilderClass"> class.
            /// </summary>
            /// <param name="origin">The origin to use for constructing the instance.</param>
            public Builder(OraAvWindowExpression origin = null) : base(origin) {
                // Seeding from the origin makes a builder with an origin start from the node's
                // current values, so leaving a member unset keeps it unchanged.
                if (origin != null) {
                    this.aggregateFunction.Value = origin.AggregateFunction;
                    this.windowsClause.Value = origin.WindowsClause;
                }
            }
            /// <summary>
            /// Gets the type identifier for the nodes being built.
            /// </summary>
            /// <value>The type identifier.</value>
            public override int TypeId {
                get { return OraConstants.AvWindowExpression; }
            }

            /// <summary>
            /// Gets or sets the <c>AggregateFunction</c>.
            /// </summary>
            public SqlExpr AggregateFunction {
                get { return this.aggregateFunction.Value; }
                // Null is rejected here, so a member can be left unset but never explicitly
                // cleared.
                set { this.aggregateFunction.SetValue(value ?? throw new ArgumentNullException("value", "AggregateFunction value can't be null."), this); }
            }

            /// <summary>
            /// Returns the <c>builder</c> instance for <c>AggregateFunction</c> if any or creates a new one using the provided factory.
            /// </summary>
            /// <param name="factory">The factory to use for creating a new builder if none was assigned before.</param>
            /// <typeparam name="TNode">The type of the node to use for creating the builder.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder to return.</typeparam>
            public TBuilder GetAggregateFunctionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.aggregateFunction);
            }

            /// <summary>
            /// Sets the specified <paramref name="builder"/> as the value for <c>AggregateFunction</c>.
            /// </summary>
            /// <param name="builder">The builder to be used as value for <c>AggregateFunction</c>.</param>
            /// <typeparam name="TNode">The type of the node the builder is constructing.</typeparam>
            public void SetAggregateFunctionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
                this.aggregateFunction.SetBuilder(builder, this);
            }
            /// <summary>
            /// Returns a proxy for the <c>AggregateFunction</c> member. The proxy allows to set any values to this builder without erasing it and keeping inmutability for this node type.
            /// </summary>
            public MemberProxy<SqlExpr> GetAggregateFunctionSlot() {
                // The proxy refers to the field by reference, so writes through it change this
                // builder's own member rather than a copy.
                return CreateMemberProxy(this, (x) => ref x.aggregateFunction);
            }

            /// <summary>
            /// Gets or sets the <c>WindowsClause</c>.
            /// </summary>
            public OraAvWindowClause WindowsClause {
                get { return this.windowsClause.Value; }
                set { this.windowsClause.SetValue(value ?? throw new ArgumentNullException("value", "WindowsClause value can't be null."), this); }
            }

            /// <summary>
            /// Returns the <c>builder</c> instance for <c>WindowsClause</c> if any or creates a new one using the provided factory.
            /// </summary>
            /// <param name="factory">The factory to use for creating a new builder if none was assigned before.</param>
            /// <typeparam name="TNode">The type of the node to use for creating the builder.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder to return.</typeparam>
            public TBuilder GetWindowsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraAvWindowClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.windowsClause);
            }
            /// <summary>
            /// Returns the <c>builder</c> instance for <c>WindowsClause</c> if any or creates a new one using the appropriate factory.
            /// </summary>
            public OraAvWindowClause.Builder GetWindowsClauseBuilder() {
                return this.GetWindowsClauseBuilder(OraAvWindowClause.Factory);
            }

            /// <summary>
            /// Sets the specified <paramref name="builder"/> as the value for <c>WindowsClause</c>.
            /// </summary>
            /// <param name="builder">The builder to be used as value for <c>WindowsClause</c>.</param>
            /// <typeparam name="TNode">The type of the node the builder is constructing.</typeparam>
            public void SetWindowsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraAvWindowClause {
                this.windowsClause.SetBuilder(builder, this);
            }
            /// <summary>
            /// Returns a proxy for the <c>WindowsClause</c> member. The proxy allows to set any values to this builder without erasing it and keeping inmutability for this node type.
            /// </summary>
            public MemberProxy<OraAvWindowClause> GetWindowsClauseSlot() {
                return CreateMemberProxy(this, (x) => ref x.windowsClause);
            }


            /// <summary>
            /// Build the specified instance of <see cref="Miberia.Ora.Sql.Ast.OraAvWindowExpression">.
            /// </summary>
            protected override OraAvWindowExpression BuildImpl() {
                // With an origin, the build goes through Copy, so unset members, which are null
                // here, fall back to the origin's values, and the copy tracker token is passed on.
                // base.Comments are not applied on this path.
                if (base.Origin != null) {
                    return base.Origin.Copy(this.aggregateFunction.GetValue(), this.windowsClause.GetValue(), this.CopyTrackerToken);
                } else try {
                    // Without an origin, OraEmit's AvWindowExpression supplies the rest of the
                    // node, and a member that was never set arrives as null.
                    return OraEmit.Instance.AvWindowExpression(this.aggregateFunction.GetValue(), this.windowsClause.GetValue(), base.Comments);
                } catch (ArgumentNullException nullError) {
                    // Turns the ArgumentNullException raised by a missing member into the
                    // builder's missing-member exception.
                    throw base.GetMissingMemberException(nullError);
                }
            }
        }
    }
}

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
    /// Represents a cursor expression
    /// </summary>
    /// <seealso cref="OraEmit.CreateCursorExpression"/>
    public class OraCursorExpression : SqlExpr, IOraAst {

        /// <summary>
        /// The typefull Ast child instance for name "Cursor".
        /// </summary>
        public readonly SqlKeyword Cursor;
        /// <summary>
        /// The typefull Ast child instance for name "SubQuery".
        /// </summary>
        public readonly SqlSubQuery SubQuery;

        /// <summary>
        /// Gets the short name of this node type, without language nor other prefix.
        /// </summary>
        public new const string NodeName = "CursorExpression";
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
        const long uniqueKey = 639276723780046150L;

        /// <summary>
        /// Gets the precedence of this expression.
        /// </summary>
        protected override Precedence Precedence { get { return Precedence.Primary; } }

        /// <summary>
        /// Ensures the member validation, the node does not have nulls as members.
        /// </summary>
        /// <param name="cursor">The instance to use for the property <see cref="Cursor"/>.</param>
        /// <param name="subQuery">The instance to use for the property <see cref="SubQuery"/>.</param>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword cursor, SqlSubQuery subQuery) {
            // Cursor is checked before SubQuery, so when both are null the exception names only
            // Cursor. The method returns true or throws, and never returns false, so it can sit
            // inside the this(...) initializer of the constructors.
            string nullName;
            if (cursor == null)
                nullName = "Cursor";
            else if (subQuery == null)
                nullName = "SubQuery";
            else
                return true;
            // The exception's parameter name is the member name, "Cursor" or "SubQuery", rather
            // than the constructor parameter name.
            throw new ArgumentNullException(nullName, "OraCursorExpression must not contain null members.");
        }
        /// <summary>
        /// <c>OraEmit.CreateCursorExpression</c> Creates a new node instance and intilizes its properties.
        /// </summary>
        /// <param name="cursor">The instance to use for the property <see cref="Cursor"/>.</param>
        /// <param name="subQuery">The instance to use for the property <see cref="SubQuery"/>.</param>
        /// <seealso cref="OraEmit"/>
        [ExcludeFromCodeCoverage]
        internal OraCursorExpression(SqlKeyword cursor, SqlSubQuery subQuery) : this(MemberValidation(cursor, subQuery) ? cursor : null, subQuery, 0) {}
        /// <summary>
        /// Initializes a new instance of the see cref="Miberia.Ora.Sql.Ast.OraCursorExpression"> class.
        /// </summary>
        /// <param name="cursor">The instance to use for the property <see cref="Cursor"> of this node.</param>
        /// <param name="subQuery">The instance to use for the property <see cref="SubQuery"> of this node.</param>
        /// <param name="__filler">Parameter ignored.</param>
        [ExcludeFromCodeCoverage]
        protected OraCursorExpression(SqlKeyword cursor, SqlSubQuery subQuery, int __filler) : base(0) {
            //The static InitToken is referenced at the contructor beginning to ensure
            // the static initializer is called before any use of this class.
            _ = InitToken;
            // These assignments are not validated. The deserializer reaches this constructor
            // directly through the filler overload.
            this.Cursor = cursor;
            this.SubQuery = subQuery;
        }
        /// <summary>
        /// <c>OraEmit.CreateCursorExpression</c> Creates a new node instance and intilizes its properties.
        /// </summary>
        /// <param name="cursor">The instance to use for the property <see cref="Cursor"/>.</param>
        /// <param name="subQuery">The instance to use for the property <see cref="SubQuery"/>.</param>
        /// <param name="locationInfo">The location info to be used for the node.</param>
        /// <seealso cref="OraEmit"/>
        [ExcludeFromCodeCoverage]
        internal OraCursorExpression(SqlKeyword cursor, SqlSubQuery subQuery, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cursor, subQuery) ? cursor : null, subQuery) { }
        /// <summary>
        /// Initializes a new instance of the see cref="Miberia.Ora.Sql.Ast.OraCursorExpression"> class.
        /// </summary>
        /// <param name="locationInfo">The location info to use when constructing the node.</param>
        /// <param name="cursor">The instance to use for the property <see cref="Cursor"> of this node.</param>
        /// <param name="subQuery">The instance to use for the property <see cref="SubQuery"> of this node.</param>
        [ExcludeFromCodeCoverage]
        protected OraCursorExpression(ref LocationInfo locationInfo, SqlKeyword cursor, SqlSubQuery subQuery)
            : base(ref locationInfo, false) {
            //The static InitToken is referenced at the contructor beginning to ensure
            // the static initializer is called before any use of this class.
            _ = InitToken;
            // This is also unvalidated. Only the internal overload that takes a location checks
            // for nulls before chaining here.
            this.Cursor = cursor;
            this.SubQuery = subQuery;
        }
        /// <summary>
        /// Constructs a node at the given location, marked as an error node or not.
        /// </summary>
        /// <param name="locationInfo">The location info to use when constructing the node.</param>
        /// <param name="isError">Value to pick the right constructor.</param>
        [ExcludeFromCodeCoverage]
        protected OraCursorExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            //The static InitToken is referenced at the contructor beginning to ensure
            // the static initializer is called before any use of this class.
            _ = InitToken;
        }
        /// <summary>
        /// Constructor used for introducing plain atoms as node children.
        /// </summary>
        /// <param name="text">Sequence of nodes (atoms) that form the code of a node.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraCursorExpression(Sequence<PlainAtom> text) : base(text) {
            //The static InitToken is referenced at the contructor beginning to ensure
            // the static initializer is called before any use of this class.
            _ = InitToken;
        }
        /// <summary>
        /// This one always passes true as isError, so it builds an error node with Cursor and
        /// SubQuery left null. NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCursorExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            //The static InitToken is referenced at the contructor beginning to ensure
            // the static initializer is called before any use of this class.
            _ = InitToken;
        }
        /// <summary>
        /// Constructs a new node with a single atom.
        /// </summary>
        /// <param name="node">The node to use for creating this instance.</param>
        [ExcludeFromCodeCoverage]
        protected OraCursorExpression(PlainAtom node) : base(node) {
            //The static InitToken is referenced at the contructor beginning to ensure
            // the static initializer is called before any use of this class.
            _ = InitToken;
        }

        /// <summary>
        /// Gets the type identifier of this node.
        /// </summary>
        /// <value>The type identifier of this node.</value>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.CursorExpression; } }

        /// <summary>
        /// Overrides <see cref="Compound.GetSlot"> returning the slot for the requested index: 0 is <c>Cursor</c>, 1 is <c>SubQuery</c>.
        /// </summary>
        /// <param name="index">The index of the slot to retrieve.</param>
        /// <returns>The slot for the child node at the specified index.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Slot order is 0 for Cursor and 1 for SubQuery. It must match SlotCount, the
            // serializer's write and read order, and Replace.
            switch (index) {
                case 0: return slot.Fill(this.Cursor);
                case 1: return slot.Fill(this.SubQuery);
                // Indexes other than 0 and 1 throw.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets <see cref="Compound.SlotCount"> for the count of nodes on <see cref="Compound.GetSlot">.
        /// </summary>
        /// <value>The node count.</value>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Gets the factory for creating nodes.
        /// </summary>
        /// <value>The factory for creating nodes.</value>
        [ExcludeFromCodeCoverage]
        public static Factory<OraCursorExpression, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Creates a copy of the node changing what it is necessary.
        /// </summary>
        /// <param name="subQuery">The instance to use for the property <see cref="SubQuery"/>.</param>
        /// <param name="trackerTokenSource">The token source to use to track the new copy created. By default, a copy doesn't share the token with the ancestor, to indicate to not. Inheriting any changes made onto the original node.</param>
        /// <returns>A newly created instance of OraCursorExpression if any of the parameters is not null and has different value than the correspondent member of this instance. Same instance otherwise.</returns>
        [ExcludeFromCodeCoverage]
        public OraCursorExpression Copy(SqlSubQuery subQuery = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // The Cursor keyword is always kept from this node. A null subQuery keeps the current
            // one. This instance is returned when nothing changes.
            if (subQuery == null || ReferenceEquals(subQuery, this.SubQuery))
                return this;
            OraCursorExpression copy = OraEmit.Instance.CreateCursorExpression(this.Cursor, subQuery ?? this.SubQuery);
            // The copy is tied to the original's later changes only when a token source is
            // supplied.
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
            // Both children pass through the replacer, including the CURSOR keyword, and the node
            // is rebuilt through OraEmit.
            return OraEmit.Instance.CreateCursorExpression(
                /* cursor */ ctx.Apply(this.Cursor),
                /* subQuery */ ctx.Apply(this.SubQuery));
        }

        /// <summary>
        /// Gets the language services used as context to proccess this node.
        /// </summary>
        /// <value>The language services.</value>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }


        /// <summary>
        /// A factory to create <see cref="Miberia.Ora.Sql.Ast.OraCursorExpression"> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraCursorExpression, Builder> {
            /// <summary>
            /// Error nodes skip member validation, so their Cursor and SubQuery may be null.
            /// </summary>
            protected override OraCursorExpression CreateErrorNode(ref LocationInfo location) {
                    return new OraCursorExpression(ref location);
            }
            protected override OraCursorExpression CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraCursorExpression(text);
            }
            /// <summary>
            /// Creates a new builder having the specified origin.
            /// </summary>
            /// <param name="node">The origin of the copy.</param>
            /// <returns>The new instance of the <see cref="Builder">.</returns>
            public override Builder CreateBuilder(OraCursorExpression node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Implements the serialization for nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCursorExpression> {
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
            protected override void WriteChildren(OraCursorExpression node, SerializerContext ctx) {
                // This order, Cursor then SubQuery, must mirror the positional reads in
                // CreateObject.
                ctx.Write(node.Cursor);
                ctx.Write(node.SubQuery);
            }
            /// <summary>
            /// Constructs the object for the node.
            /// </summary>
            /// <param name="ctx">Serializer context.</param>
            /// <returns>The new node object.</returns>
            protected override OraCursorExpression CreateObject(SerializerContext ctx) {
                // Arguments are evaluated left to right, so the first Read is the keyword. The
                // hard casts fail if the stream order differs. The filler 0 skips validation.
                return new OraCursorExpression((SqlKeyword)ctx.Read(), (SqlSubQuery)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The builder for nodes of type <see cref="Miberia.Ora.Sql.Ast.OraCursorExpression">.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCursorExpression> {
            /// <summary>
            /// Only SubQuery is editable through the builder. The CURSOR keyword comes from the
            /// origin or from OraEmit.
            /// </summary>
            Member<SqlSubQuery> subQuery;
            /// <summary>
            /// Initializes a new instance of the see cref="BuilderClass"> class.
            /// </summary>
            /// <param name="origin">The origin to use for constructing the instance.</param>
            public Builder(OraCursorExpression origin = null) : base(origin) {
                // Seeding from the origin means a member the builder never sets keeps the origin's
                // value.
                if (origin != null) {
                    this.subQuery.Value = origin.SubQuery;
                }
            }
            /// <summary>
            /// Gets the type identifier for the nodes being built.
            /// </summary>
            /// <value>The type identifier.</value>
            public override int TypeId {
                get { return OraConstants.CursorExpression; }
            }

            /// <summary>
            /// Gets or sets the <c>SubQuery</c>.
            /// </summary>
            public SqlSubQuery SubQuery {
                get { return this.subQuery.Value; }
                // Null is rejected, so SubQuery cannot be cleared through this setter.
                set { this.subQuery.SetValue(value ?? throw new ArgumentNullException("value", "SubQuery value can't be null."), this); }
            }

            /// <summary>
            /// Returns the <c>builder</c> instance for <c>SubQuery</c> if any or creates a new one using the provided factory.
            /// </summary>
            /// <param name="factory">The factory to use for creating a new builder if none was assigned before.</param>
            /// <typeparam name="TNode">The type of the node to use for creating the builder.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder to return.</typeparam>
            public TBuilder GetSubQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSubQuery where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.subQuery);
            }

            /// <summary>
            /// Sets the specified <paramref name="builder"/> as the value for <c>SubQuery</c>.
            /// </summary>
            /// <param name="builder">The builder to be used as value for <c>SubQuery</c>.</param>
            /// <typeparam name="TNode">The type of the node the builder is constructing.</typeparam>
            public void SetSubQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSubQuery {
                this.subQuery.SetBuilder(builder, this);
            }
            /// <summary>
            /// Returns a proxy for the <c>SubQuery</c> member. The proxy allows to set any values to this builder without erasing it and keeping inmutability for this node type.
            /// </summary>
            public MemberProxy<SqlSubQuery> GetSubQuerySlot() {
                // The proxy refers to this builder's field by reference.
                return CreateMemberProxy(this, (x) => ref x.subQuery);
            }


            /// <summary>
            /// Build the specified instance of <see cref="Miberia.Ora.Sql.Ast.OraCursorExpression">.
            /// </summary>
            protected override OraCursorExpression BuildImpl() {
                // With an origin, the build copies it, keeping the keyword and falling back to the
                // origin's SubQuery when none was set. Comments are not applied on this path.
                if (base.Origin != null) {
                    return base.Origin.Copy(this.subQuery.GetValue(), this.CopyTrackerToken);
                } else try {
                    // Without an origin, OraEmit's CursorExpression supplies the rest of the node,
                    // and an unset SubQuery arrives as null.
                    return OraEmit.Instance.CursorExpression(this.subQuery.GetValue(), base.Comments);
                } catch (ArgumentNullException nullError) {
                    // Converts the ArgumentNullException for a missing SubQuery into the builder's
                    // missing-member error.
                    throw base.GetMissingMemberException(nullError);
                }
            }
        }
    }
}

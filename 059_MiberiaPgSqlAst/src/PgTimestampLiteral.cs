/*
 * Represents a PostgreSQL timestamp literal as an immutable AST node that adds a time-zone
 * annotation to the keyword and literal held by SqlTimestampLiteral. The internal constructors
 * reject null members, then hand off to protected constructors that only store them; the error
 * constructors build placeholder nodes from a location or from raw text. Copy, Replace and the
 * Builder create new nodes through PgEmit.Instance rather than calling constructors directly. The
 * nested Serializer writes and reads the three children in the same order that GetSlot exposes
 * them, so slot index, serialization order and constructor parameter order must stay aligned.
 */
namespace Miberia.Pg.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// PostgreSQL timestamp literal: <c>TIMESTAMP WITH TIME ZONE '1984-10-12 04:00:00'</c>.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Not applicable for this partial base class.")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Not applicable for this kind of data.")]
    public partial class PgTimestampLiteral
    {
        /// <summary>An optional <c>WITH TIME ZONE</c> / <c>WITHOUT TIME ZONE</c> annotation.</summary>
        [After(nameof(Timestamp))]
        public readonly SqlWithWithoutTimeZone WithWithoutTimeZone;
    }

    /// <summary>
    /// Partial base class: <c>PgTimestampLiteral</c>.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Not applicable for this kind of nested classes.")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "AST already documented.")]
    public partial class PgTimestampLiteral : SqlTimestampLiteral
    {
        /// <summary>Unique name.</summary>
        public const string NodeName = "TimestampLiteral";

        /// <summary>
        /// Returned by the nested Serializer as its Key, which ties serialized data to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723732140060L;

        /// <summary>
        /// Initialising this field reads PgLanguageServices.InitToken. Each constructor touches the
        /// field so that this read has happened before any instance is created.
        /// </summary>
        private static readonly Nil initToken = PgLanguageServices.InitToken;

        /// <summary>
        /// Cached instance behind the Factory property; it stays null until the property is first
        /// read.
        /// </summary>
        private static NodeFactory factory;

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        internal PgTimestampLiteral(
            SqlKeyword timestamp,
            SqlWithWithoutTimeZone withWithoutTimeZone,
            SqlLiteral literal)
            : this(
                MemberValidation(timestamp, withWithoutTimeZone, literal) ? timestamp : null,
                withWithoutTimeZone,
                literal,
                0)
        {
        }

        /// <summary>
        /// Runs inside constructor initializers, where statements cannot be written, so it returns
        /// a bool used in a conditional. It either throws or returns true, which means the ternary
        /// always passes the timestamp keyword through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword timestamp,
            SqlWithWithoutTimeZone withWithoutTimeZone,
            SqlLiteral literal)
        {
            // Checks members in parameter order and reports only the first null one. For example,
            // a non-null timestamp with a null withWithoutTimeZone yields the name
            // WithWithoutTimeZone even if literal is also null.
            string nullParam = timestamp is null ? nameof(Timestamp) :
                               withWithoutTimeZone is null ? nameof(WithWithoutTimeZone) :
                               literal is null ? nameof(Literal) :
                               null;

            if (nullParam != null)
            {
                throw new ArgumentNullException(nullParam, "PgTimestampLiteral must not contain null members.");
            }

            return true;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected PgTimestampLiteral(
            SqlKeyword timestamp,
            SqlWithWithoutTimeZone withWithoutTimeZone,
            SqlLiteral literal,
            int __filler)
            : base(
                  timestamp,
                  literal,
                  0)
        {
            // Discarded read that triggers the static initialisation described at the field. The
            // unused int parameter only separates this constructor from the validated internal one
            // that takes the same three node types. The serializer calls it directly, so values
            // reaching it are not null-checked here.
            _ = initToken;
            // Only the time-zone member is stored here; the keyword and the literal go to the
            // SqlTimestampLiteral constructor.
            this.WithWithoutTimeZone = withWithoutTimeZone;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        internal PgTimestampLiteral(
            SqlKeyword timestamp,
            SqlWithWithoutTimeZone withWithoutTimeZone,
            SqlLiteral literal,
            ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(timestamp, withWithoutTimeZone, literal) ? timestamp : null,
                  withWithoutTimeZone,
                  literal)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected PgTimestampLiteral(
            ref LocationInfo locationInfo,
            SqlKeyword timestamp,
            SqlWithWithoutTimeZone withWithoutTimeZone,
            SqlLiteral literal)
            : base(
                  ref locationInfo,
                  timestamp,
                  literal)
        {
            // Same as the filler constructor, but the source location is also passed to the base.
            _ = initToken;
            this.WithWithoutTimeZone = withWithoutTimeZone;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected PgTimestampLiteral(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
            // Error-node constructor. No members of this class are assigned, so
            // WithWithoutTimeZone stays null on nodes built this way.
            _ = initToken;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected internal PgTimestampLiteral(Sequence<PlainAtom> text)
            : base(text)
        {
            // Builds an error node from raw text; as with the other error constructors,
            // WithWithoutTimeZone is left null.
            _ = initToken;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected internal PgTimestampLiteral(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // Always passes isError true to the base, which makes this the location-based error
            // constructor that NodeFactory.CreateErrorNode uses.
            _ = initToken;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected PgTimestampLiteral(PlainAtom node)
            : base(node)
        {
            // Wraps a single plain atom; no members of this class are set.
            _ = initToken;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.TimestampLiteral;

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Exposes the children in source order: 0 is the TIMESTAMP keyword, 1 is the time-zone
            // annotation and 2 is the literal. This order must match SlotCount and the order used
            // by the serializer.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Timestamp);
                case 1:
                    return slot.Fill(this.WithWithoutTimeZone);
                case 2:
                    return slot.Fill(this.Literal);
                default:
                    // Any index outside 0 to 2 is rejected, so callers must stay below SlotCount.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The AST Factory for type TimestampLiteral.
        /// </summary>
        /// <returns>A factory able to create ast nodes promising a particular targeting language.</returns>
        [ExcludeFromCodeCoverage]
        public static Factory<PgTimestampLiteral, Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and returns the cached one afterwards.
                return PgTimestampLiteral.factory ?? (PgTimestampLiteral.factory = new NodeFactory());
            }
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override SqlLiteralExpr CopyLiteralExpr(SqlLiteral literal, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Routes the base class's literal copy through Copy. The time-zone annotation and the
            // TIMESTAMP keyword of this node are kept, and only the literal changes.
            return this.Copy(literal: literal, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>Copy an instance with the possibility to change any node before the creation of the new instance.</summary>
        /// <param name="withWithoutTimeZone">Optional replacement for the <c>WithWithoutTimeZone</c> node.</param>
        /// <param name="literal">Optional replacement for the <c>Literal</c> node.</param>
        /// <param name="trackerTokenSource">Optional tracker token source used to track <c>Copy</c> call.</param>
        /// <returns>A new instance of the same node type with changes provided as parameters.</returns>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Not applicable for this kind of nested classes.")]
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Producer parameters already documented.", Scope = "member", Target = "Miberia.Pg.Sql.Ast.PgTimestampLiteral.Copy(Miberia.AnsiSql.AST.SqlWithWithoutTimeZone,Miberia.AnsiSql.AST.SqlLiteral,Zenletia.Common.Tools.ICopyTrackerTokenSource)~Miberia.Pg.Sql.Ast.PgTimestampLiteral")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1406:DebugAssertMustProvideMessageText", Justification = "Easier to read with compact asserts.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Considered not necessary for this small nested class.")]
        [SuppressMessage("Naming", "CA1720: Identifier 'item' contains type name", Justification = "Since 'item' could be many things, including a type, it is preferred to other options.")]
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:PropertySummaryDocumentationMustMatchAccessors", Justification = "Documentation properly generated for this property.")]
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Local calls used for easier to read code.", Scope = "member", Target = "Miberia.Pg.Sql.Ast.PgTimestampLiteral.Copy(Miberia.AnsiSql.AST.SqlWithWithoutTimeZone,Miberia.AnsiSql.AST.SqlLiteral,Zenletia.Common.Tools.ICopyTrackerTokenSource)~Miberia.Pg.Sql.Ast.PgTimestampLiteral")]
        [SuppressMessage("Ambiguity", "CA1061: Do not hide base class methods by signature only", Justification = "This type is used as a Factory argument instead of verbose delegates.")]
        [ExcludeFromCodeCoverage]
        public PgTimestampLiteral Copy(SqlWithWithoutTimeZone withWithoutTimeZone = null, SqlLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The TIMESTAMP keyword is always taken from this node. Each other argument falls back
            // to the current member when it is null, so Copy can replace members but never clear
            // them. For example, Copy(literal: x) keeps WithWithoutTimeZone and returns a node
            // whose literal is x.
            PgTimestampLiteral copy = PgEmit.Instance.CreateTimestampLiteral(
                  this.Timestamp,
                  withWithoutTimeZone ?? this.WithWithoutTimeZone,
                  literal == null ? this.Literal : literal);
            // Records the link between this node and its copy through the optional tracker token
            // source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each of the three children in slot order and builds a fresh
            // node from whatever the replacer returns.
            return PgEmit.Instance.CreateTimestampLiteral(
                  ctx.Apply(this.Timestamp),
                  ctx.Apply(this.WithWithoutTimeZone),
                  ctx.Apply(this.Literal));
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            // Every instance reports the same PostgreSQL language services singleton.
            get { return PgLanguageServices.Instance; }
        }

        /// <summary>
        /// Supplies error nodes and builders for the public Factory property; both error paths use
        /// constructors that leave this class's members unset.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Considered not necessary for this small nested class.")]
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgTimestampLiteral, Builder>
        {
            /// <inheritdoc/>
            protected override PgTimestampLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new PgTimestampLiteral(ref location);
            }

            /// <inheritdoc/>
            protected override PgTimestampLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgTimestampLiteral(text);
            }

            /// <inheritdoc/>
            public override Builder CreateBuilder(PgTimestampLiteral node)
            {
                // Builders created here carry the node as their origin, so building them goes
                // through Copy.
                return new Builder(node);
            }
        }

        /// <summary>
        /// Node Serializer.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Considered not necessary for this small nested class.")]
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal partial class Serializer : CompoundSerializer<PgTimestampLiteral>
        {
            /// <inheritdoc/>
            public override long Key => PgTimestampLiteral.uniqueKey;

            /// <summary>
            /// Create a node.
            /// </summary>
            /// <param name="ctx">The seriailization context.</param>
            /// <returns>The node created.</returns>
            // Added: the serializer of the first commit lacks WriteChildren; it writes the members in the
            // order CreateObject reads them.
            protected override void WriteChildren(PgTimestampLiteral node, SerializerContext ctx)
            {
                // Children are written in the same order CreateObject reads them back. Reordering
                // either side would assign each child to the wrong member.
                ctx.Write(node.Timestamp);
                ctx.Write(node.WithWithoutTimeZone);
                ctx.Write(node.Literal);
            }

            protected override PgTimestampLiteral CreateObject(SerializerContext ctx)
            {
                // Calls the filler constructor, which skips MemberValidation, so a null child read
                // from the stream is stored as it is rather than rejected.
                return new PgTimestampLiteral(
                    (SqlKeyword)ctx.Read(),
                    (SqlWithWithoutTimeZone)ctx.Read(),
                    (SqlLiteral)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// An AST Builder.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Considered not necessary for this small nested class.")]
        [ExcludeFromCodeCoverage]
        public partial class Builder : CompoundBuilder<PgTimestampLiteral>
        {
            /// <summary>
            /// Wrapper member that can hold either a finished node or a child builder, which is
            /// what GetBuilder, SetBuilder and the member proxy operate on.
            /// </summary>
            private BaseBuilder.Member<SqlWithWithoutTimeZone> withWithoutTimeZone;
            /// <summary>
            /// Plain field, unlike the time-zone member, so the literal can only be supplied as a
            /// finished node.
            /// </summary>
            private SqlLiteral literal;

            // Added: the builder of the first commit lacks its constructor; it starts from the origin's members.
            public Builder(PgTimestampLiteral origin = null) : base(origin)
            {
                // Without an origin both members start empty. They must be provided before
                // BuildImpl, or the emitter's null check turns into a missing-member error.
                if (origin != null)
                {
                    this.withWithoutTimeZone.Value = origin.WithWithoutTimeZone;
                    this.literal = origin.Literal;
                }
            }

            /// <inheritdoc/>
            public override int TypeId => PgConstants.TimestampLiteral;

            /// <summary>
            /// Gets or sets the WithWithoutTimeZone.
            /// </summary>
            public SqlWithWithoutTimeZone WithWithoutTimeZone
            {
                get { return this.withWithoutTimeZone.Value; }
                // Null is rejected whether or not the builder has an origin.
                set { this.withWithoutTimeZone.SetValue(value ?? throw new ArgumentNullException(nameof(value), "WithWithoutTimeZone value can't be null."), this); }
            }

            /// <summary>
            /// Gets an initialized builder of type TBuilder by <paramref name="factory"/>.
            /// The WithWithoutTimeZone member is initialized if there is no an instance assigned to it.
            /// </summary>
            /// <param name="factory">The TBuilder type factory.</param>
            /// <returns>An Ast builder initialized with no origin.</returns>
            public TBuilder GetWithWithoutTimeZoneBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : SqlWithWithoutTimeZone
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
               // Passes a reference to the member storage to the base GetBuilder, so the created
               // or existing child builder is kept in this builder's field.
               return this.GetBuilder(factory, ref this.withWithoutTimeZone);
            }

            /// <summary>
            /// Assigns an existing builder to the WithWithoutTimeZone member to be fully built later on, if not otherwise provided.
            /// </summary>
            /// <typeparam name="TNode">The node type.</typeparam>
            /// <param name="builder">The builder.</param>
            public void SetWithWithoutTimeZoneBuilder<TNode>(IAstBuilder<TNode> builder)
               where TNode : SqlWithWithoutTimeZone
            {
               // The assigned builder is kept in the member storage instead of a finished value.
               this.withWithoutTimeZone.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets an proxy for the <see cref="WithWithoutTimeZone"/> member to access its value just as a normal member.
            /// </summary>
            /// <returns>A proxy member.</returns>
            [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:PropertySummaryDocumentationMustMatchAccessors", Justification = "Documentation properly generated for this property.")]
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Considered not necessary for this small nested class.")]
            [SuppressMessage("Naming", "CA1720: Identifier 'item' contains type name", Justification = "Since 'item' could be many things, including a type, it is preferred to other options.")]
            [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Local calls used for easier to read code.")]
            [SuppressMessage("Ambiguity", "CA1061: Do not hide base class methods by signature only", Justification = "This type is used as a Factory argument instead of verbose delegates.")]
            public MemberProxy<SqlWithWithoutTimeZone> GetWithWithoutTimeZoneSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's field
                // directly rather than a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, SqlWithWithoutTimeZone>(this, builder => ref builder.withWithoutTimeZone);
            }

            /// <summary>
            /// Gets or sets the Literal.
            /// </summary>
            public SqlLiteral Literal
            {
                get { return this.literal; }
                set
                {
                    // Null is accepted only when there is an origin. BuildImpl then passes null to
                    // Copy, which keeps the origin's literal.
                    if (this.Origin == null && value is null)
                    {
                        throw new ArgumentNullException(nameof(value), "Literal value can't be null.");
                    }

                    this.literal = value;
                    // Marks the builder as changed once the new literal is stored.
                    this.SetModified();
                }
            }

            /// <inheritdoc/>
            protected override PgTimestampLiteral BuildImpl()
            {
                // With an origin, the result is a copy in which any member left null keeps the
                // origin's value, and the copy is tracked with this builder's token.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.withWithoutTimeZone.GetValue(), this.literal, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the node is created from the builder's two members
                        // and its comments; the TIMESTAMP keyword is not taken from the builder.
                        return PgEmit.Instance.TimestampLiteral(this.withWithoutTimeZone.GetValue(), this.literal, this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // A null member reported by the emitter is converted into the builder's
                        // missing-member exception instead of escaping as an
                        // ArgumentNullException.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}

namespace Miberia.BQ.Sql.Ast
{
    #region Using Directives
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    #endregion

    /// <summary>
    /// Class BQAlterTableDropPrimaryKey.
    /// Implements the <see cref="Miberia.AnsiSql.AST.SqlAlterTableAction" />
    /// Implements the <see cref="Miberia.BQ.Sql.Ast.IBQAst" />
    /// </summary>
    /// <seealso cref="Miberia.AnsiSql.AST.SqlAlterTableAction" />
    /// <seealso cref="Miberia.BQ.Sql.Ast.IBQAst" />
    [CategoryAttribute("DDL Content", true, false)]
    [GrammarElementAttribute("ALTER TABLE DROP PRIMARY KEY", true, false)]
    public class BQAlterTableDropPrimaryKey : SqlAlterTableAction, IBQAst
    {
        /// <summary>
        /// The drop
        /// </summary>
        public readonly SqlKeyword Drop;
        /// <summary>
        /// The primary
        /// </summary>
        public readonly SqlKeyword Primary;
        /// <summary>
        /// The key
        /// </summary>
        public readonly SqlKeyword Key;
        /// <summary>
        /// The if not exists
        /// </summary>
        public readonly Option<SqlIfNotExists> IfNotExists;
        /// <summary>
        /// The node name
        /// </summary>
        public const string NodeName = "AlterTableDropPrimaryKey";
        /// <summary>
        /// Cached copy of the language-wide init token. Every constructor reads it, so
        /// BQLanguageServices has been initialized before any node of this type exists.
        /// </summary>
        static readonly Nil InitToken;

        /// <summary>
        /// The static constructor copies the token from BQLanguageServices, which makes that type
        /// initialize before this one finishes its own initialization.
        /// </summary>
        static BQAlterTableDropPrimaryKey()
        {
            InitToken = BQLanguageServices.InitToken;
        }

        #region AST implementation

        #region AST Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BQAlterTableDropPrimaryKey"/> class.
        /// </summary>
        /// <param name="drop">The drop.</param>
        /// <param name="primary">The primary.</param>
        /// <param name="key">The key.</param>
        /// <param name="ifNotExists">The if not exists.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        [ExcludeFromCodeCoverage]
        internal BQAlterTableDropPrimaryKey(SqlKeyword drop, SqlKeyword primary, SqlKeyword key, Option<SqlIfNotExists> ifNotExists)
            : this(MemberValidation(drop, primary, key) ? drop : null, primary, key, ifNotExists, 0)
        {/*Empty*/}

        /// <summary>
        /// Members the validation.
        /// </summary>
        /// <param name="drop">The drop.</param>
        /// <param name="primary">The primary.</param>
        /// <param name="key">The key.</param>
        /// <returns>bool.</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword primary, SqlKeyword key)
        {
            // Checks the members in declaration order and reports only the first null one. If both
            // Drop and Key are null, the exception names "Drop".
            string param = drop == null ? "Drop" : primary == null ? "Primary" : key == null ? "Key" : null;
            // A non-null name means a required keyword is missing. The optional IfNotExists is
            // never checked here.
            if (param != null)
                throw new ArgumentNullException(paramName: param, message: "BQAlterTableDropPrimaryKey must not contain null members.");
            // This either returns true or throws, so callers can use it in a constructor
            // initializer as "MemberValidation(...) ? drop : null". The null branch is never
            // taken.
            return true;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="BQAlterTableDropPrimaryKey"/> class from being created.
        /// </summary>
        /// <param name="drop">The drop.</param>
        /// <param name="primary">The primary.</param>
        /// <param name="key">The key.</param>
        /// <param name="ifNotExists">The if not exists.</param>
        /// <param name="__filler">The filler.</param>
        [ExcludeFromCodeCoverage]
        protected BQAlterTableDropPrimaryKey(SqlKeyword drop, SqlKeyword primary, SqlKeyword key, Option<SqlIfNotExists> ifNotExists, int __filler)
                : base(0)
        {
            // Discarded read of the static token. It ties construction to the language-services
            // initialization described on the field.
            _ = InitToken;
            // No null check here. This constructor trusts its arguments, and the deserializer
            // relies on that. Public entry points validate first through MemberValidation.
            this.Drop = drop;
            this.Primary = primary;
            this.Key = key;
            this.IfNotExists = ifNotExists;
        }
        #endregion // AST Constructor

        #region AST Internal Factory

        /// <summary>
        /// Initializes a new instance of the <see cref="BQAlterTableDropPrimaryKey"/> class.
        /// </summary>
        /// <param name="drop">The drop.</param>
        /// <param name="primary">The primary.</param>
        /// <param name="key">The key.</param>
        /// <param name="ifNotExists">The if not exists.</param>
        /// <param name="locationInfo">The location information.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        [ExcludeFromCodeCoverage]
        internal BQAlterTableDropPrimaryKey(SqlKeyword drop, SqlKeyword primary, SqlKeyword key, Option<SqlIfNotExists> ifNotExists, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, primary, key) ? drop : null, primary, key, ifNotExists)
        {/*Empty*/}


        /// <summary>
        /// Prevents a default instance of the <see cref="BQAlterTableDropPrimaryKey"/> class from being created.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="drop">The drop.</param>
        /// <param name="primary">The primary.</param>
        /// <param name="key">The key.</param>
        /// <param name="ifNotExists">The if not exists.</param>
        [ExcludeFromCodeCoverage]
        protected BQAlterTableDropPrimaryKey(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword primary, SqlKeyword key, Option<SqlIfNotExists> ifNotExists)
                : base(ref locationInfo, false)
        {
            // Same discarded token read as in the other constructors. Keep it in every constructor
            // so no construction path skips it.
            _ = InitToken;
            // Arguments were already validated by the internal overload that chains here with the
            // location info.
            this.Drop = drop;
            this.Primary = primary;
            this.Key = key;
            this.IfNotExists = ifNotExists;
        }
        #endregion // AST Internal Factory

        #region AST Error
        /// <summary>
        /// Prevents a default instance of the <see cref="BQAlterTableDropPrimaryKey"/> class from being created.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="isError">if set to <c>true</c> [is error].</param>
        [ExcludeFromCodeCoverage]
        protected BQAlterTableDropPrimaryKey(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError) { _ = InitToken; }
        #endregion // AST Error

        #region AST Other Error
        /// <summary>
        /// Initializes a new instance of the <see cref="BQAlterTableDropPrimaryKey"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        [ExcludeFromCodeCoverage]
        protected internal BQAlterTableDropPrimaryKey(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        /// <summary>
        /// Initializes a new instance of the <see cref="BQAlterTableDropPrimaryKey"/> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        [ExcludeFromCodeCoverage]
        protected internal BQAlterTableDropPrimaryKey(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        /// <summary>
        /// Initializes a new instance of the <see cref="BQAlterTableDropPrimaryKey"/> class.
        /// </summary>
        /// <param name="node">The node.</param>
        [ExcludeFromCodeCoverage]
        protected BQAlterTableDropPrimaryKey(PlainAtom node) : base(node) { _ = InitToken; }
        #endregion // AST Other Error

        /// <summary>
        /// Gets the ast type.
        /// </summary>
        /// <value>The type of the ast.</value>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return BQConstants.AlterTableDropPrimaryKey; } }

        /// <summary>
        /// Gets the slot.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="slot">The slot.</param>
        /// <returns>int.</returns>
        /// <exception cref="System.ArgumentException">Index out of bounds</exception>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow declaration order: Drop, Primary, Key, IfNotExists. They must
            // stay in step with SlotCount and with the order of the Copy and Replace arguments.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Drop);
                case 1:
                    return slot.Fill(this.Primary);
                case 2:
                    return slot.Fill(this.Key);
                case 3:
                    // The optional child fills the slot through Option, so an absent IfNotExists
                    // still occupies index 3.
                    return this.IfNotExists.Fill(ref slot);
            }
            // Any index outside 0..3 throws. Callers must stay below SlotCount.
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Gets the slot count.
        /// </summary>
        /// <value>The slot count.</value>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        #region Factory

        /// <summary>
        /// Created lazily by the Factory property on first access.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Gets the factory.
        /// </summary>
        /// <value>The factory.</value>
        [ExcludeFromCodeCoverage]
        public static Factory<BQAlterTableDropPrimaryKey, Builder> Factory
        {
            // The first call creates the factory and later calls reuse it.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<BQAlterTableDropPrimaryKey, Builder>
        {
            /// <summary>
            /// Creates the error node.
            /// </summary>
            /// <param name="location">The location.</param>
            /// <returns>BQAlterTableDropPrimaryKey.</returns>
            [ExcludeFromCodeCoverage]
            protected override BQAlterTableDropPrimaryKey CreateErrorNode(ref LocationInfo location)
            {
                // Error node built from a location only. It has no keyword members, so Drop,
                // Primary and Key stay null.
                return new BQAlterTableDropPrimaryKey(ref location);
            }
            /// <summary>
            /// Creates the error node.
            /// </summary>
            /// <param name="text">The text.</param>
            /// <returns>BQAlterTableDropPrimaryKey.</returns>
            [ExcludeFromCodeCoverage]
            protected override BQAlterTableDropPrimaryKey CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Error node built from raw atoms. Its keyword members stay null as well.
                return new BQAlterTableDropPrimaryKey(text);
            }
            /// <summary>
            /// Returns a builder seeded from the given node, so edits start from that node's
            /// current members.
            /// </summary>
            public override Builder CreateBuilder(BQAlterTableDropPrimaryKey node)
            {
                return new Builder(node);
            }
        }


        /// <summary>
        /// The serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<BQAlterTableDropPrimaryKey>
        {
            /// <summary>
            /// Gets the key.
            /// </summary>
            /// <value>The key.</value>
            [ExcludeFromCodeCoverage]
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children.
            /// </summary>
            /// <param name="node">The node.</param>
            /// <param name="ctx">The CTX.</param>
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(BQAlterTableDropPrimaryKey node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject: Drop, Primary,
                // Key, then the optional IfNotExists.
                ctx.Write(node.Drop);
                ctx.Write(node.Primary);
                ctx.Write(node.Key);
                // The Option writes itself, including whether a value is present, so the reader
                // can restore an absent value.
                node.IfNotExists.Serialize(ctx);
            }
            [ExcludeFromCodeCoverage]
            protected override BQAlterTableDropPrimaryKey CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor with the filler argument, so deserialized nodes
                // skip the null check on the three keywords.
                return new BQAlterTableDropPrimaryKey(
                       (SqlKeyword)ctx.Read(),
                       (SqlKeyword)ctx.Read(),
                       (SqlKeyword)ctx.Read(),
                       Option<SqlIfNotExists>.Read(ctx),
                       0);
            }
        }
        /// <summary>
        /// Identifies this node type to the serializer infrastructure. It must differ from the key
        /// of every other exported serializer.
        /// </summary>
        const long uniqueKey = 639276723729939493L;

        /// <summary>
        /// Class Builder.
        /// Implements the <see cref="Zenletia.Common.AST.CompoundBuilder&lt;Miberia.BQ.Sql.Ast.BQAlterTableDropPrimaryKey&gt;" />
        /// </summary>
        /// <seealso cref="Zenletia.Common.AST.CompoundBuilder&lt;Miberia.BQ.Sql.Ast.BQAlterTableDropPrimaryKey&gt;" />
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQAlterTableDropPrimaryKey>
        {
            #region AST Builder constructor

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <param name="origin">The origin.</param>
            [ExcludeFromCodeCoverage]
            public Builder(BQAlterTableDropPrimaryKey origin = null) : base(origin)
            {
                // A builder with no origin starts empty, and BuildImpl then emits a fresh node.
                if (origin != null)
                {
                    // Only the optional member is editable. The three keywords are fixed, so they
                    // are not copied into the builder.
                    if (origin.IfNotExists.HasValue) this.ifNotExists.Value = origin.IfNotExists.Value;
                }
            }
            #endregion // AST Builder constructor

            /// <summary>
            /// Reports the same type id as the node's AstType, so builders and nodes of this kind
            /// match up.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get
                {
                    return BQConstants.AlterTableDropPrimaryKey;
                }
            }

            /// <summary>
            /// Holds either a plain value or a nested builder for the IfNotExists child.
            /// </summary>
            Member<SqlIfNotExists> ifNotExists;
            /// <summary>
            /// Gets or sets the if not exists.
            /// </summary>
            /// <value>The if not exists.</value>
            [ExcludeFromCodeCoverage]
            public SqlIfNotExists IfNotExists
            {
                get
                {
                    return this.ifNotExists.Value;
                }
                set
                {
                    // Passing this builder as owner lets the member record the change against it.
                    this.ifNotExists.SetValue(value, this);
                }
            }
            /// <summary>
            /// Gets the if not exists builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the t node.</typeparam>
            /// <typeparam name="TBuilder">The type of the t builder.</typeparam>
            /// <param name="factory">The factory.</param>
            /// <returns>TBuilder.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for IfNotExists, creating it through the factory if
                // none exists yet.
                return GetBuilder(factory, ref ifNotExists);
            }
            /// <summary>
            /// Sets the if not exists builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the t node.</typeparam>
            /// <param name="builder">The builder.</param>
            [ExcludeFromCodeCoverage]
            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {

                // Installs a nested builder. BuildImpl prefers that builder's result over the
                // plain value.
                this.ifNotExists.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets the if not exists slot.
            /// </summary>
            /// <returns>MemberProxy&lt;SqlIfNotExists&gt;.</returns>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
            {
                // The accessor is created once and shared by all builders of this type. It returns
                // the field by reference so the proxy can edit it in place.
                return CreateMemberProxy(this, get_ifNotExists ?? (get_ifNotExists =
                       new MemberAccessor<SqlIfNotExists, Builder>(b => ref b.ifNotExists)));
            }
            /// <summary>
            /// Lazily filled cache for GetIfNotExistsSlot.
            /// </summary>
            static MemberAccessor<SqlIfNotExists, Builder> get_ifNotExists;

            #region Build
            /// <summary>
            /// Called when [build].
            /// </summary>
            /// <returns>BQAlterTableDropPrimaryKey.</returns>
            protected override BQAlterTableDropPrimaryKey BuildImpl()
            {
                // With an origin, the result is a copy of it. Its keywords are kept and only
                // IfNotExists is replaced.
                if (this.Origin != null)
                {
                    // A nested builder wins over the stored value. The result is always wrapped in
                    // an explicit Option, so Copy treats it as given and uses it, even when it is
                    // empty.
                    return this.Origin.Copy(
                            ifNotExists: Option.New(this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value),
                            trackerTokenSource: this.CopyTrackerToken);
                }
                // Without an origin, a new node is emitted with default keywords and the builder's
                // comments.
                try
                {
                    return BQEmit.Instance.AlterTableDropPrimaryKey(
                            ifNotExists: this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value,
                            comments: this.Comments);
                }
                catch (ArgumentNullException anex)
                {
                    // Converts a null-member failure into this builder's missing-member error.
                    throw this.GetMissingMemberException(anex);
                }
            }
            #endregion // Build
        }
        #endregion // Factory

        /// <summary>
        /// Gets the Bigquery services.
        /// </summary>
        /// <value>The services.</value>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return BQLanguageServices.Instance; } }

        #endregion // AST implementation

        #region System.Object overrides

        #region Copy

        /// <summary>
        /// Copies this node and all its descendant using the given token source.
        /// </summary>
        /// <param name="ifNotExists">Represents the child node at index 3.</param>
        /// <param name="trackerTokenSource">A custom token source that could be used to track
        /// the semantic actions executed over this copy.</param>
        /// <returns>The new copy of this tree.</returns>
        [ExcludeFromCodeCoverage]
        public BQAlterTableDropPrimaryKey Copy(
            Option<SqlIfNotExists>? ifNotExists = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null nullable Option means the argument was not given, so the current IfNotExists
            // is kept. A given but empty Option removes it.
            var copy = BQEmit.Instance.CreateAlterTableDropPrimaryKey(this.Drop, this.Primary, this.Key, ifNotExists.HasValue ? ifNotExists.Value : this.IfNotExists);
            // Records the copy against the tracker token source, so semantic actions on the copy
            // can be traced back to this node.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion // Copy
        #region Replace
        /// <summary>
        /// Create a new node with replacements applied.
        /// </summary>
        /// <param name="ctx">The CTX.</param>
        /// <returns>Compound.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, so a replacement anywhere below is
            // picked up. Named arguments keep the child order explicit.
            return BQEmit.Instance.CreateAlterTableDropPrimaryKey(
                      drop: ctx.Apply(this.Drop),
                    primary: ctx.Apply(this.Primary),
                        key: ctx.Apply(this.Key),
               ifNotExists: ctx.Apply(this.IfNotExists));
        }
        #endregion

        #endregion
    }
}

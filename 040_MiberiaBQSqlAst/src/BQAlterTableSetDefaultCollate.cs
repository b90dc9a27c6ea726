namespace Miberia.BQ.Sql.Ast
{
    #region Using Directives
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    #endregion

    /// <summary>
    /// Class BQAlterTableSetDefaultCollate.
    /// Implements the <see cref="Miberia.AnsiSql.AST.SqlAlterTableAction" />
    /// Implements the <see cref="Miberia.BQ.Sql.Ast.IBQAst" />
    /// </summary>
    /// <seealso cref="Miberia.AnsiSql.AST.SqlAlterTableAction" />
    /// <seealso cref="Miberia.BQ.Sql.Ast.IBQAst" />
    public class BQAlterTableSetDefaultCollate : SqlAlterTableAction, IBQAst
    {
        /// <summary>
        /// The set
        /// </summary>
        public readonly SqlKeyword Set;
        /// <summary>
        /// The default collate
        /// </summary>
        public readonly BQDefaultCollate DefaultCollate;
        /// <summary>
        /// The node name
        /// </summary>
        public const string NodeName = "AlterTableSetDefaultCollate";
        /// <summary>
        /// Cached copy of the language-wide init token. Every constructor reads it, so
        /// BQLanguageServices has been initialized before any node of this type exists.
        /// </summary>
        static readonly Nil InitToken;

        /// <summary>
        /// Copies the token from BQLanguageServices, which makes that type initialize before this
        /// one finishes its own initialization.
        /// </summary>
        static BQAlterTableSetDefaultCollate()
        {
            InitToken = BQLanguageServices.InitToken;
        }

        #region AST implementation

        #region AST Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BQAlterTableSetDefaultCollate"/> class.
        /// </summary>
        /// <param name="set">The set.</param>
        /// <param name="defaultCollate">The default collate.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        [ExcludeFromCodeCoverage]
        internal BQAlterTableSetDefaultCollate(SqlKeyword set, BQDefaultCollate defaultCollate)
            : this(MemberValidation(set, defaultCollate) ? set : null, defaultCollate, 0)
        {/*Empty*/}

        /// <summary>
        /// Members the validation.
        /// </summary>
        /// <param name="set">The set.</param>
        /// <param name="defaultCollate">The default collate.</param>
        /// <returns>bool.</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword set, BQDefaultCollate defaultCollate)
        {
            // Set is checked before DefaultCollate, and only the first null member is named. Both
            // members are required.
            string param = set == null ? "Set" : defaultCollate == null ? "DefaultCollate" : null;
            // A non-null name means a required member is missing, and construction stops with
            // ArgumentNullException.
            if (param != null)
                throw new ArgumentNullException(paramName: param, message: "BQAlterTableSetDefaultCollate must not contain null members.");
            // This either returns true or throws, so the "? set : null" in the constructor
            // initializers never yields null.
            return true;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="BQAlterTableSetDefaultCollate"/> class from being created.
        /// </summary>
        /// <param name="set">The set.</param>
        /// <param name="defaultCollate">The default collate.</param>
        /// <param name="__filler">The filler.</param>
        [ExcludeFromCodeCoverage]
        protected BQAlterTableSetDefaultCollate(SqlKeyword set, BQDefaultCollate defaultCollate, int __filler)
                : base(0)
        {
            // Discarded token read, kept in every constructor so no construction path skips it.
            _ = InitToken;
            // No null check here. This constructor trusts its arguments, and the deserializer
            // relies on that.
            this.Set = set;
            this.DefaultCollate = defaultCollate;
        }

        #endregion // AST Constructor

        #region AST Internal Factory

        /// <summary>
        /// Initializes a new instance of the <see cref="BQAlterTableSetDefaultCollate"/> class.
        /// </summary>
        /// <param name="set">The set.</param>
        /// <param name="defaultCollate">The default collate.</param>
        /// <param name="locationInfo">The location information.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        [ExcludeFromCodeCoverage]
        internal BQAlterTableSetDefaultCollate(SqlKeyword set, BQDefaultCollate defaultCollate, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(set, defaultCollate) ? set : null, defaultCollate)
        {/*Empty*/}


        /// <summary>
        /// Prevents a default instance of the <see cref="BQAlterTableSetDefaultCollate"/> class from being created.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="set">The set.</param>
        /// <param name="defaultCollate">The default collate.</param>
        [ExcludeFromCodeCoverage]
        protected BQAlterTableSetDefaultCollate(ref LocationInfo locationInfo, SqlKeyword set, BQDefaultCollate defaultCollate)
                : base(ref locationInfo, false)
        {
            // Arguments were already validated by the internal overload that chains here with the
            // location info.
            _ = InitToken;
            this.Set = set;
            this.DefaultCollate = defaultCollate;
        }

        #endregion // AST Internal Factory

        #region AST Error
        /// <summary>
        /// Prevents a default instance of the <see cref="BQAlterTableSetDefaultCollate"/> class from being created.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="isError">if set to <c>true</c> [is error].</param>
        [ExcludeFromCodeCoverage]
        protected BQAlterTableSetDefaultCollate(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError) { _ = InitToken; }
        #endregion // AST Error

        #region AST Other Error
        /// <summary>
        /// Initializes a new instance of the <see cref="BQAlterTableSetDefaultCollate"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        [ExcludeFromCodeCoverage]
        protected internal BQAlterTableSetDefaultCollate(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        /// <summary>
        /// Initializes a new instance of the <see cref="BQAlterTableSetDefaultCollate"/> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        [ExcludeFromCodeCoverage]
        protected internal BQAlterTableSetDefaultCollate(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        /// <summary>
        /// Initializes a new instance of the <see cref="BQAlterTableSetDefaultCollate"/> class.
        /// </summary>
        /// <param name="node">The node.</param>
        [ExcludeFromCodeCoverage]
        protected BQAlterTableSetDefaultCollate(PlainAtom node) : base(node) { _ = InitToken; }
        #endregion // AST Other Error

        /// <summary>
        /// Gets the ast type.
        /// </summary>
        /// <value>The type of the ast.</value>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return BQConstants.AlterTableSetDefaultCollate; } }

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
            // Slot 0 is Set and slot 1 is DefaultCollate. This order must match SlotCount, the
            // serializer order and the Copy and Replace arguments.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Set);
                case 1:
                    return slot.Fill(this.DefaultCollate);
            }
            // Any index other than 0 or 1 throws. Callers must stay below SlotCount.
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Gets the slot count.
        /// </summary>
        /// <value>The slot count.</value>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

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
        public static Factory<BQAlterTableSetDefaultCollate, Builder> Factory
        {
            // The first call creates the factory and later calls reuse it.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<BQAlterTableSetDefaultCollate, Builder>
        {
            /// <summary>
            /// Creates the error node.
            /// </summary>
            /// <param name="location">The location.</param>
            /// <returns>BQAlterTableSetDefaultCollate.</returns>
            [ExcludeFromCodeCoverage]
            protected override BQAlterTableSetDefaultCollate CreateErrorNode(ref LocationInfo location)
            {
                // Error node built from a location only. Its Set and DefaultCollate stay null.
                return new BQAlterTableSetDefaultCollate(ref location);
            }
            /// <summary>
            /// Creates the error node.
            /// </summary>
            /// <param name="text">The text.</param>
            /// <returns>BQAlterTableSetDefaultCollate.</returns>
            [ExcludeFromCodeCoverage]
            protected override BQAlterTableSetDefaultCollate CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Error node built from raw atoms. Its members stay null as well.
                return new BQAlterTableSetDefaultCollate(text);
            }
            /// <summary>
            /// Returns a builder seeded from the given node, so edits start from its current
            /// DefaultCollate.
            /// </summary>
            public override Builder CreateBuilder(BQAlterTableSetDefaultCollate node)
            {
                return new Builder(node);
            }
        }


        /// <summary>
        /// The serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<BQAlterTableSetDefaultCollate>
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
            protected override void WriteChildren(BQAlterTableSetDefaultCollate node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: Set, then
                // DefaultCollate.
                ctx.Write(node.Set);
                ctx.Write(node.DefaultCollate);
            }
            [ExcludeFromCodeCoverage]
            protected override BQAlterTableSetDefaultCollate CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor with the filler argument, so deserialized nodes
                // skip the null check.
                return new BQAlterTableSetDefaultCollate(
                       (SqlKeyword)ctx.Read(),
                       (BQDefaultCollate)ctx.Read(),
                       0);
            }
        }
        /// <summary>
        /// Identifies this node type to the serializer infrastructure. It must differ from the key
        /// of every other exported serializer.
        /// </summary>
        const long uniqueKey = 639276723729942289L;

        /// <summary>
        /// Class Builder.
        /// Implements the <see cref="Zenletia.Common.AST.CompoundBuilder&lt;Miberia.BQ.Sql.Ast.BQAlterTableSetDefaultCollate&gt;" />
        /// </summary>
        /// <seealso cref="Zenletia.Common.AST.CompoundBuilder&lt;Miberia.BQ.Sql.Ast.BQAlterTableSetDefaultCollate&gt;" />
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQAlterTableSetDefaultCollate>
        {
            #region AST Builder constructor

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <param name="origin">The origin.</param>
            [ExcludeFromCodeCoverage]
            public Builder(BQAlterTableSetDefaultCollate origin = null) : base(origin)
            {
                // A builder with no origin starts empty. Building it then needs DefaultCollate to
                // be supplied.
                if (origin != null)
                {
                    // The required child is always copied. Set is fixed and not editable through
                    // the builder.
                    this.defaultCollate.Value = origin.DefaultCollate;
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
                    return BQConstants.AlterTableSetDefaultCollate;
                }
            }

            /// <summary>
            /// Holds either a plain value or a nested builder for the required DefaultCollate
            /// child.
            /// </summary>
            Member<BQDefaultCollate> defaultCollate;
            /// <summary>
            /// Gets or sets the default collate.
            /// </summary>
            /// <value>The default collate.</value>
            /// <exception cref="System.ArgumentNullException">DefaultCollate</exception>
            [ExcludeFromCodeCoverage]
            public BQDefaultCollate DefaultCollate
            {
                get
                {
                    return this.defaultCollate.Value;
                }
                set
                {
                    // Null is rejected at once, because DefaultCollate is required and no option
                    // wrapper represents its absence.
                    this.defaultCollate.SetValue(value
                     ?? throw new ArgumentNullException("value", "DefaultCollate value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets the default collate builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the t node.</typeparam>
            /// <typeparam name="TBuilder">The type of the t builder.</typeparam>
            /// <param name="factory">The factory.</param>
            /// <returns>TBuilder.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetDefaultCollateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : BQDefaultCollate where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for DefaultCollate, creating it through the given
                // factory if none exists yet.
                return GetBuilder(factory, ref defaultCollate);
            }

            /// <summary>
            /// Convenience overload that uses BQDefaultCollate's own factory and builder type.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public BQDefaultCollate.Builder GetDefaultCollateBuilder()
            {
                return GetDefaultCollateBuilder(BQDefaultCollate.Factory);
            }

            /// <summary>
            /// Sets the default collate builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the t node.</typeparam>
            /// <param name="builder">The builder.</param>
            [ExcludeFromCodeCoverage]
            public void SetDefaultCollateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : BQDefaultCollate
            {

                // Installs a nested builder. BuildImpl prefers that builder's result over the
                // plain value.
                this.defaultCollate.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets the default collate slot.
            /// </summary>
            /// <returns>MemberProxy&lt;BQDefaultCollate&gt;.</returns>
            [ExcludeFromCodeCoverage]
            public MemberProxy<BQDefaultCollate> GetDefaultCollateSlot()
            {
                // The accessor is created once and shared by all builders of this type. It returns
                // the field by reference so the proxy can edit it in place.
                return CreateMemberProxy(this, get_defaultCollate ?? (get_defaultCollate =
                       new MemberAccessor<BQDefaultCollate, Builder>(b => ref b.defaultCollate)));
            }
            /// <summary>
            /// Lazily filled cache for GetDefaultCollateSlot.
            /// </summary>
            static MemberAccessor<BQDefaultCollate, Builder> get_defaultCollate;

            #region Build
            /// <summary>
            /// Called when [build].
            /// </summary>
            /// <returns>BQAlterTableSetDefaultCollate.</returns>
            protected override BQAlterTableSetDefaultCollate BuildImpl()
            {
                // With an origin, the result is a copy that keeps Set and replaces only
                // DefaultCollate.
                if (this.Origin != null)
                {
                    // If both the nested builder and the value are null, Copy falls back to the
                    // origin's DefaultCollate.
                    return this.Origin.Copy(
                            defaultCollate: this.defaultCollate.Builder?.Build() ?? this.defaultCollate.Value,
                            trackerTokenSource: this.CopyTrackerToken);
                }
                // Without an origin, a new node is emitted with a default Set keyword and the
                // builder's comments.
                try
                {
                    return BQEmit.Instance.AlterTableSetDefaultCollate(
                            defaultCollate: this.defaultCollate.Builder?.Build() ?? this.defaultCollate.Value,
                            comments: this.Comments);
                }
                catch (ArgumentNullException anex)
                {
                    // A missing DefaultCollate surfaces as this builder's missing-member error
                    // instead of a bare ArgumentNullException.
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
        /// <param name="defaultCollate">Represents the child node at index 1.</param>
        /// <param name="trackerTokenSource">A custom token source that could be used to track
        /// the semantic actions executed over this copy.</param>
        /// <returns>The new copy of this tree.</returns>
        [ExcludeFromCodeCoverage]
        public BQAlterTableSetDefaultCollate Copy(
            BQDefaultCollate defaultCollate = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null means keep the current DefaultCollate. Because of this, Copy can replace the
            // child but never remove it.
            var copy = BQEmit.Instance.CreateAlterTableSetDefaultCollate(this.Set, defaultCollate ?? this.DefaultCollate);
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
            // Both children go through the replacer context, so replacements anywhere below are
            // picked up.
            return BQEmit.Instance.CreateAlterTableSetDefaultCollate(
              set: ctx.Apply(this.Set),
          defaultCollate: ctx.Apply(this.DefaultCollate));
        }
        #endregion

        #endregion
    }
}

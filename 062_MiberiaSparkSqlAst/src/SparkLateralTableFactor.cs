namespace Miberia.Spark.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Represents a LateralTableFactor node. 
    /// This node is considered immutable, therefore no internal state can be modified or perceived to be modified.
    /// This node provides its children through the <see cref="P:Zenletia.Common.AST.Compound.Children"/> container.
    /// Instances of this class can be obtained through the corresponding factory.
    /// </summary>
    public class SparkLateralTableFactor : SqlTableFactor, ISqlTableReference
    {
        /// <summary>
        /// Gets the node that represents this element's Lateral.
        /// </summary>
        [Compound.FirstAttribute]
        public readonly SqlKeyword Lateral;

        
        /// <summary>
        /// Gets the node that represents this element's DerivedTable.
        /// </summary>
        public readonly SqlExpr DerivedTable;
        
        /// <summary>
        /// The table name comes from the AS correlation option if one is present. Without that
        /// option, the result is null.
        /// </summary>
        public ISqlName GetName()
        {
            var asRef = GetOption<SqlAsCorrelationName>();
            if (asRef == null)
                return null;
            // Assumes an AS option always holds a CorrelationName.
            return asRef.CorrelationName.Value;
        }

        /// <summary>
        /// This factor never reports an alias here. Any AS name is returned as the table name
        /// instead.
        /// </summary>
        public ISqlName GetTableAlias()
        {
            return null;
        }

        /// <summary>
        /// The <i>AST node</i> type string (node name).
        /// </summary>
        public const string NodeName = ("LateralTableFactor");
        /// <summary>
        /// Small placeholder class that ensures that the <see cref="SparkLanguageServices"/> static properties has been initialized.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Created on first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serializer registration key. Data written under it depends on this value staying the
        /// same.
        /// </summary>
        private const long uniqueKey = 639276723765243873L;


        /// <summary>
        /// Forces SparkLanguageServices to initialize before any instance is built.
        /// </summary>
        static SparkLateralTableFactor()
        {
            // Ensure class is initialized
            InitToken = SparkLanguageServices.InitToken;
            #region user code -- initialization, SparkLateralTableFactor

            #endregion -- initialization
        }


        /// <summary>
        /// Constructs a new SparkLateralTableFactor
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkLateralTableFactor(SqlKeyword lateral, SqlExpr derivedTable, Sequence<ISqlTableFactorOption> options) : this(MemberValidation(lateral, derivedTable, options) ? lateral : null, derivedTable, options, 0) { }
        
        /// <summary>
        /// Options must be a non-null sequence, though it may be empty. Only the first null member
        /// is named, in the order Lateral, DerivedTable, Options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword lateral, SqlExpr derivedTable, Sequence<ISqlTableFactorOption> options)
        {
            string nullArg = 
                lateral == null ? "Lateral" : 
                derivedTable == null ? "DerivedTable" : 
                options == null ? "Options" : 
                null;
            // Rejects any null member before the chained constructor runs.
            if( nullArg != null )
                throw new ArgumentNullException(nullArg, "SparkLateralTableFactor must not contain null members.");
            // Always true. The ternary in the initializer only forces validation to run first.
            return true;
        }
        /// <summary>
        /// No null validation here. Options is handed to the base table factor, which stores it,
        /// and the serializer path trusts the stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkLateralTableFactor(SqlKeyword lateral, SqlExpr derivedTable, Sequence<ISqlTableFactorOption> options, int __filler) 
            : base(options, 0) //provide dummy param for diff signature
        {
            // Ensure class is initialized
            var initToken = InitToken;
            #region user code -- constructor, SparkLateralTableFactor
            #endregion -- constructor

            // Only Lateral and DerivedTable are stored here, because Options belongs to the base
            // class.
            Lateral = lateral;
            DerivedTable = derivedTable;
            #region user code -- constructor, SparkLateralTableFactor
            #endregion -- constructor

        }
        /// <summary>
        /// Constructs a new SparkLateralTableFactor given its children.
        /// <returns>The new SparkLateralTableFactor.</returns>
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkLateralTableFactor(SqlKeyword lateral, SqlExpr derivedTable, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lateral, derivedTable, options) ? lateral : null, derivedTable, options) { }
        
        /// <summary>
        /// Constructs a new SparkLateralTableFactor given its children.
        /// <returns>The new SparkLateralTableFactor.</returns>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkLateralTableFactor(ref LocationInfo locationInfo, SqlKeyword lateral, SqlExpr derivedTable, Sequence<ISqlTableFactorOption> options) 
            : base(ref locationInfo, options)
        {
            // Ensure class is initialized
            var initToken = InitToken;
            #region user code -- constructor, SparkLateralTableFactor
            #endregion -- constructor

            // Same assignment as the filler constructor, with location info passed to the base.
            Lateral = lateral;
            DerivedTable = derivedTable;
            #region user code -- constructor, SparkLateralTableFactor
            #endregion -- constructor

        }
        /// <summary>
        /// Constructs a new SparkLateralTableFactor given if it is an error placeholder node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkLateralTableFactor(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Ensure class is initialized
            var initToken = InitToken;
            #region user code -- constructor, SparkLateralTableFactor
            #endregion -- constructor

        }
        /// <summary>
        /// Constructs a new SparkLateralTableFactor given the text that was used to create it.
        /// This constructor is used exclusively by <see cref="T:SparkLateralTableFactor.NodeFactory"/> to build up fake-positioned instances of SparkLateralTableFactor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkLateralTableFactor(Sequence<PlainAtom> text)
            : base(text)
        {
            // Ensure class is initialized
            var initToken = InitToken;
            #region user code -- constructor, SparkLateralTableFactor
            #endregion -- constructor

        }

        /// <summary>
        /// Constructs a new SparkLateralTableFactor given only its location, for usage in the AST <see cref="SparkLateralTableFactor.NodeFactory"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkLateralTableFactor(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // Ensure class is initialized
            var initToken = InitToken;
            #region user code -- constructor, SparkLateralTableFactor
            #endregion -- constructor

        }

        /// <summary>
        /// Constructs a new SparkLateralTableFactor given a <see cref="Node"/> instance, for usage in the AST <see cref="SparkLateralTableFactor.NodeFactory"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkLateralTableFactor(PlainAtom node)
            : base(node)
        {
            // Ensure class is initialized
            var initToken = InitToken;
            #region user code -- constructor, SparkLateralTableFactor
            #endregion -- constructor

        }
        
        #region ICompound support members


        /// <summary>
        /// Property support for <see cref="P:PlainAtom.AstType"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Must match the Builder's TypeId.
                return SparkConstants.LateralTableFactor;
                #region user code -- AstType, SparkLateralTableFactor
                #endregion -- AstType
            }
        }

        /// <summary>
        /// Provides this instance's children as a sequence of slots.
        /// <summary>This sequence is persistent and homogenously accessible across all nodes.
        /// Indexed properties provide typed access to the more specific triviality.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 2 is the whole options sequence, filled by the sequence itself rather than as a
            // single node.
            switch (index)
            {
                case 0:
                    return slot.Fill(Lateral);
                case 1:
                    return slot.Fill(DerivedTable);
                case 2:
                    // Options.Fill lets the sequence present itself through the slot, so the child
                    // count stays 3 however many options there are.
                    return Options.Fill(ref slot);
                default:
                    // Valid indexes are 0 to 2. Anything else throws.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Specifies the number of children that this instance has.
        /// </summary>
        /// <value>SparkLateralTableFactor has 3 children.</value>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #endregion -- ICompound support members

        #region Implemented Interfaces support
        #endregion -- Implemented Interfaces

        #region user code -- members, SparkLateralTableFactor
        #endregion -- members

        #region factory -- boilerplate
        /// <summary>Node factory for <see cref="T:SparkLateralTableFactor"/>.</summary>
        [ExcludeFromCodeCoverage]
        public static  Factory<SparkLateralTableFactor, Builder> Factory
        {
            get
            {
                // Lazy creation without a lock, so concurrent first reads may create more than one
                // NodeFactory.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates a copy of this table factor with the given options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passes null for derivedTable, so the current DerivedTable is kept and only the
            // options change.
            return Copy(null, options, trackerTokenSource);
        }

        /// <summary>
        /// Creates a copy of this instance, replacing the given members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkLateralTableFactor Copy(SqlExpr derivedTable = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Lateral is always carried over. A null argument keeps the current member, so an
            // empty options sequence must be passed explicitly to clear the options.
            var copy = SparkEmit.Instance.CreateLateralTableFactor(Lateral, derivedTable ?? DerivedTable, options ?? Options);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Creates a new instance whose children are replaced through the given context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child goes through the replacer context, Lateral included, unlike Copy.
            return SparkEmit.Instance.CreateLateralTableFactor(ctx.Apply<SqlKeyword>(Lateral), ctx.Apply<SqlExpr>(DerivedTable), ctx.Apply<ISqlTableFactorOption>(Options));
        }

        /// <summary>
        /// Gets the language services of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SparkLanguageServices.Instance;
            }
        }

        /// <summary>
        /// The factory of <see cref="T:SparkLateralTableFactor"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkLateralTableFactor, Builder>
        {
            /// <summary>
            /// Creates an instance of the node as an error node, given its location.
            /// Error nodes are used by the <see cref="T:Zenletia.Common.AST.IAstGenerator"/> to create nodes that have <see cref="F:Zenletia.Common.AST.NodeStatus.Error"/> diagnostics.
            /// </summary>
            protected override SparkLateralTableFactor CreateErrorNode(ref LocationInfo location)
            {
                // Error node from location only. Lateral, DerivedTable and Options stay unset.
                return new SparkLateralTableFactor(ref location);
            }

            /// <summary>
            /// Creates an instance of the node as an error node, given its location.
            /// Error nodes are used by the <see cref="T:Zenletia.Common.AST.IAstGenerator"/> to create nodes that have <see cref="F:Zenletia.Common.AST.NodeStatus.Error"/> diagnostics.
            /// </summary>
            protected override SparkLateralTableFactor CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                // Error node from raw text. Members stay unset.
                return new SparkLateralTableFactor(text);
            }

            /// <summary>
            /// Creates a Builder instance given an existing SparkLateralTableFactor instance. 
            /// </summary>
            public override Builder CreateBuilder(SparkLateralTableFactor node)
            {
                return new Builder(node);
            }
        }

        /// <summary>Serializer for <see cref="T:SparkLateralTableFactor"/>.</summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkLateralTableFactor>
        {
            /// <summary>
            /// Ties this serializer to the node's unique key.
            /// </summary>
            public override long Key { get { return SparkLateralTableFactor.uniqueKey; } }

            /// <summary>
            /// Write order is Lateral, DerivedTable, then the options sequence, and it must match
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(SparkLateralTableFactor node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Lateral);
                ctx.Write<SqlExpr>(node.DerivedTable);
                // The sequence serializes itself, so Sequence.Read must be the matching reader.
                node.Options.Serialize(ctx);
            }
            protected override SparkLateralTableFactor CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The arguments are evaluated left to right, which reproduces the write order. No
                // null validation happens on this path.
                return new SparkLateralTableFactor((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
            }
        }

        #endregion -- factory
        #region builder -- boilerplate
        /// <summary>
        /// Builder of instances of <see cref="T:SparkLateralTableFactor"/>.
        /// Instances of this type are returned by the <see cref="T:SparkLateralTableFactor.NodeFactory"/> to instantiate SparkLateralTableFactor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkLateralTableFactor>
        {
            /// <summary>
            /// Holds either a value or a nested builder, so DerivedTable can be edited in place
            /// through a child builder.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> derivedTable;
            private Sequence<ISqlTableFactorOption> options;
            /// <summary>
            /// Created only when OptionsBuilder is read. Once created, it takes precedence over the
            /// options field when building.
            /// </summary>
            private Zenletia.Common.AST.SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

            /// <summary>Constructs a new builder instance given an instance of <see cref="T:SparkLateralTableFactor"/>. </summary>
            public Builder(SparkLateralTableFactor origin = null) : base(origin)
            {
                // Lateral is not tracked by the builder, so it always comes from the origin or
                // from the factory.
                if(origin != null) {
                    this.derivedTable.Value = origin.DerivedTable;
                    this.options = origin.Options;
                }
            }

            /// <summary>Returns the AST node type constant.</summary>
            public override int TypeId { get { return SparkConstants.LateralTableFactor; } }
            public SqlExpr DerivedTable
            {
                get { return this.derivedTable.Value; }
                set 
                {
                    // Null is rejected even when there is an origin, unlike the FileFromElement
                    // builder. SetValue with this builder marks the builder as modified.
                    this.derivedTable.SetValue(value ?? throw new ArgumentNullException("value", "DerivedTable value can't be null."), this);
                }
            }

            /// <summary>Get builder for <see cref="P:SparkLateralTableFactor.DerivedTable"/>.</summary>
            public TBuilder GetDerivedTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.derivedTable);
            }

            /// <summary>Set builder for <see cref="P:SparkLateralTableFactor.DerivedTable"/>.</summary>
            public void SetDerivedTableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                derivedTable.SetBuilder(builder, this);
            }

            /// <summary>Get member proxy for <see cref="P:SparkLateralTableFactor.DerivedTable"/>.</summary>
            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetDerivedTableSlot()
            {
                // The proxy gives access to the derivedTable member by ref, so writes through it
                // reach this builder.
                return CreateMemberProxy(this, (builder) => ref builder.derivedTable);
            }

            public Zenletia.Common.AST.SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
            {
                // Starts from the current options, which may be null on a fresh builder.
                get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)); }
            }
            public Sequence<ISqlTableFactorOption> Options
            {
                get 
                { 
                    return this.options; 
                }
                // Assigning Options discards any pending sequence builder, so the later of the two
                // edits wins.
                set 
                { 
                    this.options = value; 
                    // Marks the builder as modified even when the value is unchanged or null.
                    SetModified(); 
                    this.optionsBuilder = null; 
                }
            }

            /// <summary>
            /// Builds a new instance of SparkLateralTableFactor using the current builder operations and modifications.
            /// </summary>
            protected override SparkLateralTableFactor BuildImpl()
            {
                // With an origin, a null derivedTable value or null options make Copy keep the
                // origin's members.
                if(Origin != null) {
                    // Pending sequence-builder edits take precedence over the options field.
                    return Origin.Copy(derivedTable.GetValue(), optionsBuilder?.Build() ?? options, CopyTrackerToken);
                }

                // From-scratch build. A null DerivedTable or null options surface as a
                // missing-member error.
                try {
                    return SparkEmit.Instance.LateralTableFactor(derivedTable.GetValue(), optionsBuilder?.Build() ?? options, this.Comments);
                }
                catch(ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion -- builder

    }
}

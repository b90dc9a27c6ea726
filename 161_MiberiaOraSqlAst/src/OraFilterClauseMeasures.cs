namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Provides base functionality for AST `OraFilterClauseMeasures` node in the Entity Meta-language
    /// </summary>
    /// <remarks>
    /// <para>The structural members are public fields. You may derive a class 
    /// from this class to define other non-structural members.</para>
    /// <para>Objects of this type may be immutable, meaning that their members cannot
    /// be changed after the node is constructed. Such an object also has 'Builder' information
    /// that is useful when the AST must be modified. The task of creating a modified object
    /// is delegated to the corresponding `Builder` class, which is also defined
    /// in this file. The AST object generally has members to construct 'Modified' 
    /// versions of itself.</para>
    /// </remarks>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class OraFilterClauseMeasures
        : OraFilterClause
    {
        #region Fields

        /// <summary>
        /// The 'Measures' structural member.
        /// </summary>
        [global::Zenletia.Common.AST.Compound.FirstAttribute]
        public readonly OraKeyword Measures;

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Validation runs inside the chained call, so a null Measures, To or Predicate throws
        /// before the base constructor stores any member.
        /// </summary>
        internal OraFilterClauseMeasures(OraKeyword measures, SqlKeyword to, SqlExpr predicate)
            : this (MemberValidation(measures, to, predicate) ? measures : null, to, predicate, 0)
        {
        }

        /// <summary>
        /// Returns true or throws; members are checked in the order Measures, To, Predicate and
        /// only the first null one is named.
        /// </summary>
        private static bool MemberValidation(OraKeyword measures, SqlKeyword to, SqlExpr predicate)
        {
            // Should not create the node when some member value is null, the class must be a 'total
            // constructor' with respect to the structural member values.
            string nullMemberName = 
                null == measures ? "Measures" :
                null == to ? "To" :
                null == predicate ? "Predicate" :
                null;

            if (null != nullMemberName)
            {
                throw new global::System.ArgumentNullException(
                    nullMemberName,
                    "OraFilterClauseMeasures must not contain null members.");
            }


            return true;
        }

        /// <summary>
        /// Initializes an instance of the uninitialized &lt;see cref="OraFilterClauseMeasures"/&gt; type.
        /// </summary>
        /// <param name='measures'>value used to initialize the 'Measures' member</param>
        /// <param name='to'>value used to initialize the 'To' member</param>
        /// <param name='predicate'>value used to initialize the 'Predicate' member</param>
        ///<param name='__filler'>filler parameter to allow overriding this constructor from the base class</param>
        protected OraFilterClauseMeasures(OraKeyword measures, SqlKeyword to, SqlExpr predicate, int __filler)
            : base(to, predicate, /* __filler */ 0)
        {
            // No null check on this path; deserialization and derived classes call it directly.
            Measures = measures;
        }

        /// <summary>
        /// Validated like the three-argument constructor, but keeps source location; the chained
        /// overload takes locationInfo first.
        /// </summary>
        internal OraFilterClauseMeasures(OraKeyword measures, SqlKeyword to, SqlExpr predicate, ref LocationInfo locationInfo)
            : this (
                    ref locationInfo,
                    MemberValidation(measures, to, predicate) ? measures : null, to, predicate)
        {
        }
        /// <summary>
        /// Initializes an instance of the uninitialized &lt;see cref="OraFilterClauseMeasures"/&gt; type.
        /// </summary>
        /// <param name='locationInfo'>the source information that logically corresponds to this node.</param>
        /// <param name='measures'>value used to initialize the 'Measures' member</param>
        /// <param name='to'>value used to initialize the 'To' member</param>
        /// <param name='predicate'>value used to initialize the 'Predicate' member</param>
        protected OraFilterClauseMeasures(ref LocationInfo locationInfo, OraKeyword measures, SqlKeyword to, SqlExpr predicate)
            : base(ref locationInfo, to, predicate)
        {
            Measures = measures;
        }

        /// <summary>
        /// Initializes an instance of the uninitialized &lt;see cref="OraFilterClauseMeasures"/&gt; type.
        /// </summary>
        /// <param name='locationInfo'>the source information that logically corresponds to this node.</param>
        protected OraFilterClauseMeasures(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes an instance of the failed &lt;see cref="OraFilterClauseMeasures"/&gt; type.
        /// </summary>
        /// <param name='text'>The text of the node</param>
        protected internal OraFilterClauseMeasures(Sequence<PlainAtom> text): base(text)
        {
        }
        /// <summary>
        /// Initializes an instance of the failed &lt;see cref="OraFilterClauseMeasures"/&gt; type.
        /// </summary>
        /// <param name='locationInfo'>the source information that logically corresponds to this node.</param>
        protected internal OraFilterClauseMeasures(ref LocationInfo locationInfo) : base(ref locationInfo, /* is failed */ true)
        {
        }

        /// <summary>
        /// Initializes an instance of the &lt;see cref="OraFilterClauseMeasures"/&gt; type, initializes all members in accordance with the text of the node. 
        /// </summary>
        /// <param name='node'>Node that describes the type</param>
        protected OraFilterClauseMeasures(PlainAtom node) : base(node)
        {
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Composite type id.
        /// </summary>
        protected override int AstType { [System.Diagnostics.DebuggerStepThrough, global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] get { return OraConstants.FilterClauseMeasures; } }

        /// <summary>
        /// Gets the child node at the specified position in the Compound subtree rooted at this node.
        /// </summary>
        /// <param name='index'>The index of the child node to return.</param>
        /// <param name='slot'>The slot, which will be filled by the child node.</param>
        /// <returns>The node at the specified index.</returns>
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Order Measures 0, To 1, Predicate 2 must agree with WriteChildren, CreateObject and
            // Replace; SlotCount is 3.
            switch (index)
            {
                case 0: return slot.Fill(Measures);
                case 1: return slot.Fill(To);
                case 2: return slot.Fill(Predicate);
            }

            throw new global::System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Gets the number of child nodes in the Compound subtree.
        /// </summary>
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Factory
        /// </summary>
        public static Factory<OraFilterClauseMeasures, Builder> Factory 
        {
            get 
            {
                // Lazy creation without locking; concurrent first access can build more than one
                // factory, harmlessly replaced.
                return factory ?? (factory = new NodeFactory());
            }
        }


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory 
            : Factory<OraFilterClauseMeasures, Builder>
        {
            protected override OraFilterClauseMeasures CreateErrorNode(ref LocationInfo location)
            {
                return new OraFilterClauseMeasures(ref location);
            }

            protected override OraFilterClauseMeasures CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraFilterClauseMeasures(text);
            }

            public override Builder CreateBuilder(OraFilterClauseMeasures node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Node name associated with this node.
        /// </summary>
        public new const string NodeName = "FilterClauseMeasures";

        
        #endregion // Properties

        #region Methods

        /// <summary>
        /// Create a copy of this compound; will call the default Factory.Create method.
        /// </summary>
        protected override OraFilterClause CopyFilterClause(SqlExpr predicate, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Only the predicate can change here, because Measures and To are always taken from
            // this node.
            return Copy(predicate, trackerTokenSource);
        }

        /// <summary>
        /// Creates a modified copy of the node. Operates on a new instance.
        /// </summary>
        /// <param name='predicate'>value that replaces the 'Predicate'. If it is 'null', the original value is reused</param>
        /// <param name='trackerTokenSource'>optional <see cref="ICopyTrackerTokenSource"/> instance.</param>
        /// <returns>The new instance of the node.</returns>
        public OraFilterClauseMeasures Copy(SqlExpr predicate = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Measures and To are always reused; a null predicate keeps the existing one, so the
            // predicate cannot be cleared.
            OraFilterClauseMeasures result = OraEmit.Instance.CreateFilterClauseMeasures(Measures, To, predicate ?? Predicate);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Replaces nodes using provided context. The method is called by <see cref="SemanticTree.Replace"/> for each node in the Compound subtree in pre-order.
        /// </summary>
        /// <param name='ctx'><see cref="ReplacerContext"/> passed from the <see cref=" SemanticTree.Replace"/></param>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, Measures and To included, goes through ctx.Apply, so replacement can
            // change the keywords that Copy keeps fixed.
            return OraEmit.Instance.CreateFilterClauseMeasures(
					ctx.Apply<OraKeyword>(Measures),
					ctx.Apply<SqlKeyword>(To),
					ctx.Apply<SqlExpr>(Predicate)); 
        }

        #endregion // Methods

        #region Static fields and constants

        new private static NodeFactory factory;

        /// <summary>
        /// Serialized data for this type is matched by this key; changing it breaks reading data
        /// written earlier.
        /// </summary>
        private const long uniqueKey = 639276723780864364L;

        #endregion // Static fields and constants

        #region Nested classes

        #region Serializer
        
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer: CompoundSerializer<OraFilterClauseMeasures>
        {

            /// <summary>
            /// Unique key associated with <see cref='OraFilterClauseMeasures'/> node.
            /// </summary>
            public override long Key
            {
                [global::System.Diagnostics.DebuggerStepThrough]
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes children nodes to the <see cref="SerializerContext"/>.
            /// </summary>
            /// <param name="node">Node to serialize</param>
            /// <param name="ctx">Serialization context</param>
            protected override void WriteChildren(OraFilterClauseMeasures node, SerializerContext ctx)
            {
                // Written as Measures, To, Predicate; CreateObject must read in exactly this
                // order.
                ctx.Write(node.Measures);ctx.Write(node.To);ctx.Write(node.Predicate);
            }

            /// <summary>
            /// Create a new AST node.
            /// </summary>
            /// <remarks>
            /// Called by 'CreateInstance' when creating the object.
            /// </remarks>
            /// <param name='ctx'>Serialization context</param>
            /// <returns>
            /// A new node of type <see cref="OraFilterClauseMeasures" />.
            /// </returns>
            protected override OraFilterClauseMeasures CreateObject(SerializerContext ctx)
            {
				// The filler constructor skips validation, so null members read from the stream
				// are not rejected here.
				var result = new OraFilterClauseMeasures(
	(OraKeyword)ctx.Read(),
	(SqlKeyword)ctx.Read(),
	(SqlExpr)ctx.Read(), 0);

                return result;
            }
        }
        #endregion // Serializer
        #region Builder class

        /// <summary>
        /// Node builder for building new `OraFilterClauseMeasures` compound nodes (methods `Copy` or
        /// `Create`) in the AST or its modified version.
        /// </summary>
        /// <remarks>
        /// <para>Both, construction and modification 
        /// are performed when the 'Build()'
        /// method is called.</para>
        /// <para>There are two modes of building determined by whether the
        /// 'Copy' method is used to create the builder. 
        /// When the method 'Create' is used, the 'Build()' results in constructing 
        /// a new 'OraFilterClauseMeasures' node.
        /// </para>
        /// <para>When the builder starts with the 'Copy' method, 
        /// the 'Build()' results in the node, which is a modified copy of the source node.</para>
        /// <para>In both cases AST nodes are immutable, with their structural members and services being set on construction time or taken by reference without cloning.</para>
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFilterClauseMeasures>
        {

            #region Construction

            /// <summary>
            /// Initializes a new Builder using an optional Origin instance as a source of default values and conditions 
            /// for the new object construction.
            /// </summary>
            /// <param name='origin'>The source node for new builder node construction.</param>
            public Builder(
                OraFilterClauseMeasures origin = null) : base(origin)
            {
                if (null != origin)
                {
                    // Only the predicate is carried into the builder; Measures and To come from
                    // the origin when Copy runs.
                    predicate.Value = origin.Predicate;
                }

            }

            /// <summary>
            /// Composite type id.
            /// </summary>
            public override int TypeId { [System.Diagnostics.DebuggerStepThrough, global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] get { return OraConstants.FilterClauseMeasures; } }

            #endregion //Construction

            #region Parameter accessors

            private Member<SqlExpr> predicate;

            

            /// <summary>
            /// Value that defines Predicate.
            /// </summary>
            public SqlExpr Predicate 
            {
                [System.Diagnostics.DebuggerStepThrough]
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get { return predicate.Value; } 
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                set { predicate.SetValue(value ?? throw new global::System.ArgumentNullException("value", "Predicate value can't be null."), this); }
            }

            /// <summary>
            /// Allows to defer creation of the AST node for <see cref="Predicate"/>, until 'Build()' is called.
            /// </summary>
            /// <typeparam name="TNode">Type of the AST to construct. Type of the Builder is inferred.</typeparam>
            /// <typeparam name="TBuilder">AST builder type</typeparam>
            /// <param name="factory">The factory that defines AST type and builder type by its static members.</param>
            /// <returns>An instance of <typeparamref name="TBuilder"/>,
            /// that can be used to define the <see cref="Predicate"/>.</returns>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetPredicateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:SqlExpr 
                where TBuilder:BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref predicate);
            }

            /// <summary>
            /// Defines builder to be used in construction or modification pipe 
            /// </summary>
            /// <typeparam name="TNode">Value type</typeparam>
            /// <param name="builder">Provider of the <see cref="Predicate"/> value.</param>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetPredicateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlExpr 
            {
                predicate.SetBuilder(builder, this);
            }

            /// <summary>
            /// Use of this method allows to reference <see cref="Predicate"/>
            /// <see cref="MemberProxy{T}"/>, responds to the <see cref="MemberProxy{T}.SetValue(T)"/> method, 
            /// which allow position-independent assignment of builders to the parameter, even in the intermediate option clause situations.
            /// </summary>
            /// <returns></returns>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetPredicateSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.predicate);
            }

            #endregion //Parameter accessors

            #region Build method

            /// <summary>
            /// Builds an instance of <see cref="OraFilterClauseMeasures" /> type. The operation mode 
            /// is determined by whether the 'Origin' was set with the object constructor.
            /// </summary>
            protected override OraFilterClauseMeasures BuildImpl()
            {
                // With an origin, an unset predicate returns null and Copy keeps the origin's
                // predicate.
                if (null != Origin)
                {
                    return Origin.Copy(predicate.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Only the predicate is supplied; the emitter provides Measures and To.
                        // Comments are attached only on this creation path.
                        return OraEmit.Instance.FilterClauseMeasures(predicate.GetValue(), Comments);
                    }
                    catch (global::System.ArgumentNullException ex)
                    {
                        // Reports a missing predicate as the builder's missing-member error rather
                        // than a raw null-argument exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }

            #endregion // Build method
        }
        #endregion // Builder class

        #endregion // Nested classes
    }
}

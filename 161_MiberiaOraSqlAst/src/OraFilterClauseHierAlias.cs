namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Provides base functionality for AST `OraFilterClauseHierAlias` node in the Entity Meta-language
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
    public class OraFilterClauseHierAlias
        : OraFilterClause
    {
        #region Fields

        /// <summary>
        /// The 'HierAlias' structural member.
        /// </summary>
        [global::Zenletia.Common.AST.Compound.FirstAttribute]
        public readonly SqlName HierAlias;

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// The public-facing constructor runs MemberValidation inside the chained call so the null
        /// check happens before the base constructor stores anything; the ternary never yields null
        /// because validation either returns true or throws.
        /// </summary>
        internal OraFilterClauseHierAlias(SqlName hierAlias, SqlKeyword to, SqlExpr predicate)
            : this (MemberValidation(hierAlias, to, predicate) ? hierAlias : null, to, predicate, 0)
        {
        }

        /// <summary>
        /// Always returns true or throws, so callers can embed it in a constructor initializer; the
        /// first null member found, in the order HierAlias, To, Predicate, is the one named in the
        /// exception.
        /// </summary>
        private static bool MemberValidation(SqlName hierAlias, SqlKeyword to, SqlExpr predicate)
        {
            // Should not create the node when some member value is null, the class must be a 'total
            // constructor' with respect to the structural member values.
            string nullMemberName = 
                null == hierAlias ? "HierAlias" :
                null == to ? "To" :
                null == predicate ? "Predicate" :
                null;

            // When several members are null only the first in declaration order is reported, so a
            // missing To is reported only after HierAlias is present.
            if (null != nullMemberName)
            {
                throw new global::System.ArgumentNullException(
                    nullMemberName,
                    "OraFilterClauseHierAlias must not contain null members.");
            }


            return true;
        }

        /// <summary>
        /// Initializes an instance of the uninitialized &lt;see cref="OraFilterClauseHierAlias"/&gt; type.
        /// </summary>
        /// <param name='hierAlias'>value used to initialize the 'HierAlias' member</param>
        /// <param name='to'>value used to initialize the 'To' member</param>
        /// <param name='predicate'>value used to initialize the 'Predicate' member</param>
        ///<param name='__filler'>filler parameter to allow overriding this constructor from the base class</param>
        protected OraFilterClauseHierAlias(SqlName hierAlias, SqlKeyword to, SqlExpr predicate, int __filler)
            : base(to, predicate, /* __filler */ 0)
        {
            // This constructor performs no null check; it is the path used by deserialization and
            // derived classes, so values reach the field exactly as passed.
            HierAlias = hierAlias;
        }

        /// <summary>
        /// Same validation as the three-argument constructor, but keeps the source location; note
        /// the chained call takes locationInfo first, matching the protected overload's parameter
        /// order.
        /// </summary>
        internal OraFilterClauseHierAlias(SqlName hierAlias, SqlKeyword to, SqlExpr predicate, ref LocationInfo locationInfo)
            : this (
                    ref locationInfo,
                    MemberValidation(hierAlias, to, predicate) ? hierAlias : null, to, predicate)
        {
        }
        /// <summary>
        /// Initializes an instance of the uninitialized &lt;see cref="OraFilterClauseHierAlias"/&gt; type.
        /// </summary>
        /// <param name='locationInfo'>the source information that logically corresponds to this node.</param>
        /// <param name='hierAlias'>value used to initialize the 'HierAlias' member</param>
        /// <param name='to'>value used to initialize the 'To' member</param>
        /// <param name='predicate'>value used to initialize the 'Predicate' member</param>
        protected OraFilterClauseHierAlias(ref LocationInfo locationInfo, SqlName hierAlias, SqlKeyword to, SqlExpr predicate)
            : base(ref locationInfo, to, predicate)
        {
            // Like the filler constructor, this assignment relies on the caller having validated
            // hierAlias.
            HierAlias = hierAlias;
        }

        /// <summary>
        /// Initializes an instance of the uninitialized &lt;see cref="OraFilterClauseHierAlias"/&gt; type.
        /// </summary>
        /// <param name='locationInfo'>the source information that logically corresponds to this node.</param>
        protected OraFilterClauseHierAlias(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes an instance of the failed &lt;see cref="OraFilterClauseHierAlias"/&gt; type.
        /// </summary>
        /// <param name='text'>The text of the node</param>
        protected internal OraFilterClauseHierAlias(Sequence<PlainAtom> text): base(text)
        {
        }
        /// <summary>
        /// Initializes an instance of the failed &lt;see cref="OraFilterClauseHierAlias"/&gt; type.
        /// </summary>
        /// <param name='locationInfo'>the source information that logically corresponds to this node.</param>
        protected internal OraFilterClauseHierAlias(ref LocationInfo locationInfo) : base(ref locationInfo, /* is failed */ true)
        {
        }

        /// <summary>
        /// Initializes an instance of the &lt;see cref="OraFilterClauseHierAlias"/&gt; type, initializes all members in accordance with the text of the node. 
        /// </summary>
        /// <param name='node'>Node that describes the type</param>
        protected OraFilterClauseHierAlias(PlainAtom node) : base(node)
        {
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Composite type id.
        /// </summary>
        protected override int AstType { [System.Diagnostics.DebuggerStepThrough, global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] get { return OraConstants.FilterClauseHierAlias; } }

        /// <summary>
        /// Gets the child node at the specified position in the Compound subtree rooted at this node.
        /// </summary>
        /// <param name='index'>The index of the child node to return.</param>
        /// <param name='slot'>The slot, which will be filled by the child node.</param>
        /// <returns>The node at the specified index.</returns>
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match the serializer's write order and the Replace argument order:
            // HierAlias 0, To 1, Predicate 2. SlotCount is 3, so any other index falls through to
            // the throw.
            switch (index)
            {
                case 0: return slot.Fill(HierAlias);
                case 1: return slot.Fill(To);
                case 2: return slot.Fill(Predicate);
            }

            // Reached for any index outside 0 to 2, including negatives.
            throw new global::System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Gets the number of child nodes in the Compound subtree.
        /// </summary>
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Factory
        /// </summary>
        public static Factory<OraFilterClauseHierAlias, Builder> Factory 
        {
            get 
            {
                // Lazily created on first access without locking; two threads racing here can each
                // build a NodeFactory, and the last assignment wins.
                return factory ?? (factory = new NodeFactory());
            }
        }


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory 
            : Factory<OraFilterClauseHierAlias, Builder>
        {
            /// <summary>
            /// Error nodes are built through the failed-node constructors, so their structural
            /// members stay null.
            /// </summary>
            protected override OraFilterClauseHierAlias CreateErrorNode(ref LocationInfo location)
            {
                return new OraFilterClauseHierAlias(ref location);
            }

            protected override OraFilterClauseHierAlias CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraFilterClauseHierAlias(text);
            }

            /// <summary>
            /// The builder is seeded from the node, so Build on it yields a modified copy rather
            /// than a fresh node.
            /// </summary>
            public override Builder CreateBuilder(OraFilterClauseHierAlias node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Node name associated with this node.
        /// </summary>
        public new const string NodeName = "FilterClauseHierAlias";

        
        #endregion // Properties

        #region Methods

        /// <summary>
        /// Create a copy of this compound; will call the default Factory.Create method.
        /// </summary>
        protected override OraFilterClause CopyFilterClause(SqlExpr predicate, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null for hierAlias makes Copy reuse the current HierAlias; only the
            // predicate is replaced through this base-class hook.
            return Copy(null, predicate, trackerTokenSource);
        }

        /// <summary>
        /// Creates a modified copy of the node. Operates on a new instance.
        /// </summary>
        /// <param name='hierAlias'>value that replaces the 'HierAlias'. If it is 'null', the original value is reused</param>
        /// <param name='predicate'>value that replaces the 'Predicate'. If it is 'null', the original value is reused</param>
        /// <param name='trackerTokenSource'>optional <see cref="ICopyTrackerTokenSource"/> instance.</param>
        /// <returns>The new instance of the node.</returns>
        public OraFilterClauseHierAlias Copy(SqlName hierAlias = null, SqlExpr predicate = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // To is never replaceable through Copy; it is always carried over from this node. Null
            // arguments mean "keep the existing value", so a member cannot be cleared this way.
            OraFilterClauseHierAlias result = OraEmit.Instance.CreateFilterClauseHierAlias(hierAlias ?? HierAlias, To, predicate ?? Predicate);
            // The copy is registered with the tracker before it is returned, so callers that
            // follow copies see the link.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Replaces nodes using provided context. The method is called by <see cref="SemanticTree.Replace"/> for each node in the Compound subtree in pre-order.
        /// </summary>
        /// <param name='ctx'><see cref="ReplacerContext"/> passed from the <see cref=" SemanticTree.Replace"/></param>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, including To, passes through ctx.Apply, so unlike Copy a replacement can
            // substitute the keyword too.
            return OraEmit.Instance.CreateFilterClauseHierAlias(
					ctx.Apply<SqlName>(HierAlias),
					ctx.Apply<SqlKeyword>(To),
					ctx.Apply<SqlExpr>(Predicate)); 
        }

        #endregion // Methods

        #region Static fields and constants

        new private static NodeFactory factory;

        /// <summary>
        /// Serialization identifies this node type by this key; changing it makes previously
        /// serialized data for this type unreadable.
        /// </summary>
        private const long uniqueKey = 639276723780862922L;

        #endregion // Static fields and constants

        #region Nested classes

        #region Serializer
        
        /// <summary>
        /// Exported through MEF so the serialization infrastructure discovers this serializer
        /// without explicit registration.
        /// </summary>
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer: CompoundSerializer<OraFilterClauseHierAlias>
        {

            /// <summary>
            /// Unique key associated with <see cref='OraFilterClauseHierAlias'/> node.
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
            protected override void WriteChildren(OraFilterClauseHierAlias node, SerializerContext ctx)
            {
                // Write order is HierAlias, To, Predicate; CreateObject reads in the same order,
                // so both must change together.
                ctx.Write(node.HierAlias);ctx.Write(node.To);ctx.Write(node.Predicate);
            }

            /// <summary>
            /// Create a new AST node.
            /// </summary>
            /// <remarks>
            /// Called by 'CreateInstance' when creating the object.
            /// </remarks>
            /// <param name='ctx'>Serialization context</param>
            /// <returns>
            /// A new node of type <see cref="OraFilterClauseHierAlias" />.
            /// </returns>
            protected override OraFilterClauseHierAlias CreateObject(SerializerContext ctx)
            {
				// Uses the unvalidated filler constructor, so a null read from the stream yields a
				// node with a null member instead of an exception.
				var result = new OraFilterClauseHierAlias(
	(SqlName)ctx.Read(),
	(SqlKeyword)ctx.Read(),
	(SqlExpr)ctx.Read(), 0);

                return result;
            }
        }
        #endregion // Serializer
        #region Builder class

        /// <summary>
        /// Node builder for building new `OraFilterClauseHierAlias` compound nodes (methods `Copy` or
        /// `Create`) in the AST or its modified version.
        /// </summary>
        /// <remarks>
        /// <para>Both, construction and modification 
        /// are performed when the 'Build()'
        /// method is called.</para>
        /// <para>There are two modes of building determined by whether the
        /// 'Copy' method is used to create the builder. 
        /// When the method 'Create' is used, the 'Build()' results in constructing 
        /// a new 'OraFilterClauseHierAlias' node.
        /// </para>
        /// <para>When the builder starts with the 'Copy' method, 
        /// the 'Build()' results in the node, which is a modified copy of the source node.</para>
        /// <para>In both cases AST nodes are immutable, with their structural members and services being set on construction time or taken by reference without cloning.</para>
        /// </remarks>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFilterClauseHierAlias>
        {

            #region Construction

            /// <summary>
            /// Initializes a new Builder using an optional Origin instance as a source of default values and conditions 
            /// for the new object construction.
            /// </summary>
            /// <param name='origin'>The source node for new builder node construction.</param>
            public Builder(
                OraFilterClauseHierAlias origin = null) : base(origin)
            {
                // With no origin the members remain unset, and Build then goes through the
                // creation path, which reports missing members.
                if (null != origin)
                {
                    // To is not copied into the builder; it has no builder member and is always
                    // taken from the origin in Copy mode.
                    hierAlias.Value = origin.HierAlias;
                    predicate.Value = origin.Predicate;
                }

            }

            /// <summary>
            /// Composite type id.
            /// </summary>
            public override int TypeId { [System.Diagnostics.DebuggerStepThrough, global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] get { return OraConstants.FilterClauseHierAlias; } }

            #endregion //Construction

            #region Parameter accessors

            private Member<SqlName> hierAlias;

            

            /// <summary>
            /// Value that defines HierAlias.
            /// </summary>
            public SqlName HierAlias 
            {
                [System.Diagnostics.DebuggerStepThrough]
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get { return hierAlias.Value; } 
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                set { hierAlias.SetValue(value ?? throw new global::System.ArgumentNullException("value", "HierAlias value can't be null."), this); }
            }

            /// <summary>
            /// Allows to defer creation of the AST node for <see cref="HierAlias"/>, until 'Build()' is called.
            /// </summary>
            /// <typeparam name="TNode">Type of the AST to construct. Type of the Builder is inferred.</typeparam>
            /// <typeparam name="TBuilder">AST builder type</typeparam>
            /// <param name="factory">The factory that defines AST type and builder type by its static members.</param>
            /// <returns>An instance of <typeparamref name="TBuilder"/>,
            /// that can be used to define the <see cref="HierAlias"/>.</returns>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetHierAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:SqlName 
                where TBuilder:BaseBuilder, IAstBuilder<TNode>
            {
                // The member is filled by a nested builder produced on demand; its node is created
                // only when Build runs.
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref hierAlias);
            }

            /// <summary>
            /// Defines builder to be used in construction or modification pipe 
            /// </summary>
            /// <typeparam name="TNode">Value type</typeparam>
            /// <param name="builder">Provider of the <see cref="HierAlias"/> value.</param>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetHierAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlName 
            {
                hierAlias.SetBuilder(builder, this);
            }

            /// <summary>
            /// Use of this method allows to reference <see cref="HierAlias"/>
            /// <see cref="MemberProxy{T}"/>, responds to the <see cref="MemberProxy{T}.SetValue(T)"/> method, 
            /// which allow position-independent assignment of builders to the parameter, even in the intermediate option clause situations.
            /// </summary>
            /// <returns></returns>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetHierAliasSlot()
            {
                // The lambda returns the field by reference so the proxy can assign into this
                // builder's member later, wherever it is placed.
                return CreateMemberProxy(this, (Builder builder) => ref builder.hierAlias);
            }
    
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
            /// Builds an instance of <see cref="OraFilterClauseHierAlias" /> type. The operation mode 
            /// is determined by whether the 'Origin' was set with the object constructor.
            /// </summary>
            protected override OraFilterClauseHierAlias BuildImpl()
            {
                // An origin selects copy mode: unset members come back null from GetValue, and
                // Copy then keeps the origin's values for them.
                if (null != Origin)
                {
                    return Origin.Copy(hierAlias.GetValue(), predicate.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // The creation path takes no To argument, so the emitter must supply it;
                        // the builder's Comments are attached here but not in copy mode.
                        return OraEmit.Instance.FilterClauseHierAlias(hierAlias.GetValue(), predicate.GetValue(), Comments);
                    }
                    catch (global::System.ArgumentNullException ex)
                    {
                        // A null member from the emitter is turned into the builder's
                        // missing-member error so callers see which builder value was not set.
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

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    #region TdEndIsUntilClosedFunction

    /// <summary>
    /// Represents an <c>IS [NOT] UNTIL_CLOSED</c> node.
    /// </summary>
    public class TdEndIsUntilClosedFunction : TdEndIsFunction
    {
        /// <summary>The name of this node.</summary>
        public const string NodeName = "EndIsUntilClosedFunction";

        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <c>TdEndIsUntilClosedFunction</c> class.
        /// </summary>
        /// <param name="is">Value for the <see cref="Is"/> property.</param>
        /// <param name="not">Value for the <see cref="Not"/> property.</param>
        /// <param name="keyword">Value for the <see cref="Keyword"/> property.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdEndIsUntilClosedFunction(
            SqlKeyword @is,
            Zenletia.Common.AST.Option<SqlNotKeywordBase> @not,
            TdKeyword keyword
        ) : this(MemberValidation(@is, keyword) ? @is : default, @not, keyword, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword @is,
            TdKeyword keyword
        )
        {
            // Is is checked before Keyword, so when both are null only "Is" is reported. Not is an
            // Option and may be empty, so it is not checked.
            string __missingKey = @is == null ? "Is" : (keyword == null ? "Keyword" : null);
            if (__missingKey != null)
            {
                // The parameter name given here is what the builder's GetMissingMemberException
                // receives when a build fails for a missing member.
                throw new System.ArgumentNullException(__missingKey, "TdEndIsUntilClosedFunction must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Initializes a new <c>TdEndIsUntilClosedFunction</c> instance.
        /// </summary>
        /// <param name="is">The child identified by the <c>Is</c> property.</param>
        /// <param name="not">The child identified by the <c>Not</c> property.</param>
        /// <param name="keyword">The child identified by the <c>Keyword</c> property.</param>
        /// <remarks>
        /// This constructor does not check its arguments. It is only meant to be used by
        /// the framework and the <see cref="TdEmit"/> class. Clients should use
        /// the <see cref="TdEmit"/> factory to build new nodes.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdEndIsUntilClosedFunction(
            SqlKeyword @is,
            Zenletia.Common.AST.Option<SqlNotKeywordBase> @not,
            TdKeyword keyword,
            int __filler
        ) : base(@is, @not, keyword, 0)
        {
        }

        /// <summary>
        /// Same null check as the three-argument constructor, but the node also keeps a source
        /// location; locationInfo is passed by reference to the base unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdEndIsUntilClosedFunction(
            SqlKeyword @is,
            Zenletia.Common.AST.Option<SqlNotKeywordBase> @not,
            TdKeyword keyword,
            ref Zenletia.Common.AST.LocationInfo locationInfo
            ) : this(ref locationInfo, MemberValidation(@is, keyword) ? @is : default, @not, keyword)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdEndIsUntilClosedFunction(
            ref Zenletia.Common.AST.LocationInfo locationInfo,
            SqlKeyword @is,
            Zenletia.Common.AST.Option<SqlNotKeywordBase> @not,
            TdKeyword keyword
            ) : base(ref locationInfo, @is, @not, keyword)
        {
        }
        /// <summary>
        /// isError is forwarded unchanged, so this overload can build a node with a location and no
        /// children that is not flagged as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdEndIsUntilClosedFunction(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdEndIsUntilClosedFunction(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Always marks the node as an error. NodeFactory uses it when parsing fails at a known
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdEndIsUntilClosedFunction(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdEndIsUntilClosedFunction(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
        #endregion

        #region Properties
        /// <summary>Exposes the <c>UNTIL_CLOSED</c> keyword.</summary>
        public TdKeyword Until_Closed { get { return this.Keyword; } }

        /// <summary>
        /// Type id read by walkers; it must match the Builder's TypeId, which uses the same
        /// constant.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.EndIsUntilClosedFunction;

        /// <summary>
        /// Slots run Is, Not, Keyword. This order must match WriteChildren, CreateObject and
        /// SlotCount. An absent NOT is filled through the Option and still takes index 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Is);
                case 1:
                    return Not.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Keyword);
                default:
                    // Any index outside 0 to 2, including negatives, throws.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }


        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        #endregion

        #region Factory
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdEndIsUntilClosedFunction,TdEndIsUntilClosedFunction.Builder> Factory
        {
            get
            {
                // Created lazily on first access without a lock; concurrent first calls may create
                // more than one instance, and the last one is kept. The instances are
                // interchangeable.
                return factory ??= new NodeFactory();
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdEndIsUntilClosedFunction,TdEndIsUntilClosedFunction.Builder>
        {
            protected override TdEndIsUntilClosedFunction CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdEndIsUntilClosedFunction(ref location);
            }
            protected override TdEndIsUntilClosedFunction CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdEndIsUntilClosedFunction(text);
            }
            public override TdEndIsUntilClosedFunction.Builder CreateBuilder(TdEndIsUntilClosedFunction node)
            {
                return new TdEndIsUntilClosedFunction.Builder(node);
            }
        }
        #endregion Factory

        #region Serializer
        /// <summary>
        /// MEF discovers this as an ISerializerDelegate export; nothing references it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdEndIsUntilClosedFunction>
        {
            /// <summary>
            /// Tags this node type in serialized output; changing it makes earlier output
            /// unreadable as this class.
            /// </summary>
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdEndIsUntilClosedFunction node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Write order Is, Not, Keyword; CreateObject reads in the same order, so the two
                // must change together.
                ctx.Write(node.Is);
                node.Not.Serialize(ctx);
                ctx.Write(node.Keyword);
            }
            protected override TdEndIsUntilClosedFunction CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the unchecked constructor (trailing 0), so a null Is or Keyword
                // read from the stream is accepted. The arguments are evaluated left to right,
                // matching the write order.
                return new TdEndIsUntilClosedFunction((SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<SqlNotKeywordBase>.Read(ctx), (TdKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Must differ from every other serializer key, including the UNTIL_CHANGED sibling's.
        /// </summary>
        private const long uniqueKey = 639276723624030916L;
        #endregion

        #region Private Methods
        /// <summary>
        /// Copies this node with new child nodes.
        /// </summary>
        /// <param name="not">The replacement for the <c>Not</c> property of the returned object. If <c>null</c>,
        /// the <c>Not</c> property is copied from the current object.</param>
        /// <returns>
        /// A new <c>TdEndIsUntilClosedFunction</c> instance with different cildren.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdEndIsFunction CopyEndIsFunction(Zenletia.Common.AST.Option<SqlNotKeywordBase>? @not, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            // Base-class copy entry point; forwarding to Copy keeps the concrete UNTIL_CLOSED
            // type.
            return Copy(@not, trackerTokenSource);
        }

        /// <summary>
        /// Copies this node with new child nodes.
        /// </summary>
        /// <param name="not">The replacement for the <c>Not</c> property of the returned object. If <c>null</c>,
        /// the <c>Not</c> property is copied from the current object.</param>
        /// <returns>
        /// A new <c>TdEndIsUntilClosedFunction</c> instance with different cildren.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdEndIsUntilClosedFunction Copy(
            Zenletia.Common.AST.Option<SqlNotKeywordBase>? @not = null, 
            Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null
            )
        {
            // A null @not keeps the current Not. A present but empty Option removes the NOT. Is
            // and Keyword are never changed by Copy, and the copy is built through TdEmit.
            var copy = TdEmit.Instance.CreateEndIsUntilClosedFunction(is_: Is, @not: @not ?? Not, until_Closed: this.Keyword);
            // Links the copy to this node for tracking, using the caller's token source when one
            // is supplied.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Copies this node with new child nodes.
        /// </summary>
        /// <param name="ctx">The copy context.</param>
        /// <returns>
        /// A new <c>TdEndIsUntilClosedFunction</c> instance with different cildren.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer to all three children, so a rewrite may replace Is or Keyword,
            // which Copy cannot change.
            return TdEmit.Instance.CreateEndIsUntilClosedFunction(
                is_: ctx.Apply(Is),
                @not: ctx.Apply(Not),
                until_Closed: ctx.Apply(this.Keyword)
                );
        }
        #endregion
        #region Builder

        /// <summary>
        /// Represents a <see cref="TdEndIsUntilClosedFunction"/> node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdEndIsUntilClosedFunction>
        {
            /// <summary>
            /// The builder exposes only Not; Is and Keyword come from Origin or from TdEmit's
            /// defaults.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlNotKeywordBase> @not;

            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <c>Builder</c> class.
            /// </summary>
            /// <param name="origin">
            /// An optional <see cref="TdEndIsUntilClosedFunction"/> node to initialize the builder properties.
            /// </param>
            public Builder(TdEndIsUntilClosedFunction origin = null) : base(origin) 
            {
                if (origin != default)
                {
                    // If the origin has no NOT, the member stays unset; BuildImpl then wraps a
                    // null value in an Option.
                    if (origin.Not.HasValue)
                    {
                        @not.Value = origin.Not.Value;
                    }
                }
            }
            #endregion
            public override int TypeId => TdConstants.EndIsUntilClosedFunction;

            #region Properties

             ///<summary>Exposes the <c>Not</c> property.</summary>
            public SqlNotKeywordBase Not
            {
                get { return this.@not.Value; }
                set
                {
                    this.@not.SetValue(value, this);
                }
            }

            /// <summary>Returns a sub builder of the specified type.</summary>
            /// <typeparam name="TNode">The node type for the returned builder.</typeparam>
            /// <typeparam name="TBuilder">The specific builder type to return.</typeparam>
            /// <param name="factory">Specifies how the sub builder is constructed</param>
            /// <returns>An (eventually new) subbuilder for the requested member.</returns>
            public TBuilder GetNotBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNotKeywordBase where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Reuses the current sub-builder for Not or creates one with the factory; passing
                // by ref lets the helper store it in the field.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlNotKeywordBase, TNode, TBuilder>(factory, ref @not);
            }

            /// <summary>Sets a builder for the contents of the <c>Not</c> property.</summary>
            /// <param name="builder">A builder for the current contents</param>
            public void SetNotBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase
            {
                @not.SetBuilder((Zenletia.Common.AST.IAstBuilder<SqlNotKeywordBase>)builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlNotKeywordBase> GetNotSlot()
            {
                // The ref-returning lambda binds the proxy to this builder's field itself, so
                // edits through the slot are not lost on a copy.
                return CreateMemberProxy<Builder, SqlNotKeywordBase>(this, c => ref c.@not);
            }
            #endregion
            protected override TdEndIsUntilClosedFunction BuildImpl()
            {
                // Starting from an existing node, the builder copies it so Is, Keyword and copy
                // tracking are kept. A pending sub-builder wins over a directly set value for Not.
                if (Origin != null)
                {
                    // Wrapping in Option.New means Copy always receives a non-null Option and
                    // replaces Not rather than inheriting the origin's.
                    return Origin.Copy(Zenletia.Common.AST.Option.New<SqlNotKeywordBase>(((Zenletia.Common.AST.IBuilder<SqlNotKeywordBase>)@not.Builder)?.Build() ?? @not.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, TdEmit builds the node from Not and the builder's
                    // comments alone.
                    return TdEmit.Instance.EndIsUntilClosedFunction(@not: ((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlNotKeywordBase>)this.@not.Builder)?.Build() ?? @not.Value, comments: Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Rewraps the validation's ArgumentNullException as the builder's
                    // missing-member error, which carries the member name from the exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }

    #endregion
}

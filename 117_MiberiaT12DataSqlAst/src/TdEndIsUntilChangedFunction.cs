using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    #region TdEndIsUntilChangedFunction

    /// <summary>
    /// Represents an <c>IS [NOT] UNTIL_CHANGED</c> node.
    /// </summary>
    public class TdEndIsUntilChangedFunction : TdEndIsFunction
    {
        /// <summary>The name of this node.</summary>
        public const string NodeName = "EndIsUntilChangedFunction";

        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <c>TdEndIsUntilChangedFunction</c> class.
        /// </summary>
        /// <param name="is">Value for the <see cref="Is"/> property.</param>
        /// <param name="not">Value for the <see cref="Not"/> property.</param>
        /// <param name="keyword">Value for the <see cref="Keyword"/> property.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdEndIsUntilChangedFunction(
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
            // Is is checked before Keyword, so when both are null the exception names only "Is".
            // Not is an Option and may legally be empty, so it is not checked.
            string __missingKey = @is == null ? "Is" : (keyword == null ? "Keyword" : null);
            if (__missingKey != null)
            {
                // The parameter name passed here is what the builder's GetMissingMemberException
                // receives when a build fails for a missing member.
                throw new System.ArgumentNullException(__missingKey, "TdEndIsUntilChangedFunction must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Initializes a new <c>TdEndIsUntilChangedFunction</c> instance.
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
        protected TdEndIsUntilChangedFunction(
            SqlKeyword @is,
            Zenletia.Common.AST.Option<SqlNotKeywordBase> @not,
            TdKeyword keyword,
            int __filler
        ) : base(@is, @not, keyword, 0)
        {
        }

        /// <summary>
        /// Same null check as the three-argument constructor, but the node also keeps the given
        /// source location; locationInfo is passed by reference straight through to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdEndIsUntilChangedFunction(
            SqlKeyword @is,
            Zenletia.Common.AST.Option<SqlNotKeywordBase> @not,
            TdKeyword keyword,
            ref Zenletia.Common.AST.LocationInfo locationInfo
            ) : this(ref locationInfo, MemberValidation(@is, keyword) ? @is : default, @not, keyword)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdEndIsUntilChangedFunction(
            ref Zenletia.Common.AST.LocationInfo locationInfo,
            SqlKeyword @is,
            Zenletia.Common.AST.Option<SqlNotKeywordBase> @not,
            TdKeyword keyword
            ) : base(ref locationInfo, @is, @not, keyword)
        {
        }
        /// <summary>
        /// Error-node constructor; isError is forwarded unchanged, so this overload can also build
        /// a non-error node with only a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdEndIsUntilChangedFunction(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdEndIsUntilChangedFunction(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Always builds an error node (isError is true). NodeFactory uses it for a parse failure
        /// at a known location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdEndIsUntilChangedFunction(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdEndIsUntilChangedFunction(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
        #endregion

        #region Properties
        /// <summary>Exposes the <c>UNTIL_CHANGED</c> keyword.</summary>
        public TdKeyword Until_Changed { get { return this.Keyword; } }

        /// <summary>
        /// Type id that tree walkers switch on; it must match the Builder's TypeId, which uses the
        /// same constant.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.EndIsUntilChangedFunction;

        /// <summary>
        /// Slot order is Is, Not, Keyword and must stay in step with WriteChildren, CreateObject
        /// and SlotCount. Index 1 is filled through the Option, so an absent NOT still takes a
        /// slot.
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
                    // Only indices 0 to 2 are valid; anything else, including negatives, throws.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }


        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        #endregion

        #region Factory
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdEndIsUntilChangedFunction,TdEndIsUntilChangedFunction.Builder> Factory
        {
            get
            {
                // Lazily created on first access without locking; two threads may each create an
                // instance, and the last assignment wins. The instances behave the same, so either
                // one works.
                return factory ??= new NodeFactory();
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdEndIsUntilChangedFunction,TdEndIsUntilChangedFunction.Builder>
        {
            protected override TdEndIsUntilChangedFunction CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdEndIsUntilChangedFunction(ref location);
            }
            protected override TdEndIsUntilChangedFunction CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdEndIsUntilChangedFunction(text);
            }
            public override TdEndIsUntilChangedFunction.Builder CreateBuilder(TdEndIsUntilChangedFunction node)
            {
                return new TdEndIsUntilChangedFunction.Builder(node);
            }
        }
        #endregion Factory

        #region Serializer
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so the serialization layer finds it by
        /// composition and not by a direct reference.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdEndIsUntilChangedFunction>
        {
            /// <summary>
            /// Identifies this node type in serialized data; changing it stops previously written
            /// data from mapping back to this class.
            /// </summary>
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdEndIsUntilChangedFunction node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The write order Is, Not, Keyword is also the order CreateObject reads back;
                // reordering one without the other corrupts deserialization.
                ctx.Write(node.Is);
                node.Not.Serialize(ctx);
                ctx.Write(node.Keyword);
            }
            protected override TdEndIsUntilChangedFunction CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the unchecked constructor (trailing 0), so a stream holding a null Is or
                // Keyword is not rejected here. The three reads run left to right, matching the
                // write order.
                return new TdEndIsUntilChangedFunction((SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<SqlNotKeywordBase>.Read(ctx), (TdKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Must be unique among all serializer keys; the sibling UNTIL_CLOSED node uses a different
        /// value.
        /// </summary>
        private const long uniqueKey = 639276723624029741L;
        #endregion

        #region Private Methods
        /// <summary>
        /// Copies this node with new child nodes.
        /// </summary>
        /// <param name="not">The replacement for the <c>Not</c> property of the returned object. If <c>null</c>,
        /// the <c>Not</c> property is copied from the current object.</param>
        /// <returns>
        /// A new <c>TdEndIsUntilChangedFunction</c> instance with different cildren.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdEndIsFunction CopyEndIsFunction(Zenletia.Common.AST.Option<SqlNotKeywordBase>? @not, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            // Lets code that only knows the TdEndIsFunction base copy this node while keeping its
            // concrete type.
            return Copy(@not, trackerTokenSource);
        }

        /// <summary>
        /// Copies this node with new child nodes.
        /// </summary>
        /// <param name="not">The replacement for the <c>Not</c> property of the returned object. If <c>null</c>,
        /// the <c>Not</c> property is copied from the current object.</param>
        /// <returns>
        /// A new <c>TdEndIsUntilChangedFunction</c> instance with different cildren.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdEndIsUntilChangedFunction Copy(
            Zenletia.Common.AST.Option<SqlNotKeywordBase>? @not = null, 
            Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null
            )
        {
            // A null @not means "keep the current Not". An Option that is present but empty still
            // replaces it, which drops the NOT. Is and Keyword are always carried over unchanged,
            // and the copy is built through TdEmit, so it goes through that factory's checks.
            var copy = TdEmit.Instance.CreateEndIsUntilChangedFunction(is_: Is, @not: @not ?? Not, until_Changed: this.Keyword);
            // Records the link between the copy and this node, using the caller's token source
            // when one is given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Copies this node with new child nodes.
        /// </summary>
        /// <param name="ctx">The copy context.</param>
        /// <returns>
        /// A new <c>TdEndIsUntilChangedFunction</c> instance with different cildren.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every child goes through the replacer context, so one rewrite can swap any of them.
            // Is and Keyword can be replaced here even though Copy cannot change them.
            return TdEmit.Instance.CreateEndIsUntilChangedFunction(
                is_: ctx.Apply(Is),
                @not: ctx.Apply(Not),
                until_Changed: ctx.Apply(this.Keyword)
                );
        }
        #endregion
        #region Builder

        /// <summary>
        /// Represents a <see cref="TdEndIsUntilChangedFunction"/> node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdEndIsUntilChangedFunction>
        {
            /// <summary>
            /// Only Not is held here; Is and Keyword are not settable on this builder and come
            /// either from Origin or from TdEmit.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlNotKeywordBase> @not;

            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <c>Builder</c> class.
            /// </summary>
            /// <param name="origin">
            /// An optional <see cref="TdEndIsUntilChangedFunction"/> node to initialize the builder properties.
            /// </param>
            public Builder(TdEndIsUntilChangedFunction origin = null) : base(origin) 
            {
                if (origin != default)
                {
                    // An absent NOT on the origin leaves the member unset; this matters to
                    // BuildImpl, which then passes an Option built from a null value.
                    if (origin.Not.HasValue)
                    {
                        @not.Value = origin.Not.Value;
                    }
                }
            }
            #endregion
            public override int TypeId => TdConstants.EndIsUntilChangedFunction;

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
                // Returns an existing sub-builder for Not or creates one through the factory; the
                // ref lets the helper store it back into the member.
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
                // The ref lambda gives the proxy direct access to the field, so writes through the
                // slot reach this builder's member and not a copy.
                return CreateMemberProxy<Builder, SqlNotKeywordBase>(this, c => ref c.@not);
            }
            #endregion
            protected override TdEndIsUntilChangedFunction BuildImpl()
            {
                // When the builder started from a node, it copies that node so Is, Keyword and the
                // copy tracking are kept. A sub-builder, if set, takes precedence over a plain
                // value for Not.
                if (Origin != null)
                {
                    // Option.New always produces a non-null argument, so Copy replaces Not even
                    // when nothing was set, and does not fall back to the origin's value.
                    return Origin.Copy(Zenletia.Common.AST.Option.New<SqlNotKeywordBase>(((Zenletia.Common.AST.IBuilder<SqlNotKeywordBase>)@not.Builder)?.Build() ?? @not.Value), CopyTrackerToken);
                }
                try
                {
                    // With no origin, the node is built from scratch by TdEmit using only Not and
                    // the comments collected on the builder.
                    return TdEmit.Instance.EndIsUntilChangedFunction(@not: ((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlNotKeywordBase>)this.@not.Builder)?.Build() ?? @not.Value, comments: Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Turns the ArgumentNullException raised by member validation into the
                    // builder's missing-member error, which carries the member name from the
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }

    #endregion
}

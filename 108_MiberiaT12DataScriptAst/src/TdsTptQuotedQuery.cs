/*
 * Defines an immutable syntax-tree node with four children in a fixed order: an apostrophe
 * punctuator, a top-level script element holding the query, a semicolon punctuator and a closing
 * apostrophe punctuator. The internal constructors null-check all four children and then pass them
 * to protected constructors that store them. Other constructors make childless error nodes from a
 * location or from raw text. Tree walkers read the children through GetSlot in the order 0 to 3,
 * and the serializer writes and reads them in that same order. The nested Builder edits only the
 * query; it either copies an existing node or asks TdsEmit to create a new one.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using SnowFlake.Common.Script.Ast;

    /// <summary>
    /// IR node [<c>TptQuotedQuery</c>]
    /// </summary>
    ///<category>IR node</category>
    /// <param name="apostrophe">Field</param>
    /// <param name="query">Field</param>
    /// <param name="semicolon">Field</param>
    /// <param name="apostrophe2">Field</param>
    public class TdsTptQuotedQuery : TdsCompound, ITptAst
    {
        /// <summary>
        /// These four fields are assigned only in constructors; the error-node constructors leave
        /// all of them null.
        /// </summary>
        public readonly TdsPunctuator Apostrophe;
        public readonly IScriptTopLevelElement Query;
        public readonly TdsPunctuator Semicolon;
        public readonly TdsPunctuator Apostrophe2;

        /// <summary>
        /// Name of the architectural node
        /// </summary>
        public const string NodeName = "TptQuotedQuery";
        /// <summary>
        /// Created on the first read of Factory and then shared by every caller.
        /// </summary>
        private static NodeFactory factory = null;
        #region Constructors and Factories

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsTptQuotedQuery"/> class.
        /// </summary>
        /// <param name="apostrophe"></param>
        /// <param name="query"></param>
        /// <param name="semicolon"></param>
        /// <param name="apostrophe2"></param>
        [ExcludeFromCodeCoverage]
        internal TdsTptQuotedQuery(TdsPunctuator apostrophe, IScriptTopLevelElement query, TdsPunctuator semicolon, TdsPunctuator apostrophe2) : this(MemberValidation(apostrophe, query, semicolon, apostrophe2) ? apostrophe : null, query, semicolon, apostrophe2, 0) { }

        /// <summary>
        /// Checks the children in declaration order and reports the first null one by member name;
        /// for example, if both query and semicolon are null, the exception names "Query". It
        /// returns true only so that it can run inside a constructor initializer, so the
        /// conditional that uses it always yields apostrophe or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsPunctuator apostrophe, IScriptTopLevelElement query, TdsPunctuator semicolon, TdsPunctuator apostrophe2)
        {
            var parameterName =
                apostrophe == null ? "Apostrophe" :
                query == null ? "Query" :
                semicolon == null ? "Semicolon" :
                apostrophe2 == null ? "Apostrophe2" :
                null;

            if (parameterName != null)
            {
                throw new System.ArgumentNullException(parameterName, "TdsTptQuotedQuery must not contain null members.");
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// The unused __filler parameter only keeps this signature apart from the internal
        /// four-argument constructor; the children are stored without checks, and the serializer's
        /// CreateObject relies on this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptQuotedQuery(TdsPunctuator apostrophe, IScriptTopLevelElement query, TdsPunctuator semicolon, TdsPunctuator apostrophe2, int __filler) : base(0)
        {
            this.Apostrophe = apostrophe;
            this.Query = query;
            this.Semicolon = semicolon;
            this.Apostrophe2 = apostrophe2;
        }

        /// <summary>
        /// Runs the same validation as the first constructor and keeps the source location; the
        /// protected target takes the location first so the two signatures differ.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptQuotedQuery(TdsPunctuator apostrophe, IScriptTopLevelElement query, TdsPunctuator semicolon, TdsPunctuator apostrophe2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(apostrophe, query, semicolon, apostrophe2) ? apostrophe : null, query, semicolon, apostrophe2) { }

        /// <summary>
        /// Passes false as the base error flag, while the location-only error constructor below
        /// passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptQuotedQuery(ref LocationInfo locationInfo, TdsPunctuator apostrophe, IScriptTopLevelElement query, TdsPunctuator semicolon, TdsPunctuator apostrophe2) : base(ref locationInfo, false)
        {
            this.Apostrophe = apostrophe;
            this.Query = query;
            this.Semicolon = semicolon;
            this.Apostrophe2 = apostrophe2;
        }

        /// <summary>
        /// Lets derived types choose the error flag; the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptQuotedQuery(
            ref LocationInfo locationInfo,
            bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptQuotedQuery(
            Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location with no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptQuotedQuery(
            ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptQuotedQuery(PlainAtom node) : base(node) { }

        #endregion
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.TptQuotedQuery; }
        }
        /// <summary>
        /// The index order has to match SlotCount and the serializer's order; index 4 or higher
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Apostrophe);
                case 1: return slot.Fill(this.Query);
                case 2: return slot.Fill(this.Semicolon);
                case 3: return slot.Fill(this.Apostrophe2);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            get { return 4; }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptQuotedQuery, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Only the query can be replaced; passing null keeps the current Query, so a copy can
        /// never clear it. The punctuators are passed on as the same references, and TrackCopy
        /// records the new node against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptQuotedQuery Copy(IScriptTopLevelElement query = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tdsTptQuotedQuery = TdsEmit.Instance.CreateTptQuotedQuery(Apostrophe,
                query != null ? query : Query, Semicolon, Apostrophe2);
            TrackCopy(tdsTptQuotedQuery, trackerTokenSource);
            return tdsTptQuotedQuery;
        }
        /// <summary>
        /// Applies the context to each child in slot order and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTptQuotedQuery(
                ctx.Apply(Apostrophe),
                ctx.Apply(Query),
                ctx.Apply(Semicolon),
                ctx.Apply(Apostrophe2));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptQuotedQuery, Builder>
        {
            protected override TdsTptQuotedQuery CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptQuotedQuery(ref location);
            }

            protected override TdsTptQuotedQuery CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptQuotedQuery(text);
            }

            public override Builder CreateBuilder(TdsTptQuotedQuery node)
            {
                return new Builder(node);
            }
        }

        #region Serialization
        /// <summary>
        /// Exported as an ISerializerDelegate so it can be discovered through composition; Key tags
        /// this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptQuotedQuery>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(
                TdsTptQuotedQuery node,
                SerializerContext ctx)
            {
                // CreateObject reads the children back in this exact order, so the two methods
                // must change together.
                ctx.Write(node.Apostrophe);
                ctx.Write(node.Query);
                ctx.Write(node.Semicolon);
                ctx.Write(node.Apostrophe2);
            }

            /// <summary>
            /// Goes through the protected filler constructor, so read children skip
            /// MemberValidation.
            /// </summary>
            protected override TdsTptQuotedQuery CreateObject(SerializerContext ctx)
            {
                return new TdsTptQuotedQuery((TdsPunctuator)ctx.Read(),
                    (IScriptTopLevelElement)ctx.Read(), (TdsPunctuator)ctx.Read(),
                    (TdsPunctuator)ctx.Read(), 0);
            }
        }
        #endregion
        /// <summary>
        /// Returned by Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723739259116;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptQuotedQuery>
        {
            /// <summary>
            /// Query is the only member the builder tracks; nothing here sets the punctuators.
            /// </summary>
            Member<IScriptTopLevelElement> query;
            /// <summary>
            /// With an origin, the builder starts from its query; without one, the query stays
            /// unset until it is assigned or a builder is attached.
            /// </summary>
            public Builder(TdsTptQuotedQuery origin = null) : base(origin)
            {
                if (origin != null)
                {
                    query.Value = origin.Query;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.TptQuotedQuery; }
            }

            public IScriptTopLevelElement Query
            {
                get
                {
                    return query.Value;
                }
                set
                {
                    // Rejects null at assignment time rather than waiting until Build.
                    query.SetValue(value ?? throw new System.ArgumentNullException("value", "Query value can't be null."), this);
                }
            }

            /// <summary>
            /// Hands the query member by ref to the shared base-builder helper, so the helper can
            /// create a nested builder and attach it to the member.
            /// </summary>
            public TBuilder GetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, IScriptTopLevelElement
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<IScriptTopLevelElement, TNode, TBuilder>(factory, ref query);
            }

            public void SetQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, IScriptTopLevelElement
            {
                query.SetBuilder(builder, this);
            }

            /// <summary>
            /// A static lambda that returns a ref reaches the query field without capturing state.
            /// </summary>
            public MemberProxy<IScriptTopLevelElement> GetQuerySlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.query);
            }

            /// <summary>
            /// With an origin, the node is copied with the current query value and the builder's
            /// copy-tracker token. Otherwise TdsEmit receives only the query and the builder's
            /// comments, and an ArgumentNullException, such as one caused by a query that was never
            /// set, is turned into the missing-member exception.
            /// </summary>
            protected override TdsTptQuotedQuery BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(query.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.TptQuotedQuery(query.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

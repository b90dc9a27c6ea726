/*
 * Models a PostgreSQL query-derived expression node made of a by-query keyword, a subquery and an
 * AS clause, adding the AS clause to the ANSI base node. Internal constructors reject null members
 * before chaining, while protected ones skip that check, and the serializer rebuilds nodes through
 * one of them. The child order Keyword, Subquery, AsClause is shared by GetSlot, the serializer
 * and Replace, so all three must change together. AsClause is readonly, so changes go through Copy
 * or the nested Builder, which either copies an origin node or emits a fresh one through PgEmit.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
    public class PgExprByQuery : SqlExprByQuery
    {

        /// <summary>
        /// Assigned only by the member constructors; the error and text constructors leave it null.
        /// </summary>
        public readonly SqlAsClause AsClause;

        public const string NodeName = "ExprByQuery";
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

        /// <summary>
        /// Every constructor reads this field, which makes sure this class's static initializer has
        /// run and therefore read PgLanguageServices.InitToken.
        /// </summary>
        static readonly Nil InitToken = PgLanguageServices.InitToken;

        #region Constructors

        /// <summary>
        /// Validation runs inside the constructor initializer so that a null member throws before
        /// any base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgExprByQuery(SqlByQueryKeyword keyword, SqlSubQuery subquery, SqlAsClause asClause)
            : this(MemberValidation(keyword, subquery, asClause) ? keyword : null, subquery, asClause, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlByQueryKeyword keyword, SqlSubQuery subquery, SqlAsClause asClause)
        {
            // The first null member in Keyword, Subquery, AsClause order is reported; with a null
            // subquery and a null asClause, the exception names "Subquery".
            var param = keyword == null ? "Keyword" : subquery == null ? "Subquery" : asClause == null ? "AsClause" : null;
            if (param != null)
                throw new ArgumentNullException(param, "PgExprByQuery must not contain null members.");

            // Returns true or throws, so the ternary in the caller always passes the keyword
            // through unchanged.
            return true;
        }

        /// <summary>
        /// The extra int parameter only gives this unvalidated overload its own signature; the
        /// serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgExprByQuery(SqlByQueryKeyword keyword, SqlSubQuery subquery, SqlAsClause asClause, int __filler)
            : base(keyword, subquery, 0)
        {
            // A bare read of the field could be dropped as unused; KeepAlive keeps the reference
            // alive.
            GC.KeepAlive(InitToken);

          this.AsClause = asClause;
          }

  
        #endregion

        #region LocationInfo Constructors

        /// <summary>
        /// Same null checks as the plain constructor, then attaches the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgExprByQuery(SqlByQueryKeyword keyword, SqlSubQuery subquery, SqlAsClause asClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, subquery, asClause) ? keyword : null, subquery, asClause)
        { }

        [ExcludeFromCodeCoverage]
        protected PgExprByQuery(ref LocationInfo locationInfo, SqlByQueryKeyword keyword, SqlSubQuery subquery, SqlAsClause asClause)
            : base(ref locationInfo,keyword, subquery)
        {
            GC.KeepAlive(InitToken);

          this.AsClause = asClause;
          }

  
        #endregion

        #region Error Constructors

        /// <summary>
        /// Builds an error node with no members, so Keyword, Subquery and AsClause are not set
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgExprByQuery(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected internal PgExprByQuery(Sequence<PlainAtom> text)
            : base(text)
        {
            GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses this for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgExprByQuery(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected PgExprByQuery(PlainAtom node)
            : base(node)
        {
            GC.KeepAlive(InitToken);
        }

        #endregion
 
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.ExprByQuery; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index order must match SlotCount and the serializer's write order.
            switch (index)
            {
                case 0: return slot.Fill(Keyword);
                case 1: return slot.Fill(Subquery);
                case 2: return slot.Fill(AsClause);
                // Any index outside 0 to 2 throws, since SlotCount is 3.
                default: throw new ArgumentException("Index out of bounds");
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #region Factory

        private class NodeFactory : Factory<PgExprByQuery, PgExprByQuery.Builder>
        {
        [ExcludeFromCodeCoverage]
            protected override PgExprByQuery CreateErrorNode(ref LocationInfo location)
            {
                return new PgExprByQuery(ref location);
            }

        [ExcludeFromCodeCoverage]
            protected override PgExprByQuery CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgExprByQuery(text);
            }
            
        [ExcludeFromCodeCoverage]
            public override PgExprByQuery.Builder CreateBuilder(PgExprByQuery node)
            {
                return new PgExprByQuery.Builder(node);
            }
        }

        /// <summary>
        /// Created on first access of Factory and reused afterwards.
        /// </summary>
        private static PgExprByQuery.NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<PgExprByQuery, PgExprByQuery.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        #endregion

        #region Copy

        /// <summary>
        /// A null argument means keep this node's member, so Copy can replace members but never
        /// clear them; e.g. Copy(asClause: x) keeps Keyword and Subquery and swaps only the AS
        /// clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExprByQuery Copy(SqlByQueryKeyword keyword = null, SqlSubQuery subquery = null, SqlAsClause asClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateExprByQuery(keyword == null ? this.Keyword : keyword, subquery ?? Subquery, asClause ?? AsClause);
            // Records the copy against the optional tracker token source before it is returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion
        
        #region Replace

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context and a new node is emitted, so
            // replaced children never alter this node.
            return PgEmit.Instance.CreateExprByQuery(ctx.Apply(Keyword), ctx.Apply(Subquery), ctx.Apply(AsClause));
        }

        #endregion

        #region Serialize

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgExprByQuery>
        {
            public override long Key { get { return uniqueKey;  } }

            protected override void WriteChildren(PgExprByQuery node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject.
                ctx.Write(node.Keyword);
                ctx.Write(node.Subquery);
                ctx.Write(node.AsClause);
            }

            protected override PgExprByQuery CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads come back in write
                // order; the filler overload skips the null checks.
                return new PgExprByQuery((SqlByQueryKeyword)ctx.Read(), (SqlSubQuery)ctx.Read(), (SqlAsClause)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Serializer identity returned by Key; it has to stay distinct from other serializers'
        /// keys.
        /// </summary>
        const long uniqueKey = 639276723732051385L;

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgExprByQuery>
        {
            /// <summary>
            /// With an origin, the builder starts from that node's members; without one, each
            /// member must be set before building.
            /// </summary>
            public Builder(PgExprByQuery origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The keyword is held directly, while the subquery and AS clause are held in
                    // Member slots that can also hold child builders.
                    keyword = origin.Keyword;
                    subquery.Value = origin.Subquery;
                    asClause.Value = origin.AsClause;
                }
            }

        [ExcludeFromCodeCoverage]
            public override int TypeId { get { return PgConstants.ExprByQuery; } }

            SqlByQueryKeyword keyword;
            public SqlByQueryKeyword Keyword
            {
        [ExcludeFromCodeCoverage]
                get { return keyword; }
        [ExcludeFromCodeCoverage]
                set
                {
                    // Null is accepted only when an origin exists, because Copy then keeps the
                    // origin's keyword.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "Keyword value can't be null.");

                    keyword = value;
                    SetModified();
                }
            }

            Member<SqlSubQuery> subquery;
            public SqlSubQuery Subquery
            {
        [ExcludeFromCodeCoverage]
                get { return subquery.Value; }
        // Null is always rejected here, even with an origin.
        [ExcludeFromCodeCoverage]
                set { subquery.SetValue(value ?? throw new ArgumentNullException("value", "Subquery value can't be null."), this); }
            }

        [ExcludeFromCodeCoverage]
            public TBuilder GetSubqueryBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : SqlSubQuery
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder kept in the subquery slot, so later edits to it reach
                // this builder.
                return GetBuilder<SqlSubQuery,TNode,TBuilder>(factory, ref subquery);
            }

        [ExcludeFromCodeCoverage]
            public void SetSubqueryBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSubQuery
            {
                subquery.SetBuilder(builder, this);
            }
            // This method is defined for optimization only to avoid multiple creation of object.
            public MemberProxy<SqlSubQuery> GetSubquerySlot()
            {
                return BaseBuilder.CreateMemberProxy(this, builder => ref builder.subquery);
            }
            Member<SqlAsClause> asClause;
            public SqlAsClause AsClause
            {
        [ExcludeFromCodeCoverage]
                get { return asClause.Value; }
        // Null is always rejected, as with Subquery.
        [ExcludeFromCodeCoverage]
                set { asClause.SetValue(value ?? throw new ArgumentNullException("value", "AsClause value can't be null."), this); }
            }

        [ExcludeFromCodeCoverage]
            public TBuilder GetAsClauseBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : SqlAsClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlAsClause,TNode,TBuilder>(factory, ref asClause);
            }

        [ExcludeFromCodeCoverage]
            public void SetAsClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAsClause
            {
                asClause.SetBuilder(builder, this);
            }
            // This method is defined for optimization only to avoid multiple creation of object.
            public MemberProxy<SqlAsClause> GetAsClauseSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, builder => ref builder.asClause);
            }
            protected override PgExprByQuery BuildImpl()
            {
                // With an origin, the build goes through Copy, so unset or null members fall back
                // to the origin's values and the copy is tracked with this builder's token.
                if(Origin != null)
                    return Origin.Copy(keyword, subquery.GetValue(), asClause.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, the node is emitted through PgEmit, which receives
                    // whatever the builder currently holds.
                    return PgEmit.Instance.ExprByQuery(keyword, subquery.GetValue(), asClause.GetValue());
                }
                catch(ArgumentNullException tr)
                {
                    // An ArgumentNullException thrown while emitting is rethrown as the exception
                    // built by GetMissingMemberException.
                    throw GetMissingMemberException(tr);
                }
            }
        }

        #endregion
    
    }
}

/*
 * Holds one set-operation step of a query as an immutable syntax-tree node: a set operator plus
 * the query it applies to. Validating constructors reject a null member. The unchecked constructor
 * serves the serializer, and the error constructors keep only a location or text. Tree walkers see
 * the children as two ordered slots, and serialization uses the same Operator-then-Query order.
 * The nested Builder collects members, possibly seeded from an existing node, and makes a node
 * either by copying that origin or through SqlEmit.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.Assessment.AssessmentMode;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary>
    /// The class is itself an ISqlSetQuery, so one part can serve as the Query of another part.
    /// </summary>
    public class SqlSetOperationPart : SqlCompound, ISqlSelect, ISqlSetQuery
    {
        public readonly SqlSetOperator Operator;

        public readonly ISqlSetQuery Query;

        public const string NodeName = "SetOperationPart";

        /// <summary>
        /// The nested Serializer returns this value as its Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723486406925L;
        #region Constructors

        [ExcludeFromCodeCoverage]
        internal SqlSetOperationPart(SqlSetOperator @operator, ISqlSetQuery query)
          : this(MemberValidation(@operator, query) ? @operator : null, query, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlSetOperator @operator, ISqlSetQuery query)
        {
            string membername;
            if (null == @operator)
                membername = "Operator";
            else if (null == query)
                membername = "Query";
            else return true;

            throw new ArgumentNullException(membername, "SqlSetOperationPart must not contain null members.");
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetOperationPart(SqlSetOperator @operator, ISqlSetQuery query, int __filler) : base(0)
        {
            this.Operator = @operator;
            Query = query;
        }

        [ExcludeFromCodeCoverage]
        internal SqlSetOperationPart(SqlSetOperator @operator, ISqlSetQuery query, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(@operator, query) ? @operator : null, query)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlSetOperationPart(ref LocationInfo locationInfo, SqlSetOperator @operator, ISqlSetQuery query)
          : base(ref locationInfo, false)
        {
            this.Operator = @operator;
            Query = query;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetOperationPart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlSetOperationPart(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlSetOperationPart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlSetOperationPart(PlainAtom node) : base(node)
        { }

        #endregion

        #region Ast

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.SetOperationPart; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(0 == index)
                return slot.Fill(this.Operator);
            if(1 == index)
                return slot.Fill(Query);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        #endregion

        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSetOperationPart, Builder>
        {
            protected override SqlSetOperationPart CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSetOperationPart(ref location);
            }

            protected override SqlSetOperationPart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSetOperationPart(text);
            }

            public override Builder CreateBuilder(SqlSetOperationPart node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlSetOperationPart, Builder> Factory
        {
            // The NodeFactory is created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        #region Utils

        [ExcludeFromCodeCoverage]
        public SqlSetOperationPart Copy(SqlSetOperator @operator = null, ISqlSetQuery query = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateSetOperationPart(@operator ?? this.Operator, query ?? Query);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateSetOperationPart(ctx.Apply<SqlSetOperator>(Operator), ctx.Apply<ISqlSetQuery>(Query));
        }

        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSetOperationPart>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlSetOperationPart node, SerializerContext ctx)
            {
                ctx.Write(node.Operator);
                ctx.Write(node.Query);
            }

            protected override SqlSetOperationPart CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read gives the Operator and
                // the second the Query, matching WriteChildren. Reordering either method would
                // swap the members on reading.
                return new SqlSetOperationPart((SqlSetOperator)ctx.Read(), (ISqlSetQuery)ctx.Read(), 0);
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSetOperationPart>
        {
            private Member<SqlSetOperator> @operator;
            private Member<ISqlSetQuery> query;



            /// <summary>
            /// When seeded from an existing node, the builder starts with both of that node's
            /// members.
            /// </summary>
            public Builder(SqlSetOperationPart origin = null) : base(origin)
            {
                if(null != origin)
                {
                    @operator.Value = origin.Operator;
                    query.Value = origin.Query;
                }
            }

            public override int TypeId { get { return SqlConstants.SetOperationPart; } }

            public SqlSetOperator Operator
            {
                get { return @operator.Value; }
                // Rejects null when the value is assigned, which keeps the node's non-null members
                // intact before BuildImpl runs.
                set { @operator.SetValue(value ?? throw new System.ArgumentNullException("value", "Operator value can't be null."), this); }
            }
            public TBuilder GetOperatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSetOperator where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref @operator);
            }
            public void SetOperatorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSetOperator
            {
                @operator.SetBuilder(builder, this);
            }
            public MemberProxy<SqlSetOperator> GetOperatorSlot()
            {
                return CreateMemberProxy<Builder, SqlSetOperator>(this, builder => ref builder.@operator);
            }

            public ISqlSetQuery Query
            {
                get { return query.Value; }
                set { query.SetValue(value ?? throw new System.ArgumentNullException("value", "Query value can't be null."), this); }
            }
            public TBuilder GetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlSetQuery where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref query);
            }
            public void SetQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlSetQuery
            {
                query.SetBuilder(builder, this);
            }
            public MemberProxy<ISqlSetQuery> GetQuerySlot()
            {
                return CreateMemberProxy<Builder, ISqlSetQuery>(this, builder => ref builder.query);
            }


            protected override SqlSetOperationPart BuildImpl()
            {
                if(null != Origin)
                    return Origin.Copy(@operator.GetValue(), query.GetValue(), CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.SetOperationPart(@operator.GetValue(), query.GetValue());
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

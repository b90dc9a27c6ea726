/*
 * Defines the syntax-tree node for an INSERT whose rows come from a query. It holds an optional
 * insert column list, an optional override clause, a required query expression and an optional
 * USING clause. Nodes are made by constructors that null-check the query, by SqlEmit through Copy
 * and Replace, by the nested Builder, or read back by the Serializer. GetSlot, the constructors
 * and the Serializer all list the members in that order. The node also gives its columns and query
 * to callers through ISqlInsertQuerySource.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public class SqlInsertValuesSubQuery : SqlInsertIntoValues, Zenletia.Common.AST.ICompound, ISqlRowLocatorUseScope, ISqlInsertQuerySource
    {
        public const string NodeName = "InsertValuesSubQuery";

        /// <summary>
        /// Returned as the Serializer's Key for records of this node type.
        /// </summary>
        private const long uniqueKey = 639276723485950769L;

        /// <summary>
        /// Created by the Factory property on first access and kept for later calls.
        /// </summary>
        private static NodeFactory factory;

        public readonly Option<SqlInsertColumnList> ColumnList;

        public readonly Option<SqlOverrideClause> OverrideClause;

        /// <summary>
        /// The only member that must be non-null; the validating constructors and the Builder
        /// setter both reject null.
        /// </summary>
        public readonly ISqlQuery QueryExpression;

        public readonly Option<SqlUsing> UsingClause;

        /// <summary>
        /// Returns null rather than an empty sequence when there is no column list, so callers must
        /// check for null before they enumerate.
        /// </summary>
        Sequence<SqlExpr, SqlComma> ISqlInsertQuerySource.GetInsertColumns()
        {
            if (ColumnList.HasValue)
            {
                return ColumnList.Value.ColumnList;
            }

            return null;
        }

        ISqlQuery ISqlInsertQuerySource.GetSourceQuery()
        {
            return QueryExpression;
        }

        /// <summary>
        /// Throws ArgumentNullException when the query is missing and otherwise returns true. It
        /// returns a bool so it can run inside a constructor-chaining expression, before the
        /// constructor that assigns the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlQuery queryExpression)
        {
            string memberName = queryExpression == null ? "QueryExpression" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "SqlInsertValuesSubQuery must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The ternary always yields columnList, because MemberValidation either returns true or
        /// throws; its only effect is to run the null check first. The trailing 0 selects the
        /// overload that takes an int.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsertValuesSubQuery(Option<SqlInsertColumnList> columnList, Option<SqlOverrideClause> overrideClause, ISqlQuery queryExpression, Option<SqlUsing> usingClause) : this(MemberValidation(queryExpression) ? columnList : default, overrideClause, queryExpression, usingClause, 0) { }

        /// <summary>
        /// Uses the same validation step as the overload above, then passes the source location on
        /// to the location-aware constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsertValuesSubQuery(Option<SqlInsertColumnList> columnList, Option<SqlOverrideClause> overrideClause, ISqlQuery queryExpression, Option<SqlUsing> usingClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(queryExpression) ? columnList : default, overrideClause, queryExpression, usingClause) { }

        /// <summary>
        /// The int parameter only makes this signature differ from the internal four-argument
        /// constructor. This overload assigns the fields without the null check, and it is the one
        /// the Serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertValuesSubQuery(Option<SqlInsertColumnList> columnList, Option<SqlOverrideClause> overrideClause, ISqlQuery queryExpression, Option<SqlUsing> usingClause, int __filler) : base(0)
        {
            ColumnList = columnList;
            OverrideClause = overrideClause;
            QueryExpression = queryExpression;
            UsingClause = usingClause;
        }

        [ExcludeFromCodeCoverage]
        protected SqlInsertValuesSubQuery(ref LocationInfo locationInfo, Option<SqlInsertColumnList> columnList, Option<SqlOverrideClause> overrideClause, ISqlQuery queryExpression, Option<SqlUsing> usingClause) : base(ref locationInfo, false)
        {
            ColumnList = columnList;
            OverrideClause = overrideClause;
            QueryExpression = queryExpression;
            UsingClause = usingClause;
        }

        [ExcludeFromCodeCoverage]
        protected SqlInsertValuesSubQuery(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text. NodeFactory.CreateErrorNode calls this constructor
        /// and the location-only one below, which passes isError as true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlInsertValuesSubQuery(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlInsertValuesSubQuery(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlInsertValuesSubQuery(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.InsertValuesSubQuery;

        /// <summary>
        /// Exposes the four members as child slots in declaration order. Optional members fill the
        /// slot through Option.Fill, and the query is cast to ICompound. Any index outside 0 to 3
        /// throws, so SlotCount must stay in step with these cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return ColumnList.Fill(ref slot);
                case 1:
                    return OverrideClause.Fill(ref slot);
                case 2:
                    return slot.Fill((Zenletia.Common.AST.ICompound)QueryExpression);
                case 3:
                    return UsingClause.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlInsertValuesSubQuery, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The nullable Option parameters tell "not given" apart from "given". A null argument
        /// keeps this node's member, while any Option passed in, even one with no value, replaces
        /// it. A null query falls back to the current one, so the query can be replaced but never
        /// cleared. For example, Copy(usingClause: u) keeps the column list, override clause and
        /// query and takes only u.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlInsertValuesSubQuery Copy(Option<SqlInsertColumnList>? columnList = default, Option<SqlOverrideClause>? overrideClause = default, ISqlQuery queryExpression = null, Option<SqlUsing>? usingClause = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlInsertValuesSubQuery copy = SqlEmit.Instance.CreateInsertValuesSubQuery(columnList ?? ColumnList, overrideClause ?? OverrideClause, queryExpression ?? QueryExpression, usingClause ?? UsingClause);
            // Records the copy through TrackCopy with the given token source, which may be null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with each member passed through the replacer context, keeping the same
        /// member order as the constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateInsertValuesSubQuery(ctx.Apply<SqlInsertColumnList>(ColumnList), ctx.Apply<SqlOverrideClause>(OverrideClause), ctx.Apply<ISqlQuery>(QueryExpression), ctx.Apply<SqlUsing>(UsingClause));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlInsertValuesSubQuery, Builder>
        {
            protected override SqlInsertValuesSubQuery CreateErrorNode(ref LocationInfo location)
            {
                return new SqlInsertValuesSubQuery(ref location);
            }

            protected override SqlInsertValuesSubQuery CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlInsertValuesSubQuery(text);
            }

            public override Builder CreateBuilder(SqlInsertValuesSubQuery node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlInsertValuesSubQuery>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the members in slot order; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(SqlInsertValuesSubQuery node, SerializerContext ctx)
            {
                node.ColumnList.Serialize(ctx);
                node.OverrideClause.Serialize(ctx);
                ctx.Write<ISqlQuery>(node.QueryExpression);
                node.UsingClause.Serialize(ctx);
            }

            protected override SqlInsertValuesSubQuery CreateObject(SerializerContext ctx)
            {
                // Reads the members in the order WriteChildren wrote them and uses the int-filler
                // constructor, so no null check of the query runs here.
                return new SqlInsertValuesSubQuery(Option<SqlInsertColumnList>.Read(ctx), Option<SqlOverrideClause>.Read(ctx), (ISqlQuery)ctx.Read(), Option<SqlUsing>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlInsertValuesSubQuery>
        {
            private BaseBuilder.Member<SqlInsertColumnList> columnList;
            private BaseBuilder.Member<SqlOverrideClause> overrideClause;
            private BaseBuilder.Member<ISqlQuery> queryExpression;
            private BaseBuilder.Member<SqlUsing> usingClause;

            /// <summary>
            /// When an origin node is given, each optional member is copied only if it is present,
            /// so an absent member stays unset, while the query is always copied. BuildImpl later
            /// derives the result from this origin instead of emitting a new node.
            /// </summary>
            public Builder(SqlInsertValuesSubQuery origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.ColumnList.HasValue)
                    {
                        columnList.Value = origin.ColumnList.Value;
                    }

                    if (origin.OverrideClause.HasValue)
                    {
                        overrideClause.Value = origin.OverrideClause.Value;
                    }

                    queryExpression.Value = origin.QueryExpression;
                    if (origin.UsingClause.HasValue)
                    {
                        usingClause.Value = origin.UsingClause.Value;
                    }
                }
            }

            public override int TypeId => SqlConstants.InsertValuesSubQuery;

            public SqlInsertColumnList ColumnList
            {
                get => columnList.Value;
                set => columnList.SetValue(value, this);
            }

            /// <summary>
            /// Creates a child builder for the column list through the given factory and stores it
            /// in the columnList member, where BuildImpl prefers it over a plain value.
            /// </summary>
            public TBuilder GetColumnListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlInsertColumnList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlInsertColumnList, TNode, TBuilder>(factory, ref columnList);
            }

            /// <summary>
            /// Shorthand that passes SqlInsertColumnList's own Factory.
            /// </summary>
            public SqlInsertColumnList.Builder GetColumnListBuilder()
            {
                return GetColumnListBuilder<SqlInsertColumnList, SqlInsertColumnList.Builder>(SqlInsertColumnList.Factory);
            }

            public void SetColumnListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertColumnList
            {
                columnList.SetBuilder((IAstBuilder<SqlInsertColumnList>)builder, this);
            }

            /// <summary>
            /// Returns a proxy that reaches the columnList member by reference, so writes made
            /// through it land in this builder.
            /// </summary>
            public MemberProxy<SqlInsertColumnList> GetColumnListSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlInsertColumnList>(this, builder => ref builder.columnList);
            }

            public SqlOverrideClause OverrideClause
            {
                get => overrideClause.Value;
                set => overrideClause.SetValue(value, this);
            }

            public TBuilder GetOverrideClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlOverrideClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlOverrideClause, TNode, TBuilder>(factory, ref overrideClause);
            }

            public void SetOverrideClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOverrideClause
            {
                overrideClause.SetBuilder((IAstBuilder<SqlOverrideClause>)builder, this);
            }

            public MemberProxy<SqlOverrideClause> GetOverrideClauseSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlOverrideClause>(this, builder => ref builder.overrideClause);
            }

            public ISqlQuery QueryExpression
            {
                get => queryExpression.Value;
                // Null is rejected here too, matching the node's rule that the query must exist.
                set => queryExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "QueryExpression value can't be null."), this);
            }

            public TBuilder GetQueryExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlQuery
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlQuery, TNode, TBuilder>(factory, ref queryExpression);
            }

            public void SetQueryExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlQuery
            {
                queryExpression.SetBuilder((IAstBuilder<ISqlQuery>)builder, this);
            }

            public MemberProxy<ISqlQuery> GetQueryExpressionSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, ISqlQuery>(this, builder => ref builder.queryExpression);
            }

            public SqlUsing UsingClause
            {
                get => usingClause.Value;
                set => usingClause.SetValue(value, this);
            }

            public TBuilder GetUsingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlUsing
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlUsing, TNode, TBuilder>(factory, ref usingClause);
            }

            public SqlUsing.Builder GetUsingClauseBuilder()
            {
                return GetUsingClauseBuilder<SqlUsing, SqlUsing.Builder>(SqlUsing.Factory);
            }

            public void SetUsingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing
            {
                usingClause.SetBuilder((IAstBuilder<SqlUsing>)builder, this);
            }

            public MemberProxy<SqlUsing> GetUsingClauseSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlUsing>(this, builder => ref builder.usingClause);
            }

            /// <summary>
            /// For each optional member a pending child builder wins over a stored value. If a
            /// builder is set, its Build result is used; otherwise the stored value is used, which
            /// may be null.
            /// </summary>
            protected override SqlInsertValuesSubQuery BuildImpl()
            {
                SqlInsertColumnList builtColumnList = ((IBuilder<SqlInsertColumnList>)columnList.Builder)?.Build() ?? columnList.Value;
                SqlOverrideClause builtOverrideClause = ((IBuilder<SqlOverrideClause>)overrideClause.Builder)?.Build() ?? overrideClause.Value;
                SqlUsing builtUsingClause = ((IBuilder<SqlUsing>)usingClause.Builder)?.Build() ?? usingClause.Value;

                // With an origin, the result comes from Origin.Copy. Each optional member is
                // wrapped by Option.New and so is always passed, which means the built values
                // replace the origin's. The query is passed as it is, so if GetValue yields null,
                // Copy keeps the origin's query.
                if (Origin is not null)
                {
                    return Origin.Copy(Option.New(builtColumnList), Option.New(builtOverrideClause), queryExpression.GetValue(), Option.New(builtUsingClause), CopyTrackerToken);
                }

                // Without an origin, SqlEmit builds the node with the query as the first argument.
                // An ArgumentNullException from a missing member is rethrown as the exception that
                // GetMissingMemberException produces.
                try
                {
                    return SqlEmit.Instance.InsertValuesSubQuery(queryExpression.GetValue(), builtColumnList, builtOverrideClause, builtUsingClause);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}

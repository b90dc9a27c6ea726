/*
 * Represents a scan query as a syntax tree node with readonly fields and six children: a required
 * data source expression, required interval, column and order-by sequences, and an optional filter
 * and limit. Nodes come from validating constructors that reject null required members, from Copy
 * and Replace (both rebuild through DrEmit.Instance), or from the nested Builder, which collects
 * edits and produces a new node when built. GetSlot exposes the children by index 0 to 5, and the
 * nested Serializer writes and reads them in that same order. The member order must therefore stay
 * aligned across the constructors, GetSlot, WriteChildren and CreateObject. NodeFactory supplies
 * error nodes and builders for the shared Factory.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Druid.Sql.Ast
{
    public class DrNativeScanQuery : DrStat, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, IScriptTopLevelElement, ISqlCodeUnit, ISqlReferencingElement, ISqlNamedElement
    {
        /// <summary>
        /// Required, like Intervals, Columns and OrderBy: the validating constructors throw
        /// ArgumentNullException when any of these is null. Filter and Limit are Options, so their
        /// absence is an empty Option rather than null.
        /// </summary>
        public readonly SqlExpr DataSource;
        public readonly Sequence<DrInterval> Intervals;
        public readonly Option<DrFilter> Filter;
        public readonly Sequence<SqlExpr, SqlComma> Columns;
        public readonly Sequence<DrOrderByColumn> OrderBy;
        public readonly Option<SqlExpr> Limit;

        public const string NodeName = "NativeScanQuery";

        /// <summary>
        /// Created by the Factory property on first access and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723716772613L;

        public string CodeUnitCategory => "DQL";

        public ElementKind GetElementKind()
        {
            return ElementKind.DruidNativeQuery;
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// dataSource through unchanged. It exists only to run the check inside the constructor
        /// initializer, before any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DrNativeScanQuery(SqlExpr dataSource, Sequence<DrInterval> intervals, Option<DrFilter> filter, Sequence<SqlExpr, SqlComma> columns, Sequence<DrOrderByColumn> orderBy, Option<SqlExpr> limit)
            : this(MemberValidation(dataSource, intervals, columns, orderBy) ? dataSource : null, intervals, filter, columns, orderBy, limit, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr dataSource, Sequence<DrInterval> intervals, Sequence<SqlExpr, SqlComma> columns, Sequence<DrOrderByColumn> orderBy)
        {
            // Checks run in declaration order, so only the first missing member is named. For
            // example, null intervals plus null columns reports "Intervals".
            string missingMember = dataSource is null ? "DataSource"
                : intervals is null ? "Intervals"
                : columns is null ? "Columns"
                : orderBy is null ? "OrderBy"
                : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "DrNativeScanQuery must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without validation. The unused int only separates this overload from the
        /// validating one, and the deserializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrNativeScanQuery(SqlExpr dataSource, Sequence<DrInterval> intervals, Option<DrFilter> filter, Sequence<SqlExpr, SqlComma> columns, Sequence<DrOrderByColumn> orderBy, Option<SqlExpr> limit, int __filler)
            : base(0)
        {
            DataSource = dataSource;
            Intervals = intervals;
            Filter = filter;
            Columns = columns;
            OrderBy = orderBy;
            Limit = limit;
        }

        [ExcludeFromCodeCoverage]
        internal DrNativeScanQuery(SqlExpr dataSource, Sequence<DrInterval> intervals, Option<DrFilter> filter, Sequence<SqlExpr, SqlComma> columns, Sequence<DrOrderByColumn> orderBy, Option<SqlExpr> limit, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dataSource, intervals, columns, orderBy) ? dataSource : null, intervals, filter, columns, orderBy, limit)
        {
        }

        /// <summary>
        /// Non-validating counterpart that also records the source location; the validating
        /// overload above reaches it after the check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrNativeScanQuery(ref LocationInfo locationInfo, SqlExpr dataSource, Sequence<DrInterval> intervals, Option<DrFilter> filter, Sequence<SqlExpr, SqlComma> columns, Sequence<DrOrderByColumn> orderBy, Option<SqlExpr> limit)
            : base(ref locationInfo, false)
        {
            DataSource = dataSource;
            Intervals = intervals;
            Filter = filter;
            Columns = columns;
            OrderBy = orderBy;
            Limit = limit;
        }

        /// <summary>
        /// Error-node constructors leave all six members at their defaults: null for DataSource and
        /// the sequences, empty for the Options. Code that reads children must not assume the
        /// validated rules hold on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrNativeScanQuery(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal DrNativeScanQuery(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory for an error node known only by location; isError is passed as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DrNativeScanQuery(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DrNativeScanQuery(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DrConstants.NativeScanQuery;

        /// <summary>
        /// Index order 0 to 5 matches the member order of the constructors and the serializer. Any
        /// index outside 0..SlotCount-1 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // DataSource is a single node filled directly. The other members fill the slot
                    // themselves, including the Options, which may be empty.
                    return slot.Fill((ICompound)DataSource);
                case 1:
                    return Intervals.Fill(ref slot);
                case 2:
                    return Filter.Fill(ref slot);
                case 3:
                    return Columns.Fill(ref slot);
                case 4:
                    return OrderBy.Fill(ref slot);
                case 5:
                    return Limit.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        [ExcludeFromCodeCoverage]
        public static Factory<DrNativeScanQuery, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument, or a nullable Option argument with no value, keeps the current member.
        /// Passing an Option that holds nothing clears filter or limit, which plain null could not
        /// express. The result is created through DrEmit.Instance, then TrackCopy records it with
        /// the optional tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DrNativeScanQuery Copy(SqlExpr dataSource = null, Sequence<DrInterval> intervals = null, Option<DrFilter>? filter = default, Sequence<SqlExpr, SqlComma> columns = null, Sequence<DrOrderByColumn> orderBy = null, Option<SqlExpr>? limit = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            DrNativeScanQuery copy = DrEmit.Instance.CreateNativeScanQuery(
                dataSource ?? DataSource,
                intervals ?? Intervals,
                filter.HasValue ? filter.Value : Filter,
                columns ?? Columns,
                orderBy ?? OrderBy,
                limit.HasValue ? limit.Value : Limit);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member passes through ctx.Apply and a new node is created from the results, so
            // this node's own fields are not reassigned.
            return DrEmit.Instance.CreateNativeScanQuery(
                ctx.Apply<SqlExpr>(DataSource),
                ctx.Apply<DrInterval>(Intervals),
                ctx.Apply<DrFilter>(Filter),
                ctx.Apply<SqlExpr, SqlComma>(Columns),
                ctx.Apply<DrOrderByColumn>(OrderBy),
                ctx.Apply<SqlExpr>(Limit));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DrNativeScanQuery, Builder>
        {
            /// <summary>
            /// Error nodes made here carry only a location or the raw text, with no validated
            /// members.
            /// </summary>
            protected override DrNativeScanQuery CreateErrorNode(ref LocationInfo location)
            {
                return new DrNativeScanQuery(ref location);
            }

            protected override DrNativeScanQuery CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DrNativeScanQuery(text);
            }

            public override Builder CreateBuilder(DrNativeScanQuery node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DrNativeScanQuery>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written in the exact order CreateObject reads them. Reordering one side
            /// without the other breaks reading of stored data.
            /// </summary>
            protected override void WriteChildren(DrNativeScanQuery node, SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.DataSource);
                SequenceExt.Serialize<DrInterval>(node.Intervals, ctx);
                node.Filter.Serialize(ctx);
                SequenceExt.Serialize<SqlExpr, SqlComma>(node.Columns, ctx);
                SequenceExt.Serialize<DrOrderByColumn>(node.OrderBy, ctx);
                node.Limit.Serialize(ctx);
            }

            protected override DrNativeScanQuery CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so stored data with null required members
                // is restored without the ArgumentNullException check.
                return new DrNativeScanQuery(
                    (SqlExpr)ctx.Read(),
                    Sequence<DrInterval>.Read(ctx),
                    Option<DrFilter>.Read(ctx),
                    Sequence<SqlExpr, SqlComma>.Read(ctx),
                    Sequence<DrOrderByColumn>.Read(ctx),
                    Option<SqlExpr>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DrNativeScanQuery>
        {
            /// <summary>
            /// Single members live in Member wrappers that can hold either a value or a child
            /// builder. Each sequence keeps its current value plus a sequence builder created on
            /// demand, which takes precedence at build time when present.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> dataSource;
            private Sequence<DrInterval> intervals;
            private SequenceBuilder<DrInterval> intervalsBuilder;
            private BaseBuilder.Member<DrFilter> filter;
            private Sequence<SqlExpr, SqlComma> columns;
            private SequenceBuilder<SqlExpr, SqlComma> columnsBuilder;
            private Sequence<DrOrderByColumn> orderBy;
            private SequenceBuilder<DrOrderByColumn> orderByBuilder;
            private BaseBuilder.Member<SqlExpr> limit;

            public Builder(DrNativeScanQuery origin = null)
                : base(origin)
            {
                // Copies the origin's members into the builder so that untouched members keep
                // their values on Build.
                if (origin is not null)
                {
                    dataSource.Value = origin.DataSource;
                    intervals = origin.Intervals;
                    // Options are unwrapped only when they hold a value, so an empty Filter or
                    // Limit leaves the Member unset.
                    if (origin.Filter.HasValue)
                    {
                        filter.Value = origin.Filter.Value;
                    }
                    columns = origin.Columns;
                    orderBy = origin.OrderBy;
                    if (origin.Limit.HasValue)
                    {
                        limit.Value = origin.Limit.Value;
                    }
                }
            }

            public override int TypeId => DrConstants.NativeScanQuery;

            public SqlExpr DataSource
            {
                get => dataSource.Value;
                // Null is rejected because DataSource is required; the Filter and Limit setters
                // accept null.
                set => dataSource.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DataSource value can't be null."), this);
            }

            public TBuilder GetDataSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref dataSource);
            }

            public void SetDataSourceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                dataSource.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetDataSourceSlot()
            {
                // The accessor returns the field by ref, so the proxy reads and writes this
                // builder's own Member rather than a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, new BaseBuilder.MemberAccessor<SqlExpr, Builder>(builder => ref builder.dataSource));
            }

            /// <summary>
            /// Created on first access from the current intervals. Once it exists, BuildImpl uses
            /// its Build result instead of the intervals field.
            /// </summary>
            public SequenceBuilder<DrInterval> IntervalsBuilder => intervalsBuilder ?? (intervalsBuilder = CreateSequenceBuilder<DrInterval>(intervals));

            public Sequence<DrInterval> Intervals
            {
                get => intervals;
                set
                {
                    // Assigning a whole sequence discards the cached builder, so edits made
                    // earlier through IntervalsBuilder are lost. Assign first, then edit through
                    // the builder.
                    intervals = value;
                    SetModified();
                    intervalsBuilder = null;
                }
            }

            public DrFilter Filter
            {
                get => filter.Value;
                set => filter.SetValue(value, this);
            }

            public TBuilder GetFilterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DrFilter
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DrFilter, TNode, TBuilder>(factory, ref filter);
            }

            public void SetFilterBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DrFilter
            {
                filter.SetBuilder((IAstBuilder<DrFilter>)builder, this);
            }

            public MemberProxy<DrFilter> GetFilterSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, DrFilter>(this, new BaseBuilder.MemberAccessor<DrFilter, Builder>(builder => ref builder.filter));
            }

            public SequenceBuilder<SqlExpr, SqlComma> ColumnsBuilder => columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder<SqlExpr, SqlComma>(columns));

            public Sequence<SqlExpr, SqlComma> Columns
            {
                get => columns;
                set
                {
                    // As with Intervals, the cached ColumnsBuilder is dropped, so earlier builder
                    // edits do not survive this assignment.
                    columns = value;
                    SetModified();
                    columnsBuilder = null;
                }
            }

            public SequenceBuilder<DrOrderByColumn> OrderByBuilder => orderByBuilder ?? (orderByBuilder = CreateSequenceBuilder<DrOrderByColumn>(orderBy));

            public Sequence<DrOrderByColumn> OrderBy
            {
                get => orderBy;
                set
                {
                    // Drops OrderByBuilder for the same reason as the Intervals and Columns
                    // setters.
                    orderBy = value;
                    SetModified();
                    orderByBuilder = null;
                }
            }

            public SqlExpr Limit
            {
                get => limit.Value;
                set => limit.SetValue(value, this);
            }

            public TBuilder GetLimitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref limit);
            }

            public void SetLimitBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                limit.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetLimitSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, new BaseBuilder.MemberAccessor<SqlExpr, Builder>(builder => ref builder.limit));
            }

            /// <summary>
            /// For every member, a child builder's result is preferred over the stored value.
            /// </summary>
            protected override DrNativeScanQuery BuildImpl()
            {
                if (Origin is not null)
                {
                    // With an origin, the result goes through the origin's Copy and is linked
                    // through CopyTrackerToken. Filter and limit are rewrapped in Options so that
                    // Copy treats them as given rather than as kept.
                    return Origin.Copy(
                        dataSource.GetValue(),
                        intervalsBuilder?.Build() ?? intervals,
                        Option.New<DrFilter>(filter.Builder?.Build() ?? filter.Value),
                        columnsBuilder?.Build() ?? columns,
                        orderByBuilder?.Build() ?? orderBy,
                        Option.New<SqlExpr>(limit.Builder?.Build() ?? limit.Value),
                        CopyTrackerToken);
                }
                // Without an origin, the node is created from scratch. An ArgumentNullException,
                // such as one for a required member that was never set, is rethrown through
                // GetMissingMemberException.
                try
                {
                    return DrEmit.Instance.NativeScanQuery(
                        dataSource.GetValue(),
                        intervalsBuilder?.Build() ?? intervals,
                        filter.Builder?.Build() ?? filter.Value,
                        columnsBuilder?.Build() ?? columns,
                        orderByBuilder?.Build() ?? orderBy,
                        limit.Builder?.Build() ?? limit.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

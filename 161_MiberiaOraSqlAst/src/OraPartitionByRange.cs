/*
 * Represents an Oracle PARTITION BY RANGE clause as a syntax-tree node: fixed keyword and
 * punctuation tokens, a column-name list, and an optional interval sub-clause, all held in
 * readonly fields. The internal constructors reject null members and then chain into protected
 * constructors that only assign fields; other constructors build error nodes from a location or
 * from raw text. Tree walkers read children through GetSlot in the fixed order 0 to 6, and the
 * serializer writes and reads the same order. Changes go through Copy, Replace or the nested
 * Builder, and the Builder exposes only Columns and Interval.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

#pragma warning disable CS1591

namespace Miberia.Ora.Sql.Ast
{
    public class OraPartitionByRange : OraCompound
    {
        public readonly OraKeyword Partition;
        public readonly SqlKeyword By;
        public readonly SqlKeyword Range;
        public readonly SqlPunctuator Lpar;
        public readonly SqlNameList Columns;
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// Interval is an Option rather than a nullable reference, so an absent sub-clause has its
        /// own state; it is the only member that MemberValidation does not check.
        /// </summary>
        public readonly Option<OraPartitionByInterval> Interval;

        public new const string NodeName = "PartitionByRange";

        /// <summary>
        /// Created on the first read of Factory and cached here for later reads.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key, which identifies this node type to the serialization
        /// context.
        /// </summary>
        private const long uniqueKey = 639276723778845146L;

        /// <summary>
        /// Validation runs inside the this(...) argument list because nothing can run before a
        /// chained constructor call. MemberValidation either throws or returns true, so the null
        /// branch of the conditional is never taken and exists only to produce a value. The
        /// trailing 0 selects the protected overload with __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPartitionByRange(
            OraKeyword partition,
            SqlKeyword by,
            SqlKeyword range,
            SqlPunctuator lpar,
            SqlNameList columns,
            SqlPunctuator rpar,
            Option<OraPartitionByInterval> interval
            ) :
            this(
                (MemberValidation(partition,
                by,
                range,
                lpar,
                columns,
                rpar))
                ? partition
                : null,
                by,
                range,
                lpar,
                columns,
                rpar,
                interval,
                0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            OraKeyword partition,
            SqlKeyword by,
            SqlKeyword range,
            SqlPunctuator lpar,
            SqlNameList columns,
            SqlPunctuator rpar)
        {
            // Members are checked in declaration order, so the exception names the first null one:
            // if both by and columns are null, ParamName is "By".
            var paramName =
            partition is null ? "Partition" :
            by is null ? "By" :
            range is null ? "Range" :
            lpar is null ? "Lpar" :
            columns is null ? "Columns" :
            rpar is null ? "Rpar" :
            null;
            if (paramName is not null)
                throw new System.ArgumentNullException(paramName, "OraPartitionByRange must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler only gives this overload a signature distinct from the internal constructor
        /// with the same member parameters; its value is never read. No validation happens here, so
        /// callers must pass checked members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPartitionByRange(
            OraKeyword partition,
            SqlKeyword by,
            SqlKeyword range,
            SqlPunctuator lpar,
            SqlNameList columns,
            SqlPunctuator rpar,
            Option<OraPartitionByInterval> interval,
            int __filler
            ) :
            base(0)
        {
            this.Partition = partition;
            this.By = by;
            this.Range = range;
            this.Lpar = lpar;
            this.Columns = columns;
            this.Rpar = rpar;
            this.Interval = interval;
            
        }

        /// <summary>
        /// Same validation path as the constructor without a location. The location is passed by
        /// ref through to the protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPartitionByRange(
            OraKeyword partition,
            SqlKeyword by,
            SqlKeyword range,
            SqlPunctuator lpar,
            SqlNameList columns,
            SqlPunctuator rpar,
            Option<OraPartitionByInterval> interval,
            ref LocationInfo locationInfo) :
            this(ref locationInfo, (MemberValidation(partition,
            by,
            range,
            lpar,
            columns,
            rpar))
            ? partition
            : null, by, range, lpar, columns, rpar, interval)
        {
        }

        /// <summary>
        /// Passes false for the base isError flag, which marks a normal node. The error-node
        /// constructor below passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPartitionByRange(
            ref LocationInfo locationInfo,
            OraKeyword partition,
            SqlKeyword by,
            SqlKeyword range,
            SqlPunctuator lpar,
            SqlNameList columns,
            SqlPunctuator rpar,
            Option<OraPartitionByInterval> interval) :
            base(ref locationInfo, false)
        {
            this.Partition = partition;
            this.By = by;
            this.Range = range;
            this.Lpar = lpar;
            this.Columns = columns;
            this.Rpar = rpar;
            this.Interval = interval;
            
        }

        [ExcludeFromCodeCoverage]
        protected OraPartitionByRange(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text and leaves every member null.
        /// NodeFactory.CreateErrorNode(text) uses this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPartitionByRange(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location (isError true) with all members left null.
        /// NodeFactory.CreateErrorNode(location) uses this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPartitionByRange(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPartitionByRange(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PartitionByRange;

        /// <summary>
        /// The slot order matches the field order and the serializer order. Slot 6 delegates to the
        /// Option, which decides how an absent interval fills the slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Partition);
                case 1: return slot.Fill(this.By);
                case 2: return slot.Fill(this.Range);
                case 3: return slot.Fill(this.Lpar);
                case 4: return slot.Fill(this.Columns);
                case 5: return slot.Fill(this.Rpar);
                case 6: return this.Interval.Fill(ref slot);
                default:
                    // Any index outside 0 to 6 ends here, for example 7, which equals SlotCount.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        #region Factory

        [ExcludeFromCodeCoverage]
        public static new Factory<OraPartitionByRange, OraPartitionByRange.Builder> Factory => factory ?? (factory = new NodeFactory());

        #region Copy

        /// <summary>
        /// Only columns and interval can be replaced; the keyword and punctuation tokens are reused
        /// from this node. Interval is a Nullable of Option, so leaving it null keeps the current
        /// interval, while passing an explicit empty Option replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new OraPartitionByRange Copy(
            SqlNameList columns = null,
            System.Nullable<Option<OraPartitionByInterval>> interval = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Builds the result through OraEmit.Instance.CreatePartitionByRange rather than a
            // constructor. For example, Copy(columns: x) keeps this.Interval and swaps only
            // Columns.
            var result = OraEmit.Instance.CreatePartitionByRange(this.Partition, this.By, this.Range, this.Lpar, columns ?? this.Columns, this.Rpar, interval.HasValue ? interval.Value : this.Interval);
            // Passes the new node and the optional token source to TrackCopy before returning it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, every member goes through ctx.Apply, including the tokens. The Interval
        /// Option goes through the Option-typed Apply overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
           OraEmit.Instance.CreatePartitionByRange(
        ctx.Apply<OraKeyword> (this.Partition),
        ctx.Apply<SqlKeyword> (this.By),
        ctx.Apply<SqlKeyword> (this.Range),
        ctx.Apply<SqlPunctuator> (this.Lpar),
        ctx.Apply<SqlNameList> (this.Columns),
        ctx.Apply<SqlPunctuator> (this.Rpar),
        ctx.Apply<OraPartitionByInterval> (this.Interval));

        /// <summary>
        /// Supplies the error-node constructors and Builder creation to the generic Factory base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory :
            Factory<OraPartitionByRange, OraPartitionByRange.Builder>
        {
            protected override OraPartitionByRange CreateErrorNode(
                ref LocationInfo location) =>
                new OraPartitionByRange(ref location);

            protected override OraPartitionByRange CreateErrorNode(
                Sequence<PlainAtom> text) =>
                new OraPartitionByRange(text);

            public override Builder CreateBuilder(
                OraPartitionByRange node) =>
                new Builder(node);
        }

        #region Serialization

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPartitionByRange>
        {
            public override long Key => OraPartitionByRange.uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject. Interval is written
            /// through Option.Serialize, so its presence or absence is recorded in the stream.
            /// </summary>
            protected override void WriteChildren(OraPartitionByRange node, SerializerContext ctx)
            {
                ctx.Write(node.Partition);
                ctx.Write(node.By);
                ctx.Write(node.Range);
                ctx.Write(node.Lpar);
                ctx.Write(node.Columns);
                ctx.Write(node.Rpar);
                node.Interval.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them. It calls the filler
            /// constructor, so MemberValidation does not run on deserialized members.
            /// </summary>
            protected override OraPartitionByRange CreateObject(SerializerContext ctx) => new OraPartitionByRange(
                (OraKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                (SqlNameList)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                Option<OraPartitionByInterval>.Read(ctx),
                0);
        }

        #endregion // Serialization

        #endregion // Copy

        #endregion // Factory

        #region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraPartitionByRange>
        {
            /// <summary>
            /// Only these two members are editable; the keyword and punctuation tokens come from
            /// Origin through Copy, or from OraEmit when there is no origin.
            /// </summary>
            private Member<SqlNameList> columns;
            private Member<OraPartitionByInterval> interval;

            /// <summary>
            /// A null origin gives an empty builder. Interval is copied only when present, so an
            /// absent interval leaves the Member unset.
            /// </summary>
            public Builder(OraPartitionByRange origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    columns.Value = origin.Columns;
                    if (origin.Interval.HasValue) this.interval.Value = origin.Interval.Value;
                }
            }

            public override int TypeId => OraConstants.PartitionByRange;
            /// <summary>
            /// Gets or sets the value of the Columns slot.
            /// </summary>
            public SqlNameList Columns
            {
                get => columns.Value;
                // Columns rejects null, unlike the Interval setter, which passes its value
                // straight to SetValue.
                set => columns.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Columns value can't be null."), this);
            }
            /// <summary>
            /// Gets the builder of the Columns slot.
            /// </summary>
            public TBuilder GetColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNameList where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref this.columns);
            /// <summary>
            /// Gets the builder of the Columns slot.
            /// </summary>
            public SqlNameList.Builder GetColumnsBuilder() => GetColumnsBuilder(SqlNameList.Factory);
            /// <summary>
            /// Sets the builder of the Columns slot.
            /// </summary>
            public void SetColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList => columns.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy to the Columns slot member.
            /// </summary>
            public MemberProxy<SqlNameList> GetColumnsSlot() => CreateMemberProxy(this, b => ref b.columns);

            /// <summary>
            /// Gets or sets the value of the Interval slot.
            /// </summary>
            public OraPartitionByInterval Interval
            {
                get => interval.Value;
                set => interval.SetValue(value, this);
            }
            /// <summary>
            /// Gets the builder of the Interval slot.
            /// </summary>
            public TBuilder GetIntervalBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPartitionByInterval where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<OraPartitionByInterval, TNode, TBuilder>(factory, ref this.interval);

            /// <summary>
            /// Sets the builder of the Interval slot.
            /// </summary>
            public void SetIntervalBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPartitionByInterval => interval.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy to the Interval slot member.
            /// </summary>
            public MemberProxy<OraPartitionByInterval> GetIntervalSlot() => CreateMemberProxy(this, b => ref b.interval);

            /// <summary>
            /// A sub-builder's Build result takes precedence over a stored value in both branches.
            /// </summary>
            protected override OraPartitionByRange BuildImpl()
            {
                // With an origin, building delegates to Copy, so the origin's tokens are kept. The
                // interval is always wrapped with Option.New, so the Copy argument is never null
                // and the origin's interval is not kept implicitly.
                if (this.Origin is not null)
                    return this.Origin.Copy(this.columns.Builder?.Build() ?? columns.Value, Option.New(this.interval.Builder?.Build() ?? this.interval.Value), this.CopyTrackerToken);

                try
                {
                    // Without an origin, the node is built from the two members plus the builder's
                    // Comments.
                    return OraEmit.Instance.PartitionByRange(columns.Builder?.Build() ?? columns.Value, this.interval.Builder?.Build() ?? this.interval.Value, this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while building, for example when Columns was
                    // never set, is converted through GetMissingMemberException.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        #endregion // Builder
    }
}

/*
 * Represents a METRICS(...) clause as an immutable syntax node holding the METRICS identifier, the
 * parentheses, and a comma-separated sequence of SfDcmSemanticMetric items. It follows the same
 * construction pattern as the single-metric node: validating constructors reject null members,
 * error constructors leave them null, and Copy, Replace and Builder create new nodes through
 * SfEmit.Instance. The item sequence is filled, serialized and read through its own methods rather
 * than as a single child. Slot order, serializer order and constructor order all stay Metrics,
 * Lpar, Items, Rpar.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// DCM semantic metrics clause: METRICS(...).
    /// </summary>
    public class SfDcmSemanticMetrics : SfDcmClause
    {
        /// <summary>
        /// METRICS keyword.
        /// </summary>
        public readonly SqlIdent Metrics;

        /// <summary>
        /// Left parenthesis.
        /// </summary>
        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// Metric items.
        /// </summary>
        public readonly Sequence<SfDcmSemanticMetric, SqlComma> Items;

        /// <summary>
        /// Right parenthesis.
        /// </summary>
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Name of this node type.
        /// </summary>
        public const string NodeName = "DcmSemanticMetrics";

        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639301963484103329L;

        /// <summary>
        /// Creates a new instance and performs member validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmSemanticMetrics(SqlIdent metrics, SqlPunctuator lpar, Sequence<SfDcmSemanticMetric, SqlComma> items, SqlPunctuator rpar)
            : this(MemberValidation(metrics, lpar, items, rpar) ? metrics : null, lpar, items, rpar, 0)
        {
        }

        /// <summary>
        /// Throws for the first null member in the order Metrics, Lpar, Items, Rpar and otherwise
        /// returns true, so the calling initializers always pass metrics through. A non-null but
        /// empty Items sequence passes this check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlIdent metrics, SqlPunctuator lpar, Sequence<SfDcmSemanticMetric, SqlComma> items, SqlPunctuator rpar)
        {
            var contains = metrics == null ? "Metrics" : lpar == null ? "Lpar" : items == null ? "Items" : rpar == null ? "Rpar" : null;
            if (contains != null)
                throw new ArgumentNullException(contains, "SfDcmSemanticMetrics must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the members without checks; the int parameter only distinguishes this overload.
        /// The serializer's CreateObject goes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmSemanticMetrics(SqlIdent metrics, SqlPunctuator lpar, Sequence<SfDcmSemanticMetric, SqlComma> items, SqlPunctuator rpar, int __filler) : base(0)
        {
            this.Metrics = metrics;
            this.Lpar = lpar;
            this.Items = items;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal SfDcmSemanticMetrics(SqlIdent metrics, SqlPunctuator lpar, Sequence<SfDcmSemanticMetric, SqlComma> items, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(metrics, lpar, items, rpar) ? metrics : null, lpar, items, rpar)
        {
        }

        /// <summary>
        /// Passes false as the base error flag. When reached from the internal overload, validation
        /// has already run.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmSemanticMetrics(ref LocationInfo locationInfo, SqlIdent metrics, SqlPunctuator lpar, Sequence<SfDcmSemanticMetric, SqlComma> items, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Metrics = metrics;
            this.Lpar = lpar;
            this.Items = items;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected SfDcmSemanticMetrics(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SfDcmSemanticMetrics(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node with a location only: it passes true as the error flag and leaves all four
        /// members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmSemanticMetrics(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SfDcmSemanticMetrics(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.DcmSemanticMetrics;

        /// <summary>
        /// Slot 2 hands filling over to the sequence's own Fill instead of slot.Fill; the other
        /// three slots are single children. SlotCount must stay at four to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Metrics);
                case 1: return slot.Fill(this.Lpar);
                case 2: return this.Items.Fill(ref slot);
                case 3: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SfDcmSemanticMetrics, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps this node's Metrics or Items, while Lpar and Rpar are always
        /// reused. An empty sequence does replace the items, since only null falls back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmSemanticMetrics Copy(SqlIdent metrics = null, Sequence<SfDcmSemanticMetric, SqlComma> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SfEmit.Instance.CreateDcmSemanticMetrics(metrics is null ? Metrics : metrics, Lpar, items ?? Items, Rpar);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateDcmSemanticMetrics(ctx.Apply(this.Metrics), ctx.Apply(this.Lpar), ctx.Apply(this.Items), ctx.Apply(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDcmSemanticMetrics, Builder>
        {
            protected override SfDcmSemanticMetrics CreateErrorNode(ref LocationInfo location)
            {
                return new SfDcmSemanticMetrics(ref location);
            }

            protected override SfDcmSemanticMetrics CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDcmSemanticMetrics(text);
            }

            public override Builder CreateBuilder(SfDcmSemanticMetrics node)
            {
                return new Builder(node);
            }
        }

      #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfDcmSemanticMetrics>
        {
            public override long Key => SfDcmSemanticMetrics.uniqueKey;

            /// <summary>
            /// Items is written by the sequence itself, between Lpar and Rpar. CreateObject reads
            /// it with Sequence.Read at the same position, so the reads must stay in the same order
            /// as the writes.
            /// </summary>
            protected override void WriteChildren(SfDcmSemanticMetrics node, SerializerContext ctx)
            {
                ctx.Write(node.Metrics);
                ctx.Write(node.Lpar);
                node.Items.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override SfDcmSemanticMetrics CreateObject(SerializerContext ctx)
            {
                return new SfDcmSemanticMetrics((SqlIdent)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SfDcmSemanticMetric, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
      #endregion Serializer


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDcmSemanticMetrics>
        {
            /// <summary>
            /// The setter rejects null only when there is no origin; with one, a null Metrics makes
            /// Copy keep the origin's identifier.
            /// </summary>
            private SqlIdent metrics;
            /// <summary>METRICS keyword.</summary>
            public SqlIdent Metrics { get => this.metrics; set { if (Origin == null) { if (value == null) throw new ArgumentNullException(nameof(value), "Metrics value can't be null."); } this.metrics = value; SetModified(); } }

            /// <summary>
            /// Items can be edited by assigning a whole sequence or through ItemsBuilder. Once a
            /// builder exists, BuildImpl uses its result instead of items.
            /// </summary>
            private Sequence<SfDcmSemanticMetric, SqlComma> items;
            private SequenceBuilder<SfDcmSemanticMetric, SqlComma> itemsBuilder;

            /// <summary>
            /// Created lazily from the current items on first access. For example, after Items = s,
            /// reading ItemsBuilder starts from s, and the builder's later edits are what BuildImpl
            /// emits. Assigning Items afterwards discards the builder, so the newly assigned
            /// sequence wins.
            /// </summary>
            public SequenceBuilder<SfDcmSemanticMetric, SqlComma> ItemsBuilder { get => ((this.itemsBuilder) ?? (this.itemsBuilder = this.CreateSequenceBuilder(this.items))); }
            /// <summary>Metric items.</summary>
            public Sequence<SfDcmSemanticMetric, SqlComma> Items { get => this.items; set { this.items = value; this.SetModified(); this.itemsBuilder = null; } }

            /// <summary>
            /// Copies the origin's Metrics and Items; no ItemsBuilder exists until one is
            /// requested.
            /// </summary>
            public Builder(SfDcmSemanticMetrics origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.metrics = origin.Metrics;
                    this.items = origin.Items;
                }
            }

            public override int TypeId => SfConstants.DcmSemanticMetrics;

            /// <summary>
            /// The sequence comes from ItemsBuilder when one was created, otherwise from items.
            /// With an origin, a null sequence makes Copy keep the origin's Items. Without one, any
            /// ArgumentNullException from SfEmit.Instance.DcmSemanticMetrics is rethrown as the
            /// builder's missing-member exception.
            /// </summary>
            protected override SfDcmSemanticMetrics BuildImpl()
            {
                if (this.Origin != null)
                    return Origin.Copy(this.metrics, this.itemsBuilder?.Build() ?? this.items, CopyTrackerToken);
                else
                    try { return SfEmit.Instance.DcmSemanticMetrics(this.metrics, this.itemsBuilder?.Build() ?? this.items, this.Comments); }
                    catch (ArgumentNullException x) { throw GetMissingMemberException(x); }
            }
        }
    }
}

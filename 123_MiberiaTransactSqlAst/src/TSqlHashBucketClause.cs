namespace Miberia.Transact.Sql.Ast {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Collection of non-null TSqlHashBucketClause children nodes, along with their original text.
    /// </summary>
    /// <param name="Hash">
    /// Corresponds to the <see cref="Hash"/> member.
    /// </param>
    /// <param name="Columns">
    /// Corresponds to the <see cref="Columns"/> member.
    /// </param>
    /// <param name="With">
    /// Corresponds to the <see cref="With"/> member.
    /// </param>
    /// <param name="BucketCount">
    /// Corresponds to the <see cref="BucketCount"/> member.
    /// </param>
    public partial class TSqlHashBucketClause : TSqlCompound {

        /// <summary>
        /// Children in the order Hash, Columns, With, BucketCount; Columns is the only optional
        /// one, and GetSlot, serialization and Replace all use this same order.
        /// </summary>
        public readonly SqlKeyword
            Hash;

        public readonly Option<SqlColumnNameList>
            Columns;

        public readonly SqlKeyword
            With;

        public readonly TSqlBucketClause
            BucketCount;

        /// <summary>
        /// Name of this node
        /// </summary>
        public const string
            NodeName = "HashBucketClause";

        private static NodeFactory
            factory;

        /// <summary>
        /// Columns is not validated because an empty Option is allowed; only Hash, With and
        /// BucketCount must be non-null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlHashBucketClause (
                SqlKeyword hash,
                Option<SqlColumnNameList> columns,
                SqlKeyword with,
                TSqlBucketClause bucketCount)
                : this (
                        MemberValidation (hash, with, bucketCount) ? hash
                                : null,
                        columns,
                        with,
                        bucketCount,
                        0) {

        }

        /// <summary>
        /// Reports only the first null among Hash, With and BucketCount. It never returns false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (
                SqlKeyword hash,
                SqlKeyword with,
                TSqlBucketClause bucketCount) {
            string name =
                    hash == null ? "Hash" :
                    with == null ? "With" :
                    bucketCount == null ? "BucketCount" :
                    null;
            if (null != name) {
                throw new ArgumentNullException (name,
                        "TSqlHashBucketClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated path used by deserialization; __filler only tells this overload apart from
        /// the others.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlHashBucketClause (
                SqlKeyword hash,
                Option<SqlColumnNameList> columns,
                SqlKeyword with,
                TSqlBucketClause bucketCount,
                int __filler)
                : base (0)
        {
            this.Hash = hash;
            this.Columns = columns;
            this.With = with;
            this.BucketCount = bucketCount;
        }

        /// <summary>
        /// Validates the required children before recording locationInfo and assigning fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlHashBucketClause (
                SqlKeyword hash,
                Option<SqlColumnNameList> columns,
                SqlKeyword with,
                TSqlBucketClause bucketCount,
                ref LocationInfo locationInfo)
                : this (ref locationInfo, MemberValidation (hash, with, bucketCount) ? hash : null,
                        columns,
                        with,
                        bucketCount) {

        }

        [ExcludeFromCodeCoverage]
        protected TSqlHashBucketClause (ref LocationInfo locationInfo,
                SqlKeyword hash,
                Option<SqlColumnNameList> columns,
                SqlKeyword with,
                TSqlBucketClause bucketCount) : base (ref locationInfo, false) {
            this.Hash = hash;
            this.Columns = columns;
            this.With = with;
            this.BucketCount = bucketCount;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlHashBucketClause (ref LocationInfo locationInfo, bool isError) :
                base (ref locationInfo, isError) {

        }

        /// <summary>
        /// Error node built from text: every child is left at its default value, so Columns is an
        /// empty Option and the others are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlHashBucketClause (Sequence<PlainAtom> text) :
                base (text) {

        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlHashBucketClause (ref LocationInfo locationInfo) :
                base (ref locationInfo, true) {

        }

        [ExcludeFromCodeCoverage]
        protected TSqlHashBucketClause (PlainAtom node) : base (node) {

        }

        #region Internal Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.HashBucketClause; } }

        /// <summary>
        /// Slot 1 is always present, even when Columns is empty; the Option fills the slot itself,
        /// so the slot count stays 4 either way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill (this.Hash);
                case 1: return this.Columns.Fill(ref slot);
                case 2: return slot.Fill (this.With);
                case 3: return slot.Fill (this.BucketCount);
                default: throw new ArgumentException ("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        #endregion

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlHashBucketClause, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory ());
            }
        }

        /// <summary>
        /// columns is a nullable Option so that "not given" (null) can be told apart from
        /// "explicitly empty" (an empty Option). Passing an empty Option removes the column list,
        /// while passing null keeps the current one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlHashBucketClause Copy (
                Option<SqlColumnNameList>? columns = default,
                TSqlBucketClause bucketCount = default,
                ICopyTrackerTokenSource trackerTokenSource = default) {
            var result = TSqlEmit.Instance.CreateHashBucketClause (
                    this.Hash,
                    columns.HasValue ? columns.Value : this.Columns,
                    this.With,
                    bucketCount ?? this.BucketCount);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx) {
            // The Option is passed through ctx.Apply as is, so an empty Columns stays empty in the
            // rebuilt node.
            return TSqlEmit.Instance.CreateHashBucketClause(ctx.Apply (this.Hash), ctx.Apply (this.Columns), ctx.Apply (this.With), ctx.Apply (this.BucketCount));
        }

        /// <summary>
        /// Identifies this node type in stored data; it must stay stable and different from other
        /// node keys.
        /// </summary>
        private const long uniqueKey = 639276723842025241L;

        [ExcludeFromCodeCoverage]
        [Export (typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlHashBucketClause> {

            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren (TSqlHashBucketClause node,
                    SerializerContext ctx) {
                ctx.Write<SqlKeyword> (node.Hash);
                // The Option writes its own presence marker, and Option.Read in CreateObject has
                // to read it back at the same position.
                node.Columns.Serialize (ctx);
                ctx.Write<SqlKeyword> (node.With);
                ctx.Write<TSqlBucketClause> (node.BucketCount);
            }

            protected override TSqlHashBucketClause CreateObject (SerializerContext ctx) {
                // The reads happen in argument order, which matches the write order in
                // WriteChildren.
                return new TSqlHashBucketClause ((SqlKeyword) ctx.Read(),
                        Option<SqlColumnNameList>.Read(ctx),
                        (SqlKeyword) ctx.Read(),
                        (TSqlBucketClause) ctx.Read(), __filler: 0);
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlHashBucketClause, Builder> {

            protected override TSqlHashBucketClause CreateErrorNode(
                    ref LocationInfo location) {
                return new TSqlHashBucketClause(ref location);
            }

            protected override TSqlHashBucketClause CreateErrorNode(
                    Sequence<PlainAtom> text) {
                return new TSqlHashBucketClause(text);
            }

            public override Builder CreateBuilder(TSqlHashBucketClause node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Creates new TSqlHashBucketClause instances
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlHashBucketClause> {

            private Member<SqlColumnNameList>
                    columns;

            private Member<TSqlBucketClause>
                    bucketCount;

            /// <summary>
            /// Creates a new builder with an optional origin
            /// </summary>
            /// <param name="origin">TSqlHashBucketClause to use as origin. Leave null to create from scratch.</param>
            public Builder(TSqlHashBucketClause origin = null) : base (origin) {
                // Columns is copied only when present, so a builder made from a node with no list
                // keeps columns unset.
                if (origin != null) {
                    if (origin.Columns.HasValue) {
                        this.columns.Value = origin.Columns.Value;
                    }
                    this.bucketCount.Value =  origin.BucketCount;
                }
            }

            /// <summary>
            /// Type ID this node is intended to be used for.
            /// </summary>
            public override int TypeId { get { return TSqlConstants.HashBucketClause; } }

            /// <summary>
            /// Getter: Fetches the current node
            /// Setter: Sets the current node and discards any pre-existing builders
            /// </summary>
            public SqlColumnNameList Columns {
                get {
                    return this.columns.Value;
                }
                set {
                    // Unlike BucketCount, null is accepted here; it leaves Columns unset, which
                    // makes the list optional.
                    this.columns.SetValue (value, this);
                }
            }

            /// <summary>
            /// Gets or creates a builder for the child node
            /// </summary>
            /// <typeparam name="TNode"></typeparam>
            /// <param name="factory">Factory to use to create the builder.</param>
            /// <returns>A pre-existing SqlColumnNameList.Builder or a new instance.</returns>
            public TBuilder GetColumnsBuilder <TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlColumnNameList where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder) this).GetBuilder<SqlColumnNameList, TNode, TBuilder>(factory, ref columns);
            }

            /// <summary>
            /// Gets or creates a builder for the child node using its default factory
            /// </summary>
            /// <returns>A pre-existing SqlColumnNameList.Builder or a new instance.</returns>
            public SqlColumnNameList.Builder GetColumnsBuilder() {
                return GetColumnsBuilder<SqlColumnNameList, SqlColumnNameList.Builder>(SqlColumnNameList.Factory);
            }

            /// <summary>
            /// Sets a builder to be used for the corresponding child node
            /// </summary>
            /// <typeparam name="TNode"></typeparam>
            /// <param name="builder">The builder to use for the child node.</param>
            public void SetColumnsBuilder <TNode> (IAstBuilder<TNode> builder) where TNode : SqlColumnNameList {
                this.columns.SetBuilder (builder, this);
            }

            public MemberProxy<SqlColumnNameList> GetColumnsSlot() {
                return CreateMemberProxy<Builder, SqlColumnNameList>(this, x => ref x.columns);
            }

            /// <summary>
            /// Getter: Fetches the current node
            /// Setter: Sets the current node and discards any pre-existing builders
            /// </summary>
            public TSqlBucketClause BucketCount {
                get {
                    return this.bucketCount.Value;
                }
                set {
                    this.bucketCount.SetValue (value ?? throw new ArgumentNullException("value", "BucketCount value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets or creates a builder for the child node
            /// </summary>
            /// <typeparam name="TNode"></typeparam>
            /// <param name="factory">Factory to use to create the builder.</param>
            /// <returns>A pre-existing TSqlBucketClause.Builder or a new instance.</returns>
            public TBuilder GetBucketCountBuilder <TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : TSqlBucketClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder) this).GetBuilder<TSqlBucketClause, TNode, TBuilder>(factory, ref bucketCount);
            }

            /// <summary>
            /// Assigns a builder to be used for the corresponding child node.
            /// </summary>
            /// <typeparam name="TNode"></typeparam>
            /// <param name="builder">The builder to use for the child node.</param>
            public void SetBucketCountBuilder <TNode> (IAstBuilder<TNode> builder) where TNode : TSqlBucketClause {
                this.bucketCount.SetBuilder (builder, this);
            }

            public MemberProxy<TSqlBucketClause> GetBucketCountSlot() {
                return CreateMemberProxy<Builder, TSqlBucketClause>(this, x => ref x.bucketCount);
            }

            protected override TSqlHashBucketClause BuildImpl() {
                if (this.Origin != null) {
                    // A pending child builder takes precedence over a stored value. Option.New
                    // wraps the result, so a missing list is passed as an explicit Option rather
                    // than null; whether that Option counts as empty is decided by Option.New.
                    return Origin.Copy (Option.New (columns.Builder?.Build() ?? columns.Value), bucketCount.GetValue(), CopyTrackerToken);
                }

                // Without an origin, a missing BucketCount becomes the builder's missing-member
                // error. Columns may be null, and the emitter receives it that way.
                try {
                    return TSqlEmit.Instance.HashBucketClause(
                            bucketCount.GetValue(),
                            columns.Builder?.Build() ?? columns.Value,
                            Comments);
                } catch (ArgumentNullException exc) {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}

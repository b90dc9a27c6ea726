/*
 * Represents a bucket-count clause node with four required children in fixed order: an opening
 * punctuator, a keyword, a count value and a closing punctuator. The internal constructors check
 * that every child is non-null before the protected constructors assign the fields, while the
 * error constructors create nodes without children. GetSlot, the Serializer and Replace all visit
 * the children in the same order, 0 to 3. The Builder tracks only Count, so building from an
 * origin copies that origin and replaces just Count, while building from scratch hands Count and
 * Comments to TSqlEmit.Instance.BucketClause.
 */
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
    /// Collection of non-null TSqlBucketClause children nodes, along with their original text.
    /// </summary>
    /// <param name="Lpar">
    /// Corresponds to the <see cref="Lpar"/> member.
    /// </param>
    /// <param name="Bucket_Count">
    /// Corresponds to the <see cref="Bucket_Count"/> member.
    /// </param>
    /// <param name="Count">
    /// Corresponds to the <see cref="Count"/> member.
    /// </param>
    /// <param name="Rpar">
    /// Corresponds to the <see cref="Rpar"/> member.
    /// </param>
    public partial class TSqlBucketClause : TSqlCompound {

        public readonly SqlPunctuator
            Lpar;

        public readonly TSqlKeyword
            Bucket_Count;

        public readonly TSqlEqualDefault
            Count;

        public readonly SqlPunctuator
            Rpar;

        /// <summary>
        /// Name of this node
        /// </summary>
        public const string
            NodeName = "BucketClause";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory
            factory;

        /// <summary>
        /// MemberValidation runs inside the chained constructor's argument list, so any null child
        /// throws before a field is assigned; it either throws or returns true, which means the
        /// conditional always passes lpar through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlBucketClause (
                SqlPunctuator lpar,
                TSqlKeyword bucket_Count,
                TSqlEqualDefault count,
                SqlPunctuator rpar)
                : this (
                        MemberValidation (lpar, bucket_Count,
                                count, rpar) ? lpar
                                : null,
                        bucket_Count,
                        count,
                        rpar,
                        0) {

        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (
                SqlPunctuator lpar,
                TSqlKeyword bucket_Count,
                TSqlEqualDefault count,
                SqlPunctuator rpar) {
            // The checks run in declaration order, so only the first null child is named: if both
            // count and rpar are null, the exception names "Count".
            string name =
                    lpar == null ? "Lpar" :
                    bucket_Count == null ? "Bucket_Count" :
                    count == null ? "Count" :
                    rpar == null ? "Rpar" :
                    null;
            if (null != name) {
                throw new ArgumentNullException (name,
                        "TSqlBucketClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter is never read. It gives this overload a signature distinct from the
        /// validating four-argument constructor, and the Serializer calls it so that deserialized
        /// children go straight into the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlBucketClause (
                SqlPunctuator lpar,
                TSqlKeyword bucket_Count,
                TSqlEqualDefault count,
                SqlPunctuator rpar,
                int __filler)
                : base (0)
        {
            this.Lpar = lpar;
            this.Bucket_Count = bucket_Count;
            this.Count = count;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Applies the same null check as the four-argument constructor, then records the source
        /// location through the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlBucketClause (
                SqlPunctuator lpar,
                TSqlKeyword bucket_Count,
                TSqlEqualDefault count,
                SqlPunctuator rpar,
                ref LocationInfo locationInfo)
                : this (ref locationInfo, MemberValidation (lpar, bucket_Count,
                        count, rpar) ? lpar : null,
                        bucket_Count,
                        count,
                        rpar) {

        }

        /// <summary>
        /// Passing false to the base marks this as a well-formed node rather than an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlBucketClause (ref LocationInfo locationInfo,
                SqlPunctuator lpar,
                TSqlKeyword bucket_Count,
                TSqlEqualDefault count,
                SqlPunctuator rpar) : base (ref locationInfo, false) {
            this.Lpar = lpar;
            this.Bucket_Count = bucket_Count;
            this.Count = count;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlBucketClause (ref LocationInfo locationInfo, bool isError) :
                base (ref locationInfo, isError) {

        }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text; the four child fields stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlBucketClause (Sequence<PlainAtom> text) :
                base (text) {

        }

        /// <summary>
        /// Creates an error node (isError true) at a location with no children assigned, as
        /// NodeFactory's location-based CreateErrorNode needs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlBucketClause (ref LocationInfo locationInfo) :
                base (ref locationInfo, true) {

        }

        [ExcludeFromCodeCoverage]
        protected TSqlBucketClause (PlainAtom node) : base (node) {

        }

        #region Internal Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.BucketClause; } }

        /// <summary>
        /// Index 0 to 3 maps to Lpar, Bucket_Count, Count, Rpar; this mapping has to agree with
        /// SlotCount and the Serializer's order, and index 4 or a negative index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill (this.Lpar);
                case 1: return slot.Fill (this.Bucket_Count);
                case 2: return slot.Fill (this.Count);
                case 3: return slot.Fill (this.Rpar);
                default: throw new ArgumentException ("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        #endregion

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlBucketClause, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory ());
            }
        }

        /// <summary>
        /// Only Count can be replaced. A null count keeps this.Count, so Copy() with no arguments
        /// returns a new node holding the same four children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlBucketClause Copy (
                TSqlEqualDefault count = default,
                ICopyTrackerTokenSource trackerTokenSource = default) {
            var result = TSqlEmit.Instance.CreateBucketClause (
                    this.Lpar,
                    this.Bucket_Count,
                    count ?? this.Count,
                    this.Rpar);
            // Links the new node to this one through the given token source, which the Builder
            // supplies as CopyTrackerToken.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx) {
            // Each child is passed through the replacer context in slot order, and a new node is
            // emitted from the results.
            return TSqlEmit.Instance.CreateBucketClause(ctx.Apply (this.Lpar), ctx.Apply (this.Bucket_Count), ctx.Apply (this.Count), ctx.Apply (this.Rpar));
        }

        /// <summary>
        /// Returned as the Serializer's Key to identify this node type's serialized records; it has
        /// to stay distinct from other node types' keys, such as TSqlHashBucketClause's.
        /// </summary>
        private const long uniqueKey = 639276723842023958L;

        /// <summary>
        /// The Export attribute lets MEF discover this serializer as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export (typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlBucketClause> {

            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren (TSqlBucketClause node,
                    SerializerContext ctx) {
                // The write order here must match the read order in CreateObject.
                ctx.Write<SqlPunctuator> (node.Lpar);
                ctx.Write<TSqlKeyword> (node.Bucket_Count);
                ctx.Write<TSqlEqualDefault> (node.Count);
                ctx.Write<SqlPunctuator> (node.Rpar);
            }

            protected override TSqlBucketClause CreateObject (SerializerContext ctx) {
                // C# evaluates arguments left to right, so the four Read calls consume the
                // children in the order WriteChildren wrote them.
                return new TSqlBucketClause ((SqlPunctuator) ctx.Read(),
                        (TSqlKeyword) ctx.Read(),
                        (TSqlEqualDefault) ctx.Read(),
                        (SqlPunctuator) ctx.Read(), __filler: 0);
            }
        }

        /// <summary>
        /// Supplies error nodes and builders for the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlBucketClause, Builder> {

            protected override TSqlBucketClause CreateErrorNode(
                    ref LocationInfo location) {
                return new TSqlBucketClause(ref location);
            }

            protected override TSqlBucketClause CreateErrorNode(
                    Sequence<PlainAtom> text) {
                return new TSqlBucketClause(text);
            }

            public override Builder CreateBuilder(TSqlBucketClause node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Creates new TSqlBucketClause instances
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlBucketClause> {

            /// <summary>
            /// Count is the only child the Builder tracks; the punctuators and keyword come either
            /// from the origin or from TSqlEmit.
            /// </summary>
            private Member<TSqlEqualDefault>
                    count;

            /// <summary>
            /// Creates a new builder with an optional origin
            /// </summary>
            /// <param name="origin">TSqlBucketClause to use as origin. Leave null to create from scratch.</param>
            public Builder(TSqlBucketClause origin = null) : base (origin) {
                if (origin != null) {
                    // Seeds the member with the origin's Count so that building without changes
                    // reproduces that child.
                    this.count.Value =  origin.Count;
                }
            }

            /// <summary>
            /// Type ID this node is intended to be used for.
            /// </summary>
            public override int TypeId { get { return TSqlConstants.BucketClause; } }

            /// <summary>
            /// Getter: Fetches the current node
            /// Setter: Sets the current node and discards any pre-existing builders
            /// </summary>
            public TSqlEqualDefault Count {
                get {
                    return this.count.Value;
                }
                set {
                    // Null is rejected here, so clearing Count through the property is impossible.
                    this.count.SetValue (value ?? throw new ArgumentNullException("value", "Count value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets or creates a builder for the child node
            /// </summary>
            /// <typeparam name="TNode"></typeparam>
            /// <param name="factory">Factory to use to create the builder.</param>
            /// <returns>A pre-existing TSqlEqualDefault.Builder or a new instance.</returns>
            public TBuilder GetCountBuilder <TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : TSqlEqualDefault where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // The builder is obtained through a ref to the count member, so it is stored there
                // and later resolved by count.GetValue() during BuildImpl.
                return ((IBaseBuilder) this).GetBuilder<TSqlEqualDefault, TNode, TBuilder>(factory, ref count);
            }

            /// <summary>
            /// Assigns a builder to be used for the corresponding child node.
            /// </summary>
            /// <typeparam name="TNode"></typeparam>
            /// <param name="builder">The builder to use for the child node.</param>
            public void SetCountBuilder <TNode> (IAstBuilder<TNode> builder) where TNode : TSqlEqualDefault {
                this.count.SetBuilder (builder, this);
            }

            public MemberProxy<TSqlEqualDefault> GetCountSlot() {
                // The ref-returning lambda gives the proxy direct access to this builder's count
                // field instead of a copy.
                return CreateMemberProxy<Builder, TSqlEqualDefault>(this, x => ref x.count);
            }

            protected override TSqlBucketClause BuildImpl() {
                if (this.Origin != null) {
                    // With an origin, Copy keeps Lpar, Bucket_Count and Rpar from that origin and
                    // takes Count from count.GetValue().
                    return Origin.Copy (count.GetValue(), CopyTrackerToken);
                }

                try {
                    // Without an origin, only Count and the collected Comments are passed to the
                    // emitter.
                    return TSqlEmit.Instance.BucketClause(
                            count.GetValue(),
                            Comments);
                } catch (ArgumentNullException exc) {
                    // An ArgumentNullException raised while building is rethrown as the
                    // missing-member exception from GetMissingMemberException, for example when
                    // Count was never set.
                    throw GetMissingMemberException(exc);
                }
            }



        }

    }

}

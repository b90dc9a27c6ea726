/*
 * Represents a datetime field other than SECOND as an immutable syntax node with two optional
 * children: a field keyword and an interval precision. Nodes come from SqlEmit.Instance, from
 * Copy, which rebuilds the node with chosen children replaced, or from the nested Builder, whose
 * BuildImpl takes one of those two paths. Factory hands out builders and error nodes. GetSlot
 * exposes both children to generic traversal in a fixed order, and Serializer writes and reads
 * them in that same order.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
namespace Miberia.AnsiSql.AST {
    public class SqlNonSecondDateField : SqlSingleDateTimeField {
        /// <summary>
        /// Both children are Option wrappers, so either may be absent. GetSlot, the serializer and
        /// Replace pass the wrapper on rather than its content.
        /// </summary>
        public readonly Option<SqlNonSecondPrimaryDatetimeFieldKeyword> Keyword;
        public readonly Option<SqlDataTypeSize> IntervalPrecision;

        public const string NodeName = "NonSecondDateField";
        /// <summary>
        /// Upper-cases the keyword's source text with the invariant culture, so a keyword written
        /// as year yields YEAR whatever the current locale is. It reads Keyword.Value directly, so
        /// it relies on the keyword being present.
        /// </summary>
        public override string GetText() {
            return Keyword.Value.Keyword.Text.ToUpperInvariant();
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation() {
            string argName = null;
            if (argName != null) {
                throw new ArgumentNullException(argName, "SqlNonSecondDateField must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlNonSecondDateField(Option<SqlNonSecondPrimaryDatetimeFieldKeyword> keyword, Option<SqlDataTypeSize> intervalPrecision, int __filler) : base(0) {
            this.Keyword = keyword;
            this.IntervalPrecision = intervalPrecision;

        }

        [ExcludeFromCodeCoverage]
        protected SqlNonSecondDateField(ref LocationInfo locationInfo,  Option<SqlNonSecondPrimaryDatetimeFieldKeyword> keyword, Option<SqlDataTypeSize> intervalPrecision) : base(ref locationInfo, false) {
            this.Keyword = keyword;
            this.IntervalPrecision = intervalPrecision;
        }

        [ExcludeFromCodeCoverage]
        protected SqlNonSecondDateField(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlNonSecondDateField(Sequence<PlainAtom> text) : base(text) {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlNonSecondDateField(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected SqlNonSecondDateField(PlainAtom node) : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.NonSecondDateField; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) return this.Keyword.Fill(ref slot);
            if (index == 1) return this.IntervalPrecision.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created on first access to Factory and then cached in this static field.
        /// </summary>
        private static Factory692 factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlNonSecondDateField, Builder> Factory {
          get { return factory ?? (factory = new Factory692()); }
        }

        [ExcludeFromCodeCoverage]
        public SqlNonSecondDateField Copy(Option<SqlNonSecondPrimaryDatetimeFieldKeyword>? keyword = null, Option<SqlDataTypeSize>? intervalPrecision = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            SqlNonSecondDateField result = SqlEmit.Instance.CreateNonSecondDateField(keyword == null ? this.Keyword : keyword.Value,intervalPrecision == null ? this.IntervalPrecision : intervalPrecision.Value);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateNonSecondDateField(ctx.Apply(this.Keyword), ctx.Apply(this.IntervalPrecision));
        }

        [ExcludeFromCodeCoverage]
        private class Factory692 : Factory<SqlNonSecondDateField, Builder> {
            protected override SqlNonSecondDateField CreateErrorNode(ref LocationInfo location) { return new SqlNonSecondDateField(ref location); }
            protected override SqlNonSecondDateField CreateErrorNode(Sequence<PlainAtom> text) { return new SqlNonSecondDateField(text); }
            public override Builder CreateBuilder(SqlNonSecondDateField node) { return new Builder(node); }
            public Factory692() : base() { }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlNonSecondDateField> {
            public override long Key { get { return uniqueKey; } }
            private const long uniqueKey = 636948870037924485L;
            /// <summary>
            /// Writes Keyword and then IntervalPrecision. CreateObject reads them back in the same
            /// order, so reordering one side alone would swap the children on read.
            /// </summary>
            protected override void WriteChildren(SqlNonSecondDateField node, SerializerContext ctx) {
                node.Keyword.Serialize(ctx);
                node.IntervalPrecision.Serialize(ctx);
            }
            protected override SqlNonSecondDateField CreateObject(SerializerContext ctx) {
                return new SqlNonSecondDateField(Option<SqlNonSecondPrimaryDatetimeFieldKeyword>.Read(ctx), Option<SqlDataTypeSize>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlNonSecondDateField> {
            /// <summary>
            /// Each Member holds either a finished node or a nested builder. BuildImpl prefers the
            /// builder when one is set.
            /// </summary>
            private BaseBuilder.Member<SqlNonSecondPrimaryDatetimeFieldKeyword> keyword;
            private BaseBuilder.Member<SqlDataTypeSize> intervalPrecision;

            /// <summary>
            /// When starting from an existing node, only children that are present are copied, so
            /// an absent Option leaves the member at its default.
            /// </summary>
            public Builder(SqlNonSecondDateField origin = null) : base(origin) {
              if (origin != null) {
                  if (origin.Keyword.HasValue) this.keyword.Value = origin.Keyword.Value;
                  if (origin.IntervalPrecision.HasValue) this.intervalPrecision.Value = origin.IntervalPrecision.Value;
              }
            }

            public override int TypeId {
                get { return SqlConstants.NonSecondDateField; }
            }

            public SqlNonSecondPrimaryDatetimeFieldKeyword Keyword {
                get { return this.keyword.Value; }
                set {
                    this.keyword.SetValue(value, this);
                }
            }

            public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNonSecondPrimaryDatetimeFieldKeyword where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Passes the member by reference so GetBuilder can store the nested builder
                // obtained from the factory in it.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref keyword);
}

            public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder)  where TNode : SqlNonSecondPrimaryDatetimeFieldKeyword {
                this.keyword.SetBuilder(builder, this);
            }

            public MemberProxy<SqlNonSecondPrimaryDatetimeFieldKeyword> GetKeywordSlot() {
                // The ref-returning lambda lets the proxy read and write this builder's keyword
                // member directly.
                return CreateMemberProxy(this, x => ref x.keyword);
            }
            public SqlDataTypeSize IntervalPrecision {
                get { return this.intervalPrecision.Value; }
                set {
                    this.intervalPrecision.SetValue(value, this);
                }
            }

            public TBuilder GetIntervalPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataTypeSize where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref intervalPrecision);
}

            public void SetIntervalPrecisionBuilder<TNode>(IAstBuilder<TNode> builder)  where TNode : SqlDataTypeSize {
                this.intervalPrecision.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDataTypeSize> GetIntervalPrecisionSlot() {
                return CreateMemberProxy(this, x => ref x.intervalPrecision);
            }

            protected override SqlNonSecondDateField BuildImpl() {
              // With an origin, the result comes from Origin.Copy and carries the copy-tracking
              // token. Without one, SqlEmit builds a new node, and any ArgumentNullException it
              // throws is converted to the builder's missing-member exception.
              if (this.Origin != null) {
                return Origin.Copy(this.keyword.Builder != null ? this.keyword.Builder.Build() : this.keyword.Value, this.intervalPrecision.Builder != null ? this.intervalPrecision.Builder.Build() : this.intervalPrecision.Value, CopyTrackerToken);
              } else {
                 try {
                    return SqlEmit.Instance.NonSecondDateField(this.keyword.Builder != null ? this.keyword.Builder.Build() : this.keyword.Value, this.intervalPrecision.Builder != null ? this.intervalPrecision.Builder.Build() : this.intervalPrecision.Value);
                } catch(ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
              }
            }
        }

    }

}

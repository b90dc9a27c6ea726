/*
 * Wraps a single SqlKeyword as a time-zone field keyword node, with its factory, serializer and
 * builder. The internal constructors reject a null keyword before reaching the base constructors,
 * and slot 0 is the only child. Copying through this type or through either of its base types'
 * copy hooks ends in Copy, which emits a fresh node via SqlEmit.Instance and records it with
 * TrackCopy.
 */
namespace Miberia.AnsiSql.AST {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;

    public class SqlTimeZoneMinute : SqlTimeZoneFieldKeyword {
        public const string NodeName = "TimeZoneMinute";
        private static SqlTimeZoneMinute.NodeFactory factory;
        private const long uniqueKey = 639276723485186801L;
        /// <summary>
        /// Exposes the inherited Keyword under this name and adds no state of its own.
        /// </summary>
        public SqlKeyword Timezone_Minute { get { return this.Keyword; } }
        /// <summary>
        /// MemberValidation runs first, so a null keyword throws ArgumentNullException before the
        /// base constructor is reached. The conditional therefore never yields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTimeZoneMinute(SqlKeyword keyword) : this(MemberValidation(keyword) ? keyword : null, 0) {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword keyword) {
            string _nullmember = keyword == null ? "Keyword" : null;
            if (_nullmember != null) {
                throw new System.ArgumentNullException(_nullmember, "SqlTimeZoneMinute must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Skips validation; the int only separates this overload, and the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTimeZoneMinute(SqlKeyword keyword, int __filler) : base(keyword, 0) {
        }
        [ExcludeFromCodeCoverage]
        internal SqlTimeZoneMinute(SqlKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null) {
        }
        [ExcludeFromCodeCoverage]
        protected SqlTimeZoneMinute(ref LocationInfo locationInfo, SqlKeyword keyword) : base(ref locationInfo, keyword) {
        }
        /// <summary>
        /// Error-node constructors, built from a location or raw text, are used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTimeZoneMinute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlTimeZoneMinute(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlTimeZoneMinute(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlTimeZoneMinute(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.TimeZoneMinute; } }
        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1; every other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) { return slot.Fill(this.Keyword); }
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        [ExcludeFromCodeCoverage]
        public static Factory<SqlTimeZoneMinute, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlTimeZoneMinute, Builder> {
            protected override SqlTimeZoneMinute CreateErrorNode(ref LocationInfo location) { return new SqlTimeZoneMinute(ref location); }
            protected override SqlTimeZoneMinute CreateErrorNode(Sequence<PlainAtom> text) { return new SqlTimeZoneMinute(text); }
            public override Builder CreateBuilder(SqlTimeZoneMinute node) { return new Builder(node); }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlTimeZoneMinute> {
            public override long Key {
                get { return uniqueKey; }
            }
            /// <summary>
            /// Writes only Keyword. CreateObject reads it back and rebuilds the node through the
            /// unvalidated constructor.
            /// </summary>
            protected override void WriteChildren(SqlTimeZoneMinute node, SerializerContext ctx) {
                ctx.Write<SqlKeyword>(node.Keyword);
            }
            protected override SqlTimeZoneMinute CreateObject(SerializerContext ctx) {
                return new SqlTimeZoneMinute((SqlKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Both base-type copy hooks delegate to Copy, so copying through SqlTimeZoneFieldKeyword
        /// or SqlExtractFieldKeyword still yields a SqlTimeZoneMinute.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlTimeZoneFieldKeyword CopyTimeZoneFieldKeyword(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) { return Copy(trackerTokenSource);}
        [ExcludeFromCodeCoverage]
        protected override SqlExtractFieldKeyword CopyExtractFieldKeyword(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) { return Copy(trackerTokenSource);}
        [ExcludeFromCodeCoverage]
        public SqlTimeZoneMinute Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = SqlEmit.Instance.CreateTimeZoneMinute(this.Keyword);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Applies the replacer to the keyword and emits a new node around the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateTimeZoneMinute(ctx.Apply(this.Keyword));
        }
        /// <summary>
        /// The builder holds no member fields. With an origin it returns a tracked copy of that
        /// node. Without one it emits a new node from the builder's Comments, and an
        /// ArgumentNullException from that becomes the base builder's missing-member exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTimeZoneMinute> {
            public Builder(SqlTimeZoneMinute origin = null) : base(origin) {}
            public override int TypeId { get { return SqlConstants.TimeZoneMinute; } }
            protected override SqlTimeZoneMinute BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    return SqlEmit.Instance.TimeZoneMinute(Comments);
                }catch(System.ArgumentNullException ex) { throw base.GetMissingMemberException(ex); }
            }
        }
    }
}

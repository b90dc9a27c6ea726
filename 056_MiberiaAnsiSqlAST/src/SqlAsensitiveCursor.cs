/*
 * Represents the ASENSITIVE choice of cursor sensitivity as an AST node whose only child is a
 * keyword; that keyword is stored by the base class and read back through Keyword. The internal
 * constructors validate the keyword first and then chain to protected constructors that pass it to
 * the base. The serializer calls the filler constructor directly, so deserialized nodes skip that
 * null check. GetSlot and SlotCount expose the keyword as the single child. NodeFactory supplies
 * error nodes and builders. Builder either copies its origin or asks SqlEmit for a fresh node
 * carrying the collected comments.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlAsensitiveCursor : SqlCursorSensitivity
    {
        public const string NodeName = "AsensitiveCursor";
        static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data, so it must
        /// stay distinct from the keys of the other node types.
        /// </summary>
        const long uniqueKey = 639276723485469866L;
        /// <summary>
        /// Alias for the inherited Keyword, under the name of the grammar word this node stands
        /// for.
        /// </summary>
        public SqlKeyword Asensitive => Keyword;
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null keyword throws
        /// before any base constructor runs. It either returns true or throws, so the conditional
        /// always passes the keyword through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAsensitiveCursor(SqlKeyword keyword)
            : this(
                (MemberValidation(keyword) ? keyword : null) /*...always initialize member 'keyword'*/,
                0)
        { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword keyword)
        {
            // With a single member, the only possible error name is "Keyword"; it becomes the
            // ParamName of the ArgumentNullException that Builder.BuildImpl catches.
            var errorMissing = keyword == null
                ? "Keyword"
                : null;
            if (errorMissing != null) { throw new ArgumentNullException(errorMissing, $"SqlAsensitiveCursor must not contain null members."); }
            return true;
        }
        /// <summary>
        /// The unused int only makes this signature differ from the validating internal constructor
        /// that takes the same keyword, so callers such as the serializer can bypass validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAsensitiveCursor(SqlKeyword keyword, int __filler) //...Used to disambiguate the same constructor
            : base(
                keyword, 0)
        { }
        [ExcludeFromCodeCoverage]
        internal SqlAsensitiveCursor(SqlKeyword keyword, ref LocationInfo locationInfo)
            : this(
                ref locationInfo, 
                (MemberValidation(keyword) ? keyword : null) /*...always initialize member 'keyword'*/)
        { }
        /// <summary>
        /// Putting locationInfo first keeps this overload apart from the internal one that takes
        /// the keyword first and validates it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAsensitiveCursor(ref LocationInfo locationInfo, SqlKeyword keyword)
            : base(
                ref locationInfo
                , keyword) 
        { }
        /// <summary>
        /// Builds a node with no keyword, flagged by isError, for use when no keyword is available.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAsensitiveCursor(ref LocationInfo locationInfo, bool isError)
            : base(
                ref locationInfo
                , isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlAsensitiveCursor(Sequence<PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// Always passes true for the error flag; NodeFactory uses it to produce error nodes at a
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAsensitiveCursor(ref LocationInfo locationInfo)
            : base(
                ref locationInfo 
                , true) { }
        [ExcludeFromCodeCoverage]
        protected SqlAsensitiveCursor(PlainAtom node)
            : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.AsensitiveCursor;
        /// <summary>
        /// Index 0 is the keyword and any other index throws, which matches SlotCount being 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Keyword);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        /// <summary>
        /// Created on first access and then cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlAsensitiveCursor, Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAsensitiveCursor, Builder>
        {
            protected override SqlAsensitiveCursor CreateErrorNode(ref LocationInfo location) => new SqlAsensitiveCursor(ref location);
            protected override SqlAsensitiveCursor CreateErrorNode(Sequence<PlainAtom> text) => new SqlAsensitiveCursor(text);
            public override Builder CreateBuilder(SqlAsensitiveCursor node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlAsensitiveCursor>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// WriteChildren and CreateObject must handle the keyword in the same order;
            /// CreateObject reads one object back and casts it to SqlKeyword.
            /// </summary>
            protected override void WriteChildren(SqlAsensitiveCursor node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }
            protected override SqlAsensitiveCursor CreateObject(SerializerContext ctx)
            {
                return new SqlAsensitiveCursor((SqlKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Rebuilds through SqlEmit with the same keyword, then TrackCopy links the copy to the
        /// optional token source; a null source is the default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new SqlAsensitiveCursor Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateAsensitiveCursor(Keyword);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Runs the replacer context over the keyword and builds a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateAsensitiveCursor(ctx.Apply(Keyword));
        }
        /// <summary>
        /// Satisfies the base-class copy hook by forwarding to the typed Copy, so callers that hold
        /// only the base type still get this subtype.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlCursorSensitivity CopyCursorSensitivity(ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlAsensitiveCursor>
            {
                public Builder(SqlAsensitiveCursor origin = null) : base(origin) { }
                public override int TypeId => SqlConstants.AsensitiveCursor;
                /// <summary>
                /// With an origin node the builder just copies it. Otherwise SqlEmit builds a fresh
                /// node from the comments alone, and any ArgumentNullException is turned into a
                /// missing-member exception.
                /// </summary>
                protected override SqlAsensitiveCursor BuildImpl()
                {
                    if (Origin != null) return Origin.Copy(CopyTrackerToken);
                    try { return SqlEmit.Instance.AsensitiveCursor(Comments); }
                    catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
                }
            }
    }
}

/*
 * Models the window frame exclusion built from the keywords exclude and ties as a syntax tree
 * node, including what the tree framework needs to validate, serialize, copy, rewrite and build
 * it. Constructors reachable from inside the assembly validate both keywords during constructor
 * chaining, so a null keyword throws before the base constructor stores exclude; protected
 * constructors, used for deserialization and error nodes, do not check. Every child traversal
 * here, whether slots, serialization or replacement, runs Exclude first and Ties second, and
 * rebuilt nodes are produced by SqlEmit.Instance.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {
    public class SqlWindowFrameExcludeTies : SqlWindowFrameExclusion
    {
        /// <summary>
        /// Only the member constructors assign this; in error nodes it stays null.
        /// </summary>
        public readonly SqlKeyword/*!*/ Ties;
        public const string NodeName = "WindowFrameExcludeTies";
        private const long uniqueKey = 639276723486592124L;

	    /// <summary>
	    /// Create a new instance of a SqlWindowFrameExcludeTies.
	    /// in case any child is null throws a System.ArgumentNullException
	    /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWindowFrameExcludeTies(SqlKeyword/*!*/ exclude, SqlKeyword/*!*/ ties) : this((MemberValidation(exclude, ties)) ? exclude : null, ties, 0) { }

        /// <summary>
        /// Order of checks is exclude, then ties, so only the first null found is named in the
        /// ArgumentNullException. Comparing through object avoids any operator overload on
        /// SqlKeyword, and returning true lets the result pick exclude in the caller's conditional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword/*!*/ exclude, SqlKeyword/*!*/ ties) {
            string field = null;
            if ((object)exclude == null)
                field = "Exclude";
            else if ((object)ties == null)
                field = "Ties";
            if (field != null) {
                throw new ArgumentNullException(field, "SqlWindowFrameExcludeTies must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor; the extra int only makes its parameter list differ from the
        /// validating constructor with the same keyword arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExcludeTies(SqlKeyword/*!*/ exclude, SqlKeyword/*!*/ ties, int __filler) : base(exclude, 0) {
            this.Ties = ties;
        }


        /// <summary>
        /// Validates like the first constructor and forwards the source location to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWindowFrameExcludeTies(SqlKeyword/*!*/ exclude, SqlKeyword/*!*/ ties, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(exclude, ties)) ? exclude : null, ties) { }

        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExcludeTies(ref LocationInfo locationInfo, SqlKeyword/*!*/ exclude, SqlKeyword/*!*/ ties) : base(ref locationInfo, exclude) {
            this.Ties = ties;
        }

        /// <summary>
        /// These error-node constructors never set Ties; the location-only overload below always
        /// passes true as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExcludeTies(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlWindowFrameExcludeTies(Sequence<PlainAtom/*!*/>/*!*/ text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlWindowFrameExcludeTies(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExcludeTies(PlainAtom/*!*/ node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return (int)SqlConstants.WindowFrameExcludeTies;}}

        /// <summary>
        /// Two valid indices, 0 for Exclude and 1 for Ties, matching SlotCount; every other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Exclude);
                case 1: return slot.Fill(Ties);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        private static NodeFactory factory;

        /// <summary>
        /// Lazily created once and then returned on every later access.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlWindowFrameExcludeTies, SqlWindowFrameExcludeTies.Builder>/*!*/ Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Supplies error nodes from a location or from text atoms, and builders seeded with an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWindowFrameExcludeTies, SqlWindowFrameExcludeTies.Builder> {
            protected override SqlWindowFrameExcludeTies CreateErrorNode(
                ref LocationInfo location) {
                return new SqlWindowFrameExcludeTies(ref location);
            }

            protected override SqlWindowFrameExcludeTies CreateErrorNode(Sequence<PlainAtom/*!*/>/*!*/ text) {
                return new SqlWindowFrameExcludeTies(text);
            }

            public override SqlWindowFrameExcludeTies.Builder CreateBuilder(SqlWindowFrameExcludeTies node) {
                return new SqlWindowFrameExcludeTies.Builder(node);
            }
        }

	    [ExcludeFromCodeCoverage]
	    [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWindowFrameExcludeTies> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Written in slot order so that CreateObject can read the children back the same way.
            /// </summary>
            protected override void WriteChildren(SqlWindowFrameExcludeTies node, SerializerContext/*!*/ ctx) {
                ctx.Write(node.Exclude);
                ctx.Write(node.Ties);
            }

            protected override SqlWindowFrameExcludeTies CreateObject(SerializerContext/*!*/ ctx) {
                // Left-to-right argument evaluation puts the first read into Exclude and the
                // second into Ties.
                return new SqlWindowFrameExcludeTies((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }

		}

	    [ExcludeFromCodeCoverage]
        protected override SqlWindowFrameExclusion CopyWindowFrameExclusion(ICopyTrackerTokenSource/*?*/ trackerTokenSource)
            => Copy(trackerTokenSource);

	    /// <summary>
	    /// SqlEmit produces the clone from the current children, and TrackCopy then records it with
	    /// the optional token source.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
        public SqlWindowFrameExcludeTies/*!*/ Copy(ICopyTrackerTokenSource/*?*/ trackerTokenSource = null) {
            var clone = SqlEmit.Instance.CreateWindowFrameExcludeTies(Exclude, Ties);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

	    [ExcludeFromCodeCoverage]
        protected override Compound/*!*/ Replace(ReplacerContext/*!*/ ctx) {
	        return SqlEmit.Instance.CreateWindowFrameExcludeTies(ctx.Apply(Exclude), ctx.Apply(Ties));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWindowFrameExcludeTies> {
            public Builder(SqlWindowFrameExcludeTies origin = null) : base(origin) {}

            public override int TypeId { get { return (int)SqlConstants.WindowFrameExcludeTies; } }

            /// <summary>
            /// An origin node yields a tracked copy; otherwise SqlEmit builds a node from the
            /// builder's comments, and any ArgumentNullException becomes the exception returned by
            /// GetMissingMemberException.
            /// </summary>
            protected override SqlWindowFrameExcludeTies/*!*/ BuildImpl() {

                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try {
                    return SqlEmit.Instance.WindowFrameExcludeTies(base.Comments);
                }
                catch(ArgumentNullException exception){
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}

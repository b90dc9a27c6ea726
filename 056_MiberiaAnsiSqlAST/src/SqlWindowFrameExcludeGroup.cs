/*
 * Models the window frame exclusion made of the keywords exclude and group as a syntax tree node,
 * and gives the tree framework its validation, error nodes, slot access, factory, serializer,
 * copying, replacement and builder. The internal constructors check both keywords for null inside
 * the constructor initializer, before the base constructor receives exclude, whereas the protected
 * ones accept the values unchecked. Exclude and then Group is the child order shared by GetSlot,
 * the serializer and Replace, and new nodes in Copy, Replace and the builder come from
 * SqlEmit.Instance.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {
    public class SqlWindowFrameExcludeGroup : SqlWindowFrameExclusion
    {
        /// <summary>
        /// Left null by every constructor except the two that take a group keyword.
        /// </summary>
        public readonly SqlKeyword/*!*/ Group;
        public const string NodeName = "WindowFrameExcludeGroup";
        private const long uniqueKey = 639276723486591057L;

	    /// <summary>
	    /// Create a new instance of a SqlWindowFrameExcludeGroup.
	    /// in case any child is null throws a System.ArgumentNullException
	    /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWindowFrameExcludeGroup(SqlKeyword/*!*/ exclude, SqlKeyword/*!*/ group) : this((MemberValidation(exclude, group)) ? exclude : null, group, 0) { }

        /// <summary>
        /// Throws for the first null argument only, checking exclude before group, so with both
        /// null the message names Exclude. The object casts keep the tests to reference equality;
        /// the true result exists so the check can run within a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword/*!*/ exclude, SqlKeyword/*!*/ group) {
            string field = null;
            if ((object)exclude == null)
                field = "Exclude";
            else if ((object)group == null)
                field = "Group";
            if (field != null) {
                throw new ArgumentNullException(field, "SqlWindowFrameExcludeGroup must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter is unused and only separates this signature from the internal
        /// two-keyword constructor; no validation happens here, and the serializer uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExcludeGroup(SqlKeyword/*!*/ exclude, SqlKeyword/*!*/ group, int __filler) : base(exclude, 0) {
            this.Group = group;
        }


        /// <summary>
        /// Validating constructor that also records the source location through the base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWindowFrameExcludeGroup(SqlKeyword/*!*/ exclude, SqlKeyword/*!*/ group, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(exclude, group)) ? exclude : null, group) { }

        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExcludeGroup(ref LocationInfo locationInfo, SqlKeyword/*!*/ exclude, SqlKeyword/*!*/ group) : base(ref locationInfo, exclude) {
            this.Group = group;
        }

        /// <summary>
        /// Error-node constructors assign no Group; the location-only form below fixes isError to
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExcludeGroup(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlWindowFrameExcludeGroup(Sequence<PlainAtom/*!*/>/*!*/ text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlWindowFrameExcludeGroup(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExcludeGroup(PlainAtom/*!*/ node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return (int)SqlConstants.WindowFrameExcludeGroup;}}

        /// <summary>
        /// Index 0 returns Exclude and 1 returns Group; anything else throws ArgumentException,
        /// which keeps it consistent with a SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Exclude);
                case 1: return slot.Fill(Group);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        private static NodeFactory factory;

        /// <summary>
        /// The factory instance is made on first use and kept in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlWindowFrameExcludeGroup, SqlWindowFrameExcludeGroup.Builder>/*!*/ Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWindowFrameExcludeGroup, SqlWindowFrameExcludeGroup.Builder> {
            protected override SqlWindowFrameExcludeGroup CreateErrorNode(
                ref LocationInfo location) {
                return new SqlWindowFrameExcludeGroup(ref location);
            }

            protected override SqlWindowFrameExcludeGroup CreateErrorNode(Sequence<PlainAtom/*!*/>/*!*/ text) {
                return new SqlWindowFrameExcludeGroup(text);
            }

            public override SqlWindowFrameExcludeGroup.Builder CreateBuilder(SqlWindowFrameExcludeGroup node) {
                return new SqlWindowFrameExcludeGroup.Builder(node);
            }
        }

	    /// <summary>
	    /// Exported under ISerializerDelegate so a composition container can discover it.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWindowFrameExcludeGroup> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Child order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlWindowFrameExcludeGroup node, SerializerContext/*!*/ ctx) {
                ctx.Write(node.Exclude);
                ctx.Write(node.Group);
            }

            protected override SqlWindowFrameExcludeGroup CreateObject(SerializerContext/*!*/ ctx) {
                // Arguments are evaluated left to right, so the first value read becomes Exclude
                // and the second Group.
                return new SqlWindowFrameExcludeGroup((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }

		}

	    [ExcludeFromCodeCoverage]
        protected override SqlWindowFrameExclusion CopyWindowFrameExclusion(ICopyTrackerTokenSource/*?*/ trackerTokenSource)
            => Copy(trackerTokenSource);

	    /// <summary>
	    /// Recreates the node from its present children through SqlEmit, then registers the clone
	    /// with TrackCopy, using the token source when one is given.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
        public SqlWindowFrameExcludeGroup/*!*/ Copy(ICopyTrackerTokenSource/*?*/ trackerTokenSource = null) {
            var clone = SqlEmit.Instance.CreateWindowFrameExcludeGroup(Exclude, Group);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

	    [ExcludeFromCodeCoverage]
        protected override Compound/*!*/ Replace(ReplacerContext/*!*/ ctx) {
	        return SqlEmit.Instance.CreateWindowFrameExcludeGroup(ctx.Apply(Exclude), ctx.Apply(Group));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWindowFrameExcludeGroup> {
            public Builder(SqlWindowFrameExcludeGroup origin = null) : base(origin) {}

            public override int TypeId { get { return (int)SqlConstants.WindowFrameExcludeGroup; } }

            /// <summary>
            /// With an origin node the builder returns a tracked copy of it; without one it
            /// requests a node with the builder's comments from SqlEmit and converts an
            /// ArgumentNullException into the exception from GetMissingMemberException.
            /// </summary>
            protected override SqlWindowFrameExcludeGroup/*!*/ BuildImpl() {

                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try {
                    return SqlEmit.Instance.WindowFrameExcludeGroup(base.Comments);
                }
                catch(ArgumentNullException exception){
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}

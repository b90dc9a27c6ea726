/*
 * Models the window frame exclusion written with three keywords, exclude, current and row, as a
 * node in the SQL syntax tree, with the validation, error-node, slot, factory, serializer, copy,
 * replace and builder support the tree framework calls. The internal constructors run
 * MemberValidation inside their constructor initializer, so a null keyword throws before the base
 * constructor runs, while the protected constructors skip that check. GetSlot, the serializer and
 * Replace all handle the children in the fixed order Exclude, Current, Row. Copy, Replace and the
 * builder create new nodes through SqlEmit.Instance.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {
    public class SqlWindowFrameExcludeCurrentRow : SqlWindowFrameExclusion
    {
        /// <summary>
        /// Assigned only by the member constructors; the error-node constructors leave Current and
        /// Row null.
        /// </summary>
        public readonly SqlKeyword/*!*/ Current;
        public readonly SqlKeyword/*!*/ Row;
        public const string NodeName = "WindowFrameExcludeCurrentRow";
        private const long uniqueKey = 639276723486589951L;

	    /// <summary>
	    /// Create a new instance of a SqlWindowFrameExcludeCurrentRow.
	    /// in case any child is null throws a System.ArgumentNullException
	    /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWindowFrameExcludeCurrentRow(SqlKeyword/*!*/ exclude, SqlKeyword/*!*/ current, SqlKeyword/*!*/ row) : this((MemberValidation(exclude, current, row)) ? exclude : null, current, row, 0) { }

        /// <summary>
        /// Reports only the first null argument, in the order exclude, current, row: with exclude
        /// and row both null the exception names Exclude. Casting to object makes each test a
        /// reference comparison, so no == operator on SqlKeyword takes part. It returns true only
        /// so the call can sit in a constructor initializer's conditional, which then passes
        /// exclude on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword/*!*/ exclude, SqlKeyword/*!*/ current, SqlKeyword/*!*/ row) {
            string field = null;
            if ((object)exclude == null)
                field = "Exclude";
            else if ((object)current == null)
                field = "Current";
            else if ((object)row == null)
                field = "Row";
            if (field != null) {
                throw new ArgumentNullException(field, "SqlWindowFrameExcludeCurrentRow must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter gives this constructor a signature distinct from the internal
        /// three-keyword one; it does no null checks, and the serializer builds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExcludeCurrentRow(SqlKeyword/*!*/ exclude, SqlKeyword/*!*/ current, SqlKeyword/*!*/ row, int __filler) : base(exclude, 0) {
            this.Current = current;
            this.Row = row;
        }


        /// <summary>
        /// Same validation as the first constructor, but forwards the source location to the base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWindowFrameExcludeCurrentRow(SqlKeyword/*!*/ exclude, SqlKeyword/*!*/ current, SqlKeyword/*!*/ row, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(exclude, current, row)) ? exclude : null, current, row) { }

        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExcludeCurrentRow(ref LocationInfo locationInfo, SqlKeyword/*!*/ exclude, SqlKeyword/*!*/ current, SqlKeyword/*!*/ row) : base(ref locationInfo, exclude) {
            this.Current = current;
            this.Row = row;
        }

        /// <summary>
        /// Error-node constructors: none of them sets Current or Row. This one forwards isError as
        /// given, while the location-only overload below always passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExcludeCurrentRow(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlWindowFrameExcludeCurrentRow(Sequence<PlainAtom/*!*/>/*!*/ text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlWindowFrameExcludeCurrentRow(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExcludeCurrentRow(PlainAtom/*!*/ node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return (int)SqlConstants.WindowFrameExcludeCurrentRow;}}

        /// <summary>
        /// Slot 0 is Exclude, 1 is Current and 2 is Row; any other index, negative ones included,
        /// throws ArgumentException. SlotCount has to match the number of cases here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Exclude);
                case 1: return slot.Fill(Current);
                case 2: return slot.Fill(Row);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        private static NodeFactory factory;

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlWindowFrameExcludeCurrentRow, SqlWindowFrameExcludeCurrentRow.Builder>/*!*/ Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Connects the generic factory to this type's error-node constructors and to Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWindowFrameExcludeCurrentRow, SqlWindowFrameExcludeCurrentRow.Builder> {
            protected override SqlWindowFrameExcludeCurrentRow CreateErrorNode(
                ref LocationInfo location) {
                return new SqlWindowFrameExcludeCurrentRow(ref location);
            }

            protected override SqlWindowFrameExcludeCurrentRow CreateErrorNode(Sequence<PlainAtom/*!*/>/*!*/ text) {
                return new SqlWindowFrameExcludeCurrentRow(text);
            }

            public override SqlWindowFrameExcludeCurrentRow.Builder CreateBuilder(SqlWindowFrameExcludeCurrentRow node) {
                return new SqlWindowFrameExcludeCurrentRow.Builder(node);
            }
        }

	    [ExcludeFromCodeCoverage]
	    [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWindowFrameExcludeCurrentRow> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes children in slot order, which CreateObject relies on when reading them back.
            /// </summary>
            protected override void WriteChildren(SqlWindowFrameExcludeCurrentRow node, SerializerContext/*!*/ ctx) {
                ctx.Write(node.Exclude);
                ctx.Write(node.Current);
                ctx.Write(node.Row);
            }

            protected override SqlWindowFrameExcludeCurrentRow CreateObject(SerializerContext/*!*/ ctx) {
                // C# evaluates arguments left to right, so the three reads fill Exclude, Current
                // and Row in the order they were written.
                return new SqlWindowFrameExcludeCurrentRow((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }

		}

	    /// <summary>
	    /// Gives callers holding the base exclusion type a copy of this concrete type.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
        protected override SqlWindowFrameExclusion CopyWindowFrameExclusion(ICopyTrackerTokenSource/*?*/ trackerTokenSource)
            => Copy(trackerTokenSource);

	    [ExcludeFromCodeCoverage]
        public SqlWindowFrameExcludeCurrentRow/*!*/ Copy(ICopyTrackerTokenSource/*?*/ trackerTokenSource = null) {
            var clone = SqlEmit.Instance.CreateWindowFrameExcludeCurrentRow(Exclude, Current, Row);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

	    [ExcludeFromCodeCoverage]
        protected override Compound/*!*/ Replace(ReplacerContext/*!*/ ctx) {
	        return SqlEmit.Instance.CreateWindowFrameExcludeCurrentRow(ctx.Apply(Exclude), ctx.Apply(Current), ctx.Apply(Row));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWindowFrameExcludeCurrentRow> {
            public Builder(SqlWindowFrameExcludeCurrentRow origin = null) : base(origin) {}

            /// <summary>
            /// Uses the same SqlConstants value as AstType.
            /// </summary>
            public override int TypeId { get { return (int)SqlConstants.WindowFrameExcludeCurrentRow; } }

            /// <summary>
            /// A builder made from an existing node returns a tracked copy of it; otherwise it asks
            /// SqlEmit for a node carrying the builder's comments, and an ArgumentNullException
            /// from that call is rethrown as the exception GetMissingMemberException produces.
            /// </summary>
            protected override SqlWindowFrameExcludeCurrentRow/*!*/ BuildImpl() {

                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try {
                    return SqlEmit.Instance.WindowFrameExcludeCurrentRow(base.Comments);
                }
                catch(ArgumentNullException exception){
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}

/*
 * Models an external-table execute-location option made of a keyword, Segment, and a literal,
 * SegmentId, with the same factory, builder, copy, rewrite and serialization support as the
 * number-segments option. Its internal constructors check both members for null inside the
 * constructor initializer before storing them. The protected constructors store unchecked values
 * or make error nodes. Only SegmentId can be changed after creation: Copy and Builder carry the
 * keyword over from the original node, while Replace and the Serializer handle both children in
 * slot order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public class GPExecuteLocationSegment :
        GPExternalTableExecuteLocationOption
    {
        /// <summary>
        /// new hides the NodeName constant inherited from GPExternalTableExecuteLocationOption.
        /// </summary>
        public new const string NodeName = "ExecuteLocationSegment";

        /// <summary>
        /// Validation throws or returns true, so the ternary always forwards segment; the 0 selects
        /// the unchecked __filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPExecuteLocationSegment(GPKeyword segment, SqlLiteral segmentId)
            : 
            this
                (MemberValidation(segment, segmentId) ? segment : null,
                segmentId,
                0)
        {
        }

        /// <summary>
        /// Checks members in slot order and reports the first null: with both null the parameter
        /// name is Segment, with only segmentId null it is SegmentId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            GPKeyword segment,
            SqlLiteral segmentId)
        {
            var memberName =
                segment == null
                    ? "Segment"
                    : segmentId == null
                        ? "SegmentId"
                        : null;
            if (memberName != null)
                throw new System.ArgumentNullException(memberName, "GPExecuteLocationSegment must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores both members unchecked; Serializer.CreateObject calls this overload directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationSegment(
            GPKeyword segment,
            SqlLiteral segmentId,
            int __filler)
            : 
            base(0)
        {
            Segment = segment;
            SegmentId = segmentId;
        }

        /// <summary>
        /// Same check, then the location-aware overload with reordered parameters so its signature
        /// differs from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPExecuteLocationSegment(GPKeyword segment, SqlLiteral segmentId, ref LocationInfo locationInfo)
            : 
            this(ref locationInfo, MemberValidation(segment, segmentId) ? segment : null, segmentId)
        {
        }

        /// <summary>
        /// isError false: a valid node that also records source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationSegment(ref LocationInfo locationInfo, GPKeyword segment, SqlLiteral segmentId)
            : 
            base(ref locationInfo, false)
        {
            Segment = segment;
            SegmentId = segmentId;
        }

        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationSegment(ref LocationInfo locationInfo, bool isError)
            : 
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal GPExecuteLocationSegment(Sequence<PlainAtom> text)
            : 
            base(text)
        {
        }

        /// <summary>
        /// isError true marks an error node; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPExecuteLocationSegment(ref LocationInfo locationInfo)
            : 
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationSegment(PlainAtom node)
            : 
            base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return GPConstants.ExecuteLocationSegment;
            }
        }

        /// <summary>
        /// Slot 0 is Segment and slot 1 SegmentId; other indexes throw ArgumentException, matching
        /// SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            if (index == 0)
            {
                return
                    slot.Fill(Segment);
            }

            if (index == 1)
            {
                return
                    slot.Fill(SegmentId);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Both error nodes it makes have null Segment and SegmentId; CreateBuilder uses the given
        /// node as origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory :
            Factory<GPExecuteLocationSegment, GPExecuteLocationSegment.Builder>
        {
            protected override GPExecuteLocationSegment CreateErrorNode(ref LocationInfo location)
            {
                return
                    new GPExecuteLocationSegment(ref location);
            }

            protected override GPExecuteLocationSegment CreateErrorNode(Sequence<PlainAtom> text)
            {
                return
                    new GPExecuteLocationSegment(text);
            }

            public override GPExecuteLocationSegment.Builder CreateBuilder(GPExecuteLocationSegment node)
            {
                return
                    new GPExecuteLocationSegment.Builder(node);
            }
        }

        /// <summary>
        /// Lazily created and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<GPExecuteLocationSegment, GPExecuteLocationSegment.Builder> Factory
        {
            get
            {
                return
                    GPExecuteLocationSegment.factory ?? (GPExecuteLocationSegment.factory = new GPExecuteLocationSegment.NodeFactory());
            }
        }

        private static GPExecuteLocationSegment.NodeFactory factory;
        public readonly GPKeyword Segment;
        public readonly SqlLiteral SegmentId;
        /// <summary>
        /// Tags this node type in Serializer.Key; each node type here has its own value.
        /// </summary>
        private const long uniqueKey = 639276723827924878L;

        /// <summary>
        /// Only SegmentId can be swapped, and a null argument keeps the current one; Segment is
        /// always passed through, so Copy(x) yields the same keyword with literal x.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GPExecuteLocationSegment Copy(SqlLiteral segmentId = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy =
                GPEmit.Instance.CreateExecuteLocationSegment(
                    Segment,
                    (segmentId != null ? segmentId : SegmentId));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, applies ctx to both children, so a replacement may also change the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
                GPEmit.Instance.CreateExecuteLocationSegment(
                    ctx.Apply(Segment), ctx.Apply(SegmentId));
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer :
            Zenletia.Common.AST.Compound.CompoundSerializer<GPExecuteLocationSegment>
        {
            public override long Key
            {
                get
                {
                    return GPExecuteLocationSegment.uniqueKey;
                }
            }

            /// <summary>
            /// Writes Segment then SegmentId; CreateObject casts the reads in that same order.
            /// </summary>
            protected override void WriteChildren(GPExecuteLocationSegment node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Segment);
                ctx.Write(node.SegmentId);
            }

            /// <summary>
            /// The first Read is cast to GPKeyword and the second to SqlLiteral; C# evaluates
            /// arguments left to right, which keeps this aligned with WriteChildren.
            /// </summary>
            protected override GPExecuteLocationSegment CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return
                    new GPExecuteLocationSegment((GPKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder :
            Zenletia.Common.AST.CompoundBuilder<GPExecuteLocationSegment>
        {
            /// <summary>
            /// Only SegmentId is copied from the origin; the builder holds no keyword.
            /// </summary>
            public Builder(GPExecuteLocationSegment origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.segmentId = origin.SegmentId;
                }
            }

            public override int TypeId
            {
                get
                {
                    return GPConstants.ExecuteLocationSegment;
                }
            }

            public SqlLiteral SegmentId
            {
                get
                {
                    return this.segmentId;
                }
                // Null is refused only without an origin; with one, null reaches Copy and the
                // origin's SegmentId survives.
                set
                {
                    if (Origin == null && value == null)
                        throw new System.ArgumentNullException("value", "SegmentId value can't be null.");
                    this.segmentId = value;
                    SetModified();
                }
            }

            private SqlLiteral segmentId;

            /// <summary>
            /// With an origin the keyword comes from Origin through Copy; without one, GPEmit is
            /// given the literal and the builder's Comments, and an ArgumentNullException becomes
            /// the builder's missing-member exception.
            /// </summary>
            protected override GPExecuteLocationSegment BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.segmentId, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return GPEmit.Instance.ExecuteLocationSegment(this.segmentId, Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}

/*
 * Represents a statement node made of an optional point operator followed by two keywords. It also
 * supplies what the tree needs: slot access by index, a factory for error nodes and builders that
 * is made on first use, a serializer, copying and child replacement. Internal constructors check
 * that both keywords are non-null before storing them, while the protected ones either store
 * without checking or build error nodes. The serializer, GetSlot and Replace all take the children
 * in the same order: point, Pause, Acquisition. The nested Builder carries only the point choice
 * and builds either by copying its origin or by asking TdsEmit for a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    [Category("Multi Load")]
    [GrammarElement("PAUSE ACQUISITION")]
    public class TdsMLPauseAcquisition : TdsStatWithPoint, IMLoadAst
    {
        public readonly TdsKeyword Pause;
        public readonly TdsKeyword Acquisition;
        public const string NodeName = "MLPauseAcquisition";

        /// <summary>
        /// Throws ArgumentNullException naming the first null member in declaration order, so when
        /// both are null the name given is Pause. It returns true only so it can sit inside a
        /// constructor initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword pause, TdsKeyword acquisition)
        {
            var memberWithNull
            = pause == null ? "Pause"
            : acquisition == null ? "Acquisition"
            : null;
            if (memberWithNull != null)
            {
                throw new ArgumentNullException(memberWithNull, "TdsMLPauseAcquisition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The validation call inside the this(...) arguments runs before any base constructor.
        /// Because it either throws or returns true, point is always passed through unchanged and
        /// default is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLPauseAcquisition(Option<TdsOperator> point, TdsKeyword pause, TdsKeyword acquisition) : this(MemberValidation(pause, acquisition) ? point : default, pause, acquisition, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsMLPauseAcquisition(Option<TdsOperator> point, TdsKeyword pause, TdsKeyword acquisition, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(pause, acquisition) ? point : default, pause, acquisition) { }

        /// <summary>
        /// Non-validating overload: the trailing int only tells it apart from the validating
        /// internal constructor, and the body ignores it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLPauseAcquisition(Option<TdsOperator> point, TdsKeyword pause, TdsKeyword acquisition, int __filler)
        : base(point, 0)
        {
            this.Pause = pause;
            this.Acquisition = acquisition;
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLPauseAcquisition(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword pause, TdsKeyword acquisition)
        : base(ref locationInfo, point)
        {
            this.Pause = pause;
            this.Acquisition = acquisition;
        }

        /// <summary>
        /// None of the error-node constructors from here down assign the keywords, so Pause and
        /// Acquisition stay null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLPauseAcquisition(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLPauseAcquisition(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLPauseAcquisition(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLPauseAcquisition(PlainAtom node)
        : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.MLPauseAcquisition; } }

        /// <summary>
        /// Slot 0 is the optional point, filled through the Option itself, followed by 1 for Pause
        /// and 2 for Acquisition. Any other index, including 3, throws, which matches SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Point.Fill(ref slot);
                
                case 1:
                    return slot.Fill(Pause);
                
                case 2:
                    return slot.Fill(Acquisition);
                
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLPauseAcquisition, Builder>
        {
            protected override TdsMLPauseAcquisition CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLPauseAcquisition(ref location);
            }

            protected override TdsMLPauseAcquisition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLPauseAcquisition(text);
            }

            public override Builder CreateBuilder(TdsMLPauseAcquisition node)
            {
                return new TdsMLPauseAcquisition.Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLPauseAcquisition, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        private const long uniqueKey = 639276723739040694L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLPauseAcquisition>
        {
            public override long Key
            {
                get { return TdsMLPauseAcquisition.uniqueKey; }
            }

            /// <summary>
            /// Writes point, Pause and Acquisition in that order. CreateObject reads them back in
            /// the same order through the non-validating constructor, so both methods must change
            /// together.
            /// </summary>
            protected override void WriteChildren(TdsMLPauseAcquisition node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write(node.Pause);
                ctx.Write(node.Acquisition);
            }

            protected override TdsMLPauseAcquisition CreateObject(SerializerContext ctx)
            {
                return new TdsMLPauseAcquisition(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Lets base-class code that changes the point get a typed copy back through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdsMLPauseAcquisition Copy(bool? point = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null point keeps this node's Point, true forces Operator.Point and false sets an
            // empty Option. For example, Copy(false) on a node that has a point returns one
            // without it. The keywords are passed on as they are.
            var copy = TdsEmit.Instance.CreateMLPauseAcquisition(point.HasValue ? point.Value ? (TdsOperator)Operator.Point : Option.Empty : Point, Pause, Acquisition);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the optional point, goes through the replacer context before
            // the new node is made.
            return TdsEmit.Instance.CreateMLPauseAcquisition(ctx.Apply(Point), ctx.Apply(Pause), ctx.Apply(Acquisition));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLPauseAcquisition>
        {
            /// <summary>
            /// Null means no choice has been recorded. With an origin, null means the origin's
            /// point is kept.
            /// </summary>
            private bool? point;

            public Builder(TdsMLPauseAcquisition origin = null)
            : base(origin)
            {
                if (this.Origin != null)
                {
                    // Records true only when the origin has a point. Otherwise the field stays
                    // null, and BuildImpl passes that null on to Copy.
                    if (origin.Point.HasValue) { this.point = origin.Point.HasValue; }
                }
            }

            public override int TypeId { get { return TdsConstants.MLPauseAcquisition; } }


            public bool? Point
            {
                get { return point; }
                // The builder is marked modified on every set, even if the value is unchanged.
                set { point = value; this.SetModified(); }
            }

            /// <summary>
            /// With an origin, the result is a copy that keeps the origin's keywords and applies
            /// only the point choice. Without one, TdsEmit builds the node from point and the
            /// collected comments, and an ArgumentNullException is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdsMLPauseAcquisition BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(point, CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.MLPauseAcquisition(point, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

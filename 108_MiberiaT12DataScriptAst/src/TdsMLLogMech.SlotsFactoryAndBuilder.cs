/*
 * Defines the MLLogMech statement node, which holds an optional point operator and a required
 * keyword child, along with its slot layout, error-node factory, copy and replace operations, and
 * a mutable builder. The internal constructors run MemberValidation before delegating, so a null
 * keyword throws ArgumentNullException. The protected filler and location constructors assign
 * fields without checks. Copy and Replace never alter this node; both emit a new one through
 * TdsEmit. The Builder either copies its origin or emits a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    [ExcludeFromCodeCoverage]
    public partial class TdsMLLogMech
    {
        /// <summary>
        /// Required child, rejected when null by the internal constructors; the error-node
        /// constructors never assign it, so it stays null on error nodes.
        /// </summary>
        public readonly TdsKeyword Logmech;
        public const string NodeName = "MLLogMech";
        private const long uniqueKey = 639276723739025750L;

        /// <summary>
        /// Returns true or throws, so it can sit inside a constructor initializer and run before
        /// the base constructor; the true result exists only so it can appear in a conditional
        /// expression.
        /// </summary>
        private static bool MemberValidation(TdsKeyword logmech)
        {
            string __ex = null;
            if (logmech == null) { __ex = "Logmech"; }
            if (__ex != null) { throw new ArgumentNullException(__ex, "TdsMLLogMech must not contain null members."); }
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TdsMLLogMech(Option<TdsOperator> point, TdsKeyword logmech) : this(MemberValidation(logmech) ? point : default, logmech, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsMLLogMech(Option<TdsOperator> point, TdsKeyword logmech, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(logmech) ? point : default, logmech) { }

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one; the serializer
        /// calls it directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        protected TdsMLLogMech(Option<TdsOperator> point,
                               TdsKeyword logmech,
                               int __filler) : base(point, 0)
        {
            this.Logmech = logmech;
        }

        protected TdsMLLogMech(ref LocationInfo locationInfo,
                               Option<TdsOperator> point,
                               TdsKeyword logmech) : base(ref @locationInfo, point)
        {
            this.Logmech = logmech;
        }

        /// <summary>
        /// Error-node path: Logmech is left null and isError is handed to the base.
        /// </summary>
        protected TdsMLLogMech(ref LocationInfo locationInfo,
                               bool isError) : base(ref @locationInfo, isError)
        {
        }

        protected internal TdsMLLogMech(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true to the base, so a node built from a location alone is always an error node.
        /// </summary>
        protected internal TdsMLLogMech(ref LocationInfo locationInfo) : base(ref @locationInfo, true)
        {
        }

        protected TdsMLLogMech(PlainAtom node) : base(node)
        {
        }

        protected override int AstType { get { return TdsConstants.MLLogMech; } }

        /// <summary>
        /// Index 0 is the point operator and index 1 the keyword, matching SlotCount of 2; any
        /// other index throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Point.Fill(ref slot);
                case 1: return slot.Fill((Atom)Logmech);
            }
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount { get { return 2; } }

        private class NodeFactory : Factory<TdsMLLogMech, Builder>
        {
            protected override TdsMLLogMech CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLLogMech(ref location);
            }
            protected override TdsMLLogMech CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLLogMech(text);
            }

            public override TdsMLLogMech.Builder CreateBuilder(TdsMLLogMech node)
            {
                return new TdsMLLogMech.Builder(node);
            }
        }

        private static NodeFactory factory;
        /// <summary>
        /// Created on first access and cached in the static field for later calls.
        /// </summary>
        public static Factory<TdsMLLogMech, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point: @point, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null point keeps the current Point, true sets it to Operator.Point, and false clears
        /// it to Option.Empty. For example, Copy(point: false) on a node that has a point yields a
        /// node with the same Logmech and no point. The result is reported to the tracker before it
        /// is returned.
        /// </summary>
        public TdsMLLogMech Copy(bool? point = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __result = TdsEmit.Instance.CreateMLLogMech(point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty) : this.Point, this.Logmech);
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        /// <summary>
        /// Both children are passed through the context, so replacements anywhere inside Point or
        /// Logmech show up in the new node.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLLogMech(ctx.Apply(this.Point), ctx.Apply(this.Logmech));
        }

        public class Builder : CompoundBuilder<TdsMLLogMech>
        {
            /// <summary>
            /// point becomes true only when the origin has a point; otherwise it stays null, which
            /// Copy reads as keeping the origin's point.
            /// </summary>
            public Builder(TdsMLLogMech origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Point.HasValue) { point = origin.Point.HasValue; }
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.MLLogMech; }
            }

            private bool? point;
            /// <summary>
            /// Setting marks the builder modified; null means no change relative to an origin.
            /// </summary>
            public bool? Point
            {
                get { return point; }
                set { this.point = value; SetModified(); }
            }

            /// <summary>
            /// With an origin, building is a Copy that applies only the point override and the
            /// tracker token. Without one, the node is emitted from the point and the comments, and
            /// an ArgumentNullException from emission is turned into the builder's missing-member
            /// exception.
            /// </summary>
            protected override TdsMLLogMech BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(point: this.point, trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.MLLogMech(point: this.point, comments: Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

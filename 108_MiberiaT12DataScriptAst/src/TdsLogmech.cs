/*
 * Represents a LOGMECH script statement as a syntax-tree node with two children: an optional point
 * operator and the LOGMECH keyword. Nodes come from the internal constructors, which reject a null
 * keyword, from TdsEmit (called by Copy, Replace and the Builder), or from the Serializer, which
 * reads children back in the order it wrote them. GetSlot exposes the children to tree walkers,
 * with slot 0 for the point and slot 1 for the keyword. Copy and the Builder treat the point the
 * same way: null keeps the existing point, true supplies Operator.Point, and false removes it.
 */
namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.Assessment.AssessmentMode.Model;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Script statement node for the LOGMECH command.
    /// </summary>
    [GrammarElement("LOGMECH", true)]
    public class TdsLogmech : TdsStatWithPoint
    {
        public const string NodeName = "Logmech";
        /// <summary>
        /// Keyword child, assigned once by the constructors that take it; the error-node
        /// constructors leave it null.
        /// </summary>
        public readonly TdsKeyword Logmech;
        /// <summary>
        /// Key the Serializer reports to identify this node type in serialized data; it differs
        /// from the keys used by TdsLogOff and TdsLogdata.
        /// </summary>
        private const long uniqueKey = 639276723738647753L;

        /// <summary>
        /// Delegates entirely to ScriptLanguageCategoryResolver, so the result depends only on
        /// elementsContext, never on this node's children.
        /// </summary>
        public string GetCategory(IElementsContext elementsContext)
        {
            return ScriptLanguageCategoryResolver.GetLanguageCategory(elementsContext);
        }

        #region Validation

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsKeyword logmech)
        {
            // Throws with NodeName as the parameter name; the only other outcome is true, which
            // lets the call sit inside a constructor-chaining expression.
            if (logmech == null) { throw new ArgumentNullException(NodeName, "TdsLogmech must not contain null members."); }
            return true;
        }
        #endregion

        #region Factory method

        [ExcludeFromCodeCoverage]
        internal TdsLogmech(Option<TdsOperator> point, TdsKeyword logmech) : this(MemberValidation(logmech) ? point : default, logmech, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsLogmech(Option<TdsOperator> point, TdsKeyword logmech, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(logmech) ? point : default, logmech) { }

        [ExcludeFromCodeCoverage]
        protected TdsLogmech(Option<TdsOperator> point, TdsKeyword logmech, int __filler)
            : base(point, 0)
        {
            this.Logmech = logmech;
        }

        #endregion

        #region Factory method

        [ExcludeFromCodeCoverage]
        protected TdsLogmech(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword logmech)
            : base(ref locationInfo, point)
        {
            this.Logmech = logmech;
        }

        [ExcludeFromCodeCoverage]
        protected TdsLogmech(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsLogmech(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsLogmech(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsLogmech(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region AstImpl plumbing

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.Logmech;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            // The slot order must stay consistent with SlotCount (2): index 0 is the optional
            // point, filled through the Option, and index 1 is the keyword.
            if (index == 0) { return Point.Fill(ref slot); }
            if (index == 1) { return slot.Fill(Logmech); }
            // Any index other than 0 or 1, including a negative one, throws.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Factory properties

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsLogmech, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<TdsLogmech, Builder>
        {
            protected override TdsLogmech CreateErrorNode(ref LocationInfo location)
                => new TdsLogmech(ref location);

            protected override TdsLogmech CreateErrorNode(Sequence<PlainAtom> text)
                => new TdsLogmech(text);

            public override TdsLogmech.Builder CreateBuilder(TdsLogmech node)
                => new Builder(node);
        }
        #endregion

        #region Copy methods

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(Nullable<Boolean> point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdsLogmech Copy(
            Nullable<Boolean> point = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null point keeps the current Point, true supplies Operator.Point and false an
            // empty option; the keyword reference is passed on unchanged, so Copy() with no
            // arguments yields a node with the same point and keyword.
            var copy = TdsEmit.Instance.CreateLogmech(point == null ? Point : point.Value ? Operator.Point : Option.Empty, Logmech);
            // Records the new node against this one through TrackCopy, passing trackerTokenSource
            // on unchanged.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node after ctx is applied to each child, in the same point-then-keyword
            // order as GetSlot.
            return TdsEmit.Instance.CreateLogmech(
                ctx.Apply(Point),
                ctx.Apply(Logmech)
            );
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsLogmech>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdsLogmech node, SerializerContext ctx)
            {
                // Children are written point first, then keyword, and CreateObject reads them in
                // that order, so the two methods must change together.
                node.Point.Serialize(ctx);
                ctx.Write(node.Logmech);
            }

            /// <summary>
            /// Reads through the __filler constructor, so no null check runs on the keyword read
            /// from ctx.
            /// </summary>
            protected override TdsLogmech CreateObject(SerializerContext ctx)
                => new TdsLogmech(
                    Option<TdsOperator>.Read(ctx),
                    (TdsKeyword)ctx.Read(),
                    0
                );
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<TdsLogmech>
        {
            private Nullable<Boolean> point;

            public Builder(TdsLogmech origin = null)
                : base(origin)
            {
                // The builder records only whether a point exists: true when origin has one,
                // otherwise null, so building an unedited origin keeps its point through Copy.
                if (origin != null && origin.Point.HasValue) { this.point = origin.Point.HasValue; }
            }

            public override int TypeId => TdsConstants.Logmech;

            public Nullable<Boolean> Point
            {
                get { return this.point; }
                // Every assignment, including null, marks the builder as modified.
                set { this.point = value; SetModified(); }
            }

            protected override TdsLogmech BuildImpl()
            {
                // With an origin, only point is applied and Copy carries the keyword over; a null
                // point leaves the origin's point unchanged.
                if (Origin != null) { return Origin.Copy(this.point, CopyTrackerToken); }
                try
                {
                    // Without an origin, TdsEmit builds a new node from point and the builder's
                    // comments.
                    return TdsEmit.Instance.Logmech(point, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null-member failure from TdsEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}

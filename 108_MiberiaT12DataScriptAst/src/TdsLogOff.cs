/*
 * Represents a LOGOFF script statement as a syntax-tree node with two children: an optional point
 * operator and the LOGOFF keyword. Nodes come from the internal constructors, which reject a null
 * keyword, from TdsEmit (called by Copy, Replace and the Builder), or from the Serializer, which
 * reads children back in the order it wrote them. Tree walkers reach the children through GetSlot,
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
    /// Script statement node for the LOGOFF command.
    /// </summary>
    [GrammarElement("LOGOFF", true)]
    public class TdsLogOff : TdsStatWithPoint, ITdsRemovableScriptStat
    {
        public const string NodeName = "LogOff";
        /// <summary>
        /// Keyword child, set once by the constructors that take it; the error-node constructors
        /// leave it null.
        /// </summary>
        public readonly TdsKeyword LogOff;
        /// <summary>
        /// Key the Serializer reports to identify this node type in serialized data; it differs
        /// from the keys used by TdsLogdata and TdsLogmech.
        /// </summary>
        private const long uniqueKey = 639276723738650170L;

        /// <summary>
        /// Delegates entirely to ScriptLanguageCategoryResolver, so the result depends only on
        /// elementsContext and not on this node's children.
        /// </summary>
        public string GetCategory(IElementsContext elementsContext)
        {
            return ScriptLanguageCategoryResolver.GetLanguageCategory(elementsContext);
        }

        #region Validation

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsKeyword logOff)
        {
            // Throws with NodeName as the parameter name; the only other outcome is true, which
            // lets the call sit inside a constructor-chaining expression.
            if (logOff == null) { throw new ArgumentNullException(NodeName, "TdsLogOff must not contain null members."); }
            return true;
        }
        #endregion

        #region Factory method

        [ExcludeFromCodeCoverage]
        internal TdsLogOff(Option<TdsOperator> point, TdsKeyword logOff) : this(MemberValidation(logOff) ? point : default, logOff, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsLogOff(Option<TdsOperator> point, TdsKeyword logOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(logOff) ? point : default, logOff) { }

        [ExcludeFromCodeCoverage]
        protected TdsLogOff(Option<TdsOperator> point, TdsKeyword logOff, int __filler)
            : base(point, 0)
        {
            this.LogOff = logOff;
        }

        #endregion

        #region Factory method

        [ExcludeFromCodeCoverage]
        protected TdsLogOff(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword logOff)
            : base(ref locationInfo, point)
        {
            this.LogOff = logOff;
        }

        [ExcludeFromCodeCoverage]
        protected TdsLogOff(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsLogOff(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsLogOff(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsLogOff(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region AstImpl plumbing

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.LogOff;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            // The slot order must stay consistent with SlotCount (2): index 0 is the optional
            // point, filled through the Option, and index 1 is the keyword.
            if (index == 0) { return Point.Fill(ref slot); }
            if (index == 1) { return slot.Fill(LogOff); }
            // Any index other than 0 or 1, including a negative one, throws.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Factory properties

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsLogOff, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<TdsLogOff, Builder>
        {
            protected override TdsLogOff CreateErrorNode(ref LocationInfo location)
                => new TdsLogOff(ref location);

            protected override TdsLogOff CreateErrorNode(Sequence<PlainAtom> text)
                => new TdsLogOff(text);

            public override TdsLogOff.Builder CreateBuilder(TdsLogOff node)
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
        public TdsLogOff Copy(
            Nullable<Boolean> point = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null point keeps the current Point, true supplies Operator.Point and false an
            // empty option; the keyword reference is passed on unchanged, so Copy(false) on a node
            // with a point yields the same keyword with no point.
            var copy = TdsEmit.Instance.CreateLogOff(point == null ? Point : point.Value ? Operator.Point : Option.Empty, LogOff);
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
            return TdsEmit.Instance.CreateLogOff(
                ctx.Apply(Point),
                ctx.Apply(LogOff)
            );
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsLogOff>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdsLogOff node, SerializerContext ctx)
            {
                // Children are written point first, then keyword, and CreateObject reads them in
                // that order, so the two methods must change together.
                node.Point.Serialize(ctx);
                ctx.Write(node.LogOff);
            }

            /// <summary>
            /// Reads through the __filler constructor, so no null check runs on the keyword read
            /// from ctx.
            /// </summary>
            protected override TdsLogOff CreateObject(SerializerContext ctx)
                => new TdsLogOff(
                    Option<TdsOperator>.Read(ctx),
                    (TdsKeyword)ctx.Read(),
                    0
                );
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<TdsLogOff>
        {
            private Nullable<Boolean> point;

            public Builder(TdsLogOff origin = null)
                : base(origin)
            {
                // The builder records only whether a point exists: true when origin has one,
                // otherwise null, so building an unedited origin keeps its point through Copy.
                if (origin != null && origin.Point.HasValue) { this.point = origin.Point.HasValue; }
            }

            public override int TypeId => TdsConstants.LogOff;

            public Nullable<Boolean> Point
            {
                get { return this.point; }
                // Every assignment, including null, marks the builder as modified.
                set { this.point = value; SetModified(); }
            }

            protected override TdsLogOff BuildImpl()
            {
                // With an origin, only point is applied and Copy carries the keyword over; a null
                // point leaves the origin's point unchanged.
                if (Origin != null) { return Origin.Copy(this.point, CopyTrackerToken); }
                try
                {
                    // Without an origin, TdsEmit builds a new node from point and the builder's
                    // comments.
                    return TdsEmit.Instance.LogOff(point, Comments);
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

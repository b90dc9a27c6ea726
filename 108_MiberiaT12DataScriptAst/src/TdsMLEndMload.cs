/*
 * Models an END MLOAD statement node: two required keywords, plus an optional point operator held
 * by the TdsStatWithPoint base. The internal constructors validate both keywords and then chain to
 * protected constructors that pass the point to the base and store the keywords. GetSlot lists the
 * point first and the keywords after it, and the Serializer uses the same order. Copy can change
 * only the point. It is also reached through CopyStatWithPoint when the caller holds the base
 * type. The Builder edits only the point's presence.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Tags the node with a category label and a grammar-element label that are read through these
    /// attribute types.
    /// </summary>
    [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("Multi Load", true, false)]
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("END MLOAD", true, false)]
    public class TdsMLEndMload : TdsStatWithPoint, IMLoadAst
    {
        /// <summary>
        /// Required. The trailing underscore is part of the member name and also appears in the
        /// validation message as "End_".
        /// </summary>
        public readonly TdsKeyword End_;
        public readonly TdsKeyword Mload;
        public const string NodeName = "MLEndMload";
        private static TdsMLEndMload.NodeFactory factory;
        private const long uniqueKey = 639276723739005291L;

        #region Constructors

        /// <summary>
        /// Checks end_ and then mload, and throws ArgumentNullException naming the first one that
        /// is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsKeyword end_, 
            TdsKeyword mload)
        {
            string paramWithError = 
                end_ == null ? "End_" : 
                    mload == null ? "Mload" : null;

            if (paramWithError != null)
            {
                throw new ArgumentNullException(
                    paramWithError, 
                    "TdsMLEndMload must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Point is optional and is not checked. The ternary only makes MemberValidation run before
        /// chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLEndMload(Option<TdsOperator> point, TdsKeyword end_, TdsKeyword mload) : this(MemberValidation(end_, mload) ? point : default, end_, mload, 0) { }

        /// <summary>
        /// Same validation as above; the location goes to the base along with the point.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLEndMload(Option<TdsOperator> point, TdsKeyword end_, TdsKeyword mload, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(end_, mload) ? point : default, end_, mload) { }

        /// <summary>
        /// Passes point to the TdsStatWithPoint base with 0 and stores the keywords unchecked. The
        /// int filler only keeps this overload distinct. The Serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLEndMload(
            Option<TdsOperator> point, 
            TdsKeyword end_, 
            TdsKeyword mload,
            int __filler) 
            : base(point, 0)
        {
            this.End_ = end_;
            this.Mload = mload;
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLEndMload(
            ref LocationInfo locationInfo, 
            Option<TdsOperator> point, 
            TdsKeyword end_, 
            TdsKeyword mload) 
            : base (ref locationInfo, point)
        {
            this.End_ = end_;
            this.Mload = mload;
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLEndMload(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLEndMload(
            Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for the factory; both keywords stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLEndMload(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLEndMload(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Properties And Methods

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.MLEndMload; }
        }

        /// <summary>
        /// Slot 0 is the base's Point, followed by End_ and Mload. This must match SlotCount 3, and
        /// any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            if (index == 0)
            { return this.Point.Fill(ref slot); }
            if (index == 1)
            { return slot.Fill(End_); }
            if (index == 2)
            { return slot.Fill(Mload); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Gives the shared Factory its error nodes and Builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLEndMload, TdsMLEndMload.Builder>
        {
            protected override TdsMLEndMload CreateErrorNode(
                ref LocationInfo location)
            {
                return new TdsMLEndMload(ref location);
            }

            protected override TdsMLEndMload CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new TdsMLEndMload(text);
            }

            public override TdsMLEndMload.Builder CreateBuilder(
                TdsMLEndMload node)
            {
                return new TdsMLEndMload.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLEndMload, TdsMLEndMload.Builder> Factory
        {
            get { return factory ?? 
                (factory = new TdsMLEndMload.NodeFactory()); }
        }

        /// <summary>
        /// Lets callers that hold the TdsStatWithPoint base type copy this node with a changed
        /// point and get a TdsMLEndMload back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(
            bool? point,
            ICopyTrackerTokenSource trackerTokenSource) 
        {
            return this.Copy(point, trackerTokenSource);
        }

        /// <summary>
        /// If point is null, Point is kept; true sets the point operator and false removes it. End_
        /// and Mload are always kept. For example, Copy(true) on a node without a point returns the
        /// same keywords with Point filled.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMLEndMload Copy(
            bool? point = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsMLEndMload result = TdsEmit.Instance.CreateMLEndMload(
                point.HasValue ? ((point.Value) ? ((Option<TdsOperator>)(TdsOperator)Operator.Point) : (Option<TdsOperator>)Option.Empty) : Point,
                End_,
                Mload);

            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with the point and both keywords mapped through ctx.Apply.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLEndMload(
                ctx.Apply(Point),
                ctx.Apply(End_),
                ctx.Apply(Mload));
        }

        #endregion

        #region

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLEndMload>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes Point, End_ and Mload in that order. CreateObject reads two keywords after
            /// the Option in the same sequence.
            /// </summary>
            protected override void WriteChildren(
                TdsMLEndMload node, 
                SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write(node.End_);
                ctx.Write(node.Mload); 
            }

            protected override TdsMLEndMload CreateObject(
                SerializerContext ctx)
            {
                return new TdsMLEndMload(
                    Option<TdsOperator>.Read(ctx),
                    (TdsKeyword)ctx.Read(),
                    (TdsKeyword)ctx.Read(),
                    0);
            }
        }
        #endregion
        
        #region

        /// <summary>
        /// Only the point's presence is editable here. Without an origin, the keywords are not
        /// taken from the builder but are left to TdsEmit.MLEndMload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLEndMload>
        {
            private bool? point;

            public Builder(
                TdsMLEndMload origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Point.HasValue)
                    {
                        // Only reached when the origin has a point, so this stores true. Otherwise
                        // the field stays null, which Copy treats as keeping the origin's Point.
                        this.point = origin.Point.HasValue;
                    }
                }
            }

            public override int TypeId
            { 
                get { return TdsConstants.MLEndMload; }
            }

            public bool? Point
            {
                get { return this.point; }
                set { this.point = value; base.SetModified(); }
            }

            /// <summary>
            /// With an origin, the result is a Copy with the point flag and tracker token.
            /// Otherwise the node is created through TdsEmit from the point flag and comments, and
            /// an ArgumentNullException becomes the builder's missing-member exception.
            /// </summary>
            protected override TdsMLEndMload BuildImpl()
            {
                if (this.Origin != null)
                {     
                    return this.Origin.Copy(point, this.CopyTrackerToken);
                }
    
                try
                {
                    return TdsEmit.Instance.MLEndMload(
                        point,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}

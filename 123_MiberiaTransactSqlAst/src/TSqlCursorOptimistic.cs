/*
 * Represents a T-SQL cursor option node whose single child is a keyword, and supports building,
 * copying, rewriting and serializing it. Code outside the class creates nodes through TSqlEmit or
 * through the Builder. The Builder either copies an origin node or asks TSqlEmit for a fresh node
 * carrying the builder's comments. The validating constructors reject a null keyword. The error
 * and raw-text constructors build placeholder nodes with no keyword. The nested Serializer stores
 * that keyword as the only child, under a key constant belonging to this type.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlCursorOptimistic : TSqlCursorReadScroll
    {
        public const string NodeName = "CursorOptimistic";

        private static NodeFactory factory = null;
        /// <summary>
        /// Returned by the Serializer as its Key to identify this node type in serialized data; it
        /// differs from the keys of the sibling cursor option classes.
        /// </summary>
        private const long uniqueKey = 639276723842258954L;
        public TSqlKeyword Optimistic
        {
            get { return Keyword; }
        }

        /// <summary>
        /// Runs MemberValidation inside the initializer, so a null keyword throws before any base
        /// constructor runs. The null branch of the ternary is never reached, because validation
        /// either returns true or throws.
        /// </summary>
        internal TSqlCursorOptimistic(TSqlKeyword keyword) : this(MemberValidation(keyword) ? keyword : null, 0) { }
        /// <summary>
        /// Returns true so it can be used as an expression in a constructor initializer. For a null
        /// keyword, msg becomes "Keyword", and the ArgumentNullException names that parameter.
        /// </summary>
        private static bool MemberValidation(TSqlKeyword keyword)
        {
            var msg = keyword == null ? "Keyword" : null;
            if ((msg != null))
            {
                throw new ArgumentNullException(msg, "TSqlCursorOptimistic must not contain null members.");
            }

            return true;
        }
        /// <summary>
        /// The int only separates this overload from the validating one. It skips the null check,
        /// which is why the Serializer calls it directly.
        /// </summary>
        protected TSqlCursorOptimistic(TSqlKeyword keyword, int __filler) : base(keyword, 0) { }
        internal TSqlCursorOptimistic(TSqlKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null) { }
        /// <summary>
        /// Builds a located, non-error node: the base receives false as its error flag.
        /// </summary>
        protected TSqlCursorOptimistic(ref LocationInfo locationInfo, TSqlKeyword keyword) : base(ref locationInfo, keyword) { }

        protected TSqlCursorOptimistic(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        protected internal TSqlCursorOptimistic(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error-node constructor used by NodeFactory. It passes true as the error flag and sets no
        /// keyword, so Keyword stays null.
        /// </summary>
        protected internal TSqlCursorOptimistic(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        protected TSqlCursorOptimistic(PlainAtom node) : base(node) { }
        protected override int AstType
        {
            get { return TSqlConstants.CursorOptimistic; }
        }

        /// <summary>
        /// Index 0 is the only slot and yields Keyword. Any other index, such as 1, throws, which
        /// keeps this in step with SlotCount of 1.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Keyword);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Created on first access, then reused for every later call.
        /// </summary>
        public static Factory<TSqlCursorOptimistic, Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }

        /// <summary>
        /// Lets Copy on a base-class reference return a copy of this concrete type.
        /// </summary>
        protected override TSqlCursorReadScroll CopyCursorReadScroll(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }

        /// <summary>
        /// Hides the base Copy with a narrower return type. TSqlEmit builds the new node from the
        /// current Keyword, then TrackCopy receives the new node and the token source, which
        /// defaults to null.
        /// </summary>
        public new TSqlCursorOptimistic Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateCursorOptimistic(Keyword);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes the keyword through the replacer context and rebuilds the node from whatever
        /// Apply returns.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateCursorOptimistic(ctx.Apply(Keyword));
        }

        /// <summary>
        /// Makes error nodes from a location or from raw text, and wraps an existing node in a
        /// Builder.
        /// </summary>
        private class NodeFactory : Factory<TSqlCursorOptimistic, Builder>
        {
            protected override TSqlCursorOptimistic CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlCursorOptimistic(ref location);
            }

            protected override TSqlCursorOptimistic CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlCursorOptimistic(text);
            }

            public override Builder CreateBuilder(TSqlCursorOptimistic node)
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlCursorOptimistic>
        {
            public override long Key
            {
                get
                {
                    return TSqlCursorOptimistic.uniqueKey;
                }
            }
            /// <summary>
            /// Writes the keyword as the sole child; CreateObject reads it back in the same
            /// position.
            /// </summary>
            protected override void WriteChildren(TSqlCursorOptimistic node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }

            /// <summary>
            /// Uses the non-validating constructor, so this path applies no null check to the value
            /// it reads.
            /// </summary>
            protected override TSqlCursorOptimistic CreateObject(SerializerContext ctx)
            {
                return new TSqlCursorOptimistic((TSqlKeyword)ctx.Read(), 0);
            }
        }

        public class Builder : CompoundBuilder<TSqlCursorOptimistic>
        {
            public Builder(TSqlCursorOptimistic origin = null) : base(origin) { }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.CursorOptimistic;
                }
            }

            /// <summary>
            /// An origin node is copied with the builder's tracker token. Otherwise TSqlEmit builds
            /// a node from the builder's Comments alone, and an ArgumentNullException from that
            /// call is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TSqlCursorOptimistic BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return TSqlEmit.Instance.CursorOptimistic(Comments);
                }
                catch (ArgumentNullException as1)
                {
                    throw GetMissingMemberException(as1);
                }
            }
        }
    }
}

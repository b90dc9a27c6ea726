/*
 * Defines a T-SQL cursor option node that carries one keyword child, exposed here as Scroll_Locks.
 * Code outside the class gets instances through TSqlEmit or the Builder. The Builder copies an
 * existing origin or asks TSqlEmit for a new node with the builder's comments. Public-facing
 * constructors throw on a null keyword. The error constructors and the raw-text constructor leave
 * the keyword unset. The Serializer round-trips the node by writing and reading only that keyword,
 * under a key constant for this type.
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
    public class TSqlCursorScroll : TSqlCursorReadScroll
    {
        public const string NodeName = "CursorScroll";

        private static NodeFactory factory = null;
        /// <summary>
        /// Identifies this node type when serializing; its value differs from the sibling cursor
        /// option keys.
        /// </summary>
        private const long uniqueKey = 639276723842261172L;
        public TSqlKeyword Scroll_Locks
        {
            get { return Keyword; }
        }

        /// <summary>
        /// MemberValidation runs first in the chain, so a null keyword throws an
        /// ArgumentNullException and no base constructor runs.
        /// </summary>
        internal TSqlCursorScroll(TSqlKeyword keyword) : this(MemberValidation(keyword) ? keyword : null, 0) { }
        /// <summary>
        /// The true result only exists so the call can be used in a constructor initializer. For a
        /// null keyword, msg is "Keyword", which is passed as the exception's parameter name.
        /// </summary>
        private static bool MemberValidation(TSqlKeyword keyword)
        {
            var msg = keyword == null ? "Keyword" : null;
            if ((msg != null))
            {
                throw new ArgumentNullException(msg, "TSqlCursorScroll must not contain null members.");
            }

            return true;
        }
        /// <summary>
        /// The extra int only distinguishes this overload. It performs no validation and is used by
        /// the Serializer.
        /// </summary>
        protected TSqlCursorScroll(TSqlKeyword keyword, int __filler) : base(keyword, 0) { }
        internal TSqlCursorScroll(TSqlKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null) { }
        /// <summary>
        /// Creates a normal node at a location, passing false as the base error flag.
        /// </summary>
        protected TSqlCursorScroll(ref LocationInfo locationInfo, TSqlKeyword keyword) : base(ref locationInfo, keyword) { }

        protected TSqlCursorScroll(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        protected internal TSqlCursorScroll(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node for a location: the base gets true as its error flag, and Keyword remains
        /// null.
        /// </summary>
        protected internal TSqlCursorScroll(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        protected TSqlCursorScroll(PlainAtom node) : base(node) { }
        protected override int AstType
        {
            get { return TSqlConstants.CursorScroll; }
        }

        /// <summary>
        /// A single slot at index 0 returns Keyword. Any other index, for example 2, throws, in
        /// agreement with SlotCount 1.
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
        /// The factory is created the first time this is read and kept for later calls.
        /// </summary>
        public static Factory<TSqlCursorScroll, Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }

        /// <summary>
        /// Connects the base Copy to the typed Copy of this class.
        /// </summary>
        protected override TSqlCursorReadScroll CopyCursorReadScroll(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }

        /// <summary>
        /// Narrows the return type of the base Copy. The copy is created by TSqlEmit from this
        /// node's Keyword, and TrackCopy is called with the token source, which may be null.
        /// </summary>
        public new TSqlCursorScroll Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateCursorScroll(Keyword);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from the keyword that the replacer context returns for the current
        /// one.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateCursorScroll(ctx.Apply(Keyword));
        }

        /// <summary>
        /// Supplies error nodes built from a location or raw text, and Builders for existing nodes.
        /// </summary>
        private class NodeFactory : Factory<TSqlCursorScroll, Builder>
        {
            protected override TSqlCursorScroll CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlCursorScroll(ref location);
            }

            protected override TSqlCursorScroll CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlCursorScroll(text);
            }

            public override Builder CreateBuilder(TSqlCursorScroll node)
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlCursorScroll>
        {
            public override long Key
            {
                get
                {
                    return TSqlCursorScroll.uniqueKey;
                }
            }
            /// <summary>
            /// Writes the keyword as the single child, which CreateObject reads back in the same
            /// order.
            /// </summary>
            protected override void WriteChildren(TSqlCursorScroll node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }

            /// <summary>
            /// Reads one value, casts it to a keyword and uses the unchecked constructor, so no
            /// null check runs on this path.
            /// </summary>
            protected override TSqlCursorScroll CreateObject(SerializerContext ctx)
            {
                return new TSqlCursorScroll((TSqlKeyword)ctx.Read(), 0);
            }
        }

        public class Builder : CompoundBuilder<TSqlCursorScroll>
        {
            public Builder(TSqlCursorScroll origin = null) : base(origin) { }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.CursorScroll;
                }
            }

            /// <summary>
            /// An origin node is copied using CopyTrackerToken. Otherwise TSqlEmit creates a node
            /// from Comments, and an ArgumentNullException raised there is replaced by the
            /// builder's missing-member exception.
            /// </summary>
            protected override TSqlCursorScroll BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return TSqlEmit.Instance.CursorScroll(Comments);
                }
                catch (ArgumentNullException as1)
                {
                    throw GetMissingMemberException(as1);
                }
            }
        }
    }
}

/*
 * Models a T-SQL cursor option node that wraps one keyword, sharing its storage and copy dispatch
 * with the other cursor option nodes through the common base. Nodes are created through TSqlEmit
 * or the nested Builder. The Builder reuses an origin node by copying it, or else requests a new
 * node with its comments. Keyword-taking constructors either validate against null or, in the
 * overload with the extra int, skip the check. Serialization writes and reads the keyword as the
 * only child, under a key constant for this type.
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
    public class TSqlCursorReadOnly : TSqlCursorReadScroll
    {
        public const string NodeName = "CursorReadOnly";

        private static NodeFactory factory = null;
        /// <summary>
        /// Serializer key for this node type, distinct from the keys of the other cursor option
        /// classes.
        /// </summary>
        private const long uniqueKey = 639276723842259940L;
        public TSqlKeyword Read_Only
        {
            get { return Keyword; }
        }

        /// <summary>
        /// Validation runs as part of the initializer, so a null keyword throws before the base
        /// class stores anything.
        /// </summary>
        internal TSqlCursorReadOnly(TSqlKeyword keyword) : this(MemberValidation(keyword) ? keyword : null, 0) { }
        /// <summary>
        /// Returns true so the call fits inside a ternary in the constructor chain. A null keyword
        /// sets msg to "Keyword", which becomes the exception's parameter name.
        /// </summary>
        private static bool MemberValidation(TSqlKeyword keyword)
        {
            var msg = keyword == null ? "Keyword" : null;
            if ((msg != null))
            {
                throw new ArgumentNullException(msg, "TSqlCursorReadOnly must not contain null members.");
            }

            return true;
        }
        /// <summary>
        /// The int only selects this overload. It stores the keyword with no null check and is the
        /// overload the Serializer uses.
        /// </summary>
        protected TSqlCursorReadOnly(TSqlKeyword keyword, int __filler) : base(keyword, 0) { }
        internal TSqlCursorReadOnly(TSqlKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null) { }
        /// <summary>
        /// Located constructor for a well-formed node; the base gets false as its error flag.
        /// </summary>
        protected TSqlCursorReadOnly(ref LocationInfo locationInfo, TSqlKeyword keyword) : base(ref locationInfo, keyword) { }

        protected TSqlCursorReadOnly(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        protected internal TSqlCursorReadOnly(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Produces an error node at a location: the error flag is true and Keyword is left null.
        /// </summary>
        protected internal TSqlCursorReadOnly(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        protected TSqlCursorReadOnly(PlainAtom node) : base(node) { }
        protected override int AstType
        {
            get { return TSqlConstants.CursorReadOnly; }
        }

        /// <summary>
        /// Only index 0 exists, returning Keyword. Index 1 or higher, or a negative index, throws,
        /// consistent with SlotCount being 1.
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
        /// Built on first read and then returned unchanged.
        /// </summary>
        public static Factory<TSqlCursorReadOnly, Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }

        /// <summary>
        /// Routes the base Copy to the typed Copy below.
        /// </summary>
        protected override TSqlCursorReadScroll CopyCursorReadScroll(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }

        /// <summary>
        /// Returns the concrete type instead of the base one. TSqlEmit makes the new node from the
        /// same Keyword reference this node holds, and TrackCopy is then called with the optional
        /// token source.
        /// </summary>
        public new TSqlCursorReadOnly Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateCursorReadOnly(Keyword);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node around the keyword returned by ctx.Apply.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateCursorReadOnly(ctx.Apply(Keyword));
        }

        /// <summary>
        /// Creates error nodes from a location or raw text for the base factory, and supplies
        /// Builders for existing nodes.
        /// </summary>
        private class NodeFactory : Factory<TSqlCursorReadOnly, Builder>
        {
            protected override TSqlCursorReadOnly CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlCursorReadOnly(ref location);
            }

            protected override TSqlCursorReadOnly CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlCursorReadOnly(text);
            }

            public override Builder CreateBuilder(TSqlCursorReadOnly node)
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlCursorReadOnly>
        {
            public override long Key
            {
                get
                {
                    return TSqlCursorReadOnly.uniqueKey;
                }
            }
            /// <summary>
            /// Emits the single keyword child; CreateObject must read it back in this order.
            /// </summary>
            protected override void WriteChildren(TSqlCursorReadOnly node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }

            /// <summary>
            /// Casts the next read value to a keyword and uses the unchecked constructor, so no
            /// null validation happens here.
            /// </summary>
            protected override TSqlCursorReadOnly CreateObject(SerializerContext ctx)
            {
                return new TSqlCursorReadOnly((TSqlKeyword)ctx.Read(), 0);
            }
        }

        public class Builder : CompoundBuilder<TSqlCursorReadOnly>
        {
            public Builder(TSqlCursorReadOnly origin = null) : base(origin) { }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.CursorReadOnly;
                }
            }

            /// <summary>
            /// With an origin, the builder returns that node's copy, tracked by CopyTrackerToken.
            /// Without one, TSqlEmit builds a node from Comments, and any ArgumentNullException is
            /// converted into the builder's missing-member exception.
            /// </summary>
            protected override TSqlCursorReadOnly BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return TSqlEmit.Instance.CursorReadOnly(Comments);
                }
                catch (ArgumentNullException as1)
                {
                    throw GetMissingMemberException(as1);
                }
            }
        }
    }
}

/*
 * Represents a cursor holdability node whose two keywords live in the SqlCursorHoldability base,
 * with With exposing the first of them. The internal constructors reject a null keyword before
 * anything is stored. The serializer and error paths bypass that check. Copying, rewriting and
 * serializing all rebuild or write the same two keywords in slot order. The nested Builder has no
 * members, so it either copies an existing node or asks SqlEmit for a fresh one from comments
 * alone.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Places a compiled query on hold when this cursor is closed.
    /// </summary>
    public class SqlWithHold : SqlCursorHoldability
    {
        // Well-known properties.
        /// <summary>
        /// WITH
        /// </summary>
        public SqlKeyword With { get { return (base.Keyword); } }

        // Well-known type name of this node. Used in serialization and debugging.
        public const string NodeName = "WithHold";

        // Children MUST be initialized at the type constructor.
        [ExcludeFromCodeCoverage]
        internal SqlWithHold(SqlKeyword keyword, SqlKeyword hold) : this((MemberValidation (keyword, hold)) ? keyword : null, hold, 0) { }
        /// <summary>
        /// Called inside the constructor argument list, the only place C# allows code before a
        /// this(...) call. It returns true or throws, so the null branch of the callers'
        /// conditional is never used. The keyword is checked first, so if both are null the
        /// exception names Keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword keyword, SqlKeyword hold)
        {
            string memberError = (keyword == null) ? "Keyword" : ((hold == null) ? "Hold" : null);
            if (memberError != null)
            {
                throw new ArgumentNullException(memberError, "SqlWithHold must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int argument only separates this overload from the validating internal one with the
        /// same keyword parameters, and it is ignored. The serializer calls this overload to skip
        /// validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWithHold(SqlKeyword keyword, SqlKeyword hold, int __filler) : base(keyword, hold, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        internal SqlWithHold(SqlKeyword keyword, SqlKeyword hold, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation (keyword, hold)) ? keyword : null, hold)
        { }
        /// <summary>
        /// Hands both keywords and the location to the base; the validating overload above reaches
        /// this one by putting the location first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWithHold(ref LocationInfo locationInfo, SqlKeyword keyword, SqlKeyword hold) : base (ref locationInfo, keyword, hold)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlWithHold(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlWithHold(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Passes true as the error flag and stores no keywords, so Keyword and Hold remain unset
        /// on this error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWithHold(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlWithHold(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.WithHold;
            }
        }
        /// <summary>
        /// Slot 0 is Keyword and slot 1 is Hold, matching a SlotCount of 2 and the serializer's
        /// write order. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(Keyword);
            case 1:
                return slot.Fill(Hold);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        // Factory subtypes must be static and must be implicitly initializable by the type system -> building at static constructor for can arise exceptions.
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWithHold, Builder>
        {
            protected override SqlWithHold CreateErrorNode(ref LocationInfo location)
            {
                return new SqlWithHold(ref location);
            }
            protected override SqlWithHold CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlWithHold(text);
            }
            public override Builder CreateBuilder(SqlWithHold node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Created on the first read of Factory and cached here afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlWithHold, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Lets code that holds only the SqlCursorHoldability base copy this node and get back this
        /// subtype.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlCursorHoldability CopyCursorHoldability(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }

        /// <summary>
        /// Rebuilds the node through SqlEmit from the same two keywords, then passes it to
        /// TrackCopy with the token source, which may be left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWithHold Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateWithHold(Keyword, Hold);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies ctx.Apply to each keyword and passes the two results to SqlEmit in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateWithHold(ctx.Apply(Keyword), ctx.Apply(Hold));
        }
        /// <summary>
        /// The Serializer below reports this as its Key.
        /// </summary>
        private const long uniqueKey = 639276723485449225L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWithHold>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes Keyword and then Hold; CreateObject must read them in that same order.
            /// </summary>
            protected override void WriteChildren(SqlWithHold node, SerializerContext ctx)
            {
                ctx.Write((SqlKeyword)(node.Keyword));
                ctx.Write((SqlKeyword)(node.Hold));
            }
            /// <summary>
            /// Reads straight into the filler constructor, so the keywords read back are not
            /// checked for null.
            /// </summary>
            protected override SqlWithHold CreateObject(SerializerContext ctx)
            {
                return new SqlWithHold((SqlKeyword)(ctx.Read()), (SqlKeyword)(ctx.Read()), 0);
            }
        }

        /// <summary>
        /// Carries no member of its own, so the keywords are carried over only when copying from
        /// Origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWithHold>
        {
            
            public Builder(SqlWithHold origin = null) : base(origin)
            {
            }
            /// <summary>
            /// A number representing the node type.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return SqlConstants.WithHold;
                }
            }
            /// <summary>
            /// With an Origin, returns a copy of it tracked with the builder's token. Otherwise
            /// asks SqlEmit.WithHold for a node built from the accumulated comments, and rethrows
            /// any ArgumentNullException as the builder's missing member exception.
            /// </summary>
            protected override SqlWithHold BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.WithHold(Comments);
                }
                catch (ArgumentNullException exc)
                {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}

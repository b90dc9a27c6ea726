/*
 * Represents a cursor holdability node whose two keywords are kept by the SqlCursorHoldability
 * base, with Without exposing the first of them. The internal constructors throw on a null keyword
 * before storing anything. Serializer and error-node paths reach constructors without that check.
 * Copying, rewriting and serializing all use the same two keywords in slot order. The nested
 * Builder holds no members, so it either copies an existing node or requests a fresh one from
 * SqlEmit using only the comments.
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
    /// Closes any query on this cursor and discards the results.
    /// </summary>
    public class SqlWithoutHold : SqlCursorHoldability
    {
        // Well-known properties.
        /// <summary>
        /// WITHOUT
        /// </summary>
        public SqlKeyword Without { get { return (base.Keyword); } }

        // Well-known type name of this node. Used in serialization and debugging.
        public const string NodeName = "WithoutHold";

        // Children MUST be initialized at the type constructor.
        [ExcludeFromCodeCoverage]
        internal SqlWithoutHold(SqlKeyword keyword, SqlKeyword hold) : this((MemberValidation (keyword, hold)) ? keyword : null, hold, 0) { }
        /// <summary>
        /// Runs in the constructor argument list because C# permits no statements ahead of a
        /// this(...) call. It either returns true or throws, so the callers' conditional never
        /// yields null. The keyword is checked before Hold, so if both are null the exception names
        /// Keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword keyword, SqlKeyword hold)
        {
            string memberError = (keyword == null) ? "Keyword" : ((hold == null) ? "Hold" : null);
            if (memberError != null)
            {
                throw new ArgumentNullException(memberError, "SqlWithoutHold must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The trailing int only distinguishes this overload from the validating internal one with
        /// identical keyword parameters, and it is never read. The serializer calls it to avoid
        /// validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWithoutHold(SqlKeyword keyword, SqlKeyword hold, int __filler) : base(keyword, hold, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        internal SqlWithoutHold(SqlKeyword keyword, SqlKeyword hold, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation (keyword, hold)) ? keyword : null, hold)
        { }
        /// <summary>
        /// Forwards the location and both keywords to the base; the validating overload above
        /// reaches this one by putting the location first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWithoutHold(ref LocationInfo locationInfo, SqlKeyword keyword, SqlKeyword hold) : base (ref locationInfo, keyword, hold)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlWithoutHold(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlWithoutHold(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Passes true as the error flag without any keywords, producing an error node whose
        /// Keyword and Hold stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWithoutHold(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlWithoutHold(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.WithoutHold;
            }
        }
        /// <summary>
        /// Position 0 returns Keyword and position 1 returns Hold, consistent with a SlotCount of 2
        /// and the serializer's order. Anything else throws ArgumentException.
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
        private class NodeFactory : Factory<SqlWithoutHold, Builder>
        {
            protected override SqlWithoutHold CreateErrorNode(ref LocationInfo location)
            {
                return new SqlWithoutHold(ref location);
            }
            protected override SqlWithoutHold CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlWithoutHold(text);
            }
            public override Builder CreateBuilder(SqlWithoutHold node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Filled on the first access to Factory and reused from then on.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlWithoutHold, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Lets callers that know only the SqlCursorHoldability base copy this node while keeping
        /// its subtype.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlCursorHoldability CopyCursorHoldability(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }

        /// <summary>
        /// Asks SqlEmit for a node with the same Keyword and Hold, then passes it to TrackCopy with
        /// the token source, which defaults to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWithoutHold Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateWithoutHold(Keyword, Hold);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each keyword passes through ctx.Apply, and the two results go to SqlEmit in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateWithoutHold(ctx.Apply(Keyword), ctx.Apply(Hold));
        }
        /// <summary>
        /// Returned as Key by the Serializer below.
        /// </summary>
        private const long uniqueKey = 639276723485450607L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWithoutHold>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes Keyword then Hold; CreateObject reads them back in that exact order.
            /// </summary>
            protected override void WriteChildren(SqlWithoutHold node, SerializerContext ctx)
            {
                ctx.Write((SqlKeyword)(node.Keyword));
                ctx.Write((SqlKeyword)(node.Hold));
            }
            /// <summary>
            /// Uses the filler constructor, so keywords that are read back skip the null check.
            /// </summary>
            protected override SqlWithoutHold CreateObject(SerializerContext ctx)
            {
                return new SqlWithoutHold((SqlKeyword)(ctx.Read()), (SqlKeyword)(ctx.Read()), 0);
            }
        }

        /// <summary>
        /// Has no members; the keywords are carried over only when copying an Origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWithoutHold>
        {
            
            public Builder(SqlWithoutHold origin = null) : base(origin)
            {
            }
            /// <summary>
            /// A number representing the node type.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return SqlConstants.WithoutHold;
                }
            }
            /// <summary>
            /// When an Origin exists, returns its copy tracked with the builder's token. Otherwise
            /// SqlEmit.WithoutHold builds a node from the collected comments, and any
            /// ArgumentNullException is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SqlWithoutHold BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.WithoutHold(Comments);
                }
                catch (ArgumentNullException exc)
                {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}

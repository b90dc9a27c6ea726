/*
 * Represents a parenthesised pair of an exception code literal and a message literal, stored as
 * five children in a fixed order: left parenthesis, code, comma, message and right parenthesis.
 * The serializer, the slot accessor and the public constructors all rely on that order. New nodes
 * come from SfEmit.Instance through Copy, Replace or the Builder. Only the code and the message
 * can be replaced; both parentheses and the comma are reused from the existing node. The Builder
 * keeps the two literals in plain fields and copies an origin node when it has one.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class SfExceptionData : SfCompound
    {
        #region Factory
        /// <summary>
        /// Builds error nodes from a location or from raw text, and creates builders that start
        /// from a given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfExceptionData, Builder>
        {
            protected override SfExceptionData CreateErrorNode(ref LocationInfo location)
            {
                return new SfExceptionData(ref location);
            }

            protected override SfExceptionData CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfExceptionData(text);
            }

            public override Builder CreateBuilder(SfExceptionData node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on first access and then cached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfExceptionData, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        private static NodeFactory factory;

        #endregion

        #region Serializer

        /// <summary>
        /// CreateObject reads the five children back in exactly the order WriteChildren writes
        /// them, so the two methods must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfExceptionData>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(SfExceptionData node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.Code);
                ctx.Write(node.Comma);
                ctx.Write(node.Message);
                ctx.Write(node.Rpar);
            }

            protected override SfExceptionData CreateObject(SerializerContext ctx)
            {
                // The trailing 0 picks the unchecked constructor, so deserialization never raises
                // the null-member exception.
                return new SfExceptionData((SqlPunctuator)ctx.Read(), (SqlLiteral)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlLiteral)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// MemberValidation throws or returns true, so lpar always passes through; wrapping the
        /// call in the chained argument runs the checks before any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfExceptionData(SqlPunctuator lpar, SqlLiteral code, SqlPunctuator comma, SqlLiteral message, SqlPunctuator rpar)
            : this(MemberValidation(lpar, code, comma, message, rpar) ? lpar : null, code, comma, message, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, SqlLiteral code, SqlPunctuator comma, SqlLiteral message, SqlPunctuator rpar)
        {
            // Reports only the first null member, in child order: when both Code and Rpar are
            // null, the exception names "Code".
            var n = lpar == null ? "Lpar"
                   : code == null ? "Code"
                   : comma == null ? "Comma"
                   : message == null ? "Message"
                   : rpar == null ? "Rpar"
                    : null;

            if (n != null)
                throw new System.ArgumentNullException(n, null+"SfExceptionData must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int parameter only separates this unchecked constructor from the validating one that
        /// has the same member types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfExceptionData(SqlPunctuator lpar, SqlLiteral code, SqlPunctuator comma, SqlLiteral message, SqlPunctuator rpar, int __filler) : base(0)
        {
            Lpar = lpar;
            Code = code;
            Comma = comma;
            Message = message;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal SfExceptionData(SqlPunctuator lpar, SqlLiteral code, SqlPunctuator comma, SqlLiteral message, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, code, comma, message, rpar) ? lpar : null, code, comma, message, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfExceptionData(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlLiteral code, SqlPunctuator comma, SqlLiteral message, SqlPunctuator rpar)
            : base(ref locationInfo, isError: false)
        {
            Lpar = lpar;
            Code = code;
            Comma = comma;
            Message = message;
            Rpar = rpar;
        }

        /// <summary>
        /// Sets no children, so all five members stay null; whether the node counts as an error is
        /// up to the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfExceptionData(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfExceptionData(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error, keeping only its location; the factory uses it this
        /// way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfExceptionData(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfExceptionData(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.ExceptionData;

        public const string NodeName = "ExceptionData";

        #endregion

        #region Members

        public readonly SqlPunctuator Lpar;

        public readonly SqlLiteral Code;

        public readonly SqlPunctuator Comma;

        public readonly SqlLiteral Message;

        public readonly SqlPunctuator Rpar;

        #endregion

        #region Slot Helpers

        /// <summary>
        /// Slot indices 0 to 4 match the serializer order, and SlotCount must stay at 5.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:  return slot.Fill(Lpar);
                case 1:  return slot.Fill(Code);
                case 2:  return slot.Fill(Comma);
                case 3:  return slot.Fill(Message);
                case 4:  return slot.Fill(Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A null argument keeps the current literal, so Copy(message: m) replaces only the message
        /// and keeps the code; both parentheses and the comma are always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfExceptionData Copy(SqlLiteral code = null, SqlLiteral message = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tmp = SfEmit.Instance.CreateExceptionData( Lpar, code ?? Code, Comma, message ?? Message, Rpar);
            TrackCopy(tmp, trackerTokenSource);
            return tmp;
        }

        /// <summary>
        /// Rebuilds the node from each child after the context has been applied to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateExceptionData(ctx.Apply( Lpar), ctx.Apply( Code), ctx.Apply( Comma), ctx.Apply( Message), ctx.Apply( Rpar));
        }

        #endregion

        #region Misc

        private const long uniqueKey = 639276724023011582L;

        #endregion

        #region Builder

        /// <summary>
        /// Code and message are plain fields, so unlike builders that track members, a nested
        /// builder cannot be attached here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfExceptionData>
        {
            private SqlLiteral code;

            private SqlLiteral message;

            [ExcludeFromCodeCoverage]
            public Builder(SfExceptionData origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    code = origin.Code;
                    message = origin.Message;
                }
            }

            public override int TypeId => SfConstants.ExceptionData;
            public SqlLiteral Code
            {
                get { return code; }
                // Null is only rejected when there is no origin. With an origin, null means keep
                // the origin's value, because Copy falls back to the current Code.
                set { if (Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), "Code value can't be null."); code = value; SetModified(); }
            }

            public SqlLiteral Message
            {
                get { return message; }
                // Follows the same rule as Code: with an origin, assigning null makes the build
                // keep the origin's message.
                set { if (Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), "Message value can't be null."); message = value; SetModified(); }
            }

    #region Implementation Details

            /// <summary>
            /// With an origin, null fields fall back to the origin's values through Copy. Without
            /// an origin, both literals must have been set, or emit fails on a null member.
            /// </summary>
            protected override SfExceptionData BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(code, message, CopyTrackerToken);

                try
                {
                    return SfEmit.Instance.ExceptionData(code, message, Comments);
                }
                catch (System.ArgumentNullException x)
                {
                    // A null member during emit is reported as the builder's missing-member
                    // exception instead of the raw ArgumentNullException.
                    throw GetMissingMemberException(x);
                }
            }
    #endregion

        }

        #endregion
    }
}

/*
 * Represents the INSERT keyword that opens an insert statement as a tree node with one SqlKeyword
 * child. Public constructors check that child and refuse null, while the protected and error
 * constructors build nodes for serializer reads and parse errors. GetSlot and SlotCount expose the
 * child for generic traversal. Copy and Replace rebuild the node through SqlEmit.Instance, and the
 * nested Serializer writes and reads the child in the same single-slot order.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlInsertStartKeyword : SqlInsertStatementStart
    {
        public readonly SqlKeyword Insert;
        public const string NodeName = "InsertStartKeyword";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723485944887L;

        /// <summary>
        /// MemberValidation runs before the chained constructor, so a null keyword throws here. On
        /// success it returns true and the keyword passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsertStartKeyword(SqlKeyword insert)
            : this(MemberValidation(insert) ? insert : null, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword insert)
        {
            // Yields the member name for the exception when the keyword is null, otherwise null,
            // which means validation passed.
            var argumentsNull = insert is null ? nameof(Insert)
                : null;
            if (!(argumentsNull is null))
            {
                throw new ArgumentNullException(argumentsNull, "SqlInsertStartKeyword must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int argument only separates this overload from the validating one with the same
        /// keyword parameter. The serializer calls it directly, so no null check runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertStartKeyword(SqlKeyword insert, int __filler)
            : base(0)
        {
            this.Insert = insert;
        }

        [ExcludeFromCodeCoverage]
        internal SqlInsertStartKeyword(SqlKeyword insert, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(insert) ? insert : null) { }

        /// <summary>
        /// Passing false marks a well-formed node that carries source location, unlike the
        /// location-only constructor, which passes true for an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertStartKeyword(ref LocationInfo locationInfo, SqlKeyword insert)
            : base(ref locationInfo, false)
        {
            this.Insert = insert;
        }

        [ExcludeFromCodeCoverage]
        protected SqlInsertStartKeyword(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlInsertStartKeyword(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlInsertStartKeyword(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlInsertStartKeyword(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.InsertStartKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only slot, matching SlotCount of 1; any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Insert);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        public static new Factory<SqlInsertStartKeyword, SqlInsertStartKeyword.Builder> Factory
        {
            // The factory is created on first access and then reused from the static field.
            [ExcludeFromCodeCoverage]
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlInsertStartKeyword, SqlInsertStartKeyword.Builder>
        {
            /// <summary>
            /// Error nodes carry only location or raw text and leave Insert null.
            /// </summary>
            protected override SqlInsertStartKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new SqlInsertStartKeyword(ref location);
            }

            protected override SqlInsertStartKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlInsertStartKeyword(text);
            }

            public override Builder CreateBuilder(SqlInsertStartKeyword node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlInsertStartKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Builds a new node with the same keyword through SqlEmit, then records the copy with
            // the optional tracker source.
            var result = SqlEmit.Instance.CreateInsertStartKeyword(Insert);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to the keyword child, and a new node is built from
            // the result.
            return
                SqlEmit.Instance.CreateInsertStartKeyword(
                    ctx.Apply(this.Insert));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlInsertStartKeyword>
        {
            public override long Key
            {
                get { return SqlInsertStartKeyword.uniqueKey; }
            }

            protected override void WriteChildren(SqlInsertStartKeyword node, SerializerContext ctx)
            {
                ctx.Write(node.Insert);
            }

            protected override SqlInsertStartKeyword CreateObject(SerializerContext ctx)
            {
                // Reads must follow the order used by WriteChildren, here the single keyword.
                var insert = (SqlKeyword)ctx.Read();
                return new SqlInsertStartKeyword(insert, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlInsertStartKeyword>
        {
            public Builder(SqlInsertStartKeyword origin = null) : base(origin) { }

            public override int TypeId => SqlConstants.InsertStartKeyword;

            protected override SqlInsertStartKeyword BuildImpl()
            {
                // With an origin, building returns a tracked copy of it. Otherwise SqlEmit creates
                // the node from the collected comments, and the base builder rewraps an
                // ArgumentNullException as a missing-member error.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(base.CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.InsertStartKeyword(comments: base.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw base.GetMissingMemberException(e);
                }
            }
        }
    }
}

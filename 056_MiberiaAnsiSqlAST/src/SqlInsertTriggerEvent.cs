/*
 * Represents the INSERT event of a trigger as a syntax tree node whose only child is the Insert
 * keyword. Internal constructors validate that keyword before chaining to protected constructors
 * that store it, while the remaining constructors create error or text-only nodes for NodeFactory.
 * GetSlot reports the keyword as slot 0, Copy and Replace rebuild the node through
 * SqlEmit.Instance, and the Serializer writes and reads that one child in the same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.AnsiSql.AST
{
    public class SqlInsertTriggerEvent : SqlTriggerEvent
    {
        /// <summary>
        /// Keyword child; null is refused by the validated constructors but not by the serializer's
        /// constructor.
        /// </summary>
        public readonly SqlKeyword Insert;

        /// <summary> Name of this node type as defined in the language specification. </summary>public const string NodeName = "InsertTriggerEvent";

#pragma warning disable SA1202 // Elements must be ordered by access
        /// <summary> Unique key of this node type. </summary>
        private const long uniqueKey = 639276723486524434L;

#pragma warning restore SA1202
        /// <summary>
        /// The conditional always yields insert, because MemberValidation throws or returns true;
        /// placing it in the initializer makes the check run before any field is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsertTriggerEvent(SqlKeyword insert)
            : this(MemberValidation(insert) ? insert : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword insert)
        {
            // Reports the field name Insert rather than the parameter name when the keyword is
            // missing.
            string name = insert == null ? nameof(Insert) : (string)null;
            if (name != null)
            {
                throw new ArgumentNullException(name, "SqlInsertTriggerEvent must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int argument exists only to give this unchecked constructor a different signature
        /// from the internal validated one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertTriggerEvent(
            SqlKeyword insert,
            int __filler)
            : base(0)
        {
            this.Insert = insert;
        }

        [ExcludeFromCodeCoverage]
        internal SqlInsertTriggerEvent(SqlKeyword insert, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(insert) ? insert : null)
        {
        }

        /// <summary>
        /// The false error flag given to the base marks a regular node at this location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertTriggerEvent(ref LocationInfo locationInfo, SqlKeyword insert)
            : base(ref locationInfo, false)
        {
            this.Insert = insert;
        }

        [ExcludeFromCodeCoverage]
        protected SqlInsertTriggerEvent(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlInsertTriggerEvent(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error form: the base gets true as its error flag and no keyword is stored;
        /// NodeFactory.CreateErrorNode builds this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlInsertTriggerEvent(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlInsertTriggerEvent(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.InsertTriggerEvent;

        /// <summary>
        /// Only index 0, the keyword, is valid; the count of 1 in SlotCount must agree.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Insert);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlInsertTriggerEvent, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override SqlInsertTriggerEvent CreateErrorNode(ref LocationInfo location)
            {
                return new SqlInsertTriggerEvent(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override SqlInsertTriggerEvent CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlInsertTriggerEvent(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SqlInsertTriggerEvent node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// The NodeFactory is built on first access and kept in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlInsertTriggerEvent, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The copy is emitted from the same Insert child and then registered with TrackCopy using
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlInsertTriggerEvent Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlInsertTriggerEvent copy = SqlEmit.Instance.CreateInsertTriggerEvent(this.Insert);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// The Insert child goes through the replacer context before the node is rebuilt.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateInsertTriggerEvent(
                ctx.Apply(this.Insert));
        }

        /// <summary> Builder class to generate <see cref="SqlInsertTriggerEvent"/> nodes to be used specifically for replacements</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlInsertTriggerEvent>
        {
            public Builder(SqlInsertTriggerEvent origin = null)
                : base(origin)
            {
            }

             public override int TypeId => SqlConstants.InsertTriggerEvent;

            /// <summary>
            /// With an origin the builder returns that node's copy under its tracker token. Without
            /// one, SqlEmit builds the node from the comments, and an ArgumentNullException becomes
            /// the builder's missing-member exception.
            /// </summary>
            protected override SqlInsertTriggerEvent BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.InsertTriggerEvent(
                        this.Comments);
                }
                catch (ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
            }
        }

        /// <summary> Serializer class to support the serialization of <see cref="SqlInsertTriggerEvent"/> nodes.</summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlInsertTriggerEvent>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlInsertTriggerEvent node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Insert);
            }

            /// <summary>
            /// Reads the single child written by WriteChildren and calls the unchecked constructor,
            /// so the value read is stored without a null check.
            /// </summary>
            protected override SqlInsertTriggerEvent CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlInsertTriggerEvent(
                    (SqlKeyword) ctx.Read(),
                    0);
            }
        }
    }
}

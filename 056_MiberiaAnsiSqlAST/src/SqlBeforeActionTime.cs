/*
 * Node for the BEFORE action time of a trigger, holding one keyword child. The internal
 * constructors reject a null keyword before chaining to the storing constructors. The serializer,
 * Copy and Replace rebuild the node from that child, either through a constructor or through
 * SqlEmit. A factory created on first use supplies error nodes and builders, and the Builder
 * either copies its origin or asks SqlEmit for a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Before action time.
    /// </summary>
    public class SqlBeforeActionTime : SqlActionTime
    {
        public readonly SqlKeyword Before;
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null keyword throws
        /// ArgumentNullException before any base constructor runs. It returns true, so the ternary
        /// passes before through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlBeforeActionTime(SqlKeyword before) : this(MemberValidation(before)? before: null, 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword before)
        {
            var __memberName = default(string);
            if ((object)before == null) __memberName = "Before";
            
            if (__memberName != null) throw new ArgumentNullException(__memberName, "SqlBeforeActionTime must not contain null members.");
            
            return true;
        }

        /// <summary>
        /// Storing constructor without validation; the int argument only selects this overload, and
        /// the base receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBeforeActionTime(SqlKeyword before, int __filler) : base(0)
        {
            this.Before = before;
        }

        [ExcludeFromCodeCoverage]
        internal SqlBeforeActionTime(SqlKeyword before, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(before)? before: null) {}

        [ExcludeFromCodeCoverage]
        protected SqlBeforeActionTime(ref LocationInfo locationInfo, SqlKeyword before) : base(ref locationInfo, false)
        {
            this.Before = before;
        }
        [ExcludeFromCodeCoverage]
        protected SqlBeforeActionTime(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal SqlBeforeActionTime(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// The location-only constructor passes isError true; NodeFactory uses it to make error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlBeforeActionTime(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected SqlBeforeActionTime(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.BeforeActionTime;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
        {
            // Index 0 is the only valid slot, matching SlotCount 1; any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(this.Before);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// BeforeActionTime based on node name
        /// </summary>
        public const string NodeName = "BeforeActionTime";

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Factory used for SqlBeforeActionTime StandardSqlAst nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlBeforeActionTime, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SqlBeforeActionTime, Builder>
        {
            protected override SqlBeforeActionTime CreateErrorNode(ref LocationInfo location)
            {
                return new SqlBeforeActionTime(ref location);
            }

            protected override SqlBeforeActionTime CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlBeforeActionTime(text);
            }

            public override Builder CreateBuilder(SqlBeforeActionTime node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlBeforeActionTime Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy is built from this node's Before reference, then TrackCopy records the link
            // between this node and the copy using the optional token source.
            var copyNode = SqlEmit.Instance.CreateBeforeActionTime(this.Before);
            this.TrackCopy(copyNode, trackerTokenSource);
            return copyNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with the replacer applied to Before, so a replaced keyword yields
            // a new node.
            return SqlEmit.Instance
                .CreateBeforeActionTime(
                ctx.Apply(this.Before));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer: CompoundSerializer<SqlBeforeActionTime>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlBeforeActionTime node, SerializerContext ctx)
            {
                // Writes the single child; CreateObject must read the children back in this same
                // order.
                ctx.Write(node.Before);
            }

            protected override SqlBeforeActionTime CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so MemberValidation does not check the
                // value read back.
                return new SqlBeforeActionTime(
                (SqlKeyword)ctx.Read(), 
                0);
            }
        }

        /// <summary>
        /// SqlBeforeActionTime builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlBeforeActionTime>
        {
            public Builder(SqlBeforeActionTime origin = null) : base(origin) {}

            public override int TypeId => SqlConstants.BeforeActionTime;

            protected override SqlBeforeActionTime BuildImpl()
            {
                // With an origin, building returns a tracked copy of it rather than a fresh node.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance
                        .BeforeActionTime(
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from node creation is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        private const long uniqueKey = 639276723486504624L;
    }
}

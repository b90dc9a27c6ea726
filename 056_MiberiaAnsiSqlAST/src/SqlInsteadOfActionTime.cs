/*
 * Node for the INSTEAD OF action time of a trigger, holding the INSTEAD and OF keywords as two
 * children. The internal constructors reject a null keyword before chaining to the storing
 * constructors. The child order, Instead then Of, is kept by GetSlot, Replace and the serializer.
 * A factory created on first use supplies error nodes and builders. The Builder returns a tracked
 * copy when it has an origin and otherwise asks SqlEmit for a new node.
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
    /// Instead of action time.
    /// </summary>
    public class SqlInsteadOfActionTime : SqlActionTime
    {
        public readonly SqlKeyword Instead;
        public readonly SqlKeyword Of;
        /// <summary>
        /// Validation runs in the initializer before the chained constructor. It returns true, so
        /// instead passes through unchanged, and it throws ArgumentNullException otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsteadOfActionTime(SqlKeyword instead, SqlKeyword of) : this(MemberValidation(instead, of)? instead: null, of, 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword instead, SqlKeyword of)
        {
            var __memberName = default(string);
            // Instead is checked first, so if both keywords are null the exception names Instead,
            // not Of.
            if ((object)instead == null) __memberName = "Instead";
            else if ((object)of == null) __memberName = "Of";
            
            if (__memberName != null) throw new ArgumentNullException(__memberName, "SqlInsteadOfActionTime must not contain null members.");
            
            return true;
        }

        /// <summary>
        /// Storing constructor with no validation; its int argument only chooses the overload, and
        /// the base gets 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsteadOfActionTime(SqlKeyword instead, SqlKeyword of, int __filler) : base(0)
        {
            this.Instead = instead;
            this.Of = of;
        }

        [ExcludeFromCodeCoverage]
        internal SqlInsteadOfActionTime(SqlKeyword instead, SqlKeyword of, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(instead, of)? instead: null, of) {}

        /// <summary>
        /// Passes isError false to the base for a located, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsteadOfActionTime(ref LocationInfo locationInfo, SqlKeyword instead, SqlKeyword of) : base(ref locationInfo, false)
        {
            this.Instead = instead;
            this.Of = of;
        }
        [ExcludeFromCodeCoverage]
        protected SqlInsteadOfActionTime(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal SqlInsteadOfActionTime(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// The location-only constructor passes isError true; NodeFactory makes error nodes with
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlInsteadOfActionTime(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected SqlInsteadOfActionTime(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.InsteadOfActionTime;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
        {
            // Index 0 is Instead and index 1 is Of, matching SlotCount 2; any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(this.Instead);
                case 1: return slot.Fill(this.Of);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// InsteadOfActionTime based on node name
        /// </summary>
        public const string NodeName = "InsteadOfActionTime";

        /// <summary>
        /// Made on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Factory used for SqlInsteadOfActionTime StandardSqlAst nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlInsteadOfActionTime, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SqlInsteadOfActionTime, Builder>
        {
            protected override SqlInsteadOfActionTime CreateErrorNode(ref LocationInfo location)
            {
                return new SqlInsteadOfActionTime(ref location);
            }

            protected override SqlInsteadOfActionTime CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlInsteadOfActionTime(text);
            }

            public override Builder CreateBuilder(SqlInsteadOfActionTime node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlInsteadOfActionTime Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy reuses this node's two keyword references, and TrackCopy then records the
            // link from this node to the copy with the optional token source.
            var copyNode = SqlEmit.Instance.CreateInsteadOfActionTime(this.Instead, this.Of);
            this.TrackCopy(copyNode, trackerTokenSource);
            return copyNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from the replacer's result for each keyword, in slot order.
            return SqlEmit.Instance
                .CreateInsteadOfActionTime(
                ctx.Apply(this.Instead), 
                ctx.Apply(this.Of));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can find it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer: CompoundSerializer<SqlInsteadOfActionTime>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlInsteadOfActionTime node, SerializerContext ctx)
            {
                // Instead is written before Of, and CreateObject reads them back in that order.
                ctx.Write(node.Instead);
                ctx.Write(node.Of);
            }

            protected override SqlInsteadOfActionTime CreateObject(SerializerContext ctx)
            {
                // Arguments evaluate left to right, so the first Read yields Instead and the
                // second yields Of. The non-validating constructor takes them.
                return new SqlInsteadOfActionTime(
                (SqlKeyword)ctx.Read(), 
                (SqlKeyword)ctx.Read(), 
                0);
            }
        }

        /// <summary>
        /// SqlInsteadOfActionTime builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlInsteadOfActionTime>
        {
            public Builder(SqlInsteadOfActionTime origin = null) : base(origin) {}

            public override int TypeId => SqlConstants.InsteadOfActionTime;

            protected override SqlInsteadOfActionTime BuildImpl()
            {
                // With an origin, Build returns a tracked copy of it; this builder holds no child
                // values of its own.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance
                        .InsteadOfActionTime(
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from SqlEmit becomes the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Serializer Key value for this node type.
        /// </summary>
        private const long uniqueKey = 639276723486505725L;
    }
}

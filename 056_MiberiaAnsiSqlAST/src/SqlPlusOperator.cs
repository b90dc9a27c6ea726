/*
 * Models a plus sign as a syntax-tree node with one child, the SqlOperator stored by the SqlSign
 * base and exposed as Plus. The internal constructors check that the operator is present, and the
 * protected ones create unchecked nodes or error nodes from a location or from raw text.
 * NodeFactory supplies error nodes and builders, and Copy and Replace create new nodes through
 * SqlEmit. The nested Serializer round-trips the single child, and the Builder either copies an
 * origin node or has SqlEmit produce a new plus operator.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents the script node 'SqlPlusOperator'
    /// </summary>
    public class SqlPlusOperator: SqlSign
    {
        /// <summary>
        /// The name of the script node.
        /// </summary>
        public new const string NodeName = "PlusOperator";

        /// <summary>
        /// Lazily set by the Factory property and shared by every later call.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Reported as the serializer's Key; it differs from the constants of the other node types
        /// here.
        /// </summary>
        private const long uniqueKey = 639276723486002598L;

        /// <summary>
        /// The node Plus.
        /// </summary>
        public SqlOperator Plus
        {
            get { return Operator; } 
        }

        /// <summary>
        /// The validation call sits in the initializer, so a null operator throws before the base
        /// constructor is reached; when it passes, the operator goes through as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPlusOperator(SqlOperator @operator) : this(MemberValidation(@operator) ? @operator : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming Operator, or returns true; because it never yields
        /// false it can gate the conditional in the constructor initializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlOperator @operator)
        {
            string message = @operator == null ? "Operator" : null;
            if (message != null)
                throw new ArgumentNullException(message, "SqlPlusOperator must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter carries no data and only tells this unchecked overload apart from the
        /// validating one; the serializer relies on it to skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPlusOperator(SqlOperator @operator, int __filler) : base(
            @operator, 0
        )
        {
        }
        [ExcludeFromCodeCoverage]
        internal SqlPlusOperator(SqlOperator @operator, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@operator) ? @operator : null)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlPlusOperator(ref LocationInfo locationInfo, SqlOperator @operator) : base(ref locationInfo, @operator)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlPlusOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlPlusOperator(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Marks the node as an error by passing true to the base; used by NodeFactory for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlPlusOperator(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlPlusOperator(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.PlusOperator; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0, the operator, is valid; every other index throws, in line with a
            // SlotCount of 1.
            if (index == 0)
                return slot.Fill(Operator);
            else
                throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        [ExcludeFromCodeCoverage]
        public static Factory<SqlPlusOperator, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlPlusOperator, Builder>
        {
            protected override SqlPlusOperator CreateErrorNode(ref LocationInfo location)
            {
                return new SqlPlusOperator(ref location);
            }

            protected override SqlPlusOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlPlusOperator(text);
            }

            public override Builder CreateBuilder(SqlPlusOperator node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        protected override SqlSign CopySign(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Forwards the base-level copy to the typed Copy so the result keeps its plus type and
            // is passed to TrackCopy.
            return this.Copy(trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        public SqlPlusOperator Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Builds the copy from this node's Operator, then TrackCopy records it against this
            // node with the optional, possibly null, token source.
            var copy = SqlEmit.Instance.CreatePlusOperator(this.Operator);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The operator is passed through ctx.Apply before a new plus node is built from the
            // result.
            return SqlEmit.Instance.CreatePlusOperator(
                                    ctx.Apply(this.Operator));
        }
        
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlPlusOperator>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlPlusOperator node, SerializerContext ctx)
            {
                // The single child written here must match what CreateObject reads back, in the
                // same order.
                ctx.Write(node.Operator);
            }
            
            protected override SqlPlusOperator CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so no null check is applied to the child
                // read back.
                return new SqlPlusOperator((SqlOperator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Represents a builder for the node type SqlPlusOperator.
        /// </summary>
        public class Builder : CompoundBuilder<SqlPlusOperator>
        {
            public Builder(SqlPlusOperator origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get { return SqlConstants.PlusOperator; }
            }
            
            protected override SqlPlusOperator BuildImpl()
            {
                // When an origin exists the builder returns a copy of it with its tracker token,
                // and Comments is ignored.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                     // Any ArgumentNullException from SqlEmit is turned into the builder's
                     // missing-member exception.
                     return SqlEmit.Instance.PlusOperator(Comments);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}

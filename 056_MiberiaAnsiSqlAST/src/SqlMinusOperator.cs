/*
 * Models a minus sign as a syntax-tree node with one child, the SqlOperator held by the SqlSign
 * base and exposed as Minus. The internal constructors reject a null operator before they chain to
 * the base. The protected constructors build either an unchecked node or an error node from a
 * location or from raw text. NodeFactory makes those error nodes and the builders, Copy and
 * Replace rebuild the node through SqlEmit, and the nested Serializer writes and reads its single
 * child. The Builder either copies an origin node or asks SqlEmit for a new minus operator.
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
    /// Represents the script node 'SqlMinusOperator'
    /// </summary>
    public class SqlMinusOperator: SqlSign
    {
        /// <summary>
        /// The name of the script node.
        /// </summary>
        public new const string NodeName = "MinusOperator";

        /// <summary>
        /// Created by the Factory property on first access and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key; each node type in this document has its own constant.
        /// </summary>
        private const long uniqueKey = 639276723486003561L;

        /// <summary>
        /// The node Minus.
        /// </summary>
        public SqlOperator Minus
        {
            get { return Operator; } 
        }

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null operator throws
        /// before any base constructor runs; otherwise the operator is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMinusOperator(SqlOperator @operator) : this(MemberValidation(@operator) ? @operator : null, 0)
        {
        }

        /// <summary>
        /// Either throws ArgumentNullException naming the Operator member or returns true, never
        /// false, which is why callers can use it inside a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlOperator @operator)
        {
            string message = @operator == null ? "Operator" : null;
            if (message != null)
                throw new ArgumentNullException(message, "SqlMinusOperator must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int parameter only separates this unchecked overload from the validating one;
        /// the serializer calls it, so rebuilt nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMinusOperator(SqlOperator @operator, int __filler) : base(
            @operator, 0
        )
        {
        }
        [ExcludeFromCodeCoverage]
        internal SqlMinusOperator(SqlOperator @operator, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@operator) ? @operator : null)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlMinusOperator(ref LocationInfo locationInfo, SqlOperator @operator) : base(ref locationInfo, @operator)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlMinusOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlMinusOperator(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Passes true as isError to the base; NodeFactory uses it for error nodes created from a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlMinusOperator(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlMinusOperator(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.MinusOperator; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the operator; any other index, negative ones included, throws, which
            // matches a SlotCount of 1.
            if (index == 0)
                return slot.Fill(Operator);
            else
                throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        [ExcludeFromCodeCoverage]
        public static Factory<SqlMinusOperator, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlMinusOperator, Builder>
        {
            protected override SqlMinusOperator CreateErrorNode(ref LocationInfo location)
            {
                return new SqlMinusOperator(ref location);
            }

            protected override SqlMinusOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlMinusOperator(text);
            }

            public override Builder CreateBuilder(SqlMinusOperator node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        protected override SqlSign CopySign(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Sends the base class's copy request to the typed Copy, so callers that only know
            // SqlSign still get a SqlMinusOperator that has gone through TrackCopy.
            return this.Copy(trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        public SqlMinusOperator Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy is built from this node's Operator; TrackCopy then records it against this
            // node using the optional token source, which may be null.
            var copy = SqlEmit.Instance.CreateMinusOperator(this.Operator);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // ctx.Apply maps the child first, and the new minus node is built around whatever it
            // returns.
            return SqlEmit.Instance.CreateMinusOperator(
                                    ctx.Apply(this.Operator));
        }
        
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlMinusOperator>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlMinusOperator node, SerializerContext ctx)
            {
                // Writes the only child; CreateObject must read back exactly this sequence, so the
                // two methods have to change together.
                ctx.Write(node.Operator);
            }
            
            protected override SqlMinusOperator CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so the child read from the stream is not checked
                // for null here.
                return new SqlMinusOperator((SqlOperator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Represents a builder for the node type SqlMinusOperator.
        /// </summary>
        public class Builder : CompoundBuilder<SqlMinusOperator>
        {
            public Builder(SqlMinusOperator origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get { return SqlConstants.MinusOperator; }
            }
            
            protected override SqlMinusOperator BuildImpl()
            {
                // With an origin the builder only copies that node and passes its tracker token;
                // Comments is not used on this path.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                     // An ArgumentNullException from SqlEmit is rethrown as the builder's
                     // missing-member exception.
                     return SqlEmit.Instance.MinusOperator(Comments);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}

/*
 * Represents a SQL dollar expression as a node with two children, a dollar-sign punctuator and a
 * numeric literal, both fixed once constructed. Callers create nodes through the validating
 * internal constructors, the shared Factory, or the nested Builder. The Builder either copies an
 * existing node through Copy or asks SqlEmit to emit a new one. Traversal reads the children
 * through GetSlot and SlotCount. The nested Serializer writes and reads the two children in the
 * same order so a node round-trips. Only Number can be replaced after construction; the dollar
 * sign always carries over from the source node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
namespace Miberia.AnsiSql.AST
{
    [ExcludeFromCodeCoverage]
    public class SqlDollarExpression
        : SqlExpr
    {
        public readonly SqlPunctuator DollarSign;
        public readonly SqlLiteral Number;

        public const string NodeName = "DollarExpression";
        private static NodeFactory factory = null;
        private const long uniqueKey = 639276723485724631L;

        protected internal override Precedence Precedence
            => Precedence.Unary;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// the base constructor runs; it never returns false, so dollarSign is passed through
        /// unchanged.
        /// </summary>
        internal SqlDollarExpression(SqlPunctuator dollarSign, SqlLiteral number)
            : this(MemberValidation(dollarSign, number) ? dollarSign : null, number, 0) { }

        /// <summary>
        /// Checks children in declaration order and names only the first null one, so with both
        /// null the exception names DollarSign.
        /// </summary>
        private static bool MemberValidation(SqlPunctuator dollarSign, SqlLiteral number)
        {
            var invalidMember = dollarSign == null ? nameof(DollarSign) : number == null ? nameof(Number) : null;
            if (invalidMember != null) throw new ArgumentNullException(invalidMember, nameof(SqlDollarExpression) + " must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only tells this unvalidated overload apart from the internal one with the
        /// same first two parameter types; the serializer uses it, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        protected SqlDollarExpression(SqlPunctuator dollarSign, SqlLiteral number, int __filler)
            : base(0)
        {
            this.DollarSign = dollarSign;
            this.Number = number;
        }

        internal SqlDollarExpression(SqlPunctuator dollarSign, SqlLiteral number, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dollarSign, number) ? dollarSign : null, number)
        { }

        protected SqlDollarExpression(ref LocationInfo locationInfo, SqlPunctuator dollarSign, SqlLiteral number)
            : base(ref locationInfo, false)
        {
            this.DollarSign = dollarSign;
            this.Number = number;
        }

        protected SqlDollarExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        protected internal SqlDollarExpression(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node carrying only a location; both child fields stay null, so readers of error
        /// nodes must expect null children.
        /// </summary>
        protected internal SqlDollarExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        protected SqlDollarExpression(PlainAtom node)
            : base(node)
        { }

        protected override int AstType
        {
            get { return SqlConstants.DollarExpression; }
        }

        /// <summary>
        /// Index 0 is DollarSign and 1 is Number; any other index throws, so this switch and
        /// SlotCount must change together.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((Atom)this.DollarSign);
                case 1: return slot.Fill((Atom)this.Number);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static Factory<SqlDollarExpression, SqlDollarExpression.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region Copy

        /// <summary>
        /// A null argument keeps the current child: Copy() reproduces Number, and Copy(n) replaces
        /// it. The dollar sign is always this node's own. The cast to object makes the test a plain
        /// reference comparison that no overloaded == can change.
        /// </summary>
        public SqlDollarExpression Copy(SqlLiteral number = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlDollarExpression __result = SqlEmit.Instance.CreateDollarExpression(this.DollarSign, (object)number == null ? this.Number : number);
            this.TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        /// <summary>
        /// Unlike Copy, both children pass through the replacer context here, so the dollar sign
        /// can change too.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDollarExpression(ctx.Apply(this.DollarSign), ctx.Apply(this.Number));
        }

        #endregion // Copy

        #region Factory

        private class NodeFactory : Factory<SqlDollarExpression, SqlDollarExpression.Builder>
        {
            protected override SqlDollarExpression CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDollarExpression(ref location);
            }

            protected override SqlDollarExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDollarExpression(text);
            }

            public override SqlDollarExpression.Builder CreateBuilder(SqlDollarExpression node)
            {
                return new SqlDollarExpression.Builder(node);
            }
        }

        /// <summary>
        /// The MEF Export lets a composition container find this serializer as an
        /// ISerializerDelegate; Key tags this node type in serialized data.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDollarExpression>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlDollarExpression node, SerializerContext ctx)
            {
                ctx.Write(node.DollarSign);
                ctx.Write(node.Number);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them; reordering either method
            /// breaks round-tripping.
            /// </summary>
            protected override SqlDollarExpression CreateObject(SerializerContext ctx)
            {
                return new SqlDollarExpression((SqlPunctuator)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
            }
        }

        #endregion // Factory

        #region Builders

        /// <summary>
        /// Holds only Number. A builder made from a node copies its Number and rebuilds through
        /// Copy, while a fresh builder emits from Number and Comments.
        /// </summary>
        public class Builder : CompoundBuilder<SqlDollarExpression>
        {
            public Builder(SqlDollarExpression origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.number = origin.Number;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.DollarExpression;
                }
            }

            public SqlLiteral Number
            {
                get { return this.number; }

                set
                {
                    // Null is refused only without an origin; with an origin, null reaches Copy
                    // and so restores the origin's Number.
                    if (this.Origin == null && value == null) throw new ArgumentNullException("value", "Number value can't be null.");
                    this.number = value;
                    this.SetModified();
                }
            }

            private SqlLiteral number;

            protected override SqlDollarExpression BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.number, this.CopyTrackerToken);
                }

                try
                {
                    // A fresh builder whose Number was never set still holds null here; an
                    // ArgumentNullException from SqlEmit becomes a missing-member exception.
                    return SqlEmit.Instance.DollarExpression(this.number, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        #endregion // Builders
    }
}

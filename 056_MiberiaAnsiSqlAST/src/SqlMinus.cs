/*
 * Models a binary subtraction expression in the SQL syntax tree: a left operand, the minus
 * operator token and a right operand. Public constructors validate all three parts. The nested
 * Builder either copies an existing node or has SqlEmit.Instance create a new one. Copy and
 * Replace always go through SqlEmit to produce a new node instead of editing this one. The nested
 * Serializer stores the children in a fixed Left, Operator, Right order, and NodeFactory, reached
 * through the static Factory, supplies error nodes and builders.
 */
using System;
using System.CodeDom.Compiler;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Class SqlMinus. Represents SQL '-', ‘Operator -’.
    /// </summary>
    [GrammarElement("-", true, false)]
    [Category("Operator", true, false)]
    public class SqlMinus : SqlCalculationOperation
    {
        /// <summary>
        /// The name of the node.
        /// </summary>
        public const string NodeName = "Minus";

        /// <summary>
        /// Stays null until the Factory property is first read, then holds the single factory
        /// instance.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Exposed by Serializer.Key to identify this node type in a serialized stream; it differs
        /// from the key SqlLShift uses.
        /// </summary>
        private const long uniqueKey = 639276723486072065L;

        /// <summary>
        /// Returns ‘Operator -’
        /// </summary>
        /// <value>The single operator.</value>
        public SqlOperator Minus
        {
            get {return Operator;}
        }
        /// <summary>
        /// Returns 'Additive'
        /// </summary>
        /// <value>The Precedence.</value>
        protected internal override Precedence Precedence
        {
            get { return Precedence.Additive; }
        }

        /// <summary>
        /// The null check sits in the initializer, so it runs before the base constructor.
        /// MemberValidation only returns true or throws, so left is always forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMinus(SqlExpr left, SqlOperator @operator, SqlExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
        {
        }

        /// <summary>
        /// Examines the parts in the order Left, Operator, Right, and the exception names the first
        /// null one. For example, a null left with a null right reports "Left".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
        {
            string memberName = left is null ? "Left" : @operator is null ? "Operator" : right is null ? "Right" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "SqlMinus must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Skips validation and forwards straight to the base. The unused int only makes this
        /// signature differ from the three-argument internal constructor. Deserialization reaches
        /// this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMinus(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        {
        }

        /// <summary>
        /// Validates the parts, then chains to the located constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMinus(SqlExpr left, SqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlMinus(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        {
        }

        /// <summary>
        /// Gives subclasses a located node whose error flag they choose.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMinus(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Target of NodeFactory's text-based error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlMinus(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag, making every node built here an error node; NodeFactory
        /// calls it with a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlMinus(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlMinus(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.Minus; }
        }

        /// <summary>
        /// Index 0 yields Left, 1 yields Operator and 2 yields Right, matching SlotCount and the
        /// order the serializer writes. Operands are filled as compounds and the operator as an
        /// atom; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((ICompound)Left);
                case 1:
                    return slot.Fill((Atom)Operator);
                case 2:
                    return slot.Fill((ICompound)Right);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Builds a NodeFactory on the first read and returns that same instance on later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlMinus, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Delegates to Copy, so a copy requested through the calculation-operation base stays a
        /// SqlMinus.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// Delegates to Copy as well, so a copy requested through the binary-operation base also
        /// stays a SqlMinus.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// Null means "keep this node's child": Copy(left: l) swaps only the left side, and the
        /// operator is always reused. TrackCopy then records the relation between the original and
        /// the new node through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlMinus Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlMinus copy = SqlEmit.Instance.CreateMinus(left ?? Left, Operator, right ?? Right);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs the context over Left, Operator and Right, then builds a new node from the three
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateMinus(ctx.Apply<SqlExpr>(Left), ctx.Apply<SqlOperator>(Operator), ctx.Apply<SqlExpr>(Right));
        }

        /// <summary>
        /// Creates error nodes from a location or from text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlMinus, Builder>
        {
            protected override SqlMinus CreateErrorNode(ref LocationInfo location)
            {
                return new SqlMinus(ref location);
            }

            protected override SqlMinus CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlMinus(text);
            }

            public override Builder CreateBuilder(SqlMinus node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so MEF composition can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlMinus>
        {
            public override long Key
            {
                get { return SqlMinus.uniqueKey; }
            }

            /// <summary>
            /// The write order here is the order CreateObject reads in; changing one without the
            /// other would mix up the children.
            /// </summary>
            protected override void WriteChildren(SqlMinus node, SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.Left);
                ctx.Write<SqlOperator>(node.Operator);
                ctx.Write<SqlExpr>(node.Right);
            }

            protected override SqlMinus CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the Read calls return Left, Operator
                // and Right in turn. Using the filler constructor bypasses the null check.
                return new SqlMinus((SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlMinus>
        {
            /// <summary>
            /// Each holds an operand value or a child builder; the operator is never kept in the
            /// builder.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> left;
            private BaseBuilder.Member<SqlExpr> right;

            /// <summary>
            /// Seeds both operands from an existing node, so editing one side keeps the other.
            /// </summary>
            public Builder(SqlMinus origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.Minus; }
            }

            public SqlExpr Left
            {
                get { return left.Value; }
                // A null assignment throws at once, so a missing left operand can only mean it was
                // never assigned.
                set { left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this); }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Obtains the left child builder through the base helper and the given factory,
                // binding it to the left member by reference.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                left.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                // The lambda returns a reference to the field, so the proxy acts on the left
                // member directly.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.left);
            }

            public SqlExpr Right
            {
                get { return right.Value; }
                // Throws on null, as the Left setter does.
                set { right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this); }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                right.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetRightSlot()
            {
                // Proxy over the right member through a by-reference lambda.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.right);
            }

            /// <summary>
            /// With an Origin, the build copies it, and an unset side falls back to the origin's
            /// child because Copy treats null as "keep". Otherwise SqlEmit creates the node with
            /// the comments, and GetMissingMemberException turns a missing operand's
            /// ArgumentNullException into the builder's own error.
            /// </summary>
            protected override SqlMinus BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.Minus(left.GetValue(), right.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

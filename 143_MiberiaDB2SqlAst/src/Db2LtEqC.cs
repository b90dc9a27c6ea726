/*
 * Models a DB2 LtEqC comparison node made of a left expression, an operator, an optional
 * quantifier alias and a right expression, all held by the Db2EvaluationOperation base. The
 * internal constructors run MemberValidation and then chain to protected ones, so a missing left,
 * operator or right fails fast, while the error-node constructors skip the checks. Tree walkers
 * see the children as four indexed slots, and the Serializer writes and reads them in that same
 * order. New nodes come from Db2Emit through Copy, Replace or the mutable Builder, and the lazily
 * created NodeFactory supplies error nodes and builders.
 */
using static Zenletia.Common.AST.Compound;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2LtEqC : Db2EvaluationOperation
    {

        public const String NodeName = "LtEqC";

        /// <summary>
        /// Backing field for the Factory property; it stays null until Factory is first read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The Serializer reports this value as its Key.
        /// </summary>
        private const Int64 uniqueKey = 639276723740689581L;

        #region Operator
        /// <summary>
        /// Gets the constant operator.
        /// </summary>
        public Db2Operator LTEQC { get { return this.Operator; } }
        #endregion Operator

        #region Precedence
        /// <summary>
        /// Gets the precedence.
        /// </summary>
        /// <value>The precedence.</value>
        protected override Precedence Precedence { get { return Precedence.RelationalAndTypeTesting; } }
        #endregion Precedence

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Db2LtEqC"/> class with the memebers
		/// specified as parameters.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="operator">The operator.</param>
        /// <param name="alias">The alias.</param>
        /// <param name="right">The right.</param>
        [ExcludeFromCodeCoverage]
        internal Db2LtEqC(SqlExpr left, Db2Operator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, alias, right, 0)
        {}

        /// <summary>
        /// Returns true so that it can sit inside a ternary in a constructor initializer, where
        /// statements are not allowed; when it returns at all, the ternary yields left unchanged.
        /// The alias is not checked because an empty Option is valid.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(SqlExpr left, Db2Operator @operator, SqlExpr right)
        {
            // The checks run in order, so only the first null is reported; for example, a null
            // operator and a null right give "Operator".
            var nullMember =
                left == null ? "Left" :
                @operator == null ? "Operator" :
                right == null ? "Right" : null;

            if(nullMember != null)
                throw new ArgumentNullException(nullMember, "Db2LtEqC must not contain null members.");
            
            return true;
        }

        /// <summary>
        /// The unused int parameter only keeps this signature apart from the validating internal
        /// constructor. Nothing is checked here, which lets the Serializer pass in exactly what it
        /// reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2LtEqC(SqlExpr left, Db2Operator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, int __filler)
            : base(left, @operator, alias, right, 0)
        {
        }
        #endregion Constructors

        #region Protected Constructors
        /// <summary>
        /// Does the same null checks as the plain constructor, but the chained constructor also
        /// attaches the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2LtEqC(SqlExpr left, Db2Operator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(left, @operator, right) ? left : null, @operator, alias, right)
        {}

        [ExcludeFromCodeCoverage]
        protected Db2LtEqC(ref LocationInfo locationInfo, SqlExpr left, Db2Operator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right)
            : base(ref locationInfo, left, @operator, alias, right)
        {}

        /// <summary>
        /// Builds a node with no members, only a location and an error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2LtEqC(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it when only the text is known.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2LtEqC(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses this overload for location-based
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2LtEqC(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError : true)
        { }

        [ExcludeFromCodeCoverage]
        protected Db2LtEqC(PlainAtom node)
            : base(node)
        { }
        #endregion Protected Constructors

        #region Db2Compound Required Stuff
        /// <summary>
        /// The Builder's TypeId returns the same constant, which ties builders to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override Int32 AstType { get { return Db2Constants.LtEqC; } }

        /// <summary>
        /// Gets the slot specified by the given index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="slot">The slot.</param>
        /// <returns>Returns -1. It indicates it has no loop on the specified index. Otherwise the index of the first loop.</returns>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            // The slot order is left, operator, alias, right. It must match SlotCount and the
            // order that the Serializer uses.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Left);
                case 1:
                    return slot.Fill(this.Operator);
                case 2:
                    // The Option fills the slot itself, so an absent alias is handled without a
                    // null check here.
                    return this.Alias.Fill(ref slot);
                case 3:
                    return slot.Fill(this.Right);
                default:
                    // Any index outside 0 to 3 is rejected.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 4; } }

        #endregion Db2Compound Required Stuff

        #region Factories
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2LtEqC, Builder>
        {
            protected override Db2LtEqC CreateErrorNode(ref LocationInfo location)
            {
                return new Db2LtEqC(ref location);
            }

            protected override Db2LtEqC CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2LtEqC(text);
            }

            public override Builder CreateBuilder(Db2LtEqC node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Creates the NodeFactory on first access and returns the cached instance after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2LtEqC, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// The base calls this for copies. The operator is not a parameter, so the copy always
        /// keeps this node's operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Db2EvaluationOperation CopyEvaluationOperation(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, alias, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override Db2BinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null as the alias means HasValue is false, so Copy keeps this.Alias; a
            // binary-level copy never changes the alias.
            return Copy(left, null, right, trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps the current child, so a child cannot be cleared this way. For the
        /// alias, a null nullable keeps the current Option, while a supplied Option replaces it,
        /// even an empty one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2LtEqC Copy(SqlExpr left = null, Option<SqlQuantifierAlias>? alias = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = Db2Emit.Instance.CreateLtEqC((left ?? this.Left), this.Operator, alias.HasValue ? alias.Value : this.Alias, (right ?? this.Right));
            // Records the link between this node and the copy through the optional token source
            // before the copy is returned.
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, this applies the replacer to the operator as well, so all four children
            // can change.
            return Db2Emit.Instance.CreateLtEqC(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Alias), ctx.Apply(this.Right));
        }
        #endregion Factories

        #region Serializer
        /// <summary>
        /// The Export attribute lets MEF composition find this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2LtEqC>
        {
            public override Int64 Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order must mirror the read order in CreateObject and the slot order.
            /// </summary>
            protected override void WriteChildren(Db2LtEqC node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                node.Alias.Serialize(ctx);
                ctx.Write(node.Right);
            }
            /// <summary>
            /// Reads the four children back in write order and uses the filler constructor, so
            /// deserialized nodes skip the null validation.
            /// </summary>
            protected override Db2LtEqC CreateObject(SerializerContext ctx)
            {
                return new Db2LtEqC(
                    (SqlExpr)ctx.Read(),
                    (Db2Operator)ctx.Read(),
                    Option<SqlQuantifierAlias>.Read(ctx),
                    (SqlExpr)ctx.Read(), 0);
            }
        }
        #endregion Serializer

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2LtEqC>
        {
            /// <summary>
            /// The left and right members can hold either a finished expression or a nested
            /// builder; the alias is a plain field, and the operator is not held at all.
            /// </summary>
            private Member<SqlExpr> left;
            private SqlQuantifierAlias alias;
            private Member<SqlExpr> right;

            /// <summary>
            /// With an origin, the builder starts from its children. The alias field stays null
            /// when the origin has no alias.
            /// </summary>
            public Builder(Db2LtEqC origin = null) : base(origin)
            {
                if (origin != null)
                {
					this.left.Value = origin.Left;
                    if (origin.Alias.HasValue)
                        this.alias = origin.Alias.Value;
					this.right.Value = origin.Right;
                }
            }

            public override Int32 TypeId => Db2Constants.LtEqC;

            public SqlExpr Left
            {
                get { return this.left.Value; }
                // Null is rejected at once, so a missing left can only come from never setting it.
                set { this.left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this); }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
            {
                this.left.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                // The proxy reaches the left member by reference, so writes through the proxy
                // change this builder.
                return CreateMemberProxy(this, _ => ref _.left);
            }

            public SqlQuantifierAlias Alias
            {
                get { return this.alias; }
                // Null is accepted here, unlike Left and Right; any assignment marks the builder
                // as modified.
                set
                {
                    this.alias = value;
                    SetModified();
                }
            }

            public SqlExpr Right
            {
                get { return this.right.Value; }
                set { this.right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this); }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
            {
                this.right.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetRightSlot()
            {
                return CreateMemberProxy(this, _ => ref _.right);
            }
            /// <summary>
            /// With an origin, the result is a Copy that keeps the origin's operator and takes
            /// left, alias and right from the builder, along with the builder's copy-tracking
            /// token.
            /// </summary>
            protected override Db2LtEqC BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(left.GetValue(), alias,
												right.GetValue(),
						this.CopyTrackerToken);
                
                try
                {
                    // Without an origin, no operator is passed; Db2Emit gets left, right, alias
                    // and the builder's comments.
                    return Db2Emit.Instance.LtEqC(this.left.GetValue(),
												this.right.GetValue(),
						this.alias, this.Comments);
                }
				catch (ArgumentNullException ex)
                {
                    // A null member that Db2Emit rejects is rethrown as a missing-member error
                    // built by GetMissingMemberException.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        #endregion Builder
    }
}

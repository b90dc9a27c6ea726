/*
 * Models a MULTISET UNION expression as five ordered children: left expression, MULTISET operator,
 * UNION keyword, optional ALL or DISTINCT, and right expression. The internal constructors check
 * for null members with MemberValidation and then hand off to protected constructors that store
 * the fields. GetSlot, Serializer.WriteChildren and Serializer.CreateObject all use the same child
 * order. Copy and Replace both rebuild the node through SqlEmit.Instance.CreateMultisetUnion.
 * Builder keeps only Left, Right and AllOrDistinct, and BuildImpl either copies its origin or
 * emits a fresh node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.Contracts;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;


namespace Miberia.AnsiSql.AST
{
    ///<summary>
    ///Represents the MULTISET UNION operator that combines two multisets, optionally allowing or eliminating duplicates.
    ///</summary>
	[CategoryAttribute("Set Operator")]
	[GrammarElementAttribute("MULTISET UNION")]
    public class SqlMultisetUnion : SqlCalculationOperation
    {
        ///<summary>
        ///Gets the operator node which is referred to as the MULTISET operator.
        ///</summary>
        public SqlOperator Multiset => Operator;
        
        /// <summary>
        /// Set only in the protected constructors and exposed as slot 2, between Operator and
        /// AllOrDistinct.
        /// </summary>
        [AfterAttribute("Operator")] public readonly SqlKeyword Union;
        /// <summary>Option that matches either DISTINCT or ALL</summary>
        [AfterAttribute("Union")] public readonly Option<SqlAllOrDistinctAlias> AllOrDistinct;

        public const string NodeName = "MultisetUnion";

        protected internal override Precedence Precedence => Precedence.Assignment;

        /// <summary>
        /// Constructor for the SqlMultisetUnion object
        /// </summary>
        /// <param name="left">left node</param>
        /// <param name="operator">operator</param>
        /// <param name="union">UNION keyword</param>
        /// <param name="allOrDistinct">option that matches either DISTINCT or ALL</param>
        /// <param name="right">right node</param>
        [ExcludeFromCodeCoverage]
        internal SqlMultisetUnion (SqlExpr left, SqlOperator @operator, SqlKeyword union, Option<SqlAllOrDistinctAlias> allOrDistinct, SqlExpr right)
            : this (MemberValidation(left,@operator, union, right) ? left : null, @operator, union, allOrDistinct, right, 0) {}
	
		/// <summary>
		/// Checks the members in the order Left, Operator, Union, Right and throws for the first
		/// null one; AllOrDistinct is not checked because an empty Option is valid. It returns true
		/// so it can sit inside the constructor-chain expression; the "? left : null" branch can
		/// never yield null because a null member throws first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlKeyword union, SqlExpr right)
		{
            // For example, a non-null left with a null operator gives "Operator", which becomes
            // the ParamName of the exception.
            var nullMember = left == null   ? nameof(Left) :
                             @operator == null      ? nameof(Operator) :
                             union == null ? nameof(Union) :
                             right == null  ? nameof(Right) :
                             null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, $"{nameof(SqlMultisetUnion)} must not contain null members.");
            return true;
		}

        /// <summary>
        /// The trailing int only separates this signature from the internal five-argument
        /// constructor; it does no validation and passes 0 on to the base. Serializer.CreateObject
        /// calls this overload directly, so deserialized nodes do not go through MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMultisetUnion(SqlExpr left, SqlOperator @operator, SqlKeyword union, Option<SqlAllOrDistinctAlias> allOrDistinct, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        { 
            Union = union;
            AllOrDistinct = allOrDistinct;
        }

        /// <summary>
        /// Same validation as the five-argument internal constructor, but it also forwards the
        /// source location to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMultisetUnion (SqlExpr left, SqlOperator @operator, SqlKeyword union, Option<SqlAllOrDistinctAlias> allOrDistinct, SqlExpr right, ref LocationInfo locationInfo)
            : this (ref locationInfo, MemberValidation (left,@operator, union, right) ? left : null, @operator, union, allOrDistinct, right) {}
	
        [ExcludeFromCodeCoverage]
        protected SqlMultisetUnion(ref LocationInfo locationInfo,SqlExpr left, SqlOperator @operator, SqlKeyword union, Option<SqlAllOrDistinctAlias> allOrDistinct, SqlExpr right)
            : base(ref locationInfo, left, @operator, right) { 
            Union = union;
            AllOrDistinct = allOrDistinct;
        }

        /// <summary>
        /// Lets the base type build an error node at a location, with the error flag given
        /// explicitly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMultisetUnion (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) {}

        /// <summary>
        /// Error node built from raw text; NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;)
        /// uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlMultisetUnion(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Error node at a location with the error flag always true;
        /// NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlMultisetUnion (ref LocationInfo locationInfo) : base (ref locationInfo, true) {}
        
        [ExcludeFromCodeCoverage]
        protected SqlMultisetUnion (PlainAtom node) : base (node) {}
	
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.MultisetUnion; } }

        /// <summary>
        /// Exposes the children by position, 0 through 4, in the same order the serializer writes
        /// them. Slot 3 hands off to the Option's own Fill, so an absent ALL/DISTINCT is handled
        /// there. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(Operator);
                case 2: return slot.Fill(Union);
                case 3: return AllOrDistinct.Fill (ref slot);
                case 4: return slot.Fill(Right);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }


        /// <summary>
        /// The NodeFactory is created on first access and cached in the factory field after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlMultisetUnion, Builder> Factory { get { return factory ?? (factory = new NodeFactory ()); } }
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlMultisetUnion, Builder>
        {
            protected override SqlMultisetUnion CreateErrorNode (ref LocationInfo location)
            {
                return new SqlMultisetUnion (ref location);
            }
            protected override SqlMultisetUnion CreateErrorNode (Sequence<PlainAtom> text)
            {
                return new SqlMultisetUnion (text);
            }
            public override Builder CreateBuilder (SqlMultisetUnion node)
            {
                return new Builder (node);
            }
        }

        
        /// <summary>
        /// Both copy hooks from the base types go through Copy, so Operator, Union and
        /// AllOrDistinct are carried over unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right: right, trackerTokenSource: trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right: right, trackerTokenSource: trackerTokenSource);
        }
        
        /// <summary>
        /// A null argument keeps the current child. allOrDistinct is a nullable Option, so null
        /// keeps the existing one while an explicitly passed empty Option clears it. Operator and
        /// Union are always reused. TrackCopy then records the new node against the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlMultisetUnion Copy
            (SqlExpr left = null, Option<SqlAllOrDistinctAlias>? allOrDistinct = null, SqlExpr right = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {            
            var copy = SqlEmit.Instance.CreateMultisetUnion ( left ?? Left
                                                             , Operator
                                                             , Union
                                                             , allOrDistinct ?? AllOrDistinct
                                                             , right ?? Right);
            TrackCopy (copy, trackerTokenSource);
            return  copy;
        }

        /// <summary>
        /// Every child, including the optional ALL/DISTINCT, goes through ctx.Apply before the node
        /// is recreated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateMultisetUnion ( ctx.Apply (Left)
                                                         , ctx.Apply (Operator)
                                                         , ctx.Apply (Union)
                                                         , ctx.Apply (AllOrDistinct)
                                                         , ctx.Apply (Right)
                                                         );
        }

        /// <summary>
        /// Custom Builder for SqlMultisetUnion
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlMultisetUnion>
        {
            /// <summary>
            /// Copies Left, Right and AllOrDistinct (only if present) from the origin. Operator and
            /// Union are not held in the builder: BuildImpl either reuses the origin's through Copy
            /// or leaves them to SqlEmit.
            /// </summary>
            public Builder (SqlMultisetUnion origin = null) : base (origin)
            {
                if (origin != null)
                {
                    left.Value = origin.Left;
                    if (origin.AllOrDistinct.HasValue)
                        allOrDistinct = origin.AllOrDistinct.Value;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId => SqlConstants.MultisetUnion;

            private Member<SqlExpr> left;
            public SqlExpr Left
            {
                get => left.Value;
                // Null is rejected here. SetValue receives the builder itself, as with Right.
                set => left.SetValue (value ?? throw new ArgumentNullException (nameof (value), "Left value can't be null."), this);
            }

            public TBuilder GetLeftBuilder <TNode, TBuilder>
                (IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the left field by ref, so the nested builder is attached to this
                // builder's Left member.
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder> (factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
            {
                left.SetBuilder (builder, this);
            }

            public MemberProxy<SqlExpr> GetLeftSlot ()
            {
                // The proxy reads and writes the left field through the ref-returning accessor.
                return CreateMemberProxy<Builder, SqlExpr>
                        (this
                        , builder => ref builder.left);
            }
            
            private SqlAllOrDistinctAlias allOrDistinct;
            public SqlAllOrDistinctAlias AllOrDistinct
            { 
                get => allOrDistinct;  
                // A plain field, unlike Left and Right, so the modified flag has to be raised by
                // hand.
                set { allOrDistinct = value; SetModified(); }
            }

            private Member<SqlExpr> right;
            public SqlExpr Right
            {
                get => right.Value;
                set => right.SetValue (value ?? throw new ArgumentNullException (nameof (value), "Right value can't be null."), this);
            }

            public TBuilder GetRightBuilder <TNode, TBuilder>
                (IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder> (factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
            {
                right.SetBuilder (builder, this);
            }

            public MemberProxy<SqlExpr> GetRightSlot ()
            {
                return CreateMemberProxy<Builder, SqlExpr>
                        (this
                        , builder => ref builder.right);
            }
            
            /// <summary>
            /// With an origin, the node is copied so that the origin's Operator and Union are kept
            /// and the copy tracker token is applied. Without one, SqlEmit.Instance.MultisetUnion
            /// builds a new node with the builder's comments.
            /// </summary>
            protected override SqlMultisetUnion BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy
                        (left.GetValue(), allOrDistinct
                        , right.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.MultisetUnion ( left.GetValue()
                                                           ,  right.GetValue()
                                                           , allOrDistinct
                                                           , Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // A null member reported by SqlEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlMultisetUnion>
        {
			/// <summary>
			/// Returns the fixed uniqueKey constant declared at the end of the class.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			
            /// <summary>
            /// The write order must match the read order in CreateObject, since the children are
            /// read back by position.
            /// </summary>
            protected override void WriteChildren (SqlMultisetUnion node, SerializerContext ctx)
            {
                ctx.Write (node.Left);
                ctx.Write (node.Operator);
                ctx.Write (node.Union);
                node.AllOrDistinct.Serialize (ctx);
                ctx.Write (node.Right);
            }

            /// <summary>
            /// Reads the children in write order and uses the non-validating constructor, passing 0
            /// as the filler.
            /// </summary>
            protected override SqlMultisetUnion CreateObject (SerializerContext ctx)
            {
                return new SqlMultisetUnion ( (SqlExpr) ctx.Read()
                                            , (SqlOperator) ctx.Read()
                                            , (SqlKeyword) ctx.Read ()
                                            , Option<SqlAllOrDistinctAlias>.Read (ctx)
                                            , (SqlExpr) ctx.Read()
                                            , 0);
            }
        }
        private const long uniqueKey = 639276723486126094L;
    }
}

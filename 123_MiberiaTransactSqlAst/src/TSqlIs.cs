using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// 	Represents a is expression.
    /// </summary>
    [Compound(NodeName)]
	public class TSqlIs : TSqlEvaluationOperation, ISqlNullCheck
	{
        public const string NodeName = "Is";
        private static readonly Nil InitToken;
        private const long uniqueKey = 639276723842113037L;
		#region Members

        /// <summary>
        /// Not is placed after the operator, matching the SQL word order of IS NOT.
        /// </summary>
        [After("Operator")]
        public Option<SqlKeyword> Not;

        public TSqlOperator Is
        {
            get
            {
                return Operator;
            }
        }

        /// <summary>
        /// The node binds at predicate level, which decides where parentheses are needed when it is
        /// nested.
        /// </summary>
        protected override Precedence Precedence => Precedence.RelationalAndTypeTesting;

        #endregion


        public SqlExpr GetNullCheckOperand() => Left;

        /// <summary>
        /// Negation depends only on whether the NOT keyword exists, not on its content.
        /// </summary>
        public bool IsNegated() => Not.HasValue;

        protected override global::Snowflake.SnowConvert.Testbed.Contracts.PredicateNode DecomposePredicateNode(global::Snowflake.SnowConvert.Testbed.Contracts.PredicateDecompositionContext context)
        {
            // The operand tested for null is always Left, and the test is negated exactly when NOT
            // is present.
            return context.NullTest(this, GetNullCheckOperand(), IsNegated());
        }

        #region Constructor functions

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlIs"/> class.
        /// </summary>
        [SuppressMessage("Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        internal TSqlIs(SqlExpr left, TSqlOperator @operator, Option<SqlKeyword> @not, SqlExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, @not, right, 0)
        {
            
        }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlExpr left, TSqlOperator @operator, SqlExpr right)
        {
            // Only the first null member is reported, checked in the order Left, Operator, Right.
            // Not is optional and is never checked.
            string paramName = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
            if(paramName != null)
                throw new ArgumentNullException(paramName, $"{nameof(TSqlIs)} must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlIs"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIs(SqlExpr left, TSqlOperator @operator, Option<SqlKeyword> @not, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        {
            this.Not = @not;
			
        }

        #endregion


        #region Internal constructor functions

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlIs"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlIs(SqlExpr left, TSqlOperator @operator, Option<SqlKeyword> @not, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, @not, right)
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlIs"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIs(ref LocationInfo locationInfo, SqlExpr left, TSqlOperator @operator, Option<SqlKeyword> @not, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        {
            this.Not = @not;
			
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlIs"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIs(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlIs"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlIs(Sequence<PlainAtom> text)
            : base(text)
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlIs"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlIs(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlIs"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIs(PlainAtom node)
            : base(node)
        {
        }

        #endregion

		#region Non-public Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.Is;
            }
        }

        #endregion

        
        #region Non-public Methods

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot order Left, Operator, Not, Right must stay in step with SlotCount,
            // WriteChildren, CreateObject and the CreateIs argument order. A mismatch would shift
            // members between positions.
            switch(index)
            {
                case 0:
                    return slot.Fill(Left);
                case 1:
                    return slot.Fill(Operator);
                case 2:
                    // Not fills its slot through the option itself, so an empty option still takes
                    // index 2.
                    return this.Not.Fill(ref slot);
                case 3:
                    return slot.Fill(Right);
            }
            // Any index outside 0 to 3 ends up here.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // This must equal the number of cases handled in GetSlot.
                return 4;
            }
        }

		#endregion


        #region additional factory methods of own type

        #region TSqlIs

        /// <summary>
        /// Creates a new instance <see cref="TSqlIs"/> with mostly default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlIs, Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused.
                return factory ?? (factory = new NodeFactory());
            }
        }
        private static NodeFactory factory;

        #endregion
		#endregion

        #region CopyTrackable Methods

        [ExcludeFromCodeCoverage]
        protected override TSqlEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null for not keeps the current NOT, so copying the operands never changes
            // negation.
            return this.Copy(left, default(bool?), right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TSqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            // This has the same behaviour as CopyEvaluationOperation. Negation is kept.
            return this.Copy(left, default(bool?), right, trackerTokenSource);
        }

        /// <summary>
        /// Creates copy of this <see cref="TSqlIs"/> and maps <see cref="ICopyTracker"/> from it to the new instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlIs Copy(SqlExpr left = null, bool? not = default, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null left or right keeps this node's operand, so Copy can never clear an operand.
            // For not, null keeps the current Not, true writes the NOT keyword, and false gives an
            // empty option. The operator is always taken from this node.
            TSqlIs tSqlIs = TSqlEmit.Instance.CreateIs(left ?? this.Left, this.Operator, not.HasValue ? not.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Not : (Option<SqlKeyword>)Option.Empty : this.Not, right ?? this.Right);
            TrackCopy(tSqlIs, trackerTokenSource);
            return tSqlIs;
        }
        #endregion

        #region Replace Methods

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, including the operator and the optional Not, is passed through the
            // replacer context, so any of them can be swapped.
            return TSqlEmit.Instance.CreateIs(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Not), ctx.Apply(this.Right));
        }
        #endregion

        #region LanguageServices
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services {
            get {
                return TSqlLanguageServices.Instance;
			}
        }
        #endregion

        static TSqlIs()
        {
           // Reading this field makes sure TSqlLanguageServices is initialized before this type is
           // used.
           InitToken = TSqlLanguageServices.InitToken;
        }

    
            
        #region NodeFactory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlIs, Builder>
        {
            protected override TSqlIs CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes built from a location take the error path of the base constructor.
                return new TSqlIs(ref location);
            }

            protected override TSqlIs CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlIs(text);
            }

            public override Builder CreateBuilder(TSqlIs node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlIs>
        {
            public override long Key
            {
                get
                {
                    // This key identifies this serializer, so the same value must be used when
                    // data is written and when it is read back.
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(TSqlIs node, SerializerContext ctx)
            {
                // Children are written in slot order. CreateObject reads them back in that same
                // sequence.
                ctx.Write<SqlExpr>(node.Left);
                ctx.Write<TSqlOperator>(node.Operator);
                node.Not.Serialize(ctx);
                ctx.Write<SqlExpr>(node.Right);
            }

            protected override TSqlIs CreateObject(SerializerContext ctx)
            {
                // Reading uses the protected constructor with the filler argument, so deserialized
                // members skip the null validation.
                return new TSqlIs((SqlExpr)ctx.Read(),
(TSqlOperator)ctx.Read(),
Option<SqlKeyword>.Read(ctx),
(SqlExpr)ctx.Read()
, 0
				);
            }
        }
        #endregion




        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlIs>
        {
            #region constructors
            [SuppressMessage("Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            public Builder(TSqlIs origin = null) : base(origin)
			{
                if(origin != null)
                {
                    // Operands are copied from the origin so that BuildImpl can tell which ones
                    // the caller changed.
                    this.left.Value = origin.Left;
                    if(origin.Not.HasValue)
                    {
                        // Not is only recorded when the origin has the NOT keyword. Otherwise it
                        // stays null, which BuildImpl passes to Copy as "keep the origin's value".
                        // Setting it to false removes NOT, and true adds it.
                        this.not = new bool?(origin.Not.HasValue);
                    }
                    this.right.Value = origin.Right;
                }
            }
            #endregion




            public override int TypeId
            {
                get { return TSqlConstants.Is; }
            }

            #region left

            /// <summary>
            /// Gets or sets left component.
            /// </summary>
            public SqlExpr Left
            {
                get
                {
                    return this.left.Value;
                }
                set
                {
                    // The builder rejects null here, so a built node can only lack Left if that
                    // member was never set.
                    this.left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets builder for <see cref="SqlExpr"/> in left.
            /// </summary>
            /// <param name="factory">Factory used to construct builder</param>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.left);
            }

            /// <summary>
            /// Sets builder for <see cref="SqlExpr"/> in left.
            /// </summary>
            /// <param name="builder">builder to be used</param>
            /// <typeparam name="TNode">Type of <see cref="SqlExpr"/> in left to be built with passed builder</typeparam>
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.left.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets slot info for left component
            /// </summary>
            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                return CreateMemberProxy(this, b => ref b.left);
            }

            /// <summary>
            /// Private backing member of left property.
            /// Gets or sets left component.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> left;
            #endregion






            #region not 
            /// <summary>
            /// Gets or sets not component.
            /// </summary>
            public bool? Not
            {
                get
                {
                    return this.not;
                }
                set
                {
                    this.not = value;
                    // Marks the builder as changed even if the same value is assigned again.
                    SetModified();
                }
            }

            /// <summary>
            /// Private backing member of not property.
            /// Gets or sets not component.
            /// </summary>
            private bool? not;
            #endregion

            #region right

            /// <summary>
            /// Gets or sets right component.
            /// </summary>
            public SqlExpr Right
            {
                get
                {
                    return this.right.Value;
                }
                set
                {
                    // As with Left, null is rejected at assignment time rather than at build time.
                    this.right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets builder for <see cref="SqlExpr"/> in right.
            /// </summary>
            /// <param name="factory">Factory used to construct builder</param>
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.right);
            }

            /// <summary>
            /// Sets builder for <see cref="SqlExpr"/> in right.
            /// </summary>
            /// <param name="builder">builder to be used</param>
            /// <typeparam name="TNode">Type of <see cref="SqlExpr"/> in right to be built with passed builder</typeparam>
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.right.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets slot info for right component
            /// </summary>
            public MemberProxy<SqlExpr> GetRightSlot()
            {
                return CreateMemberProxy(this, b => ref b.right);
            }

            /// <summary>
            /// Private backing member of right property.
            /// Gets or sets right component.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> right;
            #endregion

            [ExcludeFromCodeCoverage]
            protected override TSqlIs BuildImpl()
            {
                // An edited existing node is rebuilt through Copy. This keeps its operator and
                // maps copy tracking through CopyTrackerToken.
                if(Origin != null)
                    return Origin.Copy(left.GetValue(), this.not, right.GetValue(), this.CopyTrackerToken);

                try
                {
                    // A new node has no origin operator, so only the operands, the not flag and
                    // the comments are passed on.
                    return TSqlEmit.Instance.Is(left.GetValue(), right.GetValue(), this.not, Comments);
				} 
                catch (ArgumentNullException e)
				{
					// A null member raised while building is reported as a missing member of this
					// builder rather than a bare ArgumentNullException.
					throw this.GetMissingMemberException(e);
				}
            }
        }
        #endregion
    }

}

/*
 * Defines the AST node for the T-SQL legacy not-greater-than form. It holds a left operand, a not
 * symbol kept as the base Operator, a separate greater-than operator token, and a right operand.
 * Nodes come from internal constructors that reject null members, from the Builder, which edits
 * only the operands, or from the Serializer. Copy and Replace rebuild the node through
 * TSqlEmit.Instance.CreateLegacyNotGt. The slot table, the serializer and Replace all walk the
 * four members in the same order: left, operator, greater-than, right.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Miberia.Transact;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.AST.Interfaces;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;

    //------------------------------------------------------------------------------------------
    // TSqlLegacyNotGt represents a BANG GREATER THAN (Not Greater Than)
    //==========================================================================================
    public class TSqlLegacyNotGt : TSqlNotGreaterThan, ISqlLegacyOperation
    {
        public const string NodeName = "LegacyNotGt";

        /// <summary>
        /// Returned as Serializer.Key to identify this node type among the serializer delegates.
        /// </summary>
        private const long uniqueKey = 639276723842356755L;

        #region Properties
        /// <summary>
        /// Alias for the base Operator, which is the not part of the two-token operator.
        /// </summary>
        public TSqlOperator NotSymbol
        {
            get
            {
                return this.Operator;
            }
        }
        [Compound.After("Operator")]
        public readonly SqlOperator GreaterThan;
        #endregion VARIABLES

        #region Constructor

        /// <summary>
        /// The conditional only runs the null check before chaining. MemberValidation either throws
        /// or yields true, so left always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlLegacyNotGt(
            SqlExpr left, TSqlOperator @operator, SqlOperator greaterThan, SqlExpr right)
            : this(
            MemberValidation(left, @operator, greaterThan, right) ? left : null, 
            @operator, greaterThan, right, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlExpr left, TSqlOperator @operator, SqlOperator greaterThan, SqlExpr right)
        {
            var nullArgument =
                left == null ? "Left"
                : @operator == null ? "Operator"
                : greaterThan == null ? "GreaterThan"
                : right == null ? "Right"
                : null;
            if (nullArgument != null)
            {
                throw new ArgumentNullException(
                    nullArgument, "TSqlLegacyNotGt must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlLegacyNotGt(
            SqlExpr left, TSqlOperator @operator, SqlOperator greaterThan, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        {
            this.GreaterThan = greaterThan;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlLegacyNotGt(SqlExpr left, TSqlOperator @operator, SqlOperator greaterThan, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, greaterThan, right) ? left : null, @operator, greaterThan, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlLegacyNotGt(ref LocationInfo locationInfo, SqlExpr left, TSqlOperator @operator, SqlOperator greaterThan, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        {
            this.GreaterThan = greaterThan;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlLegacyNotGt(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo,isError){}

        [ExcludeFromCodeCoverage]
        protected internal TSqlLegacyNotGt(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlLegacyNotGt(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TSqlLegacyNotGt(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Returns the same TSqlConstants.LegacyNotGt id that Builder.TypeId reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType{
            get{ return TSqlConstants.LegacyNotGt;}
        }

        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(this.Operator);
                case 2: return slot.Fill(GreaterThan);
                case 3: return slot.Fill(Right);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlLegacyNotGt>
        {
            private BaseBuilder.Member<SqlExpr> left;
            private BaseBuilder.Member<SqlExpr> right;

            /// <summary>
            /// With an origin, the operand members start from its Left and Right, so operands left
            /// untouched are reused on build.
            /// </summary>
            public Builder(TSqlLegacyNotGt origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.left.Value = origin.Left;
                    this.right.Value = origin.Right;
                }
            }

            public override int TypeId { get { return TSqlConstants.LegacyNotGt; } }


            public SqlExpr Left
            {
                get { return left.Value; }
                set
                {
                    // Null is rejected at assignment, so a set operand is never null. An operand
                    // that was never set is handled in BuildImpl.
                    left.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
                }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.left.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetLeftSlot() { 
				// The static lambda returns a ref to the field, so the proxy reaches the builder's
				// own member without capturing any state.
				return CreateMemberProxy(this, static b => ref b.left);
			}

            public SqlExpr Right
            {
                get { return right.Value; }
                set
                {
                    right.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
                }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.right.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetRightSlot() { 
				return CreateMemberProxy(this, static b => ref b.right);
			}

            protected override TSqlLegacyNotGt BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.left.GetValue(),
                        this.right.GetValue(),
                        this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TSqlEmit.Instance.LegacyNotGt(
                            this.left.GetValue(),
                            this.right.GetValue(),
                            this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlLegacyNotGt, TSqlLegacyNotGt.Builder>
        {
            protected override TSqlLegacyNotGt CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlLegacyNotGt(ref location);
            }

            protected override TSqlLegacyNotGt CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlLegacyNotGt(text);
            }

            public override TSqlLegacyNotGt.Builder CreateBuilder(TSqlLegacyNotGt node)
            {
                return new TSqlLegacyNotGt.Builder(node);
            }
        }
        
        /// <summary>
        /// Created on the first Factory access and reused afterwards.
        /// </summary>
        private static TSqlLegacyNotGt.NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlLegacyNotGt, TSqlLegacyNotGt.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new TSqlLegacyNotGt.NodeFactory());
            }
        }

		[ExcludeFromCodeCoverage]
		protected override TSqlNotGreaterThan CopyNotGreaterThan(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) { 
			return this.Copy(left, right, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TSqlEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) { 
			return this.Copy(left, right, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TSqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) { 
			return this.Copy(left, right, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public TSqlLegacyNotGt Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var copy = TSqlEmit.Instance.CreateLegacyNotGt(
                left ?? this.Left,
                this.Operator,
                this.GreaterThan,
                right ?? this.Right);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return TSqlEmit.Instance.CreateLegacyNotGt(
                ctx.Apply(this.Left),
                ctx.Apply(this.Operator),
                ctx.Apply(this.GreaterThan),
                ctx.Apply(this.Right));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlLegacyNotGt>
        {
            public override long Key
            {
                get
                {
                    return TSqlLegacyNotGt.uniqueKey;
                }
            }
            protected override void WriteChildren(TSqlLegacyNotGt node, SerializerContext ctx){
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.GreaterThan);
                ctx.Write(node.Right);
            }

            protected override TSqlLegacyNotGt CreateObject(SerializerContext ctx){
                // Reads Left, Operator, GreaterThan and Right in write order. The trailing 0
                // selects the constructor that skips MemberValidation.
                return new TSqlLegacyNotGt(
				    (SqlExpr)ctx.Read(), 
				    (TSqlOperator)ctx.Read(),
                    (SqlOperator)ctx.Read(), 
				    (SqlExpr)ctx.Read(), 
				    0);
            }
        }
    }

}

#if !USE_MANUAL
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    public class SqlRlike : SqlCalculationOperation
    {
        [After("Left")]
        
        public readonly Zenletia.Common.AST.Option<SqlNotKeywordBase> Not;

        [After("Not")]
        
        		public
		SqlOperator Rlike
		{
			get
			{
				return this.Operator;
			}
		}

        protected internal override Precedence Precedence
        {
            get
            {
                return Precedence.RelationalAndTypeTesting;
            }
        }

        public const string NodeName = "Rlike";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlRlike(SqlExpr left, Zenletia.Common.AST.Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlExpr right): this(MemberValidation(left, @operator, right) ? left : null, not, @operator, right, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
        {
            var emptyMember = (left == null) ? "Left" : 
                              (@operator == null) ? "Operator" : 
                              (right == null) ? "Right" : 
                              default;
            if (emptyMember != default)
            {
                throw new System.ArgumentNullException(emptyMember, "SqlRlike must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRlike(SqlExpr left, Zenletia.Common.AST.Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlExpr right, System.Int32 __filler): base(left, @operator, right, 0)
        {
            this.Not = not;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlRlike(SqlExpr left, Zenletia.Common.AST.Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, not, @operator, right)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRlike(ref LocationInfo locationInfo, SqlExpr left, Zenletia.Common.AST.Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlExpr right): base(ref locationInfo, left, @operator, right)
        {
            this.Not = not;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRlike(ref LocationInfo locationInfo, System.Boolean isError): base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlRlike(Sequence<PlainAtom> text): base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlRlike(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRlike(PlainAtom node): base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.Rlike;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Left);
                case 1:
                    return Not.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Operator);
                case 3:
                    return slot.Fill(Right);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlRlike, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlRlike, Builder>
        {
            protected override SqlRlike CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRlike(ref location);
            }

            protected override SqlRlike CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRlike(text);
            }

            public override Builder CreateBuilder(SqlRlike node)
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlRlike>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            
            protected override void WriteChildren(SqlRlike node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                node.Not.Serialize(ctx);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            
            protected override SqlRlike CreateObject(SerializerContext ctx)
            {
                return new SqlRlike((SqlExpr)(object)ctx.Read(), Zenletia.Common.AST.Option<SqlNotKeywordBase>.Read(ctx), (SqlOperator)(object)ctx.Read(), (SqlExpr)(object)ctx.Read(), 0);
            }
        }

        const long uniqueKey = 639276723486143566L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlRlike>
        {
            public Builder(SqlRlike origin = null): base(origin)
            {
                if (origin != null)
                {
                    left.Value = origin.Left;
                    if(origin.Not.HasValue)
                    {
                        not.Value = origin.Not.Value;
                    }
                    right.Value = origin.Right;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.Rlike;
                }
            }

            private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> left;

            public SqlExpr Left
            {
                get
                {
                    return left.Value;
                }

                set
                {
                    left.SetValue(value ?? throw new System.ArgumentNullException("value", "Left value can't be null."), this);
                }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlExpr
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode: SqlExpr
            {
                left.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetLeftSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.left);
            }

            private Zenletia.Common.AST.BaseBuilder.Member<SqlNotKeywordBase> not;

            public SqlNotKeywordBase Not
            {
                get
                {
                    return not.Value;
                }

                set
                {
                    not.SetValue(value, this);
                }
            }

            public TBuilder GetNotBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlNotKeywordBase
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref not);
            }

            public void SetNotBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode: SqlNotKeywordBase
            {
                not.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlNotKeywordBase> GetNotSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.not);
            }

            private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> right;

            public SqlExpr Right
            {
                get
                {
                    return right.Value;
                }

                set
                {
                    right.SetValue(value ?? throw new System.ArgumentNullException("value", "Right value can't be null."), this);
                }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlExpr
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref right);
            }

            public void SetRightBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode: SqlExpr
            {
                right.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetRightSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.right);
            }

            
            protected override SqlRlike BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(left.GetValue(), (not.Builder?.Build() ?? not.Value) , right.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.Rlike(left.GetValue(), right.GetValue(), (not.Builder?.Build() ?? not.Value) , Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        
        protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, default, right, trackerTokenSource);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        
        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, default, right, trackerTokenSource);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        
        public SqlRlike Copy(SqlExpr left = null, System.Nullable<Zenletia.Common.AST.Option<SqlNotKeywordBase>> not = default, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateRlike(left ?? this.Left, not.HasValue ? not.Value : this.Not, this.Operator, right ?? this.Right);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateRlike(ctx.Apply(this.Left), ctx.Apply(this.Not), ctx.Apply(this.Operator), ctx.Apply(this.Right));
        }
    }
}
#endif

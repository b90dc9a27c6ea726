namespace Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.AST.Compound;
using System.ComponentModel.Composition;

public class SqlSimilarExpression : SqlCalculationOperation
{
    public const string NodeName = "SimilarExpression";
    [After(nameof(Left))]
    public readonly Option<SqlNotKeywordBase> Not;
    [After(nameof(Operator))]
    public readonly SqlKeyword To;
    [After(nameof(Right))]
    public readonly Option<SqlEscapeSpecifier> EscapeSpecifier;

    [After(nameof(Not))]
    public SqlOperator Similar => Operator;
    /// <summary>Gets precedence of operation represented by node.</summary>
    protected internal override Precedence Precedence => Precedence.RelationalAndTypeTesting;

    [ExcludeFromCodeCoverage]
    internal SqlSimilarExpression(SqlExpr left,Option<SqlNotKeywordBase> @not,SqlOperator @operator,SqlKeyword to,SqlExpr right,Option<SqlEscapeSpecifier> escapeSpecifier) : this((MemberValidation(left,@operator,to,right) ? left : null),@not,@operator,to,right,escapeSpecifier,0)
    {
    }

    [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left,SqlOperator @operator,SqlKeyword to,SqlExpr right)
                {
            var msg = left is null ? "Left" : @operator is null ? "Operator" : to is null ? "To" : right is null ? "Right" : null;
            if (msg != null) throw new ArgumentNullException(msg, "SqlSimilarExpression must not contain null members.");
            return true;
            }

    [ExcludeFromCodeCoverage]
    protected SqlSimilarExpression(SqlExpr left,Option<SqlNotKeywordBase> @not,SqlOperator @operator,SqlKeyword to,SqlExpr right,Option<SqlEscapeSpecifier> escapeSpecifier,int __filler) : base(left, @operator, right, 0)
    {
        Not = @not;
        To = to;
        EscapeSpecifier = escapeSpecifier;
    }

    [ExcludeFromCodeCoverage]
    internal SqlSimilarExpression(SqlExpr left,Option<SqlNotKeywordBase> @not,SqlOperator @operator,SqlKeyword to,SqlExpr right,Option<SqlEscapeSpecifier> escapeSpecifier,ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(left,@operator,to,right) ? left : null),@not,@operator,to,right,escapeSpecifier)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlSimilarExpression(ref LocationInfo locationInfo,SqlExpr left,Option<SqlNotKeywordBase> @not,SqlOperator @operator,SqlKeyword to,SqlExpr right,Option<SqlEscapeSpecifier> escapeSpecifier) : base(ref locationInfo, left, @operator, right)
    {
        Not = @not;
        To = to;
        EscapeSpecifier = escapeSpecifier;
    }

    [ExcludeFromCodeCoverage]
    protected SqlSimilarExpression(ref LocationInfo locationInfo,bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlSimilarExpression(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlSimilarExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlSimilarExpression(PlainAtom node) : base(node)
    {
    }

    private static NodeFactory factory;
    private const long uniqueKey = 639276723486146506L;

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.SimilarExpression;
    
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Left);
            case 1: return Not.Fill(ref slot);
            case 2: return slot.Fill(Operator);
            case 3: return slot.Fill(To);
            case 4: return slot.Fill(Right);
            case 5: return EscapeSpecifier.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SqlSimilarExpression, Builder>
    {
        protected override SqlSimilarExpression CreateErrorNode(ref LocationInfo location) => new (ref location);
        protected override SqlSimilarExpression CreateErrorNode(Sequence<PlainAtom> text) => new (text);
        public override Builder CreateBuilder(SqlSimilarExpression node) => new (node);
    }

    /// <summary>
    ///  Gets the number of slots.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
#if DEBUG
    {
        get
        {
            return 6;
        }
    }
#else
    => 6;
#endif

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlSimilarExpression>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SqlSimilarExpression node, SerializerContext ctx)
        {
            ctx.Write(node.Left);
            node.Not.Serialize(ctx);
            ctx.Write(node.Operator);
            ctx.Write(node.To);
            ctx.Write(node.Right);
            node.EscapeSpecifier.Serialize(ctx);
        }
        protected override SqlSimilarExpression CreateObject(SerializerContext ctx) => new(
(SqlExpr)ctx.Read(), 
Zenletia.Common.AST.Option<SqlNotKeywordBase>.Read(ctx), 
(SqlOperator)ctx.Read(), 
(SqlKeyword)ctx.Read(), 
(SqlExpr)ctx.Read(), 
Zenletia.Common.AST.Option<SqlEscapeSpecifier>.Read(ctx), 0);
    }

    [ExcludeFromCodeCoverage]
    protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left,SqlExpr right,ICopyTrackerTokenSource trackerTokenSource)
    {
        var copy = Copy(left, right: right, trackerTokenSource: trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left,SqlExpr right,ICopyTrackerTokenSource trackerTokenSource)
    {
        var copy = Copy(left, right: right, trackerTokenSource: trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    public SqlSimilarExpression Copy(SqlExpr left = null,Option<SqlNotKeywordBase>? @not = default,SqlExpr right = null,Option<SqlEscapeSpecifier>? escapeSpecifier = default,ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = SqlEmit.Instance.CreateSimilarExpression(left ?? Left, @not.HasValue ? @not.Value : Not, Operator, To, right ?? Right, escapeSpecifier.HasValue ? escapeSpecifier.Value : EscapeSpecifier);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SqlEmit.Instance.CreateSimilarExpression(ctx.Apply<SqlExpr>(Left), ctx.Apply<SqlNotKeywordBase>(Not), ctx.Apply<SqlOperator>(Operator), ctx.Apply<SqlKeyword>(To), ctx.Apply<SqlExpr>(Right), ctx.Apply<SqlEscapeSpecifier>(EscapeSpecifier));
    }

    public new static Factory<SqlSimilarExpression, Builder> Factory
    {
        [ExcludeFromCodeCoverage]
        get
        {
            return factory ??= new ();
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlSimilarExpression>
    {

        private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> left;
        private Zenletia.Common.AST.BaseBuilder.Member<SqlNotKeywordBase> @not;
        private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> right;
        private Zenletia.Common.AST.BaseBuilder.Member<SqlEscapeSpecifier> escapeSpecifier;

        public override int TypeId => SqlConstants.SimilarExpression;

        public Builder(SqlSimilarExpression origin = null) : base(origin)
        {
            if (origin is not null)
            {
                
                {
                    this.left.Value = origin.Left;
                }

                
                {
                    if(origin.Not.HasValue) @not.Value = origin.Not.Value;
                }

                
                {
                    this.right.Value = origin.Right;
                }

                
                {
                    if(origin.EscapeSpecifier.HasValue) escapeSpecifier.Value = origin.EscapeSpecifier.Value;
                }
            }
        }


        #region [Left]
        public SqlExpr Left
            { get => left.Value; set => left.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Left value can't be null."), this); }

        public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref left);
        
        public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => left.SetBuilder(builder, this);
        public MemberProxy<SqlExpr> GetLeftSlot() => CreateMemberProxy(this, static b => ref b.left);
        #endregion
        #region [Not]

        public SqlNotKeywordBase Not
            { get => @not.Value; set => @not.SetValue(value, this); }

        public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNotKeywordBase where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref @not);
        
        public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase => @not.SetBuilder(builder, this);
        public MemberProxy<SqlNotKeywordBase> GetNotSlot() => CreateMemberProxy(this, static b => ref b.@not);
        #endregion
        #region [Right]
        public SqlExpr Right
            { get => right.Value; set => right.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Right value can't be null."), this); }

        public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref right);
        
        public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => right.SetBuilder(builder, this);
        public MemberProxy<SqlExpr> GetRightSlot() => CreateMemberProxy(this, static b => ref b.right);
        #endregion
        #region [EscapeSpecifier]

        public SqlEscapeSpecifier EscapeSpecifier
            { get => escapeSpecifier.Value; set => escapeSpecifier.SetValue(value, this); }

        public TBuilder GetEscapeSpecifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlEscapeSpecifier where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref escapeSpecifier);
        
        public void SetEscapeSpecifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlEscapeSpecifier => escapeSpecifier.SetBuilder(builder, this);
        public MemberProxy<SqlEscapeSpecifier> GetEscapeSpecifierSlot() => CreateMemberProxy(this, static b => ref b.escapeSpecifier);
        #endregion

        protected override SqlSimilarExpression BuildImpl() 
        { 
            if (Origin is not null)
            {
                return Origin.Copy(left.GetValue(), Zenletia.Common.AST.Option.New<SqlNotKeywordBase>((@not.Builder as IBuilder<SqlNotKeywordBase>)?.Build() ?? @not.Value), right.GetValue(), Zenletia.Common.AST.Option.New<SqlEscapeSpecifier>((escapeSpecifier.Builder as IBuilder<SqlEscapeSpecifier>)?.Build() ?? escapeSpecifier.Value),CopyTrackerToken);
            }
            try
            {
                return SqlEmit.Instance.SimilarExpression(left.GetValue(), right.GetValue(), ((IBuilder<SqlNotKeywordBase>)@not.Builder)?.Build() ?? @not.Value, ((IBuilder<SqlEscapeSpecifier>)escapeSpecifier.Builder)?.Build() ?? escapeSpecifier.Value, Comments);
            }
            catch (System.ArgumentNullException ex) { throw GetMissingMemberException(ex); }
        } 
    }
}

using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

using TdsSql = Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Script.Ast
{
  public class TdsTPumpNullIf : TdsStat, ITPump
  {

    public readonly TdsKeyword NullIf;
    public readonly TdsExpr Condition;
    public const string NodeName = "TPumpNullIf";

    #region Node Building
    [ExcludeFromCodeCoverage]
    internal TdsTPumpNullIf(TdsKeyword nullIf, TdsExpr condition)
      : this(MemberValidation(nullIf, condition)
        ? nullIf
        : null,condition,
      0)
    {
    }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TdsKeyword nullIf, TdsExpr condition)
    {
      var invalidMember = nullIf == null ? "NullIf" : condition == null ? "Condition" : null;
      if (invalidMember != null)
      {
        throw new ArgumentNullException(invalidMember, "TdsTPumpNullIf must not contain null members.");
      }
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected TdsTPumpNullIf(
    TdsKeyword nullIf, TdsExpr condition, int __filler)
      : base(0)
    {
      this.NullIf = nullIf;
      this.Condition = condition;
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpNullIf(TdsKeyword nullIf, TdsExpr condition, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(nullIf, condition)
        ? nullIf
        : null,condition)
    {
    }
    [ExcludeFromCodeCoverage]
    protected TdsTPumpNullIf(ref LocationInfo locationInfo,
    TdsKeyword nullIf, TdsExpr condition)
      : base(ref locationInfo)
    {
      this.NullIf = nullIf;
      this.Condition = condition;
    }
    [ExcludeFromCodeCoverage]
    protected TdsTPumpNullIf(ref LocationInfo locationInfo, bool isError) 
      : base(ref locationInfo,isError)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal TdsTPumpNullIf(Sequence<PlainAtom> text)
      : base(text)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal TdsTPumpNullIf(ref LocationInfo locationInfo)
      : base(ref locationInfo,isError : true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected TdsTPumpNullIf(PlainAtom node)
      :base(node)
    {
    }
    #endregion
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return TdsConstants.TPumpNullIf; }
    }
    #region Slots
    [ExcludeFromCodeCoverage]
    protected override int  GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
      {
        return slot.Fill(NullIf);
      }
      if (index == 1)
      {
        return slot.Fill((ICompound)Condition);
      }
      throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }
    #endregion
    #region Factory
    
    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static new Factory<TdsTPumpNullIf, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdsTPumpNullIf, TdsTPumpNullIf.Builder>
    {
      
      protected override TdsTPumpNullIf CreateErrorNode(ref LocationInfo location)
      {
        return new TdsTPumpNullIf(ref location);
      }
      protected override TdsTPumpNullIf CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsTPumpNullIf(text);
      }
      public override Builder CreateBuilder(TdsTPumpNullIf node)
      {
        return new Builder(node);
      }
    }
    #endregion
    [ExcludeFromCodeCoverage]
    public TdsTPumpNullIf Copy(TdsExpr condition = null,ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var ret = TdsEmit.Instance.CreateTPumpNullIf(NullIf,condition ?? Condition);
      TrackCopy(ret, trackerTokenSource);
      return ret;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdsEmit.Instance.CreateTPumpNullIf(
          ctx.Apply<TdsKeyword>(NullIf),
          ctx.Apply<TdsExpr>(Condition));
    }
    #region Serialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsTPumpNullIf>
    {
      const long uniqueKey = 639276723739491412L;
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(TdsTPumpNullIf node, SerializerContext ctx)
      {
        ctx.Write(node.NullIf);
        ctx.Write(node.Condition);
      }

      protected override TdsTPumpNullIf CreateObject(SerializerContext ctx)
      {
        var node = new TdsTPumpNullIf((TdsKeyword)ctx.Read(),(TdsExpr)ctx.Read(),0);
        return node;
      }
    }
    #endregion

    #region Builder
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdsTPumpNullIf>
    {
      Member<TdsExpr> condition;
      public Builder(TdsTPumpNullIf origin = null)
          : base(origin)
      {
        
          if (origin != null)
          {
          
          this.condition.Value = origin.Condition;
          }

      }
      public override int TypeId
      {
        get
        {
          return TdsConstants.TPumpNullIf;
        }
      }
      public TdsExpr Condition
      {
        get
        {
        return this.condition.Value;
        }
        set
        {
          if (value == null)
              throw new ArgumentNullException("value", "Condition value can't be null.");
          this.condition.SetValue(value,this);
        }
      }
      public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : TdsExpr
          where TBuilder : BaseBuilder , IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.condition);
      }
      
      public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : TdsExpr
      {
        this.condition.SetBuilder(builder,this);
      }
      
      public MemberProxy<TdsExpr> GetConditionSlot()
      {
        return CreateMemberProxy(this, (b)=>ref b.condition);
      }
      
      protected override TdsTPumpNullIf BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(this.condition.GetValue(),this.CopyTrackerToken);
        }
        else
        {
          try
          {
            return TdsEmit.Instance.TPumpNullIf(this.condition.GetValue(),this.Comments);
          }
          catch (ArgumentNullException exc)
          {
            throw this.GetMissingMemberException(exc);
          }
        }
      }
    }
    #endregion
  }
}

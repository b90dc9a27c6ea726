using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
  [ExcludeFromCodeCoverage]
  public class TdAddRangeExpression: SqlCompound
  {
    #region Members
    public readonly SqlKeyword Add;
    public readonly TdRangeExpression RangeExpression;
    public const string NodeName = "AddRangeExpression";
    private static readonly Nil InitToken;
    static TdAddRangeExpression.NodeFactory factory;
    private const long uniqueKey = 639276723623385861L;
    #endregion

    #region Constructors
  
    [ExcludeFromCodeCoverage]
    internal TdAddRangeExpression(SqlKeyword add, TdRangeExpression rangeExpression)
      : this(MemberValidation(add, rangeExpression) ? add : null, rangeExpression, 0) 
    {
    }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword add, TdRangeExpression rangeExpression)
    {
      if (add == null) throw new System.ArgumentNullException("Add", "TdAddRangeExpression must not contain null members.");
      if (rangeExpression == null) throw new System.ArgumentNullException("RangeExpression", "TdAddRangeExpression must not contain null members.");

      return true;
    }

    [ExcludeFromCodeCoverage]
    protected TdAddRangeExpression(SqlKeyword add, TdRangeExpression rangeExpression, int __filler):
      base(0)

    {
      var _discard = TdAddRangeExpression.InitToken;
      Add = add;
      RangeExpression = rangeExpression;
    }
    [ExcludeFromCodeCoverage]
    internal TdAddRangeExpression(SqlKeyword add, TdRangeExpression rangeExpression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(add, rangeExpression) ? add : null, rangeExpression)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdAddRangeExpression(ref LocationInfo locationInfo, SqlKeyword add, TdRangeExpression rangeExpression)
      : base(ref locationInfo, false){
      var _discard = TdAddRangeExpression.InitToken;
      Add = add;
      RangeExpression = rangeExpression;
    }

    [ExcludeFromCodeCoverage]
    protected TdAddRangeExpression(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      var _discard = TdAddRangeExpression.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdAddRangeExpression(Sequence<PlainAtom> text)
      : base(text){
      var _discard = TdAddRangeExpression.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdAddRangeExpression(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      var _discard = TdAddRangeExpression.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdAddRangeExpression(PlainAtom node)
      : base(node) 
    { 
      var _discard = TdAddRangeExpression.InitToken;
    }

    static TdAddRangeExpression()
    {
      InitToken = TdLanguageServices.InitToken;
    }

    #endregion

    #region Properties

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return TdConstants.AddRangeExpression; }
    }
    #endregion

    #region Methods

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
      case 0: return slot.Fill(Add);
      case 1: return slot.Fill(RangeExpression);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<TdAddRangeExpression, Builder> Factory
    {
      get { return TdAddRangeExpression.factory ?? (TdAddRangeExpression.factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public TdAddRangeExpression Copy(
      TdRangeExpression rangeExpression = null , 
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var node = TdEmit.Instance.CreateAddRangeExpression(
        Add,
         rangeExpression ?? RangeExpression);
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdEmit.Instance.CreateAddRangeExpression(ctx.Apply(Add), ctx.Apply(RangeExpression));
    }

    #if !NOLANGUAGESERVICESINTERFACE
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return TdLanguageServices.Instance; }
    }

    #endif 

    #endregion

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdAddRangeExpression, Builder>
    {
      protected override TdAddRangeExpression CreateErrorNode(ref LocationInfo location)
      {
        return new TdAddRangeExpression(ref location);
      }

      protected override TdAddRangeExpression CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdAddRangeExpression(text);
      }

      public override Builder CreateBuilder(TdAddRangeExpression node)
      {
        return new Builder(node);
      }
    }

    #region WriteChildren
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdAddRangeExpression>
    {
      public override long Key
      {
        get { return TdAddRangeExpression.uniqueKey; }
      }
      
      protected override void WriteChildren(TdAddRangeExpression node, SerializerContext ctx)
      {
        ctx.Write(node.Add);
        ctx.Write(node.RangeExpression);
      }
      
      protected override TdAddRangeExpression CreateObject(SerializerContext ctx)
      {
        return new TdAddRangeExpression((SqlKeyword)ctx.Read(), (TdRangeExpression)ctx.Read(), 0);
      }
    }
    #endregion
    
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<TdAddRangeExpression>
    {
      #region Members
      private Member<TdRangeExpression> rangeExpression;
      private static MemberAccessor<TdRangeExpression, Builder> rangeExpressionAccessor;
      #endregion

      #region Constructors
      public Builder(TdAddRangeExpression origin = null): base(origin)
      {
        if (origin != null)
        {
          rangeExpression.Value = origin.RangeExpression;
        }
      }

      #endregion

      #region Properties
      public override int TypeId
      {
        get { return TdConstants.AddRangeExpression; }
      }
    
      public TdRangeExpression RangeExpression
      {
        get { return rangeExpression.Value; }
        set { this.rangeExpression.SetValue(value ?? throw new System.ArgumentNullException("value", "RangeExpression value can't be null."), this);  }
      }

      public TBuilder GetRangeExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode: TdRangeExpression
        where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.rangeExpression);
      }
      
      public void SetRangeExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdRangeExpression
      {
        this.rangeExpression.SetBuilder(builder, this);
      }
      
      public MemberProxy<TdRangeExpression> GetRangeExpressionSlot()
      {
        return CreateMemberProxy(this, Builder.rangeExpressionAccessor ?? (Builder.rangeExpressionAccessor = new MemberAccessor<TdRangeExpression, Builder>(b => ref b.rangeExpression)));
      }
      #endregion

      #region Methods
      protected override TdAddRangeExpression BuildImpl()
      {
        if (Origin != null) 
          return Origin.Copy(rangeExpression.GetValue(), 
                             CopyTrackerToken);
      
        try { 
          var res = TdEmit.Instance.AddRangeExpression(rangeExpression.GetValue(), Comments);
          return res;
        }
        catch (System.ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
      #endregion
    }
  }
}

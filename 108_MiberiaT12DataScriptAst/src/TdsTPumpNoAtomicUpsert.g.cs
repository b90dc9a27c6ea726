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
  public class TdsTPumpNoAtomicUpsert : TdsCompound, ITPump
  {

    public readonly TdsKeyword NoAtomicUpsert;
    public const string NodeName = "TPumpNoAtomicUpsert";

    #region Node Building
    [ExcludeFromCodeCoverage]
    internal TdsTPumpNoAtomicUpsert(TdsKeyword noAtomicUpsert)
      : this(MemberValidation(noAtomicUpsert)
        ? noAtomicUpsert
        : null,
      0)
    {
    }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TdsKeyword noAtomicUpsert)
    {
      var invalidMember = noAtomicUpsert == null ? "NoAtomicUpsert" : null;
      if (invalidMember != null)
      {
        throw new ArgumentNullException(invalidMember, "TdsTPumpNoAtomicUpsert must not contain null members.");
      }
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected TdsTPumpNoAtomicUpsert(
    TdsKeyword noAtomicUpsert, int __filler)
      : base(0)
    {
      this.NoAtomicUpsert = noAtomicUpsert;
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpNoAtomicUpsert(TdsKeyword noAtomicUpsert, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(noAtomicUpsert)
        ? noAtomicUpsert
        : null)
    {
    }
    [ExcludeFromCodeCoverage]
    protected TdsTPumpNoAtomicUpsert(ref LocationInfo locationInfo,
    TdsKeyword noAtomicUpsert)
      : base(ref locationInfo)
    {
      this.NoAtomicUpsert = noAtomicUpsert;
    }
    [ExcludeFromCodeCoverage]
    protected TdsTPumpNoAtomicUpsert(ref LocationInfo locationInfo, bool isError) 
      : base(ref locationInfo,isError)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal TdsTPumpNoAtomicUpsert(Sequence<PlainAtom> text)
      : base(text)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal TdsTPumpNoAtomicUpsert(ref LocationInfo locationInfo)
      : base(ref locationInfo,isError : true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected TdsTPumpNoAtomicUpsert(PlainAtom node)
      :base(node)
    {
    }
    #endregion
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return TdsConstants.TPumpNoAtomicUpsert; }
    }
    #region Slots
    [ExcludeFromCodeCoverage]
    protected override int  GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
      {
        return slot.Fill(NoAtomicUpsert);
      }
      throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 1; }
    }
    #endregion
    #region Factory
    
    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static new Factory<TdsTPumpNoAtomicUpsert, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdsTPumpNoAtomicUpsert, TdsTPumpNoAtomicUpsert.Builder>
    {
      
      protected override TdsTPumpNoAtomicUpsert CreateErrorNode(ref LocationInfo location)
      {
        return new TdsTPumpNoAtomicUpsert(ref location);
      }
      protected override TdsTPumpNoAtomicUpsert CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsTPumpNoAtomicUpsert(text);
      }
      public override Builder CreateBuilder(TdsTPumpNoAtomicUpsert node)
      {
        return new Builder(node);
      }
    }
    #endregion
    [ExcludeFromCodeCoverage]
    public TdsTPumpNoAtomicUpsert Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var ret = TdsEmit.Instance.CreateTPumpNoAtomicUpsert(NoAtomicUpsert);
      TrackCopy(ret, trackerTokenSource);
      return ret;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdsEmit.Instance.CreateTPumpNoAtomicUpsert(
          ctx.Apply<TdsKeyword>(NoAtomicUpsert));
    }
    #region Serialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsTPumpNoAtomicUpsert>
    {
      const long uniqueKey = 639276723739487565L;
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(TdsTPumpNoAtomicUpsert node, SerializerContext ctx)
      {
        ctx.Write(node.NoAtomicUpsert);
      }

      protected override TdsTPumpNoAtomicUpsert CreateObject(SerializerContext ctx)
      {
        var node = new TdsTPumpNoAtomicUpsert((TdsKeyword)ctx.Read(),0);
        return node;
      }
    }
    #endregion

    #region Builder
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdsTPumpNoAtomicUpsert>
    {
      
      public Builder(TdsTPumpNoAtomicUpsert origin = null)
          : base(origin)
      {


      }
      public override int TypeId
      {
        get
        {
          return TdsConstants.TPumpNoAtomicUpsert;
        }
      }
      
      protected override TdsTPumpNoAtomicUpsert BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(this.CopyTrackerToken);
        }
        else
        {
          try
          {
            return TdsEmit.Instance.TPumpNoAtomicUpsert(this.Comments);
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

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
  public class TdsTPumpNoMonitor : TdsCompound, ITPump
  {

    public readonly TdsKeyword NoMonitor;
    public const string NodeName = "TPumpNoMonitor";

    #region Node Building
    [ExcludeFromCodeCoverage]
    internal TdsTPumpNoMonitor(TdsKeyword noMonitor)
      : this(MemberValidation(noMonitor)
        ? noMonitor
        : null,
      0)
    {
    }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TdsKeyword noMonitor)
    {
      var invalidMember = noMonitor == null ? "NoMonitor" : null;
      if (invalidMember != null)
      {
        throw new ArgumentNullException(invalidMember, "TdsTPumpNoMonitor must not contain null members.");
      }
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected TdsTPumpNoMonitor(
    TdsKeyword noMonitor, int __filler)
      : base(0)
    {
      this.NoMonitor = noMonitor;
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpNoMonitor(TdsKeyword noMonitor, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(noMonitor)
        ? noMonitor
        : null)
    {
    }
    [ExcludeFromCodeCoverage]
    protected TdsTPumpNoMonitor(ref LocationInfo locationInfo,
    TdsKeyword noMonitor)
      : base(ref locationInfo)
    {
      this.NoMonitor = noMonitor;
    }
    [ExcludeFromCodeCoverage]
    protected TdsTPumpNoMonitor(ref LocationInfo locationInfo, bool isError) 
      : base(ref locationInfo,isError)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal TdsTPumpNoMonitor(Sequence<PlainAtom> text)
      : base(text)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal TdsTPumpNoMonitor(ref LocationInfo locationInfo)
      : base(ref locationInfo,isError : true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected TdsTPumpNoMonitor(PlainAtom node)
      :base(node)
    {
    }
    #endregion
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return TdsConstants.TPumpNoMonitor; }
    }
    #region Slots
    [ExcludeFromCodeCoverage]
    protected override int  GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
      {
        return slot.Fill(NoMonitor);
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
    public static new Factory<TdsTPumpNoMonitor, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdsTPumpNoMonitor, TdsTPumpNoMonitor.Builder>
    {
      
      protected override TdsTPumpNoMonitor CreateErrorNode(ref LocationInfo location)
      {
        return new TdsTPumpNoMonitor(ref location);
      }
      protected override TdsTPumpNoMonitor CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsTPumpNoMonitor(text);
      }
      public override Builder CreateBuilder(TdsTPumpNoMonitor node)
      {
        return new Builder(node);
      }
    }
    #endregion
    [ExcludeFromCodeCoverage]
    public TdsTPumpNoMonitor Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var ret = TdsEmit.Instance.CreateTPumpNoMonitor(NoMonitor);
      TrackCopy(ret, trackerTokenSource);
      return ret;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdsEmit.Instance.CreateTPumpNoMonitor(
          ctx.Apply<TdsKeyword>(NoMonitor));
    }
    #region Serialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsTPumpNoMonitor>
    {
      const long uniqueKey = 639276723739489247L;
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(TdsTPumpNoMonitor node, SerializerContext ctx)
      {
        ctx.Write(node.NoMonitor);
      }

      protected override TdsTPumpNoMonitor CreateObject(SerializerContext ctx)
      {
        var node = new TdsTPumpNoMonitor((TdsKeyword)ctx.Read(),0);
        return node;
      }
    }
    #endregion

    #region Builder
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdsTPumpNoMonitor>
    {
      
      public Builder(TdsTPumpNoMonitor origin = null)
          : base(origin)
      {


      }
      public override int TypeId
      {
        get
        {
          return TdsConstants.TPumpNoMonitor;
        }
      }
      
      protected override TdsTPumpNoMonitor BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(this.CopyTrackerToken);
        }
        else
        {
          try
          {
            return TdsEmit.Instance.TPumpNoMonitor(this.Comments);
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

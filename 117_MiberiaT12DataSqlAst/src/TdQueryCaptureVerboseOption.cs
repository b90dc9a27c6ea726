/*
 * Models a query-capture WITH option whose single child is the TdKeyword Verbose. The internal
 * constructors check for null through MemberValidation, and the protected ones store the keyword
 * directly. The error, text and atom constructors leave Verbose null. Slot access exposes the
 * keyword at index 0. Copy and Replace emit a new node through TdEmit.Instance, and the Serializer
 * writes and reads the keyword. The Builder keeps no member of its own: it copies Origin when
 * there is one and otherwise passes the builder's Comments to TdEmit.
 */
namespace Miberia.T12Data.Sql.Ast
{
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using Miberia.AnsiSql.AST;
  using SnowFlake.Common.Script.Ast;
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.ComponentModel.Composition;
  using System.Linq;
  

  
  public class TdQueryCaptureVerboseOption : TdQueryCaptureWithOption
  {
    public readonly TdKeyword Verbose;

    
    [ExcludeFromCodeCoverage]
    internal TdQueryCaptureVerboseOption(TdKeyword verbose)
        : this(MemberValidation(verbose)?verbose:null,0)
    {
    }
    
    /// <summary>
    /// Throws ArgumentNullException naming "Verbose" when the keyword is null. Otherwise it returns
    /// true, which lets the constructor initializer pass the keyword through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdKeyword verbose)
    {
    var nullVerbose = verbose == null ? nameof(Verbose) : null;
      var args = new []{nullVerbose}.Where(arg => arg != null).ToList();
      if (args.Any())
      {
        throw new System.ArgumentNullException(args.First(), $"{nameof(TdQueryCaptureVerboseOption)} must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// The filler int only separates this overload from the validating internal one. The Serializer
    /// uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdQueryCaptureVerboseOption(TdKeyword verbose, int __filler) : base(0)
    {
      this.Verbose = verbose;


    }
    
    [ExcludeFromCodeCoverage]
    internal TdQueryCaptureVerboseOption(TdKeyword verbose, ref LocationInfo locationInfo)
        : this(ref locationInfo , MemberValidation(verbose)?verbose:null)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected TdQueryCaptureVerboseOption(ref LocationInfo locationInfo, TdKeyword verbose) : base(ref locationInfo, false)
    {
      this.Verbose = verbose;


    }
    
    /// <summary>
    /// The error form leaves Verbose unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdQueryCaptureVerboseOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {

    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdQueryCaptureVerboseOption(Sequence<PlainAtom> text) : base(text)
    {

    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdQueryCaptureVerboseOption(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {

    }

    [ExcludeFromCodeCoverage]
    protected TdQueryCaptureVerboseOption(PlainAtom node) : base(node)
    {

    }

    
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return TdConstants.QueryCaptureVerboseOption;
      }
    }
    
    /// <summary>
    /// Index 0 is the only slot, consistent with SlotCount returning 1. Any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
        return slot.Fill(Verbose);
      throw new System.ArgumentException("Index out of bounds");
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 1; }
    }

    /// <summary>
    /// Created on first read and cached in the static factory field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdQueryCaptureVerboseOption, TdQueryCaptureVerboseOption.Builder> Factory
    {
      get { return factory ?? (factory = new TdQueryCaptureVerboseOption.NodeFactory()); }
    }

    
    /// <summary>
    /// The same Verbose keyword reference is handed to TdEmit for the new node. TrackCopy then
    /// links the result to the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new TdQueryCaptureVerboseOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = TdEmit.Instance.CreateQueryCaptureVerboseOption(Verbose);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }



    
    /// <summary>
    /// Applies the replacer context to Verbose and wraps the result in a new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdEmit.Instance.CreateQueryCaptureVerboseOption(ctx.Apply(this.Verbose));
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdQueryCaptureVerboseOption, TdQueryCaptureVerboseOption.Builder>
    {
      protected override TdQueryCaptureVerboseOption CreateErrorNode(ref LocationInfo location)
      {
        return new TdQueryCaptureVerboseOption(ref location); 
      }

      protected override TdQueryCaptureVerboseOption CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdQueryCaptureVerboseOption(text); 
      }

      public override Builder CreateBuilder(TdQueryCaptureVerboseOption node)
      {
        return new TdQueryCaptureVerboseOption.Builder(node);
      }


    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdQueryCaptureVerboseOption>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(TdQueryCaptureVerboseOption node, SerializerContext ctx)
      {
        ctx.Write(node.Verbose); 
      }
      
      /// <summary>
      /// Reads the single keyword written by WriteChildren and uses the filler constructor, so no
      /// null check runs.
      /// </summary>
      protected override TdQueryCaptureVerboseOption CreateObject(SerializerContext ctx)
      {
        return new TdQueryCaptureVerboseOption((TdKeyword)ctx.Read(), 0); 
      }

    }
    
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdQueryCaptureVerboseOption>
    {

      public Builder(TdQueryCaptureVerboseOption origin = null) : base(origin)
      {
      }
      
      public override int TypeId
      {
        get { return TdConstants.QueryCaptureVerboseOption; }
      }
      
      /// <summary>
      /// When the builder started from a node, the result is that node's Copy with the builder's
      /// CopyTrackerToken, so it keeps the original Verbose keyword.
      /// </summary>
      protected override TdQueryCaptureVerboseOption BuildImpl()
      {
        if (Origin != null)
        {
          return this.Origin.Copy(CopyTrackerToken);
        }
        try
        {
          // Without an origin, only Comments is passed. Any ArgumentNullException is rethrown as
          // the exception GetMissingMemberException returns.
          return TdEmit.Instance.QueryCaptureVerboseOption(Comments);
        }
        catch (System.ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }


    public const string NodeName = "QueryCaptureVerboseOption";
    
    private static TdQueryCaptureVerboseOption.NodeFactory factory;

    private const long uniqueKey = 639276723623777792L;
  }
}

/*
 * Models a query-capture WITH option whose single child is a TdLoggingDetailedStatsUsageOption.
 * The internal constructors run MemberValidation inside their constructor initializer, so a null
 * child throws before any base constructor runs. The protected constructors only store the value,
 * and Serializer.CreateObject reaches one of them through the int-filler overload without that
 * check. Tree walkers read the child through AstType, SlotCount and GetSlot. Copy and Replace
 * build a fresh node through TdEmit.Instance. The Builder holds either a value or a nested builder
 * for the child and asks TdEmit for the node on Build.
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
  

  
  public class TdQueryCaptureDetailedStatUsageOption : TdQueryCaptureWithOption
  {
    public readonly TdLoggingDetailedStatsUsageOption DetailedStatUsage;

    
    [ExcludeFromCodeCoverage]
    internal TdQueryCaptureDetailedStatUsageOption(TdLoggingDetailedStatsUsageOption detailedStatUsage)
        : this(MemberValidation(detailedStatUsage)?detailedStatUsage:null,0)
    {
    }
    
    /// <summary>
    /// Builds a list holding the name of each null member and throws ArgumentNullException for the
    /// first entry. With one member, the list is empty or holds "DetailedStatUsage". The method
    /// returns true so it can sit in the constructor initializer's conditional expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdLoggingDetailedStatsUsageOption detailedStatUsage)
    {
    var nullDetailedStatUsage = detailedStatUsage == null ? nameof(DetailedStatUsage) : null;
      var args = new []{nullDetailedStatUsage}.Where(arg => arg != null).ToList();
      if (args.Any())
      {
        throw new System.ArgumentNullException(args.First(), $"{nameof(TdQueryCaptureDetailedStatUsageOption)} must not contain null members.");
      }
      return true;
    }
    
    [ExcludeFromCodeCoverage]
    protected TdQueryCaptureDetailedStatUsageOption(TdLoggingDetailedStatsUsageOption detailedStatUsage, int __filler) : base(0)
    {
      this.DetailedStatUsage = detailedStatUsage;


    }
    
    [ExcludeFromCodeCoverage]
    internal TdQueryCaptureDetailedStatUsageOption(TdLoggingDetailedStatsUsageOption detailedStatUsage, ref LocationInfo locationInfo)
        : this(ref locationInfo , MemberValidation(detailedStatUsage)?detailedStatUsage:null)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected TdQueryCaptureDetailedStatUsageOption(ref LocationInfo locationInfo, TdLoggingDetailedStatsUsageOption detailedStatUsage) : base(ref locationInfo, false)
    {
      this.DetailedStatUsage = detailedStatUsage;


    }
    
    /// <summary>
    /// Error-node form: DetailedStatUsage is never assigned and stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdQueryCaptureDetailedStatUsageOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {

    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdQueryCaptureDetailedStatUsageOption(Sequence<PlainAtom> text) : base(text)
    {

    }
    
    /// <summary>
    /// Used by NodeFactory.CreateErrorNode(ref LocationInfo). Passing true marks the node as an
    /// error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdQueryCaptureDetailedStatUsageOption(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {

    }

    [ExcludeFromCodeCoverage]
    protected TdQueryCaptureDetailedStatUsageOption(PlainAtom node) : base(node)
    {

    }

    
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return TdConstants.QueryCaptureDetailedStatUsageOption;
      }
    }
    
    /// <summary>
    /// Index 0 is the only valid slot, which matches SlotCount of 1. Any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
        return slot.Fill(DetailedStatUsage);
      throw new System.ArgumentException("Index out of bounds");
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 1; }
    }

    /// <summary>
    /// The NodeFactory is created on first access and kept in the static factory field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdQueryCaptureDetailedStatUsageOption, TdQueryCaptureDetailedStatUsageOption.Builder> Factory
    {
      get { return factory ?? (factory = new TdQueryCaptureDetailedStatUsageOption.NodeFactory()); }
    }

    
    /// <summary>
    /// detailed is passed down to DetailedStatUsage.Copy with the same token source, so the child's
    /// copy is also tracked. TrackCopy then records this copy against the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new TdQueryCaptureDetailedStatUsageOption Copy(bool? detailed = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = TdEmit.Instance.CreateQueryCaptureDetailedStatUsageOption(DetailedStatUsage.Copy(detailed, trackerTokenSource));
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }



    
    /// <summary>
    /// The replacer context is applied to the one child before a new node is emitted around the
    /// result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdEmit.Instance.CreateQueryCaptureDetailedStatUsageOption(ctx.Apply(this.DetailedStatUsage));
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdQueryCaptureDetailedStatUsageOption, TdQueryCaptureDetailedStatUsageOption.Builder>
    {
      protected override TdQueryCaptureDetailedStatUsageOption CreateErrorNode(ref LocationInfo location)
      {
        return new TdQueryCaptureDetailedStatUsageOption(ref location); 
      }

      protected override TdQueryCaptureDetailedStatUsageOption CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdQueryCaptureDetailedStatUsageOption(text); 
      }

      public override Builder CreateBuilder(TdQueryCaptureDetailedStatUsageOption node)
      {
        return new TdQueryCaptureDetailedStatUsageOption.Builder(node);
      }


    }

    /// <summary>
    /// Exported as an ISerializerDelegate. Key returns uniqueKey to tag this node type.
    /// WriteChildren and CreateObject must write and read the child in the same order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdQueryCaptureDetailedStatUsageOption>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(TdQueryCaptureDetailedStatUsageOption node, SerializerContext ctx)
      {
        ctx.Write(node.DetailedStatUsage); 
      }
      
      protected override TdQueryCaptureDetailedStatUsageOption CreateObject(SerializerContext ctx)
      {
        // Reads back the one child written by WriteChildren and builds the node through the filler
        // constructor, so no null check runs here.
        return new TdQueryCaptureDetailedStatUsageOption((TdLoggingDetailedStatsUsageOption)ctx.Read(), 0); 
      }

    }
    
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdQueryCaptureDetailedStatUsageOption>
    {
      /// <summary>
      /// Holds either a finished value or a nested builder for the child.
      /// </summary>
      BaseBuilder.Member<TdLoggingDetailedStatsUsageOption> detailedStatUsage;

      public Builder(TdQueryCaptureDetailedStatUsageOption origin = null) : base(origin)
      {
        if (origin != null)
        {
          this.detailedStatUsage.Value = origin.DetailedStatUsage;
        }
      }
      
      public override int TypeId
      {
        get { return TdConstants.QueryCaptureDetailedStatUsageOption; }
      }
      public TdLoggingDetailedStatsUsageOption DetailedStatUsage
      {
        get
        {
          return this.detailedStatUsage.Value;
        }
        set
        {
          // Null is rejected here, so a null child can reach BuildImpl only when nothing was ever
          // set.
          if (value == null) throw new System.ArgumentNullException("value", "DetailedStatUsage value can't be null.");
          this.detailedStatUsage.SetValue(value, this);
        }
      }
      public TBuilder GetDetailedStatUsageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdLoggingDetailedStatsUsageOption  where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.detailedStatUsage);
      }
      public void SetDetailedStatUsageBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdLoggingDetailedStatsUsageOption 
      {
        this.detailedStatUsage.SetBuilder(builder, this);
      }
      public MemberProxy<TdLoggingDetailedStatsUsageOption> GetDetailedStatUsageSlot()
      {
        // The ref-returning lambda lets the proxy read and write the builder's field directly.
        return CreateMemberProxy<Builder, TdLoggingDetailedStatsUsageOption>(this, builder => ref builder.detailedStatUsage);
      }
      
      /// <summary>
      /// A nested builder, when one is set, takes precedence over the stored value. Any
      /// ArgumentNullException thrown while building is rethrown as the exception
      /// GetMissingMemberException returns.
      /// </summary>
      protected override TdQueryCaptureDetailedStatUsageOption BuildImpl()
      {
        try
        {
          return TdEmit.Instance.QueryCaptureDetailedStatUsageOption((this.detailedStatUsage.Builder?.Build() ?? this.detailedStatUsage.Value));
        }
        catch (System.ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }


    public const string NodeName = "QueryCaptureDetailedStatUsageOption";
    
    private static TdQueryCaptureDetailedStatUsageOption.NodeFactory factory;

    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723623776829L;
  }
}

/*
 * Represents a statement paired with an optional termination token, exposed through the statement
 * and lineage interfaces with the relation kind fixed to SqlStatement. The statement child is
 * required: the internal constructors throw on a null Stat before chaining. StatTermination is an
 * Option and may be empty. GetSlot, the serializer, Copy and Replace all handle the two children
 * in the order Stat, then StatTermination. The builder holds the statement in a Member wrapper
 * that accepts either a value or a nested builder, and holds the termination as a plain reference.
 */
#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;

using Node = Zenletia.Common.AST.Compound;
using Builder = Miberia.Ora.Script.Ast.OrasStatWithTermination.Builder;

namespace Miberia.Ora.Script.Ast
{
public class OrasStatWithTermination : OrasStat, IScriptStatWithTermination, IScriptLineageRelation
  {
    public const string NodeName = "StatWithTermination";

    public readonly SnowFlake.Common.Script.Ast.IScriptTopLevelElement Stat;

    /// <summary>
    /// Empty when the statement has no termination token; HasTerminationToken reports exactly this.
    /// </summary>
    public readonly Option<OrasStatementTermination> StatTermination;

    public RelationKind RelationKind => RelationKind.SqlStatement;

    public SnowFlake.Common.Script.Ast.IScriptTopLevelElement GetStat() {return Stat;}

    public bool HasTerminationToken() {return StatTermination.HasValue;}

    /// <summary>
    /// Only Stat is checked for null; an empty Option for the termination is accepted.
    /// </summary>
    [ExcludeFromCodeCoverage]
    
    internal OrasStatWithTermination(SnowFlake.Common.Script.Ast.IScriptTopLevelElement stat,
      Option<OrasStatementTermination> statTermination)
      : this(MemberValidation(stat) ? stat : null, statTermination, default)
    {}
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SnowFlake.Common.Script.Ast.IScriptTopLevelElement stat)
    {
      if (stat == null) throw new System.ArgumentNullException("Stat", "OrasStatWithTermination must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int parameter only separates this storing constructor from the two-argument internal
    /// one, and callers pass default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasStatWithTermination(SnowFlake.Common.Script.Ast.IScriptTopLevelElement stat,
      Option<OrasStatementTermination> statTermination, int __filler) : base(0)
    {
      this.Stat = stat;
      this.StatTermination = statTermination;
    }

    [ExcludeFromCodeCoverage]
    
    internal OrasStatWithTermination(SnowFlake.Common.Script.Ast.IScriptTopLevelElement stat, Option<OrasStatementTermination> statTermination, ref LocationInfo locationInfo) :
      this(
         ref locationInfo,MemberValidation(stat) ? stat : null, statTermination)
    {}
    
    [ExcludeFromCodeCoverage]
    protected OrasStatWithTermination(ref LocationInfo locationInfo,
      SnowFlake.Common.Script.Ast.IScriptTopLevelElement stat,
      Option<OrasStatementTermination> statTermination) : base(ref locationInfo, false)
    {
      this.Stat = stat;
      this.StatTermination = statTermination;
    }

    [ExcludeFromCodeCoverage]
    protected OrasStatWithTermination(
      ref LocationInfo locationInfo,
      bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OrasStatWithTermination(Sequence<PlainAtom> text) : base(text)  {}


    /// <summary>
    /// Error node built from a location only; both children stay unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected internal OrasStatWithTermination(ref LocationInfo locationInfo) : base(ref locationInfo, true)
  {}

    [ExcludeFromCodeCoverage]
    protected OrasStatWithTermination(PlainAtom node)
      : base(node)
    {}
    
    [ExcludeFromCodeCoverage]
    protected override int AstType => OrasConstants.StatWithTermination;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(this.Stat);
        // Slot 1 is filled by the Option itself rather than by slot.Fill, because the termination
        // may be absent.
        case 1: return this.StatTermination.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    private static Factory<OrasStatWithTermination, Builder> factory;
    [ExcludeFromCodeCoverage]
    public static Factory<OrasStatWithTermination, Builder> Factory =>
      factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    public OrasStatWithTermination Copy(SnowFlake.Common.Script.Ast.IScriptTopLevelElement stat = null,
      Option<OrasStatementTermination>? statTermination = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Null arguments keep this node's children. Because statTermination is a nullable Option,
      // omitting it differs from passing an empty Option: omitting it keeps the current
      // termination, while an empty Option produces a copy without one.
      var copy = OrasEmit.Instance.CreateStatWithTermination(stat ?? this.Stat, statTermination ?? this.StatTermination);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Node Replace(ReplacerContext ctx)
    {
      // Applies the replacer to each child, including the optional termination, and builds a new
      // node from the results.
      return OrasEmit.Instance.CreateStatWithTermination(
        ctx.Apply<SnowFlake.Common.Script.Ast.IScriptTopLevelElement>(this.Stat),
        ctx.Apply<OrasStatementTermination>(this.StatTermination));
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OrasStatWithTermination, Builder>
    {
      protected override OrasStatWithTermination CreateErrorNode(ref LocationInfo location)
      {
        return new OrasStatWithTermination(ref location);
      }

      protected override OrasStatWithTermination CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OrasStatWithTermination(text);
      }

      public override Builder CreateBuilder(OrasStatWithTermination node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OrasStatWithTermination>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(OrasStatWithTermination node, SerializerContext ctx)
      {
        ctx.Write(node.Stat);
        // The Option serializes itself, so an empty termination round-trips. CreateObject reads
        // Stat first and then the Option, matching this order.
        node.StatTermination.Serialize(ctx);
      }

      protected override OrasStatWithTermination CreateObject(SerializerContext ctx)
      {
        // Uses the storing constructor, so the null check on Stat is not repeated while reading.
        return new OrasStatWithTermination((SnowFlake.Common.Script.Ast.IScriptTopLevelElement)ctx.Read(), Option<OrasStatementTermination>.Read(ctx), default);
      }
    }

    private const long uniqueKey = 639276724017938688L;

    [ExcludeFromCodeCoverage]
    
    public class Builder : CompoundBuilder<OrasStatWithTermination>
    {
      public Builder(OrasStatWithTermination origin = null) : base(origin)
      {
        if(origin != null)
        {
          this.stat.Value = origin.Stat;
          // Only a present termination is copied into the builder; otherwise the field stays null.
          if (origin.StatTermination.HasValue)
          {
            this.statTermination = origin.StatTermination.Value;
          }
        }
        
      }

      public override int TypeId => OrasConstants.StatWithTermination;
      
      Zenletia.Common.AST.BaseBuilder.Member<SnowFlake.Common.Script.Ast.IScriptTopLevelElement> stat;
      public SnowFlake.Common.Script.Ast.IScriptTopLevelElement Stat
      {
        get => this.stat.Value;
        // Null is rejected even when the builder has an origin, whereas the StatTermination setter
        // accepts null.
        set => this.stat.SetValue(value ?? throw new System.ArgumentNullException("value", "Stat value can't be null."), this);
      }

      /// <summary>
      /// The type constraints limit the factory to node types that are top-level elements, matching
      /// the type of the stat member.
      /// </summary>
      public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : class, SnowFlake.Common.Script.Ast.IScriptTopLevelElement
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref stat);
      }
  
      public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : class, SnowFlake.Common.Script.Ast.IScriptTopLevelElement
      {
        this.stat.SetBuilder(builder, this);
      }
      

      /// <summary>
      /// The ref-returning lambda binds the proxy to this builder's own stat field, so access
      /// through the proxy reaches that field rather than a copy of the struct.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<SnowFlake.Common.Script.Ast.IScriptTopLevelElement> GetStatSlot()
      {
        return CreateMemberProxy<OrasStatWithTermination.Builder, SnowFlake.Common.Script.Ast.IScriptTopLevelElement>(this, builder => ref builder.stat);
      }
      
      OrasStatementTermination statTermination;
      public OrasStatementTermination StatTermination
      {
        get => this.statTermination;
        set
        {
          this.statTermination = value;
          SetModified();
        }
      }

      /// <summary>
      /// With an origin, the node is built through Copy and tracked with CopyTrackerToken.
      /// Otherwise an ArgumentNullException from OrasEmit.Instance.StatWithTermination is rethrown
      /// through GetMissingMemberException.
      /// </summary>
      protected override OrasStatWithTermination BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(this.stat.GetValue(), this.statTermination, CopyTrackerToken);
        }
        
        try
        {
          return OrasEmit.Instance.StatWithTermination(this.stat.GetValue(), this.statTermination);
        }
        catch (System.ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}

/*
 * Represents a script unit as one sequence of statement nodes, exposed through IScriptUnit, whose
 * GetStatements returns that sequence directly. The internal constructors require a non-null
 * sequence and check it before chaining; an empty sequence is accepted. The single slot, the
 * serializer, Copy and Replace all treat the whole sequence as one child. The builder keeps a
 * plain sequence and, on demand, a SequenceBuilder, and BuildImpl prefers the SequenceBuilder
 * whenever it exists.
 */
#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;

using Node = Zenletia.Common.AST.Compound;
using Builder = Miberia.Ora.Script.Ast.OrasUnit.Builder;

namespace Miberia.Ora.Script.Ast
{
public class OrasUnit : OrasCompound, IScriptUnit
  {
    public const string NodeName = "Unit";

    /// <summary>
    /// Null only on error nodes, which the location and text constructors create without setting
    /// it.
    /// </summary>
    public readonly Sequence<SnowFlake.Common.Script.Ast.IScriptStat> Stats;

    public System.Collections.Generic.IEnumerable<SnowFlake.Common.Script.Ast.IScriptStat> GetStatements() {return Stats;}
    /// <summary>
    /// A null sequence throws before chaining; an empty one is accepted.
    /// </summary>
    [ExcludeFromCodeCoverage]
    
    internal OrasUnit(Sequence<SnowFlake.Common.Script.Ast.IScriptStat> stats)
      : this(MemberValidation(stats) ? stats : null, default)
    {}
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<SnowFlake.Common.Script.Ast.IScriptStat> stats)
    {
      if (stats == null) throw new System.ArgumentNullException("Stats", "OrasUnit must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int parameter only separates this storing constructor from the one-argument validating
    /// one, and callers pass default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasUnit(Sequence<SnowFlake.Common.Script.Ast.IScriptStat> stats, int __filler) : base(0)
    {
      this.Stats = stats;
    }

    [ExcludeFromCodeCoverage]
    
    internal OrasUnit(Sequence<SnowFlake.Common.Script.Ast.IScriptStat> stats, ref LocationInfo locationInfo) :
      this(
         ref locationInfo,MemberValidation(stats) ? stats : null)
    {}
    
    [ExcludeFromCodeCoverage]
    protected OrasUnit(ref LocationInfo locationInfo, Sequence<SnowFlake.Common.Script.Ast.IScriptStat> stats) : base(ref locationInfo, false)
    {
      this.Stats = stats;
    }

    [ExcludeFromCodeCoverage]
    protected OrasUnit(
      ref LocationInfo locationInfo,
      bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OrasUnit(Sequence<PlainAtom> text) : base(text)  {}


    [ExcludeFromCodeCoverage]
protected internal OrasUnit(ref LocationInfo locationInfo) : base(ref locationInfo, true)
  {}

    [ExcludeFromCodeCoverage]
    protected OrasUnit(PlainAtom node)
      : base(node)
    {}
    
    [ExcludeFromCodeCoverage]
    protected override int AstType => OrasConstants.Unit;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        // The sequence fills slot 0 itself, so the whole list occupies one slot and SlotCount
        // stays 1.
        case 0: return this.Stats.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    private static Factory<OrasUnit, Builder> factory;
    [ExcludeFromCodeCoverage]
    public static Factory<OrasUnit, Builder> Factory =>
      factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    public OrasUnit Copy(Sequence<SnowFlake.Common.Script.Ast.IScriptStat> stats = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps this unit's sequence, while an empty sequence produces a unit with
      // no statements.
      var copy = OrasEmit.Instance.CreateUnit(stats ?? this.Stats);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Node Replace(ReplacerContext ctx)
    {
      // The replacer is applied to the whole sequence, and a new unit is built from the result.
      return OrasEmit.Instance.CreateUnit(ctx.Apply<SnowFlake.Common.Script.Ast.IScriptStat>(this.Stats));
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OrasUnit, Builder>
    {
      protected override OrasUnit CreateErrorNode(ref LocationInfo location)
      {
        return new OrasUnit(ref location);
      }

      protected override OrasUnit CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OrasUnit(text);
      }

      public override Builder CreateBuilder(OrasUnit node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OrasUnit>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(OrasUnit node, SerializerContext ctx)
      {
        // The sequence writes itself; CreateObject reads it back with Sequence.Read and passes it
        // to the storing constructor.
        node.Stats.Serialize<SnowFlake.Common.Script.Ast.IScriptStat>(ctx);
      }

      protected override OrasUnit CreateObject(SerializerContext ctx)
      {
        return new OrasUnit(Sequence<SnowFlake.Common.Script.Ast.IScriptStat>.Read(ctx), default);
      }
    }

    private const long uniqueKey = 639276724017940013L;

    [ExcludeFromCodeCoverage]
    
    public class Builder : CompoundBuilder<OrasUnit>
    {
      public Builder(OrasUnit origin = null) : base(origin)
      {
        if(origin != null)
        {
          // Shares the origin's sequence; no SequenceBuilder exists until StatsBuilder is first
          // read.
          this.stats = origin.Stats;
        }
        
      }

      public override int TypeId => OrasConstants.Unit;
      
      Sequence<SnowFlake.Common.Script.Ast.IScriptStat> stats;
      SequenceBuilder<SnowFlake.Common.Script.Ast.IScriptStat> statsBuilder;
      /// <summary>
      /// Created on first access from whatever stats holds at that moment, then reused until Stats
      /// is set again.
      /// </summary>
      public SequenceBuilder<SnowFlake.Common.Script.Ast.IScriptStat> StatsBuilder => this.statsBuilder ?? (this.statsBuilder = CreateSequenceBuilder(this.stats));

      public Sequence<SnowFlake.Common.Script.Ast.IScriptStat> Stats
      {
        get => this.stats;
        // Setting Stats discards any SequenceBuilder, so earlier edits made through it are lost.
        // For example, if a statement is added through StatsBuilder and Stats is then set to s2,
        // the build uses s2 alone.
        set
        {
          this.stats = value;
          SetModified();
          this.statsBuilder = null;
        }
      }
  
      /// <summary>
      /// A SequenceBuilder, once created, takes precedence over stats. With an origin, the result
      /// goes through Copy and is tracked. Otherwise an ArgumentNullException from
      /// OrasEmit.Instance.Unit is rethrown through GetMissingMemberException.
      /// </summary>
      protected override OrasUnit BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(this.statsBuilder?.Build() ?? this.stats, CopyTrackerToken);
        }
        
        try
        {
          return OrasEmit.Instance.Unit(this.statsBuilder?.Build() ?? this.stats);
        }
        catch (System.ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}

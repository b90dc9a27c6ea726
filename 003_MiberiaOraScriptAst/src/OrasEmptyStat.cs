/*
 * Represents a statement node whose only child is its termination, with constructors for valid and
 * error nodes, a copy and replace path, a factory, a serializer and a mutable builder. The
 * internal constructors reject a null termination before chaining to the storing constructors. The
 * error-node constructors take a location or raw text and leave Termination unset. Copy, Replace
 * and the builder never mutate a node; they create a new one through OrasEmit.Instance. The
 * serializer writes and reads the single child in the same order.
 */
#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Node = Zenletia.Common.AST.Compound;
using Builder = Miberia.Ora.Script.Ast.OrasEmptyStat.Builder;

namespace Miberia.Ora.Script.Ast
{
  public class OrasEmptyStat : OrasStat
  {
    public const string NodeName = "EmptyStat";

    /// <summary>
    /// The only child, exposed as slot 0 by GetSlot and written alone by the serializer.
    /// </summary>
    public readonly OrasStatementTermination Termination;

    /// <summary>
    /// MemberValidation runs inside the initializer, so a null termination throws before any base
    /// constructor runs. It returns true or throws, so the null branch of the conditional is never
    /// taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    
    internal OrasEmptyStat(OrasStatementTermination termination)
      : this(MemberValidation(termination) ? termination : null, default)
    {}
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OrasStatementTermination termination)
    {
      if (termination == null) throw new System.ArgumentNullException("Termination", "OrasEmptyStat must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int parameter only separates this signature from the one-argument internal constructor,
    /// and callers pass default (0).
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasEmptyStat(OrasStatementTermination termination, int __filler) : base(0)
    {
      this.Termination = termination;
    }

    [ExcludeFromCodeCoverage]
    
    internal OrasEmptyStat(OrasStatementTermination termination, ref LocationInfo locationInfo) :
      this(
         ref locationInfo,MemberValidation(termination) ? termination : null)
    {}
    
    [ExcludeFromCodeCoverage]
    protected OrasEmptyStat(ref LocationInfo locationInfo, OrasStatementTermination termination) : base(ref locationInfo, false)
    {
      this.Termination = termination;
    }

    [ExcludeFromCodeCoverage]
    protected OrasEmptyStat(
      ref LocationInfo locationInfo,
      bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OrasEmptyStat(Sequence<PlainAtom> text) : base(text)  {}


    /// <summary>
    /// Passes true as the error flag and leaves Termination null.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected internal OrasEmptyStat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
  {}

    [ExcludeFromCodeCoverage]
    protected OrasEmptyStat(PlainAtom node)
      : base(node)
    {}
    
    [ExcludeFromCodeCoverage]
    protected override int AstType => OrasConstants.EmptyStat;

    /// <summary>
    /// Slot 0 is Termination; any other index throws, which matches SlotCount of 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(this.Termination);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static Factory<OrasEmptyStat, Builder> factory;
    [ExcludeFromCodeCoverage]
    public static Factory<OrasEmptyStat, Builder> Factory =>
      factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    public OrasEmptyStat Copy(OrasStatementTermination termination = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps this node's termination, so Copy() with no arguments yields an
      // equivalent node, and TrackCopy records it.
      var copy = OrasEmit.Instance.CreateEmptyStat(termination ?? this.Termination);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Node Replace(ReplacerContext ctx)
    {
      return OrasEmit.Instance.CreateEmptyStat(ctx.Apply<OrasStatementTermination>(this.Termination));
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OrasEmptyStat, Builder>
    {
      protected override OrasEmptyStat CreateErrorNode(ref LocationInfo location)
      {
        return new OrasEmptyStat(ref location);
      }

      protected override OrasEmptyStat CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OrasEmptyStat(text);
      }

      public override Builder CreateBuilder(OrasEmptyStat node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Exported through MEF as a serializer delegate; CreateObject must read children in the order
    /// WriteChildren writes them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OrasEmptyStat>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(OrasEmptyStat node, SerializerContext ctx)
      {
        ctx.Write(node.Termination);
      }

      protected override OrasEmptyStat CreateObject(SerializerContext ctx)
      {
        // Uses the storing constructor, which skips the null check, so the value read is stored as
        // it is.
        return new OrasEmptyStat((OrasStatementTermination)ctx.Read(), default);
      }
    }

    private const long uniqueKey = 639276724017934621L;

    [ExcludeFromCodeCoverage]
    
    public class Builder : CompoundBuilder<OrasEmptyStat>
    {
      public Builder(OrasEmptyStat origin = null) : base(origin)
      {
        if(origin != null)
        {
          this.termination = origin.Termination;
        }
        
      }

      public override int TypeId => OrasConstants.EmptyStat;
      
      OrasStatementTermination termination;
      public OrasStatementTermination Termination
      {
        get => this.termination;
        set
        {
          // Null is rejected only for a builder without an origin. With an origin, a null value
          // makes the build keep the origin's termination, because Copy replaces a null argument
          // with it.
          if (this.Origin == null && value == null) throw new System.ArgumentNullException("value", "Termination value can't be null.");
          this.termination = value;
          SetModified();
        }
      }

      /// <summary>
      /// With an origin, the node is built through Copy so the copy is tracked. Otherwise an
      /// ArgumentNullException from OrasEmit.Instance.EmptyStat is rethrown through
      /// GetMissingMemberException.
      /// </summary>
      protected override OrasEmptyStat BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(this.termination, CopyTrackerToken);
        }
        
        try
        {
          return OrasEmit.Instance.EmptyStat(this.termination);
        }
        catch (System.ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}

/*
 * Represents the FastLoad/Inmod operator-type option as a syntax-tree node with two read-only
 * keyword children. The internal constructors route both keywords through MemberValidation, which
 * throws on null before any field is set. The protected constructors store values unchecked, and
 * the error constructors store none. Slot access, serialization and copying all use the fixed
 * order FastLoad then Inmod. New instances come from TdsEmit.Instance or from the lazily built
 * NodeFactory.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
  /// <summary> Represents the grammar element FastloadInmod.  </summary>
  public class TdsTptFastloadInmod : TdsTptOperatorTypeOption
  {
    public readonly TdsKeyword FastLoad;
    public readonly TdsKeyword Inmod;
    public const string NodeName = "TptFastloadInmod";
    private static NodeFactory factory;
    /// <summary>
    /// Identifier the nested Serializer returns as its Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723739197083;

    /// <summary>
    ///   Initializes a new instance of <see cref="TdsTptFastloadInmod"/> with
    ///   the specified members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptFastloadInmod(TdsKeyword fastLoad, TdsKeyword inmod)
      :
      this(MemberValidation(fastLoad, inmod) ? fastLoad : null, inmod, 0)
    {
    }

    /// <summary>
    /// Evaluated within the constructor's this(...) argument so validation happens before
    /// delegation. Because it returns true or throws, the conditional always yields fastLoad.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword fastLoad, TdsKeyword inmod)
    {
      // Checks members in order and stops at the first null; for example, null for both parameters
      // reports "FastLoad".
      string parameter =
        fastLoad == null ? "FastLoad" :
        inmod == null ? "Inmod" :
        null;
      if (parameter != null)
      {
        throw new ArgumentNullException(
          parameter,
          "TdsTptFastloadInmod must not contain null members."
        );
      }
      return true;
    }

    /// <summary>
    /// The dummy int parameter keeps this overload distinct from the validating two-keyword
    /// constructor. Fields are assigned as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTptFastloadInmod(TdsKeyword fastLoad, TdsKeyword inmod, int __filler)
      : base(0)
    {
      this.FastLoad = fastLoad;
      this.Inmod = inmod;
    }

    /// <summary>
    /// Class constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptFastloadInmod(TdsKeyword fastLoad, TdsKeyword inmod, ref LocationInfo locationInfo)
      :
      this(ref locationInfo, MemberValidation(fastLoad, inmod) ? fastLoad : null, inmod)
    {
    }

    /// <summary>
    /// Same as the filler constructor but also records the location; false marks it as a normal,
    /// non-error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTptFastloadInmod(ref LocationInfo locationInfo, TdsKeyword fastLoad, TdsKeyword inmod)
      : base(ref locationInfo, false)
    {
      this.FastLoad = fastLoad;
      this.Inmod = inmod;
    }

    [ExcludeFromCodeCoverage]
    protected TdsTptFastloadInmod(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdsTptFastloadInmod(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Builds an error node at a location, with FastLoad and Inmod left null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsTptFastloadInmod(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdsTptFastloadInmod(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return TdsConstants.TptFastloadInmod; }
    }


    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 0 is FastLoad and slot 1 is Inmod, consistent with SlotCount returning 2; other
      // indices throw.
      if (index == 0)
      {
        return slot.Fill(FastLoad);
      }
      if (index == 1)
      {
        return slot.Fill(Inmod);
      }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2;  }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<TdsTptFastloadInmod, Builder> Factory
    {
      // The null-coalescing assignment creates NodeFactory once and reuses the stored instance
      // afterwards.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public TdsTptFastloadInmod Copy(
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The copy shares the same keyword children; TrackCopy then records the relation to this
      // node using trackerTokenSource.
      var result = TdsEmit.Instance.CreateTptFastloadInmod(FastLoad, Inmod);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Applies the replacer to both children and emits a fresh node from the results.
      return TdsEmit.Instance.CreateTptFastloadInmod(
          ctx.Apply(FastLoad)
        , ctx.Apply(Inmod)
      );
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsTptFastloadInmod, Builder>
    {
      protected override TdsTptFastloadInmod CreateErrorNode(ref LocationInfo location)
      {
        return new TdsTptFastloadInmod(ref location);
      }

      protected override TdsTptFastloadInmod CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsTptFastloadInmod(text);
      }

      public override Builder CreateBuilder(TdsTptFastloadInmod node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsTptFastloadInmod>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// Must stay in step with CreateObject, which reads the members back by position.
      /// </summary>
      protected override void WriteChildren(TdsTptFastloadInmod node, SerializerContext ctx)
      {
        ctx.Write(node.FastLoad);
        ctx.Write(node.Inmod);
      }

      protected override TdsTptFastloadInmod CreateObject(SerializerContext ctx)
      {
        var member0 = (TdsKeyword)ctx.Read();
        var member1 = (TdsKeyword)ctx.Read();
        // Passes 0 to reach the non-validating constructor, so the deserialized keywords are
        // stored as read.
        return new TdsTptFastloadInmod(
            member0
          , member1
          , 0
        );
      }
    }

    /// <summary> Semantic builder.  </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsTptFastloadInmod>
    {
      public Builder(TdsTptFastloadInmod origin = null)
      :base(origin)
      {
      }

      
      public override int TypeId
      {
        get { return TdsConstants.TptFastloadInmod; }
      }

      
      protected override TdsTptFastloadInmod BuildImpl()
      {
        // With an origin node, the build returns a tracked copy of it instead of emitting a new
        // node.
        if (Origin != null)
        {
          return Origin.Copy(CopyTrackerToken);
        }

        try
        {
          // Only the comments gathered on the builder are supplied. Any ArgumentNullException from
          // emission is turned into the builder's missing-member exception.
          return TdsEmit.Instance.TptFastloadInmod(
                Comments
          );
        }
        catch (ArgumentNullException errorNode)
        {
          throw GetMissingMemberException(errorNode);
        }
      }
    }
  }
} // end of namespace Miberia.T12Data.Script.Ast

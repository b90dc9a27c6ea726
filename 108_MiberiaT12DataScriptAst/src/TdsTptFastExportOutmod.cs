/*
 * Holds a two-keyword option node of the script syntax tree, with FastExport and Outmod as
 * read-only children. The internal constructors check both members for null before chaining to
 * protected constructors that only assign fields. The error constructors leave the members null.
 * GetSlot and SlotCount expose the children in a fixed order, and the nested Serializer writes and
 * reads them in that same order. Copy, Replace and the Builder all produce new nodes through
 * TdsEmit.Instance, and NodeFactory supplies builders and error nodes.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
  /// <summary> Represents the grammar element FastExportOutmod.  </summary>
  public class TdsTptFastExportOutmod : TdsTptOperatorTypeOption
  {
    /// <summary>
    /// Child slot 0. It is null on error nodes and can be null when set through the protected
    /// constructor that takes the int parameter.
    /// </summary>
    public readonly TdsKeyword FastExport;
    public readonly TdsKeyword Outmod;
    public const string NodeName = "TptFastExportOutmod";
    private static NodeFactory factory;
    /// <summary>
    /// Key that the Serializer reports for this node type; each of the node types shown uses a
    /// different value.
    /// </summary>
    private const long uniqueKey = 639276723739195276;

    /// <summary>
    ///   Initializes a new instance of <see cref="TdsTptFastExportOutmod"/> with
    ///   the specified members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptFastExportOutmod(TdsKeyword fastExport, TdsKeyword outmod)
      :
      this(MemberValidation(fastExport, outmod) ? fastExport : null, outmod, 0)
    {
    }

    /// <summary>
    /// Called inside the constructor initializer's argument list so the null check runs before any
    /// chained constructor body. It either throws or returns true, so the ternary always passes
    /// fastExport through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword fastExport, TdsKeyword outmod)
    {
      // Names only the first null member in declaration order: if both members are null, the
      // exception names FastExport.
      string parameter =
        fastExport == null ? "FastExport" :
        outmod == null ? "Outmod" :
        null;
      if (parameter != null)
      {
        throw new ArgumentNullException(
          parameter,
          "TdsTptFastExportOutmod must not contain null members."
        );
      }
      return true;
    }

    /// <summary>
    /// The unused int parameter makes this signature differ from the validating internal
    /// constructor with the same two keyword parameters. Fields are assigned here without any null
    /// check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTptFastExportOutmod(TdsKeyword fastExport, TdsKeyword outmod, int __filler)
      : base(0)
    {
      this.FastExport = fastExport;
      this.Outmod = outmod;
    }

    /// <summary>
    /// Class constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptFastExportOutmod(TdsKeyword fastExport, TdsKeyword outmod, ref LocationInfo locationInfo)
      :
      this(ref locationInfo, MemberValidation(fastExport, outmod) ? fastExport : null, outmod)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdsTptFastExportOutmod(ref LocationInfo locationInfo, TdsKeyword fastExport, TdsKeyword outmod)
      : base(ref locationInfo, false)
    {
      this.FastExport = fastExport;
      this.Outmod = outmod;
    }

    [ExcludeFromCodeCoverage]
    protected TdsTptFastExportOutmod(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdsTptFastExportOutmod(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Error node at a location: the base receives true, and both keyword fields stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsTptFastExportOutmod(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdsTptFastExportOutmod(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return TdsConstants.TptFastExportOutmod; }
    }


    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Indices 0 and 1 follow declaration order, matching SlotCount; any other index throws
      // ArgumentException.
      if (index == 0)
      {
        return slot.Fill(FastExport);
      }
      if (index == 1)
      {
        return slot.Fill(Outmod);
      }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2;  }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<TdsTptFastExportOutmod, Builder> Factory
    {
      // The factory is created on first access and cached in the static field, so later reads
      // return that instance.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public TdsTptFastExportOutmod Copy(
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Emits a new node holding the same keyword instances, then TrackCopy links it to this node
      // using the optional token source.
      var result = TdsEmit.Instance.CreateTptFastExportOutmod(FastExport, Outmod);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child goes through the replacer context, and a new node is emitted from the results;
      // this node is left unchanged.
      return TdsEmit.Instance.CreateTptFastExportOutmod(
          ctx.Apply(FastExport)
        , ctx.Apply(Outmod)
      );
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsTptFastExportOutmod, Builder>
    {
      protected override TdsTptFastExportOutmod CreateErrorNode(ref LocationInfo location)
      {
        return new TdsTptFastExportOutmod(ref location);
      }

      protected override TdsTptFastExportOutmod CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsTptFastExportOutmod(text);
      }

      public override Builder CreateBuilder(TdsTptFastExportOutmod node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsTptFastExportOutmod>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// CreateObject reads members back by position, so this write order must stay the same as its
      /// read order.
      /// </summary>
      protected override void WriteChildren(TdsTptFastExportOutmod node, SerializerContext ctx)
      {
        ctx.Write(node.FastExport);
        ctx.Write(node.Outmod);
      }

      protected override TdsTptFastExportOutmod CreateObject(SerializerContext ctx)
      {
        var member0 = (TdsKeyword)ctx.Read();
        var member1 = (TdsKeyword)ctx.Read();
        // Uses the filler constructor, so the values read are assigned without MemberValidation.
        return new TdsTptFastExportOutmod(
            member0
          , member1
          , 0
        );
      }
    }

    /// <summary> Semantic builder.  </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsTptFastExportOutmod>
    {
      public Builder(TdsTptFastExportOutmod origin = null)
      :base(origin)
      {
      }

      
      public override int TypeId
      {
        get { return TdsConstants.TptFastExportOutmod; }
      }

      
      protected override TdsTptFastExportOutmod BuildImpl()
      {
        // A builder seeded from an existing node just copies it, passing CopyTrackerToken so the
        // copy is tracked.
        if (Origin != null)
        {
          return Origin.Copy(CopyTrackerToken);
        }

        try
        {
          // Without an origin, only Comments is passed to TdsEmit. A resulting
          // ArgumentNullException is rethrown as the builder's missing-member exception.
          return TdsEmit.Instance.TptFastExportOutmod(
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

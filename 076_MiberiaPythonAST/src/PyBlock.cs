/*
 * Represents a block as an immutable AST node holding one sequence of statements. Internal
 * constructors check that the sequence is non-null before chaining to protected ones, while the
 * error constructors build placeholder nodes from a location or raw text. Slot access exposes the
 * sequence as the node's single child, and Copy and Replace rebuild the node through PyEmit. The
 * nested Serializer round-trips the node, and NodeFactory creates error nodes and builders.
 * Builder collects edits and produces a new node, either as a copy of its origin or fresh through
 * PyEmit.
 */
namespace Miberia.Python.AST
{
  using System;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;

  using Zenletia.Common.Visitor;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;

  /// <summary>
  /// PyBlock is part of the formal specification of the AST in this language.
  /// </summary>
  public class PyBlock : PyCompound
  {
    /// <summary>
    /// Non-null on nodes made through the validating constructors; the error constructors never
    /// assign it, so it stays null there.
    /// </summary>
    public readonly Sequence<PyStat> Stats;

    public const string NodeName = "Block";
    private static NodeFactory factory;

    /// <summary>
    /// C# runs no statements before a this(...) call, so the check is placed inside the argument
    /// expression. MemberValidation either throws or returns true, so stats always passes through
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyBlock(Sequence<PyStat> stats)
      : this(MemberValidation(stats) ? stats : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<PyStat> stats)
    {
      string m = stats == null ? "Stats" : null;
      if (m != null) throw new ArgumentNullException(m, "PyBlock must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int only gives this constructor a signature distinct from the internal one. The
    /// serializer uses it to build a node without running MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyBlock(
        Sequence<PyStat> stats
      , int __filler)
      : base(0)
    {
      this.Stats = stats;
    }


    /// <summary>
    /// Same null check as the plain constructor, but it also records the source location and marks
    /// the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyBlock(Sequence<PyStat> stats, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(stats) ? stats : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyBlock(ref LocationInfo locationInfo
      , Sequence<PyStat> stats)
      : base(ref locationInfo, isError: false)
    {
      this.Stats = stats;
    }

    [ExcludeFromCodeCoverage]
    protected PyBlock(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyBlock(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Error node: only the location is kept, isError is true and Stats stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyBlock(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError:true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyBlock(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PyConstants.Block; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the only child; any other index, negative ones included, throws, which
        // matches SlotCount of 1.
        if (index == 0) return Stats.Fill(ref slot);// :: ArgumentType.Sequence
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 1; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<PyBlock, Builder> Factory
    {
      // Created on first access and cached in the static field, so later calls reuse the same
      // factory.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// A null stats, the default, keeps this node's statements, so Copy() with no arguments
    /// rebuilds an equivalent node. The new node goes through TrackCopy with the optional token
    /// source before it is returned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyBlock Copy(Sequence<PyStat> stats = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var builder = PyEmit.Instance.CreateBlock(stats ?? this.Stats);
      TrackCopy(builder, trackerTokenSource);
      return builder;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) 
      => PyEmit.Instance.CreateBlock(ctx.Apply(Stats));

    const long uniqueKey = 636625024530179110;

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate. CreateObject reads back exactly what
    /// WriteChildren writes, the statement sequence. It uses the filler constructor, so
    /// deserialized data skips the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyBlock>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(PyBlock node, SerializerContext ctx)
      {
        SequenceExt.Serialize(node.Stats, ctx);
      }

      protected override PyBlock CreateObject(SerializerContext ctx)
      {
        var node = new PyBlock(Sequence<PyStat>.Read(ctx), 0);
        return node;
      }
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<PyBlock, Builder>
    {
      protected override PyBlock CreateErrorNode(ref LocationInfo location) => new PyBlock(ref location);

      protected override PyBlock CreateErrorNode(Sequence<PlainAtom> text) => new PyBlock(text);

      public override Builder CreateBuilder(PyBlock node) => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyBlock>
    {
      Sequence<PyStat> stats;

      /// <summary>
      /// With an origin, the builder starts from the origin's statements; without one, stats stays
      /// null until it is set.
      /// </summary>
      public Builder(PyBlock origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          this.stats = origin.Stats;
        }
      }

      public override int TypeId
      {
        get { return PyConstants.Block; }
      }

	  SequenceBuilder<PyStat> statsBuilder;

	  /// <summary>
	  /// Created lazily from the current stats and kept until Stats is reassigned.
	  /// </summary>
	  public SequenceBuilder<PyStat> StatsBuilder => statsBuilder ?? (statsBuilder = CreateSequenceBuilder(stats));

      public Sequence<PyStat> Stats
      {
        get { return this.stats; }
        set 
		{ 
			this.stats = value;
			SetModified();
			// Dropping the sequence builder makes BuildImpl use the newly assigned value instead
			// of edits made through the stale builder.
			this.statsBuilder = null;
		}
	  }

      /// <summary>
      /// A sequence builder, when present, takes priority over the stats field. With an origin, the
      /// result is a copy of that origin; if both the builder and stats are null, Copy falls back
      /// to the origin's statements. Without an origin, any ArgumentNullException from PyEmit
      /// becomes the builder's missing-member exception.
      /// </summary>
      protected override PyBlock BuildImpl()
      {
        if (Origin != null)
          return Origin.Copy(stats: statsBuilder?.Build() ?? stats,
                             trackerTokenSource: CopyTrackerToken);
        try
        {
          return PyEmit.Instance.Block(
            stats: statsBuilder?.Build() ?? stats);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}

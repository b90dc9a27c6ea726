/*
 * Defines the tree node for a Scala block: a required sequence of statements with semicolon nodes,
 * plus an optional result expression. The two child fields are readonly, so every change goes
 * through Copy, Replace or the nested Builder, and each of these makes a new node through SclEmit.
 * The nested factory makes error nodes and builders. The nested serializer writes the two children
 * and reads them back in the same order. GetSlot exposes Stats and Result at indexes 0 and 1 to
 * code that walks the tree.
 */
namespace Snowflake.SnowConvert.Scala.AST
{

  // Node children: Stats: Sequence<SclBlockStat, SclSemi>; Result: Option<SclResultExpr>
  public class SclBlock : SclCompound
  {
    /// <summary>
    /// Required child: both internal constructors reject a null value through MemberValidation
    /// before any field is set.
    /// </summary>
    public readonly Zenletia.Common.AST.Sequence<SclBlockStat, SclSemi> Stats;
    /// <summary>
    /// Option is a value type, which is why Copy can wrap it in System.Nullable, so this field is
    /// never null. A missing result is an empty Option, tested through HasValue.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<SclResultExpr> Result;

    #region Factory
    public const string NodeName = "Block";
    /// <summary>
    /// Created on the first read of the Factory property and cached for all later reads.
    /// </summary>
    private static Factory157 factory;
    /// <summary>
    /// Returned as the serializer's Key, which identifies this node type to the serialization
    /// layer.
    /// </summary>
    private const long uniqueKey = 637641915372826912L;
    
    /// <summary>
    /// MemberValidation either returns true or throws, so the conditional always passes stats on
    /// unchanged. Because it runs in the constructor initializer, the check happens before any
    /// field is assigned.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclBlock(Zenletia.Common.AST.Sequence<SclBlockStat, SclSemi> stats, Zenletia.Common.AST.Option<SclResultExpr> result)
      : this(
        MemberValidation(stats)
        ? stats
        : null
      , result, 0) {}

    /// <summary>
    /// Only Stats is checked: Result is an Option value and cannot be null. The name of the null
    /// member becomes the exception's parameter name.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Zenletia.Common.AST.Sequence<SclBlockStat, SclSemi> stats)
    {
      var __invalidValue = stats is null ? "Stats" : null;
      if (__invalidValue is not null) {
        throw new System.ArgumentNullException(__invalidValue, "SclBlock must not contain null members.");
      }
      return true;
    }
    /// <summary>
    /// The int parameter only tells this overload apart from the validating one, which takes the
    /// same child types. It skips validation, and the serializer's CreateObject uses it for the
    /// values it reads back.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclBlock(Zenletia.Common.AST.Sequence<SclBlockStat, SclSemi> stats, Zenletia.Common.AST.Option<SclResultExpr> result, int __filler)
      : base(0)
    {
      this.Stats = stats;
      this.Result = result;
    }

    /// <summary>
    /// Validates like the two-argument constructor, then passes the source location to the
    /// protected constructor, which hands isError false to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclBlock(Zenletia.Common.AST.Sequence<SclBlockStat, SclSemi> stats, Zenletia.Common.AST.Option<SclResultExpr> result, ref Zenletia.Common.AST.LocationInfo locationInfo)
      : this(
        ref locationInfo,
        MemberValidation(stats) ? stats : null,
        result
      ) {}
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclBlock(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<SclBlockStat, SclSemi> stats, Zenletia.Common.AST.Option<SclResultExpr> result)
      : base(ref locationInfo, false)
    { 
      this.Stats = stats;
      this.Result = result;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclBlock(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {}
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclBlock(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      : base(text) {}
    /// <summary>
    /// Factory157 uses this for error nodes: isError is true and no children are assigned, so Stats
    /// stays null and Result is the default Option.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclBlock(ref Zenletia.Common.AST.LocationInfo locationInfo)
      : base(ref locationInfo, true) {}
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclBlock(Zenletia.Common.AST.PlainAtom node)
      : base(node) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return SclConstants.Block; }
    }

    /// <summary>
    /// Index 0 is Stats and 1 is Result, and each fills the slot through its own Fill. Any other
    /// index throws, which keeps this in step with SlotCount of 2.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch (index) {
        case 0: return this.Stats.Fill(ref slot);
        case 1: return this.Result.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }
    
    /// <summary>
    /// Lazily creates Factory157 on first access, and later reads return the same instance. The new
    /// modifier hides the base class member with the same name.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new static Zenletia.Common.AST.Factory<SclBlock, Builder> Factory
    {
      get {
        return factory ?? (factory = new Factory157());
      } 
    }
    /// <summary>
    /// An argument left at its default keeps this node's child: a null stats keeps Stats. Result is
    /// wrapped in Nullable so that an explicit empty Option clears the result instead of being read
    /// as not given. TrackCopy then registers the new node against this one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SclBlock Copy(Zenletia.Common.AST.Sequence<SclBlockStat, SclSemi> stats = null, System.Nullable<Zenletia.Common.AST.Option<SclResultExpr>> result = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newNode = SclEmit.Instance.CreateBlock(
        stats ?? this.Stats,
        result.HasValue ? result.Value : this.Result
      );
      this.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }
    /// <summary>
    /// Makes a new block from each child after it passes through the replacer context, Stats first
    /// and then Result.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return SclEmit.Instance.CreateBlock(
        ctx.Apply(this.Stats),
        ctx.Apply(this.Result)
      );
    }

    /// <summary>
    /// Error nodes come from the protected internal constructors. CreateBuilder starts a Builder
    /// with the given node as its origin.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory157 : Zenletia.Common.AST.Factory<SclBlock, Builder>
    {
      protected override SclBlock CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
        return new SclBlock(ref location);
      }
      protected override SclBlock CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
        return new SclBlock(text);
      }
      public override Builder CreateBuilder(SclBlock node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Exported through MEF as a serializer delegate. CreateObject reads the children in sequence,
    /// so it must keep the same order as WriteChildren: Stats, then Result.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclBlock>
    {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(SclBlock node, Zenletia.Common.Serialization.SerializerContext ctx) {
        node.Stats.Serialize(ctx);
        node.Result.Serialize(ctx);
      }
      protected override SclBlock CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
        return new SclBlock(
          Zenletia.Common.AST.Sequence<SclBlockStat, SclSemi>.Read(ctx),
          Zenletia.Common.AST.Option<SclResultExpr>.Read(ctx), 0);
      }
    }
    #endregion

    /// <summary>
    /// Gathers changes for an existing node (the origin) or for a new one, and BuildImpl then makes
    /// the node. Stats is held both as a plain sequence and as a lazily created sequence builder.
    /// When the builder exists, its result wins.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    new public class Builder : Zenletia.Common.AST.CompoundBuilder<SclBlock>
    {

      private Zenletia.Common.AST.Sequence<SclBlockStat, SclSemi> stats;
      private Zenletia.Common.AST.SequenceBuilder<SclBlockStat, SclSemi> statsBuilder;
      private Zenletia.Common.AST.BaseBuilder.Member<SclResultExpr> result;

      /// <summary>
      /// Takes the origin's children. Result is taken only when the origin has one; otherwise the
      /// member keeps its default.
      /// </summary>
      public Builder(SclBlock origin = null)
        :base(origin)
      {
        if (origin is not null) {
          this.stats = origin.Stats;
          if (origin.Result.HasValue) {
            this.result.Value = origin.Result.Value;
          }
        }
      }
      public override int TypeId { get { return SclConstants.Block; } }

      /// <summary>
      /// Created on first access from the current stats, so edits made through it start from that
      /// sequence.
      /// </summary>
      public Zenletia.Common.AST.SequenceBuilder<SclBlockStat, SclSemi> StatsBuilder { 
        get {
          return this.statsBuilder ?? (this.statsBuilder = CreateSequenceBuilder(this.stats));
        } 
      }
      public Zenletia.Common.AST.Sequence<SclBlockStat, SclSemi> Stats {
        get {
          return this.stats;
        }
        // Clearing statsBuilder lets the assigned sequence be used at build time. Without this, a
        // builder made earlier would still override it.
        set {
          this.stats = value;
          this.SetModified();
          this.statsBuilder = null;
        }
      }
      public SclResultExpr Result {
        get { return this.result.Value; }
        set { this.result.SetValue(value, this); }
      }
      public TBuilder GetResultBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclResultExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclResultExpr, TNode, TBuilder>(factory, ref this.result);
      }
      public void SetResultBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclResultExpr {
        this.result.SetBuilder(builder, this);
      }
      public Zenletia.Common.AST.MemberProxy<SclResultExpr> GetResultSlot() {
        return CreateMemberProxy<Builder, SclResultExpr>(this, (Builder builder) => ref builder.result);
      }
      /// <summary>
      /// With an origin, Copy keeps the children that were not changed and records the copy with
      /// CopyTrackerToken. Without an origin, SclEmit.Block makes the node, and any
      /// ArgumentNullException it throws is turned into the builder's missing-member exception.
      /// </summary>
      protected override SclBlock BuildImpl() {
        if (this.Origin is not null) {
          return this.Origin.Copy(statsBuilder?.Build() ?? stats, (result.Builder as Zenletia.Common.AST.IBuilder<SclResultExpr>)?.Build() ?? result.Value, this.CopyTrackerToken);
        }
        try {
          return SclEmit.Instance.Block(statsBuilder?.Build() ?? stats, (result.Builder as Zenletia.Common.AST.IBuilder<SclResultExpr>)?.Build() ?? result.Value);
        }
        catch (System.ArgumentNullException e) {
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }

}

/*
 * Defines the tree node for one Scala case clause: the case keyword, a pattern, an optional guard,
 * the arrow operator and an optional body, which is an SclBlock. The validating constructors
 * require Case, Pattern and RightArrow; Guard and Block are Option values. Copy, and a Builder
 * started from an existing clause, can change only the pattern, guard and block, so the keyword
 * and arrow of that clause are kept. Replace, GetSlot and the serializer all visit the five
 * children in the same fixed order.
 */
namespace Snowflake.SnowConvert.Scala.AST
{

  // Node children: Case: SclKeyword; Pattern: SclPattern; Guard: Option<SclGuard>; RightArrow: SclOperator; Block: Option<SclBlock>
  public class SclCaseClause : SclCompound
  {
    /// <summary>
    /// Required. MemberValidation checks it first, so its name is the one reported when several
    /// required members are null.
    /// </summary>
    public readonly SclKeyword Case;
    public readonly SclPattern Pattern;
    /// <summary>
    /// Guard and Block are Option values, so they are never null; when absent, they are empty
    /// Options.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<SclGuard> Guard;
    public readonly SclOperator RightArrow;
    public readonly Zenletia.Common.AST.Option<SclBlock> Block;

    #region Factory
    public const string NodeName = "CaseClause";
    private static Factory158 factory;
    private const long uniqueKey = 637649622751565321L;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclCaseClause(SclKeyword @case, SclPattern pattern, Zenletia.Common.AST.Option<SclGuard> guard, SclOperator rightArrow, Zenletia.Common.AST.Option<SclBlock> block)
      : this(
        MemberValidation(@case, pattern, rightArrow)
        ? @case
        : null
      , pattern, guard, rightArrow, block, 0) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclKeyword @case, SclPattern pattern, SclOperator rightArrow)
    {
      var __invalidValue = @case is null ? "Case" : pattern is null ? "Pattern" : rightArrow is null ? "RightArrow" : null;
      if (__invalidValue is not null) {
        throw new System.ArgumentNullException(__invalidValue, "SclCaseClause must not contain null members.");
      }
      return true;
    }
    /// <summary>
    /// The int parameter only tells this overload apart from the validating one. No null check
    /// happens here, and the serializer's CreateObject relies on that.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclCaseClause(SclKeyword @case, SclPattern pattern, Zenletia.Common.AST.Option<SclGuard> guard, SclOperator rightArrow, Zenletia.Common.AST.Option<SclBlock> block, int __filler)
      : base(0)
    {
      this.Case = @case;
      this.Pattern = pattern;
      this.Guard = guard;
      this.RightArrow = rightArrow;
      this.Block = block;
    }

    /// <summary>
    /// Validates like the five-argument constructor, then stores the source location through the
    /// protected constructor, which passes isError false.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclCaseClause(SclKeyword @case, SclPattern pattern, Zenletia.Common.AST.Option<SclGuard> guard, SclOperator rightArrow, Zenletia.Common.AST.Option<SclBlock> block, ref Zenletia.Common.AST.LocationInfo locationInfo)
      : this(
        ref locationInfo,
        MemberValidation(@case, pattern, rightArrow) ? @case : null,
        pattern,
        guard,
        rightArrow,
        block
      ) {}
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclCaseClause(ref Zenletia.Common.AST.LocationInfo locationInfo, SclKeyword @case, SclPattern pattern, Zenletia.Common.AST.Option<SclGuard> guard, SclOperator rightArrow, Zenletia.Common.AST.Option<SclBlock> block)
      : base(ref locationInfo, false)
    { 
      this.Case = @case;
      this.Pattern = pattern;
      this.Guard = guard;
      this.RightArrow = rightArrow;
      this.Block = block;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclCaseClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {}
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclCaseClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      : base(text) {}
    /// <summary>
    /// Factory158 uses this for error nodes: isError is true and no children are assigned, so the
    /// required fields stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclCaseClause(ref Zenletia.Common.AST.LocationInfo locationInfo)
      : base(ref locationInfo, true) {}
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclCaseClause(Zenletia.Common.AST.PlainAtom node)
      : base(node) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return SclConstants.CaseClause; }
    }

    /// <summary>
    /// Slots 0 to 4 follow the order of declaration. Plain children are filled through slot.Fill,
    /// and Option children through their own Fill. Any index outside 0 to 4 throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch (index) {
        case 0: return slot.Fill(this.Case);
        case 1: return slot.Fill(this.Pattern);
        case 2: return this.Guard.Fill(ref slot);
        case 3: return slot.Fill(this.RightArrow);
        case 4: return this.Block.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must equal the number of cases in GetSlot.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 5; } }
    
    /// <summary>
    /// Creates Factory158 on first access and reuses it afterwards. The new modifier hides the base
    /// member.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new static Zenletia.Common.AST.Factory<SclCaseClause, Builder> Factory
    {
      get {
        return factory ?? (factory = new Factory158());
      } 
    }
    /// <summary>
    /// Case and RightArrow have no parameter, so they are always taken from this node. A null
    /// pattern keeps the current one. Guard and block use Nullable, so an explicit empty Option
    /// removes the guard or body, while leaving them out keeps this node's values.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SclCaseClause Copy(SclPattern pattern = null, System.Nullable<Zenletia.Common.AST.Option<SclGuard>> guard = default, System.Nullable<Zenletia.Common.AST.Option<SclBlock>> block = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newNode = SclEmit.Instance.CreateCaseClause(
        this.Case,
        pattern ?? this.Pattern,
        guard.HasValue ? guard.Value : this.Guard,
        this.RightArrow,
        block.HasValue ? block.Value : this.Block
      );
      this.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }
    /// <summary>
    /// Every child, required or optional, goes through the replacer context in slot order before
    /// the new clause is made.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return SclEmit.Instance.CreateCaseClause(
        ctx.Apply(this.Case),
        ctx.Apply(this.Pattern),
        ctx.Apply(this.Guard),
        ctx.Apply(this.RightArrow),
        ctx.Apply(this.Block)
      );
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory158 : Zenletia.Common.AST.Factory<SclCaseClause, Builder>
    {
      protected override SclCaseClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
        return new SclCaseClause(ref location);
      }
      protected override SclCaseClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
        return new SclCaseClause(text);
      }
      public override Builder CreateBuilder(SclCaseClause node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Writes the children in slot order. CreateObject reads them back in that same order and casts
    /// each to its expected node type, so the two methods must change together.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclCaseClause>
    {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(SclCaseClause node, Zenletia.Common.Serialization.SerializerContext ctx) {
        ctx.Write(node.Case);
        ctx.Write(node.Pattern);
        node.Guard.Serialize(ctx);
        ctx.Write(node.RightArrow);
        node.Block.Serialize(ctx);
      }
      protected override SclCaseClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
        return new SclCaseClause(
          (SclKeyword)ctx.Read(),
          (SclPattern)ctx.Read(),
          Zenletia.Common.AST.Option<SclGuard>.Read(ctx),
          (SclOperator)ctx.Read(),
          Zenletia.Common.AST.Option<SclBlock>.Read(ctx), 0);
      }
    }
    #endregion

    /// <summary>
    /// Holds only the pattern, guard and block, so no path through this builder changes the keyword
    /// or arrow. For each member, a sub-builder that is set at BuildImpl time is built, and its
    /// result takes precedence over the stored value.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    new public class Builder : Zenletia.Common.AST.CompoundBuilder<SclCaseClause>
    {

      private Zenletia.Common.AST.BaseBuilder.Member<SclPattern> pattern;
      private Zenletia.Common.AST.BaseBuilder.Member<SclGuard> guard;
      private Zenletia.Common.AST.BaseBuilder.Member<SclBlock> block;

      /// <summary>
      /// The pattern is copied as is. Guard and block are copied only when the origin has them;
      /// otherwise the member stays unset.
      /// </summary>
      public Builder(SclCaseClause origin = null)
        :base(origin)
      {
        if (origin is not null) {
          this.pattern.Value = origin.Pattern;
          if (origin.Guard.HasValue) {
            this.guard.Value = origin.Guard.Value;
          }
          if (origin.Block.HasValue) {
            this.block.Value = origin.Block.Value;
          }
        }
      }
      public override int TypeId { get { return SclConstants.CaseClause; } }

      /// <summary>
      /// Unlike the Guard and Block setters, this one rejects null, because Pattern is a required
      /// child.
      /// </summary>
      public SclPattern Pattern {
        get { return this.pattern.Value; }
        set { this.pattern.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Pattern value can't be null."), this); }
      }
      /// <summary>
      /// Works on the pattern member by reference. A builder held there at build time is built, and
      /// its result is used in place of Pattern.
      /// </summary>
      public TBuilder GetPatternBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclPattern where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclPattern, TNode, TBuilder>(factory, ref this.pattern);
      }
      /// <summary>
      /// Shortcut that passes SclPattern.Factory to get a plain SclPattern.Builder.
      /// </summary>
      public new SclPattern.Builder GetPatternBuilder() {
        return this.GetPatternBuilder<SclPattern, SclPattern.Builder>(SclPattern.Factory);
      }
      public void SetPatternBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclPattern {
        this.pattern.SetBuilder(builder, this);
      }
      public Zenletia.Common.AST.MemberProxy<SclPattern> GetPatternSlot() {
        return CreateMemberProxy<Builder, SclPattern>(this, (Builder builder) => ref builder.pattern);
      }
      /// <summary>
      /// Accepts null, since the guard is optional.
      /// </summary>
      public SclGuard Guard {
        get { return this.guard.Value; }
        set { this.guard.SetValue(value, this); }
      }
      public TBuilder GetGuardBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclGuard where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclGuard, TNode, TBuilder>(factory, ref this.guard);
      }
      public void SetGuardBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclGuard {
        this.guard.SetBuilder(builder, this);
      }
      public Zenletia.Common.AST.MemberProxy<SclGuard> GetGuardSlot() {
        return CreateMemberProxy<Builder, SclGuard>(this, (Builder builder) => ref builder.guard);
      }
      public SclBlock Block {
        get { return this.block.Value; }
        set { this.block.SetValue(value, this); }
      }
      public TBuilder GetBlockBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclBlock where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclBlock, TNode, TBuilder>(factory, ref this.block);
      }
      /// <summary>
      /// Passes SclBlock.Factory, whose Factory157 creates the SclBlock.Builder used for the body.
      /// </summary>
      public new SclBlock.Builder GetBlockBuilder() {
        return this.GetBlockBuilder<SclBlock, SclBlock.Builder>(SclBlock.Factory);
      }
      public void SetBlockBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclBlock {
        this.block.SetBuilder(builder, this);
      }
      /// <summary>
      /// The lambda returns the block field by reference, so the proxy works on this builder's own
      /// member rather than on a copy.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<SclBlock> GetBlockSlot() {
        return CreateMemberProxy<Builder, SclBlock>(this, (Builder builder) => ref builder.block);
      }
      /// <summary>
      /// Each member becomes its sub-builder's result when one is set, and its stored value
      /// otherwise. With an origin, Copy keeps Case and RightArrow and records the copy. Without
      /// one, SclEmit.CaseClause receives the three members and the builder's comments, and any
      /// ArgumentNullException it throws is rewrapped by GetMissingMemberException.
      /// </summary>
      protected override SclCaseClause BuildImpl() {
        if (this.Origin is not null) {
          return this.Origin.Copy(
            (pattern.Builder as Zenletia.Common.AST.IBuilder<SclPattern>)?.Build() ?? pattern.Value,
            (guard.Builder as Zenletia.Common.AST.IBuilder<SclGuard>)?.Build() ?? guard.Value,
            (block.Builder as Zenletia.Common.AST.IBuilder<SclBlock>)?.Build() ?? block.Value,
            this.CopyTrackerToken
            );
        }
        try {
          return SclEmit.Instance.CaseClause(
            (pattern.Builder as Zenletia.Common.AST.IBuilder<SclPattern>)?.Build() ?? pattern.Value,
            (guard.Builder as Zenletia.Common.AST.IBuilder<SclGuard>)?.Build() ?? guard.Value,
            (block.Builder as Zenletia.Common.AST.IBuilder<SclBlock>)?.Build() ?? block.Value,
            this.Comments
            );
        }
        catch (System.ArgumentNullException e) {
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }

}

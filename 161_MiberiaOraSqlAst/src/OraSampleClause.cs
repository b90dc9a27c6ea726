/*
 * Holds a sample clause as an immutable syntax node with six children in source order: the sample
 * keyword, an optional block keyword, a left parenthesis, a percentage expression, a right
 * parenthesis and an optional seed. Internal constructors check the required children and then
 * chain to protected constructors that only assign; the error constructors build nodes that carry
 * no children. The slot, serializer, copy and replace members each visit the children in that same
 * order, so adding or reordering a child means changing all of them together. The nested Builder
 * gathers edits and turns them into a Copy of its origin, or into a new node made by OraEmit.
 */
#pragma warning disable 1591

namespace Miberia.Ora.Sql.Ast {
  using System;
  using System.Collections.Immutable;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;
  using Miberia.Assessment.AssessmentMode.Attributes;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  
  using SqlAtom = Zenletia.Common.AST.Atom;
  using SqlNode = Zenletia.Common.AST.IAst;
  
  using CommonAST = Zenletia.Common.AST;


  public class OraSampleClause: OraCompound, Miberia.AnsiSql.AST.ISqlTableFactorOption {
    
    /// <summary>
    /// Sample, Lpar, SamplePercent and Rpar are non-null when the node is built through an internal
    /// constructor; Block and Seed are Options, so a missing one is an empty option rather than
    /// null.
    /// </summary>
    public readonly OraKeyword Sample;
    public readonly Zenletia.Common.AST.Option<OraKeyword> Block;
    public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
    public readonly Miberia.AnsiSql.AST.SqlExpr SamplePercent;
    public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
    public readonly Zenletia.Common.AST.Option<OraSeed> Seed;
    public const string NodeName = "SampleClause";
    
    /// <summary>
    /// MemberValidation runs inside the constructor initializer, ahead of the base constructor; it
    /// either returns true or throws, so the conditional passes sample through unchanged and serves
    /// only to run the check first.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraSampleClause(OraKeyword sample, Zenletia.Common.AST.Option<OraKeyword> block, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr samplePercent, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<OraSeed> seed): this(MemberValidation(sample, lpar, samplePercent, rpar) ? sample : null, block, lpar, samplePercent, rpar, seed, 0) {

    }
    
    /// <summary>
    /// Checks in the order Sample, Lpar, SamplePercent, Rpar and names only the first missing one
    /// as the parameter name; with both lpar and rpar null the exception names "Lpar". Block and
    /// Seed are not checked because they are options.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraKeyword sample, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr samplePercent, Miberia.AnsiSql.AST.SqlPunctuator rpar) {
      var missingMember =
        (sample == null) ? "Sample" :
        (lpar == null) ? "Lpar" :
        (samplePercent == null) ? "SamplePercent" :
        (rpar == null) ? "Rpar" : 
        null;
      
      if (missingMember != null) {
        throw new ArgumentNullException(missingMember, "OraSampleClause must not contain null members.");
      }
      
      return true;
    }
    
    /// <summary>
    /// Assigns without validation and is used by the serializer's CreateObject; the int parameter
    /// only separates this overload from the validating internal one with the same children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraSampleClause(OraKeyword sample, Zenletia.Common.AST.Option<OraKeyword> block, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr samplePercent, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<OraSeed> seed, int __filler): base(0) {
      this.Sample = sample;
      this.Block = block;
      this.Lpar = lpar;
      this.SamplePercent = samplePercent;
      this.Rpar = rpar;
      this.Seed = seed;
      
    }
    
    /// <summary>
    /// Runs the same check as the plain internal constructor, but also passes the source location
    /// by ref to the base, with the error flag false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraSampleClause(OraKeyword sample, Zenletia.Common.AST.Option<OraKeyword> block, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr samplePercent, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<OraSeed> seed, ref Zenletia.Common.AST.LocationInfo locationInfo): this(ref locationInfo, MemberValidation(sample, lpar, samplePercent, rpar) ? sample : null, block, lpar, samplePercent, rpar, seed) {

    }
    
    [ExcludeFromCodeCoverage]
    protected OraSampleClause(ref Zenletia.Common.AST.LocationInfo locationInfo, OraKeyword sample, Zenletia.Common.AST.Option<OraKeyword> block, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr samplePercent, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<OraSeed> seed): base(ref locationInfo, false) {
      this.Sample = sample;
      this.Block = block;
      this.Lpar = lpar;
      this.SamplePercent = samplePercent;
      this.Rpar = rpar;
      this.Seed = seed;
      
    }
    
    /// <summary>
    /// Sets no children, so every child field keeps its default value; isError goes to the base
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraSampleClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {

    }
    
    [ExcludeFromCodeCoverage]
    protected internal OraSampleClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text) {

    }
    
    /// <summary>
    /// Error node with only a location, made by the factory's CreateErrorNode; its children are
    /// left at their defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraSampleClause(ref Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true) {

    }
    
    [ExcludeFromCodeCoverage]
    protected OraSampleClause(Zenletia.Common.AST.PlainAtom node): base(node) {

    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.SampleClause; } }
    
    /// <summary>
    /// Indexes follow source order: 0 Sample, 1 Block, 2 Lpar, 3 SamplePercent, 4 Rpar, 5 Seed.
    /// Block and Seed fill the slot through their Option, and any index outside 0 to 5 throws,
    /// which matches SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
      switch (index) {
        case 0: return slot.Fill(Sample);
        case 1: return Block.Fill(ref slot);
        case 2: return slot.Fill(Lpar);
        case 3: return slot.Fill(SamplePercent);
        case 4: return slot.Fill(Rpar);
        case 5: return Seed.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 6; } }
    
    /// <summary>
    /// Supplies the error nodes and builders for this node type through the static Factory
    /// property.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Zenletia.Common.AST.Factory<OraSampleClause, OraSampleClause.Builder> {
      protected override OraSampleClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
        return new OraSampleClause(ref location);
      }
      
      protected override OraSampleClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
        return new OraSampleClause(text);
      }
      
      public override OraSampleClause.Builder CreateBuilder(OraSampleClause node) {
        return new OraSampleClause.Builder(node);
      }
    }
    
    private static NodeFactory factory;
    
    /// <summary>
    /// Creates the factory on first access and returns that same instance afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<OraSampleClause, OraSampleClause.Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    /// <summary>
    /// A null argument keeps the current child. For block, null keeps Block, true sets the Block
    /// keyword and false clears it; a seed of null keeps Seed, while a supplied empty option clears
    /// it. Sample, Lpar and Rpar are reused from this node. For example, Copy(block: false) on a
    /// node that has BLOCK returns a node with the same percent and seed and an empty Block, and
    /// TrackCopy then records it against the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraSampleClause Copy(bool? block = null, Miberia.AnsiSql.AST.SqlExpr samplePercent = null, Option<OraSeed>? seed = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      var newNode = OraEmit.Instance.CreateSampleClause(Sample, block.HasValue ? (block.Value ? (Option<OraKeyword>) Keyword.Block : Option.Empty) : Block, Lpar, samplePercent ?? SamplePercent, Rpar, seed.HasValue ? seed.Value : Seed);
      TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }
    
    /// <summary>
    /// Runs ctx.Apply on each of the six children and builds a new node from the results through
    /// OraEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return OraEmit.Instance.CreateSampleClause(ctx.Apply(Sample), ctx.Apply(Block), ctx.Apply(Lpar), ctx.Apply(SamplePercent), ctx.Apply(Rpar), ctx.Apply(Seed));
    }
    
    /// <summary>
    /// Exported as an ISerializerDelegate; Key ties serialized data to this serializer.
    /// </summary>
    [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
    internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<OraSampleClause> {
      public override long Key { get { return uniqueKey; } }
      
      /// <summary>
      /// The write order must match the read order in CreateObject; the options serialize
      /// themselves, so empty ones are written too.
      /// </summary>
      protected override void WriteChildren(OraSampleClause node, SerializerContext ctx) {
        ctx.Write(node.Sample);
        node.Block.Serialize(ctx);
        ctx.Write(node.Lpar);
        ctx.Write(node.SamplePercent);
        ctx.Write(node.Rpar);
        node.Seed.Serialize(ctx);
      }
      
      /// <summary>
      /// Reads the children back in write order and uses the non-validating constructor.
      /// </summary>
      protected override OraSampleClause CreateObject(SerializerContext ctx) {
        return new OraSampleClause((OraKeyword) ctx.Read(), Option<OraKeyword>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator) ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr) ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator) ctx.Read(), Option<OraSeed>.Read(ctx), 0);
      }
    }
    
    private const long uniqueKey = 639276723780646629;
    /// <summary>Term used to build SampleClause nodes</summary>
    [ExcludeFromCodeCoverage]
    public class Builder: Zenletia.Common.AST.CompoundBuilder<OraSampleClause> {
      
      /// <summary>
      /// From an origin, block becomes true only if the origin has Block and otherwise stays null,
      /// which Copy treats as keep; the percent is copied, and the seed only when present.
      /// </summary>
      public Builder(OraSampleClause origin = null): base(origin) {
        if (origin != null) {
          if (origin.Block.HasValue) {
            this.block = origin.Block.HasValue;
          }
          this.samplePercent.Value = origin.SamplePercent;
          if (origin.Seed.HasValue) {
            this.seed.Value = origin.Seed.Value;
          }
        }
      }
      
      public override int TypeId { get { return OraConstants.SampleClause; } }
      
      /// <summary>
      /// Null means keep the origin's Block (or none for a new node), true adds the keyword and
      /// false removes it.
      /// </summary>
      private bool? block;
      public bool? Block {
        get { return block; }
        set {
          block = value;
          SetModified();
        }
      }
      
      private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> samplePercent;
      public Miberia.AnsiSql.AST.SqlExpr SamplePercent {
        get { return samplePercent.Value; }
        // Rejects null so the required percentage can't be cleared through the builder.
        set { samplePercent.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SamplePercent value can't be null."), this); }
      }
      /// <summary>
      /// Gets a child builder for the percentage from the given factory so it can be edited in
      /// place; BuildImpl reads the result through samplePercent.GetValue().
      /// </summary>
      public TBuilder GetSamplePercentBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlExpr where TBuilder: BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return GetBuilder(factory, ref samplePercent);
      }
      
      public void SetSamplePercentBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlExpr {
        samplePercent.SetBuilder(builder, this);
      }
      
      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetSamplePercentSlot() {
        return CreateMemberProxy(this, builder => ref builder.samplePercent);
      }
      
      private Zenletia.Common.AST.BaseBuilder.Member<OraSeed> seed;
      public OraSeed Seed {
        get { return seed.Value; }
        // Unlike SamplePercent, null is accepted, since the seed is optional.
        set { seed.SetValue(value, this); }
      }
      public TBuilder GetSeedBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: OraSeed where TBuilder: BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return GetBuilder(factory, ref seed);
      }
      
      public void SetSeedBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: OraSeed {
        seed.SetBuilder(builder, this);
      }
      
      public Zenletia.Common.AST.MemberProxy<OraSeed> GetSeedSlot() {
        return CreateMemberProxy(this, builder => ref builder.seed);
      }
      
      /// <summary>
      /// With an origin, Copy keeps the origin's Sample, Lpar and Rpar; a seed child builder, when
      /// one is set, takes priority over the stored seed value. Without an origin, OraEmit builds
      /// the node from the percent, block flag, seed and the builder's Comments.
      /// </summary>
      protected override OraSampleClause BuildImpl() {
        if (Origin != null) {
          return Origin.Copy(this.block
            , this.samplePercent.GetValue()
            , ((Zenletia.Common.AST.IBuilder<OraSeed>) this.seed.Builder)?.Build() ?? this.seed.Value
            , CopyTrackerToken);
        }
        
        try {
          
          return OraEmit.Instance.SampleClause(
              this.samplePercent.GetValue(),
              this.block,
              ((Zenletia.Common.AST.IBuilder<OraSeed>) this.seed.Builder)?.Build() ?? this.seed.Value,
              this.Comments);
        }
        catch (ArgumentNullException ex) {
          // Turns a null-argument failure from OraEmit into the builder's missing-member
          // exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}

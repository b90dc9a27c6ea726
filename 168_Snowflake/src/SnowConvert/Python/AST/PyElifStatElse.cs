/*
 * Defines immutable syntax-tree nodes for Python conditional clauses: an elif clause that can
 * carry an optional trailing else, the else clause itself, and the abstract base shared by if
 * statements. The concrete nodes check their required children in their constructors and expose
 * them as numbered slots for traversal. They can be copied with chosen children swapped,
 * serialized child by child in slot order, and assembled through a mutable nested Builder. Copy,
 * Replace and the builders make new nodes through PyEmit.Instance rather than calling
 * constructors, and each serializer must read children back in exactly the order it wrote them.
 */
using System;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable 1591


using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;



namespace Snowflake.SnowConvert.Python.AST {

  
  /// <summary>
  /// Elif clause whose four required children come from PyElifStat, plus an optional else clause;
  /// GetName takes its name from the attached else (through PyElse.GetName, its block's name) and
  /// returns null when Else.Value is null.
  /// </summary>
  public   class PyElifStatElse:  PyElifStat{
    /// <summary>
    /// Optional child; it is never null-checked in MemberValidation, so an elif without an else is
    /// valid, and it occupies slot 4.
    /// </summary>
    public readonly Option<PyElse> Else;
    public const string NodeName = "ElifStatElse";
    public override string GetName() {
      return Else.Value?.GetName();
    }
    
    
    
    /// <summary>
    /// Created lazily on the first read of the Factory property and then reused.
    /// </summary>
    private static Factory432 factory;
    /// <summary>
    /// Returned as the serializer Key for this node type.
    /// </summary>
    private const long uniqueKey = 638309936253301440L;

    /// <summary>
    /// The conditional call runs MemberValidation inside the constructor initializer, before
    /// chaining, so a null required member throws instead of building a half-filled node; the
    /// trailing 0 selects the overload that assigns without checking.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyElifStatElse(PyKeyword elif, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, Option<PyElse> @else):this(MemberValidation(elif,namedExpr,colon,block)?elif:null, namedExpr, colon, block, @else, 0) {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PyKeyword elif, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block) {
      // Checks run in slot order and the first null wins, so with namedExpr and block both null
      // the exception names "NamedExpr".
      var _failedCondition_ = elif == null?"Elif":namedExpr == null?"NamedExpr":colon == null?"Colon":block == null?"Block":null;
      if (_failedCondition_ != null) throw new ArgumentNullException(_failedCondition_, "PyElifStatElse must not contain null members.");
      return true;
    }

    /// <summary>
    /// Assigns without validation; the serializer's CreateObject uses this overload, and __filler
    /// only distinguishes its signature from the validating constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyElifStatElse(PyKeyword elif, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, Option<PyElse> @else, int __filler) : base(elif, namedExpr, colon, block, 0) {
      this.Else = @else;
    }

    /// <summary>
    /// Validating variant that also records source location, chaining to the protected location
    /// constructor below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyElifStatElse(PyKeyword elif, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, Option<PyElse> @else, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(elif,namedExpr,colon,block)?elif:null, namedExpr, colon, block, @else) {
    }

    [ExcludeFromCodeCoverage]
    protected PyElifStatElse(ref LocationInfo locationInfo, PyKeyword elif, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, Option<PyElse> @else) :base(ref locationInfo, elif, namedExpr, colon, block) {
      this.Else = @else;
    }

    /// <summary>
    /// Error-node constructor that passes the error flag through and leaves every child unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyElifStatElse(ref LocationInfo locationInfo, bool isError) :base(ref locationInfo, isError) {
    }

    
    /// <summary>
    /// Error node holding raw text atoms; Factory432 uses it to make error nodes from text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyElifStatElse(Sequence<PlainAtom> text) : base(text) {  }

    
    /// <summary>
    /// Location-only error node: it always passes true as the error flag, and Factory432 creates it
    /// from a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyElifStatElse(ref LocationInfo locationInfo) : base(ref locationInfo, true) {  }

    
    [ExcludeFromCodeCoverage]
    protected PyElifStatElse(PlainAtom node) : base(node) {  }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PyConstants.ElifStatElse; } }

    /// <summary>
    /// Slot indices 0 to 4 follow the same order as SlotCount, Copy, Replace and the serializer;
    /// the optional Else fills its own slot through Option.Fill.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Any index outside 0 to 4 throws ArgumentException.
      switch (index) {
        case 0: return slot.Fill(this.Elif);
        case 1: return slot.Fill(this.NamedExpr);
        case 2: return slot.Fill(this.Colon);
        case 3: return slot.Fill(this.Block);
        case 4: return this.Else.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount{ get { return 5; } }

    [ExcludeFromCodeCoverage]
    public static Factory<PyElifStatElse, Builder> Factory {
      get {
        if (factory == null) factory = new Factory432();
        return factory;
      }
    }

    /// <summary>
    /// Routes copies requested through the PyElifStat base to this type's Copy, so the result stays
    /// a PyElifStatElse and keeps its current Else.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override PyElifStat CopyElifStat(PyNamedExpr namedExpr, PyBlock block, ICopyTrackerTokenSource trackerTokenSource) {
      return Copy(namedExpr: namedExpr, block: block, trackerTokenSource: trackerTokenSource);
    }

    #region Copy/Replace
    
    /// <summary>
    /// Null namedExpr or block means keep the current child; Else uses a nullable Option so that
    /// passing no argument (keep) differs from passing an empty Option (drop the else); Elif and
    /// Colon are always reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyElifStatElse Copy(PyNamedExpr namedExpr = null, PyBlock block = null, Option<PyElse>? @else = default, ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = PyEmit.Instance.CreateElifStatElse(this.Elif, namedExpr ?? this.NamedExpr, this.Colon, block ?? this.Block, @else.HasValue ? @else.Value : this.Else);
      // Records the link between this node and the copy, using trackerTokenSource when one is
      // given.
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return PyEmit.Instance.CreateElifStatElse(ctx.Apply(this.Elif), ctx.Apply(this.NamedExpr), ctx.Apply(this.Colon), ctx.Apply(this.Block), ctx.Apply(this.Else));
    }
    #endregion

    /// <summary>
    /// Supplies error nodes and builders for this node type through the shared Factory property.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class Factory432 : Factory<PyElifStatElse, PyElifStatElse.Builder> {

      protected override PyElifStatElse CreateErrorNode(ref LocationInfo location) {
        return new PyElifStatElse(ref location);
      }

      protected override PyElifStatElse CreateErrorNode(Sequence<PlainAtom> text) {
        return new PyElifStatElse(text);
      }
      
      public override PyElifStatElse.Builder CreateBuilder(PyElifStatElse node) { return new PyElifStatElse.Builder(node); }



    }

    /// <summary>
    /// Exported as an ISerializerDelegate so it can be discovered through MEF composition.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : Compound.CompoundSerializer<PyElifStatElse> {

      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Write order here is the contract CreateObject depends on: four required children, then the
      /// optional Else.
      /// </summary>
      protected override void WriteChildren(PyElifStatElse node, SerializerContext ctx) {
        ctx.Write(node.Elif);
        ctx.Write(node.NamedExpr);
        ctx.Write(node.Colon);
        ctx.Write(node.Block);
        node.Else.Serialize(ctx);
      }

      protected override PyElifStatElse CreateObject(SerializerContext ctx) {
        // Reads in write order and uses the non-validating constructor, so restored nodes skip the
        // null checks.
        return new PyElifStatElse((PyKeyword)ctx.Read(), (PyNamedExpr)ctx.Read(), (PyPunctuator)ctx.Read(), (PyBlock)ctx.Read(), Option<PyElse>.Read(ctx), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyElifStatElse> {

      /// <summary>
      /// Seeding from an origin copies only NamedExpr, Block and Else; the Elif keyword and Colon
      /// are not held by the builder and come from the origin when BuildImpl calls Copy.
      /// </summary>
      public Builder(PyElifStatElse origin = null):base(origin) {
        if (origin != null) {
          this.namedExpr.Value = origin.NamedExpr;
          this.block.Value = origin.Block;
          if (origin.Else.HasValue) {
            this.@else.Value = origin.Else.Value;
          }
        }
      }

      public override int TypeId{ get { return PyConstants.ElifStatElse; } }

      #region NamedExpr
      Member<PyNamedExpr> namedExpr;

      public PyNamedExpr NamedExpr { 
        get { return namedExpr.Value; }
        // Rejects null, because NamedExpr is a required member of the node.
        set { namedExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NamedExpr value can't be null."), this); }
      }

      public TBuilder GetNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyNamedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder(factory, ref namedExpr);
      }

      public void SetNamedExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyNamedExpr {
        this.namedExpr.SetBuilder(builder, this);
      }

      public MemberProxy<PyNamedExpr> GetNamedExprSlot() {
        return CreateMemberProxy<Builder, PyNamedExpr>(this, static builder => ref builder.namedExpr);
      }
      #endregion

      #region Block
      Member<PyBlock> block;

      public PyBlock Block { 
        get { return block.Value; }
        // Rejects null for the same reason as NamedExpr.
        set { block.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Block value can't be null."), this); }
      }

      public TBuilder GetBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyBlock where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder(factory, ref block);
      }

      public PyBlock.Builder GetBlockBuilder() {
        return this.GetBlockBuilder(PyBlock.Factory);
      }

      public void SetBlockBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock {
        this.block.SetBuilder(builder, this);
      }

      public MemberProxy<PyBlock> GetBlockSlot() {
        return CreateMemberProxy<Builder, PyBlock>(this, static builder => ref builder.block);
      }
      #endregion

      #region Else
      Member<PyElse> @else;

      public PyElse Else { 
        get { return @else.Value; }
        // Accepts null, unlike the required members, since the else clause is optional.
        set { @else.SetValue(value, this); }
      }

      public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyElse where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder(factory, ref @else);
      }

      /// <summary>
      /// Convenience overload that builds the else clause with the default PyElse factory.
      /// </summary>
      public PyElse.Builder GetElseBuilder() {
        return this.GetElseBuilder(PyElse.Factory);
      }

      public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyElse {
        this.@else.SetBuilder(builder, this);
      }

      public MemberProxy<PyElse> GetElseSlot() {
        return CreateMemberProxy<Builder, PyElse>(this, static builder => ref builder.@else);
      }
      #endregion


      #region Build
      /// <summary>
      /// With an origin the node is copied, and a pending child builder takes precedence over a
      /// stored value; without one a fresh node is emitted with the builder's comments.
      /// </summary>
      protected override PyElifStatElse BuildImpl() {
        if((this.Origin != null)) return this.Origin.Copy(namedExpr.GetValue(), block.Builder?.Build() ?? block.Value, @else.Builder?.Build() ?? @else.Value, this.CopyTrackerToken);
        try {
          return PyEmit.Instance.ElifStatElse(namedExpr.GetValue(), block.Builder?.Build() ?? block.Value, @else.Builder?.Build() ?? @else.Value, comments:this.Comments);
        }
        catch (ArgumentNullException ex) {
          throw this.GetMissingMemberException(ex);
        }
      }
      #endregion
    }
  }

  
  /// <summary>
  /// Else clause made of the else keyword, a colon and a block, all required; GetName returns the
  /// block's name.
  /// </summary>
  public   class PyElse:  PyCompound{
    public readonly PyKeyword Else;
    public readonly PyPunctuator Colon;
    public readonly PyBlock Block;
    public const string NodeName = "Else";
    public override string GetName() {
      return Block.GetName();
    }
    
    
    
    private static Factory433 factory;
    private const long uniqueKey = 638309936253302450L;

    [ExcludeFromCodeCoverage]
    internal PyElse(PyKeyword @else, PyPunctuator colon, PyBlock block):this(MemberValidation(@else,colon,block)?@else:null, colon, block, 0) {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PyKeyword @else, PyPunctuator colon, PyBlock block) {
      // A null keyword is reported under NodeName, so the exception names "Else" rather than a
      // separate keyword label.
      var _failedCondition_ = @else == null?NodeName:colon == null?"Colon":block == null?"Block":null;
      if (_failedCondition_ != null) throw new ArgumentNullException(_failedCondition_, "PyElse must not contain null members.");
      return true;
    }

    /// <summary>
    /// Non-validating constructor used by the serializer; __filler only separates its signature
    /// from the validating one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyElse(PyKeyword @else, PyPunctuator colon, PyBlock block, int __filler) : base(0) {
      this.Else = @else;
      this.Colon = colon;
      this.Block = block;
    }

    /// <summary>
    /// Validating constructor that also records source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyElse(PyKeyword @else, PyPunctuator colon, PyBlock block, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(@else,colon,block)?@else:null, colon, block) {
    }

    [ExcludeFromCodeCoverage]
    protected PyElse(ref LocationInfo locationInfo, PyKeyword @else, PyPunctuator colon, PyBlock block) :base(ref locationInfo, false) {
      this.Else = @else;
      this.Colon = colon;
      this.Block = block;
    }

    [ExcludeFromCodeCoverage]
    protected PyElse(ref LocationInfo locationInfo, bool isError) :base(ref locationInfo, isError) {
    }

    
    [ExcludeFromCodeCoverage]
    protected internal PyElse(Sequence<PlainAtom> text) : base(text) {  }

    
    [ExcludeFromCodeCoverage]
    protected internal PyElse(ref LocationInfo locationInfo) : base(ref locationInfo, true) {  }

    
    [ExcludeFromCodeCoverage]
    protected PyElse(PlainAtom node) : base(node) {  }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PyConstants.Else; } }

    /// <summary>
    /// Three slots in the order keyword, colon, block, the same order the serializer writes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0: return slot.Fill(this.Else);
        case 1: return slot.Fill(this.Colon);
        case 2: return slot.Fill(this.Block);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount{ get { return 3; } }

    [ExcludeFromCodeCoverage]
    public static Factory<PyElse, Builder> Factory {
      get {
        if (factory == null) factory = new Factory433();
        return factory;
      }
    }

    #region Copy/Replace
    
    /// <summary>
    /// Only the block can be replaced; the keyword and colon are always reused from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyElse Copy(PyBlock block = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = PyEmit.Instance.CreateElse(this.Else, this.Colon, block ?? this.Block);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Applies the replacer to all three children in slot order.
      return PyEmit.Instance.CreateElse(ctx.Apply(this.Else), ctx.Apply(this.Colon), ctx.Apply(this.Block));
    }
    #endregion

    /// <summary>
    /// Supplies error nodes and builders for PyElse through its Factory property.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class Factory433 : Factory<PyElse, PyElse.Builder> {

      protected override PyElse CreateErrorNode(ref LocationInfo location) {
        return new PyElse(ref location);
      }

      protected override PyElse CreateErrorNode(Sequence<PlainAtom> text) {
        return new PyElse(text);
      }
      
      public override PyElse.Builder CreateBuilder(PyElse node) { return new PyElse.Builder(node); }



    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : Compound.CompoundSerializer<PyElse> {

      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// The read order in CreateObject must match this write order.
      /// </summary>
      protected override void WriteChildren(PyElse node, SerializerContext ctx) {
        ctx.Write(node.Else);
        ctx.Write(node.Colon);
        ctx.Write(node.Block);
      }

      protected override PyElse CreateObject(SerializerContext ctx) {
        return new PyElse((PyKeyword)ctx.Read(), (PyPunctuator)ctx.Read(), (PyBlock)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyElse> {

      /// <summary>
      /// Only the block is seeded, because it is the only child the builder can change.
      /// </summary>
      public Builder(PyElse origin = null):base(origin) {
        if (origin != null) {
          this.block.Value = origin.Block;
        }
      }

      public override int TypeId{ get { return PyConstants.Else; } }

      #region Block
      Member<PyBlock> block;

      public PyBlock Block { 
        get { return block.Value; }
        // Rejects null because the block is required.
        set { block.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Block value can't be null."), this); }
      }

      public TBuilder GetBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyBlock where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder(factory, ref block);
      }

      public PyBlock.Builder GetBlockBuilder() {
        return this.GetBlockBuilder(PyBlock.Factory);
      }

      public void SetBlockBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock {
        this.block.SetBuilder(builder, this);
      }

      public MemberProxy<PyBlock> GetBlockSlot() {
        return CreateMemberProxy<Builder, PyBlock>(this, static builder => ref builder.block);
      }
      #endregion


      #region Build
      /// <summary>
      /// Copies the origin when one exists, otherwise emits a new else clause with the builder's
      /// comments; a missing block is reported as a missing-member exception.
      /// </summary>
      protected override PyElse BuildImpl() {
        if((this.Origin != null)) return this.Origin.Copy(block.Builder?.Build() ?? block.Value, this.CopyTrackerToken);
        try {
          return PyEmit.Instance.Else(block.Builder?.Build() ?? block.Value, comments:this.Comments);
        }
        catch (ArgumentNullException ex) {
          throw this.GetMissingMemberException(ex);
        }
      }
      #endregion
    }
  }

  
  /// <summary>
  /// Abstract base for if statements holding the keyword, condition, colon and block; its
  /// constructors assign children without null checks.
  /// </summary>
  public abstract class PyIf:  PyCompoundStat{
    public readonly PyKeyword If;
    public readonly PyNamedExpr NamedExpr;
    public readonly PyPunctuator Colon;
    public readonly PyBlock Block;
    public const string NodeName = "If";
    #region Copy/Replace
    
    /// <summary>
    /// Null arguments are passed on to CopyIf, which each subclass implements to return a copy of
    /// its own type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyIf Copy(PyNamedExpr namedExpr = null, PyBlock block = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      return CopyIf(namedExpr: namedExpr, block: block, trackerTokenSource: trackerTokenSource);
    }
    #endregion

    [ExcludeFromCodeCoverage]
    protected abstract PyIf CopyIf(PyNamedExpr namedExpr, PyBlock block, ICopyTrackerTokenSource trackerTokenSource);
    
    
    
    /// <summary>
    /// Takes the same __filler marker as the subclass constructors, so this is the path that
    /// assigns without validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyIf(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, int __filler) : base(0) {
      this.If = @if;
      this.NamedExpr = namedExpr;
      this.Colon = colon;
      this.Block = block;
    }

    [ExcludeFromCodeCoverage]
    protected PyIf(ref LocationInfo locationInfo, PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block) :base(ref locationInfo, false) {
      this.If = @if;
      this.NamedExpr = namedExpr;
      this.Colon = colon;
      this.Block = block;
    }

    [ExcludeFromCodeCoverage]
    protected PyIf(ref LocationInfo locationInfo, bool isError) :base(ref locationInfo, isError) {
    }

    
    [ExcludeFromCodeCoverage]
    protected PyIf(Sequence<PlainAtom> text) : base(text) {  }

    
    [ExcludeFromCodeCoverage]
    protected PyIf(ref LocationInfo locationInfo) : base(ref locationInfo, true) {  }

    
    [ExcludeFromCodeCoverage]
    protected PyIf(PlainAtom node) : base(node) {  }
  }

}

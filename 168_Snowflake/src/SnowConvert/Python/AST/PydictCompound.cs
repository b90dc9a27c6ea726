/*
 * Defines two Python AST node types for `if` statements: PyIfElif, an `if` followed by a required
 * elif part, and PyIfElse, an `if` with an optional `else`. Each keeps the `if` keyword,
 * condition, colon and block that PyIf holds, adds one more child, and exposes all five children
 * through indexed slots in a fixed order. Nodes can be copied with some children swapped, rebuilt
 * through a replacer context, written and read by a keyed serializer, or edited through a nested
 * Builder. A Builder that starts from an existing node builds through that node's Copy; one with
 * no origin builds through PyEmit.Instance, and a missing member there is reported through
 * GetMissingMemberException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST {
  // Conditionals:

  /// <summary>  /// PyIfElif: IfElif node in Python AST  /// </summary>
  public class PyIfElif: PyIf {
    /// <summary>
    /// The trailing elif part of the chain. It is assigned only in constructors, and the validating
    /// internal constructors reject null for it.
    /// </summary>
    public readonly PyElifStat ElifStat;

    /// <summary>  /// Returns the name of the first present Python elif statement  /// </summary>
    public override string GetName() => ElifStat.GetName();

    /// <summary>  /// NodeName: the identifier string used in Python AST  /// </summary>
    public const string NodeName = "IfElif";
    [ExcludeFromCodeCoverage]
    internal PyIfElif(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat): this(MemberValidation(@if, namedExpr, colon, block, elifStat)? @if: null, namedExpr, colon, block, elifStat, 0) {
    }
    /// <summary>
    /// Checks the members in declaration order and throws ArgumentNullException naming only the
    /// first null one. For example, if both colon and block are null, only "Colon" is reported. A
    /// null `if` keyword is reported under PyIf.NodeName rather than a member name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat) {
      var nullMemberName = @if is null? PyIf.NodeName
                         : namedExpr is null? "NamedExpr"
                         : colon is null? "Colon"
                         : block is null? "Block"
                         : elifStat is null? "ElifStat"
                         : null;
      if (nullMemberName != null) {
        throw new ArgumentNullException(nullMemberName, "PyIfElif must not contain null members.");
      }
      return true;
    }
    /// <summary>
    /// Does no null checks; the serializer's CreateObject uses it, so deserialized nodes skip
    /// validation. The unused int parameter only makes this signature differ from the validating
    /// internal constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyIfElif(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat, int __filler): base(@if, namedExpr, colon, block, 0) {
      ElifStat = elifStat;
    }
    /// <summary>
    /// Same validation as the constructor without location, but also records source location; it
    /// forwards to the protected location-first overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyIfElif(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat, ref Zenletia.Common.AST.LocationInfo locationInfo): this(ref locationInfo, MemberValidation(@if, namedExpr, colon, block, elifStat)? @if: null, namedExpr, colon, block, elifStat) {
    }
    [ExcludeFromCodeCoverage]
    protected PyIfElif(ref Zenletia.Common.AST.LocationInfo locationInfo, PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat): base(ref locationInfo, @if, namedExpr, colon, block) {
      ElifStat = elifStat;
    }
    /// <summary>
    /// Builds a node flagged by the given isError value, with no children set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyIfElif(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
    }
    /// <summary>
    /// Builds a node from raw text atoms; Factory434 uses it to create error nodes from text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyIfElif(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text) {
    }
    /// <summary>
    /// Always creates an error node, passing true as isError; Factory434 uses it to create
    /// location-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyIfElif(ref Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true) {
    }
    [ExcludeFromCodeCoverage]
    protected PyIfElif(Zenletia.Common.AST.PlainAtom node): base(node) {
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return PyConstants.IfElif;
      }
    }
    /// <summary>
    /// Slot order 0–4 is If, NamedExpr, Colon, Block, ElifStat, matching SlotCount and the
    /// serializer's write order. Tokens are filled as Atom and subtrees as ICompound. Any other
    /// index, including a negative one, throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
      switch (index) {
      case 0:
        return slot.Fill((Zenletia.Common.AST.Atom)this.If);
      case 1:
        return slot.Fill((Zenletia.Common.AST.ICompound)this.NamedExpr);
      case 2:
        return slot.Fill((Zenletia.Common.AST.Atom)this.Colon);
      case 3:
        return slot.Fill((Zenletia.Common.AST.ICompound)this.Block);
      case 4:
        return slot.Fill((Zenletia.Common.AST.ICompound)this.ElifStat);
      default:
        throw new System.ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 5;
      }
    }
    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static Factory434 factory;
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<PyIfElif, PyIfElif.Builder> Factory {
      get {
        return factory ?? (factory = new Factory434());
      }
    }
    /// <summary>
    /// Returned as the Serializer's Key, so it ties serialized data to this node type and must
    /// differ from the keys of other node types.
    /// </summary>
    private const long uniqueKey = 638309936253304070L;
    [ExcludeFromCodeCoverage]
    private class Factory434: Zenletia.Common.AST.Factory<PyIfElif, PyIfElif.Builder> {
      protected override PyIfElif CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
        return new PyIfElif(ref location);
      }
      protected override PyIfElif CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
        return new PyIfElif(text);
      }
      public override PyIfElif.Builder CreateBuilder(PyIfElif node) {
        return new PyIfElif.Builder(node);
      }
    }
    /// <summary>
    /// Hook for copies made at the PyIf level. Passing null for elifStat makes Copy keep the
    /// current ElifStat, so only the condition and block can change here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override PyIf CopyIf(PyNamedExpr namedExpr, PyBlock block, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(namedExpr, block, null, trackerTokenSource);
    [ExcludeFromCodeCoverage]
    public PyIfElif Copy(PyNamedExpr namedExpr = null, PyBlock block = null, PyElifStat elifStat = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      // Null arguments fall back to the current children, so Copy can replace a child but never
      // clear one. The If and Colon tokens are always reused from this node. TrackCopy then links
      // the new node to this one through the tracker source.
      var result = PyEmit.Instance.CreateIfElif(this.If, namedExpr ?? this.NamedExpr, this.Colon, block ?? this.Block, elifStat ?? this.ElifStat);
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      // Runs every child, tokens included, through ctx.Apply and builds a fresh node from the
      // results through PyEmit.Instance.CreateIfElif.
      return PyEmit.Instance.CreateIfElif(ctx.Apply<PyKeyword>(this.If), ctx.Apply<PyNamedExpr>(this.NamedExpr), ctx.Apply<PyPunctuator>(this.Colon), ctx.Apply<PyBlock>(this.Block), ctx.Apply<PyElifStat>(this.ElifStat));
    }
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<PyIfElif> {
      public override long Key {
        get {
          return PyIfElif.uniqueKey;
        }
      }
      /// <summary>
      /// The write order here must match the read order in CreateObject, because children are read
      /// back by position, not by name.
      /// </summary>
      protected override void WriteChildren(PyIfElif node, Zenletia.Common.Serialization.SerializerContext ctx) {
        ctx.Write<PyKeyword>(node.If);
        ctx.Write<PyNamedExpr>(node.NamedExpr);
        ctx.Write<PyPunctuator>(node.Colon);
        ctx.Write<PyBlock>(node.Block);
        ctx.Write<PyElifStat>(node.ElifStat);
      }
      protected override PyIfElif CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
        // Reads the five children in the same order WriteChildren wrote them and calls the filler
        // constructor, which does no null checks.
        return new PyIfElif((PyKeyword)ctx.Read(), (PyNamedExpr)ctx.Read(), (PyPunctuator)ctx.Read(), (PyBlock)ctx.Read(), (PyElifStat)ctx.Read(), 0);
      }
    }
    [ExcludeFromCodeCoverage]
    public class Builder: Zenletia.Common.AST.CompoundBuilder<PyIfElif> {
      /// <summary>
      /// Seeds the builder's members from origin. If and Colon have no builder members; they come
      /// back from origin because BuildImpl then goes through origin.Copy.
      /// </summary>
      public Builder(PyIfElif origin = null): base(origin) {
        if (origin != null) {
          this.namedExpr.Value = origin.NamedExpr;
          this.block.Value = origin.Block;
          this.elifStat.Value = origin.ElifStat;
        }
      }
      public override int TypeId {
        get {
          return PyConstants.IfElif;
        }
      }
      private Zenletia.Common.AST.BaseBuilder.Member<PyNamedExpr> namedExpr;
      public PyNamedExpr NamedExpr {
        get {
          return this.namedExpr.Value;
        }
        set {
          // Null is rejected, so a member that has been set cannot be unset through this property.
          this.namedExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NamedExpr value can't be null."), this);
        }
      }
      /// <summary>
      /// Gets a child builder for NamedExpr from the base GetBuilder, passing the member by
      /// reference so the member records that builder.
      /// </summary>
      public TBuilder GetNamedExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: PyNamedExpr where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyNamedExpr, TNode, TBuilder>(factory, ref this.namedExpr);
      }
      /// <summary>
      /// Attaches an existing child builder to the NamedExpr member.
      /// </summary>
      public void SetNamedExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: PyNamedExpr {
        this.namedExpr.SetBuilder(builder, this);
      }
      /// <summary>
      /// Returns a proxy over the NamedExpr member; the lambda returns a ref to the field, so the
      /// proxy works on this builder's own storage.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<PyNamedExpr> GetNamedExprSlot() {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<PyIfElif.Builder, PyNamedExpr>(this, (PyIfElif.Builder builder) => ref builder.namedExpr);
      }
      private Zenletia.Common.AST.BaseBuilder.Member<PyBlock> block;
      public PyBlock Block {
        get {
          return this.block.Value;
        }
        set {
          this.block.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Block value can't be null."), this);
        }
      }
      public TBuilder GetBlockBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: PyBlock where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyBlock, TNode, TBuilder>(factory, ref this.block);
      }
      /// <summary>
      /// Shortcut for the generic overload using PyBlock.Factory.
      /// </summary>
      public PyBlock.Builder GetBlockBuilder() {
        return this.GetBlockBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);
      }
      public void SetBlockBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: PyBlock {
        this.block.SetBuilder(builder, this);
      }
      public Zenletia.Common.AST.MemberProxy<PyBlock> GetBlockSlot() {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<PyIfElif.Builder, PyBlock>(this, (PyIfElif.Builder builder) => ref builder.block);
      }
      private Zenletia.Common.AST.BaseBuilder.Member<PyElifStat> elifStat;
      public PyElifStat ElifStat {
        get {
          return this.elifStat.Value;
        }
        set {
          this.elifStat.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ElifStat value can't be null."), this);
        }
      }
      public TBuilder GetElifStatBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: PyElifStat where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyElifStat, TNode, TBuilder>(factory, ref this.elifStat);
      }
      public void SetElifStatBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: PyElifStat {
        this.elifStat.SetBuilder(builder, this);
      }
      public Zenletia.Common.AST.MemberProxy<PyElifStat> GetElifStatSlot() {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<PyIfElif.Builder, PyElifStat>(this, (PyIfElif.Builder builder) => ref builder.elifStat);
      }
      /// <summary>
      /// With an origin, edits become a Copy, so the origin's If and Colon tokens are kept and
      /// CopyTrackerToken links the result to the origin. For the block, a pending child builder is
      /// built and takes precedence over the stored value.
      /// </summary>
      protected override PyIfElif BuildImpl() {
        if (this.Origin != null) {
          return this.Origin.Copy(this.namedExpr.GetValue(), this.block.Builder?.Build() ?? this.block.Value, this.elifStat.GetValue(), this.CopyTrackerToken);
        }
        // Without an origin, the node comes from PyEmit.Instance.IfElif, which takes elifStat
        // before block, unlike Copy, and is the only path here that passes Comments.
        try {
          return PyEmit.Instance.IfElif(this.namedExpr.GetValue(), this.elifStat.GetValue(), this.block.Builder?.Build() ?? this.block.Value, this.Comments);
        }
        catch (ArgumentNullException e) {
          // An ArgumentNullException from the emitter is turned into the builder's missing-member
          // exception.
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
  /// <summary>  /// PyIfElse: IfElse node in Python AST  /// </summary>
  public class PyIfElse: PyIf {
    /// <summary>
    /// Optional else part; it may hold no value. GetName returns null in that case.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<PyElse> Else;

    /// <summary>  /// Returns the name of the first present Python else statement  /// </summary>
    public override string GetName() => Else.Value?.GetName();

    /// <summary>  /// NodeName: the identifier string used in Python AST  /// </summary>
    public const string NodeName = "IfElse";
    /// <summary>
    /// Only four members are validated; Else is an Option and may legally be empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyIfElse(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, Zenletia.Common.AST.Option<PyElse> @else): this(MemberValidation(@if, namedExpr, colon, block)? @if: null, namedExpr, colon, block, @else, 0) {
    }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block) {
      // Same first-null-wins order as the elif node's check, with the `if` keyword reported under
      // PyIf.NodeName.
      var nullMemberName = @if is null? PyIf.NodeName
                         : namedExpr is null? "NamedExpr"
                         : colon is null? "Colon"
                         : block is null? "Block"
                         : null;
      if (nullMemberName != null) {
        throw new ArgumentNullException(nullMemberName, "PyIfElse must not contain null members.");
      }
      return true;
    }
    /// <summary>
    /// Does no null checks; the serializer's CreateObject uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyIfElse(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, Zenletia.Common.AST.Option<PyElse> @else, int __filler): base(@if, namedExpr, colon, block, 0) {
      Else = @else;
    }
    /// <summary>
    /// Validating constructor that also records source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyIfElse(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, Zenletia.Common.AST.Option<PyElse> @else, ref Zenletia.Common.AST.LocationInfo locationInfo): this(ref locationInfo, MemberValidation(@if, namedExpr, colon, block)? @if: null, namedExpr, colon, block, @else) {
    }
    [ExcludeFromCodeCoverage]
    protected PyIfElse(ref Zenletia.Common.AST.LocationInfo locationInfo, PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, Zenletia.Common.AST.Option<PyElse> @else): base(ref locationInfo, @if, namedExpr, colon, block) {
      Else = @else;
    }
    /// <summary>
    /// Builds a node flagged by the given isError value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyIfElse(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
    }
    /// <summary>
    /// Builds a node from raw text atoms; Factory435 uses it for text-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyIfElse(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text) {
    }
    /// <summary>
    /// Always creates an error node; Factory435 uses it for location-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyIfElse(ref Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true) {
    }
    [ExcludeFromCodeCoverage]
    protected PyIfElse(Zenletia.Common.AST.PlainAtom node): base(node) {
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return PyConstants.IfElse;
      }
    }
    /// <summary>
    /// Same slot layout as the elif node, except that slot 4 is filled by the Option itself, which
    /// decides what an absent else puts in the slot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
      switch (index) {
      case 0:
        return slot.Fill((Zenletia.Common.AST.Atom)this.If);
      case 1:
        return slot.Fill((Zenletia.Common.AST.ICompound)this.NamedExpr);
      case 2:
        return slot.Fill((Zenletia.Common.AST.Atom)this.Colon);
      case 3:
        return slot.Fill((Zenletia.Common.AST.ICompound)this.Block);
      case 4:
        return this.Else.Fill(ref slot);
      default:
        throw new System.ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 5;
      }
    }
    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static Factory435 factory;
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<PyIfElse, PyIfElse.Builder> Factory {
      get {
        return factory ?? (factory = new Factory435());
      }
    }
    /// <summary>
    /// Returned as the Serializer's Key, identifying this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 638309936253305280L;
    [ExcludeFromCodeCoverage]
    private class Factory435: Zenletia.Common.AST.Factory<PyIfElse, PyIfElse.Builder> {
      protected override PyIfElse CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
        return new PyIfElse(ref location);
      }
      protected override PyIfElse CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
        return new PyIfElse(text);
      }
      public override PyIfElse.Builder CreateBuilder(PyIfElse node) {
        return new PyIfElse.Builder(node);
      }
    }
    [ExcludeFromCodeCoverage]
    protected override PyIf CopyIf(PyNamedExpr namedExpr, PyBlock block, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(namedExpr, block, null, trackerTokenSource);
    [ExcludeFromCodeCoverage]
    public PyIfElse Copy(PyNamedExpr namedExpr = null, PyBlock block = null, Zenletia.Common.AST.Option<PyElse>? @else = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = PyEmit.Instance.CreateIfElse(this.If, namedExpr ?? this.NamedExpr, this.Colon, block ?? this.Block, @else ?? this.Else);
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      // Uses the ctx.Apply<PyElse> call on the Option, so an empty else goes through the replacer
      // along with the other children.
      return PyEmit.Instance.CreateIfElse(ctx.Apply<PyKeyword>(this.If), ctx.Apply<PyNamedExpr>(this.NamedExpr), ctx.Apply<PyPunctuator>(this.Colon), ctx.Apply<PyBlock>(this.Block), ctx.Apply<PyElse>(this.Else));
    }
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<PyIfElse> {
      public override long Key {
        get {
          return PyIfElse.uniqueKey;
        }
      }
      /// <summary>
      /// Else is written last, through Option.Serialize, which records whether a value is present;
      /// CreateObject reads it back with Option&lt;PyElse&gt;.Read in the same position.
      /// </summary>
      protected override void WriteChildren(PyIfElse node, Zenletia.Common.Serialization.SerializerContext ctx) {
        ctx.Write<PyKeyword>(node.If);
        ctx.Write<PyNamedExpr>(node.NamedExpr);
        ctx.Write<PyPunctuator>(node.Colon);
        ctx.Write<PyBlock>(node.Block);
        node.Else.Serialize(ctx);
      }
      /// <summary>
      /// Positional reads must mirror WriteChildren; the filler constructor skips validation.
      /// </summary>
      protected override PyIfElse CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
        return new PyIfElse((PyKeyword)ctx.Read(), (PyNamedExpr)ctx.Read(), (PyPunctuator)ctx.Read(), (PyBlock)ctx.Read(), Zenletia.Common.AST.Option<PyElse>.Read(ctx), 0);
      }
    }
    [ExcludeFromCodeCoverage]
    public class Builder: Zenletia.Common.AST.CompoundBuilder<PyIfElse> {
      /// <summary>
      /// Else is copied only when the origin has one, leaving the builder member unset otherwise.
      /// </summary>
      public Builder(PyIfElse origin = null): base(origin) {
        if (origin != null) {
          this.namedExpr.Value = origin.NamedExpr;
          this.block.Value = origin.Block;
          if (origin.Else.HasValue) {
            this.@else.Value = origin.Else.Value;
          }
        }
      }
      public override int TypeId {
        get {
          return PyConstants.IfElse;
        }
      }
      private Zenletia.Common.AST.BaseBuilder.Member<PyNamedExpr> namedExpr;
      public PyNamedExpr NamedExpr {
        get {
          return this.namedExpr.Value;
        }
        set {
          this.namedExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NamedExpr value can't be null."), this);
        }
      }
      public TBuilder GetNamedExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: PyNamedExpr where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyNamedExpr, TNode, TBuilder>(factory, ref this.namedExpr);
      }
      public void SetNamedExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: PyNamedExpr {
        this.namedExpr.SetBuilder(builder, this);
      }
      public Zenletia.Common.AST.MemberProxy<PyNamedExpr> GetNamedExprSlot() {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<PyIfElse.Builder, PyNamedExpr>(this, (PyIfElse.Builder builder) => ref builder.namedExpr);
      }
      private Zenletia.Common.AST.BaseBuilder.Member<PyBlock> block;
      public PyBlock Block {
        get {
          return this.block.Value;
        }
        set {
          this.block.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Block value can't be null."), this);
        }
      }
      public TBuilder GetBlockBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: PyBlock where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyBlock, TNode, TBuilder>(factory, ref this.block);
      }
      public PyBlock.Builder GetBlockBuilder() {
        return this.GetBlockBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);
      }
      public void SetBlockBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: PyBlock {
        this.block.SetBuilder(builder, this);
      }
      public Zenletia.Common.AST.MemberProxy<PyBlock> GetBlockSlot() {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<PyIfElse.Builder, PyBlock>(this, (PyIfElse.Builder builder) => ref builder.block);
      }
      private Zenletia.Common.AST.BaseBuilder.Member<PyElse> @else;
      public PyElse Else {
        get {
          return this.@else.Value;
        }
        set {
          // Unlike NamedExpr and Block, Else accepts null here, so the else branch can be removed.
          this.@else.SetValue(value, this);
        }
      }
      public TBuilder GetElseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: PyElse where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyElse, TNode, TBuilder>(factory, ref this.@else);
      }
      /// <summary>
      /// Shortcut for the generic overload using PyElse.Factory.
      /// </summary>
      public PyElse.Builder GetElseBuilder() {
        return this.GetElseBuilder<PyElse, PyElse.Builder>(PyElse.Factory);
      }
      public void SetElseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: PyElse {
        this.@else.SetBuilder(builder, this);
      }
      public Zenletia.Common.AST.MemberProxy<PyElse> GetElseSlot() {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<PyIfElse.Builder, PyElse>(this, (PyIfElse.Builder builder) => ref builder.@else);
      }
      /// <summary>
      /// A pending child builder wins over the stored value for Block and for Else. The resulting
      /// else, possibly null, is passed to Copy in place of an Option.
      /// </summary>
      protected override PyIfElse BuildImpl() {
        if (this.Origin != null) {
          return this.Origin.Copy(this.namedExpr.GetValue(), this.block.Builder?.Build() ?? this.block.Value, (this.@else.Builder?.Build() ?? this.@else.Value), this.CopyTrackerToken);
        }
        // With no origin, the node comes from PyEmit.Instance.IfElse in the order condition,
        // block, else, comments.
        try {
          return PyEmit.Instance.IfElse(this.namedExpr.GetValue(), this.block.Builder?.Build() ?? this.block.Value, this.@else.Builder?.Build() ?? this.@else.Value, this.Comments);
        }
        catch (ArgumentNullException e) {
          // An ArgumentNullException from the emitter is turned into the builder's missing-member
          // exception.
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}

/*
 * Defines three syntax-tree node types for an SQL dialect. The first is a NORMALIZE set quantifier
 * with an optional OnOverlaps child. The second is a NOT NAMED pair of keywords. The third is a
 * NULL keyword under an abstract null-or-empty base. Each node holds readonly children, so a
 * changed version is a new node made through TdEmit by Copy, the nested Builder or Replace, with
 * TrackCopy linking the new node to its source. Tree walkers read children through GetSlot and
 * SlotCount, which use the same child order that each nested Serializer writes and reads.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast
{
  [Category("Query", true, false)]
  [GrammarElement("NORMALIZE", true, false)]
  public class TdNormalizeSetQuantifier : SqlSetQuantifier, IT12DataAst {
    /// <summary>
    /// Returns an empty string; the NORMALIZE keyword itself is kept in the Normalize field and
    /// exposed as slot 0.
    /// </summary>
    public override string GetSetQuantifierText()
    {
      return string.Empty;
    }

    /// <summary>
    /// Required keyword; the validating constructors reject null here, but the error and text
    /// constructors leave it unassigned.
    /// </summary>
    public readonly SqlKeyword Normalize;
    
    /// <summary>
    /// Holds TdLanguageServices.InitToken, which the static constructor copies. Reading it there
    /// initializes TdLanguageServices before the first node of this type exists.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;
    
    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    
    /// <summary>
    /// Returned as the nested Serializer's Key to identify this node type.
    /// </summary>
    private const long uniqueKey = 639276723624150853L;
    
    /// <summary>
    ///  Factory.
    /// </summary>
    public static new Factory<TdNormalizeSetQuantifier, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    
    /// <summary>
    /// Optional, unlike Normalize, and the only member that Copy and Builder let a caller replace.
    /// </summary>
    public readonly Option<TdOnOverlapsValues> OnOverlaps;
    
    /// <summary>
    /// Resolves the current node copy
    /// </summary>
    /// <param name="onOverlaps">Ast node updated version, can be null</param>
    /// <param name="trackerTokenSource">Copy tracker token source for traceability</param>
    /// <returns>An AST node copy </returns>
    public TdNormalizeSetQuantifier Copy(Option<TdOnOverlapsValues>? onOverlaps = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var instance = TdEmit.Instance;
      // A null onOverlaps keeps the current OnOverlaps, while any supplied Option, even an empty
      // one, replaces it. Normalize is always carried over, so Copy() reproduces the node and
      // Copy(Option.New(x)) swaps in x.
      var newNode = instance.CreateNormalizeSetQuantifier(Normalize, onOverlaps.HasValue ? onOverlaps.Value : OnOverlaps);
      // Records newNode as a copy of this node under the given tracker token source, so the copy
      // can be traced back to its source.
      this.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }
    
    public const string NodeName = "NormalizeSetQuantifier";
    
    /// <summary>(Generated - Builder)
    /// Builder class for NormalizeSetQuantifier
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdNormalizeSetQuantifier> {
      /// <summary>
      /// Can hold either a finished OnOverlaps value or a child builder; BuildImpl prefers the
      /// builder when one is set.
      /// </summary>
      private Member<TdOnOverlapsValues> onOverlaps;
    
      /// <summary>
      /// Uses the same TdConstants value as the node's AstType, so the builder and the node report
      /// one type id.
      /// </summary>
      public override int TypeId { get { return TdConstants.NormalizeSetQuantifier; } }
    
      public TdOnOverlapsValues OnOverlaps { get { return onOverlaps.Value; } set { this.onOverlaps.SetValue(value, this); } }
    
      public TBuilder GetOnOverlapsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdOnOverlapsValues where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        // Passes the member by reference so the shared GetBuilder can store the child builder it
        // returns in this member.
        return ((IBaseBuilder)this).GetBuilder(factory, ref onOverlaps);
      }
    
      public void SetOnOverlapsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdOnOverlapsValues {
        this.onOverlaps.SetBuilder(builder, this);
      }
    
      /// <summary>
      /// The proxy reaches the same onOverlaps field through a ref accessor, so writes through it
      /// change this builder.
      /// </summary>
      public MemberProxy<TdOnOverlapsValues> GetOnOverlapsSlot() => CreateMemberProxy(this, builder => ref builder.onOverlaps);
    
      public Builder(TdNormalizeSetQuantifier origin = null) : base(origin) {
        if (origin != null) {
          // Only a present OnOverlaps is copied in; an absent one leaves the member unset.
          if (origin.OnOverlaps.HasValue) { this.onOverlaps.Value = origin.OnOverlaps.Value; }
        }
      }
    
      protected override TdNormalizeSetQuantifier BuildImpl() {
        // With an origin, the result is wrapped in Option.New, so OnOverlaps is always passed to
        // Copy explicitly rather than kept by default. A built child builder wins over a directly
        // set value.
        if (Origin != null) return Origin.Copy(onOverlaps: Option.New(this.onOverlaps.Builder?.Build() ?? this.onOverlaps.Value), trackerTokenSource: CopyTrackerToken);
        try {
          // Without an origin, only OnOverlaps and the builder comments reach TdEmit, because
          // Normalize is not a builder member. An ArgumentNullException from TdEmit is rethrown as
          // the builder's missing-member exception.
          return TdEmit.Instance.NormalizeSetQuantifier(this.onOverlaps.Builder?.Build() ?? this.onOverlaps.Value, comments: Comments);
        }catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
      }
    }
    
    /// <summary>(Generated - NodeFactory)
    /// Node factory for NormalizeSetQuantifier.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<TdNormalizeSetQuantifier, TdNormalizeSetQuantifier.Builder> {
      /// <summary>
      /// Error nodes come from the constructors that take only a location or raw text, so their
      /// members stay unassigned.
      /// </summary>
      protected override TdNormalizeSetQuantifier CreateErrorNode(ref LocationInfo location) => new TdNormalizeSetQuantifier(ref location);
      protected override TdNormalizeSetQuantifier CreateErrorNode(Sequence<PlainAtom> text) => new TdNormalizeSetQuantifier(text);
      public override Builder CreateBuilder(TdNormalizeSetQuantifier node) => new Builder(node);
    }
    
    /// <summary>
    /// Class: NormalizeSetQuantifier
    /// (Generated - Serializer)
    /// Serializer class for NormalizeSetQuantifier. 
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdNormalizeSetQuantifier> {
      /// <summary>
      /// Identifies this serializer's node type through the class-level uniqueKey.
      /// </summary>
      public override long Key { get { return uniqueKey; } }
      protected override void  WriteChildren(TdNormalizeSetQuantifier node, SerializerContext ctx)
      {
        // Normalize is written first and OnOverlaps second; CreateObject must read them back in
        // this order.
        ctx.Write(node.Normalize);
        // OnOverlaps goes through Option's own Serialize, matched by
        // Option<TdOnOverlapsValues>.Read on the read side.
        node.OnOverlaps.Serialize(ctx);
      }
      /// <summary>
      /// Uses the filler constructor, so deserialized nodes skip MemberValidation and get no
      /// location.
      /// </summary>
      protected override TdNormalizeSetQuantifier CreateObject(SerializerContext ctx) => new TdNormalizeSetQuantifier((SqlKeyword)ctx.Read(), Option<TdOnOverlapsValues>.Read(ctx), 0);
    }
    
    /// <summary>
    /// MemberValidation runs before the chained constructor. It throws on a null Normalize and
    /// otherwise returns true, so the ternary passes normalize through unchanged. The ___filler
    /// argument only selects the unchecked overload.
    /// </summary>
    internal TdNormalizeSetQuantifier(SqlKeyword normalize, Option<TdOnOverlapsValues> onOverlaps) : this(MemberValidation(normalize) ? normalize : null, onOverlaps, ___filler: 0) { }
    
    /// <summary>
    /// Throws ArgumentNullException naming the null member and returns true otherwise. OnOverlaps
    /// is an Option and is not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword normalize){
      var name = normalize is null ? "Normalize" : null;
      if(name != null) throw new ArgumentNullException(name, "TdNormalizeSetQuantifier must not contain null members.");
      return true;
    }
    /// <summary>
    /// Assigns members without checks; it is reached only after MemberValidation or from
    /// deserialization.
    /// </summary>
    protected TdNormalizeSetQuantifier(SqlKeyword normalize, Option<TdOnOverlapsValues> onOverlaps, int ___filler) : base(0) {
      _ = InitToken;
      Normalize = normalize;
      OnOverlaps = onOverlaps;
    }
    
    /// <summary>
    /// Same validation as the location-free constructor, but the chained constructor also records
    /// the source location.
    /// </summary>
    internal TdNormalizeSetQuantifier(SqlKeyword normalize, Option<TdOnOverlapsValues> onOverlaps, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(normalize) ? normalize : null, onOverlaps) { }
    
    /// <summary>
    /// Passes false as the error flag, so the node is a regular node that carries a location.
    /// </summary>
    protected TdNormalizeSetQuantifier(ref LocationInfo locationInfo, SqlKeyword normalize, Option<TdOnOverlapsValues> onOverlaps) : base(ref locationInfo, false) {
      _ = InitToken;
      Normalize = normalize;
      OnOverlaps = onOverlaps;
    }
    
    /// <summary>
    /// Leaves Normalize and OnOverlaps unassigned whatever isError says.
    /// </summary>
    protected TdNormalizeSetQuantifier(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError){
      _ = InitToken;
    }
    
    /// <summary>
    /// Builds the node from raw text atoms and leaves the typed members unassigned.
    /// </summary>
    protected internal TdNormalizeSetQuantifier(Sequence<PlainAtom> text)
    : base(text){
      _ = InitToken;
    }
    
    /// <summary>
    /// Always marks the node as an error; NodeFactory uses this for its location-based error nodes.
    /// </summary>
    protected internal TdNormalizeSetQuantifier(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError: true){
      _ = InitToken;
    }
    
    protected TdNormalizeSetQuantifier(PlainAtom node)
    : base(node){
      _ = InitToken;
    }
    
    /// <summary>
    /// Runs before the first instance or static member use, so every constructor sees the token
    /// already copied.
    /// </summary>
    static TdNormalizeSetQuantifier() {
      InitToken = TdLanguageServices.InitToken;
    }
    
    protected override int AstType { get { return TdConstants.NormalizeSetQuantifier; } }
    
    /// <summary>
    /// Index 0 is Normalize and index 1 is OnOverlaps, and Option.Fill handles the absent case. Any
    /// other index throws, so SlotCount must stay at 2.
    /// </summary>
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch (index) {
        case 0: return slot.Fill((Atom)Normalize);
        case 1: return OnOverlaps.Fill(ref slot);
      }
      throw new ArgumentException("Index out of bounds");
    }
    
    protected override int SlotCount { get { return 2; } }
    
    /// <summary>
    /// Passes each child through ctx.Apply and rebuilds through TdEmit, so a replacement in either
    /// slot gives a new node instead of changing this one.
    /// </summary>
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
      (TdEmit.Instance.CreateNormalizeSetQuantifier(ctx.Apply<SqlKeyword>(Normalize), ctx.Apply<TdOnOverlapsValues>(OnOverlaps)));
    public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
  }

  /// <summary>
  /// Pairs a standard SQL keyword with a TdKeyword; both are required, and there are no optional
  /// members.
  /// </summary>
  public class TdNotNamed : SqlCompound, IT12DataAst {
    public readonly SqlKeyword Not;
    
    private static readonly Zenletia.Common.Nil InitToken;
    
    private static NodeFactory factory;
    
    /// <summary>
    /// Returned as this type's Serializer Key to identify it.
    /// </summary>
    private const long uniqueKey = 639276723624151879L;
    
    /// <summary>
    ///  Factory.
    /// </summary>
    public static Factory<TdNotNamed, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    
    public readonly TdKeyword Named;
    
    /// <summary>
    /// Resolves the current node copy
    /// </summary>
    /// <param name="trackerTokenSource">Copy tracker token source for traceability</param>
    /// <returns>An AST node copy </returns>
    public TdNotNamed Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
      var instance = TdEmit.Instance;
      // Takes no member overrides, so a copy always has the same Not and Named as this node.
      var newNode = instance.CreateNotNamed(Not, Named);
      this.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }
    
    public const string NodeName = "NotNamed";
    
    /// <summary>(Generated - Builder)
    /// Builder class for NotNamed
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdNotNamed> {
      public override int TypeId { get { return TdConstants.NotNamed; } }
    
      public Builder(TdNotNamed origin = null) : base(origin) {
      }
    
      /// <summary>
      /// The builder has no members. With an origin it copies it unchanged; otherwise
      /// TdEmit.NotNamed receives only the comments.
      /// </summary>
      protected override TdNotNamed BuildImpl() {
        if (Origin != null) return Origin.Copy(trackerTokenSource: CopyTrackerToken);
        try {
          return TdEmit.Instance.NotNamed(comments: Comments);
        }catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
      }
    }
    
    /// <summary>(Generated - NodeFactory)
    /// Node factory for NotNamed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<TdNotNamed, TdNotNamed.Builder> {
      protected override TdNotNamed CreateErrorNode(ref LocationInfo location) => new TdNotNamed(ref location);
      protected override TdNotNamed CreateErrorNode(Sequence<PlainAtom> text) => new TdNotNamed(text);
      public override Builder CreateBuilder(TdNotNamed node) => new Builder(node);
    }
    
    /// <summary>
    /// Class: NotNamed
    /// (Generated - Serializer)
    /// Serializer class for NotNamed. 
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdNotNamed> {
      public override long Key { get { return uniqueKey; } }
      protected override void  WriteChildren(TdNotNamed node, SerializerContext ctx)
      {
        ctx.Write(node.Not);
        // Named follows Not, matching the two casts in CreateObject.
        ctx.Write(node.Named);
      }
      /// <summary>
      /// Reads Not then Named and uses the unchecked filler constructor.
      /// </summary>
      protected override TdNotNamed CreateObject(SerializerContext ctx) => new TdNotNamed((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), 0);
    }
    
    /// <summary>
    /// Validates both keywords before chaining to the unchecked constructor.
    /// </summary>
    internal TdNotNamed(SqlKeyword not, TdKeyword named) : this(MemberValidation(not, named) ? not : null, named, ___filler: 0) { }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword not, TdKeyword named){
      // Not is checked before Named, so when both are null the exception names Not.
      var name = not is null ? "Not" : named is null ? "Named" : null;
      if(name != null) throw new ArgumentNullException(name, "TdNotNamed must not contain null members.");
      return true;
    }
    protected TdNotNamed(SqlKeyword not, TdKeyword named, int ___filler) : base(0) {
      _ = InitToken;
      Not = not;
      Named = named;
    }
    
    internal TdNotNamed(SqlKeyword not, TdKeyword named, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(not, named) ? not : null, named) { }
    
    /// <summary>
    /// Passes false as the error flag for a located regular node.
    /// </summary>
    protected TdNotNamed(ref LocationInfo locationInfo, SqlKeyword not, TdKeyword named) : base(ref locationInfo, false) {
      _ = InitToken;
      Not = not;
      Named = named;
    }
    
    protected TdNotNamed(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError){
      _ = InitToken;
    }
    
    protected internal TdNotNamed(Sequence<PlainAtom> text)
    : base(text){
      _ = InitToken;
    }
    
    /// <summary>
    /// Error-node constructor used by NodeFactory; Not and Named stay unassigned.
    /// </summary>
    protected internal TdNotNamed(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError: true){
      _ = InitToken;
    }
    
    protected TdNotNamed(PlainAtom node)
    : base(node){
      _ = InitToken;
    }
    
    static TdNotNamed() {
      InitToken = TdLanguageServices.InitToken;
    }
    
    protected override int AstType { get { return TdConstants.NotNamed; } }
    
    /// <summary>
    /// Slot 0 is Not and slot 1 is Named, matching serialization order; other indexes throw.
    /// </summary>
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch (index) {
        case 0: return slot.Fill((Atom)Not);
        case 1: return slot.Fill((Atom)Named);
      }
      throw new ArgumentException("Index out of bounds");
    }
    
    protected override int SlotCount { get { return 2; } }
    
    /// <summary>
    /// Rebuilds from the replaced Not and Named through TdEmit.
    /// </summary>
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
      (TdEmit.Instance.CreateNotNamed(ctx.Apply<SqlKeyword>(Not), ctx.Apply<TdKeyword>(Named)));
    public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
  }

  /// <summary>
  /// Abstract base with no members or slots of its own. TdNullKeyword below derives from it and its
  /// constructors forward to these.
  /// </summary>
  public abstract class TdNullOrEmptyKeyword : SqlCompound, IT12DataAst {
    public const string NodeName = "NullOrEmptyKeyword";
    
    private static readonly Zenletia.Common.Nil InitToken;
    
    /// <summary>
    /// Constructor for subclasses that set their own members.
    /// </summary>
    protected TdNullOrEmptyKeyword(int ___filler) : base(0) {
      _ = InitToken;
    }
    
    protected TdNullOrEmptyKeyword(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError){
      _ = InitToken;
    }
    
    protected TdNullOrEmptyKeyword(Sequence<PlainAtom> text)
    : base(text){
      _ = InitToken;
    }
    
    /// <summary>
    /// Always creates an error node; TdNullKeyword's location-only constructor chains here.
    /// </summary>
    protected TdNullOrEmptyKeyword(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError: true){
      _ = InitToken;
    }
    
    protected TdNullOrEmptyKeyword(PlainAtom node)
    : base(node){
      _ = InitToken;
    }
    
    /// <summary>
    /// Copies the shared token so TdLanguageServices is initialized before any subclass node is
    /// built.
    /// </summary>
    static TdNullOrEmptyKeyword() {
      InitToken = TdLanguageServices.InitToken;
    }
    
    /// <summary>
    /// Subclasses inherit these language services and do not override them.
    /// </summary>
    public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
  }

  /// <summary>
  /// Holds a single required SQL keyword; it inherits InitToken handling and Services from the
  /// base.
  /// </summary>
  public class TdNullKeyword : TdNullOrEmptyKeyword {
    public readonly SqlKeyword Null;
    
    private static NodeFactory factory;
    
    /// <summary>
    /// Returned as this type's Serializer Key to identify it.
    /// </summary>
    private const long uniqueKey = 639276723624153102L;
    
    /// <summary>
    ///  Factory.
    /// </summary>
    public static new Factory<TdNullKeyword, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    
    /// <summary>
    /// Resolves the current node copy
    /// </summary>
    /// <param name="trackerTokenSource">Copy tracker token source for traceability</param>
    /// <returns>An AST node copy </returns>
    public TdNullKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
      var instance = TdEmit.Instance;
      // Reuses the same Null keyword; there is nothing else to override.
      var newNode = instance.CreateNullKeyword(Null);
      this.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }
    
    /// <summary>
    /// Hides the base constant, so TdNullOrEmptyKeyword.NodeName and TdNullKeyword.NodeName have
    /// different values.
    /// </summary>
    public new const string NodeName = "NullKeyword";
    
    /// <summary>(Generated - NodeFactory)
    /// Node factory for NullKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<TdNullKeyword, TdNullKeyword.Builder> {
      protected override TdNullKeyword CreateErrorNode(ref LocationInfo location) => new TdNullKeyword(ref location);
      protected override TdNullKeyword CreateErrorNode(Sequence<PlainAtom> text) => new TdNullKeyword(text);
      public override Builder CreateBuilder(TdNullKeyword node) => new Builder(node);
    }
    
    /// <summary>
    /// Class: NullKeyword
    /// (Generated - Serializer)
    /// Serializer class for NullKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdNullKeyword> {
      public override long Key { get { return uniqueKey; } }
      protected override void  WriteChildren(TdNullKeyword node, SerializerContext ctx)
      {
        ctx.Write(node.Null);
      }
      /// <summary>
      /// Reads the one keyword back and uses the unchecked constructor.
      /// </summary>
      protected override TdNullKeyword CreateObject(SerializerContext ctx) => new TdNullKeyword((SqlKeyword)ctx.Read(), 0);
    }
    
    /// <summary>
    /// Class: NullKeyword
    /// (Generated - Builder)
    /// Builder class for NullKeyword
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdNullKeyword> {
      public override int TypeId { get { return TdConstants.NullKeyword; } }
    
      public Builder(TdNullKeyword origin = null) : base(origin) {
      }
    
      /// <summary>
      /// With an origin it copies it unchanged; otherwise TdEmit.NullKeyword gets only the
      /// comments, because the builder has no members.
      /// </summary>
      protected override TdNullKeyword BuildImpl() {
        if (Origin != null) return Origin.Copy(trackerTokenSource: CopyTrackerToken);
        try {
          return TdEmit.Instance.NullKeyword(comments: Comments);
        }catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
      }
    }
    
    internal TdNullKeyword(SqlKeyword @null) : this(MemberValidation(@null) ? @null : null, ___filler: 0) { }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @null){
      var name = @null is null ? "Null" : null;
      if(name != null) throw new ArgumentNullException(name, "TdNullKeyword must not contain null members.");
      return true;
    }
    /// <summary>
    /// Does not read InitToken itself; the base constructor it chains to does that.
    /// </summary>
    protected TdNullKeyword(SqlKeyword @null, int ___filler) : base(0) {
      Null = @null;
    }
    
    internal TdNullKeyword(SqlKeyword @null, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@null) ? @null : null) { }
    
    /// <summary>
    /// Passes false to the base, giving a located non-error node.
    /// </summary>
    protected TdNullKeyword(ref LocationInfo locationInfo, SqlKeyword @null) : base(ref locationInfo, false) {
      Null = @null;
    }
    
    protected TdNullKeyword(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError){
    }
    
    protected internal TdNullKeyword(Sequence<PlainAtom> text)
    : base(text){
    }
    
    /// <summary>
    /// Error-node constructor used by NodeFactory; Null stays unassigned.
    /// </summary>
    protected internal TdNullKeyword(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError: true){
    }
    
    protected TdNullKeyword(PlainAtom node)
    : base(node){
    }
    protected override int AstType { get { return TdConstants.NullKeyword; } }
    
    /// <summary>
    /// Only index 0 exists, holding Null; any other index throws, consistent with SlotCount 1.
    /// </summary>
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch (index) {
        case 0: return slot.Fill((Atom)Null);
      }
      throw new ArgumentException("Index out of bounds");
    }
    
    protected override int SlotCount { get { return 1; } }
    
    /// <summary>
    /// Applies the replacer to the keyword and rebuilds through TdEmit.
    /// </summary>
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
      (TdEmit.Instance.CreateNullKeyword(ctx.Apply<SqlKeyword>(Null)));
  }
}

/*
 * Defines immutable syntax-tree nodes for two Scala simple patterns and two abstract bases for
 * result expressions. The first pattern holds a stable id, parenthesis tokens, an underscore and a
 * multiply operator, plus two optional children; the second holds a single underscore token. Each
 * concrete node checks its required members for null on construction, exposes its children through
 * numbered slots, and copies itself through SclEmit.Instance. It also writes and reads its
 * children in a fixed order through a keyed serializer and offers a mutable Builder that produces
 * a new node on Build. The slot order, the serializer order and the constructor parameter order
 * list the children in the same sequence, so a change to one needs the same change in the others.
 */
namespace Snowflake.SnowConvert.Scala.AST {
  using System;
  using System.ComponentModel.Composition;
  using Zenletia.Common.AST;
  /// <summary>
  /// Pattern node with seven children. StableId, Lpar, Underscore, Multiply and Rpar are required
  /// references. PatternsComma and IdAt are Option values that may be absent.
  /// </summary>
  public class SclSimplePatternStableIdPatternsWildcard : SclSimplePattern {
    public readonly SclStableId StableId;
    public readonly SclPunctuator Lpar;
    public readonly Option<SclPatternsComma> PatternsComma;
    public readonly Option<SclIdAt> IdAt;
    public readonly SclPunctuator Underscore;
    public readonly SclOperator Multiply;
    public readonly SclPunctuator Rpar;
    public const string NodeName = "SimplePatternStableIdPatternsWildcard";
    /// <summary>
    /// Cached instance behind the Factory property. It stays null until Factory is first read.
    /// </summary>
    static Factory<SclSimplePatternStableIdPatternsWildcard, SclSimplePatternStableIdPatternsWildcard.Builder> factory;
    /// <summary>
    /// Key that the nested Serializer reports for this node type. The underscore node below reports
    /// a different key.
    /// </summary>
    const long uniqueKey = 637655102439014547L;
    /// <summary>
    /// Runs MemberValidation inside the chained-constructor argument, so a null required member
    /// throws before any field is assigned. The conditional always yields stableId, because
    /// validation either returns true or throws. The trailing 0 selects the overload that calls
    /// base(0).
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclSimplePatternStableIdPatternsWildcard(SclStableId stableId, SclPunctuator lpar, Option<SclPatternsComma> patternsComma, Option<SclIdAt> idAt, SclPunctuator underscore, SclOperator multiply, SclPunctuator rpar) : this(MemberValidation(stableId, lpar, underscore, multiply, rpar)? stableId: null, lpar, patternsComma, idAt, underscore, multiply, rpar, 0) {
    }
    /// <summary>
    /// Checks the required members in declaration order and names only the first null one. For
    /// example, if both lpar and rpar are null, the exception names "Lpar". The optional
    /// PatternsComma and IdAt are not checked.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SclStableId stableId, SclPunctuator lpar, SclPunctuator underscore, SclOperator multiply, SclPunctuator rpar) {
      string paramName = null;
      if (stableId == null) paramName = "StableId";
      else if (lpar == null) paramName = "Lpar";
      else if (underscore == null) paramName = "Underscore";
      else if (multiply == null) paramName = "Multiply";
      else if (rpar == null) paramName = "Rpar";
      if (paramName != null) {
        throw new ArgumentNullException(paramName, "SclSimplePatternStableIdPatternsWildcard must not contain null members.");
      }
      return true;
    }
    /// <summary>
    /// Assigns fields without validation. The __filler parameter only separates this signature from
    /// the validating one. The serializer's CreateObject uses it, so deserialized nodes skip the
    /// null check.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclSimplePatternStableIdPatternsWildcard(SclStableId stableId, SclPunctuator lpar, Option<SclPatternsComma> patternsComma, Option<SclIdAt> idAt, SclPunctuator underscore, SclOperator multiply, SclPunctuator rpar, int __filler) : base(0) {
      this.StableId = stableId;
      this.Lpar = lpar;
      this.PatternsComma = patternsComma;
      this.IdAt = idAt;
      this.Underscore = underscore;
      this.Multiply = multiply;
      this.Rpar = rpar;
    }
    /// <summary>
    /// Same validation as the first constructor, but the node keeps the given source location. The
    /// base is told the node is not an error node (false).
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclSimplePatternStableIdPatternsWildcard(SclStableId stableId, SclPunctuator lpar, Option<SclPatternsComma> patternsComma, Option<SclIdAt> idAt, SclPunctuator underscore, SclOperator multiply, SclPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stableId, lpar, underscore, multiply, rpar)? stableId: null, lpar, patternsComma, idAt, underscore, multiply, rpar) {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclSimplePatternStableIdPatternsWildcard(ref LocationInfo locationInfo, SclStableId stableId, SclPunctuator lpar, Option<SclPatternsComma> patternsComma, Option<SclIdAt> idAt, SclPunctuator underscore, SclOperator multiply, SclPunctuator rpar) : base(ref locationInfo, false) {
      this.StableId = stableId;
      this.Lpar = lpar;
      this.PatternsComma = patternsComma;
      this.IdAt = idAt;
      this.Underscore = underscore;
      this.Multiply = multiply;
      this.Rpar = rpar;
    }
    /// <summary>
    /// Creates a node with a location and an explicit error flag but no children, so every member
    /// field stays null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclSimplePatternStableIdPatternsWildcard(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }
    /// <summary>
    /// Creates a node from a raw atom sequence with no children. factory_151 uses it to build error
    /// nodes from text.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclSimplePatternStableIdPatternsWildcard(Sequence<PlainAtom> text) : base(text) {
    }
    /// <summary>
    /// Location-only constructor that always marks the node as an error. factory_151 uses it for
    /// CreateErrorNode.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclSimplePatternStableIdPatternsWildcard(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclSimplePatternStableIdPatternsWildcard(PlainAtom node) : base(node) {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get {
      return SclConstants.SimplePatternStableIdPatternsWildcard;
    } }
    /// <summary>
    /// Maps slot indexes 0 to 6 onto the children in declaration order. Optional members delegate
    /// to Option.Fill, so the Option decides what an absent child puts in the slot. Any other index
    /// throws, which matches SlotCount of 7.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
      case 0: return slot.Fill(StableId);
      case 1: return slot.Fill(Lpar);
      case 2: return PatternsComma.Fill(ref slot);
      case 3: return IdAt.Fill(ref slot);
      case 4: return slot.Fill(Underscore);
      case 5: return slot.Fill(Multiply);
      case 6: return slot.Fill(Rpar);
      default: throw new ArgumentException("Index out of bounds");
      }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get {
      return 7;
    } }
    /// <summary>
    /// Creates factory_151 on first access and returns the cached instance afterwards.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SclSimplePatternStableIdPatternsWildcard, SclSimplePatternStableIdPatternsWildcard.Builder> Factory { get {
      return factory = factory?? new factory_151();
    } }
    /// <summary>
    /// A null argument keeps the current value. Nullable&lt;Option&lt;...&gt;&gt; separates "not
    /// given" (null) from a supplied Option, so a caller can replace an optional child with a
    /// different Option value. A null stableId cannot clear the stable id; it keeps the current
    /// one. Lpar, Underscore, Multiply and Rpar are always reused from this node. TrackCopy then
    /// links the copy to the optional token source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SclSimplePatternStableIdPatternsWildcard Copy(SclStableId stableId = null, Nullable<Option<SclPatternsComma>> patternsComma = null, Nullable<Option<SclIdAt>> idAt = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      SclSimplePatternStableIdPatternsWildcard copy = SclEmit.Instance.CreateSimplePatternStableIdPatternsWildcard((stableId?? this.StableId), this.Lpar, (patternsComma.HasValue? patternsComma.Value: this.PatternsComma), (idAt.HasValue? idAt.Value: this.IdAt), this.Underscore, this.Multiply, this.Rpar);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    /// <summary>
    /// Passes every child through ctx.Apply, tokens included, and builds a new node from the
    /// results. Unlike Copy, it does not call TrackCopy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      return SclEmit.Instance.CreateSimplePatternStableIdPatternsWildcard(ctx.Apply(this.StableId), ctx.Apply(this.Lpar), ctx.Apply(this.PatternsComma), ctx.Apply(this.IdAt), ctx.Apply(this.Underscore), ctx.Apply(this.Multiply), ctx.Apply(this.Rpar));
    }
    /// <summary>
    /// Factory for this node type. It turns a location or a raw atom sequence into an error node
    /// and wraps an existing node in a Builder for editing.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class factory_151 : Factory<SclSimplePatternStableIdPatternsWildcard, SclSimplePatternStableIdPatternsWildcard.Builder> {
      protected override SclSimplePatternStableIdPatternsWildcard CreateErrorNode(ref LocationInfo location) {
        return new SclSimplePatternStableIdPatternsWildcard(ref location);
      }
      protected override SclSimplePatternStableIdPatternsWildcard CreateErrorNode(Sequence<PlainAtom> text) {
        return new SclSimplePatternStableIdPatternsWildcard(text);
      }
      public override SclSimplePatternStableIdPatternsWildcard.Builder CreateBuilder(SclSimplePatternStableIdPatternsWildcard node) {
        return new SclSimplePatternStableIdPatternsWildcard.Builder(node);
      }
    }
    /// <summary>
    /// Exported as an ISerializerDelegate so that an MEF composition can discover it. WriteChildren
    /// and CreateObject handle the children in the same order, so the two must change together.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclSimplePatternStableIdPatternsWildcard> {
      public override long Key { get {
        return uniqueKey;
      } }
      protected override void WriteChildren(SclSimplePatternStableIdPatternsWildcard node, Zenletia.Common.Serialization.SerializerContext ctx) {
        ctx.Write(node.StableId);
        ctx.Write(node.Lpar);
        // Optional children serialize themselves through Option.Serialize, and Option.Read reads
        // them back.
        node.PatternsComma.Serialize(ctx);
        node.IdAt.Serialize(ctx);
        ctx.Write(node.Underscore);
        ctx.Write(node.Multiply);
        ctx.Write(node.Rpar);
      }
      /// <summary>
      /// Reads the children in the order WriteChildren wrote them. It uses the filler constructor,
      /// so no null validation runs on deserialized data.
      /// </summary>
      protected override SclSimplePatternStableIdPatternsWildcard CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
        return new SclSimplePatternStableIdPatternsWildcard((SclStableId)ctx.Read(), (SclPunctuator)ctx.Read(), Option<SclPatternsComma>.Read(ctx), Option<SclIdAt>.Read(ctx), (SclPunctuator)ctx.Read(), (SclOperator)ctx.Read(), (SclPunctuator)ctx.Read(), 0);
      }
    }
    /// <summary>
    /// Only the stable id and the two optional children are editable. The tokens are not stored
    /// here: Build takes them from the origin node or leaves them to SclEmit.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclSimplePatternStableIdPatternsWildcard> {
      Member<SclStableId> stableId;
      Member<SclPatternsComma> patternsComma;
      Member<SclIdAt> idAt;
      public Builder(SclSimplePatternStableIdPatternsWildcard origin = null) : base(origin) {
        // Optional children are copied only when present, so an absent Option leaves the builder
        // member unset.
        if (origin != null) {
          this.stableId.Value = origin.StableId;
          if (origin.PatternsComma.HasValue) {
            this.patternsComma.Value = origin.PatternsComma.Value;
          }
          if (origin.IdAt.HasValue) {
            this.idAt.Value = origin.IdAt.Value;
          }
        }
      }
      public override int TypeId { get {
        return SclConstants.SimplePatternStableIdPatternsWildcard;
      } }
      public SclStableId StableId { get {
        return this.stableId.Value;
      } set {
        // Rejects null for the required stable id, whereas the PatternsComma and IdAt setters
        // accept null.
        this.stableId.SetValue(value?? throw new ArgumentNullException("value", "StableId value can't be null."), this);
      } }
      /// <summary>
      /// Returns a nested builder for the stable id, made through the given factory and stored in
      /// the member. At Build time that nested builder's result takes precedence over any plain
      /// value.
      /// </summary>
      public TBuilder GetStableIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SclStableId where TBuilder:BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder<SclStableId, TNode, TBuilder>(factory, ref stableId);
      }
      public SclStableId.Builder GetStableIdBuilder() {
        return this.GetStableIdBuilder<SclStableId, SclStableId.Builder>(SclStableId.Factory);
      }
      public void SetStableIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SclStableId {
        this.stableId.SetBuilder(builder, this);
      }
      /// <summary>
      /// The ref-returning lambda gives the proxy direct access to the builder's stableId storage
      /// rather than to a copy.
      /// </summary>
      public MemberProxy<SclStableId> GetStableIdSlot() {
        return CreateMemberProxy<Builder, SclStableId>(this, m => ref m.stableId);
      }
      public SclPatternsComma PatternsComma { get {
        return this.patternsComma.Value;
      } set {
        this.patternsComma.SetValue(value, this);
      } }
      public TBuilder GetPatternsCommaBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SclPatternsComma where TBuilder:BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder<SclPatternsComma, TNode, TBuilder>(factory, ref patternsComma);
      }
      public void SetPatternsCommaBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SclPatternsComma {
        this.patternsComma.SetBuilder(builder, this);
      }
      public MemberProxy<SclPatternsComma> GetPatternsCommaSlot() {
        return CreateMemberProxy<Builder, SclPatternsComma>(this, m => ref m.patternsComma);
      }
      public SclIdAt IdAt { get {
        return this.idAt.Value;
      } set {
        this.idAt.SetValue(value, this);
      } }
      public TBuilder GetIdAtBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SclIdAt where TBuilder:BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder<SclIdAt, TNode, TBuilder>(factory, ref idAt);
      }
      public void SetIdAtBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SclIdAt {
        this.idAt.SetBuilder(builder, this);
      }
      public MemberProxy<SclIdAt> GetIdAtSlot() {
        return CreateMemberProxy<Builder, SclIdAt>(this, m => ref m.idAt);
      }
      /// <summary>
      /// For each member, a nested builder's output takes precedence over the plain value. With an
      /// origin, the origin's Copy reuses its tokens and passes the copy tracker token. Without
      /// one, SclEmit builds a new node and attaches the builder's Comments. A missing required
      /// member then surfaces as ArgumentNullException, which is rethrown through
      /// GetMissingMemberException.
      /// </summary>
      protected override SclSimplePatternStableIdPatternsWildcard BuildImpl() {
        if (this.Origin != null) {
          return this.Origin.Copy(this.stableId.Builder?.Build()?? this.stableId.Value, this.patternsComma.Builder?.Build()?? this.patternsComma.Value, this.idAt.Builder?.Build()?? this.idAt.Value, this.CopyTrackerToken);
        }
        try {
          return SclEmit.Instance.SimplePatternStableIdPatternsWildcard(this.stableId.Builder?.Build()?? this.stableId.Value, this.patternsComma.Builder?.Build()?? this.patternsComma.Value, this.idAt.Builder?.Build()?? this.idAt.Value, Comments);
        }
        catch (ArgumentNullException e) {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
  /// <summary>
  /// Pattern node with a single required underscore token.
  /// </summary>
  public class SclSimplePatternUnderscore : SclSimplePattern {
    public readonly SclPunctuator Underscore;
    public const string NodeName = "SimplePatternUnderscore";
    static Factory<SclSimplePatternUnderscore, SclSimplePatternUnderscore.Builder> factory;
    const long uniqueKey = 637655102439024489L;
    /// <summary>
    /// Validates before delegating, so a null underscore throws ArgumentNullException named
    /// "Underscore" instead of producing a node with a null child.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclSimplePatternUnderscore(SclPunctuator underscore) : this(MemberValidation(underscore)? underscore: null, 0) {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SclPunctuator underscore) {
      string paramName = null;
      if (underscore == null) paramName = "Underscore";
      if (paramName != null) {
        throw new ArgumentNullException(paramName, "SclSimplePatternUnderscore must not contain null members.");
      }
      return true;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclSimplePatternUnderscore(SclPunctuator underscore, int __filler) : base(0) {
      this.Underscore = underscore;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclSimplePatternUnderscore(SclPunctuator underscore, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(underscore)? underscore: null) {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclSimplePatternUnderscore(ref LocationInfo locationInfo, SclPunctuator underscore) : base(ref locationInfo, false) {
      this.Underscore = underscore;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclSimplePatternUnderscore(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclSimplePatternUnderscore(Sequence<PlainAtom> text) : base(text) {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclSimplePatternUnderscore(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclSimplePatternUnderscore(PlainAtom node) : base(node) {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get {
      return SclConstants.SimplePatternUnderscore;
    } }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
      case 0: return slot.Fill(Underscore);
      default: throw new ArgumentException("Index out of bounds");
      }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get {
      return 1;
    } }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SclSimplePatternUnderscore, SclSimplePatternUnderscore.Builder> Factory { get {
      return factory = factory?? new factory_152();
    } }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SclSimplePatternUnderscore Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      SclSimplePatternUnderscore copy = SclEmit.Instance.CreateSimplePatternUnderscore(this.Underscore);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      // The only child is passed through ctx.Apply, so a replacer can substitute the token itself.
      return SclEmit.Instance.CreateSimplePatternUnderscore(ctx.Apply(this.Underscore));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class factory_152 : Factory<SclSimplePatternUnderscore, SclSimplePatternUnderscore.Builder> {
      protected override SclSimplePatternUnderscore CreateErrorNode(ref LocationInfo location) {
        return new SclSimplePatternUnderscore(ref location);
      }
      protected override SclSimplePatternUnderscore CreateErrorNode(Sequence<PlainAtom> text) {
        return new SclSimplePatternUnderscore(text);
      }
      public override SclSimplePatternUnderscore.Builder CreateBuilder(SclSimplePatternUnderscore node) {
        return new SclSimplePatternUnderscore.Builder(node);
      }
    }
    /// <summary>
    /// Exported for MEF discovery like the other serializer. It writes and reads exactly one child.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclSimplePatternUnderscore> {
      public override long Key { get {
        return uniqueKey;
      } }
      protected override void WriteChildren(SclSimplePatternUnderscore node, Zenletia.Common.Serialization.SerializerContext ctx) {
        ctx.Write(node.Underscore);
      }
      protected override SclSimplePatternUnderscore CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
        return new SclSimplePatternUnderscore((SclPunctuator)ctx.Read(), 0);
      }
    }
    /// <summary>
    /// Holds no editable members. Build either copies the origin or asks SclEmit for a fresh node
    /// carrying the builder's Comments.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclSimplePatternUnderscore> {
      public Builder(SclSimplePatternUnderscore origin = null) : base(origin) {
      }
      public override int TypeId { get {
        return SclConstants.SimplePatternUnderscore;
      } }
      protected override SclSimplePatternUnderscore BuildImpl() {
        if (this.Origin != null) {
          return this.Origin.Copy(this.CopyTrackerToken);
        }
        try {
          return SclEmit.Instance.SimplePatternUnderscore(Comments);
        }
        catch (ArgumentNullException e) {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
  /// <summary>
  /// Abstract base for result-expression nodes. It declares no children and only forwards each
  /// constructor form to SclCompound.
  /// </summary>
  public abstract class SclResultExpr : SclCompound {
    public const string NodeName = "ResultExpr";
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclResultExpr(int __filler) : base(0) {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclResultExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclResultExpr(Sequence<PlainAtom> text) : base(text) {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclResultExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclResultExpr(PlainAtom node) : base(node) {
    }
  }
  /// <summary>
  /// Abstract result-expression node holding an arrow operator and a block. Subclasses add their
  /// own children and implement CopyResultExprBlock.
  /// </summary>
  public abstract class SclResultExprBlock : SclResultExpr {
    [Compound.Last]
    public readonly SclOperator RightArrow;
    [Compound.After("RightArrow")]
    public readonly SclBlock Block;
    public const string NodeName = "ResultExprBlock";
    /// <summary>
    /// Each subclass implements this to build a copy of itself with the given block and tracker
    /// source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected abstract SclResultExprBlock CopyResultExprBlock(SclBlock block, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource);
    /// <summary>
    /// Assigns both fields without any null check.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclResultExprBlock(SclOperator rightArrow, SclBlock block, int __filler) : base(0) {
      this.RightArrow = rightArrow;
      this.Block = block;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclResultExprBlock(ref LocationInfo locationInfo, SclOperator rightArrow, SclBlock block) : base(ref locationInfo, false) {
      this.RightArrow = rightArrow;
      this.Block = block;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclResultExprBlock(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclResultExprBlock(Sequence<PlainAtom> text) : base(text) {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclResultExprBlock(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclResultExprBlock(PlainAtom node) : base(node) {
    }
    /// <summary>
    /// Forwards both arguments unchanged, including a null block. What a null block means is
    /// decided by the subclass's CopyResultExprBlock.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SclResultExprBlock Copy(SclBlock block = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      return CopyResultExprBlock(block, trackerTokenSource);
    }
  }
}

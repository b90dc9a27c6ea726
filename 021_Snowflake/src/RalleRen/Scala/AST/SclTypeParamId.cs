/*
 * Represents a type parameter node headed by an identifier, adding the Id child to the clause,
 * bound, view-type and colon-type members held by SclTypeParam. Public construction goes through
 * internal constructors that null-check Id, ViewTypes and ColonTypes before the protected
 * constructors store them. GetSlot, the Serializer and Replace all visit the six children in one
 * fixed order: Id, TypeParamClause, LowerType, UpperType, ViewTypes, ColonTypes. Nodes are never
 * changed in place. Copy, Replace and the nested Builder all produce new nodes through SclEmit,
 * and the lazily created Factory229 supplies error nodes and builders.
 */
namespace Snowflake.SnowConvert.Scala.AST {
  using System.Diagnostics.CodeAnalysis;
  using System.ComponentModel.Composition;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using static Zenletia.Common.AST.Compound;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  
  public class SclTypeParamId : SclTypeParam {
    
    /// <summary>
    /// Assigned only by the two protected constructors that take an id; the error-node and text
    /// constructors leave it at its default.
    /// </summary>
    [First]
    public readonly SclIdent Id;
    
    public const string NodeName = "TypeParamId";
    
    /// <summary>
    /// Delegates naming entirely to the identifier child.
    /// </summary>
    public override string GetName() {
      return this.Id.GetName();
    }
    
    /// <summary>
    /// The validation call sits inside the constructor initializer so it runs before any base
    /// constructor. The conditional never yields null, because MemberValidation either returns true
    /// or throws. The trailing 0 only picks the protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclTypeParamId(SclIdent id, Option<SclTypeParamClause> typeParamClause, Option<SclLowerType> lowerType, Option<SclUpperType> upperType, Sequence<SclViewType> viewTypes, Sequence<SclColonType> colonTypes) : 
            this((MemberValidation(id, viewTypes, colonTypes) ? id : null), typeParamClause, lowerType, upperType, viewTypes, colonTypes, 0) {
    }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclIdent id, Sequence<SclViewType> viewTypes, Sequence<SclColonType> colonTypes) {
      // Checks run in a fixed order and only the first null is reported. For example, with id set
      // and both sequences null, the exception names "ViewTypes". The Option members are not
      // checked here.
      string memberName = ((SclIdent.ReferenceEquals(id, null) ? "Id" : 
            (Sequence<SclViewType>.ReferenceEquals(viewTypes, null) ? "ViewTypes" : 
            (Sequence<SclColonType>.ReferenceEquals(colonTypes, null) ? "ColonTypes" : null))));
      if (memberName != null) {
        throw new System.ArgumentNullException(memberName, "SclTypeParamId must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// The unused int parameter only separates this signature from the validating internal one. It
    /// skips MemberValidation, and Serializer.CreateObject relies on this path.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclTypeParamId(SclIdent id, Option<SclTypeParamClause> typeParamClause, Option<SclLowerType> lowerType, Option<SclUpperType> upperType, Sequence<SclViewType> viewTypes, Sequence<SclColonType> colonTypes, int __filler) : 
            base(typeParamClause, lowerType, upperType, viewTypes, colonTypes, 0) {
      this.Id = id;
    }
    
    /// <summary>
    /// Same validation as the first internal constructor, but it forwards the caller's location
    /// info to the location-aware protected constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclTypeParamId(SclIdent id, Option<SclTypeParamClause> typeParamClause, Option<SclLowerType> lowerType, Option<SclUpperType> upperType, Sequence<SclViewType> viewTypes, Sequence<SclColonType> colonTypes, ref LocationInfo locationInfo) : 
            this(ref locationInfo, (MemberValidation(id, viewTypes, colonTypes) ? id : null), typeParamClause, lowerType, upperType, viewTypes, colonTypes) {
    }
    
    [ExcludeFromCodeCoverage]
    protected SclTypeParamId(ref LocationInfo locationInfo, SclIdent id, Option<SclTypeParamClause> typeParamClause, Option<SclLowerType> lowerType, Option<SclUpperType> upperType, Sequence<SclViewType> viewTypes, Sequence<SclColonType> colonTypes) : 
            base(ref locationInfo, typeParamClause, lowerType, upperType, viewTypes, colonTypes) {
      this.Id = id;
    }
    
    /// <summary>
    /// Error-node constructors from here down store no Id.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclTypeParamId(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal SclTypeParamId(Sequence<PlainAtom> text) : 
            base(text) {
    }
    
    /// <summary>
    /// Always passes true for isError, so every node built this way is an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclTypeParamId(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true) {
    }
    
    [ExcludeFromCodeCoverage]
    protected SclTypeParamId(PlainAtom node) : 
            base(node) {
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return SclConstants.TypeParamId;
      }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Index 0 fills the slot directly from Id, while the optional and sequence members fill it
      // themselves. Any index outside 0 to 5 throws, which matches SlotCount.
      switch (index) {
        case 0:
          return slot.Fill(this.Id);
        case 1:
          return this.TypeParamClause.Fill(ref slot);
        case 2:
          return this.LowerType.Fill(ref slot);
        case 3:
          return this.UpperType.Fill(ref slot);
        case 4:
          return this.ViewTypes.Fill(ref slot);
        case 5:
          return this.ColonTypes.Fill(ref slot);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }
    
    /// <summary>
    /// Must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 6;
      }
    }

    /// <summary>
    /// Backing field for Factory, created on first access and then reused.
    /// </summary>
    private static Factory229 factory;
    
    [ExcludeFromCodeCoverage]
    public static Factory<SclTypeParamId, Builder> Factory {
      get {
        return SclTypeParamId.factory == null ? (SclTypeParamId.factory = new Factory229()) : SclTypeParamId.factory;
      }
    }
    
    /// <summary>
    /// Routes the base class's copy request into Copy. Passing null for id keeps the current
    /// identifier.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SclTypeParam CopyTypeParam(Option<SclTypeParamClause>? typeParamClause, Option<SclLowerType>? lowerType, Option<SclUpperType>? upperType, Sequence<SclViewType> viewTypes, Sequence<SclColonType> colonTypes, ICopyTrackerTokenSource trackerTokenSource) {
      return this.Copy(null, typeParamClause, lowerType, upperType, viewTypes, colonTypes, trackerTokenSource);
    }
    
    /// <summary>
    /// A null argument means "keep the current value". The Option parameters are nullable, so
    /// passing an Option with no value replaces the member with an empty one, while null leaves it
    /// alone. Id and the sequences cannot be cleared this way; a sequence can only be replaced, for
    /// example with an empty one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTypeParamId Copy(SclIdent id = null, Option<SclTypeParamClause>? typeParamClause = null, Option<SclLowerType>? lowerType = null, Option<SclUpperType>? upperType = null, Sequence<SclViewType> viewTypes = null, Sequence<SclColonType> colonTypes = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      SclTypeParamId __result = SclEmit.Instance.CreateTypeParamId(
              ((SclIdent.ReferenceEquals(id, null) ? this.Id : id)), 
              (typeParamClause == null ? this.TypeParamClause : typeParamClause.Value),
              (lowerType == null ? this.LowerType : lowerType.Value),
              (upperType == null ? this.UpperType : upperType.Value),
              (Sequence<SclViewType>.ReferenceEquals(viewTypes, null) ? this.ViewTypes : viewTypes),
              (Sequence<SclColonType>.ReferenceEquals(colonTypes, null) ? this.ColonTypes : colonTypes));
      // Records the relation between this node and the new one, using the optional token source.
      this.TrackCopy(__result, trackerTokenSource);
      return __result;
    }
    
    /// <summary>
    /// Runs the replacer context over every child in slot order and builds a fresh node from the
    /// results. The original node is left untouched.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return SclEmit.Instance.CreateTypeParamId(
              ctx.Apply<SclIdent>(this.Id), 
              ctx.Apply<SclTypeParamClause>(this.TypeParamClause), 
              ctx.Apply<SclLowerType>(this.LowerType), 
              ctx.Apply<SclUpperType>(this.UpperType), 
              ctx.Apply<SclViewType>(this.ViewTypes), 
              ctx.Apply<SclColonType>(this.ColonTypes));
    }
    
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate so the serialization machinery can find it by
    /// its Key.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclTypeParamId> {
      public override System.Int64 Key {
        get {
          return SclTypeParamId.uniqueKey;
        }
      }
      /// <summary>
      /// Write order must match the read order in CreateObject exactly, or deserialization will
      /// misalign the children. Id is written as a plain node, and the other members serialize
      /// themselves.
      /// </summary>
      protected override void WriteChildren(SclTypeParamId node, SerializerContext ctx) {
        ctx.Write(node.Id);
        node.TypeParamClause.Serialize(ctx);
        node.LowerType.Serialize(ctx);
        node.UpperType.Serialize(ctx);
        node.ViewTypes.Serialize(ctx);
        node.ColonTypes.Serialize(ctx);
      }
      /// <summary>
      /// Uses the filler constructor, so deserialized data bypasses the null checks done by
      /// MemberValidation.
      /// </summary>
      protected override SclTypeParamId CreateObject(SerializerContext ctx) {
        return new SclTypeParamId(
                ((SclIdent)(ctx.Read())), 
                Option<SclTypeParamClause>.Read(ctx), 
                Option<SclLowerType>.Read(ctx), 
                Option<SclUpperType>.Read(ctx), 
                Sequence<SclViewType>.Read(ctx), 
                Sequence<SclColonType>.Read(ctx), 
                0);
      }
    }

    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    private const System.Int64 uniqueKey = 637653078609331259L;
    
    /// <summary>
    /// Supplies error nodes built either from a location or from raw text, and creates builders
    /// seeded from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class Factory229 : Factory<SclTypeParamId, Builder> {
      protected override SclTypeParamId CreateErrorNode(ref LocationInfo location) {
        return new SclTypeParamId(ref location);
      }
      protected override SclTypeParamId CreateErrorNode(Sequence<PlainAtom> text) {
        return new SclTypeParamId(text);
      }
      public override SclTypeParamId.Builder CreateBuilder(SclTypeParamId node) {
        return new SclTypeParamId.Builder(node);
      }
    }
    
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclTypeParamId> {
      /// <summary>
      /// Id and the sequences are held directly. The optional members use Member&lt;T&gt;, which
      /// can hold either a value or a nested builder. Sequence builders are created only on demand.
      /// </summary>
      private SclIdent id;
      Member<SclTypeParamClause> typeParamClause;
      Member<SclLowerType> lowerType;
      Member<SclUpperType> upperType;
      private Sequence<SclViewType> viewTypes;
      private SequenceBuilder<SclViewType> viewTypesBuilder;
      private Sequence<SclColonType> colonTypes;
      private SequenceBuilder<SclColonType> colonTypesBuilder;
      /// <summary>
      /// With an origin, every member starts from the origin's values. Optional members are copied
      /// only when present, so absent ones stay empty.
      /// </summary>
      public Builder(SclTypeParamId origin = null) : 
              base(origin) {
        if ((origin != null)) {
          this.id = origin.Id;
          if (origin.TypeParamClause.HasValue) {
            this.typeParamClause.Value = origin.TypeParamClause.Value;
          }
          if (origin.LowerType.HasValue) {
            this.lowerType.Value = origin.LowerType.Value;
          }
          if (origin.UpperType.HasValue) {
            this.upperType.Value = origin.UpperType.Value;
          }
          this.viewTypes = origin.ViewTypes;
          this.colonTypes = origin.ColonTypes;
        }
      }
      public override int TypeId {
        get {
          return SclConstants.TypeParamId;
        }
      }
      public SclIdent Id {
        get {
          return this.id;
        }
        // A null Id is rejected only for a builder with no origin. With an origin, BuildImpl
        // passes the null to Copy, which keeps the origin's Id.
        set {
          if (((this.Origin == null) 
                      && (value == null))) {
            throw new System.ArgumentNullException("value", "Id value can't be null.");
          }
          this.id = value;
          this.SetModified();
        }
      }
      public SclTypeParamClause TypeParamClause {
        get {
          return this.typeParamClause.Value;
        }
        set {
          this.typeParamClause.SetValue(value, this);
        }
      }
      public TBuilder GetTypeParamClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclTypeParamClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        // Gets or creates a nested builder for the clause through the given factory, working on
        // the member by reference so the builder is stored in this builder.
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.typeParamClause);
      }
      public SclTypeParamClause.Builder GetTypeParamClauseBuilder() {
        return this.GetTypeParamClauseBuilder<SclTypeParamClause, SclTypeParamClause.Builder>(SclTypeParamClause.Factory);
      }
      public void SetTypeParamClauseBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclTypeParamClause {
        this.typeParamClause.SetBuilder(builder, this);
      }
      public MemberProxy<SclTypeParamClause> GetTypeParamClauseSlot() {
        // The proxy accesses the member by reference, so changes through it land in this builder's
        // field.
        return CreateMemberProxy<Builder, SclTypeParamClause>(this, (Builder builder) => ref builder.typeParamClause);
      }
      public SclLowerType LowerType {
        get {
          return this.lowerType.Value;
        }
        set {
          this.lowerType.SetValue(value, this);
        }
      }
      public TBuilder GetLowerTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclLowerType
            where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.lowerType);
      }
      public void SetLowerTypeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclLowerType {
        this.lowerType.SetBuilder(builder, this);
      }
      public MemberProxy<SclLowerType> GetLowerTypeSlot() {
        return CreateMemberProxy<Builder, SclLowerType>(this, (Builder builder) => ref builder.lowerType);
      }
      public SclUpperType UpperType {
        get {
          return this.upperType.Value;
        }
        set {
          this.upperType.SetValue(value, this);
        }
      }
      public TBuilder GetUpperTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclUpperType
            where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.upperType);
      }
      public void SetUpperTypeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclUpperType {
        this.upperType.SetBuilder(builder, this);
      }
      public MemberProxy<SclUpperType> GetUpperTypeSlot() {
        return CreateMemberProxy<Builder, SclUpperType>(this, (Builder builder) => ref builder.upperType);
      }
      public SequenceBuilder<SclViewType> ViewTypesBuilder {
        get {
          // Created on first use and seeded from the current sequence. Once it exists, its built
          // result takes precedence over viewTypes in BuildImpl.
          return this.viewTypesBuilder ?? (this.viewTypesBuilder = this.CreateSequenceBuilder(this.viewTypes));
        }
      }
      public Sequence<SclViewType> ViewTypes {
        get {
          return this.viewTypes;
        }
        set {
          this.viewTypes = value;
          this.SetModified();
          // Dropping the sequence builder keeps a stale builder from overriding the newly assigned
          // sequence at build time.
          this.viewTypesBuilder = null;
        }
      }
      public SequenceBuilder<SclColonType> ColonTypesBuilder {
        get {
          return this.colonTypesBuilder ?? (this.colonTypesBuilder = this.CreateSequenceBuilder(this.colonTypes));
        }
      }
      public Sequence<SclColonType> ColonTypes {
        get {
          return this.colonTypes;
        }
        set {
          this.colonTypes = value;
          this.SetModified();
          // Same reason as for ViewTypes: a leftover builder would otherwise win over the assigned
          // value.
          this.colonTypesBuilder = null;
        }
      }
      protected override SclTypeParamId BuildImpl() {
        // For each member, a nested builder's output takes precedence over the stored value. With
        // an origin, the build goes through Copy, so null members fall back to the origin's and
        // the copy is tracked with CopyTrackerToken.
        if ((this.Origin != null)) {
          return this.Origin.Copy(this.id, this.typeParamClause.Builder?.Build() ?? this.typeParamClause.Value, this.lowerType.Builder?.Build() ?? this.lowerType.Value, this.upperType.Builder?.Build() ?? this.upperType.Value, this.viewTypesBuilder?.Build() ?? this.viewTypes, this.colonTypesBuilder?.Build() ?? this.colonTypes, this.CopyTrackerToken);
        }
        try {
          return SclEmit.Instance.TypeParamId(this.id, this.typeParamClause.Builder?.Build() ?? this.typeParamClause.Value, this.lowerType.Builder?.Build() ?? this.lowerType.Value, this.upperType.Builder?.Build() ?? this.upperType.Value, this.viewTypesBuilder?.Build() ?? this.viewTypes, this.colonTypesBuilder?.Build() ?? this.colonTypes);
        }
        catch (System.ArgumentNullException coreException) {
          // Without an origin, a null required member surfaces from SclEmit as
          // ArgumentNullException. It is converted into the builder's missing-member exception.
          throw this.GetMissingMemberException(coreException);
        }
      }
    }
  }
}

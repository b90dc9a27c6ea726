/*
 * Represents one element-spec node of a CREATE TYPE statement in the Ora SQL syntax tree. It is an
 * immutable compound holding a sequence of inheritance clauses, a sequence of spec items, an
 * optional comma and an optional OraPlPragmaRestrictReferences. Nodes are made through the
 * internal constructors, which reject null sequences, or through the nested Builder.
 * Builder.BuildImpl either copies an origin node via Copy or asks OraEmit for a new one. GetSlot,
 * Replace and the nested Serializer all handle the four children in declaration order, and
 * NodeFactory supplies builders and error nodes.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast {
  public class OraCreateTypeElementSpec: SqlCreateTypeCustomElement {
    public readonly Sequence<OraCreateTypeInheritanceClause> InheritanceClauses;
    public readonly Sequence<OraCreateTypeElementSpecItem> SpecItem;
    public readonly Option<SqlPunctuator> Comma;
    public readonly Option<OraPlPragmaRestrictReferences> RestrictReferences;
    public const string NodeName = "CreateTypeElementSpec";

    /// <summary>
    /// Every constructor reads this copy of OraLanguageServices.InitToken, so the static
    /// initializer of this type, and with it that read, has run before any node exists.
    /// </summary>
    static readonly Nil InitToken = OraLanguageServices.InitToken;

    /// <summary>
    /// Null until Factory is first read, then reused for every later read.
    /// </summary>
    static NodeFactory factory;

    /// <summary>
    /// Identifies this node type to the serializer through Serializer.Key.
    /// </summary>
    const long uniqueKey = 639276723779000944L;

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null sequence throws before
    /// the field-assigning constructor is reached. When it passes, the ternary forwards
    /// inheritanceClauses unchanged. Comma and restrictReferences are not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraCreateTypeElementSpec(Sequence<OraCreateTypeInheritanceClause> inheritanceClauses, Sequence<OraCreateTypeElementSpecItem> specItem, Option<SqlPunctuator> comma, Option<OraPlPragmaRestrictReferences> restrictReferences ) : this(MemberValidation(inheritanceClauses,specItem)? inheritanceClauses: null,
    specItem, comma, restrictReferences, 0) {
    }
    /// <summary>
    /// Checks InheritanceClauses before SpecItem, so with both null the exception names
    /// InheritanceClauses. It returns true so that it can sit inside a conditional expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(Sequence<OraCreateTypeInheritanceClause> inheritanceClauses, Sequence<OraCreateTypeElementSpecItem> specItem) {
      var memberName = inheritanceClauses == null? "InheritanceClauses": specItem == null? "SpecItem": null;
      if (memberName != null) throw new System.ArgumentNullException(memberName, "OraCreateTypeElementSpec must not contain null members.");
      return true;
    }
    /// <summary>
    /// Assigns the fields with no null checks. The int parameter only gives this constructor a
    /// signature apart from the validating internal one, and the serializer calls it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraCreateTypeElementSpec(Sequence<OraCreateTypeInheritanceClause> inheritanceClauses, Sequence<OraCreateTypeElementSpecItem> specItem, Option<SqlPunctuator> comma, Option<OraPlPragmaRestrictReferences> restrictReferences, int filler_): base(0){
      _ = InitToken;
      InheritanceClauses = inheritanceClauses;
      SpecItem = specItem;
      Comma = comma;
      RestrictReferences = restrictReferences;
    }

    /// <summary>
    /// Validates like the first constructor, but the node also keeps the source location passed by
    /// reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraCreateTypeElementSpec(Sequence<OraCreateTypeInheritanceClause> inheritanceClauses, Sequence<OraCreateTypeElementSpecItem> specItem, Option<SqlPunctuator> comma, Option<OraPlPragmaRestrictReferences> restrictReferences
    , ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(inheritanceClauses, specItem)? inheritanceClauses: null, specItem, comma, restrictReferences) {
    }

    /// <summary>
    /// Passes isError false to the base, marking a well-formed node that carries its location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraCreateTypeElementSpec(ref LocationInfo locationInfo, Sequence<OraCreateTypeInheritanceClause> inheritanceClauses, Sequence<OraCreateTypeElementSpecItem> specItem, Option<SqlPunctuator> comma, Option<OraPlPragmaRestrictReferences> restrictReferences) : base(
    ref locationInfo, false) {
      _ = InitToken;
      InheritanceClauses = inheritanceClauses;
      SpecItem = specItem;
      Comma = comma;
      RestrictReferences = restrictReferences;
    }
    /// <summary>
    /// Sets none of the members, so both sequences stay null here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraCreateTypeElementSpec(ref LocationInfo locationInfo, bool isError): base(
    ref locationInfo, isError){
      _ = InitToken;
    }
    /// <summary>
    /// NodeFactory.CreateErrorNode uses this constructor and the location-only one below. Neither
    /// sets the members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraCreateTypeElementSpec(Sequence<PlainAtom> text): base(text){
      _ = InitToken;
    }
    /// <summary>
    /// Always passes isError true to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraCreateTypeElementSpec(ref LocationInfo locationInfo): base(ref locationInfo, true){
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected OraCreateTypeElementSpec(PlainAtom node): base(node){
      _ = InitToken;
    }

    /// <summary>
    /// Same id that Builder.TypeId returns.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get { return OraConstants.CreateTypeElementSpec; }
    }

    /// <summary>
    /// Indexes 0 to 3 map to the children in declaration order, and any other index throws. Adding
    /// a member means extending this switch, SlotCount, Replace and both Serializer methods
    /// together.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0: return InheritanceClauses.Fill(ref slot);
        case 1: return SpecItem.Fill(ref slot);
        case 2: return Comma.Fill(ref slot);
        case 3: return RestrictReferences.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 4; }
    }

    /// <summary>
    /// Hides the base Factory with one typed to this node and its Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static new Factory<OraCreateTypeElementSpec, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    public OraCreateTypeElementSpec Copy(Sequence<OraCreateTypeInheritanceClause> inheritanceClauses = null, Sequence<OraCreateTypeElementSpecItem> specItem = null, bool? comma = null, Option<OraPlPragmaRestrictReferences>? restrictReferences = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var res = OraEmit.Instance.CreateCreateTypeElementSpec(inheritanceClauses ?? this.InheritanceClauses, specItem ?? this.SpecItem, comma.HasValue? (comma.Value? (Option<SqlPunctuator>)AnsiSql.AST.Punctuator.Comma: Option.Empty): this.Comma, restrictReferences.HasValue? restrictReferences.Value: this.RestrictReferences);
      this.TrackCopy(res, trackerTokenSource);
      return res;
    }

    /// <summary>
    /// Builds a replacement from the context's result for each child, in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return OraEmit.Instance.CreateCreateTypeElementSpec(ctx.Apply(this.InheritanceClauses), ctx.Apply(this.SpecItem), ctx.Apply(this.Comma), ctx.Apply(this.RestrictReferences));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services {
      get { return OraLanguageServices.Instance; }
    }

    /// <summary>
    /// Exported as an ISerializerDelegate so it can be discovered; Key ties stored data to this
    /// node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<OraCreateTypeElementSpec> {
      public override long Key => uniqueKey;

      /// <summary>
      /// The order of these writes must match the order of the reads in CreateObject.
      /// </summary>
      protected override void WriteChildren(OraCreateTypeElementSpec node, SerializerContext ctx) {
        node.InheritanceClauses.Serialize(ctx);
        node.SpecItem.Serialize(ctx);
        node.Comma.Serialize(ctx);
        node.RestrictReferences.Serialize(ctx);
      }

      /// <summary>
      /// Goes through the non-validating constructor, so values read back are not null-checked.
      /// </summary>
      protected override OraCreateTypeElementSpec CreateObject(SerializerContext ctx) {
        return new OraCreateTypeElementSpec(Sequence<OraCreateTypeInheritanceClause>.Read(ctx), Sequence<OraCreateTypeElementSpecItem>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<OraPlPragmaRestrictReferences>.Read(ctx), 0);
      }
    }
    [ExcludeFromCodeCoverage]
    class NodeFactory: Factory<OraCreateTypeElementSpec, Builder> {
      /// <summary>
      /// The location-only constructor flags the node as an error.
      /// </summary>
      protected override OraCreateTypeElementSpec CreateErrorNode(ref LocationInfo location) {
        return new OraCreateTypeElementSpec(ref location);
      }

      protected override OraCreateTypeElementSpec CreateErrorNode(Sequence<PlainAtom> text) {
        return new OraCreateTypeElementSpec(text);
      }

      public override Builder CreateBuilder(OraCreateTypeElementSpec node) {
        return new Builder(node);
      }
    }
    /// <summary>
    /// Starts from an origin node when one is given, and builds either an edited copy of it or a
    /// new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder: CompoundBuilder<OraCreateTypeElementSpec> {
      Sequence<OraCreateTypeInheritanceClause> inheritanceClauses;
      /// <summary>
      /// Created lazily from inheritanceClauses; when present, its result wins over
      /// inheritanceClauses in BuildImpl.
      /// </summary>
      private SequenceBuilder<OraCreateTypeInheritanceClause> inheritanceClausesBuilder;
      Sequence<OraCreateTypeElementSpecItem> specItem;
      private SequenceBuilder<OraCreateTypeElementSpecItem> specItemBuilder;
      /// <summary>
      /// Works the same way as Copy's comma argument: null keeps the origin's comma, true adds one,
      /// false removes it.
      /// </summary>
      bool? comma;
      BaseBuilder.Member<OraPlPragmaRestrictReferences> restrictReferences;

      /// <summary>
      /// Shared by all builders and created once by GetRestrictReferencesSlot.
      /// </summary>
      static BaseBuilder.MemberAccessor<OraPlPragmaRestrictReferences, Builder> restrictReferencesAccessor;

      public Builder(OraCreateTypeElementSpec origin = null): base(origin) {
        if (origin != null) {
          inheritanceClauses = origin.InheritanceClauses;
          specItem = origin.SpecItem;
          if (origin.Comma.HasValue) comma = origin.Comma.HasValue;
          if (origin.RestrictReferences.HasValue) restrictReferences.Value = origin.RestrictReferences.Value;
        }
      }

      public override int TypeId {
        get { return OraConstants.CreateTypeElementSpec; }
      }

      /// <summary>
      /// The first read seeds a sequence builder with the current sequence. Later reads return that
      /// same builder until InheritanceClauses is assigned.
      /// </summary>
      public SequenceBuilder<OraCreateTypeInheritanceClause> InheritanceClausesBuilder {
        get { return this.inheritanceClausesBuilder ?? (this.inheritanceClausesBuilder = CreateSequenceBuilder(this.inheritanceClauses)); }
      }

      public Sequence<OraCreateTypeInheritanceClause> InheritanceClauses {
        get { return this.inheritanceClauses; }
        // Clearing the sequence builder makes the assigned sequence the one BuildImpl uses.
        // Otherwise a builder made earlier would still take precedence.
        set {
          this.inheritanceClauses = value;
          SetModified();
          this.inheritanceClausesBuilder = null;
        }
      }

      /// <summary>
      /// Follows the same lazy pattern as InheritanceClausesBuilder, but for spec items.
      /// </summary>
      public SequenceBuilder<OraCreateTypeElementSpecItem> SpecItemBuilder {
        get { return this.specItemBuilder ?? (this.specItemBuilder = CreateSequenceBuilder(this.specItem)); }
      }

      public Sequence<OraCreateTypeElementSpecItem> SpecItem {
        get { return this.specItem; }
        // Clears specItemBuilder for the same reason as the InheritanceClauses setter.
        set {
          this.specItem = value;
          SetModified();
          this.specItemBuilder = null;
        }
      }

      public bool? Comma {
        get { return this.comma; }
        set {
          this.comma = value;
          SetModified();
        }
      }

      public OraPlPragmaRestrictReferences RestrictReferences {
        get { return this.restrictReferences.Value; }
        set { this.restrictReferences.SetValue(value, this); }
      }
      public TBuilder GetRestrictReferencesBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode: OraPlPragmaRestrictReferences where TBuilder: BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.restrictReferences);
      }

      public OraPlPragmaRestrictReferences.Builder GetRestrictReferencesBuilder() {
        return GetRestrictReferencesBuilder(OraPlPragmaRestrictReferences.Factory);
      }
      public void SetRestrictReferencesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OraPlPragmaRestrictReferences {
        this.restrictReferences.SetBuilder(builder, this);
      }

      /// <summary>
      /// Returns a reference to the field, so the shared accessor acts on the stored member itself.
      /// </summary>
      static ref BaseBuilder.Member<OraPlPragmaRestrictReferences> RestrictReferencesMember(Builder builder) {
        return ref builder.restrictReferences;
      }

      /// <summary>
      /// The accessor delegate is built once and cached in the static field. CreateMemberProxy then
      /// wraps it for this builder on each call.
      /// </summary>
      public MemberProxy<OraPlPragmaRestrictReferences> GetRestrictReferencesSlot() {
        return CreateMemberProxy(this, restrictReferencesAccessor ??
                (restrictReferencesAccessor = new BaseBuilder.MemberAccessor<OraPlPragmaRestrictReferences, Builder>(RestrictReferencesMember)));
      }

      protected override OraCreateTypeElementSpec BuildImpl() {
        if (this.Origin != null) return this.Origin.Copy(this.inheritanceClausesBuilder?.Build() ?? this.inheritanceClauses, this.specItemBuilder?.Build() ?? this.specItem, this.comma, Option.New(this.restrictReferences.Builder?.Build() ?? this.restrictReferences.Value), this.CopyTrackerToken);

        // Without an origin, OraEmit creates the node. Any ArgumentNullException it throws is
        // rethrown as the builder's missing-member exception.
        try {
          return OraEmit.Instance.CreateTypeElementSpec(this.inheritanceClausesBuilder?.Build() ?? this.inheritanceClauses, this.specItemBuilder?.Build() ?? this.specItem, this.comma, this.restrictReferences.Builder?.Build() ?? this.restrictReferences.Value, this.Comments);
        } catch (System.ArgumentNullException e) {
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}

/*
 * Defines syntax-tree node types for a rule-mapping grammar: a rule-kind keyword atom, a
 * source-file object with its builder, a target-name compound, a unit holding a sequence of rules,
 * and a dot-prefixed name suffix. Each compound node checks its required children for null,
 * exposes them through numbered slots, and is rebuilt through the shared SMapEmit instance when
 * copied or replaced. Each node has a nested Serializer exported for composition and keyed by a
 * per-class long constant. It also has a Builder that edits children and produces a new node
 * through BuildImpl, and a cached Factory that makes builders and error nodes.
 */
namespace Snowflake.SnowConvert.SnowMapGrammar.AST
{
  /// <summary>
  /// Keyword atom whose value is a RuleKindEnum member; it can be created from emit metadata, from
  /// atom metadata, or empty for deserialization.
  /// </summary>
  public class SMapRuleKind : SMapKeyword, global::Zenletia.Common.AST.IUnfixedAtom
  {
    /// <summary>
    /// Returned as the nested serializer's Key; each class in this namespace uses its own constant.
    /// </summary>
    private const long uniqueKey = 638273526689715220L;
    /// <summary>
    /// Casts the enum to Keyword so the keyword base can store it alongside emit metadata.
    /// </summary>
    internal SMapRuleKind(global::Snowflake.SnowConvert.SnowMapGrammar.AST.RuleKindEnum kind, ref global::Zenletia.Common.AST.EmitMetadata md): base((global::Snowflake.SnowConvert.SnowMapGrammar.AST.Keyword) kind, ref md)
    {
    }

    /// <summary>
    /// Casts the enum to int for the atom-metadata path, so the same kind value can arrive by
    /// either constructor.
    /// </summary>
    internal SMapRuleKind(global::Snowflake.SnowConvert.SnowMapGrammar.AST.RuleKindEnum kind, ref global::Zenletia.Common.AST.AtomMetadata md): base((int) kind, ref md)
    {
    }

    /// <summary>
    /// Parameterless form used by the serializer's CreateObject, which needs an instance before any
    /// data is read.
    /// </summary>
    public SMapRuleKind(): base()
    {
    }

    /// <summary>
    /// Lets a RuleKindEnum value be assigned where an SMapRuleKind is expected; the node is made by
    /// SMapEmit.Instance.RuleKind, not by a direct constructor call.
    /// </summary>
    public static implicit operator SMapRuleKind(global::Snowflake.SnowConvert.SnowMapGrammar.AST.RuleKindEnum kind) => global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapEmit.Instance.RuleKind(kind);

    protected override int AstType
    {
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      get => global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapConstants.RuleKind;
    }

    protected override int NodeIndex
    {
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      get => SMapRuleKind.nodeIndex;
    }

    /// <summary>
    /// Computed once by GetNodeIndex when the type is initialized and then returned by every
    /// NodeIndex read.
    /// </summary>
    private static readonly int nodeIndex = GetNodeIndex();

    /// <summary>
    /// Exported as ISerializerDelegate so composition can discover it without this class being
    /// referenced directly.
    /// </summary>
    [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
    private class Serializer : global::Zenletia.Common.AST.Atom.Serializer<SMapRuleKind>
    {
      protected override SMapRuleKind CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) => new SMapRuleKind();

      public override long Key => SMapRuleKind.uniqueKey;
    }
  }

  /// <summary>
  /// Source-file object for this language, paired with SMapSourceBuilder: CreateBuilder wraps this
  /// source, and that builder's CreateSource builds a new SMapSource from itself.
  /// </summary>
  public class SMapSource: global::Zenletia.Common.AST.AstSource
  {
    private const long uniqueKey = 638266733575920350L;
    protected override global::Zenletia.Common.Store.RepositoryItemBuilder CreateBuilder() => new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapSourceBuilder(this);

    /// <summary>
    /// Both Language and Services come from the single SMapLanguageServices instance, so the
    /// language name always matches the services object.
    /// </summary>
    public override string Language => global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapLanguageServices.Instance.Name;

    public override global::Zenletia.Common.AST.LanguageServices Services => global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapLanguageServices.Instance;
    /// <summary>
    /// Only md is passed to the base; ident is not stored here.
    /// </summary>
    public SMapSource(in global::Zenletia.Common.AST.AstSourceMetadata md, int ident): base(in md)
    {
    }

    internal SMapSource(SMapSourceBuilder sourceBuilder): base(sourceBuilder)
    {
    }

    /// <summary>
    /// Private and empty; reachable only through the nested Serializer's CreateObject.
    /// </summary>
    private SMapSource(): base()
    {
    }

    /// <summary>
    /// Generic base that source types derived from SMapSource can reuse, with T fixed to their own
    /// type.
    /// </summary>
    protected abstract new class Serializer<T>: global::Zenletia.Common.AST.AstSource.Serializer<T>
      where T: SMapSource
    {
    }

    [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
    protected new class Serializer : Serializer<SMapSource>
    {
      protected override SMapSource CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) => new SMapSource();
      /// <summary>
      /// Writes no language-specific data, and the matching DeserializeSourceImpl reads none, so
      /// the two stay in step.
      /// </summary>
      protected override void SerializeSourceImpl(SMapSource node, global::Zenletia.Common.Serialization.SerializerContext ctx)
      {
      }

      protected override void DeserializeSourceImpl(SMapSource node, global::Zenletia.Common.Serialization.SerializerContext ctx)
      {
      }

      public override long Key => uniqueKey;
    }
  }

  /// <summary>
  /// Builder for SMapSource; it can start from a name and text encoding, or from an existing source
  /// to derive a new one.
  /// </summary>
  public class SMapSourceBuilder: global::Zenletia.Common.AST.AstSourceBuilder
  {
    public SMapSourceBuilder(string name, System.Text.Encoding encoding): base(name, encoding)
    {
    }

    public SMapSourceBuilder(global::Zenletia.Common.AST.AstSource origin): base(origin)
    {
    }

    protected override global::Zenletia.Common.AST.AstSource CreateSource() => new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapSource(this);
  }

  /// <summary>
  /// Compound node with a single required child, a full name, in slot 0.
  /// </summary>
  public class SMapTargetName: global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapCompound
  {
    public readonly global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName Name;
    public const string NodeName = "TargetName";
    private const long uniqueKey = 638273526689599440L;
    /// <summary>
    /// Delegates to the full name's own GetName, so a target name renders exactly as its inner name
    /// does.
    /// </summary>
    public string GetName() => this.Name.GetName();
    /// <summary>
    /// MemberValidation runs while the constructor arguments are evaluated, before the chained
    /// constructor assigns anything; it either throws or returns true, so the conditional always
    /// passes name through unchanged.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SMapTargetName(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName name): this(SMapTargetName.MemberValidation(name)? name : null, 0)
    {
    }

    /// <summary>
    /// Throws ArgumentNullException with parameter name "Name" when name is null; otherwise returns
    /// true.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName name)
    {
      string memberName = name == null? "Name" : null;
      if (memberName != null)
        throw new System.ArgumentNullException(memberName, "SMapTargetName must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int only keeps this protected signature apart from the internal single-argument
    /// constructor; this path skips validation, so callers such as the serializer must supply a
    /// non-null name.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SMapTargetName(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName name, int __filler): base(0)
    {
      this.Name = name;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SMapTargetName(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName name, ref global::Zenletia.Common.AST.LocationInfo locationInfo): this(ref locationInfo, SMapTargetName.MemberValidation(name)? name : null)
    {
    }

    /// <summary>
    /// Non-error path that attaches location info to the base before storing the child.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SMapTargetName(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName name): base(ref locationInfo, false)
    {
      this.Name = name;
    }

    /// <summary>
    /// Constructors from here down serve error recovery and leave Name unset, so code reading Name
    /// on an error node can see null.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SMapTargetName(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SMapTargetName(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text): base(text)
    {
    }

    /// <summary>
    /// Passes isError as true; Factory4 uses this constructor to make an error node at a location.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SMapTargetName(ref global::Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SMapTargetName(global::Zenletia.Common.AST.PlainAtom node): base(node)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      get => global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapConstants.TargetName;
    }

    /// <summary>
    /// Slot 0 is the only valid index and yields Name; any other index throws, which keeps GetSlot
    /// consistent with SlotCount of 1.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(this.Name);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      get => 1;
    }

    private static Factory4 factory;

    /// <summary>
    /// The factory is created on first access, then cached in the static field and returned on
    /// later calls.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName, global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName.Builder> Factory => SMapTargetName.factory ?? (SMapTargetName.factory = new Factory4());
    /// <summary>
    /// The name and suffixes arguments are forwarded to Name.Copy, so the overrides apply to the
    /// inner full name; the result is wrapped in a new target name and linked to this node through
    /// TrackCopy.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName Copy(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapName name = null, global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapNameSuffix> suffixes = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapEmit.Instance.CreateTargetName(this.Name.Copy(name, suffixes, trackerTokenSource));
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Rebuilds the node from the replacer's result for Name, so a substitution inside the name
    /// produces a new target name rather than editing this one.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override global::Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapEmit.Instance.CreateTargetName(ctx.Apply(this.Name));
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory4 : global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName, global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName.Builder>
    {
      protected override global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) => new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName(ref location);

      protected override global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) => new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName(text);

      public override global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName.Builder CreateBuilder(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName node) => new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName.Builder(node);
    }

    /// <summary>
    /// WriteChildren writes one child and CreateObject reads one back in the same position; adding
    /// a child means changing both in the same order.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName>
    {
      public override long Key => SMapTargetName.uniqueKey;
      protected override void WriteChildren(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName>(node.Name);
      }

      /// <summary>
      /// Uses the unvalidated filler constructor, so a null read from the stream is stored as is.
      /// </summary>
      protected override global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) => new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName((global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName) ctx.Read(), 0);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName>
    {
      /// <summary>
      /// Held in a Member wrapper so it can keep either a finished node or a nested builder, filled
      /// by SetNameBuilder or GetNameBuilder.
      /// </summary>
      private global::Zenletia.Common.AST.BaseBuilder.Member<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName> name;
      public Builder(SMapTargetName origin = null): base(origin)
      {
        if(origin != null)
        {
          this.name.Value = origin.Name;
        }
      }

      public override int TypeId => SMapConstants.TargetName;

      public global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName Name
      {
        get => this.name.Value;
        // Rejects null before storing and passes this builder so the member can record the change
        // against it.
        set => this.name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this);
      }

      public TBuilder GetNameBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
        where TNode: global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName
        where TBuilder: global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
      {
        // Returns a builder for the name slot made by the given factory, working on the same name
        // field that Name and SetNameBuilder use.
        return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder) this).GetBuilder<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName, TNode, TBuilder>(factory, ref this.name);
      }

      public global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName.Builder GetNameBuilder() => this.GetNameBuilder<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName, global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName.Builder>(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName.Factory);
      public void SetNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
        where TNode: global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName
      {
        this.name.SetBuilder(builder, this);
      }

      /// <summary>
      /// Exposes the name member by reference, so changes through the proxy go to this builder's
      /// field directly.
      /// </summary>
      public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName> GetNameSlot() => global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapFullName>(this, (Builder b) => ref b.name);
      /// <summary>
      /// Always makes a fresh node through SMapEmit even when an origin exists; if the name was
      /// never set, the ArgumentNullException from validation is turned into the builder's
      /// missing-member exception.
      /// </summary>
      protected override global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapTargetName BuildImpl()
      {
        try
        {
          return global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapEmit.Instance.TargetName(this.name.GetValue());
        }
        catch(System.ArgumentNullException e)
        {
          throw this.GetMissingMemberException(e);
        }
      }
    }

  }

  /// <summary>
  /// Compound node whose single slot holds the sequence of rules, the top-level container of parsed
  /// rules.
  /// </summary>
  public class SMapUnit: global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapCompound
  {
    public readonly global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapRule> Rules;
    public const string NodeName = "Unit";
    private const long uniqueKey = 638267586864305130L;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SMapUnit(global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapRule> rules): this(SMapUnit.MemberValidation(rules)? rules : null, 0)
    {
    }

    /// <summary>
    /// Only a null sequence is rejected; an empty sequence passes.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapRule> rules)
    {
      string memberName = rules == null? "Rules" : null;
      if (memberName != null)
        throw new System.ArgumentNullException(memberName, "SMapUnit must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int parameter separates this unvalidated protected constructor from the validating
    /// internal one with the same leading argument.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SMapUnit(global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapRule> rules, int __filler): base(0)
    {
      this.Rules = rules;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SMapUnit(global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapRule> rules, ref global::Zenletia.Common.AST.LocationInfo locationInfo): this(ref locationInfo, SMapUnit.MemberValidation(rules)? rules : null)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SMapUnit(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapRule> rules): base(ref locationInfo, false)
    {
      this.Rules = rules;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SMapUnit(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SMapUnit(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text): base(text)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SMapUnit(ref global::Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SMapUnit(global::Zenletia.Common.AST.PlainAtom node): base(node)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      get => global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapConstants.Unit;
    }

    /// <summary>
    /// Index 0 lets the sequence fill the slot itself, rather than filling it with one node as
    /// single-child types do.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
    {
      switch (index)
      {
        case 0: return this.Rules.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      get => 1;
    }

    private static Factory5 factory;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit, global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit.Builder> Factory => SMapUnit.factory ?? (SMapUnit.factory = new Factory5());
    /// <summary>
    /// A null rules argument keeps the current Rules, so Copy() with no arguments rebuilds the unit
    /// around the same sequence.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit Copy(global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapRule> rules = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapEmit.Instance.CreateUnit(rules ?? this.Rules);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Applies the replacer to the whole rule sequence, so changes to any rule produce a new unit.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override global::Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapEmit.Instance.CreateUnit(ctx.Apply(this.Rules));
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory5 : global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit, global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit.Builder>
    {
      protected override global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) => new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit(ref location);

      protected override global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) => new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit(text);

      public override global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit.Builder CreateBuilder(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit node) => new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit.Builder(node);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit>
    {
      public override long Key => SMapUnit.uniqueKey;
      /// <summary>
      /// Serializes the sequence in place; CreateObject reads it back with Sequence.Read in the
      /// same position.
      /// </summary>
      protected override void WriteChildren(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        node.Rules.Serialize(ctx);
      }

      protected override global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) => new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit(global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapRule>.Read(ctx), 0);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit>
    {
      /// <summary>
      /// rules holds the last assigned or origin sequence; rulesBuilder, once made, takes
      /// precedence over it at build time.
      /// </summary>
      private global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapRule> rules;
      private global::Zenletia.Common.AST.SequenceBuilder<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapRule> rulesBuilder;
      public Builder(SMapUnit origin = null): base(origin)
      {
        if(origin != null)
        {
          this.rules = origin.Rules;
        }
      }

      public override int TypeId => SMapConstants.Unit;

      /// <summary>
      /// Created on first access from the current rules, so edits through it start from the
      /// origin's or last assigned rules.
      /// </summary>
      public global::Zenletia.Common.AST.SequenceBuilder<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapRule> RulesBuilder => this.rulesBuilder ?? (this.rulesBuilder = this.CreateSequenceBuilder<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapRule>(this.rules));
      public global::Zenletia.Common.AST.Sequence<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapRule> Rules
      {
        get => this.rules;
        // Setting a sequence drops any pending rulesBuilder; for example, adding a rule through
        // RulesBuilder and then assigning Rules loses that addition and builds from the assigned
        // sequence.
        set
        {
          this.rules = value;
          this.SetModified();
          this.rulesBuilder = null;
        }
      }

      /// <summary>
      /// With an origin the result comes from Origin.Copy, so a null sequence falls back to the
      /// origin's rules; without one, a null sequence fails validation and becomes a missing-member
      /// exception.
      /// </summary>
      protected override global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapUnit BuildImpl()
      {
        if((object) this.Origin != null)
        {
          return this.Origin.Copy(this.rulesBuilder?.Build() ?? this.rules, this.CopyTrackerToken);
        }
        try
        {
          return global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapEmit.Instance.Unit(this.rulesBuilder?.Build() ?? this.rules);
        }
        catch(System.ArgumentNullException e)
        {
          throw this.GetMissingMemberException(e);
        }
      }
    }

  }

  /// <summary>
  /// Name-suffix node made of a dot punctuator in slot 0 and a name in slot 1.
  /// </summary>
  public class SMapDotNameSuffix: global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapNameSuffix
  {
    public readonly global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapPunctuator Dot;
    public readonly global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapName Name;
    public const string NodeName = "DotNameSuffix";
    private const long uniqueKey = 638651889739339490L;
    /// <summary>
    /// Joins a dot with the name's text; a name whose text is "col" gives ".col".
    /// </summary>
    public override string GetName() => "." + this.Name.Text;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SMapDotNameSuffix(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapPunctuator dot, global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapName name): this(SMapDotNameSuffix.MemberValidation(dot, name)? dot : null, name, 0)
    {
    }

    /// <summary>
    /// Checks dot before name, so when both are null the exception names "Dot".
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapPunctuator dot, global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapName name)
    {
      string memberName = dot == null? "Dot" : name == null? "Name" : null;
      if (memberName != null)
        throw new System.ArgumentNullException(memberName, "SMapDotNameSuffix must not contain null members.");
      return true;
    }

    /// <summary>
    /// Filler overload that assigns both children without validation, used by the serializer and
    /// the validating constructor.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SMapDotNameSuffix(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapPunctuator dot, global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapName name, int __filler): base(0)
    {
      this.Dot = dot;
      this.Name = name;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SMapDotNameSuffix(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapPunctuator dot, global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapName name, ref global::Zenletia.Common.AST.LocationInfo locationInfo): this(ref locationInfo, SMapDotNameSuffix.MemberValidation(dot, name)? dot : null, name)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SMapDotNameSuffix(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapPunctuator dot, global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapName name): base(ref locationInfo, false)
    {
      this.Dot = dot;
      this.Name = name;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SMapDotNameSuffix(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SMapDotNameSuffix(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text): base(text)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SMapDotNameSuffix(ref global::Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SMapDotNameSuffix(global::Zenletia.Common.AST.PlainAtom node): base(node)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      get => global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapConstants.DotNameSuffix;
    }

    /// <summary>
    /// Slots follow source order, dot then name; any index other than 0 or 1 throws.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(this.Dot);
        case 1: return slot.Fill(this.Name);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      get => 2;
    }

    private static Factory6 factory;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix, global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix.Builder> Factory => SMapDotNameSuffix.factory ?? (SMapDotNameSuffix.factory = new Factory6());
    /// <summary>
    /// Only the name can be replaced; the dot is always reused from this node, and a null name
    /// keeps the current one.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix Copy(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapName name = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapEmit.Instance.CreateDotNameSuffix(this.Dot, name == null? this.Name : name);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Applies the replacer to both children and builds a new suffix from the results.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override global::Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapEmit.Instance.CreateDotNameSuffix(ctx.Apply(this.Dot), ctx.Apply(this.Name));
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory6 : global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix, global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix.Builder>
    {
      protected override global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) => new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix(ref location);

      protected override global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) => new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix(text);

      public override global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix.Builder CreateBuilder(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix node) => new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix.Builder(node);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix>
    {
      public override long Key => SMapDotNameSuffix.uniqueKey;
      /// <summary>
      /// Writes Dot and then Name; CreateObject reads them in that same order, so the two lists
      /// must change together.
      /// </summary>
      protected override void WriteChildren(global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapPunctuator>(node.Dot);
        ctx.Write<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapName>(node.Name);
      }

      protected override global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) => new global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix((global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapPunctuator) ctx.Read(), (global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapName) ctx.Read(), 0);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix>
    {
      /// <summary>
      /// Only the name is editable; a built node gets its dot from the origin when one exists.
      /// </summary>
      private global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapName name;
      public Builder(SMapDotNameSuffix origin = null): base(origin)
      {
        if(origin != null)
        {
          this.name = origin.Name;
        }
      }

      public override int TypeId => SMapConstants.DotNameSuffix;

      public global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapName Name
      {
        get => this.name;
        // Null is refused only when there is no origin; with an origin, null is kept and Copy then
        // falls back to the origin's name.
        set
        {
          if((object) this.Origin == null && (object) value == null)
            throw new System.ArgumentNullException("value", "Name value can't be null.");
          this.name = value;
          this.SetModified();
        }
      }

      /// <summary>
      /// With an origin the result is Origin.Copy, keeping the origin's dot; otherwise
      /// SMapEmit.Instance.DotNameSuffix receives the name and this builder's comments, and a
      /// missing name comes back as the builder's missing-member exception.
      /// </summary>
      protected override global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapDotNameSuffix BuildImpl()
      {
        if((object) this.Origin != null)
        {
          return this.Origin.Copy(this.name, this.CopyTrackerToken);
        }
        try
        {
          return global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapEmit.Instance.DotNameSuffix(this.name, this.Comments);
        }
        catch(System.ArgumentNullException e)
        {
          throw this.GetMissingMemberException(e);
        }
      }
    }

  }

}

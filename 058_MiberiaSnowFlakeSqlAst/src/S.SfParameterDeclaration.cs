/*
 * Defines an immutable syntax-tree node for a SnowFlake SQL parameter declaration, made of an
 * optional name, an optional mode, a required data type and an optional default clause. Nodes come
 * from the validating constructors, from NodeFactory for error nodes, from Copy and Replace (which
 * rebuild through SfEmit), from the Serializer, or from the mutable Builder, which collects
 * members and then builds a node. GetSlot, Replace, Serializer.WriteChildren and
 * Serializer.CreateObject all handle the four members in the same order: name, mode, data type,
 * default clause.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace  Miberia.SnowFlake.Sql.Ast
{
  public class SfParameterDeclaration : SqlParameterDeclaration,ISfAst
  {

    /// <summary>
    /// Empty when the declaration gives no mode; GetParameterMode and GetMode read through it.
    /// </summary>
    public readonly Option<ISqlParameterMode> ParameterMode;

    public override ISqlDataType GetParameterType() => DataType;
    public readonly ISqlDataType DataType;
    public override bool IsDefaultValue()=> DefaultClause.HasValue;
    public readonly Option<ISqlParameterDefaultValue> DefaultClause;

    /// <summary>
    /// When the mode's value is null, the null-conditional yields null and the method falls back to
    /// the default ParameterModeKind instead of throwing.
    /// </summary>
    public override ParameterModeKind GetParameterMode() => ParameterMode.Value?.Mode ?? default;
    public override ISqlParameterDefaultValue GetDefaultValue() => DefaultClause.Value;

    public override ISqlParameterMode GetMode() => ParameterMode.Value;



        public const string NodeName = "ParameterDeclaration";
    /// <summary>
    /// Every constructor reads this field, so this class's static initializer, and with it
    /// SfLanguageServices' static state, has run before any node exists.
    /// </summary>
    static readonly Nil InitToken = SfLanguageServices.InitToken;
    /// <summary>
    /// Identifies this node type to the serialization layer through Serializer.Key; it must not
    /// change once data has been written with it.
    /// </summary>
    private const long uniqueKey = 639276724023057840L;
    /// <summary>
    /// Throws ArgumentNullException naming "DataType" when the type is null, and otherwise returns
    /// true, so it can sit inside a conditional expression in a constructor-chaining argument.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(ISqlDataType dataType)
    {
      string nullMember = default;
      nullMember = dataType is null ? "DataType" : default;
      if (nullMember != null)
        throw new ArgumentNullException(nullMember, "SfParameterDeclaration must not contain null members.");
      return true;
    }

    /// <summary>
    /// The check has to run inside the this(...) argument because a chained call happens before any
    /// body. Since MemberValidation either throws or returns true, the conditional always passes
    /// name through. The trailing 0 selects the overload without location info.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfParameterDeclaration(Option<SqlName> name, Option<ISqlParameterMode> parameterMode, ISqlDataType dataType, Option<ISqlParameterDefaultValue> defaultClause) : this(MemberValidation(dataType) ? name : default, parameterMode, dataType, defaultClause, 0) { }

    /// <summary>
    /// Works like the previous constructor, but keeps the source location by forwarding it by
    /// reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfParameterDeclaration(Option<SqlName> name, Option<ISqlParameterMode> parameterMode, ISqlDataType dataType, Option<ISqlParameterDefaultValue> defaultClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dataType) ? name : default, parameterMode, dataType, defaultClause) { }

    /// <summary>
    /// The int parameter only tells this overload apart from the others. It does no null check on
    /// dataType, so callers such as the Serializer must supply a valid type themselves.
    /// </summary>
    [ExcludeFromCodeCoverage]
      protected SfParameterDeclaration(
        Option<SqlName> name,
        Option<ISqlParameterMode> parameterMode,
      ISqlDataType dataType,
        Option<ISqlParameterDefaultValue> defaultClause, int __filler)
    : base(name, 0)
    {
      System.Diagnostics.Debug.Assert(InitToken != null);
      _ = InitToken;
             
      ParameterMode = parameterMode;
      DataType = dataType;
      DefaultClause = defaultClause;

    }

    [ExcludeFromCodeCoverage]
    protected SfParameterDeclaration(
        ref LocationInfo locationInfo, Option<SqlName> name,
        Option<ISqlParameterMode> parameterMode,
      ISqlDataType dataType,
        Option<ISqlParameterDefaultValue> defaultClause)
    : base(ref locationInfo, name)
    {
      System.Diagnostics.Debug.Assert(InitToken != null);
      _ = InitToken;

      // Debug.Assert runs only in debug builds, so in release builds the public internal
      // constructor's MemberValidation is the real guard.
      System.Diagnostics.Debug.Assert(MemberValidation(dataType));


      ParameterMode = parameterMode;
      DataType = dataType;
      DefaultClause = defaultClause;
    }

    /// <summary>
    /// Builds a node that only carries a location and an error flag; all four members stay at their
    /// defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfParameterDeclaration(ref LocationInfo locationInfo,bool isError):base(ref locationInfo, isError) {
      System.Diagnostics.Debug.Assert(InitToken != null);
      _ = InitToken;
    }

    /// <summary>
    /// Error node built from raw text, used by NodeFactory.CreateErrorNode when parsing could not
    /// produce the members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfParameterDeclaration(Sequence<PlainAtom> text)
    : base(text)
    {
      System.Diagnostics.Debug.Assert(InitToken != null);
      _ = InitToken;
    }

    /// <summary>
    /// Error node at a location; passes true to mark it as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfParameterDeclaration(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
      System.Diagnostics.Debug.Assert(InitToken != null);
      _ = InitToken;
      
    }

    [ExcludeFromCodeCoverage]
    protected SfParameterDeclaration(PlainAtom node) : base(node) {
      System.Diagnostics.Debug.Assert(InitToken != null);
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.ParameterDeclaration;

    /// <summary>
    /// Maps slot indexes 0 to 3 to name, mode, data type and default clause, matching SlotCount;
    /// any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return Name.Fill(ref slot);
        case 1: return ParameterMode.Fill(ref slot);
        // DataType is not optional, so it fills the slot directly instead of going through an
        // Option.
        case 2: return slot.Fill(DataType);
        case 3: return DefaultClause.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    /// <summary>
    /// Created on first access and then reused from the factory field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new static Factory<SfParameterDeclaration, Builder> Factory =>
      factory ??= new NodeFactory();

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SfParameterDeclaration, Builder>
    {
      protected override SfParameterDeclaration CreateErrorNode(ref LocationInfo location) =>
        new SfParameterDeclaration(ref location);
      protected override SfParameterDeclaration CreateErrorNode(Sequence<PlainAtom> text) => 
        new SfParameterDeclaration(text);

      public override Builder CreateBuilder(SfParameterDeclaration node)=>
        new Builder(node);
    }

    /// <summary>
    /// Base-class copy hook that can only change the name; every other member is kept.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SqlParameterDeclaration CopyParameterDeclaration(Option<SqlName>? name, ICopyTrackerTokenSource trackerTokenSource)
        => Copy(name, trackerTokenSource: trackerTokenSource);

    /// <summary>
    /// A null argument means keep the current member. The nullable Option wrapper lets a caller
    /// pass an empty Option to clear a member, which is different from passing nothing. For
    /// example, Copy(dataType: t) keeps name, mode and default and replaces only the type. The new
    /// node is then registered with TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfParameterDeclaration Copy(Option<SqlName>? name = null,
      Option<ISqlParameterMode>? parameterMode = null,
      ISqlDataType? dataType = null,
      Option<ISqlParameterDefaultValue>? defaultClause = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      SfParameterDeclaration result =
        SfEmit.Instance.CreateParameterDeclaration(
          name.HasValue ? name.Value : Name,
          parameterMode.HasValue ? parameterMode.Value : ParameterMode,
          dataType ?? DataType,
          defaultClause.HasValue ? defaultClause.Value : DefaultClause
        );
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Runs the replacer context over each member in slot order and emits a fresh node from the
        // results.
        return SfEmit.Instance.CreateParameterDeclaration(ctx.Apply(Name),ctx.Apply(ParameterMode),ctx.Apply(DataType),ctx.Apply(DefaultClause));
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate so the serialization layer can discover it.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<SfParameterDeclaration>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// The write order must match the read order in CreateObject, or members would be read into
      /// the wrong fields.
      /// </summary>
      protected override void WriteChildren(SfParameterDeclaration node, SerializerContext ctx)
      {
        node.Name.Serialize(ctx);
        node.ParameterMode.Serialize(ctx);
        ctx.Write(node.DataType);
        node.DefaultClause.Serialize(ctx);
      }

      /// <summary>
      /// Uses the filler constructor, so the deserialized data type gets no null check and the node
      /// gets no location info.
      /// </summary>
      protected override SfParameterDeclaration CreateObject(SerializerContext ctx) =>
        new SfParameterDeclaration(
          Option<SqlName>.Read(ctx),
          Option<ISqlParameterMode>.Read(ctx),
          (ISqlDataType)ctx.Read(),
          Option<ISqlParameterDefaultValue>.Read(ctx),
          0
        );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => SfLanguageServices.Instance;

    /// <summary>
    /// Mutable counterpart of the node: each member holds either a value or a child builder, and
    /// BuildImpl turns them into an immutable node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<SfParameterDeclaration>
    {
      BaseBuilder.Member<SqlName> name;
      BaseBuilder.Member<ISqlParameterMode> parameterMode;
      BaseBuilder.Member<ISqlDataType> dataType;
      BaseBuilder.Member<ISqlParameterDefaultValue> defaultClause;
          
      /// <summary>
      /// Members whose Option is empty on the origin stay unset; DataType is copied unconditionally
      /// because the node always has one.
      /// </summary>
      public Builder(SfParameterDeclaration origin = null) : base(origin) {
        if (origin != null) {
          if (origin.Name.HasValue) name.Value = origin.Name.Value;
          if (origin.ParameterMode.HasValue) parameterMode.Value = origin.ParameterMode.Value;
          dataType.Value = origin.DataType;
          if (origin.DefaultClause.HasValue) defaultClause.Value = origin.DefaultClause.Value;
        }
      }

      public override int TypeId => SfConstants.ParameterDeclaration;

      public SqlName Name {
        get => name.Value;
        set => name.SetValue(value, this);
      }
    
      /// <summary>
      /// Returns the child builder for the name from the given factory, created or reused through
      /// the base builder's GetBuilder.
      /// </summary>
      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
      }

      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
        name.SetBuilder(builder, this);
      }
      /// <summary>
      /// The proxy reaches the field through a ref-returning lambda, so edits go to this builder's
      /// own member.
      /// </summary>
      public MemberProxy<SqlName> GetNameSlot() {
        return CreateMemberProxy(this, builder => ref builder.name);
      }
      
      public ISqlParameterMode ParameterMode {
        get => parameterMode.Value;
        set => parameterMode.SetValue(value, this);
      }
    
      public TBuilder GetParameterModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlParameterMode where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder<ISqlParameterMode, TNode, TBuilder>(factory, ref parameterMode);
      }

      public void SetParameterModeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlParameterMode {
        parameterMode.SetBuilder(builder, this);
      }
      public MemberProxy<ISqlParameterMode> GetParameterModeSlot() {
        return CreateMemberProxy(this, builder => ref builder.parameterMode);
      }
      
      public ISqlDataType DataType {
        get => dataType.Value;
        // Null is rejected here, so a missing type surfaces when it is assigned rather than at
        // build time.
        set => dataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DataType value can't be null."), this);
      }
    
      public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder<ISqlDataType, TNode, TBuilder>(factory, ref dataType);
      }

      public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlDataType {
        dataType.SetBuilder(builder, this);
      }
      public MemberProxy<ISqlDataType> GetDataTypeSlot() {
        return CreateMemberProxy(this, builder => ref builder.dataType);
      }
      
      public ISqlParameterDefaultValue DefaultClause {
        get => defaultClause.Value;
        set => defaultClause.SetValue(value, this);
      }
    
      public TBuilder GetDefaultClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlParameterDefaultValue where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder<ISqlParameterDefaultValue, TNode, TBuilder>(factory, ref defaultClause);
      }

      public void SetDefaultClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlParameterDefaultValue {
        defaultClause.SetBuilder(builder, this);
      }
      public MemberProxy<ISqlParameterDefaultValue> GetDefaultClauseSlot() {
        return CreateMemberProxy(this, builder => ref builder.defaultClause);
      }
      

    /// <summary>
    /// For each member, a child builder's Build() result takes priority over a directly set value.
    /// With an origin, the node is produced by copying the origin, and each member is wrapped with
    /// Option.New so that unset members are passed to Copy as values rather than left unchanged.
    /// </summary>
    protected override SfParameterDeclaration BuildImpl()
    {
        if (Origin != null) return Origin.Copy(
                    name: Option.New(name.Builder?.Build() ?? name.Value),
                    parameterMode: Option.New(parameterMode.Builder?.Build() ?? parameterMode.Value),
                    dataType: dataType.GetValue(),
                    defaultClause: Option.New(defaultClause.Builder?.Build() ?? defaultClause.Value),
                    trackerTokenSource: this.CopyTrackerToken
                  );
      // Without an origin, a fresh node is emitted.
      try {
        return SfEmit.Instance.ParameterDeclaration(
                 dataType: dataType.GetValue(),
                                    name: name.Builder?.Build() ?? name.Value,
                                    parameterMode: parameterMode.Builder?.Build() ?? parameterMode.Value,
                                    defaultClause: defaultClause.Builder?.Build() ?? defaultClause.Value
                    );
      }
      catch (ArgumentNullException x) {
          // An ArgumentNullException from the emitter, such as a data type that was never set, is
          // turned into the builder's missing-member exception.
          throw GetMissingMemberException(x);
      }
    }
  }

  }
      
}

/*
 * Represents a parameter node with no default value: a required parameter plus an optional type
 * comment. The public constructors reject a null parameter, then chain to protected constructors
 * that assign fields without checks; error constructors leave both fields unset. Slot access,
 * copying, replacement and serialization all use the order parameter, then type comment. A nested
 * Builder collects the two children and either copies an origin node or asks the emitter for a new
 * one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.BaseBuilder;

using Sequence = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;

namespace Snowflake.SnowConvert.Python.AST
{
  /// <summary>
  /// Defines a PyParamNoDefault compound.<br />
  /// Encoding:<br />
  /// - `__astType__`: PyParamNoDefault<br />
  /// - `param`: PyParam<br />
  /// - `typeComment`: PyTypeComment
  /// </summary>
  public partial class PyParamNoDefault: PyCompound
  {
    /// <summary>
    /// The First and Last attributes mark the parameter and the type comment as the node's first
    /// and last children.
    /// </summary>
    [Zenletia.Common.AST.Compound.First]
    public readonly PyParam Param;
    [Zenletia.Common.AST.Compound.Last]
    public readonly Zenletia.Common.AST.Option<PyTypeComment> TypeComment;
    /// <summary>
    /// The reflected name of this compound.
    /// </summary>
    public new const string NodeName = "ParamNoDefault";
    /// <summary>
    /// Validation is evaluated inside the chained argument list, so a null parameter throws before
    /// the base constructor runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyParamNoDefault(PyParam param, Zenletia.Common.AST.Option<PyTypeComment> typeComment) 
      : this(
          MemberValidation(param) ? param : default(PyParam),
          typeComment,
          default(int)) { }
    /// <summary>
    /// This method either throws ArgumentNullException naming "Param" or returns true, so callers
    /// always forward param unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PyParam param) 
    {
      string paramName = param == null ? "Param" : null;
      if (paramName != null) throw new ArgumentNullException(paramName, "PyParamNoDefault must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int parameter exists only to separate this unchecked overload from the internal
    /// two-argument constructor with the same leading types.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyParamNoDefault(
        PyParam param, Zenletia.Common.AST.Option<PyTypeComment> typeComment, int __filler) : base(default(int)) {
      this.Param = param;
      this.TypeComment = typeComment;
    }
    
    [ExcludeFromCodeCoverage]
    internal PyParamNoDefault(PyParam param, Zenletia.Common.AST.Option<PyTypeComment> typeComment, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(param) ? param : default(PyParam), typeComment) {}
    /// <summary>
    /// The false argument marks the node as not being an error node when location information is
    /// supplied.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyParamNoDefault(ref LocationInfo locationInfo, PyParam param, Zenletia.Common.AST.Option<PyTypeComment> typeComment) : base(ref locationInfo, false) { this.Param = param; this.TypeComment = typeComment; }
    
    /// <summary>
    /// On error nodes, Param is left null and TypeComment keeps its default value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyParamNoDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    
    [ExcludeFromCodeCoverage]
    protected internal PyParamNoDefault(Sequence text) : base(text) {}
    [ExcludeFromCodeCoverage]
    protected internal PyParamNoDefault(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {}
    [ExcludeFromCodeCoverage]
    protected PyParamNoDefault(PlainAtom node) : base(node) {}
    
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.ParamNoDefault;
    /// <summary>
    /// Index 0 is the parameter and index 1 is the optional type comment. Any other index throws
    /// ArgumentException, consistent with SlotCount of 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) 
    {
      switch (index)
      {
        case 0:
          return slot.Fill(this.Param);
        case 1:
          return this.TypeComment.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;
    /// <summary>
    /// The name comes from the parameter child. On an error node with no parameter, this
    /// dereferences null.
    /// </summary>
    public override string GetName() { return this.Param.GetName(); }
    /// <summary>
    /// The factory is created on first access and reused for every later call.
    /// </summary>
    static Factory<PyParamNoDefault, Builder> factory;
    [ExcludeFromCodeCoverage]
    public static Factory<PyParamNoDefault, Builder> Factory => factory ?? (factory = new Factory453());
    
    [ExcludeFromCodeCoverage]
    private class Factory453 : Factory<PyParamNoDefault, Builder>
    {
      protected override PyParamNoDefault CreateErrorNode(ref LocationInfo location) {
        return new PyParamNoDefault(ref location);
      }
      protected override PyParamNoDefault CreateErrorNode(Sequence text) {
        return new PyParamNoDefault(text);
      }
      public override Builder CreateBuilder(PyParamNoDefault node) {
        return new Builder(node);
      }
    }
    
    /// <summary>
    /// Routes through a virtual method so a subclass can override how copies are made while callers
    /// keep this signature.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParamNoDefault Copy(PyParam param = default(PyParam), Zenletia.Common.AST.Option<PyTypeComment>? typeComment = default(Zenletia.Common.AST.Option<PyTypeComment>?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) => CopyParamNoDefault(param, typeComment, trackerTokenSource);
    /// <summary>
    /// A null param or an absent typeComment keeps this node's value. The new node is then
    /// registered with the tracker source, if one is given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected virtual PyParamNoDefault CopyParamNoDefault(PyParam param, Zenletia.Common.AST.Option<PyTypeComment>? typeComment, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
      var __node__ = PyEmit.Instance.CreateParamNoDefault(param ?? this.Param, typeComment.HasValue ? typeComment.Value : this.TypeComment);
      TrackCopy(__node__, trackerTokenSource);
      return __node__;
    }
    /// <summary>
    /// Both children are run through the replacer context and rebuilt in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) 
    {
      return PyEmit.Instance.CreateParamNoDefault(ctx.Apply<PyParam>(this.Param), ctx.Apply<PyTypeComment>(this.TypeComment));
    }
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal new class Serializer : CompoundSerializer<PyParamNoDefault>
    {
      public override long Key => uniqueKey;
      protected override void WriteChildren(PyParamNoDefault node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Param);
        node.TypeComment.Serialize(ctx);
      }
      /// <summary>
      /// Reads the parameter and type comment in the order WriteChildren wrote them. The filler
      /// constructor means no null check is applied on deserialization.
      /// </summary>
      protected override PyParamNoDefault CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        return new PyParamNoDefault((PyParam)ctx.Read(), Zenletia.Common.AST.Option<PyTypeComment>.Read(ctx), default(int));
      }
    }
    const long uniqueKey = 638309936253325540L;
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<PyParamNoDefault>
    {
      /// <summary>
      /// When starting from an origin, the parameter is always loaded. The type comment is loaded
      /// only if the origin has one.
      /// </summary>
      public Builder(PyParamNoDefault origin = null): base(origin)
      {
        if (origin != null)
        {
          this.param.Value = origin.Param;
          if (origin.TypeComment.HasValue) this.typeComment.Value = origin.TypeComment.Value;
        }
      }
      public override int TypeId => PyConstants.ParamNoDefault;
      Member<PyParam> param;
      public PyParam Param
      {
        get { return this.param.Value; }
        // Param is required, so a null assignment throws right away instead of at build time.
        set { this.param.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Param value can't be null."),  this); }
      }
      public TBuilder GetParamBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyParam where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<PyParam, TNode, TBuilder>(factory, ref this.param); }
      public void SetParamBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyParam { this.param.SetBuilder(builder, this); }
      public Zenletia.Common.AST.MemberProxy<PyParam> GetParamSlot() { return CreateMemberProxy(this, m => ref m.param); }
      Member<PyTypeComment> typeComment;
      public PyTypeComment TypeComment
      {
        get { return this.typeComment.Value; }
        set { this.typeComment.SetValue(value, this); }
      }
      public TBuilder GetTypeCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTypeComment where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<PyTypeComment, TNode, TBuilder>(factory, ref this.typeComment); }
      public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTypeComment { this.typeComment.SetBuilder(builder, this); }
      public Zenletia.Common.AST.MemberProxy<PyTypeComment> GetTypeCommentSlot() { return CreateMemberProxy(this, m => ref m.typeComment); }
      /// <summary>
      /// A pending sub-builder's result takes priority over a stored type comment value. With an
      /// origin, the result comes from Copy; otherwise it comes from the emitter. An
      /// ArgumentNullException raised there is rethrown as the builder's missing-member exception.
      /// </summary>
      protected override PyParamNoDefault BuildImpl()
      {
        if (Origin != null) return Origin.Copy(param: this.param.GetValue(), typeComment: this.typeComment.Builder?.Build() ?? this.typeComment.Value, trackerTokenSource: this.CopyTrackerToken);
        try { return PyEmit.Instance.ParamNoDefault(param: this.param.GetValue(), typeComment: this.typeComment.Builder?.Build() ?? this.typeComment.Value);}
        catch (ArgumentNullException ane) {throw GetMissingMemberException(ane); }
      }
    }
  }
}

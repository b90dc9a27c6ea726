/*
 * Represents a function parameter node made of a parameter, an optional default, a comma
 * punctuator and an optional type comment, built on the PyParamMaybeDefault base, which holds the
 * other three children. The public constructors check that the parameter and comma are non-null,
 * then chain to protected constructors that store the fields without checks. Slot access, copying,
 * replacement and serialization all walk the children in the same order: parameter, default,
 * comma, type comment. A nested Builder collects the parameter, default and type comment, and when
 * it started from an existing node it copies that node's comma.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.BaseBuilder;

using Option = Zenletia.Common.AST.Option<Snowflake.SnowConvert.Python.AST.PyDefault>;
using Sequence = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;

namespace Snowflake.SnowConvert.Python.AST
{
  /// <summary>
  /// Defines a PyParamMaybeDefaultComma compound.<br />
  /// Encoding:<br />
  /// - `__astType__`: PyParamMaybeDefaultComma<br />
  /// - `param`: PyParam<br />
  /// - `default`: PyDefault<br />
  /// - `comma`: PyPunctuator<br />
  /// - `typeComment`: PyTypeComment
  /// </summary>
  public partial class PyParamMaybeDefaultComma: PyParamMaybeDefault
  {
    /// <summary>
    /// Only this subclass stores the comma; the base constructor receives the other three children.
    /// </summary>
    public readonly PyPunctuator Comma;
    /// <summary>
    /// The reflected name of this compound.
    /// </summary>
    public new const string NodeName = "ParamMaybeDefaultComma";
    /// <summary>
    /// Validation runs inside the chained argument list, so a null member throws before any base
    /// constructor runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyParamMaybeDefaultComma(PyParam param, Option @default, PyPunctuator comma, Option<PyTypeComment> typeComment) 
      : this(
          MemberValidation(param, comma) ? param : default(PyParam),
          @default,
          comma,
          typeComment,
          default(int)) { }
    /// <summary>
    /// Checks Param before Comma, so when both are null the exception names "Param". It either
    /// throws or returns true, which means the conditional in the callers always passes param
    /// through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PyParam param, PyPunctuator comma) 
    {
      string paramName = param == null ? "Param" : comma == null ? "Comma" : null;
      if (paramName != null) throw new ArgumentNullException(paramName, "PyParamMaybeDefaultComma must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int parameter gives this overload a signature distinct from the internal
    /// four-argument constructor. That lets the validating path and the deserializer reach a
    /// constructor that stores values without checking them again.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyParamMaybeDefaultComma(
        PyParam param, Option @default, PyPunctuator comma, Option<PyTypeComment> typeComment, int __filler) : base(param, @default, typeComment, default(int)) {
      this.Comma = comma;
    }
    
    /// <summary>
    /// This is the validating entry point for nodes that carry source location information.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyParamMaybeDefaultComma(PyParam param, Option @default, PyPunctuator comma, Option<PyTypeComment> typeComment, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(param, comma) ? param : default(PyParam), @default, comma, typeComment) {}
    [ExcludeFromCodeCoverage]
    protected PyParamMaybeDefaultComma(ref LocationInfo locationInfo, PyParam param, Option @default, PyPunctuator comma, Option<PyTypeComment> typeComment) : base(ref locationInfo, param, @default, typeComment) { this.Comma = comma; }
    
    /// <summary>
    /// Error nodes are created with no members set, so Param and Comma may be null on them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyParamMaybeDefaultComma(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    
    [ExcludeFromCodeCoverage]
    protected internal PyParamMaybeDefaultComma(Sequence text) : base(text) {}
    [ExcludeFromCodeCoverage]
    protected internal PyParamMaybeDefaultComma(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {}
    [ExcludeFromCodeCoverage]
    protected PyParamMaybeDefaultComma(PlainAtom node) : base(node) {}
    
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.ParamMaybeDefaultComma;
    /// <summary>
    /// The index order must match SlotCount and the serializer's write order. For example, index 2
    /// yields the comma. Any index outside 0 to 3 throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) 
    {
      switch (index)
      {
        case 0:
          return slot.Fill(this.Param);
        case 1:
          return this.Default.Fill(ref slot);
        case 2:
          return slot.Fill(this.Comma);
        case 3:
          return this.TypeComment.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;
    /// <summary>
    /// The factory is created on first access to Factory and cached for later calls.
    /// </summary>
    static Factory<PyParamMaybeDefaultComma, Builder> factory;
    [ExcludeFromCodeCoverage]
    public static new Factory<PyParamMaybeDefaultComma, Builder> Factory => factory ?? (factory = new Factory452());
    
    [ExcludeFromCodeCoverage]
    private class Factory452 : Factory<PyParamMaybeDefaultComma, Builder>
    {
      protected override PyParamMaybeDefaultComma CreateErrorNode(ref LocationInfo location) {
        return new PyParamMaybeDefaultComma(ref location);
      }
      protected override PyParamMaybeDefaultComma CreateErrorNode(Sequence text) {
        return new PyParamMaybeDefaultComma(text);
      }
      public override Builder CreateBuilder(PyParamMaybeDefaultComma node) {
        return new Builder(node);
      }
    }
    
    /// <summary>
    /// Redirects copies requested through the base type to Copy, so the result stays this subtype
    /// and keeps the comma.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override PyParamMaybeDefault CopyParamMaybeDefault(PyParam param, Option? @default, Zenletia.Common.AST.Option<PyTypeComment>? typeComment, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(param, @default, typeComment, trackerTokenSource);
    /// <summary>
    /// A null or absent argument keeps this node's current child. Comma cannot be replaced here and
    /// is always taken from this node. The new node is then registered with the optional tracker
    /// source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParamMaybeDefaultComma Copy(
        PyParam param = default(PyParam),
        Option? @default = default(Option?),
        Option<PyTypeComment>? typeComment = default(Option<PyTypeComment>?),
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var __node__ = PyEmit.Instance.CreateParamMaybeDefaultComma(param ?? this.Param, @default.HasValue ? @default.Value : this.Default, this.Comma, typeComment.HasValue ? typeComment.Value : this.TypeComment);
      TrackCopy(__node__, trackerTokenSource);
      return __node__;
    }
    /// <summary>
    /// Every child, including the comma, is passed through the replacer context and then
    /// reassembled in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) 
    {
      return PyEmit.Instance.CreateParamMaybeDefaultComma(ctx.Apply<PyParam>(this.Param), ctx.Apply<PyDefault>(this.Default), ctx.Apply<PyPunctuator>(this.Comma), ctx.Apply<PyTypeComment>(this.TypeComment));
    }
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal new class Serializer : CompoundSerializer<PyParamMaybeDefaultComma>
    {
      /// <summary>
      /// The constant key identifies this serializer. WriteChildren and CreateObject must agree on
      /// child order.
      /// </summary>
      public override long Key => uniqueKey;
      protected override void WriteChildren(PyParamMaybeDefaultComma node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Param);
        node.Default.Serialize(ctx);
        ctx.Write(node.Comma);
        node.TypeComment.Serialize(ctx);
      }
      /// <summary>
      /// Reads children in the order WriteChildren wrote them, then uses the filler constructor, so
      /// deserialized nodes skip null validation.
      /// </summary>
      protected override PyParamMaybeDefaultComma CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        return new PyParamMaybeDefaultComma((PyParam)ctx.Read(), Option<PyDefault>.Read(ctx), (PyPunctuator)ctx.Read(), Option<PyTypeComment>.Read(ctx), default(int));
      }
    }
    const long uniqueKey = 638309936253324410L;
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<PyParamMaybeDefaultComma>
    {
      /// <summary>
      /// Copying from an origin loads its parameter and any default and type comment that are
      /// present. The comma has no builder member and is reused through Copy in BuildImpl.
      /// </summary>
      public Builder(PyParamMaybeDefaultComma origin = null): base(origin)
      {
        if (origin != null)
        {
          this.param.Value = origin.Param;
          if (origin.Default.HasValue) this.@default.Value = origin.Default.Value;
          if (origin.TypeComment.HasValue) this.typeComment.Value = origin.TypeComment.Value;
        }
      }
      public override int TypeId => PyConstants.ParamMaybeDefaultComma;
      Member<PyParam> param;
      public PyParam Param
      {
        get { return this.param.Value; }
        // Rejects null immediately, since Param is required. Default and TypeComment accept null
        // to mean absent.
        set { this.param.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Param value can't be null."),  this); }
      }
      public TBuilder GetParamBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyParam where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<PyParam, TNode, TBuilder>(factory, ref this.param); }
      public void SetParamBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyParam { this.param.SetBuilder(builder, this); }
      public Zenletia.Common.AST.MemberProxy<PyParam> GetParamSlot() { return CreateMemberProxy(this, m => ref m.param); }
      Member<PyDefault> @default;
      public PyDefault Default
      {
        get { return this.@default.Value; }
        set { this.@default.SetValue(value, this); }
      }
      public TBuilder GetDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDefault where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<PyDefault, TNode, TBuilder>(factory, ref this.@default); }
      public void SetDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDefault { this.@default.SetBuilder(builder, this); }
      public Zenletia.Common.AST.MemberProxy<PyDefault> GetDefaultSlot() { return CreateMemberProxy(this, m => ref m.@default); }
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
      /// A pending sub-builder's result wins over a stored value. With an origin, the node is
      /// produced by Copy, which keeps the origin's comma. Without one, the emitter is called, and
      /// a missing required member surfaces as the builder's missing-member exception.
      /// </summary>
      protected override PyParamMaybeDefaultComma BuildImpl()
      {
        if (Origin != null) return Origin.Copy(param: this.param.GetValue(), @default: this.@default.Builder?.Build() ?? this.@default.Value, typeComment: this.typeComment.Builder?.Build() ?? this.typeComment.Value, trackerTokenSource: this.CopyTrackerToken);
        try { return PyEmit.Instance.ParamMaybeDefaultComma(param: this.param.GetValue(), @default: this.@default.Builder?.Build() ?? this.@default.Value, typeComment: this.typeComment.Builder?.Build() ?? this.typeComment.Value, this.Comments);}
        catch (ArgumentNullException ane) {throw GetMissingMemberException(ane); }
      }
    }
  }
}

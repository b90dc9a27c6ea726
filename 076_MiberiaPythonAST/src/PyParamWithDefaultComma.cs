/*
 * Represents a parameter that has a default value followed by a comma. It extends the inherited
 * parameter, default and type comment with a Comma punctuator. Nodes come from the validating
 * internal constructors, from the Builder, or from the Serializer, which rebuilds them from a
 * stream in the same child order it writes. Tree traversal sees four children through GetSlot and
 * SlotCount, while Copy and Replace make new nodes through PyEmit.Instance instead of changing
 * this one. Error nodes that carry only a location or raw text come from NodeFactory and hold no
 * members.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
  public class PyParamWithDefaultComma
      : PyParamWithDefault
  {
    /// <summary>
    /// Set only by the constructors that take members; the error-node constructors leave it null.
    /// </summary>
    public readonly PyPunctuator Comma;

    public const string NodeName = "ParamWithDefaultComma";

    private static Factory<PyParamWithDefaultComma, PyParamWithDefaultComma.Builder> factory;
    /// <summary>
    /// Returned as Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 637834703950367323L;

    /// <summary>
    /// Validation runs inside the constructor chain: MemberValidation either throws or returns
    /// true, so the conditional always passes param itself on to the unchecked constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyParamWithDefaultComma(PyParam param, PyDefault @default, PyPunctuator comma, Option<PyTypeComment> typeComment)
      : this(MemberValidation(param, @default, comma) ? param : null, @default, comma, typeComment, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyParam param, PyDefault @default, PyPunctuator comma)
    {
      // Members are checked in the order Param, Default, Comma, and only the first null one is
      // reported; for example, a null default with a null comma gives the name "Default".
      // TypeComment is an Option and is not checked.
      string paramName = param == null ? "Param" : (@default == null ? "Default" : (comma == null ? "Comma" : null));
      if (paramName != null)
        throw new ArgumentNullException(paramName, "PyParamWithDefaultComma must not contain null members.");
      return true;
    }

    /// <summary>
    /// Skips validation; the int argument only tells this overload apart from the validating one.
    /// Serializer.CreateObject calls it directly, so deserialized members are not null-checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyParamWithDefaultComma(PyParam param, PyDefault @default, PyPunctuator comma, Option<PyTypeComment> typeComment, int __filler)
      : base(param, @default, typeComment, 0)
    {
      this.Comma = comma;
    }

    /// <summary>
    /// Same validation as the constructor above, but the node also records its source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyParamWithDefaultComma(PyParam param, PyDefault @default, PyPunctuator comma, Option<PyTypeComment> typeComment, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(param, @default, comma) ? param : null, @default, comma, typeComment)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyParamWithDefaultComma(ref LocationInfo locationInfo, PyParam param, PyDefault @default, PyPunctuator comma, Option<PyTypeComment> typeComment)
      : base(ref locationInfo, param, @default, typeComment)
    {
      this.Comma = comma;
    }

    /// <summary>
    /// Error-node constructor: no members are set, so Comma stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyParamWithDefaultComma(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyParamWithDefaultComma(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyParamWithDefaultComma(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyParamWithDefaultComma(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.ParamWithDefaultComma;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot order is Param, Default, Comma, TypeComment and must agree with SlotCount of 4; an
      // index of 4 or more, or a negative one, throws.
      switch (index)
      {
        case 0:
          return slot.Fill((ICompound) this.Param);
        case 1:
          return slot.Fill((ICompound) this.Default);
        case 2:
          return slot.Fill((Atom) this.Comma);
        case 3:
          return this.TypeComment.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    [ExcludeFromCodeCoverage]
    public static Factory<PyParamWithDefaultComma, PyParamWithDefaultComma.Builder> Factory
    {
      // The factory is created on first access and cached in the static field for later calls.
      get => PyParamWithDefaultComma.factory ?? (PyParamWithDefaultComma.factory = new PyParamWithDefaultComma.NodeFactory());
    }

    /// <summary>
    /// Lets copies made through the base type keep this derived type, and with it the Comma.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override PyParamWithDefault CopyParamWithDefault(
      PyParam param,
      PyDefault @default,
      Option<PyTypeComment>? typeComment,
      Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
      return this.Copy(param, @default, typeComment, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public PyParamWithDefaultComma Copy(
      PyParam param = null,
      PyDefault @default = null,
      Option<PyTypeComment>? typeComment = null,
      Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Null arguments fall back to this node's own members. A null typeComment keeps the current
      // one, while any supplied Option, even one without a value, replaces it. The Comma cannot be
      // replaced here and is always carried over.
      PyParamWithDefaultComma destinationNode = PyEmit.Instance.CreateParamWithDefaultComma(param ?? this.Param, @default ?? this.Default, this.Comma, typeComment.HasValue ? typeComment.Value : this.TypeComment);
      // Records the new node as a copy of this one through TrackCopy, passing the optional token
      // source.
      this.TrackCopy(destinationNode, trackerTokenSource);
      return destinationNode;
    }

    /// <summary>
    /// Unlike Copy, every child, Comma included, passes through the replacer context, so the comma
    /// token can be substituted too.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => PyEmit.Instance.CreateParamWithDefaultComma(ctx.Apply<PyParam>(this.Param), ctx.Apply<PyDefault>(this.Default), ctx.Apply<PyPunctuator>(this.Comma), ctx.Apply<PyTypeComment>(this.TypeComment));

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PyParamWithDefaultComma, PyParamWithDefaultComma.Builder>
    {
      /// <summary>
      /// Error nodes created here carry no members.
      /// </summary>
      protected override PyParamWithDefaultComma CreateErrorNode(ref LocationInfo location) => new PyParamWithDefaultComma(ref location);

      protected override PyParamWithDefaultComma CreateErrorNode(Sequence<PlainAtom> text) => new PyParamWithDefaultComma(text);

      public override PyParamWithDefaultComma.Builder CreateBuilder(PyParamWithDefaultComma node) => new PyParamWithDefaultComma.Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof (ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PyParamWithDefaultComma>
    {
      public override long Key => PyParamWithDefaultComma.uniqueKey;

      protected override void WriteChildren(PyParamWithDefaultComma node, SerializerContext ctx)
      {
        // Children are written in the order Param, Default, Comma, TypeComment. CreateObject reads
        // them back in this same order, so the two methods must change together.
        ctx.Write<PyParam>(node.Param);
        ctx.Write<PyDefault>(node.Default);
        ctx.Write<PyPunctuator>(node.Comma);
        node.TypeComment.Serialize(ctx);
      }

      protected override PyParamWithDefaultComma CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the reads happen in the order they were
        // written; the filler overload builds the node without null checks.
        PyParamWithDefaultComma paramWithDefaultComma = new PyParamWithDefaultComma((PyParam) ctx.Read(), (PyDefault) ctx.Read(), (PyPunctuator) ctx.Read(), Option<PyTypeComment>.Read(ctx), 0);
        return paramWithDefaultComma;
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyParamWithDefaultComma>
    {
      /// <summary>
      /// No Comma member is kept. A build from an origin reuses the origin's comma, and a fresh
      /// build takes none from this builder.
      /// </summary>
      private BaseBuilder.Member<PyParam> param;
      private BaseBuilder.Member<PyDefault> @default;
      private BaseBuilder.Member<PyTypeComment> typeComment;

      public Builder(PyParamWithDefaultComma origin = null)
        : base(origin)
      {
        // Without an origin the members start unset.
        if (origin == null)
          return;
        this.param.Value = origin.Param;
        this.@default.Value = origin.Default;
        // The type comment is copied only when the origin actually has one; otherwise the member
        // stays unset.
        if (origin.TypeComment.HasValue)
          this.typeComment.Value = origin.TypeComment.Value;
      }

      public override int TypeId => PyConstants.ParamWithDefaultComma;

      public PyParam Param
      {
        get => this.param.Value;
        // Param and Default reject null, while the TypeComment setter below accepts it.
        set => this.param.SetValue(value ?? throw new ArgumentNullException(nameof (value), "Param value can't be null."), this);
      }

      public TBuilder GetParamBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : PyParam
        where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
      {
        // Hands out a child builder for the param member by passing the member field by reference
        // to the shared base builder logic.
        return ((BaseBuilder.IBaseBuilder) this).GetBuilder<PyParam, TNode, TBuilder>(factory, ref this.param);
      }

      public void SetParamBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyParam => this.param.SetBuilder((IAstBuilder<PyParam>) builder, this);

      public MemberProxy<PyParam> GetParamSlot()
      {
        // The lambda returns a reference to the builder's own param field rather than a copy of
        // it.
        return BaseBuilder.CreateMemberProxy<PyParamWithDefaultComma.Builder, PyParam>(this, (PyParamWithDefaultComma.Builder builder) => ref builder.param);
      }

      public PyDefault Default
      {
        get => this.@default.Value;
        set => this.@default.SetValue(value ?? throw new ArgumentNullException(nameof (value), "Default value can't be null."), this);
      }

      public TBuilder GetDefaultBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : PyDefault
        where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder) this).GetBuilder<PyDefault, TNode, TBuilder>(factory, ref this.@default);
      }

      public void SetDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDefault => this.@default.SetBuilder((IAstBuilder<PyDefault>) builder, this);

      public MemberProxy<PyDefault> GetDefaultSlot()
      {
        return BaseBuilder.CreateMemberProxy<PyParamWithDefaultComma.Builder, PyDefault>(this, (PyParamWithDefaultComma.Builder builder) => ref builder.@default);
      }

      public PyTypeComment TypeComment
      {
        get => this.typeComment.Value;
        set => this.typeComment.SetValue(value, this);
      }

      public TBuilder GetTypeCommentBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : PyTypeComment
        where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder) this).GetBuilder<PyTypeComment, TNode, TBuilder>(factory, ref this.typeComment);
      }

      public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTypeComment => this.typeComment.SetBuilder((IAstBuilder<PyTypeComment>) builder, this);

      public MemberProxy<PyTypeComment> GetTypeCommentSlot()
      {
        return BaseBuilder.CreateMemberProxy<PyParamWithDefaultComma.Builder, PyTypeComment>(this, (PyParamWithDefaultComma.Builder builder) => ref builder.typeComment);
      }

      protected override PyParamWithDefaultComma BuildImpl()
      {
        // With an origin, the build is a Copy of that origin. Its members come from this builder,
        // and the type comment comes from the child builder when one is set, otherwise from the
        // stored value. The origin's comma is kept.
        if (this.Origin != null)
          return this.Origin.Copy(this.param.GetValue(), this.@default.GetValue(), new Option<PyTypeComment>?(Option.New<PyTypeComment>(((IBuilder<PyTypeComment>) this.typeComment.Builder)?.Build() ?? this.typeComment.Value)), this.CopyTrackerToken);
        try
        {
          // A fresh build goes through PyEmit.Instance with the collected comments. If that
          // reports a null member, the ArgumentNullException is turned into the builder's
          // missing-member exception.
          return PyEmit.Instance.ParamWithDefaultComma(this.param.GetValue(), this.@default.GetValue(), (((IBuilder<PyTypeComment>)this.typeComment.Builder)?.Build()) ?? this.typeComment.Value, this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}

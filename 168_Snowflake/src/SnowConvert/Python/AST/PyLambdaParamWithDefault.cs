/*
 * Represents one lambda parameter that has a default value, plus an optional trailing comma, as an
 * immutable syntax-tree node. The validating constructors run MemberValidation before storing
 * anything, so nodes built through them always have a non-null Name and Default. The error-node
 * constructors leave all three members unset, and Serializer.CreateObject stores whatever it reads
 * without that check. Tree walkers see the children through GetSlot in the order Name, Default,
 * Comma, and the serializer writes and reads them in that same order. Copy, Replace and the
 * Builder never change an existing node; each produces a new one through PyEmit.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
  [SuppressMessage("Style", "RCS1206:Use conditional access.", Justification = "Generated code", Scope = "type")]
  [SuppressMessage("Style", "RCS1231:Make parameter ref read-only.", Justification = "Generated code", Scope = "type")]
  [SuppressMessage("Style", "RCS0057:Make member as static.", Justification = "Generated code", Scope = "type")]
  public class PyLambdaParamWithDefault : PyCompound
  {
    public readonly PyLambdaParam Name;
    public readonly PyDefault Default;
    public readonly Option<PyComma> Comma;

    public const string NodeName = "LambdaParamWithDefault";

    /// <summary>
    /// Returned as Serializer.Key so that a serialized node can be matched back to this type.
    /// </summary>
    private const long uniqueKey = 638309936253192900L;

    /// <summary>
    /// Delegates to the parameter, so the default expression and the comma have no part in the
    /// node's name.
    /// </summary>
    public override string GetName()
    {
      return Name.GetName();
    }

    #region Constructor

    /// <summary>
    /// Validation sits inside the constructor-initializer argument because that is the only code
    /// that can run before chaining. MemberValidation either throws or returns true, so the
    /// conditional always passes name through unchanged. The trailing 0 picks the storing overload
    /// below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyLambdaParamWithDefault(
      PyLambdaParam name, 
      PyDefault @default, 
      Option<PyComma> comma)
      : this(
        MemberValidation(name, @default) ? name : default(PyLambdaParam), 
        @default, 
        comma, 
        0)
    {
    }

    /// <summary>
    /// Name is checked before Default, and only the first missing member is reported as the
    /// ArgumentNullException parameter name. For example, with both null the exception names
    /// "Name". Comma is not checked, because an empty option is a valid value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PyLambdaParam name, PyDefault @default)
    {
      var missingMember = name == default(PyLambdaParam) ? "Name" : @default == default(PyDefault) ? "Default" : default;
      
      if (missingMember != default)
      {
        throw new ArgumentNullException(missingMember, "PyLambdaParamWithDefault must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Stores the members without validating them. The unused __filler parameter only gives this
    /// overload a signature distinct from the internal three-argument constructor.
    /// Serializer.CreateObject calls it directly, so deserialized members are taken as read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyLambdaParamWithDefault(
      PyLambdaParam name, 
      PyDefault @default, 
      Option<PyComma> comma, 
      int __filler)
      : base(0)
    {
      this.Name = name;
      this.Default = @default;
      this.Comma = comma;
    }

    /// <summary>
    /// Applies the same validation as the first constructor, but also records the given source
    /// location and marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyLambdaParamWithDefault(
      PyLambdaParam name, 
      PyDefault @default, 
      Option<PyComma> comma, 
      ref global::Zenletia.Common.AST.LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(name, @default) ? name : default(PyLambdaParam), @default, comma)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLambdaParamWithDefault(
      ref global::Zenletia.Common.AST.LocationInfo locationInfo, 
      PyLambdaParam name, 
      PyDefault @default, 
      Option<PyComma> comma)
      : base(ref locationInfo, isError: false)
    {
      this.Name = name;
      this.Default = @default;
      this.Comma = comma;
    }

    [ExcludeFromCodeCoverage]
    protected PyLambdaParamWithDefault(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Creates an error node that holds raw text instead of members; NodeFactory.CreateErrorNode
    /// uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyLambdaParamWithDefault(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Creates an error node at a location with no members set; NodeFactory.CreateErrorNode uses
    /// it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyLambdaParamWithDefault(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLambdaParamWithDefault(PlainAtom node)
      : base(node)
    {
    }

    #endregion
    #region Abstract members

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return PyConstants.LambdaParamWithDefault;
      }
    }

    /// <summary>
    /// Maps indices 0 to 2 onto Name, Default and Comma; this order must match SlotCount and the
    /// serializer. Comma is filled through its option rather than through slot.Fill. Any index
    /// outside that range throws, so callers must stay below SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(Name);
        case 1: return slot.Fill(Default);
        case 2: return Comma.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 3;
      }
    }

    #endregion
    #region Factory

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<PyLambdaParamWithDefault, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    sealed class NodeFactory : Factory<PyLambdaParamWithDefault, Builder>
    {
      protected override PyLambdaParamWithDefault CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
      {
        return new PyLambdaParamWithDefault(ref location);
      }
      protected override PyLambdaParamWithDefault CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PyLambdaParamWithDefault(text);
      }
      public override Builder CreateBuilder(PyLambdaParamWithDefault node)
      {
        return new Builder(node);
      }
    }

    #endregion
    #region Copy

    /// <summary>
    /// A null name or default keeps this node's member. Comma has three states: null keeps the
    /// current Comma, true emits a fresh comma token, and false gives an empty option. For example,
    /// Copy(comma: false) returns the same name and default with no trailing comma. The new node is
    /// registered through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyLambdaParamWithDefault Copy(PyLambdaParam name = default, PyDefault @default = default, bool? comma = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = PyEmit.Instance.CreateLambdaParamWithDefault((name ?? this.Name), (@default ?? this.Default), (comma.HasValue ? (comma.Value ? PyEmit.Instance.Comma() : global::Zenletia.Common.AST.Option.Empty) : this.Comma));
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    #endregion

    #region Replace

    /// <summary>
    /// Runs the replacer over each child and always builds a new node through PyEmit, even when no
    /// child changed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      var newNode = PyEmit.Instance.CreateLambdaParamWithDefault(ctx.Apply<PyLambdaParam>(this.Name), ctx.Apply<PyDefault>(this.Default), ctx.Apply<PyComma>(this.Comma));
      return newNode;
    }

    #endregion

    #region Serializer

    /// <summary>
    /// WriteChildren and CreateObject must agree on the order: Name, then Default, then the comma
    /// option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PyLambdaParamWithDefault>
    {
      public override long Key { get { return PyLambdaParamWithDefault.uniqueKey; } }
      protected override void WriteChildren(PyLambdaParamWithDefault node, SerializerContext ctx)
      {
        ctx.Write(node.Name);
        ctx.Write(node.Default);
        node.Comma.Serialize(ctx);
      }
      protected override PyLambdaParamWithDefault CreateObject(SerializerContext ctx)
      {
        return new PyLambdaParamWithDefault(
          (PyLambdaParam)ctx.Read(), 
          (PyDefault)ctx.Read(), 
          Option<PyComma>.Read(ctx), 
          0);
      }
    }

    #endregion
    #region Builder

    [ExcludeFromCodeCoverage]
    new public class Builder : CompoundBuilder<PyLambdaParamWithDefault>
    {
      /// <summary>
      /// Name and Default are held as members that can carry either a value or a child builder. The
      /// comma field uses the same three-state meaning as Copy.
      /// </summary>
      BaseBuilder.Member<PyLambdaParam> name;
      BaseBuilder.Member<PyDefault> @default;
      bool? comma;

      public Builder(PyLambdaParamWithDefault origin = default) : base(origin)
      {
        if (origin != default)
        {
          this.name.Value = origin.Name;
          this.@default.Value = origin.Default;
          // A present comma is recorded as true. An absent one leaves comma null, which Copy
          // treats as keeping the origin's empty option.
          if (origin.Comma.HasValue)
          {
            this.comma = origin.Comma.HasValue;
          }
        }
      }

      public override int TypeId { get { return PyConstants.LambdaParamWithDefault; } }
      public PyLambdaParam Name
      {
        get { return name.Value; }
        set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
      }

      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : PyLambdaParam
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<PyLambdaParam, TNode, TBuilder>(factory, ref this.name);
      }
      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : PyLambdaParam
      {
        this.name.SetBuilder(builder, this);
      }
      public MemberProxy<PyLambdaParam> GetNameSlot()
      {
        return CreateMemberProxy(this, _ => ref _.name);
      }
      public PyDefault Default
      {
        get { return @default.Value; }
        set { @default.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Default value can't be null."), this); }
      }

      public TBuilder GetDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : PyDefault
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<PyDefault, TNode, TBuilder>(factory, ref this.@default);
      }
      public void SetDefaultBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : PyDefault
      {
        this.@default.SetBuilder(builder, this);
      }
      public MemberProxy<PyDefault> GetDefaultSlot()
      {
        return CreateMemberProxy(this, _ => ref _.@default);
      }
      /// <summary>
      /// Any assignment, including null, marks the builder as modified. Null means "keep the
      /// origin's comma" when the node is built from an origin.
      /// </summary>
      public bool? Comma
      {
        get { return comma; }
        set
        {
          this.comma = value;
          this.SetModified();
        }
      }

      /// <summary>
      /// With an origin, the node is built by copying it, so unchanged members are reused and the
      /// copy is tracked. Without an origin, a new node is emitted that also carries the builder's
      /// comments. An ArgumentNullException from a missing member is caught and rethrown through
      /// GetMissingMemberException.
      /// </summary>
      protected override PyLambdaParamWithDefault BuildImpl()
      {
        if (Origin != default)
        {
          return Origin.Copy(name.GetValue(), @default.GetValue(), this.comma, this.CopyTrackerToken);
        }
        else
        {

          try
          {
            return PyEmit.Instance.LambdaParamWithDefault(name.GetValue(), @default.GetValue(), this.comma, Comments);
          }
          catch (ArgumentNullException nullExc)
          {
            throw GetMissingMemberException(nullExc);
          }
        }
      }
    }

    #endregion
  }
}

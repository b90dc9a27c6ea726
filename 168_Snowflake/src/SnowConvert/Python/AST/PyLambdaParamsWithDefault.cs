/*
 * Represents a lambda parameter list made of parameters that have defaults, optionally followed by
 * a LambdaStarEtc part, as an immutable syntax-tree node derived from PyLambdaParams. Only the
 * sequence is required: the validating constructors reject a null sequence but accept an empty one
 * and an absent LambdaStarEtc. Tree walkers reach the two children through GetSlot, and the
 * serializer stores them in that same order. Copy, Replace and the Builder produce new nodes
 * through PyEmit. The Builder keeps both a plain sequence and an optional sequence builder, and
 * uses the builder's output whenever the builder exists.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
  [SuppressMessage("Style", "RCS1206:Use conditional access.", Justification = "Generated code", Scope = "type")]
  [SuppressMessage("Style", "RCS1231:Make parameter ref read-only.", Justification = "Generated code", Scope = "type")]
  [SuppressMessage("Style", "RCS0057:Make member as static.", Justification = "Generated code", Scope = "type")]
  public class PyLambdaParamsWithDefault : PyLambdaParams
  {
    public readonly Sequence<PyLambdaParamWithDefault> LambdaParamWithDefault;
    public readonly Option<PyLambdaStarEtc> LambdaStarEtc;

    public const string NodeName = "LambdaParamsWithDefault";

    /// <summary>
    /// Returned as Serializer.Key so that a serialized node can be matched back to this type.
    /// </summary>
    private const long uniqueKey = 638309936253191780L;

    /// <summary>
    /// Names the list after its first parameter, so for parameters a and b the result is a's name.
    /// An empty sequence gives null, because FirstOrDefault returns the default for string.
    /// </summary>
    public override string GetName()
    {
      return LambdaParamWithDefault.Select(l => l.GetName()).FirstOrDefault();
    }

    #region Constructor

    /// <summary>
    /// Validation runs inside the initializer argument so that it happens before chaining. It
    /// either throws or returns true, so the sequence passes through unchanged. The 0 selects the
    /// storing overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyLambdaParamsWithDefault(
      Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault, 
      Option<PyLambdaStarEtc> lambdaStarEtc)
      : this(
        MemberValidation(lambdaParamWithDefault) ? lambdaParamWithDefault : default(Sequence<PyLambdaParamWithDefault>), 
        lambdaStarEtc, 
        0)
    {
    }

    /// <summary>
    /// Only the sequence reference is checked. LambdaStarEtc is optional, and the elements are not
    /// inspected, so a sequence with zero parameters passes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault)
    {
      var missingMember = lambdaParamWithDefault == default(Sequence<PyLambdaParamWithDefault>) ? "LambdaParamWithDefault" : default;
      
      if (missingMember != default)
      {
        throw new ArgumentNullException(missingMember, "PyLambdaParamsWithDefault must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Stores the members without validation. __filler only separates this signature from the
    /// internal two-argument constructor. Serializer.CreateObject calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyLambdaParamsWithDefault(
      Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault, 
      Option<PyLambdaStarEtc> lambdaStarEtc, 
      int __filler)
      : base(0)
    {
      this.LambdaParamWithDefault = lambdaParamWithDefault;
      this.LambdaStarEtc = lambdaStarEtc;
    }

    /// <summary>
    /// Applies the same validation as the first constructor, but also records the source location
    /// and marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyLambdaParamsWithDefault(
      Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault, 
      Option<PyLambdaStarEtc> lambdaStarEtc, 
      ref global::Zenletia.Common.AST.LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(lambdaParamWithDefault) ? lambdaParamWithDefault : default(Sequence<PyLambdaParamWithDefault>), lambdaStarEtc)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLambdaParamsWithDefault(
      ref global::Zenletia.Common.AST.LocationInfo locationInfo, 
      Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault, 
      Option<PyLambdaStarEtc> lambdaStarEtc)
      : base(ref locationInfo, isError: false)
    {
      this.LambdaParamWithDefault = lambdaParamWithDefault;
      this.LambdaStarEtc = lambdaStarEtc;
    }

    [ExcludeFromCodeCoverage]
    protected PyLambdaParamsWithDefault(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Creates an error node holding raw text instead of members; NodeFactory.CreateErrorNode uses
    /// it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyLambdaParamsWithDefault(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Creates an error node at a location with no members set; NodeFactory.CreateErrorNode uses
    /// it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyLambdaParamsWithDefault(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLambdaParamsWithDefault(PlainAtom node)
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
        return PyConstants.LambdaParamsWithDefault;
      }
    }

    /// <summary>
    /// Index 0 fills the whole parameter sequence and index 1 the optional tail. Each delegates to
    /// its container's own Fill. Any other index throws, so callers must stay below SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return LambdaParamWithDefault.Fill(ref slot);
        case 1: return LambdaStarEtc.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 2;
      }
    }

    #endregion
    #region Factory

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<PyLambdaParamsWithDefault, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    sealed class NodeFactory : Factory<PyLambdaParamsWithDefault, Builder>
    {
      protected override PyLambdaParamsWithDefault CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
      {
        return new PyLambdaParamsWithDefault(ref location);
      }
      protected override PyLambdaParamsWithDefault CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PyLambdaParamsWithDefault(text);
      }
      public override Builder CreateBuilder(PyLambdaParamsWithDefault node)
      {
        return new Builder(node);
      }
    }

    #endregion
    #region Copy

    /// <summary>
    /// A null sequence argument keeps the current sequence. For the tail, a lambdaStarEtc argument
    /// that has a value is used; otherwise this node's LambdaStarEtc is kept. The new node comes
    /// from PyEmit and is registered through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyLambdaParamsWithDefault Copy(Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault = default, Option<PyLambdaStarEtc>? lambdaStarEtc = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = PyEmit.Instance.CreateLambdaParamsWithDefault((lambdaParamWithDefault ?? this.LambdaParamWithDefault), (lambdaStarEtc.HasValue ? lambdaStarEtc.Value : this.LambdaStarEtc));
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    #endregion

    #region Replace

    /// <summary>
    /// Runs the replacer over the sequence and the optional tail and always builds a new node, even
    /// when nothing changed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      var newNode = PyEmit.Instance.CreateLambdaParamsWithDefault(ctx.Apply(this.LambdaParamWithDefault), ctx.Apply(this.LambdaStarEtc));
      return newNode;
    }

    #endregion

    #region Serializer

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PyLambdaParamsWithDefault>
    {
      public override long Key { get { return PyLambdaParamsWithDefault.uniqueKey; } }
      /// <summary>
      /// The sequence must be written before the option, because CreateObject reads them back in
      /// that order.
      /// </summary>
      protected override void WriteChildren(PyLambdaParamsWithDefault node, SerializerContext ctx)
      {
        node.LambdaParamWithDefault.Serialize(ctx);
        node.LambdaStarEtc.Serialize(ctx);
      }
      protected override PyLambdaParamsWithDefault CreateObject(SerializerContext ctx)
      {
        return new PyLambdaParamsWithDefault(
          Sequence<PyLambdaParamWithDefault>.Read(ctx), 
          Option<PyLambdaStarEtc>.Read(ctx), 
          0);
      }
    }

    #endregion
    #region Builder

    [ExcludeFromCodeCoverage]
    new public class Builder : CompoundBuilder<PyLambdaParamsWithDefault>
    {
      /// <summary>
      /// The plain sequence and its builder are alternatives. Once the builder has been created it
      /// takes priority at build time, and assigning LambdaParamWithDefault discards it.
      /// </summary>
      Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault;
      SequenceBuilder<PyLambdaParamWithDefault> lambdaParamWithDefaultBuilder;
      BaseBuilder.Member<PyLambdaStarEtc> lambdaStarEtc;

      public Builder(PyLambdaParamsWithDefault origin = default) : base(origin)
      {
        if (origin != default)
        {
          this.lambdaParamWithDefault = origin.LambdaParamWithDefault;
          // LambdaStarEtc is copied only when present, so an origin without it leaves the member
          // empty.
          if (origin.LambdaStarEtc.HasValue)
          {
            lambdaStarEtc.Value = origin.LambdaStarEtc.Value;
          }
        }
      }

      public override int TypeId { get { return PyConstants.LambdaParamsWithDefault; } }
      /// <summary>
      /// Created on first access from the sequence held at that moment, so edits made through it
      /// start from the origin's parameters.
      /// </summary>
      public SequenceBuilder<PyLambdaParamWithDefault> LambdaParamWithDefaultBuilder
      {
        get
        {
          return lambdaParamWithDefaultBuilder ?? (this.lambdaParamWithDefaultBuilder = this.CreateSequenceBuilder<PyLambdaParamWithDefault>(this.lambdaParamWithDefault));
        }
      }
      public Sequence<PyLambdaParamWithDefault> LambdaParamWithDefault
      {
        get { return lambdaParamWithDefault; }
        // Dropping the builder is needed here; otherwise BuildImpl would use the old builder's
        // output instead of the sequence just assigned.
        set
        {
          this.lambdaParamWithDefault = value;
          this.SetModified();
          this.lambdaParamWithDefaultBuilder = default;
        }
      }
      public PyLambdaStarEtc LambdaStarEtc
      {
        get { return lambdaStarEtc.Value; }
        // Unlike Name in the single-parameter builder, this setter has no null check, because the
        // member is optional.
        set { lambdaStarEtc.SetValue(value, this); }
      }

      public TBuilder GetLambdaStarEtcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : PyLambdaStarEtc
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<PyLambdaStarEtc, TNode, TBuilder>(factory, ref this.lambdaStarEtc);
      }
      public void SetLambdaStarEtcBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : PyLambdaStarEtc
      {
        this.lambdaStarEtc.SetBuilder(builder, this);
      }
      public MemberProxy<PyLambdaStarEtc> GetLambdaStarEtcSlot()
      {
        return CreateMemberProxy(this, _ => ref _.lambdaStarEtc);
      }


      /// <summary>
      /// Each member is taken from its builder when one exists, and from its stored value
      /// otherwise. With an origin, the result is a tracked copy. Without one, PyEmit creates the
      /// node, and an ArgumentNullException, such as one for a missing sequence, is caught and
      /// rethrown through GetMissingMemberException.
      /// </summary>
      protected override PyLambdaParamsWithDefault BuildImpl()
      {
        if (Origin != default)
        {
          return Origin.Copy(this.lambdaParamWithDefaultBuilder?.Build() ?? this.lambdaParamWithDefault, this.lambdaStarEtc.Builder?.Build() ?? this.lambdaStarEtc.Value, CopyTrackerToken);
        }
        else
        {
          try
          {
            return PyEmit.Instance.LambdaParamsWithDefault(this.lambdaParamWithDefaultBuilder?.Build() ?? this.lambdaParamWithDefault, this.lambdaStarEtc.Builder?.Build() ?? this.lambdaStarEtc.Value);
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

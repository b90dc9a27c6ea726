/*
 * Represents a single-target assignment node in a Python syntax tree, holding parenthesis and
 * colon punctuators, the target, a type hint and an optional annotated right-hand side. Nodes come
 * from the validating constructors, from Copy and Replace, which both route through
 * PyEmit.Instance, or from the Serializer, which reads children back in the order it writes them.
 * They can also come from the Builder, which edits the target, hint and right-hand side and then
 * builds a new node. The six children are exposed positionally through GetSlot, and that order is
 * shared by the constructors, Replace and the Serializer, so a new child must be added to all of
 * them consistently.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.AST
{
  public class PyAssignSingle: PyAssignment
  {
    public readonly PyPunctuator Lpar;
    public readonly PySingleTarget SingleTarget;
    public readonly PyPunctuator Rpar;
    public readonly PyPunctuator Colon;
    public readonly PyTypeHint TypeHint;
    /// <summary>
    /// The only child that may be absent; it is left out of null validation and serialized through
    /// its own Option Read and Serialize pair.
    /// </summary>
    public readonly Option<PyAssignAnnotatedRhs> AssignAnnotatedRhs;
    public const string NodeName = "AssignSingle";
    private static Factory481 factory;
    /// <summary>
    /// Returned as the Serializer's Key, tying serialized data to this node type.
    /// </summary>
    private const long uniqueKey = 638309936253352410;
    /// <summary>
    /// The node's name is taken from the target.
    /// </summary>
    public override string GetName() => SingleTarget.GetName();

    /// <summary>
    /// Runs MemberValidation inside the constructor initializer so a null required child throws
    /// before any field is assigned; the conditional always yields lpar because validation either
    /// returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyAssignSingle(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar, PyPunctuator colon, PyTypeHint typeHint, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs)
    : this(MemberValidation(lpar, singleTarget, rpar, colon, typeHint) ? lpar : default, singleTarget, rpar, colon, typeHint, assignAnnotatedRhs, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar, PyPunctuator colon, PyTypeHint typeHint)
    {
      // Checks the required children in declaration order and reports only the first null one; for
      // example, a non-null lpar with a null singleTarget yields "SingleTarget" as the parameter
      // name.
      var nullMember =
      lpar == null? "Lpar" :
      singleTarget == null? "SingleTarget" :
      rpar == null? "Rpar" :
      colon == null? "Colon" :
      typeHint == null? "TypeHint": default;
      if(nullMember != null)
      {
        throw new ArgumentNullException(nullMember, $"PyAssignSingle must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Assigns fields without validation; the __filler argument only gives this overload a distinct
    /// signature, and the Serializer reaches it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyAssignSingle(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar, PyPunctuator colon, PyTypeHint typeHint, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs, int __filler)
    : base(0)
    {
      this.Lpar = lpar;
      this.SingleTarget = singleTarget;
      this.Rpar = rpar;
      this.Colon = colon;
      this.TypeHint = typeHint;
      this.AssignAnnotatedRhs = assignAnnotatedRhs;
    }

    /// <summary>
    /// Same validation as the first constructor, but the node also receives location information.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyAssignSingle(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar, PyPunctuator colon, PyTypeHint typeHint, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(lpar, singleTarget, rpar, colon, typeHint) ? lpar : default, singleTarget, rpar, colon, typeHint, assignAnnotatedRhs)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyAssignSingle(ref LocationInfo locationInfo, PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar, PyPunctuator colon, PyTypeHint typeHint, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs)
    : base(ref locationInfo, false)
    {
      this.Lpar = lpar;
      this.SingleTarget = singleTarget;
      this.Rpar = rpar;
      this.Colon = colon;
      this.TypeHint = typeHint;
      this.AssignAnnotatedRhs = assignAnnotatedRhs;
    }

    [ExcludeFromCodeCoverage]
    protected PyAssignSingle(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Builds a node from raw text; the factory uses it for error nodes, and no child fields are
    /// set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyAssignSingle(Sequence<PlainAtom> text)
    : base(text)
    {
    }

    /// <summary>
    /// Used by the factory to create an error node at a location; no child fields are set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyAssignSingle(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyAssignSingle(PlainAtom node)
    : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.AssignSingle;
    /// <summary>
    /// Maps positions 0 to 5 to the children in declaration order, and any other index throws, so
    /// callers must stay below SlotCount. The optional right-hand side fills its slot through its
    /// Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) =>
      index switch
      {
        0 => slot.Fill(this.Lpar),
        1 => slot.Fill(this.SingleTarget),
        2 => slot.Fill(this.Rpar),
        3 => slot.Fill(this.Colon),
        4 => slot.Fill(this.TypeHint),
        5 => this.AssignAnnotatedRhs.Fill(ref slot),
        _ => throw new ArgumentException($"Index out of bounds")
      };

    /// <summary>
    /// Must equal the number of cases GetSlot handles.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;
    /// <summary>
    /// The factory is created on first access and reused afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PyAssignSingle, Builder> Factory =>
      factory ?? (factory = new Factory481());

    /// <summary>
    /// Only the target, hint and right-hand side can be changed; the punctuators always come from
    /// this node. A null target or hint keeps the current child, and an assignAnnotatedRhs without
    /// a value keeps the current option. The copy is registered with TrackCopy before it is
    /// returned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAssignSingle Copy(PySingleTarget singleTarget = default, PyTypeHint typeHint = default, Option<PyAssignAnnotatedRhs>? assignAnnotatedRhs = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
      PyAssignSingle dest = PyEmit.Instance.CreateAssignSingle(this.Lpar, singleTarget ?? this.SingleTarget, this.Rpar, this.Colon, typeHint ?? this.TypeHint, assignAnnotatedRhs.HasValue ? assignAnnotatedRhs.Value : this.AssignAnnotatedRhs);
      TrackCopy(dest, trackerTokenSource);
      return dest;
    }

    /// <summary>
    /// Applies the context to every child, punctuators and the optional right-hand side included,
    /// and emits a fresh node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
      PyEmit.Instance.CreateAssignSingle(ctx.Apply(Lpar), ctx.Apply(SingleTarget), ctx.Apply(Rpar), ctx.Apply(Colon), ctx.Apply(TypeHint), ctx.Apply(AssignAnnotatedRhs));

    [ExcludeFromCodeCoverage]
    private class Factory481: Factory<PyAssignSingle, Builder>
    {
      protected override PyAssignSingle CreateErrorNode(ref LocationInfo location) =>
        new PyAssignSingle(ref location);

      protected override PyAssignSingle CreateErrorNode(Sequence<PlainAtom> text) =>
        new PyAssignSingle(text);

      public override Builder CreateBuilder(PyAssignSingle node) =>
        new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<PyAssignSingle>
    {
      public override long Key => uniqueKey;
      /// <summary>
      /// Writes children in slot order; CreateObject must read them back in exactly this order and
      /// with the same types.
      /// </summary>
      protected override void WriteChildren(PyAssignSingle node, SerializerContext ctx)
      {
        ctx.Write(node.Lpar);
        ctx.Write(node.SingleTarget);
        ctx.Write(node.Rpar);
        ctx.Write(node.Colon);
        ctx.Write(node.TypeHint);
        node.AssignAnnotatedRhs.Serialize(ctx);
      }

      /// <summary>
      /// Uses the constructor that skips MemberValidation and assigns the read children as they
      /// are.
      /// </summary>
      protected override PyAssignSingle CreateObject(SerializerContext ctx) =>
        new PyAssignSingle((PyPunctuator)ctx.Read(), (PySingleTarget)ctx.Read(), (PyPunctuator)ctx.Read(), (PyPunctuator)ctx.Read(), (PyTypeHint)ctx.Read(), Option<PyAssignAnnotatedRhs>.Read(ctx), 0);
    }

    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<PyAssignSingle>
    {
      /// <summary>
      /// Holds member accessors that are created the first time the matching slot proxy is
      /// requested and then shared by all builders.
      /// </summary>
      private static class HeavyStatics
      {
        public static BaseBuilder.MemberAccessor<PySingleTarget, Builder> singleTargetAccessor;
        public static BaseBuilder.MemberAccessor<PyTypeHint, Builder> typeHintAccessor;
        public static BaseBuilder.MemberAccessor<PyAssignAnnotatedRhs, Builder> assignAnnotatedRhsAccessor;
      }

      /// <summary>
      /// Seeds the editable members from an existing node; the right-hand side is copied only when
      /// its option has a value, so otherwise it stays unset.
      /// </summary>
      public Builder(PyAssignSingle origin = default) : base(origin)
      {
        if(origin != null)
        {
          singleTarget.Value = origin.SingleTarget;
          typeHint.Value = origin.TypeHint;
          if( origin.AssignAnnotatedRhs.HasValue)
          {
            assignAnnotatedRhs.Value = origin.AssignAnnotatedRhs.Value;
          }
        }
      }

      public override int TypeId => PyConstants.AssignSingle;
      private Member<PySingleTarget> singleTarget;

      public PySingleTarget SingleTarget
      {
        get => singleTarget.Value;
        // Null is rejected immediately rather than at build time.
        set => singleTarget.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SingleTarget value can't be null."), this);
      }

      public TBuilder GetSingleTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : PySingleTarget
      where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
        ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref singleTarget);

      public void SetSingleTargetBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : PySingleTarget =>
        singleTarget.SetBuilder(builder, this);

      public MemberProxy<PySingleTarget> GetSingleTargetSlot() => 
        CreateMemberProxy(this, HeavyStatics.singleTargetAccessor ??= (builder => ref builder.singleTarget));

      private Member<PyTypeHint> typeHint;

      public PyTypeHint TypeHint
      {
        get => typeHint.Value;
        set => typeHint.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TypeHint value can't be null."), this);
      }

      public TBuilder GetTypeHintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : PyTypeHint
      where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
        ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref typeHint);

      public void SetTypeHintBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : PyTypeHint =>
        typeHint.SetBuilder(builder, this);

      public MemberProxy<PyTypeHint> GetTypeHintSlot() => 
        CreateMemberProxy(this, HeavyStatics.typeHintAccessor ??= (builder => ref builder.typeHint));

      private Member<PyAssignAnnotatedRhs> assignAnnotatedRhs;

      public PyAssignAnnotatedRhs AssignAnnotatedRhs
      {
        get => assignAnnotatedRhs.Value;
        // Unlike the required members, null is accepted here because the right-hand side is
        // optional.
        set => assignAnnotatedRhs.SetValue(value, this);
      }

      public TBuilder GetAssignAnnotatedRhsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : PyAssignAnnotatedRhs
      where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
        ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref assignAnnotatedRhs);

      public void SetAssignAnnotatedRhsBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : PyAssignAnnotatedRhs =>
        assignAnnotatedRhs.SetBuilder(builder, this);

      public MemberProxy<PyAssignAnnotatedRhs> GetAssignAnnotatedRhsSlot() => 
        CreateMemberProxy(this, HeavyStatics.assignAnnotatedRhsAccessor ??= (builder => ref builder.assignAnnotatedRhs));

      /// <summary>
      /// With an origin the node is rebuilt through Copy, which keeps the origin's punctuators and
      /// tracks the copy; without one a new node is emitted with the builder's comments. A nested
      /// right-hand-side builder takes precedence over a directly set value.
      /// </summary>
      protected override PyAssignSingle BuildImpl()
      {
        if(Origin != null)
        {
          return Origin.Copy(singleTarget.GetValue() , typeHint.GetValue(), assignAnnotatedRhs.Builder?.Build() ?? assignAnnotatedRhs.Value, CopyTrackerToken);
        }
        try
        {
          return PyEmit.Instance.AssignSingle(singleTarget.GetValue(), typeHint.GetValue(), assignAnnotatedRhs.Builder?.Build() ?? assignAnnotatedRhs.Value , Comments);
        }
        catch (ArgumentNullException ex)
        {
          // A null required member surfaces as ArgumentNullException and is rethrown as the
          // builder's missing-member exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}

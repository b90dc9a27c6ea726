/*
 * Models a GenExp node with four children in fixed slot order: the punctuator Lpar, a PyNamedExpr,
 * a PyForIfClauses chain and the punctuator Rpar. The internal constructors reject any null child;
 * the filler constructor used by deserialization skips that check. The nested Builder exposes only
 * NamedExpr and ForIfClauses, each as a value or a child builder, and BuildImpl either copies the
 * origin node, which keeps its Lpar and Rpar, or asks PyEmit for a new node along with the
 * builder's Comments. The Serializer writes and reads the four children in one order, and Replace
 * rebuilds all four.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
  public class PyGenExp : PyCompound
  {
    public readonly PyPunctuator Lpar;
    public readonly PyNamedExpr NamedExpr;
    public readonly PyForIfClauses ForIfClauses;
    public readonly PyPunctuator Rpar;
    public const string NodeName = "GenExp";
    [ExcludeFromCodeCoverage]
    internal PyGenExp(PyPunctuator lpar, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rpar)
    : this(MemberValidation(lpar, namedExpr, forIfClauses, rpar) ? lpar : null, namedExpr, forIfClauses, rpar, 0) { }

    /// <summary>
    /// Checks the children in the order Lpar, NamedExpr, ForIfClauses, Rpar and reports only the
    /// first null one: with lpar set and both namedExpr and rpar null, the exception names
    /// "NamedExpr".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyPunctuator lpar, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rpar)
    {
      string memberString = lpar == null ? "Lpar" : (namedExpr == null ? "NamedExpr" : (forIfClauses == null ? "ForIfClauses" : (rpar == null ? "Rpar" : null)));
      if (memberString != null) throw new ArgumentNullException(memberString, "PyGenExp must not contain null members.");
      return true;
    }

    /// <summary>
    /// Skips validation, so null children are accepted; the int argument only separates this
    /// overload from the validating one, and Serializer.CreateObject uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyGenExp(PyPunctuator lpar, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rpar, int __filler)
    : base(0)
    {
      this.Lpar = lpar;
      this.NamedExpr = namedExpr;
      this.ForIfClauses = forIfClauses;
      this.Rpar = rpar;
    }

    /// <summary>
    /// Validates like the plain internal constructor, then records the location and marks the node
    /// as not being an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyGenExp(PyPunctuator lpar, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rpar, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(lpar, namedExpr, forIfClauses, rpar) ? lpar : null, namedExpr, forIfClauses, rpar) { }

    [ExcludeFromCodeCoverage]
    protected PyGenExp(ref LocationInfo locationInfo, PyPunctuator lpar, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rpar)
    : base(ref locationInfo, false)
    {
      this.Lpar = lpar;
      this.NamedExpr = namedExpr;
      this.ForIfClauses = forIfClauses;
      this.Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    protected PyGenExp(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected internal PyGenExp(Sequence<PlainAtom> text)
    : base(text) {}

    /// <summary>
    /// Error node at a location: none of the four children is assigned, so all stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyGenExp(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected PyGenExp(PlainAtom node)
    : base(node) {}

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PyConstants.GenExp; }
    }

    /// <summary>
    /// Slot indexes are 0 Lpar, 1 NamedExpr, 2 ForIfClauses, 3 Rpar; SlotCount returns 4 and has to
    /// change together with this switch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(Lpar);
        case 1:
          return slot.Fill(NamedExpr);
        case 2:
          return slot.Fill(ForIfClauses);
        case 3:
          return slot.Fill(Rpar);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 4; }
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<PyGenExp, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<PyGenExp, Builder>
    {
      protected override PyGenExp CreateErrorNode(ref LocationInfo location)
      {
        return new PyGenExp(ref location);
      }

      protected override PyGenExp CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PyGenExp(text);
      }

      public override Builder CreateBuilder(PyGenExp node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Only NamedExpr and ForIfClauses can be replaced; Lpar and Rpar always come from this node,
    /// and null arguments keep the current children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyGenExp Copy(
    PyNamedExpr namedExpr = null, PyForIfClauses forIfClauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newNode = PyEmit.Instance.CreateGenExp(
      Lpar, 
      namedExpr ?? NamedExpr, forIfClauses ?? ForIfClauses, 
      Rpar);
      TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    private const long uniqueKey = 637814027067915366;

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<PyGenExp>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// The write order must match CreateObject: C# evaluates arguments left to right, so the four
      /// ctx.Read calls there take Lpar, NamedExpr, ForIfClauses and Rpar in turn, and reordering
      /// either side would apply a cast to the wrong child.
      /// </summary>
      protected override void WriteChildren(PyGenExp node, SerializerContext ctx)
      {
        ctx.Write(node.Lpar);
        ctx.Write(node.NamedExpr);
        ctx.Write(node.ForIfClauses);
        ctx.Write(node.Rpar);
      }

      /// <summary>
      /// Uses the filler constructor, so a deserialized node is not checked for null children.
      /// </summary>
      protected override PyGenExp CreateObject(SerializerContext ctx)
      {
        var newNode = new PyGenExp((PyPunctuator)ctx.Read(), (PyNamedExpr)ctx.Read(), (PyForIfClauses)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
        return newNode;
      }
    }

    /// <summary>
    /// Has no fields for Lpar or Rpar; an origin-based build takes them from the origin through
    /// Copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<PyGenExp>
    {
      private Member<PyNamedExpr> namedExpr;
      private Member<PyForIfClauses> forIfClauses;
      
      public Builder(PyGenExp origin = null)
      : base(origin)
      {
        if (origin != null)
        {
          this.namedExpr.Value = origin.NamedExpr;
          this.forIfClauses.Value = origin.ForIfClauses;
        }
      }

      public override int TypeId
      {
        get { return PyConstants.GenExp; }
      }

      /// <summary>
      /// Null is rejected before SetValue, so once set, NamedExpr cannot be cleared through this
      /// property.
      /// </summary>
      public PyNamedExpr NamedExpr
      {
        get { return namedExpr.Value; }
        set { namedExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NamedExpr value can't be null."), this); }
      }

      public TBuilder GetNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode: PyNamedExpr
        where TBuilder: BaseBuilder, IAstBuilder<TNode>
        => GetBuilder(factory, ref this.namedExpr);

      public void SetNamedExprBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: PyNamedExpr
        => this.namedExpr.SetBuilder(builder, this);

      /// <summary>
      /// The static lambda captures nothing and returns the field by ref, so the proxy acts on this
      /// builder's own namedExpr field.
      /// </summary>
      public MemberProxy<PyNamedExpr> GetNamedExprSlot()
        => CreateMemberProxy(this, static builder => ref builder.namedExpr);
      public PyForIfClauses ForIfClauses
      {
        get { return forIfClauses.Value; }
        set { forIfClauses.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ForIfClauses value can't be null."), this); }
      }

      public TBuilder GetForIfClausesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode: PyForIfClauses
        where TBuilder: BaseBuilder, IAstBuilder<TNode>
        => GetBuilder(factory, ref this.forIfClauses);

      /// <summary>
      /// Uses PyForIfClauses.Factory; NamedExpr has no such overload because the abstract
      /// PyNamedExpr declares no Factory, so callers pass a concrete one such as
      /// PyNamedExprExpr.Factory.
      /// </summary>
      public PyForIfClauses.Builder GetForIfClausesBuilder()
        => GetForIfClausesBuilder(PyForIfClauses.Factory);

      public void SetForIfClausesBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: PyForIfClauses
        => this.forIfClauses.SetBuilder(builder, this);

      public MemberProxy<PyForIfClauses> GetForIfClausesSlot()
        => CreateMemberProxy(this, static builder => ref builder.forIfClauses);
      /// <summary>
      /// ForIfClauses prefers the result of a child builder and otherwise uses the stored value.
      /// With an origin, Copy keeps the origin's punctuators and falls back to its children for
      /// null values. Without one, PyEmit.GenExp gets the two children plus Comments, and an
      /// ArgumentNullException becomes the missing-member exception.
      /// </summary>
      protected override PyGenExp BuildImpl()
      {
        if (Origin != null) return Origin.Copy(
        namedExpr.GetValue(), 
        forIfClauses.Builder?.Build() ?? this.forIfClauses.Value, 
         this.CopyTrackerToken);
        try { return PyEmit.Instance.GenExp(
        namedExpr.GetValue(), 
        forIfClauses.Builder?.Build() ?? this.forIfClauses.Value, 
        this.Comments);
        }
        catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
      }
    }

    /// <summary>
    /// Unlike Copy, runs the replacer context over all four children, including Lpar and Rpar.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace (ReplacerContext ctx)
      => PyEmit.Instance.CreateGenExp(ctx.Apply<PyPunctuator>(Lpar), 
        ctx.Apply<PyNamedExpr>(NamedExpr), ctx.Apply<PyForIfClauses>(ForIfClauses), 
        ctx.Apply<PyPunctuator>(Rpar));
  }
}

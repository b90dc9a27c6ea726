/*
 * Wraps one PyListComp child as an atom element of the Python syntax tree, with the same
 * construction, traversal, serialization, copy and builder plumbing as the other single-child
 * atoms. The internal constructors reject a null child. The protected ones used by deserialization
 * and error handling accept it as given. Traversal sees the child through one slot, the Serializer
 * writes and reads it, and Copy and Replace make a new atom through PyEmit.Instance rather than
 * altering this one. The Builder stores the child or a nested builder for it until BuildImpl asks
 * PyEmit.Instance for the finished node.
 */
namespace Snowflake.SnowConvert.Python.AST
{
  /// <summary>  Struct AtomListComp </summary>
  public class PyAtomListComp : PyAtomElem
  {
    public readonly PyListComp ListComp;
    public const string NodeName = "AtomListComp";
    #region constructors

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAtomListComp(PyListComp listComp) : this(MemberValidation(listComp) ? listComp : null, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyListComp listComp)
    {
      var exceptionParam = listComp == null ? "ListComp" : null;
      if (exceptionParam != null)
      {
        throw new System.ArgumentNullException(exceptionParam, "PyAtomListComp must not contain null members.");
      }
      return true;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomListComp(PyListComp listComp, int __filler) : base(0)
    {
      ListComp = listComp;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAtomListComp(PyListComp listComp, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(listComp) ? listComp : null) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomListComp(ref Zenletia.Common.AST.LocationInfo locationInfo, PyListComp listComp) : base(ref locationInfo, false)
    {
      ListComp = listComp;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomListComp(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyAtomListComp(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyAtomListComp(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {}


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomListComp(Zenletia.Common.AST.PlainAtom node) : base(node)
    {}
    #endregion

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return PyConstants.AtomListComp; } }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      if (index == 0) return slot.Fill(ListComp);
      throw new System.ArgumentException("Index out of bounds");
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    #region Serialization

    #endregion
    #region Factory

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<PyAtomListComp, Builder> Factory
    {
      // Created on first access and cached in the static field.
      get { return factory??(factory=new Factory351()); }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory351 : Zenletia.Common.AST.Factory<PyAtomListComp, Builder>
    {
      /// <summary>
      /// Both overrides return error nodes whose ListComp is null.
      /// </summary>
      protected override PyAtomListComp CreateErrorNode(
        ref Zenletia.Common.AST.LocationInfo location)
      {
        return new PyAtomListComp(ref location);
      }
      protected override PyAtomListComp CreateErrorNode(
        Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new PyAtomListComp(text);
      }
      #region Builders
      public override Builder CreateBuilder(PyAtomListComp node)
      {
        return new Builder(node);
      }
      #endregion

    }
    private static Factory351 factory;
    #endregion

    #region Serializer

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(
      typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer :
      Zenletia.Common.AST.Compound.CompoundSerializer<PyAtomListComp>
    {
      public override long Key { get { return uniqueKey; } }
      
      protected override void WriteChildren(
       PyAtomListComp node,
       Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Writes the single child; CreateObject reads it back in this order.
        ctx.Write(node.ListComp);
      }
      protected override PyAtomListComp CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      { 
        // Uses the unchecked constructor, so a null read is kept. A non-null object of another
        // type fails the cast with InvalidCastException.
        return new PyAtomListComp((PyListComp)ctx.Read(),0);
      }
    }

    private const long uniqueKey = 638309936253217870L;
    #endregion

    #region Replacement Methods

    public override string GetName()
    {
      // The name is taken wholly from the comprehension child.
      return ListComp.GetName();
    }
    #endregion
    #region Copying

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyAtomListComp Copy(
      PyNamedExpr namedExpr=null,PyForIfClauses forIfClauses=null,Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // namedExpr, forIfClauses and the tracker source are all forwarded to ListComp.Copy, and the
      // copied child is wrapped in a new atom. TrackCopy then records the copy against the tracker
      // source.
      var copy=PyEmit.Instance.CreateAtomListComp(
        ListComp.Copy(namedExpr, forIfClauses, trackerTokenSource)
      );
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    #endregion
    #region Replacing

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // The replacer context decides the new child, and a fresh atom is built around it; this node
      // is not modified.
      return PyEmit.Instance.CreateAtomListComp(ctx.Apply(ListComp)
      );
    }
    #endregion

    #region Builder

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PyAtomListComp>
    {
      /// <summary>
      /// Holds either a finished PyListComp or a nested builder for one.
      /// </summary>
      private Zenletia.Common.AST.BaseBuilder.Member<PyListComp> listComp;
      /// <summary>
      /// Filled on the first GetListCompBuilder... slot request and shared across builders
      /// afterward.
      /// </summary>
      private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<PyListComp, Builder> listCompAccessor;
      #region constructors

      public Builder(PyAtomListComp origin=null):base(origin)
      {
        if(origin!=null)
        {
          listComp.Value=origin.ListComp;
        }
      }
      #endregion

      public override int TypeId { get { return PyConstants.AtomListComp; } }

      #region Properties

      public PyListComp ListComp
      {
        get{ return listComp.Value; }
        // Null is rejected, so the member is empty only if never set and no origin was given.
        set{ listComp.SetValue(value ?? throw new System.ArgumentNullException("value", "ListComp value can't be null."),this);}
      }
      #endregion
      #region Property Builders

      public TBuilder GetListCompBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : PyListComp where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        // The member is passed by reference so the base builder can store the nested builder it
        // creates or returns.
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyListComp, TNode, TBuilder>(factory,ref listComp);
      }

      public PyListComp.Builder GetListCompBuilder()
      {
        // Shorthand that supplies PyListComp.Factory, so the nested builder is a
        // PyListComp.Builder.
        return GetListCompBuilder<PyListComp, PyListComp.Builder>(PyListComp.Factory);
      }
      public void SetListCompBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyListComp
      {
        listComp.SetBuilder(builder, this);
      }
      #endregion

      #region Property Slots

      public Zenletia.Common.AST.MemberProxy<PyListComp> GetListCompSlot()
      {
        // The static local function returns a reference to this builder's field, so the proxy
        // works on the live member and not a copy. The delegate is cached in listCompAccessor on
        // first use.
        return CreateMemberProxy<Builder, PyListComp>(this, listCompAccessor ?? (listCompAccessor = accessor));
        static ref Zenletia.Common.AST.BaseBuilder.Member<PyListComp> accessor(Builder builder) { return ref builder.listComp; }
      }
      #endregion

      #region Build

      protected override PyAtomListComp BuildImpl()
      {
        try {
					// The child comes from the member's GetValue.
					return PyEmit.Instance.AtomListComp(
						listComp.GetValue()
					);
        }
        catch(System.ArgumentNullException e)
        {
          // An ArgumentNullException raised anywhere in the try is rethrown as the base builder's
          // missing-member exception.
          throw GetMissingMemberException(e);
        }
      }
      #endregion

    }
    #endregion



  }

}

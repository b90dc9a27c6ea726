/*
 * Wraps one PyList child as an atom element of the Python syntax tree and connects that child to
 * the tree's shared machinery. The internal constructors reject a null child. The serializer and
 * error paths use protected constructors that skip that check. GetSlot and SlotCount expose the
 * child at index 0 for generic traversal, the nested Serializer writes and reads the same child,
 * and Copy and Replace build a new node through PyEmit.Instance. The Builder holds either a
 * finished PyList or a nested builder for one, and BuildImpl turns whichever is present into a
 * node.
 */
namespace Snowflake.SnowConvert.Python.AST
{
  /// <summary>  Struct AtomList </summary>
  public class PyAtomList : PyAtomElem
  {
    public readonly PyList List;
    public const string NodeName = "AtomList";
    #region constructors

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAtomList(PyList list) : this(MemberValidation(list) ? list : null, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyList list)
    {
      var exceptionParam = list == null ? "List" : null;
      if (exceptionParam != null)
      {
        throw new System.ArgumentNullException(exceptionParam, "PyAtomList must not contain null members.");
      }
      return true;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomList(PyList list, int __filler) : base(0)
    {
      List = list;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAtomList(PyList list, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(list) ? list : null) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomList(ref Zenletia.Common.AST.LocationInfo locationInfo, PyList list) : base(ref locationInfo, false)
    {
      List = list;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomList(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyAtomList(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyAtomList(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {}


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomList(Zenletia.Common.AST.PlainAtom node) : base(node)
    {}
    #endregion

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return PyConstants.AtomList; } }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      if (index == 0) return slot.Fill(List);
      throw new System.ArgumentException("Index out of bounds");
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    #region Serialization

    #endregion
    #region Factory

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<PyAtomList, Builder> Factory
    {
      // Built on first access, then reused from the static field below.
      get { return factory??(factory=new Factory350()); }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory350 : Zenletia.Common.AST.Factory<PyAtomList, Builder>
    {
      /// <summary>
      /// Both overrides return error nodes, so List is null on what they produce.
      /// </summary>
      protected override PyAtomList CreateErrorNode(
        ref Zenletia.Common.AST.LocationInfo location)
      {
        return new PyAtomList(ref location);
      }
      protected override PyAtomList CreateErrorNode(
        Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new PyAtomList(text);
      }
      #region Builders
      public override Builder CreateBuilder(PyAtomList node)
      {
        return new Builder(node);
      }
      #endregion

    }
    private static Factory350 factory;
    #endregion

    #region Serializer

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(
      typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer :
      Zenletia.Common.AST.Compound.CompoundSerializer<PyAtomList>
    {
      public override long Key { get { return uniqueKey; } }
      
      protected override void WriteChildren(
       PyAtomList node,
       Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Writes only the one child; CreateObject must read it back in the same order.
        ctx.Write(node.List);
      }
      protected override PyAtomList CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      { 
        // Goes through the unchecked constructor, so a null read is stored as is. A non-null
        // object of another type makes the cast throw InvalidCastException.
        return new PyAtomList((PyList)ctx.Read(),0);
      }
    }

    private const long uniqueKey = 638309936253216930L;
    #endregion

    #region Replacement Methods

    public override string GetName()
    {
      return List.GetName();
    }
    #endregion
    #region Copying

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyAtomList Copy(
      Zenletia.Common.AST.Option<PyStarNamedExprs>? starNamedExprs = default,
      Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Copies the child first, forwarding starNamedExprs and the tracker source to PyList.Copy,
      // then wraps the result in a new atom. TrackCopy then records the copy against the tracker
      // source.
      var copy=PyEmit.Instance.CreateAtomList(
        List.Copy(starNamedExprs, trackerTokenSource)
      );
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    #endregion
    #region Replacing

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // The replacer context may substitute the child; a new atom is built around whatever it
      // returns, and this node is left as it was.
      return PyEmit.Instance.CreateAtomList(ctx.Apply(List)
      );
    }
    #endregion

    #region Builder

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PyAtomList>
    {
      /// <summary>
      /// Holds either a finished PyList in Value or a nested builder for one.
      /// </summary>
      private Zenletia.Common.AST.BaseBuilder.Member<PyList> list;
      /// <summary>
      /// Filled on the first GetListSlot call and shared by every builder afterward.
      /// </summary>
      private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<PyList, Builder> listAccessor;
      #region constructors

      public Builder(PyAtomList origin=null):base(origin)
      {
        if(origin!=null)
        {
          list.Value=origin.List;
        }
      }
      #endregion

      public override int TypeId { get { return PyConstants.AtomList; } }

      #region Properties

      public PyList List
      {
        get{ return list.Value; }
        // Null is rejected here, so List is null only if it was never set and no origin was given.
        set{ list.SetValue(value ?? throw new System.ArgumentNullException("value", "List value can't be null."),this);}
      }
      #endregion
      #region Property Builders

      public TBuilder GetListBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : PyList where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        // The member is passed by reference so the base builder can store the nested builder in
        // this field.
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyList, TNode, TBuilder>(factory,ref list);
      }
      public void SetListBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyList
      {
        list.SetBuilder(builder, this);
      }
      #endregion

      #region Property Slots

      public Zenletia.Common.AST.MemberProxy<PyList> GetListSlot()
      {
        // The static local function returns a reference to the builder's own field, so the proxy
        // reaches this builder's member rather than a copy.
        return CreateMemberProxy<Builder, PyList>(this, listAccessor ?? (listAccessor = accessor));
        static ref Zenletia.Common.AST.BaseBuilder.Member<PyList> accessor(Builder builder) { return ref builder.list; }
      }
      #endregion

      #region Build

      protected override PyAtomList BuildImpl()
      {
        try {
					// A nested builder that implements IBuilder<PyList> wins and its Build result
					// is used; otherwise the stored Value is. A builder with no origin that was
					// never set has neither, so null is passed to AtomList.
					return PyEmit.Instance.AtomList(
						(list.Builder as Zenletia.Common.AST.IBuilder<PyList>)?.Build()??list.Value
					);
        }
        catch(System.ArgumentNullException e)
        {
          // Any ArgumentNullException raised in the try, from the nested Build or from AtomList,
          // is rethrown as the base builder's missing-member exception.
          throw GetMissingMemberException(e);
        }
      }
      #endregion

    }
    #endregion



  }

}

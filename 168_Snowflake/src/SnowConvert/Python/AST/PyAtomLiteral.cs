/*
 * Wraps one PyLiteral child as an atom element of the Python syntax tree and connects it to the
 * tree's traversal, serialization, copy and replace machinery. The internal constructors reject a
 * null literal. The protected ones used by the serializer and the error factory accept it as
 * given. Unlike list-style atoms, the Builder keeps a plain PyLiteral field rather than a
 * nested-builder member. When it was made from an existing node, BuildImpl routes through Copy, so
 * a null literal there means "keep the original".
 */
namespace Snowflake.SnowConvert.Python.AST
{
  /// <summary>  Struct AtomLiteral </summary>
  public class PyAtomLiteral : PyAtomElem
  {
    public readonly PyLiteral Literal;
    public const string NodeName = "AtomLiteral";
    #region constructors

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAtomLiteral(PyLiteral literal) : this(MemberValidation(literal) ? literal : null, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyLiteral literal)
    {
      var exceptionParam = literal == null ? "Literal" : null;
      if (exceptionParam != null)
      {
        throw new System.ArgumentNullException(exceptionParam, "PyAtomLiteral must not contain null members.");
      }
      return true;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomLiteral(PyLiteral literal, int __filler) : base(0)
    {
      Literal = literal;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAtomLiteral(PyLiteral literal, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literal) ? literal : null) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomLiteral(ref Zenletia.Common.AST.LocationInfo locationInfo, PyLiteral literal) : base(ref locationInfo, false)
    {
      Literal = literal;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomLiteral(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyAtomLiteral(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyAtomLiteral(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {}


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomLiteral(Zenletia.Common.AST.PlainAtom node) : base(node)
    {}
    #endregion

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return PyConstants.AtomLiteral; } }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      if (index == 0) return slot.Fill(Literal);
      throw new System.ArgumentException("Index out of bounds");
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    #region Serialization

    #endregion
    #region Factory

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<PyAtomLiteral, Builder> Factory
    {
      // Created on first access, then cached.
      get { return factory??(factory=new Factory352()); }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory352 : Zenletia.Common.AST.Factory<PyAtomLiteral, Builder>
    {
      protected override PyAtomLiteral CreateErrorNode(
        ref Zenletia.Common.AST.LocationInfo location)
      {
        return new PyAtomLiteral(ref location);
      }
      protected override PyAtomLiteral CreateErrorNode(
        Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new PyAtomLiteral(text);
      }
      #region Builders
      public override Builder CreateBuilder(PyAtomLiteral node)
      {
        return new Builder(node);
      }
      #endregion

    }
    private static Factory352 factory;
    #endregion

    #region Serializer

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(
      typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer :
      Zenletia.Common.AST.Compound.CompoundSerializer<PyAtomLiteral>
    {
      public override long Key { get { return uniqueKey; } }
      
      protected override void WriteChildren(
       PyAtomLiteral node,
       Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Literal);
      }
      protected override PyAtomLiteral CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      { 
        // Unchecked constructor: a null read is kept, and a non-null object of another type fails
        // the cast.
        return new PyAtomLiteral((PyLiteral)ctx.Read(),0);
      }
    }

    private const long uniqueKey = 638309936253218780L;
    #endregion

    #region Replacement Methods

    public override string GetName()
    {
      // Returns the literal's own Text as the name.
      return Literal.Text;
    }
    #endregion
    #region Copying

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyAtomLiteral Copy(
      PyLiteral literal =null,Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The same PyLiteral instance is reused, not copied, and a null argument means keep this
      // node's Literal. Copy(L2) yields an atom holding L2, while Copy() holds the original.
      var copy=PyEmit.Instance.CreateAtomLiteral(
        (literal == null ? Literal : literal)
      );
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    #endregion
    #region Replacing

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return PyEmit.Instance.CreateAtomLiteral(ctx.Apply(Literal)
      );
    }
    #endregion

    #region Builder

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PyAtomLiteral>
    {
      /// <summary>
      /// A plain field with no nested builder, so the literal must be a finished node.
      /// </summary>
      private PyLiteral literal;
      #region constructors

      public Builder(PyAtomLiteral origin=null):base(origin)
      {
        if(origin!=null)
        {
          literal=origin.Literal;
        }
      }
      #endregion

      public override int TypeId { get { return PyConstants.AtomLiteral; } }

      #region Properties

      public PyLiteral Literal
      {
        get{ return literal; }
        // Null is refused only when there is no origin. When editing an existing node, null is
        // allowed and means the original literal is kept at build time.
        set{ if(Origin==null && value == null) throw new System.ArgumentNullException("value", "Literal value can't be null."); 
          literal=value; SetModified();}
      }
      #endregion
      #region Build

      protected override PyAtomLiteral BuildImpl()
      {
        // With an origin, building goes through Origin.Copy, which swaps a null literal back to
        // the original. For example, an origin holding L1 with Literal set to null builds an atom
        // with L1, and set to L2 builds one with L2.
        if(Origin!=null)
          return Origin.Copy(
        		literal, 
        		CopyTrackerToken
				);
        try {
					// With no origin, the literal goes straight to AtomList... AtomLiteral. An
					// ArgumentNullException raised there is rethrown as the base builder's
					// missing-member exception.
					return PyEmit.Instance.AtomLiteral(
						literal
					);
        }
        catch(System.ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
      #endregion

    }
    #endregion



  }

}

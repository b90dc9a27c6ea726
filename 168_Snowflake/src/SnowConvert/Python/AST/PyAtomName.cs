/*
 * Wraps one PyName child as an atom element of the Python syntax tree and connects it to
 * traversal, serialization, copying and replacement. Null names are rejected by the internal
 * constructors but accepted by the protected ones used for deserialization and error nodes.
 * GetName returns the child's Text directly. The Builder keeps a plain PyName field. When it
 * starts from an existing node, BuildImpl copies that node, so a name left null at build time
 * falls back to the original.
 */
namespace Snowflake.SnowConvert.Python.AST
{
  /// <summary>  Struct AtomName </summary>
  public class PyAtomName : PyAtomElem
  {
    public readonly PyName Name;
    public const string NodeName = "AtomName";
    #region constructors

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAtomName(PyName name) : this(MemberValidation(name) ? name : null, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyName name)
    {
      var exceptionParam = name == null ? "Name" : null;
      if (exceptionParam != null)
      {
        throw new System.ArgumentNullException(exceptionParam, "PyAtomName must not contain null members.");
      }
      return true;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomName(PyName name, int __filler) : base(0)
    {
      Name = name;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAtomName(PyName name, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? name : null) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomName(ref Zenletia.Common.AST.LocationInfo locationInfo, PyName name) : base(ref locationInfo, false)
    {
      Name = name;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomName(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyAtomName(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyAtomName(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {}


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomName(Zenletia.Common.AST.PlainAtom node) : base(node)
    {}
    #endregion

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return PyConstants.AtomName; } }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      if (index == 0) return slot.Fill(Name);
      throw new System.ArgumentException("Index out of bounds");
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    #region Serialization

    #endregion
    #region Factory

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<PyAtomName, Builder> Factory
    {
      // Created on first access and cached in the static field.
      get { return factory??(factory=new Factory353()); }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory353 : Zenletia.Common.AST.Factory<PyAtomName, Builder>
    {
      protected override PyAtomName CreateErrorNode(
        ref Zenletia.Common.AST.LocationInfo location)
      {
        return new PyAtomName(ref location);
      }
      protected override PyAtomName CreateErrorNode(
        Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new PyAtomName(text);
      }
      #region Builders
      public override Builder CreateBuilder(PyAtomName node)
      {
        return new Builder(node);
      }
      #endregion

    }
    private static Factory353 factory;
    #endregion

    #region Serializer

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(
      typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer :
      Zenletia.Common.AST.Compound.CompoundSerializer<PyAtomName>
    {
      public override long Key { get { return uniqueKey; } }
      
      protected override void WriteChildren(
       PyAtomName node,
       Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Name);
      }
      protected override PyAtomName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      { 
        // Unchecked constructor: a null read is kept, and a non-null object of another type fails
        // the cast.
        return new PyAtomName((PyName)ctx.Read(),0);
      }
    }

    private const long uniqueKey = 638309936253219620L;
    #endregion

    #region Replacement Methods

    public override string GetName()
    {
      return Name.Text;
    }
    #endregion
    #region Copying

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyAtomName Copy(
      PyName name =null,Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The same PyName instance is reused rather than copied, and passing null keeps this node's
      // Name. Copy(n2) holds n2, while Copy() holds the original.
      var copy=PyEmit.Instance.CreateAtomName(
        (name == null ? Name : name)
      );
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    #endregion
    #region Replacing

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return PyEmit.Instance.CreateAtomName(ctx.Apply(Name)
      );
    }
    #endregion

    #region Builder

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PyAtomName>
    {
      /// <summary>
      /// A plain field, so only a finished PyName can be assigned.
      /// </summary>
      private PyName name;
      #region constructors

      public Builder(PyAtomName origin=null):base(origin)
      {
        if(origin!=null)
        {
          name=origin.Name;
        }
      }
      #endregion

      public override int TypeId { get { return PyConstants.AtomName; } }

      #region Properties

      public PyName Name
      {
        get{ return name; }
        // Null is refused only without an origin. With one, null is allowed and makes the build
        // keep the origin's Name.
        set{ if(Origin==null && value == null) throw new System.ArgumentNullException("value", "Name value can't be null."); 
          name=value; SetModified();}
      }
      #endregion
      #region Build

      protected override PyAtomName BuildImpl()
      {
        // With an origin, the build delegates to Origin.Copy with the tracker token. For example,
        // an origin holding n1 with Name set to null gives an atom with n1, and set to n2 gives
        // one with n2.
        if(Origin!=null)
          return Origin.Copy(
        		name, 
        		CopyTrackerToken
				);
        try {
					// Without an origin, the field goes straight to AtomName. An
					// ArgumentNullException from that call is rethrown as the base builder's
					// missing-member exception.
					return PyEmit.Instance.AtomName(
						name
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

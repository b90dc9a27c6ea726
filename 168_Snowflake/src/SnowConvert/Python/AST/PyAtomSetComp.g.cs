using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
namespace Snowflake.SnowConvert.Python.AST
{
  public partial class PyAtomSetComp : PyAtomElem
  {
    ///<summary>Name for AtomSetComp nodes.</summary>
    public const string NodeName = "AtomSetComp";
    /// <summary>
    /// The single child; every non-error constructor stores it, and the validating internal
    /// constructors reject null before it is stored.
    /// </summary>
    public readonly PySetComp SetComp;
    public override string GetName()
    {
      // Delegates naming to the child, so this throws on error nodes, whose SetComp is null.
      return SetComp.GetName();
    }
    #region Constructors
    /// <summary>
    /// Validation runs inside the chained argument, before any base constructor code, so a null
    /// setComp is never stored.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAtomSetComp(PySetComp setComp)
                      : this((MemberValidation(setComp)) ? 
                             setComp : null, 0)
    {
    }
    #pragma warning disable IDE0060 // This is needed to differentiate an internal vs protected constructor
    #pragma warning disable RS0029 // the constructors (public + internal) are part of all types
    /// <summary>
    /// The int parameter only separates this unvalidated overload from the internal one; the
    /// serializer relies on it.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomSetComp(PySetComp setComp, int __filler
      ) : base(0)
    {
      this.SetComp = setComp;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(PySetComp setComp)
    {
      // The name given here is what GetMissingMemberException later reports as the missing member.
      var missingMemberName = setComp is null ? "SetComp" : null;
      return ((missingMemberName is not null) ? throw new System.ArgumentNullException(missingMemberName, "PyAtomSetComp must not contain null members.") : true);
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAtomSetComp(PySetComp setComp, ref Zenletia.Common.AST.LocationInfo locationInfo)
                      : this(ref locationInfo, (MemberValidation(setComp)) ? 
                             setComp : null)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomSetComp(ref Zenletia.Common.AST.LocationInfo locationInfo, PySetComp setComp)
                      : base(ref locationInfo, false)
    {
      this.SetComp = setComp;
    }
    /// <summary>
    /// Derived types use this to make error nodes without a child; SetComp then stays null.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomSetComp(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
                        : base(ref locationInfo, isError)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyAtomSetComp(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                                : base(text)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyAtomSetComp(ref Zenletia.Common.AST.LocationInfo locationInfo)
                                : base(ref locationInfo, true)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomSetComp(Zenletia.Common.AST.PlainAtom node)
                              : base(node)
    {
    }
    #pragma warning restore IDE0060
    #pragma warning restore RS0029
    #endregion //Constructors
    /// <summary>
    /// Must match Builder.TypeId, since both report PyConstants.AtomSetComp for the same node.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PyConstants.AtomSetComp; }
    }
    /// <summary> Gets the child slot at the given index.</summary>
    /// <param name="index">The index.</param>
    /// <returns> The child slot (can be empty).</returns>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      // One slot only: index 0 yields SetComp and anything else throws, in step with SlotCount.
      switch (index)
      {
        case 0:
          return slot.Fill(SetComp);
      default:
        throw new System.ArgumentException("Index out of bounds");
      }
    }
    /// <summary> Gets the number of slots.</summary>
    /// <value> The number of slots.</value>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }
    /// <summary> Gets the AST specific factory.</summary>
    /// <value> The factory.</value>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<PyAtomSetComp, PyAtomSetComp.Builder> Factory { get { return factory ?? (factory = new PyAtomSetComp.Factory355()); } }
    /// <summary> Create a new instance based on this instance with the given changes.</summary>
    /// <param name="namedExpr">The new namedExpr value or null to keep the existing one.</param>
    /// <param name="forIfClauses">The new forIfClauses value or null to keep the existing one.</param>
    /// <param name="trackerTokenSource">The tracker token source for this operation.</param>
    /// <returns>The new instance.</returns>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyAtomSetComp Copy(PyNamedExpr namedExpr = null, PyForIfClauses forIfClauses = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Both changed parts go to the child's Copy; null arguments keep the child's current parts,
      // per the parameter docs.
      var copy = global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateAtomSetComp(SetComp.Copy(namedExpr, forIfClauses, trackerTokenSource));
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Rebuilt through PyEmit around the replaced child; location and error state are not passed
      // on here.
      return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateAtomSetComp(ctx.Apply(SetComp));
    }

    /// <summary>
    /// Created lazily without locking; a duplicate instance from a race does no harm, as factories
    /// hold no state.
    /// </summary>
    private static Factory355 factory = null;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
              private class Factory355 : Zenletia.Common.AST.Factory<PyAtomSetComp, PyAtomSetComp.Builder>
    {
      protected override global::Snowflake.SnowConvert.Python.AST.PyAtomSetComp CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        return new PyAtomSetComp(ref location);
      }

      protected override PyAtomSetComp CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new PyAtomSetComp(text);
      }

      public override PyAtomSetComp.Builder CreateBuilder(PyAtomSetComp node)
      {
        return new PyAtomSetComp.Builder(node);
      }
    }

    /// <summary>
    /// The MEF export is how the serializer registry finds this delegate.
    /// </summary>
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyAtomSetComp>
    {
      /// <summary>
      /// Identifies this node type in serialized data; changing it breaks reading data already
      /// written.
      /// </summary>
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(PyAtomSetComp node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.SetComp);
      }
      protected override PyAtomSetComp CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Must read exactly what WriteChildren wrote, one SetComp; the filler constructor skips
        // null validation.
        return new PyAtomSetComp((PySetComp)ctx.Read(), 0);
      }
    }
    private const long uniqueKey = 638309936253221420L;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PyAtomSetComp>
    {
      private Zenletia.Common.AST.BaseBuilder.Member<global::Snowflake.SnowConvert.Python.AST.PySetComp> setComp;
      /// <summary>
      /// An empty builder has no SetComp until one is assigned or a child builder is set.
      /// </summary>
      public Builder(PyAtomSetComp origin = null)
                                                        : base(origin)
      {
        if (origin == null) { return; }
        setComp.Value = origin.SetComp;
      }
      public override int TypeId { get { return PyConstants.AtomSetComp; } }

      /// <summary>
      /// SetComp member
      /// </summary>
      public global::Snowflake.SnowConvert.Python.AST.PySetComp SetComp
      {
        get { return setComp.Value; }
        set
        {
          // Rejecting null on assignment keeps the member either set or unset, never set to null.
          setComp.SetValue(value
            ?? throw new System.ArgumentNullException("value", "SetComp value can't be null."), this);
        }
      }

      /// <summary>
      /// Configures the SetComp member to use an specific builder
      /// </summary>
      public TBuilder GetSetCompBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
        where TNode : global::Snowflake.SnowConvert.Python.AST.PySetComp
        where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<global::Snowflake.SnowConvert.Python.AST.PySetComp, TNode, TBuilder>
                   (factory, ref this.setComp);
      }

      /// <summary>
      /// Configures the SetComp member to use an <see cref="global::Snowflake.SnowConvert.Python.AST.PySetComp.Builder"/>
      /// </summary>
      public global::Snowflake.SnowConvert.Python.AST.PySetComp.Builder GetSetCompBuilder() { return GetSetCompBuilder(global::Snowflake.SnowConvert.Python.AST.PySetComp.Factory); }
      /// <summary>
      /// Sets the SetComp member to an specific <see cref="global::Snowflake.SnowConvert.Python.AST.PySetComp"/> builder
      /// </summary>
      public void SetSetCompBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Snowflake.SnowConvert.Python.AST.PySetComp
      {
        this.setComp.SetBuilder(builder, this);
      }
      /// <summary>
      /// Retrieves a member accessor that can get and set the builder or the final value directly. This is mostly
      /// useful for complex initialization trees as the list members (sequences) only allow adding elements from the
      /// member accessors.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.Python.AST.PySetComp> GetSetCompSlot() {
        return CreateMemberProxy<global::Snowflake.SnowConvert.Python.AST.PyAtomSetComp.Builder, global::Snowflake.SnowConvert.Python.AST.PySetComp>(this, Access_setComp);
      }
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      static ref Zenletia.Common.AST.BaseBuilder.Member<global::Snowflake.SnowConvert.Python.AST.PySetComp> Access_setComp(global::Snowflake.SnowConvert.Python.AST.PyAtomSetComp.Builder builder)
      {
        return ref builder.setComp;
      }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override PyAtomSetComp BuildImpl()
      {
        try
        {
          // GetValue settles the child from its builder or its stored value; if neither is
          // present, the resulting null-argument failure is caught below.
          return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.AtomSetComp(
              setComp.GetValue()
        );
        }
        catch (ArgumentNullException e)
        {
          // Reports which member was missing instead of surfacing the raw ArgumentNullException.
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}

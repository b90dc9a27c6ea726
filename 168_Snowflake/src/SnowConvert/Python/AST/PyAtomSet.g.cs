using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
namespace Snowflake.SnowConvert.Python.AST
{
  public partial class PyAtomSet : PyAtomElem
  {
    ///<summary>Name for AtomSet nodes.</summary>
    public const string NodeName = "AtomSet";
    /// <summary>
    /// The single child; every non-error constructor stores it, and the validating internal
    /// constructors reject null before it is stored.
    /// </summary>
    public readonly PySet Set;
    public override string GetName()
    {
      // Delegates naming to the child, so this throws if Set is null, as it is on error nodes
      // built from a location or text.
      return Set.GetName();
    }
    #region Constructors
    /// <summary>
    /// MemberValidation throws before chaining, so a null set never reaches the protected
    /// constructor; the ternary's null branch is never taken.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAtomSet(PySet @set)
                      : this((MemberValidation(@set)) ? 
                             @set : null, 0)
    {
    }
    #pragma warning disable IDE0060 // This is needed to differentiate an internal vs protected constructor
    #pragma warning disable RS0029 // the constructors (public + internal) are part of all types
    /// <summary>
    /// The unused int only tells this unvalidated constructor apart from the internal one; the
    /// serializer uses it to skip validation.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomSet(PySet @set, int __filler
      ) : base(0)
    {
      this.Set = @set;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(PySet @set)
    {
      // The missing member's name becomes the exception's parameter name, which BuildImpl's catch
      // hands to GetMissingMemberException.
      var missingMemberName = @set is null ? "Set" : null;
      return ((missingMemberName is not null) ? throw new System.ArgumentNullException(missingMemberName, "PyAtomSet must not contain null members.") : true);
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAtomSet(PySet @set, ref Zenletia.Common.AST.LocationInfo locationInfo)
                      : this(ref locationInfo, (MemberValidation(@set)) ? 
                             @set : null)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomSet(ref Zenletia.Common.AST.LocationInfo locationInfo, PySet @set)
                      : base(ref locationInfo, false)
    {
      this.Set = @set;
    }
    /// <summary>
    /// Passing isError lets derived types build error nodes with no child; Set then stays null.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomSet(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
                        : base(ref locationInfo, isError)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyAtomSet(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                                : base(text)
    {
    }
    /// <summary>
    /// Error node for a known location; Set stays null, so GetName and slot 0 carry no child.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyAtomSet(ref Zenletia.Common.AST.LocationInfo locationInfo)
                                : base(ref locationInfo, true)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomSet(Zenletia.Common.AST.PlainAtom node)
                              : base(node)
    {
    }
    #pragma warning restore IDE0060
    #pragma warning restore RS0029
    #endregion //Constructors
    /// <summary>
    /// Must match Builder.TypeId, since both report PyConstants.AtomSet for the same node.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PyConstants.AtomSet; }
    }
    /// <summary> Gets the child slot at the given index.</summary>
    /// <param name="index">The index.</param>
    /// <returns> The child slot (can be empty).</returns>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      // Only index 0 is valid, which matches SlotCount of 1; any other index throws rather than
      // returning an empty slot.
      switch (index)
      {
        case 0:
          return slot.Fill(Set);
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
    public static Zenletia.Common.AST.Factory<PyAtomSet, PyAtomSet.Builder> Factory { get { return factory ?? (factory = new PyAtomSet.Factory354()); } }
    /// <summary> Create a new instance based on this instance with the given changes.</summary>
    /// <param name="starNamedExprs">The new starNamedExprs value or null to keep the existing one.</param>
    /// <param name="trackerTokenSource">The tracker token source for this operation.</param>
    /// <returns>The new instance.</returns>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyAtomSet Copy(PyStarNamedExprs starNamedExprs = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The starNamedExprs change is handed down to the child's Copy, so this node is rebuilt
      // around a new child rather than edited in place.
      var copy = global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateAtomSet(Set.Copy(starNamedExprs, trackerTokenSource));
      // Records the copy against the token source so the copy can be traced back to this node.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Rebuilds through PyEmit with the replaced child, so location and error state are not
      // carried over by this method.
      return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateAtomSet(ctx.Apply(Set));
    }

    /// <summary>
    /// Built lazily by the Factory getter with no lock, so two threads may each build one; either
    /// instance serves equally.
    /// </summary>
    private static Factory354 factory = null;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
              private class Factory354 : Zenletia.Common.AST.Factory<PyAtomSet, PyAtomSet.Builder>
    {
      protected override global::Snowflake.SnowConvert.Python.AST.PyAtomSet CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        return new PyAtomSet(ref location);
      }

      protected override PyAtomSet CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new PyAtomSet(text);
      }

      public override PyAtomSet.Builder CreateBuilder(PyAtomSet node)
      {
        return new PyAtomSet.Builder(node);
      }
    }

    /// <summary>
    /// Exported through MEF so the serialization layer can find this serializer without being
    /// registered by hand.
    /// </summary>
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyAtomSet>
    {
      /// <summary>
      /// The key tags this node type in serialized data, so it must stay stable and distinct from
      /// every other node's key.
      /// </summary>
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(PyAtomSet node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Set);
      }
      protected override PyAtomSet CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Reads the child written by WriteChildren; the filler constructor skips validation, so a
        // null read yields a node with a null Set.
        return new PyAtomSet((PySet)ctx.Read(), 0);
      }
    }
    private const long uniqueKey = 638309936253220520L;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PyAtomSet>
    {
      private Zenletia.Common.AST.BaseBuilder.Member<global::Snowflake.SnowConvert.Python.AST.PySet> @set;
      /// <summary>
      /// With no origin the member starts empty, and BuildImpl fails until Set or a Set builder is
      /// supplied.
      /// </summary>
      public Builder(PyAtomSet origin = null)
                                                        : base(origin)
      {
        if (origin == null) { return; }
        @set.Value = origin.Set;
      }
      public override int TypeId { get { return PyConstants.AtomSet; } }

      /// <summary>
      /// Set member
      /// </summary>
      public global::Snowflake.SnowConvert.Python.AST.PySet Set
      {
        get { return @set.Value; }
        set
        {
          // Null is rejected here so a missing member shows up when it is assigned, not later at
          // build time.
          @set.SetValue(value
            ?? throw new System.ArgumentNullException("value", "Set value can't be null."), this);
        }
      }

      /// <summary>
      /// Configures the Set member to use an specific builder
      /// </summary>
      public TBuilder GetSetBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
        where TNode : global::Snowflake.SnowConvert.Python.AST.PySet
        where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<global::Snowflake.SnowConvert.Python.AST.PySet, TNode, TBuilder>
                   (factory, ref this.@set);
      }

      /// <summary>
      /// Configures the Set member to use an <see cref="global::Snowflake.SnowConvert.Python.AST.PySet.Builder"/>
      /// </summary>
      public global::Snowflake.SnowConvert.Python.AST.PySet.Builder GetSetBuilder() { return GetSetBuilder(global::Snowflake.SnowConvert.Python.AST.PySet.Factory); }
      /// <summary>
      /// Sets the Set member to an specific <see cref="global::Snowflake.SnowConvert.Python.AST.PySet"/> builder
      /// </summary>
      public void SetSetBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Snowflake.SnowConvert.Python.AST.PySet
      {
        this.@set.SetBuilder(builder, this);
      }
      /// <summary>
      /// Retrieves a member accessor that can get and set the builder or the final value directly. This is mostly
      /// useful for complex initialization trees as the list members (sequences) only allow adding elements from the
      /// member accessors.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.Python.AST.PySet> GetSetSlot() {
        return CreateMemberProxy<global::Snowflake.SnowConvert.Python.AST.PyAtomSet.Builder, global::Snowflake.SnowConvert.Python.AST.PySet>(this, Access_set);
      }
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      static ref Zenletia.Common.AST.BaseBuilder.Member<global::Snowflake.SnowConvert.Python.AST.PySet> Access_set(global::Snowflake.SnowConvert.Python.AST.PyAtomSet.Builder builder)
      {
        return ref builder.@set;
      }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override PyAtomSet BuildImpl()
      {
        try
        {
          // A child builder, when present, takes precedence over a directly assigned value.
          return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.AtomSet(
              @set.Builder?.Build()
            ?? @set.Value
        );
        }
        catch (ArgumentNullException e)
        {
          // Turns the null-argument failure from PyEmit into the builder's missing-member error.
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}

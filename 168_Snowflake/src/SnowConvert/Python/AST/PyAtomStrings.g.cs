using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
namespace Snowflake.SnowConvert.Python.AST
{
  public partial class PyAtomStrings : PyAtomElem
  {
    ///<summary>Name for AtomStrings nodes.</summary>
    public const string NodeName = "AtomStrings";
    /// <summary>
    /// Ordered literal parts of one string atom; the sequence must be non-null but may be empty.
    /// </summary>
    public readonly Zenletia.Common.AST.Sequence<PyLitStringOptBackSlash> LitStringOptBackSlash;
    public override string GetName()
    {
      // With no elements this returns null instead of throwing, unlike the single-child atoms.
      return LitStringOptBackSlash.FirstOrDefault()?.GetName();
    }
    #region Constructors
    /// <summary>
    /// Only a null sequence is rejected; an empty sequence passes validation.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAtomStrings(Zenletia.Common.AST.Sequence<PyLitStringOptBackSlash> litStringOptBackSlash)
                      : this((MemberValidation(litStringOptBackSlash)) ? 
                             litStringOptBackSlash : null, 0)
    {
    }
    #pragma warning disable IDE0060 // This is needed to differentiate an internal vs protected constructor
    #pragma warning disable RS0029 // the constructors (public + internal) are part of all types
    /// <summary>
    /// The unused int marks the unvalidated path, which the serializer takes when reading.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomStrings(Zenletia.Common.AST.Sequence<PyLitStringOptBackSlash> litStringOptBackSlash, int __filler
      ) : base(0)
    {
      this.LitStringOptBackSlash = litStringOptBackSlash;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Zenletia.Common.AST.Sequence<PyLitStringOptBackSlash> litStringOptBackSlash)
    {
      // This name is what the builder reports when the sequence is missing.
      var missingMemberName = litStringOptBackSlash is null ? "LitStringOptBackSlash" : null;
      return ((missingMemberName is not null) ? throw new System.ArgumentNullException(missingMemberName, "PyAtomStrings must not contain null members.") : true);
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAtomStrings(Zenletia.Common.AST.Sequence<PyLitStringOptBackSlash> litStringOptBackSlash, ref Zenletia.Common.AST.LocationInfo locationInfo)
                      : this(ref locationInfo, (MemberValidation(litStringOptBackSlash)) ? 
                             litStringOptBackSlash : null)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomStrings(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<PyLitStringOptBackSlash> litStringOptBackSlash)
                      : base(ref locationInfo, false)
    {
      this.LitStringOptBackSlash = litStringOptBackSlash;
    }
    /// <summary>
    /// Derived types make error nodes through this; the sequence stays null, so GetName would throw
    /// on them.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomStrings(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
                        : base(ref locationInfo, isError)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyAtomStrings(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                                : base(text)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyAtomStrings(ref Zenletia.Common.AST.LocationInfo locationInfo)
                                : base(ref locationInfo, true)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyAtomStrings(Zenletia.Common.AST.PlainAtom node)
                              : base(node)
    {
    }
    #pragma warning restore IDE0060
    #pragma warning restore RS0029
    #endregion //Constructors
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PyConstants.AtomStrings; }
    }
    /// <summary> Gets the child slot at the given index.</summary>
    /// <param name="index">The index.</param>
    /// <returns> The child slot (can be empty).</returns>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      // The whole sequence fills slot 0 as one collection slot, so SlotCount stays 1 whatever the
      // number of strings.
      switch (index)
      {
        case 0:
          return LitStringOptBackSlash.Fill(ref slot);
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
    public static Zenletia.Common.AST.Factory<PyAtomStrings, PyAtomStrings.Builder> Factory { get { return factory ?? (factory = new PyAtomStrings.Factory356()); } }
    /// <summary> Create a new instance based on this instance with the given changes.</summary>
    /// <param name="litStringOptBackSlash">The new litStringOptBackSlash value or null to keep the existing one.</param>
    /// <param name="trackerTokenSource">The tracker token source for this operation.</param>
    /// <returns>The new instance.</returns>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyAtomStrings Copy(Zenletia.Common.AST.Sequence<PyLitStringOptBackSlash> litStringOptBackSlash = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Unlike the other atoms, Copy does not copy children: a null argument reuses the existing
      // sequence as is.
      var copy = global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateAtomStrings(
          litStringOptBackSlash ?? LitStringOptBackSlash);
      // Tracking happens even when nothing changed, so every copy can be traced to its source.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Rebuilt through PyEmit with the replaced sequence; location and error state are not passed
      // on here.
      return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateAtomStrings(ctx.Apply(LitStringOptBackSlash));
    }

    /// <summary>
    /// Built lazily by the Factory getter without locking; a duplicate from a race is harmless.
    /// </summary>
    private static Factory356 factory = null;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
              private class Factory356 : Zenletia.Common.AST.Factory<PyAtomStrings, PyAtomStrings.Builder>
    {
      protected override global::Snowflake.SnowConvert.Python.AST.PyAtomStrings CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        return new PyAtomStrings(ref location);
      }

      protected override PyAtomStrings CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new PyAtomStrings(text);
      }

      public override PyAtomStrings.Builder CreateBuilder(PyAtomStrings node)
      {
        return new PyAtomStrings.Builder(node);
      }
    }

    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyAtomStrings>
    {
      /// <summary>
      /// Must stay unique among node serializers, since it selects this type when reading.
      /// </summary>
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(PyAtomStrings node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Written as a sequence, so CreateObject must read it back with Sequence.Read in the same
        // form.
        Zenletia.Common.AST.SequenceExt.Serialize(node.LitStringOptBackSlash, ctx);
      }
      protected override PyAtomStrings CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        return new PyAtomStrings(Zenletia.Common.AST.Sequence<PyLitStringOptBackSlash>.Read(ctx), 0);
      }
    }
    private const long uniqueKey = 638309936253222440L;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PyAtomStrings>
    {
      private Zenletia.Common.AST.Sequence<PyLitStringOptBackSlash> litStringOptBackSlash;
      private Zenletia.Common.AST.SequenceBuilder<PyLitStringOptBackSlash> litStringOptBackSlashBuilder;
      public Builder(PyAtomStrings origin = null)
                                                        : base(origin)
      {
        if (origin == null) { return; }
        litStringOptBackSlash = origin.LitStringOptBackSlash;
      }
      public override int TypeId { get { return PyConstants.AtomStrings; } }

      /// <summary>
      /// Gets a builder for the LitStringOptBackSlash collection
      /// </summary>
      public Zenletia.Common.AST.SequenceBuilder<PyLitStringOptBackSlash> LitStringOptBackSlashBuilder {
        // Made on first access from the current sequence, so later edits go through this builder.
        get { return litStringOptBackSlashBuilder
            ?? (litStringOptBackSlashBuilder = CreateSequenceBuilder(litStringOptBackSlash)); }
      }
      /// <summary>
      /// LitStringOptBackSlash member
      /// </summary>
      public Zenletia.Common.AST.Sequence<PyLitStringOptBackSlash> LitStringOptBackSlash
      {
        get { return this.litStringOptBackSlash; }
        set
        {
          // Assigning a sequence drops any pending builder, so edits made through the old builder
          // are lost.
          litStringOptBackSlash = value;
          SetModified();
          litStringOptBackSlashBuilder = null;
        }
      }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override PyAtomStrings BuildImpl()
      {
        // With an origin the node is made by Copy, which keeps the copy tracked; without one it is
        // built fresh through PyEmit.
        if(Origin != null)
        {
          // A builder that was never touched leaves the stored sequence in place; Copy also falls
          // back to the origin's sequence when both are null.
          return Origin.Copy(

            litStringOptBackSlashBuilder?.Build()
            ?? litStringOptBackSlash, CopyTrackerToken);
        }
        try
        {
          // With no origin and neither a builder nor a value, a null sequence reaches PyEmit and
          // surfaces as a missing member below.
          return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.AtomStrings(

            litStringOptBackSlashBuilder?.Build()
            ?? litStringOptBackSlash);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}

/*
 * Represents one parsed TRIM item of a field definition list as an immutable syntax node with a
 * single required child, Trim. Every public way of making one goes through a factory or a builder.
 * The internal constructors reject a null Trim, while the serializer and the error paths use
 * protected constructors that skip that check. A Builder copies an existing node and rebuilds it
 * through Copy, or builds a new one through OraEmit. Slot access, serialization and Replace all
 * visit the one child at position 0.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
  /// <summary>
  /// The EBNF production for FieldDefinitionTrimSpec is <code>| "TRIM"
  /// &lt; trim : TrimSpecKeyword ></code>.
  /// </summary>
  public class OraFieldDefinitionTrimSpec : OraFieldDefinitionsItem
  {
    /// <summary>
    /// The trim keyword child, and the only slot this node exposes; it is set once in a constructor
    /// and never reassigned.
    /// </summary>
    public readonly OraTrimSpecKeyword Trim;

    /// <summary>
    /// Validates before chaining, so a null trim throws ArgumentNullException naming Trim and no
    /// node is created.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraFieldDefinitionTrimSpec(OraTrimSpecKeyword trim)
      : this(MemberValidation(trim) ? trim : null, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraTrimSpecKeyword trim)
    {
      // The parameter name is chosen first so that the exception can report which member was
      // missing.
      var __name = trim == null ? "Trim" : null;
      if (__name != null)
        throw new ArgumentNullException(__name, "OraFieldDefinitionTrimSpec must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int only separates this signature from the public-facing overload; callers that
    /// reach it skip MemberValidation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraFieldDefinitionTrimSpec(OraTrimSpecKeyword trim, int __filler) :
      base(0)
    {
      this.Trim = trim;
    }

    /// <summary>
    /// Same as the first internal constructor, but also records the source location; the location
    /// goes first in the protected target to keep the overloads distinct.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraFieldDefinitionTrimSpec(OraTrimSpecKeyword trim, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(trim) ? trim : null)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraFieldDefinitionTrimSpec(ref LocationInfo locationInfo, OraTrimSpecKeyword trim)
      : base(ref locationInfo, false)
    {
      this.Trim = trim;
    }

    /// <summary>
    /// Builds a node that carries only a location, with Trim left null; isError is passed straight
    /// to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraFieldDefinitionTrimSpec(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node made from raw text atoms; Trim stays null, so code reading slots of such a node
    /// can see a null child.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraFieldDefinitionTrimSpec(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Location-only error node: it always passes isError as true.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraFieldDefinitionTrimSpec(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraFieldDefinitionTrimSpec(PlainAtom node)
      : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.FieldDefinitionTrimSpec; } }
    /// <summary>
    /// Index 0 is the only valid slot and returns Trim; any other index throws ArgumentException,
    /// which matches SlotCount of 1.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
      case 0:
        return slot.Fill(Trim);
      }
      throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }
    public const string NodeName = "FieldDefinitionTrimSpec";

    /// <summary>
    /// Created on first use and then reused; the null-coalescing assignment means the first caller
    /// to find it null sets it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<OraFieldDefinitionTrimSpec, OraFieldDefinitionTrimSpec.Builder> Factory
    {
      get { return factory ?? (factory = new OraFieldDefinitionTrimSpec.NodeFactory()); }
    }
    private static OraFieldDefinitionTrimSpec.NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraFieldDefinitionTrimSpec, OraFieldDefinitionTrimSpec.Builder>
    {
      /// <summary>
      /// Both CreateErrorNode overloads map to the error constructors above, so factory-made error
      /// nodes never hold a Trim.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override OraFieldDefinitionTrimSpec CreateErrorNode(ref LocationInfo location)
      {
        return new OraFieldDefinitionTrimSpec(ref location);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override OraFieldDefinitionTrimSpec CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraFieldDefinitionTrimSpec(text);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public override OraFieldDefinitionTrimSpec.Builder CreateBuilder(OraFieldDefinitionTrimSpec node)
      {
        return new OraFieldDefinitionTrimSpec.Builder(node);
      }
    }

    /// <summary>
    /// Exported through MEF as a serializer delegate and picked out by Key; WriteChildren and
    /// CreateObject must handle children in the same order.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraFieldDefinitionTrimSpec>
    {
      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
      public override long Key { get { return OraFieldDefinitionTrimSpec.uniqueKey; } }
      protected override void WriteChildren(OraFieldDefinitionTrimSpec node, SerializerContext ctx)
      {
        ctx.Write(node.Trim);
      }

      protected override OraFieldDefinitionTrimSpec CreateObject(SerializerContext ctx)
      {
        // Uses the filler constructor, so a null read back from the stream is stored without the
        // null check.
        return new OraFieldDefinitionTrimSpec((OraTrimSpecKeyword)ctx.Read(), 0);
      }
    }
    private const long uniqueKey = 639276723778534698L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraFieldDefinitionTrimSpec>
    {
      /// <summary>
      /// With an origin, the builder starts from that node's Trim; without one, trim stays null
      /// until it is set.
      /// </summary>
      public Builder(OraFieldDefinitionTrimSpec origin = null)
        : base(origin)
      {
        if(origin != null)
        {
          this.trim = origin.Trim;
        }
      }

      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
      public override int TypeId { get { return OraConstants.FieldDefinitionTrimSpec; } }
      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
      public OraTrimSpecKeyword Trim
      {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        get { return this.trim; }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        set
        {
          // Null is refused only when there is no origin. With an origin, null is allowed because
          // Copy treats a null trim as keep the origin's value.
          if(this.Origin == null && value == null)
            throw new ArgumentNullException("value", "Trim value can't be null.");
          this.trim = value;
          SetModified();
        }
      }

      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
      protected override OraFieldDefinitionTrimSpec BuildImpl()
      {
        // With an origin, the result comes from Copy: for example, setting Trim to null on a
        // builder made from node N gives a node with N's Trim.
        if(this.Origin != null)
        {
          return this.Origin.Copy(this.trim, CopyTrackerToken);
        }
        else
        {
          try
          {
            // A null trim makes the emit call throw ArgumentNullException; the catch turns that
            // into the builder's missing-member exception.
            return OraEmit.Instance.FieldDefinitionTrimSpec(this.trim);
          }
          catch(ArgumentNullException e)
          {
            throw GetMissingMemberException(e);
          }
        }
      }

      private OraTrimSpecKeyword trim;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraFieldDefinitionTrimSpec Copy(OraTrimSpecKeyword trim = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = OraEmit.Instance.CreateFieldDefinitionTrimSpec(trim == null ? this.Trim : trim);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return OraEmit.Instance.CreateFieldDefinitionTrimSpec(ctx.Apply(this.Trim));
    }
  }
}

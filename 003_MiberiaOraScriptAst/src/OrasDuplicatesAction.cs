/*
 * Defines a syntax-tree node whose one child is an OrasBreakKeyword, under
 * OrasBreakReportElementAction. The validating internal constructors reject a null keyword, while
 * the protected int overload used by deserialization assigns it directly. Tree walkers reach the
 * keyword as slot 0, and the MEF-exported Serializer writes it out and reads it back. Copy,
 * Replace and Builder create altered nodes through OrasEmit.Instance. A Builder that has an origin
 * lets the keyword be set to null and then falls back to the origin's value through Copy.
 */
using System;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools;
using Miberia.Ora.Script.Ast;

namespace Miberia.Ora.Script.Ast
{
  /// <summary>
  /// Generated. Represents a compound node.
  /// </summary>
  [SuppressMessage("Microsoft.Naming", "CA1700:DoNotNameEnumValuesReserved")]
  public  class OrasDuplicatesAction: OrasBreakReportElementAction
  {
    #region Members

    public const string NodeName = "DuplicatesAction";
    /// <summary>
    /// Readonly; a node built through the validating constructors never holds null here.
    /// </summary>
    public readonly OrasBreakKeyword Value;
    /// <summary>
    /// Returned as Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276724017956835;

    /// <summary>
    /// MemberValidation runs in the initializer, so a null value throws before the base
    /// constructor. Its null branch is unreachable because the check returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OrasDuplicatesAction(OrasBreakKeyword value)
    : this((MemberValidation(value)) ? value : null, 0 )
    {
    }

    /// <summary>
    /// Returns true for a non-null value and otherwise throws, naming the field "Value".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OrasBreakKeyword value)
    {
      string message = (value == null) ? "Value" : null;
      if (message != null) throw new ArgumentNullException(message,"OrasDuplicatesAction must not contain null members.");
      return true;
    }
    /// <summary>
    /// No null check is made, and the int argument is unused. Serializer.CreateObject depends on
    /// this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasDuplicatesAction(OrasBreakKeyword value, int __filler)
    : base(0)
    {
      this.Value = value;
    }

    /// <summary>
    /// Validates, then forwards to the located overload, which marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OrasDuplicatesAction(OrasBreakKeyword value, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(value) ? value : null)
    {
    }
    [ExcludeFromCodeCoverage]
    protected OrasDuplicatesAction(ref LocationInfo locationInfo, OrasBreakKeyword value)
      : base(ref locationInfo, false)
    {
      this.Value = value;
    }
    [ExcludeFromCodeCoverage]
    protected OrasDuplicatesAction(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
    /// <summary>
    /// Entry point for error nodes creation on parser bison actions.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasDuplicatesAction(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}
    /// <summary>
    /// Creates an error node at the location; Value is left null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasDuplicatesAction(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
    {}
    [ExcludeFromCodeCoverage]
    protected OrasDuplicatesAction(PlainAtom node) : base(node)
    {}

    #endregion Constructors

    #region Interface implementation
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OrasConstants.DuplicatesAction; } }
    /// <summary>
    /// Only index 0 is valid and yields Value; every other index throws. SlotCount must keep
    /// reporting 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
     if (index == 0) return slot.Fill(Value);
      throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    /// <summary>
    /// Factory of OrasDuplicatesAction nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static  Factory<OrasDuplicatesAction, OrasDuplicatesAction.Builder> Factory
    {
      // The factory is created on first access and then cached in the static field.
      get { return factory ?? (factory = new NodeFactory()); }
    }
    static NodeFactory factory;

    /// <summary>
    /// Error nodes come from the error constructors, so their Value is null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OrasDuplicatesAction, OrasDuplicatesAction.Builder>
    {
      protected override OrasDuplicatesAction CreateErrorNode(ref LocationInfo location)
      {
        return new OrasDuplicatesAction(ref location);
      }
      protected override OrasDuplicatesAction CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OrasDuplicatesAction(text);
      }
      public override OrasDuplicatesAction.Builder CreateBuilder(OrasDuplicatesAction node)
      {
        return new OrasDuplicatesAction.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OrasDuplicatesAction>
    {
      public override long Key { get { return uniqueKey; } }
      /// <summary>
      /// Writes the single keyword, which CreateObject reads back in the same position.
      /// </summary>
      protected override void WriteChildren(OrasDuplicatesAction node, SerializerContext ctx)
      {
        ctx.Write<OrasBreakKeyword>(node.Value);
      }

      protected override OrasDuplicatesAction CreateObject(SerializerContext ctx)
      {
        return new OrasDuplicatesAction((OrasBreakKeyword)ctx.Read(), 0 );
      }
    }

  #endregion Interface implementation

    #region Copy & Replace

    /// <summary>
    /// Creates a copy of the subtree.
    /// A replacement may be optionally passed for some nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OrasDuplicatesAction Copy(OrasBreakKeyword value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps the current Value, passing the same instance on. For example, Copy()
      // reuses Value, while Copy(k) builds a node holding k.
      OrasDuplicatesAction result = OrasEmit.Instance.CreateDuplicatesAction((value == null) ? Value : value);
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Runs the replacer context over Value and emits a new node from the result.
      return OrasEmit.Instance.CreateDuplicatesAction(ctx.Apply(Value));
    }
    /// <summary>
    /// Node Builder. This is the standard mechanism to create an altered copy of a node.
    /// Allows mutability on nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<OrasDuplicatesAction>
    {
      /// <summary>
      /// A plain field, so unlike the OnOff member in OrasAttributeOnOffOption's builder, no nested
      /// builder can stand in for the keyword.
      /// </summary>
      private OrasBreakKeyword value;

      /// <summary>
      /// Builder constructor
      /// </summary>
      public Builder(OrasDuplicatesAction origin = null): base(origin)
      {
        // Seeds the field from the origin, so reading Value before any change returns the origin's
        // keyword.
        if (origin != null) 
        {
          this.value = origin.Value;
        }
      }

      #region Overrides and Interfaces

      public override int TypeId { get => OrasConstants.DuplicatesAction; }
        /// Gets or Sets the Value value.
        /// Must be a valid instance.
      public OrasBreakKeyword Value
      {
        get { return value; }
        // Null is rejected only when the builder has no Origin. With an origin, null is allowed
        // and later means "keep the origin's keyword". Every assignment marks the builder
        // modified.
        set { this.value = (Origin == null && value == null) ? throw new ArgumentNullException("value", "Value value can't be null.") : value; SetModified();  }
      }
      protected override OrasDuplicatesAction BuildImpl()
      {
        // With an origin, the build is Origin.Copy(value, ...). For example, a builder from a node
        // holding keyword K, with Value set to null, yields a new node holding K. Without an
        // origin the emitter is called directly, and a null-argument failure becomes a
        // missing-member exception.
        if (Origin != null) return Origin.Copy(value, CopyTrackerToken);
       try { return OrasEmit.Instance.DuplicatesAction(value); }
       catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
      }

      #endregion
    }
    #endregion Copy & Replace
  }
}

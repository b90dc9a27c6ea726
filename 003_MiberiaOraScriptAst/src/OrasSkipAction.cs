/*
 * Defines a syntax-tree node with two children: an optional OrasBreakKeyword in Skip, and a
 * required SkipValue that holds either an OrasLiteralExpr or an OrasBreakKeyword. The validating
 * constructors check only SkipValue, since Skip may be empty, and the protected int overload used
 * by deserialization checks nothing. Tree walkers see the children as slots 0 and 1 in that order,
 * and the Serializer writes and reads them in the same order. Copy, Replace and the Builder make
 * altered nodes through OrasEmit.Instance, and the Builder can also assemble SkipValue through a
 * lazily created ChoiceBuilder.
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
  public  class OrasSkipAction: OrasBreakReportElementAction
  {
    #region Members

    public const string NodeName = "SkipAction";
    /// <summary>
    /// Wrapped in Option, and every constructor accepts an empty Option here.
    /// </summary>
    public readonly Option<OrasBreakKeyword> Skip;
    /// <summary>
    /// After validating construction, the Choice's Value is non-null; the Choice itself records
    /// which of the two types it holds.
    /// </summary>
    public readonly Choice<OrasLiteralExpr, OrasBreakKeyword> SkipValue;
    private const long uniqueKey = 639276724017958054;

    /// <summary>
    /// Checks the Choice's Value rather than the Choice, so a Choice holding nothing is rejected
    /// with the name "SkipValue".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Choice<OrasLiteralExpr, OrasBreakKeyword> skipValue)
    {
      string message = (skipValue.Value == null) ? "SkipValue" : null;
      if (message != null) throw new ArgumentNullException(message,"OrasSkipAction must not contain null members.");
      return true;
    }
    /// <summary>
    /// skipValue is validated first and skip is then passed through unchanged. The default branch
    /// is unreachable, because validation returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OrasSkipAction(Option<OrasBreakKeyword> skip, Choice<OrasLiteralExpr, OrasBreakKeyword> skipValue) : this(MemberValidation(skipValue) ? skip : default, skipValue, 0) { }

    [ExcludeFromCodeCoverage]
    internal OrasSkipAction(Option<OrasBreakKeyword> skip, Choice<OrasLiteralExpr, OrasBreakKeyword> skipValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(skipValue) ? skip : default, skipValue) { }

    /// <summary>
    /// Assigns without validation, and the int argument is unused. Serializer.CreateObject calls
    /// this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasSkipAction(Option<OrasBreakKeyword> skip, Choice<OrasLiteralExpr, OrasBreakKeyword> skipValue, int __filler)
    : base(0)
    {
      this.Skip = skip;
      this.SkipValue = skipValue;
    }

    /// <summary>
    /// Passes isError false, so a node built here with both children counts as valid.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasSkipAction(ref LocationInfo locationInfo, Option<OrasBreakKeyword> skip, Choice<OrasLiteralExpr, OrasBreakKeyword> skipValue)
      : base(ref locationInfo, false)
    {
      this.Skip = skip;
      this.SkipValue = skipValue;
    }
    [ExcludeFromCodeCoverage]
    protected OrasSkipAction(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
    /// <summary>
    /// Entry point for error nodes creation on parser bison actions.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasSkipAction(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}
    /// <summary>
    /// Error node at a location, with both children left at their default values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasSkipAction(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
    {}
    [ExcludeFromCodeCoverage]
    protected OrasSkipAction(PlainAtom node) : base(node)
    {}

    #endregion Constructors

    #region Interface implementation
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OrasConstants.SkipAction; } }
    /// <summary>
    /// Each child fills the slot itself: index 0 is Skip, index 1 is SkipValue, and any other index
    /// throws. SlotCount returns 2 to match.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
     if (index == 0) return Skip.Fill(ref slot);
     if (index == 1) return SkipValue.Fill(ref slot);
      throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    /// <summary>
    /// Factory of OrasSkipAction nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static  Factory<OrasSkipAction, OrasSkipAction.Builder> Factory
    {
      // The factory is created on first access and then cached in the static field.
      get { return factory ?? (factory = new NodeFactory()); }
    }
    static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OrasSkipAction, OrasSkipAction.Builder>
    {
      protected override OrasSkipAction CreateErrorNode(ref LocationInfo location)
      {
        return new OrasSkipAction(ref location);
      }
      protected override OrasSkipAction CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OrasSkipAction(text);
      }
      public override OrasSkipAction.Builder CreateBuilder(OrasSkipAction node)
      {
        return new OrasSkipAction.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OrasSkipAction>
    {
      public override long Key { get { return uniqueKey; } }
      /// <summary>
      /// Skip is written before SkipValue, and CreateObject reads an Option and then a Choice in
      /// the same order. Reordering only one side breaks the round trip.
      /// </summary>
      protected override void WriteChildren(OrasSkipAction node, SerializerContext ctx)
      {
        node.Skip.Serialize(ctx);
        node.SkipValue.Serialize(ctx);
      }

      protected override OrasSkipAction CreateObject(SerializerContext ctx)
      {
        return new OrasSkipAction(Option<OrasBreakKeyword>.Read(ctx), Choice<OrasLiteralExpr, OrasBreakKeyword>.Read(ctx), 0 );
      }
    }

  #endregion Interface implementation

    #region Copy & Replace

    /// <summary>
    /// Creates a copy of the subtree.
    /// A replacement may be optionally passed for some nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OrasSkipAction Copy(Option<OrasBreakKeyword>? skip = null, Choice<OrasLiteralExpr, OrasBreakKeyword> skipValue = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null skip keeps Skip, while any non-null skip replaces it, even an empty Option. A
      // skipValue whose Kind is 0 keeps SkipValue. For example, Copy(skip: emptyOption) drops the
      // Skip keyword but keeps SkipValue.
      OrasSkipAction result = OrasEmit.Instance.CreateSkipAction(skip.HasValue ? skip.Value : Skip,(skipValue.Kind == 0) ? SkipValue : skipValue);
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Runs the replacer context over both children and emits a new node from the two results.
      return OrasEmit.Instance.CreateSkipAction(ctx.Apply(Skip), ctx.Apply(SkipValue));
    }
    /// <summary>
    /// Node Builder. This is the standard mechanism to create an altered copy of a node.
    /// Allows mutability on nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<OrasSkipAction>
    {
      /// <summary>
      /// Unwrapped from the Option; it is null when the origin had no Skip and none has been set.
      /// </summary>
      private OrasBreakKeyword skip;
      private Choice<OrasLiteralExpr, OrasBreakKeyword> skipValue;

      /// <summary>
      /// Builder constructor
      /// </summary>
      public Builder(OrasSkipAction origin = null): base(origin)
      {
        if (origin != null) 
        {
          // Only a present Skip is copied out; an absent one leaves the field null.
          if (origin.Skip.HasValue) {
            skip = origin.Skip.Value;
          }
          this.skipValue = origin.SkipValue;
        }
      }

      #region Overrides and Interfaces

      public override int TypeId { get => OrasConstants.SkipAction; }
        /// <summary>
        /// Gets or Sets the Skip value.
        /// </summary>
      public OrasBreakKeyword Skip
      {
        get { return this.skip; }
        // Any value is accepted, null included, since Skip is optional; every assignment marks the
        // builder modified.
        set { this.skip = value;  SetModified();  }
      }
        /// <summary>
        /// Created on first use of SkipValueBuilder, and discarded whenever SkipValue is assigned
        /// directly.
        /// </summary>
        private ChoiceBuilder<OrasLiteralExpr, OrasBreakKeyword> skipValueBuilder;

        public ChoiceBuilder<OrasLiteralExpr, OrasBreakKeyword> SkipValueBuilder { 
          // The new choice builder is seeded with the current skipValue.
          get { return skipValueBuilder ?? (skipValueBuilder = CreateChoiceBuilder(skipValue)); }
        }
        /// Gets or Sets the SkipValue value.
        /// Must be a valid instance.
      public Choice<OrasLiteralExpr, OrasBreakKeyword> SkipValue
      {
        get { return this.skipValue; }
        // A null Value is rejected only when there is no Origin. Clearing skipValueBuilder makes
        // the directly assigned value win at build time.
        set { this.skipValue = (Origin == null && value.Value == null) ? throw new ArgumentNullException("value", "SkipValue value can't be null.") : value; SetModified(); skipValueBuilder = null; }
      }
      protected override OrasSkipAction BuildImpl()
      {
        // With an origin, any live choice builder is built first and its result is stored back
        // into skipValue. Origin.Copy then receives skip together with that value.
        if (Origin != null) return Origin.Copy(skip, skipValueBuilder != null ? skipValue = skipValueBuilder.Build() : skipValue, CopyTrackerToken);
       // Without an origin, the emitter takes skipValue first and then skip, the reverse of the
       // node's field order. A null-argument failure is rethrown as a missing-member exception.
       try { return OrasEmit.Instance.SkipAction(skipValueBuilder != null ? skipValue = skipValueBuilder.Build() : skipValue, skip); }
       catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
      }

      #endregion
    }
    #endregion Copy & Replace
  }
}

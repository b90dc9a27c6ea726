/*
 * Defines syntax tree nodes for the frame part of a SQL window clause: a PRECEDING start bound
 * holding an expression and its keyword, an abstract frame-start base, an abstract frame-units
 * base, and ROWS and GROUPS unit nodes that each hold one keyword. Each concrete node checks its
 * members for null in its internal constructors, exposes its children through numbered slots, and
 * rebuilds itself through SqlEmit.Instance on Copy and Replace. A nested serializer writes
 * children in slot order and reads them back in that same order through the unchecked constructor.
 * A nested builder either copies an origin node or asks SqlEmit for a fresh node.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {
  /// <summary>
  /// AST: WindowFramePreceding
  /// </summary>
  public class SqlWindowFramePreceding : SqlWindowFrameStart {
    
    /// <summary>
    /// AST Readonly Members.
    /// </summary>
    public readonly SqlExpr UnsignedValue;
    /// <summary>
    /// Both members are readonly and set once by a constructor; the checking constructors guarantee
    /// neither is null, but the error-node constructors leave both unset.
    /// </summary>
    public readonly SqlKeyword Preceding;
    public const string NodeName = "WindowFramePreceding";
    /// <summary>
    /// Cached factory instance, filled on the first read of the Factory property and reused
    /// afterwards.
    /// </summary>
    private static SqlWindowFramePreceding.NodeFactory factory;
    /// <summary>
    /// Key returned by the nested Serializer to identify this node type in serialized data; each
    /// node type in this file returns its own constant here.
    /// </summary>
    private const long uniqueKey = 639276723486596556L;
    /// <summary>
    /// Calls MemberValidation inside the constructor initializer so the null check runs before any
    /// base constructor; since validation either throws or returns true, the conditional always
    /// passes unsignedValue through unchanged, and the trailing 0 only selects the assigning
    /// overload.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal SqlWindowFramePreceding(SqlExpr unsignedValue, SqlKeyword preceding) : 
      this((MemberValidation(unsignedValue, preceding) ? unsignedValue : null), preceding, 0) {
    }
    
    /// <summary>
    /// Checks members in declaration order and reports only the first null one, so with both null
    /// the ArgumentNullException names UnsignedValue; it returns bool so it can be used as an
    /// expression inside constructor chaining.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(SqlExpr unsignedValue, SqlKeyword preceding) {
      string errorMember = errorMember = unsignedValue == null ? "UnsignedValue" : 
        preceding == null ? "Preceding" : null;
      if (errorMember != null) {
        throw new System.ArgumentNullException(errorMember, "SqlWindowFramePreceding must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// Plain assignment without checks; reached from the checking constructor and from
    /// Serializer.CreateObject, so deserialized children are not null-checked here.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected SqlWindowFramePreceding(SqlExpr unsignedValue, SqlKeyword preceding, int __filler) : 
      base(0) {
      UnsignedValue = unsignedValue;
      Preceding = preceding;
    }
    
    /// <summary>
    /// Same check-then-forward pattern as the first constructor, but forwards to the
    /// location-taking overload with the parameter order changed.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal SqlWindowFramePreceding(SqlExpr unsignedValue, SqlKeyword preceding, ref LocationInfo locationInfo) : 
      this(ref locationInfo, (MemberValidation(unsignedValue, preceding) ? unsignedValue : null), 
          preceding) {
    }
    
    /// <summary>
    /// Passes isError false to the base, marking a well-formed node tied to a source location.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected SqlWindowFramePreceding(
            ref LocationInfo locationInfo, 
            SqlExpr unsignedValue, 
            SqlKeyword preceding) : 
        base(ref locationInfo, false) {
      UnsignedValue = unsignedValue;
      Preceding = preceding;
    }
    
    /// <summary>
    /// Lets derived types choose the error flag themselves; both members stay unset.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected SqlWindowFramePreceding(ref LocationInfo locationInfo, bool isError) : 
        base(ref locationInfo, isError) {
    }
    
    /// <summary>
    /// Error node built from raw atoms, used by NodeFactory; both members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal SqlWindowFramePreceding(Sequence<PlainAtom> text) : 
        base(text) {
    }
    
    /// <summary>
    /// Error node at a location: the base receives isError true and both members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal SqlWindowFramePreceding(ref LocationInfo locationInfo) : 
        base(ref locationInfo, true) {
    }
    
    /// <summary>
    /// Wraps a single atom; members are left unset.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected SqlWindowFramePreceding(PlainAtom node) : 
        base(node) {
    }
    
    /// <summary>
    /// Returns the same constant as Builder.TypeId, so a node and its builder report the same type.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int AstType {
      get {
        return SqlConstants.WindowFramePreceding;
      }
    }
    
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
      if ((index == 0)) {
        return slot.Fill(UnsignedValue);
      }
      if ((index == 1)) {
        return slot.Fill(Preceding);
      }
      throw new System.ArgumentException("Index out of bounds");
    }
    
    /// <summary>
    /// Must stay equal to the number of indices GetSlot accepts.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int SlotCount {
      get {
        return 2;
      }
    }
    
    /// <summary>
    /// Created on first access and then served from the static field.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public static Factory<SqlWindowFramePreceding, SqlWindowFramePreceding.Builder> Factory {
      get {
        return factory ?? (factory = new NodeFactory());
      }
    }
    
    /// <summary>
    /// A null unsignedValue means keep the current value, so Copy cannot clear the member;
    /// Preceding is always reused from this node. The new node comes from SqlEmit.Instance, and
    /// TrackCopy links it to this node using the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public SqlWindowFramePreceding Copy(SqlExpr unsignedValue = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      SqlWindowFramePreceding other = SqlEmit.Instance.CreateWindowFramePreceding((unsignedValue ?? this.UnsignedValue), this.Preceding);
      this.TrackCopy(other, trackerTokenSource);
      return other;
    }
    
    /// <summary>
    /// Applies the replacer context to each child in slot order and builds a new node from the
    /// results, leaving this node unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) {
      return SqlEmit.Instance.CreateWindowFramePreceding(ctx.Apply(this.UnsignedValue), ctx.Apply(this.Preceding));
    }
    
    /// <summary>
    /// Supplies error nodes through the error constructors and builders seeded from an existing
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<SqlWindowFramePreceding, SqlWindowFramePreceding.Builder> {
      
      protected override SqlWindowFramePreceding CreateErrorNode(ref LocationInfo location) {
        return new SqlWindowFramePreceding(ref location);
      }
      
      protected override SqlWindowFramePreceding CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlWindowFramePreceding(text);
      }
      
      public override Builder CreateBuilder(SqlWindowFramePreceding node) {
        return new Builder(node);
      }
    }
    
    #region Serialization
    
    /// <summary>
    /// Exported as an ISerializerDelegate contract so it can be discovered through composition
    /// rather than referenced directly.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlWindowFramePreceding> {
      
      public override long Key {
        get {
          return uniqueKey;
        }
      }
      
      /// <summary>
      /// Writes children in slot order; CreateObject must read them in this same order, so
      /// reordering either side breaks the round trip.
      /// </summary>
      protected override void WriteChildren(SqlWindowFramePreceding node, SerializerContext ctx) {
        ctx.Write(node.UnsignedValue);
        ctx.Write(node.Preceding);
      }
      
      /// <summary>
      /// Reads UnsignedValue then Preceding and uses the filler-int constructor, which assigns
      /// without null checks.
      /// </summary>
      protected override SqlWindowFramePreceding CreateObject(SerializerContext ctx) {
        return new SqlWindowFramePreceding(((SqlExpr)(object)ctx.Read()), ((SqlKeyword)(object)ctx.Read()), 0);
      }
    }
    #endregion
    
    #region Builder
    
    /// <summary>
    /// Only UnsignedValue is editable here; the Preceding keyword is not a builder member and comes
    /// from the origin on copy or from SqlEmit when building anew.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<SqlWindowFramePreceding> {
      // Members
      #region Members
      
      private Member<SqlExpr> unsignedValue;
      #endregion
      
      /// <summary>
      /// Cannot use base.Origin within the constructor because is virtual and overridden by derived classes
      /// </summary>
      public Builder(SqlWindowFramePreceding origin = null) : 
          base(origin) {
        // With an origin, the member starts at the origin's value, so an untouched builder
        // rebuilds an equivalent node.
        if ((origin != null)) {
          this.unsignedValue.Value = origin.UnsignedValue;
        }
      }
      
      public override int TypeId {
        get {
          return SqlConstants.WindowFramePreceding;
        }
      }
      
      /// <summary>
      /// Getter and setter for UnsignedValue member
      /// </summary>
      public SqlExpr UnsignedValue {
        get {
          return this.unsignedValue.Value;
        }
        set {
          // Null is rejected at assignment time; to leave the member unset, simply do not assign
          // it.
          this.unsignedValue.SetValue((value ?? throw new System.ArgumentNullException("value", "UnsignedValue value can't be null.")), this);
        }
      }
      
      /// <summary>
      /// Delegates to the base helper with the Member field passed by reference, so the nested
      /// builder it returns is bound to this builder's UnsignedValue slot.
      /// </summary>
      public TBuilder GetUnsignedValueBuilder < TNode, TBuilder > (IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return base.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.unsignedValue);
      }
      
      /// <summary>
      /// Attaches an existing builder for the member in place of a finished value.
      /// </summary>
      public void SetUnsignedValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
        this.unsignedValue.SetBuilder(builder, this);
      }

      /// <summary>
      /// A delegate that creates a new proxy with a variable returned by UnsignedValue builder
      /// </summary>
      public MemberProxy<SqlExpr> GetUnsignedValueSlot() {
        // The lambda returns a ref to the field, so the proxy reads and writes this builder's
        // member directly.
        return BaseBuilder.CreateMemberProxy(this, (Builder builder) => ref builder.unsignedValue);
      }
      
      /// <summary>
      /// With an origin, the result is a copy, and because Copy treats null as keep, an unset
      /// member keeps the origin's value.
      /// </summary>
      protected override SqlWindowFramePreceding BuildImpl() {
        if ((base.Origin != null)) {
          return base.Origin.Copy(this.unsignedValue.GetValue(), this.CopyTrackerToken);
        }
        // Without an origin, SqlEmit builds the node with the builder's comments; a missing member
        // surfaces as ArgumentNullException, which is rethrown as the builder's missing-member
        // exception.
        try {
          return SqlEmit.Instance.WindowFramePreceding(this.unsignedValue.GetValue(), this.Comments);
        }
        catch (ArgumentNullException ex) {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }
  
  /// <summary>
  /// AST: WindowFrameStart
  /// </summary>
  public abstract class SqlWindowFrameStart : SqlWindowFrameBound {
    public const string NodeName = "WindowFrameStart";
    
    /// <summary>
    /// Abstract base for frame start bounds; every constructor forwards unchanged to
    /// SqlWindowFrameBound, and the filler constructor passes 0 so concrete nodes reach the base's
    /// assigning path.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected SqlWindowFrameStart(int __filler) : 
      base(0) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected SqlWindowFrameStart(ref LocationInfo locationInfo, bool isError) : 
        base(ref locationInfo, isError) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected SqlWindowFrameStart(Sequence<PlainAtom> text) : 
        base(text) {
    }
    
    /// <summary>
    /// The location-only form always marks an error node by passing true.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected SqlWindowFrameStart(ref LocationInfo locationInfo) : 
        base(ref locationInfo, true) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected SqlWindowFrameStart(PlainAtom node) : 
        base(node) {
    }
  }
  
  /// <summary>
  /// AST: WindowFrameUnits
  /// </summary>
  public abstract class SqlWindowFrameUnits : SqlCompound {
    public const string NodeName = "WindowFrameUnits";
    
    /// <summary>
    /// Abstract base for the ROWS and GROUPS unit nodes; constructors forward unchanged to
    /// SqlCompound.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected SqlWindowFrameUnits(int __filler) : 
      base(0) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected SqlWindowFrameUnits(ref LocationInfo locationInfo, bool isError) : 
        base(ref locationInfo, isError) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected SqlWindowFrameUnits(Sequence<PlainAtom> text) : 
        base(text) {
    }
    
    /// <summary>
    /// The location-only form always marks an error node by passing true.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected SqlWindowFrameUnits(ref LocationInfo locationInfo) : 
        base(ref locationInfo, true) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected SqlWindowFrameUnits(PlainAtom node) : 
        base(node) {
    }
  }
  
  /// <summary>
  /// AST: RowsUnit
  /// </summary>
  public class SqlRowsUnit : SqlWindowFrameUnits {
    /// <summary>
    /// Set by a constructor; the checking constructors guarantee it is not null, while error nodes
    /// leave it null.
    /// </summary>
    public SqlKeyword Rows;
    public const string NodeName = "RowsUnit";
    private static SqlRowsUnit.NodeFactory factory;
    /// <summary>
    /// Serializer key for this node type, distinct from the other nodes in this file.
    /// </summary>
    private const long uniqueKey = 639276723486598036L;
    /// <summary>
    /// Checks Rows before delegating; validation throws or returns true, so rows passes through
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal SqlRowsUnit(SqlKeyword rows) : 
      this((MemberValidation(rows) ? rows : null), 0) {
    }
    
    /// <summary>
    /// With one member, the only possible error names Rows.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(SqlKeyword rows) {
      string errorMember = errorMember = rows == null ? "Rows" : null;
      if (errorMember != null) {
        throw new System.ArgumentNullException(errorMember, "SqlRowsUnit must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// Unchecked assignment, also used by Serializer.CreateObject.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected SqlRowsUnit(SqlKeyword rows, int __filler) : 
      base(0) {
      Rows = rows;
    }
    
    /// <summary>
    /// Checks first, then forwards to the location-taking overload, which marks a well-formed node.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal SqlRowsUnit(SqlKeyword rows, ref LocationInfo locationInfo) : 
      this(ref locationInfo, (MemberValidation(rows) ? rows : null)) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected SqlRowsUnit(ref LocationInfo locationInfo, SqlKeyword rows) : 
        base(ref locationInfo, false) {
      Rows = rows;
    }
    
    [ExcludeFromCodeCoverage()]
    protected SqlRowsUnit(ref LocationInfo locationInfo, bool isError) : 
        base(ref locationInfo, isError) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected internal SqlRowsUnit(Sequence<PlainAtom> text) : 
        base(text) {
    }
    
    /// <summary>
    /// Error node at a location; Rows stays null.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal SqlRowsUnit(ref LocationInfo locationInfo) : 
        base(ref locationInfo, true) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected SqlRowsUnit(PlainAtom node) : 
        base(node) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected override int AstType {
      get {
        return SqlConstants.RowsUnit;
      }
    }
    
    /// <summary>
    /// Only index 0 is valid and it yields Rows; anything else throws.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
      if ((index == 0)) {
        return slot.Fill(Rows);
      }
      throw new System.ArgumentException("Index out of bounds");
    }
    
    /// <summary>
    /// Must match the single index GetSlot accepts.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int SlotCount {
      get {
        return 1;
      }
    }
    
    [ExcludeFromCodeCoverage()]
    public static Factory<SqlRowsUnit, SqlRowsUnit.Builder> Factory {
      get {
        return factory ?? (factory = new NodeFactory());
      }
    }
    
    /// <summary>
    /// Takes no member arguments, so the copy always reuses this node's Rows keyword.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public SqlRowsUnit Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
      SqlRowsUnit other = SqlEmit.Instance.CreateRowsUnit(this.Rows);
      this.TrackCopy(other, trackerTokenSource);
      return other;
    }
    
    /// <summary>
    /// Applies the replacer context to the single child and builds a new node from it.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) {
      return SqlEmit.Instance.CreateRowsUnit(ctx.Apply(this.Rows));
    }
    
    /// <summary>
    /// Supplies error nodes and builders for ROWS units.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<SqlRowsUnit, SqlRowsUnit.Builder> {
      
      protected override SqlRowsUnit CreateErrorNode(ref LocationInfo location) {
        return new SqlRowsUnit(ref location);
      }
      
      protected override SqlRowsUnit CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlRowsUnit(text);
      }
      
      public override Builder CreateBuilder(SqlRowsUnit node) {
        return new Builder(node);
      }
    }
    
    #region Serialization
    
    [ExcludeFromCodeCoverage()]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlRowsUnit> {
      
      public override long Key {
        get {
          return uniqueKey;
        }
      }
      
      /// <summary>
      /// Writes the single child; CreateObject reads it back in the same position.
      /// </summary>
      protected override void WriteChildren(SqlRowsUnit node, SerializerContext ctx) {
        ctx.Write(node.Rows);
      }
      
      /// <summary>
      /// Uses the unchecked constructor, so a null read is not rejected here.
      /// </summary>
      protected override SqlRowsUnit CreateObject(SerializerContext ctx) {
        return new SqlRowsUnit(((SqlKeyword)(object)ctx.Read()), 0);
      }
    }
    #endregion
    
    #region Builder
    
    /// <summary>
    /// Has no members: BuildImpl either copies the origin or asks SqlEmit for a new ROWS unit
    /// carrying only the builder's comments.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<SqlRowsUnit> {
      /// <summary>
      /// Cannot use base.Origin within the constructor because is virtual and overridden by derived classes
      /// </summary>
      public Builder(SqlRowsUnit origin = null) : 
          base(origin) {
      }
      
      public override int TypeId {
        get {
          return SqlConstants.RowsUnit;
        }
      }
      
      /// <summary>
      /// A null member from SqlEmit surfaces as ArgumentNullException and is rethrown as the
      /// builder's missing-member exception.
      /// </summary>
      protected override SqlRowsUnit BuildImpl() {
        if ((base.Origin != null)) {
          return base.Origin.Copy(this.CopyTrackerToken);
        }
        try {
          return SqlEmit.Instance.RowsUnit(this.Comments);
        }
        catch (ArgumentNullException ex) {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }
  
  /// <summary>
  /// AST: GroupsUnit
  /// </summary>
  public class SqlGroupsUnit : SqlWindowFrameUnits {
    /// <summary>
    /// Set by a constructor; non-null for checked nodes, null for error nodes.
    /// </summary>
    public SqlKeyword Groups;
    public const string NodeName = "GroupsUnit";
    private static SqlGroupsUnit.NodeFactory factory;
    /// <summary>
    /// Serializer key for this node type, distinct from the other nodes in this file.
    /// </summary>
    private const long uniqueKey = 639276723486598944L;
    [ExcludeFromCodeCoverage()]
    internal SqlGroupsUnit(SqlKeyword groups) : 
      this((MemberValidation(groups) ? groups : null), 0) {
    }
    
    /// <summary>
    /// With one member, the only possible error names Groups.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(SqlKeyword groups) {
      string errorMember = errorMember = groups == null ? "Groups" : null;
      if (errorMember != null) {
        throw new System.ArgumentNullException(errorMember, "SqlGroupsUnit must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// Unchecked assignment, also used by Serializer.CreateObject.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected SqlGroupsUnit(SqlKeyword groups, int __filler) : 
      base(0) {
      Groups = groups;
    }
    
    [ExcludeFromCodeCoverage()]
    internal SqlGroupsUnit(SqlKeyword groups, ref LocationInfo locationInfo) : 
      this(ref locationInfo, (MemberValidation(groups) ? groups : null)) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected SqlGroupsUnit(ref LocationInfo locationInfo, SqlKeyword groups) : 
        base(ref locationInfo, false) {
      Groups = groups;
    }
    
    [ExcludeFromCodeCoverage()]
    protected SqlGroupsUnit(ref LocationInfo locationInfo, bool isError) : 
        base(ref locationInfo, isError) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected internal SqlGroupsUnit(Sequence<PlainAtom> text) : 
        base(text) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected internal SqlGroupsUnit(ref LocationInfo locationInfo) : 
        base(ref locationInfo, true) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected SqlGroupsUnit(PlainAtom node) : 
        base(node) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected override int AstType {
      get {
        return SqlConstants.GroupsUnit;
      }
    }
    
    /// <summary>
    /// Only index 0 is valid and it yields Groups; anything else throws.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
      if ((index == 0)) {
        return slot.Fill(Groups);
      }
      throw new System.ArgumentException("Index out of bounds");
    }
    
    [ExcludeFromCodeCoverage()]
    protected override int SlotCount {
      get {
        return 1;
      }
    }
    
    [ExcludeFromCodeCoverage()]
    public static Factory<SqlGroupsUnit, SqlGroupsUnit.Builder> Factory {
      get {
        return factory ?? (factory = new NodeFactory());
      }
    }
    
    /// <summary>
    /// Takes no member arguments, so the copy always reuses this node's Groups keyword.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public SqlGroupsUnit Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
      SqlGroupsUnit other = SqlEmit.Instance.CreateGroupsUnit(this.Groups);
      this.TrackCopy(other, trackerTokenSource);
      return other;
    }
    
    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) {
      // Applies the replacer context to the single child and builds a new node from it.
      return SqlEmit.Instance.CreateGroupsUnit(ctx.Apply(this.Groups));
    }
    
    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<SqlGroupsUnit, SqlGroupsUnit.Builder> {
      
      protected override SqlGroupsUnit CreateErrorNode(ref LocationInfo location) {
        return new SqlGroupsUnit(ref location);
      }
      
      protected override SqlGroupsUnit CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlGroupsUnit(text);
      }
      
      public override Builder CreateBuilder(SqlGroupsUnit node) {
        return new Builder(node);
      }
    }
    
    #region Serialization
    
    [ExcludeFromCodeCoverage()]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlGroupsUnit> {
      
      public override long Key {
        get {
          return uniqueKey;
        }
      }
      
      /// <summary>
      /// Writes the single child; CreateObject reads it back in the same position.
      /// </summary>
      protected override void WriteChildren(SqlGroupsUnit node, SerializerContext ctx) {
        ctx.Write(node.Groups);
      }
      
      protected override SqlGroupsUnit CreateObject(SerializerContext ctx) {
        // Uses the unchecked constructor, so a null read is not rejected here.
        return new SqlGroupsUnit(((SqlKeyword)(object)ctx.Read()), 0);
      }
    }
    #endregion
    
    #region Builder
    
    /// <summary>
    /// Has no members: BuildImpl either copies the origin or asks SqlEmit for a new GROUPS unit
    /// with only the builder's comments.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<SqlGroupsUnit> {
      /// <summary>
      /// Cannot use base.Origin within the constructor because is virtual and overridden by derived classes
      /// </summary>
      public Builder(SqlGroupsUnit origin = null) : 
          base(origin) {
      }
      
      public override int TypeId {
        get {
          return SqlConstants.GroupsUnit;
        }
      }
      
      protected override SqlGroupsUnit BuildImpl() {
        if ((base.Origin != null)) {
          return base.Origin.Copy(this.CopyTrackerToken);
        }
        // A missing member reported by SqlEmit as ArgumentNullException is rethrown as the
        // builder's missing-member exception.
        try {
          return SqlEmit.Instance.GroupsUnit(this.Comments);
        }
        catch (ArgumentNullException ex) {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }
}

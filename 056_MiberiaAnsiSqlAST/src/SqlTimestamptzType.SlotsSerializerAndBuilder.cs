/*
 * Represents the Timestamptz date-time type node, which has a required keyword and an optional
 * precision size. The internal constructors reject a null keyword before chaining to protected
 * constructors that only assign; the error-node constructors leave both members unset. Two slots
 * expose the keyword and the precision option, and the nested Serializer writes and reads them in
 * that order. Copy and Replace rebuild nodes through SqlEmit. The Builder keeps only a precision
 * member, filled from an origin node, a value or a nested builder, and resolves it when built.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
  public partial class SqlTimestamptzType : SqlDateTime {
	  
	  
	  /// <summary>
	  /// Validation runs in the initializer before the base constructor. It throws an
	  /// ArgumentNullException named Timestamptz or returns true, so the keyword passes through
	  /// unchanged; Precision is not checked.
	  /// </summary>
	  [ExcludeFromCodeCoverage()]
	  internal SqlTimestamptzType(SqlKeyword timestamptz, Option<SqlDataTypeSize> precision) : 
			  this(MemberValidation(timestamptz)? timestamptz : null, precision, 0)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  private static bool MemberValidation(SqlKeyword timestamptz)
	  {
		  string memberNull = (timestamptz == null)? "Timestamptz" : null;
		  if ((memberNull != null)) {
			  throw new ArgumentNullException(memberNull, "SqlTimestamptzType must not contain null members.");
		  }
		  return true;
	  }
	  
	  /// <summary>
	  /// The unused int separates this non-validating overload from the internal one. The
	  /// Serializer uses this overload.
	  /// </summary>
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimestamptzType(SqlKeyword timestamptz, Option<SqlDataTypeSize> precision, int __filler) : 
			  base(0)
	  {
		  this.Timestamptz = timestamptz;
		  this.Precision = precision;
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  internal SqlTimestamptzType(SqlKeyword timestamptz, Option<SqlDataTypeSize> precision, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
			  this(ref locationInfo, MemberValidation(timestamptz)? timestamptz : null, precision)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimestamptzType(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword timestamptz, Option<SqlDataTypeSize> precision) : 
			  base(ref locationInfo, false)
	  {
		  this.Timestamptz = timestamptz;
		  this.Precision = precision;
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimestamptzType(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
			  base(ref locationInfo, isError)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected internal SqlTimestamptzType(Sequence<PlainAtom> text) : 
			  base(text)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected internal SqlTimestamptzType(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
			  base(ref locationInfo, true)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimestamptzType(PlainAtom node) : 
			  base(node)
	  {
	  }
	  
	  /// <summary>
	  /// Every node of this class reports the same SqlType, whatever its members are.
	  /// </summary>
	  public override SqlType Value {
		  get {
			  return SqlType.Timestamptz;
		  }
	  }
	  
	  public readonly SqlKeyword Timestamptz;
	  
	  public readonly Option<SqlDataTypeSize> Precision;
	  
	  [ExcludeFromCodeCoverage()]
	  protected override int AstType {
		  get {
			  return SqlConstants.TimestamptzType;
		  }
	  }
	  
	  /// <summary>
	  /// Slot 0 holds the keyword, and slot 1 is filled by the Precision option itself, whatever it
	  /// holds. Other indexes throw, which matches a SlotCount of 2.
	  /// </summary>
	  [ExcludeFromCodeCoverage()]
	  protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
	  {
		  if ((index == 0)) {
			  return slot.Fill(((Zenletia.Common.AST.Atom)(this.Timestamptz)));
		  }
		  if ((index == 1)) {
			  return this.Precision.Fill(ref slot);
		  }
		  throw new ArgumentException("Index out of bounds");
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected override int SlotCount {
		  get {
			  return 2;
		  }
	  }
	  
	  private static NodeFactory factory;
	  
	  /// <summary>
	  /// 
	  ///        This factory is to be used when constructing elements:
	  ///        var element = SqlTimestamptzType.Factory.Value;
	  ///    
	  /// </summary>
	  public static Zenletia.Common.AST.Factory<SqlTimestamptzType, SqlTimestamptzType.Builder> Factory {
		  [ExcludeFromCodeCoverage()]
		  get {
			  // Created on first read and cached in the static field.
			  return SqlTimestamptzType.factory ?? (SqlTimestamptzType.factory = new NodeFactory());
		  }
	  }

    /// <summary>
    /// Returned as the Serializer's Key for this node type.
    /// </summary>
    const long uniqueKey = 639276723486563299L;

	  /// <summary>
	  /// A null precision argument keeps the current Precision, while any supplied Option, empty or
	  /// not, replaces it. For example, Copy() keeps the size and Copy(someOption) uses someOption.
	  /// The keyword is always reused.
	  /// </summary>
	  [ExcludeFromCodeCoverage()]
	  public SqlTimestamptzType Copy(Option<SqlDataTypeSize>? precision = default(Option<SqlDataTypeSize>?),  Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	  {
		  var copy = SqlEmit.Instance.CreateTimestamptzType(this.Timestamptz, (precision.HasValue? precision.Value : this.Precision));
		  this.TrackCopy(copy, trackerTokenSource);
		  return copy;
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	  {
		  // Both children pass through the replacer context, so any replacement of the keyword or
		  // the size shows up in the new node.
		  return SqlEmit.Instance.CreateTimestamptzType(ctx.Apply<SqlKeyword>(this.Timestamptz), ctx.Apply<SqlDataTypeSize>(this.Precision));
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  private class NodeFactory : Zenletia.Common.AST.Factory<SqlTimestamptzType, SqlTimestamptzType.Builder> {
		  
		  public override SqlTimestamptzType.Builder CreateBuilder(SqlTimestamptzType node)
		  {
			  return new SqlTimestamptzType.Builder(node);
		  }
		  
		  protected override SqlTimestamptzType CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
		  {
			  return new SqlTimestamptzType(ref location);
		  }
		  
		  protected override SqlTimestamptzType CreateErrorNode(Sequence<PlainAtom> text)
		  {
			  return new SqlTimestamptzType(text);
		  }
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  [Export(typeof(ISerializerDelegate))]
	  internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlTimestamptzType> {
		  
		  public override long Key {
			  get {
				  return SqlTimestamptzType.uniqueKey;
			  }
		  }
		  
		  protected override void WriteChildren(SqlTimestamptzType node, SerializerContext ctx)
		  {
			  ctx.Write(node.Timestamptz);
			  node.Precision.Serialize(ctx);
		  }
		  
		  protected override SqlTimestamptzType CreateObject(SerializerContext ctx)
		  {
			  // Arguments are evaluated left to right, so the keyword is read before the precision
			  // option, in the same order WriteChildren wrote them.
			  return new SqlTimestamptzType((SqlKeyword)(ctx.Read()), Zenletia.Common.AST.Option<SqlDataTypeSize>.Read(ctx), 0);
		  }
	  }

	  [ExcludeFromCodeCoverage()]
	  public new class Builder : Zenletia.Common.AST.CompoundBuilder<SqlTimestamptzType> {
		  
		  // BaseBuilder helper structure.
		  private Zenletia.Common.AST.BaseBuilder.Member<SqlDataTypeSize> precision;
		  
		  /// <summary>
		  /// Only a present origin Precision is copied into the member. An empty one leaves the
		  /// member unset.
		  /// </summary>
		  public Builder(SqlTimestamptzType origin = null) : 
				  base(origin)
		  {
			  if ((origin != null)) {
				  if (origin.Precision.HasValue) {
					  this.precision.Value = origin.Precision.Value;
				  }
			  }
		  }
		  
		  public override int TypeId {
			  get {
				  return SqlConstants.TimestamptzType;
			  }
		  }
		  
		  public SqlDataTypeSize Precision {
			  get {
				  return this.precision.Value;
			  }
			  set {
				  this.precision.SetValue(value, this);
			  }
		  }
		  
		  /// <summary>
		  /// This method returns Builder associated to SqlTimestamptzType.Precision if any.
		  /// </summary>
		  public TBuilder GetPrecisionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
		              where TNode : SqlDataTypeSize
		              where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		  {
			  // The member is passed by ref so that the helper can store a builder in this field
			  // itself rather than in a copy of it.
			  return this.GetBuilder<SqlDataTypeSize, TNode, TBuilder>(factory, ref this.precision);
		  }
		  
		  /// <summary>
		  /// This method sets a builder to SqlTimestamptzType.Precision.
		  /// </summary>
		  public void SetPrecisionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
		              where TNode : SqlDataTypeSize
		  {
			  this.precision.SetBuilder(builder, this);
		  }
		  
		  /// <summary>
		  /// Allows to get a proxy related to the Precision slot to clear or retrieve the cardinality.
		  /// </summary>
		  public MemberProxy<SqlDataTypeSize> GetPrecisionSlot()
		  {
			  // The ref-returning lambda lets the proxy act on this builder's precision field
			  // directly.
			  return BaseBuilder.CreateMemberProxy(this, (temp_builder) => ref temp_builder.precision);
		  }
		  
		  /// <summary>
		  /// A nested precision builder takes priority: its Build result is used unless it is null,
		  /// in which case the stored Value is used. With an origin, that size is wrapped in an
		  /// Option and passed to Copy, which keeps the origin's keyword. Otherwise the size and
		  /// Comments go to SqlEmit, and an ArgumentNullException is rethrown through
		  /// GetMissingMemberException.
		  /// </summary>
		  protected override SqlTimestamptzType BuildImpl()
		  {
			  if ((this.Origin != null)) {
				  return this.Origin.Copy(Option.New<SqlDataTypeSize>((((IBuilder<SqlDataTypeSize>)(this.precision.Builder))?.Build() ?? this.precision.Value)), this.CopyTrackerToken);
			  }
			  try {
				  return SqlEmit.Instance.TimestamptzType((((IBuilder<SqlDataTypeSize>)(this.precision.Builder))?.Build() ?? this.precision.Value), this.Comments);
			  }
			  catch (ArgumentNullException e) {
				  throw this.GetMissingMemberException(e);
			  }
		  }
	  }
  }
}

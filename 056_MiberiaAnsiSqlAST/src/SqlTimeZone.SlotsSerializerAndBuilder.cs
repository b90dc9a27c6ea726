/*
 * Represents the time zone option node, which holds Time and Zone keywords as readonly fields. The
 * internal constructors check both keywords and then chain to protected constructors that only
 * assign them; the error-node constructors leave both unset. Two numbered slots expose the
 * children, and the nested Serializer writes and reads them in the same Time-then-Zone order. Copy
 * and Replace rebuild the node through SqlEmit, while the Builder either copies its origin or asks
 * SqlEmit for a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
  public partial class SqlTimeZone : SqlTimeZoneOption {
	  
	  
	  /// <summary>
	  /// Validation runs inside the constructor initializer, before any base constructor. It either
	  /// throws or returns true, so the conditional always passes time on unchanged.
	  /// </summary>
	  [ExcludeFromCodeCoverage()]
	  internal SqlTimeZone(SqlKeyword time, SqlKeyword zone) : 
			  this(MemberValidation(time, zone)? time : null, zone, 0)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  private static bool MemberValidation(SqlKeyword time, SqlKeyword zone)
	  {
		  // The first null member names the exception, and Time is reported when both are null.
		  // For example, time set with zone null gives the parameter name Zone.
		  string memberNull = (time == null)? "Time" : (zone == null)? "Zone" : null;
		  if ((memberNull != null)) {
			  throw new ArgumentNullException(memberNull, "SqlTimeZone must not contain null members.");
		  }
		  return true;
	  }
	  
	  /// <summary>
	  /// The unused int only separates this overload from the validating one, which has the same
	  /// keyword parameters. It assigns without checks, and it is the overload the Serializer
	  /// calls.
	  /// </summary>
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimeZone(SqlKeyword time, SqlKeyword zone, int __filler) : 
			  base(0)
	  {
		  this.Time = time;
		  this.Zone = zone;
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  internal SqlTimeZone(SqlKeyword time, SqlKeyword zone, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
			  this(ref locationInfo, MemberValidation(time, zone)? time : null, zone)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimeZone(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword time, SqlKeyword zone) : 
			  base(ref locationInfo, false)
	  {
		  this.Time = time;
		  this.Zone = zone;
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimeZone(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
			  base(ref locationInfo, isError)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected internal SqlTimeZone(Sequence<PlainAtom> text) : 
			  base(text)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected internal SqlTimeZone(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
			  base(ref locationInfo, true)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimeZone(PlainAtom node) : 
			  base(node)
	  {
	  }
	  
	  public readonly SqlKeyword Time;
	  
	  public readonly SqlKeyword Zone;
	  
	  [ExcludeFromCodeCoverage()]
	  protected override int AstType {
		  get {
			  return SqlConstants.TimeZone;
		  }
	  }
	  
	  /// <summary>
	  /// Slot 0 is Time and slot 1 is Zone, and any other index throws. This must stay in step with
	  /// SlotCount.
	  /// </summary>
	  [ExcludeFromCodeCoverage()]
	  protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
	  {
		  if ((index == 0)) {
			  return slot.Fill(((Zenletia.Common.AST.Atom)(this.Time)));
		  }
		  if ((index == 1)) {
			  return slot.Fill(((Zenletia.Common.AST.Atom)(this.Zone)));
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
	  ///        var element = SqlTimeZone.Factory.Value;
	  ///    
	  /// </summary>
	  public static Zenletia.Common.AST.Factory<SqlTimeZone, SqlTimeZone.Builder> Factory {
		  [ExcludeFromCodeCoverage()]
		  get {
			  // Created on first read and cached in the static field for later calls.
			  return SqlTimeZone.factory ?? (SqlTimeZone.factory = new NodeFactory());
		  }
	  }

    const long uniqueKey = 639276723486565465L;

	  /// <summary>
	  /// No member overrides are accepted here. The copy is rebuilt from the current Time and Zone
	  /// through SqlEmit and recorded with the optional tracker source.
	  /// </summary>
	  [ExcludeFromCodeCoverage()]
	  public SqlTimeZone Copy( Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	  {
		  var copy = SqlEmit.Instance.CreateTimeZone(this.Time, this.Zone);
		  this.TrackCopy(copy, trackerTokenSource);
		  return copy;
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	  {
		  return SqlEmit.Instance.CreateTimeZone(ctx.Apply<SqlKeyword>(this.Time), ctx.Apply<SqlKeyword>(this.Zone));
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  private class NodeFactory : Zenletia.Common.AST.Factory<SqlTimeZone, SqlTimeZone.Builder> {
		  
		  public override SqlTimeZone.Builder CreateBuilder(SqlTimeZone node)
		  {
			  return new SqlTimeZone.Builder(node);
		  }
		  
		  protected override SqlTimeZone CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
		  {
			  return new SqlTimeZone(ref location);
		  }
		  
		  protected override SqlTimeZone CreateErrorNode(Sequence<PlainAtom> text)
		  {
			  return new SqlTimeZone(text);
		  }
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  [Export(typeof(ISerializerDelegate))]
	  internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlTimeZone> {
		  
		  public override long Key {
			  get {
				  return SqlTimeZone.uniqueKey;
			  }
		  }
		  
		  protected override void WriteChildren(SqlTimeZone node, SerializerContext ctx)
		  {
			  ctx.Write(node.Time);
			  ctx.Write(node.Zone);
		  }
		  
		  /// <summary>
		  /// C# evaluates arguments left to right, so the first Read yields Time and the second
		  /// yields Zone. This matches the order used by WriteChildren.
		  /// </summary>
		  protected override SqlTimeZone CreateObject(SerializerContext ctx)
		  {
			  return new SqlTimeZone((SqlKeyword)(ctx.Read()), (SqlKeyword)(ctx.Read()), 0);
		  }
	  }

	  [ExcludeFromCodeCoverage()]
	  public new class Builder : Zenletia.Common.AST.CompoundBuilder<SqlTimeZone> {
		  
		  public Builder(SqlTimeZone origin = null) : 
				  base(origin)
		  {
		  }
		  
		  public override int TypeId {
			  get {
				  return SqlConstants.TimeZone;
			  }
		  }
		  
		  /// <summary>
		  /// With an origin, the result is a tracked copy of it. Otherwise only the builder's
		  /// Comments go to SqlEmit, and an ArgumentNullException is rethrown as whatever
		  /// GetMissingMemberException returns.
		  /// </summary>
		  protected override SqlTimeZone BuildImpl()
		  {
			  if ((this.Origin != null)) {
				  return this.Origin.Copy(this.CopyTrackerToken);
			  }
			  try {
				  return SqlEmit.Instance.TimeZone(this.Comments);
			  }
			  catch (ArgumentNullException e) {
				  throw this.GetMissingMemberException(e);
			  }
		  }
	  }
  }
}

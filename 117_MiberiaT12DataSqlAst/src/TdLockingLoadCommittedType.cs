using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;


namespace Miberia.T12Data.Sql.Ast {
/// <summary>
/// This class was automatically generated, do not edit
/// </summary>
public class TdLockingLoadCommittedType : TdLockingType {


public readonly TdKeyword Load ;

public readonly SqlKeyword Committed ;

public const string NodeName = "LockingLoadCommittedType";

private const long uniqueKey = 639276723624117055L;

/// <summary>
/// NodeFactory for LockingLoadCommittedType's
/// </summary>
[ExcludeFromCodeCoverage]
private class NodeFactory : Zenletia.Common.AST.Factory<TdLockingLoadCommittedType, 
Builder> {

protected override TdLockingLoadCommittedType CreateErrorNode(ref LocationInfo 
location) {
return new TdLockingLoadCommittedType(ref location);
}

protected override TdLockingLoadCommittedType 
CreateErrorNode(Sequence<PlainAtom> text) {
return new TdLockingLoadCommittedType(text);
}

[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", 
MessageId = "0")]
public override Builder CreateBuilder(TdLockingLoadCommittedType node) {
return new Builder(node);
}
}

/// <summary>
/// NodeFactory singleton member for LockingLoadCommittedType's
/// </summary>
private static NodeFactory factory;

/// <summary>
/// Constructor for <see cref="TdLockingLoadCommittedType"/>, should not be public
/// </summary>
/// <remarks>
/// Class property initialization is invoked otherwise
/// </remarks>
[ExcludeFromCodeCoverage]
internal TdLockingLoadCommittedType(TdKeyword load,SqlKeyword committed) : 
this(MemberValidation(load,committed) ? load : null , committed , 0)
{
}

/// <summary>
/// No hacer público
/// </summary>
[ExcludeFromCodeCoverage]
private static bool MemberValidation(TdKeyword load,SqlKeyword committed)
{
string argumentName = 
(load == null) ? "Load" :
(committed == null) ? "Committed" :
null;

if (argumentName != null)
{
throw new ArgumentNullException(argumentName, "TdLockingLoadCommittedType" + " must not contain null members.");
}

return true;
}

/// <summary>
/// Constructor for the LockingLoadCommittedType node that avoids modifying set-once properties
/// </summary>
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
[ExcludeFromCodeCoverage]
protected TdLockingLoadCommittedType(TdKeyword load,SqlKeyword committed,int 
__filler) : base(0) {
Load = load;
Committed = committed;
}

[ExcludeFromCodeCoverage]
internal TdLockingLoadCommittedType(TdKeyword load,SqlKeyword committed,ref LocationInfo 
locationInfo) : this(
    ref locationInfo,
    MemberValidation(load,committed) ? load : null,
    committed ) {
}

[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
[SuppressMessage("Artinsoft.Minercasts", "R0002")]
[ExcludeFromCodeCoverage]
protected TdLockingLoadCommittedType(ref LocationInfo locationInfo,TdKeyword 
load,SqlKeyword committed) : base(ref locationInfo, false)
{
Load = load;
Committed = committed;
}

/// <summary>
/// Constructor for the LockingLoadCommittedType node (Error cases)
/// </summary>
[SuppressMessage("Minercast", "RR1001")]
[ExcludeFromCodeCoverage]
protected TdLockingLoadCommittedType(ref LocationInfo locationInfo, bool 
isError) : base(ref locationInfo, isError) {
}

/// <summary>
/// Constructor for the LockingLoadCommittedType node (Error cases)
/// </summary>
[ExcludeFromCodeCoverage]
protected internal TdLockingLoadCommittedType(Sequence<PlainAtom> text) : base(text) {
}

/// <summary>
/// Constructor for the LockingLoadCommittedType node (Error cases)
/// </summary>
[SuppressMessage("Minercast", "RR1001")]
[ExcludeFromCodeCoverage]
protected internal TdLockingLoadCommittedType(ref LocationInfo locationInfo) : 
base(
    ref locationInfo,
    true) {
}

/// <summary>
/// Constructor for the LockingLoadCommittedType node (Error cases)
/// </summary>
[ExcludeFromCodeCoverage]
protected TdLockingLoadCommittedType(PlainAtom node) : base(node) {
}

[ExcludeFromCodeCoverage]
protected override int AstType {
get { return TdConstants.LockingLoadCommittedType; }
}

[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot) {
switch (index) {
case 0:
return slot.Fill(Load);
case 1:
return slot.Fill(Committed);
default:
throw new ArgumentException("Index out of bounds");
}
}

[ExcludeFromCodeCoverage]
protected override int SlotCount {
get { return 2; }
}

/// <summary>
/// LockingLoadCommittedType's factory
/// </summary>
[ExcludeFromCodeCoverage]
public static Zenletia.Common.AST.Factory<TdLockingLoadCommittedType, 
Builder> Factory {
get { return factory ?? (factory = new NodeFactory()); }
}

/// <summary>
/// Serializer for LockingLoadCommittedType's
/// </summary>
[ExcludeFromCodeCoverage]
[SuppressMessage("Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
[Export(typeof(ISerializerDelegate))]
internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<
TdLockingLoadCommittedType> {

/// <summary>
/// Key associated to this type of node
/// </summary>
public override long Key {
get { return uniqueKey; } 
}

/// <summary>
/// Serialization of children node data
/// </summary>
/// <param name="node">Node to be serialized</param>
/// <param name="ctx">Serializer context</param>
protected override void WriteChildren(TdLockingLoadCommittedType node, 
SerializerContext ctx) { 

ctx.Write(node.Load); 
ctx.Write(node.Committed); 
}

/// <summary>
/// Materialization of a new node from serialized data
/// </summary>
/// <param name="ctx">Deserializer context</param>
protected override TdLockingLoadCommittedType CreateObject(SerializerContext 
ctx) {
return new TdLockingLoadCommittedType((TdKeyword)ctx.Read() , (SqlKeyword)ctx.Read() , 
0);
}

}

/// <summary>
/// LockingLoadCommittedType's builder class
/// </summary>
[ExcludeFromCodeCoverage]
public class Builder : Zenletia.Common.AST.CompoundBuilder<TdLockingLoadCommittedType>
{

/// <summary>
/// Constructs a LockingLoadCommittedType builder from an existing node
/// </summary>
/// <param name="origin">node instance to build from</param>

public Builder(TdLockingLoadCommittedType origin = null) : base(origin) { }

public override int TypeId {
get {
return TdConstants.LockingLoadCommittedType;
}
}

/// <summary>
/// Creates and returns a LockingLoadCommittedType instance with the attributes specified 
/// on this builder
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
protected override TdLockingLoadCommittedType BuildImpl() {
if (Origin != null) {
return Origin.Copy(this.CopyTrackerToken);
}
try {
return TdEmit.Instance.LockingLoadCommittedType(Comments);
}
catch (ArgumentNullException e) {
throw GetMissingMemberException(e);
}
}
}

#region TreeCopy Methods

/// <summary>
/// Creates a deep copy of this tree
/// </summary>
[ExcludeFromCodeCoverage]
public TdLockingLoadCommittedType Copy(ICopyTrackerTokenSource trackerTokenSource=null) {
TdLockingLoadCommittedType copy = TdEmit.Instance.CreateLockingLoadCommittedType(Load,Committed);
TrackCopy(copy, trackerTokenSource);
return copy;
}

[ExcludeFromCodeCoverage]
protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
return TdEmit.Instance.CreateLockingLoadCommittedType(ctx.Apply<TdKeyword>(Load),ctx.Apply<SqlKeyword>(Committed));
}

#endregion
}
}

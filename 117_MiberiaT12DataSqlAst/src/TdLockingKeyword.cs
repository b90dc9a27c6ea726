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
public class TdLockingKeyword : TdLockOrLocking {

public TdKeyword Locking { 
get { return base.Keyword ; }
}

public const string NodeName = "LockingKeyword";

private const long uniqueKey = 639276723624119326L;

/// <summary>
/// NodeFactory for LockingKeyword's
/// </summary>
[ExcludeFromCodeCoverage]
private class NodeFactory : Zenletia.Common.AST.Factory<TdLockingKeyword, 
Builder> {

protected override TdLockingKeyword CreateErrorNode(ref LocationInfo 
location) {
return new TdLockingKeyword(ref location);
}

protected override TdLockingKeyword CreateErrorNode(Sequence<PlainAtom> 
text) {
return new TdLockingKeyword(text);
}

[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", 
MessageId = "0")]
public override Builder CreateBuilder(TdLockingKeyword node) {
return new Builder(node);
}
}

/// <summary>
/// NodeFactory singleton member for LockingKeyword's
/// </summary>
private static NodeFactory factory;

/// <summary>
/// Constructor for <see cref="TdLockingKeyword"/>, should not be public
/// </summary>
/// <remarks>
/// Class property initialization is invoked otherwise
/// </remarks>
[ExcludeFromCodeCoverage]
internal TdLockingKeyword(TdKeyword keyword) : this(MemberValidation(keyword) ? 
keyword : null , 0)
{
}

/// <summary>
/// No hacer público
/// </summary>
[ExcludeFromCodeCoverage]
private static bool MemberValidation(TdKeyword keyword)
{
string argumentName = 
(keyword == null) ? "Keyword" :
null;

if (argumentName != null)
{
throw new ArgumentNullException(argumentName, "TdLockingKeyword" + " must not contain null members.");
}

return true;
}

/// <summary>
/// Constructor for the LockingKeyword node that avoids modifying set-once properties
/// </summary>
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
[ExcludeFromCodeCoverage]
protected TdLockingKeyword(TdKeyword keyword,int __filler) : base(keyword,0) {
}

[ExcludeFromCodeCoverage]
internal TdLockingKeyword(TdKeyword keyword,ref LocationInfo locationInfo) : this(
    ref locationInfo,
    MemberValidation(keyword) ? keyword : null ) {
}

[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
[SuppressMessage("Artinsoft.Minercasts", "R0002")]
[ExcludeFromCodeCoverage]
protected TdLockingKeyword(ref LocationInfo locationInfo,TdKeyword keyword) 
: base(ref locationInfo,keyword){
}

/// <summary>
/// Constructor for the LockingKeyword node (Error cases)
/// </summary>
[SuppressMessage("Minercast", "RR1001")]
[ExcludeFromCodeCoverage]
protected TdLockingKeyword(ref LocationInfo locationInfo, bool isError) : 
base(ref locationInfo, isError) {
}

/// <summary>
/// Constructor for the LockingKeyword node (Error cases)
/// </summary>
[ExcludeFromCodeCoverage]
protected internal TdLockingKeyword(Sequence<PlainAtom> text) : base(text) {
}

/// <summary>
/// Constructor for the LockingKeyword node (Error cases)
/// </summary>
[SuppressMessage("Minercast", "RR1001")]
[ExcludeFromCodeCoverage]
protected internal TdLockingKeyword(ref LocationInfo locationInfo) : base(
    ref locationInfo,
    true) {
}

/// <summary>
/// Constructor for the LockingKeyword node (Error cases)
/// </summary>
[ExcludeFromCodeCoverage]
protected TdLockingKeyword(PlainAtom node) : base(node) {
}

[ExcludeFromCodeCoverage]
protected override int AstType {
get { return TdConstants.LockingKeyword; }
}

[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot) {
switch (index) {
case 0:
return slot.Fill(Keyword);
default:
throw new ArgumentException("Index out of bounds");
}
}

[ExcludeFromCodeCoverage]
protected override int SlotCount {
get { return 1; }
}

/// <summary>
/// LockingKeyword's factory
/// </summary>
[ExcludeFromCodeCoverage]
public static Zenletia.Common.AST.Factory<TdLockingKeyword, Builder> 
Factory {
get { return factory ?? (factory = new NodeFactory()); }
}

/// <summary>
/// Serializer for LockingKeyword's
/// </summary>
[ExcludeFromCodeCoverage]
[SuppressMessage("Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
[Export(typeof(ISerializerDelegate))]
internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<
TdLockingKeyword> {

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
protected override void WriteChildren(TdLockingKeyword node, SerializerContext 
ctx) { 

ctx.Write(node.Keyword); 
}

/// <summary>
/// Materialization of a new node from serialized data
/// </summary>
/// <param name="ctx">Deserializer context</param>
protected override TdLockingKeyword CreateObject(SerializerContext ctx) {
return new TdLockingKeyword((TdKeyword)ctx.Read() , 0);
}

}

/// <summary>
/// LockingKeyword's builder class
/// </summary>
[ExcludeFromCodeCoverage]
public class Builder : Zenletia.Common.AST.CompoundBuilder<TdLockingKeyword> {

/// <summary>
/// Constructs a LockingKeyword builder from an existing node
/// </summary>
/// <param name="origin">node instance to build from</param>

public Builder(TdLockingKeyword origin = null) : base(origin) { }

public override int TypeId {
get {
return TdConstants.LockingKeyword;
}
}

/// <summary>
/// Creates and returns a LockingKeyword instance with the attributes specified on this 
/// builder
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
protected override TdLockingKeyword BuildImpl() {
if (Origin != null) {
return Origin.Copy(this.CopyTrackerToken);
}
try {
return TdEmit.Instance.LockingKeyword(Comments);
}
catch (ArgumentNullException e) {
throw GetMissingMemberException(e);
}
}
}

#region TreeCopy Methods

[ExcludeFromCodeCoverage]
protected override TdLockOrLocking CopyLockOrLocking(ICopyTrackerTokenSource 
trackerTokenSource) {
return Copy(trackerTokenSource);
}

/// <summary>
/// Creates a deep copy of this tree
/// </summary>
[ExcludeFromCodeCoverage]
public TdLockingKeyword Copy(ICopyTrackerTokenSource trackerTokenSource=null) {
TdLockingKeyword copy = TdEmit.Instance.CreateLockingKeyword(Keyword);
TrackCopy(copy, trackerTokenSource);
return copy;
}

[ExcludeFromCodeCoverage]
protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
return TdEmit.Instance.CreateLockingKeyword(ctx.Apply<TdKeyword>(Keyword));
}

#endregion
}
}

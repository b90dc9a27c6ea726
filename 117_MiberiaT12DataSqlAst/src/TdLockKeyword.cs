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
public class TdLockKeyword : TdLockOrLocking {

public TdKeyword Lock { 
get { return base.Keyword ; }
}

public const string NodeName = "LockKeyword";

private const long uniqueKey = 639276723624118433L;

/// <summary>
/// NodeFactory for LockKeyword's
/// </summary>
[ExcludeFromCodeCoverage]
private class NodeFactory : Zenletia.Common.AST.Factory<TdLockKeyword, Builder> {

protected override TdLockKeyword CreateErrorNode(ref LocationInfo location) {
return new TdLockKeyword(ref location);
}

protected override TdLockKeyword CreateErrorNode(Sequence<PlainAtom> text) {
return new TdLockKeyword(text);
}

[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", 
MessageId = "0")]
public override Builder CreateBuilder(TdLockKeyword node) {
return new Builder(node);
}
}

/// <summary>
/// NodeFactory singleton member for LockKeyword's
/// </summary>
private static NodeFactory factory;

/// <summary>
/// Constructor for <see cref="TdLockKeyword"/>, should not be public
/// </summary>
/// <remarks>
/// Class property initialization is invoked otherwise
/// </remarks>
[ExcludeFromCodeCoverage]
internal TdLockKeyword(TdKeyword keyword) : this(MemberValidation(keyword) ? keyword : 
null , 0)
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
throw new ArgumentNullException(argumentName, "TdLockKeyword" + " must not contain null members.");
}

return true;
}

/// <summary>
/// Constructor for the LockKeyword node that avoids modifying set-once properties
/// </summary>
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
[ExcludeFromCodeCoverage]
protected TdLockKeyword(TdKeyword keyword,int __filler) : base(keyword,0) {
}

[ExcludeFromCodeCoverage]
internal TdLockKeyword(TdKeyword keyword,ref LocationInfo locationInfo) : 
this(
    ref locationInfo,
    MemberValidation(keyword) ? keyword : null ) {
}

[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
[SuppressMessage("Artinsoft.Minercasts", "R0002")]
[ExcludeFromCodeCoverage]
protected TdLockKeyword(ref LocationInfo locationInfo,TdKeyword keyword) : 
base(ref locationInfo,keyword){
}

/// <summary>
/// Constructor for the LockKeyword node (Error cases)
/// </summary>
[SuppressMessage("Minercast", "RR1001")]
[ExcludeFromCodeCoverage]
protected TdLockKeyword(ref LocationInfo locationInfo, bool isError) : 
base(ref locationInfo, isError) {
}

/// <summary>
/// Constructor for the LockKeyword node (Error cases)
/// </summary>
[ExcludeFromCodeCoverage]
protected internal TdLockKeyword(Sequence<PlainAtom> text) : base(text) {
}

/// <summary>
/// Constructor for the LockKeyword node (Error cases)
/// </summary>
[SuppressMessage("Minercast", "RR1001")]
[ExcludeFromCodeCoverage]
protected internal TdLockKeyword(ref LocationInfo locationInfo) : base(
    ref locationInfo,
    true) {
}

/// <summary>
/// Constructor for the LockKeyword node (Error cases)
/// </summary>
[ExcludeFromCodeCoverage]
protected TdLockKeyword(PlainAtom node) : base(node) {
}

[ExcludeFromCodeCoverage]
protected override int AstType {
get { return TdConstants.LockKeyword; }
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
/// LockKeyword's factory
/// </summary>
[ExcludeFromCodeCoverage]
public static Zenletia.Common.AST.Factory<TdLockKeyword, Builder> Factory {
get { return factory ?? (factory = new NodeFactory()); }
}

/// <summary>
/// Serializer for LockKeyword's
/// </summary>
[ExcludeFromCodeCoverage]
[SuppressMessage("Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
[Export(typeof(ISerializerDelegate))]
internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<
TdLockKeyword> {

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
protected override void WriteChildren(TdLockKeyword node, SerializerContext 
ctx) { 

ctx.Write(node.Keyword); 
}

/// <summary>
/// Materialization of a new node from serialized data
/// </summary>
/// <param name="ctx">Deserializer context</param>
protected override TdLockKeyword CreateObject(SerializerContext ctx) {
return new TdLockKeyword((TdKeyword)ctx.Read() , 0);
}

}

/// <summary>
/// LockKeyword's builder class
/// </summary>
[ExcludeFromCodeCoverage]
public class Builder : Zenletia.Common.AST.CompoundBuilder<TdLockKeyword> {

/// <summary>
/// Constructs a LockKeyword builder from an existing node
/// </summary>
/// <param name="origin">node instance to build from</param>

public Builder(TdLockKeyword origin = null) : base(origin) { }

public override int TypeId {
get {
return TdConstants.LockKeyword;
}
}

/// <summary>
/// Creates and returns a LockKeyword instance with the attributes specified on this 
/// builder
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
protected override TdLockKeyword BuildImpl() {
if (Origin != null) {
return Origin.Copy(this.CopyTrackerToken);
}
try {
return TdEmit.Instance.LockKeyword(Comments);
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
public TdLockKeyword Copy(ICopyTrackerTokenSource trackerTokenSource=null) {
TdLockKeyword copy = TdEmit.Instance.CreateLockKeyword(Keyword);
TrackCopy(copy, trackerTokenSource);
return copy;
}

[ExcludeFromCodeCoverage]
protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
return TdEmit.Instance.CreateLockKeyword(ctx.Apply<TdKeyword>(Keyword));
}

#endregion
}
}

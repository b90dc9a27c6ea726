/*
 * Represents one operator step of a Scala infix type: an identifier paired with the compound type
 * to its right. Construction rejects null for either member. The Builder sets the identifier
 * directly and reaches the compound type through a member slot that can hold a node or a nested
 * builder. It then builds either by copying its origin or by emitting a new node through SclEmit.
 * The Serializer writes Id and then CompoundType, and reads them back in that order.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
public class SclIdCompoundType : SclCompound
{
public readonly SclIdent Id;
public readonly SclCompoundType CompoundType;
///<summary>
/// Name of the AST node for SclIdCompoundType.
///</summary>
public const string NodeName = "IdCompoundType";
/// <summary>
/// MemberValidation runs first and either throws or yields true, so id reaches the chained
/// constructor unchanged.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]internal SclIdCompoundType(SclIdent id, SclCompoundType compoundType) : 
this(MemberValidation(id, compoundType) ? id : null, compoundType, 0)
{
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]private static bool MemberValidation(SclIdent id, SclCompoundType compoundType)
{
string __Null_Argument_Member__;
// Id is checked before CompoundType, so Id is the member named when both are null.
__Null_Argument_Member__ = ((id == null) ? "Id" : ((compoundType == null) ? "CompoundType" : null));
if (__Null_Argument_Member__ != null)
{
throw new global::System.ArgumentNullException(__Null_Argument_Member__,"SclIdCompoundType must not contain null members.");
}
return true;
}

/// <summary>
/// Skips validation; the serializer's CreateObject builds nodes through this overload.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected SclIdCompoundType(SclIdent id, SclCompoundType compoundType, int __filler) : 
base(0)
{
Id = id;
CompoundType = compoundType;
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]internal SclIdCompoundType(SclIdent id, SclCompoundType compoundType, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
this(ref locationInfo, MemberValidation(id, compoundType) ? id : null, compoundType)
{
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected SclIdCompoundType(ref Zenletia.Common.AST.LocationInfo locationInfo, SclIdent id, SclCompoundType compoundType) : 
base(ref locationInfo, false)
{
Id = id;
CompoundType = compoundType;
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected SclIdCompoundType(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
base(ref locationInfo, isError)
{
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected internal SclIdCompoundType(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
base(text)
{
}

/// <summary>
/// Error node: the base is told isError is true, and neither member is set.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected internal SclIdCompoundType(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
base(ref locationInfo, true)
{
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected SclIdCompoundType(Zenletia.Common.AST.PlainAtom node) : 
base(node)
{
}

///<inheritdoc/>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected override int AstType
{
get
{
return SclConstants.IdCompoundType;
}
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
{
switch (index)
{
// Id fills its slot as an atom and CompoundType as a compound. The two cases must match the count
// that SlotCount returns.
case 0:{ return slot.Fill((Zenletia.Common.AST.Atom)Id); }
case 1:{ return slot.Fill((Zenletia.Common.AST.ICompound)CompoundType); }
default:{ throw new global::System.ArgumentException("Index out of bounds"); }
}
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected override int SlotCount
{
get
{
return 2;
}
}
private static Zenletia.Common.AST.Factory<SclIdCompoundType, SclIdCompoundType.Builder> factory;

///<summary>
/// Factory to create SclIdCompoundType instances and builders.
///</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public static Zenletia.Common.AST.Factory<SclIdCompoundType, SclIdCompoundType.Builder> Factory
{
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
get
{
return factory ?? (factory = new Factory211());
}
}

private const long uniqueKey = 637643535326683441;
///<summary>
/// Creates a copy of the current SclIdCompoundType with
/// zero or more members replaced.
///</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]public SclIdCompoundType Copy(SclIdent id = null, SclCompoundType compoundType = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
{
SclIdCompoundType copy;
// A null argument keeps the current member, so Copy cannot clear either one. The explicit null
// test on id behaves the same as the ?? used for compoundType.
copy = SclEmit.Instance.CreateIdCompoundType(((id == null)) ? this.Id : id, compoundType ?? this.CompoundType);
TrackCopy(copy, trackerTokenSource);
return copy;
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
{
return SclEmit.Instance.CreateIdCompoundType(ctx.Apply<SclIdent>(this.Id), ctx.Apply<SclCompoundType>(this.CompoundType));
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
private class Factory211 : Zenletia.Common.AST.Factory<SclIdCompoundType, SclIdCompoundType.Builder>
{
protected override SclIdCompoundType CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
{
return new SclIdCompoundType(ref location);
}

protected override SclIdCompoundType CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
{
return new SclIdCompoundType(text);
}

public override SclIdCompoundType.Builder CreateBuilder(SclIdCompoundType node)
{
return new SclIdCompoundType.Builder(node);
}
}

///<summary>
/// Builder class for the SclIdCompoundType.
///</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class Builder : Zenletia.Common.AST.CompoundBuilder<SclIdCompoundType>
{
private SclIdent id;
/// <summary>
/// Holds either a finished compound type or a nested builder, and the accessors below reach the
/// field by reference.
/// </summary>
private Zenletia.Common.AST.BaseBuilder.Member<SclCompoundType> compoundType;
public Builder(SclIdCompoundType origin = null) : 
base(origin)
{
if (origin != null)
{
id = origin.Id;
// The origin's Id and CompoundType are both taken as plain values, so a builder made from an
// existing node starts fully populated.
compoundType.Value = origin.CompoundType;
}
}

public override int TypeId
{
get
{
return SclConstants.IdCompoundType;
}
}

public SclIdent Id
{
get
{
return id;
}

set
{
// Null is accepted only when the builder has an origin, because BuildImpl then goes through Copy,
// which falls back to the origin's Id for a null id.
if (((object)this.Origin == null) && ((object)value == null))
{
throw new global::System.ArgumentNullException("value", "Id value can't be null.");
}
id = value;
SetModified();
}
}

public SclCompoundType CompoundType
{
get
{
return compoundType.Value;
}

set
{
// Unlike Id, CompoundType rejects null even when an origin exists.
compoundType.SetValue(value ?? throw new global::System.ArgumentNullException("value", "CompoundType value can't be null."), this);
}
}

public TBuilder GetCompoundTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclCompoundType where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
{
// The member is passed by reference, so GetBuilder works on this builder's own field and not on a
// copy.
return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclCompoundType, TNode, TBuilder>(factory, ref compoundType);
}

public void SetCompoundTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclCompoundType
{
compoundType.SetBuilder(builder, this);
}

public Zenletia.Common.AST.MemberProxy<SclCompoundType> GetCompoundTypeSlot()
{
// The static lambda returns a reference to the field, so the proxy reads and writes the member in
// place.
return CreateMemberProxy<SclIdCompoundType.Builder, SclCompoundType>(this, static (builder) => ref builder.compoundType);
}

protected override SclIdCompoundType BuildImpl()
{
if ((object)this.Origin != null)
{
// With an origin, a null id leaves the origin's Id in place through Copy.
return this.Origin.Copy(id, compoundType.GetValue(), CopyTrackerToken);
}
try
{
// Without an origin, an ArgumentNullException raised by SclEmit is rethrown as the missing-member
// exception.
return SclEmit.Instance.IdCompoundType(id, compoundType.GetValue());
}
catch (global::System.ArgumentNullException exp)
{
throw GetMissingMemberException(exp);
}
}
}
[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))][System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclIdCompoundType>
{
public override long Key
{
get
{
return uniqueKey;
}
}

protected override void WriteChildren(SclIdCompoundType node, Zenletia.Common.Serialization.SerializerContext ctx)
{
// The write order must match the read order in CreateObject.
ctx.Write(node.Id);
ctx.Write(node.CompoundType);
}

protected override SclIdCompoundType CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
{
// Reads happen left to right in write order and go to the non-validating constructor.
return new SclIdCompoundType((SclIdent)ctx.Read(), (SclCompoundType)ctx.Read(), 0);
}
}
}
}

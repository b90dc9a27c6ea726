/*
 * Represents a Scala infix type such as `Int Either String`: a leading compound type followed by a
 * sequence of operator/operand pairs, each an SclIdCompoundType. For that example, CompoundType
 * holds Int and IdCompoundType holds one pair, Either with String. The node is immutable, so
 * changes go through Copy, Replace or the Builder. The Builder keeps the leading type in a member
 * slot, and the pairs as a sequence or a sequence builder. The Serializer writes the leading type
 * and then the pair sequence, and reads them back in that order, while GetName reports only the
 * leading type's name.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
public class SclInfixType : SclCompound
{
public readonly SclCompoundType CompoundType;
public readonly Zenletia.Common.AST.Sequence<SclIdCompoundType> IdCompoundType;
///<summary>
/// Name of the AST node for SclInfixType.
///</summary>
public const string NodeName = "InfixType";
/// <summary>
/// Validation runs in the initializer and either throws or returns true, so compoundType passes
/// through unchanged.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]internal SclInfixType(SclCompoundType compoundType, Zenletia.Common.AST.Sequence<SclIdCompoundType> idCompoundType) : 
this(MemberValidation(compoundType, idCompoundType) ? compoundType : null, idCompoundType, 0)
{
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]private static bool MemberValidation(SclCompoundType compoundType, Zenletia.Common.AST.Sequence<SclIdCompoundType> idCompoundType)
{
string __Null_Argument_Member__;
// CompoundType is checked first. An empty pair sequence passes; only a null sequence is rejected.
__Null_Argument_Member__ = ((compoundType == null) ? "CompoundType" : ((idCompoundType == null) ? "IdCompoundType" : null));
if (__Null_Argument_Member__ != null)
{
throw new global::System.ArgumentNullException(__Null_Argument_Member__,"SclInfixType must not contain null members.");
}
return true;
}

/// <summary>
/// Non-validating overload, distinguished by the int argument; CreateObject uses it after reading
/// both members.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected SclInfixType(SclCompoundType compoundType, Zenletia.Common.AST.Sequence<SclIdCompoundType> idCompoundType, int __filler) : 
base(0)
{
CompoundType = compoundType;
IdCompoundType = idCompoundType;
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]internal SclInfixType(SclCompoundType compoundType, Zenletia.Common.AST.Sequence<SclIdCompoundType> idCompoundType, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
this(ref locationInfo, MemberValidation(compoundType, idCompoundType) ? compoundType : null, idCompoundType)
{
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected SclInfixType(ref Zenletia.Common.AST.LocationInfo locationInfo, SclCompoundType compoundType, Zenletia.Common.AST.Sequence<SclIdCompoundType> idCompoundType) : 
base(ref locationInfo, false)
{
CompoundType = compoundType;
IdCompoundType = idCompoundType;
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected SclInfixType(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
base(ref locationInfo, isError)
{
}

/// <summary>
/// Error node built from raw text atoms for the factory; neither member is set.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected internal SclInfixType(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
base(text)
{
}

/// <summary>
/// Error node: the base receives isError true, and both members stay null.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected internal SclInfixType(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
base(ref locationInfo, true)
{
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected SclInfixType(Zenletia.Common.AST.PlainAtom node) : 
base(node)
{
}

///<inheritdoc/>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected override int AstType
{
get
{
return SclConstants.InfixType;
}
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
{
switch (index)
{
// Slot 0 is the leading type and slot 1 the pairs, which fill through the sequence's own Fill.
// SlotCount must stay in step with these two cases.
case 0:{ return slot.Fill((Zenletia.Common.AST.ICompound)CompoundType); }
case 1:{ return IdCompoundType.Fill(ref slot); }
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
private static Zenletia.Common.AST.Factory<SclInfixType, SclInfixType.Builder> factory;

///<summary>
/// Factory to create SclInfixType instances and builders.
///</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public static Zenletia.Common.AST.Factory<SclInfixType, SclInfixType.Builder> Factory
{
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
get
{
return factory ?? (factory = new Factory212());
}
}

private const long uniqueKey = 637643535326693441;
/// <summary>
/// Gets the text representation of the compound’s name.
/// </summary>
/// <returns>The name of the compound.</returns>
public override string GetName()
{
// The name comes only from the leading operand, and the pairs are not consulted; for `Int Either
// String`, it is the name of the Int compound type.
return CompoundType.GetName();
}

///<summary>
/// Creates a copy of the current SclInfixType with
/// zero or more members replaced.
///</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]public SclInfixType Copy(SclCompoundType compoundType = null, Zenletia.Common.AST.Sequence<SclIdCompoundType> idCompoundType = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
{
SclInfixType copy;
// Null arguments keep the current members, so passing null cannot clear the pair sequence; to drop
// the pairs, pass an empty sequence.
copy = SclEmit.Instance.CreateInfixType(compoundType ?? this.CompoundType, idCompoundType ?? this.IdCompoundType);
TrackCopy(copy, trackerTokenSource);
return copy;
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
{
// Both members go through the replacer context: the leading type as a single node and the pairs as
// a sequence of SclIdCompoundType.
return SclEmit.Instance.CreateInfixType(ctx.Apply<SclCompoundType>(this.CompoundType), ctx.Apply<SclIdCompoundType>(this.IdCompoundType));
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
private class Factory212 : Zenletia.Common.AST.Factory<SclInfixType, SclInfixType.Builder>
{
protected override SclInfixType CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
{
return new SclInfixType(ref location);
}

protected override SclInfixType CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
{
return new SclInfixType(text);
}

public override SclInfixType.Builder CreateBuilder(SclInfixType node)
{
return new SclInfixType.Builder(node);
}
}

///<summary>
/// Builder class for the SclInfixType.
///</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class Builder : Zenletia.Common.AST.CompoundBuilder<SclInfixType>
{
/// <summary>
/// The leading type may be held as a node or as a nested builder.
/// </summary>
private Zenletia.Common.AST.BaseBuilder.Member<SclCompoundType> compoundType;
/// <summary>
/// The pairs live in this sequence field until IdCompoundTypeBuilder is first read. From then on,
/// that builder's output takes precedence in BuildImpl.
/// </summary>
private Zenletia.Common.AST.Sequence<SclIdCompoundType> idCompoundType;
private Zenletia.Common.AST.SequenceBuilder<SclIdCompoundType> idCompoundTypeBuilder;
public Builder(SclInfixType origin = null) : 
base(origin)
{
if (origin != null)
{
// Both members are taken from the origin, so a builder made from an existing node starts with its
// leading type and pairs.
compoundType.Value = origin.CompoundType;
idCompoundType = origin.IdCompoundType;
}
}

public override int TypeId
{
get
{
return SclConstants.InfixType;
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
// Null is rejected here even when an origin exists.
compoundType.SetValue(value ?? throw new global::System.ArgumentNullException("value", "CompoundType value can't be null."), this);
}
}

public TBuilder GetCompoundTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclCompoundType where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
{
// The member goes by reference, so the nested builder is stored in this builder's own field.
return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclCompoundType, TNode, TBuilder>(factory, ref compoundType);
}

public void SetCompoundTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclCompoundType
{
compoundType.SetBuilder(builder, this);
}

public Zenletia.Common.AST.MemberProxy<SclCompoundType> GetCompoundTypeSlot()
{
// The static lambda returns the field by reference, so the proxy works on this builder's member in
// place.
return CreateMemberProxy<SclInfixType.Builder, SclCompoundType>(this, static (builder) => ref builder.compoundType);
}

public Zenletia.Common.AST.SequenceBuilder<SclIdCompoundType> IdCompoundTypeBuilder
{
get
{
// Created on first read from the current sequence, and cached until IdCompoundType is assigned.
return idCompoundTypeBuilder ?? (idCompoundTypeBuilder = CreateSequenceBuilder<SclIdCompoundType>(idCompoundType));
}
}

public Zenletia.Common.AST.Sequence<SclIdCompoundType> IdCompoundType
{
get
{
return idCompoundType;
}

set
{
// Assigning a sequence drops the sequence builder, so the assigned value is the one BuildImpl
// uses.
idCompoundType = value;
SetModified();
idCompoundTypeBuilder = null;
}
}

protected override SclInfixType BuildImpl()
{
if ((object)this.Origin != null)
{
// With an origin, the node is built through Copy, which keeps the origin's member wherever the
// value passed is null.
return this.Origin.Copy(compoundType.GetValue(), idCompoundTypeBuilder?.Build() ?? this.idCompoundType, CopyTrackerToken);
}
try
{
// Without an origin, SclEmit.InfixType builds the node, and an ArgumentNullException from it is
// rethrown as the missing-member exception.
return SclEmit.Instance.InfixType(compoundType.GetValue(), idCompoundTypeBuilder?.Build() ?? this.idCompoundType);
}
catch (global::System.ArgumentNullException exp)
{
throw GetMissingMemberException(exp);
}
}
}
[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))][System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclInfixType>
{
public override long Key
{
get
{
return uniqueKey;
}
}

protected override void WriteChildren(SclInfixType node, Zenletia.Common.Serialization.SerializerContext ctx)
{
// The write order must match the read order in CreateObject.
ctx.Write(node.CompoundType);
Zenletia.Common.AST.SequenceExt.Serialize(node.IdCompoundType, ctx);
}

protected override SclInfixType CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
{
// Reads happen left to right in write order: the leading type first, then the pair sequence.
return new SclInfixType((SclCompoundType)ctx.Read(), Zenletia.Common.AST.Sequence<SclIdCompoundType>.Read(ctx), 0);
}
}
}
}

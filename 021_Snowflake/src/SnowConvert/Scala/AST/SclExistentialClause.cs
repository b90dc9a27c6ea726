/*
 * Represents a Scala existential clause, the `forSome { ... }` part of a type, as an immutable
 * node. The node holds the keyword, both braces and a semicolon-separated sequence of
 * declarations. Nodes come from the validating internal constructors, from SclEmit via Copy and
 * Replace, from the nested Builder, or from the Serializer. The Serializer writes the children in
 * slot order and reads them back into the non-validating constructor. The factory supplies error
 * nodes and builders, while GetSlot and SlotCount expose the four members in source order:
 * keyword, open brace, declarations, close brace.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
public class SclExistentialClause : SclCompound
{
public readonly SclKeyword ForSome;
public readonly SclPunctuator Lbrace;
public readonly Zenletia.Common.AST.Sequence<SclExistentialDcl, SclSemi> ExistentialDcl;
public readonly SclPunctuator Rbrace;
///<summary>
/// Name of the AST node for SclExistentialClause.
///</summary>
public const string NodeName = "ExistentialClause";
/// <summary>
/// Validation runs inside the constructor initializer, before any base constructor.
/// MemberValidation either throws or returns true, so the conditional always passes forSome through
/// unchanged.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]internal SclExistentialClause(SclKeyword forSome, SclPunctuator lbrace, Zenletia.Common.AST.Sequence<SclExistentialDcl, SclSemi> existentialDcl, SclPunctuator rbrace) : 
this(MemberValidation(forSome, lbrace, existentialDcl, rbrace) ? forSome : null, lbrace, existentialDcl, rbrace, 0)
{
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]private static bool MemberValidation(SclKeyword forSome, SclPunctuator lbrace, Zenletia.Common.AST.Sequence<SclExistentialDcl, SclSemi> existentialDcl, SclPunctuator rbrace)
{
string __Null_Argument_Member__;
// The first null member in declaration order is the one reported; if both forSome and rbrace are
// null, the exception names only ForSome.
__Null_Argument_Member__ = ((forSome == null) ? "ForSome" : ((lbrace == null) ? "Lbrace" : ((existentialDcl == null) ? "ExistentialDcl" : ((rbrace == null) ? "Rbrace" : null))));
if (__Null_Argument_Member__ != null)
{
throw new global::System.ArgumentNullException(__Null_Argument_Member__,"SclExistentialClause must not contain null members.");
}
return true;
}

/// <summary>
/// This overload does no null checks. The int argument only separates it from the internal overload
/// with the same member types, and CreateObject relies on it to rebuild nodes from a stream.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected SclExistentialClause(SclKeyword forSome, SclPunctuator lbrace, Zenletia.Common.AST.Sequence<SclExistentialDcl, SclSemi> existentialDcl, SclPunctuator rbrace, int __filler) : 
base(0)
{
ForSome = forSome;
Lbrace = lbrace;
ExistentialDcl = existentialDcl;
Rbrace = rbrace;
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]internal SclExistentialClause(SclKeyword forSome, SclPunctuator lbrace, Zenletia.Common.AST.Sequence<SclExistentialDcl, SclSemi> existentialDcl, SclPunctuator rbrace, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
this(ref locationInfo, MemberValidation(forSome, lbrace, existentialDcl, rbrace) ? forSome : null, lbrace, existentialDcl, rbrace)
{
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected SclExistentialClause(ref Zenletia.Common.AST.LocationInfo locationInfo, SclKeyword forSome, SclPunctuator lbrace, Zenletia.Common.AST.Sequence<SclExistentialDcl, SclSemi> existentialDcl, SclPunctuator rbrace) : 
base(ref locationInfo, false)
{
ForSome = forSome;
Lbrace = lbrace;
ExistentialDcl = existentialDcl;
Rbrace = rbrace;
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected SclExistentialClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
base(ref locationInfo, isError)
{
}

/// <summary>
/// Error node built from raw text atoms, as the factory's text overload of CreateErrorNode does; no
/// member field is set.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected internal SclExistentialClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
base(text)
{
}

/// <summary>
/// Error node: the base receives isError true and every member field stays null.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected internal SclExistentialClause(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
base(ref locationInfo, true)
{
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected SclExistentialClause(Zenletia.Common.AST.PlainAtom node) : 
base(node)
{
}

///<inheritdoc/>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected override int AstType
{
get
{
return SclConstants.ExistentialClause;
}
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
{
switch (index)
{
// Index order must stay in step with SlotCount and with the serializer's write order. The
// declaration sequence fills the slot through its own Fill instead of being cast to an atom.
case 0:{ return slot.Fill((Zenletia.Common.AST.Atom)ForSome); }
case 1:{ return slot.Fill((Zenletia.Common.AST.Atom)Lbrace); }
case 2:{ return ExistentialDcl.Fill(ref slot); }
case 3:{ return slot.Fill((Zenletia.Common.AST.Atom)Rbrace); }
default:{ throw new global::System.ArgumentException("Index out of bounds"); }
}
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected override int SlotCount
{
get
{
return 4;
}
}
private static Zenletia.Common.AST.Factory<SclExistentialClause, SclExistentialClause.Builder> factory;

///<summary>
/// Factory to create SclExistentialClause instances and builders.
///</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public static Zenletia.Common.AST.Factory<SclExistentialClause, SclExistentialClause.Builder> Factory
{
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
get
{
// Created on first access and cached in the static field for later calls.
return factory ?? (factory = new Factory210());
}
}

private const long uniqueKey = 637665369315844764;
///<summary>
/// Creates a copy of the current SclExistentialClause with
/// zero or more members replaced.
///</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]public SclExistentialClause Copy(Zenletia.Common.AST.Sequence<SclExistentialDcl, SclSemi> existentialDcl = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
{
SclExistentialClause copy;
// Only the declarations can be replaced, and the keyword and braces always come from this node. A
// null argument keeps the current sequence, so an empty sequence has to be passed to drop every
// declaration.
copy = SclEmit.Instance.CreateExistentialClause(this.ForSome, this.Lbrace, existentialDcl ?? this.ExistentialDcl, this.Rbrace);
TrackCopy(copy, trackerTokenSource);
return copy;
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
{
// Each member is passed through the replacer context, and a new node is emitted from the results.
return SclEmit.Instance.CreateExistentialClause(ctx.Apply<SclKeyword>(this.ForSome), ctx.Apply<SclPunctuator>(this.Lbrace), ctx.Apply<SclExistentialDcl, SclSemi>(this.ExistentialDcl), ctx.Apply<SclPunctuator>(this.Rbrace));
}

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
private class Factory210 : Zenletia.Common.AST.Factory<SclExistentialClause, SclExistentialClause.Builder>
{
protected override SclExistentialClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
{
return new SclExistentialClause(ref location);
}

protected override SclExistentialClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
{
return new SclExistentialClause(text);
}

public override SclExistentialClause.Builder CreateBuilder(SclExistentialClause node)
{
return new SclExistentialClause.Builder(node);
}
}

///<summary>
/// Builder class for the SclExistentialClause.
///</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class Builder : Zenletia.Common.AST.CompoundBuilder<SclExistentialClause>
{
/// <summary>
/// The builder keeps either this plain sequence or, once ExistentialDclBuilder has been read, a
/// sequence builder whose output BuildImpl takes over the field.
/// </summary>
private Zenletia.Common.AST.Sequence<SclExistentialDcl, SclSemi> existentialDcl;
private Zenletia.Common.AST.SequenceBuilder<SclExistentialDcl, SclSemi> existentialDclBuilder;
public Builder(SclExistentialClause origin = null) : 
base(origin)
{
if (origin != null)
{
// Only the declarations are taken from the origin; its keyword and braces reach the result later
// through Copy in BuildImpl.
existentialDcl = origin.ExistentialDcl;
}
}

public override int TypeId
{
get
{
return SclConstants.ExistentialClause;
}
}

public Zenletia.Common.AST.SequenceBuilder<SclExistentialDcl, SclSemi> ExistentialDclBuilder
{
get
{
// Created on first read from the current sequence, so edits made through it start from that value.
return existentialDclBuilder ?? (existentialDclBuilder = CreateSequenceBuilder<SclExistentialDcl, SclSemi>(existentialDcl));
}
}

public Zenletia.Common.AST.Sequence<SclExistentialDcl, SclSemi> ExistentialDcl
{
get
{
return existentialDcl;
}

set
{
// Assigning a sequence discards any sequence builder, so edits made through an earlier
// ExistentialDclBuilder cannot override the value set here.
existentialDcl = value;
SetModified();
existentialDclBuilder = null;
}
}

protected override SclExistentialClause BuildImpl()
{
if ((object)this.Origin != null)
{
// With an origin, the origin is copied, keeping its keyword and braces.
return this.Origin.Copy(existentialDclBuilder?.Build() ?? this.existentialDcl, CopyTrackerToken);
}
try
{
// Without an origin, only the declarations and the collected comments are handed to SclEmit. An
// ArgumentNullException from that call is rethrown as the exception from
// GetMissingMemberException.
return SclEmit.Instance.ExistentialClause(existentialDclBuilder?.Build() ?? this.existentialDcl, this.Comments);
}
catch (global::System.ArgumentNullException exp)
{
throw GetMissingMemberException(exp);
}
}
}
[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))][System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclExistentialClause>
{
public override long Key
{
get
{
return uniqueKey;
}
}

protected override void WriteChildren(SclExistentialClause node, Zenletia.Common.Serialization.SerializerContext ctx)
{
// The write order here is the read order in CreateObject, and changing one without the other
// misaligns the stream.
ctx.Write(node.ForSome);
ctx.Write(node.Lbrace);
Zenletia.Common.AST.SequenceExt.Serialize(node.ExistentialDcl, ctx);
ctx.Write(node.Rbrace);
}

protected override SclExistentialClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
{
// Arguments are evaluated left to right, so the three reads and the sequence read consume the
// stream in write order.
return new SclExistentialClause((SclKeyword)ctx.Read(), (SclPunctuator)ctx.Read(), Zenletia.Common.AST.Sequence<SclExistentialDcl, SclSemi>.Read(ctx), (SclPunctuator)ctx.Read(), 0);
}
}
}
}

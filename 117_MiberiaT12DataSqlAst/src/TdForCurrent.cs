/*
 * Represents the keyword pair For and Current as an immutable AST node, with the usual framework
 * around it: constructors with and without validation, two traversal slots, a lazily created
 * factory, copy and replace through TdEmit, a keyed serializer and a Builder. Unlike nodes with
 * replaceable children, Copy takes no member arguments and Builder has no member setters, so a
 * builder without an origin passes only its comments to TdEmit.ForCurrent.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
public class TdForCurrent : TdCompound
{
public readonly SqlKeyword For;
public readonly SqlKeyword Current;
public const string NodeName = "ForCurrent";
[ExcludeFromCodeCoverage]
internal TdForCurrent(SqlKeyword @for, SqlKeyword current) : 
this(MemberValidation(@for, current) ? @for : default(SqlKeyword), current, 0)
{
}

[ExcludeFromCodeCoverage]
private static bool MemberValidation(SqlKeyword @for, SqlKeyword current)
{
var name = @for == null ? "For" :
current == null ? "Current" :
default(string);
if (name != null) throw new ArgumentNullException(name, "TdForCurrent must not contain null members.");
return true;
}
/// <summary>
/// Skips validation; the serializer uses this constructor.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdForCurrent(SqlKeyword @for, SqlKeyword current, int __filler) : 
base(0)
{
For = @for;
Current = current;
}
[ExcludeFromCodeCoverage]
internal TdForCurrent(SqlKeyword @for, SqlKeyword current, ref LocationInfo locationInfo) : 
this(ref locationInfo, MemberValidation(@for, current) ? @for : default(SqlKeyword), current)
{
}

[ExcludeFromCodeCoverage]
protected TdForCurrent(ref LocationInfo locationInfo, SqlKeyword @for, SqlKeyword current) : 
base(ref locationInfo, false)
{
For = @for;
Current = current;
}
/// <summary>
/// This constructor and the ones after it build error nodes, which leave both keywords null.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdForCurrent(ref LocationInfo locationInfo, bool isError) : 
base(ref locationInfo, isError)
{
}

[ExcludeFromCodeCoverage]
protected internal TdForCurrent(Sequence<PlainAtom> text) : 
base(text)
{
}

[ExcludeFromCodeCoverage]
protected internal TdForCurrent(ref LocationInfo locationInfo) : 
base(ref locationInfo, true)
{
}
[ExcludeFromCodeCoverage]
protected TdForCurrent(PlainAtom node) : 
base(node)
{
}
[ExcludeFromCodeCoverage]
protected override int AstType
{ get { return TdConstants.ForCurrent; }}

/// <summary>
/// Slot 0 is For and slot 1 is Current; any other index throws.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
if (index == 0) return slot.Fill(For);
if (index == 1) return slot.Fill(Current);
throw new ArgumentException("Index out of bounds");
}
[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 2; }}

[ExcludeFromCodeCoverage]
private class NodeFactory : Factory<TdForCurrent, Builder>
{
protected override TdForCurrent CreateErrorNode(ref LocationInfo location)
{
return new TdForCurrent(ref location);
}
protected override TdForCurrent CreateErrorNode(Sequence<PlainAtom> text)
{
return new TdForCurrent(text);
}
public override Builder CreateBuilder(TdForCurrent node)
{
return new Builder(node);
}
}
/// <summary>
/// Created on the first read of Factory and cached after that.
/// </summary>
private static NodeFactory factory;
[ExcludeFromCodeCoverage]
public static Factory<TdForCurrent, Builder> Factory
{ get { return factory ?? (factory = new NodeFactory()); } }
/// <summary>
/// Rebuilds the node from the same two keywords and records the copy against the token source.
/// </summary>
[ExcludeFromCodeCoverage]
public TdForCurrent Copy(ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
{
var result = TdEmit.Instance.CreateForCurrent(For, Current);
TrackCopy(result, trackerTokenSource);
return result;
}


[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
// Each keyword is run through the context before a new node is emitted.
return TdEmit.Instance.CreateForCurrent(ctx.Apply(For), ctx.Apply(Current));
}
private const long uniqueKey = 639276723624047004L;


[ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]

internal class Serializer : CompoundSerializer<TdForCurrent>
{
public override long Key { get { return uniqueKey; } }
protected override void WriteChildren(TdForCurrent node, SerializerContext ctx)
{
ctx.Write(node.For);
ctx.Write(node.Current);
}

/// <summary>
/// Reads For and then Current, in the same order WriteChildren wrote them.
/// </summary>
protected override TdForCurrent CreateObject(SerializerContext ctx)
{
return new TdForCurrent((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(), 0);
}
}

[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<TdForCurrent>
{
public Builder(TdForCurrent origin = default(TdForCurrent)) : base(origin)
{
}

public override int TypeId { get { return TdConstants.ForCurrent; } }
/// <summary>
/// With an origin, returns a tracked copy of it. Otherwise only Comments reach TdEmit, and any
/// ArgumentNullException from TdEmit becomes the builder's missing-member exception.
/// </summary>
protected override TdForCurrent BuildImpl()
{
if (Origin != null)
{
return Origin.Copy(CopyTrackerToken);
}
else
{
try {
return TdEmit.Instance.ForCurrent(Comments);
}
catch (ArgumentNullException e) { throw GetMissingMemberException(e); }}
}
}
}
}

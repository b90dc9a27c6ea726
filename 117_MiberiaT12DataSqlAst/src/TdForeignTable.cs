/*
 * Represents the keyword pair Foreign and Table as an immutable AST node, with the usual framework
 * around it: constructors with and without validation, two traversal slots, a lazily created
 * factory, copy and replace through TdEmit, a keyed serializer and a Builder. Copy keeps both
 * keywords unchanged, and a builder without an origin passes only its comments to
 * TdEmit.ForeignTable.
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
public class TdForeignTable : TdCompound
{
public readonly SqlKeyword Foreign;
public readonly SqlKeyword Table;
public const string NodeName = "ForeignTable";
/// <summary>
/// Validation runs in the constructor chain, so a null keyword throws before any field is set;
/// Foreign is checked before Table, so if both are null the exception names "Foreign".
/// </summary>
[ExcludeFromCodeCoverage]
internal TdForeignTable(SqlKeyword foreign, SqlKeyword table) : 
this(MemberValidation(foreign, table) ? foreign : default(SqlKeyword), table, 0)
{
}

[ExcludeFromCodeCoverage]
private static bool MemberValidation(SqlKeyword foreign, SqlKeyword table)
{
var name = foreign == null ? "Foreign" :
table == null ? "Table" :
default(string);
if (name != null) throw new ArgumentNullException(name, "TdForeignTable must not contain null members.");
return true;
}
/// <summary>
/// Skips validation; the serializer uses this constructor.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdForeignTable(SqlKeyword foreign, SqlKeyword table, int __filler) : 
base(0)
{
Foreign = foreign;
Table = table;
}
[ExcludeFromCodeCoverage]
internal TdForeignTable(SqlKeyword foreign, SqlKeyword table, ref LocationInfo locationInfo) : 
this(ref locationInfo, MemberValidation(foreign, table) ? foreign : default(SqlKeyword), table)
{
}

[ExcludeFromCodeCoverage]
protected TdForeignTable(ref LocationInfo locationInfo, SqlKeyword foreign, SqlKeyword table) : 
base(ref locationInfo, false)
{
Foreign = foreign;
Table = table;
}
/// <summary>
/// This constructor and the ones after it build error nodes, which leave Foreign and Table null.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdForeignTable(ref LocationInfo locationInfo, bool isError) : 
base(ref locationInfo, isError)
{
}

[ExcludeFromCodeCoverage]
protected internal TdForeignTable(Sequence<PlainAtom> text) : 
base(text)
{
}

[ExcludeFromCodeCoverage]
protected internal TdForeignTable(ref LocationInfo locationInfo) : 
base(ref locationInfo, true)
{
}
[ExcludeFromCodeCoverage]
protected TdForeignTable(PlainAtom node) : 
base(node)
{
}
[ExcludeFromCodeCoverage]
protected override int AstType
{ get { return TdConstants.ForeignTable; }}

/// <summary>
/// Slot 0 is Foreign and slot 1 is Table; any other index throws, matching SlotCount of 2.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
if (index == 0) return slot.Fill(Foreign);
if (index == 1) return slot.Fill(Table);
throw new ArgumentException("Index out of bounds");
}
[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 2; }}

[ExcludeFromCodeCoverage]
private class NodeFactory : Factory<TdForeignTable, Builder>
{
protected override TdForeignTable CreateErrorNode(ref LocationInfo location)
{
return new TdForeignTable(ref location);
}
protected override TdForeignTable CreateErrorNode(Sequence<PlainAtom> text)
{
return new TdForeignTable(text);
}
public override Builder CreateBuilder(TdForeignTable node)
{
return new Builder(node);
}
}
/// <summary>
/// Created on the first read of Factory and reused after that.
/// </summary>
private static NodeFactory factory;
[ExcludeFromCodeCoverage]
public static Factory<TdForeignTable, Builder> Factory
{ get { return factory ?? (factory = new NodeFactory()); } }
/// <summary>
/// Builds a new node from the same keywords and passes it to TrackCopy with the token source.
/// </summary>
[ExcludeFromCodeCoverage]
public TdForeignTable Copy(ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
{
var result = TdEmit.Instance.CreateForeignTable(Foreign, Table);
TrackCopy(result, trackerTokenSource);
return result;
}


[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
// Each keyword is run through the context, and the results form a new node.
return TdEmit.Instance.CreateForeignTable(ctx.Apply(Foreign), ctx.Apply(Table));
}
private const long uniqueKey = 639276723624048035L;


[ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]

internal class Serializer : CompoundSerializer<TdForeignTable>
{
public override long Key { get { return uniqueKey; } }
protected override void WriteChildren(TdForeignTable node, SerializerContext ctx)
{
ctx.Write(node.Foreign);
ctx.Write(node.Table);
}

/// <summary>
/// Reads Foreign and then Table, matching the order WriteChildren used.
/// </summary>
protected override TdForeignTable CreateObject(SerializerContext ctx)
{
return new TdForeignTable((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(), 0);
}
}

[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<TdForeignTable>
{
public Builder(TdForeignTable origin = default(TdForeignTable)) : base(origin)
{
}

public override int TypeId { get { return TdConstants.ForeignTable; } }
/// <summary>
/// With an origin, returns a tracked copy of it. Otherwise only Comments are passed to TdEmit, and
/// an ArgumentNullException from TdEmit is rethrown as the builder's missing-member exception.
/// </summary>
protected override TdForeignTable BuildImpl()
{
if (Origin != null)
{
return Origin.Copy(CopyTrackerToken);
}
else
{
try {
return TdEmit.Instance.ForeignTable(Comments);
}
catch (ArgumentNullException e) { throw GetMissingMemberException(e); }}
}
}
}
}

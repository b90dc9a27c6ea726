/*
 * Represents a procedure body as a syntax tree node with exactly one child, a SqlStat held in
 * Statement. The internal constructors run MemberValidation inside their initializer, so a null
 * statement throws before the protected constructor stores anything. The protected constructors
 * skip that check and are used by deserialization and for error or raw-text nodes, which leave
 * Statement null. Copy and Replace rebuild the node through TdEmit. Serializer writes and reads
 * the single child in the same order. Builder collects a statement and produces a node either by
 * copying its Origin or by calling TdEmit.ProcedureBody.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
public class TdProcedureBody:Miberia.AnsiSql.AST.SqlRoutineBody,IT12DataAst,Zenletia.Common.AST.IAst,Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>,Zenletia.Common.AST.ILocatable
{
/// <summary>Node for "ProcedureBody"</summary>
public readonly Miberia.AnsiSql.AST.SqlStat Statement;

public const string NodeName = "ProcedureBody";


/// <summary>
/// The static constructor fills this from TdLanguageServices.InitToken, so TdLanguageServices is
/// touched before the first node exists; each instance constructor reads it into a discard.
/// </summary>
private static readonly Nil InitToken;

static TdProcedureBody()
{
InitToken = TdLanguageServices.InitToken;
}


/// <summary>
/// MemberValidation either throws or returns true, so the conditional always forwards the caller's
/// statement; the trailing 0 only selects the protected overload.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdProcedureBody(Miberia.AnsiSql.AST.SqlStat statement)
:this(MemberValidation(statement) ? statement : null, 0)
{}

[ExcludeFromCodeCoverage]
private static bool MemberValidation(Miberia.AnsiSql.AST.SqlStat statement)
{
// Holds the parameter name of the missing member, or null when the statement is present.
var __discard = statement == null ? "Statement" : null;

if (__discard != null) throw new ArgumentNullException(__discard, "TdProcedureBody must not contain null members.");

return true;
}

/// <summary>
/// Stores the statement without validation; Serializer.CreateObject relies on this overload to
/// rebuild nodes read back from a stream.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdProcedureBody(Miberia.AnsiSql.AST.SqlStat statement, int __filler)
:base(0)
{
var __dummy1 = InitToken;
Statement = statement;
}

[ExcludeFromCodeCoverage]
internal TdProcedureBody(Miberia.AnsiSql.AST.SqlStat statement, ref LocationInfo locationInfo)
:this(ref locationInfo, MemberValidation(statement) ? statement : null)
{}

[ExcludeFromCodeCoverage]
protected TdProcedureBody(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlStat statement)
:base(ref locationInfo, false)
{
var __dummy1 = InitToken;
Statement = statement;
}

[ExcludeFromCodeCoverage]
protected TdProcedureBody(ref LocationInfo locationInfo, bool isError)
:base(ref locationInfo, isError)
{
var __dummy1 = InitToken;
}

[ExcludeFromCodeCoverage]
protected internal TdProcedureBody(Sequence<PlainAtom> text)
:base(text)
{
var __dummy1 = InitToken;
}

/// <summary>
/// Error node built from a location alone; isError is forced true and Statement stays null.
/// </summary>
[ExcludeFromCodeCoverage]
protected internal TdProcedureBody(ref LocationInfo locationInfo)
:base(ref locationInfo, isError: true)
{
var __dummy1 = InitToken;
}

[ExcludeFromCodeCoverage]
protected TdProcedureBody(PlainAtom node)
:base(node)
{
var __dummy1 = InitToken;
}

[ExcludeFromCodeCoverage]
protected override int AstType => TdConstants.ProcedureBody;

/// <summary>
/// Index 0 is the only valid slot and maps to Statement, matching SlotCount of 1; any other index
/// throws ArgumentException.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
switch (index)
{
case 0: return slot.Fill(Statement);
default: throw new ArgumentException("Index out of bounds");
}
}

[ExcludeFromCodeCoverage]
protected override int SlotCount => 1;

/// <summary>
/// Created on first access to Factory and reused after that.
/// </summary>
private static NodeFactory factory;
[ExcludeFromCodeCoverage]
public static Factory<TdProcedureBody, Builder> Factory => factory ?? (factory = new NodeFactory());


/// <summary>
/// A null statement argument means "keep the current one", so a copy can never clear Statement;
/// TrackCopy then links the new node to this one through the optional token source.
/// </summary>
[ExcludeFromCodeCoverage]
public TdProcedureBody Copy(Miberia.AnsiSql.AST.SqlStat statement=default, ICopyTrackerTokenSource trackerTokenSource = null)
{
var newNode = TdEmit.Instance.CreateProcedureBody(statement ?? Statement);
TrackCopy(newNode, trackerTokenSource);
return newNode;
}


/// <summary>
/// Rebuilds the node from whatever the replacer context returns for its only child.
/// </summary>
[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
return TdEmit.Instance.CreateProcedureBody(ctx.Apply(Statement));
}

[ExcludeFromCodeCoverage]
public override LanguageServices Services => TdLanguageServices.Instance;

/// <summary>
/// Returned as the serializer Key; the Export attribute lets MEF discover the serializer for this
/// node type.
/// </summary>
private const long uniqueKey = 639276723624239268L;
[ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]
internal class Serializer:CompoundSerializer<TdProcedureBody>
{
public override long Key => TdProcedureBody.uniqueKey;

protected override void WriteChildren(TdProcedureBody node, SerializerContext ctx)
{
ctx.Write(node.Statement);
}

/// <summary>
/// Reads the child in the order WriteChildren wrote it and uses the non-validating constructor.
/// </summary>
protected override TdProcedureBody CreateObject(SerializerContext ctx)
{
return new TdProcedureBody((Miberia.AnsiSql.AST.SqlStat) ctx.Read(), 0);
}
}

[ExcludeFromCodeCoverage]
private class NodeFactory:Factory<TdProcedureBody, Builder>
{
protected override TdProcedureBody CreateErrorNode(ref LocationInfo location)
{
return new TdProcedureBody(ref location);
}

protected override TdProcedureBody CreateErrorNode(Sequence<PlainAtom> text)
{
return new TdProcedureBody(text);
}

public override Builder CreateBuilder(TdProcedureBody node)
{
return new Builder(node);
}
}

[ExcludeFromCodeCoverage]
public class Builder:CompoundBuilder<TdProcedureBody>
{
/// <summary>
/// With no origin the builder starts empty and Statement must be set before building.
/// </summary>
public Builder(TdProcedureBody origin = default)
:base(origin)
{
if (origin == null) return;
statement.Value = origin.Statement;
}

public override int TypeId => TdConstants.ProcedureBody;

private Member<Miberia.AnsiSql.AST.SqlStat> statement;
/// <summary>Property for "Statement"</summary>
public Miberia.AnsiSql.AST.SqlStat Statement
{
get => statement.Value;
set
{
// Nulls are rejected at assignment rather than at build time.
value = value ?? throw new ArgumentNullException(nameof(value), "Statement value can't be null.");
statement.SetValue(value, this);
}
}

public TBuilder GetStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:Miberia.AnsiSql.AST.SqlStat where TBuilder:BaseBuilder,IAstBuilder<TNode>
{
return GetBuilder<Miberia.AnsiSql.AST.SqlStat, TNode, TBuilder>(factory, ref statement);
}

public void SetStatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:Miberia.AnsiSql.AST.SqlStat
{
statement.SetBuilder(builder, this);
}

/// <summary>
/// Returns a ref to a builder's statement field, so the proxy from GetStatementSlot reads and
/// writes that field in place.
/// </summary>
private static MemberAccessor<Miberia.AnsiSql.AST.SqlStat, Builder> __cachedAccessor;

public MemberProxy<Miberia.AnsiSql.AST.SqlStat> GetStatementSlot()
{
// Caching accessor object avoiding allocation with each invocation.
var accessor = __cachedAccessor ?? (__cachedAccessor = new MemberAccessor<Miberia.AnsiSql.AST.SqlStat, Builder>(delegate (Builder builder) { return ref builder.statement; }));
return CreateMemberProxy(this, accessor);
}

/// <summary>
/// With an Origin, Copy falls back to the origin's statement if none was set. Without one, a
/// missing statement surfaces as ArgumentNullException from TdEmit and is rethrown as a
/// missing-member exception.
/// </summary>
protected override TdProcedureBody BuildImpl()
{
if (Origin != null)
{
return Origin.Copy(statement.GetValue(), CopyTrackerToken);
}
else
{
try
{
return TdEmit.Instance.ProcedureBody(
statement.GetValue());
}
catch(ArgumentNullException e){
throw GetMissingMemberException(e);
}
}
}
}
}
}

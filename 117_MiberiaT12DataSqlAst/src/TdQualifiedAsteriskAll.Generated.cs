/*
 * Represents a qualified asterisk followed by ".ALL" as a syntax tree node. It adds Dot and All to
 * the base SqlQualifiedAsterisk, which holds QualifiedAsterisk as a Choice between two
 * alternatives. Validating constructors check all three members before the protected constructors
 * pass the choice to the base and store Dot and All. GetSlot, Replace and the Serializer all treat
 * the members in one order: choice, Dot, All. The Builder edits only the choice, directly or
 * through a lazily created ChoiceBuilder, and builds by copying its Origin or by calling
 * TdEmit.QualifiedAsteriskAll.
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
/// <summary>
/// Tags the node with the "Query" category and the ".ALL" grammar element.
/// </summary>
[Category("Query", true)]
[GrammarElement(".ALL", true)]
public class TdQualifiedAsteriskAll:Miberia.AnsiSql.AST.SqlQualifiedAsterisk,IT12DataAst,Zenletia.Common.AST.IAst,Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>,Zenletia.Common.AST.ILocatable
{
/// <summary>Node for "Dot"</summary>
public readonly Miberia.AnsiSql.AST.SqlOperator Dot;

/// <summary>Node for "All"</summary>
public readonly Miberia.AnsiSql.AST.SqlKeyword All;

public const string NodeName = "QualifiedAsteriskAll";

private static readonly Nil InitToken;

static TdQualifiedAsteriskAll()
{
InitToken = TdLanguageServices.InitToken;
}

[ExcludeFromCodeCoverage]
private static bool MemberValidation(Choice<Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk, Miberia.AnsiSql.AST.SqlAllFieldsReference> qualifiedAsterisk, Miberia.AnsiSql.AST.SqlOperator dot, Miberia.AnsiSql.AST.SqlKeyword all)
{
// Checks in the order QualifiedAsterisk, Dot, All and names only the first missing one; with both
// Dot and All null, the exception names "Dot".
var __discard = qualifiedAsterisk.Value == null ? "QualifiedAsterisk" : dot == null ? "Dot" : all == null ? "All" : null;

if (__discard != null) throw new ArgumentNullException(__discard, "TdQualifiedAsteriskAll must not contain null members.");

return true;
}

/// <summary>
/// Validation runs in the initializer, so a null member throws before any field is stored; the
/// trailing 0 selects the non-validating overload.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdQualifiedAsteriskAll(Choice<Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk, Miberia.AnsiSql.AST.SqlAllFieldsReference> qualifiedAsterisk, Miberia.AnsiSql.AST.SqlOperator dot, Miberia.AnsiSql.AST.SqlKeyword all) : this(MemberValidation(qualifiedAsterisk, dot, all) ? qualifiedAsterisk : default, dot, all, 0) { }

[ExcludeFromCodeCoverage]
internal TdQualifiedAsteriskAll(Choice<Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk, Miberia.AnsiSql.AST.SqlAllFieldsReference> qualifiedAsterisk, Miberia.AnsiSql.AST.SqlOperator dot, Miberia.AnsiSql.AST.SqlKeyword all, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(qualifiedAsterisk, dot, all) ? qualifiedAsterisk : default, dot, all) { }

/// <summary>
/// The choice goes to the base constructor; only Dot and All are kept here. Deserialization uses
/// this overload, so it skips validation.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdQualifiedAsteriskAll(Choice<Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk, Miberia.AnsiSql.AST.SqlAllFieldsReference> qualifiedAsterisk, Miberia.AnsiSql.AST.SqlOperator dot, Miberia.AnsiSql.AST.SqlKeyword all, int __filler)
:base(qualifiedAsterisk, 0)
{
var __dummy1 = InitToken;
Dot = dot;
All = all;
}

[ExcludeFromCodeCoverage]
protected TdQualifiedAsteriskAll(ref LocationInfo locationInfo, Choice<Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk, Miberia.AnsiSql.AST.SqlAllFieldsReference> qualifiedAsterisk, Miberia.AnsiSql.AST.SqlOperator dot, Miberia.AnsiSql.AST.SqlKeyword all)
:base(ref locationInfo, qualifiedAsterisk)
{
var __dummy1 = InitToken;
Dot = dot;
All = all;
}

[ExcludeFromCodeCoverage]
protected TdQualifiedAsteriskAll(ref LocationInfo locationInfo, bool isError)
:base(ref locationInfo, isError)
{
var __dummy1 = InitToken;
}

[ExcludeFromCodeCoverage]
protected internal TdQualifiedAsteriskAll(Sequence<PlainAtom> text)
:base(text)
{
var __dummy1 = InitToken;
}

[ExcludeFromCodeCoverage]
protected internal TdQualifiedAsteriskAll(ref LocationInfo locationInfo)
:base(ref locationInfo, isError: true)
{
var __dummy1 = InitToken;
}

[ExcludeFromCodeCoverage]
protected TdQualifiedAsteriskAll(PlainAtom node)
:base(node)
{
var __dummy1 = InitToken;
}

[ExcludeFromCodeCoverage]
protected override int AstType => TdConstants.QualifiedAsteriskAll;

[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
switch (index)
{
// Slot 0 is filled by the choice itself, from whichever alternative it holds; slots 1 and 2 are
// Dot and All, which gives a SlotCount of 3.
case 0:
var alternative_d = QualifiedAsterisk;
return alternative_d.Fill(ref slot);
case 1: return slot.Fill(Dot);
case 2: return slot.Fill(All);
default: throw new ArgumentException("Index out of bounds");
}
}

[ExcludeFromCodeCoverage]
protected override int SlotCount => 3;

private static NodeFactory factory;
[ExcludeFromCodeCoverage]
public static Factory<TdQualifiedAsteriskAll, Builder> Factory => factory ?? (factory = new NodeFactory());


/// <summary>
/// A choice whose Kind is 0 counts as not supplied, so the node's own QualifiedAsterisk is kept;
/// Dot and All always come from this node.
/// </summary>
[ExcludeFromCodeCoverage]
public TdQualifiedAsteriskAll Copy(Choice<Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk, Miberia.AnsiSql.AST.SqlAllFieldsReference> qualifiedAsterisk=default, ICopyTrackerTokenSource trackerTokenSource = null)
{
var newNode = TdEmit.Instance.CreateQualifiedAsteriskAll(qualifiedAsterisk.Kind != 0 ? qualifiedAsterisk : QualifiedAsterisk, Dot, All);
TrackCopy(newNode, trackerTokenSource);
return newNode;
}


[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
// Each of the three children goes through the replacer context before the node is rebuilt.
return TdEmit.Instance.CreateQualifiedAsteriskAll(ctx.Apply(QualifiedAsterisk), ctx.Apply(Dot), ctx.Apply(All));
}

[ExcludeFromCodeCoverage]
public override LanguageServices Services => TdLanguageServices.Instance;

/// <summary>
/// Serves as the serializer Key for this node type; the Export attribute lets MEF find the
/// serializer.
/// </summary>
private const long uniqueKey = 639276723624240526L;
[ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]
internal class Serializer:CompoundSerializer<TdQualifiedAsteriskAll>
{
public override long Key => TdQualifiedAsteriskAll.uniqueKey;

/// <summary>
/// The choice serializes itself first, then Dot and All follow; CreateObject must read them back in
/// the same order.
/// </summary>
protected override void WriteChildren(TdQualifiedAsteriskAll node, SerializerContext ctx)
{
var alternative_s = node.QualifiedAsterisk;
alternative_s.Serialize(ctx);
ctx.Write(node.Dot);
ctx.Write(node.All);
}

protected override TdQualifiedAsteriskAll CreateObject(SerializerContext ctx)
{
return new TdQualifiedAsteriskAll(Choice<Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk, Miberia.AnsiSql.AST.SqlAllFieldsReference>.Read(ctx), (Miberia.AnsiSql.AST.SqlOperator) ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), 0);
}
}

[ExcludeFromCodeCoverage]
private class NodeFactory:Factory<TdQualifiedAsteriskAll, Builder>
{
protected override TdQualifiedAsteriskAll CreateErrorNode(ref LocationInfo location)
{
return new TdQualifiedAsteriskAll(ref location);
}

protected override TdQualifiedAsteriskAll CreateErrorNode(Sequence<PlainAtom> text)
{
return new TdQualifiedAsteriskAll(text);
}

public override Builder CreateBuilder(TdQualifiedAsteriskAll node)
{
return new Builder(node);
}
}

[ExcludeFromCodeCoverage]
public class Builder:CompoundBuilder<TdQualifiedAsteriskAll>
{
/// <summary>
/// Only the choice is taken from the origin; Dot and All are never builder members and are not
/// passed through this builder.
/// </summary>
public Builder(TdQualifiedAsteriskAll origin = default)
:base(origin)
{
if (origin == null) return;
qualifiedAsterisk = origin.QualifiedAsterisk;
}

public override int TypeId => TdConstants.QualifiedAsteriskAll;

/// <summary>
/// Created on first access from the current choice; once it exists, BuildImpl builds from it and
/// writes the result back into qualifiedAsterisk.
/// </summary>
private ChoiceBuilder<Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk, Miberia.AnsiSql.AST.SqlAllFieldsReference> qualifiedAsteriskBuilder;
public ChoiceBuilder<Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk, Miberia.AnsiSql.AST.SqlAllFieldsReference> QualifiedAsteriskBuilder => qualifiedAsteriskBuilder ?? (qualifiedAsteriskBuilder = CreateChoiceBuilder(qualifiedAsterisk));

private Choice<Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk, Miberia.AnsiSql.AST.SqlAllFieldsReference> qualifiedAsterisk;
/// <summary>Property for "QualifiedAsterisk"</summary>
public Choice<Miberia.AnsiSql.AST.SqlIdentifierPeriodAsterisk, Miberia.AnsiSql.AST.SqlAllFieldsReference> QualifiedAsterisk
{
get => qualifiedAsterisk;
set
{
// An empty choice is rejected only when there is no Origin; the assignment also drops any
// ChoiceBuilder so a stale one cannot override the new value.
if (Origin == null && value.Value == null) throw new ArgumentNullException(nameof(value), "QualifiedAsterisk value can't be null.");
qualifiedAsterisk = value;
SetModified();
qualifiedAsteriskBuilder = null;
}
}

protected override TdQualifiedAsteriskAll BuildImpl()
{
if (Origin != null)
{
var node = Origin;
// A pending ChoiceBuilder wins over the stored choice, and its result is saved for later builds.
var __choice_d = qualifiedAsteriskBuilder == null ? qualifiedAsterisk : qualifiedAsterisk = qualifiedAsteriskBuilder.Build();
return node.Copy(__choice_d, CopyTrackerToken);
}
else
{
try
{
// Without an Origin, the emitter gets only the choice and the builder's Comments; an
// ArgumentNullException from it becomes a missing-member exception.
var __discard = TdEmit.Instance;
var __choice_1 = qualifiedAsteriskBuilder == null ? qualifiedAsterisk : qualifiedAsterisk = qualifiedAsteriskBuilder.Build();
return __discard.QualifiedAsteriskAll(
__choice_1,
Comments);
}
catch(ArgumentNullException e){
throw GetMissingMemberException(e);
}
}
}
}
}
}

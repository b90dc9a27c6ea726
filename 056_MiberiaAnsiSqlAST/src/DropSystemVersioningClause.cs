/*
 * An AST node, derived from SqlDropTableElement, with three required members: two keywords, System
 * and Versioning, and a DropBehavior. The internal constructors run MemberValidation, which
 * rejects any null member, before the protected constructors store them; the other protected
 * constructors create the error nodes that NodeFactory returns. GetSlot exposes the members at
 * indexes 0 to 2, and the nested Serializer writes and reads them in that same order. Copy and the
 * Builder can change only DropBehavior and keep both keywords, while Replace passes all three
 * through the replacer context.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
namespace Miberia.AnsiSql.AST
{
#region  Start generated code. DO NOT MODIFY
public class SqlDropSystemVersioningClause : SqlDropTableElement
{
public readonly SqlKeyword System;
public readonly SqlKeyword Versioning;
public readonly SqlDropBehavior DropBehavior;
public const string NodeName = @"DropSystemVersioningClause";
static NodeFactory factory;
const long uniqueKey  = 639276723485105952L;
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
static bool MemberValidation(SqlKeyword system,SqlKeyword versioning,SqlDropBehavior dropBehavior)
{
// Checks run in field order, so when several members are null the exception names the first of
// System, Versioning and DropBehavior.
if (system == null) { throw new ArgumentNullException("System", "SqlDropSystemVersioningClause must not contain null members."); }
if (versioning == null) { throw new ArgumentNullException("Versioning", "SqlDropSystemVersioningClause must not contain null members."); }
if (dropBehavior == null) { throw new ArgumentNullException("DropBehavior", "SqlDropSystemVersioningClause must not contain null members."); }
return true;
}
/// <summary>
/// Validation runs inside the initializer, so an invalid call throws before any field is set.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal SqlDropSystemVersioningClause(SqlKeyword system, SqlKeyword versioning, SqlDropBehavior dropBehavior)
:this(
MemberValidation(system,versioning,dropBehavior) ? system : null
,versioning
,dropBehavior
,0)
{}
/// <summary>
/// __filler only distinguishes this overload; Serializer.CreateObject calls it directly, without
/// MemberValidation.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected SqlDropSystemVersioningClause(SqlKeyword system, SqlKeyword versioning, SqlDropBehavior dropBehavior, int __filler)
:base(0)
{
this.System = system;
Versioning = versioning;
DropBehavior = dropBehavior;
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal SqlDropSystemVersioningClause(SqlKeyword system, SqlKeyword versioning, SqlDropBehavior dropBehavior ,ref LocationInfo locationInfo)
:this(ref locationInfo,
MemberValidation(system,versioning,dropBehavior) ? system : null
,versioning
,dropBehavior)
{}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected SqlDropSystemVersioningClause(ref LocationInfo locationInfo,SqlKeyword system, SqlKeyword versioning, SqlDropBehavior dropBehavior)
:base(ref locationInfo, false)
{
this.System = system;
Versioning = versioning;
DropBehavior = dropBehavior;
}
/// <summary>
/// The error-node constructors leave all three members at their defaults.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected SqlDropSystemVersioningClause(ref LocationInfo locationInfo, bool isError)
:base(ref locationInfo, isError)
{
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected internal SqlDropSystemVersioningClause(Sequence<PlainAtom> text)
:base(text)
{
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected internal SqlDropSystemVersioningClause(ref LocationInfo locationInfo)
:base(ref locationInfo, true)
{
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected SqlDropSystemVersioningClause(PlainAtom node)
:base(node)
{
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int AstType => SqlConstants.DropSystemVersioningClause;
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
// Slot order matches the constructor parameters and the serializer order; any other index throws
// ArgumentException.
switch (index)
{
case 0: return slot.Fill(this.System);
case 1: return slot.Fill(Versioning);
case 2: return slot.Fill(DropBehavior);
default: throw new System.ArgumentException("Index out of bounds");
}
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int SlotCount => 3;
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
private class NodeFactory : Factory<SqlDropSystemVersioningClause, SqlDropSystemVersioningClause.Builder>
{
protected override SqlDropSystemVersioningClause CreateErrorNode(ref LocationInfo location)
{
return new SqlDropSystemVersioningClause(ref location);
}
protected override SqlDropSystemVersioningClause CreateErrorNode(Sequence<PlainAtom> text)
{
return new SqlDropSystemVersioningClause(text);
}
public override SqlDropSystemVersioningClause.Builder CreateBuilder(SqlDropSystemVersioningClause node)
{
return new SqlDropSystemVersioningClause.Builder(node);
}
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
internal class Serializer : CompoundSerializer<SqlDropSystemVersioningClause>
{
public override long Key => uniqueKey;
protected override void WriteChildren(SqlDropSystemVersioningClause node, SerializerContext ctx)
{
// Writes in slot order; CreateObject reads back with casts in the same order, so the two methods
// must change together.
ctx.Write(node.System);
ctx.Write(node.Versioning);
ctx.Write(node.DropBehavior);
}
protected override SqlDropSystemVersioningClause CreateObject(SerializerContext ctx)
{
return new SqlDropSystemVersioningClause(
(SqlKeyword)ctx.Read()
,(SqlKeyword)ctx.Read()
,(SqlDropBehavior)ctx.Read(), 0);
}
}
/// <summary>
/// The factory is created on first access and then reused from the static field.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public static Factory<SqlDropSystemVersioningClause, SqlDropSystemVersioningClause.Builder> Factory => factory ?? (factory = new NodeFactory());
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public SqlDropSystemVersioningClause Copy(SqlDropBehavior dropBehavior = null, ICopyTrackerTokenSource trackerTokenSource = null)
{
// System and Versioning are always carried over; a null dropBehavior keeps the current one.
var replacement = SqlEmit.Instance.CreateDropSystemVersioningClause(this.System,Versioning,dropBehavior ?? DropBehavior);
TrackCopy(replacement, trackerTokenSource);
return replacement;
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
// All three members go through ctx.Apply, unlike Copy, which can change only DropBehavior.
return SqlEmit.Instance.CreateDropSystemVersioningClause(ctx.Apply(this.System), ctx.Apply(Versioning), ctx.Apply(DropBehavior));
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<SqlDropSystemVersioningClause>
{
/// <summary>
/// The builder tracks only the drop behavior; the keywords come from the origin through Copy and
/// are not passed at all when there is no origin.
/// </summary>
private BaseBuilder.Member<SqlDropBehavior> dropBehavior;
public Builder(SqlDropSystemVersioningClause origin = null)
: base(origin)
{
if (origin != null)
{
// Seeds the member from the origin, so an untouched builder rebuilds with the same DropBehavior.
this.dropBehavior.Value = origin.DropBehavior;
}
}
public override int TypeId => SqlConstants.DropSystemVersioningClause;

public SqlDropBehavior DropBehavior
{
get { return dropBehavior.Value; }
// Null is rejected at once, since the node requires a DropBehavior.
set { this.dropBehavior.SetValue(value ?? throw new ArgumentNullException("value", "DropBehavior value can't be null."), this); }
}
public TBuilder GetDropBehaviorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
where TNode : SqlDropBehavior
where TBuilder : BaseBuilder, IAstBuilder<TNode>
{
return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDropBehavior, TNode, TBuilder>(factory, ref dropBehavior);
}
public void SetDropBehaviorBuilder<TNode>(IAstBuilder<TNode> builder)
where TNode : Miberia.AnsiSql.AST.SqlDropBehavior
{
this.dropBehavior.SetBuilder(builder, this);
}
public MemberProxy<SqlDropBehavior> GetDropBehaviorSlot()
{
return CreateMemberProxy<Builder, SqlDropBehavior>(this, static builder => ref builder.dropBehavior);
}
protected override SqlDropSystemVersioningClause BuildImpl()
{
if (this.Origin != null)
{
// With an origin, Copy reuses its System and Versioning and takes the drop behavior from
// dropBehavior.GetValue().
return this.Origin.Copy(dropBehavior.GetValue(),CopyTrackerToken);
}
try
{
// Without an origin, only the drop behavior and Comments are passed to SqlEmit.
return SqlEmit.Instance.DropSystemVersioningClause(dropBehavior.GetValue(), Comments);
}
catch (ArgumentNullException e)
{
// An ArgumentNullException raised during creation is rethrown as the exception
// GetMissingMemberException builds from it.
throw GetMissingMemberException(e);
}
}
}
}
#endregion  End of generated code
}

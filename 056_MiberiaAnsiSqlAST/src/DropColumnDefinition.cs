/*
 * An AST node, derived from SqlDropTableElement, with an optional Column keyword, an optional
 * IfExists clause, a required comma-separated ColumnName list and an optional DropBehavior. The
 * internal constructors run MemberValidation before the protected constructors store the members.
 * The remaining protected constructors build error nodes, which the shared NodeFactory hands out.
 * GetSlot exposes the four members by index in declaration order, and the nested Serializer writes
 * and reads them in that same order. New nodes are made by Copy, Replace and the mutable Builder,
 * which go through SqlEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
namespace Miberia.AnsiSql.AST
{
#region  Start generated code. DO NOT MODIFY
public class SqlDropColumnDefinition : SqlDropTableElement
{
/// <summary>
/// Present only when the keyword appeared; Copy rebuilds it from a bool rather than taking a
/// keyword node.
/// </summary>
public readonly Option<SqlKeyword> Column;
public readonly Option<SqlIfNotExists> IfExists;
/// <summary>
/// The only required member: MemberValidation rejects null, but an empty sequence passes.
/// </summary>
public readonly Sequence<SqlName,SqlComma> ColumnName;
public readonly Option<SqlDropBehavior> DropBehavior;
public const string NodeName = @"DropColumnDefinition";
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
static bool MemberValidation(Sequence<SqlName,SqlComma> columnName)
{
// Throwing inside the constructor initializer stops construction before any field is assigned.
if (columnName == null) { throw new ArgumentNullException("ColumnName", "SqlDropColumnDefinition must not contain null members."); }
return true;
}
static NodeFactory factory;
const long uniqueKey  = 639276723485104158L;
/// <summary>Public Constructor.</summary>
[ExcludeFromCodeCoverage]
internal SqlDropColumnDefinition(Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName,SqlComma> columnName, Option<SqlDropBehavior> dropBehavior) : this(MemberValidation(columnName) ? column : default, ifExists, columnName, dropBehavior, 0) { }

/// <summary>
/// Same validation as the overload above, but records the given source location instead of passing
/// 0 to the base constructor.
/// </summary>
[ExcludeFromCodeCoverage]
internal SqlDropColumnDefinition(Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName,SqlComma> columnName, Option<SqlDropBehavior> dropBehavior, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnName) ? column : default, ifExists, columnName, dropBehavior) { }

/// <summary>
/// The __filler argument only separates this overload from the validating one; callers that reach
/// it directly, such as Serializer.CreateObject, do not run MemberValidation.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected SqlDropColumnDefinition(Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName,SqlComma> columnName, Option<SqlDropBehavior> dropBehavior, int __filler)
:base(0)
{
Column = column;
IfExists = ifExists;
ColumnName = columnName;
DropBehavior = dropBehavior;
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected SqlDropColumnDefinition(ref LocationInfo locationInfo,Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName,SqlComma> columnName, Option<SqlDropBehavior> dropBehavior)
:base(ref locationInfo, false)
{
Column = column;
IfExists = ifExists;
ColumnName = columnName;
DropBehavior = dropBehavior;
}
/// <summary>
/// The error-node constructors below leave every member at its default; NodeFactory uses the
/// location and text variants.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected SqlDropColumnDefinition(ref LocationInfo locationInfo, bool isError)
:base(ref locationInfo, isError)
{
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected internal SqlDropColumnDefinition(Sequence<PlainAtom> text)
:base(text)
{
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected internal SqlDropColumnDefinition(ref LocationInfo locationInfo)
:base(ref locationInfo, true)
{
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected SqlDropColumnDefinition(PlainAtom node)
:base(node)
{
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int AstType => SqlConstants.DropColumnDefinition;
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
// Index order matches the constructor parameters and Serializer.WriteChildren; any index outside 0
// to 3 throws.
switch (index)
{
case 0: return Column.Fill(ref slot);
case 1: return IfExists.Fill(ref slot);
case 2: return ColumnName.Fill(ref slot);
case 3: return DropBehavior.Fill(ref slot);
default: throw new System.ArgumentException("Index out of bounds");
}
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int SlotCount => 4;
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
private class NodeFactory : Factory<SqlDropColumnDefinition, SqlDropColumnDefinition.Builder>
{
protected override SqlDropColumnDefinition CreateErrorNode(ref LocationInfo location)
{
return new SqlDropColumnDefinition(ref location);
}
protected override SqlDropColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
{
return new SqlDropColumnDefinition(text);
}
public override SqlDropColumnDefinition.Builder CreateBuilder(SqlDropColumnDefinition node)
{
return new SqlDropColumnDefinition.Builder(node);
}
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
internal class Serializer : CompoundSerializer<SqlDropColumnDefinition>
{
public override long Key => uniqueKey;
protected override void WriteChildren(SqlDropColumnDefinition node, SerializerContext ctx)
{
// Children are written in slot order, and CreateObject must read them back in exactly this
// sequence.
node.Column.Serialize(ctx);
node.IfExists.Serialize(ctx);
node.ColumnName.Serialize(ctx);
node.DropBehavior.Serialize(ctx);
}
protected override SqlDropColumnDefinition CreateObject(SerializerContext ctx)
{
// Reads the members in write order and calls the non-validating constructor directly.
return new SqlDropColumnDefinition(
Option<SqlKeyword>.Read(ctx)
,Option<SqlIfNotExists>.Read(ctx)
,Sequence<SqlName,SqlComma>.Read(ctx)
,Option<SqlDropBehavior>.Read(ctx), 0);
}
}
/// <summary>
/// The factory is created on first access and then reused from the static field.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public static Factory<SqlDropColumnDefinition, SqlDropColumnDefinition.Builder> Factory => factory ?? (factory = new NodeFactory());
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public SqlDropColumnDefinition Copy(bool? column = null, Option<SqlIfNotExists>? ifExists = null, Sequence<SqlName,SqlComma> columnName = null, Option<SqlDropBehavior>? dropBehavior = null, ICopyTrackerTokenSource trackerTokenSource = null)
{
// A null argument keeps the current member. For column, true inserts Keyword.Column and false
// yields Option.Empty, so Copy(column: false) on a node that has the keyword returns one without
// it and leaves the other three members unchanged.
var replacement = SqlEmit.Instance.CreateDropColumnDefinition(column.HasValue ? (column.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Column : Option.Empty) : Column, ifExists.HasValue ? ifExists.Value : IfExists, columnName ?? ColumnName, dropBehavior.HasValue ? dropBehavior.Value : DropBehavior);
TrackCopy(replacement, trackerTokenSource);
return replacement;
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
// Each member passes through ctx.Apply before SqlEmit builds the new node, so replacements made in
// children reach the rebuilt parent.
return SqlEmit.Instance.CreateDropColumnDefinition(ctx.Apply(Column), ctx.Apply(IfExists), ctx.Apply(ColumnName), ctx.Apply(DropBehavior));
}
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<SqlDropColumnDefinition>
{
/// <summary>
/// Null means unset. With an origin it becomes true only if the origin had the keyword, and a null
/// passed on to Copy keeps the origin's state.
/// </summary>
private bool? column = null;
/// <summary>
/// Holds either a node value or a child builder; BuildImpl prefers the builder's output when one is
/// attached.
/// </summary>
private BaseBuilder.Member<SqlIfNotExists> ifExists;
private Sequence<SqlName,SqlComma> columnName = null;
/// <summary>
/// Created lazily from columnName by ColumnNameBuilder; once it exists, its output takes precedence
/// over columnName at build time.
/// </summary>
private SequenceBuilder<SqlName,SqlComma> columnNameBuilder = null;
private BaseBuilder.Member<SqlDropBehavior> dropBehavior;
public Builder(SqlDropColumnDefinition origin = null)
: base(origin)
{
if (origin != null)
{
if (origin.Column.HasValue) { this.column = origin.Column.HasValue; }
if (origin.IfExists.HasValue) { this.ifExists.Value = origin.IfExists.Value; }
this.columnName = origin.ColumnName;
if (origin.DropBehavior.HasValue) { this.dropBehavior.Value = origin.DropBehavior.Value; }
}
}
public override int TypeId => SqlConstants.DropColumnDefinition;

public bool? Column
{
get { return column; }
set
{
column = value;
SetModified();
}
}
public SqlIfNotExists IfExists
{
get { return ifExists.Value; }
set { this.ifExists.SetValue(value, this); }
}
public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
where TNode : SqlIfNotExists
where TBuilder : BaseBuilder, IAstBuilder<TNode>
{
return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifExists);
}
public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
where TNode : Miberia.AnsiSql.AST.SqlIfNotExists
{
this.ifExists.SetBuilder(builder, this);
}
public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
{
return CreateMemberProxy<Builder, SqlIfNotExists>(this, static builder => ref builder.ifExists);
}
public SequenceBuilder<SqlName,SqlComma> ColumnNameBuilder => columnNameBuilder ?? (columnNameBuilder = CreateSequenceBuilder<SqlName,SqlComma>(columnName));
public Sequence<SqlName,SqlComma> ColumnName
{
get { return columnName; }
set
{
columnName = value;
SetModified();
// Dropping the cached builder makes BuildImpl use the sequence just assigned rather than the
// contents of the older builder.
columnNameBuilder = null;
}
}
public SqlDropBehavior DropBehavior
{
get { return dropBehavior.Value; }
set { this.dropBehavior.SetValue(value, this); }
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
protected override SqlDropColumnDefinition BuildImpl()
{
if (this.Origin != null)
{
// ifExists and dropBehavior are always wrapped with Option.New, so they override the origin's
// values; those values were seeded from the origin in the constructor.
return this.Origin.Copy(column,Option.New(this.ifExists.Builder?.Build() ?? ifExists.Value),columnNameBuilder?.Build() ?? columnName,Option.New(this.dropBehavior.Builder?.Build() ?? dropBehavior.Value),CopyTrackerToken);
}
try
{
return SqlEmit.Instance.DropColumnDefinition(column,this.ifExists.Builder?.Build() ?? ifExists.Value,columnNameBuilder?.Build() ?? columnName,this.dropBehavior.Builder?.Build() ?? dropBehavior.Value, Comments);
}
catch (ArgumentNullException e)
{
// Any ArgumentNullException raised during creation is rethrown as the exception
// GetMissingMemberException builds from it.
throw GetMissingMemberException(e);
}
}
}
}
#endregion  End of generated code
}

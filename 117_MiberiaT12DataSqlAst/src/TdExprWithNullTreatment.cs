/*
 * Represents an SQL expression paired with a null-treatment child as an immutable AST node,
 * together with what the tree framework needs around it: a two-slot child map for traversal, a
 * lazily created factory for error nodes and builders, copy and replace operations that rebuild
 * the node through TdEmit, a serializer, and a mutable Builder. Constructors that take members run
 * MemberValidation before any field is assigned, while the serializer uses the constructor that
 * skips it. Builder either copies an origin node with some members changed or emits a new node
 * from its members.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.T12Data.Sql.Ast
{
public class TdExprWithNullTreatment : SqlExpr, IT12DataAst
{
/// <summary>
/// Child slot 0; only the constructors that take members assign it, so it stays null on error
/// nodes.
/// </summary>
public readonly SqlExpr Expr;
public readonly SqlNullTreatment NullTreatment;
public const string NodeName = "ExprWithNullTreatment";
/// <summary>
/// Copied from TdLanguageServices when this class's static fields are initialized; each constructor
/// reads it so that this initialization has happened before the node is set up.
/// </summary>
private static readonly Nil InitToken = TdLanguageServices.InitToken;
/// <summary>
/// Fixed precedence rank of 9 for this expression kind.
/// </summary>
protected override Precedence Precedence {
get {
return ((Precedence)(9));
}
}
/// <summary>
/// MemberValidation runs inside the this(...) argument list, so a null member throws before the
/// protected constructor assigns anything; the ternary always yields expr, because MemberValidation
/// either returns true or throws.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdExprWithNullTreatment(SqlExpr expr, SqlNullTreatment nullTreatment) : 
this(MemberValidation(expr, nullTreatment) ? expr : default(SqlExpr), nullTreatment, 0)
{
}

[ExcludeFromCodeCoverage]
private static bool MemberValidation(SqlExpr expr, SqlNullTreatment nullTreatment)
{
// Expr is checked first, so if both are null the exception names "Expr"; if both are set, name
// stays null and nothing is thrown.
var name = expr == null ? "Expr" :
nullTreatment == null ? "NullTreatment" :
default(string);
if (name != null) throw new ArgumentNullException(name, "TdExprWithNullTreatment must not contain null members.");
return true;
}
/// <summary>
/// Constructor that skips validation; the int parameter only keeps its signature apart from the
/// internal two-argument one. The serializer calls it, so deserialized members are not null-checked
/// here.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdExprWithNullTreatment(SqlExpr expr, SqlNullTreatment nullTreatment, int __filler) : 
base(0)
{
_ = InitToken;
Expr = expr;
NullTreatment = nullTreatment;
}
/// <summary>
/// Same check as the two-argument constructor, then passes the location to the base with isError
/// false.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdExprWithNullTreatment(SqlExpr expr, SqlNullTreatment nullTreatment, ref LocationInfo locationInfo) : 
this(ref locationInfo, MemberValidation(expr, nullTreatment) ? expr : default(SqlExpr), nullTreatment)
{
}

[ExcludeFromCodeCoverage]
protected TdExprWithNullTreatment(ref LocationInfo locationInfo, SqlExpr expr, SqlNullTreatment nullTreatment) : 
base(ref locationInfo, false)
{
_ = InitToken;
Expr = expr;
NullTreatment = nullTreatment;
}
/// <summary>
/// The constructors from here on build error nodes and leave Expr and NullTreatment null; the
/// location-only one passes isError true.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdExprWithNullTreatment(ref LocationInfo locationInfo, bool isError) : 
base(ref locationInfo, isError)
{
_ = InitToken;
}

[ExcludeFromCodeCoverage]
protected internal TdExprWithNullTreatment(Sequence<PlainAtom> text) : 
base(text)
{
_ = InitToken;
}

[ExcludeFromCodeCoverage]
protected internal TdExprWithNullTreatment(ref LocationInfo locationInfo) : 
base(ref locationInfo, true)
{
_ = InitToken;
}
[ExcludeFromCodeCoverage]
protected TdExprWithNullTreatment(PlainAtom node) : 
base(node)
{
_ = InitToken;
}
[ExcludeFromCodeCoverage]
protected override int AstType
{ get { return TdConstants.ExprWithNullTreatment; }}

/// <summary>
/// Maps indexes to children in a fixed order: 0 is Expr, 1 is NullTreatment, and any other index
/// throws. It must agree with SlotCount of 2.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
if (index == 0) return slot.Fill(Expr);
if (index == 1) return slot.Fill(NullTreatment);
throw new ArgumentException("Index out of bounds");
}
[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 2; }}

[ExcludeFromCodeCoverage]
private class NodeFactory : Factory<TdExprWithNullTreatment, Builder>
{
protected override TdExprWithNullTreatment CreateErrorNode(ref LocationInfo location)
{
return new TdExprWithNullTreatment(ref location);
}
protected override TdExprWithNullTreatment CreateErrorNode(Sequence<PlainAtom> text)
{
return new TdExprWithNullTreatment(text);
}
public override Builder CreateBuilder(TdExprWithNullTreatment node)
{
return new Builder(node);
}
}
/// <summary>
/// Created on the first read of Factory and reused after that.
/// </summary>
private static NodeFactory factory;
[ExcludeFromCodeCoverage]
public static Factory<TdExprWithNullTreatment, Builder> Factory
{ get { return factory ?? (factory = new NodeFactory()); } }
/// <summary>
/// Each null argument keeps this node's member, so Copy(nullTreatment: n) keeps Expr and replaces
/// only NullTreatment; a member cannot be cleared this way. The new node is passed to TrackCopy
/// with the token source.
/// </summary>
[ExcludeFromCodeCoverage]
public TdExprWithNullTreatment Copy(SqlExpr expr = default(SqlExpr), SqlNullTreatment nullTreatment = default(SqlNullTreatment), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
{
var result = TdEmit.Instance.CreateExprWithNullTreatment(expr ?? Expr, nullTreatment ?? NullTreatment);
TrackCopy(result, trackerTokenSource);
return result;
}


[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
// Runs each child through the context and emits a new node from the results, leaving this node
// unchanged.
return TdEmit.Instance.CreateExprWithNullTreatment(ctx.Apply(Expr), ctx.Apply(NullTreatment));
}
[ExcludeFromCodeCoverage]
public override LanguageServices Services
{ get { return TdLanguageServices.Instance; } }
/// <summary>
/// Key that identifies this node type to the serializer.
/// </summary>
private const long uniqueKey = 639276723624045937L;


[ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]

internal class Serializer : CompoundSerializer<TdExprWithNullTreatment>
{
public override long Key { get { return uniqueKey; } }
protected override void WriteChildren(TdExprWithNullTreatment node, SerializerContext ctx)
{
// Writes Expr and then NullTreatment. CreateObject reads them back in the same order, because C#
// evaluates the two ctx.Read() arguments left to right.
ctx.Write(node.Expr);
ctx.Write(node.NullTreatment);
}

protected override TdExprWithNullTreatment CreateObject(SerializerContext ctx)
{
return new TdExprWithNullTreatment((SqlExpr)ctx.Read(),(SqlNullTreatment)ctx.Read(), 0);
}
}

[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<TdExprWithNullTreatment>
{
/// <summary>
/// Each member holds either a plain value or a child builder for its slot.
/// </summary>
private Member<SqlExpr> expr;
private Member<SqlNullTreatment> nullTreatment;

/// <summary>
/// With an origin, the builder starts from the origin's members, so a caller can change just one of
/// them before building.
/// </summary>
public Builder(TdExprWithNullTreatment origin = default(TdExprWithNullTreatment)) : base(origin)
{
if (origin != null)
{
expr.Value = origin.Expr;
nullTreatment.Value = origin.NullTreatment;
}}

public override int TypeId { get { return TdConstants.ExprWithNullTreatment; } }
public SqlExpr Expr
{
get {return expr.Value; }
// Null is rejected as soon as it is set, not at build time.
set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
}
public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:SqlExpr where TBuilder:BaseBuilder, IAstBuilder<TNode>
{ return GetBuilder(factory, ref expr); }
public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlExpr
{ expr.SetBuilder(builder, this); }
/// <summary>
/// The proxy reaches the builder's own expr field through a ref-returning lambda, so changes made
/// through it affect this builder.
/// </summary>
public MemberProxy<SqlExpr> GetExprSlot()
{ return CreateMemberProxy<Builder, SqlExpr>(this, d => ref d.expr); }
public SqlNullTreatment NullTreatment
{
get {return nullTreatment.Value; }
set { nullTreatment.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NullTreatment value can't be null."), this); }
}
public TBuilder GetNullTreatmentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:SqlNullTreatment where TBuilder:BaseBuilder, IAstBuilder<TNode>
{ return GetBuilder(factory, ref nullTreatment); }
public void SetNullTreatmentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlNullTreatment
{ nullTreatment.SetBuilder(builder, this); }
public MemberProxy<SqlNullTreatment> GetNullTreatmentSlot()
{ return CreateMemberProxy<Builder, SqlNullTreatment>(this, d => ref d.nullTreatment); }

/// <summary>
/// With an origin, a null from either member falls back to the origin's child through Copy's null
/// handling. Without an origin, a missing member shows up as an ArgumentNullException from TdEmit,
/// which is rethrown as the builder's missing-member exception.
/// </summary>
protected override TdExprWithNullTreatment BuildImpl()
{
if (Origin != null)
{
return Origin.Copy(expr.GetValue(), nullTreatment.Builder?.Build() ?? nullTreatment.Value, CopyTrackerToken);
}
else
{
try {
return TdEmit.Instance.ExprWithNullTreatment(expr.GetValue(), nullTreatment.Builder?.Build() ?? nullTreatment.Value);
}
catch (ArgumentNullException e) { throw GetMissingMemberException(e); }}
}
}
}
}

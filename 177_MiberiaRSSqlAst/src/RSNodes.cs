/*
 * An immutable syntax-tree node for a clause made of an optional SET keyword, an includenew
 * keyword, an optional equals operator, a literal value, FOR, SCHEMA and a schema name. The
 * internal constructors check the required members and then hand off to protected constructors
 * that only assign fields. The error-node constructors are what the nested factory uses. The seven
 * children are exposed by fixed slot index, and the nested Serializer writes and reads them in
 * that same order. The Builder edits only the two optional flags, the literal and the schema name,
 * and builds either by copying its origin or by emitting a fresh clause.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
public class RSSetIncludenewClause : RSCompound, IRSDataShareClause
{
public readonly Option<SqlKeyword> Set;
public readonly RSKeyword Includenew;
public readonly Option<SqlOperator> Equals;
public readonly SqlLiteralExpr IsAccesible;
public readonly SqlKeyword For;
public readonly SqlKeyword Schema;
public readonly SqlName SchemaName;
public const string NodeName = "SetIncludenewClause";
private static NodeFactory factory;
/// <summary>
/// Returned as the Serializer's Key for this node type.
/// </summary>
private const long uniqueKey = 639276723832690910;
[ExcludeFromCodeCoverage]
private static bool MemberValidation(
    RSKeyword includenew,
    SqlLiteralExpr isAccesible,
    SqlKeyword @for,
    SqlKeyword schema,
    SqlName schemaName)
{
    // Chained conditionals yield the name of the first null required member in declaration order,
    // so if both For and Schema are null the exception names "For"; Set and Equals are Option
    // values and are not checked here.
    string firstMissing =
        includenew == null ? "Includenew" :
        isAccesible == null ? "IsAccesible" :
        @for == null ? "For" :
        schema == null ? "Schema" :
        schemaName == null ? "SchemaName" :
        null;
    if (firstMissing != null)
        throw new ArgumentNullException(firstMissing, "RSSetIncludenewClause must not contain null members.");
    return true;
}
[ExcludeFromCodeCoverage]
internal RSSetIncludenewClause(Option<SqlKeyword> @set, RSKeyword includenew, Option<SqlOperator> equals, SqlLiteralExpr isAccesible, SqlKeyword @for, SqlKeyword schema, SqlName schemaName) : this(MemberValidation(includenew, isAccesible, @for, schema, schemaName) ? @set : default, includenew, equals, isAccesible, @for, schema, schemaName, 0) { }

/// <summary>
/// Same validation-in-argument pattern as above, but chaining to the location-carrying constructor.
/// </summary>
[ExcludeFromCodeCoverage]
internal RSSetIncludenewClause(Option<SqlKeyword> @set, RSKeyword includenew, Option<SqlOperator> equals, SqlLiteralExpr isAccesible, SqlKeyword @for, SqlKeyword schema, SqlName schemaName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(includenew, isAccesible, @for, schema, schemaName) ? @set : default, includenew, equals, isAccesible, @for, schema, schemaName) { }

/// <summary>
/// The unused __filler parameter only separates this signature from the internal validating one;
/// Serializer.CreateObject passes 0 to reach it and so skips MemberValidation.
/// </summary>
[ExcludeFromCodeCoverage]
protected RSSetIncludenewClause(
    Option<SqlKeyword> @set,
    RSKeyword includenew,
    Option<SqlOperator> equals,
    SqlLiteralExpr isAccesible,
    SqlKeyword @for,
    SqlKeyword schema,
    SqlName schemaName,
    int __filler) : base(0)
{
    this.Set = @set;
    this.Includenew = includenew;
    this.Equals = equals;
    this.IsAccesible = isAccesible;
    this.For = @for;
    this.Schema = schema;
    this.SchemaName = schemaName;
}
/// <summary>
/// Passes false to the base constructor, where the location-only error constructor passes true.
/// </summary>
[ExcludeFromCodeCoverage]
protected RSSetIncludenewClause(
    ref LocationInfo locationInfo,
    Option<SqlKeyword> @set,
    RSKeyword includenew,
    Option<SqlOperator> equals,
    SqlLiteralExpr isAccesible,
    SqlKeyword @for,
    SqlKeyword schema,
    SqlName schemaName) : base(ref locationInfo, false)
{
    this.Set = @set;
    this.Includenew = includenew;
    this.Equals = equals;
    this.IsAccesible = isAccesible;
    this.For = @for;
    this.Schema = schema;
    this.SchemaName = schemaName;
}
/// <summary>
/// Error-node constructors assign no members, so every field keeps its default value.
/// </summary>
[ExcludeFromCodeCoverage]
protected RSSetIncludenewClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
{
}
[ExcludeFromCodeCoverage]
protected internal RSSetIncludenewClause(Sequence<PlainAtom> text) : base(text)
{
}
[ExcludeFromCodeCoverage]
protected internal RSSetIncludenewClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
{
}
[ExcludeFromCodeCoverage]
protected RSSetIncludenewClause(PlainAtom node) : base(node)
{
}
[ExcludeFromCodeCoverage]
protected override int AstType { get { return RSConstants.SetIncludenewClause; } }
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
    // Indices 0 to 6 follow the clause's source order and must agree with SlotCount and with the
    // serializer's write order.
    switch (index)
    {
        case 0:
            // Optional members fill the slot through their own Option.Fill, while required ones go
            // through slot.Fill.
            return this.Set.Fill(ref slot);
        case 1:
            return slot.Fill(this.Includenew);
        case 2:
            return this.Equals.Fill(ref slot);
        case 3:
            return slot.Fill(this.IsAccesible);
        case 4:
            return slot.Fill(this.For);
        case 5:
            return slot.Fill(this.Schema);
        case 6:
            return slot.Fill(this.SchemaName);
        default:
            throw new ArgumentException("Index out of bounds");
    }
}
[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 7; } }
[ExcludeFromCodeCoverage]
public static Factory<RSSetIncludenewClause, Builder> Factory
{
    get
    {
        // Created on first access and cached in the static field for later calls.
        return factory ?? (factory = new NodeFactory());
    }
}
[ExcludeFromCodeCoverage]
private class NodeFactory : Factory<RSSetIncludenewClause, Builder>
{
    protected override RSSetIncludenewClause CreateErrorNode(ref LocationInfo location) { return new RSSetIncludenewClause(ref location); }
    protected override RSSetIncludenewClause CreateErrorNode(Sequence<PlainAtom> text) { return new RSSetIncludenewClause(text); }
    public override Builder CreateBuilder(RSSetIncludenewClause node) { return new Builder(node); }
}
[ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]
internal class Serializer : CompoundSerializer<RSSetIncludenewClause>
{
    public override long Key { get { return uniqueKey; } }
    protected override void WriteChildren(RSSetIncludenewClause node, SerializerContext ctx)
    {
        // Write order here must match the read order in CreateObject exactly, or children are read
        // into the wrong constructor parameters.
        node.Set.Serialize(ctx);
        ctx.Write(node.Includenew);
        node.Equals.Serialize(ctx);
        ctx.Write(node.IsAccesible);
        ctx.Write(node.For);
        ctx.Write(node.Schema);
        ctx.Write(node.SchemaName);
    }
    protected override RSSetIncludenewClause CreateObject(SerializerContext ctx)
    {
        return new RSSetIncludenewClause(Option<SqlKeyword>.Read(ctx), (RSKeyword)ctx.Read(), Option<SqlOperator>.Read(ctx), (SqlLiteralExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
    }
}
[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<RSSetIncludenewClause>
{
    /// <summary>
    /// Null means "keep the origin's value" in Copy, true means the token is present and false
    /// means it is removed.
    /// </summary>
    private bool? set;
    private bool? equals;
    private Member<SqlLiteralExpr> isAccesible;
    private Member<SqlName> schemaName;
    public Builder(RSSetIncludenewClause origin = null) : base(origin)
    {
        if (origin != null)
        {
            // Only a present Set is recorded as true; an absent one leaves the flag null, which
            // Copy treats as keeping the origin's empty Set.
            if (origin.Set.HasValue) this.set = origin.Set.HasValue;
            if (origin.Equals.HasValue) this.equals = origin.Equals.HasValue;
            this.isAccesible.Value = origin.IsAccesible;
            this.schemaName.Value = origin.SchemaName;
        }
    }
    public override int TypeId { get { return RSConstants.SetIncludenewClause; } }
    public bool? Set { get { return set; } set { this.set = value; this.SetModified(); } }
    public bool? Equals { get { return equals; } set { this.equals = value; this.SetModified(); } }
    public SqlLiteralExpr IsAccesible
    {
        get
        {
            return isAccesible.Value;
        }
        set
        {
            // The throw expression rejects null before SetValue runs, so the member is not changed
            // on null input.
            this.isAccesible.SetValue(value ?? throw new ArgumentNullException("value", "IsAccesible value can't be null."), this);
        }
    }
    public TBuilder GetIsAccesibleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlLiteralExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
        // Hands the field by ref so the base builder can read or replace the member's nested
        // builder in place.
        return ((IBaseBuilder)this).GetBuilder(factory, ref isAccesible);
    }
    public void SetIsAccesibleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
    {
        this.isAccesible.SetBuilder(builder, this);
    }
    public MemberProxy<SqlLiteralExpr> GetIsAccesibleSlot()
    {
        // The ref-returning lambda lets the proxy reach the builder's field directly instead of a
        // copy.
        return CreateMemberProxy(this, (builder => ref builder.isAccesible));
    }
    public SqlName SchemaName
    {
        get
        {
            return schemaName.Value;
        }
        set
        {
            this.schemaName.SetValue(value ?? throw new ArgumentNullException("value", "SchemaName value can't be null."), this);
        }
    }
    public TBuilder GetSchemaNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
        return ((IBaseBuilder)this).GetBuilder(factory, ref schemaName);
    }
    public void SetSchemaNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
    {
        this.schemaName.SetBuilder(builder, this);
    }
    public MemberProxy<SqlName> GetSchemaNameSlot()
    {
        return CreateMemberProxy(this, (builder => ref builder.schemaName));
    }
    protected override RSSetIncludenewClause BuildImpl()
    {
        if (this.Origin != null)
        {
            // With an origin, Copy keeps Includenew, For and Schema from the origin; null flags
            // and null members also fall back to the origin's values.
            return this.Origin.Copy(this.set, this.equals, this.isAccesible.GetValue(), this.schemaName.GetValue(), this.CopyTrackerToken);
        }
        try
        {
            // Without an origin, RSEmit builds the node from the builder's members; a missing
            // required member surfaces as ArgumentNullException.
            return RSEmit.Instance.SetIncludenewClause(this.isAccesible.GetValue(), this.schemaName.GetValue(), this.set, this.equals, this.Comments);
        }
        catch (ArgumentNullException anex)
        {
            // Turns the ArgumentNullException into the builder's missing-member exception.
            throw this.GetMissingMemberException(anex);
        }
    }
}
[ExcludeFromCodeCoverage]
public RSSetIncludenewClause Copy(
    bool? @set = default(bool?),
    bool? equals = default(bool?),
    SqlLiteralExpr isAccesible = null,
    SqlName schemaName = null,
    ICopyTrackerTokenSource trackerTokenSource = null)
{
    // Each flag resolves in three ways, for example @set = true gives the SET keyword, false gives
    // Option.Empty (no SET), and null keeps this.Set; equals works the same with the Equal
    // operator.
    RSSetIncludenewClause copy = RSEmit.Instance.CreateSetIncludenewClause(
        @set.HasValue
            ? (@set.Value
                ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Set
                : (Option<SqlKeyword>)Option.Empty)
            : this.Set,
        this.Includenew,
        equals.HasValue
            ? (equals.Value
                ? (Option<SqlOperator>)(SqlOperator)AnsiSql.AST.Operator.Equal
                : (Option<SqlOperator>)Option.Empty)
            : this.Equals,
        isAccesible ?? this.IsAccesible,
        this.For,
        this.Schema,
        schemaName ?? this.SchemaName);
    // Records the new node against this one through the optional token source before returning it.
    this.TrackCopy(copy, trackerTokenSource);
    return copy;
}
[ExcludeFromCodeCoverage]
protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
{
    // Each of the seven children, optional ones included, is passed through ctx.Apply, and the
    // results are assembled in slot order into a new node.
    return RSEmit.Instance.CreateSetIncludenewClause(ctx.Apply(this.Set), ctx.Apply(this.Includenew), ctx.Apply(this.Equals), ctx.Apply(this.IsAccesible), ctx.Apply(this.For), ctx.Apply(this.Schema), ctx.Apply(this.SchemaName));
}
}
}

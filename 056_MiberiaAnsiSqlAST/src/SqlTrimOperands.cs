/*
 * Defines an immutable syntax-tree node with an optional SqlTrimOperandsSpec child and a required
 * SqlExpr source. Nodes are created through constructors that check the source, rebuilt through
 * SqlEmit.Instance by Copy or Replace, and exposed to generic tree walkers as two numbered slots.
 * A nested Serializer writes the specification and then the source, and reads them back in that
 * order. A nested Builder holds mutable copies of both members and turns them back into a node in
 * BuildImpl.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

/// <summary>
/// Represents an AST for the grammar element: <code>TrimOperands</code>
/// </summary>
public class SqlTrimOperands : SqlCompound
{
/// <summary>
/// Slot 0. It may be empty, and no constructor checks it.
/// </summary>
public readonly Option<SqlTrimOperandsSpec> Specification;
public readonly SqlExpr Source;

public const string NodeName = "TrimOperands";

[ExcludeFromCodeCoverage]
static bool MemberValidation(SqlExpr source)
{
    // The cast to object forces a reference comparison, so an overloaded == on SqlExpr cannot
    // change the null check; the member's name becomes the exception's parameter name.
    var nullMember = (object) source == null ? "Source" : null;
    if (nullMember != null)
        throw new ArgumentNullException(nullMember, "SqlTrimOperands must not contain null members.");
    return true;
}

[ExcludeFromCodeCoverage]
internal SqlTrimOperands(Option<SqlTrimOperandsSpec> specification, SqlExpr source) : this(MemberValidation(source) ? specification : default, source, 0) { }

[ExcludeFromCodeCoverage]
internal SqlTrimOperands(Option<SqlTrimOperandsSpec> specification, SqlExpr source, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(source) ? specification : default, source) { }

[ExcludeFromCodeCoverage]
protected SqlTrimOperands(Option<SqlTrimOperandsSpec> specification, SqlExpr source, int __filler)
:
    base(0)
{
    this.Specification = specification;
    this.Source = source;
}

[ExcludeFromCodeCoverage]
protected SqlTrimOperands(ref LocationInfo locationInfo, Option<SqlTrimOperandsSpec> specification, SqlExpr source)
:
    base(ref locationInfo, isError: false)
{
    this.Specification = specification;
    this.Source = source;
}

[ExcludeFromCodeCoverage]
protected SqlTrimOperands(ref LocationInfo locationInfo, bool isError) :
    base(ref locationInfo, isError)
{ }

[ExcludeFromCodeCoverage]
protected internal SqlTrimOperands(Sequence<PlainAtom> text)
:
    base(text)
{ }

[ExcludeFromCodeCoverage]
protected internal SqlTrimOperands(ref LocationInfo locationInfo)
:
    base(ref locationInfo, isError: true)
{ }

[ExcludeFromCodeCoverage]
protected SqlTrimOperands(PlainAtom node) : base(node)
{ }

[ExcludeFromCodeCoverage]
protected override int AstType { get { return SqlConstants.TrimOperands; } }

[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
    // Slot indices follow declaration order, with 0 for the specification and 1 for the source.
    // Any other index throws, which matches SlotCount of 2.
    switch(index)
    {
    case 0:
        return this.Specification.Fill(ref slot);
    case 1:
        return slot.Fill(this.Source);
    default:
        throw new ArgumentException("Index out of bounds");
    }
}

[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 2; } }

[ExcludeFromCodeCoverage]
public static Factory<SqlTrimOperands, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

[ExcludeFromCodeCoverage]
public SqlTrimOperands Copy(Option<SqlTrimOperandsSpec>? specification = null, SqlExpr source = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
{
    // An argument left null keeps the current member. Because specification is a nullable Option,
    // passing an empty Option clears it, whereas Source can only be replaced, never cleared.
    var node = SqlEmit.Instance.CreateTrimOperands((specification.HasValue ? specification.Value : Specification), (source ?? Source));
    TrackCopy(node, trackerTokenSource);
    return node;
}

[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
    // Each child goes through the replacer context and a fresh node is created, so this node's
    // readonly fields are left as they were.
    return SqlEmit.Instance.CreateTrimOperands(
    ctx.Apply(Specification), 
    ctx.Apply(Source));
}

[ExcludeFromCodeCoverage]
class NodeFactory : Factory<SqlTrimOperands, Builder>
{
    protected override SqlTrimOperands CreateErrorNode(ref LocationInfo location) { return new SqlTrimOperands(ref location); }
    protected override SqlTrimOperands CreateErrorNode(Sequence<PlainAtom> text) { return new SqlTrimOperands(text); }
    public override SqlTrimOperands.Builder CreateBuilder(SqlTrimOperands node) { return new SqlTrimOperands.Builder(node); }
}

static NodeFactory factory;
const long uniqueKey = 639276723485796012L;

[ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]
internal class Serializer : CompoundSerializer<SqlTrimOperands>
{
    public override long Key { get { return uniqueKey; } }

    protected override void WriteChildren(SqlTrimOperands node, SerializerContext ctx)
    {
        // Order must match CreateObject: specification first, then source.
        node.Specification.Serialize(ctx);
        ctx.Write<SqlExpr>(node.Source);
    }

    protected override SqlTrimOperands CreateObject(SerializerContext ctx)
    {
        // Goes through the filler constructor, so MemberValidation is not run on read.
        return new SqlTrimOperands(Option<SqlTrimOperandsSpec>.Read(ctx), (SqlExpr)ctx.Read(), 0);
    }
}

[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<SqlTrimOperands>
{
Member<SqlTrimOperandsSpec> specification;
Member<SqlExpr> source;

public Builder(SqlTrimOperands origin = null)
: base(origin)
{
    // Specification is copied only when present, so an absent one leaves the member unset; Source
    // is copied directly.
    if (origin != null)
    {
        if (origin.Specification.HasValue) { specification.Value = origin.Specification.Value; }
        source.Value = origin.Source;
    }
}

public override int TypeId { get { return SqlConstants.TrimOperands; } }

public SqlTrimOperandsSpec Specification
{
    get { return this.specification.Value; }
    set { this.specification.SetValue(value, this); }
}

// Factory value setter
public TBuilder GetSpecificationBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode  : Miberia.AnsiSql.AST.SqlTrimOperandsSpec where TBuilder : BaseBuilder, IAstBuilder<TNode>
{
    return GetBuilder(factory, ref this.specification);
}

// Setter by builder of specific type
public void SetSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode  : Miberia.AnsiSql.AST.SqlTrimOperandsSpec { this.specification.SetBuilder(builder, this); }
public MemberProxy<SqlTrimOperandsSpec> GetSpecificationSlot()
{ 
	return CreateMemberProxy<Builder, SqlTrimOperandsSpec>(this,
        (Builder builder) => ref builder.specification);
}

public SqlExpr Source
{
    get { return this.source.Value; }
    // Null is rejected at once because the built node requires a source.
    set { this.source.SetValue(value ?? throw new ArgumentNullException("value", "Source value can't be null."), this); }
}

// Factory value setter
public TBuilder GetSourceBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode  : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
{
    return GetBuilder(factory, ref this.source);
}

// Setter by builder of specific type
public void SetSourceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode  : Miberia.AnsiSql.AST.SqlExpr { this.source.SetBuilder(builder, this); }
public MemberProxy<SqlExpr> GetSourceSlot()
{ 
	return CreateMemberProxy<Builder, SqlExpr>(this,
        (Builder builder) => ref builder.source);
}

protected override SqlTrimOperands BuildImpl()
{
    if (this.Origin != null)
    {
        // When editing an existing node, the result comes from Copy, and a nested builder, if set,
        // takes precedence over a plain value. Option.New makes the nullable argument non-null, so
        // the builder's specification always replaces the origin's and never falls back to it.
        return this.Origin.Copy(
            Option.New((this.specification.Builder?.Build() ?? this.specification.Value)),
            this.source.GetValue(),base.CopyTrackerToken);
    }

    try
    {
        // SqlEmit.Instance.TrimOperands takes the source first and the specification second, the
        // reverse of the field order.
        return SqlEmit.Instance.TrimOperands(
        this.source.GetValue(),
        (this.specification.Builder?.Build() ?? this.specification.Value)
        );
    }
    catch (ArgumentNullException err)
    {
        // A null member found while building is reported through the base builder's missing-member
        // exception instead of the raw ArgumentNullException.
        throw GetMissingMemberException(err);
    }
}
}
}
}

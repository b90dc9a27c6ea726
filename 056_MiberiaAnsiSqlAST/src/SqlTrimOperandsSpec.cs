/*
 * Defines an immutable syntax-tree node with three optional children: a SqlTrimSpecification, a
 * character expression and a FROM keyword. No member is required, so validation always succeeds
 * and any combination, including all three empty, makes a valid node. The nested Builder stores
 * the keyword as a three-state bool? instead of a node, and Copy turns that flag back into
 * Keyword.From or an empty Option. The Serializer writes and reads the three Options in
 * declaration order, and GetSlot exposes them as slots 0 to 2.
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
/// Represents an AST for the grammar element: <code>TrimOperandsSpec</code>
/// </summary>
public class SqlTrimOperandsSpec : SqlCompound
{
public readonly Option<SqlTrimSpecification> Specification;
public readonly Option<SqlExpr> Character;
public readonly Option<SqlKeyword> From;

public const string NodeName = "TrimOperandsSpec";

[ExcludeFromCodeCoverage]
static bool MemberValidation()
{
    return true;
}

[ExcludeFromCodeCoverage]
internal SqlTrimOperandsSpec(Option<SqlTrimSpecification> specification, Option<SqlExpr> character, Option<SqlKeyword> from) : this(MemberValidation() ? specification : default, character, from, 0) { }

[ExcludeFromCodeCoverage]
internal SqlTrimOperandsSpec(Option<SqlTrimSpecification> specification, Option<SqlExpr> character, Option<SqlKeyword> from, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? specification : default, character, from) { }

[ExcludeFromCodeCoverage]
protected SqlTrimOperandsSpec(Option<SqlTrimSpecification> specification, Option<SqlExpr> character, Option<SqlKeyword> from, int __filler)
:
    base(0)
{
    this.Specification = specification;
    this.Character = character;
    this.From = from;
}

[ExcludeFromCodeCoverage]
protected SqlTrimOperandsSpec(ref LocationInfo locationInfo, Option<SqlTrimSpecification> specification, Option<SqlExpr> character, Option<SqlKeyword> from)
:
    base(ref locationInfo, isError: false)
{
    this.Specification = specification;
    this.Character = character;
    this.From = from;
}

[ExcludeFromCodeCoverage]
protected SqlTrimOperandsSpec(ref LocationInfo locationInfo, bool isError) :
    base(ref locationInfo, isError)
{ }

[ExcludeFromCodeCoverage]
protected internal SqlTrimOperandsSpec(Sequence<PlainAtom> text)
:
    base(text)
{ }

[ExcludeFromCodeCoverage]
protected internal SqlTrimOperandsSpec(ref LocationInfo locationInfo)
:
    base(ref locationInfo, isError: true)
{ }

[ExcludeFromCodeCoverage]
protected SqlTrimOperandsSpec(PlainAtom node) : base(node)
{ }

[ExcludeFromCodeCoverage]
protected override int AstType { get { return SqlConstants.TrimOperandsSpec; } }

[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
    // Slots follow declaration order (0 specification, 1 character, 2 From), and any other index
    // throws, matching SlotCount of 3.
    switch(index)
    {
    case 0:
        return this.Specification.Fill(ref slot);
    case 1:
        return this.Character.Fill(ref slot);
    case 2:
        return this.From.Fill(ref slot);
    default:
        throw new ArgumentException("Index out of bounds");
    }
}

[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 3; } }

[ExcludeFromCodeCoverage]
public static Factory<SqlTrimOperandsSpec, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

[ExcludeFromCodeCoverage]
public SqlTrimOperandsSpec Copy(Option<SqlTrimSpecification>? specification = null, Option<SqlExpr>? character = null, bool? from = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
{
    // from acts as a three-way switch: null keeps the current From, true inserts Keyword.From and
    // false removes it. For example, Copy(from: false) on a node that has FROM yields one whose
    // From is empty, with the other two members kept.
    var node = SqlEmit.Instance.CreateTrimOperandsSpec((specification.HasValue ? specification.Value : Specification), (character.HasValue ? character.Value : Character), (from.HasValue ? (from.Value ? Keyword.From : Option.Empty) : From));
    TrackCopy(node, trackerTokenSource);
    return node;
}

[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
    // Every child, including the keyword, goes through the replacer before a new node is created.
    return SqlEmit.Instance.CreateTrimOperandsSpec(
    ctx.Apply(Specification), 
    ctx.Apply(Character), 
    ctx.Apply(From));
}

[ExcludeFromCodeCoverage]
class NodeFactory : Factory<SqlTrimOperandsSpec, Builder>
{
    protected override SqlTrimOperandsSpec CreateErrorNode(ref LocationInfo location) { return new SqlTrimOperandsSpec(ref location); }
    protected override SqlTrimOperandsSpec CreateErrorNode(Sequence<PlainAtom> text) { return new SqlTrimOperandsSpec(text); }
    public override SqlTrimOperandsSpec.Builder CreateBuilder(SqlTrimOperandsSpec node) { return new SqlTrimOperandsSpec.Builder(node); }
}

static NodeFactory factory;
const long uniqueKey = 639276723485797322L;

[ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]
internal class Serializer : CompoundSerializer<SqlTrimOperandsSpec>
{
    public override long Key { get { return uniqueKey; } }

    protected override void WriteChildren(SqlTrimOperandsSpec node, SerializerContext ctx)
    {
        // Write order must stay in step with the read order in CreateObject.
        node.Specification.Serialize(ctx);
        node.Character.Serialize(ctx);
        node.From.Serialize(ctx);
    }

    protected override SqlTrimOperandsSpec CreateObject(SerializerContext ctx)
    {
        // Reads the three Options back in the order they were written and uses the filler
        // constructor.
        return new SqlTrimOperandsSpec(Option<SqlTrimSpecification>.Read(ctx), Option<SqlExpr>.Read(ctx), Option<SqlKeyword>.Read(ctx), 0);
    }
}

[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<SqlTrimOperandsSpec>
{
Member<SqlTrimSpecification> specification;
Member<SqlExpr> character;
/// <summary>
/// Three states: null means untouched, true means FROM is present, and false means it is absent.
/// Unlike the other two members it is a plain flag, not a Member, so it has no nested builder.
/// </summary>
bool? from;

public Builder(SqlTrimOperandsSpec origin = null)
: base(origin)
{
    if (origin != null)
    {
        if (origin.Specification.HasValue) { specification.Value = origin.Specification.Value; }
        if (origin.Character.HasValue) { character.Value = origin.Character.Value; }
        // HasValue is always true inside this branch, so from becomes true; an origin without FROM
        // leaves it null.
        if (origin.From.HasValue) { this.from = origin.From.HasValue; }
    }
}

public override int TypeId { get { return SqlConstants.TrimOperandsSpec; } }

public SqlTrimSpecification Specification
{
    get { return this.specification.Value; }
    set { this.specification.SetValue(value, this); }
}

// Factory value setter
public TBuilder GetSpecificationBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode  : Miberia.AnsiSql.AST.SqlTrimSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode>
{
    return GetBuilder(factory, ref this.specification);
}

// Setter by builder of specific type
public void SetSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode  : Miberia.AnsiSql.AST.SqlTrimSpecification { this.specification.SetBuilder(builder, this); }
public MemberProxy<SqlTrimSpecification> GetSpecificationSlot()
{ 
	return CreateMemberProxy<Builder, SqlTrimSpecification>(this,
        (Builder builder) => ref builder.specification);
}

public SqlExpr Character
{
    get { return this.character.Value; }
    set { this.character.SetValue(value, this); }
}

// Factory value setter
public TBuilder GetCharacterBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode  : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
{
    return GetBuilder(factory, ref this.character);
}

// Setter by builder of specific type
public void SetCharacterBuilder<TNode>(IAstBuilder<TNode> builder) where TNode  : Miberia.AnsiSql.AST.SqlExpr { this.character.SetBuilder(builder, this); }
public MemberProxy<SqlExpr> GetCharacterSlot()
{ 
	return CreateMemberProxy<Builder, SqlExpr>(this,
        (Builder builder) => ref builder.character);
}

public bool? From
{
    get { return from; }
    // The flag is a plain field with no Member.SetValue to go through, so SetModified is called
    // explicitly.
    set { this.from = value; SetModified(); }
}

protected override SqlTrimOperandsSpec BuildImpl()
{
    if (this.Origin != null)
    {
        // Specification and character are wrapped in Option.New, so they always replace the
        // origin's values, but from is passed as it stands, and null keeps the origin's From.
        // Example: a builder made from a node with FROM holds true and keeps the keyword; setting
        // From to false drops it.
        return this.Origin.Copy(
            Option.New((this.specification.Builder?.Build() ?? this.specification.Value)),
            Option.New((this.character.Builder?.Build() ?? this.character.Value)),
            this.from,base.CopyTrackerToken);
    }

    try
    {
        // Unlike the SqlTrimOperands builder, this path also hands the builder's comments to
        // SqlEmit.
        return SqlEmit.Instance.TrimOperandsSpec(
        (this.specification.Builder?.Build() ?? this.specification.Value),
        (this.character.Builder?.Build() ?? this.character.Value),
        this.from,base.Comments
        );
    }
    catch (ArgumentNullException err)
    {
        // Turns a null-argument failure into the base builder's missing-member exception.
        throw GetMissingMemberException(err);
    }
}
}
}
}

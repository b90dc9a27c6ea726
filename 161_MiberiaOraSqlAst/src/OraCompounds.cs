/*
 * Defines two immutable Oracle SQL syntax-tree nodes: a parenthesized, comma-separated list of
 * individual hash partitions, and a list partition that pairs a common body with its own
 * parenthesized item list. Each node validates its members when built from parts, exposes its
 * children through numbered slots, and rebuilds itself through OraEmit for copies and
 * replacements. Each node also has a lazily created factory for error nodes and builders, and an
 * exported serializer that writes children in slot order and reads them back in the same order.
 * Each node's nested Builder gathers edits and produces a new node, either by copying its origin
 * or by emitting a fresh one.
 */
using System;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
	using Miberia.AnsiSql.AST;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;

    /// <summary>
    /// Holds the opening parenthesis, the comma-separated items and the closing parenthesis as
    /// three read-only children.
    /// </summary>
    public class OraIndividualHashPartitions : OraCompound
    {
public readonly SqlPunctuator Lpar;
public readonly Sequence<OraIndividualHashPartitionItem,SqlComma> Items;
public readonly SqlPunctuator Rpar;
public const string NodeName = "IndividualHashPartitions";
/// <summary>
/// Runs MemberValidation before chaining, so a null member throws here instead of producing a
/// partly empty node; the conditional's null branch is never taken because validation either throws
/// or returns true.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal OraIndividualHashPartitions(SqlPunctuator lpar, Sequence<OraIndividualHashPartitionItem,SqlComma> items, SqlPunctuator rpar)
         : this(MemberValidation(lpar, items, rpar) ? lpar : null, items, rpar, 0) {}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
 private static bool MemberValidation(SqlPunctuator lpar, Sequence<OraIndividualHashPartitionItem,SqlComma> items, SqlPunctuator rpar)
{
// Reports only the first null member, checked in declaration order; for example, a non-null lpar
// with null items and null rpar gives the key "Items".
var nullMemberErrorKey = (lpar == null ? "Lpar" : (items == null ? "Items" : (rpar == null ? "Rpar" : null)));
if (nullMemberErrorKey != null)
{
throw new ArgumentNullException(nullMemberErrorKey, "OraIndividualHashPartitions must not contain null members.");
}
return true;
}

/// <summary>
/// The unused int parameter only gives this overload a distinct signature; it assigns members
/// without validation and is the path the serializer uses.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected OraIndividualHashPartitions(SqlPunctuator lpar, Sequence<OraIndividualHashPartitionItem,SqlComma> items, SqlPunctuator rpar, int __filler)
: base(0)
{
Lpar = lpar;
Items = items;
Rpar = rpar;
}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal OraIndividualHashPartitions(SqlPunctuator lpar, Sequence<OraIndividualHashPartitionItem,SqlComma> items, SqlPunctuator rpar, ref LocationInfo locationInfo)
: this(ref locationInfo, (MemberValidation(lpar, items, rpar) ? lpar : null), items, rpar) {}

/// <summary>
/// Passes isError false to the base, marking a well-formed node that carries a source location.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected OraIndividualHashPartitions(ref LocationInfo locationInfo,SqlPunctuator lpar, Sequence<OraIndividualHashPartitionItem,SqlComma> items, SqlPunctuator rpar)
: base(ref locationInfo, false)
{
Lpar = lpar;
Items = items;
Rpar = rpar;
}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected OraIndividualHashPartitions(ref LocationInfo locationInfo, bool isError)
: base(ref locationInfo, isError) {}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected internal OraIndividualHashPartitions(Sequence<PlainAtom> text)
: base(text) {}

/// <summary>
/// Passes isError true, so nodes built here are error nodes that carry only a location.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected internal OraIndividualHashPartitions(ref LocationInfo locationInfo)
: base(ref locationInfo, true) {}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected OraIndividualHashPartitions(PlainAtom node)
: base(node) {}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int AstType
{
get
{
return OraConstants.IndividualHashPartitions;
}
}
/// <summary>
/// Slot order is Lpar, Items, Rpar; SlotCount must stay equal to the number of cases handled here.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
switch (index)
{
case 0:
return slot.Fill(Lpar);
case 1:
// The sequence fills the slot itself rather than being stored as a single child.
return Items.Fill(ref slot);
case 2:
return slot.Fill(Rpar);
default:
throw new System.ArgumentException("Index out of bounds");
}
}
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int SlotCount
{
get
{
return 3;
}
}
/// <summary>
/// Created on first access to Factory and reused afterwards.
/// </summary>
private static NodeFactory factory = null;
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public static Factory<OraIndividualHashPartitions, OraIndividualHashPartitions.Builder> Factory
{
get
{
return factory ?? (factory = new NodeFactory());
}
}
/// <summary>
/// Only the items can be replaced; the parentheses are always taken from this node, and a null
/// items argument keeps the current sequence.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public OraIndividualHashPartitions Copy(Sequence<OraIndividualHashPartitionItem,SqlComma> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
{
	var node = OraEmit.Instance.CreateIndividualHashPartitions(Lpar, items ?? this.Items, Rpar);
	// Records the new node as a copy of this one, using the optional token source.
	TrackCopy(node, trackerTokenSource);

	return node;
}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
	// Every child, punctuators included, goes through the context before the node is rebuilt.
	return OraEmit.Instance.CreateIndividualHashPartitions(
ctx.Apply<SqlPunctuator>(Lpar),
ctx.Apply<OraIndividualHashPartitionItem,SqlComma>(Items),
ctx.Apply<SqlPunctuator>(Rpar));
}
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
private class NodeFactory : Factory<OraIndividualHashPartitions, OraIndividualHashPartitions.Builder>
{

protected override OraIndividualHashPartitions CreateErrorNode(ref LocationInfo location)
{
return new OraIndividualHashPartitions(ref location);
}
protected override OraIndividualHashPartitions CreateErrorNode(Sequence<PlainAtom> text)
{
return new OraIndividualHashPartitions(text);
}
public override OraIndividualHashPartitions.Builder CreateBuilder(OraIndividualHashPartitions node)
{
return new OraIndividualHashPartitions.Builder(node);
}
}
/// <summary>
/// Reported by the serializer as its Key.
/// </summary>
private const long uniqueKey = 639276723778827156L;

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]
internal class Serializer
: Compound.CompoundSerializer<OraIndividualHashPartitions>
{
    public override long Key { get { return uniqueKey; } }

    protected override void WriteChildren(OraIndividualHashPartitions node, SerializerContext ctx)
    {
        // Children are written in slot order, and CreateObject must read them back in exactly this
        // order.
        ctx.Write(node.Lpar);
        node.Items.Serialize(ctx);
        ctx.Write(node.Rpar);
    }

    protected override OraIndividualHashPartitions CreateObject(SerializerContext ctx)
    {
        // Uses the unvalidated constructor with the filler argument, so members are set exactly as
        // read.
        return new OraIndividualHashPartitions((SqlPunctuator)ctx.Read(),
Sequence<OraIndividualHashPartitionItem,SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
    }
}


/// <summary>
/// Tracks only the items; the parentheses are not editable through this builder.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]public class Builder : CompoundBuilder<OraIndividualHashPartitions>
{
private Sequence<OraIndividualHashPartitionItem,SqlComma> items;
private SequenceBuilder<OraIndividualHashPartitionItem,SqlComma> itemsBuilder;
public Builder(OraIndividualHashPartitions origin = null)
			: base(origin)
		{
			if (origin != null)
			{
items = origin.Items;
}
}

public override int TypeId
{
get
{
return OraConstants.IndividualHashPartitions;
}

}

public SequenceBuilder<OraIndividualHashPartitionItem,SqlComma> ItemsBuilder
{
get
{
// Created on first use from the current items, so edits made through it start from that sequence.
return itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder<OraIndividualHashPartitionItem,SqlComma>(this.items));
}
}

public Sequence<OraIndividualHashPartitionItem,SqlComma> Items
{
get
{
return this.items;
}
// Setting items discards any sequence builder so the next build uses the assigned value, and marks
// the builder modified.
set
{
this.items = value;
SetModified();
this.itemsBuilder = null;
}
}
/// <summary>
/// With an origin the result is a tracked copy that keeps the origin's parentheses; otherwise a new
/// node is emitted with the builder's comments. A pending sequence builder takes precedence over
/// the items field.
/// </summary>
protected override OraIndividualHashPartitions BuildImpl()
{
if (this.Origin != null)
{
return this.Origin.Copy(itemsBuilder?.Build() ?? items, CopyTrackerToken);
}
try
{
return OraEmit.Instance.IndividualHashPartitions(itemsBuilder?.Build() ?? items, Comments);
}
catch (ArgumentNullException c)
{
throw GetMissingMemberException(c);
}
}
}
}
/// <summary>
/// Holds a common list-partition body followed by a parenthesized, comma-separated item list,
/// making four read-only children.
/// </summary>
public class OraListPartition : OraTablePartitioningClause
    {
public readonly OraCommonListPartition Body;
public readonly SqlPunctuator Lpar;
public readonly Sequence<OraListPartitionItem,SqlComma> Items;
public readonly SqlPunctuator Rpar;
public const string NodeName = "ListPartition";
/// <summary>
/// Validates all four members before chaining, so a null member throws with its name rather than
/// yielding a partial node.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal OraListPartition(OraCommonListPartition body, SqlPunctuator lpar, Sequence<OraListPartitionItem,SqlComma> items, SqlPunctuator rpar)
         : this(MemberValidation(body, lpar, items, rpar) ? body : null, lpar, items, rpar, 0) {}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
 private static bool MemberValidation(OraCommonListPartition body, SqlPunctuator lpar, Sequence<OraListPartitionItem,SqlComma> items, SqlPunctuator rpar)
{
// Checks in declaration order, Body, Lpar, Items, Rpar, and names the first null found; for
// example, a null body and a null rpar give "Body".
var nullMemberErrorKey = (body == null ? "Body" : (lpar == null ? "Lpar" : (items == null ? "Items" : (rpar == null ? "Rpar" : null))));
if (nullMemberErrorKey != null)
{
throw new ArgumentNullException(nullMemberErrorKey, "OraListPartition must not contain null members.");
}
return true;
}

/// <summary>
/// Unvalidated path selected by the filler argument; the serializer's CreateObject calls it.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected OraListPartition(OraCommonListPartition body, SqlPunctuator lpar, Sequence<OraListPartitionItem,SqlComma> items, SqlPunctuator rpar, int __filler)
: base(0)
{
Body = body;
Lpar = lpar;
Items = items;
Rpar = rpar;
}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal OraListPartition(OraCommonListPartition body, SqlPunctuator lpar, Sequence<OraListPartitionItem,SqlComma> items, SqlPunctuator rpar, ref LocationInfo locationInfo)
: this(ref locationInfo, (MemberValidation(body, lpar, items, rpar) ? body : null), lpar, items, rpar) {}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected OraListPartition(ref LocationInfo locationInfo,OraCommonListPartition body, SqlPunctuator lpar, Sequence<OraListPartitionItem,SqlComma> items, SqlPunctuator rpar)
: base(ref locationInfo, false)
{
Body = body;
Lpar = lpar;
Items = items;
Rpar = rpar;
}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected OraListPartition(ref LocationInfo locationInfo, bool isError)
: base(ref locationInfo, isError) {}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected internal OraListPartition(Sequence<PlainAtom> text)
: base(text) {}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected internal OraListPartition(ref LocationInfo locationInfo)
: base(ref locationInfo, true) {}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected OraListPartition(PlainAtom node)
: base(node) {}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int AstType
{
get
{
return OraConstants.ListPartition;
}
}
/// <summary>
/// Slot order is Body, Lpar, Items, Rpar, matching SlotCount of four and the serializer's write
/// order.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
switch (index)
{
case 0:
return slot.Fill(Body);
case 1:
return slot.Fill(Lpar);
case 2:
return Items.Fill(ref slot);
case 3:
return slot.Fill(Rpar);
default:
throw new System.ArgumentException("Index out of bounds");
}
}
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override int SlotCount
{
get
{
return 4;
}
}
private static NodeFactory factory = null;
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public static Factory<OraListPartition, OraListPartition.Builder> Factory
{
get
{
return factory ?? (factory = new NodeFactory());
}
}
/// <summary>
/// Body and items can each be replaced, with null meaning keep the current one; the parentheses
/// always come from this node. For example, Copy(items: newItems) keeps this.Body and swaps only
/// the items.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public OraListPartition Copy(OraCommonListPartition body = null, Sequence<OraListPartitionItem,SqlComma> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
{
	var node = OraEmit.Instance.CreateListPartition(body ?? this.Body, Lpar, items ?? this.Items, Rpar);
	TrackCopy(node, trackerTokenSource);

	return node;
}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
	// Applies the context to each of the four children and emits a new node from the results.
	return OraEmit.Instance.CreateListPartition(
ctx.Apply<OraCommonListPartition>(Body),
ctx.Apply<SqlPunctuator>(Lpar),
ctx.Apply<OraListPartitionItem,SqlComma>(Items),
ctx.Apply<SqlPunctuator>(Rpar));
}
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
private class NodeFactory : Factory<OraListPartition, OraListPartition.Builder>
{

protected override OraListPartition CreateErrorNode(ref LocationInfo location)
{
return new OraListPartition(ref location);
}
protected override OraListPartition CreateErrorNode(Sequence<PlainAtom> text)
{
return new OraListPartition(text);
}
public override OraListPartition.Builder CreateBuilder(OraListPartition node)
{
return new OraListPartition.Builder(node);
}
}
private const long uniqueKey = 639276723778828796L;

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]
internal class Serializer
: Compound.CompoundSerializer<OraListPartition>
{
    public override long Key { get { return uniqueKey; } }

    /// <summary>
    /// The write order Body, Lpar, Items, Rpar must match the read order in CreateObject.
    /// </summary>
    protected override void WriteChildren(OraListPartition node, SerializerContext ctx)
    {
        ctx.Write(node.Body);
        ctx.Write(node.Lpar);
        node.Items.Serialize(ctx);
        ctx.Write(node.Rpar);
    }

    protected override OraListPartition CreateObject(SerializerContext ctx)
    {
        return new OraListPartition((OraCommonListPartition)ctx.Read(),
(SqlPunctuator)ctx.Read(), Sequence<OraListPartitionItem,SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
    }
}


[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]public class Builder : CompoundBuilder<OraListPartition>
{
/// <summary>
/// Holds either a plain body value or a nested builder for it; BuildImpl prefers the builder when
/// one is set.
/// </summary>
private Member<OraCommonListPartition> body;
private Sequence<OraListPartitionItem,SqlComma> items;
private SequenceBuilder<OraListPartitionItem,SqlComma> itemsBuilder;
public Builder(OraListPartition origin = null)
			: base(origin)
		{
			if (origin != null)
			{
// Assigns the origin's body directly to the value rather than through SetValue, which the Body
// setter uses.
body.Value = origin.Body;
items = origin.Items;
}
}

public override int TypeId
{
get
{
return OraConstants.ListPartition;
}

}

public OraCommonListPartition Body
{
get
{
return this.body.Value;
}
set
{
// Rejects null, so a body that was once set cannot be cleared through this setter.
this.body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this);
}
}

/// <summary>
/// Returns a nested builder of the requested type for the body, obtained through the given factory
/// and the body member.
/// </summary>
public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraCommonListPartition where TBuilder : BaseBuilder, IAstBuilder<TNode>
{
return GetBuilder<OraCommonListPartition, TNode, TBuilder>(factory, ref body);
}

public OraCommonListPartition.Builder GetBodyBuilder()
{
return GetBodyBuilder<OraCommonListPartition, OraCommonListPartition.Builder>(OraCommonListPartition.Factory);
}

/// <summary>
/// Replaces the body with a nested builder whose result is used at build time.
/// </summary>
public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraCommonListPartition
{
body.SetBuilder(builder, this);
}

public MemberProxy<OraCommonListPartition> GetBodySlot()
{
// Gives outside code a proxy that reads and writes this builder's body member by reference.
return CreateMemberProxy(this, sbd => ref sbd.body);
}


public SequenceBuilder<OraListPartitionItem,SqlComma> ItemsBuilder
{
get
{
// Lazily created from the current items; a later assignment to Items discards it.
return itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder<OraListPartitionItem,SqlComma>(this.items));
}
}

public Sequence<OraListPartitionItem,SqlComma> Items
{
get
{
return this.items;
}
set
{
this.items = value;
SetModified();
this.itemsBuilder = null;
}
}
/// <summary>
/// A pending body builder or items builder is built first and wins over the stored value; with an
/// origin the result is a tracked copy keeping the origin's parentheses, otherwise a new node is
/// emitted with the builder's comments.
/// </summary>
protected override OraListPartition BuildImpl()
{
if (this.Origin != null)
{
return this.Origin.Copy(body.Builder?.Build() ?? body.Value, itemsBuilder?.Build() ?? items, CopyTrackerToken);
}
try
{
return OraEmit.Instance.ListPartition(body.Builder?.Build() ?? body.Value, itemsBuilder?.Build() ?? items, Comments);
}
catch (ArgumentNullException c)
{
// A null member reported by the emitter is rethrown as the builder's missing-member exception.
throw GetMissingMemberException(c);
}
}
}
}
}

/*
 * Builds a BigQuery named-parameter node from two tokens, the At punctuator and the Name
 * identifier, and reports Name's text as its one name. The internal constructors validate both
 * members in the order At, then Name. Slots, serialization and Replace all handle the two children
 * in that same order. Copy and Builder can change only Name, so At always comes from the existing
 * node or, without one, is left to the emitter. Error nodes from NodeFactory leave both members
 * null.
 */
namespace Miberia.BQ.Sql.Ast
{
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

/// <summary>
/// As a SqlExprName, it answers name lookups with the identifier's text.
/// </summary>
public class BQNamedParameter : SqlExprName
        , IBQAst
{
/// <summary>
/// First child, slot 0; null on error nodes.
/// </summary>
public readonly SqlPunctuator At;

/// <summary>
/// Second child, slot 1; its Text is the parameter's name.
/// </summary>
public readonly SqlIdent Name;

/// <summary>
/// Yields exactly one entry, Name.Text, so it needs Name to be set.
/// </summary>
public override System.Collections.Generic.IEnumerable<string> Names
       {
            get
            {
                yield return this.Name.Text;
            }
        }
        /// <summary>
        /// Ignores format and always returns Name.Text unchanged.
        /// </summary>
        public override string GetName(NameFormat format)
       {
            return this.Name.Text;
        }
public const string NodeName = "NamedParameter";

/// <summary>
/// Set by the static constructor; each instance constructor reads it and discards the value.
/// </summary>
private static readonly Nil InitToken;

private static NodeFactory factory;
        /// <summary>
        /// MemberValidation throws or returns true, so both values reach the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
internal BQNamedParameter(SqlPunctuator at, SqlIdent name)
                : this(MemberValidation(at, name) ? at : null, name, 0)
{
}

        [ExcludeFromCodeCoverage]
private static bool MemberValidation(SqlPunctuator at, SqlIdent name)
{
    var paramName = (at == null) ? "At" :
        (name == null) ? "Name" : null;
    if (paramName != null)
    {
        throw new ArgumentNullException(paramName, "BQNamedParameter must not contain null members.");
    }
    return true;
}

        /// <summary>
        /// __filler only separates this unchecked overload from the validating one;
        /// Serializer.CreateObject uses it, skipping the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
protected BQNamedParameter(SqlPunctuator at, SqlIdent name, int __filler)
                : base(0)
{
    _ = InitToken;

    this.At = at;
    this.Name = name;
}

        /// <summary>
        /// Validation runs in the initializer, before the base constructor, and the reordered
        /// arguments select the protected location overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
internal BQNamedParameter(SqlPunctuator at, SqlIdent name, ref LocationInfo locationInfo)
                : this(ref locationInfo, at = MemberValidation(at, name) ? at : null, name)
{
}

        [ExcludeFromCodeCoverage]
protected BQNamedParameter(ref LocationInfo locationInfo, SqlPunctuator at, SqlIdent name)
                : base(ref locationInfo, false)
{
    _ = InitToken;

    this.At = at;
    this.Name = name;
}

        [ExcludeFromCodeCoverage]
protected BQNamedParameter(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
{
    _ = InitToken;
}

        [ExcludeFromCodeCoverage]
protected internal BQNamedParameter(Sequence<PlainAtom> text)
                : base(text)
{
    _ = InitToken;
}

        /// <summary>
        /// Error node at a location: isError is true and both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
protected internal BQNamedParameter(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
{
    _ = InitToken;
}

        [ExcludeFromCodeCoverage]
protected BQNamedParameter(PlainAtom node)
                : base(node)
{
    _ = InitToken;
}

        [ExcludeFromCodeCoverage]
protected override int AstType
{
    get
    {
        return BQConstants.NamedParameter;
    }
}

        [ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
    switch (index)
    {
        case 0:
            return slot.Fill(this.At);
        case 1:
            return slot.Fill(this.Name);
            default:
                throw new ArgumentException("Index out of bounds");
    }
}

        [ExcludeFromCodeCoverage]
protected override int SlotCount
{
    get
    {
        return 2;
    }
}

        [ExcludeFromCodeCoverage]
public static Factory<BQNamedParameter, BQNamedParameter.Builder> Factory
{
    get
    {
        // Creates the NodeFactory on first access and caches it.
        return factory ?? (factory = new NodeFactory());
    }
}

        /// <summary>
        /// Only Name can be swapped, and a null argument keeps the current Name; At is always
        /// carried over from this node before TrackCopy links the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
public BQNamedParameter Copy(SqlIdent name = null, ICopyTrackerTokenSource trackerTokenSource = null)
{
    var result = BQEmit.Instance.CreateNamedParameter(
        this.At,
        name ?? this.Name);
    this.TrackCopy(result, trackerTokenSource);
    return result;
}

        [ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
    return BQEmit.Instance.CreateNamedParameter(
        ctx.Apply(this.At),
        ctx.Apply(this.Name));
}

        [ExcludeFromCodeCoverage]
public override LanguageServices Services
{
    get
    {
        return BQLanguageServices.Instance;
    }
}

static BQNamedParameter()
{
    InitToken = BQLanguageServices.InitToken;
}
        /// <summary>
        /// Creates error nodes from a location or raw text, and Builders over an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
private class NodeFactory : Factory<BQNamedParameter, BQNamedParameter.Builder>
{
            protected override BQNamedParameter CreateErrorNode(ref LocationInfo location)
    {
        return new BQNamedParameter(ref location);
    }
            protected override BQNamedParameter CreateErrorNode(Sequence<PlainAtom> text)
    {
        return new BQNamedParameter(text);
    }
            public override BQNamedParameter.Builder CreateBuilder(BQNamedParameter node)
    {
        return new BQNamedParameter.Builder(node);
    }
}
private const long uniqueKey = 639276723730119375L;

        /// <summary>
        /// Registered as ISerializerDelegate and keyed by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
internal class Serializer : CompoundSerializer<BQNamedParameter>
{

        public override long Key
        {
            get
            {
                return BQNamedParameter.uniqueKey;
            }
        }


    /// <summary>
    /// Writes At, then Name; CreateObject must read them back in that order.
    /// </summary>
    protected override void WriteChildren(BQNamedParameter node, SerializerContext ctx)
    {
        ctx.Write(node.At);
        ctx.Write(node.Name);
    }

        protected override BQNamedParameter CreateObject(SerializerContext ctx)
    {
        return new BQNamedParameter(
            (SqlPunctuator)ctx.Read(),
            (SqlIdent)ctx.Read(), 0);
    }
}
        /// <summary>
        /// Only Name is editable; At is never held here.
        /// </summary>
        [ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<BQNamedParameter>
{
            private SqlIdent name;

            public Builder(BQNamedParameter origin = null)
                : base(origin)
    {
if (origin != null)
        {
            this.name = origin.Name;
        }
    }

            public override int TypeId
    {
        get { return BQConstants.NamedParameter; }
    }
    public SqlIdent Name
    {
        get
        {
            return this.name;
        }
        set
        {
                // A null Name is refused only without an origin; with one, null means keep the
                // origin's Name in Copy.
                if (this.Origin == null && value == null)
            throw new ArgumentNullException("value", "Name value can't be null.");
            this.name = value;
            this.SetModified();
        }
    }


            /// <summary>
            /// With an origin, Copy keeps At and applies the builder's Name and tracker token;
            /// otherwise only name and the builder's comments go to the emitter.
            /// </summary>
            protected override BQNamedParameter BuildImpl()
    {
        if (this.Origin != null)
        {
            return this.Origin.Copy(
                    this.name,
                this.CopyTrackerToken);
        }
        try
        {
            return BQEmit.Instance.NamedParameter(
                    name, base.Comments);
        }
        catch (ArgumentNullException e)
        {
            // An ArgumentNullException from the emitter, for example when Name was never set,
            // becomes the builder's missing-member exception.
            throw this.GetMissingMemberException(e);
        }
    }
}
}
}

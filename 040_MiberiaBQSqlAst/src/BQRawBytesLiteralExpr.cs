/*
 * Builds a BigQuery SQL expression node holding one raw-bytes literal token. The node supports
 * validated creation, slot access, copying, replacement, serialization and a Builder. Internal
 * constructors reject a null literal, while the protected overloads used by deserialization and
 * NodeFactory's error nodes take it as given. Copy, Replace and Builder.BuildImpl create new nodes
 * through BQEmit.Instance, and Serializer stores the literal as the single child. Instance
 * constructors read InitToken, which the static constructor fills from
 * BQLanguageServices.InitToken.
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
public class BQRawBytesLiteralExpr : SqlExpr
        , IBQAst
{
/// <summary>
/// Sole child and slot 0; null on error nodes.
/// </summary>
public readonly BQRawBytesLiteral LiteralValue;

public const string NodeName = "RawBytesLiteralExpr";

/// <summary>
/// Copied from BQLanguageServices.InitToken in the static constructor; each instance constructor
/// reads it and discards the value.
/// </summary>
private static readonly Nil InitToken;

private static NodeFactory factory;

/// <summary>
/// Reports Unary precedence to the SqlExpr base for this literal.
/// </summary>
protected override Precedence Precedence
       {
            get
            {
                return Precedence.Unary;
            }
        }
        /// <summary>
        /// MemberValidation throws on null or returns true, so the literal always passes through to
        /// the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
internal BQRawBytesLiteralExpr(BQRawBytesLiteral literalValue)
                : this(MemberValidation(literalValue) ? literalValue : null, 0)
{
}

        [ExcludeFromCodeCoverage]
private static bool MemberValidation(BQRawBytesLiteral literalValue)
{
    var paramName = (literalValue == null) ? "LiteralValue" : null;
    if (paramName != null)
    {
        throw new ArgumentNullException(paramName, "BQRawBytesLiteralExpr must not contain null members.");
    }
    return true;
}

        /// <summary>
        /// The __filler parameter marks this unchecked overload; Serializer.CreateObject calls it,
        /// so no null check happens on deserialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
protected BQRawBytesLiteralExpr(BQRawBytesLiteral literalValue, int __filler)
                : base(0)
{
    _ = InitToken;

    this.LiteralValue = literalValue;
}

        /// <summary>
        /// Validates inside the initializer, before the base constructor, then the reversed
        /// argument order picks the protected location overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
internal BQRawBytesLiteralExpr(BQRawBytesLiteral literalValue, ref LocationInfo locationInfo)
                : this(ref locationInfo, literalValue = MemberValidation(literalValue) ? literalValue : null)
{
}

        [ExcludeFromCodeCoverage]
protected BQRawBytesLiteralExpr(ref LocationInfo locationInfo, BQRawBytesLiteral literalValue)
                : base(ref locationInfo, false)
{
    _ = InitToken;

    this.LiteralValue = literalValue;
}

        /// <summary>
        /// Keeps LiteralValue null and forwards the caller's isError flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
protected BQRawBytesLiteralExpr(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
{
    _ = InitToken;
}

        /// <summary>
        /// NodeFactory builds text-based error nodes here; no literal is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
protected internal BQRawBytesLiteralExpr(Sequence<PlainAtom> text)
                : base(text)
{
    _ = InitToken;
}

        /// <summary>
        /// Location-based error node: isError true, literal null.
        /// </summary>
        [ExcludeFromCodeCoverage]
protected internal BQRawBytesLiteralExpr(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
{
    _ = InitToken;
}

        [ExcludeFromCodeCoverage]
protected BQRawBytesLiteralExpr(PlainAtom node)
                : base(node)
{
    _ = InitToken;
}

        [ExcludeFromCodeCoverage]
protected override int AstType
{
    get
    {
        return BQConstants.RawBytesLiteralExpr;
    }
}

        [ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
    switch (index)
    {
        case 0:
            return slot.Fill(this.LiteralValue);
            default:
                throw new ArgumentException("Index out of bounds");
    }
}

        [ExcludeFromCodeCoverage]
protected override int SlotCount
{
    get
    {
        return 1;
    }
}

        [ExcludeFromCodeCoverage]
public static Factory<BQRawBytesLiteralExpr, BQRawBytesLiteralExpr.Builder> Factory
{
    get
    {
        // The factory is built on first access and reused afterwards.
        return factory ?? (factory = new NodeFactory());
    }
}

        /// <summary>
        /// Passing null keeps this node's literal, so a copy always has one; TrackCopy then records
        /// the copy against this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
public BQRawBytesLiteralExpr Copy(BQRawBytesLiteral literalValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
{
    var result = BQEmit.Instance.CreateRawBytesLiteralExpr(literalValue ?? this.LiteralValue);
    this.TrackCopy(result, trackerTokenSource);
    return result;
}

        [ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
    return BQEmit.Instance.CreateRawBytesLiteralExpr(
        ctx.Apply(this.LiteralValue));
}

        [ExcludeFromCodeCoverage]
public override LanguageServices Services
{
    get
    {
        return BQLanguageServices.Instance;
    }
}

static BQRawBytesLiteralExpr()
{
    InitToken = BQLanguageServices.InitToken;
}
        /// <summary>
        /// Makes error nodes and Builders for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
private class NodeFactory : Factory<BQRawBytesLiteralExpr, BQRawBytesLiteralExpr.Builder>
{
            protected override BQRawBytesLiteralExpr CreateErrorNode(ref LocationInfo location)
    {
        return new BQRawBytesLiteralExpr(ref location);
    }
            protected override BQRawBytesLiteralExpr CreateErrorNode(Sequence<PlainAtom> text)
    {
        return new BQRawBytesLiteralExpr(text);
    }
            public override BQRawBytesLiteralExpr.Builder CreateBuilder(BQRawBytesLiteralExpr node)
    {
        return new BQRawBytesLiteralExpr.Builder(node);
    }
}
private const long uniqueKey = 639276723730121575L;

        /// <summary>
        /// Exported as an ISerializerDelegate and keyed by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
internal class Serializer : CompoundSerializer<BQRawBytesLiteralExpr>
{

        public override long Key
        {
            get
            {
                return BQRawBytesLiteralExpr.uniqueKey;
            }
        }


    protected override void WriteChildren(BQRawBytesLiteralExpr node, SerializerContext ctx)
    {
        ctx.Write(node.LiteralValue);
    }

        /// <summary>
        /// Reads back the single child written by WriteChildren.
        /// </summary>
        protected override BQRawBytesLiteralExpr CreateObject(SerializerContext ctx)
    {
        return new BQRawBytesLiteralExpr(
            (BQRawBytesLiteral)ctx.Read(), 0);
    }
}
        [ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<BQRawBytesLiteralExpr>
{
            private BQRawBytesLiteral literalValue;

            /// <summary>
            /// Seeding from an origin copies its literal; otherwise the literal is null until
            /// assigned.
            /// </summary>
            public Builder(BQRawBytesLiteralExpr origin = null)
                : base(origin)
    {
if (origin != null)
        {
            this.literalValue = origin.LiteralValue;
        }
    }

            public override int TypeId
    {
        get { return BQConstants.RawBytesLiteralExpr; }
    }
    public BQRawBytesLiteral LiteralValue
    {
        get
        {
            return this.literalValue;
        }
        set
        {
                // Null is refused only without an origin, where there is no value to fall back on;
                // with an origin, Copy keeps the origin's literal.
                if (this.Origin == null && value == null)
            throw new ArgumentNullException("value", "LiteralValue value can't be null.");
            this.literalValue = value;
            this.SetModified();
        }
    }


            protected override BQRawBytesLiteralExpr BuildImpl()
    {
        // An origin leads to Copy with the tracker token; otherwise the emitter builds a new node.
        if (this.Origin != null)
        {
            return this.Origin.Copy(
                    this.literalValue,
                this.CopyTrackerToken);
        }
        try
        {
            return BQEmit.Instance.RawBytesLiteralExpr(
                        literalValue);
        }
        catch (ArgumentNullException e)
        {
            // Converts an ArgumentNullException from the emitter, as when the literal was never
            // set, into the builder's missing-member exception.
            throw this.GetMissingMemberException(e);
        }
    }
}
}
}

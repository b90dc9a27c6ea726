/*
 * Builds a BigQuery SQL expression node holding one multiple-quotes literal token. The node
 * supports validated creation, slot-based child access, copying, replacement, serialization and an
 * incremental Builder. Parsers reach it through the internal validating constructors or BQEmit,
 * while error recovery goes through NodeFactory and leaves the literal null. The single child is
 * slot 0: Serializer writes and reads it in that position, and Copy, Replace and Builder.BuildImpl
 * all rebuild the node through BQEmit.Instance. Each instance constructor reads InitToken, which
 * the static constructor copies from BQLanguageServices.InitToken.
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
/// Exposes the literal's text as the expression's value through GetValue.
/// </summary>
public class BQMultipleQuotesLiteralExpr : SqlExpr
        , ISqlExpressionWithValue, IBQAst
{
/// <summary>
/// The only child; it is non-null on nodes from the validating constructors and null on error
/// nodes.
/// </summary>
public readonly BQMultipleQuotesLiteral LiteralValue;

public const string NodeName = "MultipleQuotesLiteralExpr";

/// <summary>
/// Assigned once by the static constructor and read, with the value discarded, by every instance
/// constructor.
/// </summary>
private static readonly Nil InitToken;

/// <summary>
/// Holds the NodeFactory, created on the first read of Factory.
/// </summary>
private static NodeFactory factory;
    /// <summary>
    /// Returns the literal token's Text as is; it dereferences LiteralValue, so it needs a node
    /// whose literal is set.
    /// </summary>
    public string GetValue(){
        return this.LiteralValue.Text;
}
/// <summary>
/// The SqlExpr base is told that this literal has Unary precedence.
/// </summary>
protected override Precedence Precedence
       {
            get
            {
                return Precedence.Unary;
            }
        }
        /// <summary>
        /// MemberValidation either throws or returns true, so this ternary always forwards
        /// literalValue to the unchecked overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
internal BQMultipleQuotesLiteralExpr(BQMultipleQuotesLiteral literalValue)
                : this(MemberValidation(literalValue) ? literalValue : null, 0)
{
}

        /// <summary>
        /// Throws ArgumentNullException naming the null member; returning true lets it run inside a
        /// constructor initializer, where statements are not allowed.
        /// </summary>
        [ExcludeFromCodeCoverage]
private static bool MemberValidation(BQMultipleQuotesLiteral literalValue)
{
    var paramName = (literalValue == null) ? "LiteralValue" : null;
    if (paramName != null)
    {
        throw new ArgumentNullException(paramName, "BQMultipleQuotesLiteralExpr must not contain null members.");
    }
    return true;
}

        /// <summary>
        /// The unused __filler parameter keeps this unchecked overload apart from the internal
        /// validating one; Serializer.CreateObject calls it directly, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
protected BQMultipleQuotesLiteralExpr(BQMultipleQuotesLiteral literalValue, int __filler)
                : base(0)
{
    _ = InitToken;

    this.LiteralValue = literalValue;
}

        /// <summary>
        /// The assignment in the initializer validates before the base constructor runs, and the
        /// swapped argument order selects the protected location overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
internal BQMultipleQuotesLiteralExpr(BQMultipleQuotesLiteral literalValue, ref LocationInfo locationInfo)
                : this(ref locationInfo, literalValue = MemberValidation(literalValue) ? literalValue : null)
{
}

        [ExcludeFromCodeCoverage]
protected BQMultipleQuotesLiteralExpr(ref LocationInfo locationInfo, BQMultipleQuotesLiteral literalValue)
                : base(ref locationInfo, false)
{
    _ = InitToken;

    this.LiteralValue = literalValue;
}

        /// <summary>
        /// Leaves LiteralValue null and passes the caller's isError flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
protected BQMultipleQuotesLiteralExpr(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
{
    _ = InitToken;
}

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode to build a node from raw text, with no literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
protected internal BQMultipleQuotesLiteralExpr(Sequence<PlainAtom> text)
                : base(text)
{
    _ = InitToken;
}

        /// <summary>
        /// Error node at a location: isError is true and LiteralValue stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
protected internal BQMultipleQuotesLiteralExpr(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
{
    _ = InitToken;
}

        [ExcludeFromCodeCoverage]
protected BQMultipleQuotesLiteralExpr(PlainAtom node)
                : base(node)
{
    _ = InitToken;
}

        [ExcludeFromCodeCoverage]
protected override int AstType
{
    get
    {
        return BQConstants.MultipleQuotesLiteralExpr;
    }
}

        /// <summary>
        /// Slot 0 is LiteralValue; any other index throws, matching a SlotCount of 1.
        /// </summary>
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
public static Factory<BQMultipleQuotesLiteralExpr, BQMultipleQuotesLiteralExpr.Builder> Factory
{
    get
    {
        // The ?? assignment creates the factory on the first call; later calls return the cached
        // instance.
        return factory ?? (factory = new NodeFactory());
    }
}

        /// <summary>
        /// A null argument keeps the current literal, so Copy can swap the literal but never clear
        /// it; TrackCopy then links the result to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
public BQMultipleQuotesLiteralExpr Copy(BQMultipleQuotesLiteral literalValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
{
    var result = BQEmit.Instance.CreateMultipleQuotesLiteralExpr(literalValue ?? this.LiteralValue);
    this.TrackCopy(result, trackerTokenSource);
    return result;
}

        /// <summary>
        /// Runs the replacer over the literal child and emits a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
    return BQEmit.Instance.CreateMultipleQuotesLiteralExpr(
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

static BQMultipleQuotesLiteralExpr()
{
    InitToken = BQLanguageServices.InitToken;
}
        /// <summary>
        /// Supplies error nodes from a location or raw text, and Builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
private class NodeFactory : Factory<BQMultipleQuotesLiteralExpr, BQMultipleQuotesLiteralExpr.Builder>
{
            protected override BQMultipleQuotesLiteralExpr CreateErrorNode(ref LocationInfo location)
    {
        return new BQMultipleQuotesLiteralExpr(ref location);
    }
            protected override BQMultipleQuotesLiteralExpr CreateErrorNode(Sequence<PlainAtom> text)
    {
        return new BQMultipleQuotesLiteralExpr(text);
    }
            public override BQMultipleQuotesLiteralExpr.Builder CreateBuilder(BQMultipleQuotesLiteralExpr node)
    {
        return new BQMultipleQuotesLiteralExpr.Builder(node);
    }
}
private const long uniqueKey = 639276723730117008L;

        /// <summary>
        /// Exported as ISerializerDelegate for composition; it identifies itself by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
internal class Serializer : CompoundSerializer<BQMultipleQuotesLiteralExpr>
{

        public override long Key
        {
            get
            {
                return BQMultipleQuotesLiteralExpr.uniqueKey;
            }
        }


    protected override void WriteChildren(BQMultipleQuotesLiteralExpr node, SerializerContext ctx)
    {
        ctx.Write(node.LiteralValue);
    }

        /// <summary>
        /// Reads the child in the order WriteChildren wrote it.
        /// </summary>
        protected override BQMultipleQuotesLiteralExpr CreateObject(SerializerContext ctx)
    {
        return new BQMultipleQuotesLiteralExpr(
            (BQMultipleQuotesLiteral)ctx.Read(), 0);
    }
}
        [ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<BQMultipleQuotesLiteralExpr>
{
            private BQMultipleQuotesLiteral literalValue;

            /// <summary>
            /// With an origin, the builder starts from the origin's literal; without one, the
            /// literal stays null until set.
            /// </summary>
            public Builder(BQMultipleQuotesLiteralExpr origin = null)
                : base(origin)
    {
if (origin != null)
        {
            this.literalValue = origin.LiteralValue;
        }
    }

            public override int TypeId
    {
        get { return BQConstants.MultipleQuotesLiteralExpr; }
    }
    public BQMultipleQuotesLiteral LiteralValue
    {
        get
        {
            return this.literalValue;
        }
        set
        {
                // Null is refused only without an origin; with one, a null literal makes
                // BuildImpl's Copy keep the origin's value.
                if (this.Origin == null && value == null)
            throw new ArgumentNullException("value", "LiteralValue value can't be null.");
            this.literalValue = value;
            this.SetModified();
        }
    }


            protected override BQMultipleQuotesLiteralExpr BuildImpl()
    {
        // An origin means the node is rebuilt by Copy using the builder's tracker token; otherwise
        // the emitter creates a fresh node.
        if (this.Origin != null)
        {
            return this.Origin.Copy(
                    this.literalValue,
                this.CopyTrackerToken);
        }
        try
        {
            return BQEmit.Instance.MultipleQuotesLiteralExpr(
                        literalValue);
        }
        catch (ArgumentNullException e)
        {
            // An ArgumentNullException from the emitter, such as when LiteralValue was never set,
            // is turned into the builder's missing-member exception.
            throw this.GetMissingMemberException(e);
        }
    }
}
}
}

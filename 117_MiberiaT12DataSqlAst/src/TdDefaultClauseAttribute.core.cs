/*
 * Immutable default-clause attribute node that wraps one SqlDefaultClause child. The internal
 * constructors run MemberValidation, so a null clause throws ArgumentNullException, and then chain
 * to protected constructors that only store the value. The serializer builds nodes through the
 * int-filler constructor, which skips that check. Tree code reads the child through SlotCount and
 * GetSlot, Replace rebuilds the node around the replaced child, and Copy goes through TdEmit. A
 * lazily created NodeFactory makes error nodes and builders, and the Serializer, exported through
 * MEF, writes and reads the one child under a fixed key.
 */
namespace Miberia.T12Data.Sql.Ast;

using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

public partial class TdDefaultClauseAttribute : TdDataTypeAttribute, ISqlDefaultValueColumnOption
{
    public readonly SqlDefaultClause DefaultClause;

    public const string NodeName = "DefaultClauseAttribute";

    private static NodeFactory factory;

    /// <summary>
    /// Returned as the serializer's Key to tag this node kind in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723623547886L;

    [ExcludeFromCodeCoverage]
    internal TdDefaultClauseAttribute(
        SqlDefaultClause defaultClause) :
            this(MemberValidation(defaultClause)
                ? defaultClause
                : null,
            0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlDefaultClause defaultClause)
    {
        // The message string becomes the exception's parameter name, which identifies the null
        // member.
        var message =
            defaultClause == null
                ? "DefaultClause"
                : null;

        if (message != null)
        {
            throw new System.ArgumentNullException(message,
                "TdDefaultClauseAttribute must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// The filler argument only sets this overload apart from the validating one with the same
    /// clause parameter; this one stores the clause unchecked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdDefaultClauseAttribute(
        SqlDefaultClause defaultClause,
        int __filler) : base(0)
    {
        DefaultClause = defaultClause;
    }

    [ExcludeFromCodeCoverage]
    internal TdDefaultClauseAttribute(
        SqlDefaultClause defaultClause,
            ref LocationInfo locationInfo) :
                this(ref locationInfo,
                    MemberValidation(defaultClause)
                        ? defaultClause
                        : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdDefaultClauseAttribute(
        ref LocationInfo locationInfo,
        SqlDefaultClause defaultClause) :
                            base(locationInfo: ref locationInfo, false)

    {
        DefaultClause = defaultClause;
    }

    [ExcludeFromCodeCoverage]
    protected TdDefaultClauseAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdDefaultClauseAttribute(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// The error-node form for a location: true is passed as the error flag and no clause is
    /// stored.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdDefaultClauseAttribute(
        ref LocationInfo locationInfo) :
            base(locationInfo: ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdDefaultClauseAttribute(
        PlainAtom node) :
            base(node: node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.DefaultClauseAttribute;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the only slot, matching SlotCount of 1; any other index throws.
        if (index == 0)
        {
            return slot.Fill(this.DefaultClause);
        }

        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    public static Factory<TdDefaultClauseAttribute, TdDefaultClauseAttribute.Builder> Factory =>
        factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    public TdDefaultClauseAttribute Copy(
            Option<SqlDefaultOption>? defaultOption = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The option override and the tracker source go to the clause's own Copy. TrackCopy then
        // records the new node against this one through the same token source.
        var node = TdEmit.Instance.CreateDefaultClauseAttribute(
            this.DefaultClause.Copy(defaultOption: defaultOption, trackerTokenSource: trackerTokenSource)
        );
        this.TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // The replacer context may substitute the child; a new node is always emitted around the
        // result.
        return TdEmit.Instance.CreateDefaultClauseAttribute(
            ctx.Apply(DefaultClause));
    }

    [ExcludeFromCodeCoverage]
    private sealed class NodeFactory : Factory<TdDefaultClauseAttribute, TdDefaultClauseAttribute.Builder>
    {
        /// <summary>
        /// Error nodes come either from a location alone or from raw text, and neither carries a
        /// clause.
        /// </summary>
        protected override TdDefaultClauseAttribute CreateErrorNode(
            ref LocationInfo location) => new TdDefaultClauseAttribute(ref location);

        protected override TdDefaultClauseAttribute CreateErrorNode(
            Sequence<PlainAtom> text) => new TdDefaultClauseAttribute(text);

        public override Builder CreateBuilder(TdDefaultClauseAttribute node) => new Builder(node);
    }


    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdDefaultClauseAttribute>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdDefaultClauseAttribute node, SerializerContext ctx)
        {
            ctx.Write(node.DefaultClause);
        }

        protected override TdDefaultClauseAttribute CreateObject(SerializerContext ctx)
        {
            // The single Read matches the single Write above. The filler constructor stores
            // whatever was read without validation.
            return new TdDefaultClauseAttribute(
                defaultClause: (SqlDefaultClause)ctx.Read(),
                __filler: 0);
        }
    }
}

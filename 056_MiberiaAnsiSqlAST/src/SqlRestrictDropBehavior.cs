/*
 * Syntax-tree node for a drop behavior that holds one keyword child, Restrict. Internal
 * constructors reject a null child before storing it, while the serializer restores the node
 * through an overload without that check. NodeFactory makes error nodes that keep only a location
 * or text and leave Restrict null. GetSlot exposes the single child at index 0. Copy and Replace
 * build new nodes through SqlEmit.Instance, and Builder copies an origin or asks SqlEmit for a new
 * node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
public class SqlRestrictDropBehavior : SqlDropBehavior
{
    /// <summary>
    ///     Contains the following member(s): Restrict.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlRestrictDropBehavior(SqlKeyword restrict)
        : this(MemberValidation(restrict) ? restrict : null, 0)
    {
    }

    /// <summary>
    /// Runs in the constructor initializer, so a null restrict throws ArgumentNullException before
    /// the base constructor runs; otherwise it returns true and the caller's conditional passes
    /// restrict through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword restrict)
    {
        if (restrict == null) throw new ArgumentNullException(nameof(Restrict), "SqlRestrictDropBehavior must not contain null members.");
        return true;
    }
    /// <summary>
    /// Assigns Restrict without a null check. The int only selects the overload that
    /// Serializer.CreateObject uses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlRestrictDropBehavior(SqlKeyword restrict, int __filler)
        : base(0)
    {
        Restrict = restrict;
    }
    /// <summary>
    /// Null-checks like the plain constructor, then keeps the location with the error flag cleared.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlRestrictDropBehavior(SqlKeyword restrict, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(restrict) ? restrict : null)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlRestrictDropBehavior(ref LocationInfo locationInfo, SqlKeyword restrict)
        : base(ref locationInfo, false)
    {
        Restrict = restrict;
    }
    /// <summary>
    /// Restrict stays null; the caller picks the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlRestrictDropBehavior(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    /// <param name="text">Normalized text of this node.  Used to report syntax errors.</param>
    protected internal SqlRestrictDropBehavior(Sequence<PlainAtom> text)
        : base(text) { }
    /// <summary>
    /// Error-node form used by NodeFactory: Restrict stays null and the base is told the node is an
    /// error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlRestrictDropBehavior(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected SqlRestrictDropBehavior(PlainAtom node)
        : base(node) { }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.RestrictDropBehavior; } }
    /// <summary>
    /// Only index 0 is valid and returns Restrict, matching SlotCount of 1; index 1 or any other
    /// value throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0) return slot.Fill(Restrict);
        throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    /// <summary>
    /// The NodeFactory is built on first access and cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlRestrictDropBehavior, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Exported as an ISerializerDelegate; Key links the stored data to this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlRestrictDropBehavior>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(SqlRestrictDropBehavior node, SerializerContext ctx)
        {
            ctx.Write(node.Restrict);
        }
        protected override SqlRestrictDropBehavior CreateObject(SerializerContext ctx)
        {
            // Reads back exactly the one child that WriteChildren wrote.
            return new SqlRestrictDropBehavior((SqlKeyword)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// SqlEmit makes a new node with the current Restrict, and TrackCopy records it with the
    /// optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlRestrictDropBehavior Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copyInstance = SqlEmit.Instance.CreateRestrictDropBehavior(Restrict);
        TrackCopy(copyInstance, trackerTokenSource);
        return copyInstance;
    }
    /// <summary>
    /// Builds a new node from Restrict after ctx.Apply has mapped it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SqlEmit.Instance.CreateRestrictDropBehavior(ctx.Apply(Restrict));
    }

    public readonly SqlKeyword Restrict;

    private static NodeFactory factory;
    /// <summary>
    /// Serializer key for this type, distinct from the keys of the isolation-level nodes.
    /// </summary>
    private const long uniqueKey = 639276723486026636L;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlRestrictDropBehavior, Builder>
    {
        protected override SqlRestrictDropBehavior CreateErrorNode(ref LocationInfo location) { return new SqlRestrictDropBehavior(ref location); }
        protected override SqlRestrictDropBehavior CreateErrorNode(Sequence<PlainAtom> text) { return new SqlRestrictDropBehavior(text); }
        public override Builder CreateBuilder(SqlRestrictDropBehavior node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlRestrictDropBehavior>
    {
        public Builder(SqlRestrictDropBehavior origin = null)
            : base(origin)
        {
        }
        public override int TypeId => SqlConstants.RestrictDropBehavior;
        /// <summary>
        /// An origin is copied with CopyTrackerToken. Otherwise SqlEmit builds from Comments, and
        /// an ArgumentNullException from that call is rethrown through GetMissingMemberException.
        /// </summary>
        protected override SqlRestrictDropBehavior BuildImpl()
        {
            if (Origin != null) return Origin.Copy(CopyTrackerToken);
            try
            {
                return SqlEmit.Instance.RestrictDropBehavior(Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

    public const string NodeName = "RestrictDropBehavior";
}

}

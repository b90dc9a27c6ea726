/*
 * Syntax-tree node for an isolation level made of two keyword children, Read followed by
 * Committed. Constructors used inside the assembly reject null children before anything is stored,
 * while the serializer rebuilds nodes through an overload that skips that check. NodeFactory makes
 * error nodes that carry only a location or text and leave both children null. Tree walkers reach
 * the children by position through GetSlot. Copy and Replace rebuild the node through
 * SqlEmit.Instance, and Builder either copies an origin node or asks SqlEmit for a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
public class SqlIsolationLevelReadCommitted : SqlIsolationLevel
{
    /// <summary>
    ///     Contains the following member(s): Read, Committed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlIsolationLevelReadCommitted(SqlKeyword read, SqlKeyword committed)
        : this(MemberValidation(read, committed) ? read : null, committed, 0)
    {
    }

    /// <summary>
    /// Runs inside the constructor initializer, so nulls are rejected before any base constructor
    /// runs. It checks read before committed and throws for the first null it finds; otherwise it
    /// returns true, so the caller's conditional always passes read through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword read, SqlKeyword committed)
    {
        if (read == null) throw new ArgumentNullException(nameof(Read), "SqlIsolationLevelReadCommitted must not contain null members.");
        if (committed == null) throw new ArgumentNullException(nameof(Committed), "SqlIsolationLevelReadCommitted must not contain null members.");
        return true;
    }
    /// <summary>
    /// Stores both children without any null check. The int only selects this overload, and
    /// Serializer.CreateObject depends on it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlIsolationLevelReadCommitted(SqlKeyword read, SqlKeyword committed, int __filler)
        : base(0)
    {
        Read = read;
        Committed = committed;
    }
    /// <summary>
    /// Applies the same null check as the plain constructor, then records the source location with
    /// the error flag cleared.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlIsolationLevelReadCommitted(SqlKeyword read, SqlKeyword committed, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(read, committed) ? read : null, committed)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlIsolationLevelReadCommitted(ref LocationInfo locationInfo, SqlKeyword read, SqlKeyword committed)
        : base(ref locationInfo, false)
    {
        Read = read;
        Committed = committed;
    }
    /// <summary>
    /// Leaves Read and Committed null; the caller decides whether the base treats the node as an
    /// error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlIsolationLevelReadCommitted(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    /// <param name="text">Normalized text of this node.  Used to report syntax errors.</param>
    protected internal SqlIsolationLevelReadCommitted(Sequence<PlainAtom> text)
        : base(text) { }
    /// <summary>
    /// Error-node form used by NodeFactory: both children stay null and the base is told the node
    /// is an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlIsolationLevelReadCommitted(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected SqlIsolationLevelReadCommitted(PlainAtom node)
        : base(node) { }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.IsolationLevelReadCommitted; } }
    /// <summary>
    /// Returns the children by position, 0 for Read and 1 for Committed, which matches SlotCount of
    /// 2. For example, index 2 throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0) return slot.Fill(Read);
        if (index == 1) return slot.Fill(Committed);
        throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    /// <summary>
    /// The NodeFactory is created on first access and kept in the static field, so later calls
    /// return the same instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlIsolationLevelReadCommitted, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Exported as an ISerializerDelegate so that a composition container can find it; Key links
    /// stored data to this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlIsolationLevelReadCommitted>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(SqlIsolationLevelReadCommitted node, SerializerContext ctx)
        {
            ctx.Write(node.Read);
            ctx.Write(node.Committed);
        }
        protected override SqlIsolationLevelReadCommitted CreateObject(SerializerContext ctx)
        {
            // Arguments are evaluated left to right, so the first value read becomes Read and the
            // second becomes Committed, the same order as WriteChildren. Both are SqlKeyword, so
            // changing only one of the two orders would swap the children silently on reload.
            return new SqlIsolationLevelReadCommitted((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Passes the current children to SqlEmit to make a new node, then registers the pair with
    /// TrackCopy using the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlIsolationLevelReadCommitted Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copyInstance = SqlEmit.Instance.CreateIsolationLevelReadCommitted(Read, Committed);
        TrackCopy(copyInstance, trackerTokenSource);
        return copyInstance;
    }
    /// <summary>
    /// Builds a new node from the children after ctx.Apply has mapped each one, Read first.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SqlEmit.Instance.CreateIsolationLevelReadCommitted(ctx.Apply(Read), ctx.Apply(Committed));
    }

    public readonly SqlKeyword Read;
    public readonly SqlKeyword Committed;

    private static NodeFactory factory;
    /// <summary>
    /// Serializer key for this node type; each node type in these files uses a different value.
    /// </summary>
    private const long uniqueKey = 639276723486028027L;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlIsolationLevelReadCommitted, Builder>
    {
        protected override SqlIsolationLevelReadCommitted CreateErrorNode(ref LocationInfo location) { return new SqlIsolationLevelReadCommitted(ref location); }
        protected override SqlIsolationLevelReadCommitted CreateErrorNode(Sequence<PlainAtom> text) { return new SqlIsolationLevelReadCommitted(text); }
        public override Builder CreateBuilder(SqlIsolationLevelReadCommitted node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlIsolationLevelReadCommitted>
    {
        public Builder(SqlIsolationLevelReadCommitted origin = null)
            : base(origin)
        {
        }
        public override int TypeId => SqlConstants.IsolationLevelReadCommitted;
        /// <summary>
        /// When there is an origin node, it is copied with the builder's tracker token. Otherwise
        /// SqlEmit creates the node from Comments, and any ArgumentNullException from that call is
        /// rethrown as the builder's missing-member exception.
        /// </summary>
        protected override SqlIsolationLevelReadCommitted BuildImpl()
        {
            if (Origin != null) return Origin.Copy(CopyTrackerToken);
            try
            {
                return SqlEmit.Instance.IsolationLevelReadCommitted(Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

    public const string NodeName = "IsolationLevelReadCommitted";
}

}

/*
 * Syntax-tree node for an isolation level built from two keyword children, Read then Uncommitted.
 * Internal constructors check both children for null inside the constructor initializer, while the
 * serializer restores nodes through an unchecked overload. NodeFactory supplies error nodes that
 * carry only a location or normalized text and have no children. GetSlot exposes the children in
 * fixed order. Copy and Replace go through SqlEmit.Instance to make new nodes, and Builder either
 * copies an existing origin or builds through SqlEmit from its Comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
public class SqlIsolationLevelReadUncommitted : SqlIsolationLevel
{
    /// <summary>
    ///     Contains the following member(s): Read, Uncommitted.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlIsolationLevelReadUncommitted(SqlKeyword read, SqlKeyword uncommitted)
        : this(MemberValidation(read, uncommitted) ? read : null, uncommitted, 0)
    {
    }

    /// <summary>
    /// Called from the constructor initializer so that a null is rejected before the base
    /// constructor runs. read is checked first, then uncommitted; the method throws
    /// ArgumentNullException naming the missing field, and otherwise returns true, so the
    /// conditional in the caller never produces null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword read, SqlKeyword uncommitted)
    {
        if (read == null) throw new ArgumentNullException(nameof(Read), "SqlIsolationLevelReadUncommitted must not contain null members.");
        if (uncommitted == null) throw new ArgumentNullException(nameof(Uncommitted), "SqlIsolationLevelReadUncommitted must not contain null members.");
        return true;
    }
    /// <summary>
    /// Unchecked constructor: assigns the children as given. The int exists only to pick this
    /// overload, which Serializer.CreateObject uses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlIsolationLevelReadUncommitted(SqlKeyword read, SqlKeyword uncommitted, int __filler)
        : base(0)
    {
        Read = read;
        Uncommitted = uncommitted;
    }
    /// <summary>
    /// Validates both children the same way, then keeps the location and passes false as the error
    /// flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlIsolationLevelReadUncommitted(SqlKeyword read, SqlKeyword uncommitted, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(read, uncommitted) ? read : null, uncommitted)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlIsolationLevelReadUncommitted(ref LocationInfo locationInfo, SqlKeyword read, SqlKeyword uncommitted)
        : base(ref locationInfo, false)
    {
        Read = read;
        Uncommitted = uncommitted;
    }
    /// <summary>
    /// Both children stay null; isError is passed straight to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlIsolationLevelReadUncommitted(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    /// <param name="text">Normalized text of this node.  Used to report syntax errors.</param>
    protected internal SqlIsolationLevelReadUncommitted(Sequence<PlainAtom> text)
        : base(text) { }
    /// <summary>
    /// Used by NodeFactory.CreateErrorNode: marks the node as an error at the given location and
    /// leaves Read and Uncommitted null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlIsolationLevelReadUncommitted(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected SqlIsolationLevelReadUncommitted(PlainAtom node)
        : base(node) { }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.IsolationLevelReadUncommitted; } }
    /// <summary>
    /// Maps index 0 to Read and 1 to Uncommitted, in line with SlotCount of 2; any other index,
    /// such as 2 or -1, throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0) return slot.Fill(Read);
        if (index == 1) return slot.Fill(Uncommitted);
        throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    /// <summary>
    /// Lazily creates the NodeFactory on first use and returns the cached one after that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlIsolationLevelReadUncommitted, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Made discoverable through the ISerializerDelegate export; Key tells this serializer apart
    /// from those of other node types.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlIsolationLevelReadUncommitted>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(SqlIsolationLevelReadUncommitted node, SerializerContext ctx)
        {
            ctx.Write(node.Read);
            ctx.Write(node.Uncommitted);
        }
        protected override SqlIsolationLevelReadUncommitted CreateObject(SerializerContext ctx)
        {
            // The two reads run left to right, so the first goes to Read and the second to
            // Uncommitted, in the same order that WriteChildren wrote them. Because both are
            // SqlKeyword, a mismatch would swap them without any error.
            return new SqlIsolationLevelReadUncommitted((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Hands the current Read and Uncommitted to SqlEmit for a new node and records the copy
    /// through TrackCopy with the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlIsolationLevelReadUncommitted Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copyInstance = SqlEmit.Instance.CreateIsolationLevelReadUncommitted(Read, Uncommitted);
        TrackCopy(copyInstance, trackerTokenSource);
        return copyInstance;
    }
    /// <summary>
    /// Applies ctx.Apply to each child, Read first, and builds a replacement node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SqlEmit.Instance.CreateIsolationLevelReadUncommitted(ctx.Apply(Read), ctx.Apply(Uncommitted));
    }

    public readonly SqlKeyword Read;
    public readonly SqlKeyword Uncommitted;

    private static NodeFactory factory;
    /// <summary>
    /// Key returned by Serializer.Key; the value differs from those of the other node types shown.
    /// </summary>
    private const long uniqueKey = 639276723486029138L;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlIsolationLevelReadUncommitted, Builder>
    {
        protected override SqlIsolationLevelReadUncommitted CreateErrorNode(ref LocationInfo location) { return new SqlIsolationLevelReadUncommitted(ref location); }
        protected override SqlIsolationLevelReadUncommitted CreateErrorNode(Sequence<PlainAtom> text) { return new SqlIsolationLevelReadUncommitted(text); }
        public override Builder CreateBuilder(SqlIsolationLevelReadUncommitted node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlIsolationLevelReadUncommitted>
    {
        public Builder(SqlIsolationLevelReadUncommitted origin = null)
            : base(origin)
        {
        }
        public override int TypeId => SqlConstants.IsolationLevelReadUncommitted;
        /// <summary>
        /// An origin node wins and is copied with CopyTrackerToken. Without one, SqlEmit builds
        /// from Comments, and an ArgumentNullException from that call becomes the exception
        /// returned by GetMissingMemberException.
        /// </summary>
        protected override SqlIsolationLevelReadUncommitted BuildImpl()
        {
            if (Origin != null) return Origin.Copy(CopyTrackerToken);
            try
            {
                return SqlEmit.Instance.IsolationLevelReadUncommitted(Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

    public const string NodeName = "IsolationLevelReadUncommitted";
}

}

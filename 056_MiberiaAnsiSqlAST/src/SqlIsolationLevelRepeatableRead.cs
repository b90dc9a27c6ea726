/*
 * Syntax-tree node for an isolation level made of two keyword children, Repeatable followed by
 * Read, so Read is the second child here. Internal constructors throw on a null child before
 * storing anything, and the serializer uses an overload without that check. Error nodes from
 * NodeFactory keep only a location or text, with both children null. GetSlot lists the children in
 * that fixed order. Copy and Replace make new nodes through SqlEmit.Instance, and Builder copies
 * an origin or builds a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
public class SqlIsolationLevelRepeatableRead : SqlIsolationLevel
{
    /// <summary>
    ///     Contains the following member(s): Repeatable, Read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlIsolationLevelRepeatableRead(SqlKeyword repeatable, SqlKeyword read)
        : this(MemberValidation(repeatable, read) ? repeatable : null, read, 0)
    {
    }

    /// <summary>
    /// Evaluated in the constructor initializer, so a null child throws before the base constructor
    /// runs. repeatable is checked before read; if both are non-null the method returns true, so
    /// the caller's conditional always keeps repeatable.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword repeatable, SqlKeyword read)
    {
        if (repeatable == null) throw new ArgumentNullException(nameof(Repeatable), "SqlIsolationLevelRepeatableRead must not contain null members.");
        if (read == null) throw new ArgumentNullException(nameof(Read), "SqlIsolationLevelRepeatableRead must not contain null members.");
        return true;
    }
    /// <summary>
    /// Stores the children without validation. The int only distinguishes the overload that
    /// Serializer.CreateObject calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlIsolationLevelRepeatableRead(SqlKeyword repeatable, SqlKeyword read, int __filler)
        : base(0)
    {
        Repeatable = repeatable;
        Read = read;
    }
    /// <summary>
    /// Checks for null like the plain constructor, then records the location and passes false as
    /// the error flag to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlIsolationLevelRepeatableRead(SqlKeyword repeatable, SqlKeyword read, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(repeatable, read) ? repeatable : null, read)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlIsolationLevelRepeatableRead(ref LocationInfo locationInfo, SqlKeyword repeatable, SqlKeyword read)
        : base(ref locationInfo, false)
    {
        Repeatable = repeatable;
        Read = read;
    }
    /// <summary>
    /// Children stay null; the caller sets the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlIsolationLevelRepeatableRead(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    /// <param name="text">Normalized text of this node.  Used to report syntax errors.</param>
    protected internal SqlIsolationLevelRepeatableRead(Sequence<PlainAtom> text)
        : base(text) { }
    /// <summary>
    /// Error form made by NodeFactory: the location is kept, the base is flagged as an error, and
    /// Repeatable and Read stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlIsolationLevelRepeatableRead(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected SqlIsolationLevelRepeatableRead(PlainAtom node)
        : base(node) { }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.IsolationLevelRepeatableRead; } }
    /// <summary>
    /// Index 0 yields Repeatable and 1 yields Read, matching SlotCount of 2; index 2 or any other
    /// value throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0) return slot.Fill(Repeatable);
        if (index == 1) return slot.Fill(Read);
        throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    /// <summary>
    /// Creates the NodeFactory on the first get, then returns the cached instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlIsolationLevelRepeatableRead, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Exported as an ISerializerDelegate; Key identifies the stored form of this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlIsolationLevelRepeatableRead>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(SqlIsolationLevelRepeatableRead node, SerializerContext ctx)
        {
            ctx.Write(node.Repeatable);
            ctx.Write(node.Read);
        }
        protected override SqlIsolationLevelRepeatableRead CreateObject(SerializerContext ctx)
        {
            // The left-to-right evaluation of arguments makes the first read value Repeatable and
            // the second Read, the same as WriteChildren. Both are SqlKeyword, so changing only
            // one order would swap them silently.
            return new SqlIsolationLevelRepeatableRead((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// SqlEmit creates a new node from the current Repeatable and Read, and TrackCopy records it
    /// with the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlIsolationLevelRepeatableRead Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copyInstance = SqlEmit.Instance.CreateIsolationLevelRepeatableRead(Repeatable, Read);
        TrackCopy(copyInstance, trackerTokenSource);
        return copyInstance;
    }
    /// <summary>
    /// Maps Repeatable and then Read through ctx.Apply and builds a new node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SqlEmit.Instance.CreateIsolationLevelRepeatableRead(ctx.Apply(Repeatable), ctx.Apply(Read));
    }

    public readonly SqlKeyword Repeatable;
    public readonly SqlKeyword Read;

    private static NodeFactory factory;
    /// <summary>
    /// Serializer key for this type; the value differs from those of the other node types in these
    /// files.
    /// </summary>
    private const long uniqueKey = 639276723486030241L;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlIsolationLevelRepeatableRead, Builder>
    {
        protected override SqlIsolationLevelRepeatableRead CreateErrorNode(ref LocationInfo location) { return new SqlIsolationLevelRepeatableRead(ref location); }
        protected override SqlIsolationLevelRepeatableRead CreateErrorNode(Sequence<PlainAtom> text) { return new SqlIsolationLevelRepeatableRead(text); }
        public override Builder CreateBuilder(SqlIsolationLevelRepeatableRead node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlIsolationLevelRepeatableRead>
    {
        public Builder(SqlIsolationLevelRepeatableRead origin = null)
            : base(origin)
        {
        }
        public override int TypeId => SqlConstants.IsolationLevelRepeatableRead;
        /// <summary>
        /// A set origin is copied with CopyTrackerToken. Otherwise SqlEmit builds from Comments,
        /// and an ArgumentNullException from that call is turned into the builder's missing-member
        /// exception.
        /// </summary>
        protected override SqlIsolationLevelRepeatableRead BuildImpl()
        {
            if (Origin != null) return Origin.Copy(CopyTrackerToken);
            try
            {
                return SqlEmit.Instance.IsolationLevelRepeatableRead(Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

    public const string NodeName = "IsolationLevelRepeatableRead";
}

}

namespace Miberia.Pg.Sql.Ast;

/// <summary>
///     PostgreSQL ORDER BY ...: NULLS FIRST | NULLS LAST
/// </summary>
/// <remarks>
///     This node represents the <c>NULLS</c> ordering clause used in
///     PostgreSQL <c>ORDER BY</c> expressions. It consists of the
///     <c>NULLS</c> keyword followed by either <c>FIRST</c> or
///     <c>LAST</c>.
///     <br/>
///     This clause specifies explicit placement of NULL values during
///     sorting, overriding PostgreSQL's default behavior
///     (NULLS LAST for ascending order and NULLS FIRST for descending
///     order).
///     <br/>
///     Examples:
///     <c>ORDER BY column NULLS FIRST</c>,
///     <c>ORDER BY column DESC NULLS LAST</c>.
/// </remarks>
/// <rule sql="nullsClause" />
public class PgNullsClause : PgCompound
{
    public const string NodeName = "NullsClause";

    public readonly Miberia.AnsiSql.AST.SqlKeyword Nulls;
    public readonly PgFirstOrLastKeyword FirstOrLast;

    #region Constructor

    /// <summary>
    ///     Initializes a new PgNullsClause
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgNullsClause(Miberia.AnsiSql.AST.SqlKeyword nulls, PgFirstOrLastKeyword firstOrLast)
        : this(MemberValidation(nulls, firstOrLast) ? nulls : null, firstOrLast, 0)
    {
    }

    /// <summary>
    ///     Throws when any member argument is <see langword="null"/>.
    /// </summary>
    /// <param name="nulls"> compound member </param>
    /// <param name="firstOrLast"> compound member </param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword nulls, PgFirstOrLastKeyword firstOrLast)
    {
        // Nulls is checked first, so when both members are null the exception names Nulls.
        var parameterName =
            nulls is null ? "Nulls"
            : firstOrLast is null ? "FirstOrLast"
            : null;

        if (parameterName != null)
            throw new System.ArgumentNullException(parameterName, "PgNullsClause must not contain null members.");

        return true;
    }

    /// <summary>
    /// This overload skips validation; the serializer uses it to rebuild from data written by a
    /// node that was already valid.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgNullsClause(Miberia.AnsiSql.AST.SqlKeyword nulls, PgFirstOrLastKeyword firstOrLast, int __filler)
        : base(0)
    {
        Nulls = nulls;
        FirstOrLast = firstOrLast;
    }

    /// <summary>
    ///     Initializes a new PgNullsClause
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgNullsClause(Miberia.AnsiSql.AST.SqlKeyword nulls, PgFirstOrLastKeyword firstOrLast, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(nulls, firstOrLast) ? nulls : null, firstOrLast)
    {
    }

    /// <summary>
    /// The location comes first to keep this apart from the public, validating overload. False
    /// marks the node as not an error.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgNullsClause(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword nulls, PgFirstOrLastKeyword firstOrLast) : base(ref locationInfo, false)
    {
        Nulls = nulls;
        FirstOrLast = firstOrLast;
    }

    /// <summary>
    ///     Initializes a new PgNullsClause
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgNullsClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PgNullsClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// This overload always builds an error node, passing true as the error flag.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PgNullsClause(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgNullsClause(Zenletia.Common.AST.PlainAtom node)
        : base(node)
    {
    }

    #endregion

    #region AstNode Implementation

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.NullsClause;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        // Slot 0 is the NULLS keyword and slot 1 is FIRST or LAST. This order must match SlotCount
        // and the serializer's write order.
        switch (index)
        {
            case 0:
                return slot.Fill(this.Nulls);
            case 1:
                return slot.Fill(this.FirstOrLast);

            default:
                throw new System.ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    #endregion

    #region Single Member Selection

    #endregion

    #region Factories, Constructors and build related code

    /// <summary>
    ///     The factory instance that can be used to create <see cref="PgNullsClause"/>, and
    ///     also deconstruct it using pattern matching.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<PgNullsClause, PgNullsClause.Builder> Factory => factory ?? (factory = new NodeFactory());
    /// <summary>
    /// This cache is filled lazily without a lock, so concurrent first use may create more than one
    /// factory, and either one works.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    ///     Describes how to create new instances of <see cref="PgNullsClause"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<PgNullsClause, PgNullsClause.Builder>
    {
        protected override PgNullsClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new PgNullsClause(ref location);
        }

        protected override PgNullsClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new PgNullsClause(text);
        }

        public override Builder CreateBuilder(PgNullsClause node)
        {
            return new Builder(node);
        }
    }

    #endregion

    #region Copy

    /// <summary>
    /// Copy the node, optionally replacing the node's members.
    /// </summary>
    /// <param name="firstOrLast">
    /// The node that will be a copy of this node, except with its <c>FirstOrLast</c>
    /// member optionally replaced by the given argument.
    /// </param>
    /// <param name="trackerTokenSource">
    /// The tracker token source used for copy tracking. If null, a new
    /// token source is created and linked to this node.
    /// </param>
    /// <returns>
    /// The new node that is a copy of this node, either exactly one or
    /// with its specified member(s) optionally replaced.
    /// </returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgNullsClause Copy(PgFirstOrLastKeyword firstOrLast = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Nulls is always carried over from this node because only FirstOrLast can be replaced; a
        // null firstOrLast keeps the current one.
        var newNode = PgEmit.Instance.CreateNullsClause(Nulls, firstOrLast ?? FirstOrLast);
        this.TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    #endregion

    #region Replace

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        var emitter = PgEmit.Instance;
        // Unlike Copy, a replacer can swap the NULLS keyword as well as FIRST or LAST.
        var returnValue = emitter.CreateNullsClause(ctx.Apply(Nulls), ctx.Apply(FirstOrLast));
        return returnValue;
    }

    #endregion

    #region Serializer

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgNullsClause>
    {
        /// <summary>
        /// This key identifies the node type in serialized data, and changing it breaks reading of
        /// data written earlier.
        /// </summary>
        private const long uniqueKey = 639276723731778776L;
        public override long Key => uniqueKey;

        protected override void WriteChildren(PgNullsClause node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // The write order must match CreateObject, which reads Nulls before FirstOrLast.
            ctx.Write(node.Nulls);
            ctx.Write(node.FirstOrLast);
        }

        protected override PgNullsClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            return new PgNullsClause((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (PgFirstOrLastKeyword)ctx.Read(), 0);
        }
    }

    #endregion

    #region Builder

    /// <summary>
    ///     Builds new nodes or creates new nodes from old ones.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PgNullsClause>
    {
        /// <summary>
        /// The builder has no field for the NULLS keyword. From an origin it is copied over
        /// unchanged; without one, NullsClause in the emitter supplies it.
        /// </summary>
        private PgFirstOrLastKeyword firstOrLast;

        public Builder(PgNullsClause origin = null) : base(origin)
        {
            if (origin is not null)
            {
                this.firstOrLast = origin.FirstOrLast;
            }
        }

        public override int TypeId => PgConstants.NullsClause;

        public PgFirstOrLastKeyword FirstOrLast
        {
            get => firstOrLast;
            set
            {
                // Null is rejected only without an origin; with one, null keeps the origin's
                // FirstOrLast.
                if (this.Origin is null && value is null)
                    throw new System.ArgumentNullException("value", "FirstOrLast value can't be null.");

                firstOrLast = value;
                this.SetModified();
            }
        }

        protected override PgNullsClause BuildImpl()
        {
            // Building from an origin makes a tracked copy, so only FirstOrLast can differ from
            // the source node.
            if (this.Origin is not null)
                return this.Origin.Copy(this.firstOrLast, CopyTrackerToken);

            // A fresh build hands the builder's comments to the emitter, and a missing FirstOrLast
            // is reported as a missing-member error.
            try { return PgEmit.Instance.NullsClause(this.firstOrLast, this.Comments); }
            catch (System.ArgumentNullException by) { throw GetMissingMemberException(by); }
        }
    }

    #endregion
}

namespace Miberia.Pg.Sql.Ast;

/// <summary>
///     PostgreSQL CREATE TABLE ... (…): LIKE &lt;keyword&gt; &lt;option&gt;
/// </summary>
/// <remarks>
///     Declares which CREATE TABLE … LIKE property a preceding
///     `INCLUDING` / `EXCLUDING` keyword applies to.
/// </remarks>
/// <rule sql="likeOption" />
public class PgLikeOption : Miberia.AnsiSql.AST.SqlTableLikeClauseOption
{
    public const string NodeName = "LikeOption";

    public readonly PgLikeOptionKeyword LikeOptionKeyword;

    #region Constructor

    /// <summary>
    ///     Initializes a new PgLikeOption
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgLikeOption(Miberia.AnsiSql.AST.SqlIncludingOrExcludingKeyword keyword, PgLikeOptionKeyword likeOptionKeyword)
        : this(MemberValidation(keyword, likeOptionKeyword) ? keyword : null, likeOptionKeyword, 0)
    {
    }

    /// <summary>
    ///     Throws when any member argument is <see langword="null"/>.
    /// </summary>
    /// <param name="keyword"> compound member </param>
    /// <param name="likeOptionKeyword"> compound member </param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlIncludingOrExcludingKeyword keyword, PgLikeOptionKeyword likeOptionKeyword)
    {
        // Keyword is checked first, so when both members are null the exception names Keyword.
        var parameterName =
            keyword is null ? "Keyword"
            : likeOptionKeyword is null ? "LikeOptionKeyword"
            : null;

        if (parameterName != null)
            throw new System.ArgumentNullException(parameterName, "PgLikeOption must not contain null members.");

        return true;
    }

    /// <summary>
    /// The int parameter only picks this overload, which skips validation; the serializer uses it
    /// to rebuild nodes whose members were written from a node that was already valid.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgLikeOption(Miberia.AnsiSql.AST.SqlIncludingOrExcludingKeyword keyword, PgLikeOptionKeyword likeOptionKeyword, int __filler)
        : base(keyword, 0)
    {
        // Reading InitToken forces the static constructor to run, so PgLanguageServices is set up
        // before any node of this type exists. Every constructor repeats this read for that
        // reason.
        _ = InitToken;

        LikeOptionKeyword = likeOptionKeyword;
    }

    private static readonly Zenletia.Common.Nil InitToken;

    static PgLikeOption()
    {
        InitToken = PgLanguageServices.InitToken;
    }

    /// <summary>
    ///     Initializes a new PgLikeOption
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgLikeOption(Miberia.AnsiSql.AST.SqlIncludingOrExcludingKeyword keyword, PgLikeOptionKeyword likeOptionKeyword, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(keyword, likeOptionKeyword) ? keyword : null, likeOptionKeyword)
    {
    }

    /// <summary>
    /// Here the location comes first in the parameter list, which keeps this signature apart from
    /// the public overload that takes the location last and runs validation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgLikeOption(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlIncludingOrExcludingKeyword keyword, PgLikeOptionKeyword likeOptionKeyword) : base(ref locationInfo, keyword)
    {
        _ = InitToken;

        LikeOptionKeyword = likeOptionKeyword;
    }

    /// <summary>
    ///     Initializes a new PgLikeOption
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgLikeOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PgLikeOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PgLikeOption(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgLikeOption(Zenletia.Common.AST.PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    #endregion

    #region AstNode Implementation

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.LikeOption;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        // Slot order is the child order that traversal sees: slot 0 is the INCLUDING/EXCLUDING
        // keyword and slot 1 is the option. It has to stay in step with SlotCount and with the
        // serializer's write order.
        switch (index)
        {
            case 0:
                return slot.Fill(this.Keyword);
            case 1:
                return slot.Fill(LikeOptionKeyword);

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
    ///     The factory instance that can be used to create <see cref="PgLikeOption"/>, and
    ///     also deconstruct it using pattern matching.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<PgLikeOption, PgLikeOption.Builder> Factory => factory ?? (factory = new NodeFactory());
    /// <summary>
    /// This cache is filled lazily and has no lock, so two threads may each create a factory;
    /// either one serves equally well.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    ///     Describes how to create new instances of <see cref="PgLikeOption"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<PgLikeOption, PgLikeOption.Builder>
    {
        protected override PgLikeOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new PgLikeOption(ref location);
        }

        protected override PgLikeOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new PgLikeOption(text);
        }

        public override Builder CreateBuilder(PgLikeOption node)
        {
            return new Builder(node);
        }
    }

    #endregion

    #region Auxiliary stuff

    /// <summary>
    /// The base class copies through this hook, so a copy made as the base type still comes back as
    /// a PgLikeOption and keeps LikeOptionKeyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Miberia.AnsiSql.AST.SqlTableLikeClauseOption CopyTableLikeClauseOption(Miberia.AnsiSql.AST.SqlIncludingOrExcludingKeyword keyword, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(keyword: keyword, trackerTokenSource: trackerTokenSource);

    #endregion

    #region Copy

    /// <summary>
    /// Copy the node, optionally replacing the node's members.
    /// </summary>
    /// <param name="keyword">
    /// The node that will be a copy of this node, except with its <c>Keyword</c>
    /// member optionally replaced by the given argument.
    /// </param>
    /// <param name="likeOptionKeyword">
    /// The node that will be a copy of this node, except with its <c>LikeOptionKeyword</c>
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
    public PgLikeOption Copy(Miberia.AnsiSql.AST.SqlIncludingOrExcludingKeyword keyword = null, PgLikeOptionKeyword likeOptionKeyword = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument means "keep the current member", so a member can't be cleared to null
        // through Copy.
        var newNode = PgEmit.Instance.CreateLikeOption(keyword ?? this.Keyword, likeOptionKeyword ?? LikeOptionKeyword);
        this.TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    #endregion

    #region Replace

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        var emitter = PgEmit.Instance;
        // Both children go through the replacer context, and the node is rebuilt from the results
        // even when neither child changed.
        var returnValue = emitter.CreateLikeOption(ctx.Apply(this.Keyword), ctx.Apply(LikeOptionKeyword));
        return returnValue;
    }

    #endregion

    #region Services

    /// <summary>
    ///     Gets the language services that specialize AST functionality for this node kind.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services => PgLanguageServices.Instance;

    #endregion

    #region Serializer

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgLikeOption>
    {
        /// <summary>
        /// This key identifies the node type in serialized data. Changing it makes data written
        /// before the change unreadable as this type.
        /// </summary>
        private const long uniqueKey = 639276723731776790L;
        public override long Key => uniqueKey;

        protected override void WriteChildren(PgLikeOption node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject: Keyword first, then
            // LikeOptionKeyword.
            ctx.Write(node.Keyword);
            ctx.Write(node.LikeOptionKeyword);
        }

        protected override PgLikeOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Arguments are evaluated left to right, so the first Read returns Keyword, as written
            // above.
            return new PgLikeOption((Miberia.AnsiSql.AST.SqlIncludingOrExcludingKeyword)ctx.Read(), (PgLikeOptionKeyword)ctx.Read(), 0);
        }
    }

    #endregion

    #region Builder

    /// <summary>
    ///     Builds new nodes or creates new nodes from old ones.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PgLikeOption>
    {
        private Miberia.AnsiSql.AST.SqlIncludingOrExcludingKeyword keyword;
        private PgLikeOptionKeyword likeOptionKeyword;

        public Builder(PgLikeOption origin = null) : base(origin)
        {
            if (origin is not null)
            {
                this.keyword = origin.Keyword;
                this.likeOptionKeyword = origin.LikeOptionKeyword;
            }
        }

        public override int TypeId => PgConstants.LikeOption;

        public Miberia.AnsiSql.AST.SqlIncludingOrExcludingKeyword Keyword
        {
            get => this.keyword;
            set
            {
                // The null check applies only when building from scratch. When an origin exists,
                // null means "keep the origin's member", as Copy treats it.
                if (this.Origin is null && value is null)
                    throw new System.ArgumentNullException("value", "Keyword value can't be null.");

                this.keyword = value;
                this.SetModified();
            }
        }

        public PgLikeOptionKeyword LikeOptionKeyword
        {
            get => likeOptionKeyword;
            set
            {
                if (this.Origin is null && value is null)
                    throw new System.ArgumentNullException("value", "LikeOptionKeyword value can't be null.");

                likeOptionKeyword = value;
                this.SetModified();
            }
        }

        protected override PgLikeOption BuildImpl()
        {
            // With an origin, the build is a tracked copy, so the link to the source node is kept.
            if (this.Origin is not null)
                return this.Origin.Copy(this.keyword, this.likeOptionKeyword, CopyTrackerToken);

            // Any missing member is reported as a builder-level missing-member error rather than
            // as a raw argument exception.
            try { return PgEmit.Instance.LikeOption(this.keyword, this.likeOptionKeyword); }
            catch (System.ArgumentNullException by) { throw GetMissingMemberException(by); }
        }
    }

    #endregion
}

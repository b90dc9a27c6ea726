/*
 * Represents an immutable syntax node for a COPY FILES INTO ... FROM ... statement, made of four
 * keyword tokens and two expressions. The internal constructors check that no member is null and
 * then chain to protected constructors that only assign. The protected overloads are also reached
 * directly by the deserializer and by the error and text paths, which leave every member null.
 * GetSlot and SlotCount expose the six children in statement order. Copy and Replace both rebuild
 * through SfEmit.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast;

public partial class SfCopyFilesInto
{
    public const string NodeName = "CopyFilesInto";

    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276724022879244L;

    /// <summary>
    /// Declaration order matches the statement order, the GetSlot indexes 0 to 5, and the
    /// serializer's write order.
    /// </summary>
    public readonly SqlKeyword Copy_;
    public readonly SqlKeyword Files;
    public readonly SqlKeyword Into;
    public readonly SqlExpr Destination;
    public readonly SqlKeyword From;
    public readonly SqlExpr Source;

    /// <summary>
    /// A constructor initializer cannot hold statements, so validation runs inside the chained
    /// argument instead. MemberValidation either throws or returns true, so the ternary always
    /// passes copy_ through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal SfCopyFilesInto(SqlKeyword copy_, SqlKeyword files, SqlKeyword into, SqlExpr destination, SqlKeyword from, SqlExpr source) : this(MemberValidation(copy_, files, into, destination, from, source) ? copy_ : default, files, into, destination, from, source, 0){ }


    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(SqlKeyword copy_, SqlKeyword files, SqlKeyword into, SqlExpr destination, SqlKeyword from, SqlExpr source)
    {
        // Only the first null in declaration order is reported. For example, if both into and
        // source are null, ParamName is "Into".
        var nullMember =
            copy_ == null ? nameof(Copy_) :
            files == null ? nameof(Files) :
            into == null ? nameof(Into) :
            destination == null ? nameof(Destination) :
            from == null ? nameof(From) :
            source == null ? nameof(Source) :
            null;
        if (nullMember != null) throw new ArgumentNullException(nullMember, "SfCopyFilesInto must not contain null members.");
        return true;
    }

    /// <summary>
    /// The extra int only separates this signature from the validating six-parameter one. Callers
    /// such as Serializer.CreateObject pass 0 and skip validation.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected SfCopyFilesInto(SqlKeyword copy_, SqlKeyword files, SqlKeyword into, SqlExpr destination, SqlKeyword from, SqlExpr source, int __filler) : base(0)
    {
        _ = InitToken;
        Copy_ = copy_;
        Files = files;
        Into = into;
        Destination = destination;
        From = from;
        Source = source;
    }

    /// <summary>
    /// Applies the same validate-then-chain pattern, this time carrying a source location.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal SfCopyFilesInto(SqlKeyword copy_, SqlKeyword files, SqlKeyword into, SqlExpr destination, SqlKeyword from, SqlExpr source, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(copy_, files, into, destination, from, source) ? copy_ : default, files, into, destination, from, source) { }

    [ExcludeFromCodeCoverage()]
    protected SfCopyFilesInto(ref LocationInfo locationInfo, SqlKeyword copy_, SqlKeyword files, SqlKeyword into, SqlExpr destination, SqlKeyword from, SqlExpr source)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        Copy_ = copy_;
        Files = files;
        Into = into;
        Destination = destination;
        From = from;
        Source = source;
    }

    /// <summary>
    /// Error nodes assign no members, so all six fields stay null and GetSlot fills nulls.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected SfCopyFilesInto(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { _ = InitToken; }

    /// <summary>
    /// NodeFactory uses this constructor to build an error node from the raw text that could not be
    /// parsed.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal SfCopyFilesInto(Sequence<PlainAtom> text)
        : base(text) { _ = InitToken; }

    /// <summary>
    /// Passes isError as true, so a node built from only a location is always an error node.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal SfCopyFilesInto(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { _ = InitToken; }

    [ExcludeFromCodeCoverage()]
    protected SfCopyFilesInto(PlainAtom node) : base(node) { _ = InitToken; }

    [ExcludeFromCodeCoverage()]
    protected override int AstType { get { return SfConstants.CopyFilesInto; } }

    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // For example, index 3 fills Destination. An index of 6 or any negative value throws
        // ArgumentException.
        return index switch
        {
            0 => slot.Fill(Copy_),
            1 => slot.Fill(Files),
            2 => slot.Fill(Into),
            3 => slot.Fill(Destination),
            4 => slot.Fill(From),
            5 => slot.Fill(Source),
            _ => throw new ArgumentException("Index out of bounds"),
        };
    }

    [ExcludeFromCodeCoverage()]
    protected override int SlotCount { get { return 6; } }

    /// <summary>
    /// The factory is created on the first read of Factory and reused afterwards.
    /// </summary>
    private static Factory<SfCopyFilesInto, Builder> factory = null;

    [ExcludeFromCodeCoverage()]
    public static Factory<SfCopyFilesInto, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// A null argument keeps the current expression, so Copy() with no arguments rebuilds all six
    /// members unchanged. The keywords are always carried over as they are, and Copy cannot set a
    /// member to null.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public SfCopyFilesInto Copy(SqlExpr destination = default, SqlExpr source = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
        var node = SfEmit.Instance.CreateCopyFilesInto(
            Copy_,
            Files,
            Into,
            destination ?? Destination,
            From,
            source ?? Source);

        TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Unlike Copy, Replace runs every child through the context, including the four keywords.
        return SfEmit.Instance.CreateCopyFilesInto(
            ctx.Apply(Copy_),
            ctx.Apply(Files),
            ctx.Apply(Into),
            ctx.Apply(Destination),
            ctx.Apply(From),
            ctx.Apply(Source));
    }

    [ExcludeFromCodeCoverage()]
    public override LanguageServices Services => SfLanguageServices.Instance;

    // module initialization

    static SfCopyFilesInto()
    {
        // Reading SfLanguageServices.InitToken makes sure that type has been initialized before
        // any SfCopyFilesInto exists. Each constructor reads InitToken, which ties creation to
        // this static constructor.
        InitToken = SfLanguageServices.InitToken;
    }

    private static readonly Nil InitToken;
}

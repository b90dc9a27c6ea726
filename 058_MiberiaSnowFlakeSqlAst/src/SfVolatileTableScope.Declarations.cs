/*
 * Defines a syntax-tree node for a table scope that holds one keyword child. It has validating
 * constructors for parsed nodes, constructors for error nodes, slot access for tree traversal, a
 * lazily created factory, and copy and replace operations. The internal constructors run
 * MemberValidation first; it throws ArgumentNullException naming Volatile when the keyword is
 * null, and otherwise the call chains to a protected constructor that stores the keyword. Each
 * constructor reads InitToken, which the static constructor copies from
 * SfLanguageServices.InitToken.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public partial class SfVolatileTableScope : SqlTableScope, ISfAst
{
    public readonly SqlKeyword Volatile;
    public const string NodeName = "VolatileTableScope";
    private static readonly Nil InitToken;

    static SfVolatileTableScope()
    {
        InitToken = SfLanguageServices.InitToken;
    }

    internal SfVolatileTableScope(SqlKeyword @volatile)
        : this(MemberValidation(@volatile) ? @volatile : null, 0) { }

    private static bool MemberValidation(SqlKeyword @volatile)
    {
        var nullArg = @volatile is null ? nameof(Volatile)
            : null;
        if (nullArg is not null)
            throw new ArgumentNullException(nullArg, "SfVolatileTableScope must not contain null members.");
        return true;
    }

    protected SfVolatileTableScope(SqlKeyword @volatile, int __filler)
        : base(0)
    {
        _ = InitToken;
        Volatile = @volatile;
    }

    internal SfVolatileTableScope(SqlKeyword @volatile, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(@volatile) ? @volatile : null) { }
    protected SfVolatileTableScope(ref LocationInfo locationInfo, SqlKeyword @volatile)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        Volatile = @volatile;
    }

    /// <summary>
    /// The error and text-based constructors leave Volatile null.
    /// </summary>
    protected SfVolatileTableScope(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    protected internal SfVolatileTableScope(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    protected internal SfVolatileTableScope(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
        _ = InitToken;
    }

    protected SfVolatileTableScope(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    protected override int AstType => SfConstants.VolatileTableScope;

    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Volatile);
            // Only index 0 exists, which matches SlotCount of 1; any other index throws.
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    protected override int SlotCount => 1;

    private static NodeFactory? factory;
    /// <summary>
    /// The factory is created on first access and cached in the static field.
    /// </summary>
    public static Factory<SfVolatileTableScope, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfVolatileTableScope, Builder>
    {
        protected override SfVolatileTableScope CreateErrorNode(ref LocationInfo location)
            => new SfVolatileTableScope(ref location);

        protected override SfVolatileTableScope CreateErrorNode(Sequence<PlainAtom> text)
            => new SfVolatileTableScope(text);

        public override Builder CreateBuilder(SfVolatileTableScope node)
            => new Builder(node);
    }

    //Copy
    public SfVolatileTableScope Copy(
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
        // The copy is rebuilt through SfEmit from the same Volatile keyword, then recorded with
        // the optional tracker source.
        var copy = SfEmit.Instance.CreateVolatileTableScope(Volatile);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // The context is applied to the single child, and a fresh node is emitted from the result.
        return SfEmit.Instance.CreateVolatileTableScope(ctx.Apply(this.Volatile));
    }

    public override LanguageServices Services => SfLanguageServices.Instance;
}

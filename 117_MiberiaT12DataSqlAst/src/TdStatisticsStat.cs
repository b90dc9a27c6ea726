/*
 * Abstract base for statistics nodes that carry one TdKeyword, such as TdStatKeyword and
 * TdStatisticsKeyword. It holds the Keyword field and forwards each constructor variant to
 * SqlCompound. Copy is routed to each subclass's CopyStatisticsStat. The node's language services
 * are reported as TdLanguageServices.Instance.
 */
namespace Miberia.T12Data.Sql.Ast;


using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;


public abstract class TdStatisticsStat : SqlCompound, IT12DataAst {

    /// <summary>
    /// Assigned only by the two keyword-taking constructors. It stays null on nodes built from a
    /// location alone, from text or from an atom.
    /// </summary>
    public readonly TdKeyword
        Keyword;

    public const string NodeName = "StatisticsStat";

    private static readonly Nil InitToken;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdStatisticsStat(TdKeyword keyword, int __filler) : base(0) {
        Nil __NilHelper = InitToken;
        this.Keyword = keyword;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdStatisticsStat(ref LocationInfo locationInfo, TdKeyword keyword) : base(ref locationInfo, false) {
        Nil __NilHelper = InitToken;
        this.Keyword = keyword;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdStatisticsStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        Nil __NilHelper = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdStatisticsStat(Sequence<PlainAtom> text) : base(text) {
        Nil __NilHelper = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdStatisticsStat(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        Nil __NilHelper = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdStatisticsStat(PlainAtom node) : base(node) {
        Nil __NilHelper = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected abstract TdStatisticsStat CopyStatisticsStat(ICopyTrackerTokenSource trackerTokenSource);

    /// <summary>
    /// A non-virtual entry point. The abstract hook lets each subclass return a copy of its own
    /// concrete type.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public TdStatisticsStat Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
        return CopyStatisticsStat(trackerTokenSource);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public override LanguageServices Services {
        get {
            return TdLanguageServices.Instance;
        }
    }

    /// <summary>
    /// Reading TdLanguageServices.InitToken here means TdLanguageServices is initialized no later
    /// than the first use of this class.
    /// </summary>
    static TdStatisticsStat() {
        TdStatisticsStat.InitToken = TdLanguageServices.InitToken;
    }
}

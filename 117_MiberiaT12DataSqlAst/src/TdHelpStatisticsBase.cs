/*
 * Holds the members shared by every help-statistics node: the HELP keyword, optional CURRENT, the
 * STATISTICS keyword and optional ON. It exposes them to statistics-statement consumers with the
 * fixed operation name "HELP". Copy is public but delegates to the abstract
 * CopyHelpStatisticsBase, so each subclass decides how its own extra children survive a copy.
 * Every constructor touches InitToken, tying node creation to the static constructor that pulls in
 * TdLanguageServices.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Base class for all AST nodes representing Help Statistics.
    /// </summary>
    public abstract class TdHelpStatisticsBase : SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement, IT12DataAst, ISqlStatisticsStat
    {
        /// <summary>
        /// Assigned only by the two value constructors; the error, text and atom constructors leave
        /// all four members at their defaults.
        /// </summary>
        public readonly TdKeyword Help;
        public readonly Option<SqlKeyword> Current;
        public readonly TdKeyword Statistics;
        public readonly Option<SqlKeyword> On;

        public const string NodeName = "HelpStatisticsBase";

        [ExcludeFromCodeCoverage]
        protected abstract TdHelpStatisticsBase CopyHelpStatisticsBase(bool? current, bool? on, ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// Constant for every help-statistics node, whatever its children.
        /// </summary>
        public string StatisticsOperation => "HELP";


        /// <summary>
        /// Read by each constructor so that the static constructor, and through it
        /// TdLanguageServices.InitToken, has run before any node is created.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Same flag semantics as the subclass Copy: null keeps a keyword, true sets it, false
        /// removes it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdHelpStatisticsBase Copy(bool? current = default(bool?), bool? on = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyHelpStatisticsBase(current, on, trackerTokenSource);
        }
        /// <summary>
        /// The filler parameter only distinguishes this overload from the located one; its value is
        /// ignored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpStatisticsBase(TdKeyword help, Option<SqlKeyword> current, TdKeyword statistics, Option<SqlKeyword> on, int __filler)
            : base(0 /* dummy param*/)/* set filler to 0 to avoid constructor signature collision */
        {
            _ = InitToken; Help = help; Current = current; Statistics = statistics; On = on;
        }

        [ExcludeFromCodeCoverage]
        protected TdHelpStatisticsBase(ref LocationInfo locationInfo, TdKeyword help, Option<SqlKeyword> current, TdKeyword statistics, Option<SqlKeyword> on)
        : base(ref locationInfo, false) { _ = InitToken; Help = help; Current = current; Statistics = statistics; On = on; }
        [ExcludeFromCodeCoverage]
        protected TdHelpStatisticsBase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected TdHelpStatisticsBase(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        /// <summary>   
        /// Do not use. For internal use only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpStatisticsBase(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected TdHelpStatisticsBase(PlainAtom node) : base(node) { _ = InitToken; }

        /// <summary>
        /// Gets the language specific services instance for the statement type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        /// <summary>
        /// Copies the language-services token once per type, before any instance or static member
        /// use.
        /// </summary>
        static TdHelpStatisticsBase()
        {
            InitToken = TdLanguageServices.InitToken;
        }
    }
}

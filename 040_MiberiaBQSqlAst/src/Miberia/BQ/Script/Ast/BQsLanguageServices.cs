// Added: the BigQuery script AST (namespace Miberia.BQ.Script.Ast) is used by the first commit (199 BQToSnow:
// BQLoaderProvider's BQsParser, BQsUnitReplacer, the BQsStatWithTermination replacers, BQsFunctionalEquivalentNodes)
// but not held by it; written from those callers on the pattern of the Vertica script AST (101), with only the
// members they use. This file: the
// language services, node kinds, token kinds and statement interface.
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.BQ.Sql.Ast;

namespace Miberia.BQ.Script.Ast
{
    /// <summary>
    /// Definition of the BigQuery script language: statements of the BigQuery SQL language, each with its
    /// optional semicolon.
    /// </summary>
    public class BQsLanguageServices : LanguageServices
    {
        public static readonly BQsLanguageServices Instance;
        internal static readonly Nil InitToken;

        protected override string InitName => "BQscripts";

        protected override ImmutableArray<string> InitLineCommentMarks() => ["--"];

        protected override ImmutableArray<(string, string)> InitBlockCommentMarks() => [("/*", "*/")];

        protected override (string, string, string) InitCommentedAstMarks() => ("--", "--", null);

        static BQsLanguageServices()
        {
            Instance = new BQsLanguageServices();
            RegisterNonCompoundCount(2);
            InitToken = default;
        }

        private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            setup = new LanguageSetup
            {
                Parent = BQLanguageServices.Instance,
                Extent = BQsConstants.Extent,
                LastNodeType = BQsConstants.Punctuator,
                CompoundSets = [[BQsConstants.EmptyStat], [BQsConstants.StatWithTermination], [BQsConstants.Unit], [BQsConstants.Keyword], [BQsConstants.Punctuator]],
                CompoundNames = ["EmptyStat", "StatWithTermination", "Unit"],
                CompoundMap = new Dictionary<string, int> { { "EmptyStat", 0 }, { "StatWithTermination", 1 }, { "Unit", 2 } },
                Prefix = "BQs",
            };
            return ref setup;
        }
    }

    /// <summary>The node kinds of the BigQuery script language.</summary>
    public static class BQsConstants
    {
        /// <summary>No language id of its own: no visitor dispatches on the script nodes by kind (they go by type).</summary>
        public const int Extent = -1;

        public const int EmptyStat = 0;
        public const int StatWithTermination = 1;
        public const int Unit = 2;
        public const int Keyword = 3;
        public const int Punctuator = 4;
    }

    /// <summary>Script keywords: the script level has none of its own (statements are left to the SQL parser).</summary>
    public enum Keyword
    {
        LAST
    }

    /// <summary>Script punctuators.</summary>
    public enum Punctuator
    {
        SEMICOLON,
        LAST
    }

    /// <summary>A statement of a BigQuery script unit (a statement with its terminator, or an empty statement).</summary>
    public interface IBQsScriptStatement : IScriptStat
    {
    }
}

// Added: the Greenplum script AST (namespace Miberia.GP.Script.Ast) is used by the first commit (115 GPToSnow:
// GPLoaderProvider's GPsParser, GPsUnitReplacer, the GPsStatWithTermination replacers and GPsEmit,
// GPsFunctionalEquivalentNodes) but not held by it; written from those callers on the pattern of the Greenplum
// script AST (040), with only the members they use. This file: the
// language services, node kinds, token kinds and statement interface.
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.GP.Sql.Ast;

namespace Miberia.GP.Script.Ast
{
    /// <summary>
    /// Definition of the Greenplum script language: statements of the Greenplum SQL language, each with its
    /// optional semicolon.
    /// </summary>
    public class GPsLanguageServices : LanguageServices
    {
        public static readonly GPsLanguageServices Instance;
        internal static readonly Nil InitToken;

        protected override string InitName => "GPscripts";

        protected override ImmutableArray<string> InitLineCommentMarks() => ["--"];

        protected override ImmutableArray<(string, string)> InitBlockCommentMarks() => [("/*", "*/")];

        protected override (string, string, string) InitCommentedAstMarks() => ("--", "--", null);

        static GPsLanguageServices()
        {
            Instance = new GPsLanguageServices();
            RegisterNonCompoundCount(2);
            InitToken = default;
        }

        private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            setup = new LanguageSetup
            {
                Parent = GPLanguageServices.Instance,
                Extent = GPsConstants.Extent,
                LastNodeType = GPsConstants.Punctuator,
                CompoundSets = [[GPsConstants.EmptyStat], [GPsConstants.StatWithTermination], [GPsConstants.Unit], [GPsConstants.Keyword], [GPsConstants.Punctuator]],
                CompoundNames = ["EmptyStat", "StatWithTermination", "Unit"],
                CompoundMap = new Dictionary<string, int> { { "EmptyStat", 0 }, { "StatWithTermination", 1 }, { "Unit", 2 } },
                Prefix = "GPs",
            };
            return ref setup;
        }
    }

    /// <summary>The node kinds of the Greenplum script language.</summary>
    public static class GPsConstants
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

    /// <summary>A statement of a Greenplum script unit (a statement with its terminator, or an empty statement).</summary>
    public interface IGPsScriptStatement : IScriptStat
    {
    }
}

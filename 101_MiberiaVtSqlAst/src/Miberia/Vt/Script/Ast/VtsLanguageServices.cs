// Added: the Vertica script AST (namespace Miberia.Vt.Script.Ast) is used by the first commit (049's VtsParser,
// 119 VtToSnow: VtsUnitReplacer, VtsFunctionalEquivalentNodes) but not held by it; written from those callers
// on the pattern of the Hive and Pg script twins (176, 048), with only the members they use. This file: the
// language services, node kinds, token kinds and statement interface.
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.Vt.Sql.Ast;

namespace Miberia.Vt.Script.Ast
{
    /// <summary>
    /// Definition of the Vertica script language: statements of the Vertica SQL language, each with its
    /// optional semicolon.
    /// </summary>
    public class VtsLanguageServices : LanguageServices
    {
        public static readonly VtsLanguageServices Instance;
        internal static readonly Nil InitToken;

        protected override string InitName => "Vtscripts";

        protected override ImmutableArray<string> InitLineCommentMarks() => ["--"];

        protected override ImmutableArray<(string, string)> InitBlockCommentMarks() => [("/*", "*/")];

        protected override (string, string, string) InitCommentedAstMarks() => ("--", "--", null);

        static VtsLanguageServices()
        {
            Instance = new VtsLanguageServices();
            RegisterNonCompoundCount(2);
            InitToken = default;
        }

        private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            setup = new LanguageSetup
            {
                Parent = VtLanguageServices.Instance,
                Extent = VtsConstants.Extent,
                LastNodeType = VtsConstants.Punctuator,
                CompoundSets = [[VtsConstants.EmptyStat], [VtsConstants.StatWithTermination], [VtsConstants.Unit], [VtsConstants.Keyword], [VtsConstants.Punctuator]],
                CompoundNames = ["EmptyStat", "StatWithTermination", "Unit"],
                CompoundMap = new Dictionary<string, int> { { "EmptyStat", 0 }, { "StatWithTermination", 1 }, { "Unit", 2 } },
                Prefix = "Vts",
            };
            return ref setup;
        }
    }

    /// <summary>The node kinds of the Vertica script language.</summary>
    public static class VtsConstants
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

    /// <summary>A statement of a Vertica script unit (a statement with its terminator, or an empty statement).</summary>
    public interface IVtsScriptStatement : IScriptStat
    {
    }
}

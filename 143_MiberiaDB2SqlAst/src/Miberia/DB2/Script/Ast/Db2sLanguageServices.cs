// Added: the DB2 script AST (namespace Miberia.DB2.Script.Ast) is used by the first commit (089 Db2ToSnow:
// Db2LoaderProvider's Db2sParser, Db2SUnitReplacer, Db2IdentityColumnConverter, Db2sFunctionalEquivalentNodes) but
// not held by it; written from those callers as the twin of the Vertica script AST (101, Miberia.Vt.Script.Ast),
// with only the members they use. This file: the language services, node kinds, token kinds and statement interface.
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.DB2.Sql.Ast;

namespace Miberia.DB2.Script.Ast
{
    /// <summary>
    /// Definition of the DB2 script language: statements of the DB2 SQL language, each with its
    /// optional semicolon.
    /// </summary>
    public class Db2sLanguageServices : LanguageServices
    {
        public static readonly Db2sLanguageServices Instance;
        internal static readonly Nil InitToken;

        protected override string InitName => "Db2scripts";

        protected override ImmutableArray<string> InitLineCommentMarks() => ["--"];

        protected override ImmutableArray<(string, string)> InitBlockCommentMarks() => [("/*", "*/")];

        protected override (string, string, string) InitCommentedAstMarks() => ("--", "--", null);

        static Db2sLanguageServices()
        {
            Instance = new Db2sLanguageServices();
            RegisterNonCompoundCount(1);
            InitToken = default;
        }

        private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            setup = new LanguageSetup
            {
                Parent = Db2LanguageServices.Instance,
                Extent = Db2sConstants.Extent,
                LastNodeType = Db2sConstants.Punctuator,
                CompoundSets = [[Db2sConstants.EmtpyStat], [Db2sConstants.StatWithTermination], [Db2sConstants.Unit], [Db2sConstants.Punctuator]],
                CompoundNames = ["EmtpyStat", "StatWithTermination", "Unit"],
                CompoundMap = new Dictionary<string, int> { { "EmtpyStat", 0 }, { "StatWithTermination", 1 }, { "Unit", 2 } },
                Prefix = "Db2s",
            };
            return ref setup;
        }
    }

    /// <summary>The node kinds of the DB2 script language.</summary>
    public static class Db2sConstants
    {
        /// <summary>No language id of its own: no visitor dispatches on the script nodes by kind (they go by type).</summary>
        public const int Extent = -1;

        public const int EmtpyStat = 0;
        public const int StatWithTermination = 1;
        public const int Unit = 2;
        public const int Punctuator = 3;
    }

    /// <summary>Script punctuators.</summary>
    public enum Punctuator
    {
        SEMICOLON,
        LAST
    }

    /// <summary>A statement of a DB2 script unit (a statement with its terminator, or an empty statement).</summary>
    public interface IDb2sScriptStatement : IScriptStat
    {
    }
}

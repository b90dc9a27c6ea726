/*
 * Sets up the SMap language for a shared language-services framework: comment marks, end-of-line
 * characters, a cached pretty-printer template and a static description of its node types. The
 * static constructor creates the single Instance and then runs Init. CreateLanguageSetup fills a
 * LanguageSetup that lists eight compound node types and how tags are grouped into sets.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.CoreAST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Common.Text;
using Snowflake.SnowConvert.SnowMapGrammar.Tools.PrettyPrinter;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST
{
    public partial class SMapLanguageServices : LanguageServices
    {
        protected override string InitName => "SMap";
        /// <summary>
        /// The escape "\x2f" joined to "/" gives the "//" line-comment mark; the block and
        /// commented-AST marks are built the same way.
        /// </summary>
        protected override ImmutableArray<string> InitLineCommentMarks() => ImmutableArray.Create("\x2f" + @"/");
        protected override ImmutableArray<(string, string)> InitBlockCommentMarks() => ImmutableArray.Create(("\x2f" + @"*", "*" + @"/"));
        protected override (string, string, string?) InitCommentedAstMarks() => ("\x2f" + @"/", "\x2f" + @"/", null);
        /// <summary>
        /// Line ends are CR, LF, NEL (U+0085), line separator (U+2028) and paragraph separator
        /// (U+2029).
        /// </summary>
        protected override EolFinder CreateEolFinder() => new(countSingles: true, escapeMultiple: true, '\r', '\n', '\u0085', '\u2028', '\u2029');
        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader() => new SMapTemplateReader();
        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate() => template ??= ReadTemplate<SMapPrettyPrinter>(@"SMapTemplate.pp");
        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated() => SMapPrettyPrinter.Reset();
        [ExcludeFromCodeCoverage]
        static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            // There are fourteen single-tag sets and then two group sets. The first eight follow
            // the order of compoundNames; the last set groups those eight compound tags, and the
            // one before it groups the six other tags.
            int[][] compoundSets = new int[][]
            {
            new[] { SMapTaggedConstants.GenericDeclaration },
            new[] { SMapTaggedConstants.Name },
            new[] { SMapTaggedConstants.OriginName },
            new[] { SMapTaggedConstants.ParamClause },
            new[] { SMapTaggedConstants.QualId },
            new[] { SMapTaggedConstants.Rule },
            new[] { SMapTaggedConstants.TargetName },
            new[] { SMapTaggedConstants.Unit },
            new[] { SMapTaggedConstants.Keyword },
            new[] { SMapTaggedConstants.Punctuator },
            new[] { SMapTaggedConstants.Comma },
            new[] { SMapTaggedConstants.Dot },
            new[] { SMapTaggedConstants.Ident },
            new[] { SMapTaggedConstants.RuleKind },
            new[] { SMapTaggedConstants.Keyword, SMapTaggedConstants.Punctuator, SMapTaggedConstants.Comma, SMapTaggedConstants.Dot, SMapTaggedConstants.Ident, SMapTaggedConstants.RuleKind },
            new[] { SMapTaggedConstants.GenericDeclaration, SMapTaggedConstants.Name, SMapTaggedConstants.OriginName, SMapTaggedConstants.ParamClause, SMapTaggedConstants.QualId, SMapTaggedConstants.Rule, SMapTaggedConstants.TargetName, SMapTaggedConstants.Unit },
            };
            int[] descendantsInfo = null;
            string[] compoundNames =
            {
                "GenericDeclaration",
            "Name",
            "OriginName",
            "ParamClause",
            "QualId",
            "Rule",
            "TargetName",
            "Unit",
            };
            // Each index must equal the name's position in compoundNames, e.g. "Rule" maps to 5
            // and compoundNames[5] is "Rule", so both must change together.
            Dictionary<string, int> compoundMap = new()
            {
                { "GenericDeclaration", 0 },
            { "Name", 1 },
            { "OriginName", 2 },
            { "ParamClause", 3 },
            { "QualId", 4 },
            { "Rule", 5 },
            { "TargetName", 6 },
            { "Unit", 7 },
            };
            setup = default;
            setup.Parent = null;
            setup.Extent = 0;
            setup.LastNodeType = 13;
            setup.CompoundSets = compoundSets;
            setup.DescendantsInfo = descendantsInfo;
            setup.CompoundNames = compoundNames;
            setup.CompoundMap = compoundMap;
            setup.Prefix = "SMap";
            // UnscopedRef on the out parameter is what lets the method return it by reference.
            return ref setup;
        }
        [ExcludeFromCodeCoverage]
        static Nil Init()
        {
            // Six agrees with the six non-compound tags, Keyword through RuleKind, listed in
            // compoundSets.
            RegisterNonCompoundCount(6);
            return default;
        }
        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => SMapPrettyPrinter.Instance;
        static SMapLanguageServices()
        {
            Instance = new SMapLanguageServices();
            // Init runs once, during type initialization, and its Nil result is kept in InitToken.
            InitToken = Init();
        }
    }
}

/*
 * Configures the SsisExpr language for the shared LanguageServices base: its name, comment syntax,
 * line-end characters, pretty-printer template and node-kind tables. CreateLanguageSetup fills a
 * LanguageSetup with sets of tagged node kinds, the names of the thirty compound kinds and a
 * name-to-index map. These three tables must stay aligned by position. Init registers a count of
 * seven for the non-compound token kinds. The static constructor creates the single Instance and
 * then runs Init. Pretty printing goes to SsisExprPrettyPrinter, whose template is read from
 * SsisExprTemplate.pp on first request and reused afterwards.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.Common.Text;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using ValueTuple = System.ValueTuple;

namespace Snowflake.SnowConvert.SsisExpr.AST
{
    /// <summary>
    /// This class defines SsisExpr's infrastructure.
    /// </summary>
    public partial class SsisExprLanguageServices : LanguageServices
    {
        /// <summary>
        /// Reuses the SsisExpr constant, so the language name and the Prefix given to LanguageSetup
        /// are always the same string.
        /// </summary>
        protected override string InitName => SsisExpr;
        /// <summary>
        /// Text from a double dash to the end of the line is treated as a line comment.
        /// </summary>
        protected override ImmutableArray<string> InitLineCommentMarks() => ImmutableArray.Create("--");
        /// <summary>
        /// Declares a single block-comment delimiter pair. Adding further tuples to this array
        /// would accept more delimiters.
        /// </summary>
        protected override ImmutableArray<(string, string)> InitBlockCommentMarks() => ImmutableArray.Create(
            ("/*", "*/")
        );
        protected override (string, string, string) InitCommentedAstMarks() => new("#", "#", null);

        /// <summary>
        /// The character arguments are carriage return, line feed, next line (U+0085), line
        /// separator (U+2028) and paragraph separator (U+2029), the Unicode line-break characters.
        /// </summary>
        protected override EolFinder CreateEolFinder() => new(true, false, '\r', '\n', '\u0085', '\u2028', '\u2029');

        /// <summary>
        /// Out parameters are implicitly scoped in C#, so [UnscopedRef] is what allows this method
        /// to return setup by ref. The returned ref aliases the caller's own variable rather than a
        /// copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static ref LanguageSetup CreateLanguageSetup(
            [UnscopedRef]
            out LanguageSetup setup
        )
        {
            // Entries 0 to 36 each hold a single tagged kind: the thirty compound kinds Assignment
            // to Prog, then the seven token kinds Comma to Punctuator. Grouped sets follow. Entry
            // 37 holds the three type-cast sections. Entries 38, 39 and 40 each hold the fourteen
            // binary kinds. Entry 41 holds all twenty-nine expression kinds except Prog, and entry
            // 42 holds IdAccess with QualifiedAccess. Entry 43 holds the seven token kinds, and
            // entry 44 holds all thirty compound kinds. For example, entry 14 is the set
            // containing only Call.
            var compoundSets = new int[][] {
                new[] { SsisExprTaggedConstants.Assignment },
                new[] { SsisExprTaggedConstants.Plus },
                new[] { SsisExprTaggedConstants.Minus },
                new[] { SsisExprTaggedConstants.Multiply },
                new[] { SsisExprTaggedConstants.Div },
                new[] { SsisExprTaggedConstants.Or },
                new[] { SsisExprTaggedConstants.And },
                new[] { SsisExprTaggedConstants.GreaterThan },
                new[] { SsisExprTaggedConstants.LessThan },
                new[] { SsisExprTaggedConstants.GreaterEqualThan },
                new[] { SsisExprTaggedConstants.LessEqualThan },
                new[] { SsisExprTaggedConstants.EqualsThan },
                new[] { SsisExprTaggedConstants.NotEqualToThan },
                new[] { SsisExprTaggedConstants.Modulus }, 
                new[] { SsisExprTaggedConstants.Call },
                new[] { SsisExprTaggedConstants.Cast },
                new[] { SsisExprTaggedConstants.ConditionalExpr },
                new[] { SsisExprTaggedConstants.DottedAccess },
                new[] { SsisExprTaggedConstants.IdAccess },
                new[] { SsisExprTaggedConstants.LiteralExpr },
                new[] { SsisExprTaggedConstants.Negative },
                new[] { SsisExprTaggedConstants.NestedExpr },
                new[] { SsisExprTaggedConstants.Not },
                new[] { SsisExprTaggedConstants.Positive },
                new[] { SsisExprTaggedConstants.QualifiedAccess },
                new[] { SsisExprTaggedConstants.SingleTypeCastSection },
                new[] { SsisExprTaggedConstants.TypeCastLengthCodePrecSection },
                new[] { SsisExprTaggedConstants.TypeCastLengthSection },
                new[] { SsisExprTaggedConstants.VariableAccess }, 
                new[] { SsisExprTaggedConstants.Prog },
                new[] { SsisExprTaggedConstants.Comma },
                new[] { SsisExprTaggedConstants.Ident },
                new[] { SsisExprTaggedConstants.IdentMultipleLines },
                new[] { SsisExprTaggedConstants.Keyword },
                new[] { SsisExprTaggedConstants.LiteralValue },
                new[] { SsisExprTaggedConstants.Operator },
                new[] { SsisExprTaggedConstants.Punctuator },
                new[] {
                    SsisExprTaggedConstants.SingleTypeCastSection,
                    SsisExprTaggedConstants.TypeCastLengthCodePrecSection,
                    SsisExprTaggedConstants.TypeCastLengthSection
                },
                new[] {
                    SsisExprTaggedConstants.Assignment,
                    SsisExprTaggedConstants.Plus,
                    SsisExprTaggedConstants.Minus,
                    SsisExprTaggedConstants.Multiply,
                    SsisExprTaggedConstants.Div,
                    SsisExprTaggedConstants.Or,
                    SsisExprTaggedConstants.And,
                    SsisExprTaggedConstants.GreaterThan,
                    SsisExprTaggedConstants.LessThan,
                    SsisExprTaggedConstants.GreaterEqualThan,
                    SsisExprTaggedConstants.LessEqualThan,
                    SsisExprTaggedConstants.EqualsThan,
                    SsisExprTaggedConstants.NotEqualToThan,
                    SsisExprTaggedConstants.Modulus
                },
                new[] {
                    SsisExprTaggedConstants.Assignment,
                    SsisExprTaggedConstants.Plus,
                    SsisExprTaggedConstants.Minus,
                    SsisExprTaggedConstants.Multiply,
                    SsisExprTaggedConstants.Div,
                    SsisExprTaggedConstants.Or,
                    SsisExprTaggedConstants.And,
                    SsisExprTaggedConstants.GreaterThan,
                    SsisExprTaggedConstants.LessThan,
                    SsisExprTaggedConstants.GreaterEqualThan,
                    SsisExprTaggedConstants.LessEqualThan,
                    SsisExprTaggedConstants.EqualsThan,
                    SsisExprTaggedConstants.NotEqualToThan,
                    SsisExprTaggedConstants.Modulus
                },
                new[] {
                    SsisExprTaggedConstants.Assignment,
                    SsisExprTaggedConstants.Plus,
                    SsisExprTaggedConstants.Minus,
                    SsisExprTaggedConstants.Multiply,
                    SsisExprTaggedConstants.Div,
                    SsisExprTaggedConstants.Or,
                    SsisExprTaggedConstants.And,
                    SsisExprTaggedConstants.GreaterThan,
                    SsisExprTaggedConstants.LessThan,
                    SsisExprTaggedConstants.GreaterEqualThan,
                    SsisExprTaggedConstants.LessEqualThan,
                    SsisExprTaggedConstants.EqualsThan,
                    SsisExprTaggedConstants.NotEqualToThan,
                    SsisExprTaggedConstants.Modulus,
                    SsisExprTaggedConstants.Call,
                    SsisExprTaggedConstants.Cast,
                    SsisExprTaggedConstants.ConditionalExpr,
                    SsisExprTaggedConstants.DottedAccess,
                    SsisExprTaggedConstants.IdAccess,
                    SsisExprTaggedConstants.LiteralExpr,
                    SsisExprTaggedConstants.Negative,
                    SsisExprTaggedConstants.NestedExpr,
                    SsisExprTaggedConstants.Not,
                    SsisExprTaggedConstants.Positive,
                    SsisExprTaggedConstants.QualifiedAccess,
                    SsisExprTaggedConstants.SingleTypeCastSection,
                    SsisExprTaggedConstants.TypeCastLengthCodePrecSection,
                    SsisExprTaggedConstants.TypeCastLengthSection,
                    SsisExprTaggedConstants.VariableAccess
                },
                new[] {
                    SsisExprTaggedConstants.IdAccess,
                    SsisExprTaggedConstants.QualifiedAccess
                },
                new[] {
                    SsisExprTaggedConstants.Punctuator,
                    SsisExprTaggedConstants.Comma,
                    SsisExprTaggedConstants.Ident,
                    SsisExprTaggedConstants.IdentMultipleLines,
                    SsisExprTaggedConstants.Keyword,
                    SsisExprTaggedConstants.LiteralValue,
                    SsisExprTaggedConstants.Operator
                },
                new[] {
                    SsisExprTaggedConstants.Assignment,
                    SsisExprTaggedConstants.Plus,
                    SsisExprTaggedConstants.Minus,
                    SsisExprTaggedConstants.Multiply,
                    SsisExprTaggedConstants.Div,
                    SsisExprTaggedConstants.Or,
                    SsisExprTaggedConstants.And,
                    SsisExprTaggedConstants.GreaterThan,
                    SsisExprTaggedConstants.LessThan,
                    SsisExprTaggedConstants.GreaterEqualThan,
                    SsisExprTaggedConstants.LessEqualThan,
                    SsisExprTaggedConstants.EqualsThan,
                    SsisExprTaggedConstants.NotEqualToThan,
                    SsisExprTaggedConstants.Modulus,
                    SsisExprTaggedConstants.Call,
                    SsisExprTaggedConstants.Cast,
                    SsisExprTaggedConstants.ConditionalExpr,
                    SsisExprTaggedConstants.DottedAccess,
                    SsisExprTaggedConstants.IdAccess,
                    SsisExprTaggedConstants.LiteralExpr,
                    SsisExprTaggedConstants.Negative,
                    SsisExprTaggedConstants.NestedExpr,
                    SsisExprTaggedConstants.Not,
                    SsisExprTaggedConstants.Positive,
                    SsisExprTaggedConstants.QualifiedAccess,
                    SsisExprTaggedConstants.SingleTypeCastSection,
                    SsisExprTaggedConstants.TypeCastLengthCodePrecSection,
                    SsisExprTaggedConstants.TypeCastLengthSection,
                    SsisExprTaggedConstants.VariableAccess,
                    SsisExprTaggedConstants.Prog
                }
            };
            int[]? descendantsInfo = null;

            // Order must match the first thirty single-kind sets in compoundSets. Position 14 is
            // "Call" here and is also the set holding only Call.
            var compoundNames = new[] {
                "Assignment",
                "Plus",
                "Minus",
                "Multiply",
                "Div",
                "Or",
                "And",
                "GreaterThan",
                "LessThan",
                "GreaterEqualThan",
                "LessEqualThan",
                "EqualsThan",
                "NotEqualToThan",
                "Modulus",
                "Call",
                "Cast",
                "ConditionalExpr",
                "DottedAccess",
                "IdAccess",
                "LiteralExpr",
                "Negative",
                "NestedExpr",
                "Not",
                "Positive",
                "QualifiedAccess",
                "SingleTypeCastSection",
                "TypeCastLengthCodePrecSection",
                "TypeCastLengthSection",
                "VariableAccess",
                "Prog"
            };
            // Inverse of compoundNames, mapping each name to its position. For example, "Call"
            // maps to 14 and compoundNames[14] is "Call". Adding a compound kind means updating
            // compoundSets, compoundNames and this map together, or lookups by name will point at
            // the wrong kind.
            var compoundMap = new Dictionary<string, int>
            {
                { "Assignment", 0 },
                { "Plus", 1 },
                { "Minus", 2 },
                { "Multiply", 3 },
                { "Div", 4 },
                { "Or", 5 },
                { "And", 6 },
                { "GreaterThan", 7 },
                { "LessThan", 8 },
                { "GreaterEqualThan", 9 },
                { "LessEqualThan", 10 },
                { "EqualsThan", 11 },
                { "NotEqualToThan", 12 },
                { "Modulus", 13 },
                { "Call", 14 },
                { "Cast", 15 },
                { "ConditionalExpr", 16 },
                { "DottedAccess", 17 },
                { "IdAccess", 18 },
                { "LiteralExpr", 19 },
                { "Negative", 20 },
                { "NestedExpr", 21 },
                { "Not", 22 },
                { "Positive", 23 },
                { "QualifiedAccess", 24 },
                { "SingleTypeCastSection", 25 },
                { "TypeCastLengthCodePrecSection", 26 },
                { "TypeCastLengthSection", 27 },
                { "VariableAccess", 28 },
                { "Prog", 29 }
            };

            // Resetting to default first ensures that any LanguageSetup field not assigned below
            // is zero or null rather than left over.
            setup = default;
            setup.Parent = null;
            setup.Extent = 0;
            // 36 equals the zero-based index of Punctuator, the last of the 37 single-kind sets at
            // the start of compoundSets.
            setup.LastNodeType = 36;
            setup.CompoundSets = compoundSets;
            setup.DescendantsInfo = descendantsInfo;
            setup.CompoundNames = compoundNames;
            setup.CompoundMap = compoundMap;
            setup.Prefix = SsisExpr;
            return ref setup;
        }

        /// <summary>
        /// Returns Nil rather than void so the call can be assigned to the static field InitToken
        /// inside the static constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static Nil Init()
        {
            // Seven equals the number of token kinds (Comma, Ident, IdentMultipleLines, Keyword,
            // LiteralValue, Operator, Punctuator) listed after Prog in the single-kind sets.
            RegisterNonCompoundCount(7);
            return default;
        }

        /// <summary>
        /// A new SsisExprTemplateReader is created on every call. Nothing is cached here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.Tools.PrettyPrinter.TemplateReader GetTemplateReader() => new SsisExprTemplateReader();

        /// <summary>
        /// The first call reads SsisExprTemplate.pp through SsisExprPrettyPrinter and stores the
        /// result in template. Later calls return that stored object without reading again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.Tools.PrettyPrinter.SingleLanguageTemplate GetPrettyPrinterTemplate()
          => template ?? (template = ReadTemplate<Snowflake.SnowConvert.SsisExpr.Tools.PrettyPrinter.SsisExprPrettyPrinter>("SsisExprTemplate.pp"));

        /// <summary>
        /// Whenever the base class signals that the language set has changed, this calls
        /// SsisExprPrettyPrinter.Reset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated() => Snowflake.SnowConvert.SsisExpr.Tools.PrettyPrinter.SsisExprPrettyPrinter.Reset();

        /// <summary>
        /// Returns the shared SsisExprPrettyPrinter.Instance rather than creating a printer per
        /// language-services object.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.Tools.PrettyPrinter.IPrettyPrinter PrettyPrinter => Snowflake.SnowConvert.SsisExpr.Tools.PrettyPrinter.SsisExprPrettyPrinter.Instance;

        /// <summary>
        /// Instance is created before Init runs, so registering the token count happens once, on
        /// first use of the type.
        /// </summary>
        /// <summary>The name of the language and the prefix of its node names.</summary>
        public const string SsisExpr = "SsisExpr";

        /// <summary>
        /// Assigned once in the static constructor, before Init runs.
        /// </summary>
        public static SsisExprLanguageServices Instance;
        /// <summary>
        /// Holds only the Nil returned by Init. The value carries no data.
        /// </summary>
        internal static Nil InitToken;

        static SsisExprLanguageServices()
        {
            Instance = new SsisExprLanguageServices();
            // Storing the result in a static field is how Init is tied to the static constructor,
            // so the token count is registered exactly once, right after Instance exists.
            InitToken = Init();
        }
    }
}

/*
 * Configures the InfExpr language for the shared LanguageServices base: its name, its comment
 * syntax, the characters that end a line, the pretty-printer template and instance, and the table
 * of node kinds. CreateLanguageSetup builds that table from three parallel structures (compound
 * sets, compound names and a name-to-index map) that must stay in step. The static constructor
 * first creates the shared Instance and then runs Init, which registers the seven non-compound
 * kinds; assigning Init's result to a static field is what makes it run exactly once.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Common.Text;

namespace Snowflake.SnowConvert.InfExpr.AST
{
    /// <summary>
    /// Defines InfExpr syntax atoms and how to parse an InfExpr program source, 
    /// allowing source element tagging, indentation of syntax entities, etc.
    /// </summary>
    public partial class InfExprLanguageServices : LanguageServices
    {
        /// <inheritDoc/>
        protected override string InitName => InfExprLanguageServices.InfExpr;

        /// <inheritDoc/>
        protected override ImmutableArray<string> InitLineCommentMarks()
        {
            // Only "--" starts a line comment.
            return ImmutableArray.Create("--");
        }

        /// <inheritDoc/>
        protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
        {
            return ImmutableArray.Create(("/*", "*/"));
        }

        /// <inheritDoc/>

        protected override (string, string, string) InitCommentedAstMarks()
        {
            // The same "#" serves as both the first and the second mark, and the third item is
            // null.
            return ("#", "#", null);
        }
        

        /// <inheritDoc/>
        protected override EolFinder CreateEolFinder()
        {
            // The end-of-line characters are CR, LF, NEL (U+0085), the Unicode line separator
            // (U+2028) and the paragraph separator (U+2029).
            return new EolFinder(true, false, new char[] { '\r', '\n', '\u0085', '\u2028', '\u2029' });

        }
        [ExcludeFromCodeCoverage]
        private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup) {
            // The first 38 entries each hold one kind: the 31 node kinds from Plus to Prog, then
            // the 7 token kinds from Comma to VariableRef. The last five are group sets: two sets
            // of the 16 binary operator kinds, the 30 expression kinds (every node kind except
            // Prog), the 7 token kinds, and all 31 node kinds. A new kind needs its own
            // single-kind set and must be added to every group it belongs to.
            var compounds = new int[][] {
new int[] {InfExprTaggedConstants.Plus},
new int[] {InfExprTaggedConstants.Minus},
new int[] {InfExprTaggedConstants.Multiply},
new int[] {InfExprTaggedConstants.Div},
new int[] {InfExprTaggedConstants.Modulus},
new int[] {InfExprTaggedConstants.ConcatPipe},
new int[] {InfExprTaggedConstants.Or},
new int[] {InfExprTaggedConstants.And},
new int[] {InfExprTaggedConstants.GreaterThan},
new int[] {InfExprTaggedConstants.LessThan},
new int[] {InfExprTaggedConstants.GreaterEqualThan},
new int[] {InfExprTaggedConstants.LessEqualThan},
new int[] {InfExprTaggedConstants.EqualsThan},
new int[] {InfExprTaggedConstants.NotEqualToThan},
new int[] {InfExprTaggedConstants.CaretNotEqualToThan},
new int[] {InfExprTaggedConstants.Different},
new int[] {InfExprTaggedConstants.Call},
new int[] {InfExprTaggedConstants.IdAccess},
new int[] {InfExprTaggedConstants.InstanceTableNameAccess},
new int[] {InfExprTaggedConstants.LiteralExpr},
new int[] {InfExprTaggedConstants.LookupCall},
new int[] {InfExprTaggedConstants.Negative},
new int[] {InfExprTaggedConstants.NestedExpr},
new int[] {InfExprTaggedConstants.Not},
new int[] {InfExprTaggedConstants.Positive},
new int[] {InfExprTaggedConstants.SpCall},
new int[] {InfExprTaggedConstants.Star},
new int[] {InfExprTaggedConstants.TaskPropertyAccess},
new int[] {InfExprTaggedConstants.UdfCall},
new int[] {InfExprTaggedConstants.VarRefAccess},
new int[] {InfExprTaggedConstants.Prog},
new int[] {InfExprTaggedConstants.Comma},
new int[] {InfExprTaggedConstants.Ident},
new int[] {InfExprTaggedConstants.Keyword},
new int[] {InfExprTaggedConstants.LiteralValue},
new int[] {InfExprTaggedConstants.Operator},
new int[] {InfExprTaggedConstants.Punctuator},
new int[] {InfExprTaggedConstants.VariableRef},
new int[] {InfExprTaggedConstants.Plus, InfExprTaggedConstants.Minus, InfExprTaggedConstants.Multiply, InfExprTaggedConstants.Div, InfExprTaggedConstants.Modulus, InfExprTaggedConstants.ConcatPipe, InfExprTaggedConstants.Or, InfExprTaggedConstants.And, InfExprTaggedConstants.GreaterThan, InfExprTaggedConstants.LessThan, InfExprTaggedConstants.GreaterEqualThan, InfExprTaggedConstants.LessEqualThan, InfExprTaggedConstants.EqualsThan, InfExprTaggedConstants.NotEqualToThan, InfExprTaggedConstants.CaretNotEqualToThan, InfExprTaggedConstants.Different},
new int[] {InfExprTaggedConstants.Plus, InfExprTaggedConstants.Minus, InfExprTaggedConstants.Multiply, InfExprTaggedConstants.Div, InfExprTaggedConstants.Modulus, InfExprTaggedConstants.ConcatPipe, InfExprTaggedConstants.Or, InfExprTaggedConstants.And, InfExprTaggedConstants.GreaterThan, InfExprTaggedConstants.LessThan, InfExprTaggedConstants.GreaterEqualThan, InfExprTaggedConstants.LessEqualThan, InfExprTaggedConstants.EqualsThan, InfExprTaggedConstants.NotEqualToThan, InfExprTaggedConstants.CaretNotEqualToThan, InfExprTaggedConstants.Different},
new int[] {InfExprTaggedConstants.Plus, InfExprTaggedConstants.Minus, InfExprTaggedConstants.Multiply, InfExprTaggedConstants.Div, InfExprTaggedConstants.Modulus, InfExprTaggedConstants.ConcatPipe, InfExprTaggedConstants.Or, InfExprTaggedConstants.And, InfExprTaggedConstants.GreaterThan, InfExprTaggedConstants.LessThan, InfExprTaggedConstants.GreaterEqualThan, InfExprTaggedConstants.LessEqualThan, InfExprTaggedConstants.EqualsThan, InfExprTaggedConstants.NotEqualToThan, InfExprTaggedConstants.CaretNotEqualToThan, InfExprTaggedConstants.Different, InfExprTaggedConstants.Call, InfExprTaggedConstants.IdAccess, InfExprTaggedConstants.InstanceTableNameAccess, InfExprTaggedConstants.LiteralExpr, InfExprTaggedConstants.LookupCall, InfExprTaggedConstants.Negative, InfExprTaggedConstants.NestedExpr, InfExprTaggedConstants.Not, InfExprTaggedConstants.Positive, InfExprTaggedConstants.SpCall, InfExprTaggedConstants.Star, InfExprTaggedConstants.TaskPropertyAccess, InfExprTaggedConstants.UdfCall, InfExprTaggedConstants.VarRefAccess},
new int[] {InfExprTaggedConstants.Punctuator, InfExprTaggedConstants.Comma, InfExprTaggedConstants.Ident, InfExprTaggedConstants.Keyword, InfExprTaggedConstants.LiteralValue, InfExprTaggedConstants.Operator, InfExprTaggedConstants.VariableRef},
new int[] {InfExprTaggedConstants.Plus, InfExprTaggedConstants.Minus, InfExprTaggedConstants.Multiply, InfExprTaggedConstants.Div, InfExprTaggedConstants.Modulus, InfExprTaggedConstants.ConcatPipe, InfExprTaggedConstants.Or, InfExprTaggedConstants.And, InfExprTaggedConstants.GreaterThan, InfExprTaggedConstants.LessThan, InfExprTaggedConstants.GreaterEqualThan, InfExprTaggedConstants.LessEqualThan, InfExprTaggedConstants.EqualsThan, InfExprTaggedConstants.NotEqualToThan, InfExprTaggedConstants.CaretNotEqualToThan, InfExprTaggedConstants.Different, InfExprTaggedConstants.Call, InfExprTaggedConstants.IdAccess, InfExprTaggedConstants.InstanceTableNameAccess, InfExprTaggedConstants.LiteralExpr, InfExprTaggedConstants.LookupCall, InfExprTaggedConstants.Negative, InfExprTaggedConstants.NestedExpr, InfExprTaggedConstants.Not, InfExprTaggedConstants.Positive, InfExprTaggedConstants.SpCall, InfExprTaggedConstants.Star, InfExprTaggedConstants.TaskPropertyAccess, InfExprTaggedConstants.UdfCall, InfExprTaggedConstants.VarRefAccess, InfExprTaggedConstants.Prog}
            };
            Array.Empty<int>();
    // No descendants table is built here; the setup receives null for it.
    int[] descendantsInfo = null;
    // Holds the 31 node-kind names in the same order as the first 31 single-kind sets, so a kind's
    // position here is its index.
    var compoundNames = new string[] {
"Plus",
"Minus",
"Multiply",
"Div",
"Modulus",
"ConcatPipe",
"Or",
"And",
"GreaterThan",
"LessThan",
"GreaterEqualThan",
"LessEqualThan",
"EqualsThan",
"NotEqualToThan",
"CaretNotEqualToThan",
"Different",
"Call",
"IdAccess",
"InstanceTableNameAccess",
"LiteralExpr",
"LookupCall",
"Negative",
"NestedExpr",
"Not",
"Positive",
"SpCall",
"Star",
"TaskPropertyAccess",
"UdfCall",
"VarRefAccess",
"Prog"
    };
    // Maps each name back to its position in compoundNames; for example "Div" maps to 3 and "Prog"
    // to 30. Adding or reordering a kind means updating compounds, compoundNames and this map
    // together.
    var compoundMap = new Dictionary<string, int>() {
{"Plus", 0},
{"Minus", 1},
{"Multiply", 2},
{"Div", 3},
{"Modulus", 4},
{"ConcatPipe", 5},
{"Or", 6},
{"And", 7},
{"GreaterThan", 8},
{"LessThan", 9},
{"GreaterEqualThan", 10},
{"LessEqualThan", 11},
{"EqualsThan", 12},
{"NotEqualToThan", 13},
{"CaretNotEqualToThan", 14},
{"Different", 15},
{"Call", 16},
{"IdAccess", 17},
{"InstanceTableNameAccess", 18},
{"LiteralExpr", 19},
{"LookupCall", 20},
{"Negative", 21},
{"NestedExpr", 22},
{"Not", 23},
{"Positive", 24},
{"SpCall", 25},
{"Star", 26},
{"TaskPropertyAccess", 27},
{"UdfCall", 28},
{"VarRefAccess", 29},
{"Prog", 30}
    };

        var extent = 0;
        // 37 is the zero-based index of the last of the 38 single-kind sets in compounds, that is
        // 31 node kinds plus 7 token kinds, minus one.
        var lastNodeType = 37;
        // Fills the caller's out variable directly; this is the root setup, so it has no parent,
        // and node names take the "InfExpr" prefix.
        setup = new() {
                
                Parent = null,
                Extent = extent,
                LastNodeType = lastNodeType,
                CompoundSets = compounds,
                DescendantsInfo = descendantsInfo,
                CompoundNames = compoundNames,
                CompoundMap = compoundMap,
                Prefix = InfExprLanguageServices.InfExpr
                };

        // Returning a ref to an out parameter is allowed only because of [UnscopedRef], and the
        // caller gets back a reference to its own variable.
        return ref setup;
}
        [ExcludeFromCodeCoverage]
        private static Nil Init() {
    // The count 7 matches the seven token kinds (Comma, Ident, Keyword, LiteralValue, Operator,
    // Punctuator, VariableRef) that follow the 31 node kinds.
    RegisterNonCompoundCount(7);
    // Returns a Nil so that the call can initialize the static InitToken field.
    return default;
}

        /// <inheritDoc/>
        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader()
        {
            return new InfExprTemplateReader();
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate()
        {
            // The template is read from "InfExprTemplate.pp" on the first call and kept in the
            // template field, so later calls reuse the same object.
            return template ?? (template = ReadTemplate<Snowflake.SnowConvert.InfExpr.Tools.PrettyPrinter.InfExprPrettyPrinter>("InfExprTemplate.pp"));
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated()
        {
            // When the language set changes, the pretty printer's shared state is cleared.
            Snowflake.SnowConvert.InfExpr.Tools.PrettyPrinter.InfExprPrettyPrinter.Reset();
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => SnowConvert.InfExpr.Tools.PrettyPrinter.InfExprPrettyPrinter.Instance;

        /// <summary>The name of the language and the prefix of its node names.</summary>
        public const string InfExpr = "InfExpr";

        /// <summary>
        /// The single shared instance, assigned in the static constructor before Init runs.
        /// </summary>
        public static InfExprLanguageServices Instance;
        /// <summary>
        /// Holds Init's result only so that Init is called during static initialization.
        /// </summary>
        internal static Nil InitToken;

        static InfExprLanguageServices()
        {
            // Instance is created before Init is called, so the instance already exists when the
            // non-compound count is registered.
            Instance = new InfExprLanguageServices();
            InitToken = Init();
        }
    }
}

/*
 * Defines the Jupyter notebook language as an extension of the JSON language services, covering
 * comment syntax, line endings, the node-type tables and the pretty printer. A static constructor
 * creates the single instance and then registers the count of non-compound node types. The
 * language setup lists 15 compound cell, command and string-element types and 7 plain token types.
 * It also gives the JSON tags each one can descend from. Pretty printing reads a template once,
 * caches it, and resets the printer whenever the language set changes.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;

using Miberia.Common.Text;

using Snowflake.SnowConvert.Jupyter.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Json.AST;


namespace Snowflake.SnowConvert.Jupyter.AST
{
    public class JupyterLanguageServices : LanguageServices
    {
        /// <summary>
        /// Instance is assigned before Init runs, so the registration in Init happens once the
        /// singleton already exists.
        /// </summary>
        static JupyterLanguageServices()
        {
            Instance = new JupyterLanguageServices();
            InitToken = Init();
        }

        protected override string InitName => "Jupyter";

        protected override ImmutableArray<string> InitLineCommentMarks()
        {
            return ImmutableArray.Create("#");
        }

        protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
        {
            // Block comments both open and close with triple single quotes, so the same mark ends
            // the block it started.
            return ImmutableArray.Create(("'''", "'''"));
        }

        protected override (string, string, string) InitCommentedAstMarks()
        {
            // Commented-out AST uses "#" for both of the first two marks and leaves the third
            // unset.
            return ("#", "#", null);
        }

        /// <summary>
        /// Both carriage return and line feed are treated as line-ending characters.
        /// </summary>
        protected override EolFinder CreateEolFinder() => new EolFinder(true, false, new[] { '\r', '\n' });

        [ExcludeFromCodeCoverage]
        static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            // The first 22 entries are singleton sets. The first 15 follow the same order as
            // compundNames and the indices in compundMap (CodeCell is entry 9 in all three), so
            // reordering one table means reordering the others. The last 7 singletons are the
            // plain token types. The six sets after them group related types, such as all magic
            // commands or all string and array elements.
            var map = new[] {
                new[] { JupyterTaggedConstants.ArrayPythonElement },
                new[] { JupyterTaggedConstants.ArrayScalaElement },
                new[] { JupyterTaggedConstants.MagicStringGeneralElement },
                new[] { JupyterTaggedConstants.MagicStringPythonElement },
                new[] { JupyterTaggedConstants.MagicStringScalaElement },
                new[] { JupyterTaggedConstants.MagicStringSqlElement },
                new[] { JupyterTaggedConstants.StringPythonElement },
                new[] { JupyterTaggedConstants.StringScalaElement },
                new[] { JupyterTaggedConstants.StringSqlElement },
                new[] { JupyterTaggedConstants.CodeCell },
                new[] { JupyterTaggedConstants.MagicCommand },
                new[] { JupyterTaggedConstants.MagicPythonCommand },
                new[] { JupyterTaggedConstants.MagicScalaCommand },
                new[] { JupyterTaggedConstants.MagicSqlCommand },
                new[] { JupyterTaggedConstants.MarkdownCell },
                new[] { JupyterTaggedConstants.MagicExpression },
                new[] { JupyterTaggedConstants.MagicId },
                new[] { JupyterTaggedConstants.Punctuator },
                new[] { JupyterTaggedConstants.PythonKeyword },
                new[] { JupyterTaggedConstants.ScalaKeyword },
                new[] { JupyterTaggedConstants.SqlKeyword },
                new[] { JupyterTaggedConstants.Text },
                new[] { JupyterTaggedConstants.MagicExpression, JupyterTaggedConstants.MagicId, JupyterTaggedConstants.Punctuator, JupyterTaggedConstants.PythonKeyword, JupyterTaggedConstants.ScalaKeyword, JupyterTaggedConstants.SqlKeyword, JupyterTaggedConstants.Text },
                new[] { JupyterTaggedConstants.ArrayPythonElement, JupyterTaggedConstants.ArrayScalaElement, JupyterTaggedConstants.MagicStringGeneralElement, JupyterTaggedConstants.MagicStringPythonElement, JupyterTaggedConstants.MagicStringScalaElement, JupyterTaggedConstants.MagicStringSqlElement, JupyterTaggedConstants.StringPythonElement, JupyterTaggedConstants.StringScalaElement, JupyterTaggedConstants.StringSqlElement },
                new[] { JupyterTaggedConstants.MagicStringGeneralElement, JupyterTaggedConstants.MagicStringPythonElement, JupyterTaggedConstants.MagicStringScalaElement, JupyterTaggedConstants.MagicStringSqlElement },
                new[] { JupyterTaggedConstants.ArrayPythonElement, JupyterTaggedConstants.StringPythonElement },
                new[] { JupyterTaggedConstants.ArrayScalaElement, JupyterTaggedConstants.StringScalaElement },
                new[] { JupyterTaggedConstants.MagicCommand, JupyterTaggedConstants.MagicPythonCommand, JupyterTaggedConstants.MagicScalaCommand, JupyterTaggedConstants.MagicSqlCommand }
            };
            // A flat list of groups: a JSON tag, a count n, then n Jupyter tags that can stand
            // under it. For example, Members is followed by 2, then CodeCell and MarkdownCell, and
            // Compound is followed by 4 and four tags. Each count must match the tags after it, or
            // the next group is read from the wrong position.
            var descendantsInfo = new[] {
                JsonTaggedConstants.Members, 2, JupyterTaggedConstants.CodeCell, JupyterTaggedConstants.MarkdownCell,
                JsonTaggedConstants.Compound, 4,
                JupyterTaggedConstants.CodeCell, JupyterTaggedConstants.MarkdownCell, JupyterTaggedConstants.Element, JupyterTaggedConstants.Compound,
                JsonTaggedConstants.Atom, 1, JupyterTaggedConstants.Atom,
                JsonTaggedConstants.Element, 1, JupyterTaggedConstants.Element
            };
            var compundNames = new[]{"ArrayPythonElement","ArrayScalaElement","MagicStringGeneralElement","MagicStringPythonElement","MagicStringScalaElement","MagicStringSqlElement","StringPythonElement","StringScalaElement","StringSqlElement","CodeCell","MagicCommand","MagicPythonCommand","MagicScalaCommand","MagicSqlCommand","MarkdownCell"};
            // Each name maps to its own position in compundNames, from ArrayPythonElement at 0 to
            // MarkdownCell at 14.
            var compundMap = new Dictionary<string, int>{{"ArrayPythonElement",0},{"ArrayScalaElement",1},{"MagicStringGeneralElement",2},{"MagicStringPythonElement",3},{"MagicStringScalaElement",4},{"MagicStringSqlElement",5},{"StringPythonElement",6},{"StringScalaElement",7},{"StringSqlElement",8},{"CodeCell",9},{"MagicCommand",10},{"MagicPythonCommand",11},{"MagicScalaCommand",12},{"MagicSqlCommand",13},{"MarkdownCell",14}};
            setup = new LanguageSetup
            {
                Parent = JsonLanguageServices.Instance,
                Extent = 1,
                LastNodeType = 21,
                CompoundSets = map,
                DescendantsInfo = descendantsInfo,
                CompoundNames = compundNames,
                CompoundMap = compundMap,
                Prefix = "Jupyter",
            };
            return ref setup;
        }
        [ExcludeFromCodeCoverage]
        static Nil Init()
        {
            // The 7 matches the seven singleton entries after MarkdownCell in map: MagicExpression
            // through Text.
            RegisterNonCompoundCount(7);
            return default;
        }

        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader()
        => new JupyterTemplateReader();

        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate() =>
            template ?? (template = ReadTemplate<JupyterPrettyPrinter>("JupyterTemplate.pp"));

        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated() => JupyterPrettyPrinter.Reset();

        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => JupyterPrettyPrinter.Instance;
    }
}

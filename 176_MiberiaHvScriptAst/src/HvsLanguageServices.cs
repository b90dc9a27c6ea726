/*
 * Defines the Hvscripts language on top of the ANSI SQL language services: its line and block
 * comment marks, the characters that end a line, and a static table of node types and compound
 * sets. The static constructor creates the shared Instance first and then runs Init, which
 * registers the count of non-compound nodes. The pretty printer is served as a shared singleton,
 * its template is read once and cached, and the printer is reset whenever the language set
 * changes.
 */
using HvsInfo = global::Miberia.AnsiSql.AST.SqlLanguageServices;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Miberia.Hv.Script.Ast
{
    /// <summary>
    /// Definition of Hvscript Language Services  (i.e., Hvscript grammar).
    /// </summary>
    public partial class HvsLanguageServices : LanguageServices
    {
        protected override string InitName { get { return "Hvscripts"; } }

        /// <summary>
        /// These are the line comment marks in this languaje.
        /// </summary>
        protected override ImmutableArray<string> InitLineCommentMarks()
        {
            // Both marks start a line comment, so "-- x" and "# x" are each comments running to
            // the end of the line.
            return ImmutableArray.Create<string>("--", "#");
        }

        /// <summary>
        /// These are the block comment marks in this languaje.
        /// </summary>
        protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
        {
            return ImmutableArray.Create(("/*", "*/"));
        }

        /// <summary>
        /// These are the commented-ast marks in this languaje.
        /// </summary>
        protected override (string, string, string) InitCommentedAstMarks()
        {
            return ("--", "--", null);
        }

        protected override Miberia.Common.Text.EolFinder CreateEolFinder()
        {
            // Besides CR and LF, the set holds NEL (U+0085), LINE SEPARATOR (U+2028) and PARAGRAPH
            // SEPARATOR (U+2029), so text using Unicode line breaks is split into lines as well.
            return new Miberia.Common.Text.EolFinder(
                 true,
                 true,
                 new char[] { '\r', '\n', '\u0085', '\u2028', '\u2029' }
                );
        }

        #region static initialization
        static HvsLanguageServices()
        {
            // Instance is assigned before Init runs, and storing Init's Nil result in InitToken
            // makes the registration happen as part of type initialization.
            Instance = new HvsLanguageServices();
            InitToken = Init();
        }

        [ExcludeFromCodeCoverage]
        private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            int[] EmptyArray = Array.Empty<int>();
            // The first thirteen entries are singletons: the five compound kinds, then the eight
            // non-compound kinds from Comma to Whitespace. The last five entries are groups, for
            // example {EmtpyStat, StatWithTermination}, the seven atom kinds other than
            // Whitespace, and all five compounds, giving eighteen entries in all.
            var compoundSets = new int[][] {
  new int[]{HvsTaggedConstants.EmtpyStat},
  new int[]{HvsTaggedConstants.ShellCommand},
  new int[]{HvsTaggedConstants.StatWithTermination},
  new int[]{HvsTaggedConstants.Unit},
  new int[]{HvsTaggedConstants.CommandOption},
  new int[]{HvsTaggedConstants.Comma},
  new int[]{HvsTaggedConstants.Ident},
  new int[]{HvsTaggedConstants.Keyword},
  new int[]{HvsTaggedConstants.Literal},
  new int[]{HvsTaggedConstants.Operator},
  new int[]{HvsTaggedConstants.Punctuator},
  new int[]{HvsTaggedConstants.ShellCommandKeyword},
  new int[]{HvsTaggedConstants.Whitespace},
  EmptyArray,
  new int[]{HvsTaggedConstants.EmtpyStat,HvsTaggedConstants.StatWithTermination},
  new int[]{HvsTaggedConstants.Punctuator,HvsTaggedConstants.Comma,HvsTaggedConstants.Ident,HvsTaggedConstants.Keyword,HvsTaggedConstants.Literal,HvsTaggedConstants.Operator,HvsTaggedConstants.ShellCommandKeyword},
  EmptyArray,
  new int[]{HvsTaggedConstants.EmtpyStat,HvsTaggedConstants.ShellCommand,HvsTaggedConstants.StatWithTermination,HvsTaggedConstants.Unit,HvsTaggedConstants.CommandOption}
                           };
            int[] descendantsInfo = null;
            // Each name's position must equal its value in compoundMap; for example "Unit" is at
            // position 3 here and maps to 3 below, so both lists change together.
            var compoundNames = new[] {
           "EmtpyStat",
  "ShellCommand",
  "StatWithTermination",
  "Unit",
  "CommandOption"
                               };
            var compoundMap = new Dictionary<string, int> {
  { "EmtpyStat", 0 },
  { "ShellCommand", 1 },
  { "StatWithTermination", 2 },
  { "Unit", 3 },
  { "CommandOption", 4 }
                                              };
            // Parent refers to the ANSI SQL language services instance through the HvsInfo alias,
            // and node names take the "Hvs" prefix.
            setup = new LanguageSetup
            {
                Parent = HvsInfo.Instance,
                Extent = 1,
                LastNodeType = 12,
                CompoundSets = compoundSets,
                DescendantsInfo = descendantsInfo,
                CompoundNames = compoundNames,
                CompoundMap = compoundMap,
                Prefix = "Hvs",
                 };

            // [UnscopedRef] on the out parameter is what lets the method return it by reference,
            // so the caller gets a reference to its own variable rather than a copy.
            return ref setup;
        }

        [ExcludeFromCodeCoverage]
        private static Nil Init()
        {
            // Eight matches the eight non-compound singleton sets listed after the five compounds
            // in CreateLanguageSetup.
            RegisterNonCompoundCount(8); // Number of non-compound ast nodes

            return default(Nil);
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader()
        {
            return new HvsTemplateReader();
        }

        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate()
        {
            // The template file is read only on the first call; later calls return the cached
            // template field.
            return template ?? (template = ReadTemplate<Script.Tools.PrettyPrinter.HvsPrettyPrinter>("HvsTemplate.pp"));
        }

        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated()
        {
            Script.Tools.PrettyPrinter.HvsPrettyPrinter.Reset();
        }

        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter
        {
            // Every access returns the same shared printer, the one that OnLanguageSetUpdated
            // resets.
            get { return Script.Tools.PrettyPrinter.HvsPrettyPrinter.Instance; }
        }
    }
}

/*
 * Configures the Ansis language: its name, its comment markers, its line-end characters, its node
 * layout, and its pretty printer and template. The static constructor creates the singleton
 * Instance and then runs Init, so this setup happens the first time the type is used. Punctuator,
 * Keyword, LiteralKind and Operator list the token kinds; Keyword and Operator have no members
 * besides LAST.
 */
#pragma warning disable // Disable all warnings

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Text;
using Zenletia.Common.Tools.PrettyPrinter;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ansi.Script.Ast
{
    /// <summary>
    /// LAST equals 9, the number of punctuator members before it, whose values run from 0 to 8.
    /// </summary>
    public enum Punctuator
    {
        Dollar = 0,
        Slash = 1,
        Comma = 2,
        Lpar = 3,
        Rpar = 4,
        Lbrack = 5,
        Rbrack = 6,
        Semicolon = 7,
        Apostrophe = 8,
        LAST = 9
    }

    /// <summary>
    /// LAST is the only member and so has the value 0, which means the language defines no
    /// keywords; Operator below follows the same pattern.
    /// </summary>
    public enum Keyword
    {
        LAST
    }

    public enum LiteralKind
    {
        String = 0,
        Integer = 1,
        Real = 2,
        Null = 3
    }

    public enum Operator
    {
        LAST
    }

	public partial class AnsisLanguageServices : LanguageServices {
        protected override string InitName => "Ansiscripts";
        protected override ImmutableArray<string> InitLineCommentMarks() => ImmutableArray.Create<string>("--", "#");

        protected override ImmutableArray<(string, string)> InitBlockCommentMarks() => ImmutableArray.Create<(string, string)>(("/*", "*/"));

        protected override (string, string, string) InitCommentedAstMarks() => ("--", "--", null);
        /// <summary>
        /// Besides CR and LF, the Unicode next-line (U+0085), line-separator (U+2028) and
        /// paragraph-separator (U+2029) characters end a line.
        /// </summary>
        protected override Miberia.Common.Text.EolFinder CreateEolFinder() => new Miberia.Common.Text.EolFinder(true, true, '\r', '\n','\u0085', '\u2028','\u2029');

        #region Linkage
        /// <summary>
        /// Fills the out parameter and returns a reference to it, which [UnscopedRef] permits.
        /// CompoundNames and CompoundMap must agree, with EmptyStat, StatWithTermination and Unit
        /// at 0, 1 and 2; CompoundSets holds a one-element set for each kind, followed by group
        /// sets such as {EmptyStat, StatWithTermination}.
        /// </summary>
        [ ExcludeFromCodeCoverage]
        static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup) { setup = new LanguageSetup {
                Parent=null, Extent=0, LastNodeType=9, CompoundSets=new int[][]{new int[]{AnsisTaggedConstants.EmptyStat}, new int[]{AnsisTaggedConstants.StatWithTermination}, new int[]{AnsisTaggedConstants.Unit}, new int[]{AnsisTaggedConstants.Comma}, new int[]{AnsisTaggedConstants.Ident}, new int[]{AnsisTaggedConstants.Keyword}, new int[]{AnsisTaggedConstants.Literal}, new int[]{AnsisTaggedConstants.Operator}, new int[]{AnsisTaggedConstants.Punctuator}, new int[]{AnsisTaggedConstants.Whitespace}, new int[]{AnsisTaggedConstants.EmptyStat, AnsisTaggedConstants.StatWithTermination}, Array.Empty<int>(), new int[]{AnsisTaggedConstants.Punctuator, AnsisTaggedConstants.Comma, AnsisTaggedConstants.Ident, AnsisTaggedConstants.Keyword, AnsisTaggedConstants.Literal, AnsisTaggedConstants.Operator}, Array.Empty<int>(), new int[]{AnsisTaggedConstants.EmptyStat, AnsisTaggedConstants.StatWithTermination, AnsisTaggedConstants.Unit}}, DescendantsInfo=null, CompoundNames=new string[]{"EmptyStat", "StatWithTermination", "Unit"}, CompoundMap=new Dictionary<string, int>{{"EmptyStat", 0}, {"StatWithTermination", 1}, {"Unit", 2}}, Prefix="Ansis"
            };
            return ref setup;
        }

        [ ExcludeFromCodeCoverage]
        static Nil Init() {
            // Returning default Nil gives the static constructor a value to store in InitToken, so
            // the registration can run as part of type initialization.
            RegisterNonCompoundCount(7);

            return default;
        }
        #endregion

        [ ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader() {
            return new AnsisTemplateReader();
        }

        [ ExcludeFromCodeCoverage]
		public override SingleLanguageTemplate GetPrettyPrinterTemplate() {
            // The template is read from "AnsisTemplate.pp" on the first call and cached in
            // template; later calls return the cached copy.
            return template ?? (template = ReadTemplate<Miberia.Ansi.Script.Tools.PrettyPrinter.AnsisPrettyPrinter>("AnsisTemplate.pp"));
        }

        [ ExcludeFromCodeCoverage]
		protected override void OnLanguageSetUpdated() {
            // The shared printer is reset so that it rebuilds its state after the language set
            // changes.
            Miberia.Ansi.Script.Tools.PrettyPrinter.AnsisPrettyPrinter.Reset();
        }
        [ ExcludeFromCodeCoverage]
		public override IPrettyPrinter PrettyPrinter => Miberia.Ansi.Script.Tools.PrettyPrinter.AnsisPrettyPrinter.Instance;

        /// <summary>
        /// Instance is created before Init runs, so code that Init triggers can already reach the
        /// singleton.
        /// </summary>
        static AnsisLanguageServices() {
            Instance = new AnsisLanguageServices();
            InitToken = Init();
        }
    }
}

/*
 * Describes the "Xm" markup language to the shared language-services framework. It supplies the
 * language's name, its comment markers for source text and for commented-out generated code, its
 * end-of-line characters, its compound node-type groups, and its pretty printer and template. The
 * protected overrides hand these settings to the base class. The static fields create one shared
 * instance and then register the non-compound count. The pretty-printer template is read once and
 * cached, and a change to the language set triggers XmPrettyPrinter.Reset.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Xml.Tools.PrettyPrinter;

namespace Snowflake.SnowConvert.Xml.AST
{
    public class XmLanguageServices : LanguageServices
    {
        private const string Xm = "Xm";

        protected override string InitName
        {
            get
            {
                return Xm;


            }
        }

        protected override ImmutableArray<string> InitLineCommentMarks()
        {
            return ImmutableArray.Create(new string[]
                    {
                        "//"
                    });
        }

        protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
        {
            return ImmutableArray.Create(new (string open, string close)[]
                    {
                        ("<!--", "-->")
                    });
        }


        protected override (string, string, string) InitCommentedAstMarks()
        {
            // Defines the comment markers for translated code generation in XML
            const string Xm_COMMENT_OPEN = "<!--";
            const string Xm_COMMENT_CLOSE = "-->";
            // The third tuple element is null, so no multiline flag string is given alongside the
            // open and close markers.
            const string XmMultilineFlag = null;

            // Return the comment markers tuple
            return (Xm_COMMENT_OPEN, Xm_COMMENT_CLOSE, XmMultilineFlag);
        }



        protected override Miberia.Common.Text.EolFinder CreateEolFinder()
        {
            // Recognises CR, LF, NEL, line separator and paragraph separator as end of line
            return new Miberia.Common.Text.EolFinder(true, false, new char[] { '\r', '\n', '\u0085', '\u2028', '\u2029' });
        }

        [ExcludeFromCodeCoverage]
        private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            // Define the indexes of the types that are compounds. Only for optimization purposes.
            var compounds = new int[][]
                {
                    new int[]{ XmTaggedConstants.Attribute },
                    new int[]{ XmTaggedConstants.Cdata },
                    new int[]{ XmTaggedConstants.Comment },
                    new int[]{ XmTaggedConstants.Document },
                    new int[]{ XmTaggedConstants.Element },
                    new int[]{ XmTaggedConstants.Literal },
                    new int[]{ XmTaggedConstants.Text },
                    new int[]{ XmTaggedConstants.Ident },
                    new int[]{ XmTaggedConstants.LiteralValue },

                    new int[]{ XmTaggedConstants.Ident, XmTaggedConstants.LiteralValue },
                    new int[]{ XmTaggedConstants.Attribute, XmTaggedConstants.Cdata, XmTaggedConstants.Comment, XmTaggedConstants.Document, XmTaggedConstants.Element, XmTaggedConstants.Literal, XmTaggedConstants.Text },
                    new int[]{ XmTaggedConstants.Cdata, XmTaggedConstants.Comment, XmTaggedConstants.Element, XmTaggedConstants.Text }

                };

            // Stored as DescendantsInfo while still null, so no descendants table is supplied by
            // this setup.
            int[] descendantsInfoFirst = null;

            // Names of the compounds to be used by ToString functions.
            var compoundNames = new string[] { "Attribute", "Cdata", "Comment", "Document", "Element", "Literal", "Text" };

            // Each value is the index of the same name in compoundNames, for example "Element"
            // maps to 4 and compoundNames[4] is "Element", so the two must be edited together.
            var compoundMap = new Dictionary<string, int>() { { "Attribute", 0 }, { "Cdata", 1 }, { "Comment", 2 }, { "Document", 3 }, { "Element", 4 }, { "Literal", 5 }, { "Text", 6 } };
            
            // The out parameter must be definitely assigned before return, and assigning default
            // leaves any field not set below at its default value.
            setup = default;
            setup.Parent = null;
            setup.Extent = 0;   //First compound type id
            setup.LastNodeType = 8;
            // Twelve sets in all: nine single-kind sets, then the Ident/LiteralValue pair, a set
            // of seven node kinds, and a set of four.
            setup.CompoundSets = compounds;
            setup.DescendantsInfo = descendantsInfoFirst;
            setup.CompoundNames = compoundNames;
            setup.CompoundMap = compoundMap;
            setup.Prefix = Xm;
            return ref setup;
            
        }

        [ExcludeFromCodeCoverage]
        static private Nil Init()
        {
            // Runs once, through the InitToken initializer, passing the non-compound count to the
            // base class registration.
            RegisterNonCompoundCount(2);
            return default;
        }

        /// <summary>
        /// Static initializers run in textual order, so this instance is constructed before Init
        /// registers the count, and moving InitToken above it would reverse that.
        /// </summary>
        static public readonly XmLanguageServices Instance = new();
        internal static readonly Nil InitToken = Init();

        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader()
        {
            // A new reader is created on every call, and none is cached here.
            return new XmTemplateReader();
        }



        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate()
        {
            // The template file is read only while the template field is null, and later calls
            // return the cached value.
            return template ??= ReadTemplate<XmPrettyPrinter>("XmTemplate.pp");
        }

        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated()
        {
            XmPrettyPrinter.Reset(); 
        }

        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => XmPrettyPrinter.Instance;

    }
}

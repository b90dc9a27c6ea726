/*
 * Defines the syntax-tree support for the Calscripts language: its token enumerations, a template
 * reader, comment-handling extension methods, structural matchers for the three compound node
 * kinds (EmptyStat, StatWithTermination, Unit), and the language services object.
 * MatcherProcessor's constructor fills a function table keyed by node-type constant; each Prepare
 * method casts a pattern node, builds sub-matchers for its properties and asks ASTMatcherFactory
 * for the node's matcher. Each matcher checks the node type and then each property in declaration
 * order, stopping at the first failure. CalsLanguageServices describes the language's comment
 * marks, line endings and node-type sets, and is created once by its static constructor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Visitor;
using Miberia.Cal.Script.Tools.PrettyPrinter;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Cal.Script.Ast
{
    #region ENUMS FROM CONSTANTS
    /// <summary>
    /// Named punctuator kinds are numbered 0 to 8, so LAST = 9 equals the number of real members.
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
    /// LAST = 0 here means the language defines no keywords; Operator below has the same shape.
    /// </summary>
    public enum Keyword
    {
        LAST = 0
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
        LAST = 0
    }
    #endregion
}

namespace Miberia.Cal.Script.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.PrettyPrinter;
    
    using IComment = Zenletia.Common.AST.IComment;

    /// <summary>
    /// Groups node-type constants under category names, so a template can refer to a whole category
    /// by name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CalsTemplateReader : TemplateReader
    {
        /// <summary>
        /// Dictionary.Add throws on a repeated key, so every category name added here must be
        /// distinct. "Compound" is the "Stat" set plus Unit, and "Atom" lists the token kinds,
        /// including Comma, which "Punctuator" also maps to on its own.
        /// </summary>
        protected override Dictionary<string, int[]> Setup()
        {
            var map = new Dictionary<string, int[]>();
            map.Add("Punctuator", new int[] { CalsConstants.Comma });
            map.Add("Stat", new int[] { CalsConstants.EmptyStat, CalsConstants.StatWithTermination });
            map.Add("Atom", new int[] { CalsConstants.Punctuator, CalsConstants.Comma, CalsConstants.Ident, CalsConstants.Keyword, CalsConstants.Literal, CalsConstants.Operator });
            map.Add("Compound", new int[] { CalsConstants.EmptyStat, CalsConstants.StatWithTermination, CalsConstants.Unit });

            return map;
        }
    }
}
// AST extension code for Miberia.Cal

namespace Miberia.Cal.Script.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    using IComment = Zenletia.Common.AST.IComment;

    /// <summary>
    /// Extension-method wrappers that only forward to CommentsManager, so comment edits can be
    /// chained on a node. Each returns the node that CommentsManager returns.
    /// </summary>
    [ExcludeFromCodeCoverage]
	public static class CommentsManagerExt
	{
		/// <summary>
		/// Copies comments found in searchedNode at the locator into receivingNode. By default it
		/// uses ExtractOptions.AllAfter and passes no copy tracker.
		/// </summary>
		public static T SetComments<T>(this T receivingNode, Compound searchedNode, AstLocatorToken locator, ExtractOptions options = ExtractOptions.AllAfter, ICopyTrackerTokenSource copyTracker = null) where T:class, ICompound
		{
			return CommentsManager.SetComments<T>(receivingNode, searchedNode, locator, options, copyTracker);
		}
		
		/// <summary>
		/// Same target as the overload above, but the caller supplies the above and below comment
		/// lists directly instead of extracting them from another node.
		/// </summary>
		public static T SetComments<T>(this T node, AstLocatorToken locator,
			List<IComment> aboveComments,
			List<IComment> belowComments,
			ICopyTrackerTokenSource copyTracker) where T : class, ICompound
		{
			return CommentsManager.SetComments<T>(node, locator, aboveComments, belowComments, copyTracker);
		}
		
		// Acciones sobre los comentarios del Compound
		public static T ApplyToComments<T>(this T node,
			Action<Sequence.Builder<IComment>> above = null,
			Action<Sequence.Builder<IComment>> left = null,
			Action<Sequence.Builder<IComment>> right = null,
			Action<Sequence.Builder<IComment>> below = null,
			ForcedCommentOptions forcedCommentOptions = ForcedCommentOptions.None,
			ICopyTrackerTokenSource copyTracker = null) where T : class, ICompound
		{
			// Each callback, when given, edits the builder for one comment position of the
			// compound; null callbacks are passed through as null.
			return CommentsManager.ApplyToComments<T>(node, above, left, right, below, forcedCommentOptions, copyTracker);
		}


		// Acciones sobre los comentarios de todos los atomos de un compound
		public static T ApplyToComments<T>(this T node,
			Action<Compound, Atom, Sequence.Builder<IComment>, CommentPos> action,
			Traversal traversal,
			ICopyTrackerTokenSource copyTracker = null) where T : Compound
		{
			// Unlike the overloads above, this one requires T to derive from Compound. The action
			// receives the compound, the atom, the builder and the position, and is applied to the
			// atoms in the chosen traversal order.
			return CommentsManager.ApplyToComments<T>(node, action, traversal, copyTracker);
		}

		// Eliminar los comentarios que satisfacen una condicion en los atomos de un compound
		public static T PruneComments<T>(this T node,
			Func<Compound, Atom, IComment, CommentPos, bool> condition = null,
			ICopyTrackerTokenSource copyTracker = null) where T : Compound
		{
			// A null condition is forwarded unchanged; what counts as a match in that case is
			// decided by CommentsManager.
			return CommentsManager.PruneComments<T>(node, condition, copyTracker);
		}

        /// <summary>
        /// Binds a pending comment list to an atom. isLast tells CommentsManager whether this atom
        /// closes the traversal.
        /// </summary>
        public static T BindComments<T>(this T atom, List<IComment> lst, Traversal traversal, bool isLast, AstLocatorToken locator) where T : Atom
        {
            return CommentsManager.BindComments<T>(atom, lst, traversal, isLast, locator);
        }

        /// <summary>
        /// Replaces all four comment positions of an atom at once.
        /// </summary>
        public static T SetComments<T>(this T atom, Sequence<IComment> aboveComments, Sequence<IComment> leftComments, Sequence<IComment> rightComments, Sequence<IComment> belowComments) where T: Atom
        {
            return CommentsManager.SetComments<T>(atom, aboveComments, leftComments, rightComments, belowComments);
        }
	}
	
}

namespace Miberia.Cal.Script.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.Tools.PrettyPrinter;
    using Punctuator = Cal.Script.Ast.Punctuator;
    using Keyword = Cal.Script.Ast.Keyword;
    using LiteralKind = Cal.Script.Ast.LiteralKind;
    using Operator = Cal.Script.Ast.Operator;

	// Abstract Method Generator
    [ExcludeFromCodeCoverage]
    public abstract class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Turns a pattern CalsEmptyStat into a matcher. The semicolon sub-matcher is built only
        /// when the pattern node has a semicolon; otherwise null is passed to
        /// PrepareOptionTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareEmptyStatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            CalsEmptyStat x = (CalsEmptyStat)xP;
            return Factory.CreateCalsEmptyStatMatcher(PrepareOptionTypeMatcher(false, x.Semicolon.HasValue ? PrepareAtomValueMatcher((Atom)x.Semicolon.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareStatWithTerminationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            CalsStatWithTermination x = (CalsStatWithTermination)xP;
            // Builds the Stat sub-matcher first and then the optional semicolon sub-matcher, in
            // the same order the matcher later checks them.
            return Factory.CreateCalsStatWithTerminationMatcher(PrepareTypeMatcher((ICompound)x.Stat, ctxt), PrepareOptionTypeMatcher(false, x.Semicolon.HasValue ? PrepareAtomValueMatcher((Atom)x.Semicolon.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareUnitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            CalsUnit x = (CalsUnit)xP;
            // Unit has one property, its statement sequence, which is prepared as a sequence
            // matcher.
            return Factory.CreateCalsUnitMatcher(PrepareCompoundSequenceTypeMatcher(x.Stats, ctxt));
        }

        
        /// <summary>
        /// Public and replaceable, so a caller can swap in a derived factory before matchers are
        /// prepared.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();
        
        public MatcherProcessor()
        {
		  // The table has ten slots, indexes 0 to 9, and only the three compound kinds get an
		  // entry here; the other slots stay null. Any constant used as an index must be below 10.
		  functions = new Func<ICompound, IPrepareContext, IMatcher>[10];
          functions[CalsConstants.EmptyStat] = PrepareEmptyStatMatcher;
          functions[CalsConstants.StatWithTermination] = PrepareStatWithTerminationMatcher;
          functions[CalsConstants.Unit] = PrepareUnitMatcher;
		}
        
        
        // The matcher that knows how to match CalsEmptyStat
        public class CalsEmptyStatMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Wraps the optional semicolon; Specified tells whether the pattern required one.
            /// </summary>
            private OptionMatcher SemicolonPropMatcher;


            public CalsEmptyStatMatcher(OptionMatcher SemicolonPropMatcher)
            {
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }

            /// <summary>
            /// The semicolon rule: node has one and pattern specifies one, so the atom is matched;
            /// neither has one, so it succeeds; exactly one side has it, so it fails. For example,
            /// a pattern without a semicolon fails against a node that ends in ";".
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult totalResult;
                if (compound is CalsEmptyStat)
                {
                    IMatchResult r;
                    CalsEmptyStat x = (CalsEmptyStat)compound;
                    
                    totalResult = new MatchResult(true);
                    
                    if (x.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                    {
                        r = SemicolonPropMatcher.Matcher.MatchAtom(x.Semicolon.Value);
                    }
                    else if (!x.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                    {
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    
                    // A failing sub-result is returned as it is rather than replaced by
                    // MatchResult.Fail, so the caller sees the sub-matcher's own failure.
                    if (! r.Success) return r;

                    totalResult = totalResult.Combine(r);
                }
                else
                {
                    totalResult = MatchResult.Fail;
                }
                
                return totalResult;
            }

            /// <summary>
            /// Enumerates every way the node can match, starting from the bindings in currBs. A
            /// non-EmptyStat node, or a semicolon present on only one side, yields no results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currB = currBs;
                if (compound is CalsEmptyStat)
                {
                    CalsEmptyStat x = (CalsEmptyStat)compound;
                    IEnumerable<IMatchResult> iter;
                    if (x.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                    {
                        iter = SemicolonPropMatcher.Matcher.MultiMatchAtom(x.Semicolon.Value, currB, ctxt);
                    }
                    else if (!x.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                    {
                        // With no semicolon on either side there is nothing to bind, so the
                        // incoming bindings are passed through unchanged as the single result.
                        iter = MatchResult.SingleElementSequence(currB);
                    }
                    else yield break;
                    foreach (IMatchResult r in iter)
                    {
                        currB = r;
                        yield return currB;
                    }
                }
            }
            
            /// <summary>
            /// Writes a textual form of the pattern, for example "(CalsEmptyStat _:
            /// ((@`_.Semicolon` :" followed by the sub-matcher's text and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("CalsEmptyStat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Semicolon` :");
                SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        // The matcher that knows how to match CalsStatWithTermination
        public class CalsStatWithTerminationMatcher : BaseTypeMatcher
        {
            private IMatcher StatPropMatcher;
            private OptionMatcher SemicolonPropMatcher;


            public CalsStatWithTerminationMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
            {
                this.StatPropMatcher = StatPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }

            /// <summary>
            /// Stat is matched before the semicolon, and a Stat failure returns at once, so the
            /// semicolon is never checked on a node whose statement does not match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult totalResult;
                if (compound is CalsStatWithTermination)
                {
                    IMatchResult r;
                    CalsStatWithTermination x = (CalsStatWithTermination)compound;
                    
                    totalResult = new MatchResult(true);
                    
                    r = StatPropMatcher.MatchCompound(x.Stat);
                    
                    if (! r.Success) return r;

                    totalResult = totalResult.Combine(r);
                    
                    if (x.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                    {
                        r = SemicolonPropMatcher.Matcher.MatchAtom(x.Semicolon.Value);
                    }
                    else if (!x.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                    {
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    
                    if (! r.Success) return r;

                    totalResult = totalResult.Combine(r);
                }
                else
                {
                    totalResult = MatchResult.Fail;
                }
                
                return totalResult;
            }

            /// <summary>
            /// Nested enumeration: each binding produced by the Stat matcher seeds the semicolon
            /// match, so the results are every valid Stat binding extended by the semicolon
            /// binding.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currB = currBs;
                if (compound is CalsStatWithTermination)
                {
                    CalsStatWithTermination x = (CalsStatWithTermination)compound;
                    
                    foreach (IMatchResult r in StatPropMatcher.MultiMatchCompound(x.Stat, currB, ctxt))
                    {
                        IEnumerable<IMatchResult> iter;
                        currB = r;

                        if (x.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                        {
                            iter = SemicolonPropMatcher.Matcher.MultiMatchAtom(x.Semicolon.Value, currB, ctxt);
                        }
                        else if (!x.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                        {
                        	iter = MatchResult.SingleElementSequence(currB);
                        }
                        else break;
                        foreach (IMatchResult r2 in iter)
                        {
                            currB = r2;
                            yield return currB;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Properties are joined with "&amp;", giving "(CalsStatWithTermination _: ((@`_.Stat`
            /// :…)&amp;(@`_.Semicolon` :…)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("CalsStatWithTermination _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stat` :");
                StatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Semicolon` :");
                SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        // The matcher that knows how to match CalsUnit
        public class CalsUnitMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<IScriptStat> StatsPropMatcher;


            public CalsUnitMatcher(ISeqMatcher<IScriptStat> StatsPropMatcher)
            {
                this.StatsPropMatcher = StatsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult totalResult;
                if (compound is CalsUnit)
                {
                    IMatchResult r;
                    CalsUnit x = (CalsUnit)compound;
                    
                    totalResult = new MatchResult(true);
                    
                    // Matching starts at index 0 of the statement list; how much of the list must
                    // be consumed is decided by the sequence matcher.
                    r = StatsPropMatcher.Match(0, x.Stats);
                    
                    if (! r.Success) return r;

                    totalResult = totalResult.Combine(r);
                }
                else
                {
                    totalResult = MatchResult.Fail;
                }
                
                return totalResult;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currB = currBs;
                if (compound is CalsUnit)
                {
                    CalsUnit x = (CalsUnit)compound;
                    
                    // Every binding the sequence matcher yields for the statement list is passed
                    // straight out as a result.
                    foreach (IMatchResult r in StatsPropMatcher.MultiMatch(0, x.Stats, currB, ctxt))
                    {
                        currB = r;
                        yield return currB;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("CalsUnit _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stats` :");
                StatsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }

	// The Factory
    [ExcludeFromCodeCoverage]
    public class ASTMatcherFactory
    {

        /// <summary>
        /// Methods are virtual, so a derived factory can return other matcher types for the same
        /// nodes.
        /// </summary>
        public virtual IMatcher CreateCalsEmptyStatMatcher(OptionMatcher SemicolonPropMatcher)
        {
            return new MatcherProcessor.CalsEmptyStatMatcher(SemicolonPropMatcher);
        }

        public virtual IMatcher CreateCalsStatWithTerminationMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
        {
            return new MatcherProcessor.CalsStatWithTerminationMatcher(StatPropMatcher, SemicolonPropMatcher);
        }

        public virtual IMatcher CreateCalsUnitMatcher(ISeqMatcher<IScriptStat> StatsPropMatcher)
        {
            return new MatcherProcessor.CalsUnitMatcher(StatsPropMatcher);
        }
    }
    
}

namespace Miberia.Cal.Script.Ast
{
	using System;
	using System.Collections.Generic;
	using System.Collections.Immutable;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Tools.PrettyPrinter;
	using Miberia.Common.Text;
	using System.Diagnostics.CodeAnalysis;
	using Cal.Script.Tools.PrettyPrinter;

    /// <summary>
    /// Holds the lexical and structural description of Calscripts; a single instance is created by
    /// the static constructor.
    /// </summary>
    public class CalsLanguageServices : LanguageServices
    {

		// The name
    	protected override string InitName {
    		get { return "Calscripts"; }
    	}

		// LineComment symbol
        protected override ImmutableArray<string> InitLineCommentMarks()
        {
            // "--" begins a comment that runs to the end of the line.
            return ImmutableArray.Create("--");
        }

		// BlockComment symbols
        protected override ImmutableArray<ValueTuple<string,string>> InitBlockCommentMarks()
        {
            return ImmutableArray.Create(("/*", "*/"));
        }

		// The Commented AST Mark
        protected override ValueTuple<string, string, string> InitCommentedAstMarks()
        {
            // Three-part mark used for commented-out AST text: "--" in the first two parts and
            // null in the third.
            return ("--","--",null);
        }

        // Create the eol finder		
        protected override EolFinder CreateEolFinder()
        {
            // End-of-line characters are CR, LF, NEL (U+0085), LINE SEPARATOR (U+2028) and
            // PARAGRAPH SEPARATOR (U+2029).
            return new EolFinder(true, true, new[] { '\r', '\n', '\u0085', '\u2028', '\u2029' });
        }

        // Fills out the language setup data
        [ExcludeFromCodeCoverage]
        static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            // The first ten sets each hold one node kind: three compounds and seven non-compound
            // kinds. They are followed by the Stat set, an empty set, the Atom set, another empty
            // set and the Compound set, matching the groups in CalsTemplateReader.
            int[][] compoundSets = new int[][]
{
 new[] {CalsTaggedConstants.EmptyStat},
 new[] {CalsTaggedConstants.StatWithTermination},
 new[] {CalsTaggedConstants.Unit},
 new[] {CalsTaggedConstants.Comma},
 new[] {CalsTaggedConstants.Ident},
 new[] {CalsTaggedConstants.Keyword},
 new[] {CalsTaggedConstants.Literal},
 new[] {CalsTaggedConstants.Operator},
 new[] {CalsTaggedConstants.Punctuator},
 new[] {CalsTaggedConstants.Whitespace},
 new[] {CalsTaggedConstants.EmptyStat,CalsTaggedConstants.StatWithTermination},
 new int[] {},
 new[] {CalsTaggedConstants.Punctuator,CalsTaggedConstants.Comma,CalsTaggedConstants.Ident,CalsTaggedConstants.Keyword,CalsTaggedConstants.Literal,CalsTaggedConstants.Operator},
 new int[] {},
 new[] {CalsTaggedConstants.EmptyStat,CalsTaggedConstants.StatWithTermination,CalsTaggedConstants.Unit}
};
            int[] descendantsInfo = null;
             // compoundNames and compoundMap must agree: each name's map value is its index in the
             // array (EmptyStat 0, StatWithTermination 1, Unit 2).
             string[] compoundNames = new[] { "EmptyStat", "StatWithTermination", "Unit"};
            var compoundMap = new Dictionary<string, int> { { "EmptyStat", 0 }, { "StatWithTermination", 1 }, { "Unit", 2 }};
            // Resets every field of the out parameter before the fields are set one by one.
            // [UnscopedRef] is what allows the method to return a ref to this out parameter.
            setup = default;
            setup.Parent = null;
            setup.Extent = 0;
            setup.LastNodeType = 9;
            setup.CompoundSets = compoundSets;
            setup.DescendantsInfo = descendantsInfo;
            setup.CompoundNames = compoundNames;
            setup.CompoundMap = compoundMap;
           	setup.Prefix = "Cals";
            return ref setup;
        }

        // Other initialization
        [ExcludeFromCodeCoverage]
        static Nil Init()
        {
			// Seven non-compound kinds (Comma, Ident, Keyword, Literal, Operator, Punctuator,
			// Whitespace) sit alongside the three compounds, which together fill the ten node
			// kinds listed singly in compoundSets.
			RegisterNonCompoundCount(7);
			return default;
        }
        
		// Returns the proper TemplateReader
        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader()
        {
            return new CalsTemplateReader();
        }

		// Reads the pretty printer template
        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate()
        {
            // The template is read from "CalsTemplate.pp" on the first call only; ??= stores it so
            // later calls return the same object.
            return template ??= ReadTemplate<CalsPrettyPrinter>("CalsTemplate.pp");
        }

		// Resets the pretty printer caches
        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated()
        {
            // The pretty printer keeps caches that depend on the language set, so they are dropped
            // whenever that set changes.
            CalsPrettyPrinter.Reset();
        }

		// The PrettyPrinter
        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter
        {
			// Every access returns the printer's shared Instance rather than a new printer.
			get => CalsPrettyPrinter.Instance;
        }

        public static CalsLanguageServices Instance;
        /// <summary>
        /// Exists only so that Init runs during static construction; Nil carries no value.
        /// </summary>
        internal static Nil InitToken;

        static CalsLanguageServices()
        {
            // Instance is assigned before Init runs, so Init and anything it reaches already see
            // the singleton.
            Instance = new CalsLanguageServices();
            InitToken = Init();
        }
    }

}

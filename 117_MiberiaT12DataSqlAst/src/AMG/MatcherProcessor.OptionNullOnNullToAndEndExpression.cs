/*
 * Matchers that test syntax-tree nodes against a pattern tree, one nested class per node type.
 * Each matcher accepts a node only when it is its own node class, and then hands each property of
 * the node to a child matcher given to its constructor. Match gives a single result: it starts
 * from a fresh success, combines in each property's result in order, and returns the first failing
 * property result as soon as one fails. MultiMatchCompound threads the caller's current result
 * through the property matchers as lazy sequences, so each yielded result builds on the options of
 * the properties before it, and a node of another type yields nothing. GenerateMatchinePattern
 * writes a parenthesized text form of the same pattern, nesting each child matcher's text under a
 * property path.
 */
namespace Miberia.T12Data.Sql.Ast.AMG
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;
    using SnowFlake.Common.Script.Ast;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Linq;
    using System.Text;
    using System.Collections;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class TdOptionNullOnNullMatcher : BaseTypeMatcher
        {
        
            /// <summary>
            /// For a TdOptionNullOnNull node, yields the incoming result once and unchanged,
            /// because this matcher checks no properties; any other node gives an empty sequence,
            /// so no option is passed on.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdOptionNullOnNull)
                {
                    var comp = (TdOptionNullOnNull)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// The text is just "(TdOptionNullOnNull _)": the type test alone, with no property
            /// patterns after it.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdOptionNullOnNull _");
                builder.Append(")");
            }
        }

        public class TdCaseSpecificKeywordMatcher : BaseTypeMatcher
        {

            public TdCaseSpecificKeywordMatcher()
            {
            }

            /// <summary>
            /// TdCaseSpecificKeyword has no properties to check, so any node of that type gives a
            /// fresh success and every other node gives Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                var result = MatchResult.Fail;
                if (compound is TdCaseSpecificKeyword)
                {
                    var comp = (TdCaseSpecificKeyword)compound;
                    result = new MatchResult(true);
                }
                return result;
            }

            /// <summary>
            /// The sequence form of the same type test: one element, the caller's result as passed
            /// in, or an empty sequence when the type differs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdCaseSpecificKeyword)
                {
                    var comp = (TdCaseSpecificKeyword)compound;
                    yield return result;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCaseSpecificKeyword _");
                builder.Append(")");
            }
        }

        public class TdCaseSpecificPhraseMatcher : BaseTypeMatcher
        {

			/// <summary>
			/// Not is optional on the node, so its matcher is an OptionMatcher: Specified says
			/// whether the pattern expects a Not value, and Matcher is consulted only when both
			/// sides have one.
			/// </summary>
			private OptionMatcher NotPropMatcher;	
			private IMatcher KeywordPropMatcher;	

            /// <summary>
            /// Both child matchers are stored as given; every later Match or MultiMatchCompound
            /// call on a TdCaseSpecificPhrase node uses both of them.
            /// </summary>
            public TdCaseSpecificPhraseMatcher(OptionMatcher NotPropMatcher, IMatcher KeywordPropMatcher)
            {
                this.NotPropMatcher = NotPropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                var result = MatchResult.Fail;
                if (compound is TdCaseSpecificPhrase)
                {
                    var comp = (TdCaseSpecificPhrase)compound;
                    result = new MatchResult(true);
					// Match property
if (comp.Not.HasValue && NotPropMatcher.Specified)
{
	Zenletia.Common.Tools.Matching.IMatchResult matchResult;
	// Only the inner value is passed down, so the inner matcher sees the Not value itself, not the
	// optional wrapper around it.
	matchResult = NotPropMatcher.Matcher.MatchCompound(comp.Not.Value);
	if(!matchResult.Success) return matchResult; 
	result = result.Combine(matchResult);
}
else
if (!comp.Not.HasValue && !NotPropMatcher.Specified)
{
	
	Zenletia.Common.Tools.Matching.IMatchResult matchResult;
	// In the both-absent case a fresh success is combined in, so the Not property is always
	// accounted for before Keyword is matched.
	matchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
	if(!matchResult.Success) return matchResult; 
	result = result.Combine(matchResult);
}
else
{
	// Returning here stops before Keyword is looked at, so a Not mismatch alone decides the
	// outcome.
	return Zenletia.Common.Tools.Matching.MatchResult.Fail;
}			// Match property
			
					// Keyword is always matched second; if it fails, its own failing result is
					// returned instead of the result combined so far.
					Zenletia.Common.Tools.Matching.IMatchResult __matchResult__;
					__matchResult__ = KeywordPropMatcher.MatchCompound(comp.Keyword);
					if(!__matchResult__.Success) return __matchResult__; 
					result = result.Combine(__matchResult__);
                }
                return result;
            }

            /// <summary>
            /// Yields every way the node can match: each option for Not, extended by each option
            /// the Keyword matcher gives from that starting point.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdCaseSpecificPhrase)
                {
                    var comp = (TdCaseSpecificPhrase)compound;
					// Match property
IEnumerable<IMatchResult> notOptions;
// The same three-way rule as in Match, but each branch produces a sequence of options instead of a
// single result.
if (comp.Not.HasValue && NotPropMatcher.Specified)
{
	notOptions = NotPropMatcher.Matcher.MultiMatchCompound(comp.Not.Value, result, ctxt);
}
else
if ((comp.Not.HasValue || NotPropMatcher.Specified) == false)
{
	// With no Not on either side, the incoming result is wrapped as the only option, so the
	// Keyword loop below still runs exactly once.
	notOptions = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
}
else
{
	// A Not present on only one side ends the sequence with no elements, which is the sequence
	// form of Fail.
	yield break;
}
// Nested loops give the cross product in Not-first order. Example: two Not options, each allowing
// three Keyword options, yield six results; the Keyword matcher always starts from the current Not
// option, never from the original currBs.
foreach (var resultOption in notOptions)
{
	result = resultOption;
					// Match property
					foreach (var keywordOption in KeywordPropMatcher.MultiMatchCompound(comp.Keyword, result, ctxt))
					{
						result = keywordOption;
						yield return result;
					}
}
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCaseSpecificPhrase _");
				// After the type, ": (" opens a group of property patterns joined by "&". With
				// child texts N and K the whole output is "(TdCaseSpecificPhrase _: ((@`_.Not`
				// :N)&(@`_.Keyword` :K)))".
				builder.Append(": (");
				// Property matcher for `Not`
builder.Append("(");
builder.Append("@`_.Not` :");
// The OptionMatcher writes its own text here, so how an unspecified Not appears in the pattern is
// up to that matcher.
NotPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");

				// Property matcher for `Keyword`
builder.Append("(");
builder.Append("@`_.Keyword` :");
KeywordPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
// Closes the ": (" property group; the next append closes the parenthesis opened first.
builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Same shape as TdCaseSpecificKeywordMatcher: a type test alone for TdCSKeyword nodes,
        /// with no properties.
        /// </summary>
        public class TdCSKeywordMatcher : BaseTypeMatcher
        {

            public TdCSKeywordMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                var result = MatchResult.Fail;
                if (compound is TdCSKeyword)
                {
                    var comp = (TdCSKeyword)compound;
                    result = new MatchResult(true);
                }
                return result;
            }

            /// <summary>
            /// One element, the caller's result as it stands, for a TdCSKeyword node; none for any
            /// other node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdCSKeyword)
                {
                    var comp = (TdCSKeyword)compound;
                    yield return result;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCSKeyword _");
                builder.Append(")");
            }
        }

        public class TdCharacterSetPhraseMatcher : BaseTypeMatcher
        {

			/// <summary>
			/// Child matcher applied to the node's ServerCharacterSet; this is the only property
			/// this matcher checks.
			/// </summary>
			private IMatcher ServerCharacterSetPropMatcher;	

            public TdCharacterSetPhraseMatcher(IMatcher ServerCharacterSetPropMatcher)
            {
                this.ServerCharacterSetPropMatcher = ServerCharacterSetPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                var result = MatchResult.Fail;
                if (compound is TdCharacterSetPhrase)
                {
                    var comp = (TdCharacterSetPhrase)compound;
                    result = new MatchResult(true);
					// Match property
Zenletia.Common.Tools.Matching.IMatchResult matchResult;
// The property result is returned unchanged on failure, so the caller sees the child's failure
// rather than a plain Fail from this matcher.
matchResult = ServerCharacterSetPropMatcher.MatchCompound(comp.ServerCharacterSet);
if(!matchResult.Success) return matchResult; 
result = result.Combine(matchResult);
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdCharacterSetPhrase)
                {
                    var comp = (TdCharacterSetPhrase)compound;
					// Match property
foreach (var resultOption in ServerCharacterSetPropMatcher.MultiMatchCompound(comp.ServerCharacterSet, result, ctxt))
{
	result = resultOption;
	yield return result;
}						
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCharacterSetPhrase _");
				// With child text S the output is "(TdCharacterSetPhrase _:
				// ((@`_.ServerCharacterSet` :S)))"; the group holds one property, so no "&" is
				// written.
				builder.Append(": (");
				// Property matcher for `ServerCharacterSet`
builder.Append("(");
builder.Append("@`_.ServerCharacterSet` :");
ServerCharacterSetPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Same logic as TdCharacterSetPhraseMatcher, applied to TdCharactersSetPhrase nodes and
        /// their ServerCharacterSet property.
        /// </summary>
        public class TdCharactersSetPhraseMatcher : BaseTypeMatcher
        {

			private IMatcher ServerCharacterSetPropMatcher;	

            public TdCharactersSetPhraseMatcher(IMatcher ServerCharacterSetPropMatcher)
            {
                this.ServerCharacterSetPropMatcher = ServerCharacterSetPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                var result = MatchResult.Fail;
                if (compound is TdCharactersSetPhrase)
                {
                    var comp = (TdCharactersSetPhrase)compound;
                    result = new MatchResult(true);
					// Match property
Zenletia.Common.Tools.Matching.IMatchResult matchResult;
// A failure from the child ends Match at once; on success its result is combined with the fresh
// success made above.
matchResult = ServerCharacterSetPropMatcher.MatchCompound(comp.ServerCharacterSet);
if(!matchResult.Success) return matchResult; 
result = result.Combine(matchResult);
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdCharactersSetPhrase)
                {
                    var comp = (TdCharactersSetPhrase)compound;
					// Match property
foreach (var resultOption in ServerCharacterSetPropMatcher.MultiMatchCompound(comp.ServerCharacterSet, result, ctxt))
{
	result = resultOption;
	yield return result;
}						
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCharactersSetPhrase _");
				builder.Append(": (");
				// Property matcher for `ServerCharacterSet`
builder.Append("(");
builder.Append("@`_.ServerCharacterSet` :");
ServerCharacterSetPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Same logic again for TdCharSetPhrase nodes; the three character-set phrase matchers
        /// differ only in the node type they test.
        /// </summary>
        public class TdCharSetPhraseMatcher : BaseTypeMatcher
        {

			private IMatcher ServerCharacterSetPropMatcher;	

            public TdCharSetPhraseMatcher(IMatcher ServerCharacterSetPropMatcher)
            {
                this.ServerCharacterSetPropMatcher = ServerCharacterSetPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                var result = MatchResult.Fail;
                if (compound is TdCharSetPhrase)
                {
                    var comp = (TdCharSetPhrase)compound;
                    result = new MatchResult(true);
					// Match property
Zenletia.Common.Tools.Matching.IMatchResult matchResult;
// The single property check decides the outcome: child failure is returned as is, child success is
// combined in.
matchResult = ServerCharacterSetPropMatcher.MatchCompound(comp.ServerCharacterSet);
if(!matchResult.Success) return matchResult; 
result = result.Combine(matchResult);
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdCharSetPhrase)
                {
                    var comp = (TdCharSetPhrase)compound;
					// Match property
foreach (var resultOption in ServerCharacterSetPropMatcher.MultiMatchCompound(comp.ServerCharacterSet, result, ctxt))
{
	result = resultOption;
	yield return result;
}						
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCharSetPhrase _");
				builder.Append(": (");
				// Property matcher for `ServerCharacterSet`
builder.Append("(");
builder.Append("@`_.ServerCharacterSet` :");
// Child text goes after the property path "@`_.ServerCharacterSet` :", as in the other two
// character-set phrase matchers.
ServerCharacterSetPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type test alone for TdUcKeyword nodes: success or one unchanged element for that type,
        /// Fail or nothing otherwise.
        /// </summary>
        public class TdUcKeywordMatcher : BaseTypeMatcher
        {

            public TdUcKeywordMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                var result = MatchResult.Fail;
                if (compound is TdUcKeyword)
                {
                    var comp = (TdUcKeyword)compound;
                    result = new MatchResult(true);
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdUcKeyword)
                {
                    var comp = (TdUcKeyword)compound;
                    yield return result;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdUcKeyword _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type test alone for TdUppercaseKeyword nodes, in the same form as the other keyword
        /// matchers here.
        /// </summary>
        public class TdUppercaseKeywordMatcher : BaseTypeMatcher
        {

            public TdUppercaseKeywordMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                var result = MatchResult.Fail;
                if (compound is TdUppercaseKeyword)
                {
                    var comp = (TdUppercaseKeyword)compound;
                    result = new MatchResult(true);
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdUppercaseKeyword)
                {
                    var comp = (TdUppercaseKeyword)compound;
                    yield return result;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdUppercaseKeyword _");
                builder.Append(")");
            }
        }

        public class TdUppercasePhraseMatcher : BaseTypeMatcher
        {

			/// <summary>
			/// Child matcher for the node's Keyword property, which can be an uppercase keyword
			/// node or anything else the child accepts.
			/// </summary>
			private IMatcher KeywordPropMatcher;	

            public TdUppercasePhraseMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                var result = MatchResult.Fail;
                if (compound is TdUppercasePhrase)
                {
                    var comp = (TdUppercasePhrase)compound;
                    result = new MatchResult(true);
					// Match property
Zenletia.Common.Tools.Matching.IMatchResult matchResult;
// Keyword is the only property, so this child result alone turns the type match into success or
// failure.
matchResult = KeywordPropMatcher.MatchCompound(comp.Keyword);
if(!matchResult.Success) return matchResult; 
result = result.Combine(matchResult);
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdUppercasePhrase)
                {
                    var comp = (TdUppercasePhrase)compound;
					// Match property
foreach (var resultOption in KeywordPropMatcher.MultiMatchCompound(comp.Keyword, result, ctxt))
{
	result = resultOption;
	yield return result;
}						
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdUppercasePhrase _");
				builder.Append(": (");
				// Property matcher for `Keyword`
builder.Append("(");
builder.Append("@`_.Keyword` :");
KeywordPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
                builder.Append(")");
            }
        }

        public class TdProcedureParameterCaseSpecificAttributeMatcher : BaseTypeMatcher
        {

			/// <summary>
			/// Child matcher for the CaseSpecificPhrase property, which can itself be a
			/// TdCaseSpecificPhraseMatcher so that its Not and Keyword checks nest inside this one.
			/// </summary>
			private IMatcher CaseSpecificPhrasePropMatcher;	

            public TdProcedureParameterCaseSpecificAttributeMatcher(IMatcher CaseSpecificPhrasePropMatcher)
            {
                this.CaseSpecificPhrasePropMatcher = CaseSpecificPhrasePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                var result = MatchResult.Fail;
                if (compound is TdProcedureParameterCaseSpecificAttribute)
                {
                    var comp = (TdProcedureParameterCaseSpecificAttribute)compound;
                    result = new MatchResult(true);
					// Match property
Zenletia.Common.Tools.Matching.IMatchResult matchResult;
// A failing nested phrase result is returned directly, so its failure reaches the caller
// unchanged.
matchResult = CaseSpecificPhrasePropMatcher.MatchCompound(comp.CaseSpecificPhrase);
if(!matchResult.Success) return matchResult; 
result = result.Combine(matchResult);
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdProcedureParameterCaseSpecificAttribute)
                {
                    var comp = (TdProcedureParameterCaseSpecificAttribute)compound;
					// Match property
foreach (var resultOption in CaseSpecificPhrasePropMatcher.MultiMatchCompound(comp.CaseSpecificPhrase, result, ctxt))
{
	result = resultOption;
	yield return result;
}						
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdProcedureParameterCaseSpecificAttribute _");
				builder.Append(": (");
				// Property matcher for `CaseSpecificPhrase`
builder.Append("(");
builder.Append("@`_.CaseSpecificPhrase` :");
CaseSpecificPhrasePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
                builder.Append(")");
            }
        }

        public class TdProcedureParameterCharacterSetAttributeMatcher : BaseTypeMatcher
        {

			/// <summary>
			/// Child matcher for the CharacterSetPhrase property, for example one of the three
			/// character-set phrase matchers above.
			/// </summary>
			private IMatcher CharacterSetPhrasePropMatcher;	

            public TdProcedureParameterCharacterSetAttributeMatcher(IMatcher CharacterSetPhrasePropMatcher)
            {
                this.CharacterSetPhrasePropMatcher = CharacterSetPhrasePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                var result = MatchResult.Fail;
                if (compound is TdProcedureParameterCharacterSetAttribute)
                {
                    var comp = (TdProcedureParameterCharacterSetAttribute)compound;
                    result = new MatchResult(true);
					// Match property
Zenletia.Common.Tools.Matching.IMatchResult matchResult;
// The attribute matches only when its CharacterSetPhrase matches; the child's result is combined
// with the type success.
matchResult = CharacterSetPhrasePropMatcher.MatchCompound(comp.CharacterSetPhrase);
if(!matchResult.Success) return matchResult; 
result = result.Combine(matchResult);
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdProcedureParameterCharacterSetAttribute)
                {
                    var comp = (TdProcedureParameterCharacterSetAttribute)compound;
					// Match property
foreach (var resultOption in CharacterSetPhrasePropMatcher.MultiMatchCompound(comp.CharacterSetPhrase, result, ctxt))
{
	result = resultOption;
	yield return result;
}						
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdProcedureParameterCharacterSetAttribute _");
				builder.Append(": (");
				// Property matcher for `CharacterSetPhrase`
builder.Append("(");
builder.Append("@`_.CharacterSetPhrase` :");
CharacterSetPhrasePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
                builder.Append(")");
            }
        }

        public class TdProcedureParameterLocatorAttributeMatcher : BaseTypeMatcher
        {

			/// <summary>
			/// Child matcher for the LocatorIndication property, the only property this attribute
			/// matcher checks.
			/// </summary>
			private IMatcher LocatorIndicationPropMatcher;	

            public TdProcedureParameterLocatorAttributeMatcher(IMatcher LocatorIndicationPropMatcher)
            {
                this.LocatorIndicationPropMatcher = LocatorIndicationPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                var result = MatchResult.Fail;
                if (compound is TdProcedureParameterLocatorAttribute)
                {
                    var comp = (TdProcedureParameterLocatorAttribute)compound;
                    result = new MatchResult(true);
					// Match property
Zenletia.Common.Tools.Matching.IMatchResult matchResult;
// As in the other attribute matchers, a failing child result is returned directly and a success is
// combined in.
matchResult = LocatorIndicationPropMatcher.MatchCompound(comp.LocatorIndication);
if(!matchResult.Success) return matchResult; 
result = result.Combine(matchResult);
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TdProcedureParameterLocatorAttribute)
                {
                    var comp = (TdProcedureParameterLocatorAttribute)compound;
					// Match property
foreach (var resultOption in LocatorIndicationPropMatcher.MultiMatchCompound(comp.LocatorIndication, result, ctxt))
{
	result = resultOption;
	yield return result;
}						
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdProcedureParameterLocatorAttribute _");
				builder.Append(": (");
				// Property matcher for `LocatorIndication`
builder.Append("(");
builder.Append("@`_.LocatorIndication` :");
LocatorIndicationPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdAndEndExpressionMatcher : BaseTypeMatcher
        {

			/// <summary>
			/// EndExpr holds one of several alternatives, so its matcher is a ChoiceMatcher whose
			/// Kind names the alternative the pattern expects.
			/// </summary>
			private ChoiceMatcher EndExprPropMatcher;	

            public TdAndEndExpressionMatcher(ChoiceMatcher EndExprPropMatcher)
            {
                this.EndExprPropMatcher = EndExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                var result = MatchResult.Fail;
                if (compound is TdAndEndExpression)
                {
                    var comp = (TdAndEndExpression)compound;
                    result = new MatchResult(true);
					// Match property
if (comp.EndExpr.Kind == EndExprPropMatcher.Kind)
{
	Zenletia.Common.Tools.Matching.IMatchResult matchResult;
	// Kind 1 holds an atom, so it goes to MatchAtom on Value1; kind 2 holds a compound, so it goes
	// to MatchCompound on Value2.
	if (comp.EndExpr.Kind == 1)
	{
		matchResult = EndExprPropMatcher.Matcher.MatchAtom(comp.EndExpr.Value1);
	}
	else if (comp.EndExpr.Kind == 2)
	{
		matchResult = EndExprPropMatcher.Matcher.MatchCompound(comp.EndExpr.Value2);
	}
	else
	{
		// Equal kinds other than 1 or 2 have no handling here and fail.
		matchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
	}
	if(!matchResult.Success) return matchResult; 
	result = result.Combine(matchResult);
}
else
{
	// Assigning Fail instead of returning has the same effect, since nothing runs between here and
	// the final return.
	result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
}			
                }
                return result;
            }
        }
    }
}

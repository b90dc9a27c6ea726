/*
 * Two matchers test Oracle SQL AST nodes, one for wrapped type body headings and one for wrapped
 * type headings, against a pattern made of sub-matchers for the optional Or, REPLACE and
 * EditionableKeyword atoms and the required Name compound. Each checks the node's runtime type and
 * then its properties in the fixed order Or, REPLACE, EditionableKeyword, Name. Each passes the
 * match result built so far into the next property's matcher. MultiMatchCompound lists every way
 * the whole node can match. Match returns one combined result. GenerateMatchinePattern writes the
 * same constraints as pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraWrappedTypeBodyHeadingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields every match result reachable by matching the four properties in turn, each
            /// level starting from the result the level before produced; a node of another type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is OraWrappedTypeBodyHeading)
                {
                    OraWrappedTypeBodyHeading castCompound = (OraWrappedTypeBodyHeading)compound;
                    // if for property <Or> of type <Option<Atom>>
					
					IEnumerable<IMatchResult> orList;
					// An optional property agrees with its matcher only when both are present or
					// both are absent; a value with no pattern, or a pattern with no value, ends
					// the enumeration.
					if (castCompound.Or.HasValue && OrPropMatcher.Specified)
					{
						orList = OrPropMatcher.Matcher.MultiMatchAtom(
							castCompound.Or.Value,
							lastBs,
							ctxt);
					}
					else if (!castCompound.Or.HasValue && !OrPropMatcher.Specified)
					{
						// An absent property with no pattern consumes nothing, so the incoming
						// result passes through as the only candidate.
						orList = MatchResult.SingleElementSequence(lastBs);
					}
					else { yield break; }
					foreach (var lastBs0 in orList)
					{
						// lastBs is reassigned at every level so the nested matcher below always
						// starts from the candidate currently being extended.
						lastBs = lastBs0;
						
						// if for property <REPLACE> of type <Option<Atom>>
						
						IEnumerable<IMatchResult> replaceList;
						// This check depends only on the node and the matchers, not on lastBs, so
						// a mismatch hits on the first pass, before anything is yielded.
						if (castCompound.REPLACE.HasValue && REPLACEPropMatcher.Specified)
						{
							replaceList = REPLACEPropMatcher.Matcher.MultiMatchAtom(
								castCompound.REPLACE.Value,
								lastBs,
								ctxt);
						}
						else if (!castCompound.REPLACE.HasValue && !REPLACEPropMatcher.Specified)
						{
							replaceList = MatchResult.SingleElementSequence(lastBs);
						}
						else { break; }
						// The break above leaves the Or loop, and since nothing follows it the
						// whole enumeration ends just as with yield break.
						foreach (var lastBs1 in replaceList)
						{
							lastBs = lastBs1;
							
							// if for property <EditionableKeyword> of type <Option<Atom>>
							
							IEnumerable<IMatchResult> editionableKeywordList;
							if (castCompound.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
							{
								editionableKeywordList = EditionableKeywordPropMatcher.Matcher.MultiMatchAtom(
									castCompound.EditionableKeyword.Value,
									lastBs,
									ctxt);
							}
							else if (!castCompound.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
							{
								editionableKeywordList = MatchResult.SingleElementSequence(lastBs);
							}
							else { yield break; }
							// Candidates multiply through the nesting: two Or results each giving
							// three REPLACE results lead to six calls of the levels below.
							foreach (var lastBs2 in editionableKeywordList)
							{
								lastBs = lastBs2;
								
								// if for property <Name> of type <ICompound>
								
								foreach (var lastBs3 in NamePropMatcher.MultiMatchCompound(castCompound.Name, lastBs, ctxt))
								{
									lastBs = lastBs3;
									// Only a candidate that has also matched Name is yielded, so
									// every result has passed all four properties.
									yield return lastBs;
								}
							}
						}
					}
                }
            }

            /// <summary>
            /// Writes the matcher as text with the layout "(OraWrappedTypeBodyHeading _: ((@`_.Or`
            /// :P1)&amp;(@`_.REPLACE` :P2)&amp;(@`_.EditionableKeyword` :P3)&amp;(@`_.Name`
            /// :P4)))", where P1 to P4 are whatever each sub-matcher writes.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                
                // Type of compound to match
                
                builder.Append("(");
                builder.Append("OraWrappedTypeBodyHeading" + " _" );
                
                // Properties constraint
                
                builder.Append(": (");
				
				// Property <Or> constraint
				
				builder.Append("(");
				builder.Append("@`_.Or`" + " :");
				OrPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// The & joins property constraints, so none follows the last one, Name.
				builder.Append("&");

				// Property <REPLACE> constraint
				
				builder.Append("(");
				builder.Append("@`_.REPLACE`" + " :");
				REPLACEPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				// Property <EditionableKeyword> constraint
				
				builder.Append("(");
				builder.Append("@`_.EditionableKeyword`" + " :");
				EditionableKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				// Property <Name> constraint
				
				builder.Append("(");
				builder.Append("@`_.Name`" + " :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				// The first paren closes the property group opened by ": (", the second closes the
				// one opened before the type name.
				builder.Append(")");
				
				builder.Append(")");
            }
        }

        /// <summary>
        /// Holds the same four sub-matchers as the body heading matcher but targets
        /// OraWrappedTypeHeading nodes, and also offers the single-result Match.
        /// </summary>
        public class OraWrappedTypeHeadingMatcher : BaseTypeMatcher
        {
            OptionMatcher OrPropMatcher;
            OptionMatcher REPLACEPropMatcher;
            OptionMatcher EditionableKeywordPropMatcher;
            /// <summary>
            /// Name is a plain matcher rather than an option, because Name is always matched.
            /// </summary>
            IMatcher NamePropMatcher;

            public OraWrappedTypeHeadingMatcher(OptionMatcher OrPropMatcher, OptionMatcher REPLACEPropMatcher, OptionMatcher EditionableKeywordPropMatcher, IMatcher NamePropMatcher)
            {
                this.OrPropMatcher = OrPropMatcher;
                this.REPLACEPropMatcher = REPLACEPropMatcher;
                this.EditionableKeywordPropMatcher = EditionableKeywordPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Starts from a successful result and folds in each property's result. The first
            /// failing result is returned as it is, so the caller sees which property failed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraWrappedTypeHeading)
                {
                    IMatchResult result = new MatchResult(true);
                    OraWrappedTypeHeading castCompound = (OraWrappedTypeHeading)compound;
                    
                    // match for property <Or> of type <Option<Atom>>
					
					IMatchResult matchOr;
					if (castCompound.Or.HasValue && OrPropMatcher.Specified)
					{
						// The atom is matched on its own here, without the result built so far,
						// and is merged in afterward by Combine.
						matchOr = OrPropMatcher.Matcher.MatchAtom(castCompound.Or.Value);
					}
					else if (!castCompound.Or.HasValue && !OrPropMatcher.Specified)
					{
						// Both absent counts as a success that contributes nothing, so Combine
						// leaves result as it was.
						matchOr = new MatchResult(true);
					}
					else
					{
						// A present value with no pattern, or a pattern with no value, fails at
						// once without calling any sub-matcher.
						matchOr = MatchResult.Fail;
					}
					if (!matchOr.Success) { return matchOr; }
					result = result.Combine(matchOr);
					
					// match for property <REPLACE> of type <Option<Atom>>
					
					IMatchResult matchREPLACE;
					if (castCompound.REPLACE.HasValue && REPLACEPropMatcher.Specified)
					{
						matchREPLACE = REPLACEPropMatcher.Matcher.MatchAtom(castCompound.REPLACE.Value);
					}
					else if (!castCompound.REPLACE.HasValue && !REPLACEPropMatcher.Specified)
					{
						matchREPLACE = new MatchResult(true);
					}
					else
					{
						matchREPLACE = MatchResult.Fail;
					}
					if (!matchREPLACE.Success) { return matchREPLACE; }
					result = result.Combine(matchREPLACE);
					
					// match for property <EditionableKeyword> of type <Option<Atom>>
					
					IMatchResult matchEditionableKeyword;
					if (castCompound.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
					{
						matchEditionableKeyword = EditionableKeywordPropMatcher.Matcher.MatchAtom(castCompound.EditionableKeyword.Value);
					}
					else if (!castCompound.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
					{
						matchEditionableKeyword = new MatchResult(true);
					}
					else
					{
						matchEditionableKeyword = MatchResult.Fail;
					}
					if (!matchEditionableKeyword.Success) { return matchEditionableKeyword; }
					result = result.Combine(matchEditionableKeyword);
					
					// match for property <Name> of type <ICompound>
					
					IMatchResult matchName = NamePropMatcher.MatchCompound(castCompound.Name);
					if (!matchName.Success) { return matchName; }
					result = result.Combine(matchName);

                    return result;
                }

                // A node of any other type fails without any property being checked.
                return MatchResult.Fail;
            }

			/// <summary>
			/// Uses the same branching and candidate chaining as the body heading matcher's
			/// MultiMatchCompound, with OraWrappedTypeHeading as the required node type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult lastBs = currBs;
				if (compound is OraWrappedTypeHeading)
				{
					OraWrappedTypeHeading castCompound = (OraWrappedTypeHeading)compound;
					
					IEnumerable<IMatchResult> orList;
					if (castCompound.Or.HasValue && OrPropMatcher.Specified)
					{
						orList = OrPropMatcher.Matcher.MultiMatchAtom(
							castCompound.Or.Value,
							lastBs,
							ctxt);
					}
					else if (!castCompound.Or.HasValue && !OrPropMatcher.Specified)
					{
						orList = MatchResult.SingleElementSequence(lastBs);
					}
					else { yield break; }
					foreach (var lastBs0 in orList)
					{
						lastBs = lastBs0;
						
						IEnumerable<IMatchResult> replaceList;
						if (castCompound.REPLACE.HasValue && REPLACEPropMatcher.Specified)
						{
							replaceList = REPLACEPropMatcher.Matcher.MultiMatchAtom(
								castCompound.REPLACE.Value,
								lastBs,
								ctxt);
						}
						else if (!castCompound.REPLACE.HasValue && !REPLACEPropMatcher.Specified)
						{
							replaceList = MatchResult.SingleElementSequence(lastBs);
						}
						else { break; }
						foreach (var lastBs1 in replaceList)
						{
							lastBs = lastBs1;
							
							IEnumerable<IMatchResult> editionableKeywordList;
							if (castCompound.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
							{
								editionableKeywordList = EditionableKeywordPropMatcher.Matcher.MultiMatchAtom(
									castCompound.EditionableKeyword.Value,
									lastBs,
									ctxt);
							}
							else if (!castCompound.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
							{
								editionableKeywordList = MatchResult.SingleElementSequence(lastBs);
							}
							else { yield break; }
							foreach (var lastBs2 in editionableKeywordList)
							{
								lastBs = lastBs2;
								
								// Each Name result extends the current candidate and is yielded at
								// once, so callers receive results lazily as they iterate.
								foreach (var lastBs3 in NamePropMatcher.MultiMatchCompound(castCompound.Name, lastBs, ctxt))
								{
									lastBs = lastBs3;
									yield return lastBs;
								}
							}
						}
					}
				}
			}

            /// <summary>
            /// Writes the same property layout as the body heading pattern, with
            /// OraWrappedTypeHeading as the type name.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                
                // Type of compound to match
                
                builder.Append("(");
                builder.Append("OraWrappedTypeHeading" + " _" );
                
                // Properties constraint
                
                builder.Append(": (");
				
				// Property <Or> constraint
				
				builder.Append("(");
				builder.Append("@`_.Or`" + " :");
				OrPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				// Property <REPLACE> constraint
				
				builder.Append("(");
				builder.Append("@`_.REPLACE`" + " :");
				REPLACEPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				// Property <EditionableKeyword> constraint
				
				builder.Append("(");
				builder.Append("@`_.EditionableKeyword`" + " :");
				EditionableKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				// Property <Name> constraint
				
				builder.Append("(");
				builder.Append("@`_.Name`" + " :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				// The closing parens must balance the two opened at the start, or the pattern text
				// is cut off.
				builder.Append(")");
				
				builder.Append(")");
            }
        }
    }
}

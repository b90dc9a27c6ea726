/*
 * Matches a SqlCharacterSubstringFunctionExpr node. CharacterValueExpr and StartPosition are
 * required properties with plain child matchers, while For and StringLength are optional values,
 * each paired with an OptionMatcher. An optional property succeeds without binding anything when
 * the value is absent and Specified is false, is matched when the value is present and Specified
 * is true, and fails in the other two cases. Match stops at the first failing property.
 * MultiMatchCompound nests four loops and feeds each result into the next property's matcher.
 * GenerateMatchinePattern writes the four child patterns joined by &.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class SqlCharacterSubstringFunctionExprMatcher : BaseTypeMatcher 
        {
            IMatcher CharacterValueExprPropMatcher;
            IMatcher StartPositionPropMatcher;
            /// <summary>
            /// Matcher is read only when Specified is true. When Specified is false, a match needs
            /// For to be absent.
            /// </summary>
            OptionMatcher ForPropMatcher;
            /// <summary>
            /// This follows the same presence rule as ForPropMatcher, but its inner matcher is
            /// applied to StringLength as a compound, while For is matched as an atom.
            /// </summary>
            OptionMatcher StringLengthPropMatcher;

            public SqlCharacterSubstringFunctionExprMatcher(IMatcher CharacterValueExprPropMatcher, IMatcher StartPositionPropMatcher, OptionMatcher ForPropMatcher, OptionMatcher StringLengthPropMatcher)
            {
                this.CharacterValueExprPropMatcher = CharacterValueExprPropMatcher;
                this.StartPositionPropMatcher = StartPositionPropMatcher;
                this.ForPropMatcher = ForPropMatcher;
                this.StringLengthPropMatcher = StringLengthPropMatcher;
            }

            /// <summary>
            /// The properties are checked in a fixed order: CharacterValueExpr, StartPosition, For,
            /// StringLength. A non-matching node type, including null, gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult __MatchResult__;
                if(compound is SqlCharacterSubstringFunctionExpr)
                {
                    SqlCharacterSubstringFunctionExpr __Compound__ = (SqlCharacterSubstringFunctionExpr)compound;
                        __MatchResult__ = new MatchResult(true);

                    IMatchResult __ChildMatchResult__;

                    __ChildMatchResult__ = CharacterValueExprPropMatcher.MatchCompound(__Compound__.CharacterValueExpr);
                    // A failure here returns the child's own result, and none of the later
                    // properties is looked at.
                    if (!__ChildMatchResult__.Success)
                        return __ChildMatchResult__;
                    __MatchResult__ = __MatchResult__.Combine(__ChildMatchResult__);
                    __ChildMatchResult__ = StartPositionPropMatcher.MatchCompound(__Compound__.StartPosition);
                    if (!__ChildMatchResult__.Success)
                        return __ChildMatchResult__;
                    __MatchResult__ = __MatchResult__.Combine(__ChildMatchResult__);
                    // There are four cases. A present value with Specified true runs MatchAtom on
                    // For.Value. An absent value with Specified false is an empty success. A
                    // present value with Specified false, or an absent value with Specified true,
                    // fails.
                    if(__Compound__.For.HasValue && ForPropMatcher.Specified) __ChildMatchResult__ = ForPropMatcher.Matcher.MatchAtom(__Compound__.For.Value);
                    else if(!__Compound__.For.HasValue && !ForPropMatcher.Specified) __ChildMatchResult__ = new MatchResult(true);
                    else __ChildMatchResult__ = MatchResult.Fail;

                    // The empty success from the both-absent case passes through Combine like a
                    // real match result.
                    if (!__ChildMatchResult__.Success)
                        return __ChildMatchResult__;
                    __MatchResult__ = __MatchResult__.Combine(__ChildMatchResult__);
                    // For example, with For present but ForPropMatcher.Specified false, the method
                    // has already returned MatchResult.Fail above, so this StringLength check is
                    // never reached.
                    if(__Compound__.StringLength.HasValue && StringLengthPropMatcher.Specified) __ChildMatchResult__ = StringLengthPropMatcher.Matcher.MatchCompound(__Compound__.StringLength.Value);
                    else if(!__Compound__.StringLength.HasValue && !StringLengthPropMatcher.Specified) __ChildMatchResult__ = new MatchResult(true);
                    else __ChildMatchResult__ = MatchResult.Fail;

                    if (!__ChildMatchResult__.Success)
                        return __ChildMatchResult__;
                    __MatchResult__ = __MatchResult__.Combine(__ChildMatchResult__);
                }
                else __MatchResult__ = MatchResult.Fail;
                return __MatchResult__;
            }

            /// <summary>
            /// Results multiply through the nesting. For example, 2 CharacterValueExpr
            /// alternatives, each with 2 StartPosition alternatives, and optional properties that
            /// each pass one result through give 4 yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __MatchResult__ = currBs;

                if (compound is SqlCharacterSubstringFunctionExpr)
                {
                    SqlCharacterSubstringFunctionExpr __Compound__ = (SqlCharacterSubstringFunctionExpr)compound;

                        foreach (var CharacterValueExprPropMatchResult in CharacterValueExprPropMatcher.MultiMatchCompound(__Compound__.CharacterValueExpr, __MatchResult__, ctxt))
                        {
                            __MatchResult__ = CharacterValueExprPropMatchResult;
                            
                            // Each StartPosition match starts from the CharacterValueExpr result
                            // that led here, so bindings accumulate from the outside in.
                            foreach (var StartPositionPropMatchResult in StartPositionPropMatcher.MultiMatchCompound(__Compound__.StartPosition, __MatchResult__, ctxt))
                            {
                                __MatchResult__ = StartPositionPropMatchResult;
                                
                                // The yield break below ends the whole iterator, not just this
                                // branch. The presence check depends only on the node and
                                // ForPropMatcher, so it fails the first time it is reached, and no
                                // result has been yielded by then.
                                IEnumerable<IMatchResult> ForPropMatchResults;
                                // When For is present and matched, the inner matcher's
                                // alternatives form the sequence. When both sides are absent, a
                                // single-element sequence holds the current result unchanged, so
                                // the bindings gathered so far carry on.
                                if(__Compound__.For.HasValue && ForPropMatcher.Specified)
                                    ForPropMatchResults = ForPropMatcher.Matcher.MultiMatchAtom(__Compound__.For.Value, __MatchResult__, ctxt);
                                else if(!__Compound__.For.HasValue && !ForPropMatcher.Specified)
                                    ForPropMatchResults = MatchResult.SingleElementSequence(__MatchResult__);
                                else yield break;
                                
                                foreach (var ForPropMatchResult in ForPropMatchResults)
                                {
                                    __MatchResult__ = ForPropMatchResult;
                                    
                                    IEnumerable<IMatchResult> StringLengthPropMatchResults;
                                    // The same choice is made for StringLength inside each For
                                    // alternative. A mismatch also ends the sequence before
                                    // anything has been yielded, because yields happen only in the
                                    // innermost loop.
                                    if(__Compound__.StringLength.HasValue && StringLengthPropMatcher.Specified)
                                        StringLengthPropMatchResults = StringLengthPropMatcher.Matcher.MultiMatchCompound(__Compound__.StringLength.Value, __MatchResult__, ctxt);
                                    else if(!__Compound__.StringLength.HasValue && !StringLengthPropMatcher.Specified)
                                        StringLengthPropMatchResults = MatchResult.SingleElementSequence(__MatchResult__);
                                    else yield break;
                                    
                                    // Only this innermost loop yields, so a result appears only
                                    // after all four properties have matched along one path.
                                    foreach (var StringLengthPropMatchResult in StringLengthPropMatchResults)
                                    {
                                        __MatchResult__ = StringLengthPropMatchResult;
                                        yield return __MatchResult__;
                                    }
                                }
                            }
                        }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With children writing A, B, C and D, the text is
                // (SqlCharacterSubstringFunctionExpr _: ((@`_.CharacterValueExpr`
                // :A)&(@`_.StartPosition` :B)&(@`_.For` :C)&(@`_.StringLength` :D))).
                builder.Append("("); //Open pattern
                    builder.Append("SqlCharacterSubstringFunctionExpr _");

                    builder.Append(": (");                  //Open Child extractors
                    {
                        builder.Append("("); //Open pattern
                            builder.Append("@`_.CharacterValueExpr` :");
                        CharacterValueExprPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")"); //Close pattern
                        
                        builder.Append("&");
                        builder.Append("("); //Open pattern
                            builder.Append("@`_.StartPosition` :");
                        StartPositionPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")"); //Close pattern
                        
                        // For and StringLength are written through
                        // OptionMatcher.GenerateMatchinePattern, so that method decides how an
                        // unspecified option appears in the text.
                        builder.Append("&");
                        builder.Append("("); //Open pattern
                            builder.Append("@`_.For` :");
                        ForPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")"); //Close pattern
                        
                        builder.Append("&");
                        builder.Append("("); //Open pattern
                            builder.Append("@`_.StringLength` :");
                        StringLengthPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")"); //Close pattern
                    }
                    builder.Append(")");                    //Close Child extractors
                
                builder.Append(")"); //Close pattern
            }
        }
    }
}

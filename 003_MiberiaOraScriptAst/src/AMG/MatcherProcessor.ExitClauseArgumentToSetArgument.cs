using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Matching = Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using AST = Zenletia.Common.AST;

namespace Miberia.Ora.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OrasExitClauseArgumentMatcher: Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Tells whether the considered compound matches the compound currently being analyzed?
            /// </summary>
            /// <param name="compound">compound to match against</param>
            /// <remarks>Override this method to perform custom analysis and assure that
            /// the compound is of the expected type and that any other values contained
            /// in the matcher march the ones for the compound.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Any compound that is not an OrasExitClauseArgument fails outright, so the
                // argument option is only read once the type is known.
                if (compound is OrasExitClauseArgument)
                {
                    OrasExitClauseArgument target = ((OrasExitClauseArgument)(compound));
                    result = new Matching.MatchResult(true);
                    IMatchResult r;
                    // The option is a two-way choice, and the node's choice and the pattern's
                    // choice must agree before any value is compared. A node holding an atom never
                    // matches a pattern that expects a compound, and the reverse.
                    if ((target.ArgumentOption.Kind == this.ArgumentOptionPropMatcher.Kind))
                    {
                        // Kind 1 means the choice is held in Value1 and is compared as an atom.
                        if ((target.ArgumentOption.Kind == 1))
                        {
                            r = this.ArgumentOptionPropMatcher.Matcher.MatchAtom(target.ArgumentOption.Value1);
                        }
                        else if ((target.ArgumentOption.Kind == 2))
                        {
                            r = this.ArgumentOptionPropMatcher.Matcher.MatchCompound(target.ArgumentOption.Value2);
                        }
                        else
                        {
                            // Any kind other than 1 or 2 has no value to compare, so the match
                            // fails even when both sides report the same kind.
                            r = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    // A failed sub-result is returned as it is, not combined, so the caller gets
                    // the sub-matcher's own failure rather than a partial success.
                    if ((r.Success == false))
                    {
                        return r;
                    }
                    // Combining merges what the sub-match bound into the overall success result.
                    // This is the only property, so the combined result is the final one.
                    result = result.Combine(r);
                }
                else
                {
                    // The wrong node type fails here instead of throwing on the cast below.
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches multiples based on the current <paramref name="compound"/>, subject
            /// of the matching operation, and the current match result <paramref name="currBs"/>.
            /// </summary>
            /// <param name="compound">Compound currently being analyzed against the pattern</param>
            /// <param name="currBs">Curren match result to be considered as a starting point</param>
            /// <param name="ctxt">Match context for referred elements.</param>
            /// <returns>A sequence of match results, each one reflecting the result of the matching algorithm</returns>
            /// <remarks>Override this function to perform custom matches which may result in 
            /// multiple interpretations for the current element.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                // A node of another type yields an empty sequence. In the multi-match form no
                // result at all means no match, whereas the single Match returns an explicit
                // failure.
                if (compound is OrasExitClauseArgument)
                {
                    OrasExitClauseArgument target = ((OrasExitClauseArgument)(compound));
                    // The kinds must agree first, as in Match. When they differ the loop below
                    // never runs and the sequence stays empty.
                    if ((target.ArgumentOption.Kind == this.ArgumentOptionPropMatcher.Kind))
                    {
                        IEnumerable<IMatchResult> seq283;
                        if ((target.ArgumentOption.Kind == 1))
                        {
                            // Each alternative of the sub-matcher starts from the caller's base
                            // result, so bindings already made by enclosing patterns carry into
                            // every alternative.
                            seq283 = this.ArgumentOptionPropMatcher.Matcher.MultiMatchAtom(target.ArgumentOption.Value1, currResult, ctxt);
                        }
                        else if ((target.ArgumentOption.Kind == 2))
                        {
                            seq283 = this.ArgumentOptionPropMatcher.Matcher.MultiMatchCompound(target.ArgumentOption.Value2, currResult, ctxt);
                        }
                        else
                        {
                            // An unknown kind ends the sequence with nothing yielded. This mirrors
                            // the failure that Match returns for the same case.
                            yield break;
                        }
                        // Each alternative the sub-matcher produces is passed on unchanged, so
                        // this matcher never adds or removes alternatives. Three alternatives
                        // below give three results here.
                        foreach (IMatchResult r283 in seq283)
                        {
                            currResult = r283;
                            yield return currResult;
                            // Resetting to the caller's base keeps one alternative's bindings from
                            // leaking into the next. The iterator is lazy, so this runs only when
                            // the consumer asks for the next result.
                            currResult = currBs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Generates matchine pattern that reflects the match pattern to compare elements against.
            /// </summary>
            /// <param name="builder">the builder the match pattern is appended to</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The pattern text has the form "(OrasExitClauseArgument _: ((@`_.ArgumentOption`
                // :<sub-pattern>)))". The three closing parentheses at the end match the three
                // opened before the sub-pattern, so keep them paired when adding properties.
                builder.Append("(");
                builder.Append("OrasExitClauseArgument _");
                builder.Append(": (");
                builder.Append("(");
                // "_" names the node being matched, and "@`_.ArgumentOption`" marks which of its
                // properties the following sub-pattern applies to.
                builder.Append("@`_.ArgumentOption` :");
                this.ArgumentOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OrasFormatClause node by passing its Text to a single compound matcher, and
        /// writes that pattern as text.
        /// </summary>
        public class OrasFormatClauseMatcher: Matching.BaseTypeMatcher
        {
            Matching.IMatcher TextPropMatcher;
            
            public OrasFormatClauseMatcher(IMatcher TextPropMatcher)
            {
                this.TextPropMatcher = TextPropMatcher;
            }
        
            /// <summary>
            /// Tells whether the considered compound matches the compound currently being analyzed?
            /// </summary>
            /// <param name="compound">compound to match against</param>
            /// <remarks>Override this method to perform custom analysis and assure that
            /// the compound is of the expected type and that any other values contained
            /// in the matcher march the ones for the compound.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Any other node type fails without reading Text.
                if (compound is OrasFormatClause)
                {
                    OrasFormatClause target = ((OrasFormatClause)(compound));
                    result = new Matching.MatchResult(true);
                    IMatchResult r;
                    // Text is compared as a compound, so the pattern given for it must be able to
                    // match a compound node.
                    r = this.TextPropMatcher.MatchCompound(target.Text);
                    if ((r.Success == false))
                    {
                        // The failing sub-result is returned as it is, so no partial success leaks
                        // out.
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches multiples based on the current <paramref name="compound"/>, subject
            /// of the matching operation, and the current match result <paramref name="currBs"/>.
            /// </summary>
            /// <param name="compound">Compound currently being analyzed against the pattern</param>
            /// <param name="currBs">Curren match result to be considered as a starting point</param>
            /// <param name="ctxt">Match context for referred elements.</param>
            /// <returns>A sequence of match results, each one reflecting the result of the matching algorithm</returns>
            /// <remarks>Override this function to perform custom matches which may result in 
            /// multiple interpretations for the current element.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                // A node of another type yields no results, which the caller reads as no match.
                if (compound is OrasFormatClause)
                {
                    OrasFormatClause target = ((OrasFormatClause)(compound));
                    // One result is yielded for each way the Text sub-pattern matches, each one
                    // built on the caller's base result.
                    foreach (IMatchResult r285 in this.TextPropMatcher.MultiMatchCompound(target.Text, currResult, ctxt))
                    {
                        currResult = r285;
                        yield return currResult;
                        // Resetting to the caller's base keeps each alternative independent of the
                        // one before it.
                        currResult = currBs;
                    }
                }
            }
            
            /// <summary>
            /// Generates matchine pattern that reflects the match pattern to compare elements against.
            /// </summary>
            /// <param name="builder">the builder the match pattern is appended to</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For example, with a sub-pattern "X" this writes "(OrasFormatClause _:
                // ((@`_.Text` :X)))".
                builder.Append("(");
                builder.Append("OrasFormatClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Text` :");
                this.TextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OrasHost node by running a sequence matcher over its Arguments list.
        /// </summary>
        public class OrasHostMatcher: Matching.BaseTypeMatcher
        {
            Matching.ISeqMatcher<OrasTextArgument> ArgumentsPropMatcher;
            
            public OrasHostMatcher(ISeqMatcher<OrasTextArgument> ArgumentsPropMatcher)
            {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }
        
            /// <summary>
            /// Tells whether the considered compound matches the compound currently being analyzed?
            /// </summary>
            /// <param name="compound">compound to match against</param>
            /// <remarks>Override this method to perform custom analysis and assure that
            /// the compound is of the expected type and that any other values contained
            /// in the matcher march the ones for the compound.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OrasHost)
                {
                    OrasHost target = ((OrasHost)(compound));
                    result = new Matching.MatchResult(true);
                    IMatchResult r;
                    // The sequence matcher starts at position 0, so the pattern is applied from
                    // the first argument onward. How an empty list is treated is left to the
                    // sequence matcher.
                    r = this.ArgumentsPropMatcher.Match(0, target.Arguments);
                    if ((r.Success == false))
                    {
                        // A failed sequence match is returned as it is, with no partial bindings.
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches multiples based on the current <paramref name="compound"/>, subject
            /// of the matching operation, and the current match result <paramref name="currBs"/>.
            /// </summary>
            /// <param name="compound">Compound currently being analyzed against the pattern</param>
            /// <param name="currBs">Curren match result to be considered as a starting point</param>
            /// <param name="ctxt">Match context for referred elements.</param>
            /// <returns>A sequence of match results, each one reflecting the result of the matching algorithm</returns>
            /// <remarks>Override this function to perform custom matches which may result in 
            /// multiple interpretations for the current element.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                // A node of another type yields no results.
                if (compound is OrasHost)
                {
                    OrasHost target = ((OrasHost)(compound));
                    // A sequence pattern can fit a list in several ways, and each is yielded in
                    // turn. The matching again starts at position 0.
                    foreach (IMatchResult r287 in this.ArgumentsPropMatcher.MultiMatch(0, target.Arguments, currResult, ctxt))
                    {
                        currResult = r287;
                        yield return currResult;
                        // Resetting to the caller's base means the next way of splitting the list
                        // does not see bindings from the previous split.
                        currResult = currBs;
                    }
                }
            }
            
            /// <summary>
            /// Generates matchine pattern that reflects the match pattern to compare elements against.
            /// </summary>
            /// <param name="builder">the builder the match pattern is appended to</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For example, with a sequence pattern "S" this writes "(OrasHost _:
                // ((@`_.Arguments` :S)))".
                builder.Append("(");
                builder.Append("OrasHost _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OrasLikeClause node by passing its Text to a single compound matcher.
        /// </summary>
        public class OrasLikeClauseMatcher: Matching.BaseTypeMatcher
        {
            Matching.IMatcher TextPropMatcher;
            
            public OrasLikeClauseMatcher(IMatcher TextPropMatcher)
            {
                this.TextPropMatcher = TextPropMatcher;
            }
        
            /// <summary>
            /// Tells whether the considered compound matches the compound currently being analyzed?
            /// </summary>
            /// <param name="compound">compound to match against</param>
            /// <remarks>Override this method to perform custom analysis and assure that
            /// the compound is of the expected type and that any other values contained
            /// in the matcher march the ones for the compound.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Any other node type fails before Text is read.
                if (compound is OrasLikeClause)
                {
                    OrasLikeClause target = ((OrasLikeClause)(compound));
                    result = new Matching.MatchResult(true);
                    IMatchResult r;
                    // Text is compared as a compound node, as in the format clause.
                    r = this.TextPropMatcher.MatchCompound(target.Text);
                    if ((r.Success == false))
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches multiples based on the current <paramref name="compound"/>, subject
            /// of the matching operation, and the current match result <paramref name="currBs"/>.
            /// </summary>
            /// <param name="compound">Compound currently being analyzed against the pattern</param>
            /// <param name="currBs">Curren match result to be considered as a starting point</param>
            /// <param name="ctxt">Match context for referred elements.</param>
            /// <returns>A sequence of match results, each one reflecting the result of the matching algorithm</returns>
            /// <remarks>Override this function to perform custom matches which may result in 
            /// multiple interpretations for the current element.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                // A node of another type yields an empty sequence, meaning no match.
                if (compound is OrasLikeClause)
                {
                    OrasLikeClause target = ((OrasLikeClause)(compound));
                    // Each way the Text sub-pattern matches becomes one result, each built on the
                    // caller's base.
                    foreach (IMatchResult r289 in this.TextPropMatcher.MultiMatchCompound(target.Text, currResult, ctxt))
                    {
                        currResult = r289;
                        yield return currResult;
                        // The reset keeps alternatives independent.
                        currResult = currBs;
                    }
                }
            }
            
            /// <summary>
            /// Generates matchine pattern that reflects the match pattern to compare elements against.
            /// </summary>
            /// <param name="builder">the builder the match pattern is appended to</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // This writes "(OrasLikeClause _: ((@`_.Text` :<sub-pattern>)))", using the same
                // bracket layout as the other single-property matchers.
                builder.Append("(");
                builder.Append("OrasLikeClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Text` :");
                this.TextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OrasLiteralExpr node by comparing its Name as an atom.
        /// </summary>
        public class OrasLiteralExprMatcher: Matching.BaseTypeMatcher
        {
            Matching.IMatcher NamePropMatcher;
            
            public OrasLiteralExprMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
        
            /// <summary>
            /// Tells whether the considered compound matches the compound currently being analyzed?
            /// </summary>
            /// <param name="compound">compound to match against</param>
            /// <remarks>Override this method to perform custom analysis and assure that
            /// the compound is of the expected type and that any other values contained
            /// in the matcher march the ones for the compound.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Any other node type fails before Name is read.
                if (compound is OrasLiteralExpr)
                {
                    OrasLiteralExpr target = ((OrasLiteralExpr)(compound));
                    result = new Matching.MatchResult(true);
                    IMatchResult r;
                    // Name is an atom, so the atom form of the sub-matcher is used. A compound
                    // pattern given here would go through the atom path.
                    r = this.NamePropMatcher.MatchAtom(target.Name);
                    if ((r.Success == false))
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches multiples based on the current <paramref name="compound"/>, subject
            /// of the matching operation, and the current match result <paramref name="currBs"/>.
            /// </summary>
            /// <param name="compound">Compound currently being analyzed against the pattern</param>
            /// <param name="currBs">Curren match result to be considered as a starting point</param>
            /// <param name="ctxt">Match context for referred elements.</param>
            /// <returns>A sequence of match results, each one reflecting the result of the matching algorithm</returns>
            /// <remarks>Override this function to perform custom matches which may result in 
            /// multiple interpretations for the current element.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                // A node of another type yields no results.
                if (compound is OrasLiteralExpr)
                {
                    OrasLiteralExpr target = ((OrasLiteralExpr)(compound));
                    // Each way the atom pattern matches the Name is yielded on top of the caller's
                    // base result.
                    foreach (IMatchResult r291 in this.NamePropMatcher.MultiMatchAtom(target.Name, currResult, ctxt))
                    {
                        currResult = r291;
                        yield return currResult;
                        // The reset keeps each alternative independent.
                        currResult = currBs;
                    }
                }
            }
            
            /// <summary>
            /// Generates matchine pattern that reflects the match pattern to compare elements against.
            /// </summary>
            /// <param name="builder">the builder the match pattern is appended to</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // This writes "(OrasLiteralExpr _: ((@`_.Name` :<sub-pattern>)))".
                builder.Append("(");
                builder.Append("OrasLiteralExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OrasOnOffClause node by comparing its OnOff value as an atom.
        /// </summary>
        public class OrasOnOffClauseMatcher: Matching.BaseTypeMatcher
        {
            Matching.IMatcher OnOffPropMatcher;
            
            public OrasOnOffClauseMatcher(IMatcher OnOffPropMatcher)
            {
                this.OnOffPropMatcher = OnOffPropMatcher;
            }
        
            /// <summary>
            /// Tells whether the considered compound matches the compound currently being analyzed?
            /// </summary>
            /// <param name="compound">compound to match against</param>
            /// <remarks>Override this method to perform custom analysis and assure that
            /// the compound is of the expected type and that any other values contained
            /// in the matcher march the ones for the compound.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Any other node type fails before OnOff is read.
                if (compound is OrasOnOffClause)
                {
                    OrasOnOffClause target = ((OrasOnOffClause)(compound));
                    result = new Matching.MatchResult(true);
                    IMatchResult r;
                    // OnOff is compared as an atom through the atom form of the sub-matcher.
                    r = this.OnOffPropMatcher.MatchAtom(target.OnOff);
                    if ((r.Success == false))
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches multiples based on the current <paramref name="compound"/>, subject
            /// of the matching operation, and the current match result <paramref name="currBs"/>.
            /// </summary>
            /// <param name="compound">Compound currently being analyzed against the pattern</param>
            /// <param name="currBs">Curren match result to be considered as a starting point</param>
            /// <param name="ctxt">Match context for referred elements.</param>
            /// <returns>A sequence of match results, each one reflecting the result of the matching algorithm</returns>
            /// <remarks>Override this function to perform custom matches which may result in 
            /// multiple interpretations for the current element.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                // A node of another type yields no results.
                if (compound is OrasOnOffClause)
                {
                    OrasOnOffClause target = ((OrasOnOffClause)(compound));
                    // Each way the OnOff pattern matches becomes one result built on the caller's
                    // base.
                    foreach (IMatchResult r293 in this.OnOffPropMatcher.MultiMatchAtom(target.OnOff, currResult, ctxt))
                    {
                        currResult = r293;
                        yield return currResult;
                        // The reset keeps alternatives independent.
                        currResult = currBs;
                    }
                }
            }
            
            /// <summary>
            /// Generates matchine pattern that reflects the match pattern to compare elements against.
            /// </summary>
            /// <param name="builder">the builder the match pattern is appended to</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // This writes "(OrasOnOffClause _: ((@`_.OnOff` :<sub-pattern>)))".
                builder.Append("(");
                builder.Append("OrasOnOffClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                this.OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OrasPrintSpecFormatOption node on three properties in a fixed order:
        /// PrintSpec as an atom, the optional Precision, then the Text sequence. All three must
        /// match.
        /// </summary>
        public class OrasPrintSpecFormatOptionMatcher: Matching.BaseTypeMatcher
        {
            Matching.IMatcher PrintSpecPropMatcher;
            Matching.OptionMatcher PrecisionPropMatcher;
            Matching.ISeqMatcher<OrasLiteralExpr> TextPropMatcher;
            
            public OrasPrintSpecFormatOptionMatcher(IMatcher PrintSpecPropMatcher, OptionMatcher PrecisionPropMatcher, ISeqMatcher<OrasLiteralExpr> TextPropMatcher)
            {
                this.PrintSpecPropMatcher = PrintSpecPropMatcher;
                this.PrecisionPropMatcher = PrecisionPropMatcher;
                this.TextPropMatcher = TextPropMatcher;
            }
        
            /// <summary>
            /// Tells whether the considered compound matches the compound currently being analyzed?
            /// </summary>
            /// <param name="compound">compound to match against</param>
            /// <remarks>Override this method to perform custom analysis and assure that
            /// the compound is of the expected type and that any other values contained
            /// in the matcher march the ones for the compound.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Any other node type fails before any property is read.
                if (compound is OrasPrintSpecFormatOption)
                {
                    OrasPrintSpecFormatOption target = ((OrasPrintSpecFormatOption)(compound));
                    result = new Matching.MatchResult(true);
                    IMatchResult r;
                    // PrintSpec is checked first. If it fails, Precision and Text are never
                    // compared.
                    r = this.PrintSpecPropMatcher.MatchAtom(target.PrintSpec);
                    if ((r.Success == false))
                    {
                        return r;
                    }
                    // Results are combined step by step, so the final result holds the bindings of
                    // all three properties. If any step fails, its own result is returned instead.
                    result = result.Combine(r);
                    // An optional property matches in exactly two cases: both the node value and
                    // the pattern are present and the values match, or both are absent. One
                    // present and the other absent fails. Both operands are plain bools, so "&"
                    // here gives the same answer as "&&".
                    if (((target.Precision.HasValue & this.PrecisionPropMatcher.Specified) 
                                == true))
                    {
                        // The value is compared only when both sides are present, so
                        // Precision.Value is read only when HasValue is true.
                        r = this.PrecisionPropMatcher.Matcher.MatchCompound(target.Precision.Value);
                    }
                    else if (((target.Precision.HasValue == false) 
                                && (this.PrecisionPropMatcher.Specified == false)))
                    {
                        // Both sides being absent counts as a success that adds no bindings.
                        r = new Matching.MatchResult(true);
                    }
                    else
                    {
                        // A value present on only one side fails. A pattern that requires a
                        // precision never matches a node without one, and the reverse.
                        r = MatchResult.Fail;
                    }
                    if ((r.Success == false))
                    {
                        return r;
                    }
                    result = result.Combine(r);
                    // Text is matched as a sequence from position 0, after the first two
                    // properties have passed.
                    r = this.TextPropMatcher.Match(0, target.Text);
                    if ((r.Success == false))
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches multiples based on the current <paramref name="compound"/>, subject
            /// of the matching operation, and the current match result <paramref name="currBs"/>.
            /// </summary>
            /// <param name="compound">Compound currently being analyzed against the pattern</param>
            /// <param name="currBs">Curren match result to be considered as a starting point</param>
            /// <param name="ctxt">Match context for referred elements.</param>
            /// <returns>A sequence of match results, each one reflecting the result of the matching algorithm</returns>
            /// <remarks>Override this function to perform custom matches which may result in 
            /// multiple interpretations for the current element.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                // A node of another type yields no results.
                if (compound is OrasPrintSpecFormatOption)
                {
                    OrasPrintSpecFormatOption target = ((OrasPrintSpecFormatOption)(compound));
                    // The results are the product of the alternatives for each property. For
                    // example, 2 PrintSpec alternatives times 1 Precision result times 3 Text
                    // alternatives gives 6 results, each built on the result of the step before
                    // it.
                    foreach (IMatchResult r295 in this.PrintSpecPropMatcher.MultiMatchAtom(target.PrintSpec, currResult, ctxt))
                    {
                        IEnumerable<IMatchResult> seq298;
                        currResult = r295;
                        // This is the same presence rule as in Match. It does not depend on the
                        // PrintSpec alternative, so it decides the same way for every one of them.
                        if (((target.Precision.HasValue & this.PrecisionPropMatcher.Specified) 
                                    == true))
                        {
                            // Precision alternatives are built on the current PrintSpec
                            // alternative, so they keep its bindings.
                            seq298 = this.PrecisionPropMatcher.Matcher.MultiMatchCompound(target.Precision.Value, currResult, ctxt);
                        }
                        else if (((target.Precision.HasValue == false) 
                                    && (this.PrecisionPropMatcher.Specified == false)))
                        {
                            // When both sides are absent, the current result passes through as a
                            // single alternative, so the Text step still runs once.
                            seq298 = MatchResult.SingleElementSequence(currResult);
                        }
                        else
                        {
                            // If presence differs on the two sides, the whole sequence ends.
                            // Because the rule does not depend on the outer alternative, this
                            // happens on the first PrintSpec alternative, before anything is
                            // yielded.
                            yield break;
                        }
                        foreach (IMatchResult r298 in seq298)
                        {
                            IEnumerable<IMatchResult> seq299;
                            currResult = r298;
                            // Text alternatives are built on the current PrintSpec-and-Precision
                            // result, not on the caller's base.
                            seq299 = this.TextPropMatcher.MultiMatch(0, target.Text, currResult, ctxt);
                            foreach (IMatchResult r299 in seq299)
                            {
                                currResult = r299;
                                yield return currResult;
                                // The next pass of the loop reassigns currResult from its own
                                // sequence before it is used, so each yielded result carries only
                                // the bindings of its own chain.
                                currResult = currBs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Generates matchine pattern that reflects the match pattern to compare elements against.
            /// </summary>
            /// <param name="builder">the builder the match pattern is appended to</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // This writes "(OrasPrintSpecFormatOption _: ((@`_.PrintSpec` :A)&(@`_.Precision`
                // :B)&(@`_.Text` :C)))". Property clauses are joined with "&", and the two outer
                // parentheses close after the last one.
                builder.Append("(");
                builder.Append("OrasPrintSpecFormatOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PrintSpec` :");
                this.PrintSpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Precision` :");
                // The option matcher writes its own text, whether or not a precision pattern was
                // given.
                this.PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Text` :");
                this.TextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OrasPrompt node by comparing its Arguments as a single atom, not as a
        /// sequence.
        /// </summary>
        public class OrasPromptMatcher: Matching.BaseTypeMatcher
        {
            Matching.IMatcher ArgumentsPropMatcher;
            
            public OrasPromptMatcher(IMatcher ArgumentsPropMatcher)
            {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }
        
            /// <summary>
            /// Tells whether the considered compound matches the compound currently being analyzed?
            /// </summary>
            /// <param name="compound">compound to match against</param>
            /// <remarks>Override this method to perform custom analysis and assure that
            /// the compound is of the expected type and that any other values contained
            /// in the matcher march the ones for the compound.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Any other node type fails before Arguments is read.
                if (compound is OrasPrompt)
                {
                    OrasPrompt target = ((OrasPrompt)(compound));
                    result = new Matching.MatchResult(true);
                    IMatchResult r;
                    // Unlike the host and remark commands, Arguments here is one atom and goes
                    // through the atom form of the sub-matcher.
                    r = this.ArgumentsPropMatcher.MatchAtom(target.Arguments);
                    if ((r.Success == false))
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches multiples based on the current <paramref name="compound"/>, subject
            /// of the matching operation, and the current match result <paramref name="currBs"/>.
            /// </summary>
            /// <param name="compound">Compound currently being analyzed against the pattern</param>
            /// <param name="currBs">Curren match result to be considered as a starting point</param>
            /// <param name="ctxt">Match context for referred elements.</param>
            /// <returns>A sequence of match results, each one reflecting the result of the matching algorithm</returns>
            /// <remarks>Override this function to perform custom matches which may result in 
            /// multiple interpretations for the current element.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                // A node of another type yields no results.
                if (compound is OrasPrompt)
                {
                    OrasPrompt target = ((OrasPrompt)(compound));
                    // Each way the atom pattern matches the Arguments is yielded on top of the
                    // caller's base result.
                    foreach (IMatchResult r301 in this.ArgumentsPropMatcher.MultiMatchAtom(target.Arguments, currResult, ctxt))
                    {
                        currResult = r301;
                        yield return currResult;
                        // The reset keeps alternatives independent.
                        currResult = currBs;
                    }
                }
            }
            
            /// <summary>
            /// Generates matchine pattern that reflects the match pattern to compare elements against.
            /// </summary>
            /// <param name="builder">the builder the match pattern is appended to</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // This writes "(OrasPrompt _: ((@`_.Arguments` :<sub-pattern>)))".
                builder.Append("(");
                builder.Append("OrasPrompt _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OrasRemark node by running a sequence matcher over its text arguments, the
        /// same way as for the host command.
        /// </summary>
        public class OrasRemarkMatcher: Matching.BaseTypeMatcher
        {
            Matching.ISeqMatcher<OrasTextArgument> ArgumentsPropMatcher;
            
            public OrasRemarkMatcher(ISeqMatcher<OrasTextArgument> ArgumentsPropMatcher)
            {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }
        
            /// <summary>
            /// Tells whether the considered compound matches the compound currently being analyzed?
            /// </summary>
            /// <param name="compound">compound to match against</param>
            /// <remarks>Override this method to perform custom analysis and assure that
            /// the compound is of the expected type and that any other values contained
            /// in the matcher march the ones for the compound.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Any other node type fails before Arguments is read.
                if (compound is OrasRemark)
                {
                    OrasRemark target = ((OrasRemark)(compound));
                    result = new Matching.MatchResult(true);
                    IMatchResult r;
                    // The sequence is matched from position 0, its first argument.
                    r = this.ArgumentsPropMatcher.Match(0, target.Arguments);
                    if ((r.Success == false))
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches multiples based on the current <paramref name="compound"/>, subject
            /// of the matching operation, and the current match result <paramref name="currBs"/>.
            /// </summary>
            /// <param name="compound">Compound currently being analyzed against the pattern</param>
            /// <param name="currBs">Curren match result to be considered as a starting point</param>
            /// <param name="ctxt">Match context for referred elements.</param>
            /// <returns>A sequence of match results, each one reflecting the result of the matching algorithm</returns>
            /// <remarks>Override this function to perform custom matches which may result in 
            /// multiple interpretations for the current element.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                // A node of another type yields no results.
                if (compound is OrasRemark)
                {
                    OrasRemark target = ((OrasRemark)(compound));
                    // Each way the sequence pattern fits the argument list is yielded in turn,
                    // starting from position 0.
                    foreach (IMatchResult r303 in this.ArgumentsPropMatcher.MultiMatch(0, target.Arguments, currResult, ctxt))
                    {
                        currResult = r303;
                        yield return currResult;
                        // The reset keeps each split of the list independent of the one before it.
                        currResult = currBs;
                    }
                }
            }
            
            /// <summary>
            /// Generates matchine pattern that reflects the match pattern to compare elements against.
            /// </summary>
            /// <param name="builder">the builder the match pattern is appended to</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // This writes "(OrasRemark _: ((@`_.Arguments` :<sub-pattern>)))".
                builder.Append("(");
                builder.Append("OrasRemark _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OrasSet node by running a sequence matcher over its Variables list of set
        /// arguments.
        /// </summary>
        public class OrasSetMatcher: Matching.BaseTypeMatcher
        {
            Matching.ISeqMatcher<OrasSetArgument> VariablesPropMatcher;
            
            public OrasSetMatcher(ISeqMatcher<OrasSetArgument> VariablesPropMatcher)
            {
                this.VariablesPropMatcher = VariablesPropMatcher;
            }
        
            /// <summary>
            /// Tells whether the considered compound matches the compound currently being analyzed?
            /// </summary>
            /// <param name="compound">compound to match against</param>
            /// <remarks>Override this method to perform custom analysis and assure that
            /// the compound is of the expected type and that any other values contained
            /// in the matcher march the ones for the compound.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Any other node type fails before Variables is read.
                if (compound is OrasSet)
                {
                    OrasSet target = ((OrasSet)(compound));
                    result = new Matching.MatchResult(true);
                    IMatchResult r;
                    // The sequence is matched from position 0. Each element is an OrasSetArgument,
                    // so the sequence pattern usually holds set-argument matchers.
                    r = this.VariablesPropMatcher.Match(0, target.Variables);
                    if ((r.Success == false))
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches multiples based on the current <paramref name="compound"/>, subject
            /// of the matching operation, and the current match result <paramref name="currBs"/>.
            /// </summary>
            /// <param name="compound">Compound currently being analyzed against the pattern</param>
            /// <param name="currBs">Curren match result to be considered as a starting point</param>
            /// <param name="ctxt">Match context for referred elements.</param>
            /// <returns>A sequence of match results, each one reflecting the result of the matching algorithm</returns>
            /// <remarks>Override this function to perform custom matches which may result in 
            /// multiple interpretations for the current element.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                // A node of another type yields no results.
                if (compound is OrasSet)
                {
                    OrasSet target = ((OrasSet)(compound));
                    // Each way the sequence pattern fits the variables list is yielded in turn.
                    foreach (IMatchResult r305 in this.VariablesPropMatcher.MultiMatch(0, target.Variables, currResult, ctxt))
                    {
                        currResult = r305;
                        yield return currResult;
                        // The reset keeps alternatives independent.
                        currResult = currBs;
                    }
                }
            }
            
            /// <summary>
            /// Generates matchine pattern that reflects the match pattern to compare elements against.
            /// </summary>
            /// <param name="builder">the builder the match pattern is appended to</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // This writes "(OrasSet _: ((@`_.Variables` :<sub-pattern>)))".
                builder.Append("(");
                builder.Append("OrasSet _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Variables` :");
                this.VariablesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OrasSetArgumentMatcher: Matching.BaseTypeMatcher
        {
            /// <summary>
            /// VariableName is compared as a compound and VariableValue as an optional atom, in
            /// that order.
            /// </summary>
            Matching.IMatcher VariableNamePropMatcher;
            Matching.OptionMatcher VariableValuePropMatcher;
            
            public OrasSetArgumentMatcher(IMatcher VariableNamePropMatcher, OptionMatcher VariableValuePropMatcher)
            {
                this.VariableNamePropMatcher = VariableNamePropMatcher;
                this.VariableValuePropMatcher = VariableValuePropMatcher;
            }
        
            /// <summary>
            /// Tells whether the considered compound matches the compound currently being analyzed?
            /// </summary>
            /// <param name="compound">compound to match against</param>
            /// <remarks>Override this method to perform custom analysis and assure that
            /// the compound is of the expected type and that any other values contained
            /// in the matcher march the ones for the compound.</remarks>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Any other node type fails before either property is read.
                if (compound is OrasSetArgument)
                {
                    OrasSetArgument target = ((OrasSetArgument)(compound));
                    result = new Matching.MatchResult(true);
                    IMatchResult r;
                    // The name is checked first. If it fails, the value is never compared.
                    r = this.VariableNamePropMatcher.MatchCompound(target.VariableName);
                    if ((r.Success == false))
                    {
                        return r;
                    }
                    result = result.Combine(r);
                    // This uses the same presence rule as Precision. It matches when the value and
                    // the pattern are both present and agree, or both absent. A value on only one
                    // side fails, so "SET X" and "SET X value" are told apart.
                    if (((target.VariableValue.HasValue & this.VariableValuePropMatcher.Specified) 
                                == true))
                    {
                        // The value is read only when both sides are present.
                        r = this.VariableValuePropMatcher.Matcher.MatchAtom(target.VariableValue.Value);
                    }
                    else if (((target.VariableValue.HasValue == false) 
                                && (this.VariableValuePropMatcher.Specified == false)))
                    {
                        // With no value and no value pattern, the step succeeds without adding
                        // bindings.
                        r = new Matching.MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    if ((r.Success == false))
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches multiples based on the current <paramref name="compound"/>, subject
            /// of the matching operation, and the current match result <paramref name="currBs"/>.
            /// </summary>
            /// <param name="compound">Compound currently being analyzed against the pattern</param>
            /// <param name="currBs">Curren match result to be considered as a starting point</param>
            /// <param name="ctxt">Match context for referred elements.</param>
            /// <returns>A sequence of match results, each one reflecting the result of the matching algorithm</returns>
            /// <remarks>Override this function to perform custom matches which may result in 
            /// multiple interpretations for the current element.</remarks>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                // A node of another type yields no results.
                if (compound is OrasSetArgument)
                {
                    OrasSetArgument target = ((OrasSetArgument)(compound));
                    // Each name alternative is combined with the value alternatives. For example,
                    // 2 name alternatives times 1 value result gives 2 results.
                    foreach (IMatchResult r307 in this.VariableNamePropMatcher.MultiMatchCompound(target.VariableName, currResult, ctxt))
                    {
                        IEnumerable<IMatchResult> seq308;
                        currResult = r307;
                        // The presence rule does not depend on the name alternative, so a mismatch
                        // is found on the first one.
                        if (((target.VariableValue.HasValue & this.VariableValuePropMatcher.Specified) 
                                    == true))
                        {
                            seq308 = this.VariableValuePropMatcher.Matcher.MultiMatchAtom(target.VariableValue.Value, currResult, ctxt);
                        }
                        else if (((target.VariableValue.HasValue == false) 
                                    && (this.VariableValuePropMatcher.Specified == false)))
                        {
                            // When both sides are absent, the name result passes through unchanged
                            // as a single alternative.
                            seq308 = MatchResult.SingleElementSequence(currResult);
                        }
                        else
                        {
                            // A presence mismatch ends the whole sequence before anything is
                            // yielded.
                            yield break;
                        }
                        foreach (IMatchResult r308 in seq308)
                        {
                            currResult = r308;
                            yield return currResult;
                            // The reset keeps each yielded result free of bindings from earlier
                            // alternatives.
                            currResult = currBs;
                        }
                    }
                }
            }
        }
    }
}

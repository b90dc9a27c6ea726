/*
 * Matchers here test whether an AST compound node is one specific T-SQL node type and whether its
 * properties satisfy child matchers supplied when the matcher is built. Each matcher offers up to
 * three paths. Match returns one combined result and stops at the first property that fails.
 * MultiMatchCompound lazily yields every extension of the incoming binding state by nesting a loop
 * over each property's alternatives in declaration order. GenerateMatchinePattern writes a textual
 * pattern that names the node type and embeds each child matcher's own pattern. Properties are
 * checked through MatchAtom, MatchCompound, a sequence matcher, or an OptionMatcher for values
 * that may be absent.
 */
namespace Miberia.Transact.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{



    #region TSql Nodes
    
    public partial class TSqlDelayedDurabilityMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        /// <summary>
        /// Yields nothing when the compound is not a TSqlDelayedDurability. Otherwise it yields one
        /// result per alternative that KeywordPropMatcher produces for the Keyword atom, each built
        /// on top of currBs.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult subCurrBs = currBs;
            if ((compound is TSqlDelayedDurability))
            {
                TSqlDelayedDurability compoundTyped = ((TSqlDelayedDurability)(compound));
                // The child enumeration is lazy, so alternatives are produced only as the caller
                // pulls them. With a single property, each child alternative is already a complete
                // result and is passed straight through.
                foreach (var selMatch in this.KeywordPropMatcher.MultiMatchAtom(compoundTyped.Keyword, subCurrBs, ctxt))
                {
                    subCurrBs = selMatch;
                    yield return subCurrBs;
                }
            }
        }
        
        /// <summary>
        /// Writes "(TSqlDelayedDurability _: ((@`_.Keyword` :" followed by the child pattern and
        /// then three closing parentheses. This balances the three opening parentheses written
        /// before it.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("TSqlDelayedDurability _");
            builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.Keyword` :");
            this.KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }
    
    /// <summary>
    /// Matches a TSqlDirectoryNameOption node whose DirectoryName is itself a compound node checked
    /// by the single child matcher. Every other node type fails.
    /// </summary>
    public class TSqlDirectoryNameOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        /// <summary>
        /// Child matcher for the DirectoryName property, fixed at construction. All three paths
        /// delegate to it, so it alone decides which directory-name nodes are accepted.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher DirectoryNamePropMatcher;
        
        public TSqlDirectoryNameOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher DirectoryNamePropMatcher)
        {
            this.DirectoryNamePropMatcher = DirectoryNamePropMatcher;
        }
        
        /// <summary>
        /// The type test comes first, so the child matcher only ever receives the DirectoryName of
        /// a node of the right type.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is TSqlDirectoryNameOption))
            {
                TSqlDirectoryNameOption compoundTyped = ((TSqlDirectoryNameOption)(compound));
                // Starts from an empty successful result, so combining it with the child's result
                // keeps only what the child contributes.
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tmpMtchRes;
                tmpMtchRes = this.DirectoryNamePropMatcher.MatchCompound(compoundTyped.DirectoryName);
                // On failure the child's own result is returned instead of MatchResult.Fail, which
                // lets the caller see the failing result the child produced.
                if ((tmpMtchRes.Success == false))
                {
                    return tmpMtchRes;
                }
                // Combine merges the child's result into the running result. With one property,
                // the final value is the empty success merged with that child result.
                res = res.Combine(tmpMtchRes);
            }
            else
            {
                // A node of any other type fails at once without consulting the child matcher.
                res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return res;
        }
        
        /// <summary>
        /// Same shape as Match, but it yields every alternative binding state instead of one
        /// result. A node of the wrong type yields an empty sequence, not a failure value.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult subCurrBs = currBs;
            if ((compound is TSqlDirectoryNameOption))
            {
                TSqlDirectoryNameOption compoundTyped = ((TSqlDirectoryNameOption)(compound));
                foreach (var selMatch in this.DirectoryNamePropMatcher.MultiMatchCompound(compoundTyped.DirectoryName, subCurrBs, ctxt))
                {
                    // subCurrBs is reassigned after the child sequence has been obtained, so the
                    // reassignment does not change which sequence the loop is walking.
                    subCurrBs = selMatch;
                    yield return subCurrBs;
                }
            }
        }
        
        /// <summary>
        /// For a child pattern P the output is "(TSqlDirectoryNameOption _: ((@`_.DirectoryName`
        /// :P)))". The backquoted name refers to the property being constrained.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("TSqlDirectoryNameOption _");
            builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.DirectoryName` :");
            this.DirectoryNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }
    
    /// <summary>
    /// Same structure as the directory-name matcher, except that OnOff is checked as an atom
    /// through MatchAtom and MultiMatchAtom rather than as a compound node.
    /// </summary>
    public class TSqlFederatedServiceMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        private Zenletia.Common.Tools.Matching.IMatcher OnOffPropMatcher;
        
        public TSqlFederatedServiceMatcher(Zenletia.Common.Tools.Matching.IMatcher OnOffPropMatcher)
        {
            this.OnOffPropMatcher = OnOffPropMatcher;
        }
        
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is TSqlFederatedService))
            {
                TSqlFederatedService compoundTyped = ((TSqlFederatedService)(compound));
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tmpMtchRes;
                // The atom path is used because OnOff is passed as a plain value rather than as an
                // ICompound.
                tmpMtchRes = this.OnOffPropMatcher.MatchAtom(compoundTyped.OnOff);
                if ((tmpMtchRes.Success == false))
                {
                    return tmpMtchRes;
                }
                res = res.Combine(tmpMtchRes);
            }
            else
            {
                res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return res;
        }
        
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult subCurrBs = currBs;
            if ((compound is TSqlFederatedService))
            {
                TSqlFederatedService compoundTyped = ((TSqlFederatedService)(compound));
                // Each alternative the atom matcher yields for OnOff becomes one complete result,
                // since this node has no other property to check.
                foreach (var selMatch in this.OnOffPropMatcher.MultiMatchAtom(compoundTyped.OnOff, subCurrBs, ctxt))
                {
                    subCurrBs = selMatch;
                    yield return subCurrBs;
                }
            }
        }
        
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("TSqlFederatedService _");
            builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.OnOff` :");
            this.OnOffPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }
    
    /// <summary>
    /// Accepts a TSqlFileStreamOption node whose OptionValue compound passes the single child
    /// matcher, using the same fail-fast rule as the other single-property matchers.
    /// </summary>
    public class TSqlFileStreamOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        private Zenletia.Common.Tools.Matching.IMatcher OptionValuePropMatcher;
        
        public TSqlFileStreamOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher OptionValuePropMatcher)
        {
            this.OptionValuePropMatcher = OptionValuePropMatcher;
        }
        
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is TSqlFileStreamOption))
            {
                TSqlFileStreamOption compoundTyped = ((TSqlFileStreamOption)(compound));
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tmpMtchRes;
                // If the child matcher fails, that failing result is returned unchanged, and the
                // type-specific success built just above is discarded.
                tmpMtchRes = this.OptionValuePropMatcher.MatchCompound(compoundTyped.OptionValue);
                if ((tmpMtchRes.Success == false))
                {
                    return tmpMtchRes;
                }
                res = res.Combine(tmpMtchRes);
            }
            else
            {
                res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return res;
        }
        
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult subCurrBs = currBs;
            if ((compound is TSqlFileStreamOption))
            {
                TSqlFileStreamOption compoundTyped = ((TSqlFileStreamOption)(compound));
                foreach (var selMatch in this.OptionValuePropMatcher.MultiMatchCompound(compoundTyped.OptionValue, subCurrBs, ctxt))
                {
                    subCurrBs = selMatch;
                    yield return subCurrBs;
                }
            }
        }
        
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("TSqlFileStreamOption _");
            builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.OptionValue` :");
            this.OptionValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }
    
    /// <summary>
    /// Checks TSqlIncrementalOnOff nodes by passing their OnOff atom to the child matcher. Match
    /// and MultiMatchCompound treat the property the same way, so both paths accept the same nodes.
    /// </summary>
    public class TSqlIncrementalOnOffMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        private Zenletia.Common.Tools.Matching.IMatcher OnOffPropMatcher;
        
        public TSqlIncrementalOnOffMatcher(Zenletia.Common.Tools.Matching.IMatcher OnOffPropMatcher)
        {
            this.OnOffPropMatcher = OnOffPropMatcher;
        }
        
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is TSqlIncrementalOnOff))
            {
                TSqlIncrementalOnOff compoundTyped = ((TSqlIncrementalOnOff)(compound));
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tmpMtchRes;
                tmpMtchRes = this.OnOffPropMatcher.MatchAtom(compoundTyped.OnOff);
                if ((tmpMtchRes.Success == false))
                {
                    return tmpMtchRes;
                }
                res = res.Combine(tmpMtchRes);
            }
            else
            {
                res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return res;
        }
        
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult subCurrBs = currBs;
            if ((compound is TSqlIncrementalOnOff))
            {
                TSqlIncrementalOnOff compoundTyped = ((TSqlIncrementalOnOff)(compound));
                foreach (var selMatch in this.OnOffPropMatcher.MultiMatchAtom(compoundTyped.OnOff, subCurrBs, ctxt))
                {
                    subCurrBs = selMatch;
                    yield return subCurrBs;
                }
            }
        }
        
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("TSqlIncrementalOnOff _");
            builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.OnOff` :");
            this.OnOffPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }
    
    /// <summary>
    /// Matches a two-property node. Keyword is checked before NumberValue in every path, and both
    /// properties are compounds.
    /// </summary>
    public class TSqlKeywordEqualNumberMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
        
        private Zenletia.Common.Tools.Matching.IMatcher NumberValuePropMatcher;
        
        /// <summary>
        /// The arguments are stored in order: the first matcher constrains Keyword and the second
        /// constrains NumberValue.
        /// </summary>
        public TSqlKeywordEqualNumberMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NumberValuePropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
            this.NumberValuePropMatcher = NumberValuePropMatcher;
        }
        
        /// <summary>
        /// Both properties must succeed. A failing Keyword returns before NumberValue is examined,
        /// so only the first failure is reported.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is TSqlKeywordEqualNumber))
            {
                TSqlKeywordEqualNumber compoundTyped = ((TSqlKeywordEqualNumber)(compound));
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tmpMtchRes;
                tmpMtchRes = this.KeywordPropMatcher.MatchCompound(compoundTyped.Keyword);
                if ((tmpMtchRes.Success == false))
                {
                    return tmpMtchRes;
                }
                res = res.Combine(tmpMtchRes);
                // Reached only when Keyword has matched. The NumberValue result is then merged on
                // top of the Keyword result, so the final result carries what both child matchers
                // contributed.
                tmpMtchRes = this.NumberValuePropMatcher.MatchCompound(compoundTyped.NumberValue);
                if ((tmpMtchRes.Success == false))
                {
                    return tmpMtchRes;
                }
                res = res.Combine(tmpMtchRes);
            }
            else
            {
                res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return res;
        }
        
        /// <summary>
        /// Produces the cross product of alternatives. Each Keyword alternative seeds a fresh
        /// NumberValue search. For example, 2 Keyword alternatives with 3 NumberValue alternatives
        /// each yield 6 results, in Keyword-major order.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult subCurrBs = currBs;
            if ((compound is TSqlKeywordEqualNumber))
            {
                TSqlKeywordEqualNumber compoundTyped = ((TSqlKeywordEqualNumber)(compound));
                foreach (var selMatch in this.KeywordPropMatcher.MultiMatchCompound(compoundTyped.Keyword, subCurrBs, ctxt))
                {
                    // Resetting subCurrBs to the Keyword alternative here discards the state left
                    // by the previous inner loop, so no NumberValue binding leaks into the next
                    // Keyword alternative.
                    subCurrBs = selMatch;
                    // The inner sequence is obtained from the state that includes this Keyword
                    // alternative, so NumberValue matching can depend on bindings made while
                    // matching Keyword.
                    foreach (var numberValueMatch in this.NumberValuePropMatcher.MultiMatchCompound(compoundTyped.NumberValue, subCurrBs, ctxt))
                    {
                        subCurrBs = numberValueMatch;
                        yield return subCurrBs;
                    }
                }
            }
        }
        
        /// <summary>
        /// With child patterns K and N the output is "(TSqlKeywordEqualNumber _: ((@`_.Keyword`
        /// :K)&amp;(@`_.NumberValue` :N)))". The &amp; joins the two property constraints.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("TSqlKeywordEqualNumber _");
            builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.Keyword` :");
            this.KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append('&');
            builder.Append('(');
            builder.Append("@`_.NumberValue` :");
            this.NumberValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }
    
    /// <summary>
    /// Matches on node type alone. The node has no property checked here, so any TSqlModeCopyOnly
    /// node succeeds.
    /// </summary>
    public class TSqlModeCopyOnlyMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        /// <summary>
        /// Takes no child matchers because there is nothing below the type test to constrain.
        /// </summary>
        public TSqlModeCopyOnlyMatcher()
        {
        }
        
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is TSqlModeCopyOnly))
            {
                TSqlModeCopyOnly compoundTyped = ((TSqlModeCopyOnly)(compound));
                // Success carries no bindings, since no child matcher contributes anything.
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
                res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return res;
        }
        
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult subCurrBs = currBs;
            if ((compound is TSqlModeCopyOnly))
            {
                TSqlModeCopyOnly compoundTyped = ((TSqlModeCopyOnly)(compound));
                // Yields the incoming state exactly once when the type matches, so callers see one
                // alternative with no added bindings. Any other node type yields an empty
                // sequence.
                yield return subCurrBs;
            }
        }
        
        /// <summary>
        /// Writes only "(TSqlModeCopyOnly _)" because there are no property constraints to embed.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("TSqlModeCopyOnly _");
            builder.Append(')');
        }
    }
    
    /// <summary>
    /// Checks TSqlNonTransactedAccess nodes by passing the Keyword atom to the child matcher. This
    /// is the same single-atom pattern used for OnOff above.
    /// </summary>
    public class TSqlNonTransactedAccessMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
        
        public TSqlNonTransactedAccessMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
        }
        
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is TSqlNonTransactedAccess))
            {
                TSqlNonTransactedAccess compoundTyped = ((TSqlNonTransactedAccess)(compound));
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tmpMtchRes;
                tmpMtchRes = this.KeywordPropMatcher.MatchAtom(compoundTyped.Keyword);
                if ((tmpMtchRes.Success == false))
                {
                    return tmpMtchRes;
                }
                res = res.Combine(tmpMtchRes);
            }
            else
            {
                res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return res;
        }
        
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult subCurrBs = currBs;
            if ((compound is TSqlNonTransactedAccess))
            {
                TSqlNonTransactedAccess compoundTyped = ((TSqlNonTransactedAccess)(compound));
                // Alternatives come from MultiMatchAtom, because Keyword is passed here as an atom
                // rather than a compound.
                foreach (var selMatch in this.KeywordPropMatcher.MultiMatchAtom(compoundTyped.Keyword, subCurrBs, ctxt))
                {
                    subCurrBs = selMatch;
                    yield return subCurrBs;
                }
            }
        }
        
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("TSqlNonTransactedAccess _");
            builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.Keyword` :");
            this.KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }
    
    /// <summary>
    /// Accepts a TSqlParameterizationOption node when its Keyword atom satisfies the child matcher,
    /// with an early return of the child's result on failure.
    /// </summary>
    public class TSqlParameterizationOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
        
        public TSqlParameterizationOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
        }
        
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is TSqlParameterizationOption))
            {
                TSqlParameterizationOption compoundTyped = ((TSqlParameterizationOption)(compound));
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tmpMtchRes;
                tmpMtchRes = this.KeywordPropMatcher.MatchAtom(compoundTyped.Keyword);
                if ((tmpMtchRes.Success == false))
                {
                    return tmpMtchRes;
                }
                res = res.Combine(tmpMtchRes);
            }
            else
            {
                res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return res;
        }
        
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult subCurrBs = currBs;
            if ((compound is TSqlParameterizationOption))
            {
                TSqlParameterizationOption compoundTyped = ((TSqlParameterizationOption)(compound));
                foreach (var selMatch in this.KeywordPropMatcher.MultiMatchAtom(compoundTyped.Keyword, subCurrBs, ctxt))
                {
                    subCurrBs = selMatch;
                    yield return subCurrBs;
                }
            }
        }
        
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("TSqlParameterizationOption _");
            builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.Keyword` :");
            this.KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }
    
    /// <summary>
    /// Checks TSqlPersistentVersion nodes by running the child matcher on the FileGroupName
    /// compound.
    /// </summary>
    public class TSqlPersistentVersionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        private Zenletia.Common.Tools.Matching.IMatcher FileGroupNamePropMatcher;
        
        public TSqlPersistentVersionMatcher(Zenletia.Common.Tools.Matching.IMatcher FileGroupNamePropMatcher)
        {
            this.FileGroupNamePropMatcher = FileGroupNamePropMatcher;
        }
        
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is TSqlPersistentVersion))
            {
                TSqlPersistentVersion compoundTyped = ((TSqlPersistentVersion)(compound));
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tmpMtchRes;
                tmpMtchRes = this.FileGroupNamePropMatcher.MatchCompound(compoundTyped.FileGroupName);
                if ((tmpMtchRes.Success == false))
                {
                    return tmpMtchRes;
                }
                res = res.Combine(tmpMtchRes);
            }
            else
            {
                res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return res;
        }
        
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult subCurrBs = currBs;
            if ((compound is TSqlPersistentVersion))
            {
                TSqlPersistentVersion compoundTyped = ((TSqlPersistentVersion)(compound));
                // Each FileGroupName alternative is yielded directly, because this node type has
                // no further property to combine.
                foreach (var selMatch in this.FileGroupNamePropMatcher.MultiMatchCompound(compoundTyped.FileGroupName, subCurrBs, ctxt))
                {
                    subCurrBs = selMatch;
                    yield return subCurrBs;
                }
            }
        }
        
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("TSqlPersistentVersion _");
            builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.FileGroupName` :");
            this.FileGroupNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }
    
    /// <summary>
    /// Matches a node whose List property is a sequence of option-list nodes, delegated as a whole
    /// to a sequence matcher instead of being checked element by element here.
    /// </summary>
    public class TSqlQueryCapturePolicyMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        /// <summary>
        /// The sequence matcher is typed to TSqlQueryCapturePolicyOptionList, so its element checks
        /// work on option-list nodes.
        /// </summary>
        private Zenletia.Common.Tools.Matching.ISeqMatcher<TSqlQueryCapturePolicyOptionList> ListPropMatcher;
        
        public TSqlQueryCapturePolicyMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<TSqlQueryCapturePolicyOptionList> ListPropMatcher)
        {
            this.ListPropMatcher = ListPropMatcher;
        }
        
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is TSqlQueryCapturePolicy))
            {
                TSqlQueryCapturePolicy compoundTyped = ((TSqlQueryCapturePolicy)(compound));
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tmpMtchRes;
                // Passes 0 as the leading argument, as MultiMatch does below, so both paths hand
                // the list to the sequence matcher the same way.
                tmpMtchRes = this.ListPropMatcher.Match(0, compoundTyped.List);
                if ((tmpMtchRes.Success == false))
                {
                    return tmpMtchRes;
                }
                res = res.Combine(tmpMtchRes);
            }
            else
            {
                res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return res;
        }
        
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult subCurrBs = currBs;
            if ((compound is TSqlQueryCapturePolicy))
            {
                TSqlQueryCapturePolicy compoundTyped = ((TSqlQueryCapturePolicy)(compound));
                // Every way the sequence matcher can match the list becomes one yielded result
                // built on currBs.
                foreach (var selMatch in this.ListPropMatcher.MultiMatch(0, compoundTyped.List, subCurrBs, ctxt))
                {
                    subCurrBs = selMatch;
                    yield return subCurrBs;
                }
            }
        }
        
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("TSqlQueryCapturePolicy _");
            builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.List` :");
            // The sequence matcher writes its own pattern for the list, and it is embedded after
            // "@`_.List` :".
            this.ListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }
    
    /// <summary>
    /// Matches an option-list node in which KeywordEqualNumber is a required compound and DaysHours
    /// is a nullable atom. The OptionMatcher decides whether a value is expected at all.
    /// </summary>
    public class TSqlQueryCapturePolicyOptionListMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        private Zenletia.Common.Tools.Matching.IMatcher KeywordEqualNumberPropMatcher;
        
        /// <summary>
        /// OptionMatcher pairs a Specified flag with an inner Matcher. Specified says whether the
        /// pattern expects DaysHours to be present, and Matcher checks the value when it is.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher DaysHoursPropMatcher;
        
        public TSqlQueryCapturePolicyOptionListMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordEqualNumberPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DaysHoursPropMatcher)
        {
            this.KeywordEqualNumberPropMatcher = KeywordEqualNumberPropMatcher;
            this.DaysHoursPropMatcher = DaysHoursPropMatcher;
        }
        
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is TSqlQueryCapturePolicyOptionList))
            {
                TSqlQueryCapturePolicyOptionList compoundTyped = ((TSqlQueryCapturePolicyOptionList)(compound));
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult tmpMtchRes;
                tmpMtchRes = this.KeywordEqualNumberPropMatcher.MatchCompound(compoundTyped.KeywordEqualNumber);
                if ((tmpMtchRes.Success == false))
                {
                    return tmpMtchRes;
                }
                res = res.Combine(tmpMtchRes);
                // Four cases follow. If the value is present and expected, the inner matcher
                // decides. If it is absent and not expected, the check succeeds. In either
                // mismatched case it fails; for example, a pattern that specifies DaysHours fails
                // on a node without one.
                if (((compoundTyped.DaysHours.HasValue
                            && this.DaysHoursPropMatcher.Specified)))
                {
                    // .Value is read only after HasValue has been checked in the same condition.
                    tmpMtchRes = this.DaysHoursPropMatcher.Matcher.MatchAtom(compoundTyped.DaysHours.Value);
                }
                else if (((compoundTyped.DaysHours.HasValue == false)
                            && (this.DaysHoursPropMatcher.Specified == false)))
                {
                    // Absence that agrees with the pattern counts as a successful match with no
                    // bindings.
                    tmpMtchRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    tmpMtchRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                // A single check covers all three branches, so a failure from the inner matcher
                // and a presence mismatch both return here.
                if ((tmpMtchRes.Success == false))
                {
                    return tmpMtchRes;
                }
                res = res.Combine(tmpMtchRes);
            }
            else
            {
                res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return res;
        }
        
        /// <summary>
        /// Alternatives for KeywordEqualNumber are expanded first, and each one is then extended by
        /// the alternatives for DaysHours.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult subCurrBs = currBs;
            if ((compound is TSqlQueryCapturePolicyOptionList))
            {
                TSqlQueryCapturePolicyOptionList compoundTyped = ((TSqlQueryCapturePolicyOptionList)(compound));
                foreach (var selMatch in this.KeywordEqualNumberPropMatcher.MultiMatchCompound(compoundTyped.KeywordEqualNumber, subCurrBs, ctxt))
                {
                    subCurrBs = selMatch;
                    // Holds the DaysHours alternatives for the current KeywordEqualNumber state.
                    // It is chosen by the same four-case rule that Match uses.
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resulTsqlDays;
                    if (((compoundTyped.DaysHours.HasValue
                                && this.DaysHoursPropMatcher.Specified)))
                    {
                        resulTsqlDays = this.DaysHoursPropMatcher.Matcher.MultiMatchAtom(compoundTyped.DaysHours.Value, subCurrBs, ctxt);
                    }
                    else if (((compoundTyped.DaysHours.HasValue == false)
                                && (this.DaysHoursPropMatcher.Specified == false)))
                    {
                        // When the value is absent and not expected, the current state is wrapped
                        // as the only alternative, so the inner loop yields it once unchanged.
                        resulTsqlDays = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(subCurrBs);
                    }
                    else
                    {
                        // The presence mismatch does not depend on the KeywordEqualNumber
                        // alternative, so no later alternative could succeed. Breaking out of the
                        // outer loop ends the whole enumeration with nothing yielded.
                        break;
                    }
                    // Each DaysHours alternative completes one result layered on the current
                    // KeywordEqualNumber state.
                    foreach (var daysHoursMatch in resulTsqlDays)
                    {
                        subCurrBs = daysHoursMatch;
                        yield return subCurrBs;
                    }
                }
            }
        }
        
        /// <summary>
        /// With child patterns K and D the output is "(TSqlQueryCapturePolicyOptionList _:
        /// ((@`_.KeywordEqualNumber` :K)&amp;(@`_.DaysHours` :D)))". The OptionMatcher writes D
        /// itself.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("TSqlQueryCapturePolicyOptionList _");
            builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.KeywordEqualNumber` :");
            this.KeywordEqualNumberPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append('&');
            builder.Append('(');
            builder.Append("@`_.DaysHours` :");
            this.DaysHoursPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }
    
    public partial class TSqlQueryStoreClearMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        
        /// <summary>
        /// Optional-property matcher for the All value: its Specified flag and inner Matcher decide
        /// whether All must be present and how it is checked.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher AllPropMatcher;
        
        /// <summary>
        /// Stores the OptionMatcher for the All property as it is given.
        /// </summary>
        public TSqlQueryStoreClearMatcher(Zenletia.Common.Tools.Matching.OptionMatcher AllPropMatcher)
        {
            this.AllPropMatcher = AllPropMatcher;
        }
    }
    #endregion
}

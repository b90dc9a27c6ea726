/*
 * Matches a Db2CompressClause node on its required YesNo atom and then its optional StaticAdaptive
 * atom. Match tests both once and stops at the first failure. MultiMatchCompound nests one loop
 * per property, so every binding set produced by YesNo is tried against StaticAdaptive. The
 * optional property passes only if the node value and the pattern agree on presence, which is read
 * through the option matcher's Specified flag.
 */
namespace Miberia.DB2.Sql.Ast.AMG;

using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

#nullable enable

public abstract partial class MatcherProcessor
{
    public class Db2CompressClauseMatcher 
        : BaseTypeMatcher
    {
        private IMatcher YesNoPropMatcher;
        /// <summary>
        /// Option wrapper for StaticAdaptive: Specified tells whether the pattern expects a value,
        /// and Matcher is the pattern used when it does.
        /// </summary>
        private OptionMatcher StaticAdaptivePropMatcher;
        
        public Db2CompressClauseMatcher(IMatcher YesNoPropMatcher, OptionMatcher StaticAdaptivePropMatcher)
        {
            this.YesNoPropMatcher = YesNoPropMatcher;
            this.StaticAdaptivePropMatcher = StaticAdaptivePropMatcher;
        }
        
        /// <summary>
        /// Folds each property's result into one that starts as success. The first failed property
        /// result is returned unchanged, and a node of another type gives MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is Db2CompressClause c)
            {
                result = new MatchResult(true);

                IMatchResult matchResult;
                
                matchResult = YesNoPropMatcher.MatchAtom(c.YesNo);
                if (!matchResult.Success) return matchResult;
                result = result.Combine(matchResult);
                // Four cases: value present and pattern specified, the inner match decides; both
                // absent, success; present but unspecified, or absent but specified, Fail, which
                // the next check returns.
                if (c.StaticAdaptive.HasValue
                    && StaticAdaptivePropMatcher.Specified)
                    matchResult = StaticAdaptivePropMatcher.Matcher.MatchAtom(c.StaticAdaptive.Value);
                else if (!c.StaticAdaptive.HasValue
                    && !StaticAdaptivePropMatcher.Specified)
                    matchResult = new MatchResult(true);
                else
                    matchResult = MatchResult.Fail;
                if (!matchResult.Success) return matchResult;
                result = result.Combine(matchResult);
            }
            else  result = MatchResult.Fail;
            
            return result;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult result = currBs; 
            
            if (compound is Db2CompressClause c)
            {
                IEnumerable<IMatchResult> e0s;
                
                    // YesNo is required on the node, so its matcher is called without a presence
                    // test.
                    e0s =
                        YesNoPropMatcher.MultiMatchAtom(
                            c.YesNo, result, ctxt);
                foreach (var e0 in e0s)
                {
                    result = e0;
                    IEnumerable<IMatchResult> e1s;
                    // The mismatch branch breaks out of the YesNo loop. The test is the same for
                    // every e0, so no result is yielded.
                    if (c.StaticAdaptive.HasValue
                        && StaticAdaptivePropMatcher.Specified)
                        e1s = StaticAdaptivePropMatcher.Matcher.MultiMatchAtom(c.StaticAdaptive.Value, result, ctxt);
                    else if (!c.StaticAdaptive.HasValue
                             && !StaticAdaptivePropMatcher.Specified)
                        e1s = MatchResult.SingleElementSequence(result);
                    else
                        break;
                    foreach (var e1 in e1s)
                    {
                        result = e1;
                        yield return result;
                    }
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Output shape: (Db2CompressClause _: ((@`_.YesNo` :P1)&(@`_.StaticAdaptive` :P2))),
            // with each P written by the property's matcher.
            builder.Append( "(" );
            {
                builder.Append( "Db2CompressClause _" );
                builder.Append( ": (" );
                builder.Append( "(" );
                {
                    builder.Append( "@`_.YesNo` :" );
    				YesNoPropMatcher.GenerateMatchinePattern(builder);
    			}
                builder.Append( ")" );
                builder.Append( "&" );
                builder.Append( "(" );
                {
                    builder.Append( "@`_.StaticAdaptive` :" );
    				StaticAdaptivePropMatcher.GenerateMatchinePattern(builder);
    			}
                builder.Append( ")" );
                builder.Append( ")" );
            }
            builder.Append( ")" );
        }
    }
}

/*
 * Matches a Db2CreateTableOptionsElement on three properties in fixed order: the optional Add
 * atom, then the TableOptionName and StringConstant child nodes. Match checks each property once
 * and returns the first failed result. MultiMatchCompound nests one loop per property, passing
 * each level's bindings into the next, and yields one result per full combination. Add passes only
 * when node and pattern agree on whether it is present.
 */
namespace Miberia.DB2.Sql.Ast.AMG;

using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

#nullable enable

public abstract partial class MatcherProcessor
{
    public class Db2CreateTableOptionsElementMatcher 
        : BaseTypeMatcher
    {
        /// <summary>
        /// Option wrapper for Add: Specified tells whether the pattern expects a value, and Matcher
        /// is used when it does.
        /// </summary>
        private OptionMatcher AddPropMatcher;
        /// <summary>
        /// TableOptionName and StringConstant are matched as compound nodes through MatchCompound,
        /// not as atoms.
        /// </summary>
        private IMatcher TableOptionNamePropMatcher;
        private IMatcher StringConstantPropMatcher;
        
        public Db2CreateTableOptionsElementMatcher(OptionMatcher AddPropMatcher, IMatcher TableOptionNamePropMatcher, IMatcher StringConstantPropMatcher)
        {
            this.AddPropMatcher = AddPropMatcher;
            this.TableOptionNamePropMatcher = TableOptionNamePropMatcher;
            this.StringConstantPropMatcher = StringConstantPropMatcher;
        }
        
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is Db2CreateTableOptionsElement c)
            {
                result = new MatchResult(true);

                IMatchResult matchResult;
                // Example: a node with Add set against an unspecified pattern falls to the last
                // branch, so Match returns Fail before either child node is examined.
                if (c.Add.HasValue
                    && AddPropMatcher.Specified)
                    matchResult = AddPropMatcher.Matcher.MatchAtom(c.Add.Value);
                else if (!c.Add.HasValue
                    && !AddPropMatcher.Specified)
                    matchResult = new MatchResult(true);
                else
                    matchResult = MatchResult.Fail;
                if (!matchResult.Success) return matchResult;
                result = result.Combine(matchResult);
                // The child nodes are checked only after Add has passed, and each failure stops
                // the match there.
                matchResult = TableOptionNamePropMatcher.MatchCompound(c.TableOptionName);
                if (!matchResult.Success) return matchResult;
                result = result.Combine(matchResult);
                matchResult = StringConstantPropMatcher.MatchCompound(c.StringConstant);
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
            
            if (compound is Db2CreateTableOptionsElement c)
            {
                IEnumerable<IMatchResult> e0s;
                // A mismatch on Add ends the iterator with no results. When both sides are absent,
                // the current bindings pass on unchanged as a one-item sequence.
                if (c.Add.HasValue
                    && AddPropMatcher.Specified)
                    e0s = AddPropMatcher.Matcher.MultiMatchAtom(c.Add.Value, result, ctxt);
                else if (!c.Add.HasValue
                         && !AddPropMatcher.Specified)
                    e0s = MatchResult.SingleElementSequence(result);
                else
                    yield break; // fail

                foreach (var e0 in e0s)
                {
                    result = e0;
                    
                    // Called once per Add result, so alternatives multiply. If Add gives 2 binding
                    // sets and TableOptionName gives 3 for each, StringConstant is tried 6 times.
                    var e1s =
                        TableOptionNamePropMatcher.MultiMatchCompound(
                            c.TableOptionName, result, ctxt);
                    foreach (var e1 in e1s)
                    {
                        result = e1;
                        
                        var e2s =
                            StringConstantPropMatcher.MultiMatchCompound(
                                c.StringConstant, result, ctxt);
                        foreach (var e2 in e2s)
                        {
                            result = e2;
                            
                            yield return result;
                        }
                    }
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Output shape: (Db2CreateTableOptionsElement _: ((@`_.Add` :P1)&(@`_.TableOptionName`
            // :P2)&(@`_.StringConstant` :P3))).
            builder.Append( "(" );
            {
                builder.Append( "Db2CreateTableOptionsElement _" );
                builder.Append( ": (" );
                builder.Append( "(" );
                {
                    builder.Append( "@`_.Add` :" );
    				AddPropMatcher.GenerateMatchinePattern(builder);
    			}
                builder.Append( ")" );
                builder.Append( "&" );
                builder.Append( "(" );
                {
                    builder.Append( "@`_.TableOptionName` :" );
    				TableOptionNamePropMatcher.GenerateMatchinePattern(builder);
    			}
                builder.Append( ")" );
                builder.Append( "&" );
                builder.Append( "(" );
                {
                    builder.Append( "@`_.StringConstant` :" );
    				StringConstantPropMatcher.GenerateMatchinePattern(builder);
    			}
                builder.Append( ")" );
                builder.Append( ")" );
            }
            builder.Append( ")" );
        }
    }
}

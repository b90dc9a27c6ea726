/*
 * Matches a Db2CurrentSpecialRegister node on its one CurrentSpecialRegisterValue atom and writes
 * the pattern text that describes the match. Match makes a single check, while MultiMatchCompound
 * yields a lazy series of extended binding sets.
 */
namespace Miberia.DB2.Sql.Ast.AMG;

using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

#nullable enable

public abstract partial class MatcherProcessor
{
    public class Db2CurrentSpecialRegisterMatcher 
        : BaseTypeMatcher
    {
        /// <summary>
        /// Atom matcher for the register value, set by the constructor.
        /// </summary>
        private IMatcher CurrentSpecialRegisterValuePropMatcher;
        
        public Db2CurrentSpecialRegisterMatcher(IMatcher CurrentSpecialRegisterValuePropMatcher)
        {
            this.CurrentSpecialRegisterValuePropMatcher = CurrentSpecialRegisterValuePropMatcher;
        }
        
        /// <summary>
        /// Folds the value's match into an initial success. A failed value match is returned
        /// unchanged, and any other node type gives MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is Db2CurrentSpecialRegister c)
            {
                result = new MatchResult(true);

                IMatchResult matchResult;
                
                matchResult = CurrentSpecialRegisterValuePropMatcher.MatchAtom(c.CurrentSpecialRegisterValue);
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
            
            if (compound is Db2CurrentSpecialRegister c)
            {
                // One yield per way the value matcher extends the incoming bindings. The node-type
                // test runs only when enumeration starts, and a wrong type yields nothing.
                var e0s =
                    CurrentSpecialRegisterValuePropMatcher.MultiMatchAtom(
                        c.CurrentSpecialRegisterValue, result, ctxt);
                    foreach (var e0 in e0s)
                    {
                        result = e0;
                        yield return result;
                    }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Output shape: (Db2CurrentSpecialRegister _: ((@`_.CurrentSpecialRegisterValue`
            // :P))), where P is written by the value matcher.
            builder.Append( "(" );
            {
                builder.Append( "Db2CurrentSpecialRegister _" );
                builder.Append( ": (" );
                builder.Append( "(" );
                {
                    builder.Append( "@`_.CurrentSpecialRegisterValue` :" );
    				CurrentSpecialRegisterValuePropMatcher.GenerateMatchinePattern(builder);
    			}
                builder.Append( ")" );
                builder.Append( ")" );
            }
            builder.Append( ")" );
        }
    }
}

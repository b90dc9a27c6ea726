/*
 * Matches a Db2DateTimeSpecialRegister node on its DefaultDateTimeValue atom and writes the
 * pattern text for it. Match checks it once, while MultiMatchCompound yields a lazy series of
 * extended binding sets.
 */
namespace Miberia.DB2.Sql.Ast.AMG;

using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

#nullable enable

public abstract partial class MatcherProcessor
{
    public class Db2DateTimeSpecialRegisterMatcher 
        : BaseTypeMatcher
    {
        /// <summary>
        /// Atom matcher for DefaultDateTimeValue, set by the constructor.
        /// </summary>
        private IMatcher DefaultDateTimeValuePropMatcher;
        
        public Db2DateTimeSpecialRegisterMatcher(IMatcher DefaultDateTimeValuePropMatcher)
        {
            this.DefaultDateTimeValuePropMatcher = DefaultDateTimeValuePropMatcher;
        }
        
        /// <summary>
        /// Starts as success and folds in the value match. A failed value match is returned
        /// unchanged, and any other node type gives MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is Db2DateTimeSpecialRegister c)
            {
                result = new MatchResult(true);

                IMatchResult matchResult;
                
                matchResult = DefaultDateTimeValuePropMatcher.MatchAtom(c.DefaultDateTimeValue);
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
            
            if (compound is Db2DateTimeSpecialRegister c)
            {
                // One result per way the value matcher extends the incoming bindings. Nothing runs
                // until enumeration, and a node of another type yields nothing.
                var e0s =
                    DefaultDateTimeValuePropMatcher.MultiMatchAtom(
                        c.DefaultDateTimeValue, result, ctxt);
                    foreach (var e0 in e0s)
                    {
                        result = e0;
                        yield return result;
                    }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Output shape: (Db2DateTimeSpecialRegister _: ((@`_.DefaultDateTimeValue` :P))), with
            // P written by the value matcher.
            builder.Append( "(" );
            {
                builder.Append( "Db2DateTimeSpecialRegister _" );
                builder.Append( ": (" );
                builder.Append( "(" );
                {
                    builder.Append( "@`_.DefaultDateTimeValue` :" );
    				DefaultDateTimeValuePropMatcher.GenerateMatchinePattern(builder);
    			}
                builder.Append( ")" );
                builder.Append( ")" );
            }
            builder.Append( ")" );
        }
    }
}

/*
 * Matches a Db2CcsidAsciiUnicode node by its single Keyword atom and writes the pattern text for
 * it. Match checks it once, while MultiMatchCompound yields a lazy series of binding sets.
 */
namespace Miberia.DB2.Sql.Ast.AMG;

using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

#nullable enable

public abstract partial class MatcherProcessor
{
    public class Db2CcsidAsciiUnicodeMatcher 
        : BaseTypeMatcher
    {
        /// <summary>
        /// Pattern for the Keyword atom, set by the constructor and used by all three methods.
        /// </summary>
        private IMatcher KeywordPropMatcher;
        
        public Db2CcsidAsciiUnicodeMatcher(IMatcher KeywordPropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
        }
        
        /// <summary>
        /// Starts from a successful result and folds in the Keyword match. A failed Keyword match
        /// is returned as it is, and any other node type gives MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is Db2CcsidAsciiUnicode c)
            {
                result = new MatchResult(true);

                IMatchResult matchResult;
                
                matchResult = KeywordPropMatcher.MatchAtom(c.Keyword);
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
            
            if (compound is Db2CcsidAsciiUnicode c)
            {
                // Yields one result per way the Keyword matcher extends the incoming bindings. A
                // node of another type yields nothing.
                var e0s =
                    KeywordPropMatcher.MultiMatchAtom(
                        c.Keyword, result, ctxt);
                    foreach (var e0 in e0s)
                    {
                        result = e0;
                        yield return result;
                    }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Output shape: (Db2CcsidAsciiUnicode _: ((@`_.Keyword` :P))), where P comes from the
            // Keyword matcher.
            builder.Append( "(" );
            {
                builder.Append( "Db2CcsidAsciiUnicode _" );
                builder.Append( ": (" );
                builder.Append( "(" );
                {
                    builder.Append( "@`_.Keyword` :" );
    				KeywordPropMatcher.GenerateMatchinePattern(builder);
    			}
                builder.Append( ")" );
                builder.Append( ")" );
            }
            builder.Append( ")" );
        }
    }
}

/*
 * Matches SqlSignalSet nodes by passing their Items sequence to a single sequence matcher typed
 * over SqlSignalConditionInformationItem. Match returns that matcher's result, MultiMatchCompound
 * streams each result it finds from currBs, and GenerateMatchinePattern writes the pattern text.
 */
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SqlSignalSetMatcher
             : BaseTypeMatcher
        {
            /// <summary>
            /// The only property matcher here; the class itself adds just the type check and the
            /// pattern wrapping.
            /// </summary>
            private ISeqMatcher<SqlSignalConditionInformationItem> ItemsPropMatcher;
            
            public SqlSignalSetMatcher(ISeqMatcher<SqlSignalConditionInformationItem> ItemsPropMatcher)
            {
                this.ItemsPropMatcher = ItemsPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is SqlSignalSet)
                {
                    var comp = (SqlSignalSet)compound;
                    res = new MatchResult(true);
                    // Items goes to the sequence matcher with 0 as the first argument, and a
                    // failure is returned unchanged.
                    var lres = ItemsPropMatcher.Match(0, comp.Items);
                    if (!lres.Success) return lres;
                    res = res.Combine(lres);
                    
                }
                else
                {
                    res = MatchResult.Fail;
                }
                
                return res;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is SqlSignalSet)
                {
                    var comp = (SqlSignalSet)compound;
                    // Results are yielded one at a time as the sequence matcher finds them.
                    foreach (var lres in ItemsPropMatcher.MultiMatch(0, comp.Items, res, ctxt))
                    {
                        res = lres;
                        yield return res;
                    }
                    
                }
                else
                {
                    yield break;
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSignalSet _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Items` :");
                ItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
            
        }
    }
}

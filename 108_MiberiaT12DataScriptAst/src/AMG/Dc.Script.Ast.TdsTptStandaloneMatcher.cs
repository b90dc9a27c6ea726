using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast.AMG 
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
        /// <summary>
        /// Matches a TdsTptStandalone node by type alone; the node has no properties to test, so
        /// any instance succeeds with empty bindings.
        /// </summary>
        public class TdsTptStandaloneMatcher : BaseTypeMatcher
        {
            public TdsTptStandaloneMatcher
            (
            )
            {
            }

            /// <summary>
            ///  Default implementation for match for a compound 
            /// </summary>
            /// <param name="compound">Compound to srv on</param>
            /// <returns> Whether it matched or fail</returns>
            ///   
            public override IMatchResult Match(ICompound compound)
            {
                // Any other node type fails, so this matcher never binds anything for a
                // non-standalone node.
                if (compound is TdsTptStandalone)
                {
                    var cmp = (TdsTptStandalone)(compound);

                    IMatchResult bs = new MatchResult(true);

                    return bs;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            ///  Multi match process for compounds with no subpatterns
            /// </summary>
            /// <param name="compound">Compound to srv on</param>
            /// <param name="currBs">Current state</param>
            /// <param name="ctxt">Context</param>
            /// <returns> Bindings after the match</returns>
            ///   
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is TdsTptStandalone)
                {
                    var cmp = (TdsTptStandalone)(compound);

                    // The incoming bindings pass through unchanged, and exactly one result is
                    // yielded for a standalone node; other nodes yield nothing.
                    yield return bs;
                }
            }

            ///<inheritdoc/>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    // The pattern names only the type with a wildcard binder, because there are no
                    // properties to list.
                    builder.Append("TdsTptStandalone _");
                }
                builder.Append(")");
            }

        }
	}
}

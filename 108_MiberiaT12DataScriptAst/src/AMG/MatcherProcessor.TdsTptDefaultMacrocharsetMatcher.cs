/*
 * Matches a TdsTptDefaultMacrocharset node against a pattern whose only part is a matcher for its
 * MacroCharSet property. Match gives one result. MultiMatchCompound enumerates every binding the
 * property matcher produces from a given starting state. GenerateMatchinePattern writes the
 * pattern back as text, so all three methods must agree on the single property they check.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    
    
    /// <summary>
    /// Generated type
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        
        /// <summary>
        /// Generated type
        /// </summary>
        public class TdsTptDefaultMacrocharsetMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Matcher applied to the node's MacroCharSet; it is also asked to append its own
            /// pattern text.
            /// </summary>
            private IMatcher MacroCharSetPropMatcher;
            
            public TdsTptDefaultMacrocharsetMatcher(IMatcher MacroCharSetPropMatcher)
            {
                this.MacroCharSetPropMatcher = MacroCharSetPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                // Any other node type fails outright, before the property matcher is consulted.
                if ((compound is TdsTptDefaultMacrocharset))
                {
                    TdsTptDefaultMacrocharset t = ((TdsTptDefaultMacrocharset)(compound));
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult cm;
                    cm = this.MacroCharSetPropMatcher.MatchCompound(t.MacroCharSet);
                    if (!cm.Success)
                    {
                        // A failed property result is returned as it stands rather than combined,
                        // so no partial bindings escape.
                        return cm;
                    }
                    else
                    {
                        bs = bs.Combine(cm);
                    }
                    return bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Lazy iterator: for a node of another type it yields nothing instead of a failure
            /// result. Each result the property matcher yields from currBs is passed on unchanged.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is TdsTptDefaultMacrocharset))
                {
                    TdsTptDefaultMacrocharset t = ((TdsTptDefaultMacrocharset)(compound));
                    foreach (IMatchResult _bs in this.MacroCharSetPropMatcher.MultiMatchCompound(t.MacroCharSet, bs, ctxt))
                    {
                        bs = _bs;
                        yield return bs;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For a sub-pattern text SUB the output is (TdsTptDefaultMacrocharset _:
                // ((@`_.MacroCharSet` :SUB))).
                builder.Append("(");
                builder.Append("TdsTptDefaultMacrocharset _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MacroCharSet` :");
                this.MacroCharSetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}

/*
 * Matches a TSqlExecuteProcedureArg node, which has optional Name, Assign, Output and Comma
 * properties and a Value that is matched unconditionally, against one matcher per property. Match
 * gives a single answer: it folds each property's result into a running result and returns at the
 * first failure. MultiMatchCompound instead enumerates every combination of property matches,
 * threading the running result through nested loops. GenerateMatchinePattern renders the matchers
 * as text in the order Name, Assign, Value, Output, Comma, which is the same order both match
 * methods use.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class TSqlExecuteProcedureArgMatcher : BaseTypeMatcher
        {
            
              
              /// <summary>
              /// Option matchers wrap an optional inner matcher. Their Specified flag must agree
              /// with whether the node's property has a value, or the match fails.
              /// </summary>
              private  OptionMatcher NamePropMatcher;
              private  OptionMatcher AssignPropMatcher;
              /// <summary>
              /// Value is always passed straight to this matcher, with no presence check.
              /// </summary>
              private  IMatcher ValuePropMatcher;
              private  OptionMatcher OutputPropMatcher;
              private  OptionMatcher CommaPropMatcher;
             
            /// <summary>
            /// Stores the five matchers as given, with no validation. Each one is dereferenced
            /// during matching, so a null matcher throws once its property is reached.
            /// </summary>
            public TSqlExecuteProcedureArgMatcher(  OptionMatcher NamePropMatcher,   OptionMatcher AssignPropMatcher,   IMatcher ValuePropMatcher,   OptionMatcher OutputPropMatcher,   OptionMatcher CommaPropMatcher)
            {
            this.NamePropMatcher = NamePropMatcher;            this.AssignPropMatcher = AssignPropMatcher;            this.ValuePropMatcher = ValuePropMatcher;            this.OutputPropMatcher = OutputPropMatcher;            this.CommaPropMatcher = CommaPropMatcher;            
            }
              
              
              
              /// <summary>
              /// Returns MatchResult.Fail for any other node type. For example, if an argument has
              /// a Name but the Name option is left unspecified, the first check falls to the else
              /// branch and the method fails before any other property is examined.
              /// </summary>
              public override IMatchResult Match(ICompound compound)
              {
                if(compound is TSqlExecuteProcedureArg c)
                {
                var res = new MatchResult(true);
                IMatchResult nres;
                if(c.Name.HasValue && NamePropMatcher.Specified)
                {
                nres = NamePropMatcher.Matcher.MatchCompound(c.Name.Value);
                }
                else if(!c.Name.HasValue && !NamePropMatcher.Specified)
                { nres = new MatchResult(true); }
                else { return MatchResult.Fail; }
                // A failing property result is returned as is rather than as MatchResult.Fail, so
                // the caller sees that property's own result.
                if(!nres.Success)
                    return nres;
                // Only successful results are combined, so res accumulates the outcome of every
                // property checked so far.
                res = res.Combine(nres);
                
                if(c.Assign.HasValue && AssignPropMatcher.Specified)
                {
                nres = AssignPropMatcher.Matcher.MatchAtom(c.Assign.Value);
                }
                else if(!c.Assign.HasValue && !AssignPropMatcher.Specified)
                { nres = new MatchResult(true); }
                else { return MatchResult.Fail; }
                if(!nres.Success)
                    return nres;
                res = res.Combine(nres);
                
                                // Value has no option wrapper, so this step runs for every
                                // TSqlExecuteProcedureArg that got past Name and Assign.
                                nres = ValuePropMatcher.MatchCompound(c.Value);
                if(!nres.Success)
                    return nres;
                res = res.Combine(nres);
                
                if(c.Output.HasValue && OutputPropMatcher.Specified)
                {
                nres = OutputPropMatcher.Matcher.MatchAtom(c.Output.Value);
                }
                else if(!c.Output.HasValue && !OutputPropMatcher.Specified)
                { nres = new MatchResult(true); }
                else { return MatchResult.Fail; }
                if(!nres.Success)
                    return nres;
                res = res.Combine(nres);
                
                if(c.Comma.HasValue && CommaPropMatcher.Specified)
                {
                nres = CommaPropMatcher.Matcher.MatchAtom(c.Comma.Value);
                }
                else if(!c.Comma.HasValue && !CommaPropMatcher.Specified)
                { nres = new MatchResult(true); }
                else { return MatchResult.Fail; }
                if(!nres.Success)
                    return nres;
                res = res.Combine(nres);
                
                
                return res;
            }
                // Reached only when the node is not a TSqlExecuteProcedureArg.
                return MatchResult.Fail;
              }
              
              
		/// <summary>
		/// Yields nothing for other node types. Each yielded result is one full path through all
		/// five properties. For example, if Value can match in two ways and every other property in
		/// one, two results are yielded.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var res = currBs;
			if(compound is TSqlExecuteProcedureArg c)
			{
								IEnumerable<IMatchResult> match1;
				if(c.Name.HasValue && NamePropMatcher.Specified)
				{
				match1 = NamePropMatcher.Matcher.MultiMatchCompound(c.Name.Value, res, ctxt);
				}
				else if(!c.Name.HasValue && !NamePropMatcher.Specified)
				{ match1 = MatchResult.SingleElementSequence(res); }
				else { yield break; }
				
				foreach (var matchResult1 in match1)
				{
				res = matchResult1;
						IEnumerable<IMatchResult> match2;
				// An Assign mismatch uses break, which leaves the loop over Name results. Because
				// nothing follows that loop, enumeration ends just as it would with yield break.
				if(c.Assign.HasValue && AssignPropMatcher.Specified)
				{
				match2 = AssignPropMatcher.Matcher.MultiMatchAtom(c.Assign.Value, res, ctxt);
				}
				else if(!c.Assign.HasValue && !AssignPropMatcher.Specified)
				{ match2 = MatchResult.SingleElementSequence(res); }
				else { break; }
				
				foreach (var matchResult2 in match2)
				{
				res = matchResult2;
					foreach (var matchResult3 in ValuePropMatcher.MultiMatchCompound(c.Value, res, ctxt))
					{
					res = matchResult3;
							IEnumerable<IMatchResult> match4;
				// Output and Comma are checked inside the Value loop, but the presence check does
				// not depend on the current result. A mismatch therefore ends the whole
				// enumeration on the first pass.
				if(c.Output.HasValue && OutputPropMatcher.Specified)
				{
				match4 = OutputPropMatcher.Matcher.MultiMatchAtom(c.Output.Value, res, ctxt);
				}
				else if(!c.Output.HasValue && !OutputPropMatcher.Specified)
				{ match4 = MatchResult.SingleElementSequence(res); }
				else { yield break; }
				
				foreach (var matchResult4 in match4)
				{
				res = matchResult4;
						IEnumerable<IMatchResult> match5;
				if(c.Comma.HasValue && CommaPropMatcher.Specified)
				{
				match5 = CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, res, ctxt);
				}
				else if(!c.Comma.HasValue && !CommaPropMatcher.Specified)
				{ match5 = MatchResult.SingleElementSequence(res); }
				else { yield break; }
				
				foreach (var matchResult5 in match5)
				{
				res = matchResult5;
				// res is reassigned at every level before this point, so the yielded value is the
				// result from the innermost Comma step.
				yield return res;
				}

				}
					}
				}

				}
			}
		}
              /// <summary>
              /// Writes (TSqlExecuteProcedureArg _: ( ... )) with one (@`_.Prop` :sub-pattern)
              /// group per property, joined by &amp;. Nested matchers append their own text in
              /// place.
              /// </summary>
              public override void GenerateMatchinePattern(StringBuilder builder)
              {
                builder.Append("(");
                builder.Append("TSqlExecuteProcedureArg _");
                builder.Append(": (");            builder.Append("(");              builder.Append("@`_.Name` :");              NamePropMatcher.GenerateMatchinePattern(builder);              builder.Append(")");           builder.Append("&");           builder.Append("(");              builder.Append("@`_.Assign` :");              AssignPropMatcher.GenerateMatchinePattern(builder);              builder.Append(")");           builder.Append("&");           builder.Append("(");              builder.Append("@`_.Value` :");              ValuePropMatcher.GenerateMatchinePattern(builder);              builder.Append(")");           builder.Append("&");           builder.Append("(");              builder.Append("@`_.Output` :");              OutputPropMatcher.GenerateMatchinePattern(builder);              builder.Append(")");           builder.Append("&");           builder.Append("(");              builder.Append("@`_.Comma` :");              CommaPropMatcher.GenerateMatchinePattern(builder);              builder.Append(")");   builder.Append(")");
                builder.Append(")");
              }
        }
        
  }
}

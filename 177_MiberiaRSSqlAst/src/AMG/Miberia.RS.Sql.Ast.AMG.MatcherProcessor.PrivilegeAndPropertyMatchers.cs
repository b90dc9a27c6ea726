/*
 * Defines matchers that check whether a syntax tree node is one of several privilege, collation,
 * role-clause and option node types, and whether that node's properties satisfy nested matchers
 * passed to the constructor. Each matcher works in up to three ways. Match gives one result: it
 * fails on a type mismatch or on the first failing property, and otherwise combines the property
 * results in declaration order. MultiMatchCompound lazily lists every alternative result, passing
 * the bindings from one property matcher into the next, starting from the caller's currBs.
 * GenerateMatchinePattern writes a textual pattern that nests each property matcher's own pattern
 * inside the node type name.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast.AMG;

#region Generated code
#pragma warning disable CS1591

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class RSDropDataSharePrivilegeMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Matches on node type only. A node of this type yields exactly one result, the incoming
        /// bindings unchanged. Any other node yields an empty sequence, not a failure value, so the
        /// caller sees "no alternatives" rather than an explicit Fail.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var localResult = currBs;
            if (compound is RSDropDataSharePrivilege rsdropdatasharearg)
            {
                yield return localResult;
            }
        }

        /// <summary>
        /// Writes "(RSDropDataSharePrivilege _)". The underscore stands for the node itself, with
        /// no property constraints after it.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("RSDropDataSharePrivilege _");
            builder.Append(')');
        }
    }

    /// <summary>
    /// Type-only matcher. The RSDropModel, RSDropSchema, RSTruncateTable and RSVacuum privilege
    /// matchers below have the same three-method shape and differ only in the node type tested.
    /// </summary>
    public class RSDropLibraryPrivilegeMatcher : BaseTypeMatcher
    {
        public override IMatchResult Match(ICompound compound)
        {
            // Success is a fresh MatchResult(true) with nothing combined into it, so this matcher
            // adds no bindings of its own.
            IMatchResult result = compound is RSDropLibraryPrivilege rsdroplibraryarg ? new MatchResult(true) : MatchResult.Fail;
            return result;
        }

        /// <summary>
        /// Yields the caller's bindings once for a matching node and nothing otherwise. This agrees
        /// with Match, which succeeds or fails on the same type test.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var localResult = currBs;
            if (compound is RSDropLibraryPrivilege rsdroplibraryarg)
            {
                yield return localResult;
            }
        }

        /// <summary>
        /// Produces "(RSDropLibraryPrivilege _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("RSDropLibraryPrivilege _");
            builder.Append(')');
        }
    }

    /// <summary>
    /// Type-only matcher for RSDropModelPrivilege nodes.
    /// </summary>
    public class RSDropModelPrivilegeMatcher : BaseTypeMatcher
    {
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result = compound is RSDropModelPrivilege rsdropmodelarg ? new MatchResult(true) : MatchResult.Fail;
            return result;
        }

        /// <summary>
        /// One unchanged result for a matching node, an empty sequence for any other.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var localResult = currBs;
            if (compound is RSDropModelPrivilege rsdropmodelarg)
            {
                yield return localResult;
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("RSDropModelPrivilege _");
            builder.Append(')');
        }
    }

    /// <summary>
    /// Type-only matcher for RSDropSchemaPrivilege nodes.
    /// </summary>
    public class RSDropSchemaPrivilegeMatcher : BaseTypeMatcher
    {
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result = compound is RSDropSchemaPrivilege rsdropschemaarg ? new MatchResult(true) : MatchResult.Fail;
            return result;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var localResult = currBs;
            if (compound is RSDropSchemaPrivilege rsdropschemaarg)
            {
                yield return localResult;
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("RSDropSchemaPrivilege _");
            builder.Append(')');
        }
    }

    /// <summary>
    /// Type-only matcher for RSTruncateTablePrivilege nodes.
    /// </summary>
    public class RSTruncateTablePrivilegeMatcher : BaseTypeMatcher
    {
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result = compound is RSTruncateTablePrivilege rstruncatetablearg ? new MatchResult(true) : MatchResult.Fail;
            return result;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var localResult = currBs;
            if (compound is RSTruncateTablePrivilege rstruncatetablearg)
            {
                yield return localResult;
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("RSTruncateTablePrivilege _");
            builder.Append(')');
        }
    }

    /// <summary>
    /// Type-only matcher for RSVacuumPrivilege nodes.
    /// </summary>
    public class RSVacuumPrivilegeMatcher : BaseTypeMatcher
    {
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result = compound is RSVacuumPrivilege rsvacuumarg ? new MatchResult(true) : MatchResult.Fail;
            return result;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var localResult = currBs;
            if (compound is RSVacuumPrivilege rsvacuumarg)
            {
                yield return localResult;
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("RSVacuumPrivilege _");
            builder.Append(')');
        }
    }

    /// <summary>
    /// Matches an RSPrivileges node and hands its PrivilegesNode property, a sequence, to a
    /// sequence matcher.
    /// </summary>
    public class RSPrivilegesMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Sequence matcher applied to PrivilegesNode. It is set once in the constructor and is
        /// used by all three methods.
        /// </summary>
        private ISeqMatcher<ISqlObjectPrivileges> PrivilegesNodePropMatcher {get;}

        public RSPrivilegesMatcher(ISeqMatcher<ISqlObjectPrivileges> PrivilegesNodePropMatcher) 
        	: base()
        {
        	this.PrivilegesNodePropMatcher = PrivilegesNodePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is RSPrivileges rsprivilegesarg)
            {
                result = new MatchResult(true);
                // The sequence matcher is asked to match starting at position 0 of PrivilegesNode.
                var rsprivilegesarg_PrivilegesNodeMatchResult = this.PrivilegesNodePropMatcher.Match(0, rsprivilegesarg.PrivilegesNode);
                // On failure the property's own result is returned instead of the generic
                // MatchResult.Fail, so whatever that result carries reaches the caller.
                if(!rsprivilegesarg_PrivilegesNodeMatchResult.Success)
				{
					return rsprivilegesarg_PrivilegesNodeMatchResult;
				}
				// Combine merges the property result into the type-level success, so the returned
				// result holds what the sequence matcher produced.
				result = result.Combine(rsprivilegesarg_PrivilegesNodeMatchResult);
			}
            else
            {
                result = MatchResult.Fail;
            }

            
            return result;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var localResult = currBs;
            if (compound is RSPrivileges rsprivilegesarg)
            {
                // The sequence matcher's arguments, including localResult (still currBs here), are
                // evaluated once when the loop starts. Reassigning localResult inside the loop
                // therefore does not change what the enumerator receives. If the sequence matcher
                // yields nothing, this method yields nothing.
                foreach (var rsprivilegesarg_PrivilegesNodeMatchResult in this.PrivilegesNodePropMatcher.MultiMatch(0, rsprivilegesarg.PrivilegesNode, localResult, ctxt))
                {
                    localResult = rsprivilegesarg_PrivilegesNodeMatchResult;
                    yield return localResult;
                }
            }
        }

        /// <summary>
        /// With an inner pattern P, this produces "(RSPrivileges _: ((@`_.PrivilegesNode` :P)))".
        /// The first close paren ends the property group, the second ends the ": (" group, and the
        /// third ends the outer group.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
                builder.Append("RSPrivileges _");
                builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.PrivilegesNode` :");
            this.PrivilegesNodePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }
    /// <summary>
    /// Matches an RSRLSPrivilege node whose ExplainOrIgnore property satisfies an atom matcher.
    /// </summary>
    public class RSRLSPrivilegeMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Matcher used through MatchAtom and MultiMatchAtom, because ExplainOrIgnore is matched as
        /// an atom, not as a compound.
        /// </summary>
        private IMatcher ExplainOrIgnorePropMatcher {get;}

        public RSRLSPrivilegeMatcher(IMatcher ExplainOrIgnorePropMatcher) 
        	: base()
        {
        	this.ExplainOrIgnorePropMatcher = ExplainOrIgnorePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is RSRLSPrivilege rsrlsprivilegearg)
            {
                result = new MatchResult(true);
                // The atom result decides the match. Failure is returned as is, and success is
                // combined into the result.
                var rsrlsprivilegearg_ExplainOrIgnoreMatchResult = this.ExplainOrIgnorePropMatcher.MatchAtom(rsrlsprivilegearg.ExplainOrIgnore);
                if(!rsrlsprivilegearg_ExplainOrIgnoreMatchResult.Success)
				{
					return rsrlsprivilegearg_ExplainOrIgnoreMatchResult;
				}
				result = result.Combine(rsrlsprivilegearg_ExplainOrIgnoreMatchResult);
			}
            else
            {
                result = MatchResult.Fail;
            }

            
            return result;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var localResult = currBs;
            if (compound is RSRLSPrivilege rsrlsprivilegearg)
            {
                // Yields each alternative the atom matcher gives for ExplainOrIgnore, each
                // starting from the caller's bindings.
                foreach (var rsrlsprivilegearg_ExplainOrIgnoreMatchResult in this.ExplainOrIgnorePropMatcher.MultiMatchAtom(rsrlsprivilegearg.ExplainOrIgnore, localResult, ctxt))
                {
                    localResult = rsrlsprivilegearg_ExplainOrIgnoreMatchResult;
                    yield return localResult;
                }
            }
        }

        /// <summary>
        /// Produces "(RSRLSPrivilege _: ((@`_.ExplainOrIgnore` :P))" followed by a closing paren,
        /// where P is the atom matcher's pattern.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
                builder.Append("RSRLSPrivilege _");
                builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.ExplainOrIgnore` :");
            this.ExplainOrIgnorePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }

    /// <summary>
    /// Matches an RSRoleListPrivilege node by running a sequence matcher over its Roles list of
    /// RSObjectPrivilege elements.
    /// </summary>
    public class RSRoleListPrivilegeMatcher : BaseTypeMatcher
    {
        private ISeqMatcher<RSObjectPrivilege> RolesPropMatcher {get;}

        public RSRoleListPrivilegeMatcher(ISeqMatcher<RSObjectPrivilege> RolesPropMatcher) 
        	: base()
        {
        	this.RolesPropMatcher = RolesPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is RSRoleListPrivilege rsrolelistprivilegearg)
            {
                result = new MatchResult(true);
                // As with PrivilegesNode, sequence matching starts at position 0 of Roles.
                var rsrolelistprivilegearg_RolesMatchResult = this.RolesPropMatcher.Match(0, rsrolelistprivilegearg.Roles);
                if(!rsrolelistprivilegearg_RolesMatchResult.Success)
				{
					return rsrolelistprivilegearg_RolesMatchResult;
				}
				result = result.Combine(rsrolelistprivilegearg_RolesMatchResult);
			}
            else
            {
                result = MatchResult.Fail;
            }

            
            return result;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var localResult = currBs;
            if (compound is RSRoleListPrivilege rsrolelistprivilegearg)
            {
                // Every alternative way the sequence matcher fits Roles is passed on to the
                // caller.
                foreach (var rsrolelistprivilegearg_RolesMatchResult in this.RolesPropMatcher.MultiMatch(0, rsrolelistprivilegearg.Roles, localResult, ctxt))
                {
                    localResult = rsrolelistprivilegearg_RolesMatchResult;
                    yield return localResult;
                }
            }
        }

        /// <summary>
        /// Produces "(RSRoleListPrivilege _: ((@`_.Roles` :P)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
                builder.Append("RSRoleListPrivilege _");
                builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.Roles` :");
            this.RolesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }

    /// <summary>
    /// Matches an RSActionKeywordValue node in two steps: the Keyword atom first, then the optional
    /// NameList compound.
    /// </summary>
    public class RSActionKeywordValueMatcher : BaseTypeMatcher
    {
        private IMatcher KeywordPropMatcher {get;}
        /// <summary>
        /// Option matcher. Specified tells whether a NameList is expected, and Matcher is applied
        /// to the NameList value when one is.
        /// </summary>
        private OptionMatcher NameListPropMatcher {get;}

        public RSActionKeywordValueMatcher(IMatcher KeywordPropMatcher, OptionMatcher NameListPropMatcher) 
        	: base()
        {
        	this.KeywordPropMatcher = KeywordPropMatcher;
        	this.NameListPropMatcher = NameListPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is RSActionKeywordValue rsactionkeywordvaluearg)
            {
                result = new MatchResult(true);
                var rsactionkeywordvaluearg_KeywordMatchResult = this.KeywordPropMatcher.MatchAtom(rsactionkeywordvaluearg.Keyword);
                if(!rsactionkeywordvaluearg_KeywordMatchResult.Success)
				{
					return rsactionkeywordvaluearg_KeywordMatchResult;
				}
				result = result.Combine(rsactionkeywordvaluearg_KeywordMatchResult);
				// Optional-property rule. If a value is present and the matcher is specified, the
				// match is delegated. If both are absent, it succeeds trivially. Any other case
				// fails: for example, a node with a NameList against an unspecified option, or a
				// node without one against a specified option. From here on, the keyword local
				// holds the NameList result.
				if(rsactionkeywordvaluearg.NameList.HasValue && this.NameListPropMatcher.Specified)
                {
                	rsactionkeywordvaluearg_KeywordMatchResult = this.NameListPropMatcher.Matcher.MatchCompound(rsactionkeywordvaluearg.NameList.Value);
                }
                else if(!rsactionkeywordvaluearg.NameList.HasValue && !this.NameListPropMatcher.Specified)
                {
                	rsactionkeywordvaluearg_KeywordMatchResult = new MatchResult(true);
                }
                else 
                {
                	rsactionkeywordvaluearg_KeywordMatchResult = MatchResult.Fail;
                }

                // A NameList failure is returned before combining, so a successful keyword result
                // is discarded when NameList does not match.
                if(!rsactionkeywordvaluearg_KeywordMatchResult.Success)
				{
					return rsactionkeywordvaluearg_KeywordMatchResult;
				}
				result = result.Combine(rsactionkeywordvaluearg_KeywordMatchResult);
			}
            else
            {
                result = MatchResult.Fail;
            }

            
            return result;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var localResult = currBs;
            if (compound is RSActionKeywordValue rsactionkeywordvaluearg)
            {
                // Each keyword alternative starts its own NameList search from that alternative's
                // bindings. For example, 2 keyword alternatives and 3 NameList alternatives each
                // give up to 6 results.
                foreach (var rsactionkeywordvaluearg_KeywordMatchResult in this.KeywordPropMatcher.MultiMatchAtom(rsactionkeywordvaluearg.Keyword, localResult, ctxt))
                {
                	localResult = rsactionkeywordvaluearg_KeywordMatchResult;
                    IEnumerable<IMatchResult> rsactionkeywordvaluearg_KeywordMatchResults;                    
                    // The presence test depends only on the node and the option matcher, not on
                    // the keyword alternative. So it has the same outcome on every pass of the
                    // loop.
                    if(rsactionkeywordvaluearg.NameList.HasValue && this.NameListPropMatcher.Specified)
                    {
                    	rsactionkeywordvaluearg_KeywordMatchResults = this.NameListPropMatcher.Matcher.MultiMatchCompound(rsactionkeywordvaluearg.NameList.Value, localResult, ctxt);
                    }
                    else if(!rsactionkeywordvaluearg.NameList.HasValue && !this.NameListPropMatcher.Specified)
                    {
                    	// Wraps localResult so that when both sides are absent, each keyword
                    	// alternative is passed through exactly once.
                    	rsactionkeywordvaluearg_KeywordMatchResults = MatchResult.SingleElementSequence(localResult);
                    }
                    else 
                    {
                    	// This break leaves the outer keyword loop, not just this pass. That is
                    	// sound because the presence mismatch would recur for every remaining
                    	// keyword alternative.
                    	break;
                    }
                    
                    foreach(var newResult in rsactionkeywordvaluearg_KeywordMatchResults)
                    {
                    	// Reassigning localResult does not affect the keyword enumerator, whose
                    	// arguments were fixed when the outer loop began. The next outer pass
                    	// overwrites it with the next keyword result.
                    	localResult = newResult;
                    	yield return localResult;                       
                    }	
                }
            }
        }

        /// <summary>
        /// Produces "(RSActionKeywordValue _: ((@`_.Keyword` :K)&amp;(@`_.NameList` :N)))". The
        /// '&amp;' joins the two property constraints.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
                builder.Append("RSActionKeywordValue _");
                builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.Keyword` :");
            this.KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append('&');
            builder.Append('(');
            builder.Append("@`_.NameList` :");
            this.NameListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }

    /// <summary>
    /// Matches an RSObjectPrivilege node: its Keyword atom, then its Value choice, through a
    /// ChoiceMatcher.
    /// </summary>
    public class RSObjectPrivilegeMatcher : BaseTypeMatcher
    {
        private IMatcher KeywordPropMatcher {get;}
        /// <summary>
        /// Choice matcher. Kind names the alternative it expects, and Matcher is applied to that
        /// alternative's value.
        /// </summary>
        private ChoiceMatcher ValuePropMatcher {get;}

        public RSObjectPrivilegeMatcher(IMatcher KeywordPropMatcher, ChoiceMatcher ValuePropMatcher) 
        	: base()
        {
        	this.KeywordPropMatcher = KeywordPropMatcher;
        	this.ValuePropMatcher = ValuePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is RSObjectPrivilege rsobjectprivilegearg)
            {
                result = new MatchResult(true);
                var rsobjectprivilegearg_KeywordMatchResult = this.KeywordPropMatcher.MatchAtom(rsobjectprivilegearg.Keyword);
                if(!rsobjectprivilegearg_KeywordMatchResult.Success)
				{
					return rsobjectprivilegearg_KeywordMatchResult;
				}
				result = result.Combine(rsobjectprivilegearg_KeywordMatchResult);
				// Choice rule: the node's Value.Kind must equal the matcher's Kind. Kind 1 uses
				// Value1 and Kind 2 uses Value2, both matched as compounds by the same inner
				// matcher. Any other kind, or a kind mismatch, fails. For example, node Kind 2
				// with matcher Kind 2 matches Value2, while node Kind 1 with matcher Kind 2 fails.
				if(rsobjectprivilegearg.Value.Kind == this.ValuePropMatcher.Kind)
                {
                	if(rsobjectprivilegearg.Value.Kind == 1)
		            {
		            	rsobjectprivilegearg_KeywordMatchResult = this.ValuePropMatcher.Matcher.MatchCompound(rsobjectprivilegearg.Value.Value1);
		            }
		            else if(rsobjectprivilegearg.Value.Kind == 2)
		            {
		            	rsobjectprivilegearg_KeywordMatchResult = this.ValuePropMatcher.Matcher.MatchCompound(rsobjectprivilegearg.Value.Value2);
		            }
		            else 
		            {
		            	rsobjectprivilegearg_KeywordMatchResult = MatchResult.Fail;
		            }

                }
                else 
                {
                	rsobjectprivilegearg_KeywordMatchResult = MatchResult.Fail;
                }

                // The Value result is checked and combined the same way as the keyword result.
                // This keeps failures from the choice step as they are.
                if(!rsobjectprivilegearg_KeywordMatchResult.Success)
				{
					return rsobjectprivilegearg_KeywordMatchResult;
				}
				result = result.Combine(rsobjectprivilegearg_KeywordMatchResult);
			}
            else
            {
                result = MatchResult.Fail;
            }

            
            return result;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var localResult = currBs;
            if (compound is RSObjectPrivilege rsobjectprivilegearg)
            {
                // For each keyword alternative, the chosen Value alternative is matched from that
                // keyword's bindings.
                foreach (var rsobjectprivilegearg_KeywordMatchResult in this.KeywordPropMatcher.MultiMatchAtom(rsobjectprivilegearg.Keyword, localResult, ctxt))
                {
                	localResult = rsobjectprivilegearg_KeywordMatchResult;
                    IEnumerable<IMatchResult> rsobjectprivilegearg_KeywordMatchResults;                    
                    // The kind comparison does not depend on the keyword alternative. So the
                    // breaks below end the whole outer loop, since every later alternative would
                    // fail the same way.
                    if(rsobjectprivilegearg.Value.Kind == this.ValuePropMatcher.Kind)
                    {
                    	
                    	if(rsobjectprivilegearg.Value.Kind == 1)
		            {
		            	rsobjectprivilegearg_KeywordMatchResults = this.ValuePropMatcher.Matcher.MultiMatchCompound(rsobjectprivilegearg.Value.Value1, localResult, ctxt);
		            }
                	else if(rsobjectprivilegearg.Value.Kind == 2)
		            {
		            	rsobjectprivilegearg_KeywordMatchResults = this.ValuePropMatcher.Matcher.MultiMatchCompound(rsobjectprivilegearg.Value.Value2, localResult, ctxt);
		            }
                	else 
		            {
		            	break;
		            }
                    }
                    else 
                    {
                    	break;
                    }
                    
                    // Yields every Value result for the current keyword alternative before moving
                    // to the next keyword alternative.
                    foreach(var newResult in rsobjectprivilegearg_KeywordMatchResults)
                    {
                    	localResult = newResult;
                    	yield return localResult;                       
                    }	
                }
            }
        }

        /// <summary>
        /// Produces "(RSObjectPrivilege _: ((@`_.Keyword` :K)&amp;(@`_.Value` :V)))". V is the
        /// choice matcher's own pattern.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
                builder.Append("RSObjectPrivilege _");
                builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.Keyword` :");
            this.KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append('&');
            builder.Append('(');
            builder.Append("@`_.Value` :");
            this.ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }

    /// <summary>
    /// Matches an RSCollateAttribute node through one atom property, CasesensitiveOrInsensetive.
    /// </summary>
    public class RSCollateAttributeMatcher : BaseTypeMatcher
    {
        private IMatcher CasesensitiveOrInsensetivePropMatcher {get;}

        public RSCollateAttributeMatcher(IMatcher CasesensitiveOrInsensetivePropMatcher) 
        	: base()
        {
        	this.CasesensitiveOrInsensetivePropMatcher = CasesensitiveOrInsensetivePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is RSCollateAttribute rscollateattributearg)
            {
                result = new MatchResult(true);
                // Single-property match. The atom result is returned on failure and combined on
                // success.
                var rscollateattributearg_CasesensitiveOrInsensetiveMatchResult = this.CasesensitiveOrInsensetivePropMatcher.MatchAtom(rscollateattributearg.CasesensitiveOrInsensetive);
                if(!rscollateattributearg_CasesensitiveOrInsensetiveMatchResult.Success)
				{
					return rscollateattributearg_CasesensitiveOrInsensetiveMatchResult;
				}
				result = result.Combine(rscollateattributearg_CasesensitiveOrInsensetiveMatchResult);
			}
            else
            {
                result = MatchResult.Fail;
            }

            
            return result;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var localResult = currBs;
            if (compound is RSCollateAttribute rscollateattributearg)
            {
                // Yields each atom alternative starting from the caller's bindings.
                foreach (var rscollateattributearg_CasesensitiveOrInsensetiveMatchResult in this.CasesensitiveOrInsensetivePropMatcher.MultiMatchAtom(rscollateattributearg.CasesensitiveOrInsensetive, localResult, ctxt))
                {
                	localResult = rscollateattributearg_CasesensitiveOrInsensetiveMatchResult;
                    yield return localResult;
                }
            }
        }

        /// <summary>
        /// Produces "(RSCollateAttribute _: ((@`_.CasesensitiveOrInsensetive` :P)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
                builder.Append("RSCollateAttribute _");
                builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.CasesensitiveOrInsensetive` :");
            this.CasesensitiveOrInsensetivePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }

    /// <summary>
    /// Matches an RSIamRoleClause node whose Expression is a choice, with the chosen alternative
    /// matched as an atom.
    /// </summary>
    public class RSIamRoleClauseMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Choice matcher. Its Kind must agree with the node's Expression.Kind before its Matcher
        /// is used.
        /// </summary>
        private ChoiceMatcher ExpressionPropMatcher {get;}

        public RSIamRoleClauseMatcher(ChoiceMatcher ExpressionPropMatcher) 
        	: base()
        {
        	this.ExpressionPropMatcher = ExpressionPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is RSIamRoleClause rsiamroleclausearg)
            {
                result = new MatchResult(true);
                // Nested conditional with the same choice rule. When the kinds are unequal, the
                // result is Fail. When they are equal, Kind 1 matches Value1 and Kind 2 matches
                // Value2, each cast to Atom and passed to MatchAtom. Any other kind is Fail.
                var rsiamroleclausearg_ExpressionMatchResult = this.ExpressionPropMatcher.Kind == rsiamroleclausearg.Expression.Kind ? rsiamroleclausearg.Expression.Kind == 1 ? this.ExpressionPropMatcher.Matcher.MatchAtom((Atom) rsiamroleclausearg.Expression.Value1) : rsiamroleclausearg.Expression.Kind == 2 ? this.ExpressionPropMatcher.Matcher.MatchAtom((Atom) rsiamroleclausearg.Expression.Value2) : MatchResult.Fail : MatchResult.Fail;
                if(!rsiamroleclausearg_ExpressionMatchResult.Success)
				{
					return rsiamroleclausearg_ExpressionMatchResult;
				}
				result = result.Combine(rsiamroleclausearg_ExpressionMatchResult);
			}
            else
            {
                result = MatchResult.Fail;
            }

            
            return result;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var localResult = currBs;
            if (compound is RSIamRoleClause rsiamroleclausearg)
            {
                // There is no keyword loop here. A kind mismatch simply skips the body and yields
                // nothing, and an unknown kind ends the sequence through yield break.
                if(this.ExpressionPropMatcher.Kind == rsiamroleclausearg.Expression.Kind)
                {
                    IEnumerable<IMatchResult> rsiamroleclausearg_ExpressionMatchResults;
                    if(rsiamroleclausearg.Expression.Kind == 1)
		            {
		            	rsiamroleclausearg_ExpressionMatchResults = this.ExpressionPropMatcher.Matcher.MultiMatchAtom(rsiamroleclausearg.Expression.Value1, localResult, ctxt);
		            }
                	else if(rsiamroleclausearg.Expression.Kind == 2)
		            {
		            	rsiamroleclausearg_ExpressionMatchResults = this.ExpressionPropMatcher.Matcher.MultiMatchAtom(rsiamroleclausearg.Expression.Value2, localResult, ctxt);
		            }
                	else 
		            {
		            	yield break;
		            }
                    
                    // Yields every atom alternative for the chosen Expression branch, each
                    // building on the caller's bindings.
                    foreach(var newResult in rsiamroleclausearg_ExpressionMatchResults)
                    {
                    	localResult = newResult;
                    	yield return localResult;                       
                    }	
                }
            }
        }

        /// <summary>
        /// Produces "(RSIamRoleClause _: ((@`_.Expression` :P)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
                builder.Append("RSIamRoleClause _");
                builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.Expression` :");
            this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }

    public partial class RSAutoRefreshMaterializedOptionMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Matcher for the YesOrNo property of the auto-refresh materialized option node. It is
        /// stored by the constructor below.
        /// </summary>
        private IMatcher YesOrNoPropMatcher {get;}

        /// <summary>
        /// Only stores the given matcher. The base constructor is called with no arguments, as in
        /// the other matchers here.
        /// </summary>
        public RSAutoRefreshMaterializedOptionMatcher(IMatcher YesOrNoPropMatcher) 
        	: base()
        {
        	this.YesOrNoPropMatcher = YesOrNoPropMatcher;
        }
	}	
}

#pragma warning restore CS1591
#endregion Generated code

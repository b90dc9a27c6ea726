/*
 * Matchers for Oracle grant AST nodes: each one tests whether a node is of its own grant type and
 * can write out the pattern it stands for. Match gives a single yes/no result. MultiMatchCompound
 * instead yields zero or more results, threading the caller's current result through.
 * GenerateMatchinePattern appends a parenthesised pattern to a shared StringBuilder. Most matchers
 * check the node type alone. The translation-profile matcher also hands its TranslationProfile
 * property to an injected sub-matcher, and the analytic-view matcher checks its optional Any value
 * against an injected OptionMatcher.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
        public partial class OraAlterRollbackSegmentGrantMatcher : BaseTypeMatcher
        {
			/// <summary>
			/// Decides by node type alone: no property of the node is looked at. A null compound
			/// fails too, because the C# "is" test is false for null. On success the result is a
			/// new MatchResult(true), not anything built from the caller's state.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
			   IMatchResult BsMR;
	  
				if (compound is OraAlterRollbackSegmentGrant) {
				
					OraAlterRollbackSegmentGrant Bstyped = (OraAlterRollbackSegmentGrant)compound;
					
					BsMR = new MatchResult (true);
						
				}	else {
					BsMR = MatchResult.Fail;
				}
		  
			  return BsMR;
			}

			/// <summary>
			/// Gives either exactly one result or none. For an OraAlterRollbackSegmentGrant, currBs
			/// is yielded as it came in, so nothing is added to the caller's state. For any other
			/// node the sequence is empty, which ends this branch of a multi-match search.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult BsRMR = currBs;
		  
				if (compound is OraAlterRollbackSegmentGrant) {
				
					OraAlterRollbackSegmentGrant Bstyped = (OraAlterRollbackSegmentGrant)compound;
			  
				  yield return BsRMR;
				} else yield break;
			}

		  
				/// <summary>
				/// Writes a pattern with no inner clauses; for this matcher the builder gets
				/// exactly "(OraAlterRollbackSegmentGrant _)".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraAlterRollbackSegmentGrant _");
					
					builder.Append(")");
				}
		  
		}

        /// <summary>
        /// Matches OraAlterSequenceGrant nodes by type only, so it holds no sub-matchers and has no
        /// state to share between calls.
        /// </summary>
        public class OraAlterSequenceGrantMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Takes no arguments because no property of the node is constrained.
            /// </summary>
            public OraAlterSequenceGrantMatcher()
            {
            }

            /// <summary>
            /// Succeeds only when the node is an OraAlterSequenceGrant; any other node, or null,
            /// gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraAlterSequenceGrant) {
                
                    OraAlterSequenceGrant Bstyped = (OraAlterSequenceGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// Passes currBs through unchanged exactly once on a type match. Otherwise it yields
            /// nothing, so a caller that counts results sees 1 or 0.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraAlterSequenceGrant) {
                
                    OraAlterSequenceGrant Bstyped = (OraAlterSequenceGrant)compound;
              
                  yield return BsRMR;
                } else yield break;
            }

          
                /// <summary>
                /// Appends "(OraAlterSequenceGrant _)". The opening and closing parentheses are
                /// written by separate Append calls, so the two stay balanced only if nothing in
                /// between writes an unbalanced piece.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraAlterSequenceGrant _");
                    
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches OraAlterSessionGrant nodes by type only; it has no fields.
        /// </summary>
        public class OraAlterSessionGrantMatcher : BaseTypeMatcher
        {
            public OraAlterSessionGrantMatcher()
            {
            }

            /// <summary>
            /// Succeeds only for an OraAlterSessionGrant; the node's contents play no part in the
            /// answer.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraAlterSessionGrant) {
                
                    OraAlterSessionGrant Bstyped = (OraAlterSessionGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// On a type match, yields the caller's current result once and unchanged; on a
            /// mismatch the iterator ends without yielding.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraAlterSessionGrant) {
                
                    OraAlterSessionGrant Bstyped = (OraAlterSessionGrant)compound;
              
                  yield return BsRMR;
                } else yield break;
            }

          
                /// <summary>
                /// Appends "(OraAlterSessionGrant _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraAlterSessionGrant _");
                    
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches OraAlterSqlProfileGrant nodes by type only.
        /// </summary>
        public class OraAlterSqlProfileGrantMatcher : BaseTypeMatcher
        {
            public OraAlterSqlProfileGrantMatcher()
            {
            }

            /// <summary>
            /// Returns a new successful result for an OraAlterSqlProfileGrant and MatchResult.Fail
            /// for anything else, null included.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraAlterSqlProfileGrant) {
                
                    OraAlterSqlProfileGrant Bstyped = (OraAlterSqlProfileGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// One unchanged currBs for a matching node, an empty sequence for any other.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraAlterSqlProfileGrant) {
                
                    OraAlterSqlProfileGrant Bstyped = (OraAlterSqlProfileGrant)compound;
              
                  yield return BsRMR;
                } else yield break;
            }

          
                /// <summary>
                /// Appends "(OraAlterSqlProfileGrant _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraAlterSqlProfileGrant _");
                    
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches an OraAlterSqlTranslationProfileGrant only if its TranslationProfile property
        /// also satisfies the injected sub-matcher. A match therefore needs both the right node
        /// type and a successful sub-match.
        /// </summary>
        public class OraAlterSqlTranslationProfileGrantMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The sub-matcher applied to the node's TranslationProfile. It is set once in the
            /// constructor and used by all three methods.
            /// </summary>
            private IMatcher TranslationProfilePropMatcher;
            /// <summary>
            /// Stores the given sub-matcher as it is. Nothing here checks it for null, so a null
            /// would only surface later, when a method calls through it.
            /// </summary>
            public OraAlterSqlTranslationProfileGrantMatcher(IMatcher TranslationProfilePropMatcher)
            {
                this.TranslationProfilePropMatcher = TranslationProfilePropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail when the node is the wrong type. Otherwise it returns
            /// either the sub-matcher's own failing result or the combination of a base success
            /// with the sub-match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraAlterSqlTranslationProfileGrant) {
                    IMatchResult Bsmr;
                    OraAlterSqlTranslationProfileGrant Bstyped = (OraAlterSqlTranslationProfileGrant)compound;
                    
                    // A base success is set first so that it can be combined with the property's
                    // result below.
                    BsMR = new MatchResult (true);
                        
                    // Delegates to the sub-matcher's MatchCompound on the TranslationProfile
                    // child, so the child is matched as a compound node in its own right.
                    Bsmr = TranslationProfilePropMatcher.MatchCompound(Bstyped.TranslationProfile);
            // Returns the sub-matcher's failing result itself rather than MatchResult.Fail, so
            // whatever that result carries reaches the caller; the combine step is skipped.
            if (!Bsmr.Success) return Bsmr;

            // Reached only when the sub-match succeeded; the returned value is the base success
            // combined with the sub-match.
            BsMR = BsMR.Combine(Bsmr);
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// Yields as many results as the sub-matcher yields for TranslationProfile, each one
            /// becoming the current result. For example, if the sub-matcher produces 3
            /// alternatives, this method yields 3; if it produces none, this method yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                // There is no else branch here. Reaching the end of an iterator method finishes
                // it, so a node of another type yields an empty sequence, as in the other
                // matchers.
                if (compound is OraAlterSqlTranslationProfileGrant) {
                
                    OraAlterSqlTranslationProfileGrant Bstyped = (OraAlterSqlTranslationProfileGrant)compound;
              
                      // The sub-matcher is given the caller's current result, so each alternative
                      // it produces already builds on currBs.
                      var TranslationProfilePropMatchings = TranslationProfilePropMatcher.MultiMatchCompound(Bstyped.TranslationProfile, BsRMR, ctxt);
                    foreach (var TranslationProfilePropRMR in TranslationProfilePropMatchings) {

                      // Each alternative replaces the current result before it is yielded. The
                      // local variable only ever holds the most recently yielded value.
                      BsRMR = TranslationProfilePropRMR;

                      yield return BsRMR;
                    }
                }
            }

          
                /// <summary>
                /// Nests the sub-matcher's pattern under the TranslationProfile label. If the
                /// sub-matcher wrote "(Foo _)", the builder would get
                /// "(OraAlterSqlTranslationProfileGrant _: ((@`_.TranslationProfile` :(Foo _))))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraAlterSqlTranslationProfileGrant _");
                     
                      // Two parentheses open here and are closed by the two Appends after the
                      // sub-pattern. Together with the outer pair, that gives four opening and
                      // four closing parentheses around the sub-pattern.
                      builder.Append(": (");
                      builder.Append("(");
                      builder.Append("@`_.TranslationProfile` :");
                          // The sub-matcher writes straight into the same builder, so its output
                          // appears in place between the label and the closing parentheses.
                          TranslationProfilePropMatcher.GenerateMatchinePattern(builder);
                      builder.Append(")");
                      builder.Append(")"); 
                       
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches OraAlterSystemGrant nodes by type only.
        /// </summary>
        public class OraAlterSystemGrantMatcher : BaseTypeMatcher
        {
            public OraAlterSystemGrantMatcher()
            {
            }

            /// <summary>
            /// Succeeds for an OraAlterSystemGrant and fails for anything else, null included.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraAlterSystemGrant) {
                
                    OraAlterSystemGrant Bstyped = (OraAlterSystemGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// Yields currBs once, unchanged, for a matching node; otherwise yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraAlterSystemGrant) {
                
                    OraAlterSystemGrant Bstyped = (OraAlterSystemGrant)compound;
              
                  yield return BsRMR;
                } else yield break;
            }

          
                /// <summary>
                /// Appends "(OraAlterSystemGrant _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraAlterSystemGrant _");
                    
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches OraAlterTablespaceGrant nodes by type only.
        /// </summary>
        public class OraAlterTablespaceGrantMatcher : BaseTypeMatcher
        {
            public OraAlterTablespaceGrantMatcher()
            {
            }

            /// <summary>
            /// The result depends solely on the runtime type of the compound.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraAlterTablespaceGrant) {
                
                    OraAlterTablespaceGrant Bstyped = (OraAlterTablespaceGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// Produces a single pass-through of the current result or an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraAlterTablespaceGrant) {
                
                    OraAlterTablespaceGrant Bstyped = (OraAlterTablespaceGrant)compound;
              
                  yield return BsRMR;
                } else yield break;
            }

          
                /// <summary>
                /// Appends "(OraAlterTablespaceGrant _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraAlterTablespaceGrant _");
                    
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches OraAlterUserGrant nodes by type only.
        /// </summary>
        public class OraAlterUserGrantMatcher : BaseTypeMatcher
        {
            public OraAlterUserGrantMatcher()
            {
            }

            /// <summary>
            /// Gives a new success for an OraAlterUserGrant, else MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraAlterUserGrant) {
                
                    OraAlterUserGrant Bstyped = (OraAlterUserGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// Leaves the caller's result untouched and yields it once on a type match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraAlterUserGrant) {
                
                    OraAlterUserGrant Bstyped = (OraAlterUserGrant)compound;
              
                  yield return BsRMR;
                } else yield break;
            }

          
                /// <summary>
                /// Appends "(OraAlterUserGrant _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraAlterUserGrant _");
                    
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches OraAnalyzeAnyDictionaryGrant nodes by type only.
        /// </summary>
        public class OraAnalyzeAnyDictionaryGrantMatcher : BaseTypeMatcher
        {
            public OraAnalyzeAnyDictionaryGrantMatcher()
            {
            }

            /// <summary>
            /// A type test alone; the node's contents do not change the outcome.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraAnalyzeAnyDictionaryGrant) {
                
                    OraAnalyzeAnyDictionaryGrant Bstyped = (OraAnalyzeAnyDictionaryGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// Yields the incoming result once for a matching node, or none at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraAnalyzeAnyDictionaryGrant) {
                
                    OraAnalyzeAnyDictionaryGrant Bstyped = (OraAnalyzeAnyDictionaryGrant)compound;
              
                  yield return BsRMR;
                } else yield break;
            }

          
                /// <summary>
                /// Appends "(OraAnalyzeAnyDictionaryGrant _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraAnalyzeAnyDictionaryGrant _");
                    
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches OraAnalyzeAnyGrant nodes by type only. An exact-type "is" test would also accept
        /// a subclass of OraAnalyzeAnyGrant, if such a type exists.
        /// </summary>
        public class OraAnalyzeAnyGrantMatcher : BaseTypeMatcher
        {
            public OraAnalyzeAnyGrantMatcher()
            {
            }

            /// <summary>
            /// Succeeds whenever the "is OraAnalyzeAnyGrant" test holds.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraAnalyzeAnyGrant) {
                
                    OraAnalyzeAnyGrant Bstyped = (OraAnalyzeAnyGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// One unchanged currBs on a match, an empty sequence otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraAnalyzeAnyGrant) {
                
                    OraAnalyzeAnyGrant Bstyped = (OraAnalyzeAnyGrant)compound;
              
                  yield return BsRMR;
                } else yield break;
            }

          
                /// <summary>
                /// Appends "(OraAnalyzeAnyGrant _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraAnalyzeAnyGrant _");
                    
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches OraAuditAnyGrant nodes by type only.
        /// </summary>
        public class OraAuditAnyGrantMatcher : BaseTypeMatcher
        {
            public OraAuditAnyGrantMatcher()
            {
            }

            /// <summary>
            /// Returns success only for an OraAuditAnyGrant node.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraAuditAnyGrant) {
                
                    OraAuditAnyGrant Bstyped = (OraAuditAnyGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// Passes the current result through once on a type match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraAuditAnyGrant) {
                
                    OraAuditAnyGrant Bstyped = (OraAuditAnyGrant)compound;
              
                  yield return BsRMR;
                } else yield break;
            }

          
                /// <summary>
                /// Appends "(OraAuditAnyGrant _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraAuditAnyGrant _");
                    
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches OraAuditSystemGrant nodes by type only.
        /// </summary>
        public class OraAuditSystemGrantMatcher : BaseTypeMatcher
        {
            public OraAuditSystemGrantMatcher()
            {
            }

            /// <summary>
            /// A type test with no property checks.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraAuditSystemGrant) {
                
                    OraAuditSystemGrant Bstyped = (OraAuditSystemGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// Yields currBs once or ends without yielding.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraAuditSystemGrant) {
                
                    OraAuditSystemGrant Bstyped = (OraAuditSystemGrant)compound;
              
                  yield return BsRMR;
                } else yield break;
            }

          
                /// <summary>
                /// Appends "(OraAuditSystemGrant _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraAuditSystemGrant _");
                    
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches OraBackupAnyTableGrant nodes by type only.
        /// </summary>
        public class OraBackupAnyTableGrantMatcher : BaseTypeMatcher
        {
            public OraBackupAnyTableGrantMatcher()
            {
            }

            /// <summary>
            /// Succeeds for an OraBackupAnyTableGrant, fails otherwise.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraBackupAnyTableGrant) {
                
                    OraBackupAnyTableGrant Bstyped = (OraBackupAnyTableGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// A matching node yields the unchanged current result once.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraBackupAnyTableGrant) {
                
                    OraBackupAnyTableGrant Bstyped = (OraBackupAnyTableGrant)compound;
              
                  yield return BsRMR;
                } else yield break;
            }

          
                /// <summary>
                /// Appends "(OraBackupAnyTableGrant _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraBackupAnyTableGrant _");
                    
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches OraBecomeUserGrant nodes by type only.
        /// </summary>
        public class OraBecomeUserGrantMatcher : BaseTypeMatcher
        {
            public OraBecomeUserGrantMatcher()
            {
            }

            /// <summary>
            /// The outcome rests on the node type alone.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraBecomeUserGrant) {
                
                    OraBecomeUserGrant Bstyped = (OraBecomeUserGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// Yields the incoming result once for a match, nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraBecomeUserGrant) {
                
                    OraBecomeUserGrant Bstyped = (OraBecomeUserGrant)compound;
              
                  yield return BsRMR;
                } else yield break;
            }

          
                /// <summary>
                /// Appends "(OraBecomeUserGrant _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraBecomeUserGrant _");
                    
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches OraChangeNotificationGrant nodes by type only.
        /// </summary>
        public class OraChangeNotificationGrantMatcher : BaseTypeMatcher
        {
            public OraChangeNotificationGrantMatcher()
            {
            }

            /// <summary>
            /// Succeeds only for an OraChangeNotificationGrant.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraChangeNotificationGrant) {
                
                    OraChangeNotificationGrant Bstyped = (OraChangeNotificationGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// Gives a single pass-through of currBs on a type match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraChangeNotificationGrant) {
                
                    OraChangeNotificationGrant Bstyped = (OraChangeNotificationGrant)compound;
              
                  yield return BsRMR;
                } else yield break;
            }

          
                /// <summary>
                /// Appends "(OraChangeNotificationGrant _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraChangeNotificationGrant _");
                    
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches OraCommentAnyTableGrant nodes by type only.
        /// </summary>
        public class OraCommentAnyTableGrantMatcher : BaseTypeMatcher
        {
            public OraCommentAnyTableGrantMatcher()
            {
            }

            /// <summary>
            /// A type test; null and other node types give MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraCommentAnyTableGrant) {
                
                    OraCommentAnyTableGrant Bstyped = (OraCommentAnyTableGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// Yields the caller's result once, unchanged, for a matching node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraCommentAnyTableGrant) {
                
                    OraCommentAnyTableGrant Bstyped = (OraCommentAnyTableGrant)compound;
              
                  yield return BsRMR;
                } else yield break;
            }

          
                /// <summary>
                /// Appends "(OraCommentAnyTableGrant _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraCommentAnyTableGrant _");
                    
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches OraCommentMiningModelGrant nodes by type only.
        /// </summary>
        public class OraCommentMiningModelGrantMatcher : BaseTypeMatcher
        {
            public OraCommentMiningModelGrantMatcher()
            {
            }

            /// <summary>
            /// Success depends only on the node being an OraCommentMiningModelGrant.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraCommentMiningModelGrant) {
                
                    OraCommentMiningModelGrant Bstyped = (OraCommentMiningModelGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// One unchanged result on a match, none otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraCommentMiningModelGrant) {
                
                    OraCommentMiningModelGrant Bstyped = (OraCommentMiningModelGrant)compound;
              
                  yield return BsRMR;
                } else yield break;
            }

          
                /// <summary>
                /// Appends "(OraCommentMiningModelGrant _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraCommentMiningModelGrant _");
                    
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches an OraCreateAnalyticViewGrant only if its optional Any value agrees with the
        /// injected OptionMatcher, both on whether a value is present and on the value itself.
        /// </summary>
        public class OraCreateAnalyticViewGrantMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Describes whether an Any value is expected (Specified) and, if so, which atom
            /// matcher checks it. It is set once in the constructor.
            /// </summary>
            private OptionMatcher AnyPropMatcher;
            public OraCreateAnalyticViewGrantMatcher(OptionMatcher AnyPropMatcher)
            {
                this.AnyPropMatcher = AnyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraCreateAnalyticViewGrant) {
                    IMatchResult Bsmr;
                    OraCreateAnalyticViewGrant Bstyped = (OraCreateAnalyticViewGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                    // Four cases. If a value is present and Specified is set, the atom matcher
                    // decides. If there is no value and Specified is not set, the match succeeds.
                    // If a value is present but Specified is not set, or Specified is set but
                    // there is no value, the match fails.
                    if (Bstyped.Any.HasValue && AnyPropMatcher.Specified)
                          Bsmr = AnyPropMatcher.Matcher.MatchAtom(Bstyped.Any.Value);
                    else if (!Bstyped.Any.HasValue && !AnyPropMatcher.Specified)
                          Bsmr = new MatchResult(true);
                    else Bsmr = MatchResult.Fail;
                    // A failed option check returns that failing result straight away, so the base
                    // success is never combined.
                    if (!Bsmr.Success) return Bsmr;

            // Reached only when the option check succeeded; the returned value is the base success
            // combined with that check.
            BsMR = BsMR.Combine(Bsmr);
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// Follows the same four cases as Match, but as a sequence. The matcher's alternatives
            /// are yielded when both sides have a value; currBs is yielded once when neither does;
            /// nothing is yielded on a mismatch or for a node of another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraCreateAnalyticViewGrant) {
                
                    OraCreateAnalyticViewGrant Bstyped = (OraCreateAnalyticViewGrant)compound;
              
                    IEnumerable<IMatchResult> AnyPropMatchings;
                    // The caller's current result is handed to MultiMatchAtom, so each alternative
                    // it produces builds on currBs.
                    if (Bstyped.Any.HasValue && AnyPropMatcher.Specified)
                          AnyPropMatchings = AnyPropMatcher.Matcher.MultiMatchAtom(Bstyped.Any.Value, BsRMR, ctxt);
                    else if (!Bstyped.Any.HasValue && !AnyPropMatcher.Specified)
                          AnyPropMatchings = MatchResult.SingleElementSequence(BsRMR);
                    else yield break;
                    // Every alternative becomes the current result and is yielded in turn. In the
                    // both-absent case, the single-element sequence makes this loop yield currBs
                    // exactly once.
                    foreach(var AnyPropRMR in AnyPropMatchings) {
                      BsRMR = AnyPropRMR;

                      yield return BsRMR;
                    }
                }
            }

          
                /// <summary>
                /// Nests the option matcher's pattern under the Any label, using the same bracket
                /// layout as the translation-profile matcher: "(OraCreateAnalyticViewGrant _:
                /// ((@`_.Any` :" then the option's text then ")))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraCreateAnalyticViewGrant _");
                     
                      builder.Append(": (");
                      builder.Append("(");
                      builder.Append("@`_.Any` :");
                          // The option matcher appends its own text in place, between the label
                          // and the three closing parentheses.
                          AnyPropMatcher.GenerateMatchinePattern(builder);
                      builder.Append(")");
                      builder.Append(")"); 
                       
                    builder.Append(")");
                }
          
        }

        /// <summary>
        /// Matches OraCreateAnyContextGrant nodes by type only.
        /// </summary>
        public class OraCreateAnyContextGrantMatcher : BaseTypeMatcher
        {
            public OraCreateAnyContextGrantMatcher()
            {
            }

            /// <summary>
            /// Returns a new success for an OraCreateAnyContextGrant and MatchResult.Fail for
            /// anything else.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BsMR;
      
                if (compound is OraCreateAnyContextGrant) {
                
                    OraCreateAnyContextGrant Bstyped = (OraCreateAnyContextGrant)compound;
                    
                    BsMR = new MatchResult (true);
                        
                }   else {
                    BsMR = MatchResult.Fail;
                }
          
              return BsMR;
            }

            /// <summary>
            /// Yields currBs once, unchanged, on a type match; otherwise the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult BsRMR = currBs;
          
                if (compound is OraCreateAnyContextGrant) {
                
                    OraCreateAnyContextGrant Bstyped = (OraCreateAnyContextGrant)compound;
              
                  yield return BsRMR;
                } else yield break;
            }

          
                /// <summary>
                /// Appends "(OraCreateAnyContextGrant _)".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraCreateAnyContextGrant _");
                    
                    builder.Append(")");
                }
          
        }

        public partial class OraCreateAnyDirectoryGrantMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Takes no arguments and sets no state.
            /// </summary>
            public OraCreateAnyDirectoryGrantMatcher()
            {
            }
        }
	}
}

/*
 * Defines pattern matchers for a set of AST node types (distribution clauses, a drop external
 * table statement, statement and expression wrappers, and a few keyword nodes). Each matcher first
 * checks the node's runtime type and then checks its properties in a fixed order through
 * sub-matchers supplied at construction. Match returns one combined result and stops at the first
 * property that fails. MultiMatchCompound instead carries a running result through nested loops,
 * so each alternative from one property matcher seeds the next, and every full combination is
 * yielded lazily. Optional properties go through an OptionMatcher, and GenerateMatchinePattern
 * writes a textual pattern in the same property order, joining properties with '&'.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class GPDistributedMatcher : BaseTypeMatcher
			{

						/// <summary>
						/// Yields nothing when the node is not a GPDistributed. Otherwise it passes
						/// on each result from the DistributedOption matcher, starting from currBs.
						/// Because this is an iterator, the type check runs only when enumeration
						/// begins, not when the method is called.
						/// </summary>
						public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				// lastBs is the running result. Each result from an inner matcher replaces it
				// before it is yielded or handed to the next property's matcher.
				IMatchResult lastBs = currBs;
				if( compound is GPDistributed )
				{
					var _1 = ( GPDistributed )compound;

												foreach( var _2 in DistributedOptionPropMatcher.MultiMatchCompound( _1.DistributedOption, lastBs, ctxt ) )
							{
								lastBs = _2;
								yield return lastBs;
							}
 				}
			}

									/// <summary>
									/// Writes the node header and one parenthesised property group.
									/// With a sub-pattern P it produces (GPDistributed _:
									/// ((@`_.DistributedOption` :P))). The sub-matcher appends P
									/// into the same builder, so the parentheses around that call
									/// must stay balanced.
									/// </summary>
									public override void GenerateMatchinePattern( StringBuilder builder )
			{
				builder.Append( '(' );
				builder.Append( @"GPDistributed _" );
				builder.Append( ": (" );
				builder.Append( "(" );
				builder.Append( "@`_.DistributedOption` :" );
				DistributedOptionPropMatcher.GenerateMatchinePattern( builder );
				builder.Append( ")" );
				builder.Append( ")" );
				builder.Append( ')' );
			}
					}

		/// <summary>
		/// Matches a GPDistributedBy node only when its DistributedByBody sequence satisfies the
		/// sequence matcher given at construction.
		/// </summary>
		public class GPDistributedByMatcher : BaseTypeMatcher
			{

									public GPDistributedByMatcher( ISeqMatcher<GPDistributedByBody> DistributedByBodyPropMatcher )
				{
										this.DistributedByBodyPropMatcher = DistributedByBodyPropMatcher;
										}
					/// <summary>
					/// Sequence matcher for the body list. It is set once in the constructor and
					/// read by Match, MultiMatchCompound and GenerateMatchinePattern.
					/// </summary>
					private 				ISeqMatcher<GPDistributedByBody>	DistributedByBodyPropMatcher;


						/// <summary>
						/// Returns Fail for any other node type. On a failing property it returns
						/// that property's result itself rather than Fail, so whatever the failed
						/// result carries reaches the caller.
						/// </summary>
						public override IMatchResult Match(ICompound compound)
				{
					if( compound is GPDistributedBy )
					{
						var _1 = ( GPDistributedBy )compound;
						// Starts from a successful result, so a node whose properties all pass
						// ends with a success built up through Combine.
						IMatchResult match = new MatchResult( true );

												IMatchResult tmpr;
							// The sequence matcher receives 0 together with the whole body list.
							tmpr = DistributedByBodyPropMatcher.Match( 0, _1.DistributedByBody );
							if( !tmpr.Success )
							{
								return tmpr;
							}
							match = match.Combine( tmpr );
										

												return match;
					}
					else
					{
						return MatchResult.Fail;
					}
				}
				/// <summary>
				/// Each alternative the sequence matcher finds for the body list is yielded as it
				/// arrives. If there are no alternatives, nothing is yielded and the caller sees no
				/// match.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult lastBs = currBs;
				if( compound is GPDistributedBy )
				{
					var _1 = ( GPDistributedBy )compound;

												foreach( var _2 in DistributedByBodyPropMatcher.MultiMatch( 0, _1.DistributedByBody, lastBs, ctxt ) )
							{
								lastBs = _2;
								yield return lastBs;
							}
 				}
			}

									public override void GenerateMatchinePattern( StringBuilder builder )
			{
				builder.Append( '(' );
				builder.Append( @"GPDistributedBy _" );
				builder.Append( ": (" );
				builder.Append( "(" );
				builder.Append( "@`_.DistributedByBody` :" );
				DistributedByBodyPropMatcher.GenerateMatchinePattern( builder );
				builder.Append( ")" );
				builder.Append( ")" );
				builder.Append( ')' );
			}
					}

		/// <summary>
		/// Matches a GPDistributedByBody node on its required Column and its optional Opclass.
		/// </summary>
		public class GPDistributedByBodyMatcher : BaseTypeMatcher
			{

									public GPDistributedByBodyMatcher( IMatcher ColumnPropMatcher,
							OptionMatcher OpclassPropMatcher )
				{
										this.ColumnPropMatcher = ColumnPropMatcher;
					this.OpclassPropMatcher = OpclassPropMatcher;
										}
					private 				IMatcher	ColumnPropMatcher;

					/// <summary>
					/// Holds the Opclass rule. Its Specified flag must agree with whether the node
					/// actually has an Opclass value.
					/// </summary>
					private 				OptionMatcher OpclassPropMatcher;



						public override IMatchResult Match(ICompound compound)
				{
					if( compound is GPDistributedByBody )
					{
						var _1 = ( GPDistributedByBody )compound;
						IMatchResult match = new MatchResult( true );

												IMatchResult tmpr;
							tmpr = ColumnPropMatcher.MatchCompound( _1.Column );
							if( !tmpr.Success )
							{
								return tmpr;
							}
							match = match.Combine( tmpr );
						
						// There are three cases. If a value is present and the matcher is
						// specified, the inner matcher decides. If both are absent, the check
						// succeeds. Any mismatch fails: for example, a node with an Opclass and a
						// matcher with Specified false gives Fail.
						if( _1.Opclass.HasValue && OpclassPropMatcher.Specified )
						{
							tmpr = OpclassPropMatcher.Matcher.MatchCompound( _1.Opclass.Value );
						}
						else if( !_1.Opclass.HasValue && !OpclassPropMatcher.Specified )
						{
							tmpr = new MatchResult( true );
						}
						else
						{
							tmpr = MatchResult.Fail;
						}
						if( !tmpr.Success )
						{
							return tmpr;
						}
						match = match.Combine( tmpr );
						

												return match;
					}
					else
					{
						return MatchResult.Fail;
					}
				}
				/// <summary>
				/// Results are combinations of one Column alternative and one Opclass alternative.
				/// For two Column alternatives and one Opclass result each, two results are
				/// yielded.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult lastBs = currBs;
				if( compound is GPDistributedByBody )
				{
					var _1 = ( GPDistributedByBody )compound;
 
						foreach( var _2 in ColumnPropMatcher.MultiMatchCompound( _1.Column, lastBs, ctxt ) )
						{
														lastBs = _2;
							// Each Column alternative becomes the starting result for the Opclass
							// check. That way the Opclass matcher sees whatever the Column match
							// contributed.
							if( _1.Opclass.HasValue && OpclassPropMatcher.Specified )			
						{
							foreach( var _3 in OpclassPropMatcher.Matcher.MultiMatchCompound( _1.Opclass.Value, lastBs, ctxt ) )
								{
																	lastBs = _3;
									yield return lastBs;
																}
						}
						else if( !_1.Opclass.HasValue && !OpclassPropMatcher.Specified )
						{
							yield return lastBs;
						}
						else
						{
							// A presence mismatch ends the whole loop. Whether it occurs depends
							// only on the node and the OptionMatcher, not on the Column
							// alternative, so no later alternative could pass this check either.
							break;
						}
											}
				
				}
			}

									/// <summary>
									/// Properties are joined with '&amp;' in the same order Match
									/// checks them: Column, then Opclass.
									/// </summary>
									public override void GenerateMatchinePattern( StringBuilder builder )
			{
				builder.Append( '(' );
				builder.Append( @"GPDistributedByBody _" );
				builder.Append( ": (" );
				builder.Append( "(" );
				builder.Append( "@`_.Column` :" );
				ColumnPropMatcher.GenerateMatchinePattern( builder );
				builder.Append( ")" );
				builder.Append( '&' );
				builder.Append( "(" );
				builder.Append( "@`_.Opclass` :" );
				OpclassPropMatcher.GenerateMatchinePattern( builder );
				builder.Append( ")" );
				builder.Append( ")" );
				builder.Append( ')' );
			}
					}

		/// <summary>
		/// Matches a GPDistributedRandomlyOrReplicated node on its single RandomlyOrReplicated
		/// property.
		/// </summary>
		public class GPDistributedRandomlyOrReplicatedMatcher : BaseTypeMatcher
			{

									public GPDistributedRandomlyOrReplicatedMatcher( IMatcher RandomlyOrReplicatedPropMatcher )
				{
										this.RandomlyOrReplicatedPropMatcher = RandomlyOrReplicatedPropMatcher;
										}
					private 				IMatcher	RandomlyOrReplicatedPropMatcher;


						public override IMatchResult Match(ICompound compound)
				{
					if( compound is GPDistributedRandomlyOrReplicated )
					{
						var _1 = ( GPDistributedRandomlyOrReplicated )compound;
						IMatchResult match = new MatchResult( true );

												IMatchResult tmpr;
							// RandomlyOrReplicated is checked with the atom forms (MatchAtom and
							// MultiMatchAtom) instead of the compound forms used for node-valued
							// properties.
							tmpr = RandomlyOrReplicatedPropMatcher.MatchAtom( _1.RandomlyOrReplicated );
							if( !tmpr.Success )
							{
								return tmpr;
							}
							match = match.Combine( tmpr );
										

												return match;
					}
					else
					{
						return MatchResult.Fail;
					}
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult lastBs = currBs;
				if( compound is GPDistributedRandomlyOrReplicated )
				{
					var _1 = ( GPDistributedRandomlyOrReplicated )compound;

												foreach( var _2 in RandomlyOrReplicatedPropMatcher.MultiMatchAtom( _1.RandomlyOrReplicated, lastBs, ctxt ) )
							{
								lastBs = _2;
								yield return lastBs;
							}
 				}
			}

									public override void GenerateMatchinePattern( StringBuilder builder )
			{
				builder.Append( '(' );
				builder.Append( @"GPDistributedRandomlyOrReplicated _" );
				builder.Append( ": (" );
				builder.Append( "(" );
				builder.Append( "@`_.RandomlyOrReplicated` :" );
				RandomlyOrReplicatedPropMatcher.GenerateMatchinePattern( builder );
				builder.Append( ")" );
				builder.Append( ")" );
				builder.Append( ')' );
			}
					}

		/// <summary>
		/// Matches a GPDropExternalTableStatement on four properties in this order: the optional
		/// Web atom, the optional IfNotExists node, the TableNames sequence and the Options
		/// sequence.
		/// </summary>
		public class GPDropExternalTableStatementMatcher : BaseTypeMatcher
			{

									public GPDropExternalTableStatementMatcher( OptionMatcher WebPropMatcher,
							OptionMatcher IfNotExistsPropMatcher,
							ISeqMatcher<AnsiSql.AST.SqlName> TableNamesPropMatcher,
							ISeqMatcher<AnsiSql.AST.ISqlDropTableOption> OptionsPropMatcher )
				{
										this.WebPropMatcher = WebPropMatcher;
					this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
					this.TableNamesPropMatcher = TableNamesPropMatcher;
					this.OptionsPropMatcher = OptionsPropMatcher;
										}
					private 				OptionMatcher WebPropMatcher;

					private 				OptionMatcher IfNotExistsPropMatcher;

					private 				ISeqMatcher<AnsiSql.AST.SqlName>	TableNamesPropMatcher;

					private 				ISeqMatcher<AnsiSql.AST.ISqlDropTableOption>	OptionsPropMatcher;



						public override IMatchResult Match(ICompound compound)
				{
					if( compound is GPDropExternalTableStatement )
					{
						var _1 = ( GPDropExternalTableStatement )compound;
						IMatchResult match = new MatchResult( true );

												IMatchResult tmpr;
						
						// Web and IfNotExists follow the same presence-versus-Specified rule as
						// Opclass. Web goes through the atom form and IfNotExists through the
						// compound form.
						if( _1.Web.HasValue && WebPropMatcher.Specified )
						{
							tmpr = WebPropMatcher.Matcher.MatchAtom( _1.Web.Value );
						}
						else if( !_1.Web.HasValue && !WebPropMatcher.Specified )
						{
							tmpr = new MatchResult( true );
						}
						else
						{
							tmpr = MatchResult.Fail;
						}
						if( !tmpr.Success )
						{
							return tmpr;
						}
						match = match.Combine( tmpr );
						
						if( _1.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified )
						{
							tmpr = IfNotExistsPropMatcher.Matcher.MatchCompound( _1.IfNotExists.Value );
						}
						else if( !_1.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified )
						{
							tmpr = new MatchResult( true );
						}
						else
						{
							tmpr = MatchResult.Fail;
						}
						if( !tmpr.Success )
						{
							return tmpr;
						}
						match = match.Combine( tmpr );
											
												// Both sequences are required properties. The list
												// is handed to its sequence matcher whatever its
												// length, so that matcher decides whether an empty
												// list matches.
												tmpr = TableNamesPropMatcher.Match( 0, _1.TableNames );
						if( !tmpr.Success )
						{
							return tmpr;
						}
						match = match.Combine( tmpr );
							
												tmpr = OptionsPropMatcher.Match( 0, _1.Options );
						if( !tmpr.Success )
						{
							return tmpr;
						}
						match = match.Combine( tmpr );
							

												return match;
					}
					else
					{
						return MatchResult.Fail;
					}
				}
				/// <summary>
				/// First builds a candidate sequence for each optional property: either the real
				/// matcher's results, or a one-element sequence holding the current result when
				/// both value and matcher are absent. The nested loops can then treat both cases
				/// the same way.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult lastBs = currBs;
				if( compound is GPDropExternalTableStatement )
				{
					var _1 = ( GPDropExternalTableStatement )compound;
					IEnumerable<IMatchResult> webResults;
 
					if( _1.Web.HasValue && WebPropMatcher.Specified )			
						{
							webResults = WebPropMatcher.Matcher.MultiMatchAtom( _1.Web.Value, lastBs, ctxt );
						}
						else if( !_1.Web.HasValue && !WebPropMatcher.Specified )
						{
							webResults = MatchResult.SingleElementSequence( lastBs );
						}
						else
						{
							// A Web mismatch ends enumeration before anything is yielded.
							yield break;
						}
					
					foreach( var _2 in webResults )
					{
						lastBs = _2;
						IEnumerable<IMatchResult> ifNotExistsResults;
					
					if( _1.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified )			
						{
							ifNotExistsResults = IfNotExistsPropMatcher.Matcher.MultiMatchCompound( _1.IfNotExists.Value, lastBs, ctxt );
						}
						else if( !_1.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified )
						{
							ifNotExistsResults = MatchResult.SingleElementSequence( lastBs );
						}
						else
						{
							// An IfNotExists mismatch ends the Web loop. The mismatch does not
							// depend on which Web alternative is current, so leaving early skips
							// only alternatives that would fail the same way.
							break;
						}
					
						foreach( var _3 in ifNotExistsResults )
						{
							lastBs = _3;
											// Trace: 2 Web alternatives, 1 IfNotExists result and
											// 3 TableNames alternatives, each with 1 Options
											// result, yield 2×1×3×1 = 6 results. Each result
											// extends the result chain of its own Web and
											// TableNames choice.
											foreach( var _4 in TableNamesPropMatcher.MultiMatch( 0, _1.TableNames, lastBs, ctxt ) )
							{
								lastBs = _4;
								foreach( var _5 in OptionsPropMatcher.MultiMatch( 0, _1.Options, lastBs, ctxt ) )
							{
								lastBs = _5;
								yield return lastBs;
							}
 							}
						}
 
				}
				}
			}

									/// <summary>
									/// Writes the four property groups in the same order Match
									/// uses, separated by '&amp;'. Each optional or sequence
									/// sub-matcher appends its own pattern inside its group.
									/// </summary>
									public override void GenerateMatchinePattern( StringBuilder builder )
			{
				builder.Append( '(' );
				builder.Append( @"GPDropExternalTableStatement _" );
				builder.Append( ": (" );
				builder.Append( "(" );
				builder.Append( "@`_.Web` :" );
				WebPropMatcher.GenerateMatchinePattern( builder );
				builder.Append( ")" );
				builder.Append( '&' );
				builder.Append( "(" );
				builder.Append( "@`_.IfNotExists` :" );
				IfNotExistsPropMatcher.GenerateMatchinePattern( builder );
				builder.Append( ")" );
				builder.Append( '&' );
				builder.Append( "(" );
				builder.Append( "@`_.TableNames` :" );
				TableNamesPropMatcher.GenerateMatchinePattern( builder );
				builder.Append( ")" );
				builder.Append( '&' );
				builder.Append( "(" );
				builder.Append( "@`_.Options` :" );
				OptionsPropMatcher.GenerateMatchinePattern( builder );
				builder.Append( ")" );
				builder.Append( ")" );
				builder.Append( ')' );
			}
					}

		/// <summary>
		/// Matches a GPForExpr node on its single Expression node.
		/// </summary>
		public class GPForExprMatcher : BaseTypeMatcher
			{

									public GPForExprMatcher( IMatcher ExpressionPropMatcher )
				{
										this.ExpressionPropMatcher = ExpressionPropMatcher;
										}
					private 				IMatcher	ExpressionPropMatcher;


						public override IMatchResult Match(ICompound compound)
				{
					if( compound is GPForExpr )
					{
						var _1 = ( GPForExpr )compound;
						IMatchResult match = new MatchResult( true );

												IMatchResult tmpr;
							// A failing expression returns at once. Otherwise the expression
							// result is combined into the starting success.
							tmpr = ExpressionPropMatcher.MatchCompound( _1.Expression );
							if( !tmpr.Success )
							{
								return tmpr;
							}
							match = match.Combine( tmpr );
										

												return match;
					}
					else
					{
						return MatchResult.Fail;
					}
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult lastBs = currBs;
				if( compound is GPForExpr )
				{
					var _1 = ( GPForExpr )compound;

												foreach( var _2 in ExpressionPropMatcher.MultiMatchCompound( _1.Expression, lastBs, ctxt ) )
							{
								lastBs = _2;
								yield return lastBs;
							}
 				}
			}

									public override void GenerateMatchinePattern( StringBuilder builder )
			{
				builder.Append( '(' );
				builder.Append( @"GPForExpr _" );
				builder.Append( ": (" );
				builder.Append( "(" );
				builder.Append( "@`_.Expression` :" );
				ExpressionPropMatcher.GenerateMatchinePattern( builder );
				builder.Append( ")" );
				builder.Append( ")" );
				builder.Append( ')' );
			}
					}

		/// <summary>
		/// Matches a GPStat node on its Stat node and an optional Semicolon atom.
		/// </summary>
		public class GPStatMatcher : BaseTypeMatcher
			{

									public GPStatMatcher( IMatcher StatPropMatcher,
							OptionMatcher SemicolonPropMatcher )
				{
										this.StatPropMatcher = StatPropMatcher;
					this.SemicolonPropMatcher = SemicolonPropMatcher;
										}
					private 				IMatcher	StatPropMatcher;

					private 				OptionMatcher SemicolonPropMatcher;



						public override IMatchResult Match(ICompound compound)
				{
					if( compound is GPStat )
					{
						var _1 = ( GPStat )compound;
						IMatchResult match = new MatchResult( true );

												IMatchResult tmpr;
							tmpr = StatPropMatcher.MatchCompound( _1.Stat );
							if( !tmpr.Success )
							{
								return tmpr;
							}
							match = match.Combine( tmpr );
						
						// Same presence rule as the other optional properties. A statement with no
						// semicolon matches only a matcher whose Specified is false.
						if( _1.Semicolon.HasValue && SemicolonPropMatcher.Specified )
						{
							tmpr = SemicolonPropMatcher.Matcher.MatchAtom( _1.Semicolon.Value );
						}
						else if( !_1.Semicolon.HasValue && !SemicolonPropMatcher.Specified )
						{
							tmpr = new MatchResult( true );
						}
						else
						{
							tmpr = MatchResult.Fail;
						}
						if( !tmpr.Success )
						{
							return tmpr;
						}
						match = match.Combine( tmpr );
						

												return match;
					}
					else
					{
						return MatchResult.Fail;
					}
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult lastBs = currBs;
				if( compound is GPStat )
				{
					var _1 = ( GPStat )compound;
 
						foreach( var _2 in StatPropMatcher.MultiMatchCompound( _1.Stat, lastBs, ctxt ) )
						{
														lastBs = _2;
							// Each Stat alternative seeds the Semicolon check. When neither a
							// semicolon nor a specified matcher is present, that Stat alternative
							// is yielded as is.
							if( _1.Semicolon.HasValue && SemicolonPropMatcher.Specified )			
						{
							foreach( var _3 in SemicolonPropMatcher.Matcher.MultiMatchAtom( _1.Semicolon.Value, lastBs, ctxt ) )
								{
																	lastBs = _3;
									yield return lastBs;
																}
						}
						else if( !_1.Semicolon.HasValue && !SemicolonPropMatcher.Specified )
						{
							yield return lastBs;
						}
						else
						{
							// A mismatch does not depend on the Stat alternative, so the loop ends
							// without yielding anything further.
							break;
						}
											}
				
				}
			}

									public override void GenerateMatchinePattern( StringBuilder builder )
			{
				builder.Append( '(' );
				builder.Append( @"GPStat _" );
				builder.Append( ": (" );
				builder.Append( "(" );
				builder.Append( "@`_.Stat` :" );
				StatPropMatcher.GenerateMatchinePattern( builder );
				builder.Append( ")" );
				builder.Append( '&' );
				builder.Append( "(" );
				builder.Append( "@`_.Semicolon` :" );
				SemicolonPropMatcher.GenerateMatchinePattern( builder );
				builder.Append( ")" );
				builder.Append( ")" );
				builder.Append( ')' );
			}
					}

		/// <summary>
		/// Matches a GPWithWithoutValidation node on its single Keyword atom.
		/// </summary>
		public class GPWithWithoutValidationMatcher : BaseTypeMatcher
			{

									public GPWithWithoutValidationMatcher( IMatcher KeywordPropMatcher )
				{
										this.KeywordPropMatcher = KeywordPropMatcher;
										}
					private 				IMatcher	KeywordPropMatcher;


						public override IMatchResult Match(ICompound compound)
				{
					if( compound is GPWithWithoutValidation )
					{
						var _1 = ( GPWithWithoutValidation )compound;
						IMatchResult match = new MatchResult( true );

												IMatchResult tmpr;
							// The keyword is an atom, so the atom match form is used here, and
							// MultiMatchAtom in the multi-match path.
							tmpr = KeywordPropMatcher.MatchAtom( _1.Keyword );
							if( !tmpr.Success )
							{
								return tmpr;
							}
							match = match.Combine( tmpr );
										

												return match;
					}
					else
					{
						return MatchResult.Fail;
					}
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult lastBs = currBs;
				if( compound is GPWithWithoutValidation )
				{
					var _1 = ( GPWithWithoutValidation )compound;

												foreach( var _2 in KeywordPropMatcher.MultiMatchAtom( _1.Keyword, lastBs, ctxt ) )
							{
								lastBs = _2;
								yield return lastBs;
							}
 				}
			}

									public override void GenerateMatchinePattern( StringBuilder builder )
			{
				builder.Append( '(' );
				builder.Append( @"GPWithWithoutValidation _" );
				builder.Append( ": (" );
				builder.Append( "(" );
				builder.Append( "@`_.Keyword` :" );
				KeywordPropMatcher.GenerateMatchinePattern( builder );
				builder.Append( ")" );
				builder.Append( ")" );
				builder.Append( ')' );
			}
					}

		/// <summary>
		/// GPProtocolPrivilege has no properties checked here, so the node type alone decides the
		/// match.
		/// </summary>
		public class GPProtocolPrivilegeMatcher : BaseTypeMatcher
			{

												public override IMatchResult Match(ICompound compound)
				{
					if( compound is GPProtocolPrivilege )
					{
						var _1 = ( GPProtocolPrivilege )compound;
						IMatchResult match = new MatchResult( true );

												return match;
					}
					else
					{
						return MatchResult.Fail;
					}
				}
				/// <summary>
				/// Yields currBs once, unchanged, for a matching node and yields nothing otherwise.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult lastBs = currBs;
				if( compound is GPProtocolPrivilege )
				{
					var _1 = ( GPProtocolPrivilege )compound;

												yield return lastBs;
 				}
				else
				{
					yield break;
				}
			}

									/// <summary>
									/// The pattern holds only the header, for example
									/// (GPProtocolPrivilege _), because there are no property
									/// groups to add.
									/// </summary>
									public override void GenerateMatchinePattern( StringBuilder builder )
			{
				builder.Append( '(' );
				builder.Append( @"GPProtocolPrivilege _" );
				builder.Append( ')' );
			}
					}

		/// <summary>
		/// GPCoordinatorOption, like GPProtocolPrivilege, is matched on node type alone and leaves
		/// the running result unchanged.
		/// </summary>
		public class GPCoordinatorOptionMatcher : BaseTypeMatcher
			{

												public override IMatchResult Match(ICompound compound)
				{
					if( compound is GPCoordinatorOption )
					{
						var _1 = ( GPCoordinatorOption )compound;
						IMatchResult match = new MatchResult( true );

												return match;
					}
					else
					{
						return MatchResult.Fail;
					}
				}
				/// <summary>
				/// Yields the incoming result once for a matching node. For any other node type the
				/// iterator ends empty.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult lastBs = currBs;
				if( compound is GPCoordinatorOption )
				{
					var _1 = ( GPCoordinatorOption )compound;

												yield return lastBs;
 				}
				else
				{
					yield break;
				}
			}

									/// <summary>
									/// Writes only (GPCoordinatorOption _), since no properties are
									/// checked.
									/// </summary>
									public override void GenerateMatchinePattern( StringBuilder builder )
			{
				builder.Append( '(' );
				builder.Append( @"GPCoordinatorOption _" );
				builder.Append( ')' );
			}
					}

		public partial class GPLockTableMatcher : BaseTypeMatcher
			{
					/// <summary>
					/// Optional-property matchers of the same OptionMatcher kind read above through
					/// Specified and Matcher, alongside a sequence matcher over SqlName for the
					/// table name.
					/// </summary>
					private 				OptionMatcher TablePropMatcher;

					private 				OptionMatcher OnlyPropMatcher;

					private 				ISeqMatcher<AnsiSql.AST.SqlName>	TableNamePropMatcher;

					private 				OptionMatcher LockModePropMatcher;

					private 				OptionMatcher NowaitPropMatcher;

					private 				OptionMatcher CoordinatorPropMatcher;
			}
	}
}

/*
 * Structural matchers for several statement node types (TdDelete, TdDerivedPeriodColumn,
 * TdDropConstraint, TdDropErrorTable, TdDropHashIndex, TdDropIndex), each testing a node's runtime
 * type and then its properties against per-property sub-matchers in a fixed order. Match returns
 * one result and stops at the first property that fails. MultiMatchCompound lazily enumerates
 * every combination of the sub-matchers' alternatives, passing the running result from one
 * property to the next. GenerateMatchinePattern writes a textual pattern that lists the properties
 * in the same order. A property held in an OptionMatcher passes only when the node value's
 * presence agrees with whether that matcher is specified.
 */
#pragma warning disable
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
		public partial class TdDeleteMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{

			/// <summary>
			/// Checks eight properties in order: WithIsolatedLoading, Database, User, TableName,
			/// From, Where, Using, All. The first failing sub-result is returned as it is;
			/// otherwise the method returns every passing result combined into r.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult r;
				// A compound of any other type, or null (for which `is` is false), goes straight
				// to the Fail branch at the end.
				if(compound is TdDelete)
				{
					TdDelete n = (TdDelete)compound;
					// r starts as a plain success, and each passing property result is then folded
					// into it with Combine.
					r = new MatchResult(true);
					IMatchResult rp;
					// Four cases for an optional property. If the value is present and the matcher
					// is specified, the decision is delegated to it. If both are absent, the
					// property passes. Present but unspecified, or absent but specified, fails.
					// For example, a node with no WithIsolatedLoading, matched against a matcher
					// that specifies one, fails here.
					if(n.WithIsolatedLoading.HasValue && WithIsolatedLoadingPropMatcher.Specified) 
					{
						// Value is read only after HasValue has been checked, so an empty Option
						// is never unwrapped.
						rp = WithIsolatedLoadingPropMatcher.Matcher.MatchCompound(n.WithIsolatedLoading.Value);
					}
					else if(!n.WithIsolatedLoading.HasValue && !WithIsolatedLoadingPropMatcher.Specified) 
					{
						rp = new MatchResult(true);
					}else{
						rp = MatchResult.Fail;
					}
					// Returning rp rather than r drops the results combined so far, so the caller
					// sees the failing result itself.
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
					if(n.Database.HasValue && DatabasePropMatcher.Specified) 
					{
						// Database, User and All go through MatchAtom, while the other properties
						// in this method go through MatchCompound.
						rp = DatabasePropMatcher.Matcher.MatchAtom(n.Database.Value);
					}
					else if(!n.Database.HasValue && !DatabasePropMatcher.Specified) 
					{
						rp = new MatchResult(true);
					}else{
						rp = MatchResult.Fail;
					}
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
					if(n.User.HasValue && UserPropMatcher.Specified) 
					{
						rp = UserPropMatcher.Matcher.MatchAtom(n.User.Value);
					}
					else if(!n.User.HasValue && !UserPropMatcher.Specified) 
					{
						rp = new MatchResult(true);
					}else{
						rp = MatchResult.Fail;
					}
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
					if(n.TableName.HasValue && TableNamePropMatcher.Specified) 
					{
						rp = TableNamePropMatcher.Matcher.MatchCompound(n.TableName.Value);
					}
					else if(!n.TableName.HasValue && !TableNamePropMatcher.Specified) 
					{
						rp = new MatchResult(true);
					}else{
						rp = MatchResult.Fail;
					}
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
					if(n.From.HasValue && FromPropMatcher.Specified) 
					{
						rp = FromPropMatcher.Matcher.MatchCompound(n.From.Value);
					}
					else if(!n.From.HasValue && !FromPropMatcher.Specified) 
					{
						rp = new MatchResult(true);
					}else{
						rp = MatchResult.Fail;
					}
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
						{
					// Where is read into local c80 for the test, and the else branch reads it
					// again into c81. Both hold the same property, so the four-case rule from
					// WithIsolatedLoading applies unchanged.
					Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWhereClause> c80 = n.Where;
					if(c80.HasValue && WherePropMatcher.Specified) 
					{
						rp = WherePropMatcher.Matcher.MatchCompound(n.Where.Value);
					}
					else 
					{ Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWhereClause> c81 = n.Where;
						if(!c81.HasValue && !WherePropMatcher.Specified) 
						{
							rp = new MatchResult(true);
						}else{
							rp = MatchResult.Fail;
						}
					}
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
						{
					// Using follows the same copy-then-test pattern as Where, with locals c82 and
					// c83.
					Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlUsing> c82 = n.Using;
					if(c82.HasValue && UsingPropMatcher.Specified) 
					{
						rp = UsingPropMatcher.Matcher.MatchCompound(n.Using.Value);
					}
					else 
					{ Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlUsing> c83 = n.Using;
						if(!c83.HasValue && !UsingPropMatcher.Specified) 
						{
							rp = new MatchResult(true);
						}else{
							rp = MatchResult.Fail;
						}
					}
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
					if(n.All.HasValue && AllPropMatcher.Specified) 
					{
						rp = AllPropMatcher.Matcher.MatchAtom(n.All.Value);
					}
					else if(!n.All.HasValue && !AllPropMatcher.Specified) 
					{
						rp = new MatchResult(true);
					}else{
						rp = MatchResult.Fail;
					}
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
				}
			}
				}
				else
				{
					// A non-TdDelete compound fails without any property being looked at.
					r = MatchResult.Fail;
				}
				return r;
			}

			/// <summary>
			/// This is an iterator, so nothing runs until the caller enumerates it. There is one
			/// nested foreach level per property, in the same order as Match. at starts as currBs,
			/// and each level sets it to the current alternative before the next property is
			/// matched, so later sub-matchers build on what earlier ones produced. Each complete
			/// path through all eight levels yields one result. A compound of another type yields
			/// an empty sequence.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound,Zenletia.Common.Tools.Matching.IMatchResult currBs,Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				IMatchResult at = currBs;
				if(compound is TdDelete)
				{
					TdDelete n = (TdDelete)compound;
					System.Collections.Generic.IEnumerable<IMatchResult> s0;
					if(n.WithIsolatedLoading.HasValue && WithIsolatedLoadingPropMatcher.Specified) 
					{
						s0 = WithIsolatedLoadingPropMatcher.Matcher.MultiMatchCompound(n.WithIsolatedLoading.Value , at , ctxt);
					}
					else if(!n.WithIsolatedLoading.HasValue && !WithIsolatedLoadingPropMatcher.Specified) 
					{
						// SingleElementSequence(at) passes the running result on unchanged as
						// exactly one alternative, so an absent, unspecified property neither
						// multiplies nor drops results.
						s0 = MatchResult.SingleElementSequence(at);
					}
					else
					{
						// The presence and Specified tests depend only on n and the matchers, not
						// on at. A mismatch would therefore recur for every alternative, and
						// ending the whole sequence here loses no result.
						yield break;
					}
					foreach (IMatchResult wd in s0)
					{
						System.Collections.Generic.IEnumerable<IMatchResult> s1;
						at = wd;
						if(n.Database.HasValue && DatabasePropMatcher.Specified) 
						{
							s1 = DatabasePropMatcher.Matcher.MultiMatchAtom(n.Database.Value , at , ctxt);
						}
						else if(!n.Database.HasValue && !DatabasePropMatcher.Specified) 
						{
							s1 = MatchResult.SingleElementSequence(at);
						}
						else
						{
							// break leaves the loop over s0, after which the method reaches its
							// end, so the sequence ends just as it would with yield break.
							break;
						}
						foreach (IMatchResult abd in s1)
						{
							System.Collections.Generic.IEnumerable<IMatchResult> s2;
							at = abd;
							if(n.User.HasValue && UserPropMatcher.Specified) 
							{
								s2 = UserPropMatcher.Matcher.MultiMatchAtom(n.User.Value , at , ctxt);
							}
							else if(!n.User.HasValue && !UserPropMatcher.Specified) 
							{
								s2 = MatchResult.SingleElementSequence(at);
							}
							else
							{
								// This yield break ends the whole enumeration even when outer
								// loops still have alternatives, which is correct for the reason
								// given for WithIsolatedLoading.
								yield break;
							}
							foreach (IMatchResult ahd in s2)
							{
								System.Collections.Generic.IEnumerable<IMatchResult> s3;
								at = ahd;
								if(n.TableName.HasValue && TableNamePropMatcher.Specified) 
								{
									s3 = TableNamePropMatcher.Matcher.MultiMatchCompound(n.TableName.Value , at , ctxt);
								}
								else if(!n.TableName.HasValue && !TableNamePropMatcher.Specified) 
								{
									s3 = MatchResult.SingleElementSequence(at);
								}
								else
								{
									yield break;
								}
								foreach (IMatchResult lhd in s3)
								{
									System.Collections.Generic.IEnumerable<IMatchResult> s4;
									Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWhereClause> c84;
									at = lhd;
									if(n.From.HasValue && FromPropMatcher.Specified) 
									{
										s4 = FromPropMatcher.Matcher.MultiMatchCompound(n.From.Value , at , ctxt);
									}
									else if(!n.From.HasValue && !FromPropMatcher.Specified) 
									{
										s4 = MatchResult.SingleElementSequence(at);
									}
									else
									{
										yield break;
									}
									foreach (IMatchResult xhd in s4)
									{
										System.Collections.Generic.IEnumerable<IMatchResult> s5;
										Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlUsing> c85;
										System.Collections.Generic.IEnumerable<IMatchResult> s6;
										at = xhd;
                                        // c84 is reassigned from n.Where in each branch before it
                                        // is read, so its value from an earlier From alternative
                                        // is never reused stale.
                                        c84 = n.Where;
										if(c84.HasValue && WherePropMatcher.Specified) 
										{
											c84 = n.Where;
											s5 = WherePropMatcher.Matcher.MultiMatchCompound(c84.Value , at , ctxt);
										}
										else 
										{ c84 = n.Where;
											if(!c84.HasValue && !WherePropMatcher.Specified) 
											{
												s5 = MatchResult.SingleElementSequence(at);
											}
											else
											{
												yield break;
											}
										}
										foreach (IMatchResult dad in s5)
										{
											// s8 and the s6 declared above are assigned fresh on
											// every pass before their foreach reads them.
											System.Collections.Generic.IEnumerable<IMatchResult> s8;
											at = dad;
                                            c85 = n.Using;
											if(c85.HasValue && UsingPropMatcher.Specified) 
											{
												c85 = n.Using;
												s6 = UsingPropMatcher.Matcher.MultiMatchCompound(c85.Value , at , ctxt);
											}
											else 
											{ c85 = n.Using;
												if(!c85.HasValue && !UsingPropMatcher.Specified) 
												{
													s6 = MatchResult.SingleElementSequence(at);
												}
												else
												{
													yield break;
												}
											}
											foreach (IMatchResult ead in s6)
											{
												at = ead;
												if(n.All.HasValue && AllPropMatcher.Specified) 
												{
													s8 = AllPropMatcher.Matcher.MultiMatchAtom(n.All.Value , at , ctxt);
												}
												else if(!n.All.HasValue && !AllPropMatcher.Specified) 
												{
													s8 = MatchResult.SingleElementSequence(at);
												}
												else
												{
													yield break;
												}
												foreach (IMatchResult fad in s8)
												{
													at = fad;
													// With two From alternatives, three Where
													// alternatives for each, and one for every other
													// property, the caller receives 2 × 3 = 6 results,
													// in depth-first order.
													yield return at;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}


			/// <summary>
			/// Writes "(TdDelete _: (" followed by one "(@`_.Prop` :&lt;sub-pattern&gt;)" group per
			/// property, joined with "&amp;", and then "))". The property order is the same one
			/// Match and MultiMatchCompound use.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdDelete _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.WithIsolatedLoading` :");
				// The sub-matcher appends its own pattern text into the same builder, so nested
				// matchers produce nested pattern text in place.
				this.WithIsolatedLoadingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Database` :");
				this.DatabasePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.User` :");
				this.UserPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TableName` :");
				this.TableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.From` :");
				this.FromPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Where` :");
				this.WherePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Using` :");
				this.UsingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.All` :");
				this.AllPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// These two parentheses close the "(" opened after the colon and the one opened at
				// the very start.
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TdDerivedPeriodColumn nodes. PeriodName and BeginEndColumns are always matched,
		/// while Aas and ValidOrTransaction follow the optional presence-versus-Specified rule.
		/// </summary>
		public class TdDerivedPeriodColumnMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
 
			private Zenletia.Common.Tools.Matching.IMatcher PeriodNamePropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher BeginEndColumnsPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher ValidOrTransactionPropMatcher;
			/// <summary>
			/// Stores the four sub-matchers that Match, MultiMatchCompound and
			/// GenerateMatchinePattern all read.
			/// </summary>
			public TdDerivedPeriodColumnMatcher(Zenletia.Common.Tools.Matching.IMatcher PeriodNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher BeginEndColumnsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValidOrTransactionPropMatcher)
			{
				this.PeriodNamePropMatcher = PeriodNamePropMatcher;
				this.BeginEndColumnsPropMatcher = BeginEndColumnsPropMatcher;
				this.AasPropMatcher = AasPropMatcher;
				this.ValidOrTransactionPropMatcher = ValidOrTransactionPropMatcher;
			}
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult r;
				if(compound is TdDerivedPeriodColumn)
				{
					TdDerivedPeriodColumn n = (TdDerivedPeriodColumn)compound;
					r = new MatchResult(true);
					IMatchResult rp;
					// PeriodName and BeginEndColumns use plain IMatcher fields with no HasValue
					// check, so the node values are passed straight to MatchCompound.
					rp = PeriodNamePropMatcher.MatchCompound(n.PeriodName);
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
					rp = BeginEndColumnsPropMatcher.MatchCompound(n.BeginEndColumns);
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
					// Same four cases as in TdDeleteMatcher: both present delegates to the
					// matcher, both absent passes, and any mismatch fails. Aas is handed to
					// MatchAtom.
					if(n.Aas.HasValue && AasPropMatcher.Specified) 
					{
						rp = AasPropMatcher.Matcher.MatchAtom(n.Aas.Value);
					}
					else if(!n.Aas.HasValue && !AasPropMatcher.Specified) 
					{
						rp = new MatchResult(true);
					}else{
						rp = MatchResult.Fail;
					}
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
					if(n.ValidOrTransaction.HasValue && ValidOrTransactionPropMatcher.Specified) 
					{
						rp = ValidOrTransactionPropMatcher.Matcher.MatchCompound(n.ValidOrTransaction.Value);
					}
					else if(!n.ValidOrTransaction.HasValue && !ValidOrTransactionPropMatcher.Specified) 
					{
						rp = new MatchResult(true);
					}else{
						rp = MatchResult.Fail;
					}
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
				}
				else
				{
					r = MatchResult.Fail;
				}
				return r;
			}

			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound,Zenletia.Common.Tools.Matching.IMatchResult currBs,Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				IMatchResult at = currBs;
				if(compound is TdDerivedPeriodColumn)
				{
					TdDerivedPeriodColumn n = (TdDerivedPeriodColumn)compound;
					// PeriodName alternatives form the outermost loop, and BeginEndColumns is
					// re-enumerated starting from each one, so later properties see bindings from
					// earlier ones.
					foreach (IMatchResult da in PeriodNamePropMatcher.MultiMatchCompound(n.PeriodName , at , ctxt))
					{
						// s12 and s13 are declared at outer levels but always assigned before the
						// loop that reads them.
						System.Collections.Generic.IEnumerable<IMatchResult> s12;
						at = da;
						foreach (IMatchResult r in BeginEndColumnsPropMatcher.MultiMatchCompound(n.BeginEndColumns , at , ctxt))
						{
							System.Collections.Generic.IEnumerable<IMatchResult> s13;
							at = r;
							if(n.Aas.HasValue && AasPropMatcher.Specified) 
							{
								s12 = AasPropMatcher.Matcher.MultiMatchAtom(n.Aas.Value , at , ctxt);
							}
							else if(!n.Aas.HasValue && !AasPropMatcher.Specified) 
							{
								s12 = MatchResult.SingleElementSequence(at);
							}
							else
							{
								// Whether Aas has a value and whether its matcher is specified do
								// not change between alternatives, so ending the whole sequence
								// here drops nothing that could have matched.
								yield break;
							}
							foreach (IMatchResult s in s12)
							{
								at = s;
								if(n.ValidOrTransaction.HasValue && ValidOrTransactionPropMatcher.Specified) 
								{
									s13 = ValidOrTransactionPropMatcher.Matcher.MultiMatchCompound(n.ValidOrTransaction.Value , at , ctxt);
								}
								else if(!n.ValidOrTransaction.HasValue && !ValidOrTransactionPropMatcher.Specified) 
								{
									s13 = MatchResult.SingleElementSequence(at);
								}
								else
								{
									yield break;
								}
								foreach (IMatchResult w in s13)
								{
									at = w;
									// Two PeriodName alternatives with three BeginEndColumns
									// alternatives each, plus absent and unspecified optional
									// properties, yield 2 × 3 = 6 results.
									yield return at;
								}
							}
						}
					}
				}
			}


			/// <summary>
			/// Emits the same pattern shape as the TdDelete pattern, with the four groups
			/// PeriodName, BeginEndColumns, Aas and ValidOrTransaction joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdDerivedPeriodColumn _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PeriodName` :");
				this.PeriodNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.BeginEndColumns` :");
				this.BeginEndColumnsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Aas` :");
				this.AasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ValidOrTransaction` :");
				this.ValidOrTransactionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TdDropConstraint nodes on their single Ident property, which has no optional
		/// handling.
		/// </summary>
		public class TdDropConstraintMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
 
			private Zenletia.Common.Tools.Matching.IMatcher IdentPropMatcher;
			public TdDropConstraintMatcher(Zenletia.Common.Tools.Matching.IMatcher IdentPropMatcher)
			{
				this.IdentPropMatcher = IdentPropMatcher;
			}
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult r;
				if(compound is TdDropConstraint)
				{
					TdDropConstraint n = (TdDropConstraint)compound;
					r = new MatchResult(true);
					IMatchResult rp;
					// With only one property, a success here is the initial success combined with
					// Ident's result, and a failure is returned as it is.
					rp = IdentPropMatcher.MatchCompound(n.Ident);
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
				}
				else
				{
					r = MatchResult.Fail;
				}
				return r;
			}

			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound,Zenletia.Common.Tools.Matching.IMatchResult currBs,Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				IMatchResult at = currBs;
				if(compound is TdDropConstraint)
				{
					TdDropConstraint n = (TdDropConstraint)compound;
					// Each alternative from the Ident matcher is forwarded unchanged, so the count
					// equals that matcher's count, and a node of another type yields nothing.
					foreach (IMatchResult w in IdentPropMatcher.MultiMatchCompound(n.Ident , at , ctxt))
					{
						at = w;
						yield return at;
					}
				}
			}


			/// <summary>
			/// If the Ident matcher writes P, the whole output is "(TdDropConstraint _:
			/// ((@`_.Ident` :P)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdDropConstraint _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Ident` :");
				this.IdentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TdDropErrorTable nodes on their single DataTableName property, following the
		/// same pattern as TdDropConstraintMatcher.
		/// </summary>
		public class TdDropErrorTableMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
 
			private Zenletia.Common.Tools.Matching.IMatcher DataTableNamePropMatcher;
			public TdDropErrorTableMatcher(Zenletia.Common.Tools.Matching.IMatcher DataTableNamePropMatcher)
			{
				this.DataTableNamePropMatcher = DataTableNamePropMatcher;
			}
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult r;
				if(compound is TdDropErrorTable)
				{
					TdDropErrorTable n = (TdDropErrorTable)compound;
					r = new MatchResult(true);
					IMatchResult rp;
					// DataTableName is required and is matched with MatchCompound, with no
					// presence check.
					rp = DataTableNamePropMatcher.MatchCompound(n.DataTableName);
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
				}
				else
				{
					r = MatchResult.Fail;
				}
				return r;
			}

			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound,Zenletia.Common.Tools.Matching.IMatchResult currBs,Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				IMatchResult at = currBs;
				if(compound is TdDropErrorTable)
				{
					TdDropErrorTable n = (TdDropErrorTable)compound;
					// Forwards every alternative from the DataTableName matcher, threaded from
					// currBs.
					foreach (IMatchResult w in DataTableNamePropMatcher.MultiMatchCompound(n.DataTableName , at , ctxt))
					{
						at = w;
						yield return at;
					}
				}
			}


			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdDropErrorTable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DataTableName` :");
				this.DataTableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TdDropHashIndex nodes on their single IndexName property, following the same
		/// pattern as TdDropConstraintMatcher.
		/// </summary>
		public class TdDropHashIndexMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
 
			private Zenletia.Common.Tools.Matching.IMatcher IndexNamePropMatcher;
			public TdDropHashIndexMatcher(Zenletia.Common.Tools.Matching.IMatcher IndexNamePropMatcher)
			{
				this.IndexNamePropMatcher = IndexNamePropMatcher;
			}
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult r;
				if(compound is TdDropHashIndex)
				{
					TdDropHashIndex n = (TdDropHashIndex)compound;
					r = new MatchResult(true);
					IMatchResult rp;
					// IndexName is required, so a failure here fails the whole match.
					rp = IndexNamePropMatcher.MatchCompound(n.IndexName);
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
				}
				else
				{
					r = MatchResult.Fail;
				}
				return r;
			}

			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound,Zenletia.Common.Tools.Matching.IMatchResult currBs,Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				IMatchResult at = currBs;
				if(compound is TdDropHashIndex)
				{
					TdDropHashIndex n = (TdDropHashIndex)compound;
					// Forwards every alternative from the IndexName matcher unchanged.
					foreach (IMatchResult w in IndexNamePropMatcher.MultiMatchCompound(n.IndexName , at , ctxt))
					{
						at = w;
						yield return at;
					}
				}
			}


			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdDropHashIndex _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.IndexName` :");
				this.IndexNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class TdDropIndexMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
 
			/// <summary>
			/// A sequence matcher over TdDropIndexDefinition elements, used on the node's
			/// IndexDefinitions list rather than on a single compound.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.T12Data.Sql.Ast.TdDropIndexDefinition> IndexDefinitionsPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher OrderingPropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher OnTemporaryPropMatcher;
			public TdDropIndexMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.T12Data.Sql.Ast.TdDropIndexDefinition> IndexDefinitionsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OrderingPropMatcher, Zenletia.Common.Tools.Matching.IMatcher OnTemporaryPropMatcher)
			{
				this.IndexDefinitionsPropMatcher = IndexDefinitionsPropMatcher;
				this.OrderingPropMatcher = OrderingPropMatcher;
				this.OnTemporaryPropMatcher = OnTemporaryPropMatcher;
			}
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult r;
				if(compound is TdDropIndex)
				{
					TdDropIndex n = (TdDropIndex)compound;
					r = new MatchResult(true);
					IMatchResult rp;
					// The sequence matcher is called with 0 and the whole IndexDefinitions list,
					// and its failure ends the match before Ordering is looked at.
					rp = IndexDefinitionsPropMatcher.Match(0 , n.IndexDefinitions);
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
					// Ordering is optional and follows the four-case presence-versus-Specified
					// rule, delegating to MatchCompound when both are present.
					if(n.Ordering.HasValue && OrderingPropMatcher.Specified) 
					{
						rp = OrderingPropMatcher.Matcher.MatchCompound(n.Ordering.Value);
					}
					else if(!n.Ordering.HasValue && !OrderingPropMatcher.Specified) 
					{
						rp = new MatchResult(true);
					}else{
						rp = MatchResult.Fail;
					}
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
					// OnTemporary is checked last, through a plain IMatcher with no HasValue test,
					// so the node value is passed as it is.
					rp = OnTemporaryPropMatcher.MatchCompound(n.OnTemporary);
					if(!rp.Success)
					{
						return rp;
					}
					r = r.Combine(rp);
				}
				else
				{
					r = MatchResult.Fail;
				}
				return r;
			}
		}
	}
}

#pragma warning restore

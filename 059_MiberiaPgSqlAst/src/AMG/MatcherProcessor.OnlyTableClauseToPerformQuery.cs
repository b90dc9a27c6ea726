/*
 * Matchers for several PostgreSQL syntax tree node types, each checking a node's properties
 * against sub-matchers supplied at construction. Match tests the node's runtime type, then checks
 * the properties in declaration order. It stops at the first failing result and otherwise folds
 * each success into one result with Combine. MultiMatchCompound does the same lazily for every
 * alternative: each property's matcher receives the result built so far plus the shared context,
 * and every combination that passes all properties is yielded. GenerateMatchinePattern writes a
 * textual pattern that names the node type and joins the property sub-patterns with '&'.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.Pg.Sql.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public partial class PgOnConstraintClauseMatcher : BaseTypeMatcher {

			/// <summary>
			/// Emits "(PgOnConstraintClause _: ((@`_.ConstraintName` :", then the sub-pattern, then
			/// three closing parentheses that close the property clause, the property group and the
			/// node clause in that order.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgOnConstraintClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ConstraintName` :");
				ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a PgOnlyTableClause: Only and Multiply are optional atoms, while ReferenceName
		/// is a compound that is always checked.
		/// </summary>
		public class PgOnlyTableClauseMatcher : BaseTypeMatcher {
			/// <summary>
			/// For an OptionMatcher, Specified tells whether the pattern expects a value; its inner
			/// Matcher is consulted only when both the node value and the pattern are present.
			/// </summary>
			private OptionMatcher OnlyPropMatcher;
			private IMatcher ReferenceNamePropMatcher;
			private OptionMatcher MultiplyPropMatcher;

			public PgOnlyTableClauseMatcher(OptionMatcher OnlyPropMatcher, IMatcher ReferenceNamePropMatcher, OptionMatcher MultiplyPropMatcher) {
				this.OnlyPropMatcher = OnlyPropMatcher;
				this.ReferenceNamePropMatcher = ReferenceNamePropMatcher;
				this.MultiplyPropMatcher = MultiplyPropMatcher;
			}

			/// <summary>
			/// Checks Only, then ReferenceName, then Multiply; the first failure is returned as is,
			/// so later properties are never examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult bs;
				if (compound is PgOnlyTableClause) {
					PgOnlyTableClause c = (PgOnlyTableClause) compound;
					IMatchResult cs;
					// Seeds the accumulated result with a success so each property result can be
					// folded in with Combine.
					bs = new MatchResult(true);
					// Optional rule: value present and pattern specified runs the inner matcher;
					// both absent is a plain success; a one-sided case fails. Example: a node with
					// Only set, checked by a matcher whose Only is unspecified, gives
					// MatchResult.Fail.
					if (c.Only.HasValue && OnlyPropMatcher.Specified) {
						cs = OnlyPropMatcher.Matcher.MatchAtom(c.Only.Value);
					} else 
					if (!(c.Only.HasValue)&& !(OnlyPropMatcher.Specified)) {
						cs = new MatchResult(true);
					} else {
						cs = MatchResult.Fail;
					}
					// Returns the failing result itself rather than the accumulated one.
					if (!(cs.Success)) { return cs; }
					bs = bs.Combine(cs);
					cs = ReferenceNamePropMatcher.MatchCompound(c.ReferenceName);
					if (!(cs.Success)) { return cs; }
					bs = bs.Combine(cs);
					if (c.Multiply.HasValue && MultiplyPropMatcher.Specified) {
						cs = MultiplyPropMatcher.Matcher.MatchAtom(c.Multiply.Value);
					} else 
					if (!(c.Multiply.HasValue)&& !(MultiplyPropMatcher.Specified)) {
						cs = new MatchResult(true);
					} else {
						cs = MatchResult.Fail;
					}
					if (!(cs.Success)) { return cs; }
					bs = bs.Combine(cs);
				} else {
					// A node of any other type yields Fail instead of throwing.
					bs = MatchResult.Fail;
				}
				return bs;
			}

			/// <summary>
			/// Enumerates alternatives through nested loops, Only outermost and Multiply innermost,
			/// so results appear in that nesting order and each one carries bindings from all three
			/// properties.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult ds = currBs;
				if (compound is PgOnlyTableClause) {
					PgOnlyTableClause c = (PgOnlyTableClause) compound;
					IEnumerable<IMatchResult> es;
					if (c.Only.HasValue && OnlyPropMatcher.Specified) {
						es = OnlyPropMatcher.Matcher.MultiMatchAtom(c.Only.Value, ds, ctxt);
					} else 
					if (!(c.Only.HasValue)&& !(OnlyPropMatcher.Specified)) {
						// When both are absent, the current result passes through unchanged as a
						// one-element sequence, so the loop below runs exactly once.
						es = MatchResult.SingleElementSequence(ds);
					} else {
						// A one-sided optional ends the whole enumeration with nothing yielded.
						yield break;
					}
					foreach(var bs in es) {
						// Resetting ds at the top of each iteration restores this branch's result
						// after inner loops have overwritten it.
						ds = bs;
						IEnumerable<IMatchResult> fs;
						// The ds argument is read when this inner enumeration starts, so the
						// reassignments inside the loop do not change what the ReferenceName
						// matcher received.
						foreach(var cs in ReferenceNamePropMatcher.MultiMatchCompound(c.ReferenceName, ds, ctxt)) {
							ds = cs;
							if (c.Multiply.HasValue && MultiplyPropMatcher.Specified) {
								fs = MultiplyPropMatcher.Matcher.MultiMatchAtom(c.Multiply.Value, ds, ctxt);
							} else 
							if (!(c.Multiply.HasValue)&& !(MultiplyPropMatcher.Specified)) {
								fs = MatchResult.SingleElementSequence(ds);
							} else {
								// This ends the entire enumeration, not only the current branch;
								// the Multiply check does not depend on the branch, so it triggers
								// on the first pass, before anything is yielded.
								yield break;
							}
							foreach(var ds1 in fs) {
								ds = ds1;
								yield return ds;
							}
						}
				}	}
			}

			/// <summary>
			/// Writes three property clauses, Only, ReferenceName and Multiply, joined by '&amp;'
			/// inside the node clause.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgOnlyTableClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Only` :");
				OnlyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ReferenceName` :");
				ReferenceNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Multiply` :");
				MultiplyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a PgOutputExpression by handing its OutputExpression sequence to a sequence
		/// sub-matcher.
		/// </summary>
		public class PgOutputExpressionMatcher : BaseTypeMatcher {
			private ISeqMatcher<AnsiSql.AST.SqlExpr> OutputExpressionPropMatcher;

			public PgOutputExpressionMatcher(ISeqMatcher<AnsiSql.AST.SqlExpr> OutputExpressionPropMatcher) {
				this.OutputExpressionPropMatcher = OutputExpressionPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult bs;
				if (compound is PgOutputExpression) {
					PgOutputExpression c = (PgOutputExpression) compound;
					IMatchResult cs;
					bs = new MatchResult(true);
					// The sequence matcher starts at index 0 of the expression sequence; its
					// failure is returned directly.
					cs = OutputExpressionPropMatcher.Match(0, c.OutputExpression);
					if (!(cs.Success)) { return cs; }
					bs = bs.Combine(cs);
				} else {
					bs = MatchResult.Fail;
				}
				return bs;
			}

			/// <summary>
			/// Yields nothing when the node is not a PgOutputExpression; otherwise it passes on
			/// each alternative from the sequence matcher.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult cs = currBs;
				if (compound is PgOutputExpression) {
					PgOutputExpression c = (PgOutputExpression) compound;
					foreach(var bs in OutputExpressionPropMatcher.MultiMatch(0, c.OutputExpression, cs, ctxt)) {
						cs = bs;
						yield return cs;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgOutputExpression _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.OutputExpression` :");
				OutputExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a PgOwnedByName whose NameOrNone property is a two-kind choice: kind 1 holds a
		/// compound and kind 2 an atom.
		/// </summary>
		public class PgOwnedByNameMatcher : BaseTypeMatcher {
			private ChoiceMatcher NameOrNonePropMatcher;

			public PgOwnedByNameMatcher(ChoiceMatcher NameOrNonePropMatcher) {
				this.NameOrNonePropMatcher = NameOrNonePropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult bs;
				if (compound is PgOwnedByName) {
					PgOwnedByName c = (PgOwnedByName) compound;
					IMatchResult cs;
					bs = new MatchResult(true);
					// The node's Kind must equal the matcher's Kind before any value is compared.
					// Example: node Kind 2 against matcher Kind 1 fails without looking at Value2;
					// a Kind other than 1 or 2 fails even when both Kinds agree.
					if (c.NameOrNone.Kind == NameOrNonePropMatcher.Kind) {
						if ( c.NameOrNone.Kind == 1) {
							cs = NameOrNonePropMatcher.Matcher.MatchCompound(c.NameOrNone.Value1);
						} else if ( c.NameOrNone.Kind == 2) {
							cs = NameOrNonePropMatcher.Matcher.MatchAtom(c.NameOrNone.Value2);
						} else {
							cs = MatchResult.Fail;
						}
					} else {
						cs = MatchResult.Fail;
					}
					if (!(cs.Success)) { return cs; }
					bs = bs.Combine(cs);
				} else {
					bs = MatchResult.Fail;
				}
				return bs;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult bs = currBs;
				if (compound is PgOwnedByName) {
					PgOwnedByName c = (PgOwnedByName) compound;
					// When the Kinds differ, the loop is never reached and the enumeration is
					// empty.
					if (c.NameOrNone.Kind == NameOrNonePropMatcher.Kind) {
						IEnumerable<IMatchResult> cs;
						if ( c.NameOrNone.Kind == 1) {
							cs = NameOrNonePropMatcher.Matcher.MultiMatchCompound(c.NameOrNone.Value1, bs, ctxt);
						} else if ( c.NameOrNone.Kind == 2) {
							cs = NameOrNonePropMatcher.Matcher.MultiMatchAtom(c.NameOrNone.Value2, bs, ctxt);
						} else {
							// Only kinds 1 and 2 are handled; any other Kind ends the enumeration
							// with no results.
							yield break;
						}
						foreach(var ds in cs) {
							bs = ds;
							yield return bs;
						}
		}}}

			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgOwnedByName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.NameOrNone` :");
				NameOrNonePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a PgParameterDeclarationValue on five properties in order; ColumnType is
		/// required and the other four are optional.
		/// </summary>
		public class PgParameterDeclarationValueMatcher : BaseTypeMatcher {
			private OptionMatcher ParameterModePropMatcher;
			private OptionMatcher NamePropMatcher;
			private OptionMatcher ParameterMode2PropMatcher;
			private IMatcher ColumnTypePropMatcher;
			private OptionMatcher DefaultValuePropMatcher;

			public PgParameterDeclarationValueMatcher(OptionMatcher ParameterModePropMatcher, OptionMatcher NamePropMatcher, OptionMatcher ParameterMode2PropMatcher, IMatcher ColumnTypePropMatcher, OptionMatcher DefaultValuePropMatcher) {
				this.ParameterModePropMatcher = ParameterModePropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.ParameterMode2PropMatcher = ParameterMode2PropMatcher;
				this.ColumnTypePropMatcher = ColumnTypePropMatcher;
				this.DefaultValuePropMatcher = DefaultValuePropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult bs;
				if (compound is PgParameterDeclarationValue) {
					PgParameterDeclarationValue c = (PgParameterDeclarationValue) compound;
					IMatchResult cs;
					bs = new MatchResult(true);
					if (c.ParameterMode.HasValue && ParameterModePropMatcher.Specified) {
						cs = ParameterModePropMatcher.Matcher.MatchCompound(c.ParameterMode.Value);
					} else 
					if (!(c.ParameterMode.HasValue)&& !(ParameterModePropMatcher.Specified)) {
						cs = new MatchResult(true);
					} else {
						cs = MatchResult.Fail;
					}
					if (!(cs.Success)) { return cs; }
					bs = bs.Combine(cs);
					// Name is read through the AnsiSql SqlParameterDeclaration view of the node;
					// it follows the same optional rule as the other optional properties.
					if (((AnsiSql.AST.SqlParameterDeclaration) c).Name.HasValue && NamePropMatcher.Specified) {
						cs = NamePropMatcher.Matcher.MatchCompound(((AnsiSql.AST.SqlParameterDeclaration) c).Name.Value);
					} else 
					if (!(((AnsiSql.AST.SqlParameterDeclaration) c).Name.HasValue)&& !(NamePropMatcher.Specified)) {
						cs = new MatchResult(true);
					} else {
						cs = MatchResult.Fail;
					}
					if (!(cs.Success)) { return cs; }
					bs = bs.Combine(cs);
					if (c.ParameterMode2.HasValue && ParameterMode2PropMatcher.Specified) {
						cs = ParameterMode2PropMatcher.Matcher.MatchCompound(c.ParameterMode2.Value);
					} else 
					if (!(c.ParameterMode2.HasValue)&& !(ParameterMode2PropMatcher.Specified)) {
						cs = new MatchResult(true);
					} else {
						cs = MatchResult.Fail;
					}
					if (!(cs.Success)) { return cs; }
					bs = bs.Combine(cs);
					// ColumnType has no optional wrapper, so its sub-matcher always runs once the
					// three earlier properties have passed.
					cs = ColumnTypePropMatcher.MatchCompound(c.ColumnType);
					if (!(cs.Success)) { return cs; }
					bs = bs.Combine(cs);
					if (c.DefaultValue.HasValue && DefaultValuePropMatcher.Specified) {
						cs = DefaultValuePropMatcher.Matcher.MatchCompound(c.DefaultValue.Value);
					} else 
					if (!(c.DefaultValue.HasValue)&& !(DefaultValuePropMatcher.Specified)) {
						cs = new MatchResult(true);
					} else {
						cs = MatchResult.Fail;
					}
					if (!(cs.Success)) { return cs; }
					bs = bs.Combine(cs);
				} else {
					bs = MatchResult.Fail;
				}
				return bs;
			}

			/// <summary>
			/// Five nested loops thread the result through ParameterMode, Name, ParameterMode2,
			/// ColumnType and DefaultValue in that order, yielding one result per surviving
			/// combination.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult es = currBs;
				if (compound is PgParameterDeclarationValue) {
					PgParameterDeclarationValue c = (PgParameterDeclarationValue) compound;
					IEnumerable<IMatchResult> ys;
					if (c.ParameterMode.HasValue && ParameterModePropMatcher.Specified) {
						ys = ParameterModePropMatcher.Matcher.MultiMatchCompound(c.ParameterMode.Value, es, ctxt);
					} else 
					if (!(c.ParameterMode.HasValue)&& !(ParameterModePropMatcher.Specified)) {
						ys = MatchResult.SingleElementSequence(es);
					} else {
						yield break;
					}
					foreach(var ds in ys) {
						es = ds;
						IEnumerable<IMatchResult> gs;
						if (c.Name.HasValue && NamePropMatcher.Specified) {
							gs = NamePropMatcher.Matcher.MultiMatchCompound(c.Name.Value, es, ctxt);
						} else 
						if (!(c.Name.HasValue)&& !(NamePropMatcher.Specified)) {
							gs = MatchResult.SingleElementSequence(es);
						} else {
							// This break leaves the loop over ys, and nothing follows that loop,
							// so the enumeration ends with no results, the same outcome as yield
							// break elsewhere.
							break;
						}
						foreach(var fs in gs) {
							es = fs;
							IEnumerable<IMatchResult> bt, hs;
							if (c.ParameterMode2.HasValue && ParameterMode2PropMatcher.Specified) {
								bt = ParameterMode2PropMatcher.Matcher.MultiMatchCompound(c.ParameterMode2.Value, es, ctxt);
							} else 
							if (!(c.ParameterMode2.HasValue)&& !(ParameterMode2PropMatcher.Specified)) {
								bt = MatchResult.SingleElementSequence(es);
							} else {
								// Like the other one-sided optional cases, this stops the whole
								// enumeration rather than skipping to the next alternative.
								yield break;
							}
							foreach(var et in bt) {
								es = et;
								// Each ColumnType alternative builds on the result that came out
								// of the ParameterMode2 level.
								foreach(var gs1 in ColumnTypePropMatcher.MultiMatchCompound(c.ColumnType, es, ctxt)) {
									es = gs1;
									if (c.DefaultValue.HasValue && DefaultValuePropMatcher.Specified) {
										hs = DefaultValuePropMatcher.Matcher.MultiMatchCompound(c.DefaultValue.Value, es, ctxt);
									} else 
									if (!(c.DefaultValue.HasValue)&& !(DefaultValuePropMatcher.Specified)) {
										hs = MatchResult.SingleElementSequence(es);
									} else {
										yield break;
									}
									foreach(var es1 in hs) {
										es = es1;
										yield return es;
									}
		}	}	}	}	}	}

			/// <summary>
			/// Writes the five property clauses joined by '&amp;', in the same order in which Match
			/// checks them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgParameterDeclarationValue _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ParameterMode` :");
				ParameterModePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ParameterMode2` :");
				ParameterMode2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColumnType` :");
				ColumnTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DefaultValue` :");
				DefaultValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a PgParameterDefaultExpr; Default is a choice whose two kinds both hold atoms,
		/// and Expression is a required compound.
		/// </summary>
		public class PgParameterDefaultExprMatcher : BaseTypeMatcher {
			private ChoiceMatcher DefaultPropMatcher;
			private IMatcher ExpressionPropMatcher;

			public PgParameterDefaultExprMatcher(ChoiceMatcher DefaultPropMatcher, IMatcher ExpressionPropMatcher) {
				this.DefaultPropMatcher = DefaultPropMatcher;
				this.ExpressionPropMatcher = ExpressionPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult bs;
				if (compound is PgParameterDefaultExpr) {
					PgParameterDefaultExpr c = (PgParameterDefaultExpr) compound;
					IMatchResult cs;
					bs = new MatchResult(true);
					// Kind must match first; kinds 1 and 2 both go through MatchAtom on their own
					// value, and any other Kind fails.
					if (c.Default.Kind == DefaultPropMatcher.Kind) {
						if ( c.Default.Kind == 1) {
							cs = DefaultPropMatcher.Matcher.MatchAtom(c.Default.Value1);
						} else if ( c.Default.Kind == 2) {
							cs = DefaultPropMatcher.Matcher.MatchAtom(c.Default.Value2);
						} else {
							cs = MatchResult.Fail;
						}
					} else {
						cs = MatchResult.Fail;
					}
					if (!(cs.Success)) { return cs; }
					bs = bs.Combine(cs);
					// Expression is checked only after Default has succeeded.
					cs = ExpressionPropMatcher.MatchCompound(c.Expression);
					if (!(cs.Success)) { return cs; }
					bs = bs.Combine(cs);
				} else {
					bs = MatchResult.Fail;
				}
				return bs;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult cs = currBs;
				if (compound is PgParameterDefaultExpr) {
					PgParameterDefaultExpr c = (PgParameterDefaultExpr) compound;
					// A Kind mismatch leaves the enumeration empty.
					if (c.Default.Kind == DefaultPropMatcher.Kind) {
						IEnumerable<IMatchResult> ds;
						if ( c.Default.Kind == 1) {
							ds = DefaultPropMatcher.Matcher.MultiMatchAtom(c.Default.Value1, cs, ctxt);
						} else if ( c.Default.Kind == 2) {
							ds = DefaultPropMatcher.Matcher.MultiMatchAtom(c.Default.Value2, cs, ctxt);
						} else {
							yield break;
						}
						foreach(var bs in ds) {
							cs = bs;
							// For each Default alternative, every Expression alternative is tried
							// with that alternative's result, and each pair is yielded.
							foreach(var es in ExpressionPropMatcher.MultiMatchCompound(c.Expression, cs, ctxt)) {
								cs = es;
								yield return cs;
		}	}	}	}	}

			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgParameterDefaultExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Default` :");
				DefaultPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expression` :");
				ExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a PgPercRowTypeOrTypeAttribute on a compound Name and an atom Type, both
		/// required.
		/// </summary>
		public class PgPercRowTypeOrTypeAttributeMatcher : BaseTypeMatcher {
			private IMatcher NamePropMatcher;
			private IMatcher TypePropMatcher;

			public PgPercRowTypeOrTypeAttributeMatcher(IMatcher NamePropMatcher, IMatcher TypePropMatcher) {
				this.NamePropMatcher = NamePropMatcher;
				this.TypePropMatcher = TypePropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult bs;
				if (compound is PgPercRowTypeOrTypeAttribute) {
					PgPercRowTypeOrTypeAttribute c = (PgPercRowTypeOrTypeAttribute) compound;
					IMatchResult cs;
					bs = new MatchResult(true);
					// Name is checked before Type, so a Name failure is returned without looking
					// at Type.
					cs = NamePropMatcher.MatchCompound(c.Name);
					if (!(cs.Success)) { return cs; }
					bs = bs.Combine(cs);
					cs = TypePropMatcher.MatchAtom(c.Type);
					if (!(cs.Success)) { return cs; }
					bs = bs.Combine(cs);
				} else {
					bs = MatchResult.Fail;
				}
				return bs;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult cs = currBs;
				if (compound is PgPercRowTypeOrTypeAttribute) {
					PgPercRowTypeOrTypeAttribute c = (PgPercRowTypeOrTypeAttribute) compound;
					foreach(var bs in NamePropMatcher.MultiMatchCompound(c.Name, cs, ctxt)) {
						cs = bs;
						// Each Type alternative extends one Name alternative; with two Name
						// alternatives and three Type alternatives each, up to six results are
						// yielded.
						foreach(var ds in TypePropMatcher.MultiMatchAtom(c.Type, cs, ctxt)) {
							cs = ds;
							yield return cs;
			}	}	}	}

			/// <summary>
			/// Writes the Name and Type clauses joined by '&amp;'.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgPercRowTypeOrTypeAttribute _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Type` :");
				TypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class PgPerformQueryMatcher : BaseTypeMatcher {
			/// <summary>
			/// Choice sub-matcher for the PerformValue property, chosen by its Kind like the other
			/// ChoiceMatcher fields.
			/// </summary>
			private ChoiceMatcher PerformValuePropMatcher;
		}
	}
}

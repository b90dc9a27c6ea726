/*
 * Matches T-SQL syntax tree nodes (backup statements with their mirror, device and WITH clauses,
 * the differential option, bitwise XOR, IS tests and bulk insert) against patterns built from
 * per-property sub-matchers held in fields. Each Match checks the node's runtime type, then tests
 * its properties in declaration order. It stops at the first property that fails and folds the
 * successes together with Combine. The MultiMatchCompound overrides enumerate every combination of
 * property matches through nested lazy loops, passing the current result from each level into the
 * next. GenerateMatchinePattern writes a text form of the same pattern, with properties in the
 * same order. An optional property matches only when the node's HasValue and the sub-matcher's
 * Specified agree.
 */
namespace Miberia.Transact.Sql.Ast.AMG
{
	using System.Collections.Immutable;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	using System.Diagnostics.CodeAnalysis;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

		public partial class TSqlBackupDatabaseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// On failure this returns the failing property's own result rather than a combined
			/// one. On success it returns the fold of all eight property results, checked in the
			/// same order that GenerateMatchinePattern writes them. Any node that is not a
			/// TSqlBackupDatabase gets Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlBackupDatabase)
				{
					var cast = (TSqlBackupDatabase) compound;
					// A plain success is the neutral seed for Combine, so a node whose properties
					// all pass still yields success even if the sub-results add nothing.
					var res = (IMatchResult) new MatchResult(true);
					// Database is an atom, so it goes through MatchAtom; DatabaseName below is a
					// compound and uses MatchCompound.
					var propMatched = DatabasePropMatcher.MatchAtom(cast.Database);
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);

					propMatched = DatabaseNamePropMatcher.MatchCompound(cast.DatabaseName);
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);

					// Rule for an optional property. If the node has a value and the pattern
					// specifies one, the inner matcher decides. If neither has one, it succeeds.
					// Any mismatch fails. For example, a backup without read-write filegroups
					// matched against a pattern that specifies them fails here, before Comma or
					// any later property is looked at.
					if (cast.Read_Write_Filegroups.HasValue && Read_Write_FilegroupsPropMatcher.Specified)
					{
						propMatched = Read_Write_FilegroupsPropMatcher.Matcher.MatchAtom(cast.Read_Write_Filegroups.Value);
					}
					else if (!cast.Read_Write_Filegroups.HasValue && !Read_Write_FilegroupsPropMatcher.Specified)
					{
						propMatched = new MatchResult(true);
					}
					else
					{
						propMatched = MatchResult.Fail;
					}
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);

					if (cast.Comma.HasValue && CommaPropMatcher.Specified)
					{
						propMatched = CommaPropMatcher.Matcher.MatchAtom(cast.Comma.Value);
					}
					else if (!cast.Comma.HasValue && !CommaPropMatcher.Specified)
					{
						propMatched = new MatchResult(true);
					}
					else
					{
						propMatched = MatchResult.Fail;
					}
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);

					// FileOrFilegroups is a sequence property; starting at index 0 hands the
					// sequence matcher the whole list.
					propMatched = FileOrFilegroupsPropMatcher.Match(0, cast.FileOrFilegroups);
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);

					if (cast.ToBackupDevice.HasValue && ToBackupDevicePropMatcher.Specified)
					{
						propMatched = ToBackupDevicePropMatcher.Matcher.MatchCompound(cast.ToBackupDevice.Value);
					}
					else if (!cast.ToBackupDevice.HasValue && !ToBackupDevicePropMatcher.Specified)
					{
						propMatched = new MatchResult(true);
					}
					else
					{
						propMatched = MatchResult.Fail;
					}
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);

					// MirrorToClause is also a sequence, matched from its first element.
					propMatched = MirrorToClausePropMatcher.Match(0, cast.MirrorToClause);
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);

					if (cast.BackupWithClause.HasValue && BackupWithClausePropMatcher.Specified)
					{
						propMatched = BackupWithClausePropMatcher.Matcher.MatchCompound(cast.BackupWithClause.Value);
					}
					else if (!cast.BackupWithClause.HasValue && !BackupWithClausePropMatcher.Specified)
					{
						propMatched = new MatchResult(true);
					}
					else
					{
						propMatched = MatchResult.Fail;
					}
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);
					return res;
				}
				return MatchResult.Fail;
			}
			
			/// <summary>
			/// Lazily yields every result reachable by chaining the sub-matchers. Each loop level
			/// takes one result from the previous property and passes it as the starting result to
			/// the next, so each yielded result carries what all eight properties contributed.
			/// Counts multiply: one Database result, two DatabaseName results and three
			/// FileOrFilegroups results for each give up to six results. A node of another type
			/// gives an empty sequence.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// kw is reassigned at every level before descending, so each inner call always
				// starts from its enclosing loop's current choice.
				IMatchResult kw = currBs;
				if (compound is TSqlBackupDatabase)
				{
					TSqlBackupDatabase cast = (TSqlBackupDatabase) compound;
					foreach (var PropMatched in DatabasePropMatcher.MultiMatchAtom(cast.Database, kw, ctxt))
					{
						kw = PropMatched;
						foreach (var PropMatched2 in DatabaseNamePropMatcher.MultiMatchCompound(cast.DatabaseName, kw, ctxt))
						{
							kw = PropMatched2;
							System.Collections.Generic.IEnumerable<IMatchResult> PropMatched3;
							if (cast.Read_Write_Filegroups.HasValue && Read_Write_FilegroupsPropMatcher.Specified)
							{
								PropMatched3 = Read_Write_FilegroupsPropMatcher.Matcher.MultiMatchAtom(cast.Read_Write_Filegroups.Value, kw, ctxt);
							}
							else if (!cast.Read_Write_Filegroups.HasValue && !Read_Write_FilegroupsPropMatcher.Specified)
							{
								// When neither side has the value, a one-element sequence passes
								// kw through unchanged, so this level adds no branching.
								PropMatched3 = MatchResult.SingleElementSequence(kw);
							}
							else
							{
								// The presence test reads only the node and the matcher, never kw,
								// so a mismatch triggers on the first pass and ends the sequence
								// before anything is yielded. This agrees with Match returning
								// Fail for the same input.
								yield break;
							}
							foreach (var PropMatched4 in PropMatched3)
							{
								kw = PropMatched4;
								System.Collections.Generic.IEnumerable<IMatchResult> PropMatched5;
								if (cast.Comma.HasValue && CommaPropMatcher.Specified)
								{
									PropMatched5 = CommaPropMatcher.Matcher.MultiMatchAtom(cast.Comma.Value, kw, ctxt);
								}
								else if (!cast.Comma.HasValue && !CommaPropMatcher.Specified)
								{
									PropMatched5 = MatchResult.SingleElementSequence(kw);
								}
								else
								{
									yield break;
								}
								foreach (var PropMatched6 in PropMatched5)
								{
									kw = PropMatched6;
									// The sequence matcher may yield several ways to cover the
									// list from index 0, and each one is explored on its own
									// branch.
									foreach (var PropMatched7 in FileOrFilegroupsPropMatcher.MultiMatch(0, cast.FileOrFilegroups, kw, ctxt))
									{
										kw = PropMatched7;
										System.Collections.Generic.IEnumerable<IMatchResult> PropMatched8;
										if (cast.ToBackupDevice.HasValue && ToBackupDevicePropMatcher.Specified)
										{
											PropMatched8 = ToBackupDevicePropMatcher.Matcher.MultiMatchCompound(cast.ToBackupDevice.Value, kw, ctxt);
										}
										else if (!cast.ToBackupDevice.HasValue && !ToBackupDevicePropMatcher.Specified)
										{
											PropMatched8 = MatchResult.SingleElementSequence(kw);
										}
										else
										{
											yield break;
										}
										foreach (var PropMatched9 in PropMatched8)
										{
											kw = PropMatched9;
											foreach (var PropMatched10 in MirrorToClausePropMatcher.MultiMatch(0, cast.MirrorToClause, kw, ctxt))
											{
												kw = PropMatched10;
												System.Collections.Generic.IEnumerable<IMatchResult> PropMatched11;
												if (cast.BackupWithClause.HasValue && BackupWithClausePropMatcher.Specified)
												{
													PropMatched11 = BackupWithClausePropMatcher.Matcher.MultiMatchCompound(cast.BackupWithClause.Value, kw, ctxt);
												}
												else if (!cast.BackupWithClause.HasValue && !BackupWithClausePropMatcher.Specified)
												{
													PropMatched11 = MatchResult.SingleElementSequence(kw);
												}
												else
												{
													yield break;
												}
												foreach (var PropMatched12 in PropMatched11)
												{
													kw = PropMatched12;
													// Only the innermost level yields, so every result
													// produced has passed all eight properties.
													yield return kw;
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
			/// Writes "(TSqlBackupDatabase _: (", then one "(@`_.Name` :&lt;sub-pattern&gt;)" group
			/// per property joined by "&amp;", then the closers. Each sub-pattern is written by a
			/// recursive call into the same builder, so nested matchers produce nested text.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlBackupDatabase _"); builder.Append(": (");
				builder.Append("("); builder.Append("@`_.Database` :"); DatabasePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.DatabaseName` :"); DatabaseNamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.Read_Write_Filegroups` :"); Read_Write_FilegroupsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.Comma` :"); CommaPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.FileOrFilegroups` :"); FileOrFilegroupsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.ToBackupDevice` :"); ToBackupDevicePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.MirrorToClause` :"); MirrorToClausePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.BackupWithClause` :"); BackupWithClausePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				// Closes the property list opened at the end of the type header and the outer
				// group opened first.
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a backup WITH clause, whose only property is a two-way choice between
		/// alternatives.
		/// </summary>
		public class TSqlBackupWithClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Carries both the expected choice kind and the inner matcher used for either
			/// alternative.
			/// </summary>
			ChoiceMatcher WithBackupOptionPropMatcher;

			public TSqlBackupWithClauseMatcher(ChoiceMatcher WithBackupOptionPropMatcher)
			{
				this.WithBackupOptionPropMatcher = WithBackupOptionPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlBackupWithClause)
				{
					var cast = (TSqlBackupWithClause) compound;
					var res = (IMatchResult) new MatchResult(true);
					IMatchResult PropMatched;
					// The node's chosen kind must equal the kind the pattern expects. The same
					// inner matcher is then applied to Value1 or Value2, whichever is active. A
					// pattern expecting Value2 fails at once on a node holding Value1, without
					// inspecting its contents.
					if (cast.WithBackupOption.Kind == WithBackupOptionPropMatcher.Kind)
					{
						if (cast.WithBackupOption.Kind == ChoiceKind.Value1)
						{
							PropMatched = WithBackupOptionPropMatcher.Matcher.MatchCompound(cast.WithBackupOption.Value1);
						}
						else
						if (cast.WithBackupOption.Kind == ChoiceKind.Value2)
						{
							PropMatched = WithBackupOptionPropMatcher.Matcher.MatchCompound(cast.WithBackupOption.Value2);
						}
						else
						{
							// Reached when the kinds agree but are neither Value1 nor Value2;
							// there is no alternative to inspect.
							PropMatched = MatchResult.Fail;
						}
						
					}
					else
					{
						PropMatched = MatchResult.Fail;
					}
					if (PropMatched.Success == false)
					{
						return PropMatched;
					}
					res = res.Combine(PropMatched);
					return res;
				}
				return MatchResult.Fail;
			}
			
			/// <summary>
			/// The single choice property is the whole match, so this yields the inner matcher's
			/// results one by one.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult kw = currBs;
				if (compound is TSqlBackupWithClause)
				{
					TSqlBackupWithClause cast = (TSqlBackupWithClause) compound;
					// A kind mismatch produces an empty sequence here rather than an explicit
					// Fail.
					if (cast.WithBackupOption.Kind == WithBackupOptionPropMatcher.Kind)
					{
						System.Collections.Generic.IEnumerable<IMatchResult> PropMatched;
						if (cast.WithBackupOption.Kind == ChoiceKind.Value1)
						{
							PropMatched = WithBackupOptionPropMatcher.Matcher.MultiMatchCompound(cast.WithBackupOption.Value1, kw, ctxt);
						}
						else
						if (cast.WithBackupOption.Kind == ChoiceKind.Value2)
						{
							PropMatched = WithBackupOptionPropMatcher.Matcher.MultiMatchCompound(cast.WithBackupOption.Value2, kw, ctxt);
						}
						else
						{
							// Any kind other than the two alternatives ends the sequence before
							// anything is yielded.
							yield break;
						}
						
						foreach (var PropMatched2 in PropMatched)
						{
							kw = PropMatched2;
							yield return kw;
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlBackupWithClause _"); builder.Append(": (");
				builder.Append("("); builder.Append("@`_.WithBackupOption` :"); WithBackupOptionPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a mirror clause by its single compound ToBackupDevice property.
		/// </summary>
		public class TSqlMirrorToClauseMatcher : BaseTypeMatcher
		{
			IMatcher ToBackupDevicePropMatcher;

			public TSqlMirrorToClauseMatcher(IMatcher ToBackupDevicePropMatcher)
			{
				this.ToBackupDevicePropMatcher = ToBackupDevicePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlMirrorToClause)
				{
					var cast = (TSqlMirrorToClause) compound;
					var res = (IMatchResult) new MatchResult(true);
					// The matcher result is returned as-is on failure; success is combined onto
					// the seed like the other matchers.
					var propMatched = ToBackupDevicePropMatcher.MatchCompound(cast.ToBackupDevice);
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);
					return res;
				}
				return MatchResult.Fail;
			}
			
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult kw = currBs;
				if (compound is TSqlMirrorToClause)
				{
					TSqlMirrorToClause cast = (TSqlMirrorToClause) compound;
					// Each result of the device matcher is yielded directly, so this matcher adds
					// no branching of its own.
					foreach (var PropMatched in ToBackupDevicePropMatcher.MultiMatchCompound(cast.ToBackupDevice, kw, ctxt))
					{
						kw = PropMatched;
						yield return kw;
					}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlMirrorToClause _"); builder.Append(": (");
				builder.Append("("); builder.Append("@`_.ToBackupDevice` :"); ToBackupDevicePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a backup-device target whose property is a sequence of SQL expressions, matched
		/// from the start of the list.
		/// </summary>
		public class TSqlToBackupDeviceMatcher : BaseTypeMatcher
		{
			ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> BackupDevicePropMatcher;

			public TSqlToBackupDeviceMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> BackupDevicePropMatcher)
			{
				this.BackupDevicePropMatcher = BackupDevicePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlToBackupDevice)
				{
					var cast = (TSqlToBackupDevice) compound;
					var res = (IMatchResult) new MatchResult(true);
					// Index 0 makes the sequence matcher consider the whole BackupDevice list
					// rather than a suffix of it.
					var propMatched = BackupDevicePropMatcher.Match(0, cast.BackupDevice);
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);
					return res;
				}
				return MatchResult.Fail;
			}
			
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult kw = currBs;
				if (compound is TSqlToBackupDevice)
				{
					TSqlToBackupDevice cast = (TSqlToBackupDevice) compound;
					// A sequence matcher can cover the same list in several ways, and each is
					// yielded as a separate result.
					foreach (var PropMatched in BackupDevicePropMatcher.MultiMatch(0, cast.BackupDevice, kw, ctxt))
					{
						kw = PropMatched;
						yield return kw;
					}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlToBackupDevice _"); builder.Append(": (");
				builder.Append("("); builder.Append("@`_.BackupDevice` :"); BackupDevicePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// The differential option has no properties, so a type check is the entire match.
		/// </summary>
		public class TSqlWithDifferentialMatcher : BaseTypeMatcher
		{
			public TSqlWithDifferentialMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlWithDifferential)
				{
					var cast = (TSqlWithDifferential) compound;
					var res = (IMatchResult) new MatchResult(true);
					return res;
				}
				return MatchResult.Fail;
			}
			
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult kw = currBs;
				// Exactly one result is yielded, the incoming result unchanged, because there is
				// nothing to bind.
				if (compound is TSqlWithDifferential)
				{
					TSqlWithDifferential cast = (TSqlWithDifferential) compound;
					yield return kw;
				}
			}
			
			/// <summary>
			/// The pattern text is only "(TSqlWithDifferential _)", with no property list, since
			/// there is nothing to constrain.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlWithDifferential _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an XOR expression by its Left and Right operands, in that order.
		/// </summary>
		public class TSqlBitwiseExclusiveOrMatcher : BaseTypeMatcher
		{
			IMatcher LeftPropMatcher;
			IMatcher RightPropMatcher;

			public TSqlBitwiseExclusiveOrMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlBitwiseExclusiveOr)
				{
					var cast = (TSqlBitwiseExclusiveOr) compound;
					var res = (IMatchResult) new MatchResult(true);
					var propMatched = LeftPropMatcher.MatchCompound(cast.Left);
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);

					// Right is only tried after Left succeeded; a failing Left skips it entirely.
					propMatched = RightPropMatcher.MatchCompound(cast.Right);
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);
					return res;
				}
				return MatchResult.Fail;
			}
			
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult kw = currBs;
				if (compound is TSqlBitwiseExclusiveOr)
				{
					TSqlBitwiseExclusiveOr cast = (TSqlBitwiseExclusiveOr) compound;
					// Right is re-run for every Left result, so two Left results and three Right
					// results for each yield six combinations.
					foreach (var PropMatched in LeftPropMatcher.MultiMatchCompound(cast.Left, kw, ctxt))
					{
						kw = PropMatched;
						foreach (var PropMatched2 in RightPropMatcher.MultiMatchCompound(cast.Right, kw, ctxt))
						{
							kw = PropMatched2;
							yield return kw;
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlBitwiseExclusiveOr _"); builder.Append(": (");
				builder.Append("("); builder.Append("@`_.Left` :"); LeftPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.Right` :"); RightPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an IS test made of a Left operand, an optional Not and a Right operand.
		/// </summary>
		public class TSqlIsMatcher : BaseTypeMatcher
		{
			IMatcher LeftPropMatcher;
			OptionMatcher NotPropMatcher;
			IMatcher RightPropMatcher;

			public TSqlIsMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.NotPropMatcher = NotPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlIs)
				{
					var cast = (TSqlIs) compound;
					var res = (IMatchResult) new MatchResult(true);
					var propMatched = LeftPropMatcher.MatchCompound(cast.Left);
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);

					// Same presence rule as the backup matcher: "IS NOT" only matches a pattern
					// that specifies Not, and plain "IS" only matches one that leaves it
					// unspecified.
					if (cast.Not.HasValue && NotPropMatcher.Specified)
					{
						propMatched = NotPropMatcher.Matcher.MatchAtom(cast.Not.Value);
					}
					else if (!cast.Not.HasValue && !NotPropMatcher.Specified)
					{
						propMatched = new MatchResult(true);
					}
					else
					{
						propMatched = MatchResult.Fail;
					}
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);

					propMatched = RightPropMatcher.MatchCompound(cast.Right);
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);
					return res;
				}
				return MatchResult.Fail;
			}
			
			/// <summary>
			/// Nested the same way as the other matchers: Left, then Not, then Right, yielding only
			/// from the innermost loop.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult kw = currBs;
				if (compound is TSqlIs)
				{
					TSqlIs cast = (TSqlIs) compound;
					foreach (var PropMatched in LeftPropMatcher.MultiMatchCompound(cast.Left, kw, ctxt))
					{
						kw = PropMatched;
						System.Collections.Generic.IEnumerable<IMatchResult> PropMatched2;
						if (cast.Not.HasValue && NotPropMatcher.Specified)
						{
							PropMatched2 = NotPropMatcher.Matcher.MultiMatchAtom(cast.Not.Value, kw, ctxt);
						}
						else if (!cast.Not.HasValue && !NotPropMatcher.Specified)
						{
							// With Not absent on both sides, the current result passes through
							// once with no branching.
							PropMatched2 = MatchResult.SingleElementSequence(kw);
						}
						else
						{
							// This leaves the loop over Left results. Nothing follows that loop,
							// so the sequence ends; because the test ignores kw, this happens
							// before any result is yielded.
							break;
						}
						foreach (var PropMatched3 in PropMatched2)
						{
							kw = PropMatched3;
							// Right is matched once for each surviving Left and Not combination.
							foreach (var PropMatched4 in RightPropMatcher.MultiMatchCompound(cast.Right, kw, ctxt))
							{
								kw = PropMatched4;
								yield return kw;
							}
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlIs _"); builder.Append(": (");
				builder.Append("("); builder.Append("@`_.Left` :"); LeftPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.Not` :"); NotPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.Right` :"); RightPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class TSqlBulkInsertMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matchers for the target object name and the data file; both are required
			/// compounds.
			/// </summary>
			IMatcher ObjectNamePropMatcher;
			IMatcher DataFilePropMatcher;
			/// <summary>
			/// Wraps the optional WITH part of the statement; Specified says whether the pattern
			/// expects it.
			/// </summary>
			OptionMatcher WithPropMatcher;

			public TSqlBulkInsertMatcher(IMatcher ObjectNamePropMatcher, IMatcher DataFilePropMatcher, OptionMatcher WithPropMatcher)
			{
				this.ObjectNamePropMatcher = ObjectNamePropMatcher;
				this.DataFilePropMatcher = DataFilePropMatcher;
				this.WithPropMatcher = WithPropMatcher;
			}
			/// <summary>
			/// Checks ObjectName, then DataFile, then the optional With. It returns the first
			/// failing result unchanged, or the combined success of all three.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlBulkInsert)
				{
					var cast = (TSqlBulkInsert) compound;
					var res = (IMatchResult) new MatchResult(true);
					var propMatched = ObjectNamePropMatcher.MatchCompound(cast.ObjectName);
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);

					propMatched = DataFilePropMatcher.MatchCompound(cast.DataFile);
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);

					// With is an optional compound, so the inner matcher gets its Value through
					// MatchCompound. A mismatch in presence fails regardless of the other two
					// properties.
					if (cast.With.HasValue && WithPropMatcher.Specified)
					{
						propMatched = WithPropMatcher.Matcher.MatchCompound(cast.With.Value);
					}
					else if (!cast.With.HasValue && !WithPropMatcher.Specified)
					{
						propMatched = new MatchResult(true);
					}
					else
					{
						propMatched = MatchResult.Fail;
					}
					if (propMatched.Success == false)
					{
						return propMatched;
					}
					res = res.Combine(propMatched);
					return res;
				}
				// Any node that is not a TSqlBulkInsert fails without looking at properties.
				return MatchResult.Fail;
			}
		}
	}
}

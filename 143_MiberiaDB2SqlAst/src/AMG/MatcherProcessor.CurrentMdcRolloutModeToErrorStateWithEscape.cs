/*
 * Type-driven matchers for a set of DB2 SQL AST node classes, each nested in MatcherProcessor and
 * built on BaseTypeMatcher. Every matcher here first tests the runtime type of the compound it is
 * given. Match gives a single success or failure. MultiMatchCompound lazily yields each way the
 * node can match, starting from a running match result passed in by the caller.
 * GenerateMatchinePattern writes the matcher as text. Leaf matchers check only the type. The
 * role-name and error-state matchers hold child matchers for their properties and run them in a
 * fixed property order. They merge child results with Combine in Match, or by threading the latest
 * result into the next child in MultiMatchCompound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.Linq;

namespace Miberia.DB2.Sql.Ast.AMG
{
	/// <summary>
	/// A section of generated integration code for matching AST compounds and atoms.
	/// </summary>
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
		public partial class Db2CurrentMdcRolloutModeMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Yields the incoming result unchanged exactly once when the node is a
			/// Db2CurrentMdcRolloutMode, and nothing otherwise. A leaf adds no bindings of its own,
			/// so an empty sequence is how a type mismatch reaches the caller.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// multi matching a tree with no named submatches.
				IMatchResult c = currBs;
				if (compound is Db2CurrentMdcRolloutMode)
				{
					var o = (Db2CurrentMdcRolloutMode)compound;
					yield return c;
				}
			}

			/// <summary>
			/// Writes "(Db2CurrentMdcRolloutMode _)": the type name followed by the placeholder _
			/// for the node itself, in parentheses so it can be nested inside a parent matcher's
			/// pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2CurrentMdcRolloutMode _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Leaf matcher with no property checks. Acceptance depends only on the runtime type, so a
		/// subclass of Db2CurrentOptimizationProfile matches as well.
		/// </summary>
		public class Db2CurrentOptimizationProfileMatcher : BaseTypeMatcher
		{
			public Db2CurrentOptimizationProfileMatcher()
			{
			}

			/// <summary>
			/// Returns a fresh success for any Db2CurrentOptimizationProfile and the shared
			/// MatchResult.Fail for anything else, including null, because an is test on null is
			/// false.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is Db2CurrentOptimizationProfile)
				{
					var o = (Db2CurrentOptimizationProfile)compound;
					r = new MatchResult(true);
				}
				else
					r = MatchResult.Fail;

				return r;
			}

			/// <summary>
			/// Yields currBs once on a type match, passing the bindings collected by enclosing
			/// matchers through untouched. A mismatch yields nothing, which prunes that branch of
			/// the caller's search.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// multi matching a tree with no named submatches.
				IMatchResult c = currBs;
				if (compound is Db2CurrentOptimizationProfile)
				{
					var o = (Db2CurrentOptimizationProfile)compound;
					yield return c;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2CurrentOptimizationProfile _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Same type-only scheme as the leaf matchers above, applied to Db2CurrentPackagePath.
		/// </summary>
		public class Db2CurrentPackagePathMatcher : BaseTypeMatcher
		{
			public Db2CurrentPackagePathMatcher()
			{
			}
		
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is Db2CurrentPackagePath)
				{
					var o = (Db2CurrentPackagePath)compound;
					r = new MatchResult(true);
				}
				else
					r = MatchResult.Fail;

				return r;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// multi matching a tree with no named submatches.
				IMatchResult c = currBs;
				if (compound is Db2CurrentPackagePath)
				{
					var o = (Db2CurrentPackagePath)compound;
					yield return c;
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2CurrentPackagePath _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Type-only leaf matcher for Db2CurrentPath. It is separate from the package-path matcher,
		/// since each class accepts only its own node type and subclasses of it.
		/// </summary>
		public class Db2CurrentPathMatcher : BaseTypeMatcher
		{
			public Db2CurrentPathMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is Db2CurrentPath)
				{
					var o = (Db2CurrentPath)compound;
					r = new MatchResult(true);
				}
				else
					r = MatchResult.Fail;

				return r;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// multi matching a tree with no named submatches.
				IMatchResult c = currBs;
				if (compound is Db2CurrentPath)
				{
					var o = (Db2CurrentPath)compound;
					yield return c;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2CurrentPath _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Type-only leaf matcher for Db2CurrentQueryOptimization. Its Match, multi-match and
		/// pattern text follow the same three-step shape as the other leaves.
		/// </summary>
		public class Db2CurrentQueryOptimizationMatcher : BaseTypeMatcher
		{
			public Db2CurrentQueryOptimizationMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is Db2CurrentQueryOptimization)
				{
					var o = (Db2CurrentQueryOptimization)compound;
					r = new MatchResult(true);
				}
				else
					r = MatchResult.Fail;

				return r;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// multi matching a tree with no named submatches.
				IMatchResult c = currBs;
				if (compound is Db2CurrentQueryOptimization)
				{
					var o = (Db2CurrentQueryOptimization)compound;
					yield return c;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2CurrentQueryOptimization _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Type-only leaf matcher for Db2CurrentRefreshAge. No value carried by the node is
		/// examined, so every instance matches.
		/// </summary>
		public class Db2CurrentRefreshAgeMatcher : BaseTypeMatcher
		{
			public Db2CurrentRefreshAgeMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is Db2CurrentRefreshAge)
				{
					var o = (Db2CurrentRefreshAge)compound;
					r = new MatchResult(true);
				}
				else
					r = MatchResult.Fail;

				return r;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// multi matching a tree with no named submatches.
				IMatchResult c = currBs;
				if (compound is Db2CurrentRefreshAge)
				{
					var o = (Db2CurrentRefreshAge)compound;
					yield return c;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2CurrentRefreshAge _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Type-only leaf matcher for Db2CurrentSqlCcflags.
		/// </summary>
		public class Db2CurrentSqlCcflagsMatcher : BaseTypeMatcher
		{
			public Db2CurrentSqlCcflagsMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is Db2CurrentSqlCcflags)
				{
					var o = (Db2CurrentSqlCcflags)compound;
					r = new MatchResult(true);
				}
				else
					r = MatchResult.Fail;

				return r;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// multi matching a tree with no named submatches.
				IMatchResult c = currBs;
				if (compound is Db2CurrentSqlCcflags)
				{
					var o = (Db2CurrentSqlCcflags)compound;
					yield return c;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2CurrentSqlCcflags _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Type-only leaf matcher for Db2CurrentTemporalBusinessTime. The is test keeps it from
		/// accepting the system-time node below unless that class derives from this one.
		/// </summary>
		public class Db2CurrentTemporalBusinessTimeMatcher : BaseTypeMatcher
		{
			public Db2CurrentTemporalBusinessTimeMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is Db2CurrentTemporalBusinessTime)
				{
					var o = (Db2CurrentTemporalBusinessTime)compound;
					r = new MatchResult(true);
				}
				else
					r = MatchResult.Fail;

				return r;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// multi matching a tree with no named submatches.
				IMatchResult c = currBs;
				if (compound is Db2CurrentTemporalBusinessTime)
				{
					var o = (Db2CurrentTemporalBusinessTime)compound;
					yield return c;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2CurrentTemporalBusinessTime _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Type-only leaf matcher for Db2CurrentTemporalSystemTime.
		/// </summary>
		public class Db2CurrentTemporalSystemTimeMatcher : BaseTypeMatcher
		{
			public Db2CurrentTemporalSystemTimeMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is Db2CurrentTemporalSystemTime)
				{
					var o = (Db2CurrentTemporalSystemTime)compound;
					r = new MatchResult(true);
				}
				else
					r = MatchResult.Fail;

				return r;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// multi matching a tree with no named submatches.
				IMatchResult c = currBs;
				if (compound is Db2CurrentTemporalSystemTime)
				{
					var o = (Db2CurrentTemporalSystemTime)compound;
					yield return c;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2CurrentTemporalSystemTime _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Type-only leaf matcher for Db2CurrentTimezone. Db2CurrentUnderscoreTimezone is tested
		/// separately by its own matcher below.
		/// </summary>
		public class Db2CurrentTimezoneMatcher : BaseTypeMatcher
		{
			public Db2CurrentTimezoneMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is Db2CurrentTimezone)
				{
					var o = (Db2CurrentTimezone)compound;
					r = new MatchResult(true);
				}
				else
					r = MatchResult.Fail;

				return r;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// multi matching a tree with no named submatches.
				IMatchResult c = currBs;
				if (compound is Db2CurrentTimezone)
				{
					var o = (Db2CurrentTimezone)compound;
					yield return c;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2CurrentTimezone _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Type-only leaf matcher for Db2CurrentUnderscoreServer.
		/// </summary>
		public class Db2CurrentUnderscoreServerMatcher : BaseTypeMatcher
		{
			public Db2CurrentUnderscoreServerMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is Db2CurrentUnderscoreServer)
				{
					var o = (Db2CurrentUnderscoreServer)compound;
					r = new MatchResult(true);
				}
				else
					r = MatchResult.Fail;

				return r;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// multi matching a tree with no named submatches.
				IMatchResult c = currBs;
				if (compound is Db2CurrentUnderscoreServer)
				{
					var o = (Db2CurrentUnderscoreServer)compound;
					yield return c;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2CurrentUnderscoreServer _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Type-only leaf matcher for Db2CurrentUnderscoreTimezone.
		/// </summary>
		public class Db2CurrentUnderscoreTimezoneMatcher : BaseTypeMatcher
		{
			public Db2CurrentUnderscoreTimezoneMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is Db2CurrentUnderscoreTimezone)
				{
					var o = (Db2CurrentUnderscoreTimezone)compound;
					r = new MatchResult(true);
				}
				else
					r = MatchResult.Fail;

				return r;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// multi matching a tree with no named submatches.
				IMatchResult c = currBs;
				if (compound is Db2CurrentUnderscoreTimezone)
				{
					var o = (Db2CurrentUnderscoreTimezone)compound;
					yield return c;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2CurrentUnderscoreTimezone _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Type-only leaf matcher for Db2ControlAction. It is the last leaf in this section before
		/// the matchers that inspect properties.
		/// </summary>
		public class Db2ControlActionMatcher : BaseTypeMatcher
		{
			public Db2ControlActionMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is Db2ControlAction)
				{
					var o = (Db2ControlAction)compound;
					r = new MatchResult(true);
				}
				else
					r = MatchResult.Fail;

				return r;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// multi matching a tree with no named submatches.
				IMatchResult c = currBs;
				if (compound is Db2ControlAction)
				{
					var o = (Db2ControlAction)compound;
					yield return c;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2ControlAction _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a Db2RoleName and also checks its two properties: Object through an atom matcher
		/// and RoleName through a compound matcher, both supplied by the caller.
		/// </summary>
		public class Db2RoleNameMatcher : BaseTypeMatcher
		{
			IMatcher ObjectPropMatcher;
			IMatcher RoleNamePropMatcher;

			/// <summary>
			/// Both child matchers must be non-null by the time a Db2RoleName is matched, since
			/// every path through Match and MultiMatchCompound calls them.
			/// </summary>
			public Db2RoleNameMatcher(IMatcher ObjectPropMatcher, IMatcher RoleNamePropMatcher)
			{
				this.ObjectPropMatcher = ObjectPropMatcher;
				this.RoleNamePropMatcher = RoleNamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is Db2RoleName)
				{
					var o = (Db2RoleName)compound;
					IMatchResult mr;
					// Starts from a plain success and folds in each property result. Object is
					// checked before RoleName, and the first failing child result is returned as
					// is, so RoleName is never examined when Object fails.
					r = new MatchResult(true);
					mr = ObjectPropMatcher.MatchAtom(o.Object);
					if (!mr.Success)
					{
						return mr;
					}
					// The Object result is accumulated into r with Combine before RoleName is
					// tried. On success r therefore carries both children's results.
					r = r.Combine(mr);
					mr = RoleNamePropMatcher.MatchCompound(o.RoleName);
					if (!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
				}
				else
					r = MatchResult.Fail;

				return r;
			}

			/// <summary>
			/// Enumerates the cross product of child matches: each Object result seeds a new
			/// RoleName search. For example, 2 Object results with 3 RoleName results each give 6
			/// results, in Object-major order.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// multi matching a tree with at least one named submatch.
				IMatchResult x = currBs;
				if (compound is Db2RoleName)
				{
					var o = (Db2RoleName)compound;
					foreach (var m0 in ObjectPropMatcher.MultiMatchAtom(o.Object, x, ctxt))
					{
						// x is reset from the outer result on every outer iteration. Without this,
						// the last RoleName result from the previous pass would seed the next
						// RoleName search instead of the current Object result.
						x = m0;
						foreach (var m1 in RoleNamePropMatcher.MultiMatchCompound(o.RoleName, x, ctxt))
						{
							x = m1;
							yield return x;
						}
					}
				}
			}

			/// <summary>
			/// Produces "(Db2RoleName _: ((@`_.Object` :P)&amp;(@`_.RoleName` :Q)))", where P and Q
			/// are the child matchers' own patterns written in place. Each @`_.Name` prefix ties a
			/// sub-pattern to a property, and &amp; joins the two.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2RoleName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Object` :");
				ObjectPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RoleName` :");
				RoleNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class Db2ErrorStateWithEscapeConditionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Optional properties use OptionMatcher, whose Specified flag says whether the pattern
			/// expects the property and whose Matcher checks its value. Only StateCode, which is
			/// read without a HasValue test, uses a plain IMatcher.
			/// </summary>
			OptionMatcher SqlStatePropMatcher;
			OptionMatcher ValuePropMatcher;
			IMatcher StateCodePropMatcher;
			OptionMatcher EscapePropMatcher;
			OptionMatcher EscapeCharacterPropMatcher;

			/// <summary>
			/// The five matchers are stored as given. The OptionMatcher values must be usable for
			/// their Specified flag even when the matching property is absent, since every match
			/// reads that flag.
			/// </summary>
			public Db2ErrorStateWithEscapeConditionMatcher(OptionMatcher SqlStatePropMatcher, OptionMatcher ValuePropMatcher, IMatcher StateCodePropMatcher, OptionMatcher EscapePropMatcher, OptionMatcher EscapeCharacterPropMatcher)
			{
				this.SqlStatePropMatcher = SqlStatePropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
				this.StateCodePropMatcher = StateCodePropMatcher;
				this.EscapePropMatcher = EscapePropMatcher;
				this.EscapeCharacterPropMatcher = EscapeCharacterPropMatcher;
			}

			/// <summary>
			/// Checks the properties in the order SqlState, Value, StateCode, Escape,
			/// EscapeCharacter, combining each success into r. The first failing result is returned
			/// unchanged, so later properties are never examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is Miberia.DB2.Sql.Ast.Db2ErrorStateWithEscapeCondition)
				{
					var o = (Miberia.DB2.Sql.Ast.Db2ErrorStateWithEscapeCondition)compound;
					IMatchResult mr;
					r = new MatchResult(true);
					// Presence must agree with the pattern. A present value with a specified
					// matcher is delegated to the child, and absent with unspecified is an
					// automatic success. Either mismatch fails without consulting the child, for
					// example a condition with no SqlState against a pattern that specifies one.
					if (o.SqlState.HasValue && SqlStatePropMatcher.Specified)
					{
						mr = SqlStatePropMatcher.Matcher.MatchAtom(o.SqlState.Value);
					}
					else if (!o.SqlState.HasValue && !SqlStatePropMatcher.Specified)
						mr = new MatchResult(true);
					else
						mr = MatchResult.Fail;
					if (!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					if (o.Value.HasValue && ValuePropMatcher.Specified)
					{
						mr = ValuePropMatcher.Matcher.MatchAtom(o.Value.Value);
					}
					else if (!o.Value.HasValue && !ValuePropMatcher.Specified)
						mr = new MatchResult(true);
					else
						mr = MatchResult.Fail;
					if (!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					// StateCode has no presence rule and always goes to its matcher as a compound.
					mr = StateCodePropMatcher.MatchCompound(o.StateCode);
					if (!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					if (o.Escape.HasValue && EscapePropMatcher.Specified)
					{
						mr = EscapePropMatcher.Matcher.MatchAtom(o.Escape.Value);
					}
					else if (!o.Escape.HasValue && !EscapePropMatcher.Specified)
						mr = new MatchResult(true);
					else
						mr = MatchResult.Fail;
					if (!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
					if (o.EscapeCharacter.HasValue && EscapeCharacterPropMatcher.Specified)
					{
						// EscapeCharacter is the one optional property matched as a compound. The
						// other optional values go through MatchAtom.
						mr = EscapeCharacterPropMatcher.Matcher.MatchCompound(o.EscapeCharacter.Value);
					}
					else if (!o.EscapeCharacter.HasValue && !EscapeCharacterPropMatcher.Specified)
						mr = new MatchResult(true);
					else
						mr = MatchResult.Fail;
					if (!mr.Success)
					{
						return mr;
					}
					r = r.Combine(mr);
				}
				else
					r = MatchResult.Fail;

				return r;
			}

			/// <summary>
			/// Nests one loop per property in the same order as Match. x is threaded down through
			/// each level so later children see earlier bindings, and results are yielded only from
			/// the innermost level.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// multi matching a tree with at least one named submatch.
				IMatchResult x = currBs;
				if (compound is Miberia.DB2.Sql.Ast.Db2ErrorStateWithEscapeCondition)
				{
					var o = (Miberia.DB2.Sql.Ast.Db2ErrorStateWithEscapeCondition)compound;
					IEnumerable<IMatchResult> ms;
					// When a property is absent and unspecified, that level becomes a one-element
					// sequence holding x. The nesting then continues without changing the running
					// result.
					if (o.SqlState.HasValue && SqlStatePropMatcher.Specified)
					{
						ms = SqlStatePropMatcher.Matcher.MultiMatchAtom(o.SqlState.Value, x, ctxt);
					}
					else if (!o.SqlState.HasValue && !SqlStatePropMatcher.Specified)
						ms = MatchResult.SingleElementSequence(x);
					else
						yield break;
					foreach (var m0 in ms)
					{
						x = m0;
						IEnumerable<IMatchResult> ms0;
						// A presence mismatch on Value leaves the outer loop with break. Nothing
						// follows that loop, so the sequence ends just as it would with yield
						// break.
						if (o.Value.HasValue && ValuePropMatcher.Specified)
						{
							ms0 = ValuePropMatcher.Matcher.MultiMatchAtom(o.Value.Value, x, ctxt);
						}
						else if (!o.Value.HasValue && !ValuePropMatcher.Specified)
							ms0 = MatchResult.SingleElementSequence(x);
						else
							break;
						foreach (var m1 in ms0)
						{
							x = m1;
							// StateCode may itself yield several results. Each one becomes the
							// starting point for the Escape and EscapeCharacter levels beneath it.
							foreach (var m2 in StateCodePropMatcher.MultiMatchCompound(o.StateCode, x, ctxt))
							{
								x = m2;
								IEnumerable<IMatchResult> ms1;
								// The presence tests do not depend on x. A mismatch on Escape or
								// EscapeCharacter is therefore found the first time that level is
								// reached, before anything has been yielded, and yield break
								// leaves the whole sequence empty.
								if (o.Escape.HasValue && EscapePropMatcher.Specified)
								{
									ms1 = EscapePropMatcher.Matcher.MultiMatchAtom(o.Escape.Value, x, ctxt);
								}
								else if (!o.Escape.HasValue && !EscapePropMatcher.Specified)
									ms1 = MatchResult.SingleElementSequence(x);
								else
									yield break;
								foreach (var m3 in ms1)
								{
									// x is reassigned from the loop variable at each level on
									// every pass. A sibling iteration therefore restarts from its
									// own parent result rather than from what a deeper level left
									// behind.
									x = m3;
									IEnumerable<IMatchResult> ms2;
									if (o.EscapeCharacter.HasValue && EscapeCharacterPropMatcher.Specified)
									{
										ms2 = EscapeCharacterPropMatcher.Matcher.MultiMatchCompound(o.EscapeCharacter.Value, x, ctxt);
									}
									else if (!o.EscapeCharacter.HasValue && !EscapeCharacterPropMatcher.Specified)
										ms2 = MatchResult.SingleElementSequence(x);
									else
										yield break;
									foreach (var m4 in ms2)
									{
										x = m4;
										// Each complete path through all five levels yields
										// exactly one result, the one built up from every
										// property's match. The total count is the product of the
										// counts at each level.
										yield return x;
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

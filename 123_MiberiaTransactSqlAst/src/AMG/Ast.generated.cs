/*
 * Nested matcher classes that check whether a T-SQL syntax tree node is of one specific node type
 * and, if so, match its properties against sub-matchers given to the constructor. Match gives one
 * result: it checks properties in declared order, stops at the first failing sub-result and
 * combines the successes. MultiMatchCompound lazily lists every way the node can match, passing
 * each property's result into the next property's matcher. Optional properties are wrapped in an
 * OptionMatcher and succeed only when presence in the node agrees with Specified in the pattern.
 * GenerateMatchinePattern writes the same structure as pattern text.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
namespace Miberia.Transact.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{
		/// <summary>
		/// Matcher class to match TSqlObjectNamePrivileges concepts.
		/// </summary>
		public class TSqlObjectNamePrivilegesMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Optional properties are held as OptionMatcher, whose Specified tells whether the
			/// pattern expects the value to be present; ObjectName is required and uses a plain
			/// IMatcher.
			/// </summary>
			OptionMatcher ObjectPropMatcher;
			OptionMatcher DoubleColonPropMatcher;
			IMatcher ObjectNamePropMatcher;
			/// <summary>
			/// The three sub-matchers are kept for the matcher's lifetime and are only read
			/// afterwards.
			/// </summary>
			public TSqlObjectNamePrivilegesMatcher(OptionMatcher ObjectPropMatcher, OptionMatcher DoubleColonPropMatcher, IMatcher ObjectNamePropMatcher)
			{
				this.ObjectPropMatcher = ObjectPropMatcher;
				this.DoubleColonPropMatcher = DoubleColonPropMatcher;
				this.ObjectNamePropMatcher = ObjectNamePropMatcher;
			}
			/// <summary>
			/// The runtime type is tested first; any other node type fails at once without touching
			/// a sub-matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlObjectNamePrivileges)
				{
					var c = (TSqlObjectNamePrivileges)compound;
					// Starts from an empty success so that each matched property can be folded
					// into it with Combine.
					var at = new MatchResult(true);
					IMatchResult mt;
					// Four cases: value present and pattern specified delegates to MatchAtom; both
					// absent succeeds trivially; a present Object with an unspecified pattern, or
					// the reverse, fails.
					if (c.Object.HasValue && ObjectPropMatcher.Specified)
						mt = ObjectPropMatcher.Matcher.MatchAtom(c.Object.Value);
					else if (!c.Object.HasValue && !ObjectPropMatcher.Specified)
						mt = new MatchResult(true);
					else
						mt = MatchResult.Fail;
					// The failing sub-result itself is returned rather than MatchResult.Fail, and
					// DoubleColon and ObjectName are never examined.
					if (!mt.Success) return mt;
					// Success results accumulate, so the final result carries what every property
					// matcher contributed.
					at = at.Combine(mt);
					if (c.DoubleColon.HasValue && DoubleColonPropMatcher.Specified)
						mt = DoubleColonPropMatcher.Matcher.MatchAtom(c.DoubleColon.Value);
					else if (!c.DoubleColon.HasValue && !DoubleColonPropMatcher.Specified)
						mt = new MatchResult(true);
					else
						mt = MatchResult.Fail;
					if (!mt.Success) return mt;
					at = at.Combine(mt);
					// ObjectName is not optional, so its matcher is called directly with no
					// presence check.
					mt = ObjectNamePropMatcher.MatchCompound(c.ObjectName);
					if (!mt.Success) return mt;
					at = at.Combine(mt);
					return at;
				}
				else return MatchResult.Fail;
			}
			/// <summary>
			/// Lazy enumeration over every combination: each Object result feeds the DoubleColon
			/// matcher, and each of those feeds the ObjectName matcher, giving a nested product of
			/// alternatives.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// back carries the result built so far and is replaced at every level, so deeper
				// matchers start from their caller's choice.
				IMatchResult back = currBs;
				if (compound is TSqlObjectNamePrivileges)
				{
					var c = (TSqlObjectNamePrivileges)compound;
					IEnumerable<IMatchResult> pb0;
					// Uses the same presence and Specified rule as Match, but with MultiMatchAtom
					// so that several alternative results can come back.
					if (c.Object.HasValue && ObjectPropMatcher.Specified)
						pb0 = ObjectPropMatcher.Matcher.MultiMatchAtom(c.Object.Value, back, ctxt);
					else if (!c.Object.HasValue && !ObjectPropMatcher.Specified)
						pb0 = MatchResult.SingleElementSequence(back);
					else 
						yield break;
					foreach (var br in pb0)
					{
						back = br;
						IEnumerable<IMatchResult> pb1;
						if (c.DoubleColon.HasValue && DoubleColonPropMatcher.Specified)
							pb1 = DoubleColonPropMatcher.Matcher.MultiMatchAtom(c.DoubleColon.Value, back, ctxt);
						else if (!c.DoubleColon.HasValue && !DoubleColonPropMatcher.Specified)
							pb1 = MatchResult.SingleElementSequence(back);
						else 
							break ;
						foreach (var next1 in pb1)
						{
							back = next1;
							// Only the innermost loop yields, so a result is produced only when
							// all three properties match along one path.
							foreach (var next in ObjectNamePropMatcher.MultiMatchCompound(c.ObjectName, back, ctxt))
							{
								back = next;
								yield return back;
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes the form "(TSqlObjectNamePrivileges _: ((@`_.Object`
			/// :A)&amp;(@`_.DoubleColon` :B)&amp;(@`_.ObjectName` :C)))", where A, B and C are the
			/// text each sub-matcher appends in place.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlObjectNamePrivileges _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Object` :");
				ObjectPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DoubleColon` :");
				DoubleColonPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ObjectName` :");
				ObjectNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher class to match TSqlPermissionValue concepts.
		/// </summary>
		public class TSqlPermissionValueMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Keyword is required, while NameList is optional and controlled by its OptionMatcher.
			/// </summary>
			IMatcher KeywordPropMatcher;
			OptionMatcher NameListPropMatcher;
			public TSqlPermissionValueMatcher(IMatcher KeywordPropMatcher, OptionMatcher NameListPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.NameListPropMatcher = NameListPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlPermissionValue)
				{
					var c = (TSqlPermissionValue)compound;
					var at = new MatchResult(true);
					IMatchResult mt;
					// The required Keyword is matched first; if it fails, NameList is never
					// checked.
					mt = KeywordPropMatcher.MatchCompound(c.Keyword);
					if (!mt.Success) return mt;
					at = at.Combine(mt);
					// NameList is a compound, so it is matched with MatchCompound rather than
					// MatchAtom, using the same four-case presence rule.
					if (c.NameList.HasValue && NameListPropMatcher.Specified)
						mt = NameListPropMatcher.Matcher.MatchCompound(c.NameList.Value);
					else if (!c.NameList.HasValue && !NameListPropMatcher.Specified)
						mt = new MatchResult(true);
					else
						mt = MatchResult.Fail;
					if (!mt.Success) return mt;
					at = at.Combine(mt);
					return at;
				}
				else return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult back = currBs;
				if (compound is TSqlPermissionValue)
				{
					var c = (TSqlPermissionValue)compound;
					// Every Keyword alternative is used as the starting state for matching
					// NameList.
					foreach (var pb0 in KeywordPropMatcher.MultiMatchCompound(c.Keyword, back, ctxt))
					{
						back = pb0;
						IEnumerable<IMatchResult> pb1;
						if (c.NameList.HasValue && NameListPropMatcher.Specified)
							pb1 = NameListPropMatcher.Matcher.MultiMatchCompound(c.NameList.Value, back, ctxt);
						else if (!c.NameList.HasValue && !NameListPropMatcher.Specified)
							pb1 = MatchResult.SingleElementSequence(back);
						else 
							break ;
						foreach (var br in pb1)
						{
							back = br;
							yield return back;
						}
					}
				}
			}
			/// <summary>
			/// Gives "(TSqlPermissionValue _: ((@`_.Keyword` :A)&amp;(@`_.NameList` :B)))", where B
			/// is whatever the OptionMatcher appends.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlPermissionValue _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.NameList` :");
				NameListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher class to match TSqlSinglePermissionKeyword concepts.
		/// </summary>
		public class TSqlSinglePermissionKeywordMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// The single required Keyword property is matched as an atom, not as a compound.
			/// </summary>
			IMatcher KeywordPropMatcher;
			public TSqlSinglePermissionKeywordMatcher(IMatcher KeywordPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlSinglePermissionKeyword)
				{
					var c = (TSqlSinglePermissionKeyword)compound;
					var at = new MatchResult(true);
					IMatchResult mt;
					// MatchAtom is used because Keyword is matched as an atom value here, not a
					// sub-node.
					mt = KeywordPropMatcher.MatchAtom(c.Keyword);
					if (!mt.Success) return mt;
					at = at.Combine(mt);
					return at;
				}
				else return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult back = currBs;
				if (compound is TSqlSinglePermissionKeyword)
				{
					var c = (TSqlSinglePermissionKeyword)compound;
					// Yields once for each way the keyword atom matches, starting from the
					// caller's state.
					foreach (var back2 in KeywordPropMatcher.MultiMatchAtom(c.Keyword, back, ctxt))
					{
						back = back2;
						yield return back;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlSinglePermissionKeyword _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher class to match TSqlTakeOwnerShipPermission concepts.
		/// </summary>
		public class TSqlTakeOwnerShipPermissionMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// The node type has no matched properties, so the matcher needs no sub-matchers.
			/// </summary>
			public TSqlTakeOwnerShipPermissionMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlTakeOwnerShipPermission)
				{
					var c = (TSqlTakeOwnerShipPermission)compound;
					// Success depends only on the runtime type; a new empty success is returned.
					var at = new MatchResult(true);
					IMatchResult mt;
					return at;
				}
				else return MatchResult.Fail;
			}
			/// <summary>
			/// Yields the caller's state unchanged exactly once when the type fits; otherwise the
			/// sequence is empty.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult back = currBs;
				if (compound is TSqlTakeOwnerShipPermission)
				{
					var c = (TSqlTakeOwnerShipPermission)compound;
					yield return back;
				}
			}
			/// <summary>
			/// With no properties the pattern is just the type, "(TSqlTakeOwnerShipPermission _)".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlTakeOwnerShipPermission _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher class to match TSqlViewChangeTrackingPermission concepts.
		/// </summary>
		public class TSqlViewChangeTrackingPermissionMatcher: BaseTypeMatcher
		{
			public TSqlViewChangeTrackingPermissionMatcher()
			{
			}
			/// <summary>
			/// Like the other property-less matchers, a match is decided purely by the type test.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlViewChangeTrackingPermission)
				{
					var c = (TSqlViewChangeTrackingPermission)compound;
					var at = new MatchResult(true);
					IMatchResult mt;
					return at;
				}
				else return MatchResult.Fail;
			}
			/// <summary>
			/// One unchanged result for the right type, none for any other.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult back = currBs;
				if (compound is TSqlViewChangeTrackingPermission)
				{
					var c = (TSqlViewChangeTrackingPermission)compound;
					yield return back;
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlViewChangeTrackingPermission _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher class to match TSqlViewDefinitionPermission concepts.
		/// </summary>
		public class TSqlViewDefinitionPermissionMatcher: BaseTypeMatcher
		{
			public TSqlViewDefinitionPermissionMatcher()
			{
			}
			/// <summary>
			/// Matches on runtime type alone and returns a fresh empty success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlViewDefinitionPermission)
				{
					var c = (TSqlViewDefinitionPermission)compound;
					var at = new MatchResult(true);
					IMatchResult mt;
					return at;
				}
				else return MatchResult.Fail;
			}
			/// <summary>
			/// Passes currBs through once for the right type and yields nothing otherwise.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult back = currBs;
				if (compound is TSqlViewDefinitionPermission)
				{
					var c = (TSqlViewDefinitionPermission)compound;
					yield return back;
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlViewDefinitionPermission _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher class to match TSqlForceSeekHint concepts.
		/// </summary>
		public class TSqlForceSeekHintMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Expr is optional for this hint, so the pattern must state whether it is expected.
			/// </summary>
			OptionMatcher ExprPropMatcher;
			public TSqlForceSeekHintMatcher(OptionMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlForceSeekHint)
				{
					var c = (TSqlForceSeekHint)compound;
					var at = new MatchResult(true);
					IMatchResult mt;
					// A hint with an expression matches only a pattern whose Expr is specified,
					// and a hint without one matches only an unspecified Expr.
					if (c.Expr.HasValue && ExprPropMatcher.Specified)
						mt = ExprPropMatcher.Matcher.MatchCompound(c.Expr.Value);
					else if (!c.Expr.HasValue && !ExprPropMatcher.Specified)
						mt = new MatchResult(true);
					else
						mt = MatchResult.Fail;
					if (!mt.Success) return mt;
					at = at.Combine(mt);
					return at;
				}
				else return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult back = currBs;
				if (compound is TSqlForceSeekHint)
				{
					var c = (TSqlForceSeekHint)compound;
					IEnumerable<IMatchResult> pb0;
					// A presence mismatch yields nothing; otherwise every result from the
					// expression matcher is passed through.
					if (c.Expr.HasValue && ExprPropMatcher.Specified)
						pb0 = ExprPropMatcher.Matcher.MultiMatchCompound(c.Expr.Value, back, ctxt);
					else if (!c.Expr.HasValue && !ExprPropMatcher.Specified)
						pb0 = MatchResult.SingleElementSequence(back);
					else 
						yield break;
					foreach (var br in pb0)
					{
						back = br;
						yield return back;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlForceSeekHint _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher class to match TSqlIndexHint concepts.
		/// </summary>
		public class TSqlIndexHintMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Equal is an optional atom and Expr a required compound.
			/// </summary>
			OptionMatcher EqualPropMatcher;
			IMatcher ExprPropMatcher;
			public TSqlIndexHintMatcher(OptionMatcher EqualPropMatcher, IMatcher ExprPropMatcher)
			{
				this.EqualPropMatcher = EqualPropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlIndexHint)
				{
					var c = (TSqlIndexHint)compound;
					var at = new MatchResult(true);
					IMatchResult mt;
					// Equal is checked before Expr; a presence mismatch fails without looking at
					// Expr.
					if (c.Equal.HasValue && EqualPropMatcher.Specified)
						mt = EqualPropMatcher.Matcher.MatchAtom(c.Equal.Value);
					else if (!c.Equal.HasValue && !EqualPropMatcher.Specified)
						mt = new MatchResult(true);
					else
						mt = MatchResult.Fail;
					if (!mt.Success) return mt;
					at = at.Combine(mt);
					// Expr is always present on the node, so it is matched unconditionally once
					// Equal has passed.
					mt = ExprPropMatcher.MatchCompound(c.Expr);
					if (!mt.Success) return mt;
					at = at.Combine(mt);
					return at;
				}
				else return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult back = currBs;
				if (compound is TSqlIndexHint)
				{
					var c = (TSqlIndexHint)compound;
					IEnumerable<IMatchResult> pb0;
					if (c.Equal.HasValue && EqualPropMatcher.Specified)
						pb0 = EqualPropMatcher.Matcher.MultiMatchAtom(c.Equal.Value, back, ctxt);
					else if (!c.Equal.HasValue && !EqualPropMatcher.Specified)
						pb0 = MatchResult.SingleElementSequence(back);
					else 
						yield break;
					// For each Equal alternative, every Expr match is yielded, so the results
					// number the product of both counts.
					foreach (var br in pb0)
					{
						back = br;
						foreach (var next in ExprPropMatcher.MultiMatchCompound(c.Expr, back, ctxt))
						{
							back = next;
							yield return back;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlIndexHint _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Equal` :");
				EqualPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher class to match TSqlNameExprTableHint concepts.
		/// </summary>
		public class TSqlNameExprTableHintMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Value is the only property and it is required.
			/// </summary>
			IMatcher ValuePropMatcher;
			public TSqlNameExprTableHintMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlNameExprTableHint)
				{
					var c = (TSqlNameExprTableHint)compound;
					var at = new MatchResult(true);
					IMatchResult mt;
					// The result of Match is decided by the Value sub-matcher alone, combined into
					// an empty success.
					mt = ValuePropMatcher.MatchCompound(c.Value);
					if (!mt.Success) return mt;
					at = at.Combine(mt);
					return at;
				}
				else return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult back = currBs;
				if (compound is TSqlNameExprTableHint)
				{
					var c = (TSqlNameExprTableHint)compound;
					// Each Value alternative is yielded in turn, starting from the caller's state.
					foreach (var back3 in ValuePropMatcher.MultiMatchCompound(c.Value, back, ctxt))
					{
						back = back3;
						yield return back;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlNameExprTableHint _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher class to match TSqlNoExpandHint concepts.
		/// </summary>
		public class TSqlNoExpandHintMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// NoExpandValue is an optional compound.
			/// </summary>
			OptionMatcher NoExpandValuePropMatcher;
			public TSqlNoExpandHintMatcher(OptionMatcher NoExpandValuePropMatcher)
			{
				this.NoExpandValuePropMatcher = NoExpandValuePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlNoExpandHint)
				{
					var c = (TSqlNoExpandHint)compound;
					var at = new MatchResult(true);
					IMatchResult mt;
					// Same four-case rule: present with specified delegates, absent with
					// unspecified succeeds, any disagreement fails.
					if (c.NoExpandValue.HasValue && NoExpandValuePropMatcher.Specified)
						mt = NoExpandValuePropMatcher.Matcher.MatchCompound(c.NoExpandValue.Value);
					else if (!c.NoExpandValue.HasValue && !NoExpandValuePropMatcher.Specified)
						mt = new MatchResult(true);
					else
						mt = MatchResult.Fail;
					if (!mt.Success) return mt;
					at = at.Combine(mt);
					return at;
				}
				else return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult back = currBs;
				if (compound is TSqlNoExpandHint)
				{
					var c = (TSqlNoExpandHint)compound;
					IEnumerable<IMatchResult> pb0;
					// Multi-match version of the same rule; a mismatch ends the sequence with no
					// results.
					if (c.NoExpandValue.HasValue && NoExpandValuePropMatcher.Specified)
						pb0 = NoExpandValuePropMatcher.Matcher.MultiMatchCompound(c.NoExpandValue.Value, back, ctxt);
					else if (!c.NoExpandValue.HasValue && !NoExpandValuePropMatcher.Specified)
						pb0 = MatchResult.SingleElementSequence(back);
					else 
						yield break;
					foreach (var br in pb0)
					{
						back = br;
						yield return back;
					}
				}
			}
			/// <summary>
			/// Gives "(TSqlNoExpandHint _: ((@`_.NoExpandValue` :A)))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlNoExpandHint _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.NoExpandValue` :");
				NoExpandValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher class to match TSqlNoExpandValue concepts.
		/// </summary>
		public partial class TSqlNoExpandValueMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Comma is optional and IndexHint required; the class is partial, so its matching
			/// methods sit in another part of the type.
			/// </summary>
			OptionMatcher CommaPropMatcher;
			IMatcher IndexHintPropMatcher;
			public TSqlNoExpandValueMatcher(OptionMatcher CommaPropMatcher, IMatcher IndexHintPropMatcher)
			{
				this.CommaPropMatcher = CommaPropMatcher;
				this.IndexHintPropMatcher = IndexHintPropMatcher;
			}
		}
	}
}

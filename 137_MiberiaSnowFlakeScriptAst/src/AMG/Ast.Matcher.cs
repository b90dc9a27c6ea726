/*
 * Builds matchers for script statement nodes and runs them against syntax trees. The processor's
 * constructor fills a table that maps node-kind constants to Prepare methods. Each Prepare method
 * takes a sample node, turns every property into a child matcher through helper methods and passes
 * those to the matching Create method of Factory. Each nested matcher class first checks the
 * runtime node type, then tests the properties in declaration order. Match returns the first
 * failing result or the combined successes. MultiMatchCompound passes the current binding result
 * through nested loops and yields each combined binding, and GenerateMatchinePattern writes the
 * same structure as pattern text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Script.Ast.AMG
{
	/// <summary>
	/// Abstract processor whose Prepare methods build matchers from sample nodes. The attribute
	/// only keeps this class out of code coverage reports.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public abstract class MatcherProcessor
		: BaseMatcherProcessor
	{
	/// <summary>
	/// Every Prepare method below builds its matcher through this public, replaceable instance, so
	/// assigning a different factory changes which objects are produced without overriding any
	/// Prepare method.
	/// </summary>
	public ASTMatcherFactory Factory = new ASTMatcherFactory();
          public MatcherProcessor()
          {
              // The table has 18 slots and is indexed by SfsConstants values, so each constant
              // used below must be under 18 or construction throws IndexOutOfRangeException. The
              // delegates come from virtual methods on this, so they call the most derived
              // override.
              this.functions = new Func<ICompound, IPrepareContext, IMatcher>[18];
              // Each assignment pairs one node kind with the Prepare method that casts to that
              // kind's node class. A mismatched pair would throw InvalidCastException when the
              // entry is called.
              this.functions[SfsConstants.EmptyStat] = this.PrepareEmptyStatMatcher;
              this.functions[SfsConstants.StatWithTermination] = this.PrepareStatWithTerminationMatcher;
              this.functions[SfsConstants.Unit] = this.PrepareUnitMatcher;
              this.functions[SfsConstants.AssignmentStatement] = this.PrepareAssignmentStatementMatcher;
              this.functions[SfsConstants.Define] = this.PrepareDefineMatcher;
              this.functions[SfsConstants.Load] = this.PrepareLoadMatcher;
              this.functions[SfsConstants.Options] = this.PrepareOptionsMatcher;
              this.functions[SfsConstants.Print] = this.PreparePrintMatcher;
              this.functions[SfsConstants.ScriptStatement] = this.PrepareScriptStatementMatcher;
              this.functions[SfsConstants.Set] = this.PrepareSetMatcher;
              this.functions[SfsConstants.Spool] = this.PrepareSpoolMatcher;
              this.functions[SfsConstants.System] = this.PrepareSystemMatcher;
          }
          /// <summary>
          /// The cast throws InvalidCastException if xP is not an SfsEmptyStat. The Termination
          /// atom becomes a value matcher, and that matcher is the only child of the result.
          /// </summary>
          public virtual IMatcher PrepareEmptyStatMatcher(ICompound xP, IPrepareContext ctxt)
          {
              SfsEmptyStat node = ((SfsEmptyStat)xP);
            return Factory.CreateSfsEmptyStatMatcher(this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Termination), ctxt));
        }

		/// <summary>
		/// Stat becomes a nested type matcher. Semicolon is optional: when present its atom becomes
		/// a value matcher, and when absent null is passed, so the option matcher records which
		/// case the sample node had.
		/// </summary>
		public virtual IMatcher PrepareStatWithTerminationMatcher(ICompound xP, IPrepareContext ctxt)
          {
              SfsStatWithTermination node = ((SfsStatWithTermination)xP);
            return Factory.CreateSfsStatWithTerminationMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.Stat), ctxt)
                             , this.PrepareOptionTypeMatcher(false, node.Semicolon.HasValue ? this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Semicolon.Value), ctxt) : null));
        }

		/// <summary>
		/// Stats is treated as a sequence of compounds, so each statement in the sample is turned
		/// into its own matcher by the sequence helper.
		/// </summary>
		public virtual IMatcher PrepareUnitMatcher(ICompound xP, IPrepareContext ctxt)
          {
              SfsUnit node = ((SfsUnit)xP);
              return Factory.CreateSfsUnitMatcher(this.PrepareCompoundSequenceTypeMatcher(((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)node.Stats), ctxt)
                     );
          }

		/// <summary>
		/// The three child matchers are built in the order the node declares them: the target atom,
		/// the optional Assign atom (null when absent), then the Expression sequence.
		/// </summary>
		public virtual IMatcher PrepareAssignmentStatementMatcher(ICompound xP, IPrepareContext ctxt)
          {
              SfsAssignmentStatement node = ((SfsAssignmentStatement)xP);
            return Factory.CreateSfsAssignmentStatementMatcher(this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.AssigmentTarget), ctxt)
                             , this.PrepareOptionTypeMatcher(false, node.Assign.HasValue ? this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Assign.Value), ctxt) : null)
                             , this.PrepareSequenceTypeMatcher(((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.IAst>)node.Expression), ctxt));
        }

		/// <summary>
		/// The Satement property is a compound, so it is prepared recursively as a type matcher
		/// rather than as an atom value.
		/// </summary>
		public virtual IMatcher PrepareDefineMatcher(ICompound xP, IPrepareContext ctxt)
          {
              SfsDefine node = ((SfsDefine)xP);
            return Factory.CreateSfsDefineMatcher(this.PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)node.Satement), ctxt));
        }

		/// <summary>
		/// Arguments here is a single atom, not an option or sequence, so the node must always
		/// carry a value.
		/// </summary>
		public virtual IMatcher PrepareLoadMatcher(ICompound xP, IPrepareContext ctxt)
          {
              SfsLoad node = ((SfsLoad)xP);
            return Factory.CreateSfsLoadMatcher(this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Arguments), ctxt));
		}

		/// <summary>
		/// SfsOptions contributes no properties to the matcher. The cast still runs, so a node of
		/// another type throws instead of producing a matcher.
		/// </summary>
		public virtual IMatcher PrepareOptionsMatcher(ICompound xP, IPrepareContext ctxt)
          {
              SfsOptions node = ((SfsOptions)xP);
              return Factory.CreateSfsOptionsMatcher();
          }

		/// <summary>
		/// Arguments is optional. An absent value gives PrepareOptionTypeMatcher a null inner
		/// matcher, and a present one gives it a value matcher for the atom.
		/// </summary>
		public virtual IMatcher PreparePrintMatcher(ICompound xP, IPrepareContext ctxt)
          {
              SfsPrint node = ((SfsPrint)xP);
            return Factory.CreateSfsPrintMatcher(this.PrepareOptionTypeMatcher(false, node.Arguments.HasValue ? this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Arguments.Value), ctxt) : null));
        }

		/// <summary>
		/// Like PrepareOptionsMatcher, only the cast happens here and the matcher checks the node
		/// type alone.
		/// </summary>
		public virtual IMatcher PrepareScriptStatementMatcher(ICompound xP, IPrepareContext ctxt)
          {
              SfsScriptStatement node = ((SfsScriptStatement)xP);
              return Factory.CreateSfsScriptStatementMatcher();
          }

		/// <summary>
		/// Variable and Expression are both prepared as atom value matchers, and SfsSetMatcher
		/// tests them in that order.
		/// </summary>
		public virtual IMatcher PrepareSetMatcher(ICompound xP, IPrepareContext ctxt)
          {
              SfsSet node = ((SfsSet)xP);
            return Factory.CreateSfsSetMatcher(this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Variable), ctxt)
                             , this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Expression), ctxt));
        }

		/// <summary>
		/// The choice matcher stores the node's Kind and one inner matcher. Kind 1 prepares Value1,
		/// and any other Kind prepares Value2. For example, a sample with Kind 2 yields a matcher
		/// over Value2 tagged with Kind 2.
		/// </summary>
		public virtual IMatcher PrepareSpoolMatcher(ICompound xP, IPrepareContext ctxt)
          {
              SfsSpool node = ((SfsSpool)xP);
            return Factory.CreateSfsSpoolMatcher(this.PrepareChoiceTypeMatcher(((int)node.Argument.Kind), node.Argument.Kind == 1 ? this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Argument.Value1), ctxt) : this.PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)node.Argument.Value2), ctxt)
                     ));
          }

		/// <summary>
		/// Arguments is cast to a sequence of general AST items, so the sequence helper builds one
		/// matcher per argument element.
		/// </summary>
		public virtual IMatcher PrepareSystemMatcher(ICompound xP, IPrepareContext ctxt)
          {
              SfsSystem node = ((SfsSystem)xP);
            return Factory.CreateSfsSystemMatcher(this.PrepareSequenceTypeMatcher(((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.IAst>)node.Arguments), ctxt));
        }
          #region Matchers Classes

		/// <summary>
		/// Matches SfsEmptyStat nodes whose Termination atom satisfies the stored child matcher.
		/// </summary>
		public class SfsEmptyStatMatcher
		: BaseTypeMatcher
		{
				private IMatcher TerminationPropMatcher;
				public SfsEmptyStatMatcher(IMatcher TerminationPropMatcher)
				{
            this.TerminationPropMatcher = TerminationPropMatcher;
				}
				/// <summary>
				/// Returns Fail for any other node type. Otherwise it returns the child's failing
				/// result unchanged, or combines a fresh success with the child result.
				/// </summary>
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is SfsEmptyStat)
					{
						IMatchResult matches;
						var c = (SfsEmptyStat)compound;
						var result = new MatchResult(true);
						matches = this.TerminationPropMatcher.MatchAtom(c.Termination);
						if (!matches.Success)
						return matches;
						result = result.Combine(matches);
						return result;
					}
					return MatchResult.Fail;
				}
				/// <summary>
				/// Yields nothing for a node of another type, so callers see an empty sequence
				/// rather than a Fail result. Each binding the Termination matcher produces from
				/// currBs is passed through.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult res = currBs;
					if (compound is SfsEmptyStat)
					{
						var c = (SfsEmptyStat)compound;
						foreach (var m in this.TerminationPropMatcher.MultiMatchAtom(c.Termination, res, ctxt))
						{
							res = m;
							yield return res;
						}
					}
				}
				/// <summary>
				/// Writes "(SfsEmptyStat _: ((@`_.Termination` :X)))", where X is whatever the
				/// child matcher appends. The three closing parentheses balance the three opened
				/// here.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
				builder.Append("(");
				
				builder.Append("SfsEmptyStat _");
				
				builder.Append(": (");
				
				builder.Append("(");
				
				builder.Append("@`_.Termination` :");
				
				this.TerminationPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
				}
		}

		/// <summary>
		/// Matches SfsStatWithTermination nodes by testing the Stat compound, then the optional
		/// Semicolon.
		/// </summary>
		public class SfsStatWithTerminationMatcher
		: BaseTypeMatcher
		{
				private IMatcher StatPropMatcher;
				private OptionMatcher SemicolonPropMatcher;
				public SfsStatWithTerminationMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
				{
            this.StatPropMatcher = StatPropMatcher;
            this.SemicolonPropMatcher = SemicolonPropMatcher;
				}
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is SfsStatWithTermination)
					{
						IMatchResult matches;
						var c = (SfsStatWithTermination)compound;
						var result = new MatchResult(true);
						matches = this.StatPropMatcher.MatchCompound(c.Stat);
						if (!matches.Success)
						return matches;
						result = result.Combine(matches);
						// Presence must agree with the option matcher. Both present tests the
						// atom, both absent succeeds with no bindings, and a mismatch fails. For
						// example, a node with a semicolon against a matcher built from a
						// semicolon-less sample returns Fail.
						if (c.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
						matches = this.SemicolonPropMatcher.Matcher.MatchAtom(c.Semicolon.Value);
						else if (!c.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
						matches = new MatchResult(true);
						else
						matches = MatchResult.Fail;
						if (!matches.Success)
						return matches;
						result = result.Combine(matches);
						return result;
					}
					return MatchResult.Fail;
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult res = currBs;
					if (compound is SfsStatWithTermination)
					{
						var c = (SfsStatWithTermination)compound;
						foreach (var m0 in this.StatPropMatcher.MultiMatchCompound(c.Stat, res, ctxt))
						{
							res = m0;
							IEnumerable<IMatchResult> matches;
							// The presence test does not depend on m0. A mismatch therefore breaks
							// out on the first Stat binding and ends the whole sequence with no
							// results.
							if (c.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
							matches = this.SemicolonPropMatcher.Matcher.MultiMatchAtom(c.Semicolon.Value, res, ctxt);
							else if (!c.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
							matches = MatchResult.SingleElementSequence(res);
							else
							break;
							// Each Semicolon binding already extends the current Stat binding, so
							// the value yielded carries both.
							foreach (var m in matches)
							{
								res = m;
								yield return res;
							}
						}
					}
				}
				/// <summary>
				/// Property clauses are joined with "&amp;", so the text reads
				/// "(SfsStatWithTermination _: ((@`_.Stat` :A)&amp;(@`_.Semicolon` :B)))".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
				builder.Append("(");
				
				builder.Append("SfsStatWithTermination _");
				
				builder.Append(": (");
				
				builder.Append("(");
				
				builder.Append("@`_.Stat` :");
				
				this.StatPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				
				builder.Append("@`_.Semicolon` :");
				
				this.SemicolonPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
				}
		}

		/// <summary>
		/// Matches SfsUnit nodes by running a sequence matcher over their statement list.
		/// </summary>
		public class SfsUnitMatcher
		: BaseTypeMatcher
		{
				private ISeqMatcher<global::SnowFlake.Common.Script.Ast.IScriptStat> StatsPropMatcher;
				public SfsUnitMatcher(ISeqMatcher<global::SnowFlake.Common.Script.Ast.IScriptStat> StatsPropMatcher)
				{
            this.StatsPropMatcher = StatsPropMatcher;
				}
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is SfsUnit)
					{
						IMatchResult matches;
						var c = (SfsUnit)compound;
						var result = new MatchResult(true);
						// The sequence matcher starts at index 0, so matching covers the Stats
						// list from its first element.
						matches = this.StatsPropMatcher.Match(0, c.Stats);
						if (!matches.Success)
						return matches;
						result = result.Combine(matches);
						return result;
					}
					return MatchResult.Fail;
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult res = currBs;
					if (compound is SfsUnit)
					{
						var c = (SfsUnit)compound;
						// Every binding the sequence matcher reports from index 0 is yielded in
						// turn, each replacing res.
						foreach (var m in this.StatsPropMatcher.MultiMatch(0, c.Stats, res, ctxt))
						{
							res = m;
							yield return res;
						}
					}
				}
				/// <summary>
				/// The sequence matcher writes its own element patterns after the "@`_.Stats` :"
				/// label.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
				builder.Append("(");
				
				builder.Append("SfsUnit _");
				
				builder.Append(": (");
				
				builder.Append("(");
				
				builder.Append("@`_.Stats` :");
				
				this.StatsPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
				}
		}

		/// <summary>
		/// Matches SfsAssignmentStatement nodes through three child matchers: target atom, optional
		/// Assign atom and Expression sequence.
		/// </summary>
		public class SfsAssignmentStatementMatcher
		: BaseTypeMatcher
		{
				private IMatcher AssigmentTargetPropMatcher;
				private OptionMatcher AssignPropMatcher;
				private ISeqMatcher<SfsIdent> ExpressionPropMatcher;
				public SfsAssignmentStatementMatcher(IMatcher AssigmentTargetPropMatcher, OptionMatcher AssignPropMatcher, ISeqMatcher<SfsIdent> ExpressionPropMatcher)
				{
            this.AssigmentTargetPropMatcher = AssigmentTargetPropMatcher;
            this.AssignPropMatcher = AssignPropMatcher;
            this.ExpressionPropMatcher = ExpressionPropMatcher;
				}
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is SfsAssignmentStatement)
					{
						IMatchResult matches;
						var c = (SfsAssignmentStatement)compound;
						var result = new MatchResult(true);
						matches = this.AssigmentTargetPropMatcher.MatchAtom(c.AssigmentTarget);
						if (!matches.Success)
						return matches;
						result = result.Combine(matches);
						// The same three-way presence rule as the Semicolon check applies to
						// Assign.
						if (c.Assign.HasValue && this.AssignPropMatcher.Specified)
						matches = this.AssignPropMatcher.Matcher.MatchAtom(c.Assign.Value);
						else if (!c.Assign.HasValue && !this.AssignPropMatcher.Specified)
						matches = new MatchResult(true);
						else
						matches = MatchResult.Fail;
						if (!matches.Success)
						return matches;
						result = result.Combine(matches);
						// The Expression sequence is tested last, starting at index 0, and only
						// after both earlier properties have succeeded.
						matches = this.ExpressionPropMatcher.Match(0, c.Expression);
						if (!matches.Success)
						return matches;
						result = result.Combine(matches);
						return result;
					}
					return MatchResult.Fail;
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult res = currBs;
					if (compound is SfsAssignmentStatement)
					{
						var c = (SfsAssignmentStatement)compound;
						// The nested loops explore the bindings depth first. For example, 2 target
						// bindings, 1 Assign binding each and 3 Expression bindings each give up
						// to 6 yielded results, in target order.
						foreach (var m0 in this.AssigmentTargetPropMatcher.MultiMatchAtom(c.AssigmentTarget, res, ctxt))
						{
							res = m0;
							IEnumerable<IMatchResult> matches;
							if (c.Assign.HasValue && this.AssignPropMatcher.Specified)
							matches = this.AssignPropMatcher.Matcher.MultiMatchAtom(c.Assign.Value, res, ctxt);
							else if (!c.Assign.HasValue && !this.AssignPropMatcher.Specified)
							matches = MatchResult.SingleElementSequence(res);
							else
							break;
							// Each Assign binding seeds a fresh pass of the Expression sequence
							// matcher, so later bindings build on earlier ones.
							foreach (var m1 in matches)
							{
								res = m1;
								foreach (var m2 in this.ExpressionPropMatcher.MultiMatch(0, c.Expression, res, ctxt))
								{
									res = m2;
									yield return res;
								}
							}
						}
					}
				}
				/// <summary>
				/// Writes three "&amp;"-joined clauses in the order Match tests them:
				/// AssigmentTarget, Assign, Expression.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
				builder.Append("(");
				
				builder.Append("SfsAssignmentStatement _");
				
				builder.Append(": (");
				
				builder.Append("(");
				
				builder.Append("@`_.AssigmentTarget` :");
				
				this.AssigmentTargetPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				
				builder.Append("@`_.Assign` :");
				
				this.AssignPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				
				builder.Append("@`_.Expression` :");
				
				this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
				}
		}

		/// <summary>
		/// Matches SfsDefine nodes by recursing into the Satement compound.
		/// </summary>
		public class SfsDefineMatcher
		: BaseTypeMatcher
		{
				private IMatcher SatementPropMatcher;
				public SfsDefineMatcher(IMatcher SatementPropMatcher)
				{
            this.SatementPropMatcher = SatementPropMatcher;
				}
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is SfsDefine)
					{
						IMatchResult matches;
						var c = (SfsDefine)compound;
						var result = new MatchResult(true);
						// MatchCompound is used because Satement was prepared as a type matcher,
						// not an atom matcher.
						matches = this.SatementPropMatcher.MatchCompound(c.Satement);
						if (!matches.Success)
						return matches;
						result = result.Combine(matches);
						return result;
					}
					return MatchResult.Fail;
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult res = currBs;
					if (compound is SfsDefine)
					{
						var c = (SfsDefine)compound;
						foreach (var m in this.SatementPropMatcher.MultiMatchCompound(c.Satement, res, ctxt))
						{
							res = m;
							yield return res;
						}
					}
				}
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
				builder.Append("(");
				
				builder.Append("SfsDefine _");
				
				builder.Append(": (");
				
				builder.Append("(");
				
				builder.Append("@`_.Satement` :");
				
				this.SatementPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
				}
		}

		/// <summary>
		/// Matches SfsLoad nodes whose Arguments atom satisfies the child matcher.
		/// </summary>
		public class SfsLoadMatcher
		: BaseTypeMatcher
		{
				private IMatcher ArgumentsPropMatcher;
				public SfsLoadMatcher(IMatcher ArgumentsPropMatcher)
				{
            this.ArgumentsPropMatcher = ArgumentsPropMatcher;
				}
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is SfsLoad)
					{
						IMatchResult matches;
						var c = (SfsLoad)compound;
						var result = new MatchResult(true);
						matches = this.ArgumentsPropMatcher.MatchAtom(c.Arguments);
						if (!matches.Success)
						return matches;
						result = result.Combine(matches);
						return result;
					}
					return MatchResult.Fail;
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult res = currBs;
					if (compound is SfsLoad)
					{
						var c = (SfsLoad)compound;
						foreach (var m in this.ArgumentsPropMatcher.MultiMatchAtom(c.Arguments, res, ctxt))
						{
							res = m;
							yield return res;
						}
					}
				}
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
				builder.Append("(");
				
				builder.Append("SfsLoad _");
				
				builder.Append(": (");
				
				builder.Append("(");
				
				builder.Append("@`_.Arguments` :");
				
				this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
				}
		}

		/// <summary>
		/// Has no child matchers, so any SfsOptions node matches and adds no bindings.
		/// </summary>
		public class SfsOptionsMatcher
		: BaseTypeMatcher
		{
			public SfsOptionsMatcher()
			{}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfsOptions)
				{
					var c = (SfsOptions)compound;
					var result = new MatchResult(true);
					return result;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Yields currBs unchanged exactly once for an SfsOptions node, and nothing for any
			/// other type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is SfsOptions)
				{
					var c = (SfsOptions)compound;
					yield return res;
				}
			}
			/// <summary>
			/// With no properties, the text is just "(SfsOptions _)" with no colon clause.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
			builder.Append("(");
			
			builder.Append("SfsOptions _");
			
			builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SfsPrint nodes by the presence and value of the optional Arguments atom.
		/// </summary>
		public class SfsPrintMatcher
		: BaseTypeMatcher
		{
				private OptionMatcher ArgumentsPropMatcher;
				public SfsPrintMatcher(OptionMatcher ArgumentsPropMatcher)
				{
            this.ArgumentsPropMatcher = ArgumentsPropMatcher;
				}
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is SfsPrint)
					{
						IMatchResult matches;
						var c = (SfsPrint)compound;
						var result = new MatchResult(true);
						// Both present tests the atom, both absent succeeds, and a mismatch fails.
						// A Print without arguments therefore only matches a matcher built from a
						// sample that also had none.
						if (c.Arguments.HasValue && this.ArgumentsPropMatcher.Specified)
						matches = this.ArgumentsPropMatcher.Matcher.MatchAtom(c.Arguments.Value);
						else if (!c.Arguments.HasValue && !this.ArgumentsPropMatcher.Specified)
						matches = new MatchResult(true);
						else
						matches = MatchResult.Fail;
						if (!matches.Success)
						return matches;
						result = result.Combine(matches);
						return result;
					}
					return MatchResult.Fail;
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult res = currBs;
					if (compound is SfsPrint)
					{
						var c = (SfsPrint)compound;
						IEnumerable<IMatchResult> matches;
						// Here a presence mismatch uses yield break, since there is no outer loop,
						// and the sequence ends empty.
						if (c.Arguments.HasValue && this.ArgumentsPropMatcher.Specified)
						matches = this.ArgumentsPropMatcher.Matcher.MultiMatchAtom(c.Arguments.Value, res, ctxt);
						else if (!c.Arguments.HasValue && !this.ArgumentsPropMatcher.Specified)
						matches = MatchResult.SingleElementSequence(res);
						else
						yield break;
						foreach (var m in matches)
						{
							res = m;
							yield return res;
						}
					}
				}
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
				builder.Append("(");
				
				builder.Append("SfsPrint _");
				
				builder.Append(": (");
				
				builder.Append("(");
				
				builder.Append("@`_.Arguments` :");
				
				this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
				}
		}

		/// <summary>
		/// Has no child matchers. It accepts any SfsScriptStatement and adds no bindings.
		/// </summary>
		public class SfsScriptStatementMatcher
		: BaseTypeMatcher
		{
			public SfsScriptStatementMatcher()
			{}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfsScriptStatement)
				{
					var c = (SfsScriptStatement)compound;
					var result = new MatchResult(true);
					return result;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Passes currBs through once for the right type, and yields nothing otherwise.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is SfsScriptStatement)
				{
					var c = (SfsScriptStatement)compound;
					yield return res;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
			builder.Append("(");
			
			builder.Append("SfsScriptStatement _");
			
			builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SfsSet nodes by testing the Variable atom and then the Expression atom.
		/// </summary>
		public class SfsSetMatcher
		: BaseTypeMatcher
		{
				private IMatcher VariablePropMatcher;
				private IMatcher ExpressionPropMatcher;
				public SfsSetMatcher(IMatcher VariablePropMatcher, IMatcher ExpressionPropMatcher)
				{
            this.VariablePropMatcher = VariablePropMatcher;
            this.ExpressionPropMatcher = ExpressionPropMatcher;
				}
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is SfsSet)
					{
						IMatchResult matches;
						var c = (SfsSet)compound;
						var result = new MatchResult(true);
						// Variable is tested first. A failure returns at once, so Expression is
						// only tested when Variable succeeds.
						matches = this.VariablePropMatcher.MatchAtom(c.Variable);
						if (!matches.Success)
						return matches;
						result = result.Combine(matches);
						matches = this.ExpressionPropMatcher.MatchAtom(c.Expression);
						if (!matches.Success)
						return matches;
						result = result.Combine(matches);
						return result;
					}
					return MatchResult.Fail;
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult res = currBs;
					if (compound is SfsSet)
					{
						var c = (SfsSet)compound;
						// Every Variable binding is extended by every Expression binding. For
						// example, 2 by 2 bindings yield up to 4 results.
						foreach (var m0 in this.VariablePropMatcher.MultiMatchAtom(c.Variable, res, ctxt))
						{
							res = m0;
							foreach (var m1 in this.ExpressionPropMatcher.MultiMatchAtom(c.Expression, res, ctxt))
							{
								res = m1;
								yield return res;
							}
						}
					}
				}
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
				builder.Append("(");
				
				builder.Append("SfsSet _");
				
				builder.Append(": (");
				
				builder.Append("(");
				
				builder.Append("@`_.Variable` :");
				
				this.VariablePropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				
				builder.Append("@`_.Expression` :");
				
				this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
				}
		}

		/// <summary>
		/// Matches SfsSpool nodes whose Argument choice has the same Kind as the matcher and whose
		/// chosen value matches.
		/// </summary>
		public class SfsSpoolMatcher
		: BaseTypeMatcher
		{
				private ChoiceMatcher ArgumentPropMatcher;
				public SfsSpoolMatcher(ChoiceMatcher ArgumentPropMatcher)
				{
            this.ArgumentPropMatcher = ArgumentPropMatcher;
				}
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is SfsSpool)
					{
						IMatchResult matches;
						var c = (SfsSpool)compound;
						var result = new MatchResult(true);
						// Kinds must agree before any value is tested. Then Kind 1 uses Value1,
						// Kind 2 uses Value2 and any other Kind fails. For example, a node of Kind
						// 1 against a matcher of Kind 2 fails without consulting the inner
						// matcher.
						if (c.Argument.Kind == this.ArgumentPropMatcher.Kind)
						{
							if (c.Argument.Kind == 1)
							matches = this.ArgumentPropMatcher.Matcher.MatchAtom(c.Argument.Value1);
							else if (c.Argument.Kind == 2)
							matches = this.ArgumentPropMatcher.Matcher.MatchAtom(c.Argument.Value2);
							else
							matches = MatchResult.Fail;
						}
						else
						{
							matches = MatchResult.Fail;
						}
						if (!matches.Success)
						return matches;
						result = result.Combine(matches);
						return result;
					}
					return MatchResult.Fail;
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult res = currBs;
					if (compound is SfsSpool)
					{
						var c = (SfsSpool)compound;
						// A Kind mismatch yields nothing. A matching Kind other than 1 or 2 also
						// ends the sequence through yield break.
						if (c.Argument.Kind == this.ArgumentPropMatcher.Kind)
						{
							IEnumerable<IMatchResult> matches;
							if (c.Argument.Kind == 1)
							matches = this.ArgumentPropMatcher.Matcher.MultiMatchAtom(c.Argument.Value1, res, ctxt);
							else if (c.Argument.Kind == 2)
							matches = this.ArgumentPropMatcher.Matcher.MultiMatchAtom(c.Argument.Value2, res, ctxt);
							else
							yield break;
							foreach (var m in matches)
							{
								res = m;
								yield return res;
							}
						}
					}
				}
				/// <summary>
				/// The choice matcher writes its own text, including its Kind, after the
				/// "@`_.Argument` :" label.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
				builder.Append("(");
				
				builder.Append("SfsSpool _");
				
				builder.Append(": (");
				
				builder.Append("(");
				
				builder.Append("@`_.Argument` :");
				
				this.ArgumentPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
				}
		}

		/// <summary>
		/// Matches SfsSystem nodes by running a sequence matcher over their argument list from
		/// index 0.
		/// </summary>
		public class SfsSystemMatcher
		: BaseTypeMatcher
		{
				private ISeqMatcher<SfsTextArgument> ArgumentsPropMatcher;
				public SfsSystemMatcher(ISeqMatcher<SfsTextArgument> ArgumentsPropMatcher)
				{
            this.ArgumentsPropMatcher = ArgumentsPropMatcher;
				}
				public override IMatchResult Match(ICompound compound)
				{
					if (compound is SfsSystem)
					{
						IMatchResult matches;
						var c = (SfsSystem)compound;
						var result = new MatchResult(true);
						// The first failing result is returned unchanged. Otherwise it is combined
						// with a fresh success, as in the other matchers.
						matches = this.ArgumentsPropMatcher.Match(0, c.Arguments);
						if (!matches.Success)
						return matches;
						result = result.Combine(matches);
						return result;
					}
					return MatchResult.Fail;
				}
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult res = currBs;
					if (compound is SfsSystem)
					{
						var c = (SfsSystem)compound;
						// Each binding the argument sequence matcher reports from index 0 is
						// yielded and becomes the new res.
						foreach (var m in this.ArgumentsPropMatcher.MultiMatch(0, c.Arguments, res, ctxt))
						{
							res = m;
							yield return res;
						}
					}
				}
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
				builder.Append("(");
				
				builder.Append("SfsSystem _");
				
				builder.Append(": (");
				
				builder.Append("(");
				
				builder.Append("@`_.Arguments` :");
				
				this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
				}
		}

		#endregion
	}
}

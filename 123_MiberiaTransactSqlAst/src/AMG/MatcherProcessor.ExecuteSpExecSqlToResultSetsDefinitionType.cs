/*
 * Matchers for a group of T-SQL syntax-tree nodes: an execute-string body, a module name, a
 * no-revert marker and several result-set definition forms. Each matcher keeps one sub-matcher per
 * node property. Match checks the node type, then checks the properties in a fixed order, stops at
 * the first failure and folds the successes together with Combine. MultiMatchCompound passes a
 * binding state through the same properties using nested loops, and yields every state that
 * survives all of them. GenerateMatchinePattern writes a text pattern naming the node type and
 * each property's sub-pattern, joined by "&".
 */
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG
{
	/// <summary>
	/// This class has matchers for all ast nodes with complex matching (more than just whem terminals)
	/// </summary>
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

		public partial class TSqlExecuteSpExecSqlBodyMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Builds "(TSqlExecuteSpExecSqlBody _: (" followed by six property groups in the order
			/// ReturnStatusName, Assign, ModuleName, Parameters, WithClause, ExecuteOptions. Each
			/// group is "(@`_.Prop` :" plus the sub-matcher's own pattern and a ")", and the groups
			/// are separated by "&amp;". Changing this order changes the text of the pattern but
			/// not how matching works.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlExecuteSpExecSqlBody _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ReturnStatusName` :");
				ReturnStatusNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Assign` :");
				AssignPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ModuleName` :");
				ModuleNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Parameters` :");
				ParametersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.WithClause` :");
				WithClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ExecuteOptions` :");
				ExecuteOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				// The first ")" closes the property list opened by ": (" and the second closes the
				// group opened at the start.
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TSqlExecuteStringBody by four properties in this order: the Argument sequence,
		/// an optional Aas atom, an optional LoginOrUser compound and the ExecuteOptions sequence.
		/// </summary>
		public class TSqlExecuteStringBodyMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<TSqlExecuteArg> ArgumentPropMatcher;
			private OptionMatcher AasPropMatcher;
			private OptionMatcher LoginOrUserPropMatcher;
			private ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher;

			/// <summary>
			/// Stores the four sub-matchers unchanged. Match, MultiMatchCompound and
			/// GenerateMatchinePattern all read them later.
			/// </summary>
			public TSqlExecuteStringBodyMatcher(ISeqMatcher<TSqlExecuteArg> ArgumentPropMatcher, OptionMatcher AasPropMatcher, OptionMatcher LoginOrUserPropMatcher, ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher)
			{
				this.ArgumentPropMatcher = ArgumentPropMatcher;
				this.AasPropMatcher = AasPropMatcher;
				this.LoginOrUserPropMatcher = LoginOrUserPropMatcher;
				this.ExecuteOptionsPropMatcher = ExecuteOptionsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				// The is test is false for null and for any other node type, so both return the
				// shared Fail result without reading any property.
				if (!(compound is TSqlExecuteStringBody))
				{
					return MatchResult.Fail;
				}
			
				TSqlExecuteStringBody node = (TSqlExecuteStringBody)compound;
				// Starts from a success so the first Combine has something to fold into. A node
				// whose checks all pass returns this value combined with every property result.
				IMatchResult ret = new MatchResult(true);
				IMatchResult cmret;

				// The sequence matcher gets the whole Argument list with a start position of 0.
				cmret = this.ArgumentPropMatcher.Match(0, node.Argument);
				if (!cmret.Success)
				{
					// Returns the failing sub-result itself rather than MatchResult.Fail, and the
					// later properties are not checked.
					return cmret;
				}
				ret = ret.Combine(cmret);

				// An optional property matches only when its presence agrees with the option. If
				// the node has a value and the option is Specified, the value is delegated to the
				// inner matcher. If the node has no value and the option is not Specified, the
				// result is a plain success. Either mismatch, such as a node with Aas against an
				// unspecified option, fails.
				if (node.Aas.HasValue && this.AasPropMatcher.Specified)
				{
					cmret = this.AasPropMatcher.Matcher.MatchAtom((Atom) node.Aas.Value);
				}
				else if (!node.Aas.HasValue && !this.AasPropMatcher.Specified)
				{
					cmret = new MatchResult(true);
				}
				else
				{
					cmret = MatchResult.Fail;
				}
				if (!cmret.Success)
				{
					return cmret;
				}
				ret = ret.Combine(cmret);

				// Same presence rule as Aas, but the value is matched as a compound instead of an
				// atom.
				if (node.LoginOrUser.HasValue && this.LoginOrUserPropMatcher.Specified)
				{
					cmret = this.LoginOrUserPropMatcher.Matcher.MatchCompound(node.LoginOrUser.Value);
				}
				else if (!node.LoginOrUser.HasValue && !this.LoginOrUserPropMatcher.Specified)
				{
					cmret = new MatchResult(true);
				}
				else
				{
					cmret = MatchResult.Fail;
				}
				if (!cmret.Success)
				{
					return cmret;
				}
				ret = ret.Combine(cmret);

				// ExecuteOptions is the last check, so a success here completes the match.
				cmret = this.ExecuteOptionsPropMatcher.Match(0, node.ExecuteOptions);
				if (!cmret.Success)
				{
					return cmret;
				}
				ret = ret.Combine(cmret);


				return ret;
			}

			/// <summary>
			/// A lazy iterator. Each yielded result is a binding state that extends currBs through
			/// all four properties, visited depth first. If Argument yields 2 states and
			/// ExecuteOptions yields 3 for each of them, up to 6 states come out.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// newCtxt carries the latest binding state. Each nested loop reassigns it before
				// handing it to the next property matcher.
				IMatchResult newCtxt = currBs;
				if (!(compound is TSqlExecuteStringBody))
				{
					yield break;
				}
			
				TSqlExecuteStringBody node = (TSqlExecuteStringBody)compound;


				foreach (IMatchResult loopItemBs in this.ArgumentPropMatcher.MultiMatch(0, node.Argument, newCtxt, ctxt))
				{
					IEnumerable<IMatchResult> cmIt;
					newCtxt = loopItemBs;

					// The presence test does not depend on the Argument alternative, so every
					// iteration reaches the same branch.
					if (node.Aas.HasValue && this.AasPropMatcher.Specified)
					{
						cmIt = this.AasPropMatcher.Matcher.MultiMatchAtom(node.Aas.Value, newCtxt, ctxt);
					}
					else if (!node.Aas.HasValue && !this.AasPropMatcher.Specified)
					{
						cmIt = MatchResult.SingleElementSequence(newCtxt);
					}
					else
					{
						// Leaves the Argument loop. Nothing follows it, so the iterator ends
						// without yielding anything.
						break;
					}

					foreach (IMatchResult cmRet in cmIt)
					{
						IEnumerable<IMatchResult> cmIt2;
						newCtxt = cmRet;

						if (node.LoginOrUser.HasValue && this.LoginOrUserPropMatcher.Specified)
						{
							cmIt2 = this.LoginOrUserPropMatcher.Matcher.MultiMatchCompound(node.LoginOrUser.Value, newCtxt, ctxt);
						}
						else if (!node.LoginOrUser.HasValue && !this.LoginOrUserPropMatcher.Specified)
						{
							cmIt2 = MatchResult.SingleElementSequence(newCtxt);
						}
						else
						{
							// Ends the entire iterator on the first Aas alternative, so a
							// LoginOrUser presence mismatch produces no results at all.
							yield break;
						}

						foreach (IMatchResult cmRet2 in cmIt2)
						{
							newCtxt = cmRet2;
							// Each ExecuteOptions alternative is a complete match and is yielded
							// at once, before the outer loops move on to their next alternative.
							foreach (IMatchResult loopItemBs2 in this.ExecuteOptionsPropMatcher.MultiMatch(0, node.ExecuteOptions, newCtxt, ctxt))
							{
								newCtxt = loopItemBs2;
								yield return newCtxt;
							}
						}
					}
				}
			}
			/// <summary>
			/// Produces "(TSqlExecuteStringBody _: (" followed by Argument, Aas, LoginOrUser and
			/// ExecuteOptions groups joined by "&amp;", then "))". The optional properties use
			/// their OptionMatcher's own pattern text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlExecuteStringBody _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Argument` :");
				ArgumentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Aas` :");
				AasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.LoginOrUser` :");
				LoginOrUserPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ExecuteOptions` :");
				ExecuteOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TSqlModuleName by a required Name compound, an optional Semicolon atom and an
		/// optional Number compound, checked in that order.
		/// </summary>
		public class TSqlModuleNameMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			private OptionMatcher SemicolonPropMatcher;
			private OptionMatcher NumberPropMatcher;

			public TSqlModuleNameMatcher(IMatcher NamePropMatcher, OptionMatcher SemicolonPropMatcher, OptionMatcher NumberPropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.SemicolonPropMatcher = SemicolonPropMatcher;
				this.NumberPropMatcher = NumberPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is TSqlModuleName))
				{
					return MatchResult.Fail;
				}
			
				TSqlModuleName node = (TSqlModuleName)compound;
				IMatchResult ret = new MatchResult(true);
				IMatchResult cmret;

				// Name has no option wrapper, so it is always passed to the sub-matcher.
				cmret = this.NamePropMatcher.MatchCompound(node.Name);
				if (!cmret.Success)
				{
					return cmret;
				}
				ret = ret.Combine(cmret);

				// Semicolon follows the same presence rule as the other optional properties. The
				// atom is cast to Atom before it is matched.
				if (node.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
				{
					cmret = this.SemicolonPropMatcher.Matcher.MatchAtom((Atom) node.Semicolon.Value);
				}
				else if (!node.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
				{
					cmret = new MatchResult(true);
				}
				else
				{
					cmret = MatchResult.Fail;
				}
				if (!cmret.Success)
				{
					return cmret;
				}
				ret = ret.Combine(cmret);

				// Number is matched as a compound only when the node has one and the option is
				// Specified.
				if (node.Number.HasValue && this.NumberPropMatcher.Specified)
				{
					cmret = this.NumberPropMatcher.Matcher.MatchCompound(node.Number.Value);
				}
				else if (!node.Number.HasValue && !this.NumberPropMatcher.Specified)
				{
					cmret = new MatchResult(true);
				}
				else
				{
					cmret = MatchResult.Fail;
				}
				if (!cmret.Success)
				{
					return cmret;
				}
				ret = ret.Combine(cmret);


				return ret;
			}

			/// <summary>
			/// Enumerates the Name alternatives first. For each one it expands the Semicolon
			/// alternatives, then the Number alternatives, and yields each state that reaches the
			/// innermost loop.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult newCtxt = currBs;
				if (!(compound is TSqlModuleName))
				{
					yield break;
				}
			
				TSqlModuleName node = (TSqlModuleName)compound;
				{
					IEnumerable<IMatchResult> cmIt;
					newCtxt = newCtxt;
					foreach (IMatchResult cmRet in this.NamePropMatcher.MultiMatchCompound(node.Name, newCtxt, ctxt))
					{
						newCtxt = cmRet;
					

						if (node.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
						{
							cmIt = this.SemicolonPropMatcher.Matcher.MultiMatchAtom(node.Semicolon.Value, newCtxt, ctxt);
						}
						else if (!node.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
						{
							cmIt = MatchResult.SingleElementSequence(newCtxt);
						}
						else
						{
							// Exits the Name loop, which is the last statement of the method, so a
							// Semicolon presence mismatch yields nothing.
							break;
						}

						foreach (IMatchResult cmRet2 in cmIt)
						{
							IEnumerable<IMatchResult> cmIt2;
							newCtxt = cmRet2;

							if (node.Number.HasValue && this.NumberPropMatcher.Specified)
							{
								cmIt2 = this.NumberPropMatcher.Matcher.MultiMatchCompound(node.Number.Value, newCtxt, ctxt);
							}
							else if (!node.Number.HasValue && !this.NumberPropMatcher.Specified)
							{
								cmIt2 = MatchResult.SingleElementSequence(newCtxt);
							}
							else
							{
								// Stops the whole iterator. This is reached on the first Semicolon
								// alternative whenever Number's presence disagrees with its
								// option.
								yield break;
							}

							foreach (IMatchResult cmRet3 in cmIt2)
							{
								newCtxt = cmRet3;
								yield return newCtxt;
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes "(TSqlModuleName _: ((@`_.Name` :N)&amp;(@`_.Semicolon` :S)&amp;(@`_.Number`
			/// :M)))", where N, S and M are the sub-patterns.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlModuleName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Semicolon` :");
				SemicolonPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Number` :");
				NumberPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches TSqlNoRevert, which has no properties to check. Only the node type matters.
		/// </summary>
		public class TSqlNoRevertMatcher : BaseTypeMatcher
		{

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is TSqlNoRevert))
				{
					return MatchResult.Fail;
				}
			
				TSqlNoRevert node = (TSqlNoRevert)compound;
				// Any TSqlNoRevert succeeds with a fresh success and nothing bound.
				IMatchResult ret = new MatchResult(true);

				return ret;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult newCtxt = currBs;
				if (!(compound is TSqlNoRevert))
				{
					yield break;
				}
			
				TSqlNoRevert node = (TSqlNoRevert)compound;
				// Yields the incoming state unchanged exactly once, so this node neither adds
				// bindings nor multiplies alternatives.
				yield return newCtxt;
			}
			/// <summary>
			/// With no properties, the pattern is only "(TSqlNoRevert _)", without the ": (...)"
			/// part that the other matchers add.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlNoRevert _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TSqlResultSetsDefinitionColumn by an optional Aas atom followed by the Column
		/// sequence of column definitions.
		/// </summary>
		public class TSqlResultSetsDefinitionColumnMatcher : BaseTypeMatcher
		{
			private OptionMatcher AasPropMatcher;
			private ISeqMatcher<SqlColumnDefinition> ColumnPropMatcher;

			public TSqlResultSetsDefinitionColumnMatcher(OptionMatcher AasPropMatcher, ISeqMatcher<SqlColumnDefinition> ColumnPropMatcher)
			{
				this.AasPropMatcher = AasPropMatcher;
				this.ColumnPropMatcher = ColumnPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is TSqlResultSetsDefinitionColumn))
				{
					return MatchResult.Fail;
				}
			
				TSqlResultSetsDefinitionColumn node = (TSqlResultSetsDefinitionColumn)compound;
				IMatchResult ret = new MatchResult(true);
				IMatchResult cmret;

				if (node.Aas.HasValue && this.AasPropMatcher.Specified)
				{
					// Aas.Value is passed to MatchAtom directly, with no cast.
					cmret = this.AasPropMatcher.Matcher.MatchAtom(node.Aas.Value);
				}
				else if (!node.Aas.HasValue && !this.AasPropMatcher.Specified)
				{
					cmret = new MatchResult(true);
				}
				else
				{
					cmret = MatchResult.Fail;
				}
				if (!cmret.Success)
				{
					return cmret;
				}
				ret = ret.Combine(cmret);

				// The column list is matched from position 0. Any failure there is returned as it
				// is.
				cmret = this.ColumnPropMatcher.Match(0, node.Column);
				if (!cmret.Success)
				{
					return cmret;
				}
				ret = ret.Combine(cmret);


				return ret;
			}

			/// <summary>
			/// Expands each Aas alternative, then every Column sequence alternative within it. The
			/// number of results is the sum over Aas alternatives of the Column alternatives for
			/// each.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult newCtxt = currBs;
				if (!(compound is TSqlResultSetsDefinitionColumn))
				{
					yield break;
				}
			
				TSqlResultSetsDefinitionColumn node = (TSqlResultSetsDefinitionColumn)compound;
				{
					IEnumerable<IMatchResult> cmIt;
					newCtxt = newCtxt;
					if (node.Aas.HasValue && this.AasPropMatcher.Specified)
					{
						cmIt = this.AasPropMatcher.Matcher.MultiMatchAtom(node.Aas.Value, newCtxt, ctxt);
					}
					else if (!node.Aas.HasValue && !this.AasPropMatcher.Specified)
					{
						cmIt = MatchResult.SingleElementSequence(newCtxt);
					}
					else
					{
						// A presence mismatch on Aas ends the iterator before any column is
						// examined.
						yield break;
					}

					foreach (IMatchResult cmRet in cmIt)
					{
						newCtxt = cmRet;
						foreach (IMatchResult loopItemBs in this.ColumnPropMatcher.MultiMatch(0, node.Column, newCtxt, ctxt))
						{
							newCtxt = loopItemBs;
							yield return newCtxt;
						}
					}
				}
			}
			/// <summary>
			/// Yields "(TSqlResultSetsDefinitionColumn _: ((@`_.Aas` :A)&amp;(@`_.Column` :C)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlResultSetsDefinitionColumn _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Aas` :");
				AasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Column` :");
				ColumnPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches TSqlResultSetsDefinitionForXml, whose only matched property is the optional Aas
		/// atom.
		/// </summary>
		public class TSqlResultSetsDefinitionForXmlMatcher : BaseTypeMatcher
		{
			private OptionMatcher AasPropMatcher;

			public TSqlResultSetsDefinitionForXmlMatcher(OptionMatcher AasPropMatcher)
			{
				this.AasPropMatcher = AasPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is TSqlResultSetsDefinitionForXml))
				{
					return MatchResult.Fail;
				}
			
				TSqlResultSetsDefinitionForXml node = (TSqlResultSetsDefinitionForXml)compound;
				IMatchResult ret = new MatchResult(true);
				IMatchResult cmret;

				// Aas is the only check, so its result, folded into the initial success, is the
				// whole answer.
				if (node.Aas.HasValue && this.AasPropMatcher.Specified)
				{
					cmret = this.AasPropMatcher.Matcher.MatchAtom(node.Aas.Value);
				}
				else if (!node.Aas.HasValue && !this.AasPropMatcher.Specified)
				{
					cmret = new MatchResult(true);
				}
				else
				{
					cmret = MatchResult.Fail;
				}
				if (!cmret.Success)
				{
					return cmret;
				}
				ret = ret.Combine(cmret);


				return ret;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult newCtxt = currBs;
				if (!(compound is TSqlResultSetsDefinitionForXml))
				{
					yield break;
				}
			
				TSqlResultSetsDefinitionForXml node = (TSqlResultSetsDefinitionForXml)compound;
				{
					IEnumerable<IMatchResult> cmIt;
					newCtxt = newCtxt;
					if (node.Aas.HasValue && this.AasPropMatcher.Specified)
					{
						cmIt = this.AasPropMatcher.Matcher.MultiMatchAtom(node.Aas.Value, newCtxt, ctxt);
					}
					else if (!node.Aas.HasValue && !this.AasPropMatcher.Specified)
					{
						cmIt = MatchResult.SingleElementSequence(newCtxt);
					}
					else
					{
						yield break;
					}

					// Each Aas alternative is already a complete match and is yielded directly.
					foreach (IMatchResult cmRet in cmIt)
					{
						newCtxt = cmRet;
						yield return newCtxt;
					}
				}
			}
			/// <summary>
			/// With one property there is no "&amp;", giving "(TSqlResultSetsDefinitionForXml _:
			/// ((@`_.Aas` :A)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlResultSetsDefinitionForXml _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Aas` :");
				AasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches TSqlResultSetsDefinitionObject by an optional Aas atom and then a required Name
		/// compound.
		/// </summary>
		public class TSqlResultSetsDefinitionObjectMatcher : BaseTypeMatcher
		{
			private OptionMatcher AasPropMatcher;
			private IMatcher NamePropMatcher;

			public TSqlResultSetsDefinitionObjectMatcher(OptionMatcher AasPropMatcher, IMatcher NamePropMatcher)
			{
				this.AasPropMatcher = AasPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is TSqlResultSetsDefinitionObject))
				{
					return MatchResult.Fail;
				}
			
				TSqlResultSetsDefinitionObject node = (TSqlResultSetsDefinitionObject)compound;
				IMatchResult ret = new MatchResult(true);
				IMatchResult cmret;

				if (node.Aas.HasValue && this.AasPropMatcher.Specified)
				{
					cmret = this.AasPropMatcher.Matcher.MatchAtom(node.Aas.Value);
				}
				else if (!node.Aas.HasValue && !this.AasPropMatcher.Specified)
				{
					cmret = new MatchResult(true);
				}
				else
				{
					cmret = MatchResult.Fail;
				}
				if (!cmret.Success)
				{
					return cmret;
				}
				ret = ret.Combine(cmret);

				// Name is checked only after Aas has succeeded, so Aas failures take priority in
				// the returned result.
				cmret = this.NamePropMatcher.MatchCompound(node.Name);
				if (!cmret.Success)
				{
					return cmret;
				}
				ret = ret.Combine(cmret);


				return ret;
			}

			/// <summary>
			/// Nests the Name alternatives inside each Aas alternative and yields every combined
			/// state.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult newCtxt = currBs;
				if (!(compound is TSqlResultSetsDefinitionObject))
				{
					yield break;
				}
			
				TSqlResultSetsDefinitionObject node = (TSqlResultSetsDefinitionObject)compound;
				{
					IEnumerable<IMatchResult> cmIt;
					newCtxt = newCtxt;
					if (node.Aas.HasValue && this.AasPropMatcher.Specified)
					{
						cmIt = this.AasPropMatcher.Matcher.MultiMatchAtom(node.Aas.Value, newCtxt, ctxt);
					}
					else if (!node.Aas.HasValue && !this.AasPropMatcher.Specified)
					{
						cmIt = MatchResult.SingleElementSequence(newCtxt);
					}
					else
					{
						yield break;
					}

					foreach (IMatchResult cmRet in cmIt)
					{
						newCtxt = cmRet;
						foreach (IMatchResult cmRet2 in this.NamePropMatcher.MultiMatchCompound(node.Name, newCtxt, ctxt))
						{
							newCtxt = cmRet2;
							yield return newCtxt;
						}
					}
				}
			}
			/// <summary>
			/// Writes "(TSqlResultSetsDefinitionObject _: ((@`_.Aas` :A)&amp;(@`_.Name` :N)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlResultSetsDefinitionObject _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Aas` :");
				AasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class TSqlResultSetsDefinitionTypeMatcher : BaseTypeMatcher
		{
			private OptionMatcher AasPropMatcher;
			private IMatcher NamePropMatcher;

			/// <summary>
			/// Has the same shape as the object matcher (optional Aas, then Name), but only accepts
			/// TSqlResultSetsDefinitionType nodes.
			/// </summary>
			public TSqlResultSetsDefinitionTypeMatcher(OptionMatcher AasPropMatcher, IMatcher NamePropMatcher)
			{
				this.AasPropMatcher = AasPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				// Any other node, including a TSqlResultSetsDefinitionObject with the same
				// properties, fails this type test.
				if (!(compound is TSqlResultSetsDefinitionType))
				{
					return MatchResult.Fail;
				}
			
				TSqlResultSetsDefinitionType node = (TSqlResultSetsDefinitionType)compound;
				IMatchResult ret = new MatchResult(true);
				IMatchResult cmret;

				if (node.Aas.HasValue && this.AasPropMatcher.Specified)
				{
					cmret = this.AasPropMatcher.Matcher.MatchAtom(node.Aas.Value);
				}
				else if (!node.Aas.HasValue && !this.AasPropMatcher.Specified)
				{
					cmret = new MatchResult(true);
				}
				else
				{
					cmret = MatchResult.Fail;
				}
				if (!cmret.Success)
				{
					return cmret;
				}
				ret = ret.Combine(cmret);

				cmret = this.NamePropMatcher.MatchCompound(node.Name);
				if (!cmret.Success)
				{
					return cmret;
				}
				ret = ret.Combine(cmret);


				return ret;
			}

			/// <summary>
			/// Aas alternatives form the outer loop and Name alternatives the inner one. A presence
			/// mismatch on Aas yields no states.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult newCtxt = currBs;
				if (!(compound is TSqlResultSetsDefinitionType))
				{
					yield break;
				}
			
				TSqlResultSetsDefinitionType node = (TSqlResultSetsDefinitionType)compound;
				{
					IEnumerable<IMatchResult> cmIt;
					newCtxt = newCtxt;
					if (node.Aas.HasValue && this.AasPropMatcher.Specified)
					{
						cmIt = this.AasPropMatcher.Matcher.MultiMatchAtom(node.Aas.Value, newCtxt, ctxt);
					}
					else if (!node.Aas.HasValue && !this.AasPropMatcher.Specified)
					{
						cmIt = MatchResult.SingleElementSequence(newCtxt);
					}
					else
					{
						yield break;
					}

					foreach (IMatchResult cmRet in cmIt)
					{
						newCtxt = cmRet;
						foreach (IMatchResult cmRet2 in this.NamePropMatcher.MultiMatchCompound(node.Name, newCtxt, ctxt))
						{
							newCtxt = cmRet2;
							yield return newCtxt;
						}
					}
				}
			}
		}
	}
}

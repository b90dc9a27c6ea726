/*
 * Defines structural matchers for several Tds AST node types, each nested in MatcherProcessor and
 * built from sub-matchers for that node's properties. A matcher first tests the node's runtime
 * type, then checks each property in declared order, and stops at the first failing property.
 * Match returns one combined result. MultiMatchCompound lazily yields every binding set: each
 * property's bindings are passed into the next property's matcher through nested loops, which
 * gives backtracking. GenerateMatchinePattern writes a bracketed text form of the same pattern,
 * with one "@`_.Prop` :" clause per property, joined by "&".
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Linq;

namespace Miberia.T12Data.Script.Ast.AMG
{
	#region TDS

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class TdsMLToFileEchoOptionsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Takes a compound matcher for the ToFile property and an option matcher for the
			/// nullable EchoOptions property, and stores both for Match, MultiMatchCompound and
			/// GenerateMatchinePattern.
			/// </summary>
			public TdsMLToFileEchoOptionsMatcher(IMatcher ToFilePropMatcher, OptionMatcher EchoOptionsPropMatcher)		
			{
				this.ToFilePropMatcher = ToFilePropMatcher;
				this.EchoOptionsPropMatcher = EchoOptionsPropMatcher;		
			}

			/// <summary>
			/// Produces a single result. A node of another type fails at once. Otherwise ToFile is
			/// matched first and EchoOptions second, and the successful property results are folded
			/// into one with Combine.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if ((compound is TdsMLToFileEchoOptions))
				{
					IMatchResult combinedResult;
					TdsMLToFileEchoOptions typedCompound = ((TdsMLToFileEchoOptions)(compound));
					// Starts from a success so that each Combine only adds what a property
					// contributes. A node whose properties all pass returns this seed merged with
					// their results.
					combinedResult = new MatchResult(true);
					IMatchResult propResult;
					propResult = ToFilePropMatcher.MatchCompound(typedCompound.ToFile);
					// A failing property returns its own failed result, not MatchResult.Fail, so
					// any detail it carries reaches the caller, and later properties are never
					// tried.
					if (!propResult.Success)		{
						return propResult;
					}		
					combinedResult = combinedResult.Combine(propResult);
					// The optional property follows a three-way rule. If the node has a value and
					// the pattern specifies a matcher, that matcher decides. If neither side has
					// one, the property passes. A value against an unspecified pattern, or a
					// missing value against a specified one, fails.
					if ((typedCompound.EchoOptions.HasValue && EchoOptionsPropMatcher.Specified))			{
						propResult = EchoOptionsPropMatcher.Matcher.MatchCompound(typedCompound.EchoOptions.Value);			}			
					else 			if (((!typedCompound.EchoOptions.HasValue && !EchoOptionsPropMatcher.Specified)))			{
						propResult = new MatchResult(true);			}			
					else			{
						propResult = MatchResult.Fail;					}	
					if (!propResult.Success)		{
						return propResult;
					}		
					combinedResult = combinedResult.Combine(propResult);
					return combinedResult;
				}		
				else		{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Iterator that runs only as the caller enumerates. It starts from the incoming
			/// bindings currBs and yields one result per consistent way of matching every property.
			/// A node of the wrong type yields nothing.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentBindings = currBs;
				if ((compound is TdsMLToFileEchoOptions))
				{
					TdsMLToFileEchoOptions typedCompound = ((TdsMLToFileEchoOptions)(compound));
					// Every binding set produced for ToFile becomes the starting point for
					// matching EchoOptions. If ToFile matches two ways and EchoOptions one way for
					// each, two results are yielded.
					foreach (IMatchResult ToFilebindings in ToFilePropMatcher.MultiMatchCompound(typedCompound.ToFile, currentBindings, ctxt))
					{
											currentBindings = ToFilebindings;
						System.Collections.Generic.IEnumerable<IMatchResult> enumerable;
						if ((typedCompound.EchoOptions.HasValue && EchoOptionsPropMatcher.Specified))				{
							enumerable = EchoOptionsPropMatcher.Matcher.MultiMatchCompound(typedCompound.EchoOptions.Value, currentBindings, ctxt);			}			
						else 				if (((!typedCompound.EchoOptions.HasValue && !EchoOptionsPropMatcher.Specified)))				{
							// When neither side has EchoOptions, the bindings from ToFile pass
							// through unchanged as a one-element sequence.
							enumerable = MatchResult.SingleElementSequence(currentBindings);			}			
						else 				{
							// The mismatch does not depend on the ToFile bindings, so leaving the
							// outer loop here ends the whole sequence with no results.
							break;
						}
						foreach (IMatchResult EchoOptionsbindings in enumerable)
						{
													currentBindings = EchoOptionsbindings;					yield return currentBindings;
						}
					}		}
			}

			/// <summary>
			/// Emits "(TdsMLToFileEchoOptions _: ((@`_.ToFile` :" followed by the ToFile
			/// sub-pattern, then ")&amp;(@`_.EchoOptions` :" followed by the option sub-pattern,
			/// then ")))". The brackets stay balanced because every opened clause is closed in the
			/// same order.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsMLToFileEchoOptions _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ToFile` :");
				this.ToFilePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// "&" joins the per-property clauses. Only the first clause is emitted without it.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.EchoOptions` :");
				this.EchoOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matcher for TdsMLVariableConcatenation nodes. It checks an atom Point, an optional atom
		/// Point2 and an atom Variable, in that order.
		/// </summary>
		public class TdsMLVariableConcatenationMatcher : BaseTypeMatcher
		{
			public TdsMLVariableConcatenationMatcher(IMatcher PointPropMatcher, OptionMatcher Point2PropMatcher, IMatcher VariablePropMatcher)		
			{
				this.PointPropMatcher = PointPropMatcher;
				this.Point2PropMatcher = Point2PropMatcher;
				this.VariablePropMatcher = VariablePropMatcher;		
			}

			/// <summary>
			/// Sub-matchers supplied by the constructor. They are never reassigned, so one instance
			/// can be reused across many matches.
			/// </summary>
			private IMatcher PointPropMatcher;
			private OptionMatcher Point2PropMatcher;
			private IMatcher VariablePropMatcher;
			

			public override IMatchResult Match(ICompound compound)
			{
				if ((compound is TdsMLVariableConcatenation))
				{
					IMatchResult combinedResult;
					TdsMLVariableConcatenation typedCompound = ((TdsMLVariableConcatenation)(compound));
					combinedResult = new MatchResult(true);
					IMatchResult propResult;
					// Point is an atom property, so MatchAtom is used. Compound properties in this
					// file use MatchCompound instead.
					propResult = PointPropMatcher.MatchAtom(typedCompound.Point);
					if (!propResult.Success)		{
						return propResult;
					}		
					combinedResult = combinedResult.Combine(propResult);
					// Point2 uses the same three-way optional rule: both present means the matcher
					// decides, both absent means a pass, and any mismatch fails.
					if ((typedCompound.Point2.HasValue && Point2PropMatcher.Specified))			{
						propResult = Point2PropMatcher.Matcher.MatchAtom(typedCompound.Point2.Value);			}			
					else 			if (((!typedCompound.Point2.HasValue && !Point2PropMatcher.Specified)))			{
						propResult = new MatchResult(true);			}			
					else			{
						propResult = MatchResult.Fail;					}	
					if (!propResult.Success)		{
						return propResult;
					}		
					combinedResult = combinedResult.Combine(propResult);
					// Variable is checked only after Point and Point2 have both succeeded.
					propResult = VariablePropMatcher.MatchAtom(typedCompound.Variable);
					if (!propResult.Success)		{
						return propResult;
					}		
					combinedResult = combinedResult.Combine(propResult);
					return combinedResult;
				}		
				else		{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Three nested enumerations, Point then Point2 then Variable, each seeded with the
			/// bindings from the level above. Results are yielded only from the innermost level, so
			/// a binding is produced only when all three properties agree.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentBindings = currBs;
				if ((compound is TdsMLVariableConcatenation))
				{
					TdsMLVariableConcatenation typedCompound = ((TdsMLVariableConcatenation)(compound));
					foreach (IMatchResult Pointbindings in PointPropMatcher.MultiMatchAtom(typedCompound.Point, currentBindings, ctxt))
					{
											currentBindings = Pointbindings;
						System.Collections.Generic.IEnumerable<IMatchResult> enumerable;
						if ((typedCompound.Point2.HasValue && Point2PropMatcher.Specified))				{
							enumerable = Point2PropMatcher.Matcher.MultiMatchAtom(typedCompound.Point2.Value, currentBindings, ctxt);			}			
						else 				if (((!typedCompound.Point2.HasValue && !Point2PropMatcher.Specified)))				{
							enumerable = MatchResult.SingleElementSequence(currentBindings);			}			
						else 				{
							// A Point2 mismatch is the same for every Point binding, so the break
							// stops the outer enumeration and nothing is yielded.
							break;
						}
						foreach (IMatchResult Point2bindings in enumerable)
						{
													// For each Point2 binding the Variable matcher is
													// enumerated again. If Point gives 1 binding, Point2
													// gives 2 and Variable gives 1 per input, the total
													// is 1 × 2 × 1 = 2 results.
													currentBindings = Point2bindings;							foreach (IMatchResult Variablebindings in VariablePropMatcher.MultiMatchAtom(typedCompound.Variable, currentBindings, ctxt))
							{
															currentBindings = Variablebindings;							
								yield return currentBindings;
							}
						}
					}		}
			}

			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsMLVariableConcatenation _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				this.PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Point2` :");
				this.Point2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Variable` :");
				this.VariablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matcher for TdsMLVersion nodes, whose only checked property is the optional atom Point.
		/// </summary>
		public class TdsMLVersionMatcher : BaseTypeMatcher
		{
			public TdsMLVersionMatcher(OptionMatcher PointPropMatcher)		
			{
				this.PointPropMatcher = PointPropMatcher;		
			}

			private OptionMatcher PointPropMatcher;
			

			public override IMatchResult Match(ICompound compound)
			{
				if ((compound is TdsMLVersion))
				{
					IMatchResult combinedResult;
					TdsMLVersion typedCompound = ((TdsMLVersion)(compound));
					combinedResult = new MatchResult(true);
					IMatchResult propResult;
					// With a single optional property, the three-way rule alone decides the match.
					// The seed and the Combine only wrap its result.
					if ((typedCompound.Point.HasValue && PointPropMatcher.Specified))			{
						propResult = PointPropMatcher.Matcher.MatchAtom(typedCompound.Point.Value);			}			
					else 			if (((!typedCompound.Point.HasValue && !PointPropMatcher.Specified)))			{
						propResult = new MatchResult(true);			}			
					else			{
						propResult = MatchResult.Fail;					}	
					if (!propResult.Success)		{
						return propResult;
					}		
					combinedResult = combinedResult.Combine(propResult);
					return combinedResult;
				}		
				else		{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields the bindings from the Point matcher, the incoming bindings unchanged when
			/// Point is absent on both sides, or nothing on a mismatch.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentBindings = currBs;
				if ((compound is TdsMLVersion))
				{
					TdsMLVersion typedCompound = ((TdsMLVersion)(compound));
					System.Collections.Generic.IEnumerable<IMatchResult> enumerable;
					if ((typedCompound.Point.HasValue && PointPropMatcher.Specified))			{
						enumerable = PointPropMatcher.Matcher.MultiMatchAtom(typedCompound.Point.Value, currentBindings, ctxt);			}			
					else 			if (((!typedCompound.Point.HasValue && !PointPropMatcher.Specified)))			{
						enumerable = MatchResult.SingleElementSequence(currentBindings);			}			
					else 			{
						// This ends the iterator before any result is yielded, giving an empty
						// sequence.
						yield break;
					}				foreach (IMatchResult Pointbindings in enumerable)
					{
											currentBindings = Pointbindings;					yield return currentBindings;
					}		}
			}

			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsMLVersion _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				this.PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matcher for TdsMLWorkTables nodes. It delegates the TablesName list to a sequence
		/// matcher typed on TdsTableName.
		/// </summary>
		public class TdsMLWorkTablesMatcher : BaseTypeMatcher
		{
			public TdsMLWorkTablesMatcher(ISeqMatcher<TdsTableName> TablesNamePropMatcher)		
			{
				this.TablesNamePropMatcher = TablesNamePropMatcher;		
			}

			private ISeqMatcher<TdsTableName> TablesNamePropMatcher;
			

			public override IMatchResult Match(ICompound compound)
			{
				if ((compound is TdsMLWorkTables))
				{
					IMatchResult combinedResult;
					TdsMLWorkTables typedCompound = ((TdsMLWorkTables)(compound));
					combinedResult = new MatchResult(true);
					IMatchResult propResult;
					// The sequence matcher is asked to match from position 0 of the list. How many
					// elements it must consume is up to that matcher.
					propResult = TablesNamePropMatcher.Match(0, typedCompound.TablesName);
					if (!propResult.Success)		{
						return propResult;
					}		
					combinedResult = combinedResult.Combine(propResult);
					return combinedResult;
				}		
				else		{
					return MatchResult.Fail;
				}
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentBindings = currBs;
				if ((compound is TdsMLWorkTables))
				{
					TdsMLWorkTables typedCompound = ((TdsMLWorkTables)(compound));
					// Each way the sequence matcher can align with the TablesName list becomes one
					// yielded binding set.
					foreach (IMatchResult TablesNamebindings in TablesNamePropMatcher.MultiMatch(0, typedCompound.TablesName, currentBindings, ctxt))
					{
											currentBindings = TablesNamebindings;					yield return currentBindings;
					}		}
			}

			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsMLWorkTables _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TablesName` :");
				this.TablesNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matcher for TdsPosition nodes, which have a single compound property, Position.
		/// </summary>
		public class TdsPositionMatcher : BaseTypeMatcher
		{
			public TdsPositionMatcher(IMatcher PositionPropMatcher)		
			{
				this.PositionPropMatcher = PositionPropMatcher;		
			}

			private IMatcher PositionPropMatcher;
			

			public override IMatchResult Match(ICompound compound)
			{
				if ((compound is TdsPosition))
				{
					IMatchResult combinedResult;
					TdsPosition typedCompound = ((TdsPosition)(compound));
					combinedResult = new MatchResult(true);
					IMatchResult propResult;
					// The outcome depends entirely on the Position sub-match. Combine only merges
					// it into the success seed.
					propResult = PositionPropMatcher.MatchCompound(typedCompound.Position);
					if (!propResult.Success)		{
						return propResult;
					}		
					combinedResult = combinedResult.Combine(propResult);
					return combinedResult;
				}		
				else		{
					return MatchResult.Fail;
				}
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentBindings = currBs;
				if ((compound is TdsPosition))
				{
					TdsPosition typedCompound = ((TdsPosition)(compound));
					// Passes through every binding set the Position matcher yields, in its order.
					foreach (IMatchResult Positionbindings in PositionPropMatcher.MultiMatchCompound(typedCompound.Position, currentBindings, ctxt))
					{
											currentBindings = Positionbindings;					yield return currentBindings;
					}		}
			}

			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsPosition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Position` :");
				this.PositionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matcher for TdsStar nodes. The Star property is matched as an atom.
		/// </summary>
		public class TdsStarMatcher : BaseTypeMatcher
		{
			public TdsStarMatcher(IMatcher StarPropMatcher)		
			{
				this.StarPropMatcher = StarPropMatcher;		
			}

			private IMatcher StarPropMatcher;
			

			public override IMatchResult Match(ICompound compound)
			{
				if ((compound is TdsStar))
				{
					IMatchResult combinedResult;
					TdsStar typedCompound = ((TdsStar)(compound));
					combinedResult = new MatchResult(true);
					IMatchResult propResult;
					propResult = StarPropMatcher.MatchAtom(typedCompound.Star);
					if (!propResult.Success)		{
						return propResult;
					}		
					combinedResult = combinedResult.Combine(propResult);
					return combinedResult;
				}		
				else		{
					return MatchResult.Fail;
				}
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentBindings = currBs;
				if ((compound is TdsStar))
				{
					TdsStar typedCompound = ((TdsStar)(compound));
					// Yields each binding set the atom matcher finds for Star. If it finds none,
					// the sequence is empty.
					foreach (IMatchResult Starbindings in StarPropMatcher.MultiMatchAtom(typedCompound.Star, currentBindings, ctxt))
					{
											currentBindings = Starbindings;					yield return currentBindings;
					}		}
			}

			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsStar _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Star` :");
				this.StarPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matcher for TdsConcatenation nodes. Their DataType property is a compound and is matched
		/// with MatchCompound.
		/// </summary>
		public class TdsConcatenationMatcher : BaseTypeMatcher
		{
			public TdsConcatenationMatcher(IMatcher DataTypePropMatcher)		
			{
				this.DataTypePropMatcher = DataTypePropMatcher;		
			}

			private IMatcher DataTypePropMatcher;
			

			public override IMatchResult Match(ICompound compound)
			{
				if ((compound is TdsConcatenation))
				{
					IMatchResult combinedResult;
					TdsConcatenation typedCompound = ((TdsConcatenation)(compound));
					combinedResult = new MatchResult(true);
					IMatchResult propResult;
					propResult = DataTypePropMatcher.MatchCompound(typedCompound.DataType);
					if (!propResult.Success)		{
						return propResult;
					}		
					combinedResult = combinedResult.Combine(propResult);
					return combinedResult;
				}		
				else		{
					return MatchResult.Fail;
				}
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentBindings = currBs;
				if ((compound is TdsConcatenation))
				{
					TdsConcatenation typedCompound = ((TdsConcatenation)(compound));
					// Each DataType binding set is yielded as it is found.
					foreach (IMatchResult DataTypebindings in DataTypePropMatcher.MultiMatchCompound(typedCompound.DataType, currentBindings, ctxt))
					{
											currentBindings = DataTypebindings;					yield return currentBindings;
					}		}
			}

			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsConcatenation _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				this.DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matcher for TdsDataType nodes. It has the same shape as the concatenation matcher above,
		/// but the type test and the pattern header name TdsDataType.
		/// </summary>
		public class TdsDataTypeMatcher : BaseTypeMatcher
		{
			public TdsDataTypeMatcher(IMatcher DataTypePropMatcher)		
			{
				this.DataTypePropMatcher = DataTypePropMatcher;		
			}

			private IMatcher DataTypePropMatcher;
			

			public override IMatchResult Match(ICompound compound)
			{
				if ((compound is TdsDataType))
				{
					IMatchResult combinedResult;
					TdsDataType typedCompound = ((TdsDataType)(compound));
					combinedResult = new MatchResult(true);
					IMatchResult propResult;
					propResult = DataTypePropMatcher.MatchCompound(typedCompound.DataType);
					if (!propResult.Success)		{
						return propResult;
					}		
					combinedResult = combinedResult.Combine(propResult);
					return combinedResult;
				}		
				else		{
					return MatchResult.Fail;
				}
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentBindings = currBs;
				if ((compound is TdsDataType))
				{
					TdsDataType typedCompound = ((TdsDataType)(compound));
					// Each DataType binding set is yielded as it is found.
					foreach (IMatchResult DataTypebindings in DataTypePropMatcher.MultiMatchCompound(typedCompound.DataType, currentBindings, ctxt))
					{
											currentBindings = DataTypebindings;					yield return currentBindings;
					}		}
			}

			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsDataType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				this.DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matcher for TdsDBNameDot nodes. It checks the DBName atom, then the Point atom, then the
		/// optional atom Point2.
		/// </summary>
		public class TdsDBNameDotMatcher : BaseTypeMatcher
		{
			public TdsDBNameDotMatcher(IMatcher DBNamePropMatcher, IMatcher PointPropMatcher, OptionMatcher Point2PropMatcher)		
			{
				this.DBNamePropMatcher = DBNamePropMatcher;
				this.PointPropMatcher = PointPropMatcher;
				this.Point2PropMatcher = Point2PropMatcher;		
			}

			private IMatcher DBNamePropMatcher;
			private IMatcher PointPropMatcher;
			private OptionMatcher Point2PropMatcher;
			

			public override IMatchResult Match(ICompound compound)
			{
				if ((compound is TdsDBNameDot))
				{
					IMatchResult combinedResult;
					TdsDBNameDot typedCompound = ((TdsDBNameDot)(compound));
					combinedResult = new MatchResult(true);
					IMatchResult propResult;
					// DBName is tested first. A failure here returns before Point is read.
					propResult = DBNamePropMatcher.MatchAtom(typedCompound.DBName);
					if (!propResult.Success)		{
						return propResult;
					}		
					combinedResult = combinedResult.Combine(propResult);
					propResult = PointPropMatcher.MatchAtom(typedCompound.Point);
					if (!propResult.Success)		{
						return propResult;
					}		
					combinedResult = combinedResult.Combine(propResult);
					// The same three-way optional rule applies to Point2, after both required
					// atoms have matched.
					if ((typedCompound.Point2.HasValue && Point2PropMatcher.Specified))			{
						propResult = Point2PropMatcher.Matcher.MatchAtom(typedCompound.Point2.Value);			}			
					else 			if (((!typedCompound.Point2.HasValue && !Point2PropMatcher.Specified)))			{
						propResult = new MatchResult(true);			}			
					else			{
						propResult = MatchResult.Fail;					}	
					if (!propResult.Success)		{
						return propResult;
					}		
					combinedResult = combinedResult.Combine(propResult);
					return combinedResult;
				}		
				else		{
					return MatchResult.Fail;
				}
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentBindings = currBs;
				if ((compound is TdsDBNameDot))
				{
					TdsDBNameDot typedCompound = ((TdsDBNameDot)(compound));
					foreach (IMatchResult DBNamebindings in DBNamePropMatcher.MultiMatchAtom(typedCompound.DBName, currentBindings, ctxt))
					{
											// The Point enumeration is nested inside the DBName
											// one, so each Point match is tried against every
											// binding set found for DBName.
											currentBindings = DBNamebindings;						foreach (IMatchResult Pointbindings in PointPropMatcher.MultiMatchAtom(typedCompound.Point, currentBindings, ctxt))
						{
															currentBindings = Pointbindings;							System.Collections.Generic.IEnumerable<IMatchResult> enumerable;
							if ((typedCompound.Point2.HasValue && Point2PropMatcher.Specified))					{
								enumerable = Point2PropMatcher.Matcher.MultiMatchAtom(typedCompound.Point2.Value, currentBindings, ctxt);				}				
							else 					if (((!typedCompound.Point2.HasValue && !Point2PropMatcher.Specified)))					{
								enumerable = MatchResult.SingleElementSequence(currentBindings);				}				
							else 					{
									// A Point2 mismatch ends the whole iterator, because it would
									// fail the same way for every earlier binding.
									yield break;
								}
							// Each Point2 binding, or the passed-through bindings when both sides
							// lack Point2, is yielded as one complete match.
							foreach (IMatchResult Point2bindings in enumerable)
							{
																currentBindings = Point2bindings;								
								yield return currentBindings;
							}
						}
					}		}
			}

			/// <summary>
			/// Emits the three property clauses in the same order Match tests them, joined by
			/// "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsDBNameDot _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DBName` :");
				this.DBNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				this.PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Point2` :");
				this.Point2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matcher for TdsExpressionList nodes. It hands the Literal list of TdsExpr items to a
		/// sequence matcher.
		/// </summary>
		public class TdsExpressionListMatcher : BaseTypeMatcher
		{
			public TdsExpressionListMatcher(ISeqMatcher<TdsExpr> LiteralPropMatcher)		
			{
				this.LiteralPropMatcher = LiteralPropMatcher;		
			}

			private ISeqMatcher<TdsExpr> LiteralPropMatcher;
			

			public override IMatchResult Match(ICompound compound)
			{
				if ((compound is TdsExpressionList))
				{
					IMatchResult combinedResult;
					TdsExpressionList typedCompound = ((TdsExpressionList)(compound));
					combinedResult = new MatchResult(true);
					IMatchResult propResult;
					// Matching starts at index 0 of the Literal list, just as TablesName does in
					// the work-tables matcher.
					propResult = LiteralPropMatcher.Match(0, typedCompound.Literal);
					if (!propResult.Success)		{
						return propResult;
					}		
					combinedResult = combinedResult.Combine(propResult);
					return combinedResult;
				}		
				else		{
					return MatchResult.Fail;
				}
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentBindings = currBs;
				if ((compound is TdsExpressionList))
				{
					TdsExpressionList typedCompound = ((TdsExpressionList)(compound));
					// Each alignment the sequence matcher finds for the list is yielded as one
					// binding set.
					foreach (IMatchResult Literalbindings in LiteralPropMatcher.MultiMatch(0, typedCompound.Literal, currentBindings, ctxt))
					{
											currentBindings = Literalbindings;					yield return currentBindings;
					}		}
			}

			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsExpressionList _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Literal` :");
				this.LiteralPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class TdsIgnoreMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Stores a ChoiceMatcher for the Thru property. The ChoiceMatcher type suggests the
			/// pattern offers alternatives for this property rather than a single sub-matcher.
			/// </summary>
			public TdsIgnoreMatcher(ChoiceMatcher ThruPropMatcher)		
			{
				this.ThruPropMatcher = ThruPropMatcher;		
			}

			private ChoiceMatcher ThruPropMatcher;
			
		}
	}
	#endregion
}

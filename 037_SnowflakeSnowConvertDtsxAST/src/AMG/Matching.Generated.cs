/*
 * Pattern matchers for three DTSX AST node kinds (send-mail task data, parameter bindings and
 * result bindings) each test a node's type and then its properties in a fixed order. A required
 * property goes straight to an IMatcher. An optional property goes through an OptionMatcher, whose
 * Specified flag must agree with whether the node's property HasValue. Match returns one combined
 * result and stops at the first failing property, while MultiMatchCompound enumerates binding sets
 * depth-first by threading the current bindings through nested loops, one per property.
 * GenerateMatchinePattern writes a textual pattern in the same property order, with property
 * clauses joined by '&'.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class DtsxSendMailTaskObjectDataMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Checks the properties in declaration order, ToLine first, and returns the first
			/// failing property's own result as soon as one fails, so later properties are never
			/// examined. When all pass, the answer is an initial success with every property result
			/// folded in through Combine.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				// The is test is false both for null and for any other node type, and both cases
				// fall through to MatchResult.Fail at the end of the method.
				if (compound is DtsxSendMailTaskObjectData)
				{
					var casted = (DtsxSendMailTaskObjectData)compound;
					// Running result: it starts as a plain success, and each passing property's
					// result is folded in with Combine in property order.
					IMatchResult matched = new MatchResult(success: true);

					// ToLine is treated as required: its matcher runs directly on the value, with
					// no HasValue or Specified check, unlike every property after it.
					var ToLineMatched = ToLinePropMatcher.MatchCompound(casted.ToLine);
					if (!ToLineMatched.Success)
					{
						return ToLineMatched;
					}
					matched = matched.Combine(ToLineMatched);
					// Starts as Fail so that the two mismatched cases stay failures: a FromLine
					// value with no pattern specified for it, or a specified pattern for a
					// FromLine the node lacks. For example, HasValue true with Specified false
					// skips both branches, and the method returns Fail just below.
					IMatchResult FromLineMatched = MatchResult.Fail;
					if (casted.FromLine.HasValue && FromLinePropMatcher.Specified)
					{
						FromLineMatched = FromLinePropMatcher.Matcher.MatchCompound(casted.FromLine.Value);
					}
					else if (!casted.FromLine.HasValue && !FromLinePropMatcher.Specified)
					{
						// When both the value and the pattern are absent, the property counts as
						// matched, so an unspecified optional property does not block a node that
						// lacks it.
						FromLineMatched = new MatchResult(success: true);
					}
					// Returning here makes the first failure the method's answer, and the
					// properties below are not matched at all.
					if (!FromLineMatched.Success)
					{
						return FromLineMatched;
					}
					// Only successful property results reach Combine, because every failure has
					// already returned above.
					matched = matched.Combine(FromLineMatched);
					IMatchResult CCLineMatched = MatchResult.Fail;
					if (casted.CCLine.HasValue && CCLinePropMatcher.Specified)
					{
						CCLineMatched = CCLinePropMatcher.Matcher.MatchCompound(casted.CCLine.Value);
					}
					else if (!casted.CCLine.HasValue && !CCLinePropMatcher.Specified)
					{
						CCLineMatched = new MatchResult(success: true);
					}
					if (!CCLineMatched.Success)
					{
						return CCLineMatched;
					}
					matched = matched.Combine(CCLineMatched);
					IMatchResult BCCLineMatched = MatchResult.Fail;
					if (casted.BCCLine.HasValue && BCCLinePropMatcher.Specified)
					{
						BCCLineMatched = BCCLinePropMatcher.Matcher.MatchCompound(casted.BCCLine.Value);
					}
					else if (!casted.BCCLine.HasValue && !BCCLinePropMatcher.Specified)
					{
						BCCLineMatched = new MatchResult(success: true);
					}
					if (!BCCLineMatched.Success)
					{
						return BCCLineMatched;
					}
					matched = matched.Combine(BCCLineMatched);
					IMatchResult SubjectMatched = MatchResult.Fail;
					if (casted.Subject.HasValue && SubjectPropMatcher.Specified)
					{
						SubjectMatched = SubjectPropMatcher.Matcher.MatchCompound(casted.Subject.Value);
					}
					else if (!casted.Subject.HasValue && !SubjectPropMatcher.Specified)
					{
						SubjectMatched = new MatchResult(success: true);
					}
					if (!SubjectMatched.Success)
					{
						return SubjectMatched;
					}
					matched = matched.Combine(SubjectMatched);
					IMatchResult MessageSourceMatched = MatchResult.Fail;
					if (casted.MessageSource.HasValue && MessageSourcePropMatcher.Specified)
					{
						MessageSourceMatched = MessageSourcePropMatcher.Matcher.MatchCompound(casted.MessageSource.Value);
					}
					else if (!casted.MessageSource.HasValue && !MessageSourcePropMatcher.Specified)
					{
						MessageSourceMatched = new MatchResult(success: true);
					}
					if (!MessageSourceMatched.Success)
					{
						return MessageSourceMatched;
					}
					matched = matched.Combine(MessageSourceMatched);
					IMatchResult MessageSourceTypeMatched = MatchResult.Fail;
					if (casted.MessageSourceType.HasValue && MessageSourceTypePropMatcher.Specified)
					{
						MessageSourceTypeMatched = MessageSourceTypePropMatcher.Matcher.MatchCompound(casted.MessageSourceType.Value);
					}
					else if (!casted.MessageSourceType.HasValue && !MessageSourceTypePropMatcher.Specified)
					{
						MessageSourceTypeMatched = new MatchResult(success: true);
					}
					if (!MessageSourceTypeMatched.Success)
					{
						return MessageSourceTypeMatched;
					}
					matched = matched.Combine(MessageSourceTypeMatched);
					// Priority, FileAttachments, SmtpConnection and BodyFormat repeat FromLine's
					// three-way rule. When both sides are present, the option's Matcher runs on
					// the unwrapped Value. When both are absent, the result is success. Any other
					// case fails.
					IMatchResult PriorityMatched = MatchResult.Fail;
					if (casted.Priority.HasValue && PriorityPropMatcher.Specified)
					{
						PriorityMatched = PriorityPropMatcher.Matcher.MatchCompound(casted.Priority.Value);
					}
					else if (!casted.Priority.HasValue && !PriorityPropMatcher.Specified)
					{
						PriorityMatched = new MatchResult(success: true);
					}
					if (!PriorityMatched.Success)
					{
						return PriorityMatched;
					}
					matched = matched.Combine(PriorityMatched);
					IMatchResult FileAttachmentsMatched = MatchResult.Fail;
					if (casted.FileAttachments.HasValue && FileAttachmentsPropMatcher.Specified)
					{
						FileAttachmentsMatched = FileAttachmentsPropMatcher.Matcher.MatchCompound(casted.FileAttachments.Value);
					}
					else if (!casted.FileAttachments.HasValue && !FileAttachmentsPropMatcher.Specified)
					{
						FileAttachmentsMatched = new MatchResult(success: true);
					}
					if (!FileAttachmentsMatched.Success)
					{
						return FileAttachmentsMatched;
					}
					matched = matched.Combine(FileAttachmentsMatched);
					IMatchResult SmtpConnectionMatched = MatchResult.Fail;
					if (casted.SmtpConnection.HasValue && SmtpConnectionPropMatcher.Specified)
					{
						SmtpConnectionMatched = SmtpConnectionPropMatcher.Matcher.MatchCompound(casted.SmtpConnection.Value);
					}
					else if (!casted.SmtpConnection.HasValue && !SmtpConnectionPropMatcher.Specified)
					{
						SmtpConnectionMatched = new MatchResult(success: true);
					}
					if (!SmtpConnectionMatched.Success)
					{
						return SmtpConnectionMatched;
					}
					matched = matched.Combine(SmtpConnectionMatched);
					IMatchResult BodyFormatMatched = MatchResult.Fail;
					if (casted.BodyFormat.HasValue && BodyFormatPropMatcher.Specified)
					{
						BodyFormatMatched = BodyFormatPropMatcher.Matcher.MatchCompound(casted.BodyFormat.Value);
					}
					else if (!casted.BodyFormat.HasValue && !BodyFormatPropMatcher.Specified)
					{
						BodyFormatMatched = new MatchResult(success: true);
					}
					if (!BodyFormatMatched.Success)
					{
						return BodyFormatMatched;
					}
					matched = matched.Combine(BodyFormatMatched);
					
					// Reached only when all eleven property checks pass. The combined result is
					// returned instead of a fresh success, so whatever each property matcher
					// produced is kept.
					return matched;
				}
				// Any compound that is not DtsxSendMailTaskObjectData fails without any property
				// being looked at.
				return MatchResult.Fail;
			}

			/// <summary>
			/// Enumerates alternative binding sets lazily, and each property's matches are computed
			/// from the bindings produced by the property before it. For example, if ToLine yields
			/// two binding sets and FromLine yields three for each, up to six sets reach CCLine.
			/// Only sets that survive down to BodyFormat reach the caller. A node of another type,
			/// or null, yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// bindings is one mutable cursor shared by every nesting level. Each loop
				// reassigns it from its own current element before it builds the next level, so
				// backing out to an outer iteration restores that level's bindings.
				IMatchResult bindings = currBs;
				
				if (compound is DtsxSendMailTaskObjectData)
				{
					var casted = (DtsxSendMailTaskObjectData)compound;
					// The required ToLine matcher receives the caller's bindings and context as
					// given, and its sequence drives the outermost loop.
					var ToLineMatches = ToLinePropMatcher.MultiMatchCompound(casted.ToLine, bindings, ctxt);
					foreach (var ToLineMatch in ToLineMatches)
					{
						bindings = ToLineMatch;
						// Placeholder only: the two branches that continue replace it, and the
						// third branch leaves before it can be enumerated.
						var FromLineMatches = MatchResult.Fail as IEnumerable<IMatchResult>;
						if (casted.FromLine.HasValue && FromLinePropMatcher.Specified)
						{
							FromLineMatches = FromLinePropMatcher.Matcher.MultiMatchCompound(casted.FromLine.Value, bindings, ctxt);
						}
						else if (!casted.FromLine.HasValue && !FromLinePropMatcher.Specified)
						{
							// With FromLine absent and no pattern for it, the incoming bindings
							// pass through unchanged as the only alternative, so this level does
							// not multiply the number of results.
							FromLineMatches = MatchResult.SingleElementSequence(bindings);
						}
						else
						{
							// break leaves the ToLine loop, and nothing follows it, so enumeration
							// ends with no result. Trying further ToLine alternatives could not
							// help, because the condition depends only on the node and the option,
							// not on bindings.
							break;
						}
						foreach (var FromLineMatch in FromLineMatches)
						{
							bindings = FromLineMatch;
							var CCLineMatches = MatchResult.Fail as IEnumerable<IMatchResult>;
							if (casted.CCLine.HasValue && CCLinePropMatcher.Specified)
							{
								CCLineMatches = CCLinePropMatcher.Matcher.MultiMatchCompound(casted.CCLine.Value, bindings, ctxt);
							}
							else if (!casted.CCLine.HasValue && !CCLinePropMatcher.Specified)
							{
								CCLineMatches = MatchResult.SingleElementSequence(bindings);
							}
							else
							{
								// yield break ends the whole enumeration, not just this level. The
								// presence mismatch depends only on the node and the option, so
								// every outer alternative would hit it too.
								yield break;
							}
							foreach (var CCLineMatch in CCLineMatches)
							{
								// Each CCLine alternative becomes BCCLine's input, and the same
								// reassign-then-descend step repeats down to BodyFormat.
								bindings = CCLineMatch;
								var BCCLineMatches = MatchResult.Fail as IEnumerable<IMatchResult>;
								if (casted.BCCLine.HasValue && BCCLinePropMatcher.Specified)
								{
									BCCLineMatches = BCCLinePropMatcher.Matcher.MultiMatchCompound(casted.BCCLine.Value, bindings, ctxt);
								}
								else if (!casted.BCCLine.HasValue && !BCCLinePropMatcher.Specified)
								{
									BCCLineMatches = MatchResult.SingleElementSequence(bindings);
								}
								else
								{
									yield break;
								}
								foreach (var BCCLineMatch in BCCLineMatches)
								{
									bindings = BCCLineMatch;
									var SubjectMatches = MatchResult.Fail as IEnumerable<IMatchResult>;
									if (casted.Subject.HasValue && SubjectPropMatcher.Specified)
									{
										SubjectMatches = SubjectPropMatcher.Matcher.MultiMatchCompound(casted.Subject.Value, bindings, ctxt);
									}
									else if (!casted.Subject.HasValue && !SubjectPropMatcher.Specified)
									{
										SubjectMatches = MatchResult.SingleElementSequence(bindings);
									}
									else
									{
										yield break;
									}
									foreach (var SubjectMatch in SubjectMatches)
									{
										bindings = SubjectMatch;
										var MessageSourceMatches = MatchResult.Fail as IEnumerable<IMatchResult>;
										if (casted.MessageSource.HasValue && MessageSourcePropMatcher.Specified)
										{
											MessageSourceMatches = MessageSourcePropMatcher.Matcher.MultiMatchCompound(casted.MessageSource.Value, bindings, ctxt);
										}
										else if (!casted.MessageSource.HasValue && !MessageSourcePropMatcher.Specified)
										{
											MessageSourceMatches = MatchResult.SingleElementSequence(bindings);
										}
										else
										{
											yield break;
										}
										foreach (var MessageSourceMatch in MessageSourceMatches)
										{
											bindings = MessageSourceMatch;
											var MessageSourceTypeMatches = MatchResult.Fail as IEnumerable<IMatchResult>;
											if (casted.MessageSourceType.HasValue && MessageSourceTypePropMatcher.Specified)
											{
												MessageSourceTypeMatches = MessageSourceTypePropMatcher.Matcher.MultiMatchCompound(casted.MessageSourceType.Value, bindings, ctxt);
											}
											else if (!casted.MessageSourceType.HasValue && !MessageSourceTypePropMatcher.Specified)
											{
												MessageSourceTypeMatches = MatchResult.SingleElementSequence(bindings);
											}
											else
											{
												yield break;
											}
											foreach (var MessageSourceTypeMatch in MessageSourceTypeMatches)
											{
												bindings = MessageSourceTypeMatch;
												var PriorityMatches = MatchResult.Fail as IEnumerable<IMatchResult>;
												if (casted.Priority.HasValue && PriorityPropMatcher.Specified)
												{
													PriorityMatches = PriorityPropMatcher.Matcher.MultiMatchCompound(casted.Priority.Value, bindings, ctxt);
												}
												else if (!casted.Priority.HasValue && !PriorityPropMatcher.Specified)
												{
													PriorityMatches = MatchResult.SingleElementSequence(bindings);
												}
												else
												{
													yield break;
												}
												foreach (var PriorityMatch in PriorityMatches)
												{
													bindings = PriorityMatch;
													var FileAttachmentsMatches = MatchResult.Fail as IEnumerable<IMatchResult>;
													if (casted.FileAttachments.HasValue && FileAttachmentsPropMatcher.Specified)
													{
														FileAttachmentsMatches = FileAttachmentsPropMatcher.Matcher.MultiMatchCompound(casted.FileAttachments.Value, bindings, ctxt);
													}
													else if (!casted.FileAttachments.HasValue && !FileAttachmentsPropMatcher.Specified)
													{
														FileAttachmentsMatches = MatchResult.SingleElementSequence(bindings);
													}
													else
													{
														yield break;
													}
													foreach (var FileAttachmentsMatch in FileAttachmentsMatches)
													{
														bindings = FileAttachmentsMatch;
														var SmtpConnectionMatches = MatchResult.Fail as IEnumerable<IMatchResult>;
														if (casted.SmtpConnection.HasValue && SmtpConnectionPropMatcher.Specified)
														{
															SmtpConnectionMatches = SmtpConnectionPropMatcher.Matcher.MultiMatchCompound(casted.SmtpConnection.Value, bindings, ctxt);
														}
														else if (!casted.SmtpConnection.HasValue && !SmtpConnectionPropMatcher.Specified)
														{
															SmtpConnectionMatches = MatchResult.SingleElementSequence(bindings);
														}
														else
														{
															yield break;
														}
														foreach (var SmtpConnectionMatch in SmtpConnectionMatches)
														{
															bindings = SmtpConnectionMatch;
															var BodyFormatMatches = MatchResult.Fail as IEnumerable<IMatchResult>;
															if (casted.BodyFormat.HasValue && BodyFormatPropMatcher.Specified)
															{
																BodyFormatMatches = BodyFormatPropMatcher.Matcher.MultiMatchCompound(casted.BodyFormat.Value, bindings, ctxt);
															}
															else if (!casted.BodyFormat.HasValue && !BodyFormatPropMatcher.Specified)
															{
																BodyFormatMatches = MatchResult.SingleElementSequence(bindings);
															}
															else
															{
																yield break;
															}
															foreach (var BodyFormatMatch in BodyFormatMatches)
															{
																bindings = BodyFormatMatch;
																// Each binding set that survived all eleven
																// properties is yielded as soon as it is found, so a
																// caller that stops early never computes the
																// remaining combinations.
																yield return bindings;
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
					}
				}
			}

			/// <summary>
			/// Writes the type name, then one clause per property tagged with its path and filled
			/// in by that property's matcher, in the same order the matching code uses. The output
			/// has the shape (DtsxSendMailTaskObjectData _: ((@`_.ToLine` :T)&amp;(@`_.FromLine`
			/// :F)&amp;...&amp;(@`_.BodyFormat` :B))), where T, F and B stand for whatever those
			/// matchers append.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				
				// The node is written as _, and each property tag below is addressed as a path
				// from it, such as _.ToLine.
				builder.Append("DtsxSendMailTaskObjectData _");
				builder.Append(": (");
				builder.Append("(");
 				builder.Append("@`_.ToLine` :");
				// The property matcher appends its text into the same builder, so nested patterns
				// land in place between this clause's parentheses.
				ToLinePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// & goes only between clauses, so none follows the last clause, BodyFormat.
				builder.Append("&");
				builder.Append("(");
 				builder.Append("@`_.FromLine` :");
				FromLinePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
 				builder.Append("@`_.CCLine` :");
				CCLinePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
 				builder.Append("@`_.BCCLine` :");
				BCCLinePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
 				builder.Append("@`_.Subject` :");
				SubjectPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
 				builder.Append("@`_.MessageSource` :");
				MessageSourcePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
 				builder.Append("@`_.MessageSourceType` :");
				MessageSourceTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
 				builder.Append("@`_.Priority` :");
				PriorityPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
 				builder.Append("@`_.FileAttachments` :");
				FileAttachmentsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
 				builder.Append("@`_.SmtpConnection` :");
				SmtpConnectionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
 				builder.Append("@`_.BodyFormat` :");
				BodyFormatPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// These two close the property group opened by ": (" and the outer group opened at
				// the start. Dropping either leaves the pattern unbalanced.
				builder.Append(")");
				builder.Append(")");
			}

		}

		/// <summary>
		/// Uses the same matching scheme for parameter bindings: ParameterName is required and the
		/// other four properties are optional. All five property matchers come in through the
		/// constructor.
		/// </summary>
		public class DtsxParameterBindingMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Required matcher, applied to ParameterName's value with no presence check.
			/// </summary>
			private  IMatcher ParameterNamePropMatcher;
			/// <summary>
			/// Optional-property matchers: each carries a Specified flag and the Matcher that runs
			/// when both it and the node's property are present.
			/// </summary>
			private  OptionMatcher DtsVariableNamePropMatcher;
			private  OptionMatcher ParameterDirectionPropMatcher;
			private  OptionMatcher DataTypePropMatcher;
			private  OptionMatcher ParameterSizePropMatcher;
			/// <summary>
			/// Stores the five matchers as given, without checks. Every method below reads them in
			/// this same order.
			/// </summary>
			public DtsxParameterBindingMatcher(IMatcher ParameterNamePropMatcher, OptionMatcher DtsVariableNamePropMatcher, OptionMatcher ParameterDirectionPropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher ParameterSizePropMatcher) 
			{
				this.ParameterNamePropMatcher = ParameterNamePropMatcher;
				this.DtsVariableNamePropMatcher = DtsVariableNamePropMatcher;
				this.ParameterDirectionPropMatcher = ParameterDirectionPropMatcher;
				this.DataTypePropMatcher = DataTypePropMatcher;
				this.ParameterSizePropMatcher = ParameterSizePropMatcher;
			}
			/// <summary>
			/// Runs five checks in order (ParameterName, DtsVariableName, ParameterDirection,
			/// DataType, ParameterSize) and returns the first failing result. For example, a
			/// binding that has a DataType value, matched against a pattern whose DataType option
			/// is unspecified, gets Fail at DataType after the first three properties have passed.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is DtsxParameterBinding)
				{
					var casted = (DtsxParameterBinding)compound;
					IMatchResult matched = new MatchResult(success: true);

					// A failure of the required name ends the match at once, and the optional
					// properties are not consulted.
					var ParameterNameMatched = ParameterNamePropMatcher.MatchCompound(casted.ParameterName);
					if (!ParameterNameMatched.Success)
					{
						return ParameterNameMatched;
					}
					matched = matched.Combine(ParameterNameMatched);
					// Stays Fail when exactly one of the value and the pattern is present.
					IMatchResult DtsVariableNameMatched = MatchResult.Fail;
					if (casted.DtsVariableName.HasValue && DtsVariableNamePropMatcher.Specified)
					{
						DtsVariableNameMatched = DtsVariableNamePropMatcher.Matcher.MatchCompound(casted.DtsVariableName.Value);
					}
					else if (!casted.DtsVariableName.HasValue && !DtsVariableNamePropMatcher.Specified)
					{
						DtsVariableNameMatched = new MatchResult(success: true);
					}
					if (!DtsVariableNameMatched.Success)
					{
						return DtsVariableNameMatched;
					}
					matched = matched.Combine(DtsVariableNameMatched);
					IMatchResult ParameterDirectionMatched = MatchResult.Fail;
					if (casted.ParameterDirection.HasValue && ParameterDirectionPropMatcher.Specified)
					{
						ParameterDirectionMatched = ParameterDirectionPropMatcher.Matcher.MatchCompound(casted.ParameterDirection.Value);
					}
					else if (!casted.ParameterDirection.HasValue && !ParameterDirectionPropMatcher.Specified)
					{
						ParameterDirectionMatched = new MatchResult(success: true);
					}
					if (!ParameterDirectionMatched.Success)
					{
						return ParameterDirectionMatched;
					}
					matched = matched.Combine(ParameterDirectionMatched);
					IMatchResult DataTypeMatched = MatchResult.Fail;
					if (casted.DataType.HasValue && DataTypePropMatcher.Specified)
					{
						DataTypeMatched = DataTypePropMatcher.Matcher.MatchCompound(casted.DataType.Value);
					}
					else if (!casted.DataType.HasValue && !DataTypePropMatcher.Specified)
					{
						DataTypeMatched = new MatchResult(success: true);
					}
					if (!DataTypeMatched.Success)
					{
						return DataTypeMatched;
					}
					matched = matched.Combine(DataTypeMatched);
					IMatchResult ParameterSizeMatched = MatchResult.Fail;
					if (casted.ParameterSize.HasValue && ParameterSizePropMatcher.Specified)
					{
						ParameterSizeMatched = ParameterSizePropMatcher.Matcher.MatchCompound(casted.ParameterSize.Value);
					}
					else if (!casted.ParameterSize.HasValue && !ParameterSizePropMatcher.Specified)
					{
						ParameterSizeMatched = new MatchResult(success: true);
					}
					if (!ParameterSizeMatched.Success)
					{
						return ParameterSizeMatched;
					}
					matched = matched.Combine(ParameterSizeMatched);
					
					// All five properties passed, and the Combine of their results is returned.
					return matched;
				}
				// Compounds that are not DtsxParameterBinding, including null, fail without any
				// property being checked.
				return MatchResult.Fail;
			}

			/// <summary>
			/// Backtracking enumeration over the five properties, threading bindings from
			/// ParameterName down to ParameterSize. Each yielded result is one consistent set of
			/// bindings for the whole node.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bindings = currBs;
				
				if (compound is DtsxParameterBinding)
				{
					var casted = (DtsxParameterBinding)compound;
					// ParameterName is required, so its matcher starts the chain from the caller's
					// bindings.
					var ParameterNameMatches = ParameterNamePropMatcher.MultiMatchCompound(casted.ParameterName, bindings, ctxt);
					foreach (var ParameterNameMatch in ParameterNameMatches)
					{
						bindings = ParameterNameMatch;
						var DtsVariableNameMatches = MatchResult.Fail as IEnumerable<IMatchResult>;
						if (casted.DtsVariableName.HasValue && DtsVariableNamePropMatcher.Specified)
						{
							DtsVariableNameMatches = DtsVariableNamePropMatcher.Matcher.MultiMatchCompound(casted.DtsVariableName.Value, bindings, ctxt);
						}
						else if (!casted.DtsVariableName.HasValue && !DtsVariableNamePropMatcher.Specified)
						{
							DtsVariableNameMatches = MatchResult.SingleElementSequence(bindings);
						}
						else
						{
							// Ends the enumeration with nothing yielded, because a presence
							// mismatch on DtsVariableName holds for every ParameterName
							// alternative.
							break;
						}
						foreach (var DtsVariableNameMatch in DtsVariableNameMatches)
						{
							bindings = DtsVariableNameMatch;
							var ParameterDirectionMatches = MatchResult.Fail as IEnumerable<IMatchResult>;
							if (casted.ParameterDirection.HasValue && ParameterDirectionPropMatcher.Specified)
							{
								ParameterDirectionMatches = ParameterDirectionPropMatcher.Matcher.MultiMatchCompound(casted.ParameterDirection.Value, bindings, ctxt);
							}
							else if (!casted.ParameterDirection.HasValue && !ParameterDirectionPropMatcher.Specified)
							{
								ParameterDirectionMatches = MatchResult.SingleElementSequence(bindings);
							}
							else
							{
								// Ends the whole enumeration, not only this level, because the
								// ParameterDirection mismatch would recur for every outer
								// alternative.
								yield break;
							}
							foreach (var ParameterDirectionMatch in ParameterDirectionMatches)
							{
								bindings = ParameterDirectionMatch;
								var DataTypeMatches = MatchResult.Fail as IEnumerable<IMatchResult>;
								if (casted.DataType.HasValue && DataTypePropMatcher.Specified)
								{
									DataTypeMatches = DataTypePropMatcher.Matcher.MultiMatchCompound(casted.DataType.Value, bindings, ctxt);
								}
								else if (!casted.DataType.HasValue && !DataTypePropMatcher.Specified)
								{
									DataTypeMatches = MatchResult.SingleElementSequence(bindings);
								}
								else
								{
									yield break;
								}
								foreach (var DataTypeMatch in DataTypeMatches)
								{
									bindings = DataTypeMatch;
									var ParameterSizeMatches = MatchResult.Fail as IEnumerable<IMatchResult>;
									if (casted.ParameterSize.HasValue && ParameterSizePropMatcher.Specified)
									{
										ParameterSizeMatches = ParameterSizePropMatcher.Matcher.MultiMatchCompound(casted.ParameterSize.Value, bindings, ctxt);
									}
									else if (!casted.ParameterSize.HasValue && !ParameterSizePropMatcher.Specified)
									{
										ParameterSizeMatches = MatchResult.SingleElementSequence(bindings);
									}
									else
									{
										yield break;
									}
									foreach (var ParameterSizeMatch in ParameterSizeMatches)
									{
										bindings = ParameterSizeMatch;
										// Each ParameterSize match is a complete binding set for
										// the node and goes straight to the caller.
										yield return bindings;
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Pattern order follows Match: ParameterName first, then the four optional properties,
			/// each clause wrapped in parentheses and joined by &amp;.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				
				builder.Append("DtsxParameterBinding _");
				builder.Append(": (");
				builder.Append("(");
 				builder.Append("@`_.ParameterName` :");
				ParameterNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
 				builder.Append("@`_.DtsVariableName` :");
				DtsVariableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
 				builder.Append("@`_.ParameterDirection` :");
				ParameterDirectionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
 				builder.Append("@`_.DataType` :");
				DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
 				builder.Append("@`_.ParameterSize` :");
				ParameterSizePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// Closes the property group and then the outer group, mirroring the two openings
				// at the start.
				builder.Append(")");
				builder.Append(")");
			}

		}

		/// <summary>
		/// Two-property matcher for result bindings, with ResultName required and DtsVariableName
		/// optional.
		/// </summary>
		public class DtsxResultBindingMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Required matcher, applied to ResultName directly.
			/// </summary>
			private  IMatcher ResultNamePropMatcher;
			/// <summary>
			/// Option whose Specified flag must agree with whether the node has a DtsVariableName
			/// value.
			/// </summary>
			private  OptionMatcher DtsVariableNamePropMatcher;
			public DtsxResultBindingMatcher(IMatcher ResultNamePropMatcher, OptionMatcher DtsVariableNamePropMatcher) 
			{
				this.ResultNamePropMatcher = ResultNamePropMatcher;
				this.DtsVariableNamePropMatcher = DtsVariableNamePropMatcher;
			}
			/// <summary>
			/// Returns ResultName's result if it fails. Otherwise DtsVariableName must match, or be
			/// absent on both sides, and the two results are combined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is DtsxResultBinding)
				{
					var casted = (DtsxResultBinding)compound;
					IMatchResult matched = new MatchResult(success: true);

					// Called on ResultName as it stands, because the property is required and has
					// no HasValue wrapper.
					var ResultNameMatched = ResultNamePropMatcher.MatchCompound(casted.ResultName);
					if (!ResultNameMatched.Success)
					{
						return ResultNameMatched;
					}
					matched = matched.Combine(ResultNameMatched);
					// Stays Fail if the binding names a DTS variable that the pattern does not
					// specify, or the reverse.
					IMatchResult DtsVariableNameMatched = MatchResult.Fail;
					if (casted.DtsVariableName.HasValue && DtsVariableNamePropMatcher.Specified)
					{
						DtsVariableNameMatched = DtsVariableNamePropMatcher.Matcher.MatchCompound(casted.DtsVariableName.Value);
					}
					else if (!casted.DtsVariableName.HasValue && !DtsVariableNamePropMatcher.Specified)
					{
						DtsVariableNameMatched = new MatchResult(success: true);
					}
					if (!DtsVariableNameMatched.Success)
					{
						return DtsVariableNameMatched;
					}
					matched = matched.Combine(DtsVariableNameMatched);
					
					return matched;
				}
				// Any compound that is not DtsxResultBinding, including null, fails.
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields one result per DtsVariableName match under each ResultName match. When
			/// DtsVariableName is absent and unspecified, each ResultName match is yielded
			/// unchanged.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bindings = currBs;
				
				if (compound is DtsxResultBinding)
				{
					var casted = (DtsxResultBinding)compound;
					// The ResultName alternatives drive the outer loop, and each one seeds the
					// DtsVariableName step.
					var ResultNameMatches = ResultNamePropMatcher.MultiMatchCompound(casted.ResultName, bindings, ctxt);
					foreach (var ResultNameMatch in ResultNameMatches)
					{
						bindings = ResultNameMatch;
						var DtsVariableNameMatches = MatchResult.Fail as IEnumerable<IMatchResult>;
						if (casted.DtsVariableName.HasValue && DtsVariableNamePropMatcher.Specified)
						{
							DtsVariableNameMatches = DtsVariableNamePropMatcher.Matcher.MultiMatchCompound(casted.DtsVariableName.Value, bindings, ctxt);
						}
						else if (!casted.DtsVariableName.HasValue && !DtsVariableNamePropMatcher.Specified)
						{
							DtsVariableNameMatches = MatchResult.SingleElementSequence(bindings);
						}
						else
						{
							// Leaves the ResultName loop, and with nothing after it, the
							// enumeration ends empty. The mismatch does not depend on bindings, so
							// no other ResultName alternative could succeed.
							break;
						}
						foreach (var DtsVariableNameMatch in DtsVariableNameMatches)
						{
							bindings = DtsVariableNameMatch;
							// A result is yielded only after both properties have matched under
							// the same bindings.
							yield return bindings;
						}
					}
				}
			}

			/// <summary>
			/// For result bindings the output is (DtsxResultBinding _: ((@`_.ResultName`
			/// :R)&amp;(@`_.DtsVariableName` :D))), where R and D are the text the two property
			/// matchers append.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				
				builder.Append("DtsxResultBinding _");
				builder.Append(": (");
				builder.Append("(");
 				builder.Append("@`_.ResultName` :");
				ResultNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
 				builder.Append("@`_.DtsVariableName` :");
				DtsVariableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// The final two parentheses close the property group and the outer group, in that
				// order.
				builder.Append(")");
				builder.Append(")");
			}

		}
		}
}

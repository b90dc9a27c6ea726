namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
	/*******************************************************************************
	***               Matcher Processor Generated File
	*******************************************************************************/
	using System.Collections.Generic;
	using Zenletia.Common.Tools.Matching;
	using System.Linq;
	using System.Text;
	using Zenletia.Common.AST;
	using T = Zenletia.Common.AST.IToken;
	using System.Diagnostics.CodeAnalysis;
	
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		
		public partial class InfPcMappingVariableMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// Checks one node against this pattern. The three required properties, Name, DataType
			/// and Precision, are always matched. The seven optional ones follow the presence rule
			/// below. The result is a single success or failure.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				// Any compound that is not an InfPcMappingVariable fails at once, before any
				// property matcher runs.
				if ((compound is InfPcMappingVariable))
				{
					var convertedInfPcMappingVariable = ((InfPcMappingVariable)(compound));
					// Starts as a success with nothing bound. Each passing property is folded in
					// with Combine, so a node whose ten properties all pass returns the union of
					// their results.
					var result = new MatchResult(true);
					var matchResult = NamePropMatcher.MatchCompound(convertedInfPcMappingVariable.Name);
					// The first failing property ends the match, and its own failure is returned
					// rather than the partial combined result. Later matchers never run, so their
					// order decides which failure the caller sees.
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					matchResult = DataTypePropMatcher.MatchCompound(convertedInfPcMappingVariable.DataType);
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					matchResult = PrecisionPropMatcher.MatchCompound(convertedInfPcMappingVariable.Precision);
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					// An optional property matches only when the node and the pattern agree on
					// whether it is there. If both have it, the inner matcher decides. If neither
					// has it, it succeeds with no bindings. If only one side has it, the match
					// fails, so a pattern that leaves this property out rejects every node that
					// sets it.
					if ((convertedInfPcMappingVariable.Description.HasValue && DescriptionPropMatcher.Specified))
						matchResult = DescriptionPropMatcher.Matcher.MatchCompound(convertedInfPcMappingVariable.Description.Value);
					else if ((!convertedInfPcMappingVariable.Description.HasValue && !DescriptionPropMatcher.Specified))
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					if ((convertedInfPcMappingVariable.Scale.HasValue && ScalePropMatcher.Specified))
						matchResult = ScalePropMatcher.Matcher.MatchCompound(convertedInfPcMappingVariable.Scale.Value);
					else if ((!convertedInfPcMappingVariable.Scale.HasValue && !ScalePropMatcher.Specified))
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					if ((convertedInfPcMappingVariable.DefaultValue.HasValue && DefaultValuePropMatcher.Specified))
						matchResult = DefaultValuePropMatcher.Matcher.MatchCompound(convertedInfPcMappingVariable.DefaultValue.Value);
					else if ((!convertedInfPcMappingVariable.DefaultValue.HasValue && !DefaultValuePropMatcher.Specified))
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					if ((convertedInfPcMappingVariable.AggFunction.HasValue && AggFunctionPropMatcher.Specified))
						matchResult = AggFunctionPropMatcher.Matcher.MatchCompound(convertedInfPcMappingVariable.AggFunction.Value);
					else if ((!convertedInfPcMappingVariable.AggFunction.HasValue && !AggFunctionPropMatcher.Specified))
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					if ((convertedInfPcMappingVariable.UserDefined.HasValue && UserDefinedPropMatcher.Specified))
						matchResult = UserDefinedPropMatcher.Matcher.MatchCompound(convertedInfPcMappingVariable.UserDefined.Value);
					else if ((!convertedInfPcMappingVariable.UserDefined.HasValue && !UserDefinedPropMatcher.Specified))
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					if ((convertedInfPcMappingVariable.IsParam.HasValue && IsParamPropMatcher.Specified))
						matchResult = IsParamPropMatcher.Matcher.MatchCompound(convertedInfPcMappingVariable.IsParam.Value);
					else if ((!convertedInfPcMappingVariable.IsParam.HasValue && !IsParamPropMatcher.Specified))
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					if ((convertedInfPcMappingVariable.IsExpressionVariable.HasValue && IsExpressionVariablePropMatcher.Specified))
						matchResult = IsExpressionVariablePropMatcher.Matcher.MatchCompound(convertedInfPcMappingVariable.IsExpressionVariable.Value);
					else if ((!convertedInfPcMappingVariable.IsExpressionVariable.HasValue && !IsExpressionVariablePropMatcher.Specified))
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					return result;
				}
				else
					return MatchResult.Fail;
			}
			
			/// <summary>
			/// Lists every way this node can match, as a backtracking search. Each property's
			/// results become the starting context for the next property, so one yielded result
			/// carries the bindings of all ten properties. A node of any other type yields an empty
			/// sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var open_context = currBs;
				if ((compound is InfPcMappingVariable))
				{
					var convertedInfPcMappingVariable = ((InfPcMappingVariable)(compound));
					// The property loops are nested, so the number of results is the product of
					// each level's alternatives. For example, two ways to match Name and three to
					// match DataType give six results, if every later property passes once.
					foreach (var NamePropResult in NamePropMatcher.MultiMatchCompound(convertedInfPcMappingVariable.Name, open_context, ctxt))
					{
						// Each level must take the result from the level above. Handing a deeper
						// loop the stale context would drop bindings made earlier on this path.
						open_context = NamePropResult;
						foreach (var DataTypePropResult in DataTypePropMatcher.MultiMatchCompound(convertedInfPcMappingVariable.DataType, open_context, ctxt))
						{
							open_context = DataTypePropResult;
							foreach (var PrecisionPropResult in PrecisionPropMatcher.MultiMatchCompound(convertedInfPcMappingVariable.Precision, open_context, ctxt))
							{
								open_context = PrecisionPropResult;
								IEnumerable<IMatchResult> matchResult;
								// When only one side has the optional property, the whole
								// enumeration ends rather than only this branch. That loses
								// nothing, because the test reads only the node and the pattern,
								// never open_context, so every other branch would fail the same
								// way.
								if ((convertedInfPcMappingVariable.Description.HasValue && DescriptionPropMatcher.Specified))
									matchResult = DescriptionPropMatcher.Matcher.MultiMatchCompound(convertedInfPcMappingVariable.Description.Value, open_context, ctxt);
								else if ((!convertedInfPcMappingVariable.Description.HasValue && !DescriptionPropMatcher.Specified))
									matchResult = MatchResult.SingleElementSequence(open_context);
								else
									yield break;
								foreach (var DescriptionPropResult in matchResult)
								{
									open_context = DescriptionPropResult;
									IEnumerable<IMatchResult> matchResult0;
									if ((convertedInfPcMappingVariable.Scale.HasValue && ScalePropMatcher.Specified))
										matchResult0 = ScalePropMatcher.Matcher.MultiMatchCompound(convertedInfPcMappingVariable.Scale.Value, open_context, ctxt);
									else if ((!convertedInfPcMappingVariable.Scale.HasValue && !ScalePropMatcher.Specified))
										matchResult0 = MatchResult.SingleElementSequence(open_context);
									else
										yield break;
									foreach (var ScalePropResult in matchResult0)
									{
										open_context = ScalePropResult;
										IEnumerable<IMatchResult> matchResult1;
										if ((convertedInfPcMappingVariable.DefaultValue.HasValue && DefaultValuePropMatcher.Specified))
											matchResult1 = DefaultValuePropMatcher.Matcher.MultiMatchCompound(convertedInfPcMappingVariable.DefaultValue.Value, open_context, ctxt);
										else if ((!convertedInfPcMappingVariable.DefaultValue.HasValue && !DefaultValuePropMatcher.Specified))
											matchResult1 = MatchResult.SingleElementSequence(open_context);
										else
											yield break;
										foreach (var DefaultValuePropResult in matchResult1)
										{
											open_context = DefaultValuePropResult;
											IEnumerable<IMatchResult> matchResult2;
											if ((convertedInfPcMappingVariable.AggFunction.HasValue && AggFunctionPropMatcher.Specified))
												matchResult2 = AggFunctionPropMatcher.Matcher.MultiMatchCompound(convertedInfPcMappingVariable.AggFunction.Value, open_context, ctxt);
											else if ((!convertedInfPcMappingVariable.AggFunction.HasValue && !AggFunctionPropMatcher.Specified))
												matchResult2 = MatchResult.SingleElementSequence(open_context);
											else
												yield break;
											foreach (var AggFunctionPropResult in matchResult2)
											{
												open_context = AggFunctionPropResult;
												IEnumerable<IMatchResult> matchResult3;
												if ((convertedInfPcMappingVariable.UserDefined.HasValue && UserDefinedPropMatcher.Specified))
													matchResult3 = UserDefinedPropMatcher.Matcher.MultiMatchCompound(convertedInfPcMappingVariable.UserDefined.Value, open_context, ctxt);
												else if ((!convertedInfPcMappingVariable.UserDefined.HasValue && !UserDefinedPropMatcher.Specified))
													matchResult3 = MatchResult.SingleElementSequence(open_context);
												else
													yield break;
												foreach (var UserDefinedPropResult in matchResult3)
												{
													open_context = UserDefinedPropResult;
													IEnumerable<IMatchResult> matchResult4;
													if ((convertedInfPcMappingVariable.IsParam.HasValue && IsParamPropMatcher.Specified))
														matchResult4 = IsParamPropMatcher.Matcher.MultiMatchCompound(convertedInfPcMappingVariable.IsParam.Value, open_context, ctxt);
													else if ((!convertedInfPcMappingVariable.IsParam.HasValue && !IsParamPropMatcher.Specified))
														matchResult4 = MatchResult.SingleElementSequence(open_context);
													else
														yield break;
													foreach (var IsParamPropResult in matchResult4)
													{
														open_context = IsParamPropResult;
														IEnumerable<IMatchResult> matchResult5;
														if ((convertedInfPcMappingVariable.IsExpressionVariable.HasValue && IsExpressionVariablePropMatcher.Specified))
															matchResult5 = IsExpressionVariablePropMatcher.Matcher.MultiMatchCompound(convertedInfPcMappingVariable.IsExpressionVariable.Value, open_context, ctxt);
														else if ((!convertedInfPcMappingVariable.IsExpressionVariable.HasValue && !IsExpressionVariablePropMatcher.Specified))
															matchResult5 = MatchResult.SingleElementSequence(open_context);
														else
															yield break;
														foreach (var IsExpressionVariablePropResult in matchResult5)
														{
															open_context = IsExpressionVariablePropResult;
															// A result is produced only after the last property
															// has matched on this path, so every yielded context
															// holds bindings from all ten properties.
															yield return open_context;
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
			/// Writes this pattern back as text in the same property order that Match uses. For
			/// example, a Name-only change gives "(InfPcMappingVariable _: ((@`_.Name`
			/// :…)&amp;(@`_.DataType` :…)&amp;…))". Each property is wrapped in its own parentheses
			/// and joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("InfPcMappingVariable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				this.DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Precision` :");
				this.PrecisionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Description` :");
				this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Scale` :");
				this.ScalePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DefaultValue` :");
				this.DefaultValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AggFunction` :");
				this.AggFunctionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.UserDefined` :");
				this.UserDefinedPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IsParam` :");
				this.IsParamPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IsExpressionVariable` :");
				this.IsExpressionVariablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// Two closers are needed: one for the property list opened by ": (" and one for
				// the outer group opened first.
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Pattern for a mapplet node. It holds one required name, five optional scalar properties
		/// and six sequence properties, all supplied at construction.
		/// </summary>
		public class InfPcMappletMatcher : BaseTypeMatcher
		{
			
			
			IMatcher NamePropMatcher;
			OptionMatcher DescriptionPropMatcher;
			OptionMatcher ObjectVersionPropMatcher;
			OptionMatcher IsValidPropMatcher;
			OptionMatcher VersionNumberPropMatcher;
			OptionMatcher CrcValuePropMatcher;
			ISeqMatcher<InfPcTransformation> TransformationsPropMatcher;
			ISeqMatcher<InfPcInstanceElement> InstancesPropMatcher;
			ISeqMatcher<InfPcConnector> ConnectorsPropMatcher;
			ISeqMatcher<InfPcMappingVariable> MappingVariablesPropMatcher;
			ISeqMatcher<InfPcErpInfo> ErpInfosPropMatcher;
			ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher;
			
			/// <summary>
			/// Stores each property matcher as given. The fields are only read later, so a null
			/// argument is not rejected here and fails only when that property is matched or
			/// printed.
			/// </summary>
			public InfPcMappletMatcher(IMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher ObjectVersionPropMatcher, OptionMatcher IsValidPropMatcher, OptionMatcher VersionNumberPropMatcher, OptionMatcher CrcValuePropMatcher, ISeqMatcher<InfPcTransformation> TransformationsPropMatcher, ISeqMatcher<InfPcInstanceElement> InstancesPropMatcher, ISeqMatcher<InfPcConnector> ConnectorsPropMatcher, ISeqMatcher<InfPcMappingVariable> MappingVariablesPropMatcher, ISeqMatcher<InfPcErpInfo> ErpInfosPropMatcher, ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.DescriptionPropMatcher = DescriptionPropMatcher;
				this.ObjectVersionPropMatcher = ObjectVersionPropMatcher;
				this.IsValidPropMatcher = IsValidPropMatcher;
				this.VersionNumberPropMatcher = VersionNumberPropMatcher;
				this.CrcValuePropMatcher = CrcValuePropMatcher;
				this.TransformationsPropMatcher = TransformationsPropMatcher;
				this.InstancesPropMatcher = InstancesPropMatcher;
				this.ConnectorsPropMatcher = ConnectorsPropMatcher;
				this.MappingVariablesPropMatcher = MappingVariablesPropMatcher;
				this.ErpInfosPropMatcher = ErpInfosPropMatcher;
				this.MetadataExtensionsPropMatcher = MetadataExtensionsPropMatcher;
			}
			
			/// <summary>
			/// The same early-exit order as for mapping variables. Name comes first, then the five
			/// optional properties under the presence rule, then the six sequences.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if ((compound is InfPcMapplet))
				{
					var convertedInfPcMapplet = ((InfPcMapplet)(compound));
					var result = new MatchResult(true);
					var matchResult = NamePropMatcher.MatchCompound(convertedInfPcMapplet.Name);
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					if ((convertedInfPcMapplet.Description.HasValue && DescriptionPropMatcher.Specified))
						matchResult = DescriptionPropMatcher.Matcher.MatchCompound(convertedInfPcMapplet.Description.Value);
					else if ((!convertedInfPcMapplet.Description.HasValue && !DescriptionPropMatcher.Specified))
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					if ((convertedInfPcMapplet.ObjectVersion.HasValue && ObjectVersionPropMatcher.Specified))
						matchResult = ObjectVersionPropMatcher.Matcher.MatchCompound(convertedInfPcMapplet.ObjectVersion.Value);
					else if ((!convertedInfPcMapplet.ObjectVersion.HasValue && !ObjectVersionPropMatcher.Specified))
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					if ((convertedInfPcMapplet.IsValid.HasValue && IsValidPropMatcher.Specified))
						matchResult = IsValidPropMatcher.Matcher.MatchCompound(convertedInfPcMapplet.IsValid.Value);
					else if ((!convertedInfPcMapplet.IsValid.HasValue && !IsValidPropMatcher.Specified))
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					if ((convertedInfPcMapplet.VersionNumber.HasValue && VersionNumberPropMatcher.Specified))
						matchResult = VersionNumberPropMatcher.Matcher.MatchCompound(convertedInfPcMapplet.VersionNumber.Value);
					else if ((!convertedInfPcMapplet.VersionNumber.HasValue && !VersionNumberPropMatcher.Specified))
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					if ((convertedInfPcMapplet.CrcValue.HasValue && CrcValuePropMatcher.Specified))
						matchResult = CrcValuePropMatcher.Matcher.MatchCompound(convertedInfPcMapplet.CrcValue.Value);
					else if ((!convertedInfPcMapplet.CrcValue.HasValue && !CrcValuePropMatcher.Specified))
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					// Each sequence matcher starts at index 0, so the pattern is matched against
					// the collection from its first element. An empty collection is passed as it
					// is to the matcher, which decides whether that counts as a match.
					matchResult = TransformationsPropMatcher.Match(0, convertedInfPcMapplet.Transformations);
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					matchResult = InstancesPropMatcher.Match(0, convertedInfPcMapplet.Instances);
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					matchResult = ConnectorsPropMatcher.Match(0, convertedInfPcMapplet.Connectors);
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					matchResult = MappingVariablesPropMatcher.Match(0, convertedInfPcMapplet.MappingVariables);
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					matchResult = ErpInfosPropMatcher.Match(0, convertedInfPcMapplet.ErpInfos);
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					matchResult = MetadataExtensionsPropMatcher.Match(0, convertedInfPcMapplet.MetadataExtensions);
					if ((matchResult.Success == false))
						return matchResult;
					result = result.Combine(matchResult);
					return result;
				}
				else
					return MatchResult.Fail;
			}
			
			/// <summary>
			/// A backtracking enumeration for mapplets. Every Name, optional-property and sequence
			/// alternative multiplies the number of results, and a non-mapplet compound yields
			/// nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var open_context = currBs;
				if ((compound is InfPcMapplet))
				{
					var convertedInfPcMapplet = ((InfPcMapplet)(compound));
					foreach (var NamePropResult in NamePropMatcher.MultiMatchCompound(convertedInfPcMapplet.Name, open_context, ctxt))
					{
						open_context = NamePropResult;
						IEnumerable<IMatchResult> matchResult;
						if ((convertedInfPcMapplet.Description.HasValue && DescriptionPropMatcher.Specified))
							matchResult = DescriptionPropMatcher.Matcher.MultiMatchCompound(convertedInfPcMapplet.Description.Value, open_context, ctxt);
						else if ((!convertedInfPcMapplet.Description.HasValue && !DescriptionPropMatcher.Specified))
							matchResult = MatchResult.SingleElementSequence(open_context);
						else
							yield break;
						foreach (var DescriptionPropResult in matchResult)
						{
							open_context = DescriptionPropResult;
							IEnumerable<IMatchResult> matchResult0;
							if ((convertedInfPcMapplet.ObjectVersion.HasValue && ObjectVersionPropMatcher.Specified))
								matchResult0 = ObjectVersionPropMatcher.Matcher.MultiMatchCompound(convertedInfPcMapplet.ObjectVersion.Value, open_context, ctxt);
							else if ((!convertedInfPcMapplet.ObjectVersion.HasValue && !ObjectVersionPropMatcher.Specified))
								matchResult0 = MatchResult.SingleElementSequence(open_context);
							else
								yield break;
							foreach (var ObjectVersionPropResult in matchResult0)
							{
								open_context = ObjectVersionPropResult;
								IEnumerable<IMatchResult> matchResult1;
								if ((convertedInfPcMapplet.IsValid.HasValue && IsValidPropMatcher.Specified))
									matchResult1 = IsValidPropMatcher.Matcher.MultiMatchCompound(convertedInfPcMapplet.IsValid.Value, open_context, ctxt);
								else if ((!convertedInfPcMapplet.IsValid.HasValue && !IsValidPropMatcher.Specified))
									matchResult1 = MatchResult.SingleElementSequence(open_context);
								else
									yield break;
								foreach (var IsValidPropResult in matchResult1)
								{
									open_context = IsValidPropResult;
									IEnumerable<IMatchResult> matchResult2;
									if ((convertedInfPcMapplet.VersionNumber.HasValue && VersionNumberPropMatcher.Specified))
										matchResult2 = VersionNumberPropMatcher.Matcher.MultiMatchCompound(convertedInfPcMapplet.VersionNumber.Value, open_context, ctxt);
									else if ((!convertedInfPcMapplet.VersionNumber.HasValue && !VersionNumberPropMatcher.Specified))
										matchResult2 = MatchResult.SingleElementSequence(open_context);
									else
										yield break;
									foreach (var VersionNumberPropResult in matchResult2)
									{
										open_context = VersionNumberPropResult;
										IEnumerable<IMatchResult> matchResult3;
										if ((convertedInfPcMapplet.CrcValue.HasValue && CrcValuePropMatcher.Specified))
											matchResult3 = CrcValuePropMatcher.Matcher.MultiMatchCompound(convertedInfPcMapplet.CrcValue.Value, open_context, ctxt);
										else if ((!convertedInfPcMapplet.CrcValue.HasValue && !CrcValuePropMatcher.Specified))
											matchResult3 = MatchResult.SingleElementSequence(open_context);
										else
											yield break;
										foreach (var CrcValuePropResult in matchResult3)
										{
											open_context = CrcValuePropResult;
											// A sequence matcher can split a collection in several
											// ways, so each split is carried into the next
											// collection's search. Only combinations that satisfy
											// all six sequences reach the yield.
											foreach (var TransformationsPropResult in this.TransformationsPropMatcher.MultiMatch(0, convertedInfPcMapplet.Transformations, open_context, ctxt))
											{
												open_context = TransformationsPropResult;
												foreach (var InstancesPropResult in this.InstancesPropMatcher.MultiMatch(0, convertedInfPcMapplet.Instances, open_context, ctxt))
												{
													open_context = InstancesPropResult;
													foreach (var ConnectorsPropResult in this.ConnectorsPropMatcher.MultiMatch(0, convertedInfPcMapplet.Connectors, open_context, ctxt))
													{
														open_context = ConnectorsPropResult;
														foreach (var MappingVariablesPropResult in this.MappingVariablesPropMatcher.MultiMatch(0, convertedInfPcMapplet.MappingVariables, open_context, ctxt))
														{
															open_context = MappingVariablesPropResult;
															foreach (var ErpInfosPropResult in this.ErpInfosPropMatcher.MultiMatch(0, convertedInfPcMapplet.ErpInfos, open_context, ctxt))
															{
																open_context = ErpInfosPropResult;
																foreach (var MetadataExtensionsPropResult in this.MetadataExtensionsPropMatcher.MultiMatch(0, convertedInfPcMapplet.MetadataExtensions, open_context, ctxt))
																{
																	open_context = MetadataExtensionsPropResult;
																	yield return open_context;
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
			}
			
			/// <summary>
			/// Writes the property groups in Match order, each introduced by its @`_.Name` path.
			/// The pattern therefore reads in the same order as it is evaluated.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("InfPcMapplet _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Description` :");
				this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ObjectVersion` :");
				this.ObjectVersionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IsValid` :");
				this.IsValidPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.VersionNumber` :");
				this.VersionNumberPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CrcValue` :");
				this.CrcValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Transformations` :");
				this.TransformationsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Instances` :");
				this.InstancesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Connectors` :");
				this.ConnectorsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.MappingVariables` :");
				this.MappingVariablesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ErpInfos` :");
				this.ErpInfosPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.MetadataExtensions` :");
				this.MetadataExtensionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}

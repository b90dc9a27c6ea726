/*
 * Pattern matchers for several AST node kinds, nested in MatcherProcessor. Each one tests a node's
 * runtime type and then passes the node's properties, one at a time, to sub-matchers supplied when
 * it is built. Match returns a single combined result and stops at the first property that fails.
 * MultiMatchCompound lazily lists every way the properties can match, and it threads the binding
 * state from each property into the next. GenerateMatchinePattern writes a text pattern that lists
 * the properties in that same order. Optional properties go through an OptionMatcher, whose
 * Specified flag must agree with whether the node actually has a value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;
namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        #region TdDropRoleMatcher Definition

        public partial class TdDropRoleMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Checks the type first, then External, then Name. If a property fails, the method
            /// returns that property's own failure result rather than MatchResult.Fail, so the
            /// caller gets whatever detail the sub-matcher recorded. When every property passes,
            /// the result is the starting success combined with each property result in turn.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchRes;
                if (compound is TdDropRole)
                {
                    IMatchResult tempRes1;
                    TdDropRole auxCompObj = (TdDropRole)(compound);
                    matchRes = new MatchResult(true);
                    // Rule for optional properties: if a value is present and a pattern is
                    // specified, the inner matcher decides. If both are absent, the check
                    // succeeds. If only one side is present, it fails. For example, a node with
                    // External set and ExternalPropMatcher.Specified false gets MatchResult.Fail.
                    // The non-short-circuit & evaluates both flags, but on bools it gives the same
                    // answer as &&.
                    if ((auxCompObj.External.HasValue & ExternalPropMatcher.Specified))
                        tempRes1 = ExternalPropMatcher.Matcher.MatchAtom(auxCompObj.External.Value);
                    else if (!auxCompObj.External.HasValue && !ExternalPropMatcher.Specified)
                        tempRes1 = new MatchResult(true);
                    else
                        tempRes1 = MatchResult.Fail;
                    // Returning here means Name is never examined once External has failed.
                    if (!tempRes1.Success) return tempRes1;
                    matchRes = matchRes.Combine(tempRes1);
                    // Name is matched as a compound, while External above goes through the atom
                    // entry point.
                    tempRes1 = NamePropMatcher.MatchCompound(auxCompObj.Name);
                    if (!tempRes1.Success) return tempRes1;
                    matchRes = matchRes.Combine(tempRes1);
                }
                else
                    matchRes = MatchResult.Fail;
                return matchRes;
            }

            /// <summary>
            /// This is an iterator, so nothing runs until the caller enumerates it. A node that is
            /// not a TdDropRole yields an empty sequence, where Match would return a Fail result
            /// instead.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cbs = currBs;
                if (compound is TdDropRole)
                {
                    TdDropRole auxCompObj = (TdDropRole)(compound);
                    System.Collections.Generic.IEnumerable<IMatchResult> __temp_it1;
                    // A mismatched optional ends the whole enumeration with no results. When both
                    // sides are absent, the incoming binding passes through as a one-element
                    // sequence, so the Name loop still runs exactly once.
                    if ((auxCompObj.External.HasValue & ExternalPropMatcher.Specified))
                        __temp_it1 = ExternalPropMatcher.Matcher.MultiMatchAtom(auxCompObj.External.Value, cbs, ctxt);
                    else if (!auxCompObj.External.HasValue && !ExternalPropMatcher.Specified)
                        __temp_it1 = MatchResult.SingleElementSequence(cbs);
                    else
                        yield break;
                    // Each External binding becomes the starting binding for Name. If External has
                    // 2 alternatives and each one allows 3 Name bindings, the caller sees 6
                    // results, grouped by External alternative.
                    foreach (IMatchResult itres1 in __temp_it1)
                    {
                        cbs = itres1;
                        System.Collections.Generic.IEnumerable<IMatchResult> __temp_it2 = NamePropMatcher.MultiMatchCompound(auxCompObj.Name, cbs, ctxt);
                        foreach (IMatchResult itres2 in __temp_it2)
                        {
                            cbs = itres2;
                            yield return cbs;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns E and N, this appends (TdDropRole _: ((@`_.External`
            /// :E)&amp;(@`_.Name` :N))). The &amp; joins the property clauses in the same order
            /// that Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropRole _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.External` :");
                ExternalPropMatcher.GenerateMatchinePattern(builder);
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
		#endregion

        #region TdDropUserMatcher Definition

        /// <summary>
        /// Matches TdDropUser nodes that have one required property, Name.
        /// </summary>
        public class TdDropUserMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
			/// <summary>
			/// Assigned once by the constructor. All three entry points delegate the Name property
			/// to it.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;

						
			public TdDropUserMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
			}			
			

			/// <summary>
			/// The result is either Name's result combined onto a fresh success or Name's own
			/// failure. A node of any other type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchRes;
				if (compound is TdDropUser)
				{
                    IMatchResult tempRes1;
					TdDropUser auxCompObj = (TdDropUser)(compound);
					matchRes = new MatchResult(true);
					tempRes1 = NamePropMatcher.MatchCompound(auxCompObj.Name);
					if (!tempRes1.Success) return tempRes1;
					matchRes = matchRes.Combine(tempRes1);
				}
				else
					matchRes = MatchResult.Fail;
				return matchRes;
			}

			/// <summary>
			/// Yields exactly the Name alternatives, each one already extended from currBs. Any
			/// other node type yields nothing.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cbs = currBs;
				if (compound is TdDropUser)
				{
					TdDropUser auxCompObj = (TdDropUser)(compound);
					System.Collections.Generic.IEnumerable<IMatchResult> __temp_it1 = NamePropMatcher.MultiMatchCompound(auxCompObj.Name, cbs, ctxt);
					foreach (IMatchResult itres1 in __temp_it1)
					{
						cbs = itres1;
						yield return cbs;
					}
				}
			}

			/// <summary>
			/// With a Name sub-pattern N, this appends (TdDropUser _: ((@`_.Name` :N))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdDropUser _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

        #region TdExportWidthMatcher Definition

        /// <summary>
        /// Matches TdExportWidth nodes on their single required ProfileValue property.
        /// </summary>
        public class TdExportWidthMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
			/// <summary>
			/// Assigned once by the constructor and used for ProfileValue in every entry point.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher ProfileValuePropMatcher;

						
			public TdExportWidthMatcher(Zenletia.Common.Tools.Matching.IMatcher ProfileValuePropMatcher)
			{
				this.ProfileValuePropMatcher = ProfileValuePropMatcher;
			}			
			

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchRes;
				if (compound is TdExportWidth)
				{
                    IMatchResult tempRes1;
					TdExportWidth auxCompObj = (TdExportWidth)(compound);
					matchRes = new MatchResult(true);
					// ProfileValue is matched as a compound. A failure here is returned as it is.
					tempRes1 = ProfileValuePropMatcher.MatchCompound(auxCompObj.ProfileValue);
					if (!tempRes1.Success) return tempRes1;
					matchRes = matchRes.Combine(tempRes1);
				}
				else
					matchRes = MatchResult.Fail;
				return matchRes;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cbs = currBs;
				if (compound is TdExportWidth)
				{
					TdExportWidth auxCompObj = (TdExportWidth)(compound);
					// Each ProfileValue alternative is yielded as a full match, because there is
					// no later property to extend it.
					System.Collections.Generic.IEnumerable<IMatchResult> __temp_it1 = ProfileValuePropMatcher.MultiMatchCompound(auxCompObj.ProfileValue, cbs, ctxt);
					foreach (IMatchResult itres1 in __temp_it1)
					{
						cbs = itres1;
						yield return cbs;
					}
				}
			}

			/// <summary>
			/// With sub-pattern P, this appends (TdExportWidth _: ((@`_.ProfileValue` :P))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdExportWidth _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ProfileValue` :");
				ProfileValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

        #region TdExportWidthDefaultMatcher Definition

        /// <summary>
        /// Matches TdExportWidthDefault nodes on type alone. The node has no properties to check,
        /// so the constructor takes no sub-matchers.
        /// </summary>
        public class TdExportWidthDefaultMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
			
			
						
			public TdExportWidthDefaultMatcher()
			{
            }			
			

			/// <summary>
			/// Every TdExportWidthDefault gives a plain success and every other type gives
			/// MatchResult.Fail. Nothing after the type test affects the result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchRes;
				if (compound is TdExportWidthDefault)
				{
					TdExportWidthDefault auxCompObj = (TdExportWidthDefault)(compound);
					matchRes = new MatchResult(true);
				}
				else
					matchRes = MatchResult.Fail;
				return matchRes;
			}

			/// <summary>
			/// For a matching node, yields currBs unchanged exactly once, adding no bindings.
			/// Otherwise the sequence is empty.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cbs = currBs;
				if (compound is TdExportWidthDefault)
				{
					TdExportWidthDefault auxCompObj = (TdExportWidthDefault)(compound);
					yield return cbs;
				}
			}

			/// <summary>
			/// Appends only (TdExportWidthDefault _), with no ": (...)" property section, because
			/// there are no properties to describe.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdExportWidthDefault _");
				builder.Append(")");
			}
		}
		#endregion

        #region TdExportWidthStringMatcher Definition

        /// <summary>
        /// Matches TdExportWidthString nodes on their single required String property.
        /// </summary>
        public class TdExportWidthStringMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
			/// <summary>
			/// Assigned once by the constructor and used for the String property in every entry
			/// point.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher StringPropMatcher;

						
			public TdExportWidthStringMatcher(Zenletia.Common.Tools.Matching.IMatcher StringPropMatcher)
			{
				this.StringPropMatcher = StringPropMatcher;
			}			
			

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchRes;
				if (compound is TdExportWidthString)
				{
                    IMatchResult tempRes1;
					TdExportWidthString auxCompObj = (TdExportWidthString)(compound);
					matchRes = new MatchResult(true);
					// String is matched as a compound. A failure here is returned unchanged.
					tempRes1 = StringPropMatcher.MatchCompound(auxCompObj.String);
					if (!tempRes1.Success) return tempRes1;
					matchRes = matchRes.Combine(tempRes1);
				}
				else
					matchRes = MatchResult.Fail;
				return matchRes;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cbs = currBs;
				if (compound is TdExportWidthString)
				{
					TdExportWidthString auxCompObj = (TdExportWidthString)(compound);
					// Results are the String alternatives, each one extended from currBs.
					System.Collections.Generic.IEnumerable<IMatchResult> __temp_it1 = StringPropMatcher.MultiMatchCompound(auxCompObj.String, cbs, ctxt);
					foreach (IMatchResult itres1 in __temp_it1)
					{
						cbs = itres1;
						yield return cbs;
					}
				}
			}

			/// <summary>
			/// With sub-pattern S, this appends (TdExportWidthString _: ((@`_.String` :S))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdExportWidthString _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.String` :");
				StringPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

        #region TdFromDatabaseMatcher Definition

        /// <summary>
        /// Matches TdFromDatabase nodes on their single required DatabaseName property.
        /// </summary>
        public class TdFromDatabaseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
			/// <summary>
			/// Assigned once by the constructor and used for DatabaseName in every entry point.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher DatabaseNamePropMatcher;

						
			public TdFromDatabaseMatcher(Zenletia.Common.Tools.Matching.IMatcher DatabaseNamePropMatcher)
			{
				this.DatabaseNamePropMatcher = DatabaseNamePropMatcher;
			}			
			

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchRes;
				if (compound is TdFromDatabase)
				{
                    IMatchResult tempRes1;
					TdFromDatabase auxCompObj = (TdFromDatabase)(compound);
					matchRes = new MatchResult(true);
					// DatabaseName is matched as a compound. Its failure result goes back to the
					// caller directly.
					tempRes1 = DatabaseNamePropMatcher.MatchCompound(auxCompObj.DatabaseName);
					if (!tempRes1.Success) return tempRes1;
					matchRes = matchRes.Combine(tempRes1);
				}
				else
					matchRes = MatchResult.Fail;
				return matchRes;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cbs = currBs;
				if (compound is TdFromDatabase)
				{
					TdFromDatabase auxCompObj = (TdFromDatabase)(compound);
					// Each binding that DatabaseName produces from currBs is yielded as a complete
					// match.
					System.Collections.Generic.IEnumerable<IMatchResult> __temp_it1 = DatabaseNamePropMatcher.MultiMatchCompound(auxCompObj.DatabaseName, cbs, ctxt);
					foreach (IMatchResult itres1 in __temp_it1)
					{
						cbs = itres1;
						yield return cbs;
					}
				}
			}

			/// <summary>
			/// With sub-pattern D, this appends (TdFromDatabase _: ((@`_.DatabaseName` :D))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdFromDatabase _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DatabaseName` :");
				DatabaseNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

        #region TdHelpUserMatcher Definition

        /// <summary>
        /// Matches TdHelpUser nodes on a single required Name property, in the same way as the
        /// TdDropUser matcher.
        /// </summary>
        public class TdHelpUserMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
			/// <summary>
			/// Assigned once by the constructor and used for Name in every entry point.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;

						
			public TdHelpUserMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
			}			
			

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchRes;
				if (compound is TdHelpUser)
				{
                    IMatchResult tempRes1;
					TdHelpUser auxCompObj = (TdHelpUser)(compound);
					matchRes = new MatchResult(true);
					// Name is matched as a compound. A failure here is returned unchanged.
					tempRes1 = NamePropMatcher.MatchCompound(auxCompObj.Name);
					if (!tempRes1.Success) return tempRes1;
					matchRes = matchRes.Combine(tempRes1);
				}
				else
					matchRes = MatchResult.Fail;
				return matchRes;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cbs = currBs;
				if (compound is TdHelpUser)
				{
					TdHelpUser auxCompObj = (TdHelpUser)(compound);
					// Each Name binding built on currBs is yielded as a full match for the node.
					System.Collections.Generic.IEnumerable<IMatchResult> __temp_it1 = NamePropMatcher.MultiMatchCompound(auxCompObj.Name, cbs, ctxt);
					foreach (IMatchResult itres1 in __temp_it1)
					{
						cbs = itres1;
						yield return cbs;
					}
				}
			}

			/// <summary>
			/// With sub-pattern N, this appends (TdHelpUser _: ((@`_.Name` :N))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdHelpUser _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

        #region TdIgnoreQueryBandMatcher Definition

        /// <summary>
        /// Matches TdIgnoreQueryBand nodes on their NameValuePairs property, which is handled
        /// through the atom entry points.
        /// </summary>
        public class TdIgnoreQueryBandMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
			/// <summary>
			/// Assigned once by the constructor. It receives NameValuePairs as an Atom in both
			/// Match and MultiMatchCompound.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher NameValuePairsPropMatcher;

						
			public TdIgnoreQueryBandMatcher(Zenletia.Common.Tools.Matching.IMatcher NameValuePairsPropMatcher)
			{
				this.NameValuePairsPropMatcher = NameValuePairsPropMatcher;
			}			
			

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchRes;
				if (compound is TdIgnoreQueryBand)
				{
                    IMatchResult tempRes1;
					TdIgnoreQueryBand auxCompObj = (TdIgnoreQueryBand)(compound);
					matchRes = new MatchResult(true);
					// NameValuePairs is cast to Atom and then given to MatchAtom, unlike the
					// single-property matchers above, which call MatchCompound.
					tempRes1 = NameValuePairsPropMatcher.MatchAtom((Atom)(auxCompObj.NameValuePairs));
					if (!tempRes1.Success) return tempRes1;
					matchRes = matchRes.Combine(tempRes1);
				}
				else
					matchRes = MatchResult.Fail;
				return matchRes;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cbs = currBs;
				if (compound is TdIgnoreQueryBand)
				{
					TdIgnoreQueryBand auxCompObj = (TdIgnoreQueryBand)(compound);
					// Uses the same Atom cast as Match, so both entry points see the property in
					// the same form.
					System.Collections.Generic.IEnumerable<IMatchResult> __temp_it1 = NameValuePairsPropMatcher.MultiMatchAtom((Atom)(auxCompObj.NameValuePairs), cbs, ctxt);
					foreach (IMatchResult itres1 in __temp_it1)
					{
						cbs = itres1;
						yield return cbs;
					}
				}
			}

			/// <summary>
			/// With sub-pattern Q, this appends (TdIgnoreQueryBand _: ((@`_.NameValuePairs` :Q))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdIgnoreQueryBand _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.NameValuePairs` :");
				NameValuePairsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

        #region TdModifyProfileMatcher Definition

        /// <summary>
        /// Matches TdModifyProfile nodes: Name is required and AsProfileOptions is optional,
        /// checked in that order.
        /// </summary>
        public class TdModifyProfileMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
			private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
		/// <summary>
		/// An OptionMatcher rather than a plain IMatcher. Its Specified flag says whether the
		/// pattern expects AsProfileOptions to be present, and its Matcher member checks the value
		/// when it is.
		/// </summary>
		private Zenletia.Common.Tools.Matching.OptionMatcher AsProfileOptionsPropMatcher;

						
			public TdModifyProfileMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AsProfileOptionsPropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
			this.AsProfileOptionsPropMatcher = AsProfileOptionsPropMatcher;
			}			
			

			/// <summary>
			/// Name is checked first, so a failing Name returns before the optional property is
			/// looked at.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchRes;
				if (compound is TdModifyProfile)
				{
                    IMatchResult tempRes1;
					TdModifyProfile auxCompObj = (TdModifyProfile)(compound);
					matchRes = new MatchResult(true);
					tempRes1 = NamePropMatcher.MatchCompound(auxCompObj.Name);
					if (!tempRes1.Success) return tempRes1;
					matchRes = matchRes.Combine(tempRes1);
					// Present value with Specified true delegates to the inner compound matcher.
					// Absent value with Specified false passes. Any other pairing fails. For
					// example, a node without AsProfileOptions, matched against a pattern that
					// specifies it, gets MatchResult.Fail.
					if ((auxCompObj.AsProfileOptions.HasValue & AsProfileOptionsPropMatcher.Specified))
						tempRes1 = AsProfileOptionsPropMatcher.Matcher.MatchCompound(auxCompObj.AsProfileOptions.Value);
					else if (!auxCompObj.AsProfileOptions.HasValue && !AsProfileOptionsPropMatcher.Specified)
						tempRes1 = new MatchResult(true);
					else
						tempRes1 = MatchResult.Fail;
					if (!tempRes1.Success) return tempRes1;
					matchRes = matchRes.Combine(tempRes1);
}
				else
					matchRes = MatchResult.Fail;
				return matchRes;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cbs = currBs;
				if (compound is TdModifyProfile)
				{
					TdModifyProfile auxCompObj = (TdModifyProfile)(compound);
					// The outer loop walks the Name alternatives. Each one becomes the starting
					// binding for AsProfileOptions.
					System.Collections.Generic.IEnumerable<IMatchResult> __temp_it1 = NamePropMatcher.MultiMatchCompound(auxCompObj.Name, cbs, ctxt);
					foreach (IMatchResult itres1 in __temp_it1)
					{
						cbs = itres1;
					System.Collections.Generic.IEnumerable<IMatchResult> __temp_it2;
						// The presence test does not depend on the loop variable, so a mismatch is
						// found during the first Name alternative. The yield break then ends the
						// whole sequence with nothing yielded.
						if ((auxCompObj.AsProfileOptions.HasValue & AsProfileOptionsPropMatcher.Specified))
						__temp_it2 = AsProfileOptionsPropMatcher.Matcher.MultiMatchCompound(auxCompObj.AsProfileOptions.Value, cbs, ctxt);
						else if (!auxCompObj.AsProfileOptions.HasValue && !AsProfileOptionsPropMatcher.Specified)
						__temp_it2 = MatchResult.SingleElementSequence(cbs);
						else
						yield break;
						// When AsProfileOptions is absent on both sides, this inner loop runs once
						// with the Name binding. Each Name alternative then produces exactly one
						// result.
						foreach (IMatchResult itres2 in __temp_it2)
						{
							cbs = itres2;
							yield return cbs;
						}
					}
				}
			}

			/// <summary>
			/// With sub-patterns N and O, this appends (TdModifyProfile _: ((@`_.Name`
			/// :N)&amp;(@`_.AsProfileOptions` :O))). The OptionMatcher writes its own part O.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdModifyProfile _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AsProfileOptions` :");
				AsProfileOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

        #region TdModifyUserMatcher Definition

        /// <summary>
        /// Matches TdModifyUser nodes: UserName is required, and FirstOptions, Comma and
        /// LastOptions are optional. They are checked in that fixed order.
        /// </summary>
        public class TdModifyUserMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
			private Zenletia.Common.Tools.Matching.IMatcher UserNamePropMatcher;
		/// <summary>
		/// Optional matcher for FirstOptions. Its Specified flag must agree with
		/// FirstOptions.HasValue before any value check happens.
		/// </summary>
		private Zenletia.Common.Tools.Matching.OptionMatcher FirstOptionsPropMatcher;
		/// <summary>
		/// Optional matcher for Comma. Unlike the two options matchers, its inner matcher is called
		/// through the atom entry points.
		/// </summary>
		private Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;
		/// <summary>
		/// Optional matcher for LastOptions, checked last. It follows the same presence rule as
		/// FirstOptions.
		/// </summary>
		private Zenletia.Common.Tools.Matching.OptionMatcher LastOptionsPropMatcher;

						
			public TdModifyUserMatcher(Zenletia.Common.Tools.Matching.IMatcher UserNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FirstOptionsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LastOptionsPropMatcher)
			{
				this.UserNamePropMatcher = UserNamePropMatcher;
			this.FirstOptionsPropMatcher = FirstOptionsPropMatcher;
			this.CommaPropMatcher = CommaPropMatcher;
			this.LastOptionsPropMatcher = LastOptionsPropMatcher;
			}			
			

			/// <summary>
			/// Runs the four checks in order and returns the first failing result. Example:
			/// UserName passes, FirstOptions is absent and not specified (so it passes), and Comma
			/// is present but not specified, so the method returns Fail without examining
			/// LastOptions.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchRes;
				if (compound is TdModifyUser)
				{
                    IMatchResult tempRes1;
					TdModifyUser auxCompObj = (TdModifyUser)(compound);
					matchRes = new MatchResult(true);
					tempRes1 = UserNamePropMatcher.MatchCompound(auxCompObj.UserName);
					if (!tempRes1.Success) return tempRes1;
					matchRes = matchRes.Combine(tempRes1);
					// The same presence rule is applied to each optional property in turn. Only
					// the both-present case consults an inner matcher.
					if ((auxCompObj.FirstOptions.HasValue & FirstOptionsPropMatcher.Specified))
						tempRes1 = FirstOptionsPropMatcher.Matcher.MatchCompound(auxCompObj.FirstOptions.Value);
					else if (!auxCompObj.FirstOptions.HasValue && !FirstOptionsPropMatcher.Specified)
						tempRes1 = new MatchResult(true);
					else
						tempRes1 = MatchResult.Fail;
					if (!tempRes1.Success) return tempRes1;
					matchRes = matchRes.Combine(tempRes1);
					// Comma's value is passed to MatchAtom, while both options properties use
					// MatchCompound.
					if ((auxCompObj.Comma.HasValue & CommaPropMatcher.Specified))
						tempRes1 = CommaPropMatcher.Matcher.MatchAtom(auxCompObj.Comma.Value);
					else if (!auxCompObj.Comma.HasValue && !CommaPropMatcher.Specified)
						tempRes1 = new MatchResult(true);
					else
						tempRes1 = MatchResult.Fail;
					if (!tempRes1.Success) return tempRes1;
					matchRes = matchRes.Combine(tempRes1);
					// Last check. If it passes, matchRes holds the combination of all four
					// property results.
					if ((auxCompObj.LastOptions.HasValue & LastOptionsPropMatcher.Specified))
						tempRes1 = LastOptionsPropMatcher.Matcher.MatchCompound(auxCompObj.LastOptions.Value);
					else if (!auxCompObj.LastOptions.HasValue && !LastOptionsPropMatcher.Specified)
						tempRes1 = new MatchResult(true);
					else
						tempRes1 = MatchResult.Fail;
					if (!tempRes1.Success) return tempRes1;
					matchRes = matchRes.Combine(tempRes1);
}
				else
					matchRes = MatchResult.Fail;
				return matchRes;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cbs = currBs;
				if (compound is TdModifyUser)
				{
					TdModifyUser auxCompObj = (TdModifyUser)(compound);
					// Four nested loops, one per property. Each level starts from the binding the
					// level above produced, so a yielded result carries the bindings from all four
					// properties.
					System.Collections.Generic.IEnumerable<IMatchResult> __temp_it1 = UserNamePropMatcher.MultiMatchCompound(auxCompObj.UserName, cbs, ctxt);
					foreach (IMatchResult itres1 in __temp_it1)
					{
						cbs = itres1;
					System.Collections.Generic.IEnumerable<IMatchResult> __temp_it2;
						// A presence mismatch at any optional level ends the entire sequence with
						// nothing yielded. It does not just skip the current alternative.
						if ((auxCompObj.FirstOptions.HasValue & FirstOptionsPropMatcher.Specified))
						__temp_it2 = FirstOptionsPropMatcher.Matcher.MultiMatchCompound(auxCompObj.FirstOptions.Value, cbs, ctxt);
						else if (!auxCompObj.FirstOptions.HasValue && !FirstOptionsPropMatcher.Specified)
						__temp_it2 = MatchResult.SingleElementSequence(cbs);
						else
						yield break;
						foreach (IMatchResult itres2 in __temp_it2)
						{
							cbs = itres2;
					System.Collections.Generic.IEnumerable<IMatchResult> __temp_it3;
							// Comma alternatives come from the atom entry point. If Comma is
							// absent on both sides, the FirstOptions binding passes through
							// unchanged.
							if ((auxCompObj.Comma.HasValue & CommaPropMatcher.Specified))
							__temp_it3 = CommaPropMatcher.Matcher.MultiMatchAtom(auxCompObj.Comma.Value, cbs, ctxt);
							else if (!auxCompObj.Comma.HasValue && !CommaPropMatcher.Specified)
							__temp_it3 = MatchResult.SingleElementSequence(cbs);
							else
							yield break;
							foreach (IMatchResult itres3 in __temp_it3)
							{
								cbs = itres3;
					System.Collections.Generic.IEnumerable<IMatchResult> __temp_it4;
								// The innermost level. Every LastOptions binding here is a
								// complete match. For example, 1 UserName, 2 FirstOptions, 1 Comma
								// and 2 LastOptions alternatives yield 4 results.
								if ((auxCompObj.LastOptions.HasValue & LastOptionsPropMatcher.Specified))
								__temp_it4 = LastOptionsPropMatcher.Matcher.MultiMatchCompound(auxCompObj.LastOptions.Value, cbs, ctxt);
								else if (!auxCompObj.LastOptions.HasValue && !LastOptionsPropMatcher.Specified)
								__temp_it4 = MatchResult.SingleElementSequence(cbs);
								else
								yield break;
								foreach (IMatchResult itres4 in __temp_it4)
								{
									cbs = itres4;
									yield return cbs;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// With sub-patterns U, F, C and L, this appends (TdModifyUser _: ((@`_.UserName`
			/// :U)&amp;(@`_.FirstOptions` :F)&amp;(@`_.Comma` :C)&amp;(@`_.LastOptions` :L))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdModifyUser _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.UserName` :");
				UserNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FirstOptions` :");
				FirstOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Comma` :");
				CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.LastOptions` :");
				LastOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

        #region TdModifyUserFirstOptionsMatcher Definition

        public partial class TdModifyUserFirstOptionsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
			/// <summary>
			/// A sequence matcher over TdOption items for the ModifyUserFirstOptions property. It
			/// is assigned once, by the constructor below.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<TdOption> ModifyUserFirstOptionsPropMatcher;

						
			public TdModifyUserFirstOptionsMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<TdOption> ModifyUserFirstOptionsPropMatcher)
			{
				this.ModifyUserFirstOptionsPropMatcher = ModifyUserFirstOptionsPropMatcher;
			}			
			
		}
		#endregion
	}
}

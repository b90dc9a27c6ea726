/*
 * Pattern matchers for several Sybase SQL syntax-tree node types, each nested in MatcherProcessor.
 * Each matcher first checks the node's runtime type, then hands each property, in a fixed order,
 * to a child matcher held in a field. Match returns one combined result and stops at the first
 * property that fails. The multi-match methods pass the incoming bindings through the child
 * matchers as nested lazy enumerations, so each alternative from one property is the starting
 * point for the next property. GenerateMatchinePattern writes a textual pattern that wraps the
 * children's own pattern text.
 */
namespace Miberia.Sybase.Sql.Ast.AMG
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	using Zenletia.Common.Tools;
	using System.Text;
	using System.Collections.Generic;
	using System.Linq;
	
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class SyAtLocationMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Succeeds only for a SyAtLocation whose Location compound satisfies
			/// LocationPropMatcher. A failing property result is returned as it is, so the caller
			/// sees the child's own failure rather than MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
	            IMatchResult xResult;
				if (compound is SyAtLocation)
				{
					SyAtLocation syAtLocation = (SyAtLocation)compound;
					// Starts from a plain success so each property result can be folded in with
					// Combine. A node that passes every property ends up as this seed combined
					// with each property's result.
					xResult = new MatchResult(true);
		            var yResult = LocationPropMatcher.MatchCompound(syAtLocation.Location);
		            if (!yResult.Success)
		                return yResult;
					xResult = xResult.Combine(yResult);
				}
				else
				    xResult = MatchResult.Fail;
				return xResult;
			}
			
			/// <summary>
			/// Lazily yields one result for each way the Location can match, each one built on
			/// currBs. A node of another type yields an empty sequence rather than a failure value.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ys = currBs;
				if (compound is SyAtLocation)
				{
					SyAtLocation syAtLocation = (SyAtLocation)compound;
					foreach (var y in LocationPropMatcher.MultiMatchCompound(syAtLocation.Location, ys, ctxt))
		            {
						// ys holds the latest alternative. Here it only mirrors y, but in the
						// two-property matchers below the same variable carries the outer result
						// into the next child matcher.
						ys = y;
						yield return ys;
		            }
				}
			}

	        /// <summary>
	        /// Writes "(SyAtLocation _: ((@`_.Location` :P)))", where P is whatever
	        /// LocationPropMatcher appends. There are three opening and three closing parentheses,
	        /// and they must stay paired when a property is added or removed.
	        /// </summary>
	        public override void GenerateMatchinePattern (StringBuilder builder)
	        {
		        builder.Append("(");
				builder.Append("SyAtLocation _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Location` :");
				LocationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
	        }
		}
		/// <summary>
		/// Matches a composite partitioning scheme by checking its hash part and then its range
		/// part, each with its own child matcher passed to the constructor.
		/// </summary>
		public class SyCompositePartitioningSchemeMatcher : BaseTypeMatcher
		{
			IMatcher HashPartitioningSchemePropMatcher;
			IMatcher RangePartitioningSchemePropMatcher;
			public SyCompositePartitioningSchemeMatcher(IMatcher HashPartitioningSchemePropMatcher, IMatcher RangePartitioningSchemePropMatcher)
			{
			    this.HashPartitioningSchemePropMatcher = HashPartitioningSchemePropMatcher;
			    this.RangePartitioningSchemePropMatcher = RangePartitioningSchemePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
	            IMatchResult xResult;
				if (compound is SyCompositePartitioningScheme)
				{
					SyCompositePartitioningScheme syCompositePartitioningScheme = (SyCompositePartitioningScheme)compound;
					xResult = new MatchResult(true);
		            var yHashPartitioningSchemeResult = HashPartitioningSchemePropMatcher.MatchCompound(syCompositePartitioningScheme.HashPartitioningScheme);
		            if (!yHashPartitioningSchemeResult.Success)
		                return yHashPartitioningSchemeResult;
					xResult = xResult.Combine(yHashPartitioningSchemeResult);
		            // The range part is checked only after the hash part has succeeded. When both
		            // would fail, only the hash failure is returned, so swapping these blocks
		            // changes which failure the caller sees.
		            var yRangePartitioningSchemeResult = RangePartitioningSchemePropMatcher.MatchCompound(syCompositePartitioningScheme.RangePartitioningScheme);
		            if (!yRangePartitioningSchemeResult.Success)
		                return yRangePartitioningSchemeResult;
					xResult = xResult.Combine(yRangePartitioningSchemeResult);
				}
				else
				    xResult = MatchResult.Fail;
				return xResult;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ys = currBs;
				if (compound is SyCompositePartitioningScheme)
				{
					SyCompositePartitioningScheme syCompositePartitioningScheme = (SyCompositePartitioningScheme)compound;
					// The nested loops yield every pairing. For each way the hash part matches,
					// all range matches built on that hash result are yielded. With 2 hash results
					// and 3 range results per seed, the caller gets 6 results in hash-major order.
					// An empty hash sequence yields nothing at all.
					foreach (var y1 in HashPartitioningSchemePropMatcher.MultiMatchCompound(syCompositePartitioningScheme.HashPartitioningScheme, ys, ctxt))
					{
						ys = y1;
						// At this point ys is the current hash alternative, so the range matcher
						// extends those bindings rather than the original currBs.
						foreach (var y2 in RangePartitioningSchemePropMatcher.MultiMatchCompound(syCompositePartitioningScheme.RangePartitioningScheme, ys, ctxt))
			            {
							ys = y2;
							yield return ys;
			            }
		            }
				}
			}

	        public override void GenerateMatchinePattern (StringBuilder builder)
	        {
		        builder.Append("(");
				builder.Append("SyCompositePartitioningScheme _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.HashPartitioningScheme` :");
				HashPartitioningSchemePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// '&' joins the two property sub-patterns, giving "(SyCompositePartitioningScheme
				// _: ((@`_.HashPartitioningScheme` :H)&(@`_.RangePartitioningScheme` :R)))" for
				// child patterns H and R.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RangePartitioningScheme` :");
				RangePartitioningSchemePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
	        }
		}
		/// <summary>
		/// Matches a SyCurrent node on its single Keyword property.
		/// </summary>
		public class SyCurrentMatcher : BaseTypeMatcher
		{
			IMatcher KeywordPropMatcher;
			public SyCurrentMatcher(IMatcher KeywordPropMatcher)
			{
			    this.KeywordPropMatcher = KeywordPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
	            IMatchResult xResult;
				if (compound is SyCurrent)
				{
					SyCurrent syCurrent = (SyCurrent)compound;
					xResult = new MatchResult(true);
		            // Keyword goes through the child matcher's atom entry point, MatchAtom, not
		            // MatchCompound, because it is read as an atom value rather than a subtree.
		            var yKeywordResult = KeywordPropMatcher.MatchAtom(syCurrent.Keyword);
		            if (!yKeywordResult.Success)
		                return yKeywordResult;
					xResult = xResult.Combine(yKeywordResult);
				}
				else
				    xResult = MatchResult.Fail;
				return xResult;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ys = currBs;
				if (compound is SyCurrent)
				{
					SyCurrent syCurrent = (SyCurrent)compound;
					foreach (var y in KeywordPropMatcher.MultiMatchAtom(syCurrent.Keyword, ys, ctxt))
		            {
						ys = y;
						yield return ys;
		            }
				}
			}

	        public override void GenerateMatchinePattern (StringBuilder builder)
	        {
		        builder.Append("(");
				builder.Append("SyCurrent _");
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
		/// Has no child matchers, so any SyCurrentRemoteUser node matches and adds no bindings of
		/// its own.
		/// </summary>
		public class SyCurrentRemoteUserMatcher : BaseTypeMatcher
		{
			
			public SyCurrentRemoteUserMatcher()
			{
			}
			
			public override IMatchResult Match(ICompound compound)
			{
	            IMatchResult xResult;
				if (compound is SyCurrentRemoteUser)
				{
					SyCurrentRemoteUser syCurrentRemoteUser = (SyCurrentRemoteUser)compound;
					xResult = new MatchResult(true);
				}
				else
				    xResult = MatchResult.Fail;
				return xResult;
			}
			
			/// <summary>
			/// Yields currBs unchanged exactly once for a matching node and yields nothing for any
			/// other node type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ys = currBs;
				if (compound is SyCurrentRemoteUser)
				{
					SyCurrentRemoteUser syCurrentRemoteUser = (SyCurrentRemoteUser)compound;
					yield return ys;
				}
				else
				    yield break;
			}

	        /// <summary>
	        /// Produces just "(SyCurrentRemoteUser _)", with no ": (...)" property section because
	        /// there is nothing to constrain.
	        /// </summary>
	        public override void GenerateMatchinePattern (StringBuilder builder)
	        {
		        builder.Append("(");
				builder.Append("SyCurrentRemoteUser _");
				builder.Append(")");
	        }
		}
		/// <summary>
		/// Utc is an optional value. It is paired with an OptionMatcher whose Specified flag says
		/// whether the pattern expects a value to be present.
		/// </summary>
		public class SyCurrentTimestampMatcher : BaseTypeMatcher
		{
			OptionMatcher UtcPropMatcher;
			public SyCurrentTimestampMatcher(OptionMatcher UtcPropMatcher)
			{
			    this.UtcPropMatcher = UtcPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
	            IMatchResult xResult;
				if (compound is SyCurrentTimestamp)
				{
					SyCurrentTimestamp syCurrentTimestamp = (SyCurrentTimestamp)compound;
					xResult = new MatchResult(true);
		            IMatchResult yUtcResult;
		            // There are four cases. If the value is present and the pattern is specified,
		            // the inner matcher decides. If both are absent, the result is a bare success
		            // with no bindings. If only one side is present, the match fails, so a pattern
		            // without Utc rejects a node that has one.
		            if (syCurrentTimestamp.Utc.HasValue && UtcPropMatcher.Specified)
		                yUtcResult = UtcPropMatcher.Matcher.MatchAtom(syCurrentTimestamp.Utc.Value);
		            else if (!syCurrentTimestamp.Utc.HasValue && !UtcPropMatcher.Specified)
		                yUtcResult = new MatchResult(true);
		            else
		                yUtcResult = MatchResult.Fail;
		            if (!yUtcResult.Success)
		                return yUtcResult;
					xResult = xResult.Combine(yUtcResult);
				}
				else
				    xResult = MatchResult.Fail;
				return xResult;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ys = currBs;
				if (compound is SyCurrentTimestamp)
				{
					SyCurrentTimestamp syCurrentTimestamp = (SyCurrentTimestamp)compound;
		            IEnumerable<IMatchResult> yUtcResult;
		            // Covers the same four cases as Match. When presence and Specified disagree,
		            // the sequence ends with no results.
		            if (syCurrentTimestamp.Utc.HasValue && UtcPropMatcher.Specified)
		                yUtcResult = UtcPropMatcher.Matcher.MultiMatchAtom(syCurrentTimestamp.Utc.Value, ys, ctxt);
		            else if (!syCurrentTimestamp.Utc.HasValue && !UtcPropMatcher.Specified)
		                yUtcResult = MatchResult.SingleElementSequence(ys);
		            else
		                yield break;
		  			// When both are absent, yUtcResult comes from
		  			// MatchResult.SingleElementSequence(ys), so the node matches without adding
		  			// anything beyond the incoming bindings.
		  			foreach (var y0 in yUtcResult)
		            {
						ys = y0;
						yield return ys;
		            }
				}
			}

	        public override void GenerateMatchinePattern (StringBuilder builder)
	        {
		        builder.Append("(");
				builder.Append("SyCurrentTimestamp _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Utc` :");
				UtcPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
	        }
		}
		/// <summary>
		/// Matches a hash partitioning scheme on its PartitionKeys list of SqlName, using a
		/// sequence matcher instead of a single-node matcher.
		/// </summary>
		public class SyHashPartitioningSchemeMatcher : BaseTypeMatcher
		{
			ISeqMatcher<Miberia.AnsiSql.AST.SqlName> PartitionKeysPropMatcher;
			public SyHashPartitioningSchemeMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlName> PartitionKeysPropMatcher)
			{
			    this.PartitionKeysPropMatcher = PartitionKeysPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
	            IMatchResult xResult;
				if (compound is SyHashPartitioningScheme)
				{
					SyHashPartitioningScheme syHashPartitioningScheme = (SyHashPartitioningScheme)compound;
					xResult = new MatchResult(true);
		            // The 0 tells the sequence matcher to start at the first key of PartitionKeys.
		            var yPartitionKeysResult = PartitionKeysPropMatcher.Match(0, syHashPartitioningScheme.PartitionKeys);
		            if (!yPartitionKeysResult.Success)
		                return yPartitionKeysResult;
					xResult = xResult.Combine(yPartitionKeysResult);
				}
				else
				    xResult = MatchResult.Fail;
				return xResult;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ys = currBs;
				if (compound is SyHashPartitioningScheme)
				{
					SyHashPartitioningScheme syHashPartitioningScheme = (SyHashPartitioningScheme)compound;
					// Each way the key sequence can match, starting from the first key, becomes
					// one yielded result built on currBs.
					foreach (var y in PartitionKeysPropMatcher.MultiMatch(0, syHashPartitioningScheme.PartitionKeys, ys, ctxt))
		            {
						ys = y;
						yield return ys;
		            }
				}
			}

	        public override void GenerateMatchinePattern (StringBuilder builder)
	        {
		        builder.Append("(");
				builder.Append("SyHashPartitioningScheme _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PartitionKeys` :");
				PartitionKeysPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
	        }
		}
		/// <summary>
		/// Matches a SyInDbSpace node on its DbSpaceName compound.
		/// </summary>
		public class SyInDbSpaceMatcher : BaseTypeMatcher
		{
			IMatcher DbSpaceNamePropMatcher;
			public SyInDbSpaceMatcher(IMatcher DbSpaceNamePropMatcher)
			{
			    this.DbSpaceNamePropMatcher = DbSpaceNamePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
	            IMatchResult xResult;
				if (compound is SyInDbSpace)
				{
					SyInDbSpace syInDbSpace = (SyInDbSpace)compound;
					xResult = new MatchResult(true);
		            var yDbSpaceNameResult = DbSpaceNamePropMatcher.MatchCompound(syInDbSpace.DbSpaceName);
		            if (!yDbSpaceNameResult.Success)
		                return yDbSpaceNameResult;
					xResult = xResult.Combine(yDbSpaceNameResult);
				}
				else
				    xResult = MatchResult.Fail;
				return xResult;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ys = currBs;
				if (compound is SyInDbSpace)
				{
					SyInDbSpace syInDbSpace = (SyInDbSpace)compound;
					foreach (var y in DbSpaceNamePropMatcher.MultiMatchCompound(syInDbSpace.DbSpaceName, ys, ctxt))
		            {
						ys = y;
						yield return ys;
		            }
				}
			}

	        public override void GenerateMatchinePattern (StringBuilder builder)
	        {
		        builder.Append("(");
				builder.Append("SyInDbSpace _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DbSpaceName` :");
				DbSpaceNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
	        }
		}
		/// <summary>
		/// Matches a SyIqUniqueConstraint node on its Size property.
		/// </summary>
		public class SyIqUniqueConstraintMatcher : BaseTypeMatcher
		{
			IMatcher SizePropMatcher;
			public SyIqUniqueConstraintMatcher(IMatcher SizePropMatcher)
			{
			    this.SizePropMatcher = SizePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
	            IMatchResult xResult;
				if (compound is SyIqUniqueConstraint)
				{
					SyIqUniqueConstraint syIqUniqueConstraint = (SyIqUniqueConstraint)compound;
					xResult = new MatchResult(true);
		            // Size is handed over as a compound node through MatchCompound, unlike the
		            // atom properties Keyword and LockType elsewhere in this file.
		            var ySizeResult = SizePropMatcher.MatchCompound(syIqUniqueConstraint.Size);
		            if (!ySizeResult.Success)
		                return ySizeResult;
					xResult = xResult.Combine(ySizeResult);
				}
				else
				    xResult = MatchResult.Fail;
				return xResult;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ys = currBs;
				if (compound is SyIqUniqueConstraint)
				{
					SyIqUniqueConstraint syIqUniqueConstraint = (SyIqUniqueConstraint)compound;
					foreach (var y in SizePropMatcher.MultiMatchCompound(syIqUniqueConstraint.Size, ys, ctxt))
		            {
						ys = y;
						yield return ys;
		            }
				}
			}

	        public override void GenerateMatchinePattern (StringBuilder builder)
	        {
		        builder.Append("(");
				builder.Append("SyIqUniqueConstraint _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Size` :");
				SizePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
	        }
		}
		/// <summary>
		/// Has no child matchers, so any SyLastUser node matches. It works the same way as
		/// SyCurrentRemoteUserMatcher above.
		/// </summary>
		public class SyLastUserMatcher : BaseTypeMatcher
		{
			
			public SyLastUserMatcher()
			{
			}
			
			public override IMatchResult Match(ICompound compound)
			{
	            IMatchResult xResult;
				if (compound is SyLastUser)
				{
					SyLastUser syLastUser = (SyLastUser)compound;
					xResult = new MatchResult(true);
				}
				else
				    xResult = MatchResult.Fail;
				return xResult;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ys = currBs;
				if (compound is SyLastUser)
				{
					SyLastUser syLastUser = (SyLastUser)compound;
					// The incoming bindings pass through untouched, once.
					yield return ys;
				}
				else
				    yield break;
			}

	        public override void GenerateMatchinePattern (StringBuilder builder)
	        {
		        builder.Append("(");
				builder.Append("SyLastUser _");
				builder.Append(")");
	        }
		}
		/// <summary>
		/// Matches a SyLock node on its LockType, which is treated as an atom.
		/// </summary>
		public class SyLockMatcher : BaseTypeMatcher
		{
			IMatcher LockTypePropMatcher;
			public SyLockMatcher(IMatcher LockTypePropMatcher)
			{
			    this.LockTypePropMatcher = LockTypePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
	            IMatchResult xResult;
				if (compound is SyLock)
				{
					SyLock syLock = (SyLock)compound;
					xResult = new MatchResult(true);
		            // LockType is matched through MatchAtom, so the child matcher must be one that
		            // accepts atom values.
		            var yLockTypeResult = LockTypePropMatcher.MatchAtom(syLock.LockType);
		            if (!yLockTypeResult.Success)
		                return yLockTypeResult;
					xResult = xResult.Combine(yLockTypeResult);
				}
				else
				    xResult = MatchResult.Fail;
				return xResult;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ys = currBs;
				if (compound is SyLock)
				{
					SyLock syLock = (SyLock)compound;
					foreach (var y in LockTypePropMatcher.MultiMatchAtom(syLock.LockType, ys, ctxt))
		            {
						ys = y;
						yield return ys;
		            }
				}
			}

	        public override void GenerateMatchinePattern (StringBuilder builder)
	        {
		        builder.Append("(");
				builder.Append("SyLock _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.LockType` :");
				LockTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
	        }
		}
		/// <summary>
		/// Matches a SyPartitionBy node by handing its Specification subtree to a single child
		/// matcher.
		/// </summary>
		public class SyPartitionByMatcher : BaseTypeMatcher
		{
			IMatcher SpecificationPropMatcher;
			public SyPartitionByMatcher(IMatcher SpecificationPropMatcher)
			{
			    this.SpecificationPropMatcher = SpecificationPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
	            IMatchResult xResult;
				if (compound is SyPartitionBy)
				{
					SyPartitionBy syPartitionBy = (SyPartitionBy)compound;
					xResult = new MatchResult(true);
		            var ySpecificationResult = SpecificationPropMatcher.MatchCompound(syPartitionBy.Specification);
		            if (!ySpecificationResult.Success)
		                return ySpecificationResult;
					xResult = xResult.Combine(ySpecificationResult);
				}
				else
				    xResult = MatchResult.Fail;
				return xResult;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ys = currBs;
				if (compound is SyPartitionBy)
				{
					SyPartitionBy syPartitionBy = (SyPartitionBy)compound;
					foreach (var y in SpecificationPropMatcher.MultiMatchCompound(syPartitionBy.Specification, ys, ctxt))
		            {
						ys = y;
						yield return ys;
		            }
				}
			}

	        public override void GenerateMatchinePattern (StringBuilder builder)
	        {
		        builder.Append("(");
				builder.Append("SyPartitionBy _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Specification` :");
				SpecificationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
	        }
		}
		/// <summary>
		/// Matches a partition or subpartition option on its Keyword atom and its Partitions list
		/// of SyPartitionElement, in that order.
		/// </summary>
		public class SyPartitionSubpartitionOptionMatcher : BaseTypeMatcher
		{
			IMatcher KeywordPropMatcher;
			ISeqMatcher<SyPartitionElement> PartitionsPropMatcher;
			public SyPartitionSubpartitionOptionMatcher(IMatcher KeywordPropMatcher, ISeqMatcher<SyPartitionElement> PartitionsPropMatcher)
			{
			    this.KeywordPropMatcher = KeywordPropMatcher;
			    this.PartitionsPropMatcher = PartitionsPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
	            IMatchResult xResult;
				if (compound is SyPartitionSubpartitionOption)
				{
					SyPartitionSubpartitionOption syPartitionSubpartitionOption = (SyPartitionSubpartitionOption)compound;
					xResult = new MatchResult(true);
		            var yKeywordResult = KeywordPropMatcher.MatchAtom(syPartitionSubpartitionOption.Keyword);
		            if (!yKeywordResult.Success)
		                return yKeywordResult;
					xResult = xResult.Combine(yKeywordResult);
		            // Partitions is checked only when Keyword has succeeded. Its sequence matcher
		            // starts at element 0, and its failure is returned unchanged.
		            var yPartitionsResult = PartitionsPropMatcher.Match(0, syPartitionSubpartitionOption.Partitions);
		            if (!yPartitionsResult.Success)
		                return yPartitionsResult;
					xResult = xResult.Combine(yPartitionsResult);
				}
				else
				    xResult = MatchResult.Fail;
				return xResult;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ys = currBs;
				if (compound is SyPartitionSubpartitionOption)
				{
					SyPartitionSubpartitionOption syPartitionSubpartitionOption = (SyPartitionSubpartitionOption)compound;
					// For each keyword alternative, every match of the partition list built on
					// that keyword's bindings is yielded. With one keyword result and two list
					// results, two results come out.
					foreach (var y0 in KeywordPropMatcher.MultiMatchAtom(syPartitionSubpartitionOption.Keyword, ys, ctxt))
					{
						ys = y0;
						foreach (var y1 in PartitionsPropMatcher.MultiMatch(0, syPartitionSubpartitionOption.Partitions, ys, ctxt))
			            {
							ys = y1;
							yield return ys;
			            }
		            }
				}
			}

	        public override void GenerateMatchinePattern (StringBuilder builder)
	        {
		        builder.Append("(");
				builder.Append("SyPartitionSubpartitionOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// '&' joins the Keyword and Partitions sub-patterns in the same order in which
				// Match checks them.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Partitions` :");
				PartitionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
	        }
		}
		public partial class SyPartitionElementMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matchers for PartitionName and InDbspace. Both are applied to compound
			/// subtrees.
			/// </summary>
			IMatcher PartitionNamePropMatcher;
			IMatcher InDbspacePropMatcher;
			public SyPartitionElementMatcher(IMatcher PartitionNamePropMatcher, IMatcher InDbspacePropMatcher)
			{
			    this.PartitionNamePropMatcher = PartitionNamePropMatcher;
			    this.InDbspacePropMatcher = InDbspacePropMatcher;
			}
			
			/// <summary>
			/// PartitionName is checked before InDbspace. If the name fails, its result is returned
			/// at once and InDbspace is never examined. A node of another type gets
			/// MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
	            IMatchResult xResult;
				if (compound is SyPartitionElement)
				{
					SyPartitionElement syPartitionElement = (SyPartitionElement)compound;
					xResult = new MatchResult(true);
		            var yPartitionNameResult = PartitionNamePropMatcher.MatchCompound(syPartitionElement.PartitionName);
		            if (!yPartitionNameResult.Success)
		                return yPartitionNameResult;
					xResult = xResult.Combine(yPartitionNameResult);
		            var yInDbspaceResult = InDbspacePropMatcher.MatchCompound(syPartitionElement.InDbspace);
		            if (!yInDbspaceResult.Success)
		                return yInDbspaceResult;
					xResult = xResult.Combine(yInDbspaceResult);
				}
				else
				    xResult = MatchResult.Fail;
				return xResult;
			}
		}
	}
}

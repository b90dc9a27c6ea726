/*
 * Matches OraArrobaDblinkOrPartition nodes, whose ArrobaDblinkOrPartition property holds one of
 * two alternatives tagged by Kind. The ChoiceMatcher names one Kind and one inner matcher. Match
 * and MultiMatchCompound try the inner matcher only when the node's Kind equals that Kind. Kind 1
 * sends Value1 to the inner matcher and Kind 2 sends Value2. Any other Kind, or a Kind that
 * differs from the matcher's, fails.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using ASTNodes = Miberia.Ora.Sql.Ast;

public abstract partial class MatcherProcessor
{
    public class OraArrobaDblinkOrPartitionMatcher : BaseTypeMatcher
	{
    	/// <summary>
    	/// Holds the Kind that the node must carry and the Matcher that is applied to the value of
    	/// that Kind.
    	/// </summary>
    	private ChoiceMatcher ArrobaDblinkOrPartitionPropMatcher;
    	public OraArrobaDblinkOrPartitionMatcher(
    		ChoiceMatcher ArrobaDblinkOrPartitionPropMatcher)
		{
			this.ArrobaDblinkOrPartitionPropMatcher = ArrobaDblinkOrPartitionPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult ResPartial;
			if(compound is ASTNodes.OraArrobaDblinkOrPartition)
			{
				IMatchResult Res_;
				var compoundTypedAsBase = (ASTNodes.OraArrobaDblinkOrPartition)compound;				ResPartial = new MatchResult(true);
				// Example: node Kind 2 and matcher Kind 2 pass Value2 to the inner matcher. Node
				// Kind 1 and matcher Kind 2 fail without calling the inner matcher.
				if(compoundTypedAsBase.ArrobaDblinkOrPartition.Kind == ArrobaDblinkOrPartitionPropMatcher.Kind)
				{
					if(compoundTypedAsBase.ArrobaDblinkOrPartition.Kind == 1)
					{
						Res_ = ArrobaDblinkOrPartitionPropMatcher.Matcher.MatchCompound(compoundTypedAsBase.ArrobaDblinkOrPartition.Value1);
					}
					else if(compoundTypedAsBase.ArrobaDblinkOrPartition.Kind == 2)
					{
						Res_ = ArrobaDblinkOrPartitionPropMatcher.Matcher.MatchCompound(compoundTypedAsBase.ArrobaDblinkOrPartition.Value2);
					}
					else
					{
						// Both sides may agree on a Kind other than 1 or 2, and that still fails.
						Res_ = MatchResult.Fail;
					}
				}
				else
				{
					Res_ = MatchResult.Fail;
				}
				if(!Res_.Success)
				{
					return Res_;
				}
				ResPartial = ResPartial.Combine(Res_);
				
			}
			else
			{
				ResPartial = MatchResult.Fail;
			}
			return ResPartial;
		}
			
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
			IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currPartial = currBs;
			if(compound is ASTNodes.OraArrobaDblinkOrPartition)
			{
				// A Kind mismatch skips this block, so the iterator yields nothing.
				var compoundTypedAsBase = (ASTNodes.OraArrobaDblinkOrPartition)compound;				if(compoundTypedAsBase.ArrobaDblinkOrPartition.Kind == ArrobaDblinkOrPartitionPropMatcher.Kind)
				{
					IEnumerable<IMatchResult> MatchesFrom_;
					if(compoundTypedAsBase.ArrobaDblinkOrPartition.Kind == 1)
					{
						MatchesFrom_ = ArrobaDblinkOrPartitionPropMatcher.Matcher.MultiMatchCompound(compoundTypedAsBase.ArrobaDblinkOrPartition.Value1, currPartial, ctxt);
					}
					else if(compoundTypedAsBase.ArrobaDblinkOrPartition.Kind == 2)
					{
						MatchesFrom_ = ArrobaDblinkOrPartitionPropMatcher.Matcher.MultiMatchCompound(compoundTypedAsBase.ArrobaDblinkOrPartition.Value2, currPartial, ctxt);
					}
					else
					{
						// An unknown Kind ends the sequence empty, the iterator's form of failure.
						yield break;
					}
					// Each result from the chosen alternative is yielded unchanged.
					foreach(var m1 in MatchesFrom_)
					{
						currPartial = m1;
						yield return currPartial;
					}
				}
			}
		}

		#region Machine pattern generation.
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// With choice pattern C this appends "(OraArrobaDblinkOrPartition _:
			// ((@`_.ArrobaDblinkOrPartition` :C)))".
			builder.Append("(");
			builder.Append("OraArrobaDblinkOrPartition _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.ArrobaDblinkOrPartition` :");
			ArrobaDblinkOrPartitionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		#endregion
	} 
}

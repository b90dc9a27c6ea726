/*
 * Matches a TSqlAlterDatabaseScoped node by handing its Body to a nested matcher, either to list
 * every way the Body can match or to print the matcher as pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace Miberia.Transact.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor	
	{
		public partial class TSqlAlterDatabaseScopedMatcher: BaseTypeMatcher
		{	
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound
				, IMatchResult currBs
				, IMatchContext ctxt)
			{
				var prevResult = currBs;
				if(compound is TSqlAlterDatabaseScoped) {		var comp = (TSqlAlterDatabaseScoped)compound;
						// Each result the Body matcher builds from prevResult is yielded
						// unchanged. A node of any other type yields an empty sequence, which
						// means no match.
						foreach (var BodyPropResult in BodyPropMatcher.MultiMatchCompound(comp.Body, prevResult, ctxt))
						{
							prevResult = BodyPropResult;
							yield return prevResult;
						}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				// The finished text reads (TSqlAlterDatabaseScoped _: ((@`_.Body` :X))), where X
				// is the Body matcher's own pattern.
				builder.Append("TSqlAlterDatabaseScoped _");
				builder.Append(": (");
				builder.Append("(");						
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				builder.Append(")");
				builder.Append(")");
			}		
		}
	}
}

/*
 * Tests whether an AST node is an RSIsolationLevelAttribute whose single SerializableOrSnapshot
 * property satisfies the stored matcher, and writes the matching pattern text. Match returns the
 * property's result combined with success, or the failing result itself. MultiMatchCompound yields
 * every result that matcher gives, each built on the caller's currBs.
 */
using System.Text;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor
	{
		public class RSIsolationLevelAttributeMatcher : BaseTypeMatcher
		{
			private IMatcher SerializableOrSnapshotPropMatcher;

			public RSIsolationLevelAttributeMatcher(IMatcher SerializableOrSnapshotPropMatcher)
			{
				this.SerializableOrSnapshotPropMatcher = SerializableOrSnapshotPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is RSIsolationLevelAttribute)
				{
					IMatchResult auxResult;
					var n = (RSIsolationLevelAttribute)compound;
					result = new MatchResult(true);
					// SerializableOrSnapshot is required, so no presence check is made and the
					// atom matcher alone decides.
					auxResult = SerializableOrSnapshotPropMatcher.MatchAtom(n.SerializableOrSnapshot);
					if (auxResult.Success)
						result = result.Combine(auxResult);
					else
						return auxResult;
				}
				else
					result = MatchResult.Fail;
				return result;

			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var matchResult = currBs;
				// A node of another type yields an empty sequence; because this is an iterator,
				// nothing runs until the caller enumerates it.
				if (compound is RSIsolationLevelAttribute)
				{
					var n = (RSIsolationLevelAttribute)compound;
					foreach (var auxMatchResult in SerializableOrSnapshotPropMatcher.MultiMatchAtom(n.SerializableOrSnapshot, matchResult, ctxt))
					{
						matchResult = auxMatchResult;
						yield return matchResult;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Writes (RSIsolationLevelAttribute _: ((@`_.SerializableOrSnapshot` :…))), with
				// the property matcher filling the gap.
				builder.Append("(");
				builder.Append("RSIsolationLevelAttribute _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SerializableOrSnapshot` :");
				SerializableOrSnapshotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}

/*
 * Adds the SetStatisticsRemoval issue comment to a SET STATISTICS statement only when all of its
 * checks pass. It must sit inline, outside dynamic SQL or inside a fixed execute string. Every
 * listed option must be IO, TIME, PROFILE or XML, and the argument must read as "OFF". Commenting
 * it out must not leave an enclosing WHILE with no work. That last check recurses through
 * BodyStillDoesWork, DoesWork and HeldStatements, treating the SET itself as already gone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

using static Miberia.Snow.Common.Decorations;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class TSqlSetStatisticsOffPreprocess : BaseSearchAstDelegate<TSqlSetStatisticsStatement, TSqlPreProcessContext>
	{
		private const string StatisticsKeyword = "STATISTICS";
		private const string IoOption = "IO";
		private const string TimeOption = "TIME";
		private const string ProfileOption = "PROFILE";
		private const string XmlOption = "XML";
		/// <summary>
		/// Case-insensitive, so "io" and "IO" both match.
		/// </summary>
		private static readonly ImmutableHashSet<string> StatisticsOptions = ImmutableHashSet.Create(
			StringComparer.OrdinalIgnoreCase, IoOption, TimeOption, ProfileOption, XmlOption);

		protected override void Visit(TSqlSetStatisticsStatement node, TSqlPreProcessContext ctx)
		{
			// The checks short-circuit in this order; the argument comparison is ordinal, so it
			// matches only the exact text "OFF" returned by TryGetReadableArgumentName.
			if (!IsInlinedSite(ctx)
				|| !TryReadEquivalentOffOptions(node, out var options)
				|| !TSqlSimpleSetStatementUtils.TryGetReadableArgumentName(node.Argument, out var argument)
				|| !argument.Equals("OFF", StringComparison.Ordinal)
				|| CommentingOutStopsLoop(node, ctx))
			{
				return;
			}

			// With options IO and TIME, the text passed is "STATISTICS IO, TIME" followed by the
			// argument "OFF".
			node.SetIssueCodeForComment(ctx.ItemInstance,
				IssueName.SetStatisticsRemoval,
				StatisticsKeyword + " " + options,
				argument);
		}

		// One or more of IO/TIME/PROFILE/XML, compared case-insensitively and reported in upper case
		private static bool TryReadEquivalentOffOptions(TSqlSetStatisticsStatement node, out string options)
		{
			// Left empty whenever the method returns false.
			options = string.Empty;
			var list = node.Value;
			if (list is null)
			{
				return false;
			}

			var names = new List<string>();
			foreach (var item in list)
			{
				// A null item or an unknown name rejects the whole statement; "io, time" is
				// reported as "IO, TIME".
				var name = item?.GetName(NameFormat.Original);
				if (name is null
					|| !StatisticsOptions.Contains(name))
				{
					return false;
				}
				names.Add(name.ToUpperInvariant());
			}

			// An empty option list is rejected.
			if (names.Count == 0)
			{
				return false;
			}
			options = string.Join(", ", names);
			return true;
		}

		// Outside dynamic SQL the statement is inline; inside it, only a fixed execute string qualifies
		private static bool IsInlinedSite(TSqlPreProcessContext ctx)
		{
			if (!ctx.DynamicSqlBlock.IsInside)
			{
				return true;
			}

			// Uses the nearest SqlExecute ancestor; with none, the null result fails the type test
			// and gives false.
			return ctx.GetParents().FirstOfType<SqlExecute>(ctx)?.ExecuteBody is TSqlExecuteStringBody;
		}

		// True when an enclosing WHILE would be left with a body that does no work
		private static bool CommentingOutStopsLoop(TSqlSetStatisticsStatement node, TSqlPreProcessContext ctx)
		{
			// Every enclosing WHILE is checked, not only the nearest; any one left without work
			// blocks the comment.
			foreach (var ancestor in ctx.GetParents())
			{
				if (ancestor is not SqlWhile whileStatement
					|| BodyStillDoesWork(whileStatement.Body.Statements, node, ctx.ItemInstance))
				{
					continue;
				}

				return true;
			}
			return false;
		}

		/// <summary>
		/// A statement does work if it is not the skipped SET, passes HasExecutableStatement, and
		/// holds no statements or holds at least one that does work. For example, BEGIN SET
		/// STATISTICS IO OFF END counts as doing no work.
		/// </summary>
		private static bool DoesWork(ISqlStatement statement, ICompound skipped, IDecorable instance)
		{
			if (IsSkipped(statement, skipped)
				|| !EmptyBranchGuard.HasExecutableStatement(new[] { statement }, instance))
			{
				return false;
			}

			var held = HeldStatements(statement);
			return held is null || BodyStillDoesWork(held, skipped, instance);
		}

		/// <summary>
		/// Empty statements are passed over, so a body made only of them and the skipped SET does
		/// no work.
		/// </summary>
		private static bool BodyStillDoesWork(IEnumerable<ISqlStatement> statements, ICompound skipped,
			IDecorable instance)
		{
			foreach(ISqlStatement statement in statements)
			{
				if (statement is not TSqlEmptyStat && DoesWork(statement, skipped, instance))
				{
					return true;
				}
			}
			return false;
		}

		// The statement is the skipped one itself or wraps it
		private static bool IsSkipped(ISqlStatement statement, ICompound skipped)
		{
			// Also matches a terminated wrapper whose inner statement is the skipped node.
			return ReferenceEquals(statement, skipped)
				|| (statement is ISqlStatementWithTermination wrapping
					&& ReferenceEquals(wrapping.GetStatement(), skipped));
		}

		// The statements of a compound body, or else the immediate statement children
		private static List<ISqlStatement> HeldStatements(ISqlStatement statement)
		{
			// For a compound, or a wrapper around one, its body statements are used; otherwise
			// only direct children that are statements.
			if (TryGetCompound(statement) is { } compound)
			{
				return new List<ISqlStatement>(compound.Statements);
			}

			var held = new List<ISqlStatement>();
			foreach (var child in statement.Children(false))
			{
				if (child is ISqlStatement sub)
				{
					held.Add(sub);
				}
			}
			// Null tells DoesWork the statement is a leaf, which counts as work on its own.
			return held.Count is 0 ? null : held;
		}

		// The compound a control statement's body lives in
		private static SqlCompoundStat TryGetCompound(ISqlStatement statement)
		{
			if (statement is SqlCompoundStat compound)
			{
				return compound;
			}
			// Unwraps a terminated statement one level only.
			return statement is ISqlStatementWithTermination wrapping
				&& wrapping.GetStatement() is SqlCompoundStat innerCompound
					? innerCompound
					: null;
		}
	}
}

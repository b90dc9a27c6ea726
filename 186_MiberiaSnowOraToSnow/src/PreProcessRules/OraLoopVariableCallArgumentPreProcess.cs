/*
 * Marks arguments of hoisted built-in package calls that read enclosing loop variables, when
 * migrating to Snow script. For each matching procedure call it walks the context's parents to
 * collect FOR loop iterators and cursor FOR loop records. A cursor record counts as a loop
 * variable only when its cursor is a local, unqualified, parameterless one and the loop body
 * passes a nested-cursor check; that verdict is cached as a decoration on the loop. If an argument
 * reads a record that fails the check, the whole call is marked unsupported. Each argument that
 * reads a supported loop variable is decorated.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Decorates built-in context package call arguments that read PL/SQL loop variables.
	/// These loop variables are snapshotted while the arguments are hoisted.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraLoopVariableCallArgumentPreProcess : BaseSearchAstDelegate<OraPlProcedureCall, OraPreprocessContext>
	{
		/// <summary>
		/// Used only to decide whether a call is a hoisting built-in package call.
		/// </summary>
		private readonly IOraBuiltInPackageUtils oraBuiltInPackageUtils;

		[ImportingConstructor]
		public OraLoopVariableCallArgumentPreProcess(IOraBuiltInPackageUtils oraBuiltInPackageUtils)
		{
			this.oraBuiltInPackageUtils = oraBuiltInPackageUtils;
		}

		protected override void EnterNodeLogic(OraPlProcedureCall node, OraPreprocessContext ctx)
		{
			if (ctx.ShouldMigrateToSnowScript &&
				node.ParameterList.Value?.Arguments is { } arguments &&
				OraBuiltInPackageCallArgumentHoistUtils.IsHoistingBuiltInPackageCall(node, ctx, oraBuiltInPackageUtils))
			{
				// Both sets are rebuilt for every qualifying call; only the hoistable verdict per
				// cursor loop is cached.
				var loopVariables = GetEnclosingLoopVariables(ctx, out var unsupportedCursorRecords);
				// The call is flagged once if any argument reads a record that cannot be hoisted,
				// yet arguments reading other loop variables are still decorated below.
				if (unsupportedCursorRecords.Count > 0 &&
					arguments.Any(argument => ReadsLoopVariable(argument, unsupportedCursorRecords)))
				{
					OraDecorations.SetUnsupportedCursorLoopRecordCall(node, ctx.ItemInstance);
				}

				if (loopVariables.Count > 0)
				{
					foreach (var argument in arguments.Where(argument => ReadsLoopVariable(argument, loopVariables)))
					{
						OraDecorations.SetLoopVariableCallArgument(argument, ctx.ItemInstance);
					}
				}
			}

			// Reached for every call, qualifying or not, so the base search continues.
			base.EnterNodeLogic(node, ctx);
		}

		private static HashSet<string> GetEnclosingLoopVariables(
			OraPreprocessContext ctx, out HashSet<string> unsupportedCursorRecords)
		{
			var loopVariables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			unsupportedCursorRecords = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach (var parent in ctx.GetParents())
			{
				if (parent is OraPlForLoopStatement variableLoop)
				{
					// Iterators are added unconditionally; only cursor records go through the
					// hoistable check.
					loopVariables.Add(NormalizeName(variableLoop.Iterator.IterandDecl.PlsIdentifier.GetName(NameFormat.Original)));
				}
				else if (parent is OraPlCursorForLoop cursorLoop)
				{
					var recordName = NormalizeName(cursorLoop.CursorName.GetName(NameFormat.Original));
					// The verdict is computed once per cursor loop and stored as a decoration, so
					// later calls inside the same loop reuse it.
					if (!OraDecorations.TryGetCursorLoopRecordHoistable(cursorLoop, ctx.ItemInstance, out var hoistable))
					{
						hoistable = IsLocalParameterlessCursorLoop(cursorLoop, ctx);
						OraDecorations.SetCursorLoopRecordHoistable(cursorLoop, ctx.ItemInstance, hoistable);
					}

					if (hoistable)
					{
						loopVariables.Add(recordName);
					}
					else
					{
						unsupportedCursorRecords.Add(recordName);
					}
				}
			}
			return loopVariables;
		}

		private static bool IsLocalParameterlessCursorLoop(OraPlCursorForLoop loop, OraPreprocessContext ctx)
		{
			if (!(loop.CursorOrSelect.HasValue1 &&
				loop.CursorOrSelect.Value1 is OraPlNameParameters { CursorName: { } cursorNameNode, ArgumentList: { HasValue: false } } &&
				!NameManipulationUtils.IsQualifiedName(cursorNameNode)))
			{
				// Only loops over an unqualified cursor name without call arguments are considered.
				return false;
			}
			var cursorName = NormalizeName(cursorNameNode.GetName(NameFormat.Original));

			// The parent list contains the loop itself; scopes listed up to and including it are
			// skipped, and if the loop never appears the method returns false.
			var encounteredLoop = false;
			foreach (var scope in ctx.GetParents())
			{
				if (!encounteredLoop)
				{
					encounteredLoop = ReferenceEquals(scope, loop);
					continue;
				}

				// The first scope that declares the cursor decides the result; later scopes with
				// the same name are not consulted.
				if (FindLocalCursorDefinition(scope, cursorName) is { } cursorDefinition)
				{
					// The cursor and every cursor definition before the loop must be parameterless,
					// and the loop body must keep the record as a loop variable.
					return cursorDefinition.CursorNameParameters.CursorParameters.HasValue == false &&
						!GetCursorDefinitionsConvertedBeforeLoop(scope, cursorDefinition, loop)
							.Any(converted => converted.CursorNameParameters.CursorParameters.HasValue) &&
						IsBodyKeepingRecordAsLoopVariable(loop);
				}

				if (scope is OraPlProcedureDeclareSectionBody)
				{
					// The search stops at the enclosing routine's declare section.
					return false;
				}
			}

			return false;
		}

		private static OraPlCursorDefinition? FindLocalCursorDefinition(ICompound scope, string cursorName)
		{
			// Only the item list of a block or a routine declare section is searched; any other
			// scope yields null and the walk moves on.
			SqlDeclarationItemList? declarations = scope switch
			{
				OraPlSqlBlock { DeclareSection: { HasValue: true, Value.Value.Value: SqlDeclarationItemList value } } => value,
				OraPlProcedureDeclareSectionBody { DeclareSection: { HasValue: true, Value: SqlDeclareStatement { Value.Value: SqlDeclarationItemList value } } } => value,
				_ => null
			};

			// Names are normalized before the case-insensitive match, so the first definition
			// whose name matches is returned.
			return declarations?.List
				.Select(item => item.Item)
				.OfType<OraPlCursorDefinition>()
				.FirstOrDefault(definition =>
					definition.CursorNameParameters?.CursorName is {} declarationName &&
					string.Equals(NormalizeName(declarationName.GetName(NameFormat.Original)), cursorName,
						StringComparison.OrdinalIgnoreCase));
		}

		private static bool IsBodyKeepingRecordAsLoopVariable(OraPlCursorForLoop loop)
		{
			// Any fetch, parameterized cursor definition, or nested cursor loop whose
			// CursorOrSelect holds its first alternative makes the record unhoistable; every other
			// node is allowed.
			return loop.DescendentCompounds(includeSelf: false).Where(node => !ReferenceEquals(node, loop)).All(node =>
				node switch
				{
					OraPlCursorDefinition { CursorNameParameters.CursorParameters.HasValue: false } => true,
					OraPlCursorDefinition => false,
					OraPlCursorForLoop { CursorOrSelect.HasValue1: false } => true,
					OraPlCursorForLoop => false,
					SqlFetchStatement => false,
					_ => true
				});
		}

		private static IEnumerable<OraPlCursorDefinition> GetCursorDefinitionsConvertedBeforeLoop(
			ICompound scope, OraPlCursorDefinition definition, OraPlCursorForLoop loop)
		{
			// Descendants are read in traversal order, cut at the loop and started at the
			// definition, so this yields the other cursor definitions between them; for example,
			// cursor c, cursor d(p), then the loop yields d.
			return scope.DescendentCompounds(includeSelf: false)
				.TakeWhile(node => !ReferenceEquals(node, loop))
				.SkipWhile(node => !ReferenceEquals(node, definition))
				.OfType<OraPlCursorDefinition>()
				.Where(converted => !ReferenceEquals(converted, definition));
		}

		private static bool ReadsLoopVariable(SqlArgumentBase argument, HashSet<string> loopVariables)
		{
			// Any identifier anywhere inside the argument counts, so nested expressions that read
			// the variable also match.
			return argument.Descendants(includeSelf: false)
				.OfType<SqlIdent>()
				.Any(identifier => loopVariables.Contains(NormalizeName(identifier.Text)));
		}
		/// <summary>
		/// Every declared and read name passes through this same normalization before it is
		/// compared.
		/// </summary>
		private static string NormalizeName(string name) =>
			NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(name);
	}
}

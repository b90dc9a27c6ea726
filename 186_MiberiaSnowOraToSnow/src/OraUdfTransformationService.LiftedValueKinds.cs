/*
 * Collects default-value expressions for PL/SQL local variables from a compound node's declare
 * section, and declares two private classification enums for lifted values. The iterator skips
 * locals named in the lifted-captured set and yields each remaining variable's explicit
 * initializer. Uninitialized locals named in the seed set are yielded with a NULL literal.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.Contracts;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.SnowFlake.Script.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.Json;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.OraToSnow
{
	public partial class OraUdfTransformationService
	{
		private enum LiftedNumberWidth
		{
			Neutral = 0,
			Sized = 1,
			Decfloat = 2,
		}

		private enum OraLiftedValueCategory
		{
			Unknown = 0,
			Numeric = 1,
			Character = 2,
			Null = 3,
		}

		/// <summary>
		/// Lazy iterator, so nothing is read until it is enumerated. It yields nothing when the
		/// node has no declare section.
		/// </summary>
		private static IEnumerable<(string variableName, SqlExpr defaultExpr)> CollectPlVariableDefaults(ICompound node, IReadOnlyCollection<string>? liftedCapturedLocals = null, IReadOnlyCollection<string>? uninitializedLocalsToSeed = null)
		{
			var declare = GetDeclareSection(node);
			if (declare == null)
				yield break;

			foreach (var variableDeclaration in declare.DescendentCompounds(includeSelf: false).OfType<OraPlVariableDeclaration>())
			{
				// Only the first name of each declaration is used.
				var variableName = variableDeclaration.VariablesNames.Names.First.GetName(NameFormat.NameOnly);
				// Names are normalized and compared case-insensitively here. The seed check below
				// passes no comparer.
				if (liftedCapturedLocals != null && liftedCapturedLocals.Contains(NormalizeVariableName(variableName), StringComparer.OrdinalIgnoreCase))
					continue;

				// An explicit initializer takes precedence, even when the name is also in the seed
				// set.
				if (variableDeclaration.AssignExpression.HasValue && variableDeclaration.AssignExpression.Value.Value is SqlExpr expr)
				{
					yield return (variableName, expr);
					continue;
				}

				// Uninitialized locals outside the seed set produce no entry at all.
				if (uninitializedLocalsToSeed != null && uninitializedLocalsToSeed.Contains(NormalizeVariableName(variableName)))
				{
					yield return (variableName, Sql.LiteralExpr(Sql.Literal(NullLiteralText, LiteralKind.Null)));
				}
			}
		}
	}
}

/*
 * Rewrites an Oracle PL/SQL FORALL statement into Snowflake Scripting statements: an assignment of
 * ARRAY_SIZE over the bounding collection to a variable named FORALL, followed by the DML
 * statement. The DML becomes either an INSERT ... SELECT over a generated index table or the
 * output of the injected TransformationVisitors. IsApplicable decides which FORALL nodes qualify,
 * EnterNode records the collection and index in the context's ForAllPattern and decides whether
 * inner statements are visited, and NewNodes builds the replacement from that pattern. With SAVE
 * EXCEPTIONS and a resolvable DML target table, error-logging statements from the injected builder
 * are appended.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using static Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter;
using static Miberia.Ora.Sql.Ast.OraEmit;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<
	Miberia.Ora.Sql.Ast.OraStat,
	Miberia.Ora.Sql.Ast.OraStat,
	Miberia.Snow.OraToSnow.OraToSnowContext>;
using static Miberia.Snow.Common.Decorations;
using ScaiState = Zenletia.Common.Tools.ReplaceState;

namespace Miberia.Snow.OraToSnow;



/// <summary>
/// Exported under the "Ora-&gt;Snow" contract; the visitors and the error-logging builder are
/// imported with AllowDefault and may be null, so every use of them is guarded, while the select
/// builder is required.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class OraToSSForAllReplacer(
	[Import(AllowDefault = true)] TransformationVisitors transformationVisitors,
	[Import(AllowDefault = true)] IForAllErrorLoggingBuilder errorLoggingBuilder,
	IForAllSelectBuilder forAllSelectBuilder) : MultiReplaceAstDelegate<OraStat, OraStat, OraToSnowContext>
{
	#region Fields

	readonly TransformationVisitors TransformationVisitors = transformationVisitors;
	readonly IForAllErrorLoggingBuilder ErrorLoggingBuilder = errorLoggingBuilder;
	readonly IForAllSelectBuilder ForAllSelectBuilder = forAllSelectBuilder;

	private static OraEmit Ora => OraEmit.Instance;

	#endregion
	#region Properties

	public override PriorityLevel SCPriority => PriorityLevel.MiddlePriority;

	#endregion
	#region EventHandlers

	/// <summary>
	/// Qualifies a FORALL only when the output is Snowflake Scripting: a function or procedure
	/// target, or an anonymous block that is to be migrated.
	/// </summary>
	protected override bool IsApplicable(OraStat node, OraToSnowContext context)
	{
		bool isUdfFunctionExpr = context.ProceduralContext.To(
			ProceduralScope.ProceduralObjectKind.Function,
			TargetLanguages.SnowScript);
		bool isUdfProcedureExpr = context.ProceduralContext.To(
			ProceduralScope.ProceduralObjectKind.Procedure,
			TargetLanguages.SnowScript);

		bool isAnonymousBlockForMarkerFreeScript = context.IsAnonymousBlock() && context.ShouldMigrateToSnowScript;

		if (!(isAnonymousBlockForMarkerFreeScript || isUdfFunctionExpr || isUdfProcedureExpr))
		{
			return false;
		}

		// A FORALL whose parent is a labeled statement is left to other handling.
		if (node.Stat is not OraPlForAllStatement forAll || context.Parent is OraLabeledStat)
		{
			return false;
		}

		// The property pattern fails when ForAllPattern is null, so a missing pattern falls
		// through to the marker-free check.
		if (context.ForAllPattern is { ForAllTransformation: ForAllTransformation.Default })
		{
			return true;
		}

		// Bounds are read from the context's original node when it is a FORALL, so earlier
		// rewrites of this node do not change how its bounds are judged.
		var BoundsForAll = GetBoundsForAll(forAll, context);

		if (isAnonymousBlockForMarkerFreeScript &&
			TryGetMarkerFreeCandidateCollection(BoundsForAll, out var candidateCollection))
		{
			// Only a collection registered as a marker-free object-array BULK COLLECT target
			// qualifies here; a null target registry yields false.
			return context.BulkCollectIntoTargets?.IsMarkerFreeObjectArrayTarget(candidateCollection) == true;
		}

		return false;
	}

	protected override void EnterNode(OraStat node, OraToSnowContext ctx)
	{
		var forAll = (OraPlForAllStatement)node.Stat;
		var BoundsForAll = GetBoundsForAll(forAll, ctx);

		// Must run before the check below, which compares against the collection name this call
		// stores in ForAllPattern.
		SetForAllPatternInfo(BoundsForAll, ctx);

		// Inner statements are only visited when the FORALL becomes a marker-free INSERT ... SELECT
		var isAnonymousBlockForMarkerFreeScript = ctx.IsAnonymousBlock();

		// All four must hold: an anonymous block, bounds of the form 1 .. X.COUNT, X equal to the
		// stored collection name ignoring case, and X a marker-free array target.
		if (!(isAnonymousBlockForMarkerFreeScript &&
			TryGetSupportedMarkerFreeCollection(BoundsForAll, out var markerFreeCollection) &&
			markerFreeCollection.Equals(ctx.ForAllPattern?.CollectionName, StringComparison.OrdinalIgnoreCase) &&
			ctx.BulkCollectIntoTargets?.IsMarkerFreeObjectArrayTarget(ctx.ForAllPattern?.CollectionName ?? string.Empty) == true))
		{
			ctx.Visitor.SkipChildren(false);
		}

		base.EnterNode(node, ctx);
	}

	/// <summary>
	/// For FORALL i IN 1 .. v_rows.COUNT INSERT ..., this yields two statements: FORALL assigned
	/// ARRAY_SIZE over a host-parameter reference to v_rows, then the rewritten INSERT, plus any
	/// error-logging statements.
	/// </summary>
	protected override OraStat[] NewNodes(OraStat node, OraToSnowContext ctx)
	{
		var forAll = (OraPlForAllStatement)node.Stat;

		var BoundsForAll = GetBoundsForAll(forAll, ctx);

		if (ctx.IsAnonymousBlock() && TryGetMarkerFreeCandidateCollection(BoundsForAll, out var candidateCollection))
		{
			var isMarkerFreeArrayTarget = ctx.BulkCollectIntoTargets?.IsMarkerFreeObjectArrayTarget(candidateCollection) == true;
			var supportsMarkerFreeBounds = TryGetSupportedMarkerFreeCollection(BoundsForAll, out _);

			// A marker-free array target with bounds other than 1 .. COUNT cannot be rewritten;
			// the FORALL gets an EWI, is commented out and returned alone.
			if (isMarkerFreeArrayTarget && !supportsMarkerFreeBounds)
			{
				EwiProcessor.AddEwiDecoration(
					node,
					ctx,
					IssueName.TypeOrFunctionNotSupported,
					args: "FORALL BOUNDS OTHER THAN 1 .. COLLECTION.COUNT");

				CommentOut(ctx.ItemInstance, node);
				node.SetHasCommentOutMarker(ctx.ItemInstance);

				return [node];
			}
		}

		// The original DML is the fallback when neither rewrite applies.
		IAst insert = forAll.DmlStatement;

		// Try without FOR/END FOR
		if (TryBuildMarkerFreeInsertSelect(forAll, BoundsForAll, ctx, out var markerFreeInsert))
		{
			insert = markerFreeInsert;
		}
		else
		{
			TransformationVisitors?.TransformForAll(ref insert, ctx, EwiProcessor, LocationService, ctx.ForAllPattern);
		}


		// Holds the DML target table name only under SAVE EXCEPTIONS; null means no SAVE clause or
		// an unresolvable target.
		var unsupportedSavedTarget = forAll.Save.HasValue ? GetSupportedTarget(forAll.DmlStatement) : null;

		//*Manage Save Exceptions.
		if (forAll.Save.HasValue && unsupportedSavedTarget is null && insert is SqlStat insertStatement)
		{
			EwiProcessor.AddEwiDecoration(insertStatement, ctx, IssueName.DmlTargetTableNotSupported);
		}

		//*Manage returning in a Forall.
		if (BoundsForAll.DmlStatement.HasReturningClause() && insert is SqlStat { } cpyNode)
		{
			EwiProcessor.AddEwiDecoration(cpyNode, ctx, IssueName.TypeOrFunctionNotSupported, args: "RETURNING CLAUSE IN FORALL");
		}


		// Resolves the collection whose size drives ARRAY_SIZE, for example v_rows from
		// v_rows.COUNT.
		var arrayName = GetArraySize(BoundsForAll);

		#region Create FOR Control Loop

		var forVar = Ora.PlExpressionTarget(Sql.SingleNameExpr("FORALL"));

		var args = Sequence.Create<SqlArgumentBase, SqlComma>(Sql.Argument(Sql.HostParameterName(arrayName)));

		// When the upper bound is a call F(v.COUNT), the argument is wrapped as F(...) inside
		// ARRAY_SIZE; otherwise ARRAY_SIZE takes the argument directly.
		var functionExpression = IsFunctionExpression(BoundsForAll) ?
			EmitFunctionExpression(args, BoundsForAll) :
			Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_SIZE"), Sql.ArgumentList(args));

		var controlLoopSet = Ora.PlAssignmentStatement(forVar, functionExpression);

		// Order matters: the assignment is element 0 and the DML element 1, which the SAVE
		// EXCEPTIONS branch decorates by index.
		var finalTransformationNodes = new List<OraStat>()
		{
			Ora.Stat(controlLoopSet, semicolon: true),
			Ora.Stat((SqlStat)insert, semicolon: true),
		};
		#endregion

		if (unsupportedSavedTarget is not null && ErrorLoggingBuilder is not null)
		{
			// Get parents
			var bulkExceptionsHandler = FindBulkExceptionsHandler(ctx.GetParents().FirstOfType<OraPlBody>(ctx));

			EwiProcessor.AddEwiDecoration(finalTransformationNodes[1], ctx, IssueName.ForAllSaveExceptionsErrorLogging, args: unsupportedSavedTarget);
			// Each generated handler statement is transformed with the error-logging flags set,
			// and each generated loop is flagged as converted to FOREACH; ToList runs the builder
			// once.
			var exceptionHandlers = ErrorLoggingBuilder.Build(
				unsupportedSavedTarget,
				ctx.ForAllPattern.CollectionName,
				bulkExceptionsHandler,
				ctx.ForAllPattern,
				forAll.DmlStatement as ISqlDml,
				ctx.ItemInstance,
				statement => TransformErrorLoggingHandlerStatement(statement, ctx, ctx.ForAllPattern),
				loop => EwiProcessor.AddEwiDecoration(loop, ctx, IssueName.LoopConvertedToForeach)).ToList();

			if (bulkExceptionsHandler is not null)
			{
				var sqlExceptionHandlerSection = ctx.GetParents().FirstOfType<OraPlBody>(ctx)?.ExceptionHandlerClause.Value;

				// The handler section is marked only when it holds exactly one handler.
				if (sqlExceptionHandlerSection is not null &&
					sqlExceptionHandlerSection.ExceptionHandlers.Count == 1)
				{
					OraDecorations.MarkForAllErrorLoggingHandler(sqlExceptionHandlerSection, ctx.ItemInstance);
				}
			}

			foreach (var statement in exceptionHandlers)
			{
				// Builder output is normalised to OraStat: Snowflake statements are unwrapped and
				// rewrapped, other statements are wrapped with a semicolon.
				finalTransformationNodes.Add(statement switch
				{
					OraStat oraStat => oraStat,
					SfStat sfStat => Ora.Stat(sfStat.Stat, semicolon: true),
					_ => Ora.Stat(statement, semicolon: true)
				});
			}
		}
		
		var result = finalTransformationNodes.ToArray();

		// The original node, not the rewritten one, is recorded as migrated for assessment.
		ctx.OriginalNode.MarkTransformation(ctx, AssessmentStatus.Migrated, false, true, null);

		return result;
	}

	/// <summary>
	/// Falls back to the given FORALL when the original node is not a FORALL statement.
	/// </summary>
	private static OraPlForAllStatement GetBoundsForAll(OraPlForAllStatement forAll, OraToSnowContext context)
	{
		return (context.OriginalNode as OraStat)?.Stat as OraPlForAllStatement ?? forAll;
	}

	/// <summary>
	/// On success the result is INSERT INTO target [columns] SELECT &lt;original select columns&gt;
	/// FROM (&lt;index generator&gt;); the new select keeps only the columns, and its only clause
	/// is that FROM. On failure insert stays the original DML.
	/// </summary>
	private bool TryBuildMarkerFreeInsertSelect(OraPlForAllStatement forAll, OraPlForAllStatement boundsForAll, OraToSnowContext context, out IAst insert)
	{
		insert = forAll.DmlStatement;

		// Requires an anonymous block, no SAVE EXCEPTIONS, a stored collection name matching the 1
		// .. X.COUNT collection ignoring case, a marker-free array target, and an INSERT whose
		// body is a subquery.
		bool canTransform = context.IsAnonymousBlock() &&
					  !forAll.Save.HasValue &&
					  !string.IsNullOrEmpty(context.ForAllPattern?.CollectionName) &&
					  TryGetSupportedMarkerFreeCollection(boundsForAll, out var collectionName) &&
					  collectionName.Equals(context.ForAllPattern.CollectionName, StringComparison.OrdinalIgnoreCase) &&
					  context.BulkCollectIntoTargets?.IsMarkerFreeObjectArrayTarget(context.ForAllPattern.CollectionName) == true &&
					  forAll.DmlStatement is SqlInsertStatement
					  {
						  Body: SqlInsertIntoBody
						  {
							  InsertBody: { HasValue: true, Value: SqlInsertValuesSubQuery }
						  }
					  };

		if (!canTransform)
		{
			return false;
		}

		var insertStatement = (SqlInsertStatement)forAll.DmlStatement;
		var insertIntoBody = (SqlInsertIntoBody)insertStatement.Body;
		var insertValuesSubQuery = (SqlInsertValuesSubQuery)insertIntoBody.InsertBody.Value;


		// Oracle inserts with a table alias or an error-logging clause are not rewritten.
		if (insertIntoBody is OraInsertIntoBody oraInsertIntoBody &&
			(oraInsertIntoBody.Alias.HasValue || oraInsertIntoBody.ErrorLogging.HasValue))
		{
			return false;
		}

		var selectExpression = OraRowIdTransformationUtils.FindSelect(insertValuesSubQuery.QueryExpression);

		// No select found inside the subquery means nothing to re-source from the generator.
		if (selectExpression is null)
		{
			return false;
		}
		var queryIndexGenerator = ForAllSelectBuilder.GetTableIndexGenerator(context);

		// The index generator is read as a derived table: FROM(SELECT seq4() i FROM TABLE(GENERATOR(...))).
		var tableIndexSource = Sql.DerivedTableFactor(Sql.SubQuery(queryIndexGenerator, lpar: true, rpar: true));
		var fromClause = Sql.FromClause(from: true, Sequence.Create<SqlFromElement, SqlComma>(tableIndexSource));
		var selectQuery = Sql.Select(Sql.SelectBody(columns: selectExpression.SelectBody.Columns, selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(fromClause)));

		var newInsertValuesSubQuery = Sql.InsertValuesSubQuery(Sql.NestedQuery(selectQuery), columnList: (SqlInsertColumnList)insertValuesSubQuery.ColumnList);
		var newInsertIntoBody = Sql.InsertIntoBody(insertIntoBody.InsertionTarget, insertIntoBody.Into.HasValue, newInsertValuesSubQuery);

		insert = insertStatement.Copy(body: newInsertIntoBody, trackerTokenSource: context);

		return true;
	}

	/// <summary>
	/// Returns false when the size source is not a name, for example a semi-structured access or an
	/// unresolved bound.
	/// </summary>
	private bool TryGetMarkerFreeCandidateCollection(OraPlForAllStatement forAll, out string collectionName)
	{
		var arraySizeSource = GetArraySize(forAll);
		collectionName = (arraySizeSource as ISqlName)?.GetName(NameFormat.FormattedWithDot) ?? string.Empty;

		return !string.IsNullOrEmpty(collectionName);
	}

	/// <summary>
	/// Accepts only 1 .. X.COUNT: 1 .. v_rows.COUNT gives v_rows, while 2 .. v_rows.COUNT, 1 ..
	/// v_rows.LAST or 01 .. v_rows.COUNT return false, since the trimmed literal text must be
	/// exactly 1.
	/// </summary>
	private static bool TryGetSupportedMarkerFreeCollection(OraPlForAllStatement forAll, out string collectionName)
	{
		collectionName = string.Empty;

		if (forAll.BoundsClause is not OraPlBoundsClauseLowerUpper boundsClause ||
			boundsClause.LowerBound is not SqlLiteralExpr lowerBoundLiteral ||
			boundsClause.UpperBound is not SqlMemberAccessExpr { Owner: ISqlName collectionNameSource, Member: { } member } ||
			lowerBoundLiteral.Literal.Kind is not (LiteralKind.Number or LiteralKind.PLSQLIntegerLiteral or LiteralKind.PLSQLRealLiteral) ||
			!string.Equals(lowerBoundLiteral.Literal.Text?.Trim(), "1", StringComparison.Ordinal) ||
			!string.Equals(member.GetName(NameFormat.FormattedWithDot), "COUNT", StringComparison.OrdinalIgnoreCase))
		{
			return false;
		}

		collectionName = collectionNameSource.GetName(NameFormat.FormattedWithDot);
		return !string.IsNullOrEmpty(collectionName);
	}

	/// <summary>
	/// An insert contributes its body and an update or merge the whole statement to the target-name
	/// lookup; any other DML kind yields null.
	/// </summary>
	private static string GetSupportedTarget(ISqlStatement statement)
	{
		if (statement is not ISqlDml sqlDml)
		{
			return null;
		}

		ICompound dmlBody = sqlDml switch
		{
			SqlInsertStatement insertStatement => insertStatement.Body,
			SqlUpdateStatement updateStatement => updateStatement,
			SqlMergeStatement mergeStatement => mergeStatement,
			_ => null,
		};

		return dmlBody is not null ? OraLoggingErrorsHelper.GetDmlTargetTableName(dmlBody) : null;
	}

	/// <summary>
	/// For lower/upper bounds the first call argument wins, then the left operand of a binary
	/// operation (v.COUNT - 1 gives v.COUNT), then the bound itself; INDICES OF prefers a named
	/// BETWEEN upper bound over the collection.
	/// </summary>
	private SqlExpr GetArraySize(OraPlForAllStatement node)
	{
		var arraySizeSource = node.BoundsClause switch
		{
			OraPlBoundsClauseIndices { BetweenNode.Value.UpperBound: ISqlName boundsClause } => boundsClause,
			OraPlBoundsClauseIndices boundsClause => boundsClause.Collection,
			OraPlBoundsClauseLowerUpper boundsClause =>
				(boundsClause.UpperBound is SqlFunctionExpr functionExpr
					? FunctionArgumentUtils.GetExpression(functionExpr.ArgumentList.Arguments.First)
					: null) as ISqlName
				?? (boundsClause.UpperBound as SqlBinaryOperation)?.Left as ISqlName
				?? boundsClause.UpperBound as ISqlName,
			_ => null
		};

		return GetArraySize(arraySizeSource);
	}

	/// <summary>
	/// Strips one member access: v_rows.COUNT becomes v_rows, while rec.items.COUNT becomes
	/// rec.items, emitted as a semi-structured access.
	/// </summary>
	private SqlExpr GetArraySize(ISqlName node)
	{
		var arraySize = node switch
		{
			SqlMemberAccessExpr sqlMember => sqlMember.Owner,
			_ => Sql.SingleNameExpr(node?.GetName(NameFormat.FormattedWithDot))
		};

		return arraySize is not SqlMemberAccessExpr sqlMemberAccess ? arraySize :
			Sf.SemiStructuredAccessExpression(sqlMemberAccess.Owner, sqlMemberAccess.Member);
	}

	private bool IsFunctionExpression(OraPlForAllStatement node)
		=> node.BoundsClause is OraPlBoundsClauseLowerUpper { UpperBound: SqlFunctionExpr };

	/// <summary>
	/// Each argument is wrapped in a call carrying the original upper-bound function's name before
	/// being passed to ARRAY_SIZE.
	/// </summary>
	private SqlFunctionExpr EmitFunctionExpression(Sequence<SqlArgumentBase, SqlComma> arguments, OraPlForAllStatement node)
	{
		var boundsClause = (OraPlBoundsClauseLowerUpper)node.BoundsClause;
		var functionExpr = (SqlFunctionExpr)boundsClause.UpperBound;

		var finalArguments = arguments?.Select(argument =>
			Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(functionExpr.GetFunctionName())), Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(argument)))))
			.Cast<SqlArgumentBase>().ToList();

		return Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_SIZE"), Sql.ArgumentList(finalArguments));
	}

	/// <summary>
	/// Resets the transformation kind to Default on every call but appends to ForAllLimits rather
	/// than clearing it.
	/// </summary>
	private void SetForAllPatternInfo(OraPlForAllStatement node, OraToSnowContext ctx)
	{
		ctx.ForAllPattern ??= new();
		ctx.ForAllPattern.ForAllTransformation = ForAllTransformation.Default;
		ctx.ForAllPattern.IndexName = node.Index.GetName(NameFormat.FormattedWithDot);
		ctx.ForAllPattern.HasSaveExceptions = node.Save.HasValue;

		if (node.BoundsClause is OraPlBoundsClauseIndices indices)
		{
			ctx.ForAllPattern.CollectionName = indices.Collection.GetName(NameFormat.FormattedWithDot);
			ctx.ForAllPattern.ForAllLimits.Add(GetForAllLimit(indices));
			return;
		}

		// Both bounds as member accesses, e.g. v.FIRST .. v.LAST, take the collection from the
		// lower owner and the limit from the upper owner.
		if (node.BoundsClause is OraPlBoundsClauseLowerUpper lowerUpperBounds &&
			TryGetOwnerName(lowerUpperBounds.LowerBound, out var lowerBoundCollectionName) &&
			TryGetOwnerName(lowerUpperBounds.UpperBound, out var lowerBoundLimit))
		{
			ctx.ForAllPattern.CollectionName = lowerBoundCollectionName;
			ctx.ForAllPattern.ForAllLimits.Add(lowerBoundLimit);
			return;
		}

		// An upper-only member access such as 1 .. v.COUNT uses v as both the collection and the
		// limit.
		if (node.BoundsClause is OraPlBoundsClauseLowerUpper upperOnlyBounds &&
			TryGetOwnerName(upperOnlyBounds.UpperBound, out var collectionName))
		{
			ctx.ForAllPattern.CollectionName = collectionName;
			ctx.ForAllPattern.ForAllLimits.Add(collectionName);
		}
	}

	/// <summary>
	/// INDICES OF v BETWEEN ... AND w.LAST gives w; otherwise the indexed collection's name.
	/// </summary>
	private string GetForAllLimit(OraPlBoundsClauseIndices bounds)
	{
		if (bounds.BetweenNode.Value?.UpperBound is SqlMemberAccessExpr { Owner: ISqlName upperBoundsCollection })
		{
			return upperBoundsCollection.GetName(NameFormat.FormattedWithDot);
		}

		return bounds.Collection.GetName(NameFormat.FormattedWithDot);
	}

	/// <summary>
	/// Succeeds only for a member access with a named owner; name is empty on failure.
	/// </summary>
	private bool TryGetOwnerName(SqlExpr expr, out string name)
	{
		if (expr is SqlMemberAccessExpr { Owner: ISqlName ownerName })
		{
			name = ownerName.GetName(NameFormat.FormattedWithDot);
			return true;
		}

		name = string.Empty;
		return false;
	}

	/// <summary>
	/// A null body or a missing handler section yields null.
	/// </summary>
	private static SqlExceptionHandler FindBulkExceptionsHandler(OraPlBody body)
	{
		var handlerSection = body?.ExceptionHandlerClause.Value;

		return handlerSection?.ExceptionHandlers.FirstOrDefault(
			handler => handler
				.Descendants(false)
				.OfType<OraPlSqlBulkExceptions>()
				.Any());
	}

	/// <summary>
	/// The flags are saved and restored in finally so they apply only to this statement's
	/// transformation, even if it throws; with no visitors the statement is returned unchanged.
	/// </summary>
	private ISqlStatement TransformErrorLoggingHandlerStatement(ISqlStatement statement, OraToSnowContext ctx, ForAllPattern pattern)
	{
		IAst statementAst = statement;
		var previousInForAllErrorLoggingHandler = ctx.InForAllErrorLoggingHandler;
		var previousForAllErrorLoggingCollectionName = ctx.ForAllErrorLoggingCollectionName;

		try
		{
			ctx.InForAllErrorLoggingHandler = true;
			ctx.ForAllErrorLoggingCollectionName = pattern?.CollectionName;
			TransformationVisitors?.TransformForAll(
				ref statementAst,
				ctx,
				EwiProcessor,
				LocationService,
				pattern);
		}
		finally
		{
			ctx.InForAllErrorLoggingHandler = previousInForAllErrorLoggingHandler;
			ctx.ForAllErrorLoggingCollectionName = previousForAllErrorLoggingCollectionName;
		}

		return (ISqlStatement)statementAst;
	}

	#endregion
}

/*
 * Converts an Oracle function into a Snowflake SQL function whose body is a single SELECT. It
 * tries several recognised source shapes in a fixed order: a count-existence test, a NO_DATA_FOUND
 * lookup, a WHEN OTHERS count, a cursor loop reading its first rows, and finally the function's
 * own SELECT or its folded statements. Each path copies the original query and transforms it to
 * Snowflake, folds it into one SELECT, copies decorations onto that SELECT and passes it to
 * FinishSqlFunction. The static helpers build the COALESCE fold and the constant that stands in
 * when no row is found.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.DataTypes;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.OraToSnow
{
	public partial class OraUdfTransformationService
	{
		/// <summary>
		/// The shapes are matched against ctx.OriginalNode, while node is what FinishSqlFunction
		/// receives. The first shape that matches decides the path. The count-existence and cursor
		/// paths return null if emitting fails, so no later shape is tried for them.
		/// </summary>
		private SqlCreateFunction TransformNodeToSqlFunction(ICompound node, SqlName functionName, SqlReturnsType returnsType, SqlParameterList parameterList, SfCommentClause commentClause, OraToSnowContext ctx)
		{
			ICompound countNode = ctx.OriginalNode as ICompound;
			SqlSelect countSelect = null;
			SqlLiteralExpr literal = null;
			SqlLiteralExpr elseLiteral;
			if (countNode != null && TryMatchCountExistenceFunction(countNode, out countSelect, out literal, out elseLiteral))
			{
				// The query is transformed on a copy through the ref parameter, which leaves
				// countSelect unchanged. The original still goes along as the last argument.
				IAst countCopy = countSelect.Copy(null, null, null, null, ctx);
				OraToSnowTransformationUtils.ApplyTransformToSnow(ref countCopy, ctx, this.ewiProcessor, ctx.LocationService, countSelect);
				SqlSelect existenceSelect;
				if (countCopy is SqlSelect transformedCount && TryBuildCountExistenceSelect(transformedCount, literal, elseLiteral, ctx, out existenceSelect))
				{
					return FinishSqlFunction(node, functionName, returnsType, parameterList, commentClause, existenceSelect, ctx, null);
				}
				// The count-existence shape matched but could not be rebuilt as an existence
				// SELECT, so the function gives up instead of trying the other shapes.
				return null;
			}
			ICompound lookupNode = ctx.OriginalNode as ICompound;
			SqlExpr handlerConstant = null;
			if (lookupNode != null && TryMatchNoDataFoundLookupShape(lookupNode, out var lookupSelect, out handlerConstant))
			{
				IAst lookupCopy = lookupSelect.Copy(null, null, null, null, ctx);
				OraToSnowTransformationUtils.ApplyTransformToSnow(ref lookupCopy, ctx, this.ewiProcessor, ctx.LocationService, lookupSelect);
				if (lookupCopy is SqlSelect transformedLookup)
				{
					// A decoration on the original node says whether the queried column must be
					// wrapped in MAX, so that zero rows yield NULL.
					bool requiresAggregate = Decorations.GetDecorationLiftedFunctionQueryRequiresAggregateFunction(lookupNode, ctx.ItemInstance);
					SqlSelect foldedLookup = OraUdfTransformationService.EmitNoDataFoundLookupFold(transformedLookup, OraUdfTransformationService.BuildNoDataFoundSubstitute(node, returnsType, handlerConstant, ctx), requiresAggregate, ctx);
                    // Decorations are copied from the untransformed lookup body onto the folded
                    // body.
                    ctx.CurrentItem.SourceBuilder.CopyDecorations(foldedLookup.SelectBody, lookupSelect.SelectBody, false);
					return FinishSqlFunction(node, functionName, returnsType, parameterList, commentClause, foldedLookup, ctx);
				}
			}
			ICompound whenOthersNode = ctx.OriginalNode as ICompound;
			// Every condition must hold. A missing lift decision counts as false through
			// GetValueOrDefault. The count must also be a scalar SELECT INTO, whose target name is
			// passed to the fold.
			if (whenOthersNode != null && OraDecorations.GetWhenOthersCountLiftDecision(whenOthersNode, ctx.ItemInstance).GetValueOrDefault() && TryMatchWhenOthersCountShape(whenOthersNode, out var whenOthersCount, out var whenOthersConstant, out var transitionTypes) && OraUdfTransformationService.IsScalarSelectInto(whenOthersCount, out var localName))
			{
				if (!this.TryGetTransformedCountQuery(node, whenOthersCount, ctx, out var transformedWhenOthersCount))
				{
					return null;
				}
				// EmitWhenOthersCountFold runs first. CastCountToDecfloatReturn then wraps its
				// result.
				SqlSelect foldedCount = OraUdfTransformationService.CastCountToDecfloatReturn(OraUdfTransformationService.EmitWhenOthersCountFold(transformedWhenOthersCount, localName, transitionTypes, OraUdfTransformationService.BuildNoDataFoundSubstitute(node, returnsType, whenOthersConstant, ctx)), whenOthersNode);
				((ReplaceContext)ctx).CurrentItem.SourceBuilder.CopyDecorations((ICompound)foldedCount.SelectBody, (ICompound)transformedWhenOthersCount.SelectBody, false);
				return FinishSqlFunction(node, functionName, returnsType, parameterList, commentClause, foldedCount, ctx);
			}
			ICompound cursorNode = ctx.OriginalNode as ICompound;
			if (cursorNode != null && OraDecorations.GetLiftedCursorLoopFirstRows(cursorNode, ctx.ItemInstance) is OraCursorLoopFirstRowsLift firstRowsLift && OraCursorLoopFirstRowsLifter.TryReadShape(cursorNode, firstRowsLift, out var shape))
			{
				IAst cursorCopy = shape.CursorQuery.Copy((SqlSelectBody)null, null, null, null, ctx);
				// The cursor's scope is open only while its query is transformed, and it is closed
				// before emitting.
				ctx.TryOpenScope(shape.Cursor);
				OraToSnowTransformationUtils.ApplyTransformToSnow(ref cursorCopy, ctx, this.ewiProcessor, ctx.LocationService, shape.CursorQuery);
				ctx.TryCloseScope(shape.Cursor);
				SqlSelect firstRowsSelect;
				if (cursorCopy is SqlSelect transformedCursorQuery && OraCursorLoopFirstRowsLifter.TryEmit(shape, transformedCursorQuery, out firstRowsSelect))
				{
					// Repeated markers are removed from the transformed query before its
					// decorations are copied onto the emitted SELECT.
					RemoveRepeatedMarkers(transformedCursorQuery, ctx.ItemInstance);
                    ctx.CurrentItem.SourceBuilder.CopyDecorations(firstRowsSelect.SelectBody, transformedCursorQuery.SelectBody, false);
					return FinishSqlFunction(node, functionName, returnsType, parameterList, commentClause, firstRowsSelect, ctx);
				}
				return null;
			}
			OraPlBody functionBody = GetFunctionBody(node);
			// Inside a package owner lookup function, a routine body that is not a PL body goes to
			// TransformNodeToSsFunction. The language is SQL when migrating to Snowflake
			// Scripting, otherwise JavaScript.
			if (ctx.IsInsidePackageOwnerLookupFunction)
			{
				SqlRoutineBody routineBody = GetRoutineBody(node);
				if (routineBody != null && !(routineBody is OraPlRoutineBody))
				{
					return TransformNodeToSsFunction(node, functionName, returnsType, parameterList, commentClause, ctx, ctx.ShouldMigrateToSnowScript ? Miberia.SnowFlake.Sql.Ast.LanguageName.SQL : Miberia.SnowFlake.Sql.Ast.LanguageName.Javascript);
				}
			}
			// bodySelect is set only when the first statement of the transformed body is a SELECT.
			SqlSelect bodySelect = (functionBody != null) ? ExtractSqlStat(functionBody.Stats.First) as SqlSelect : null;
			SqlRoutineBody harvestedRoutineBody = null;
			OraPlBody originalBody = null;
			bool bodyIsWhollyTheQuery = false;
			ICompound originalNode = ctx.OriginalNode as ICompound;
			if (originalNode != null)
			{
				originalBody = GetFunctionBody(originalNode);
				bodyIsWhollyTheQuery = OraUdfTransformationService.BodyIsWhollyTheQuery(originalNode, originalBody);
			}
			// Fallback: if the transformed body does not start with a SELECT, the original body's
			// first SELECT is used, but only when it has an INTO clause. Its routine body is kept
			// for EWI harvesting further down.
			if (bodySelect == null && originalBody != null)
			{
				SqlSelect originalSelect = ExtractSqlStat(originalBody.Stats.First) as SqlSelect;
				if (originalSelect != null && originalSelect.SelectBody.IntoClause != null)
				{
					harvestedRoutineBody = GetRoutineBody(node);
					bodySelect = originalSelect;
				}
			}
			List<SqlSelectBody> liftedBodies = new List<SqlSelectBody>();
			SqlSelect resultSelect = null;
			if (bodyIsWhollyTheQuery && bodySelect != null)
			{
				liftedBodies.Add(bodySelect.SelectBody);
				OraPlBody returnBody = functionBody ?? originalBody;
				// With two or more INTO targets, the final RETURN statement decides the result, as
				// in INTO a, b followed by RETURN a + b. If IntoClause is null, the lifted
				// comparison is false.
				if (bodySelect.SelectBody.IntoClause?.Arguments.Count > 1 && returnBody != null)
				{
					SqlReturnStatement returnStatement = ExtractSqlStat(returnBody.Stats.Last) as SqlReturnStatement;
					if (returnStatement != null)
					{
						resultSelect = OraProceduralTransformationUtils.CreateSelectWithSubquery(bodySelect, ctx, returnStatement);
					}
				}
				// The single-target case, or a missing RETURN, simply drops the INTO from the
				// SELECT.
				if (resultSelect == null)
				{
					resultSelect = OraProceduralTransformationUtils.CreateSelectWithoutInto(bodySelect);
				}
			}
			else
			{
				if (TryFoldSelectIntoBody(node, out var liftedSelects, out var steps, out var resultStepIndex, out var projectionExpr, ctx, LiftsNestedFunctions(ctx), DroppedCapturedLocals(ctx)))
				{
					foreach (SqlSelect item in liftedSelects)
					{
						liftedBodies.Add(item.SelectBody);
					}
					// The scalar-subquery form is requested only when at least one SELECT was
					// lifted and the aggregate decoration is set.
					bool hasScalarSubquery = liftedSelects.Count > 0 && ctx.OriginalNode is ICompound liftedNode && Decorations.GetDecorationLiftedFunctionQueryRequiresAggregateFunction(liftedNode, ctx.ItemInstance);
					SqlExpr projection = this.CastProjectionToDeclaredReturnType(node, returnsType, projectionExpr, ctx);
					// Sized-number initialisers are constrained only when nothing was lifted, the
					// declared return type is a DECFLOAT-source number, a projection exists and
					// the steps are only declaration initialisers.
					if (liftedSelects.Count == 0 && ctx.OriginalNode is ICompound declaredNode && OraNumberTypeReplacer.IsDecfloatSourceNumber(GetDeclaredReturnType(declaredNode)) && projectionExpr != null && OraUdfTransformationService.StepsAreOnlyDeclareInitializers(node, resultStepIndex, projectionExpr))
					{
						projection = ConstrainSizedNumberInitializers(declaredNode, resultStepIndex, projection, ctx);
					}
					resultSelect = OraProceduralTransformationUtils.EmitLiftedSelect(ctx, liftedSelects, hasScalarSubquery, steps, resultStepIndex, projection);
				}
			}
			if (resultSelect != null)
			{
				// Decorations from every lifted body are merged onto the single result body.
				foreach (SqlSelectBody item2 in liftedBodies)
				{
                    ctx.CurrentItem.SourceBuilder.CopyDecorations(resultSelect.SelectBody, item2, false);
				}
				// harvestedRoutineBody stays null unless the fallback at the INTO check above was
				// taken.
				EmbeddedSqlEwiHarvester.HarvestAndStamp(harvestedRoutineBody, resultSelect.SelectBody, ctx.ItemInstance, false);
			}
			if (resultSelect == null)
			{
				return null;
			}
			return FinishSqlFunction(node, functionName, returnsType, parameterList, commentClause, resultSelect, ctx);
		}

		/// <summary>
		/// Builds the <c>NO_DATA_FOUND</c> lift's substitute expression from the folded handler constant
		/// (copied and transformed like lowered parameter expressions).
		/// An empty string constant, which Oracle treats as <c>NULL</c>, is rewritten as a <c>NULL</c> keyword.
		/// A numeric or character constant whose category differs from the declared return type is
		/// explicitly cast to that type.
		/// </summary>
		private static SqlExpr BuildNoDataFoundSubstitute(ICompound node, SqlReturnsType returnsType, SqlExpr handlerConstant, OraToSnowContext ctx)
		{
			SqlExpr substitute = OraUdfTransformationService.CopyHandlerConstant(handlerConstant, ctx);
			if (substitute is SqlLiteralExpr literalExpr && OraUdfTransformationService.IsEmptyStringLiteral(literalExpr))
			{
				return Sql.LiteralExpr(Sql.Literal(NullLiteralText, LiteralKind.Null, default(Comments)));
			}
			SqlDataType returnType = null;
			if (returnsType is SqlReturnsDataType returnsDataType)
			{
				returnType = returnsDataType.DataType;
			}
			OraLiftedValueCategory returnCategory = OraUdfTransformationService.CategorizeTypeName((returnType == null) ? null : returnType.GetTypeName());
			SqlExpr categorizedExpr = substitute;
			// A negated constant is categorised by its operand, so -1 counts as numeric, but any
			// cast still wraps the whole negation.
			if (substitute is SqlNegate negate)
			{
				categorizedExpr = ((SqlUnaryExpr)negate).Expr;
			}
			OraLiftedValueCategory valueCategory = OraUdfTransformationService.CategorizeValue(categorizedExpr, OraUdfTransformationService.BuildVariableCategories(node));
			// The constant is kept as it is when there is no declared data type, the return
			// category is unknown, the value is neither numeric nor character, or the categories
			// match. For example, a numeric 0 in a function returning a character type falls
			// through to the cast below.
			if (returnType == null || returnCategory == OraLiftedValueCategory.Unknown || (valueCategory != OraLiftedValueCategory.Numeric && valueCategory != OraLiftedValueCategory.Character) || valueCategory == returnCategory)
			{
				return substitute;
			}
			return Sql.ExplicitCast(OraUdfTransformationService.WrapForCast(substitute, namesAreAtomic: true), returnType, default(Comments));
		}

		/// <summary>
		/// Emits the fold of a lifted <c>SELECT … INTO</c> into the <c>NO_DATA_FOUND</c> handler constant:
		/// <c>SELECT COALESCE((SELECT &lt;first column&gt; FROM …), &lt;constant&gt;)</c>. Where requested, the
		/// queried column is aggregated with <c>MAX(&lt;first column&gt;)</c> — an aggregate over zero rows is
		/// NULL — so <c>COALESCE</c> observes NULL exactly where the handler would take over.
		///
		/// A query with GROUP BY/HAVING is wrapped in a derived table whose column is aliased after the
		/// <c>INTO</c> target and aggregated again with <c>MAX</c> in the outer query.
		/// </summary>
		private static SqlSelect EmitNoDataFoundLookupFold(SqlSelect selectInto, SqlExpr substitute, bool aggregateQueriedColumn, OraToSnowContext ctx)
		{
			SqlSelectBody selectBody = selectInto.SelectBody;
			// Only the first projected column is used, and any alias on it is stripped.
			SqlExpr queriedColumn = selectBody.Columns.First;
			if (queriedColumn is SqlExprAliasBase aliasedColumn)
			{
				queriedColumn = aliasedColumn.Expr;
			}
			SqlExpr projectedColumn = queriedColumn;
			if (aggregateQueriedColumn)
			{
				projectedColumn = OraUdfTransformationService.BuildAggregateCall("MAX", queriedColumn);
			}
			bool grouped = selectBody.GroupByClause != null || selectBody.HavingClause != null;
			// The printed text of the first INTO target becomes the alias of the grouped inner
			// column and the name the outer MAX refers to.
			string text = CommonUtils.PrettyPrint(selectBody.IntoClause.Arguments.First, ctx.CurrentFileLocator);
			List<SqlExpr> list = new List<SqlExpr>();
			if (grouped)
			{
				SqlExpr item = Sql.ExprAlias(projectedColumn, Sql.AsClause(Sql.SimpleName((SqlIdent)text), true, default(Comments)));
				list.Add(item);
			}
			else
			{
				list.Add(projectedColumn);
			}
			// The clause sequence leaves out INTO, so the copied inner body is a plain query that
			// projects only list.
			Sequence<SqlSelectBodyClause> sqlSelectBodyClauses = Sql.SelectBodySequence(selectBody.FromClause, selectBody.WhereClause, selectBody.GroupByClause, selectBody.HavingClause, selectBody.WindowsClause, selectBody.OrderByClause, selectBody.HierarchicalClause);
			SqlSelect innerSelect = Sql.Select(selectBody.Copy(null, (Sequence<SqlExpr, SqlComma>)list, sqlSelectBodyClauses, null), null, null, null, default(Comments));
			// For example, SELECT sal INTO v FROM emp GROUP BY dept, with aggregation requested,
			// becomes SELECT COALESCE(MAX(v), substitute) FROM (SELECT MAX(sal) AS v FROM emp
			// GROUP BY dept).
			if (grouped)
			{
				SqlExpr functionQuery = OraUdfTransformationService.BuildAggregateCall("MAX", Sql.SingleNameExpr((SqlIdent)text));
				SqlFromClause fromClause = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(Sql.DerivedTableFactor(Sql.SubQuery(innerSelect, true, true), null)), default(Comments));
				return Sql.Select(Sql.SelectBody(null, (Sequence<SqlExpr, SqlComma>)new List<SqlExpr> { OraUdfTransformationService.BuildCoalesceCall(functionQuery, substitute) }, Sequence.Create<SqlSelectBodyClause>(fromClause)), null, null, null, default(Comments));
			}
			// Without grouping, the result has no FROM clause: SELECT COALESCE((SELECT sal FROM
			// emp WHERE …), substitute).
			SqlSubQuery functionQuery2 = Sql.SubQuery(innerSelect, true, true);
			return Sql.Select(Sql.SelectBody(null, (Sequence<SqlExpr, SqlComma>)new List<SqlExpr> { OraUdfTransformationService.BuildCoalesceCall(functionQuery2, substitute) }, null), null, null, null, default(Comments));
		}

		/// <summary>
		/// Yields the transformed form of the lookup's count query: the body's own count statement if the
		/// count is still a <c>SELECT … INTO</c>, otherwise a copy of the original count transformed on its own.
		/// </summary>
		private bool TryGetTransformedCountQuery(ICompound node, SqlSelect originalCount, OraToSnowContext ctx, [NotNullWhen(true)] out SqlSelect countSelect)
		{
			countSelect = null;
			OraPlBody functionBody = GetFunctionBody(node);
			// The body's first statement is preferred when it is still a SELECT with an INTO
			// clause, and it is returned without being copied.
			if (functionBody != null)
			{
				SqlSelect sqlSelect = ExtractSqlStat(functionBody.Stats.First) as SqlSelect;
				if (sqlSelect != null && sqlSelect.SelectBody?.IntoClause != null)
				{
					countSelect = sqlSelect;
					return true;
				}
			}
			// Otherwise the original count is copied and transformed. The method returns false if
			// the result is not a SELECT, and then the caller gives up on the function.
			IAst ast = originalCount.Copy(null, null, null, null, ctx);
			OraToSnowTransformationUtils.ApplyTransformToSnow(ref ast, ctx, this.ewiProcessor, ctx.LocationService, originalCount);
			SqlSelect transformedCount = ast as SqlSelect;
			if (transformedCount == null)
			{
				return false;
			}
			countSelect = transformedCount;
			return true;
		}
	}
}

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.T12ToSnow.Utilities
{
    /// <summary>
    /// Classifies the structural consumer of a Teradata FORMAT cast from where the cast sits
    /// in the parent chain, skipping the parenthesized expressions, trim operands and
    /// argument wrappers between the cast and its consumer.
    /// </summary>
    public static class TdFormatCastConsumer
	{
		/// <summary>
		/// True when the nearest structural consumer renders the cast as text: a concatenation,
		/// the operand of a character-typed cast, a string value function, or the result column
		/// of a projecting query that stands as a statement.
		/// </summary>
		public static bool RendersAsText(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			Zenletia.Common.AST.ICompound consumer = NearestMeaningfulAncestor(ctx, 0, out consumerIndex);
			if (IsCharacterCastOrConcatenation(consumer, ctx, consumerIndex))
				return true;
			if (consumer is SqlStringValueFunctionExpr)
				return true;
			// consumerIndex - 1 points back at the alias or body itself, so the walk to the query
			// starts there.
			if (consumer is SqlExprAlias || consumer is SqlSelectBody)
				return ProjectsStatementResultSet(ctx, consumerIndex - 1);
			return false;
		}

		/// <summary>
		/// True when the cast is the operand of an enclosing cast whose target is string-typed.
		/// </summary>
		public static bool EnclosedByCharacterCast(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			Zenletia.Common.AST.ICompound consumer = NearestMeaningfulAncestor(ctx, 0, out consumerIndex);
			return IsOperandOfStringCast(ctx, consumer, consumerIndex);
		}

		/// <summary>
		/// True when the nearest structural consumer is a cast with a known string target width
		/// whose target type is CHAR or CHARACTER: a Teradata cast whose by-type argument carries
		/// no data attributes, or a cast specification, read through its operand, whose typed
		/// target carries no column attributes.
		/// </summary>
		public static bool IsOperandOfFixedWidthCharacterCast(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			Zenletia.Common.AST.ICompound consumer = NearestMeaningfulAncestor(ctx, 0, out consumerIndex);
			SqlCast castForDataType = null;
			if (consumer is TdCast castConsumer)
			{
				if (castConsumer.CastArgument != null &&
					castConsumer.CastArgument.CastNode is TdCastArgumentByType byType &&
					!HasDataAttributes(byType.DataAttributes))
					castForDataType = castConsumer;
			} else if (consumer is SqlCastOperand) {
				int castSpecIndex;
				// The search resumes after the operand, so the nearest wrapper-skipping ancestor
				// of the operand is the cast specification that owns it.
				SqlCastSpecification castSpecification = NearestMeaningfulAncestor(ctx, consumerIndex, out castSpecIndex) as SqlCastSpecification;
				if (castSpecification != null && castSpecification.Target is SqlCastTargetType typedTarget)
				{
					TdCastTargetType tdTarget = typedTarget as TdCastTargetType;
					// Any column attribute on a Teradata target disqualifies the cast outright,
					// not only a format.
					if (tdTarget != null && tdTarget.ColumnAttributes != null && tdTarget.ColumnAttributes.Count > 0)
						return false;
					castForDataType = castSpecification;
				}
			}

			// A cast whose string target width is unknown is never fixed width, even when it is
			// typed CHAR.
			if (castForDataType == null ||
				!CastSpecificationUtils.GetStringTargetWidth(castForDataType).HasValue)
				return false;

			SqlDataType targetType = CastSpecificationUtils.GetTargetDataType(castForDataType);
			return targetType != null && CastSpecificationUtils.IsCharOrCharacterType(targetType.GetName(NameFormat.Simple));
		}

		private static bool HasDataAttributes(Sequence<TdDataTypeAttribute, SqlComma> attributes)
		{
			return attributes != null && attributes.Count > 0;
		}

		/// <summary>
		/// The cast specification whose operand the cast is, or null when the nearest
		/// structural consumer is not a cast operand.
		/// </summary>
		public static SqlCastSpecification EnclosingCastSpecification(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			if (!(NearestMeaningfulAncestor(ctx, 0, out consumerIndex) is SqlCastOperand))
				return null;
			int castSpecIndex;
			return NearestMeaningfulAncestor(ctx, consumerIndex, out castSpecIndex) as SqlCastSpecification;
		}

		private static bool IsOperandOfStringCast(T12ToSnowReplacerContext ctx, Zenletia.Common.AST.ICompound consumer, int nextIndex)
		{
			if (consumer is SqlCastOperand)
			{
				int castSpecIndex;
				SqlCast castSpecification = NearestMeaningfulAncestor(ctx, nextIndex, out castSpecIndex) as SqlCast;
				if (castSpecification != null)
					return CastSpecificationUtils.IsTargetString(castSpecification);
			}
			return false;
		}

		/// <summary>
		/// True when the nearest structural consumer is a cast whose target is string-typed, or
		/// the cast is the operand of such a cast.
		/// </summary>
		public static bool IsConsumedByOuterStringCast(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			Zenletia.Common.AST.ICompound consumer = NearestMeaningfulAncestor(ctx, 0, out consumerIndex);
			if (IsOperandOfStringCast(ctx, consumer, consumerIndex))
				return true;
			SqlCast castConsumer = consumer as SqlCast;
			return castConsumer != null && CastSpecificationUtils.IsTargetString(castConsumer);
		}

		/// <summary>
		/// True when the cast is read by a cast whose target is numeric-typed, directly or as
		/// its operand.
		/// </summary>
		public static bool IsReadByNumericCast(T12ToSnowReplacerContext ctx)
		{
			return IsNumericCastConsumer(ctx, 0);
		}

		/// <summary>
		/// True when the cast is read by a string-typed cast, directly or as its operand, and
		/// that string-typed cast is in turn read by a numeric-typed cast.
		/// </summary>
		public static bool IsCharacterCastReadByNumericCast(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			Zenletia.Common.AST.ICompound consumer = NearestMeaningfulAncestor(ctx, 0, out consumerIndex);
			if (consumer is SqlCastOperand)
				consumer = NearestMeaningfulAncestor(ctx, consumerIndex, out consumerIndex);
			SqlCast castConsumer = consumer as SqlCast;
			return castConsumer != null && CastSpecificationUtils.IsTargetString(castConsumer) &&
				IsNumericCastConsumer(ctx, consumerIndex);
		}

		/// <summary>
		/// True when the formatted cast's operand, with single-element parentheses unwrapped,
		/// is itself a cast to a string, date-time or date type.
		/// </summary>
		public static bool IsCompanionAttributeOfTypeConversion(TdCast originalFormatCast)
		{
			SqlCast inner = CastSpecificationUtils.UnwrapSingleElementParentheses(originalFormatCast.Expr) as SqlCast;
			if (inner == null)
				return false;
			return CastSpecificationUtils.IsTargetString(inner) ||
				CastSpecificationUtils.IsTargetDateTime(inner) ||
				CastSpecificationUtils.IsTargetDate(inner);
		}

		/// <summary>
		/// True when the nearest structural consumer is a result column of a projecting query
		/// that stands as a statement and neither reads nor sorts by that column.
		/// </summary>
		public static bool IsStatementProjection(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			Zenletia.Common.AST.ICompound consumer = NearestMeaningfulAncestor(ctx, 0, out consumerIndex);
			return (consumer is SqlExprAlias || consumer is SqlSelectBody) &&
				ProjectsStatementResultSet(ctx, consumerIndex - 1);
		}

		/// <summary>
		/// Whether the nearest structural consumer is a result column of a projecting query
		/// that stands as a statement and whose ORDER BY sorts by that column.
		/// </summary>
		public static bool IsStatementProjectionSortedByItsQuery(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			Zenletia.Common.AST.ICompound consumer = NearestMeaningfulAncestor(ctx, 0, out consumerIndex);
			if (!(consumer is SqlExprAlias) && !(consumer is SqlSelectBody))
				return false;
			int bodyIndex;
			int queryIndex = ProjectingQueryIndex(ctx, consumerIndex - 1, out bodyIndex);
			return queryIndex >= 0 && StandsAsStatement(ctx, queryIndex) &&
				QuerySortsByProjectedColumn(ctx, bodyIndex);
		}

		/// <summary>
		/// Whether the nearest structural consumer is a result column of a projecting query
		/// that delivers the statement's result set.
		/// </summary>
		public static bool IsResultSetColumn(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			Zenletia.Common.AST.ICompound consumer = NearestMeaningfulAncestor(ctx, 0, out consumerIndex);
			int bodyIndex;
			return (consumer is SqlExprAlias || consumer is SqlSelectBody) &&
				DeliversStatementResultSet(ctx, consumerIndex - 1, out bodyIndex);
		}

		/// <summary>
		/// Whether the nearest structural consumer is an aliased result-set column that its
		/// sibling columns read only as a number. Returns the column's alias without identifier
		/// delimiters and how the column's source reads its own alias.
		/// </summary>
		public static bool IsResultSetColumnReadOnlyAsNumberBySiblings(T12ToSnowReplacerContext ctx, out string alias, out TdAliasSelfRead sourceSelfRead)
		{
			// The out values are set first so they hold empty and Unknown on every false return.
			alias = string.Empty;
			sourceSelfRead = TdAliasSelfRead.Unknown;
			int consumerIndex;
			SqlExprAlias selectedColumn = NearestMeaningfulAncestor(ctx, 0, out consumerIndex) as SqlExprAlias;
			int castIndex;
			SqlExpr projected;
			// castIndex receives the index of the select body that holds the column.
			if (selectedColumn == null || !DeliversStatementResultSet(ctx, consumerIndex - 1, out castIndex))
				return false;
			projected = ProjectedColumn(ctx, castIndex) as SqlExpr;
			if (projected == null || !TdDecorations.IsProjectedColumnReadOnlyAsNumberBySiblings(projected, ctx.ItemInstance))
				return false;
			alias = Miberia.Snow.Common.CommonUtils.StripIdentifierDelimiters(selectedColumn.GetAliasName() ?? string.Empty);
			sourceSelfRead = TdDecorations.GetProjectedColumnSourceAliasSelfRead(projected, ctx.ItemInstance);
			// An alias that is empty after removing the delimiters gives false, even when the
			// siblings read the column only as a number.
			return alias.Length > 0;
		}

		/// <summary>
		/// Whether the cast is an unreferenced select-list item of a view body's query.
		/// </summary>
		public static bool IsViewBodySelectListItem(T12ToSnowReplacerContext ctx)
		{
			Miberia.Common.Collections.ArrayList<Zenletia.Common.AST.Compound>.Array parents;
			int queryIndex;
			if (!TryGetUnreferencedProjectionWrapper(ctx, out parents, out queryIndex))
				return false;
			int viewIndex = queryIndex + 1;
			return viewIndex < parents.Count &&
				parents[viewIndex] is SqlViewQueryExpression viewExpression &&
				viewExpression.QueryExpression == parents[queryIndex];
		}

		/// <summary>
		/// True when the nearest structural consumer is a string concatenation, the plain
		/// SqlConcatenation or the TdConcatenation.
		/// </summary>
		public static bool IsConcatenationConsumer(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			Zenletia.Common.AST.ICompound consumer = NearestMeaningfulAncestor(ctx, 0, out consumerIndex);
			return consumer is SqlConcatenation || consumer is TdConcatenation;
		}

		/// <summary>
		/// True when the nearest structural consumer is a trim that removes blanks.
		/// </summary>
		public static bool IsBlankTrimConsumer(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			SqlTrimFunction trim = NearestMeaningfulAncestor(ctx, 0, out consumerIndex) as SqlTrimFunction;
			return trim != null && IsBlankTrim(trim);
		}

		/// <summary>
		/// Whether the trim uses the default blank trim character and is not a trailing trim.
		/// </summary>
		public static bool IsBlankTrim(SqlTrimFunction trim)
		{
			// With no operand spec the trim is a plain TRIM(x), which removes blanks from both
			// ends.
			Option<SqlTrimOperandsSpec> specified = trim.Operands.Specification;
			if (!specified.HasValue)
				return true;
			specified = trim.Operands.Specification;
			SqlTrimOperandsSpec operands = specified.Value;
			Option<SqlExpr> character = operands.Character;
			// An explicit trim character is never treated as the default blank trim, whatever its
			// value.
			if (!character.HasValue)
			{
				Option<SqlTrimSpecification> direction = operands.Specification;
				// A LEADING or BOTH direction counts. A TRAILING trim is excluded.
				return (direction.HasValue) ?
					!(direction.Value is SqlTrailingTrimSpecification) :
					true;
			}
			return false;
		}

		/// <summary>
		/// True when the nearest structural consumer is a Teradata cast with a packed-digit time
		/// picture that is itself consumed as character text: by a character cast, a
		/// concatenation, a character-coercing function, or the return of a function declared to
		/// return a character type.
		/// </summary>
		public static bool KeepsTimeTypedForPackedCharacterFormat(T12ToSnowReplacerContext ctx)
		{
			int castIndex;
			TdCast castConsumer = NearestMeaningfulAncestor(ctx, 0, out castIndex) as TdCast;
			if (castConsumer == null)
				return false;
			// Only packed-digit time pictures keep the time type. The check then moves on to what
			// consumes the enclosing Teradata cast, not the inner one.
			if (!TimeFormatConvertUtils.IsPackedDigitTimePicture(CastSpecificationUtils.ObtainCastFormat(castConsumer)))
				return false;
			int routineIndex;
			return IsCharacterCastOrConcatenationConsumer(NearestMeaningfulAncestor(ctx, castIndex, out routineIndex), ctx, routineIndex);
		}

		/// <summary>
		/// True when the nearest structural consumer is a character cast, a string
		/// concatenation, a character-coercing function, or the return of a function declared
		/// to return a character type.
		/// </summary>
		public static bool IsCharacterCastOrConcatenationConsumer(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			return IsCharacterCastOrConcatenationConsumer(NearestMeaningfulAncestor(ctx, 0, out consumerIndex), ctx, consumerIndex);
		}

		/// <summary>
		/// True when the nearest structural consumer is a string value function or a character
		/// search or extract function.
		/// </summary>
		public static bool IsCharacterCoercingFunctionConsumer(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			return IsCharacterCoercingFunction(NearestMeaningfulAncestor(ctx, 0, out consumerIndex));
		}

		/// <summary>
		/// True when the operand is date-typed and the cast is neither consumed as character
		/// text nor part of a comparison that reads its formatted characters.
		/// </summary>
		public static bool KeepsDateTypedWhenFormatDropped(T12ToSnowReplacerContext ctx, SqlType operandType)
		{
			return CastSpecificationUtils.IsTypeDate(operandType) &&
				!IsCharacterCastOrConcatenationConsumer(ctx) &&
				!ComparisonReadsFormattedCharacters(ctx);
		}

		/// <summary>
		/// True when the cast is the RETURN expression of a function declared to return a
		/// character type.
		/// </summary>
		public static bool IsCharacterTypedFunctionReturn(T12ToSnowReplacerContext ctx)
		{
			int bodyIndex;
			return NearestMeaningfulAncestor(ctx, 0, out bodyIndex) is TdReturnExpr &&
				EnclosingFunctionReturnsCharacter(ctx, bodyIndex);
		}

		/// <summary>
		/// True when the cast is the RETURN expression of a function declared to return a
		/// date type.
		/// </summary>
		public static bool IsDateTypedFunctionReturn(T12ToSnowReplacerContext ctx)
		{
			int bodyIndex;
			if (!(NearestMeaningfulAncestor(ctx, 0, out bodyIndex) is TdReturnExpr))
				return false;
			SqlDataType returnType = EnclosingFunctionReturnType(ctx, bodyIndex);
			if (returnType == null)
				return false;
			// A return type the analyzer cannot map becomes PrimitiveUnknown, which is not a date.
			return CastSpecificationUtils.IsTypeDate(TdTypeAnalyzer.Instance.CreateType(returnType)?.Value ?? SqlType.UnknownType);
		}

		/// <summary>
		/// True when the cast is an unreferenced select-list item of the query, optionally
		/// behind a WITH list, that forms the AS subquery of a CREATE TABLE.
		/// </summary>
		public static bool IsCreateTableAsSelectListItem(T12ToSnowReplacerContext ctx)
		{
			Miberia.Common.Collections.ArrayList<Zenletia.Common.AST.Compound>.Array parents;
			int wrapper;
			if (!TryGetUnreferencedProjectionWrapper(ctx, out parents, out wrapper))
				return false;
			int subQuery = wrapper;
			// An optional WITH list is stepped over only when its statement is exactly this query.
			if (subQuery + 1 < parents.Count &&
				parents[subQuery + 1] is SqlWithCte withListExpression &&
				withListExpression.Statement == parents[wrapper])
				subQuery = subQuery + 1;
			int exprAlias = subQuery + 1;
			// The query must be wrapped by a subquery that is itself the AS subquery of the
			// clause, so a query merely nested elsewhere in CREATE TABLE does not match.
			if (exprAlias + 1 < parents.Count &&
				parents[exprAlias] is SqlSubQuery sqlSubQuery &&
				sqlSubQuery.QueryExpression == parents[subQuery] &&
				parents[exprAlias + 1] is SqlAsSubqueryClause asSubqueryClause)
				return asSubqueryClause.TableSubquery == sqlSubQuery;
			return false;
		}

		/// <summary>
		/// Whether the cast is a select-list item of a derived table inside an INSERT INTO body.
		/// </summary>
		public static bool IsDerivedTableColumnOfInsertSource(T12ToSnowReplacerContext ctx)
		{
			return IsDerivedTableSelectListItem(ctx) &&
				ctx.GetParents().HasOfType<SqlInsertIntoBody>(ctx);
		}

		private static bool IsDerivedTableSelectListItem(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			Zenletia.Common.AST.ICompound consumer = NearestMeaningfulAncestor(ctx, 0, out consumerIndex);
			if (!(consumer is SqlExprAlias) && !(consumer is SqlSelectBody))
				return false;
			int bodyIndex;
			int queryIndex = ProjectingQueryIndex(ctx, consumerIndex - 1, out bodyIndex);
			if (queryIndex < 0)
				return false;
			Miberia.Common.Collections.ArrayList<Zenletia.Common.AST.Compound>.Array parents = ctx.GetParents();
			int subQuery = queryIndex + 1;
			// The derived table factor must own this exact subquery, so a scalar subquery in the
			// select list does not count.
			return subQuery + 1 < parents.Count &&
				parents[subQuery] is SqlSubQuery sqlSubQuery &&
				sqlSubQuery.QueryExpression == parents[queryIndex] &&
				parents[subQuery + 1] is SqlDerivedTableFactor derivedFactor &&
				derivedFactor.DerivedTable == sqlSubQuery;
		}

		/// <summary>
		/// True when the FORMAT picture evidences a timestamp and the cast is a
		/// CREATE TABLE ... AS select-list item.
		/// </summary>
		public static bool IsTimestampPictureOfCreateTableAsColumn(T12ToSnowReplacerContext ctx, string format)
		{
			// An empty or null picture is rejected before the picture helper is called.
			return !string.IsNullOrEmpty(format) &&
				TdColumnFormatHelper.IsPictureEvidencedTimestampFormat(format) &&
				IsCreateTableAsSelectListItem(ctx);
		}

		/// <summary>
		/// True when the FORMAT is a numeric display picture and the cast is a
		/// CREATE TABLE ... AS select-list item.
		/// </summary>
		public static bool IsNumericPictureOfCreateTableAsColumn(T12ToSnowReplacerContext ctx, string format)
		{
			return TdColumnFormatHelper.IsNumericDisplayPicture(format) &&
				IsCreateTableAsSelectListItem(ctx);
		}

		/// <summary>
		/// True when the nearest structural consumer is an aliased column decorated as a
		/// derived picture rendered by its readers.
		/// </summary>
		public static bool IsDerivedColumnRenderedByItsReaders(T12ToSnowReplacerContext ctx)
		{
			int columnIndex;
			SqlExprAlias column = NearestMeaningfulAncestor(ctx, 0, out columnIndex) as SqlExprAlias;
			return column != null && TdDecorations.IsDerivedPictureRenderedByReaders(column, ctx.ItemInstance);
		}

		private static bool TryGetUnreferencedProjectionWrapper(T12ToSnowReplacerContext ctx,
			out Miberia.Common.Collections.ArrayList<Zenletia.Common.AST.Compound>.Array parents,
			out int queryIndex)
		{
			parents = ctx.GetParents();
			queryIndex = -1;
			int consumerIndex;
			Zenletia.Common.AST.ICompound consumer = NearestMeaningfulAncestor(ctx, 0, out consumerIndex);
			if (!(consumer is SqlExprAlias) && !(consumer is SqlSelectBody))
				return false;
			int bodyIndex;
			queryIndex = ProjectingQueryIndex(ctx, consumerIndex - 1, out bodyIndex);
			// The column must also go unreferenced inside its own query, because references would
			// still read the formatted text.
			return queryIndex >= 0 && ProjectedColumn(ctx, bodyIndex) is SqlExpr column &&
				!TdDecorations.IsProjectedColumnReferencedByQuery(column, ctx.ItemInstance);
		}

		private static bool IsCharacterCastOrConcatenationConsumer(Zenletia.Common.AST.ICompound consumer, T12ToSnowReplacerContext ctx, int afterConsumer)
		{
			if (IsCharacterCastOrConcatenation(consumer, ctx, afterConsumer))
				return true;
			if (consumer is SqlStringValueFunctionExpr || consumer is SqlFunctionExpr)
				return IsCharacterCoercingFunction(consumer);
			if (consumer is TdReturnExpr)
				return EnclosingFunctionReturnsCharacter(ctx, afterConsumer);
			return false;
		}

		private static bool IsCharacterCastOrConcatenation(Zenletia.Common.AST.ICompound consumer, T12ToSnowReplacerContext ctx, int afterConsumer)
		{
			if (consumer is SqlConcatenation || consumer is TdConcatenation)
				return true;
			return IsOperandOfStringCast(ctx, consumer, afterConsumer);
		}

		// A comparison whose sides are not both temporal reads the formatted characters unless
		// the value is read as a date.
		private static bool ComparisonReadsFormattedCharacters(T12ToSnowReplacerContext ctx)
		{
			SqlComparisonOperation comparison;
			int comparisonIndex;
			comparison = NearestMeaningfulAncestor(ctx, 0, out comparisonIndex) as SqlComparisonOperation;
			// A comparison that is temporal on both sides compares values, not formatted
			// characters, so it never reads the text.
			if (comparison != null && !IsTemporalComparison(comparison))
				return !TdFormatPictureReceiver.ReadsValueAs(ctx, CastSpecificationUtils.IsTypeDate);
			return false;
		}

		private static bool IsTemporalComparison(SqlComparisonOperation comparison)
		{
			return IsTemporalExpr(comparison.Left) && IsTemporalExpr(comparison.Right);
		}

		private static bool EnclosingFunctionReturnsCharacter(T12ToSnowReplacerContext ctx, int startIndex)
		{
			SqlDataType returnType = EnclosingFunctionReturnType(ctx, startIndex);
			return CastSpecificationUtils.IsCharacterDataType(returnType);
		}

		private static SqlDataType EnclosingFunctionReturnType(T12ToSnowReplacerContext ctx, int startIndex)
		{
			Miberia.Common.Collections.ArrayList<Zenletia.Common.AST.Compound>.Array parents = ctx.GetParents();
			for (int index = startIndex; index < parents.Count; index++)
			{
				if (parents[index] is SqlCreateFunction createFunction)
				{
					// The first CREATE FUNCTION outward decides. A RETURNS clause that is absent
					// or not a plain data type gives null, and null is not a character type.
					SqlReturnsDataType returnsType = createFunction.ReturnsClause.Value?.ReturnsType as SqlReturnsDataType;
					return returnsType?.DataType;
				}
			}
			return null;
		}

		private static bool IsCharacterCoercingFunction(Zenletia.Common.AST.ICompound consumer)
		{
			return consumer is SqlStringValueFunctionExpr ||
				(consumer is SqlFunctionExpr functionExpression && IsCharacterSearchOrExtractFunction(functionExpression));
		}

		/// <summary>
		/// Names are matched ignoring case, in the form the function name was written.
		/// </summary>
		private static readonly HashSet<string> CharacterSearchOrExtractFunctionNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "INDEX" },
			{ "LOCATE" },
			{ "SUBSTR" },
			{ "SUBSTRING" }
		};

		private static bool IsCharacterSearchOrExtractFunction(SqlFunctionExpr function)
		{
			// A name that cannot be resolved is not a search or extract function.
			string functionName = Miberia.Snow.Common.FunctionArgumentUtils.GetFunctionName(function, NameFormat.AsIs);
			return functionName != null && CharacterSearchOrExtractFunctionNames.Contains(functionName);
		}

		/// <summary>
		/// True when the nearest structural consumer is an ordering or grouping, or a comparison
		/// or BETWEEN predicate over temporal values, the positions relying on the cast's typed
		/// value rather than its text rendering.
		/// </summary>
		public static bool UsesTypedValue(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			Zenletia.Common.AST.ICompound consumer = NearestMeaningfulAncestor(ctx, 0, out consumerIndex);
			// Ordering and grouping compare values, so formatting would change their result and
			// the typed value is kept.
			if (consumer is SqlOrderByValue || consumer is SqlOrderBy || consumer is SqlGroupBy || consumer is SqlGroupingElement)
				return true;
			if (consumer is SqlComparisonOperation comparison)
				return ComparisonUsesTypedValue(comparison, ctx);
			if (consumer is SqlBetweenPredicate between)
				return BetweenUsesTypedValue(between);
			return false;
		}

		/// <summary>
		/// True when the nearest structural consumer is an addition or subtraction.
		/// </summary>
		public static bool IsAdditionOrSubtractionConsumer(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			Zenletia.Common.AST.ICompound consumer = NearestMeaningfulAncestor(ctx, 0, out consumerIndex);
			return consumer is SqlPlus || consumer is SqlMinus;
		}

		/// <summary>
		/// True when the nearest structural consumer is an addition or subtraction with a
		/// numeric literal operand.
		/// </summary>
		public static bool AddsOrSubtractsNumericLiteral(T12ToSnowReplacerContext ctx)
		{
			int consumerIndex;
			Zenletia.Common.AST.ICompound consumer = NearestMeaningfulAncestor(ctx, 0, out consumerIndex);
			if (consumer is SqlPlus plus)
				return HasNumericOffset(plus.Left, plus.Right);
			if (consumer is SqlMinus minus)
				return HasNumericOffset(minus.Left, minus.Right);
			return false;
		}

		private static bool ComparisonUsesTypedValue(SqlComparisonOperation comparison, T12ToSnowReplacerContext ctx)
		{
			// Comparing the cast against a temporal value uses its typed value. If the cast is not
			// found as either side, both sides must be temporal.
			if (CastSpecificationUtils.IsOriginalNode(comparison.Left, ctx))
				return IsTemporalExpr(comparison.Right);
			if (CastSpecificationUtils.IsOriginalNode(comparison.Right, ctx))
				return IsTemporalExpr(comparison.Left);
			return IsTemporalComparison(comparison);
		}

		private static bool BetweenUsesTypedValue(SqlBetweenPredicate between)
		{
			SqlBetweenPredicatePart2 bounds = between.BetweenPredicatePart2;
			// Both bounds must be temporal. One temporal bound alone does not make the predicate
			// typed.
			return IsTemporalExpr(bounds.Expr) && IsTemporalExpr(bounds.Expr2);
		}

		private static bool HasNumericOffset(SqlExpr left, SqlExpr right)
		{
			return IsNumericOffset(left) || IsNumericOffset(right);
		}

		private static bool IsNumericOffset(SqlExpr expr)
		{
			// Parentheses are unwrapped so that (7) is an offset like 7. Signed or computed
			// offsets are not literals and are rejected.
			expr = CastSpecificationUtils.UnwrapSingleElementParentheses(expr);
			SqlLiteralExpr literal = expr as SqlLiteralExpr;
			if (literal == null)
				return false;
			switch (literal.Literal.Kind)
			{
				case Miberia.AnsiSql.AST.LiteralKind.Integer:
				case Miberia.AnsiSql.AST.LiteralKind.Decimal:
				case Miberia.AnsiSql.AST.LiteralKind.Double:
				case Miberia.AnsiSql.AST.LiteralKind.Real:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// True when the cast operand is not a known date or timestamp and the comparison or
		/// BETWEEN predicate consuming the cast depends on day arithmetic.
		/// </summary>
		public static bool DayArithmeticAdmissionNeedsFormatMarker(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
		{
			// A known date or timestamp operand already has a type, so no format marker is needed.
			if (OperandIsKnownDateOrTimestamp(node, ctx))
				return false;
			return AdmissionDependsOnDayArithmetic(ctx);
		}

		/// <summary>
		/// True when the cast targets a date with an undelimited numeric date picture and its
		/// operand is not a known date or timestamp.
		/// </summary>
		public static bool UndelimitedDatePictureNeedsFormatMarker(SqlCastSpecification node, TdFormatDataTypeAttribute format, T12ToSnowReplacerContext ctx)
		{
			return CastSpecificationUtils.IsTargetDate(node) &&
				TdColumnFormatHelper.IsUndelimitedNumericDatePicture(format.FormatValue) &&
				!OperandIsKnownDateOrTimestamp(node, ctx);
		}

		/// <summary>
		/// True when the nearest structural consumer compares the cast against another value.
		/// </summary>
		public static bool IsComparedValue(T12ToSnowReplacerContext ctx)
		{
			int comparisonIndex;
			Zenletia.Common.AST.ICompound comparedTo = NearestMeaningfulAncestor(ctx, 0, out comparisonIndex);
			return comparedTo is SqlComparisonOperation || comparedTo is SqlBetweenPredicate;
		}

		private static bool OperandIsKnownDateOrTimestamp(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
		{
			// An operand that resolves to the cast's own alias has no usable type of its own, so
			// it is never treated as known.
			if (TdSelfAliasedCastOperandDetector.OperandResolvesToOwnAlias(node, ctx))
				return false;
			SqlType operandType = CastSpecificationUtils.GetTypeCasts(node, ctx);
			if (CastSpecificationUtils.IsTypeDate(operandType) || CastSpecificationUtils.IsTypeTimeStamp(operandType))
				return true;
			SqlExpr operandExpr = CastSpecificationUtils.ObtainCastOperandExpr(node);
			return operandExpr != null && IsKnownDateOrTimestampValue(operandExpr);
		}

		private static bool AdmissionDependsOnDayArithmetic(T12ToSnowReplacerContext ctx)
		{
			int comparisonIndex;
			Zenletia.Common.AST.ICompound comparedTo = NearestMeaningfulAncestor(ctx, 0, out comparisonIndex);
			if (comparedTo is SqlComparisonOperation comparison)
				return ComparisonDependsOnDayArithmetic(comparison, ctx);
			if (comparedTo is SqlBetweenPredicate between)
				return BetweenDependsOnDayArithmetic(between);
			return false;
		}

		private static bool ComparisonDependsOnDayArithmetic(SqlComparisonOperation comparison, T12ToSnowReplacerContext ctx)
		{
			// When the cast itself is one side, only the other side decides. Otherwise either side
			// having a day offset is enough.
			if (CastSpecificationUtils.IsOriginalNode(comparison.Left, ctx))
				return DependsOnDayArithmetic(comparison.Right);
			if (CastSpecificationUtils.IsOriginalNode(comparison.Right, ctx))
				return DependsOnDayArithmetic(comparison.Left);
			if (DependsOnDayArithmetic(comparison.Left))
				return true;
			return DependsOnDayArithmetic(comparison.Right);
		}

		private static bool BetweenDependsOnDayArithmetic(SqlBetweenPredicate between)
		{
			SqlBetweenPredicatePart2 bounds = between.BetweenPredicatePart2;
			if (DependsOnDayArithmetic(bounds.Expr))
				return true;
			return DependsOnDayArithmetic(bounds.Expr2);
		}

		private static bool DependsOnDayArithmetic(SqlExpr expr)
		{
			// True only when the expression is temporal solely through a numeric offset, e.g.
			// CURRENT_DATE + 1 is true but plain CURRENT_DATE is false.
			return IsTemporalExpr(expr) && !IsTemporalExpr(expr, false);
		}

		private static bool IsTemporalExpr(SqlExpr expr)
		{
			return IsTemporalExpr(expr, true);
		}

		// admitDayArithmetic lets a temporal value plus or minus a numeric literal count as
		// temporal.
		private static bool IsTemporalExpr(SqlExpr expr, bool admitDayArithmetic)
		{
			expr = CastSpecificationUtils.UnwrapSingleElementParentheses(expr);
			// A Teradata cast is temporal when it targets a date, or when the value it wraps is
			// temporal, so nested FORMAT casts are looked through.
			if (expr is TdCast)
				return CastSpecificationUtils.IsTargetDate(expr as TdCast) ||
					IsTemporalExpr(((TdCast)expr).Expr, admitDayArithmetic);
			switch (expr)
			{
				case SqlDateLiteral _:
				case SqlTimestampLiteral _:
				case SqlTimeLiteral _:
					return true;
				case SqlSingleNameExpr name:
					// CURRENT_DATE is accepted by name, ignoring case, because it arrives as a
					// plain single name and not as a literal.
					return name.GetName(NameFormat.AsIs).Equals("CURRENT_DATE", StringComparison.OrdinalIgnoreCase);
				case SqlCastSpecification cast when cast.Target is TdDateCastTarget:
					return true;
				case SqlCastSpecification cast when cast.Target is SqlCastTargetType castTargetType &&
					castTargetType.TypeTarget is SqlDateTimeType:
					return true;
				case SqlPlus plus when admitDayArithmetic &&
					IsDayArithmetic(plus.Left, plus.Right, candidate => IsTemporalExpr(candidate)):
					return true;
				case SqlMinus minus when admitDayArithmetic &&
					IsDayArithmetic(minus.Left, minus.Right, candidate => IsTemporalExpr(candidate)):
					return true;
				default:
					return false;
			}
		}

		private static bool IsKnownDateOrTimestampValue(SqlExpr expr)
		{
			expr = CastSpecificationUtils.UnwrapSingleElementParentheses(expr);
			if (expr is TdCast)
				return IsKnownDateOrTimestampValue(((TdCast)expr).Expr);
			// Unlike IsTemporalExpr, time literals do not count here. A date or timestamp cast
			// counts only when its own operand is already known, so CAST(col AS DATE) does not.
			switch (expr)
			{
				case SqlDateLiteral _:
				case SqlTimestampLiteral _:
					return true;
				case SqlSingleNameExpr name:
					return name.GetName(NameFormat.AsIs).Equals("CURRENT_DATE", StringComparison.OrdinalIgnoreCase);
				case SqlCastSpecification cast when CastSpecificationUtils.IsTargetDate(cast) ||
					CastSpecificationUtils.IsTargetTimeStamp(cast):
					SqlExpr castOperand = CastSpecificationUtils.ObtainCastOperandExpr(cast);
						// The operand may be missing; that case is not a known value.
						return castOperand != null && IsKnownDateOrTimestampValue(castOperand);
				case SqlPlus plus when IsDayArithmetic(plus.Left, plus.Right, IsKnownDateOrTimestampValue):
					return true;
				case SqlMinus minus when IsDayArithmetic(minus.Left, minus.Right, IsKnownDateOrTimestampValue):
					return true;
				default:
					return false;
			}
		}

		private static bool IsDayArithmetic(SqlExpr left, SqlExpr right, Func<SqlExpr, bool> isTemporal)
		{
			// The temporal value may sit on either side, e.g. 1 + CURRENT_DATE as well as
			// CURRENT_DATE - 1.
			if (isTemporal(left) && IsNumericOffset(right))
				return true;
			return IsNumericOffset(left) && isTemporal(right);
		}

		private static bool IsNumericCastConsumer(T12ToSnowReplacerContext ctx, int startIndex)
		{
			int castIndex;
			Zenletia.Common.AST.ICompound consumer = NearestMeaningfulAncestor(ctx, startIndex, out castIndex);
			// A cast operand is looked through to the cast that owns it, so both CAST(x AS INT)
			// and a Teradata cast directly around x count.
			if (consumer is SqlCastOperand)
			{
				int outerIndex;
				consumer = NearestMeaningfulAncestor(ctx, castIndex, out outerIndex);
			}
			SqlCast castConsumer = consumer as SqlCast;
			return castConsumer != null && CastSpecificationUtils.IsTargetNumeric(castConsumer);
		}

		// The first ancestor from startIndex on that is not a parenthesized expression, trim
		// operands, argument or argument list; nextIndex is the position after it.
		private static Zenletia.Common.AST.ICompound NearestMeaningfulAncestor(T12ToSnowReplacerContext ctx, int startIndex, out int nextIndex)
		{
			// Index 0 of the parent chain is the nearest parent, so the scan moves outward from
			// startIndex. Returning nextIndex lets a caller continue past the consumer, and
			// nextIndex - 1 is the consumer's own position.
			Miberia.Common.Collections.ArrayList<Zenletia.Common.AST.Compound>.Array parents = ctx.GetParents();
			for (int index = startIndex; index < parents.Count; index++)
			{
				Zenletia.Common.AST.Compound parent = parents[index];
				// These wrappers never change how the cast's value is read, so a cast inside
				// parentheses, a TRIM operand list or a function argument is classified by the
				// node that actually uses it.
				bool transparent = parent is SqlParenthesizedExpr || parent is SqlTrimOperands ||
					parent is SqlArgumentBase || parent is SqlArgumentList;
				if (!transparent)
				{
					nextIndex = index + 1;
					return parents[index];
				}
			}
			// When only wrappers remain, or startIndex is past the end, the result is null with
			// nextIndex at the chain length. Callers rely on the type tests below failing for
			// null.
			nextIndex = parents.Count;
			return null;
		}

		// Whether the projecting query whose body column is the active cast stands as a
		// statement and neither reads that column nor sorts by it.
		private static bool ProjectsStatementResultSet(T12ToSnowReplacerContext ctx, int startIndex)
		{
			int bodyIndex;
			int queryIndex = ProjectingQueryIndex(ctx, startIndex, out bodyIndex);
			if (queryIndex < 0 || !StandsAsStatement(ctx, queryIndex))
				return false;
			return !QueryReadsProjectedColumn(ctx, bodyIndex) && !QuerySortsByProjectedColumn(ctx, bodyIndex);
		}

		// Whether the projecting query is directly wrapped by a terminated statement or a
		// script statement or unit, or ends the parent chain of a BTEQ report export select.
		private static bool DeliversStatementResultSet(T12ToSnowReplacerContext ctx, int startIndex, out int bodyIndex)
		{
			int queryIndex = ProjectingQueryIndex(ctx, startIndex, out bodyIndex);
			if (queryIndex < 0)
				return false;
			Miberia.Common.Collections.ArrayList<Zenletia.Common.AST.Compound>.Array parents = ctx.GetParents();
			// The wrapper is the node just outside the query. When the query ends the chain, only
			// a BTEQ report export select delivers a result set.
			queryIndex = queryIndex + 1;
			if (queryIndex >= parents.Count)
				return ctx.IsBteqReportExportSelect;
			Zenletia.Common.AST.Compound wrapper = parents[queryIndex];
			return wrapper is ISqlStatementWithTermination || wrapper is IScriptStat ||
				wrapper is IScriptUnit;
		}

		// Whether the first enclosing statement or script element directly wraps the query,
		// or, when none encloses it, the query is the last parent and the root query's result
		// set is report text.
		private static bool StandsAsStatement(T12ToSnowReplacerContext ctx, int queryIndex)
		{
			Miberia.Common.Collections.ArrayList<Zenletia.Common.AST.Compound>.Array parents = ctx.GetParents();
			int statementClosing = -1;
			// Only the first statement or script element outward counts. A query nested deeper,
			// such as a subquery in a statement, has something between it and that element, so it
			// fails the adjacency test.
			for (int index = queryIndex + 1; index < parents.Count && statementClosing < 0; index++)
			{
				Zenletia.Common.AST.Compound parent = parents[index];
				if (parent is ISqlStatementWithTermination || parent is IScriptStat || parent is IScriptUnit)
					statementClosing = index;
			}
			// With no statement wrapper, the query must be the outermost parent, and it counts
			// only when the root query's result set is report text.
			if (statementClosing < 0)
				return queryIndex == parents.Count - 1 && ctx.RootQueryResultSetIsReportText;
			return statementClosing == queryIndex + 1;
		}

		private static int ProjectingQueryIndex(T12ToSnowReplacerContext ctx, int startIndex, out int bodyIndex)
		{
			Miberia.Common.Collections.ArrayList<Zenletia.Common.AST.Compound>.Array parents = ctx.GetParents();
			int index = startIndex;
			bodyIndex = -1;
			// The walk starts at the alias or body that was found as the consumer, so it stays on
			// one query's own select list. bodyIndex keeps the first body met, the one that holds
			// the column.
			while (index < parents.Count &&
				(parents[index] is SqlSelectBody || parents[index] is SqlExprAliasBase || parents[index] is SqlParenthesizedExpr))
			{
				if (bodyIndex < 0 && parents[index] is SqlSelectBody)
					bodyIndex = index;
				index++;
			}
			// A run of aliases or parentheses that ends anywhere but a query, or that never met a
			// body, is not a projected column.
			if (bodyIndex < 0 || index >= parents.Count ||
				!(parents[index] is ISqlQuery query))
				return -1;
			// A SELECT with an INTO clause delivers no result set
			if (query is SqlSelect select && select.TryGetIntoClause(out _))
				return -1;
			return index;
		}

		private static bool QueryReadsProjectedColumn(T12ToSnowReplacerContext ctx, int bodyIndex)
		{
			// A column that is not an expression is treated as read, which keeps its formatting. A
			// reference also stops counting once picture projection references have been inlined.
			return !(ProjectedColumn(ctx, bodyIndex) is SqlExpr column) ||
				(TdDecorations.IsProjectedColumnReferencedByQuery(column, ctx.ItemInstance) &&
					!TdDecorations.ArePictureProjectionReferencesInlined(column, ctx.ItemInstance));
		}

		private static bool QuerySortsByProjectedColumn(T12ToSnowReplacerContext ctx, int bodyIndex)
		{
			SqlSelectBody body;
			if (bodyIndex < 0 || (body = ctx.GetParents()[bodyIndex] as SqlSelectBody) == null ||
				body.OrderByClause == null)
				return false;
			SqlExpr column = ProjectedColumn(ctx, bodyIndex) as SqlExpr;
			if (column == null)
				return false;
			// Inlined references no longer depend on the projected text, so the sort does not
			// either.
			if (TdDecorations.ArePictureProjectionReferencesInlined(column, ctx.ItemInstance))
				return false;
			bool? sortsByColumn = TdDecorations.GetProjectedColumnSortsByQuery(column, ctx.ItemInstance);
			// A missing decoration is treated as sorting by the column. This errs toward keeping
			// the formatted value when the ORDER BY was not analysed.
			return sortsByColumn ?? true;
		}

		// Records, for each select-list column of the body, whether its ORDER BY sorts by
		// that column
		public static void SaveSortsByProjectedColumn(SqlSelectBody body, Zenletia.Common.AST.IDecorable instance)
		{
			// Without ORDER BY nothing is recorded. QuerySortsByProjectedColumn checks for the
			// missing clause before it reads the decoration, so the value is never needed there.
			if (body.OrderByClause == null)
				return;
			foreach (SqlExpr column in body.Columns)
				TdDecorations.SetProjectedColumnSortsByQuery(column, instance, SortsByProjectedColumn(body, column));
		}

		private static bool SortsByProjectedColumn(SqlSelectBody body, SqlExpr column)
		{
			SqlOrderBy orderByClause = body.OrderByClause;
			if (orderByClause == null)
				return false;
			// IndexOfColumn returns -1 for a column not in the list, which gives ordinal 0. No
			// positional sort key can match 0 because of the ordinal > 0 guard.
			int ordinal = IndexOfColumn(body, column) + 1;
			string name = ProjectedColumnName(column);
			foreach (SqlOrderByValue orderByValue in orderByClause.Columns)
			{
				if (orderByValue is SqlOrderDirection orderDirection)
				{
					SqlExpr sortKey = orderDirection.Expr;
					if (NamesProjectedColumn(sortKey, ordinal, name))
						return true;
				}
			}
			return false;
		}

		// The output name a sort key may denote, as a column-name key: the column's alias, or
		// the name a cast column casts
		private static string ProjectedColumnName(SqlExpr column)
		{
			string name;
			if (column is SqlExprAliasBase aliasedColumn)
				name = aliasedColumn.GetAliasName();
			else if (column is TdCast castColumn && castColumn.Expr is SqlExprName nameExpr)
				name = nameExpr.GetName(NameFormat.AsIs);
			else
				name = null;
			// Both sides go through ColumnNameKey, so the alias and the sort key are compared
			// under the same key and comparer.
			return TdProjectedColumnReferenceScope.ColumnNameKey(name);
		}

		// The 0-based position of the column in the select list, compared by reference so
		// that textually identical select items keep their own positions.
		private static int IndexOfColumn(SqlSelectBody body, SqlExpr column)
		{
			// Reference comparison matters: two items such as a, a get positions 0 and 1, where
			// value equality would give both 0.
			for (int index = 0; index < body.Columns.Count; index++)
				if (ReferenceEquals(body.Columns[index], column))
					return index;
			return -1;
		}

		// Whether the sort key refers to the projected column: its positional ordinal or its
		// output name.
		private static bool NamesProjectedColumn(SqlExpr sortKey, int ordinal, string name)
		{
			if (sortKey is SqlLiteralExpr literal)
				return ordinal > 0 && int.TryParse(literal.Literal.Text, out int position) && position == ordinal;
			return name.Length > 0 && ReadsProjectedColumnName(sortKey, name);
		}

		// Searches the sort key for a single name matching the output name, without
		// descending into names or nested select bodies.
		private static bool ReadsProjectedColumnName(Zenletia.Common.AST.Compound sortKey, string name)
		{
			Stack<Zenletia.Common.AST.Compound> pending = new Stack<Zenletia.Common.AST.Compound>();
			pending.Push(sortKey);
			while (pending.Count > 0)
			{
				Zenletia.Common.AST.Compound node = pending.Pop();
				if (node is SqlSingleNameExpr nameExpr &&
					TdProjectedColumnReferenceScope.ColumnNameComparer.Equals(name,
						TdProjectedColumnReferenceScope.ColumnNameKey(nameExpr.GetName(NameFormat.AsIs))))
					return true;
				// Names are leaves for this search, so the parts of a qualified name are not
				// matched one by one. Nested select bodies have their own columns and are skipped.
				if (!(node is SqlExprName) && !(node is SqlSelectBody))
					foreach (Zenletia.Common.AST.Compound child in node.Children(false))
						pending.Push(child);
			}
			return false;
		}

		private static IAst ProjectedColumn(T12ToSnowReplacerContext ctx, int bodyIndex)
		{
			// When the body is the nearest parent (index 0), the select-list item is the cast
			// being replaced itself. Otherwise it is the child just below the body in the chain.
			return bodyIndex > 0 ? ctx.GetParents()[bodyIndex - 1] : ctx.OriginalNode;
		}

	}

}

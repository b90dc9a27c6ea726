/*
 * Builds Snowflake replacements for Oracle date arithmetic, where adding or subtracting numbers
 * and dates needs functions rather than plain operators. The caller passes the operand types, and
 * AssignOperands puts the non-numeric side first and turns number literals into day intervals.
 * Supported pairs are rewritten as DATEDIFF or DATEADD calls. Other pairs go to EmitEwi, which
 * decorates the node with an issue and, when one type is unknown and the other is a date, swaps in
 * a UDF call. UDF calls are built through the context's UdfManager and take the node's
 * decorations.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Script.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow
{
	[Export(typeof(IOraAdditionOrSubtractionWithDatesUtils))]
	public class OraAdditionOrSubtractionWithDatesUtils : IOraAdditionOrSubtractionWithDatesUtils
	{
		/// <summary>
		/// UDF names and the helper file name passed to the context's UdfManager. Only the add UDF
		/// is given a file name.
		/// </summary>
		private const string DateDiffUdf = "DATEDIFF_UDF";
		private const string DateAddUdf = "DATEADD_UDF";
		private const string DateAddUdfInterval = "DATEADD_INTERVAL_UDF.sql";
		private const string Day = "day";
		private const string Second = "second";
		/// <summary>
		/// Seconds in one day, used to turn a day count into a DATEADD second offset.
		/// </summary>
		private const int SecondsPerDay = 86400;
		private const string Unknown = "unknown";

		private readonly IEwiProcessor ewiProcessor;

		private readonly IOraSymbolTypeHelper symbolTypeHelper;

		[ImportingConstructor]
		public OraAdditionOrSubtractionWithDatesUtils(IEwiProcessor ewiProcessor, IOraSymbolTypeHelper symbolTypeHelper)
		{
			this.ewiProcessor = ewiProcessor;
			this.symbolTypeHelper = symbolTypeHelper;
		}

		private static SqlEmit Sql => SqlEmit.Instance;

		/// <summary>
		/// Emits DATEDIFF(day, right, left), so for date1 - date2 the result is the day count from
		/// date2 to date1. The argument order is reversed from the Oracle operands on purpose.
		/// </summary>
		public SqlExpr EmitDateDiffFunction(SqlBinaryOperation node)
		{
			var secondArg = Sql.Argument(Sql.SingleNameExpr(Sql.Ident(Day)));

			List<SqlArgumentBase> emptyList =
			[
				secondArg,
				Sql.Argument(node.Right),
				Sql.Argument(node.Left)
			];

			var dateDiffArgs = Sql.ArgumentList(emptyList);

			return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("DATEDIFF")), dateDiffArgs);
		}

		/// <summary>
		/// Uses the helper's broader numeric and date checks, unlike the private IsDateType below.
		/// </summary>
		public bool IsSupportedType(SqlSymbolType type) => this.symbolTypeHelper.IsNumericType(type) || this.symbolTypeHelper.IsDateType(type);

		public SqlExpr EmitEwi(
			SqlBinaryOperation node,
			(SqlSymbolType leftType, SqlSymbolType rightType) symbolType,
			OraToSnowContext context)
		{
			var (leftSymbolType, rightSymbolType) = symbolType;

			var leftSymbolEwiMessage = GetEwiMessageFormattedType(leftSymbolType);
			var rightSymbolEwiMessage = GetEwiMessageFormattedType(rightSymbolType);

			var result = node;
			// An exact Numeric type paired with a Date or Datetime marks the whole node. Any other
			// pair marks only the left operand, and the message names both types.
			if (this.IsDateType(leftSymbolType) && rightSymbolType == SqlType.Numeric
				|| leftSymbolType == SqlType.Numeric && this.IsDateType(rightSymbolType))
			{
				this.ewiProcessor.AddEwiDecoration(result, context, IssueName.ArithmeticTypesNotSupported,
					CommentPos.Above, string.Empty);
			}
			else
			{
				this.ewiProcessor.AddEwiDecoration(result.Left, context, IssueName.BinaryOperationNotSupported,
					CommentPos.Above, leftSymbolEwiMessage, rightSymbolEwiMessage);
			}

			// A null type shows up as "unknown". When the other side is a date, subtraction
			// becomes DATEDIFF_UDF and addition becomes DATEADD_UDF with its helper file. In every
			// other case the decorated node itself is returned.
			if (leftSymbolEwiMessage.Equals(Unknown) && this.symbolTypeHelper.IsDateType(rightSymbolType)
				|| (this.symbolTypeHelper.IsDateType(leftSymbolType) && rightSymbolEwiMessage.Equals(Unknown)))
			{
				var isDiffDates = node.Operator.Kind.Equals(Operator.Minus);
				var udfName = isDiffDates ? DateDiffUdf : DateAddUdf;
				return this.EmitUdf(node, udfName, context, isDiffDates ? null : DateAddUdfInterval);
			}

			return result;
		}

		/// <summary>
		/// Matches only the exact Date and Datetime types, so it can be narrower than the helper's
		/// IsDateType.
		/// </summary>
		private bool IsDateType(SqlSymbolType type) => type == SqlType.Date || type == SqlType.Datetime;

		/// <summary>
		/// Puts the non-numeric operand in leftValue whichever side it was on. The other operand
		/// goes to rightValue, converted where GetValidOperand can convert it. processEWI is false
		/// whenever the left type is numeric. Otherwise it is true only if the right type is also
		/// non-numeric and the operand could not be converted.
		/// </summary>
		public void AssignOperands(SqlBinaryOperation node, (SqlSymbolType leftType, SqlSymbolType rightType) symbolType, out SqlExpr leftValue, out SqlExpr rightValue, out bool processEWI)
		{
			var (leftSymbolType, rightSymbolType) = symbolType;
			SqlExpr? validOperand;

			if (this.symbolTypeHelper.IsNumericType(leftSymbolType))
			{
				leftValue = node.Right;
				validOperand = GetValidOperand(node.Left);
				rightValue = validOperand ?? node.Left;
			}
			else
			{
				leftValue = node.Left;
				validOperand = GetValidOperand(node.Right);
				rightValue = validOperand ?? node.Right;
			}

			processEWI = !this.symbolTypeHelper.IsNumericType(this.symbolTypeHelper.IsNumericType(leftSymbolType) ? leftSymbolType : rightSymbolType) && validOperand == null;
		}

		public SqlExpr EmitUdf(SqlBinaryOperation node, string udfName, OraToSnowContext context, string? udfFileName = null)
			=> this.EmitUdf(node, node.Left, node.Right, udfName, context, udfFileName);

		/// <summary>
		/// Passes left and right in that order to the named UDF. The call replaces the node, so the
		/// node's decorations are copied onto it.
		/// </summary>
		public SqlExpr EmitUdf(SqlBinaryOperation node, SqlExpr left, SqlExpr right, string udfName, OraToSnowContext context, string? udfFileName = null)
		{
			var sql = Sql;
			var args = new List<SqlArgumentBase>
			{
				sql.Argument(left),
				sql.Argument(right),
			};

			var argumentsList = sql.ArgumentList(args);
			var functionCall = context.UdfManager.GetUdfInvocation(udfName, argumentsList, context, fileName: udfFileName);

			context.CurrentItem.SourceBuilder.CopyDecorations(functionCall, node, true);
			return functionCall;
		}

		/// <summary>
		/// Wraps the expression in TO_DOUBLE so character operands can take part in numeric
		/// arithmetic.
		/// </summary>
		public SqlExpr CoerceCharToNumeric(SqlExpr expr)
		{
			var sql = Sql;
			var args = new List<SqlArgumentBase>
			{
				sql.Argument(expr),
			};

			var argumentsList = sql.ArgumentList(args);

			return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("TO_DOUBLE")), argumentsList);
		}

		/// <summary>
		/// Turns a day count into seconds before adding, so fractional days survive. For example,
		/// 1.5 days gives 1.5 * 86400 = 129600 seconds, which is negated when subtract is true.
		/// </summary>
		public SqlExpr EmitDateAddSeconds(SqlExpr date, SqlExpr numberOfDays, bool subtract, SqlBinaryOperation node, OraToSnowContext context)
		{

			SqlExpr secondsPerDay = Sql.Mult(numberOfDays, Sql.SignedNumericLiteral(Sql.Literal(SecondsPerDay)));
			if (subtract)
			{
				secondsPerDay = Sql.Negate(secondsPerDay);
			}

			var sql = Sql;
			List<SqlArgumentBase> emptyList =
			[
				Sql.Argument(Sql.SingleNameExpr(Sql.Ident(Second))),
				sql.Argument(secondsPerDay),
				Sql.Argument(date)
			];

			var args = sql.ArgumentList(emptyList);
			var functionCall = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("DATEADD")), args);
			context.CurrentItem.SourceBuilder.CopyDecorations(functionCall, node, true);
			return functionCall;
		}

		/// <summary>
		/// A null type becomes "unknown", which EmitEwi then checks for.
		/// </summary>
		private static string GetEwiMessageFormattedType(SqlSymbolType sqlSymbolType) => sqlSymbolType switch
		{
			not null => sqlSymbolType.ToString(),
			_ => Unknown,
		};

		/// <summary>
		/// A signed numeric literal, negated or not, becomes a day interval. For example, -3
		/// becomes an interval built from "-3 DAY". Any other literal is returned as it was
		/// written, keeping its negation. Non-literals give null.
		/// </summary>
		private static SqlExpr? GetValidOperand(SqlExpr rightValue)
		{
			SqlExpr? validOperand = null;

			// Look if right operand could refactor has a number
			var unaryExpr = rightValue as SqlNegate;
			var valueSolate = unaryExpr?.Expr ?? rightValue;

			// Parse operand that could be replace to add interval and add
			if (valueSolate is SqlSignedNumericLiteral integerNumber)
			{
				var sign = rightValue is SqlNegate ? "-" : string.Empty;

				var literal = Sql.Literal(sign + integerNumber.Literal.Text + " " + Day.ToUpper());
				validOperand = Sql.IntervalLiteral(literal);
			}
			else if (valueSolate is SqlLiteralExpr floatningValue)
			{
				validOperand = rightValue;
			}

			return validOperand;
		}
	}
}

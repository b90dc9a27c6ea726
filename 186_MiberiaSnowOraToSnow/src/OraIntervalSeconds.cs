/*
 * Snowflake SQL for Oracle INTERVAL DAY TO SECOND values, which are mapped to a plain decimal
 * count of seconds, is built here, along with the exported AST delegates that apply it. The
 * declaration replacer turns interval variables into DECIMAL(38,9) variables with a signed literal
 * initializer. Decorated subtractions become rounded DATEDIFF seconds, decorated additions become
 * TIMESTAMPADD calls, and one-argument TO_CHAR calls become a composed text rendering. Every date
 * arithmetic step works in NANOSECOND units. The replacers read precisions from the original
 * node's decorations and take operands from the node being rewritten.
 */
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using SelveDor.Lineage;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.OraToSnow
{
	public static class OraIntervalSecondsExpressionBuilder
	{
		/// <summary>
		/// Scale 9 matches nanosecond resolution, so a value scaled by NanosecondsPerSecond is a
		/// whole number.
		/// </summary>
		public const int SecondsTypePrecision = 38;
		public const int SecondsTypeScale = 9;

		private const string NanosecondsPerSecond = "1000000000";
		private const string SecondsPerNanosecond = "0.000000001";
		private const string SecondsPerDay = "86400";
		private const string TimeFormatPrefix = "HH24:MI:SS.FF";
		/// <summary>
		/// Used for the TIMESTAMP_NTZ(6) cast that stands in for LOCALTIMESTAMP.
		/// </summary>
		private const int LocalTimestampPrecision = 6;

		private static SqlEmit Sql => SqlEmit.Instance;

		public static SqlDataType SecondsType()
		{
			return Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.Decimal),
				Sql.DataTypeSize(
					Sql.LiteralPrecision(SecondsTypePrecision),
					true,
					Sql.LiteralPrecision(SecondsTypeScale)));
		}

		/// <summary>
		/// The argument must not be null. The sign is split off and emitted as a negation, e.g.
		/// "-1.5" gives Negate(1.5 as NumericDecimal), while "30" gives a NumericAnsi literal.
		/// </summary>
		public static SqlExpr SecondsLiteral(string seconds)
		{
			string magnitude = seconds.TrimStart('-');
			LiteralKind kind = magnitude.Contains('.')
				? LiteralKind.NumericDecimal
				: LiteralKind.NumericAnsi;
			SqlLiteralExpr literal = Sql.LiteralExpr(Sql.Literal(magnitude, kind));

			return seconds.StartsWith('-') ? Sql.Negate(literal) : literal;
		}

		/// <summary>
		/// Example: seconds 1.5 becomes TIMESTAMPADD(NANOSECOND, 1.5 * 1000000000, ts), which adds
		/// 1500000000 nanoseconds.
		/// </summary>
		public static SqlExpr AddSecondsToTimestamp(SqlExpr seconds, SqlExpr timestamp)
		{
			// TIMESTAMPADD takes a whole number of a unit. Interval values retain their precision,
			// so keep nanosecond precision to avoid rounding a fractional second away.
			return Call(
				"TIMESTAMPADD",
				DatePart(),
				Sql.Mult(seconds, Number(NanosecondsPerSecond, LiteralKind.NumericAnsi)),
				AsSessionTimestamp(timestamp));
		}

		/// <summary>
		/// The operand order gives a positive result when end is later than start.
		/// </summary>
		public static SqlExpr ElapsedSeconds(SqlExpr end, SqlExpr start, int fractionalPrecision)
		{
			return RoundedElapsedSeconds(AsSessionTimestamp(end), AsSessionTimestamp(start), fractionalPrecision);
		}

		/// <summary>
		/// Oracle's TO_CHAR(INTERVAL DAY TO SECOND) rendering:
		/// +/-DD HH24:MI:SS.FFn, with at least dayDigits day digits and fractionDigits fraction digits.
		///
		/// The rendering is composed from the mapped numeric: the day count is truncated, and the
		/// remainder within one day is passed to TIME_FROM_PARTS as nanoseconds.
		/// </summary>
		public static SqlExpr Format(SqlExpr seconds, int dayDigits, int fractionDigits)
		{
			// The test is strictly below zero, so a zero interval renders with '+'.
			SqlFunctionExpr sign = Call(
				"IFF",
				Sql.Lt(seconds, Number("0", LiteralKind.NumericAnsi)),
				Sql.LiteralExpr((SqlLiteral)"-"),
				Sql.LiteralExpr((SqlLiteral)"+"));
			SqlFunctionExpr magnitude = Call("ABS", seconds);
			// Casting the truncated day count to INTEGER keeps LPAD and LEN from seeing decimal
			// places.
			SqlExplicitCast days = Sql.ExplicitCast(
				Call("TRUNC", Sql.Div(magnitude, Number(SecondsPerDay, LiteralKind.NumericAnsi))),
				Sql.SimpleDataType((SqlTypeAliasKeywordBase)Sql.TypeAliasKeyword(SqlTypeAlias.Integer), null));
			// GREATEST widens the pad length when the day count has more digits than dayDigits, so
			// LPAD does not cut it. Example: days 1 with dayDigits 2 gives '01'.
			SqlFunctionExpr dayText = Call(
				"LPAD",
				days,
				Call(
					"GREATEST",
					Number(dayDigits.ToString(CultureInfo.InvariantCulture), LiteralKind.NumericAnsi),
					Call("LEN", days)),
				Sql.LiteralExpr((SqlLiteral)"0"));
			// MOD keeps the remainder under one day before it is converted to nanoseconds.
			// Example: -90061.5 s gives magnitude 90061.5, days 1, and remainder 3661.5 s =
			// 3661500000000 ns, i.e. 01:01:01.5. With fractionDigits 3 the result is '-01
			// 01:01:01.500'.
			SqlFunctionExpr timeOfDay = Call(
				"TIME_FROM_PARTS",
				Number("0", LiteralKind.NumericAnsi),
				Number("0", LiteralKind.NumericAnsi),
				Number("0", LiteralKind.NumericAnsi),
				Sql.Mult(
					Call("MOD", magnitude, Number(SecondsPerDay, LiteralKind.NumericAnsi)),
					Number(NanosecondsPerSecond, LiteralKind.NumericAnsi)));
			SqlFunctionExpr time = Call(
				"TO_CHAR",
				timeOfDay,
				Sql.LiteralExpr((SqlLiteral)(TimeFormatPrefix + fractionDigits.ToString(CultureInfo.InvariantCulture))));

			return Call("CONCAT", sign, dayText, Sql.LiteralExpr((SqlLiteral)" "), time);
		}

		/// <summary>
		/// Example: starts 2.5 s apart give DATEDIFF 2500000000 ns × 0.000000001 = 2.5, which is
		/// then rounded to fractionalPrecision digits.
		/// </summary>
		private static SqlExpr RoundedElapsedSeconds(SqlExpr end, SqlExpr start, int fractionalPrecision)
		{
			SqlFunctionExpr elapsedNanoseconds = Call("DATEDIFF", DatePart(), start, end);
			return Call(
				"ROUND",
				Sql.Mult(elapsedNanoseconds, Number(SecondsPerNanosecond, LiteralKind.NumericDecimal)),
				Number(fractionalPrecision.ToString(CultureInfo.InvariantCulture), LiteralKind.NumericAnsi));
		}

		/// <summary>
		/// Only a bare name reading LOCALTIMESTAMP, matched case-insensitively, is replaced, with
		/// CURRENT_TIMESTAMP cast to TIMESTAMP_NTZ(6). Any other expression is returned unchanged.
		/// </summary>
		private static SqlExpr AsSessionTimestamp(SqlExpr timestamp)
		{
			if (timestamp is SqlSingleNameExpr name &&
				name.GetName(NameFormat.Unquoted).Equals("LOCALTIMESTAMP", StringComparison.OrdinalIgnoreCase))
			{
				return Sql.ExplicitCast(
					Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("CURRENT_TIMESTAMP")), null),
					Sql.DateTimeType(
						Sql.TimestampNTZ(Sql.DataTypeSize(Sql.LiteralPrecision(LocalTimestampPrecision), null, null))));
			}

			return timestamp;
		}

		/// <summary>
		/// Shared by DATEDIFF and TIMESTAMPADD, so both directions scale by the same nanosecond
		/// factor.
		/// </summary>
		private static SqlExpr DatePart()
		{
			return Sql.SingleNameExpr(Sql.Ident("NANOSECOND"));
		}

		private static SqlExpr Number(string text, LiteralKind kind)
		{
			return Sql.LiteralExpr(Sql.Literal(text, kind));
		}

		private static SqlFunctionExpr Call(string functionName, params SqlExpr[] arguments)
		{
			return Sql.FunctionExpr(
				Sql.SingleNameExpr(Sql.Ident(functionName)),
				Sql.ArgumentList(
					arguments.Select(argument => (SqlArgumentBase)Sql.Argument(argument)).ToList()));
		}
	}

	/// <summary>
	/// Applies only when the variable is decorated as interval seconds and both the precisions and
	/// the initial value can be read.
	/// </summary>
	[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
	public class OraToSSIntervalSecondsDeclarationReplacer
		: OraToSSSingleReplaceAstDelegate<OraPlVariableDeclaration, ISqlDeclarationItem, OraToSnowContext>
	{
		public override PriorityLevel SCPriority => PriorityLevel.Medium;

		protected override bool CustomIsApplicable(OraPlVariableDeclaration node, OraToSnowContext context)
		{
			return OraDecorations.IsIntervalSecondsVariable(node, context.ItemInstance)
				&& OraIntervalDayToSecondDeclarationReader.TryGetPrecisions(
					node, out int leadingPrecision, out int fractionalPrecision)
				&& OraIntervalDayToSecondDeclarationReader.TryGetInitialSeconds(
					node, leadingPrecision, fractionalPrecision, out _);
		}

		protected override void BeforeChildren(OraPlVariableDeclaration node, OraToSnowContext ctx)
		{
			ctx.Visitor.SkipChildren(false);
		}

		/// <summary>
		/// The reads are repeated here and their results are trusted because CustomIsApplicable
		/// already required both to succeed. initialSeconds can still come back null.
		/// </summary>
		protected override ISqlDeclarationItem NewNode(OraPlVariableDeclaration node, OraToSnowContext ctx)
		{
			OraIntervalDayToSecondDeclarationReader.TryGetPrecisions(node, out int leadingPrecision, out int fractionalPrecision);
			OraIntervalDayToSecondDeclarationReader.TryGetInitialSeconds(node, leadingPrecision, fractionalPrecision, out string initialSeconds);
			SqlDataTypeAttribute dataType = Sql.DataTypeAttribute(OraIntervalSecondsExpressionBuilder.SecondsType());
			// Without an initial value the variable is declared with no initializer. Otherwise the
			// original assignment operator is kept and paired with the signed seconds literal.
			if (initialSeconds == null)
			{
				return Sql.LocalVariableDeclare(node.VariablesNames, dataType, null);
			}

			var assignment = Sql.LocalVariableAssignExpression(
				node.AssignExpression.Value.Assignment,
				OraIntervalSecondsExpressionBuilder.SecondsLiteral(initialSeconds));

			return Sql.LocalVariableDeclare(node.VariablesNames, dataType, assignment);
		}
	}

	/// <summary>
	/// Applies to subtractions whose decorations give an interval-seconds precision. The leading
	/// precision is ignored.
	/// </summary>
	[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
	public class OraToSSIntervalSecondsElapsedReplacer
		: OraToSSSingleReplaceAstDelegate<SqlBinaryOperation, SqlExpr, OraToSnowContext>
	{
		public override PriorityLevel SCPriority => PriorityLevel.High;

		protected override bool CustomIsApplicable(SqlBinaryOperation node, OraToSnowContext context)
		{
			return node is SqlMinus
				&& OraDecorations.TryGetIntervalSecondsPrecision(
					node, context.ItemInstance, out int leadingPrecision, out int fractionalPrecision);
		}

		protected override SqlExpr NewNode(SqlBinaryOperation node, OraToSnowContext ctx)
		{
			// Decorations are attached to the original node, so precision is read from
			// ctx.OriginalNode while the operands come from the node already rewritten. When the
			// original is not a binary operation, nothing is replaced.
			if (ctx.OriginalNode is not SqlBinaryOperation original)
			{
				return node;
			}

			OraDecorations.TryGetIntervalSecondsPrecision(
				original, ctx.ItemInstance, out _, out int fractionalPrecision);
			// Left is treated as the end and Right as the start, so a - b yields the seconds
			// elapsed from b to a. The replacement also carries an INTERVAL_SECONDS issue
			// decoration.
			SqlExpr replacement = OraIntervalSecondsExpressionBuilder.ElapsedSeconds(
				node.Left, node.Right, fractionalPrecision);
			EwiProcessor.AddEwiDecoration(replacement, original, ctx, IssueName.INTERVAL_SECONDS);
			return replacement;
		}
	}

	[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
	public class OraToSSIntervalSecondsTimestampAdditionReplacer
		: OraToSSSingleReplaceAstDelegate<SqlBinaryOperation, SqlExpr, OraToSnowContext>
	{
		public override PriorityLevel SCPriority => PriorityLevel.High;

		protected override bool CustomIsApplicable(SqlBinaryOperation node, OraToSnowContext context)
		{
			return node is SqlPlus && OraDecorations.IsIntervalSecondsTimestampAddition(node, context.ItemInstance);
		}

		protected override SqlExpr NewNode(SqlBinaryOperation node, OraToSnowContext ctx)
		{
			// The left operand is passed as the seconds amount and the right as the timestamp.
			return OraIntervalSecondsExpressionBuilder.AddSecondsToTimestamp(node.Left, node.Right);
		}
	}

	[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
	public class OraToSSIntervalSecondsToCharReplacer
		: OraToSSSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
	{
		public override PriorityLevel SCPriority => PriorityLevel.Medium;

		protected override object SelectionKey => "TO_CHAR";

		protected override bool CustomIsApplicable(SqlFunctionExpr node, OraToSnowContext context)
		{
			// Only single-argument TO_CHAR is rewritten, so a call with a format argument is left
			// alone.
			return node.ArgumentList.Arguments.Count == 1
				&& OraDecorations.TryGetIntervalSecondsPrecision(
					node, context.ItemInstance, out _, out _);
		}

		protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
		{
			if (ctx.OriginalNode is not SqlFunctionExpr original)
			{
				return node;
			}

			// The leading precision supplies the minimum day digits and the fractional precision
			// supplies the FF digit count. The original call is marked as a transformation.
			OraDecorations.TryGetIntervalSecondsPrecision(
				original, ctx.ItemInstance, out int dayDigits, out int fractionDigits);
			AssessmentDecorations.SetMigrationStatus(original, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
			return OraIntervalSecondsExpressionBuilder.Format(
				node.ArgumentList.Arguments.First.ToRegularArgument().Expr, dayDigits, fractionDigits);
		}
	}
}

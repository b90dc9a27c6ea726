using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Keyword = Miberia.Transact.Sql.Ast.Keyword;

namespace Miberia.Snow.TSqlToSnow.Procedure
{
	/// <summary>
	/// Converts SQL Server <c>expr AT TIME ZONE tz</c> into Snowflake.
	/// <list type="bullet">
	/// <item>Literal zone over a literal DATETIME/DATETIME2/SMALLDATETIME cast
	/// → <c>TIMESTAMP_TZ_FROM_PARTS(year, month, day, hour, minute, second, nanosecond,
	/// 'Iana/Zone')</c>, with the value rounded to the precision of the cast type.</item>
	/// <item>Literal zone over any other operand →
	/// <c>CONVERT_TIMEZONE('Iana/Zone', operand)</c>.</item>
	/// <item>Windows zone name literal (CT, PST, …) → mapped IANA literal; an unknown
	/// name leaves the node as it is and adds an EWI.</item>
	/// <item>Zone given by an expression → runtime CASE lookup from Windows zone names
	/// to IANA names.</item>
	/// </list>
	/// Chains (<c>x AT TIME ZONE a AT TIME ZONE b</c>) are gathered in one visit and
	/// become <c>CONVERT_TIMEZONE(first zone, last zone, operand)</c>.
	/// </summary>
	[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
	[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
	public class TSqlAtTimeZoneReplacer : TSqlSingleReplaceAstDelegate<SqlDateTimeFactor, SqlExpr, TSqlToSnowContext>
	{
		private const string CURRENTTIMESTAMP = "CURRENT_TIMESTAMP";
		private const string UTCZONE = "UTC";
		private const string UTCOFFSETSUFFIX = " +00:00";
		private const string NAIVETIMESTAMPFORMAT = "YYYY-MM-DD HH24:MI:SS.FF9";
		private const string OFFSETTIMESTAMPFORMAT = "YYYY-MM-DD HH24:MI:SS.FF9 TZH:TZM";

		protected override bool IsApplicable(SqlDateTimeFactor node, TSqlToSnowContext context)
		{
			return node.TimeZone.Specifier is SqlIntervalTimeZoneSpecifier;
		}

		protected override bool ReplaceNode(SqlDateTimeFactor node, TSqlToSnowContext ctx, out SqlExpr result)
		{
			// Cascade skip: the parent of a converted node may be a further AT TIME ZONE
			// link (outer of a chain, or a redundant middle link). The chain visit
			// gathers everything iteratively, so treat the parent as already processed
			// instead of chaining a nested CONVERT_TIMEZONE.
			if (ctx.Parent is SqlAtTimeZone || ctx.Parent is SqlIntervalTimeZoneSpecifier) { result = node; return true; }

			var source = node.Primary;
			// IANA literal for literal Windows names ("CT"), runtime CASE lookup for
			// dynamic operands.
			var zones = new List<SqlExpr>();
			int dynamicTransitions = 0;
			SqlExpr lastDynamicZone = null;

			SqlIntervalTimeZoneSpecifier interval = node.TimeZone.Specifier as SqlIntervalTimeZoneSpecifier;
			if (interval is null) { result = node; return false; }

			var current = interval.Interval;
			// Walks a chain of nested AT TIME ZONE nodes iteratively; each pass takes one zone and
			// moves to the inner interval until no further link remains.
			while (true)
			{
				SqlExpr zoneExpr;
				SqlExpr next = null;
				if (current is SqlDateTimeFactor df && df.TimeZone.Specifier is SqlIntervalTimeZoneSpecifier nestedSpec)
				{
					zoneExpr = df.Primary;
					next = nestedSpec.Interval;
				}
				else
				{
					zoneExpr = current;
				}

				if (zoneExpr is SqlLiteralExpr lit)
				{
					// Window-style literal ("CT")?
					string iana = WindowsToIanaTimeZoneMapping.TryGetIana(lit.Literal.Text.Trim('\''), out var resolved) ? resolved : null;
					// Any unmapped literal zone stops the whole conversion: the original node is
					// returned unchanged with an EWI, even if other links in the chain resolved.
					if (iana is null)
					{
						result = node;
						EwiProcessor.AddEwiDecoration(result, ctx, IssueName.AtTimeZoneUnknownZone);
						return true;
					}
					zones.Add(Sql.LiteralExpr(iana));
				}
				else
				{
					// Dynamic operand: resolve the Windows zone name at runtime.
					zones.Add(BuildRuntimeZoneLookup(zoneExpr));
					lastDynamicZone = zoneExpr;
					dynamicTransitions++;
				}

				if (next is null) break;
				current = next;
			}

			// CURRENT_TIMESTAMP is flagged because it always matches the current UTC time after
			// conversion.
			if (IsCurrentTimeStamp(source)) // It will always throw an EWI.
			{
				EwiProcessor.AddEwiDecoration(source, ctx, IssueName.CurrentTimestampWillAlwaysMatchUtcCurrentTime, CommentPos.Right);
			}

			var original = OriginalOperand(source, ctx);

			// Fold literal DATETIME cast sources into TIMESTAMP_TZ_FROM_PARTS.
			if (zones.Count == 1 && dynamicTransitions == 0
				&& IsNaiveDateTimeCast(original)
				&& zones[0] is SqlLiteralExpr literalZoneExpr
				&& TryGetLiteralDateTime(original, out var wallClock))
			{
				result = BuildTimestampTzFromParts(wallClock, literalZoneExpr.Literal.Text.Trim('\''));
				return true;
			}

			// For chains only the first and last zones matter, as the conversion maps source zone
			// to target zone directly.
			if (zones.Count > 1)
			{
				result = ConvertTimezone(new[] { zones[0], zones[zones.Count - 1], source });
				return true;
			}

			// A single dynamic zone needs the operand type to pick between a plain shift and
			// localising a naive value.
			if (dynamicTransitions == 1 && lastDynamicZone != null)
			{
				result = EmitSingleRuntimeZone(source, zones[0], lastDynamicZone, ctx);
				return true;
			}

			// One literal zone over a non-foldable operand becomes a two-argument
			// CONVERT_TIMEZONE.
			result = ConvertTimezone(new[] { zones[0], source });
			return true;
		}

		// Operand of the original, not yet replaced node; falls back to the current operand.
		private static SqlExpr OriginalOperand(SqlExpr sourceExpr, TSqlToSnowContext ctx)
		{
			if (ctx.OriginalNode is SqlDateTimeFactor df) return df.Primary;
			return sourceExpr;
		}

		// CAST(expr AS <T-SQL date/time type>).
		private static bool TryGetDateTimeCast(SqlExpr expr, out SqlCastSpecification cast, out TSqlDateTimes datetime)
		{
			cast = null;
			datetime = null;
			if (expr is SqlCastSpecification c
				&& c.Target is SqlCastTargetType ct
				&& ct.TypeTarget is SqlDateTimeType dt
				&& dt.DateTime is TSqlDateTimes d)
			{
				cast = c;
				datetime = d;
				return true;
			}
			return false;
		}

		// Does Snowflake misread literal DATETIME/DATETIME2 cast source? DATETIMEOFFSET preserves own zone — skip.
		private static bool IsNaiveDateTimeCast(SqlExpr expr)
		{
			if (!TryGetDateTimeCast(expr, out _, out var datetime)) return false;
			// DATETIMEOFFSET is excluded because it already has its own offset and must not be
			// re-read in the target zone.
			var kind = datetime.Alias.Kind;
			return kind == Keyword.Datetime || kind == Keyword.Datetime2 || kind == Keyword.Smalldatetime;
		}

		// Cast-string parse + per-AST precision/SmallDateTime rounding.
		private static bool TryGetLiteralDateTime(SqlExpr expr, out DateTime value)
		{
			value = default;
			if (TryGetDateTimeCast(expr, out var cast, out var datetime)
				&& cast.CastOperand.Operand.HasValue1
				&& cast.CastOperand.Operand.Value1 is SqlLiteralExpr lit
				&& DateTime.TryParse(lit.Literal.Text.Trim('\''), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out value))
			{
				value = RoundToCastType(value, datetime);
				return true;
			}
			return false;
		}

		private static DateTime RoundToCastType(DateTime value, TSqlDateTimes datetime)
		{
			if (datetime.Alias.Kind == Keyword.Smalldatetime) return RoundToSqlSmallDateTime(value);
			if (datetime.Alias.Kind == Keyword.Datetime) return RoundToSqlDateTime(value);
			if (datetime.Alias.Kind != Keyword.Datetime2) return value;

			// With no declared precision DATETIME2 defaults to 7 digits; out-of-range sizes are
			// clamped into 0..7 so the power never goes negative.
			var precision = 7;
			if (datetime.GetSize() is ITypeSize size && size.HasPrecision)
				precision = (int)size.Precision;
			if (precision < 0) precision = 0;
			if (precision > 7) precision = 7;
			// DATETIME2(p) keeps 10^-p seconds, so the unit in 100 ns ticks is 10^(7-p); e.g. p=3
			// rounds to 10,000 ticks, and p=7 leaves the value untouched.
			return RoundToTickUnit(value, (long)Math.Pow(10, 7 - precision));
		}

		private static DateTime RoundToSqlSmallDateTime(DateTime value)
		{
			// SMALLDATETIME keeps whole minutes; a value 29.999 s or more past the minute rounds
			// up, e.g. 10:15:29.999 becomes 10:16, while 10:15:29.998 stays 10:15.
			long remainder = value.Ticks % 600_000_000L;   // ticks past the minute
			long ticks = value.Ticks - remainder;
			if (remainder >= 299_990_000L) ticks += 600_000_000L;
			return new DateTime(ticks, value.Kind);
		}

		private static DateTime RoundToSqlDateTime(DateTime value)
		{
			long time = value.Ticks % 864_000_000_000L;    // ticks past midnight
			// DATETIME stores time in 1/300 s steps; milliseconds are scaled to thirds, rounded,
			// and mapped back, giving the .000/.003/.007 endings, e.g. .005 ms input yields .007.
			long rounded = ((time / 10_000 * 3 + 5) / 10 * 10 + 1) / 3;
			// Adding the rounded milliseconds to midnight lets .998/.999 carry into the next
			// second or day, which the tick arithmetic handles without a field overflow.
			return new DateTime(value.Ticks - time + rounded * 10_000, value.Kind);
		}

		private static DateTime RoundToTickUnit(DateTime value, long unitTicks)
		{
			if (unitTicks <= 1) return value;
			long remainder = value.Ticks % unitTicks;
			long ticks = value.Ticks - remainder;
			// Half a unit or more rounds up, so ties round away from zero on positive tick counts.
			if (remainder * 2 >= unitTicks) ticks += unitTicks;
			return new DateTime(ticks, value.Kind);
		}

		// TIMESTAMP_TZ_FROM_PARTS(year, month, day, hour, minute, second, nanosecond, zone).
		// Ticks past the second × 100 give the nanosecond part.
		private static SqlExpr BuildTimestampTzFromParts(DateTime wallClock, string iana)
		{
			// Ticks past the second times 100 give nanoseconds, e.g. 1,234,567 ticks become
			// 123,456,700 ns, always below one billion and within int range.
			int nanoseconds = (int)(wallClock.Ticks % TimeSpan.TicksPerSecond * TimeSpan.NanosecondsPerTick);

			var arguments = new List<SqlArgumentBase>
			{
				Sql.Argument(Sql.LiteralExpr(wallClock.Year)),
				Sql.Argument(Sql.LiteralExpr(wallClock.Month)),
				Sql.Argument(Sql.LiteralExpr(wallClock.Day)),
				Sql.Argument(Sql.LiteralExpr(wallClock.Hour)),
				Sql.Argument(Sql.LiteralExpr(wallClock.Minute)),
				Sql.Argument(Sql.LiteralExpr(wallClock.Second)),
				Sql.Argument(Sql.LiteralExpr(nanoseconds)),
				Sql.Argument(Sql.LiteralExpr(iana)),
			};

			return Sql.FunctionExpr(
				Sql.SingleNameExpr("TIMESTAMP_TZ_FROM_PARTS"),
				Sql.ArgumentList(arguments));
		}

		// CASE UPPER(zone) WHEN 'CT' THEN 'America/Chicago' … ELSE zone END — one WHEN per Windows zone; ELSE preserves the raw input.
		private static SqlExpr BuildRuntimeZoneLookup(SqlExpr zoneExpr)
		{
			var options = new List<SqlCaseOption>(WindowsToIanaTimeZoneMapping.Entries.Count + 1);
			foreach (var pair in WindowsToIanaTimeZoneMapping.Entries)
			{
				// Keys are uppercased to match UPPER(zone), making the runtime comparison
				// case-insensitive.
				options.Add(Sql.CaseWhen(Sql.LiteralExpr(pair.Key.ToUpperInvariant()), Sql.LiteralExpr(pair.Value)));
			}
			// ELSE returns the raw input, so IANA names pass through the lookup unchanged.
			options.Add(Sql.CaseElse(zoneExpr));

			return Sql.CaseExpr(
				TSqlFunctionCallBuilder.Call("UPPER", zoneExpr),
				Sequence.Create(options));
		}

		// Type of the original operand, resolved through the symbol table.
		private static SqlSymbolType ResolveOperandType(SqlExpr sourceExpr, TSqlToSnowContext ctx)
		{
			var original = OriginalOperand(sourceExpr, ctx);
			return TSqlTypeSolver.Instance.GetType(
				original,
				key => ctx.SymbolResolver.GetSymbol(key),
				null,
				false);
		}

		// TIMESTAMP_TZ source → UTC alias shift; naive operand → lift into source zone then shift.
		private static SqlExpr EmitSingleRuntimeZone(
			SqlExpr sourceExpr,
			SqlExpr targetZone,
			SqlExpr runtimeZone,
			TSqlToSnowContext ctx)
		{
			var operandType = ResolveOperandType(sourceExpr, ctx);
			// A TIMESTAMP_TZ already carries its own offset, so only the target shift is needed.
			if (operandType != null && operandType == SqlType.Timestamptz)
			{
				return ConvertTimezone(targetZone, sourceExpr);
			}

			var runtimeZoneLookup = BuildRuntimeZoneLookup(runtimeZone);
			return LocalizeIntoRuntimeZone(sourceExpr, targetZone, runtimeZoneLookup);
		}

		// Naive operand → lift into runtime IANA zone, pin instant, shift into target.
		private static SqlExpr LocalizeIntoRuntimeZone(SqlExpr sourceExpr, SqlExpr toUtcZone, SqlExpr backToZone)
		{
			// The naive value is first read as wall-clock time in the given zone and converted to
			// UTC.
			var lifted = ConvertTimezone(toUtcZone, Sql.LiteralExpr(UTCZONE), sourceExpr);
			// The UTC result is pinned with an explicit offset before the final shift so it is not
			// reinterpreted in the session zone.
			return ConvertTimezone(backToZone, PinUtcInstant(lifted));
		}

		// TO_VARCHAR(UTC naive) + ' +00:00' → TO_TIMESTAMP_TZ; +00:00 stops Snowflake re-gauging on cascade.
		private static SqlExpr PinUtcInstant(SqlExpr utcInstant)
		{
			var utcText = TSqlFunctionCallBuilder.Call(
				"TO_VARCHAR",
				utcInstant,
				Sql.LiteralExpr(NAIVETIMESTAMPFORMAT));

			var pinned = TSqlFunctionCallBuilder.Call(
				"CONCAT",
				utcText,
				Sql.LiteralExpr(UTCOFFSETSUFFIX));

			return TSqlFunctionCallBuilder.Call(
				"TO_TIMESTAMP_TZ",
				pinned,
				Sql.LiteralExpr(OFFSETTIMESTAMPFORMAT));
		}

		private static SqlExpr ConvertTimezone(params SqlExpr[] arguments)
		{
			return TSqlFunctionCallBuilder.Call("CONVERT_TIMEZONE", arguments);
		}

		private bool IsCurrentTimeStamp(SqlExpr expr)
		{
			string name = expr switch
			{
				SqlFunctionExpr functionExpr => functionExpr.GetFunctionName(NameFormat.Plain),
				TSqlSingleNameExpr nameExpr => nameExpr.Name.Text,
				_ => null
			};

			if (name is null)
			{
				return false;
			}

			return name.Equals(CURRENTTIMESTAMP, StringComparison.OrdinalIgnoreCase);
		}
	}
}

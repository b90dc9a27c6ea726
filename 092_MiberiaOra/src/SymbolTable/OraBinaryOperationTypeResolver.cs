/*
 * Works out the result type of a binary plus, minus, multiply or divide expression from its two
 * operand types, layering its own type-pair rules over the inherited resolver. Each operator
 * method first passes both operands through NormalizeType, then looks the pair up in a table
 * shared by all four operators, then in a table for that operator alone, and returns the first
 * match. When neither table has the pair, Float and Number are swapped for Double and Decimal and
 * the base class resolves it. The tables are filled once per instance and only read afterwards.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Ora.SymbolTable
{
	/// <summary>
	/// Only the four operator methods are overridden; everything else, including NormalizeType,
	/// comes from the base resolver.
	/// </summary>
	public class OraBinaryOperationTypeResolver : AnsiBinaryOperationTypeResolver
	{
		/// <summary>
		/// Built once at type initialisation and handed out through Instance, so callers normally
		/// share one object and one set of tables.
		/// </summary>
		private static OraBinaryOperationTypeResolver instance = new OraBinaryOperationTypeResolver();
		/// <summary>
		/// Pairs whose result type is the same for all four operators, checked before any
		/// operator-specific table. If a pair also appeared in an operator table, this entry would
		/// win. For example, Time with Integer yields ExactNumeric whichever operator is used.
		/// Every pair is listed in both operand orders.
		/// </summary>
		private readonly Dictionary<TypeKey, SqlSymbolType> anyOperator = new()
		{
			{ new(SqlType.Date, SqlType.ExactNumeric), SqlPredefinedTypes.Date },
			{ new(SqlType.ExactNumeric, SqlType.Date), SqlPredefinedTypes.Date },
			{ new(SqlType.ExactNumeric, SqlType.Number), SqlPredefinedTypes.Number },
			{ new(SqlType.Number, SqlType.ExactNumeric), SqlPredefinedTypes.Number },
			{ new(SqlType.ExactNumeric, SqlType.Float), SqlPredefinedTypes.Float },
			{ new(SqlType.Float, SqlType.ExactNumeric), SqlPredefinedTypes.Float },
			{ new(SqlType.ExactNumeric, SqlType.Decimal), SqlPredefinedTypes.ExactNumeric },
			{ new(SqlType.Decimal, SqlType.ExactNumeric), SqlPredefinedTypes.ExactNumeric },
			{ new(SqlType.ExactNumeric, SqlType.Double), SqlPredefinedTypes.AproxNumeric },
			{ new(SqlType.Double, SqlType.ExactNumeric), SqlPredefinedTypes.AproxNumeric },
			{ new(SqlType.Date, SqlType.Time), SqlPredefinedTypes.Date },
			{ new(SqlType.Time, SqlType.Date), SqlPredefinedTypes.Date },
			{ new(SqlType.Time, SqlType.Number), SqlPredefinedTypes.ExactNumeric },
			{ new(SqlType.Number, SqlType.Time), SqlPredefinedTypes.ExactNumeric },
			{ new(SqlType.Time, SqlType.Float), SqlPredefinedTypes.AproxNumeric },
			{ new(SqlType.Float, SqlType.Time), SqlPredefinedTypes.AproxNumeric },
			{ new(SqlType.Time, SqlType.Integer), SqlPredefinedTypes.ExactNumeric },
			{ new(SqlType.Integer, SqlType.Time), SqlPredefinedTypes.ExactNumeric }
		};
		/// <summary>
		/// Extra pairs for plus only. Date and Timestamp combined with Interval keep the date-like
		/// operand's type, and two Intervals give an Interval.
		/// </summary>
		private readonly Dictionary<TypeKey, SqlSymbolType> plus = new()
		{
			{ new(SqlType.Date, SqlType.Interval), SqlPredefinedTypes.Date },
			{ new(SqlType.Interval, SqlType.Date), SqlPredefinedTypes.Date },
			{ new(SqlType.Timestamp, SqlType.Interval), SqlPredefinedTypes.Timestamp },
			{ new(SqlType.Interval, SqlType.Timestamp), SqlPredefinedTypes.Timestamp },
			{ new(SqlType.Interval, SqlType.Interval), SqlPredefinedTypes.Interval },
			{ new(SqlType.Timestamp, SqlType.Timestamp), SqlPredefinedTypes.Timestamp },
			{ new(SqlType.Date, SqlType.Number), SqlPredefinedTypes.Date },
			{ new(SqlType.Number, SqlType.Date), SqlPredefinedTypes.Date },
			{ new(SqlType.Date, SqlType.Float), SqlPredefinedTypes.Date },
			{ new(SqlType.Float, SqlType.Date), SqlPredefinedTypes.Date },
			{ new(SqlType.Date, SqlType.Decimal), SqlPredefinedTypes.Date },
			{ new(SqlType.Decimal, SqlType.Date), SqlPredefinedTypes.Date },
			{ new(SqlType.Date, SqlType.Double), SqlPredefinedTypes.Date },
			{ new(SqlType.Double, SqlType.Date), SqlPredefinedTypes.Date },
			{ new(SqlType.Date, SqlType.Integer), SqlPredefinedTypes.Date },
			{ new(SqlType.Integer, SqlType.Date), SqlPredefinedTypes.Date },
			{ new(SqlType.Timestamp, SqlType.Number), SqlPredefinedTypes.Date },
			{ new(SqlType.Number, SqlType.Timestamp), SqlPredefinedTypes.Date },
			{ new(SqlType.Timestamp, SqlType.Float), SqlPredefinedTypes.Date },
			{ new(SqlType.Float, SqlType.Timestamp), SqlPredefinedTypes.Date },
			{ new(SqlType.Timestamp, SqlType.Decimal), SqlPredefinedTypes.Date },
			{ new(SqlType.Decimal, SqlType.Timestamp), SqlPredefinedTypes.Date },
			{ new(SqlType.Timestamp, SqlType.Double), SqlPredefinedTypes.Date },
			{ new(SqlType.Double, SqlType.Timestamp), SqlPredefinedTypes.Date },
			{ new(SqlType.Timestamp, SqlType.Integer), SqlPredefinedTypes.Date },
			{ new(SqlType.Integer, SqlType.Timestamp), SqlPredefinedTypes.Date },
		};
		/// <summary>
		/// Extra pairs for minus only. Date minus Date and Timestamp minus Timestamp give Float,
		/// where most other pairs with a date-like operand give Date. Both operand orders are
		/// listed even for pairs such as Interval minus Date.
		/// </summary>
		private readonly Dictionary<TypeKey, SqlSymbolType> minus = new()
		{
			{ new(SqlType.Date, SqlType.Date), SqlPredefinedTypes.Float },
			{ new(SqlType.Date, SqlType.Timestamp), SqlPredefinedTypes.Date },
			{ new(SqlType.Timestamp, SqlType.Date), SqlPredefinedTypes.Date },
			{ new(SqlType.Date, SqlType.Interval), SqlPredefinedTypes.Date },
			{ new(SqlType.Interval, SqlType.Date), SqlPredefinedTypes.Date },
			{ new(SqlType.Timestamp, SqlType.Timestamp), SqlPredefinedTypes.Float },
			{ new(SqlType.Timestamp, SqlType.Interval), SqlPredefinedTypes.Timestamp },
			{ new(SqlType.Interval, SqlType.Timestamp), SqlPredefinedTypes.Timestamp },
			{ new(SqlType.Interval, SqlType.Interval), SqlPredefinedTypes.Interval },
			{ new(SqlType.Date, SqlType.Number), SqlPredefinedTypes.Date },
			{ new(SqlType.Number, SqlType.Date), SqlPredefinedTypes.Date },
			{ new(SqlType.Date, SqlType.Decimal), SqlPredefinedTypes.Date },
			{ new(SqlType.Decimal, SqlType.Date), SqlPredefinedTypes.Date },
			{ new(SqlType.Date, SqlType.Double), SqlPredefinedTypes.Date },
			{ new(SqlType.Double, SqlType.Date), SqlPredefinedTypes.Date },
			{ new(SqlType.Date, SqlType.Float), SqlPredefinedTypes.Date },
			{ new(SqlType.Float, SqlType.Date), SqlPredefinedTypes.Date },
			{ new(SqlType.Timestamp, SqlType.Number), SqlPredefinedTypes.Date },
			{ new(SqlType.Number, SqlType.Timestamp), SqlPredefinedTypes.Date },
			{ new(SqlType.Timestamp, SqlType.Float), SqlPredefinedTypes.Date },
			{ new(SqlType.Float, SqlType.Timestamp), SqlPredefinedTypes.Date },
			{ new(SqlType.Timestamp, SqlType.Decimal), SqlPredefinedTypes.Date },
			{ new(SqlType.Decimal, SqlType.Timestamp), SqlPredefinedTypes.Date },
			{ new(SqlType.Timestamp, SqlType.Double), SqlPredefinedTypes.Date },
			{ new(SqlType.Double, SqlType.Timestamp), SqlPredefinedTypes.Date },
			{ new(SqlType.Date, SqlType.Integer), SqlPredefinedTypes.Date },
			{ new(SqlType.Integer, SqlType.Date), SqlPredefinedTypes.Date },
			{ new(SqlType.Timestamp, SqlType.Integer), SqlPredefinedTypes.Date },
			{ new(SqlType.Integer, SqlType.Timestamp), SqlPredefinedTypes.Date },
		};
		/// <summary>
		/// Extra pairs for multiply only. Each pairs Interval with one numeric type, in both
		/// orders.
		/// </summary>
		private readonly Dictionary<TypeKey, SqlSymbolType> multi = new()
		{
			{ new(SqlType.Interval, SqlType.Number), SqlPredefinedTypes.Date },
			{ new(SqlType.Number, SqlType.Interval), SqlPredefinedTypes.Date },
			{ new(SqlType.Interval, SqlType.Float), SqlPredefinedTypes.Date },
			{ new(SqlType.Float, SqlType.Interval), SqlPredefinedTypes.Date },
			{ new(SqlType.Interval, SqlType.Decimal), SqlPredefinedTypes.Date },
			{ new(SqlType.Decimal, SqlType.Interval), SqlPredefinedTypes.Date },
			{ new(SqlType.Interval, SqlType.Double), SqlPredefinedTypes.Date },
			{ new(SqlType.Double, SqlType.Interval), SqlPredefinedTypes.Date },
			{ new(SqlType.Interval, SqlType.Integer), SqlPredefinedTypes.Date },
			{ new(SqlType.Integer, SqlType.Interval), SqlPredefinedTypes.Date }
		};
		/// <summary>
		/// Extra pairs for divide only. The keys and results match the multiply table entry for
		/// entry.
		/// </summary>
		private readonly Dictionary<TypeKey, SqlSymbolType> div = new()
		{
			{ new(SqlType.Interval, SqlType.Number), SqlPredefinedTypes.Date },
			{ new(SqlType.Number, SqlType.Interval), SqlPredefinedTypes.Date },
			{ new(SqlType.Interval, SqlType.Float), SqlPredefinedTypes.Date },
			{ new(SqlType.Float, SqlType.Interval), SqlPredefinedTypes.Date },
			{ new(SqlType.Interval, SqlType.Decimal), SqlPredefinedTypes.Date },
			{ new(SqlType.Decimal, SqlType.Interval), SqlPredefinedTypes.Date },
			{ new(SqlType.Interval, SqlType.Double), SqlPredefinedTypes.Date },
			{ new(SqlType.Double, SqlType.Interval), SqlPredefinedTypes.Date },
			{ new(SqlType.Interval, SqlType.Integer), SqlPredefinedTypes.Date },
			{ new(SqlType.Integer, SqlType.Interval), SqlPredefinedTypes.Date }
		};
		/// <summary>
		/// Protected, so only derived classes can create further instances; other callers go
		/// through Instance.
		/// </summary>
		protected OraBinaryOperationTypeResolver() { }

		/// <summary>
		/// Always returns the one object created at type initialisation.
		/// </summary>
		public static OraBinaryOperationTypeResolver Instance => instance;
		/// <summary>
		/// Resolves the type of left + right. The order of the operands matters only as far as the
		/// table keys do; the tables themselves list both orders.
		/// </summary>
		public override SqlSymbolType ResolvePlusOperationType(SqlType leftType, SqlType rightType)
		{
			// Both operands are normalised before any lookup, because the tables are keyed on the
			// normalised types.
			leftType = NormalizeType(leftType);
			rightType = NormalizeType(rightType);
			// The shared table goes first. For example, if the operands normalise to Date and
			// ExactNumeric, this returns Date without reaching the plus table.
			if (anyOperator.TryGetValue(new(leftType, rightType), out SqlSymbolType result)) return result;
			// For example, if the operands normalise to Date and Interval, the shared table misses
			// and this returns Date.
			if (plus.TryGetValue(new(leftType, rightType), out result)) return result;
			// Reached when neither table has the pair. For example, Number + Float reaches the
			// base class as Decimal + Double.
			return base.ResolvePlusOperationType(AsAnsiNumeric(leftType), AsAnsiNumeric(rightType));
		}

		/// <summary>
		/// Same lookup order as plus, with the minus table second. For example, if both operands
		/// normalise to Timestamp, the shared table misses and minus gives Float.
		/// </summary>
		public override SqlSymbolType ResolveMinusOperationType(SqlType leftType, SqlType rightType)
		{
			leftType = NormalizeType(leftType);
			rightType = NormalizeType(rightType);
			if (anyOperator.TryGetValue(new(leftType, rightType), out SqlSymbolType result)) return result;
			if (minus.TryGetValue(new(leftType, rightType), out result)) return result;
			return base.ResolveMinusOperationType(AsAnsiNumeric(leftType), AsAnsiNumeric(rightType));
		}

		/// <summary>
		/// Same lookup order as plus, with the multiply table second. An Interval times a numeric
		/// operand is answered there; other pairs fall through to the base class.
		/// </summary>
		public override SqlSymbolType ResolveMultOperationType(SqlType leftType, SqlType rightType)
		{
			leftType = NormalizeType(leftType);
			rightType = NormalizeType(rightType);
			if (anyOperator.TryGetValue(new(leftType, rightType), out SqlSymbolType result)) return result;
			if (multi.TryGetValue(new(leftType, rightType), out result)) return result;
			return base.ResolveMultOperationType(AsAnsiNumeric(leftType), AsAnsiNumeric(rightType));
		}

		/// <summary>
		/// Same lookup order as plus, with the divide table second. Pairs missing from both tables
		/// go to the base class after the Float and Number mapping.
		/// </summary>
		public override SqlSymbolType ResolveDivOperationType(SqlType leftType, SqlType rightType)
		{
			leftType = NormalizeType(leftType);
			rightType = NormalizeType(rightType);
			if (anyOperator.TryGetValue(new(leftType, rightType), out SqlSymbolType result)) return result;
			if (div.TryGetValue(new(leftType, rightType), out result)) return result;
			return base.ResolveDivOperationType(AsAnsiNumeric(leftType), AsAnsiNumeric(rightType));
		}

		/// <summary>
		/// Used only on the fallback path, after the tables have missed, so the tables still see
		/// Float and Number. The base class gets Double in place of Float and Decimal in place of
		/// Number, and every other type passes through unchanged.
		/// </summary>
		private static SqlType AsAnsiNumeric(SqlType type) => type switch
		{
			SqlType.Float => SqlType.Double,
			SqlType.Number => SqlType.Decimal,
			_ => type,
		};
	}
}

/*
 * Turns a column type written as text, such as "decimal(10, 2)" or "timestamp(6) with time zone",
 * into a SqlDataType tree, or returns null when the text is not understood. Parse checks the
 * overall shape with a regular expression, then RemovePrecision splits out the upper-cased name
 * and the comma-separated integer list, re-attaching any words that follow the parentheses. The
 * name and list go to the numeric, byte, non-second interval, second interval and time processors
 * in turn. Each returns null for an unknown name or a list of the wrong length, so the first
 * non-null result wins.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.JsonTable
{
    /// <summary>
    /// This class translate T12 column types to SnowFlake column types.
    /// </summary>
    internal static class ColexprTypeParser
    {

        /// <summary>
        /// Shared emitter instances used by the builders below; tdEmit supplies only the BYTE and
        /// NUMBER aliases, and everything else comes from sqlEmit.
        /// </summary>
        static SqlEmit sqlEmit = SqlEmit.Instance;
        static TdEmit tdEmit = TdEmit.Instance;

        /// <summary>
        /// This method parse from T12 to SnowFlake column type (SQL Data Type)
        /// </summary>
        /// <param name="colexprType">T12 Column Type</param>
        /// <returns>Converted T12 Column Type to SnowFlake Column Type</returns>
        public static SqlDataType Parse(string colexprType)
        {
            // The pattern is not anchored at the start; it requires the text to end in word or
            // space characters, optionally after one parenthesised list of digits, commas and
            // spaces, so "DECIMAL(10,2)" and "INTERVAL DAY(4) TO SECOND" both pass.
            string colexprTypeTestPattern = @"[\s\w]+(\([ ,\d]+\)|)[\s\w]*$";
            string typeWithOutPrecision;
            List<int> precisionIntList;

            if (Regex.Match(colexprType, colexprTypeTestPattern, RegexOptions.IgnoreCase).Success
                && RemovePrecision(colexprType, out typeWithOutPrecision, out precisionIntList))
            {
                // If every processor returns null, Parse returns null too; e.g. "INTEGER(5)" fails
                // because INTEGER accepts no precision and no later processor knows the name.
                SqlDataType ret = ProcessNumericType(typeWithOutPrecision, precisionIntList);

                if (ret == null)
                    ret = ProcessByteType(typeWithOutPrecision, precisionIntList);

                if (ret == null)
                    ret = ProcessNonSecondIntervalType(typeWithOutPrecision, precisionIntList);

                if (ret == null)
                    ret = ProcessSecondIntervalType(typeWithOutPrecision, precisionIntList);

                if (ret == null)
                    ret = ProcessTimeType(typeWithOutPrecision, precisionIntList);

                return ret;
            }
            return null;
        }

        private static bool RemovePrecision(string type, out string typeWithOutPrecision,
            out List<int> precisionIntList)
        {
            // Splitting on both parentheses with empty entries removed gives one part when there
            // is no list, two for a trailing list and three when words follow it; e.g.
            // "TIMESTAMP(6) WITH TIME ZONE" gives "TIMESTAMP", "6" and " WITH TIME ZONE".
            string[] aux = type.Split(
                "()".ToCharArray(),
                StringSplitOptions.RemoveEmptyEntries);
            typeWithOutPrecision = type;
            precisionIntList = new List<int>();

            // No parentheses: the name is normalised as the name before a precision list is.
            if (aux.Length == 1)
            {
                typeWithOutPrecision = NormalizeString(type);
                return true;
            }

            // 3 elements: Character Type / Precision / Parameter position
            if (aux.Length <= 3 && GetPrecisionIntList(aux[1], out precisionIntList))
            {
                // Reached only when the split gave two or three parts and every value in the
                // parentheses parsed as an int; more parts, such as two parenthesised lists, make
                // this method return false.
                typeWithOutPrecision = NormalizeString(aux[0]);

                // Words after the list are kept only when the name before it is one word other
                // than INTERVAL, or INTERVAL plus one word; "INTERVAL DAY" with " TO SECOND"
                // becomes "INTERVAL DAY TO SECOND", while "INTERVAL DAY TO SECOND(2)" fails
                // because four words precede the list.
                bool hasValidParameterPosition = IsValidParameterPosition(typeWithOutPrecision);

                // We check right side only if it is a valid type and its called parameter position
                if (hasValidParameterPosition && aux.Length == 3)
                    typeWithOutPrecision = typeWithOutPrecision + " " + NormalizeString(aux[2]);

                return hasValidParameterPosition;
            }
            return false;
        }

        /// <summary>
        /// Collapses runs of spaces and upper-cases each word, so " time  with time zone " becomes
        /// "TIME WITH TIME ZONE", matching the processors' case labels; only the space character
        /// counts as a separator.
        /// </summary>
        private static string NormalizeString(string leftexp)
        {
            string[] chargrp = leftexp.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string chargrppart in chargrp)
            {
                sb.Append(chargrppart.ToUpper() + " ");
            }
            return sb.ToString().Trim();
        }

        private static bool IsValidParameterPosition(string leftExpr)
        {
            string[] chargrp = leftExpr.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            return chargrp.Length == 1 && (!chargrp[0].Equals("INTERVAL"))
                || chargrp.Length == 2 && chargrp[0].Equals("INTERVAL");
        }

        /// <summary>
        /// Each comma-separated piece goes through int.TryParse, which tolerates surrounding
        /// whitespace, so "10, 2" gives [10, 2]; an empty or non-numeric piece, as in "10,,2",
        /// invalidates the whole list.
        /// </summary>
        private static bool GetPrecisionIntList(string precision, out List<int> precisionIntList)
        {
            precisionIntList = new List<int>();
            foreach (string i in precision.Split(','))
            {
                int intVal;

                if (int.TryParse(i, out intVal)) precisionIntList.Add(intVal);
                else { return false; };
            };
            return true;
        }

        
        /// <summary>
        /// Turns the values into precision literals and builds a size from the first, or from both
        /// when there are two; the callers in this class reach it only with a single-value list.
        /// </summary>
        private static SqlDataTypeSize GetPrecisionFromList(List<int> precisionIntList)
        {
            List<SqlDataTypeSizeArgument> precisionList = new List<SqlDataTypeSizeArgument>();
            foreach (int v in precisionIntList)
            {
                precisionList.Add(sqlEmit.LiteralPrecision(v));
            }
            if (precisionList.Count == 2)
                return sqlEmit.DataTypeSize(precisionList[0],true, precisionList[1]);
            else
                return sqlEmit.DataTypeSize(precisionList[0]);
        }
        /// <summary>
        /// Yields a literal only for exactly one value, so time and interval types built from it
        /// get no size for an empty or two-value list.
        /// </summary>
        private static SqlLiteral GetPrecisionDigit(List<int> precisionIntList)
        {
            if (precisionIntList.Count == 1)
                return (SqlLiteral)precisionIntList[0];
            else
                return null;
        }

        /// <summary>
        /// Used only for second intervals: the first value becomes the leading precision and a
        /// second value, if present, the fractional one; [4, 2] gives 4 and 2, and [] gives two
        /// nulls.
        /// </summary>
        private static void GetSecondPrecision(List<int> precisionIntList, out SqlLiteral precisionDigit, out SqlLiteral fractionalPrecision)
        {
            fractionalPrecision = null;
            precisionDigit = null;
            if (precisionIntList.Count >= 1)
                precisionDigit = (SqlLiteral)precisionIntList[0];
            if (precisionIntList.Count == 2)
                fractionalPrecision = (SqlLiteral)precisionIntList[1];
        }

        /// <summary>
        /// Character and byte types need exactly one length value, e.g. "VARCHAR(20)"; VARBYTE
        /// becomes a character-varying type under the BINARY alias, and BYTE takes its alias from
        /// tdEmit.
        /// </summary>
        private static SqlDataType ProcessByteType(string typeWithOutPrecision, List<int> precisionIntList)
        {
            SqlDataType rs;
            switch (typeWithOutPrecision)
            {
                case "CHAR":
                    rs = CreateSimpleDataTypePrecision(precisionIntList, sqlEmit.TypeAliasKeyword(SqlTypeAlias.CHAR));
                    break;
                case "VARCHAR":
                    rs = CreateSimpleDataTypePrecision(precisionIntList, sqlEmit.TypeAliasKeyword(SqlTypeAlias.VARCHAR));
                    break;
                case "BYTE":
                    rs = CreateSimpleDataTypePrecision(precisionIntList, tdEmit.TypeAliasKeyword(TdTypeAlias.Byte));
                    break;
                case "VARBYTE":
                    rs = CreateVarByte(precisionIntList);
                    break;
                default:
                    rs = null;
                    break;
            }
            return rs;
        }

        /// <summary>
        /// BYTEINT, REAL, FLOAT and NUMBER accept no list, SMALLINT and INTEGER accept none through
        /// a maximum count of zero, and DECIMAL and NUMERIC take up to two values, so
        /// "DECIMAL(10,2)" keeps both.
        /// </summary>
        private static SqlDataType ProcessNumericType(string typeWithOutPrecision, List<int> precisionIntList)
        {
            SqlDataType rs;
            switch (typeWithOutPrecision)
            {
                case "BYTEINT":
                    rs = CreateSimpleDataTypeNoPrecision(precisionIntList, sqlEmit.TypeAliasKeyword(SqlTypeAlias.Byteint));
                    break;
                case "REAL":
                    rs = CreateSimpleDataTypeNoPrecision(precisionIntList, sqlEmit.TypeAliasKeyword(SqlTypeAlias.REAL));
                    break;
                case "FLOAT":
                    rs = CreateSimpleDataTypeNoPrecision(precisionIntList, sqlEmit.TypeAliasKeyword(SqlTypeAlias.FLOAT));
                    break;
                case "NUMBER":
                    rs = CreateSimpleDataTypeNoPrecision(precisionIntList, tdEmit.TypeAliasKeyword(TdTypeAlias.Number));
                    break;
                case "SMALLINT":
                    rs = CreateExactNumeric(precisionIntList, SqlTypeAlias.SMALLINT, 0);
                    break;
                case "INTEGER":
                    rs = CreateExactNumeric(precisionIntList, SqlTypeAlias.INT, 0);
                    break;
                case "DECIMAL":
                    rs = CreateExactNumeric(precisionIntList, SqlTypeAlias.DECIMAL, 2);
                    break;
                case "NUMERIC":
                    rs = CreateExactNumeric(precisionIntList, SqlTypeAlias.NUMERIC, 2);
                    break;
                default:
                    rs = null;
                    break;
            }
            return rs;
        }

        private static SqlDataType ProcessTimeType(string typeWithOutPrecision, List<int> precisionIntList)
        {
            // DATE is produced only without a precision digit; the other time types carry a size
            // only when exactly one value was given.
            SqlLiteral precisionDigit = GetPrecisionDigit(precisionIntList);

            SqlDataType rs;
            switch (typeWithOutPrecision)
            {
                case "DATE":
                    rs = CreateDate(precisionDigit);
                    break;
                case "TIME":
                    rs = CreateTime(precisionDigit, false);
                    break;
                case "TIME WITH TIME ZONE":
                    rs = CreateTime(precisionDigit, true);
                    break;
                case "TIMESTAMP":
                    rs = CreateTimeStamp(precisionDigit, false);
                    break;
                case "TIMESTAMP WITH TIME ZONE":
                    rs = CreateTimeStamp(precisionDigit, true);
                    break;
                default:
                    rs = null;
                    break;
            }
            return rs;
        }

        private static SqlDataType ProcessNonSecondIntervalType(string typeWithOutPrecision, List<int> precisionIntList)
        {

            // Non-second intervals take at most one leading precision, so "INTERVAL DAY(4,2)" is
            // rejected here; no later processor lists these names, so Parse ends with null.
            if (precisionIntList.Count > 1) return null;

            SqlLiteral precisionDigit = GetPrecisionDigit(precisionIntList);

            SqlDataType rs;
            switch (typeWithOutPrecision)
            {
                case "INTERVAL YEAR":
                    rs = CreateInterval(precisionDigit, DatetimeKeyword.Year);
                    break;
                case "INTERVAL MONTH":
                    rs = CreateInterval(precisionDigit, DatetimeKeyword.Month);
                    break;
                case "INTERVAL DAY":
                    rs = CreateInterval(precisionDigit, DatetimeKeyword.Day);
                    break;
                case "INTERVAL HOUR":
                    rs = CreateInterval(precisionDigit, DatetimeKeyword.Hour);
                    break;
                case "INTERVAL MINUTE":
                    rs = CreateInterval(precisionDigit, DatetimeKeyword.Minute);
                    break;
                case "INTERVAL YEAR TO MONTH":
                    rs = CreateInterval(precisionDigit, DatetimeKeyword.Year, DatetimeKeyword.Month);
                    break;
                case "INTERVAL DAY TO HOUR":
                    rs = CreateInterval(precisionDigit, DatetimeKeyword.Day, DatetimeKeyword.Hour);
                    break;
                case "INTERVAL DAY TO MINUTE":
                    rs = CreateInterval(precisionDigit, DatetimeKeyword.Day, DatetimeKeyword.Minute);
                    break;
                case "INTERVAL HOUR TO MINUTE":
                    rs = CreateInterval(precisionDigit, DatetimeKeyword.Hour, DatetimeKeyword.Minute);
                    break;
                default:
                    rs = null;
                    break;
            }
            return rs;
        }

        private static SqlDataType ProcessSecondIntervalType(string typeWithOutPrecision, List<int> precisionIntList)
        {

            // Second intervals may carry two values, but only INTERVAL SECOND uses the fractional
            // one; for DAY, HOUR or MINUTE TO SECOND only the first value sizes the leading field.
            if (precisionIntList.Count > 2) return null;

            SqlLiteral precisionDigit, fractionalPrecision;
            GetSecondPrecision(precisionIntList, out precisionDigit, out fractionalPrecision);


            SqlDataType rs;
            switch (typeWithOutPrecision)
            {
                case "INTERVAL SECOND":
                    rs = CreateIntervalSecondDateField(precisionDigit,  fractionalPrecision);
                    break;
                case "INTERVAL DAY TO SECOND":
                    rs = CreateInterval(precisionDigit, DatetimeKeyword.Day, DatetimeKeyword.Second);
                    break;
                case "INTERVAL HOUR TO SECOND":
                    rs = CreateInterval(precisionDigit, DatetimeKeyword.Hour, DatetimeKeyword.Second);
                    break;
                case "INTERVAL MINUTE TO SECOND":
                    rs = CreateInterval(precisionDigit, DatetimeKeyword.Minute, DatetimeKeyword.Second);
                    break;
                default:
                    rs = null;
                    break;
            }
            return rs;
        }

        /// <summary>
        /// The precision applies only to the start field, and the end field never gets one;
        /// "INTERVAL DAY(4) TO MINUTE" yields DAY(4) TO MINUTE, while a null end keyword gives a
        /// single-field qualifier.
        /// </summary>
        private static SqlDataType CreateInterval(SqlLiteral precisionDigit, DatetimeKeyword startKeyword, DatetimeKeyword? endKeyword = null)
        {
            var typeSize = precisionDigit == null ? null : sqlEmit.DataTypeSize(sqlEmit.LiteralPrecision(precisionDigit));
            var endDateTimeField = endKeyword == null ? null : sqlEmit.SingleDateTimeField(sqlEmit.DateTimeKeyword(endKeyword.Value), intervalPrecision: null);
            var startDateTimeField = sqlEmit.SingleDateTimeField(sqlEmit.DateTimeKeyword(startKeyword), typeSize);
            var intQualifier =  endDateTimeField != null ? sqlEmit.IntervalQualifier(startDateTimeField, to: true, endDateTimeField):sqlEmit.IntervalQualifier(startDateTimeField);
            return sqlEmit.IntervalType(intQualifier);
        }
        private static SqlDataType CreateIntervalSecondDateField(SqlLiteral precisionDigit,SqlLiteral fractionalPrecision)
        {
            // With two values the size holds leading and fractional precision, as for "INTERVAL
            // SECOND(4,2)"; with one value it holds the leading precision alone.
            var typeSize = fractionalPrecision == null? 
                sqlEmit.DataTypeSize(sqlEmit.LiteralPrecision(precisionDigit)): 
                sqlEmit.DataTypeSize(sqlEmit.LiteralPrecision(precisionDigit),true, sqlEmit.LiteralPrecision(fractionalPrecision));
            var startDateTimeField =precisionDigit==null?null: sqlEmit.SingleDateTimeField(sqlEmit.DateTimeKeyword(DatetimeKeyword.Second), typeSize);
            var intQualifier = sqlEmit.IntervalQualifier(startDateTimeField);
            return sqlEmit.IntervalType(intQualifier);
        }

        private static SqlDataType CreateTimeStamp(SqlLiteral precisionDigit, bool hasTimeZone)
        {
            var typeSize = precisionDigit == null ? null : sqlEmit.DataTypeSize(sqlEmit.LiteralPrecision(precisionDigit));
            // The WITH TIME ZONE clause is attached only when hasTimeZone is set, which the caller
            // chooses from the matched type name.
            var timeZone = !hasTimeZone ? null : sqlEmit.WithWithoutTimeZone(
                (SqlWithOrWithoutKeyword)WithOrWithout.With, sqlEmit.TimeZone());
            return sqlEmit.DateTimeType(sqlEmit.Timestamp(typeSize, timeZone));
        }
        private static SqlDataType CreateTime(SqlLiteral precisionDigit, bool hasTimeZone)
        {
            var typeSize = precisionDigit == null ? null : sqlEmit.DataTypeSize(sqlEmit.LiteralPrecision(precisionDigit));
            var timeZone = !hasTimeZone ? null : sqlEmit.WithWithoutTimeZone(
                (SqlWithOrWithoutKeyword)WithOrWithout.With, sqlEmit.TimeZone());
            return sqlEmit.DateTimeType(sqlEmit.Time(typeSize, timeZone));
        }

        private static SqlDataType CreateDate(SqlLiteral precisionDigit)
        {
            // A date takes no precision, so a precision digit makes this null and Parse returns
            // null.
            return precisionDigit == null ?
            sqlEmit.DateTimeType(sqlEmit.Date()):
            null;
        }


        private static SqlDataType CreateExactNumeric(List<int> precisionIntList, SqlTypeAlias keyword, int maxPrecisionCount)
        {
            // maxPrecisionCount caps how many values the type accepts; an empty list yields the
            // type with no size, as for "INTEGER" or "DECIMAL".
            if (precisionIntList.Count <= maxPrecisionCount)
            {
                SqlDataTypeSize size = (precisionIntList.Count == 0) ? null : BuildSizeFromList(precisionIntList);
                return sqlEmit.SimpleDataType(sqlEmit.TypeAliasKeyword(keyword), size);
            }
            return null;
        }

        private static SqlDataType CreateSimpleDataTypeNoPrecision(List<int> precisionIntList, SqlTypeAliasKeywordBase typeAlias)
        {
            return (precisionIntList.Count == 0) ? sqlEmit.SimpleDataType(typeAlias) : null;
        }

        private static SqlDataType CreateSimpleDataTypePrecision(List<int> precisionIntList, SqlTypeAliasKeywordBase typeAlias)
        {
            // Exactly one value is required, so "CHAR" without a length or "CHAR(1,2)" returns
            // null.
            return (precisionIntList.Count == 1) ? sqlEmit.SimpleDataType(typeAlias, GetPrecisionFromList(precisionIntList)) : null;
        }

        private static SqlDataType CreateVarByte(List<int> precisionIntList)
        {
            return (precisionIntList.Count == 1) ? sqlEmit.CharacterVaryingType(sqlEmit.TypeAliasKeyword(SqlTypeAlias.BINARY), GetPrecisionFromList(precisionIntList)) : null;
        }

        private static SqlDataTypeSize BuildSizeFromList(List<int> precisionIntList)
        {
            // One value gives a precision-only size, and two add the second value with the true
            // flag; CreateExactNumeric never passes more than two.
            return precisionIntList.Count switch
            {
                1 => sqlEmit.DataTypeSize(sqlEmit.LiteralPrecision(precisionIntList[0])),
                2 => sqlEmit.DataTypeSize(sqlEmit.LiteralPrecision(precisionIntList[0]), true, sqlEmit.LiteralPrecision(precisionIntList[1])),
                _ => null,
            };
        }
    }
}

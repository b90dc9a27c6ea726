/*
 * Configures the Oracle dialect's type knowledge on top of the ANSI mappings. The constructor
 * fills two case-insensitive lookup tables, then runs private update steps that add entries to
 * collections inherited from AnsiMappings. Those collections cover function result types,
 * bare-name types, result-code variables, operand-dependent functions and approximate numeric
 * types. The protected overrides extend the string, timestamp and numeric type sets and rebuild
 * the coercion entries for numeric and string types from the contents of those sets.
 */
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// Oracle dialect mappings.  Extends <see cref="AnsiMappings"/> with
    /// Oracle-specific function types, date/time behaviour, and numeric type
    /// compatibility.
    /// </summary>
    public class OraMappings : AnsiMappings
    {
        public OraMappings()
        {
            // The ignore-case comparer lets a lookup for "substr" or "Substr" find the SUBSTR
            // entry.
            SliceFunctions = new Dictionary<string, SliceFunction>(StringComparer.OrdinalIgnoreCase)
            {
                ["SUBSTR"] = new SliceFunction(SliceIdiom.SubstrComma, 0, 3, null, 1, 2),
                ["INSTR"] = new SliceFunction(SliceIdiom.None, 0, 3, 1, 2, null)
            };

            // A set of date format model tokens, compared without regard to case.
            DateFormatModels = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "CC", "SCC", "SYYYY", "YYYY", "YEAR", "SYEAR",
                "YYY", "YY", "Y",
                "IYYY", "IYY", "IY", "I",
                "Q",
                "MONTH", "MON", "MM", "RM",
                "WW", "IW", "W",
                "DDD", "DD", "J",
                "DAY", "DY", "D",
                "HH", "HH12", "HH24", "MI"
            };

            // These steps write into collections inherited from AnsiMappings. C# runs base
            // construction before this body, so whatever the base constructor creates is already
            // in place here.
            UpdateFunctionTypes();
            UpdatePredifinedSingleAccess();
            UpdateResultCodeVariables();
            UpdateFunctionsDependingOperand();
            UpdateAproxNumericTypes();

            // Oracle-only types come from the separate OraType enum, so they are cast to SqlType
            // before they go into the shared type sets.
            XmlTypes.Add((SqlType)OraType.Xmltype);
        }

        /// <summary>
        /// This get-only property has no setter, so the constructor assignment above is the only
        /// way it is set.
        /// </summary>
        public override IReadOnlyDictionary<string, SliceFunction> SliceFunctions { get; }
        /// <summary>
        /// The set is public and mutable, so callers can add or remove tokens after construction.
        /// </summary>
        public HashSet<string> DateFormatModels { get; }

        /// <summary>
        /// UnionWith keeps the inherited string types and adds Varchar2 and NVarChar2; a type
        /// already present is not added twice.
        /// </summary>
        protected override void UpdateStringTypes()
        {
            var stds = new HashSet<SqlType>
            {
                SqlType.Varchar2,
                SqlType.NVarChar2
            };

            StringTypes.UnionWith(stds);
        }

        /// <summary>
        /// Only Timestamp is added to the timestamp family here; no other date or time type is
        /// added.
        /// </summary>
        protected override void UpdateDateTimeTypes()
        {
            TimestampFamilyTypes.Add(SqlType.Timestamp);
        }

        /// <summary>
        /// Integer, Float, BinaryFloat, BinaryDouble, Number and Smallint are all added to the
        /// numeric set; the two Binary types are cast from OraType.
        /// </summary>
        protected override void UpdateNumericTypes()
        {
            NumericTypes.Add(SqlType.Integer);
            NumericTypes.Add(SqlType.Float);
            NumericTypes.Add((SqlType)OraType.BinaryFloat);
            NumericTypes.Add((SqlType)OraType.BinaryDouble);
            NumericTypes.Add(SqlType.Number);
            NumericTypes.Add(SqlType.Smallint);
        }

        /// <summary>
        /// Each numeric type is overwritten with one flat set that holds every string type, every
        /// numeric type (itself included), every boolean type and DefaultType. For example, Integer
        /// ends up mapped to a set that contains Varchar2, Number and DefaultType. The result
        /// reflects these type sets as they stand when the method is called.
        /// </summary>
        protected override void SetNumericTypeCompatibility(IDictionary<SqlType, ISet<SqlType>> typeCoercionMapping)
        {
            foreach (var numType in NumericTypes)
                typeCoercionMapping[numType] = new HashSet<SqlType>(StringTypes.Concat(NumericTypes.Concat(BooleanTypes.Concat(new[] { SqlType.DefaultType }))));
        }

        /// <summary>
        /// String types can coerce to string, datetime and numeric types but not to boolean types,
        /// unlike numeric types, whose set includes booleans.
        /// </summary>
        protected override void SetStringTypeCompatibility(IDictionary<SqlType, ISet<SqlType>> typeCoercionMapping)
        {
            // This reads DatetimeTypes, not TimestampFamilyTypes, which is the set
            // UpdateDateTimeTypes extends.
            foreach (var stringType in StringTypes)
                typeCoercionMapping[stringType] = new HashSet<SqlType>(StringTypes.Concat(DatetimeTypes.Concat(NumericTypes)));
        }

        /// <summary>
        /// Each function name gets a fixed result type whatever its arguments. Assigning through
        /// the indexer replaces any entry AnsiMappings may already hold for the same key.
        /// </summary>
        private void UpdateFunctionTypes()
        {
            FunctionTypes["chr"] = SqlPredefinedTypes.String;
            FunctionTypes["concat"] = SqlPredefinedTypes.String;
            FunctionTypes["initcap"] = SqlPredefinedTypes.String;
            FunctionTypes["lower"] = SqlPredefinedTypes.String;
            FunctionTypes["lpad"] = SqlPredefinedTypes.String;
            FunctionTypes["ltrim"] = SqlPredefinedTypes.String;
            FunctionTypes["nchr"] = SqlPredefinedTypes.String;
            FunctionTypes["nls_initcap"] = SqlPredefinedTypes.String;
            FunctionTypes["nls_lower"] = SqlPredefinedTypes.String;
            FunctionTypes["nls_upper"] = SqlPredefinedTypes.String;
            FunctionTypes["nlssort"] = SqlPredefinedTypes.String;
            FunctionTypes["regexp_replace"] = SqlPredefinedTypes.String;
            FunctionTypes["regexp_substr"] = SqlPredefinedTypes.String;
            FunctionTypes["replace"] = SqlPredefinedTypes.String;
            FunctionTypes["rpad"] = SqlPredefinedTypes.String;
            FunctionTypes["rtrim"] = SqlPredefinedTypes.String;
            FunctionTypes["soundex"] = SqlPredefinedTypes.String;
            FunctionTypes["substr"] = SqlPredefinedTypes.String;
            FunctionTypes["translate"] = SqlPredefinedTypes.String;
            FunctionTypes["trim"] = SqlPredefinedTypes.String;
            FunctionTypes["upper"] = SqlPredefinedTypes.String;
            FunctionTypes["add_months"] = SqlPredefinedTypes.Date;
            // current_Timestamp and localtimestamp are also registered in PredefinedSingleAccess,
            // so both tables return Timestamp for them.
            FunctionTypes["current_Timestamp"] = SqlPredefinedTypes.Timestamp;
            FunctionTypes["from_tz"] = SqlPredefinedTypes.Timestamp;
            FunctionTypes["last_day"] = SqlPredefinedTypes.Date;
            FunctionTypes["localtimestamp"] = SqlPredefinedTypes.Timestamp;
            FunctionTypes["new_time"] = SqlPredefinedTypes.Date;
            FunctionTypes["next_day"] = SqlPredefinedTypes.Date;
            FunctionTypes["numtodsinterval"] = SqlPredefinedTypes.Interval;
            FunctionTypes["numtoyminterval"] = SqlPredefinedTypes.Interval;
            FunctionTypes["ora_dst_affected"] = SqlPredefinedTypes.Number;
            FunctionTypes["ora_dst_convert"] = SqlPredefinedTypes.Timestamp;
            FunctionTypes["ora_dst_error"] = SqlPredefinedTypes.Number;
            FunctionTypes["sessiontimezone"] = SqlPredefinedTypes.String;
            FunctionTypes["sys_extract_utc"] = SqlPredefinedTypes.Timestamp;
            FunctionTypes["nls_charset_decl_len"] = SqlPredefinedTypes.Number;
            FunctionTypes["nls_charset_id"] = SqlPredefinedTypes.Number;
            FunctionTypes["nls_charset_name"] = SqlPredefinedTypes.String;
            FunctionTypes["collation"] = SqlPredefinedTypes.String;
            FunctionTypes["nls_collation_id"] = SqlPredefinedTypes.Number;
            FunctionTypes["nls_collation_name"] = SqlPredefinedTypes.String;
            FunctionTypes["ascii"] = SqlPredefinedTypes.Number;
            FunctionTypes["instr"] = SqlPredefinedTypes.Number;
            FunctionTypes["length"] = SqlPredefinedTypes.Number;
            FunctionTypes["regexp_count"] = SqlPredefinedTypes.Number;
            FunctionTypes["regexp_instr"] = SqlPredefinedTypes.Number;
            FunctionTypes["lengthb"] = SqlPredefinedTypes.Number;
            FunctionTypes["lengthc"] = SqlPredefinedTypes.Number;
            FunctionTypes["length2"] = SqlPredefinedTypes.Number;
            FunctionTypes["length4"] = SqlPredefinedTypes.Number;
            FunctionTypes["instrb"] = SqlPredefinedTypes.Number;
            FunctionTypes["instrc"] = SqlPredefinedTypes.Number;
            FunctionTypes["instr2"] = SqlPredefinedTypes.Number;
            FunctionTypes["instr4"] = SqlPredefinedTypes.Number;
            FunctionTypes["bitand"] = SqlPredefinedTypes.Number;
            FunctionTypes["sign"] = SqlPredefinedTypes.Number;
            FunctionTypes["to_date"] = SqlPredefinedTypes.Date;
            FunctionTypes["to_timestamp"] = SqlPredefinedTypes.Timestamp;
            FunctionTypes["to_timestamp_tz"] = SqlPredefinedTypes.Timestamp;
            FunctionTypes["to_number"] = SqlPredefinedTypes.Number;
            FunctionTypes["rank"] = SqlPredefinedTypes.Number;
        }

        /// <summary>
        /// These entries map a bare name to a fixed type. Besides the date and time names, this
        /// covers the invoking-user names and level, which maps to Number.
        /// </summary>
        private void UpdatePredifinedSingleAccess()
        {
            PredefinedSingleAccess["current_date"] = SqlPredefinedTypes.Date;
            PredefinedSingleAccess["current_Timestamp"] = SqlPredefinedTypes.Timestamp;
            PredefinedSingleAccess["dbtimezone"] = SqlPredefinedTypes.String;
            PredefinedSingleAccess["localtimestamp"] = SqlPredefinedTypes.Timestamp;
            PredefinedSingleAccess["ora_invoking_user"] = SqlPredefinedTypes.String;
            PredefinedSingleAccess["ora_invoking_userid"] = SqlPredefinedTypes.Number;
            PredefinedSingleAccess["sessiontimezone"] = SqlPredefinedTypes.String;
            PredefinedSingleAccess["systimestamp"] = SqlPredefinedTypes.Timestamp;
            PredefinedSingleAccess["level"] = SqlPredefinedTypes.Number;
        }

        /// <summary>
        /// Only sqlerrm is added here, as String.
        /// </summary>
        private void UpdateResultCodeVariables()
        {
            ResultCodeVariables["sqlerrm"] = SqlPredefinedTypes.String;
        }

        /// <summary>
        /// None of these names appear in FunctionTypes above. Their result type is therefore not
        /// fixed here but tied to their operands.
        /// </summary>
        private void UpdateFunctionsDependingOperand()
        {
            var functionsDependingOperand = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "extract",
                "months_between",
                "to_char",
                "abs", "acos", "asin", "atan", "atan2",
                "cos", "cosh",
                "exp",
                "ln", "log",
                "power",
                "sin", "sinh",
                "sqrt",
                "tan", "tanh",
                "mod", "nanvl", "remainder",
                "nvl",
                "round", "trunc"
            };

            // UnionWith adds to the inherited set, so any entries AnsiMappings already holds are
            // kept.
            FunctionsDependingOperand.UnionWith(functionsDependingOperand);
        }

        /// <summary>
        /// Only BinaryDouble and BinaryFloat are marked approximate. Float and Number are numeric
        /// but are not added here.
        /// </summary>
        private void UpdateAproxNumericTypes()
        {
            AproxNumericTypes.Add((SqlType)OraType.BinaryDouble);
            AproxNumericTypes.Add((SqlType)OraType.BinaryFloat);
        }
    }
}

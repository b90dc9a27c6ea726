/*
 * Builds the Teradata dialect's lookup tables on top of the ANSI mappings and is exported through
 * MEF under the contract name "Teradata" for ILanguageMappings. The constructor fills five
 * get-only overrides once. SliceFunctions and NeutralTypes are built from scratch, while
 * ValueFunctions, VolatileDefaultKinds and ValueOperators start as copies of the ANSI tables with
 * Teradata entries added or replaced. The constructor then calls five private helpers. Each writes
 * into a collection inherited from the base class instead of replacing it, so Teradata entries sit
 * alongside whatever the base already holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.SymbolTable
{
    /// <summary>
    /// Teradata dialect mappings layered on top of the ANSI SQL mappings.
    /// </summary>
    [Export("Teradata", typeof(ILanguageMappings))]
    public class TdMappings : AnsiMappings
    {
        /// <summary>
        /// All override properties are get-only auto-properties, so this constructor is the only
        /// place they can be set.
        /// </summary>
        public TdMappings()
        {
            // Slice-form functions (LEFT (expr, n), RIGHT (expr, n), SUBSTR (str, start [, length]), INDEX (s1, s2)).
            var sliceFunctions = new Dictionary<string, SliceFunction>(StringComparer.OrdinalIgnoreCase);
            // The dictionary uses OrdinalIgnoreCase, so "left" and "Left" resolve to this entry.
            // It is not seeded from ANSI, so only the six names below are slice functions here.
            sliceFunctions["LEFT"] = new SliceFunction(SliceIdiom.None, 0, 2, null, null, 1);
            sliceFunctions["RIGHT"] = new SliceFunction(SliceIdiom.None, 0, 2, null, null, 1);
            // SUBSTR and SUBSTRING get identical argument layouts under the SubstrComma idiom, so
            // either spelling is handled the same way.
            sliceFunctions["SUBSTR"] = new SliceFunction(SliceIdiom.SubstrComma, 0, 3, null, 1, 2);
            sliceFunctions["SUBSTRING"] = new SliceFunction(SliceIdiom.SubstrComma, 0, 3, null, 1, 2);
            // INDEX and INSTR share SliceIdiom.None. INSTR differs only in taking a third
            // argument and setting the fifth field.
            sliceFunctions["INDEX"] = new SliceFunction(SliceIdiom.None, 0, 2, 1, null, null);
            // INSTR's third number is 3 where INDEX has 2, and it sets the fifth field to 2 where
            // INDEX leaves it null.
            sliceFunctions["INSTR"] = new SliceFunction(SliceIdiom.None, 0, 3, 1, 2, null);

            // Assigned only after all six entries are in place, so readers of the property never
            // see a partly filled table.
            this.SliceFunctions = sliceFunctions;

            // Copying the ANSI table with a case-insensitive comparer means the constructor would
            // throw ArgumentException if the ANSI keys held two names differing only by case.
            // Indexer assignments below overwrite any ANSI entry with the same name instead of
            // throwing.
            var valueFunctions = new Dictionary<string, ValueFunction>(
                AnsiMappings.AnsiValueFunctions, StringComparer.OrdinalIgnoreCase);

            /* COALESCE */
            valueFunctions["COALESCE"] = new ValueFunction(ValueFunctionClass.DeterministicScalar, null, null, "coalesce");

            /* String, date and numeric functions */
            valueFunctions["SUBSTR"] = new ValueFunction(ValueFunctionClass.DeterministicScalar);
            // Entries built with the one-argument constructor carry only a class. COALESCE and
            // LAST_DAY also pass a lowercase name as the fourth argument.
            valueFunctions["OREPLACE"] = new ValueFunction(ValueFunctionClass.DeterministicScalar);
            valueFunctions["OTRANSLATE"] = new ValueFunction(ValueFunctionClass.DeterministicScalar);
            valueFunctions["ADD_MONTHS"] = new ValueFunction(ValueFunctionClass.DeterministicScalar);
            valueFunctions["INDEX"] = new ValueFunction(ValueFunctionClass.DeterministicScalar);
            valueFunctions["ZEROIFNULL"] = new ValueFunction(ValueFunctionClass.DeterministicScalar);
            valueFunctions["NULLIFZERO"] = new ValueFunction(ValueFunctionClass.DeterministicScalar);
            valueFunctions["TO_CHAR"] = new ValueFunction(ValueFunctionClass.DeterministicScalar);
            valueFunctions["TO_DATE"] = new ValueFunction(ValueFunctionClass.DeterministicScalar);
            valueFunctions["TO_NUMBER"] = new ValueFunction(ValueFunctionClass.DeterministicScalar);
            valueFunctions["TRUNC"] = new ValueFunction(ValueFunctionClass.DeterministicScalar);

            /* Date/String functions */
            valueFunctions["LAST_DAY"] = new ValueFunction(ValueFunctionClass.DeterministicScalar, null, null, "last_day");

            /* Date/String functions that may omit argument list */
            valueFunctions["SYSDATE"] = new ValueFunction(ValueFunctionClass.Nondeterministic);

            /* Date/String functions */
            valueFunctions["SYSTIMESTAMP"] = new ValueFunction(ValueFunctionClass.Nondeterministic);

            /* DATE/TIME functions */
            valueFunctions["DATE"] = new ValueFunction(ValueFunctionClass.Nondeterministic);
            // DATE and TIME are marked Nondeterministic because their value depends on when the
            // query runs.
            valueFunctions["TIME"] = new ValueFunction(ValueFunctionClass.Nondeterministic);

            /* Session functions (OMISSIBLEARGS). */
            valueFunctions["SESSION"] = new ValueFunction(ValueFunctionClass.Nondeterministic);
            // SESSION and DATABASE are Nondeterministic and are also listed with
            // VolatileDefaultKind.Session below. RANDOM is Nondeterministic but gets no
            // volatile-default entry.
            valueFunctions["DATABASE"] = new ValueFunction(ValueFunctionClass.Nondeterministic);

            /* Random-number function (keyword). */
            valueFunctions["RANDOM"] = new ValueFunction(ValueFunctionClass.Nondeterministic);

            /* Hash functions (keyword). */
            valueFunctions["HASHROW"] = new ValueFunction(ValueFunctionClass.NonInvertible);
            // The three hash functions use NonInvertible, a class separate from both deterministic
            // and nondeterministic.
            valueFunctions["HASHBUCKET"] = new ValueFunction(ValueFunctionClass.NonInvertible);
            valueFunctions["HASHAMP"] = new ValueFunction(ValueFunctionClass.NonInvertible);

            // The local dictionary is exposed through the read-only interface, but this instance
            // still holds the mutable object.
            this.ValueFunctions = valueFunctions;

            // Tokens whose value is volatile when used as a default.
            this.VolatileDefaultKinds = new Dictionary<string, VolatileDefaultKind>(
                AnsiMappings.AnsiVolatileDefaultKinds,
                StringComparer.OrdinalIgnoreCase)
            {
                ["SYSDATE"] = VolatileDefaultKind.Clock,
                ["SYSTIMESTAMP"] = VolatileDefaultKind.Clock,
                ["DATE"] = VolatileDefaultKind.Clock,
                ["TIME"] = VolatileDefaultKind.Clock,
                ["SESSION"] = VolatileDefaultKind.Session,
                ["DATABASE"] = VolatileDefaultKind.Session,
            };

            // ── Value operators ──

            // String concatenation.
            this.ValueOperators = new Dictionary<string, IReadOnlyList<ValueOperator>>(
                AnsiMappings.AnsiValueOperators,
                StringComparer.OrdinalIgnoreCase)
            {
                ["||"] = new[]
                {
                    new ValueOperator("concat_strict", OperandDomain.Text, 2),
                },
            };

            // Keyed by the SqlType enum with the default comparer and not seeded from ANSI. A type
            // absent here, such as Float or Timestamp, has no neutral description. Varchar uses
            // the one-argument constructor while the other text types pass NeutralTypeFacet.None
            // explicitly. Only the Decimal, Dec and Number entries carry ScaleOptional.
            this.NeutralTypes = new Dictionary<SqlType, NeutralType>
            {
                // Character strings
                [SqlType.Varchar] = new("text"),
                [SqlType.LongVarchar] = new("text", NeutralTypeFacet.None),
                [SqlType.CharacterVarying] = new("text", NeutralTypeFacet.None),
                [SqlType.CharVarying] = new("text", NeutralTypeFacet.None),
                [SqlType.Char] = new("fixed_text", NeutralTypeFacet.None),
                [SqlType.Character] = new("fixed_text", NeutralTypeFacet.None),

                // Exact numeric
                [SqlType.Integer] = new("integer"),
                [SqlType.Int] = new("integer"),
                [SqlType.Byteint] = new("integer"),
                [SqlType.Smallint] = new("integer"),
                [SqlType.Bigint] = new("integer"),
                [SqlType.Decimal] = new("decimal", NeutralTypeFacet.ScaleOptional),
                [SqlType.Dec] = new("decimal", NeutralTypeFacet.ScaleOptional),
                [SqlType.Number] = new("decimal", NeutralTypeFacet.ScaleOptional),
                [SqlType.Date] = new("date"),
            };

            // These helpers run after the properties above are assigned. They only write to base
            // collections and do not read one another's results, so their relative order does not
            // change the outcome.
            UpdateFunctionTypes();
            UpdateFunctionsDependingOperand();
            UpdatePredefinedSingleAccess();
            UpdateExactNumericTypes();
            UpdateStringTypes();
        }

        public override IReadOnlyDictionary<string, SliceFunction> SliceFunctions { get; }

        public override IReadOnlyDictionary<string, ValueFunction> ValueFunctions { get; }

        public override IReadOnlyDictionary<string, VolatileDefaultKind> VolatileDefaultKinds { get; }

        public override IReadOnlyDictionary<string, IReadOnlyList<ValueOperator>> ValueOperators { get;  }

        /// <summary>
        /// Neutral type descriptions for Teradata data types.
        /// </summary>
        public override IReadOnlyDictionary<SqlType, NeutralType> NeutralTypes { get; }

        /// <summary>
        /// Populates Function data-type dictionary using Teradata mappings.
        /// </summary>
        private void UpdateFunctionTypes()
        {
            // Each indexer assignment adds the name or replaces a type the base already stored
            // under it. For example, avg ends up Real whatever the ANSI table held.
            base.FunctionTypes["add_months"] = SqlPredefinedTypes.Date;
            base.FunctionTypes["char_length"] = SqlPredefinedTypes.Integer;
            base.FunctionTypes["character_length"] = SqlPredefinedTypes.Integer;
            base.FunctionTypes["octet_length"] = SqlPredefinedTypes.Integer;
            base.FunctionTypes["cardinality"] = SqlPredefinedTypes.Integer;
            base.FunctionTypes["mod"] = SqlPredefinedTypes.Integer;
            base.FunctionTypes["width_bucket"] = SqlPredefinedTypes.Integer;
            base.FunctionTypes["count"] = SqlPredefinedTypes.Integer;
            base.FunctionTypes["grouping"] = SqlPredefinedTypes.Integer;
            base.FunctionTypes["regr_count"] = SqlPredefinedTypes.Integer;
            base.FunctionTypes["ln"] = SqlPredefinedTypes.Float;
            base.FunctionTypes["exp"] = SqlPredefinedTypes.Float;
            base.FunctionTypes["sqrt"] = SqlPredefinedTypes.Float;
            base.FunctionTypes["corr"] = SqlPredefinedTypes.Real;
            base.FunctionTypes["avg"] = SqlPredefinedTypes.Real;
            base.FunctionTypes["covar_pop"] = SqlPredefinedTypes.Real;
            base.FunctionTypes["covar_samp"] = SqlPredefinedTypes.Real;
            base.FunctionTypes["regr_avgx"] = SqlPredefinedTypes.Real;
            base.FunctionTypes["regr_avgy"] = SqlPredefinedTypes.Real;
            base.FunctionTypes["regr_intercept"] = SqlPredefinedTypes.Real;
            base.FunctionTypes["regr_r2"] = SqlPredefinedTypes.Real;
            base.FunctionTypes["regr_slope"] = SqlPredefinedTypes.Real;
            base.FunctionTypes["regr_sxx"] = SqlPredefinedTypes.Real;
            base.FunctionTypes["regr_sxy"] = SqlPredefinedTypes.Real;
            base.FunctionTypes["stddev_pop"] = SqlPredefinedTypes.Real;
            base.FunctionTypes["stddev_samp"] = SqlPredefinedTypes.Real;
            base.FunctionTypes["var_samp"] = SqlPredefinedTypes.Real;
            base.FunctionTypes["var_pop"] = SqlPredefinedTypes.Real;
            base.FunctionTypes["current_time"] = SqlPredefinedTypes.Time;
            base.FunctionTypes["current_date"] = SqlPredefinedTypes.Date;
            base.FunctionTypes["current_timestamp"] = SqlPredefinedTypes.Timestamp;
            base.FunctionTypes["localtime"] = SqlPredefinedTypes.Time;
            base.FunctionTypes["localtimestamp"] = SqlPredefinedTypes.Timestamp;
            base.FunctionTypes["hyperbolic"] = SqlPredefinedTypes.Float;
            base.FunctionTypes["log"] = SqlPredefinedTypes.Float;
            base.FunctionTypes["random"] = SqlPredefinedTypes.Integer;
            base.FunctionTypes["sign"] = SqlPredefinedTypes.Number;
            base.FunctionTypes["cos"] = SqlPredefinedTypes.Float;
            base.FunctionTypes["sin"] = SqlPredefinedTypes.Float;
            base.FunctionTypes["tan"] = SqlPredefinedTypes.Float;
            base.FunctionTypes["acos"] = SqlPredefinedTypes.Float;
            base.FunctionTypes["asin"] = SqlPredefinedTypes.Float;
            base.FunctionTypes["atan"] = SqlPredefinedTypes.Float;
            base.FunctionTypes["atan2"] = SqlPredefinedTypes.Float;

            /* Bit/Byte Functions */
            base.FunctionTypes["countset"] = SqlPredefinedTypes.Integer;
            // getbit is the only entry typed Byteint, while countset is Integer and subbitstr is
            // String.
            base.FunctionTypes["getbit"] = SqlPredefinedTypes.Byteint;
            base.FunctionTypes["subbitstr"] = SqlPredefinedTypes.String;

            /* Tera Functions */
            base.FunctionTypes["TO_BYTE"] = TdPredefinedTypes.Byte;
            // The three names below are uppercase while the names above are lowercase. Whether a
            // lowercase call such as "substr" matches them depends on the comparer of the
            // inherited FunctionTypes dictionary. TO_BYTE is the only entry typed from
            // TdPredefinedTypes instead of SqlPredefinedTypes.
            base.FunctionTypes["SUBSTR"] = SqlPredefinedTypes.String;
            base.FunctionTypes["SUBSTRING"] = SqlPredefinedTypes.String;
        }
        /// <summary>
        /// Populates PredefinedSingleAccess dictionary using Teradata mappings.
        /// </summary>
        private void UpdatePredefinedSingleAccess()
        {
            // Maps names that are used without an argument list to their result types. Most
            // resolve to String, Date, Time or Timestamp, while session resolves to Integer.
            base.PredefinedSingleAccess["current_date"] = SqlPredefinedTypes.Date;
            base.PredefinedSingleAccess["current_role"] = SqlPredefinedTypes.String;
            base.PredefinedSingleAccess["current_time"] = SqlPredefinedTypes.Time;
            base.PredefinedSingleAccess["current_timestamp"] = SqlPredefinedTypes.Timestamp;
            base.PredefinedSingleAccess["current_user"] = SqlPredefinedTypes.String;
            base.PredefinedSingleAccess["database"] = SqlPredefinedTypes.String;
            base.PredefinedSingleAccess["date"] = SqlPredefinedTypes.Date;
            base.PredefinedSingleAccess["profile"] = SqlPredefinedTypes.String;
            base.PredefinedSingleAccess["role"] = SqlPredefinedTypes.String;
            base.PredefinedSingleAccess["session"] = SqlPredefinedTypes.Integer;
            base.PredefinedSingleAccess["temporal_date"] = SqlPredefinedTypes.Date;
            base.PredefinedSingleAccess["temporal_timestamp"] = SqlPredefinedTypes.Timestamp;
            base.PredefinedSingleAccess["user"] = SqlPredefinedTypes.String;
            base.PredefinedSingleAccess["localtime"] = SqlPredefinedTypes.Time;
            base.PredefinedSingleAccess["localtimestamp"] = SqlPredefinedTypes.Timestamp;
        }

        /// <summary>
        /// Populates FunctionsDependingOperand dictionary using Teradata mappings.
        /// </summary>
        private void UpdateFunctionsDependingOperand()
        {
            // Names whose result type follows their operand's type, which is why they get no fixed
            // entry in FunctionTypes.
            var functionsDependingOperand = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                    "degrees",
                    "radians",
                    "nullifzero",
                    "round",
                    "trunc",
                    "zeroifnull"
            };
            // UnionWith adds only names not already present, so repeating an ANSI name is
            // harmless. The receiving base set's own comparer decides what counts as a duplicate,
            // not the OrdinalIgnoreCase comparer of this temporary set.
            base.FunctionsDependingOperand.UnionWith(functionsDependingOperand);
        }

        /// <summary>
        /// Extends base.ExactNumericTypes using Teradata mappings.
        /// </summary>
        private void UpdateExactNumericTypes()
        {
            // Adds Teradata types that the base then treats as exact numerics alongside its
            // existing ones.
            var exactNumericTypes = new HashSet<SqlType>
            {
                SqlType.Numeric,
                SqlType.Byteint,
                (SqlType)TdType.Number
            };
            // Elements already in the base set are left as they are, so calling this twice would
            // not create duplicates.
            base.ExactNumericTypes.UnionWith(exactNumericTypes);
        }

        /// <summary>
        /// Extends base.StringTypes using Teradata mappings.
        /// </summary>
        private void UpdateStringTypes()
        {
            // The cast stores TdType.VarGraphic's underlying value as a SqlType, so the base set
            // can hold it next to the standard types.
            var stringTypes = new HashSet<SqlType>
            {
                (SqlType)TdType.VarGraphic,
            };
            // After this call, VarGraphic counts as a string type wherever the base consults
            // StringTypes.
            base.StringTypes.UnionWith(stringTypes);

        }
    }
}

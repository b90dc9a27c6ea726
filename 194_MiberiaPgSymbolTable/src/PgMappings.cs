/*
 * Extends the ANSI type and function mappings with PostgreSQL entries. The constructor first
 * installs its own slice-function table. It then adds function return types and the
 * approximate-numeric, string and numeric type sets into the collections the base class holds.
 */
using Miberia.AnsiSql.SymbolTable;
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.SymbolTable
{
    public class PgMappings : AnsiMappings
    {
        public PgMappings()
            : base()
        {
            // The lookup ignores case, so "substr", "Substr" and "SUBSTR" all match one entry. The
            // named arguments give the index of the argument that holds the width, the start
            // position or the searched literal; for SUBSTR(col, 2, 3) that is position 1 and width
            // 2.
            SliceFunctions = new Dictionary<string, SliceFunction>(StringComparer.OrdinalIgnoreCase)
            {
                // LEFT(col, 3)
                ["LEFT"] = new SliceFunction(SliceIdiom.None, 0, 2, WidthArgument: 1),

                // RIGHT(col, 3)
                ["RIGHT"] = new SliceFunction(SliceIdiom.None, 0, 2, WidthArgument: 1),

                // SUBSTR(col, 2) or SUBSTR(col, 2, 3)
                ["SUBSTR"] = new SliceFunction(SliceIdiom.SubstrComma, 0, 3, PositionArgument: 1, WidthArgument: 2),

                // SUBSTRING(col, 2) or SUBSTRING(col, 2, 3)
                ["SUBSTRING"] = new SliceFunction(SliceIdiom.SubstrComma, 0, 3, PositionArgument: 1, WidthArgument: 2),

                // STRPOS(col, "abc")
                ["STRPOS"] = new SliceFunction(SliceIdiom.None, 0, 2, LiteralArgument: 1)
            };

            // These are additions to base collections, so entries the ANSI mappings already hold
            // stay in place unless a key is overwritten.
            this.UpdateFunctionTypes();
            this.UpdateAproxNumericTypes();
            this.UpdateStringTypes();
            this.UpdateNumericTypes();

        }

        public override IReadOnlyDictionary<string, SliceFunction> SliceFunctions { get; }

        protected override void UpdateStringTypes()
        {
            this.StringTypes.Add((SqlType)PgType.Text);
        }

        protected override void UpdateAproxNumericTypes()
        {
            var aproxNumericTypes = new HashSet<SqlType>()
            {
                SqlType.Real
            };

            // UnionWith ignores types that are already present, so repeated calls do not create
            // duplicates.
            this.AproxNumericTypes.UnionWith(aproxNumericTypes);
        }

        protected override void UpdateNumericTypes()
        {
            var pgNumericTypes = new HashSet<SqlType>()
            {
                SqlType.Smallint,
                SqlType.Int,
                SqlType.Integer,
                SqlType.Bigint,
                (SqlType)PgType.SmallSerial,
                (SqlType)PgType.Serial,
                (SqlType)PgType.BigSerial,
                (SqlType)PgType.Money,
                SqlType.Numeric,
            };

            // This merges the PostgreSQL serial and money types with the standard integer and
            // numeric types.
            this.NumericTypes.UnionWith(pgNumericTypes);
        }

        private void UpdateFunctionTypes()
        {
            // Indexer assignment overwrites any existing entry for the key, so these two names
            // always map to the types given here.
            this.FunctionTypes["current_date"] = SqlPredefinedTypes.Date;
            this.FunctionTypes["sysdate"] = SqlPredefinedTypes.Timestamp;
        }
    }
}

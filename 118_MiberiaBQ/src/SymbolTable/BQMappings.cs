/*
 * Language mappings for BigQuery built on the ANSI mappings. The constructor fills a
 * case-insensitive table of string slicing functions, adds INT64 to the generic types, and fixes
 * the return types of several functions. The overrides add BigQuery's numeric and string types to
 * the inherited sets.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.BQ.Sql.Ast;

namespace Miberia.BQ.SymbolTable;

public class BQMappings : AnsiMappings
{
    public BQMappings()
    {
        // OrdinalIgnoreCase comparer, so "substr" and "SUBSTR" find the same entry. The named
        // values say which argument plays which role; SUBSTR, for example, marks argument 1 as the
        // position and argument 2 as the width.
        var functions = new Dictionary<string, SliceFunction>(StringComparer.OrdinalIgnoreCase)
        {
            ["LEFT"] = new(SliceIdiom.None, 0, 2, WidthArgument: 1),
            ["RIGHT"] = new(SliceIdiom.None, 0, 2, WidthArgument: 1),
            ["SUBSTR"] = new(SliceIdiom.SubstrComma, 0, 3, PositionArgument: 1, WidthArgument: 2),
            ["SUBSTRING"] = new(SliceIdiom.SubstrComma, 0, 3, PositionArgument: 1, WidthArgument: 2),
            ["STRPOS"] = new(SliceIdiom.None, 0, 2, LiteralArgument: 1),
            ["INSTR"] = new(SliceIdiom.None, 0, 3, LiteralArgument: 1, PositionArgument: 2),
        };

        // SliceFunctions has only a getter, so the constructor is the one place it can be
        // assigned.
        SliceFunctions = functions;
        UpdateGenericTypes();
        UpdateFunctionTypes();
    }

    public override IReadOnlyDictionary<string, SliceFunction> SliceFunctions { get; }

    protected override void UpdateNumericTypes()
    {
        // Four numeric types: INT64, the ANSI NUMERIC type, BIGNUMERIC and FLOAT64.
        NumericTypes.Add((SqlType)BQType.Int64);
        NumericTypes.Add(SqlType.Numeric);
        NumericTypes.Add((SqlType)BQType.Bignumeric);
        NumericTypes.Add((SqlType)BQType.Float64);
    }
    protected override void UpdateStringTypes()
    {
        StringTypes.Add((SqlType)BQType.String);
    }

    private void UpdateFunctionTypes()
    {
        // Keys are written in lower case; each assignment overwrites any entry already under that
        // key.
        FunctionTypes["array_length"] = SqlPredefinedTypes.Integer;
        FunctionTypes["st_geogpoint"] = SqlPredefinedTypes.Geography;
        FunctionTypes["st_makeline"] = SqlPredefinedTypes.Geography;
        FunctionTypes["st_makepolygon"] = SqlPredefinedTypes.Geography;
        FunctionTypes["st_makepolygonoriented"] = SqlPredefinedTypes.Geography;
    }

    private void UpdateGenericTypes()
    {
        // INT64 is the only type added here. UnionWith keeps existing generic types and ignores a
        // duplicate.
        HashSet<SqlType> generalTypes =
        [
            (SqlType)BQType.Int64,
        ];
        GenericTypes.UnionWith(generalTypes);
    }
}

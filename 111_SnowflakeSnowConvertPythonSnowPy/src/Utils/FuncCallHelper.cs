/*
 * Rewrites parsed PySpark call nodes into new Python syntax trees, building every node through the
 * shared Py emitter. Dotted column text becomes an attribute chain whose leading DataFrame alias
 * is swapped using ctx.AliasInfo. Writer calls for csv, json and parquet have their path, mode,
 * compression and partitionBy arguments found by keyword or position and repacked as keyword
 * arguments; out flags report when a warning message is needed. Reader options listed in the alias
 * tables are copied into ctx.OptionsToAdd, so the context's AliasInfo and OptionsToAdd are the
 * state these helpers share with their callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;

internal static class FuncCallHelper
{
    internal static IPySymbol GetFuncCallSymbol(this PyFuncCall node, IPySclReplacerContext ctx)
    {
        // The first PyPrimary in ctx.Parents, or null when there is none, is passed along so the
        // resolver can use the surrounding primary expression.
        var parentPrimary = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
        return ctx.PySymbolResolver.GetSymbolWithParent(node, parentPrimary);
    }

    internal static PyPrimaryAtomElem ConvertTailListToNode(IPySclReplacerContext ctx, string tailList, bool addAliasTail)
    {
        // The first segment is checked as a DataFrame alias and may be replaced before the
        // remaining segments become attribute tails.
        var list = tailList.Split('.');

        if (DataFrameExists(ctx, tailList))
        {
            var identifier = list[0];

            if (ctx.AliasInfo.TryGetValue(identifier, out var result))
            {
                list[0] = result;
            }
        }

        return CreatePrimaryAtomElemFromList(list, addAliasTail);
    }

    internal static bool DataFrameExists(IPySclReplacerContext ctx, string colArgument)
    {
        // Null or empty text never counts as a DataFrame reference; otherwise only the text before
        // the first dot is looked up as an alias key.
        if (string.IsNullOrEmpty(colArgument)) return false;
        var identifiers = colArgument.Split('.');
        return ctx.AliasInfo.Count > 0 && identifiers.Length > 0 && ctx.AliasInfo.ContainsKey(identifiers[0]);
    }

    internal static PyArguments WrapSecondParameterWithAFunction(PyFuncCall node, string functionName)
    {
        // The first argument is kept and the last is wrapped, so f(a, b) with "lit" becomes (a,
        // lit(b)); with a single argument both picks are the same, giving (a, lit(a)).
        var argsOption = node.Arguments.Value.Args as PyArgsExprs;

        var caseWhenColumn = Py.FExprIf(Py.PrimaryFuncCall(Py.FuncCall(
            Py.Name(functionName),
            null,
            Py.Arguments(Py.ArgsExprs([argsOption.ArgExprs.LastOrDefault()]))
        )));

        return Py.Arguments(Py.ArgsExprs(
            [
                argsOption.ArgExprs.FirstOrDefault(),
                Py.ArgExprExpr(caseWhenColumn)
            ]
        ));
    }

    internal static PyArguments RemoveExtraParameters(PyFuncCall node)
    {
        var argsOption = node.Arguments.Value.Args as PyArgsExprs;
        // Only the first positional argument expression survives; every later argument, positional
        // or keyword, is dropped.
        return Py.Arguments(Py.ArgsExprs(
            new List<PyArgExpr>
            {
                argsOption.ArgExprs.FirstOrDefault()
            })
        );
    }

    internal static PyFuncCall ReplaceOptionKeyName(PyFuncCall node, string keyName)
    {
        var argsOption = node.Arguments.Value.Args as PyArgsExprs;

        // The original second argument is kept only when the call has exactly two positional
        // arguments; otherwise the slot after the key is null.
        var secondArg = argsOption is { ArgExprs.Count: 2 } ? argsOption.ArgExprs[1] : null;
        
        var pyArgs = Py.Arguments(
            Py.ArgsExprs(
                [
                    Py.ArgExprExpr(Py.FExprIf(Py.PrimaryAtomElem(Py.AtomStrings(keyName)))),
                     secondArg
                ]
            )
        );
        // For example option("sep", ",") with keyName "FIELD_DELIMITER" is emitted as
        // option("FIELD_DELIMITER", ","), with the call's other parts kept by Copy.
        return node.Copy(arguments: pyArgs);
    }
    internal static PyArguments CreateArgumentsForCsvOrJson(PyFuncCall node, out bool addOverwriteEwi)
    {
        
        // For csv and json, mode is argument 1 and compression argument 2, and no partition_by
        // keyword is ever produced because partitionBy is passed as null.
        var args = PyArgsResolver.Resolve(node);
        var pathParameter = GetParameter(args, 0, "path");
        var modeParameter = GetParameter(args, 1, "mode");
        var compressionParameter = GetParameter(args, 2, "compression");
        var formatTypeOptionsNode = CreateFormatTypeOptionsNode(compressionParameter, modeParameter, null, out addOverwriteEwi);
        return CreateArgumentsNode(pathParameter, formatTypeOptionsNode);
    }

    internal static PyArguments CreateArgumentsForParquet(PyFuncCall node, out bool addPartitionByEwi, out bool addOverwriteEwi)
    {
        var args = PyArgsResolver.Resolve(node);
        var pathParameter = GetParameter(args, 0, "path");
        var modeParameter = GetParameter(args, 1, "mode");
        var partitionByParameter = GetParameter(args, 2, "partitionBy");
        // The partitionBy flag is raised whenever that argument is supplied, whether it was given
        // by name or by position.
        addPartitionByEwi = partitionByParameter != null;
        var compressionParameter = GetParameter(args, 3, "compression");
        var formatTypeOptionsNode = CreateFormatTypeOptionsNode(compressionParameter, modeParameter, partitionByParameter, out addOverwriteEwi);
        return CreateArgumentsNode(pathParameter, formatTypeOptionsNode);
    }

    internal static void AddEwiMessage(
        PyFuncCall node,
        IPySclReplacerContext ctx, IIssue issue)
    {
        var pySymbol = GetFuncCallSymbol(node, ctx);
        // The resolved symbol's name is the single format argument of the generated message.
        var args = new[] { pySymbol.Name };
        PyReplacerUtils.GenerateEwiMessage(node, ctx, issue, args);
    }
    internal static readonly HashSet<string> ReaderFunctionsFullNames =
        [FormatFullName, CsvFullName, OptionReaderFullName, JsonFullName, ParquetFullName];
    internal static bool HasOtherParameters(PyFuncCall node, IPySclReplacerContext ctx, IDictionary<string, (int Index, string Alias)> paramsInfo)

    {
        // Each known option found by name or position is recorded in ctx.OptionsToAdd before the
        // check runs, so calling this also has that side effect.
        var args = PyArgsResolver.Resolve(node);
        foreach (var paramInfo in paramsInfo)
        {
            var (index, aliasKey) = paramInfo.Value;
            AddOptionParameter(args, index, paramInfo.Key, aliasKey, ctx);
        }

        // Index 0 is skipped, and an argument counts as extra only if both its position and its
        // name (compared case-insensitively) are absent from paramsInfo.
        return args.Any(arg =>
            arg.Index > 0 && !paramsInfo.Values.Any(i => i.Index == arg.Index) 
                          && !paramsInfo.Keys.Any(a => a.Equals(arg.Name, StringComparison.OrdinalIgnoreCase)));
    }
    internal static void AddOptionParameter(PyArgInfo[] args, int index, string sourceName, string targetName, IPySclReplacerContext ctx)
    {
        var arg = GetParameter(args, index, sourceName);
        if (arg != null)
        {
            ctx.OptionsToAdd.Add(targetName, arg);
        }
    }

    private static PyArguments CreateArgumentsNode(PyArgInfo path, PyCommaKwargs formatTypeOptionsNode)
    { 
        return Py.Arguments(Py.ArgsExprs([Py.ArgExprExpr(path?.Expr)], formatTypeOptionsNode));
    }

    private static PyKwargOrStarKwarg CreatePartitionByNode(PyArgInfo partitionBy)
    {
        // The original partitionBy expression is passed through unchanged as the partition_by
        // keyword.
        return partitionBy == null ? null : Py.KwargOrStarKwarg(Py.Kwarg("partition_by", partitionBy?.Expr));
    }

    private static PyKwargsStar CreateCompressionNode(PyArgInfo compression)
    {
        // When no compression argument exists, a string atom built from the text None is used, so
        // format_type_options always has a compression entry.
        PyExpr expr =
            compression == null ? Py.FExprIf(Py.PrimaryAtomElem(Py.AtomStrings("None"))) : compression.Expr;
    
        return Py.KwargsStar(
            Py.KwargsStarSeq(
                Py.KwargOrStarKwarg(Py.Kwarg("compression", expr)))
        );
    }

    private static PyFExprIf CreateDictNode(PyKwargs compressionNode)
    {
        // Produces dict(compression=...), the value used for format_type_options.
        return Py.FExprIf(Py.PrimaryFuncCall(
            Py.FuncCall(Py.Name("dict"), arguments: Py.Arguments(Py.ArgsKwargs(compressionNode))),
    null, null, null));
    }
    private static PyCommaKwargs CreateFormatTypeOptionsNode(PyArgInfo compression, PyArgInfo mode, PyArgInfo partitionBy, out bool addOverwriteEwi)
    {
        var overWriteNode = CreateOverwriteNode(mode, out addOverwriteEwi);
        var dictNode = CreateDictNode(CreateCompressionNode(compression));
        var partitionByNode = CreatePartitionByNode(partitionBy);
    
        // With partitionBy the order is partition_by, format_type_options, then overwrite if
        // present; without it format_type_options comes first.
        if (partitionByNode != null)
        {
            var kwargOrStars = new List<PyCommaKwargOrStar>
            {
                Py.CommaKwargOrStar(Py.KwargOrStarKwarg(Py.Kwarg("format_type_options", dictNode)))
            };
            if (overWriteNode != null)
            {
                kwargOrStars.Add(overWriteNode);
            }
            return CreateCommaKwargs(partitionByNode, Sequence.Create(kwargOrStars));
        }
        
        // The one-element sequence carries whatever CreateOverwriteNode returned, null included.
        return CreateCommaKwargs(
            Py.KwargOrStarKwarg(Py.Kwarg("format_type_options", dictNode)), 
            [overWriteNode]
        );
    }
    
    private static PyCommaKwargs CreateCommaKwargs(PyKwargOrStar kwargOrStar, Sequence<PyCommaKwargOrStar> kwargOrStars)
    {
        return Py.CommaKwargs(Py.KwargsStar(Py.KwargsStarSeq(kwargOrStar, kwargOrStars)));
    }

    private static PyCommaKwargOrStar CreateOverwriteNode(PyArgInfo mode, out bool addOverwriteEwi)
    {
        // The flag starts false so every early return leaves it cleared.
        addOverwriteEwi = false;
        if (mode == null)
        {
            return null;
        }
        // A mode that cannot be resolved to a literal is passed through as overwrite=<mode
        // expression> and raises the flag, because its value is unknown here.
        var modeResolved = PyLiteralResolver.Resolve(mode.Expr, true);
        PyExpr expr;
        if (modeResolved == null)
        {
            addOverwriteEwi = true;
            expr = mode.Expr;
        } else if (modeResolved.ToLower() == "overwrite")
        {
            expr = Py.FExprIf(Py.PrimaryAtomElem(Py.AtomLiteral(Py.Literal(true))));
        }
        else
        {
            return null;
        }
        return Py.CommaKwargOrStar(Py.KwargOrStarKwarg(Py.Kwarg("overwrite", expr)));
    }
    internal static PyArgInfo GetParameter(PyArgInfo[] args, int index, string name)
    {
        // A case-insensitive name match wins; only if none exists is an unnamed argument at the
        // given index used, so csv(p, compression="gzip") finds compression by name while csv(p,
        // "overwrite") finds mode at index 1.
        var parameter = args.FirstOrDefault(a => a.Name?.ToLower() == name?.ToLower());
        parameter ??= args.FirstOrDefault(a => a.Index == index && a.Name == null);
        return parameter;
    }
    /// <summary>
    /// Each key is a PySpark option name; Index is its position when passed positionally and Alias
    /// is the target option name. Both sep and delimiter map to FIELD_DELIMITER.
    /// </summary>
    internal static readonly IDictionary<string, (int Index, string Alias)> CsvOptionAliasList =
        new Dictionary<string, (int Index, string Alias)>
        {
            ["sep"] = (2, "FIELD_DELIMITER"),
            ["header"] = (7, "PARSE_HEADER"),
            ["lineSep"] = (28, "RECORD_DELIMITER"),
            ["pathGlobFilter"] = (29, "PATTERN"),
            ["quote"] = (4, "FIELD_OPTIONALLY_ENCLOSED_BY"),
            ["nullValue"] = (11, "NULL_IF"),
            ["dateFormat"] = (15, "DATE_FORMAT"),
            ["timestampFormat"] = (16, "TIMESTAMP_FORMAT"),
            ["inferSchema"] = (8, "INFER_SCHEMA"),
            ["delimiter"] = (-1, "FIELD_DELIMITER")
        };
    /// <summary>
    /// The JSON positions differ from the CSV ones, so dateFormat is matched at index 11 here but
    /// at 15 for CSV.
    /// </summary>
    internal static readonly IDictionary<string, (int Index, string Alias)> JsonOptionAliasList =
        new Dictionary<string, (int Index, string Alias)>
        {
            ["dateFormat"] = (11, "DATE_FORMAT"),
            ["timestampFormat"] = (12, "TIMESTAMP_FORMAT"),
            ["pathGlobFilter"] = (20, "PATTERN")
        };
    internal static readonly IDictionary<string, (int Index, string Alias)> ParquetOptionAliasList =
        new Dictionary<string, (int Index, string Alias)>
        {
            ["pathGlobFilter"] = (-1, "PATTERN")
        };
    /// <summary>
    /// Both compression and codec map to COMPRESSION, so either spelling is recorded under the same
    /// target name.
    /// </summary>
    internal static readonly IDictionary<string, (int Index, string Alias)> XmlOptionAliasList =
        new Dictionary<string, (int Index, string Alias)>
        {
            ["rowTag"] = (-1, "rowTag"),
            ["mode"] = (-1, "mode"),
            ["columnNameOfCorruptRecord"] = (-1, "columnNameOfCorruptRecord"),
            ["compression"] = (-1, "COMPRESSION"),
            ["codec"] = (-1, "COMPRESSION")
        };
    internal static readonly IDictionary<string, (int Index, string Alias)> JdbcOptionAliasList =
        new Dictionary<string, (int Index, string Alias)>
        {
            // dbtable is renamed to table, while query keeps its name.
            ["dbtable"] = (2, "table"),
            ["query"] = (3, "query"),
        };

    /// <summary>
    /// For ["t1","a","b"] with addAliasTail the result is t1.a.b.alias("a.b"); for ["x"] it is
    /// x.alias("x").
    /// </summary>
    private static PyPrimaryAtomElem CreatePrimaryAtomElemFromList(IReadOnlyList<string> list, bool addAliasTail)
    {
        var tails = new List<PyTail>();
        var firstName = list[0];
        // With several segments the alias text is built from the segments after the first; a lone
        // segment supplies its own name.
        var tailText = list.Count > 1 ? string.Empty : list[0];

        foreach (var name in list.Skip(1))
        {
            tails.Add(Py.TailDotName(Py.DotName(Py.Name(name))));
            tailText = !string.IsNullOrEmpty(tailText) ? string.Join(".", tailText, name) : name;
        }

        if (addAliasTail)
        {
            tails.Add(Py.TailFuncCall(Py.FuncCall(
                Py.Name("alias"),
                arguments: Py.Arguments(
                    Py.ArgsExprs([Py.ArgExprExpr(
                        Py.FExprIf(Py.PrimaryAtomElem(Py.AtomStrings(tailText))))]))
            )));
        }

        return Py.PrimaryAtomElem(Py.AtomName(Py.Name(firstName)), tail: Sequence.Create(tails));
    }

    /// <summary>
    /// Fully qualified PySpark names of the functions and reader methods handled here.
    /// </summary>
    internal const string ColFullName = "pyspark.sql.functions.col";
    internal const string SelectFullName = "pyspark.sql.dataframe.DataFrame.select";
    internal const string FormatFullName = "pyspark.sql.readwriter.DataFrameReader.format";
    internal const string LoadFullName = "pyspark.sql.readwriter.DataFrameReader.load";
    internal const string CsvFullName = "pyspark.sql.readwriter.DataFrameReader.csv";
    internal const string OptionReaderFullName = "pyspark.sql.readwriter.DataFrameReader.option";
    internal const string JsonFullName = "pyspark.sql.readwriter.DataFrameReader.json";
    internal const string ParquetFullName = "pyspark.sql.readwriter.DataFrameReader.parquet";
    internal const string FormatArgName = "snowflake";
    /// <summary>
    /// Every helper above builds its nodes through this single emitter instance.
    /// </summary>
    private static readonly PyEmit Py = PyEmit.Instance;
}

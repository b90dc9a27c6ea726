/*
 * Rewrites Spark DataFrameReader reads from SQL Server or Oracle into a dbapi call whose first
 * argument is a pyodbc.connect call built from a connection string. IsValidConnector decides
 * whether the rewrite applies: a format call must resolve to DataFrameReader.format, and its
 * source must name one of the two connectors. GetDbApiConnectionTailFuncCall then builds the
 * replacement. GetPyOdbcFuncCall picks the string fragments for the format, and
 * GetOptionalParameters turns recognized option(key, value) calls into keyword arguments that
 * follow the connection argument.
 */
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
internal static class ConnectorTransformationUtils
{
    private static readonly PyEmit Py = PyEmit.Instance;
    internal static readonly string SqlServerDriver = "ODBC Driver 18 for SQL Server";
    internal static readonly string OracleDriver = "Oracle in OraClient19Home1";

    /// <summary>
    /// Each fragment becomes one adjacent string literal in the emitted connect call, so Python
    /// concatenates them. The C# interpolation turns the four braces into two, giving DRIVER={{ODBC
    /// Driver 18 for SQL Server}};, which the f prefix renders as single braces. {host}, {port} and
    /// the rest stay as placeholders filled from Python variables of those names.
    /// </summary>
    private static readonly string[] PyOdbcSqlServerArguments =
    [
        $"DRIVER={{{{{SqlServerDriver}}}}};",
        "SERVER={host},{port};",
        "DATABASE={database};",
        "UID={username};",
        "PWD={password};"
    ];

    /// <summary>
    /// Same layout for Oracle, where DBQ is written as host:port/service_name.
    /// </summary>
    private static readonly string[] PyOdbcOracleArguments =
    [
        $"DRIVER={{{{{OracleDriver}}}}};",
        "DBQ={host}:{port}/{service_name};",
        "UID={username};",
        "PWD={password};"
    ];

    private static readonly HashSet<string> Connectors = ["com.microsoft.sqlserver.jdbc.spark", "oracle"];
    
    /// <summary>
    /// Maps a Spark option key to the keyword name passed to dbapi, and any key absent here is
    /// dropped. Only dbtable is renamed, becoming table.
    /// </summary>
    private static readonly Dictionary<string, string> MappedConnectionOptions = new()
    {
        { "dbtable", "table" },
        { "query", "query" }
    };

    internal static bool IsValidConnector(
        PyPrimary node,
        PyTailFuncCall tailFuncCall,
        IPySclReplacerContext ctx)
    {
        // The symbol is resolved together with the parent primary, and anything other than
        // DataFrameReader.format ends the check with false.
        var readFormat = ctx.GetSymbolWithParent(tailFuncCall, node);
        if (readFormat is null || readFormat.FullName != "pyspark.sql.readwriter.DataFrameReader.format")
        {
            return false;
        }


        // The source is read from position 0 or the source keyword, and a null result returns
        // false. For example, .format("oracle") passes and .format("jdbc") does not.
        var format = tailFuncCall.FuncCall.GetArgLiteralValue(0, "source");
        return format is not null && Connectors.Contains(format);
    }

    internal static PyTailFuncCall GetDbApiConnectionTailFuncCall(IEnumerable<PyTailFuncCall> options, string format)
    {
        // The result has the shape dbapi(pyodbc.connect(...), table=..., query=...), and the
        // keywords appear only when GetOptionalParameters finds supported options.
        var funcCall = GetPyOdbcFuncCall(format);
        var argExpr = Py.ArgExprExpr(funcCall);
        var argExprSeq = Py.ArgsExprs(Zenletia.Common.AST.Sequence.Create<PyArgExpr, PyComma>([argExpr], null));
        var optionalArgs = GetOptionalParameters(options);
        if (optionalArgs is not null)
        {
            argExprSeq = argExprSeq.Copy(commaKwargs: optionalArgs);
        }
        var pyArguments = Py.Arguments(argExprSeq);

        return Py.TailFuncCall(
            Py.FuncCall(
                name: Py.Name("dbapi"),
                arguments: pyArguments
            )
        );
    }

    private static PyExpr GetPyOdbcFuncCall(string format)
    {
        return Py.Expr_Primary(
            Py.AtomName("pyodbc"),
            Zenletia.Common.AST.Sequence.Create<PyTail>(
                Py.TailFuncCall(
                    Py.FuncCall(
                        Py.Name("connect"),
                        arguments: GetPyOdbcFuncCallArgs(format)
                    )
                )
            )
        );
    }

    private static PyArguments GetPyOdbcFuncCallArgs(string format)
    {
        var values = new List<PyLitStringOptBackSlash>();
        // Only the exact format "oracle" selects the Oracle fragments, and every other format uses
        // the SQL Server ones.
        foreach (var value in format == "oracle" ? PyOdbcOracleArguments : PyOdbcSqlServerArguments)
        {
            var arg = Py.LitStringOptBackSlash(Py.LitStringLiteral(LiteralValue.String(value, "\"", "f", AllLiteralKind.DString)), backSlash: true);
            values.Add(arg);
        }

        var pyBinaryString = Py.ArgsExprs(
            Zenletia.Common.AST.Sequence.Create<PyArgExpr, PyComma>([
                Py.ArgExprExpr(Py.Expr_Primary(Py.AtomStrings(Zenletia.Common.AST.Sequence.Create(values))))
            ], null)
        );

        return Py.Arguments(pyBinaryString);
    }

    private static PyCommaKwargs? GetOptionalParameters(IEnumerable<PyTailFuncCall> options)
    {
        // A null or empty option list, or a list with no supported option, yields null, so no
        // keywords are added.
        if (options is null || !options.Any())
        {
            return null;
        }
        
        var supportedConnectionOptions = GetSupportedConnectionOptions(options);
        if (supportedConnectionOptions.Count == 0)
        {
            return null;
        }

        // The first option opens the keyword sequence, and each remaining option is appended as a
        // comma-prefixed item.
        var kwargsStarSeq = Py.KwargsStarSeq(GetOptionalArgument(supportedConnectionOptions.First()));
        var optionalArguments = supportedConnectionOptions.Skip(1).Select(GetOptionalArgument).ToArray();

        if (optionalArguments.Length > 0)
        {
            kwargsStarSeq = kwargsStarSeq.Copy(
                kwargsStarSeq.KwargOrStar,
                Zenletia.Common.AST.Sequence.Create(optionalArguments.Select(kwargOrStar => Py.CommaKwargOrStar(kwargOrStar)).ToArray())
            );
        }

        return Py.CommaKwargs(Py.KwargsStar(kwargsStarSeq), true);
    }

    private static PyKwargOrStar GetOptionalArgument(KeyValuePair<string, string> option)
    {
        return Py.KwargOrStarKwarg(
            Py.Kwarg(
                Py.Name(option.Key),
                Py.Expr_Literal(option.Value)
            )
        );
    }
    private static Dictionary<string, string> GetSupportedConnectionOptions(IEnumerable<PyTailFuncCall> options)
    {
        var connectionOptions = new Dictionary<string, string>();
        foreach (var tailFuncCall in options)
        {
            // Each option call is read as key at position 0 and value at position 1. A repeated
            // key overwrites the earlier value, so .option("dbtable","a").option("dbtable","b")
            // leaves table mapped to b. Unmapped keys and null values are skipped.
            var option = tailFuncCall.FuncCall.GetArgLiteralValue(0, "key");
            if (option is not null && MappedConnectionOptions.TryGetValue(option, out var dbApiOption))
            {
                var value = tailFuncCall.FuncCall.GetArgLiteralValue(1, "value");
                if (value is not null)
                {
                    connectionOptions[dbApiOption] = value;
                }
            }
        }
        return connectionOptions;
    }
}

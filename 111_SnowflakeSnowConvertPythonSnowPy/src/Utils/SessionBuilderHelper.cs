/*
 * Rewrites the statement list of a Python AST that uses Spark session setup into Snowpark-style
 * Session setup, using the shared PyEmit instance to build every node. The Has* checks scan each
 * statement's annotated right-hand sides, resolved through the context's symbol resolver, to find
 * Spark config, session or context use. The insert methods then return new statement lists: a JSON
 * connection-file block goes before each config-built session statement, and an update_query_tag
 * call goes after each session statement. AddingSetupSessionNodes appends a fallback assignment of
 * spark at the end of the program. The inserted setup block defines connection_parameter, which
 * the Session.builder.configs call reads.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.Collections.Generic;
using System.Linq;

using PyEmit = Snowflake.SnowConvert.Python.AST.PyEmit;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;

internal static class SessionBuilderHelper
{
    /// <summary>
    /// Name a config-based session builder resolves to after transformation; it is the default
    /// target for IsSparkConf.
    /// </summary>
    private const string SparkConfTransformed = "_SpecialErrorPackage.Session.builder.configs.getOrCreate";
    /// <summary>
    /// Matched by substring, so any resolved name containing getOrCreate counts as a session.
    /// </summary>
    private static readonly HashSet<string> SessionsFullNames = ["pyspark.sql.session.SparkSession.Builder", "getOrCreate"];
    private static readonly PyEmit Py = PyEmit.Instance;
    /// <summary>
    /// Returns a lazy sequence with "import packageName" ahead of the given statements; the input
    /// collection is left unchanged.
    /// </summary>
    internal static IEnumerable<PyStat> CreateNewImport(ICollection<PyStat> stats, string packageName)
    {
        var importNode = Py.SimpleStat(Py.ImportName_Name(packageName));
        return stats.Prepend(importNode);
    }

    internal static bool HasSparkConf(IEnumerable<PyStat> stats, IPySclReplacerContext ctx, string fullName = SparkConfTransformed)
    {
        var statsNodes = stats.SelectMany(s => s.DescendentCompounds(false).OfType<PyAnnotatedRhs>());
        return statsNodes.ToList().Any(a => IsSparkConf(a, ctx, fullName));
    }

    internal static bool HasSparkSession(IEnumerable<PyStat> stats, IPySclReplacerContext ctx)
    {
        var statsNodes = stats.SelectMany(stat => stat.DescendentCompounds(false).OfType<PyAnnotatedRhs>());
        return statsNodes.ToList().Any(stat => IsSparkSession(stat, ctx));
    }

    /// <summary>
    /// True only when a SparkContext is found and no SparkSession was already detected, so a
    /// session takes precedence over a context.
    /// </summary>
    internal static bool HasSparkContext(IEnumerable<PyStat> stats, IPySclReplacerContext ctx, bool hasSparkSession)
    {
        var statsNodes = stats.SelectMany(stat => stat.DescendentCompounds(false).OfType<PyAnnotatedRhs>());
        return statsNodes.ToList().Any(stat => IsSparkContext(stat, ctx)) && !hasSparkSession;
    }

    internal static ICollection<PyStat> InsertReadConfigParameterStats(ICollection<PyStat> statsNodes, IPySclReplacerContext ctx)
    {
        return AddingSessionStatements(statsNodes, ctx);
    }

    /// <summary>
    /// Statements that contain a block, such as compound statements, are skipped, so tags follow
    /// only simple session statements at this level.
    /// </summary>
    internal static ICollection<PyStat> InsertNewTaggingStat(ICollection<PyStat> statsNodes, IPySclReplacerContext ctx)
    {
        var onlySessionStats = statsNodes
            .Select((stat, index) => new { stat, index })
            .Where(statDict =>
            {
                var descendants = statDict.stat.DescendentCompounds(false);
                var hasSession = descendants.OfType<PyAnnotatedRhs>().Any(stat => IsSparkSession(stat, ctx));
                var hasBlock = descendants.OfType<PyBlock>().Any();
                return hasSession && !hasBlock;
            })
            .Select(statDict => statDict.index)
            .ToList();

        var taggingStatements = CreateTaggingList(onlySessionStats, statsNodes, ctx).ToList();

        var newStatsNodes = statsNodes.ToList();
        // Each earlier insertion shifts later indexes by one, and the tag goes after its
        // statement; for session indexes [2, 5], tags land at 3 and then 7.
        var offset = 1;

        for (var i = 0; i < taggingStatements.Count; i++)
        {
            newStatsNodes.Insert(onlySessionStats[i] + offset, taggingStatements[i]);
            offset++;
        }

        return newStatsNodes;
    }

    internal static PyPrimaryAtomElem CreatePyPrimaryAtomElem()
    {
        var argsConfigParameter = CreateArguments("connection_parameter");
        return Py.PrimaryAtomElem(
                Py.AtomName("Session"), tail:
                [
                    Py.TailDotName(Py.DotName(Py.Name("builder"))),
                    CreateTailFuncCall("configs", argsConfigParameter),
                    CreateTailFuncCall("getOrCreate")
                ]);
    }

    /// <summary>
    /// Puts the three-line connection block before each config-session statement, so
    /// connection_parameter exists before it is read.
    /// </summary>
    private static ICollection<PyStat> AddingSessionStatements(ICollection<PyStat> statsNode, IPySclReplacerContext ctx)
    {
        var listOfStatements = CreateListOfStatements();
        var newStats = statsNode.ToList();

        var indexList = GetSparkConfIndexes(newStats, ctx);
        // Offset grows by the block length; for indexes [2, 5] and three statements, inserts
        // happen at 2 and then 8, just before each shifted target.
        var offset = 0;
        var lenghtListOfStatements = listOfStatements.Count;

        foreach (var index in indexList)
        {
            newStats.InsertRange(index + offset, listOfStatements);
            offset += lenghtListOfStatements;
        }

        return newStats;
    }

    /// <summary>
    /// Works like InsertNewTaggingStat but places the tag after each config-session statement
    /// rather than after each SparkSession statement.
    /// </summary>
    private static ICollection<PyStat> AddingTaggingStatment(ICollection<PyStat> statsNode, IPySclReplacerContext ctx)
    {
        var indexList = GetSparkConfIndexes(statsNode.ToList(), ctx).ToList();
        var taggingStatements = CreateTaggingList(indexList, statsNode, ctx).ToList();

        var newStats = statsNode.ToList();
        var offset = 1;
        for (var i = 0; i < taggingStatements.Count; i++)
        {
            newStats.Insert(indexList[i] + offset, taggingStatements[i]);
            offset++;
        }

        return newStats;
    }

    /// <summary>
    /// Indexes refer to the input list, so callers must add their own offset while inserting into a
    /// copy.
    /// </summary>
    private static ICollection<int> GetSparkConfIndexes(IList<PyStat> stats, IPySclReplacerContext ctx)
    {
        var indexList = new List<int>();
        for (var i = 0; i < stats.Count(); i++)
        {
            var descendants = stats[i].DescendentCompounds(false);
            var hasSparkConf = descendants.OfType<PyAnnotatedRhs>().Any(stat => IsSparkConf(stat, ctx, SparkConfTransformed));
            var hasStat = descendants.OfType<PyBlock>().Any();
            if (hasSparkConf && !hasStat)
            {
                indexList.Add(i);
            }
        }

        return indexList;
    }

    /// <summary>
    /// Builds one "&lt;name&gt;.update_query_tag(&lt;PythonTag&gt;)" call per index, using the name
    /// GetName returns for that statement.
    /// </summary>
    private static ICollection<PyStat> CreateTaggingList(ICollection<int> indexList, ICollection<PyStat> nodeStats, IPySclReplacerContext ctx)
    {
        var taggingStatements = new List<PyStat>();
        var argumentsTag = CreateArguments(ctx.PythonTag);
        var statsList = nodeStats.ToList();
        foreach (var index in indexList)
        {
            taggingStatements.Add(
                Py.SimpleStat(
                    Py.StarExprs(
                        [
                            CreateStarExprExpr(statsList[index].GetName(), "update_query_tag", argumentsTag)
                        ])));
        }

        return taggingStatements;
    }

    private static bool IsSparkConf(PyAnnotatedRhs stat, IPySclReplacerContext ctx, string fullName)
    {
        var symbol = ctx.PySymbolResolver.GetSymbol(stat);
        // With no resolved symbol it falls back to a substring test on the node name, so a name
        // like getOrCreate matches the default full name.
        return symbol == null ? fullName.Contains(stat.GetName()) :  symbol.FullName == fullName;
    }

    private static bool IsSparkSession(PyAnnotatedRhs stat, IPySclReplacerContext ctx)
    {
        var symbol = ctx.PySymbolResolver.GetSymbol(stat);
        var symbolFullName = symbol == null ? stat.GetName() : symbol.FullName;
        // Transformed names keep only their last dotted segment, so
        // "_SpecialErrorPackage.Session.builder.configs.getOrCreate" reduces to "getOrCreate" and
        // matches.
        if (symbolFullName.StartsWith("_SpecialErrorPackage."))
        {
            symbolFullName = symbolFullName.Split(".").LastOrDefault();
        }

        return SessionsFullNames.Any(fullName => symbolFullName.Contains(fullName));
    }

    private static bool IsSparkContext(PyAnnotatedRhs stat, IPySclReplacerContext ctx)
    {
        var symbol = ctx.PySymbolResolver.GetSymbol(stat);
        var symbolFullName = symbol == null ? stat.GetName() : symbol.FullName;
        // Needs an exact match, unlike the substring tests used for sessions and configs.
        return symbolFullName.Equals("pyspark.context.SparkContext");
    }

    /// <summary>
    /// Produces the Python lines: jsonFile = open("connection.json"), connection_parameter =
    /// json.load(jsonFile), jsonFile.close().
    /// </summary>
    private static ICollection<PyStat> CreateListOfStatements()
    {
        // The file name is passed as a name expression whose text already includes the quotes, so
        // it is emitted as a string literal.
        var openCallFunction = Py.StarExprExpr(Py.Expr_Primary(Py.AtomName("open"), tail: [Py.TailArguments_ArgNamedExpr(Py.Expr_Name(@"""connection.json"""))]));
        var replaceJsonToConnectionParameter = CreateAssignStar("jsonFile", openCallFunction);

        var argsFileParameter = CreateArguments("jsonFile");
        var jsonLoadStarExprExpr = CreateStarExprExpr("json", "load", argsFileParameter);

        var replaceConfigFileToJsonLoad = CreateAssignStar("connection_parameter", jsonLoadStarExprExpr);

        var closeCallFunction = Py.StarExprs([CreateStarExprExpr("jsonFile", "close")]);

        return new List<PyStat>
        {
            Py.SimpleStat(replaceJsonToConnectionParameter),
            Py.SimpleStat(replaceConfigFileToJsonLoad),
            Py.SimpleStat(closeCallFunction)
        };
    }

    /// <summary>
    /// Builds "assignName = &lt;expr&gt;" with a single right-hand expression.
    /// </summary>
    internal static PyAssignStar CreateAssignStar(string assignName, PyStarExprExpr starExprExpr)
    {
        return Py.AssignStar(Py.AnnotatedStars(Py.StarExprs([starExprExpr])), Py.StarTargetsAssigns(assignName));
    }

    /// <summary>
    /// Builds "atomName.funcCallName(args)"; a null arg gives an empty call, as in
    /// jsonFile.close().
    /// </summary>
    private static PyStarExprExpr CreateStarExprExpr(string atomName, string funcCallName, PyArguments? arg = null)
    {
        return Py.StarExprExpr(Py.Expr_Primary(Py.AtomName(atomName), tail: [Py.TailFuncCall(Py.FuncCall(Py.Name(funcCallName), arguments: arg))]));
    }

    /// <summary>
    /// Wraps one name as the sole positional argument of a call.
    /// </summary>
    private static PyArguments CreateArguments(string exprName)
    {
        return Py.Arguments(Py.ArgsExprs([Py.ArgExprExpr(Py.Expr_Name(exprName))]));
    }

    /// <summary>
    /// Appends "spark = Session.getActiveSession() or
    /// Session.builder.configs(connection_parameter).getOrCreate()" after the program's existing
    /// statements, so an active session is reused before a new one is built.
    /// </summary>
    public static Sequence<PyStat> AddingSetupSessionNodes(DbxPythonImplicitImportsElement implicitNode)
    {
        var newStatList = implicitNode.Program.Stats.ToList();
        var getActiveSession = CreateActiveSessionNode();
        var primaryBuilderBase = CreatePyPrimaryAtomElem();

        var sparkSessionSequence = Py.FExprIf_BinaryExpr(getActiveSession, BinaryOperator.Or, primaryBuilderBase);
        var sparkSessionAssignment = CreateAssignStar("spark", Py.StarExprExpr(sparkSessionSequence));
        newStatList.Add(Py.SimpleStat(sparkSessionAssignment));
        return newStatList;
    }

    private static PyPrimaryAtomElem CreateActiveSessionNode()
    {
        // Builds Session.getActiveSession(), the left operand of the fallback or-expression.
        return Py.PrimaryAtomElem(Py.AtomName("Session"), tail: [CreateTailFuncCall("getActiveSession")]);
    }
    /// <summary>
    /// Builds a ".name(args)" call tail that can be chained onto a primary expression.
    /// </summary>
    internal static PyTailFuncCall CreateTailFuncCall(string name, PyArguments? arg = null)
    {
        return Py.TailFuncCall(Py.FuncCall(Py.Name(name), arguments: arg));
    }
}

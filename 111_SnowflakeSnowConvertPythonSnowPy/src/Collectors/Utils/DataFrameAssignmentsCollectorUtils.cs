using Zenletia.Common.AST;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.DataFramesInventory;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.Python.SymbolTable;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Utils;

/// <summary>
/// Provides utility methods for collecting and processing DataFrame assignments and their relationships.
/// This class handles the analysis of DataFrame operations, tracking dependencies between DataFrames,
/// identifying relevant functions, and generating inventory records for code assessment.
/// </summary>
internal static class DataFrameAssignmentsCollectorUtils
{
    /// <summary>
    /// Type full name that marks a symbol as a PySpark DataFrame when finding related DataFrames.
    /// </summary>
    private const string DataFrameTypeFullName = "pyspark.sql.dataframe.DataFrame";

    /// <summary>
    /// Processes a DataFrame assignment and generates inventory records that track the DataFrame's
    /// usage, dependencies, and relevant functions within the codebase.
    /// </summary>
    internal static void InsertDataFramesInventoryRows(IPySymbol assigmentSymbol, PyAssignStar node, IPySclCollectorContext ctx)
    {
        var symbolFullName = SparkFullNameUtils.GetNormalizedFullName(assigmentSymbol.FullName);
        var symbolName = assigmentSymbol.Name;
        // Bumps the count before the row is built, so the first assignment of a name reports 1,
        // the second 2, and so on.
        UpdateDataFramesAssignments(ctx.DataFrameAssignmentsQuantity, symbolName);

        // Throws KeyNotFoundException when the assignment holds no primary expression, and then no
        // row is written.
        var pyPrimaryNode = GetFirstPyPrimaryAppearance(node, symbolFullName);
        var relevantFunctions = GetRelevantFunctions(pyPrimaryNode, ctx);
        var relatedDataFrames = GetRelatedDataFrames(pyPrimaryNode, ctx);

        // The innermost open scope is the one the assignment lives in; an empty scope stack makes
        // First throw.
        var scopeName = ctx.PySymbolResolver.ScopeStack.First().Item1.ScopeName;
        var scopeFullName = ctx.PySymbolResolver.GetSymbol(scopeName)!.FullName;

        // Entry points are looked up by the scope's full name; when the scope has none, an empty
        // set is used.
        ctx.ScopeEntryPoints.TryGetValue(scopeFullName, out var currentScopeEntryPoints);

        if (currentScopeEntryPoints == null || currentScopeEntryPoints.Count == 0)
        {
            // This fresh set is used only for this row, so paths added to it below are never
            // stored back into ctx.ScopeEntryPoints.
            currentScopeEntryPoints = new HashSet<string>();
        }

        // At module level the module's own file counts as an entry point.
        if (IsModuleType(scopeFullName, ctx))
        {
            var filePath = GetNormalizedFilePath(scopeFullName, ctx);
            // When the set comes from ctx.ScopeEntryPoints, this Add changes the stored set as
            // well.
            currentScopeEntryPoints.Add(filePath);
        }

        // Sorted without regard to case so the order written is stable whatever order paths were
        // added in.
        var entryPoints = currentScopeEntryPoints.ToImmutableSortedSet(StringComparer.OrdinalIgnoreCase);
        var row = new DataFramesInventoryRow(symbolFullName,
            symbolName,
            ctx.GetCurrentFileId(true),
            ctx.CurrentNotebookCellId,
            ctx.GetLineNumber(node),
            ctx.GetColumnNumber(node),
            ctx.DataFrameAssignmentsQuantity[symbolName],
            string.Empty,
            relatedDataFrames,
            entryPoints,
            new Guid(ctx.ExecutionId));

        // An assignment with no relevant function still gets one row, left with an empty relevant
        // function.
        if (relevantFunctions.Count == 0)
        {
            ctx.PyCollectorInventoriesWriter.DataFramesInventory.WriteRow(row);
            return;
        }

        // One row per relevant function, reusing the same row object with only RelevantFunction
        // changed, so every value except the function repeats.
        foreach (var relevantFunction in relevantFunctions)
        {
            row.RelevantFunction = relevantFunction;
            ctx.PyCollectorInventoriesWriter.DataFramesInventory.WriteRow(row);
        }
    }

    /// <summary>
    /// Resolves the assigned symbol and reports whether it is typed as a PySpark DataFrame; the
    /// symbol is returned either way.
    /// </summary>
    internal static bool IsDataFrameTypedSymbol(PyAssignStar node, IPySclContext ctx, out IPySymbol assignmentSymbol)
    {
        assignmentSymbol = ctx.PySymbolResolver.GetSymbol(node);
        return IsDataFrameTypedSymbol(assignmentSymbol);
    }

    /// <summary>
    /// Counts all DataFrame assignments using its names as the key. The number of assignments for the given
    /// dataframe name will be increased by one.
    /// </summary>
    private static void UpdateDataFramesAssignments(IDictionary<string, int> dataFrameAssignmentsQuantity, string dataFrameName)
    {
        var existsPreviousVersion = dataFrameAssignmentsQuantity.TryGetValue(dataFrameName, out var versionCount);
        // A name with no previous entry starts at 1.
        var assignmentsCount = existsPreviousVersion ? versionCount + 1 : 1;
        dataFrameAssignmentsQuantity[dataFrameName] = assignmentsCount;
    }

    /// <summary>
    /// Searches for the first <see cref="PyPrimary"/> appearance in the given assignment complete expression.
    /// Some examples of assignments are:
    /// <code>
    /// # Primary as a direct assignment
    /// df = spark.table()
    /// # Table creating from another df
    /// df_output = df.groupBy("customer_id").agg(sf.sum("hours_watched").alias("hours_watched_sum"))
    /// </code>
    /// If no primary appearance is found, a <see cref="KeyNotFoundException"/> is thrown.
    /// </summary>
    /// <param name="assignment">The full assignment node to search in.</param>
    /// <param name="symbolFullName">The name of the symbol involved in the assignment.</param>
    /// <returns>The <see cref="PyPrimary"/> node.</returns>
    /// <exception cref="KeyNotFoundException">The method couldn't identify an initiation for the assignment.</exception>
    private static PyPrimary GetFirstPyPrimaryAppearance(PyAssignStar assignment, string symbolFullName)
    {
        var assignmentAppearanceErrorMessage = $"A primary expression was not found for an assignation of '{symbolFullName}'";
        // Passing false to DescendentCompounds limits the search; the first primary found in
        // document order is used.
        var node = assignment.DescendentCompounds(false).OfType<PyPrimary>().FirstOrDefault();
        return node ?? throw new KeyNotFoundException(assignmentAppearanceErrorMessage);
    }

    /// <summary>
    /// Retrieves a set of relevant function call full names from the given assignment expression.
    /// </summary>
    /// <param name="pyPrimaryNode">The Python expression node to search for function calls.</param>
    /// <param name="ctx">The collector context containing symbol resolution information.</param>
    /// <returns>An immutable sorted set of normalized full names of relevant functions found in the expression.</returns>
    private static ImmutableSortedSet<string> GetRelevantFunctions(
        PyPrimary pyPrimaryNode,
        IPySclCollectorContext ctx)
    {
        var relevantFunctionCallFullNames = new HashSet<string>();
        // Only direct children of the primary are checked, so calls nested inside arguments are
        // not counted.
        foreach (var childCompound in pyPrimaryNode.Children(false))
        {
            if (childCompound is not (PyFuncCall or PyTailFuncCall))
            {
                continue;
            }

            var funcCall = childCompound switch
            {
                PyFuncCall directFuncCall => directFuncCall,
                PyTailFuncCall tailFuncCall => tailFuncCall.FuncCall,
                _ => null!,
            };

            // An unresolved call gives a null full name, which is normalized and then passed to
            // IsRelevantFunction with the null check suppressed.
            var normalizedSymbolFullName = SparkFullNameUtils.GetNormalizedFullName(ctx.PySymbolResolver.GetSymbolWithParent(funcCall, pyPrimaryNode)?.FullName);
            if (ctx.SmaSettings.CheckpointsFeature.Identification.IsRelevantFunction(normalizedSymbolFullName!))
            {
                relevantFunctionCallFullNames.Add(normalizedSymbolFullName!);
            }
        }

        return relevantFunctionCallFullNames.ToImmutableSortedSet(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Retrieves a set of symbol names that are either DataFrame assignments or belong to method's invocation family.
    /// </summary>
    /// <param name="assignmentExpression">The Python expression node to analyze for DataFrame relationships.</param>
    /// <param name="ctx">The collector context containing symbol resolution information.</param>
    /// <returns>An immutable sorted set of DataFrame symbol names related to the analyzed node.</returns>
    private static ImmutableSortedSet<string> GetRelatedDataFrames(PyPrimary assignmentExpression, IPySclCollectorContext ctx)
    {
        var names = new HashSet<string>();
        // Every nested primary is examined, so a DataFrame anywhere in the chain, for example both
        // 'a' and 'b' in 'a.join(b)', is reported.
        var tailPrimaries = assignmentExpression.DescendentCompounds(false).OfType<PyPrimary>();
        foreach (var tailPrimary in tailPrimaries)
        {
            // First case: When the method is part of an atom name, for example: 'df.collect()'
            if (tailPrimary is PyPrimaryAtomElem pyPrimaryElement)
            {
                var atomName = pyPrimaryElement.AtomElem;
                var elemSymbol = ctx.PySymbolResolver.GetSymbol(atomName);
                AddDataFrameSymbol(names, elemSymbol);
            }

            // Second case: When the method is a part of a family: 'df_new = df.filter().limit()'
            foreach (var tail in tailPrimary.Children(false).OfType<PyTailDotName>())
            {
                var tailSymbol = ctx.PySymbolResolver.GetSymbolWithParent(tail, tailPrimary);
                AddDataFrameSymbol(names, tailSymbol);
            }
        }

        // Case-insensitive sorted set, so names differing only in case collapse to one entry.
        return names.ToImmutableSortedSet(StringComparer.OrdinalIgnoreCase);

        // Adds only symbols typed as DataFrame; null or untyped symbols are ignored.
        static void AddDataFrameSymbol(HashSet<string> collection, IPySymbol? symbol)
        {
            if (IsDataFrameTypedSymbol(symbol))
            {
                var familyElementFullName = SparkFullNameUtils.GetNormalizedFullName(symbol!.FullName);
                collection.Add(familyElementFullName);
            }
        }
    }

    /// <summary>
    /// Validates whether a given symbol is a DataFrame return typed symbol.
    /// </summary>
    /// <param name="symbol">The symbol to check.</param>
    /// <returns><c>true</c> if the symbol is a <see cref="IPySymbolWithType"/> type; otherwise, <c>false</c>.</returns>
    private static bool IsDataFrameTypedSymbol(IPySymbol? symbol) => symbol is IPySymbolWithType typedSymbol && typedSymbol.TypeFullName == DataFrameTypeFullName;

    /// <summary>
    /// Determines if the symbol represents a module type.
    /// </summary>
    /// <param name="symbolFullName">The name of the symbol.</param>
    /// <param name="ctx">The collector context containing symbol resolution information.</param>
    /// <returns>True if the symbol is a module type, otherwise, false.</returns>
    private static bool IsModuleType(string symbolFullName, IPySclCollectorContext ctx)
    {
        var symbolObject = ctx.PySymbolResolver.GetSymbol(symbolFullName);
        // An unresolved symbol compares as the empty string and so is never a module.
        return (symbolObject?.Kind.ToString() ?? string.Empty) == PySymbolKind.Module.ToString();
    }

    /// <summary>
    /// Retrieves the normalized file path for a given symbol's full name.
    /// </summary>
    /// <param name="symbolFullName">The fully qualified name of the symbol.</param>
    /// <param name="ctx">The collector context for file path resolution.</param>
    /// <returns>The normalized file path, or empty string if not found.</returns>
    private static string GetNormalizedFilePath(string symbolFullName, IPySclCollectorContext ctx)
    {
        var normalizedFilePath = string.Empty;
        var normalizedSymbolFullName = SparkFullNameUtils.GetNormalizedFullName(symbolFullName);
        // A null dictionary counts the same as a missing key.
        var foundPath = ctx.ModuleSymbolFullNameToFilePathDictionary?.TryGetValue(normalizedSymbolFullName, out normalizedFilePath) ?? false;
        if (!foundPath)
        {
            // Without a known mapping, the path is built from the dotted name, so 'pkg.mod'
            // becomes 'pkg\mod.py' with the input folder prefix trimmed.
            normalizedFilePath = PathsHelper.TrimStartPath($"{normalizedSymbolFullName.Replace('.', '\\')}.py", ctx.InputFolderName);
        }

        return normalizedFilePath;
    }
}

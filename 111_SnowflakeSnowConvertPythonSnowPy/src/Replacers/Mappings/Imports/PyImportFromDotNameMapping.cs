/*
 * Rewrites Python from-import statements whose module maps to a target in the rule mappings.
 * Transform trims the mapped target module to the source module's depth and handles pandas and
 * modin.pandas imports separately. It then drops imported names flagged by ShouldCommentSymbol and
 * renames the remaining ones through TransformImportFromAsNames. The class is exported for the
 * Spark->Snowpark contract but marked not discoverable, so catalogs do not pick it up
 * automatically.
 */
using SC = Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Imports;
using Zenletia.Common.Tools;

[PartNotDiscoverable]
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyImportFromDotNameMapping : PyImportBaseMapping<PyImportFromDotName>
{
    protected internal override bool Transform(IMapping[] matchingMappings, PyImportFromDotName node, IPySclReplacerContext ctx, out PyImport result)
    {
        var mapping = matchingMappings.FirstOrDefault();
        var symbol = ctx.PySymbolResolver.GetSymbol(node);

        var splitTarget = mapping.TargetFullName.Split('.');
        // The target module keeps as many identifiers as the source module has, capped by the
        // target's length. For example, source pyspark.sql (2) and target a.b.c (3) give itemCount
        // 2, producing a.b.
        int itemCount = splitTarget.Length < node.DottedName.Names.Count ? splitTarget.Length : node.DottedName.Names.Count;
        var symbolIsPandasImport = symbol.FullName.Equals("pandas") || symbol.FullName.StartsWith("pandas.");
        var symbolIsModinPandasImport = symbol.Name.Equals("modin.pandas") ||
                symbol.Name.StartsWith("modin.pandas.");

        if (symbolIsPandasImport || symbolIsModinPandasImport)
        {
            var split = mapping.SourceFullName.Split('.');
            // For pandas and modin.pandas symbols, the count comes from the mapping's source name
            // instead and drops its last identifier. For example, source pandas.DataFrame (2) with
            // target x.y.z (3) gives 2 - 1 = 1, producing x.
            itemCount = splitTarget.Length < split.Length ? splitTarget.Length - 1 : split.Length - 1;

            if (SC.EnablePandasConversionManager.IsActive)
            {
                PyReplacerUtils.AddSnowparkModinPluginImport(ctx);
            }
        }

        var targetFullName = string.Join(".", splitTarget.Take(itemCount));
        var dottedName = co.DottedName_DottedName(targetFullName);

        var importFromTargets = node.ImportFromTargets;
        if (node.ImportFromTargets is PyImportFromAsNameSeq importFromAsName)
        {
            var symbols = ctx.PySymbolResolver.GetSymbols(node);
            var importsToComment = symbols.Select(s => ShouldCommentSymbol(ctx, s));
            // Names are matched to their comment flag by position. ElementAtOrDefault yields false
            // past the end of the symbol list, so any extra names are kept.
            var importFromAsNamesList = importFromAsName.ImportFromAsNames.ImportFromAsNames.Where((a, index) => !importsToComment.ElementAtOrDefault(index));
            var importFromCommaList = TransformImportFromAsNames(matchingMappings, importFromAsNamesList);
            importFromTargets = importFromAsName.Copy(importFromCommaList);
        }

        result = node.Copy(null, dottedName, null, importFromTargets);

        return true;
    }

    private Sequence<PyImportFromAsName, PyComma> TransformImportFromAsNames(IMapping[] matchingMappings, IEnumerable<PyImportFromAsName> importFromAsNamesList)
    {
        var newCommaList = new List<PyImportFromAsName>();
        if (importFromAsNamesList.Any())
        {
            foreach (var importFromAsName in importFromAsNamesList)
            {
                var item = importFromAsName;

                // An imported name is renamed to the TargetSimpleName of the first mapping whose
                // SourceSimpleName equals it. Names without a match, or with an empty target, are
                // copied unchanged.
                var newName = matchingMappings.FirstOrDefault(x => x.SourceSimpleName == importFromAsName.GetName())?
                    .TargetSimpleName;

                if (!String.IsNullOrEmpty(newName))
                {

                    // Comments attached to the old name are carried over to the new one so that
                    // they survive the rename.
                    if (importFromAsName.Name.GetComments(out var beforeComments, out var beforeEOLComment, out var afterEOLComment, out var afterComments))
                    {
                        var targetNameWithSameComments = co.Name(newName).SetComments(beforeComments, beforeEOLComment, afterEOLComment, afterComments);
                        item = importFromAsName.Copy(name: targetNameWithSameComments);
                    }
                    else
                    {
                        var targetName = co.Name(newName);
                        item = importFromAsName.Copy(name: targetName);
                    }

                }

                newCommaList.Add(item);
            }
        }
        // An empty input produces an empty sequence.
        return Sequence.Create<PyImportFromAsName, PyComma>(newCommaList);
    }
}

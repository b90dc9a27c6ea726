/*
 * Renames Python type hints through the rule mappings while keeping the hint as many identifiers
 * deep as it was written. When the first mapping has an empty target, Transform declines and
 * leaves the node unchanged.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using static Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Imports.PyImportFromDotNameMapping;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Types;

[PartNotDiscoverable]
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyTypeHintMapping : PyMappingBase<PyTypeHint, PyTypeHint>
{
    public override int Priority => 1;
    protected internal override bool Transform(IMapping[] matchingMappings, PyTypeHint node, IPySclReplacerContext ctx, out PyTypeHint result)
    {
        var mapping = matchingMappings.FirstOrDefault();
        if (string.IsNullOrEmpty(mapping.TargetFullName))
        {
            result = node;
            return false;
        }

        // Counts the identifiers in the hint: DataFrame gives 1, and pyspark.sql.DataFrame gives
        // 3.
        var nodeNameLength = node.GetName().Count(x => x == '.') + 1;
        var targetFullName = mapping.TargetFullName;

        // clean the target full name to use the same amount of identifiers as an original code source
        var targetFullNameSplit = targetFullName.Split('.');
        // Only the last identifiers of the target are kept. For example, hint DataFrame with
        // target a.b.DataFrame skips 3 - 1 = 2, leaving DataFrame. When the hint is longer than
        // the target, the count is negative and Skip keeps the whole target.
        var takeNLastIdentifier = targetFullNameSplit.Length - nodeNameLength;
        targetFullNameSplit = targetFullNameSplit.Skip(takeNLastIdentifier).ToArray();
        targetFullName = string.Join(".", targetFullNameSplit);

        var targetFullNameDottedName = co.Expr_DottedName(targetFullName);
        result = node.Copy(targetFullNameDottedName);
        return true;
    }
}

/*
 * Rewrites plain import statements entry by entry. Each imported dotted module name that equals
 * some mapping's SourceFullName is replaced with that mapping's TargetFullName. Other entries are
 * kept as they are, and the statement is rebuilt from the new list in the original order.
 */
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
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Imports;

[PartNotDiscoverable]
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyImportNameMapping : PyImportBaseMapping<PyImportName>
{
    protected internal override bool Transform(IMapping[] matchingMappings, PyImportName node, IPySclReplacerContext ctx, out PyImport result)
    {
        var dotAsName = new List<PyDottedAsName>();
        foreach (var dottedAsName in node.DottedAsNames)
        {
            var item = dottedAsName;

            // Matching compares the whole dotted name, so a mapping for a parent module does not
            // match a submodule import. Only the dotted name part is handed to Copy.
            var newName = matchingMappings.FirstOrDefault(x => x.SourceFullName == dottedAsName.GetName())?
                .TargetFullName;

            if (!String.IsNullOrEmpty(newName))
            {
                var targetCommaList = co.DottedName_DottedName(newName);
                item = dottedAsName.Copy(dottedName: targetCommaList);
            }

            dotAsName.Add(item);
        }
        var dottedAsNameSeq = Sequence.Create<PyDottedAsName, PyComma>(dotAsName);

        var transformedNode = node.Copy(dottedAsNameSeq);

        result = transformedNode;
        return true;
    }
}

/*
 * Rewrites a PySpark import that brings in SparkContext into a single `from snowflake.snowpark
 * import Session` import. ShouldTransform picks out qualifying from-imports through the symbol
 * resolver and the imported names. Transform then discards the matched node and returns a freshly
 * built import from CreateSnowParkImport, which assembles the nested import nodes through the `co`
 * factory.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.SqlConfGet;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.SparkContext;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyImportReplacer : PyReplacerBase<PyImport, PySmallStat>
{
    private const string SparkContextFullName =
        "pyspark.context.SparkContext";

    private const string SparkContextPkgName =
        "pyspark";

    private const string SparkContextDotName =
        "SparkContext";

    private const string SnowParkPkgName =
        "snowflake.snowpark";

    private const string SnowParkSession =
        "Session";

    public override int Priority => 21;

    /// <summary>
    /// Only from-imports qualify, and their resolved full name must contain "pyspark". They then
    /// match if that name contains the full SparkContext path or if any imported name is exactly
    /// "SparkContext". For example, `from pyspark import SparkContext` matches through the second
    /// test. A null symbol leaves the result false.
    /// </summary>
    public override bool ShouldTransform(PyImport node, IPySclReplacerContext ctx)
    {
        var result = false;

        if (node is PyImportFromDotName importStat )
        {
            var symbol = ctx.PySymbolResolver.GetSymbol(node);

            if (symbol is not null && 
                 symbol.FullName.Contains(SparkContextPkgName))
            {
               var isaSparkContextFullNameCall =  symbol?.FullName.Contains(SparkContextFullName) == true;

               var isImportSparkContextDotName = importStat.ImportFromTargets
                                                    .GetNames()
                                                    .Any(x => x == SparkContextDotName);

               result = isaSparkContextFullNameCall || isImportSparkContextDotName;
                
            }

        }
        
        return result;
    }

    /// <summary>
    /// The whole import is replaced, so other names imported alongside SparkContext (for example
    /// SparkConf) are not carried into the result. Transform always reports success.
    /// </summary>
    public override bool Transform(PyImport node, IPySclReplacerContext ctx, PyImport originalNode, out PySmallStat result)
    {
        result = CreateSnowParkImport();
        return true;
    }

    /// <summary>
    /// Builds the node from the inside out: name, a one-element as-name list, the as-name wrapper,
    /// the target sequence, then the from-import with the dotted package name.
    /// </summary>
    private PyImportFromDotName CreateSnowParkImport()
    {
        var packageName = co.DottedName_DottedName(SnowParkPkgName);
        
        var importName = co.Name(SnowParkSession);
        
        var importFromAsNameList = new List<PyImportFromAsName>()
                                             { co.ImportFromAsName(importName)};

        var importNames = co.ImportFromAsNames(importFromAsNameList);
        
        var importTargetSeq = co.ImportFromAsNameSeq(importNames);
       
        var importFromDotName = co.ImportFromDotName(importTargetSeq, null, 
                                                     packageName);
        
        return importFromDotName;
    }

}

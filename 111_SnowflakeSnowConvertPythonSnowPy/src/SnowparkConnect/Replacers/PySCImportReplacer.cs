/*
 * Adds the Snowpark Connect import to any program that imports something resolving to pyspark.
 * ShouldTransform scans every import in the program and resolves its symbols. Transform prepends a
 * "from snowflake import snowpark_connect" statement and the import statements for
 * ctx.PackageNamesToImport. The program's existing statements, pyspark imports included, follow
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.SnowparkConnect.Replacers;


[Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
public class PySCImportReplacer : PyReplacerScopeBase<PyProgram, PyProgram>
{
    private const string PySparkPrefix = "pyspark";
    private const string SnowflakePackage = "snowflake";
    private const string SnowparkConnect = "snowpark_connect";

    public override bool ShouldTransform(PyProgram node, IPySclReplacerContext ctx)
    {
        // One matching import anywhere in the program is enough, including imports nested inside
        // functions or blocks.
        return node.DescendentCompounds<PyImport>().Any(import =>
            GetSymbols(import, ctx).Any(symbol =>
                symbol.FullName.StartsWith(PySparkPrefix)
            ));
    }

    public override bool Transform(
        PyProgram node,
        IPySclReplacerContext ctx,
        PyProgram originalNode,
        out PyProgram result
    )
    {
        // The resulting order is the snowpark_connect import, then the collected package imports,
        // then the original statements.
        var oldStatements = new List<PyStat> { EmitSnowparkConnectImport() };
        oldStatements.AddRange(PyReplacerUtils.CreateImportStatements(ctx.PackageNamesToImport));
        oldStatements.AddRange(node.Stats);

        result = node.Copy(oldStatements);
        
        return true;
    }

    private IPySymbol[] GetSymbols<T>(T node, IPySclReplacerContext ctx)
    {
        // A star import names no targets, so its symbols are resolved from the dotted module name
        // instead.
        if (node is PyImportFromDotName importFrom 
            && importFrom.ImportFromTargets is PyImportFromAsStar)
        {
            return ctx.PySymbolResolver.GetSymbols(importFrom.DottedName);
        }
        return ctx.PySymbolResolver.GetSymbols(node as IPyCompound);
    }

    private PyStat EmitSnowparkConnectImport()
    {
        // Builds "from snowflake import snowpark_connect" with a single name and no alias, passed
        // as null.
        return Py.SimpleStat(
            Py.ImportFromDotName(
                Py.ImportFromAsNameSeq(Py.ImportFromAsNames(Zenletia.Common.AST.Sequence.Create<PyImportFromAsName, PyComma>(Py.ImportFromAsName(Py.Name(SnowparkConnect))))), null,
                Py.DottedName_DottedName(SnowflakePackage))
        );
    }
}

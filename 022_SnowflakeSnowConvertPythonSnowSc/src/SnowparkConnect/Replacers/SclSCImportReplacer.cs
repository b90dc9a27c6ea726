/*
 * Adds an import of snowflake.snowpark.snowpark_connect at the top of a Scala source whose imports
 * refer to Spark. ShouldTransform scans only top-level import statements and resolves each
 * imported expression to a symbol. Transform then puts the new import first among the top
 * statements and returns a copy of the sequence. The class is exported for composition under the
 * SnowparkConnect contract with priority 1.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.SnowparkConnect.Replacers;

[Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
public class SclSCImportReplacer : SclReplacer<SclTopStatSeq, SclTopStatSeq>
{
    public override int Priority => 1;

    private const string SparkPackage = "org.apache.spark";
    private const string SnowflakePackage = "snowflake";
    private const string SnowparkPackage = "snowpark";
    private const string SnowparkConnect = "snowpark_connect";

    protected override bool ShouldTransform(SclTopStatSeq node, IPySclReplacerContext context)
    {
        return node
            .TopStats.OfType<SclTopStatImport>()
            .ToArray()
            .Any(x =>
                x.Import.ImportExprs.Any(package =>
                {
                    // The second argument to GetSymbol is passed as true. A match needs a resolved
                    // full name that begins with org.apache.spark, so an import such as
                    // org.apache.spark.sql.SparkSession qualifies.
                    var name = context.SclSymbolResolver.GetSymbol(package.GetName(), true);
                    return name.FullName.StartsWith(SparkPackage);
                })
            );
    }

    protected override bool Transform(
        SclTopStatSeq node,
        IPySclReplacerContext context,
        SclTopStatSeq originalNode,
        out SclTopStatSeq result
    )
    {
        var newTopStats = EmitSnowparkConnectImport();
        var originalTopStats = node.TopStats.ToList();
        // Inserting at index 0 puts the new import ahead of every existing statement, including
        // the Spark imports that triggered it.
        originalTopStats.Insert(0, newTopStats);
        result = node.Copy(topStats: SclReplacerUtils.TopStatToSeq(originalTopStats));
        return true;
    }

    private SclTopStatImport EmitSnowparkConnectImport()
    {
        // Builds the stable id snowflake.snowpark; the emitted statement imports snowpark_connect
        // from it.
        var stableId = SclReplacerUtils.GetStableId([SnowflakePackage, SnowparkPackage]);
        var toImport = Scl.ImportExprId(Scl.Ident(SnowparkConnect), stableId);
        var import = Scl.Import(new SclImportExpr[] { toImport });
        return Scl.TopStatImport(import);
    }
}

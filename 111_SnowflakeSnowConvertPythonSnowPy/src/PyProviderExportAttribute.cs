// Added: the first commit uses PyProviderExport and PythonSnowConst (the SparkContext/SparkConf replacers) but holds
// neither; written from their callers: the attribute exports a replacer under a provider's contract name, as the other
// replacers' [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))] do.
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow;

[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public class PyProviderExportAttribute(string provider) : ExportAttribute(provider, typeof(IExtensibleAstDelegate));

public static class PythonSnowConst
{
    public const string Spark_Snowpark_Provider = "Spark->Snowpark";
    public const string SnowparkConnect_Provider = "SnowparkConnect";
}

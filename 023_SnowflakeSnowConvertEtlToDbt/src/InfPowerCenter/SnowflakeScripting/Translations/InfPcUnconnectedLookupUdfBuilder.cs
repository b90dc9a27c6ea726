// Written for this build from its callers (InfPcExprToScriptingExprTranslator, which calls an unconnected
// lookup's UDF by this name, and InfPcUnconnectedLookupToSnowflakeTranslator, which claims the shared UDF under it):
// the first commit holds no file for it.
namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Names the Snowflake SQL UDF an unconnected lookup becomes.
/// </summary>
public static class InfPcUnconnectedLookupUdfBuilder
{
    private const string UdfSchema = "public";

    /// <summary>
    /// A reusable lookup is named after its declaring folder and definition, as the reusable lookup procedure is, so
    /// every mapping calling it shares one UDF; any other lookup is named within its mapping.
    /// </summary>
    public static string BuildQualifiedName(InfPcUnconnectedLookup lookup, string mappingName)
    {
        var name = lookup.IsReusable || !string.IsNullOrWhiteSpace(lookup.DeclaringDefinitionName)
            ? InfPcSharedObjectNaming.BuildName(
                InfPcSharedObjectNaming.ResolveDeclaringFolder(lookup.DeclaringFolderName, lookup.ContainingFolderName),
                InfPcSharedObjectNaming.ResolveDefinitionName(lookup.DeclaringDefinitionName, lookup.Name))
            : InfPcSharedObjectNaming.BuildMappingScopedName(lookup.ContainingFolderName, mappingName, lookup.Name);
        return UdfSchema + "." + name;
    }
}

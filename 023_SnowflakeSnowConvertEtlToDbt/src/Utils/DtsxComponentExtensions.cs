using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Extension helpers for COM- and managed-hosted DtsxComponent metadata.
/// </summary>
public static class DtsxComponentExtensions
{
    /// <summary>
    /// Returns whether the component is an ADO.NET source, either managed-hosted or by its legacy class ID.
    /// </summary>
    public static bool IsAdoNetSource(this DtsxComponent component) =>
        component.IsManagedComponent("Microsoft.DataReaderSourceAdapter", "Microsoft.ADONETSource");

    /// <summary>
    /// Returns whether the component is an ADO.NET destination, either managed-hosted or by its legacy class ID.
    /// </summary>
    public static bool IsAdoNetDestination(this DtsxComponent component) =>
        component.IsManagedComponent("Microsoft.ADONETDestination", "Microsoft.ADONETDestination");

    /// <summary>
    /// Managed-hosted components share one class ID and are identified by the hosted type name;
    /// otherwise the class ID itself is compared.
    /// </summary>
    private static bool IsManagedComponent(
        this DtsxComponent component,
        string hostedTypeName,
        string legacyClassId)
    {
        var classId = component.ComponentClassID.Value.AsString();
        return classId == "Microsoft.ManagedComponentHost"
            ? component.HostedComponentTypeName() == hostedTypeName
            : classId == legacyClassId;
    }

    /// <summary>
    /// Returns null when the UserComponentTypeName property is absent, which makes the managed
    /// match fail. The name lookup here ignores case.
    /// </summary>
    private static string HostedComponentTypeName(this DtsxComponent component) =>
        component.Properties
            .FirstOrDefault(p => string.Equals(
                p.Name.Value.AsString(),
                "UserComponentTypeName",
                StringComparison.OrdinalIgnoreCase))
            ?.TextContents.Value.AsString();

    /// <summary>
    /// Only the first connection is considered; a missing or empty ID returns null, so callers must
    /// handle null.
    /// </summary>
    public static string GetConnectionManagerId(this DtsxComponent component)
    {
        if (component.Connections.Count > 0)
        {
            var cid = component.Connections[0].ConnectionManagerID.Value?.AsString();
            if (cid != null && cid.Length > 0)
            {
                return cid;
            }
        }

        return null;
    }

    /// <summary>
    /// Gets the descriptive element subtype for report purposes.
    /// For managed-hosted components, the hosted type name is appended to the class ID.
    /// </summary>
    public static string GetDescriptiveElementSubtype(this DtsxComponent inputNode)
    {
        var elementSubtype = inputNode.ComponentClassID.Value.AsString();

        // Unlike HostedComponentTypeName, this property lookup is case-sensitive, so a differently
        // cased property name produces no suffix.
        if (inputNode.ComponentClassID.Value.AsString() == "Microsoft.ManagedComponentHost")
        {
            var userComponentTypeName = inputNode.Properties.FirstOrDefault(prop =>
                prop.Name.Value.AsString() == "UserComponentTypeName");

            if (userComponentTypeName != null)
            {
                elementSubtype += $" ({userComponentTypeName.TextContents.Value.AsString()})";
            }
        }

        return elementSubtype;
    }
}

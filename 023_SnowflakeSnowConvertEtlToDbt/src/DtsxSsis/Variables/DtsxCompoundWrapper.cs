/*
 * Adapts a DTSX AST node to IEtlComponent. Its type, id and name come from whichever DTSX node
 * kind it holds, with "Unknown" for any other kind.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Variables;

/// <summary>
/// Wraps a DTSX AST element so it can be handled as an ETL component.
/// </summary>
public class DtsxCompoundWrapper : IEtlComponent
{
    public DtsxCompoundWrapper(IAst dtsxObject)
    {
        // Rejecting null here lets the properties below pattern-match on DtsxObject without their
        // own null checks.
        ArgumentNullException.ThrowIfNull(dtsxObject);
        DtsxObject = dtsxObject;
    }

    public IAst DtsxObject { get; }

    public IAst UnderlyingAst => DtsxObject;

    public EtlTechnology Technology => EtlTechnology.Ssis;

    /// <summary>
    /// A DtsxComponent reports its class id and an executable reports its executable type. A bare
    /// DtsxCompound gets a fixed label here, but ComponentId and ComponentName fall back to
    /// "Unknown" for it.
    /// </summary>
    public string ComponentType => DtsxObject switch
    {
        DtsxComponent component => component.ComponentClassID?.Value?.AsString() ?? "Unknown",
        DtsxControlFlowExecutable exec => exec.ExecutableType?.Value?.AsString() ?? "Unknown",
        DtsxCompound => "DtsxCompound",
        _ => "Unknown"
    };

    public string ComponentId => DtsxObject switch
    {
        DtsxComponent component => component.RefId.Value?.Value.AsString() ?? "Unknown",
        DtsxControlFlowExecutable exec => exec.RefId.Value.AsString() ?? "Unknown",
        _ => "Unknown"
    };

    public string ComponentName => DtsxObject switch
    {
        DtsxComponent component => component.Name.Value?.Value?.AsString() ?? "Unknown",
        DtsxControlFlowExecutable exec => exec.GetName() ?? "Unknown",
        _ => "Unknown"
    };
}

using Snowflake.SnowConvert.InfPc.AST;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Wraps an Informatica PowerCenter object as an <see cref="IEtlComponent"/>
/// so that existing populator infrastructure (which operates on the common
/// <see cref="IEtlComponent"/> interface) can handle root-level compound
/// objects. Transformation roots delegate identity to their underlying element;
/// other compound objects use unknown fallbacks.
/// </summary>
public class InfPcCompoundWrapper : IEtlComponent
{
    /// <summary>
    /// Returned for type, id and name whenever the object is not a transformation or the value is
    /// null.
    /// </summary>
    private const string UnknownComponentType = "Unknown";

    public InfPcCompoundWrapper(IAst infPcObject)
    {
        // Rejects null at construction so every property can dereference the wrapped object.
        ArgumentNullException.ThrowIfNull(infPcObject, nameof(infPcObject));
        InfPcObject = infPcObject;
    }

    public IAst InfPcObject { get; }

    public IAst UnderlyingAst => InfPcObject;

    public EtlTechnology Technology => EtlTechnology.InformaticaPowerCenter;

    public string ComponentType => InfPcObject is InfPcTransformation transformation
        ? transformation.Type.Value?.AsString() ?? UnknownComponentType
        : UnknownComponentType;

    /// <summary>
    /// The id and the name both come from the transformation name, so two transformations sharing a
    /// name get the same id.
    /// </summary>
    public string ComponentId => InfPcObject is InfPcTransformation transformation
        ? transformation.Name.Value?.AsString() ?? UnknownComponentType
        : UnknownComponentType;

    public string ComponentName => InfPcObject is InfPcTransformation transformation
        ? transformation.Name.Value?.AsString() ?? UnknownComponentType
        : UnknownComponentType;
}

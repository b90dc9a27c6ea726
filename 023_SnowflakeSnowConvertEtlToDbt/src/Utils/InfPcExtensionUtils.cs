using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class InfPcExtensionUtils
{
    private const string InputMappletGroup = "INPUT";
    private const string OutputMappletGroup = "OUTPUT";

    /// <summary>
    /// Metodo para obtener el nombre de un elemento en un pipeline de Informatica.
    /// </summary>
    public static string GetName(this InfPcBasePipelineElement element)
    {
        return element.Name.Value.AsString();
    }

    /// <summary>
    /// Metodo para obtener el valor literal de un elemento.
    /// </summary>
    public static string GetName(this InfPcLiteral element)
    {
        return element.Value.AsString();
    }

    /// <summary>
    /// Metodo para obtener el nombre literal sin espacios al inicio ni al final.
    /// </summary>
    public static string SanitizeElementName(this InfPcLiteral element)
    {
        return element.GetName().Trim();
    }

    /// <summary>
    /// Metodo para obtener el tipo de transformación de una instancia en un pipeline de Informatica.
    /// </summary>
    public static string GetTransformationType(this InfPcInstanceElement instance)
    {
        // Returns null when the instance has no transformation type.
        return instance.TransformationType.Value?.Value.AsString();
    }

    /// <summary>
    /// Metodo para verificar si un mapplet tiene transformaciones de entrada.
    /// </summary>
    public static bool HasInputTransformations(this InfPcMapplet mapplet)
    {
        return mapplet
            .GetTransformations()
            .Any(t => "Input Transformation".Equals(t.Type.Value?.AsString(), StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Metodo para verificar si un mapplet tiene transformaciones de búsqueda.
    /// </summary>
    public static bool HasConnectedLookup(this InfPcMapplet mapplet)
    {
        // A lookup counts whether it appears as a transformation definition or only as an
        // instance's transformation type.
        return mapplet.GetTransformations()
                .Any(t => "Lookup Procedure".Equals(t.Type.Value?.AsString(), StringComparison.OrdinalIgnoreCase))
            || mapplet
                .GetInstances()
                .Any(i => "Lookup Procedure".Equals(i.TransformationType.Value?.Value.AsString(), StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Metodo para verificar si un mapplet es un mapplet lookup válido para disolver.
    /// </summary>
    public static bool IsDissolvableLookupMapplet(this InfPcMapplet mapplet) =>
        mapplet.HasConnectedLookup()
        && !mapplet.IsUnsupportedPattern()
        && !mapplet.HasMultiPortMappletInterface()
        && mapplet.GetMappletInterfaceTransformation() is not null;

    /// <summary>
    /// Metodo para verificar si un mapplet es un mapplet pasivo válido para disolver.
    /// </summary>
    public static bool IsDissolvablePassiveMapplet(this InfPcMapplet mapplet) =>
        mapplet.IsPassiveMapplet()
        && mapplet.IsUnsupportedPattern()
        && !mapplet.HasConnectedLookup()
        && mapplet.GetMappletInterfaceTransformation() is not null
        && mapplet.HasInternalBodyTransformation();

    /// <summary>
    /// Metodo para verificar si un mapplet tiene transformaciones internas (que no sean de entrada, salida o interfaz).
    /// </summary>
    public static bool HasInternalBodyTransformation(this InfPcMapplet mapplet)
    {
        // Types that are null also count as internal body transformations, since they match none
        // of the boundary or interface names.
        return mapplet.GetTransformations().Any(t => !IsBoundaryOrInterfaceType(t.Type.Value?.AsString()));
    }

    private static bool IsBoundaryOrInterfaceType(string type)
    {
        return "Input Transformation".Equals(type, StringComparison.OrdinalIgnoreCase)
            || "Output Transformation".Equals(type, StringComparison.OrdinalIgnoreCase)
            || "Mapplet".Equals(type, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Metodo para verificar si un mapplet tiene una transformación de unión.
    /// </summary>
    public static bool HasUnionTransformation(this InfPcMapplet mapplet)
    {
        return mapplet
            .GetTransformations()
            .Any(t => "Union Transformation".Equals(GetEffectiveTransformationType(t), StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Returns the effective Informatica transformation type.
    /// Resolves Custom Transformation templates (e.g. Union_10 -> Union Transformation).
    /// </summary>
    private static string GetEffectiveTransformationType(InfPcTransformation node)
    {
        // Custom transformations carry their real kind in the template name; with no template name
        // the raw "Custom Transformation" type is kept.
        var type = node.Type.Value?.AsString();
        if (string.Equals(
                type,
                "Custom Transformation",
                StringComparison.OrdinalIgnoreCase))
        {
            return node.TemplateName.Value?.Value.AsString()
                ?? type;
        }

        return type;
    }

    /// <summary>
    /// Metodo para obtener la transformación de interfaz de un mapplet.
    /// </summary>
    public static InfPcTransformation? GetMappletInterfaceTransformation(this InfPcMapplet mapplet)
    {
        // The interface transformation is the one whose name matches the mapplet name
        // case-insensitively and whose type is "Mapplet"; when several match, the first is taken,
        // and null means the mapplet has none.
        return mapplet
            .GetTransformations()
            .FirstOrDefault(tr =>
                tr.Name
                .GetName()
                .Equals(mapplet.Name.GetName(), StringComparison.OrdinalIgnoreCase) &&
                "Mapplet".Equals(tr.Type.Value?.AsString(), StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Metodo para verificar si un mapplet es pasivo.
    /// </summary>
    public static bool IsPassiveMapplet(this InfPcMapplet mapplet)
    {
        var mappletInterfaceTransformation = mapplet.GetMappletInterfaceTransformation();
        if (mappletInterfaceTransformation is null)
        {
            return false;
        }

        var attributes = mappletInterfaceTransformation.TableAttributes;
        // A missing "Is Active" attribute yields an empty string, which is not "NO", so the
        // mapplet counts as passive only when the value is explicitly NO.
        return InformaticaProjectionHelper
            .GetAttributeValue(attributes, "Is Active")
            ?.Equals("NO", StringComparison.OrdinalIgnoreCase) ?? false;
    }

    /// <summary>
    /// Metodo para verificar si un mapplet tiene una transformación router.
    /// </summary>
    public static bool HasRouterTransformation(this InfPcMapplet mapplet)
    {
        return mapplet
            .GetTransformations()
            .Any(t => "Router".Equals(t.Type.Value?.AsString(), StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Devuelve true si el mapplet declara más de una transformación de salida interna.
    /// </summary>
    public static bool HasMultipleOutputTransformations(this InfPcMapplet mapplet)
    {
        // Counts must exceed one; a single output transformation is the ordinary shape.
        return mapplet.GetTransformations().Count(t =>
            "Output Transformation".Equals(t.Type.Value?.AsString(), StringComparison.OrdinalIgnoreCase)) > 1;
    }

    /// <summary>
    /// Devuelve true si el mapplet declara más de una transformación de entrada interna.
    /// </summary>
    public static bool HasMultipleInputTransformations(this InfPcMapplet mapplet)
    {
        return mapplet.GetTransformations().Count(t =>
            "Input Transformation".Equals(t.Type.Value?.AsString(), StringComparison.OrdinalIgnoreCase)) > 1;
    }

    /// <summary>
    /// Indicates there are more than one port mapped to the same group (say INPUT or OUTPUT port group)
    /// </summary>
    public static bool HasMultiPortMappletInterface(this InfPcMapplet mapplet)
    {
        var transformation = mapplet.GetMappletInterfaceTransformation();
        if (transformation is null)
        {
            return false;
        }

        // Fields whose group is neither INPUT nor OUTPUT, or is null, are ignored; for example two
        // INPUT fields and one OUTPUT field gives true, while one of each gives false.
        return transformation.TransformFields
            .Select(f => f.MappletGroup.Value?.Value.AsString())
            .Where(mappletGroup => InputMappletGroup.Equals(mappletGroup, StringComparison.OrdinalIgnoreCase)
                                || OutputMappletGroup.Equals(mappletGroup, StringComparison.OrdinalIgnoreCase))
            .GroupBy(
                mappletGroup => mappletGroup,
                StringComparer.OrdinalIgnoreCase)
            .Any(portsInGroup => portsInGroup.Count() > 1);
    }

    /// <summary>
    /// Identifica mapplets con varias transformaciones internas de entrada o de salida.
    /// </summary>
    public static bool IsUnsupportedPattern(this InfPcMapplet mapplet)
    {
        // Either repeated internal input or repeated internal output transformations is enough to
        // flag the mapplet.
        return mapplet.HasMultipleOutputTransformations()
            || mapplet.HasMultipleInputTransformations();
    }
    
    public static  string GetAttributeValue(this IEnumerable<InfPcAttribute> attributes, string attributeName)
    {
        // The first attribute whose name matches case-insensitively wins; a missing attribute
        // returns an empty string, never null.
        return attributes
                   .FirstOrDefault(a => string.Equals(a.Name.Value.AsString(), attributeName, StringComparison.OrdinalIgnoreCase))?.Value.Value.AsString()
               ?? string.Empty;
    }
}

using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Variables;

/// <summary>
/// Base class for DTSX ETL variable reference extractors.
/// Contains common logic for finding variable references in DTSX formats.
/// </summary>
public abstract class BaseDtsxVariableReferenceExtractor
    : BaseEtlVariableReferenceExtractor<DtsxComponent>
{
    protected BaseDtsxVariableReferenceExtractor(ILogger logger)
        : base(logger, new SsisEtlVariableReferenceSyntax()) { }

    /// <summary>
    /// Finds a property by name in the component's properties.
    /// </summary>
    protected DtsxProperty FindPropertyByName(DtsxComponent component, string propertyName)
    {
        // Names are matched without regard to case and the first match wins; a component with no
        // properties collection yields null.
        return component.Properties?.FirstOrDefault(p =>
            p.Name?.Value?.Text != null
            && p.Name.Value.AsString().Equals(propertyName, StringComparison.OrdinalIgnoreCase)
        );
    }
}

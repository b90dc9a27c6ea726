/*
 * Provides a default assessment configuration plus a lookup of the configuration for a dialect
 * name.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.Assessment;

public interface IAssessmentConfigurationProvider
{
    IAssessmentConfiguration Configuration { get; }
    IAssessmentConfiguration GetConfigurationForDialect(string dialect);
}

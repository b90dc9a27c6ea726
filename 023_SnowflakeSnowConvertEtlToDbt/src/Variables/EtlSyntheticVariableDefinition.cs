// Written for this build from its callers (FlatFileStageHelper, InfPcRepositoryConverter, the
// configurators that tell it apart with `is`); the first commit does not hold it.
namespace Snowflake.SnowConvert.EtlToDbt.Variables;

/// <summary>
/// A variable the conversion makes itself (stage paths, session start times ...), not one declared
/// in the source; lookups of source variables pass over it.
/// </summary>
public class EtlSyntheticVariableDefinition : EtlVariableDefinition
{
}

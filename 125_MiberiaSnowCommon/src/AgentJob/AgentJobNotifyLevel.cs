/*
 * Agent job notify levels; Never is zero and so the default.
 */
namespace Miberia.Snow.Common.AgentJob;

public enum AgentJobNotifyLevel
{
    Never = 0,
    OnSuccess = 1,
    OnFailure = 2,
    Always = 3,
}

/*
 * Two enabled states for agent jobs; Disabled is zero, the default.
 */
namespace Miberia.Snow.Common.AgentJob;

public enum AgentJobEnabledState
{
    Disabled = 0,
    Enabled = 1,
}

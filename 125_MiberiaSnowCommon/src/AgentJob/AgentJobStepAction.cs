/*
 * Step actions numbered one to four; zero, the enum default, names none.
 */
namespace Miberia.Snow.Common.AgentJob;

public enum AgentJobStepAction
{
    QuitWithSuccess = 1,
    QuitWithFailure = 2,
    GoToNextStep = 3,
    GoToStep = 4,
}

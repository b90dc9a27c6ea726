/*
 * Five values. None is zero, so an unset field reads None.
 */
namespace Miberia.Snow.T12ToSnow;

public enum TdContinueHandlerPlan
{
    None = 0,
    ContinueOnly = 1,
    ExitOnly = 2,
    MixedResolved = 3,
    MixedUnresolved = 4,
}

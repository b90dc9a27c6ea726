/*
 * Exposes a settable flag for whether a statement has missing dependencies.
 */
namespace Miberia.Snow.Common;

public interface IMissingReferenceTracker
{
    bool StatementHasMissingDependencies { get; set; }
}

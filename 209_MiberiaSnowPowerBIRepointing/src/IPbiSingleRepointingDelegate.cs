/*
 * Contract for one repointing strategy: an applicability check, then a try-style rewrite.
 */
namespace Miberia.Snow.PowerBIRepointing;

public interface IPbiSingleRepointingDelegate
{
    bool IsApplicable(MQueryUnit sourceConnection);
    bool TryRepoint(MQueryUnit sourceConnection, PbiRepointingContext context, out RepointResult result);
}

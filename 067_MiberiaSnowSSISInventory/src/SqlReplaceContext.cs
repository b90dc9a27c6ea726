/*
 * Collects, per package file, the ref IDs of elements whose SQL was replaced, into a new
 * SqlReplacementInfo that GetChangedComponents exposes for later lookups.
 */
namespace Miberia.Snow.SSISInventory;

public class SqlReplaceContext : BaseSsisRepointContext
{
    public SqlReplacementInfo GetChangedComponents()
    {
        return modificationInfo;
    }

    public SqlReplaceContext(string inputPathForRepointing)
        : base(inputPathForRepointing, new SqlReplacementInfo())
    {
    }

    public void RegisterProcessedRefId(string refId)
    {
        if (CurrentPackage != null)
        {
            // Keys by the package's full path, matching ElementHasChangedSql.
            modificationInfo.RegisterProcessedRefId(CurrentPackage.FilePath, refId);
        }
        else
        {
            throw new InvalidOperationException("A current file needs to be established to complete this operation");
        }
    }
}

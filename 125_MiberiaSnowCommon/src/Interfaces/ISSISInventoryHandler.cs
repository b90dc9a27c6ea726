/*
 * Completes an SSIS migration for a given output path.
 */
namespace Miberia.Snow.Common.Interfaces;

public interface ISSISInventoryHandler
{
    void FinishSsisMigration(string outputPath);
}

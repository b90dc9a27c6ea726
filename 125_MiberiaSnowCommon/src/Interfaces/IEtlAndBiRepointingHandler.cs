/*
 * Creates a baseline folder structure under a given output directory.
 */
namespace Miberia.Snow.Common.Interfaces;

public interface IEtlAndBiRepointingHandler
{
    void CreateBaselineFolderStructure(string outputDirectory);
}

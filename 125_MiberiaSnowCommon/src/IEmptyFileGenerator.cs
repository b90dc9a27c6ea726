/*
 * Contract for writing an empty file at a given output path.
 */
namespace Miberia.Snow.Common;

public interface IEmptyFileGenerator
{
    void GenerateEmptyFile(string outputFilePath);
}

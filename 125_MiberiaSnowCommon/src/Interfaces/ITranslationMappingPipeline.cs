/*
 * Per-file translation mapping hooks: an applicability check by contract and file extension, then
 * begin, end or error notifications by file name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common.Interfaces;

internal interface ITranslationMappingPipeline
{
    bool IsApplicable(string contract, FileExtensions fileExtension);
    void OnFileBegin(string fileName, IAst sourceRoot);
    /// <summary>
    /// The end hook also gets the input path, locator, decorable item, live root and transformation
    /// visitors.
    /// </summary>
    void OnFileEnd(string fileName, string inputPath, AstLocatorToken locator, IDecorable itemInstance, IAst liveRoot, TransformationVisitors transformationVisitors);
    void OnFileError(string fileName);
}

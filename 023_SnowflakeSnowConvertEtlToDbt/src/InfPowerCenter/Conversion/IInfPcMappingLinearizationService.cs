/*
 * Linearizes one PowerCenter mapping into a result, given its folder, the shared folder contents,
 * the output directory and the current file name; mapping and folder are passed as fully qualified
 * AST types.
 */
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Conversion;

public interface IInfPcMappingLinearizationService
{
    InfPcMappingLinearizationResult Linearize(
        string outputDir,
        Snowflake.SnowConvert.InfPc.AST.InfPcMapping mapping,
        Snowflake.SnowConvert.InfPc.AST.InfPcFolder folder,
        InformaticaSharedFolderContents[] sharedFolders,
        string currentFileName
    );
}

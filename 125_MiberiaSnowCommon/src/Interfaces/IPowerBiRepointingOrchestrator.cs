/*
 * Repoints a Power BI connection at an output path using a symbol table, logger and renaming data,
 * with a separate preprocessing step.
 */
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common.Replacers.Renaming;

namespace Miberia.Snow.Common.Interfaces;

public interface IPowerBiRepointingOrchestrator
{
    void RepointPowerBiConnection(string outputPath, ISqlSymbolTable symbolTable, ILogger logger, RenamingDataObject renamingData);
    void PreprocessRepointing();
}

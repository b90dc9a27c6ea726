/*
 * Registers two semantic analysis tasks under the "PostgreSQL" contract, one built on
 * FullSemanticAnalyzer and one on PartialSemanticAnalyzer. Both use PgSymbolLoaderContext and the
 * same four imported dependencies, including the symbol table imported as "PostgreSQL". Neither
 * declares members, so all analysis work comes from the base classes.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.Loader;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.PgToSnow;

[Export("PostgreSQL", typeof(ISnowConvertTask))]
[method: ImportingConstructor]
public class PostgreSqlFullSemanticAnalysisTask(
    TransformationVisitors transformationVisitors,
    [Import("PostgreSQL")] ISqlSymbolTable symbolTable,
    ITaskExecutionHandler taskExecutionHandler,
    IAssessmentConfigurationProvider configurationProvider)
    : FullSemanticAnalyzer<PgSymbolLoaderContext>(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider);

/// <summary>
/// Differs from the full analysis task only in its base class.
/// </summary>
[Export("PostgreSQL", typeof(ISnowConvertTask))]
[method: ImportingConstructor]
public class PostgreSqlPartialSemanticAnalysisTask(
    TransformationVisitors transformationVisitors,
    [Import("PostgreSQL")] ISqlSymbolTable symbolTable,
    ITaskExecutionHandler taskExecutionHandler,
    IAssessmentConfigurationProvider configurationProvider)
    : PartialSemanticAnalyzer<PgSymbolLoaderContext>(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider);

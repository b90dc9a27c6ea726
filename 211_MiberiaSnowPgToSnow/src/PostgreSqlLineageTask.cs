/*
 * Registers a lineage task under the "PostgreSQL" task contract. It hands its imported visitors,
 * the symbol table imported as "PostgreSQL", the execution handler and the assessment
 * configuration to LineageTask, and adds no members.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.PgToSnow;

[Export("PostgreSQL", typeof(ISnowConvertTask))]
[method: ImportingConstructor]
public class PostgreSqlLineageTask(
    TransformationVisitors transformationVisitors,
    [Import("PostgreSQL")] ISqlSymbolTable symbolTable,
    ITaskExecutionHandler taskExecutionHandler,
    IAssessmentConfigurationProvider configurationProvider)
    : LineageTask(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider);

/*
 * Registers a pre-conversion assessment task under the "PostgreSQL" contract. The processing runs
 * in SourceAssessmentPreprocessor, and this class only builds the context each source is processed
 * with.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.PgToSnow;

[Export("PostgreSQL", typeof(ISnowConvertTask))]
[method: ImportingConstructor]
public class PostgreSqlPreConversionAssessmentTask(
    TransformationVisitors transformationVisitors,
    [Import("PostgreSQL")] ISqlSymbolTable symbolTable,
    ITaskExecutionHandler taskExecutionHandler,
    IAssessmentConfigurationProvider configurationProvider) 
    : SourceAssessmentPreprocessor<PgPreConversionAssessmentContext>(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
{
    protected override PgPreConversionAssessmentContext CreateContext(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int cellId = 0)
    {
        // Each call makes a new context with a fresh symbol resolver from the shared symbol table,
        // new PgMappings and the source's locator token. The resolver is cast to
        // IAnsiSymbolResolver, and lineOffset and cellId are ignored.
        return new PgPreConversionAssessmentContext(builder, (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver())
        {
            Mappings = new PgMappings(),
            CurrentFileLocator = source.GetLocatorToken(),
        };
    }
}

/*
 * Runs the pre-conversion assessment for DB2. The container builds the task under contract "DB2"
 * with the DB2 symbol table, and CreateContext supplies the PreConversionAssessmentContext the
 * base preprocessor works with.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("DB2", typeof(ISnowConvertTask))]
    public class Db2PreConversionAssessmentTask : SourceAssessmentPreprocessor<PreConversionAssessmentContext>
    {
        [ImportingConstructor]
        public Db2PreConversionAssessmentTask(TransformationVisitors transformationVisitors, [Import("DB2")] ISqlSymbolTable symbolTable, ITaskExecutionHandler taskExecutionHandler, IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }

        protected override PreConversionAssessmentContext CreateContext(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int cellId = 0)
        {
            // A new resolver is created for every context. The direct cast throws
            // InvalidCastException if the symbol table's resolver is not an IAnsiSymbolResolver,
            // and the locator token ties the context to the source it was made for.
            return new PreConversionAssessmentContext(builder, (IAnsiSymbolResolver) SymbolTable.CreateSymbolResolver(), null ) { CurrentFileLocator = source.GetLocatorToken() };
        }
    }
}

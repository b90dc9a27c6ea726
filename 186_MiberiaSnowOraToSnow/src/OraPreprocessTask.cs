/*
 * Supplies the Oracle preprocessing step as an ISnowConvertTask exported under Languages.Oracle.
 * It specializes SourcePreprocessor with OraPreprocessContext and adds nothing of its own. The
 * constructor forwards the Oracle-imported symbol table, the shared dictionary of string-keyed
 * dependency graphs and the other injected services to the base class.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Utils.Graph;

namespace Miberia.Snow.OraToSnow
{
    [Export(Languages.Oracle, typeof(ISnowConvertTask))]
    public class OraPreprocessTask : SourcePreprocessor<OraPreprocessContext>
    {
        [ImportingConstructor]
        public OraPreprocessTask(
            TransformationVisitors transformationVisitors,
            [Import(Languages.Oracle)] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
            IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, dependenciesGraph, configurationProvider)
        {
        }
    }
}

/*
 * Runs the T-SQL and Azure Synapse transformation pass into Snowflake and builds one
 * TSqlToSnowContext per source. The constructor imports the name generator, the function
 * dependency graph, the function fold admissions, the call-cycle data and the check-constraint
 * registry. CreateContext puts these same instances into every context it creates, so every source
 * sees one shared set of service state. The Contract and key factory overrides tie the base
 * transformer to T-SQL.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Utils.FunctionCallCycles;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
using Miberia.Transact.SymbolTable;
using Miberia.Snow.Common.Utils.Graph;

using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("AzureSynapse", typeof(ISnowConvertTask))]
    [Export("Transact", typeof(ISnowConvertTask))]
    public class TSqlTransformationTask : SourceTransformer<TSqlToSnowContext>
    {
        /// <summary>
        /// These fields are set once in the constructor and then handed unchanged to each new
        /// context.
        /// </summary>
        private readonly IUniqueNameGenerator nameGenerator;
        private readonly FunctionDependenciesGraph functionDependenciesGraph;
        private readonly ITSqlFunctionFoldAdmissions functionFoldAdmissions;
        private readonly ITSqlFunctionCallCycles functionCallCycles;
        private readonly TablesWithCheckConstraintsRegistry tablesWithCheckConstraintsRegistry;
        /// <summary>
        /// The same string that the TSql-&gt;Snow replacers in this document are exported under.
        /// </summary>
        protected override string Contract => "TSql->Snow";
        /// <summary>
        /// Symbol keys are built with the T-SQL factory's singleton.
        /// </summary>
        protected override SqlSymbolKeyFactory SqlSymbolKeyFactory => TSqlSymbolKeyFactory.Instance;

        /// <summary>
        /// Creates a new instance of the <see cref="TSqlTransformationTask"/> class.
        /// </summary>
        [ImportingConstructor]
        public TSqlTransformationTask(
            TransformationVisitors transformationVisitors,
            [Import("Transact")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider,
            IUniqueNameGenerator nameGenerator,
            FunctionDependenciesGraph functionDependenciesGraph,
            TablesWithCheckConstraintsRegistry tablesWithCheckConstraintsRegistry,
            ITSqlFunctionFoldAdmissions functionFoldAdmissions,
            ITSqlFunctionCallCycles functionCallCycles
        ) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
            this.nameGenerator = nameGenerator;
            this.functionDependenciesGraph = functionDependenciesGraph;
            this.tablesWithCheckConstraintsRegistry = tablesWithCheckConstraintsRegistry;
            this.functionFoldAdmissions = functionFoldAdmissions;
            this.functionCallCycles = functionCallCycles;
        }

        protected override TSqlToSnowContext CreateContext(IAstSource source, ref AstSourceBuilder builder)
        {
            // The context is built from the base class's EWI calculator and location service, and
            // the third constructor argument is passed as null. ShouldMigrateToSnowScript is true
            // only when the PL target language equals the SnowScript constant.
            return new TSqlToSnowContext(EwiCalculator, LocationService, null)
            {
                NameGenerator = nameGenerator,
                ShouldMigrateToSnowScript = PLTargetLanguage == Constants.TargetLanguages.SnowScript,
                FunctionDependenciesGraph = functionDependenciesGraph,
                FunctionFoldAdmissions = functionFoldAdmissions,
                FunctionCallCycles = functionCallCycles,
                AssessmentSetup = Setup,
                TablesWithCheckConstraintsRegistry = tablesWithCheckConstraintsRegistry
            };
        }
    }
}

/*
 * Base for collection passes that walk a source without replacing nodes. Execute gets a context
 * from the subclass, turns on parent tracking, and runs the pre-order collector registered under
 * the task's Contract. It then copies any exceptions the context gathered into the exceptions
 * inventory. It returns true whenever it completes. An exception thrown during the pass goes to
 * ExecuteWithBuilder in SnowConvertTask.
 */
using Microsoft.Extensions.Logging;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Tasks;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common.Tasks
{
    public abstract class SnowConvertCollector<TContext> : SnowConvertSourceIterator
        where TContext : SearchContext
    {
        /// <summary>
        /// Creates a context for a specific language execution type
        /// </summary>
        protected abstract TContext CreateContext(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0,
            int cellId = 0);

        protected SnowConvertCollector(TransformationVisitors transformationVisitors, ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors,
            symbolTable, taskExecutionHandler, configurationProvider)
        {
        }

        protected override bool Execute(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0,
            int columnOffset = 0, int cellId = 0)
        {
            var context = CreateContext(source, ref builder, lineOffset, cellId);
            context.EnableParentTracking();
            TransformationVisitors.GetCollector<TContext>(Contract, Traversal.PreOrder).Execute(builder, context);
            // The "as" cast yields null for any context that is not a SqlSymbolLoaderContext.
            // AddExceptionsToInventory then does nothing.
            AddExceptionsToInventory((context as global::Miberia.AnsiSql.Loader.SqlSymbolLoaderContext)?.Exceptions);
            return true;
        }

        /// <summary>
        /// Each tuple becomes one inventory entry. The inventory may itself be null, and then the
        /// exceptions are dropped.
        /// </summary>
        private void AddExceptionsToInventory(System.Collections.Generic.IEnumerable<(string Message, string StackTrace, string Location)>? exceptions)
        {
            if (exceptions is null)
                return;
            foreach (var ex in exceptions)
                exceptionsInventory?.AddException(ex.Message, ex.StackTrace, ex.Location);
        }
    }
}

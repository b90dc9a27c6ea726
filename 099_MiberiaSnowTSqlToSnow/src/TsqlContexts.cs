/*
 * Gathers small T-SQL conversion helpers: a lazily created singleton binding manager that resolves
 * names through T-SQL symbol keys, and an exported pre-processing binding for cursor declarations.
 * It also holds a local context carrying the operand type for hierarchyid casts, a scope that
 * collects execute options and table references inside routine bodies, and a
 * dependencies-extractor context.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.JavaScript.AST;
using Zenletia.JavaScript.Tools;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Common.PreConversionAssessment;
using System.Collections.Immutable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Binding;
using Miberia.Snow.Common.Binding;
using Miberia.Common.Contracts.AssessmentModel;
using Microsoft.Extensions.Options;
using Miberia.AnsiSql.SymbolTable;
namespace Miberia.Snow.TSqlToSnow
{
    public class TSqlBindingManager : BindingManager
    {
        private static TSqlBindingManager instance;
        protected override SqlSymbolKeyFactory KeyFactory { get; } = Transact.SymbolTable.TSqlSymbolKeyFactory.Instance;

        protected TSqlBindingManager() : base()
        {

        }

        public static TSqlBindingManager Instance
        {
            // Created on first access and reused by every later call.
            get => instance ?? (instance = new TSqlBindingManager());
        }

        public override bool IsUdfFunction(SqlFunctionExpr node, PreProcessContext ctx)
        {
            // Always false, so this manager never treats a function call as a UDF.
            return false;
        }

        protected override bool IsSingleAccessAColumnInTable(ISqlName name, IAnsiSymbolResolver resolver)
        {
            // The full name becomes a symbol key. The name counts as a column only when the
            // resolver returns a column symbol; any other symbol, or none, gives false.
            var key = KeyFactory.CreateKey(name.GetName(NameFormat.Full));

            return resolver.GetSymbol(key) is IColumnSymbol;
        }
    }

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlCursorDeclareBinding : EmbeddedContext<SqlCursorDeclare, TSqlPreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;
    }

    public struct CastToHierarchyIdLocalContext
    {
        public SqlSymbolType OperandType { get; set; }
    }

    public sealed class InlineProcedureEligibilityScope
    {
        public int RoutineBodyDepth { get; set; }

        /// <summary>
        /// A depth of 0 turns collection off. Any positive depth, such as 2 for a body nested
        /// inside another, keeps it on.
        /// </summary>
        public bool CollectTableReferences => RoutineBodyDepth > 0;

        public List<TSqlExecuteOption> ExecuteOptions { get; } = new List<TSqlExecuteOption>();

        public List<ISqlTableReference> TableReferences { get; } = new List<ISqlTableReference>();
    }

    public class TSqlDependenciesExtractorContext : DependenciesExtractorContext
    {
        /// <summary>
        /// The parameterless form passes a null exception handler to the base.
        /// </summary>
        public TSqlDependenciesExtractorContext() : this(null)
        {
        }

        public TSqlDependenciesExtractorContext(Zenletia.Common.Tools.ExceptionHandler exceptionHandler) : base(exceptionHandler)
        {
        }
    }
}

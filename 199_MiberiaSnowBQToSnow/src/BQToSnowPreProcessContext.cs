/*
 * Carries the state for the BigQuery pre-processing pass. It supplies BigQuery file format names,
 * type solving and binding, plus stacks and counters for nested selects, UNNEST handling and
 * compound statements. It hooks the visitor's start and end events to count how deeply DML
 * statements are nested. IsSessionVariableReference combines the recorded session variable names
 * with the symbol resolver to tell script-level variables apart from routine parameters and
 * locals.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.BQ.SymbolTable;
using Miberia.Snow.BQToSnow.PreProcess;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Snow.BQToSnow
{
    public class BQToSnowPreProcessContext : PreProcessContext
    {
        /// <summary>
        /// Names are matched ignoring case. IsSessionVariableReference checks this set before it
        /// consults any symbol.
        /// </summary>
        public HashSet<string> ToSessionVariableNames { get; } = new(System.StringComparer.OrdinalIgnoreCase);

        public override AnsiTypeSolver TypeSolver { get; set; } = BQTypeSolver.Instance;
        /// <summary>
        /// Several BigQuery formats share one target: GOOGLE_SHEETS is treated as CSV, and both
        /// NEWLINE_DELIMITED_JSON and JSON map to Json.
        /// </summary>
        public override Dictionary<string, FileType> FileTypeMappings { get; set; } = new(System.StringComparer.OrdinalIgnoreCase)
        {
            { "AVRO", FileType.Avro},
            { "CSV", FileType.Csv },
            { "GOOGLE_SHEETS", FileType.Csv },
            { "NEWLINE_DELIMITED_JSON", FileType.Json },
            { "JSON", FileType.Json },
            { "ORC", FileType.Orc },
            { "PARQUET", FileType.Parquet }
        };

        public override string FormatClauseName { get; set; } = "FORMAT";

        public Stack<Dictionary<string, string>> OffsetColumnsInformation { get; } = new Stack<Dictionary<string, string>>();

        public Stack<HashSet<string>> UnnestTableNames { get; } = new Stack<HashSet<string>>();

        // Note: Track each nested select statement independently because BigQuery allows statements like:
        // SELECT ... FROM (SELECT ...)
        public Stack<SelectScopeInfo> SelectScopes { get; } = new Stack<SelectScopeInfo>();

        public List<SqlQualifiedNameExpr> QualifiedNamesInsideDml { get; } = new List<SqlQualifiedNameExpr>();

        /// <summary>
        /// A null first argument and the shared BQBindingManager instance are handed to the base
        /// class.
        /// </summary>
        public BQToSnowPreProcessContext() : base(null, BQBindingManager.Instance)
        {
        }

        public ITableSymbol ArrayTableSymbol { get; set; }

        public bool SessionVariableInCondition { get; set; }

        public int CompoundStatementCounter { get; set; }

        /// <summary>
        /// This is true while the counter is positive, so callers must keep the increments and
        /// decrements paired.
        /// </summary>
        public bool InsideCompoundStatement => CompoundStatementCounter > 0;

        public bool InsideRoutineBody { get; set; }

        public int UnnestDefaultValueColumnCounter { get; set; }

        /// <summary>
        /// The method returns false at once for any name missing from ToSessionVariableNames.
        /// Otherwise it returns true unless the symbol is a parameter or a local variable with
        /// AtScriptLevel false. A null symbol passes both 'is not' tests, so it counts as a session
        /// variable.
        /// </summary>
        public bool IsSessionVariableReference(ISqlName variableName)
        {
            var variableNameString = variableName.GetName(NameFormat.Simple);
            if (!this.ToSessionVariableNames.Contains(variableNameString))
            {
                return false;
            }

            // The lookup uses the simple form of the name, the same string tested against the set.
            var symbol = this.SymbolResolver.GetSymbol<ISqlSymbol>(variableNameString); 

            // Check whether the symbol comes from a parameter or is a local
            // variable defined inside the routine body (which is different
            // from a global session variable).
            return symbol is not IParameterSymbol &&
                    symbol is not ILocalVariableSymbol { AtScriptLevel: false };
        }
       
        /// <summary>
        /// This counts the DML nodes currently open on the visit path. It is kept only by
        /// OnStartVisit and OnEndVisit.
        /// </summary>
        private int dmlNestingLevel = 0;

        public bool InsideDmlStatement => dmlNestingLevel > 0;

        /// <summary>
        /// The cast throws InvalidCastException unless the visitor raises events typed for this
        /// context. Handlers attach before the base setup runs.
        /// </summary>
        protected override void SetupVisitor(IDelegatorVisitor<IAst> visitor)
        {
            ((IDelegatorVisitorWithEvents<IAst, BQToSnowPreProcessContext>)visitor).StartVisitEvent += OnStartVisit;
            ((IDelegatorVisitorWithEvents<IAst, BQToSnowPreProcessContext>)visitor).EndVisitEvent += OnEndVisit;
            // The order mirrors UnsetVisitor, which detaches the same two handlers before the base
            // teardown.
            base.SetupVisitor(visitor);
        }

        protected override void UnsetVisitor(IDelegatorVisitor<IAst> visitor)
        {
            ((IDelegatorVisitorWithEvents<IAst, BQToSnowPreProcessContext>)visitor).StartVisitEvent -= OnStartVisit;
            ((IDelegatorVisitorWithEvents<IAst, BQToSnowPreProcessContext>)visitor).EndVisitEvent -= OnEndVisit;
            base.UnsetVisitor(visitor);
        }

        private void OnStartVisit(IAst node, BQToSnowPreProcessContext context)
        {
            if (node is ISqlDml)
            {
                dmlNestingLevel++;
            }
        }

        private void OnEndVisit(IAst node, BQToSnowPreProcessContext context)
        {
            // The guard keeps the level from going below zero if an end event arrives without a
            // matching start.
            if (node is ISqlDml
                && dmlNestingLevel > 0)
            {
                dmlNestingLevel--;
            }
        }
    }
}

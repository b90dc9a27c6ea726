/*
 * Holds the per-conversion state shared by the BigQuery-to-Snowflake replacers. It plugs BigQuery
 * key selection, mappings, type solving and interval literal handling into the common
 * ToSnowContext. It also exposes mutable flags, counters and stacks that replacers set and read
 * while walking the tree, so their values depend on visit order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.BQ.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.BQToSnow.PreProcess;
using Miberia.Snow.BQToSnow.Utils;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Zenletia.Common.Tools;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.BQToSnow
{
    public class BQToSnowContext : ToSnowContext
    {
        /// <summary>
        /// A BQKeySelector is passed to the base constructor, and a fresh AssessmentState is
        /// created for every context.
        /// </summary>
        public BQToSnowContext(
            IEwiProcessor ewiProcessor,
            ILocationService locationService,
            ExceptionHandler exceptionHandler)
            : base(exceptionHandler, ewiProcessor, locationService, new BQKeySelector())
        {
            AssessmentState = new AssessmentState();
        }

        public override ILanguageMappings Mappings { get; } = new BQMappings();

        public bool InsideArrayInsert { get; set; }

        /// <summary>
        /// Column names are compared ignoring case, so two names that differ only in letter case
        /// count as one entry.
        /// </summary>
        public HashSet<string> SelectColumnNames { get; set; } = new(StringComparer.OrdinalIgnoreCase);

        public override AnsiTypeSolver TypeSolver { get; set; } = BQTypeSolver.Instance;

        // Note: Track each nested select statement independently because BigQuery allows statements like
        //   SELECT ... FROM (SELECT ...)
        public Stack<SelectScopeInfo> SelectScopes { get; } = new Stack<SelectScopeInfo>();

        public override SqlIntervalLiteralProcessor IntervalLiteralProcessor { get; } = new BQIntervalLiteralProcessor();

        public override SqlIntervalLiteralGenerator IntervalLiteralGenerator { get; } = new BQIntervalLiteralGenerator();

        /// <summary>
        /// Each get builds a new set, so any additions a caller makes are lost on the next read.
        /// </summary>
        public override HashSet<string> SpecialKeywordsFunctions
        {
            get
            { 
                // The set ignores case, so current_date also counts as a member.
                return new(StringComparer.OrdinalIgnoreCase)
                {
                    "CURRENT_DATE",
                    "CURRENT_TIMESTAMP"
                };
            }
        }

        public bool ScriptContainsNamedParameters { get; set; }

        public bool IsInsideArrayPattern { get; set; }

        public int BqExecuteImmediateLoweringCounter { get; set; }

        public int BqRaiseExceptionCounter { get; set; }

        public int ForCursorCounter { get; set; }
    }
}

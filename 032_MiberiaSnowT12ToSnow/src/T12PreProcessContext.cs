/*
 * Holds the mutable state of a pre-processing walk: lookup tables for prepare/scan cursors, stacks
 * of nested scopes and handler marks, signal counters and flags. The class has no push or pop
 * logic of its own; callers push on entering a construct and pop on leaving it, and each Current*
 * property reads the top of its stack or gives null when the stack is empty. CompoundAncestors
 * narrows the walk's parent chain to compound statements. Both constructors hand the base the same
 * binding manager instance.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.PreProcess;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow
{
    public class T12PreProcessContext : PreProcessContext
    {
        /// <summary>
        /// Uses the default, case-sensitive string comparer, unlike PrepareScanUncapturableNames.
        /// </summary>
        public Dictionary<string, string> PrepareScanCursorToQueryName { get; set; } = new Dictionary<string, string>();

        public Dictionary<string, List<ISqlUsingItem>> PrepareScanCursorToUsingItems { get; set; } = new Dictionary<string, List<ISqlUsingItem>>();

        public HashSet<string> PrepareScanUncapturableNames { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Get-only stacks: the instance cannot be replaced, but its contents change as scopes are
        /// entered and left.
        /// </summary>
        public Stack<List<PrepareScanEvent>> PrepareScanEvents { get; } = new Stack<List<PrepareScanEvent>>();

        public Stack<TdConditionSqlStateBindingScope> ConditionSqlStateBindingScopes { get; } = new Stack<TdConditionSqlStateBindingScope>();

        public Stack<List<SqlCompoundStat>> ContinueHandlerCompounds { get; } = new Stack<List<SqlCompoundStat>>();

        public List<string> SignaledConditionNames { get; } = new List<string>();

        public Stack<TdHandlerCompoundWalkMark> HandlerCompoundWalkMarks { get; } = new Stack<TdHandlerCompoundWalkMark>();

        /// <summary>
        /// These int stacks sit beside the ClassZeroOneTwoSignalCount and ResignalCount counters;
        /// nothing here ties a push to a counter change.
        /// </summary>
        public Stack<int> ClassZeroOneTwoSignalCountAtHandlerCompound { get; } = new Stack<int>();

        public Stack<int> ResignalCountAtHandlerCompound { get; } = new Stack<int>();

        public Stack<TdNamedSelectAliasScope> NamedSelectAliasScopes { get; } = new Stack<TdNamedSelectAliasScope>();

        public Stack<TdProjectedColumnReferenceScope> ProjectedColumnReferenceScopes { get; } = new Stack<TdProjectedColumnReferenceScope>();

        public Stack<TdTablesCatalogViewDefinitionScope> TablesCatalogViewDefinitionScopes { get; } = new Stack<TdTablesCatalogViewDefinitionScope>();

        public Stack<TdRoleCatalogNameScope> RoleCatalogNameScopes { get; } = new Stack<TdRoleCatalogNameScope>();

        /// <summary>
        /// Uses the default equality comparer, so whether two statements count as one depends on
        /// the ISqlDml implementation.
        /// </summary>
        public ISet<ISqlDml> DerivedTableColumnAliasSurveyedStatements { get; } = new HashSet<ISqlDml>();

        /// <summary>
        /// Current-culture case-insensitive lookup, so "sum" and "SUM" both match; this overrides
        /// the base inventory and the setter can replace it wholesale.
        /// </summary>
        public override HashSet<string> AggregateFunctionsInventory { get; set; } = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase)
        {
            "AVG", "AVE", "AVERAGE", "CORR", "COUNT", "COVAR_POP", "COVAR_SAMP", "GROUPING", "KURTOSIS",
            "MAXIMUM", "MAX", "MINIMUM", "MIN", "REGR_AVGX", "REGR_AVGY", "REGR_COUNT", "REGR_INTERCEPT",
            "REGR_R2", "REGR_SLOPE", "REGR_SXX", "REGR_SXY", "REGR_SYY", "SKEW", "STDDEV_POP", "STDDEV_SAMP",
            "SUM", "VAR_POP", "VAR_SAMP"
        };

        public override AnsiTypeSolver TypeSolver { get; set; } = TdTypeSolver.Instance;

        /// <summary>
        /// Passes a null exception handler to the base.
        /// </summary>
        public T12PreProcessContext() : base(null, TdBindingManager.Instance)
        {
        }

        public T12PreProcessContext(ExceptionHandler e) : base(e, TdBindingManager.Instance)
        {
        }

        public bool HasNonLiteralExceptionMessages { get; set; }
        public bool IsInsideMacro { get; set; }
        public bool IsAnsiDateSession { get; set; }
        public bool IsInsideUpdateStatementForVolatile { get; set; }
        public int VolatileSubQueryDepth { get; set; }
        public string CurrentMacroUnsupportedDbcReference { get; set; }

        /// <summary>
        /// Keeps only SqlCompoundStat entries from GetParents, in the order GetParents yields them;
        /// returns an empty list, not null, when none are found.
        /// </summary>
        public List<SqlCompoundStat> CompoundAncestors()
        {
            var compounds = new List<SqlCompoundStat>();
            foreach (var parent in GetParents())
            {
                if (parent is SqlCompoundStat compound)
                {
                    compounds.Add(compound);
                }
            }
            return compounds;
        }

        public int UnprovenSignalCount { get; set; }
        public int HandlerCompoundCount { get; set; }
        public int ClassZeroOneTwoSignalCount { get; set; }
        public int ResignalCount { get; set; }

        /// <summary>
        /// Null when no scope has been pushed, so callers must check before dereferencing.
        /// </summary>
        public TdNamedSelectAliasScope CurrentNamedSelectAliasScope =>
            NamedSelectAliasScopes.Count > 0 ? NamedSelectAliasScopes.Peek() : null;

        public TdTablesCatalogViewDefinitionScope CurrentTablesCatalogViewDefinitionScope =>
            TablesCatalogViewDefinitionScopes.Count == 0 ? null : TablesCatalogViewDefinitionScopes.Peek();

        public TdRoleCatalogNameScope CurrentRoleCatalogNameScope =>
            RoleCatalogNameScopes.Count == 0 ? null : RoleCatalogNameScopes.Peek();

        public TdConditionSqlStateBindingScope CurrentConditionSqlStateBinding =>
            ConditionSqlStateBindingScopes.Count > 0 ? ConditionSqlStateBindingScopes.Peek() : null;
    }
}

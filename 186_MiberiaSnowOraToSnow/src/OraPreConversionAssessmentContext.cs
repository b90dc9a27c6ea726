using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Holds what the assessment walk gathers before conversion; every collection starts empty, so
    /// readers never need a null check.
    /// </summary>
    public class OraPreConversionAssessmentContext : Miberia.Snow.Common.PreConversionAssessmentContext
    {
        public OraPreConversionAssessmentContext(AstSourceBuilder sourceBuilder, IAnsiSymbolResolver symbolResolver, ExceptionHandler exceptionHandler = null) : base(sourceBuilder, symbolResolver, exceptionHandler)
        {
        }

        /// <summary>
        /// Mapping from Oracle UDF_NAME to Snowflake FUNC_TARGET_NAME.
        /// </summary>
        public ConcurrentDictionary<string, FunctionTargetTransformation> UserDefinedFunctionTargetTransformation { get; set; } = new ConcurrentDictionary<string, FunctionTargetTransformation>();

        /// <summary>
        /// Empty string, not null, means no cursor is being walked.
        /// </summary>
        public string CurrentCursorName { get; set; } = string.Empty;
        /// <summary>
        /// Variable meant to track what package body the current element being walked is a part of.
        /// </summary>
        public string CurrentPackageName { get; set; } = string.Empty;

        // This list is going to hold references to each CREATE TYPE statement visited
        // during the assessment phase. When we evaluate Inherited methods, then, we are going to
        // use this list to scan each SqlCreateType to identify correctly any possible Inherited
        // method at compilation time (of the transform).
        public List<SqlCreateType> Types { get; set; } = new();

        // Track distinct Database Link names `@remote_dblink` item.
        public HashSet<string> UniqueReferencedDbLinkNames { get; } = new HashSet<string>();

        /// <summary>
        /// Exact-match set, so names differing only in case are kept as separate entries.
        /// </summary>
        public HashSet<string> UniqueDatabaseLinkedObjects { get; } = new HashSet<string>();

        /// <summary>
        /// Starts false and is only ever raised by the walk; nothing here resets it.
        /// </summary>
        public bool HasNestedCursorExpression { get; set; } = false;
    }
}

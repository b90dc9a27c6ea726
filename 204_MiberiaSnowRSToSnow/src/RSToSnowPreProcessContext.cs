namespace Miberia.Snow.RSToSnow;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using Miberia.Snow.Issues;
using Miberia.RS.Sql.Ast;
using Miberia.AnsiSql.SymbolTable;
using Miberia.RS.SymbolTable;

public class RSToSnowPreProcessContext : PgToSnowPreProcessContext
{
    public RSToSnowPreProcessContext()
        : base(null, RSBindingManager.Instance)
    {
    }

    /// <summary>
    /// Lookup is case-insensitive; APPROXIMATE PERCENTILE_DISC is stored as one two-word name.
    /// </summary>
    public override HashSet<string> AggregateFunctionsInventory { get; set; } = new(StringComparer.OrdinalIgnoreCase) {
        "ANY_VALUE",
        "APPROXIMATE PERCENTILE_DISC",
        "AVG",
        "COUNT",
        "LISTAGG",
        "MAX",
        "MEDIAN",
        "MIN",
        "PERCENTILE_CONT",
        "STDDEV_SAMP",
        "STDDEV_POP",
        "SUM",
        "VAR_SAMP",
        "VAR_POP"
    };

    /// <summary>
    /// Determines if the current SQL is being parsed inside a cursor declaration.
    /// </summary>
    public bool IsInsideCursor { get; set; } = false;

    /// <summary>
    /// Counter to track the number of transaction control statements in a procedure.
    /// </summary>
    public int TransactionControlStatCount { get; set; } = 0;

    /// <summary>
    /// Whether the procedure contains a transaction start statement.
    /// </summary>
    public bool ContainsTransactionStart { get; set; } = false;

    /// <summary>
    /// The NON ATOMIC option for the procedure.
    /// </summary>
    public RSNonAtomic NonAtomicOption { get; set; }

    public override AnsiTypeSolver TypeSolver { get; set; } = RSTypeSolver.Instance;

    /// <summary>
    /// Starts at 1 instead of 0, so the first value used is 1.
    /// </summary>
    public int RefCursorUsageCount { get; set; } = 1;

    /// <summary>
    /// Tracks parameter names that were converted from RECORD OUT to REFCURSOR OUT.
    /// </summary>
    public HashSet<string> RefcursorOutArgVariableNames { get; } = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Names of the procedures that contain transaction control statements.
    /// </summary>
    public ConcurrentDictionary<string, byte>? ProceduresWithTransactionControlStatements { get; init; }

    /// <summary>
    /// Maps each refcursor variable name to the declaration node where it resides.
    /// </summary>
    public Dictionary<string, PgLocalVariableDeclare> RefcursorDeclareNodes { get; } = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Whether the current procedure contains a CASE without ELSE.
    /// </summary>
    public bool? IsProcedureWithCaseWithoutElse { get; set; } = false;

    /// <summary>
    /// Indicates whether the current procedure contains DDL statements (CREATE/DROP/ALTER).
    /// </summary>
    public bool ContainsDdls { get; set; } = false;

    /// <summary>
    /// Whether the procedure body contains a parenthesized SELECT
    /// used as a CTAS source, e.g. CREATE TABLE t AS (SELECT ...).
    /// </summary>
    public bool ContainsParenthesizedCtas { get; set; } = false;

    /// <summary>
    /// Determines if the current procedure is a NON ATOMIC procedure.
    /// </summary>
    public bool IsNonAtomicProcedure { get; set; } = false;

    /// <summary>
    /// Whether the procedure contains an EXCEPTION handler block.
    /// </summary>
    public bool HasExceptionHandler { get; set; } = false;
}

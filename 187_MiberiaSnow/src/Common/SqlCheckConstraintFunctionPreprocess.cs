/*
 * While the traversal is inside a CHECK constraint, inspects each function call and queues reasons
 * why the constraint cannot be carried over; SqlCheckConstraintPreprocessBase later turns the
 * queued reasons into a decoration on the constraint. User-defined functions and qualified or
 * member-access calls are rejected outright, non-deterministic built-ins are rejected with their
 * name as detail, and any other unresolved name must be known to the built-in mapping table or to
 * the context's check-constraint function list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlCheckConstraintFunctionPreprocess : BaseSearchAstDelegate<SqlFunctionExpr, PreProcessContext>
{
    /// <summary>
    /// Only the FunctionsMappings keys of this shared table are consulted, to accept names that
    /// have a known mapping.
    /// </summary>
    private static readonly BuiltInFunctionMappings KnownBuiltIns = new();
    /// <summary>
    /// Built-in SQL functions whose behavior depends on the execution context and
    /// therefore cannot be safely inlined into a Snowflake column CHECK constraint.
    /// </summary>
    private static readonly HashSet<string> NonDeterministicBuiltIns = new(StringComparer.OrdinalIgnoreCase)
    {
        "RAND",
        "RANDOM",
        "NEWID",
        "UUID",
        "UUID_STRING",
        "NEWSEQUENTIALID",
        "GETDATE",
        "GETUTCDATE",
        "SYSDATETIME",
        "SYSUTCDATETIME",
        "SYSDATETIMEOFFSET",
        "NOW",
        "SYSDATE",
        "CURRENT_TIMESTAMP",
        "CURRENT_DATE",
        "CURRENT_TIME",
        "CURRENT_USER",
        "CURRENT_ROLE",
        "SYSTEM_USER",
        "SESSION_USER"
    };

    /// <summary>
    /// The flag is set and cleared by SqlCheckConstraintPreprocessBase around a constraint's
    /// children, so calls outside constraints are ignored.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, PreProcessContext ctx)
        => ctx.CheckConstraint.IsInsideCheckConstraint;

    protected override void Visit(SqlFunctionExpr node, PreProcessContext ctx)
    { 
        ISymbol? resolvedSymbol = null;
        // The callback stores the symbol looked up by key, so a call that is not user-defined but
        // still resolves to a symbol later skips the unknown-name check.
        if (ctx.TypeSolver.IsUserDefinedFunction(node, key => resolvedSymbol = ctx.SymbolResolver.GetSymbol(key), out _))
        { 
            ctx.CheckConstraint.PendingUnsupportedReasons.Add((UnsupportedCheckConstraintReason.UnsupportedExpression, null));
            return;
        }

        if (node.Name is SqlQualifiedNameExprBase or SqlMemberAccessExpr)
        {
            ctx.CheckConstraint.PendingUnsupportedReasons.Add((UnsupportedCheckConstraintReason.UnsupportedExpression, null));
            return;
        }

        // A null name becomes empty and is skipped without queuing any reason.
        var functionName = FunctionArgumentUtils.GetFunctionName(node, NameFormat.SimpleQualified) ?? string.Empty;
        if (string.IsNullOrEmpty(functionName))
            return;

        // The set ignores case, so now() and NOW both match; the name is kept as the reason's
        // detail.
        if (NonDeterministicBuiltIns.Contains(functionName))
        { 
            ctx.CheckConstraint.PendingUnsupportedReasons.Add((UnsupportedCheckConstraintReason.NonDeterministicFunction, functionName));
            return;
        }

        // Reached only for unqualified, non-user-defined, deterministic calls; an unresolved name
        // found in neither list is rejected, while one that resolved to a symbol passes.
        if (resolvedSymbol is null
            && !KnownBuiltIns.FunctionsMappings.ContainsKey(functionName)
            && !ctx.IsCheckConstraintBuiltInFunction(functionName))
        { 
            ctx.CheckConstraint.PendingUnsupportedReasons.Add((UnsupportedCheckConstraintReason.UnsupportedExpression, null));
        }
    }
}

using System.Runtime.CompilerServices;

using Zenletia.Common.AST;

using Miberia.Common.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.SymbolTable;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Central resolver for T-SQL variable declarations that resolves against the declaring
/// code unit (routine or batch) instead of the enclosing document. A declaration nested
/// anywhere inside the code unit — a local block, an IF/ELSE body, a CASE, a FOR loop —
/// still belongs to that unit, because T-SQL scopes `DECLARE` to the batch or routine.
/// Declared types are read-only symbols cached per code unit, so repeated lookups
/// never re-allocate.
/// </summary>
public static class TSqlScopedVariableDeclarations
{
    /// <summary>
    /// Keyed weakly by the code unit, so cached results go away with the tree; Lazy makes a
    /// concurrent first lookup build the map once.
    /// </summary>
    static readonly ConditionalWeakTable<Compound, Lazy<IReadOnlyDictionary<string, SqlSymbolType?>>> DeclaredTypesByCodeUnit
        = new();

    static readonly ConditionalWeakTable<Compound, Lazy<IReadOnlySet<string>>> SharedBatchNamesByScript
        = new();

    /// <summary>
    /// Resolves the declared type of a scalar variable against the parent chain of a
    /// reference; does not descend past nested routine or batch boundaries into their
    /// parameters. Returns false when the variable is not a local of the nearest code
    /// unit or its declared type is not representable.
    /// </summary>
    public static bool TryGetDeclaredType(ArrayList<Compound>.Array parents, string variableName, out SqlSymbolType? declaredType)
    {
        declaredType = null;
        var codeUnit = FindCodeUnit(parents);
        if (codeUnit is null)
        {
            return false;
        }

        // A null type marks either an unrepresentable type or a duplicate declaration, so both
        // report false rather than a guessed type.
        return DeclaredTypesByCodeUnit.GetValue(codeUnit, NewDeclaredTypes).Value
                   .TryGetValue(variableName, out declaredType) &&
               declaredType is not null;
    }

    /// <summary>
    /// The nearest enclosing routine or batch on the parent chain, or null when the chain
    /// reaches the document without leaving entry-point scope.
    /// </summary>
    public static Compound? FindCodeUnit(ArrayList<Compound>.Array parents)
    {
        // The parent chain is walked from nearest outward, so the innermost routine or batch wins
        // over an enclosing batch.
        foreach (var node in parents)
        {
            if (IsVariableCodeUnit(node))
            {
                return node;
            }
        }

        return null;
    }

    /// <summary>
    /// True when the reference is nested in a batch whose declarations share a name with
    /// another batch of the same script.
    /// </summary>
    public static bool SharesDeclaredNameWithAnotherBatch(ArrayList<Compound>.Array parents)
    {
        TSqlsBatch? batch = null;
        Compound? script = null;

        foreach (var node in parents)
        {
            // The node right after the batch on the chain is taken as its script.
            if (batch is not null)
            {
                script = node;
                break;
            }

            if (IsVariableCodeUnit(node))
            {
                if (node is not TSqlsBatch nestedBatch)
                {
                    // Nested procedures/functions always introduce their own scopes.
                    return false;
                }

                batch = nestedBatch;
            }
        }

        // A batch with no parent has no siblings to clash with.
        if (batch is null || script is null)
        {
            return false;
        }

        var sharedBatchNames = SharedBatchNamesByScript.GetValue(script, NewSharedBatchNames).Value;
        foreach (var variableName in DeclaredTypesByCodeUnit.GetValue(batch, NewDeclaredTypes).Value.Keys)
        {
            if (sharedBatchNames.Contains(variableName))
            {
                return true;
            }
        }

        return false;
    }

    public static bool IsVariableCodeUnit(Compound? node)
    {
        return node is TSqlsBatch or SqlCreateProcedure or SqlCreateFunction or SqlCreateTrigger;
    }

    static Lazy<IReadOnlyDictionary<string, SqlSymbolType?>> NewDeclaredTypes(Compound codeUnit)
    {
        return new Lazy<IReadOnlyDictionary<string, SqlSymbolType?>>(() => CollectDeclaredTypes(codeUnit));
    }

    static Lazy<IReadOnlySet<string>> NewSharedBatchNames(Compound script)
    {
        return new Lazy<IReadOnlySet<string>>(() => CollectSharedBatchNames(script));
    }

    static IReadOnlySet<string> CollectSharedBatchNames(Compound script)
    {
        // A name seen a second time across batches moves into shared; for example @n declared in
        // batches one and three is shared, @m in only batch two is not.
        var firstOccurrences = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var shared = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var stack = new Stack<Compound>();
        stack.Push(script);

        while (stack.Count > 0)
        {
            var node = stack.Pop();
            if (node is TSqlsBatch batch)
            {
                foreach (var variableName in DeclaredTypesByCodeUnit.GetValue(batch, NewDeclaredTypes).Value.Keys)
                {
                    if (!firstOccurrences.Add(variableName))
                    {
                        shared.Add(variableName);
                    }
                }

                // Nothing inside a batch can declare for a sibling batch: routines between
                // batches define their own scopes, so the collection stops at the boundary.
                continue;
            }

            foreach (var child in node.Children(false))
            {
                // Routines met between batches are skipped, but nested batches are still visited
                // so their declarations are counted.
                if (child is TSqlsBatch || !IsVariableCodeUnit(child))
                {
                    stack.Push(child);
                }
            }
        }

        return shared;
    }

    static IReadOnlyDictionary<string, SqlSymbolType?> CollectDeclaredTypes(Compound codeUnit)
    {
        var declaredTypes = new Dictionary<string, SqlSymbolType?>(StringComparer.OrdinalIgnoreCase);
        var stack = new Stack<Compound>();
        stack.Push(codeUnit);

        while (stack.Count > 0)
        {
            var node = stack.Pop();
            switch (node)
            {
                case TSqlLocalVariableDeclare declare:
                {
                    ISqlDataType? dataType = null;
                    if (declare.DataType is { HasValue: true })
                    {
                        dataType = declare.DataType.Value;
                    }

                    foreach (var name in declare.VariablesNames.Names)
                    {
                        AddDeclaration(declaredTypes, name.GetName(NameFormat.IdPart), dataType);
                    }

                    break;
                }
                case SqlParameterDeclaration parameter:
                    // Parameters go into the same map as locals, so a local repeating a parameter
                    // name is also marked null.
                    AddDeclaration(declaredTypes, parameter.GetParameterName(), parameter.GetParameterType());
                    break;
            }

            foreach (var child in node.Children(false))
            {
                // Nested routines and batches are not entered, so their declarations never leak
                // into this unit's map.
                if (!IsVariableCodeUnit(child))
                {
                    stack.Push(child);
                }
            }
        }

        return declaredTypes;
    }

    static void AddDeclaration(
        Dictionary<string, SqlSymbolType?> declaredTypes,
        string name,
        ISqlDataType? dataType)
    {
        // A nameless declaration would otherwise add an entry under the empty key.
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        if (declaredTypes.ContainsKey(name))
        {
            // A name declared twice in one code unit stores a poison pill rather than
            // letting whichever declaration comes last win.
            declaredTypes[name] = null;
            return;
        }

        // A declaration without a data type keeps null, which TryGetDeclaredType reports as not
        // found.
        SqlSymbolType? type = null;
        if (dataType is not null)
        {
            type = TSqlTypeAnalyzer.Instance.CreateType(dataType);
        }

        declaredTypes[name] = type;
    }
}

/*
 * Turns a resolved symbol into a Signature: tables and views become a column list, and functions
 * and procedures become argument and return entries. With isTarget false the Name/Type side of
 * each entry is filled, and with isTarget true the TargetName/TargetType side. EnrichWithTarget
 * pairs an existing signature with a target symbol by position, filling the target fields in
 * place. The resync variant also appends target-only entries and prunes leftover arguments. Type
 * names are upper-cased, and column types are read after the resolver's root scope is set on the
 * column.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Common;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.AssessmentModel;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Interfaces;
using Snowflake.SnowConvert.CodeUnitRegistry;
using AnsiSignatureSymbol = Miberia.AnsiSql.SymbolTable.SignatureSymbol;

namespace Miberia.Snow.Assessment.Signatures;

[Export(typeof(ISignatureBuilder))]
public sealed class SignatureBuilder : ISignatureBuilder
{
    /// <summary>
    /// A null SourceSymbolKey gives a null symbol, which falls to the default return case, so the
    /// result has no Columns and null Parameters.
    /// </summary>
    public Signature Build(
        SqlObjectItem item,
        IAnsiSymbolResolver resolver,
        bool isTarget = false,
        IOutCursorTypeCollector cursorTypeCollector = null
    )
    {
        var symbol = item.SourceSymbolKey is not null
            ? resolver.GetSymbol(item.SourceSymbolKey)
            : null;

        return BuildFromSymbol(symbol, isTarget, cursorTypeCollector, resolver);
    }

    public Signature BuildFromSymbol(
        ISymbol symbol,
        bool isTarget = false,
        IOutCursorTypeCollector cursorTypeCollector = null,
        ISymbolResolver resolver = null)
    {
        // This is null when no resolver is passed or its scope stack is empty; GetTypeName then
        // leaves the column's root untouched.
        var rootScope = GetRootScope(resolver);
        var signature = new Signature
        {
            Parameters = new Parameters()
        };

        // The table/view branch returns early with an empty, non-null Parameters object, unlike
        // the nulling done for routines below.
        if (symbol is ITableSymbol or IViewSymbol)
        {
            var scopeSymbol = (IScopeSymbol)symbol;
            // The resolver is only used here if it is an IAnsiSymbolResolver; otherwise the cast
            // gives null and collation never marks a column case-specific.
            signature.Columns = CreateColumns(scopeSymbol, isTarget, rootScope, resolver as IAnsiSymbolResolver);

            return signature;
        }

        var arguments = new List<Arguments>();
        var returns = new List<Returns>();

        // Only AnsiSignatureSymbol contributes arguments, while AddReturnInfo runs for every
        // non-table symbol.
        if (symbol is AnsiSignatureSymbol signatureSymbol)
        {
            AddParametersInfo(arguments, signatureSymbol, isTarget, cursorTypeCollector);
        }

        AddReturnInfo(
            returns,
            symbol,
            isTarget,
            rootScope
        );

        // Empty lists become null, and Parameters itself becomes null when both are empty, e.g. a
        // procedure with no parameters and no query columns.
        signature.Parameters.Arguments = arguments.Count > 0 ? arguments : null;
        signature.Parameters.Returns = returns.Count > 0 ? returns : null;
        signature.Parameters = returns.Count == 0 && arguments.Count == 0 ? null : signature.Parameters;

        return signature;
    }

    public void EnrichWithTarget(Signature signature, ISymbol targetSymbol, ISymbolResolver targetResolver = null)
    {
        // This passes appendNewEntries false, so only entries already present are paired; the
        // resync overload below passes true.
        EnrichWithTarget(signature, targetSymbol, false, GetRootScope(targetResolver));
    }

    public void EnrichWithTargetForResync(Signature signature, ISymbol targetSymbol, ISymbolResolver targetResolver = null)
    {
        EnrichWithTarget(signature, targetSymbol, true, GetRootScope(targetResolver));
    }

    private static IScope GetRootScope(ISymbolResolver resolver)
    {
        var scopeStack = resolver?.ScopeStack;
        // The root is Item1 of the last element in the scope stack's enumeration order.
        return scopeStack?.Count > 0 ? scopeStack.Last().Item1 : null;
    }

    private static string GetTypeName(IColumnSymbol column, IScope rootScope)
    {
        // SetRoot changes the column object itself, so the root stays set after this call returns.
        if (rootScope is not null && column is IRootAwareScope rootAwareScope)
        {
            rootAwareScope.SetRoot(rootScope);
        }

        return column.Type?.Name?.ToUpper();
    }

    private static void EnrichWithTarget(Signature signature, ISymbol targetSymbol, bool appendNewEntries, IScope rootScope)
    {
        // A missing signature or target makes enrichment a no-op.
        if (signature is null || targetSymbol is null)
        {
            return;
        }

        // If signature.Columns is null, EnrichColumnsWithTarget returns without change even in
        // resync mode.
        if (targetSymbol is ITableSymbol or IViewSymbol)
        {
            EnrichColumnsWithTarget(signature.Columns, (IScopeSymbol)targetSymbol, rootScope, appendNewEntries);
            return;
        }

        if (targetSymbol is AnsiSignatureSymbol targetSignature)
        {
            // In resync mode the argument list is created if absent, so target parameters can be
            // appended to a source that had none. Returns are not created the same way, so a
            // source without returns gains none.
            if (appendNewEntries)
            {
                signature.Parameters ??= new Parameters();
                signature.Parameters.Arguments ??= new List<Arguments>();
            }

            EnrichArgumentsWithTarget(signature.Parameters?.Arguments, targetSignature, appendNewEntries);
        }

        // This runs for every non-table target, so a target that is not a signature symbol still
        // has its returns compared.
        EnrichReturnsWithTarget(signature.Parameters?.Returns, targetSymbol, rootScope, appendNewEntries);
    }

    private static void AddParametersInfo(
        List<Arguments> parameters,
        AnsiSignatureSymbol signatureSymbol,
        bool isTarget,
        IOutCursorTypeCollector cursorTypeCollector)
    {
        foreach (var parameter in signatureSymbol.Parameters)
        {
            // Any mode other than Out or InOut maps to In.
            var direction = parameter.Mode switch
            {
                ParameterModeKind.Out => ArgumentsDirection.Out,
                ParameterModeKind.InOut => ArgumentsDirection.InOut,
                _ => ArgumentsDirection.In
            };
            // A parameter counts as required only when it has no default value.
            var required = parameter.DefaultValue is null;
            var typeName = parameter.Type?.Name?.ToUpper();
            // IsCursor is false when the type name is null or no collector was given.
            var isCursor = typeName is not null
                && (cursorTypeCollector?.IsCursor(typeName) ?? false);

            var argument = CreateArgument(parameter.Name, typeName, isTarget);
            argument.IsCursor = isCursor;
            argument.Required = required;
            argument.Direction = direction;

            parameters.Add(argument);
        }
    }

    private static void AddReturnInfo(List<Returns> returns, ISymbol symbol, bool isTarget, IScope rootScope)
    {
        switch (symbol)
        {
            case IInlineTableValuedFunction inlineTableValuedFunction:
                {
                    foreach (var column in inlineTableValuedFunction.Columns)
                    {
                        returns.Add(CreateReturn(column.Name,
                            GetTypeName(column, rootScope),
                            isTarget));
                    }
                    break;
                }
            // A scalar function yields one unnamed return, typed "UNKNOWN" when its type or type
            // name is missing.
            case IScalarFunction tableValuedFunction:
                {
                    returns.Add(CreateReturn(
                        null,
                        tableValuedFunction.Type?.Name?.ToUpper() ?? "UNKNOWN",
                        isTarget));
                    break;
                }
            // Column symbols are taken only from scopes that are QuerySymbols, in scope order and
            // then symbol order, so several queries concatenate into one return list.
            case ProcedureSymbol procedureSymbol:
                {
                    foreach (var scope in procedureSymbol.GetScopes())
                    {
                        if (scope is QuerySymbol querySymbol)
                        {
                            foreach (var symbols in querySymbol.Symbols)
                            {
                                if (symbols is IColumnSymbol column)
                                {
                                    returns.Add(CreateReturn(
                                        column.Name,
                                        GetTypeName(column, rootScope),
                                        isTarget));
                                }
                            }
                        }
                    }
                    break;
                }
            default: break;
        }
    }

    private static void EnrichColumnsWithTarget(
        ICollection<Columns> columns,
        IScopeSymbol targetScope,
        IScope rootScope,
        bool appendNew = false)
    {
        if (columns is null)
        {
            return;
        }

        // Non-column symbols are skipped, so pairing is by position among columns only.
        var targetColumns = targetScope.Symbols
            .OfType<IColumnSymbol>()
            .ToList();

        var enrichedCount = 0;
        // With 3 source columns and 5 target columns, the first 3 get target fields, and in append
        // mode 2 target-only Columns are added. With 5 source columns and 3 target columns, the
        // last 2 keep whatever target fields they already had.
        foreach (var column in columns)
        {
            if (enrichedCount >= targetColumns.Count)
            {
                break;
            }

            column.TargetName = targetColumns[enrichedCount].Name;
            column.TargetType = GetTypeName(targetColumns[enrichedCount], rootScope);
            // The target's primary-key flag overwrites the value set when the source column was
            // built.
            column.IsPrimaryKey = targetColumns[enrichedCount].IsPrimaryKey;
            enrichedCount++;
        }

        if (!appendNew)
        {
            return;
        }

        for (int i = enrichedCount; i < targetColumns.Count; i++)
        {
            columns.Add(new Columns
            {
                TargetName = targetColumns[i].Name,
                TargetType = GetTypeName(targetColumns[i], rootScope),
                IsPrimaryKey = targetColumns[i].IsPrimaryKey
            });
        }
    }

    private static void EnrichArgumentsWithTarget(
        ICollection<Arguments> arguments,
        AnsiSignatureSymbol targetSignature,
        bool appendNew = false)
    {
        if (arguments is null)
        {
            return;
        }

        var targetParameters = targetSignature.Parameters.ToList();

        var enrichedCount = 0;
        foreach (var argument in arguments)
        {
            if (enrichedCount >= targetParameters.Count)
            {
                break;
            }

            argument.TargetName = targetParameters[enrichedCount].Name;
            argument.TargetType = targetParameters[enrichedCount].Type?.Name?.ToUpper();
            enrichedCount++;
        }

        if (!appendNew)
        {
            return;
        }

        // The leftovers are copied to a list first because the loop removes from arguments. A
        // leftover without a Name, such as a target-only entry appended earlier, is removed. A
        // named leftover has its target fields cleared, e.g. source A, B, C against one target
        // parameter pairs A and clears B and C.
        foreach (var extraArgument in arguments.Skip(enrichedCount).ToList())
        {
            if (extraArgument.Name is null)
            {
                arguments.Remove(extraArgument);
                continue;
            }

            extraArgument.TargetName = null;
            extraArgument.TargetType = null;
        }

        // Target parameters beyond the source count are appended with target fields only; their
        // Direction, Required and IsCursor are not set here.
        for (int i = enrichedCount; i < targetParameters.Count; i++)
        {
            arguments.Add(new Arguments
            {
                TargetName = targetParameters[i].Name,
                TargetType = targetParameters[i].Type?.Name?.ToUpper()
            });
        }
    }

    private static void EnrichReturnsWithTarget(ICollection<Returns> returns, ISymbol targetSymbol, IScope rootScope, bool appendNew = false)
    {
        if (returns is null)
        {
            return;
        }

        // Target returns are built on the source side (isTarget false) so their Name/Type can be
        // copied into TargetName/TargetType below.
        var targetReturns = new List<Returns>();
        AddReturnInfo(targetReturns, targetSymbol, isTarget: false, rootScope);

        var enrichedCount = 0;
        // Pairing is positional, as for columns; surplus source returns keep their existing target
        // fields.
        foreach (var returnValue in returns)
        {
            if (enrichedCount >= targetReturns.Count)
            {
                break;
            }

            returnValue.TargetName = targetReturns[enrichedCount].Name;
            returnValue.TargetType = targetReturns[enrichedCount].Type;
            enrichedCount++;
        }

        if (!appendNew)
        {
            return;
        }

        for (int i = enrichedCount; i < targetReturns.Count; i++)
        {
            returns.Add(new Returns
            {
                TargetName = targetReturns[i].Name,
                TargetType = targetReturns[i].Type
            });
        }
    }

    private static ICollection<Columns> CreateColumns(IScopeSymbol scopeSymbol, bool isTarget, IScope rootScope, IAnsiSymbolResolver resolver)
    {
        var columns = new List<Columns>();
        foreach (var symbol in scopeSymbol.Symbols)
        {
            if (symbol is IColumnSymbol column)
            {
                // Only column symbols are added, in the scope's symbol order.
                columns.Add(CreateColumn(column.Name, GetTypeName(column, rootScope), isTarget, column.IsPrimaryKey, IsCaseSpecific(column, resolver), IsNullable(column)));
            }
        }

        return columns;
    }

    private static bool IsCaseSpecific(IColumnSymbol column, IAnsiSymbolResolver resolver)
    {
        // An explicit case-specific flag wins; otherwise the column's collation is checked, and
        // without a resolver that gives false.
        if (column.IsCaseSpecific)
        {
            return true;
        }

        if (column.CollationName is string collationName)
        {
            return resolver is not null && resolver.IsCaseSensitiveCollation(collationName);
        }

        return false;
    }

    private static bool IsNullable(IColumnSymbol column)
    {
        // A column is nullable only when it is not a primary key and has neither the NotNull nor
        // the PrimaryKey constraint flag, e.g. ConstraintTypes = NotNull gives false.
        return !column.IsPrimaryKey
            && (column.ConstraintTypes & (SqlConstraintType.NotNull | SqlConstraintType.PrimaryKey)) == SqlConstraintType.None;
    }

    private static Columns CreateColumn(string name, string type, bool isTarget, bool isPrimaryKey = false, bool isCaseSpecific = false, bool nullable = true)
    {
        // The target form sets only name, type and primary key; case-specificity and nullability
        // are not set for targets.
        return isTarget
                    ? new Columns
                    {
                        TargetName = name,
                        TargetType = type,
                        IsPrimaryKey = isPrimaryKey,
                    }
                    : new Columns
                    {
                        Name = name,
                        Type = type,
                        IsPrimaryKey = isPrimaryKey,
                        IsCaseSpecific = isCaseSpecific,
                        Nullable = nullable
                    };
    }

    /// <summary>
    /// As with columns and arguments, isTarget picks which pair of fields the name and type land
    /// in; the other pair is left unset.
    /// </summary>
    private static Returns CreateReturn(string name, string type, bool isTarget)
    {
        return isTarget
                    ? new Returns
                    {
                        TargetName = name,
                        TargetType = type,
                    }
                    : new Returns
                    {
                        Name = name,
                        Type = type,
                    };
    }

    private static Arguments CreateArgument(string name, string type, bool isTarget)
    {
        return isTarget
                    ? new Arguments
                    {
                        TargetName = name,
                        TargetType = type,
                    }
                    : new Arguments
                    {
                        Name = name,
                        Type = type,
                    };
    }
}

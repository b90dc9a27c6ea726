/*
 * Decides, per routine, which table-valued parameters may be lowered. It tags each parameter's
 * name, and every name in the routine that spells it, as either lowerable (carrying the
 * user-defined table type name) or refused. The concrete rule covers CREATE PROCEDURE and admits
 * every such routine. The generic base collects named TVPs and then either refuses them all or
 * runs Admit. Admit builds lookups of declarations, bare variable row sources and pass-through
 * arguments, then groups references by name without regard to case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// CREATE PROCEDURE lowering rule.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlTableValuedParameterLoweringPreprocess :
    TSqlTableValuedParameterLoweringPreprocessBase<SqlCreateProcedure>
{
    /// <summary>
    /// Every procedure is admissible, so its TVPs are refused only by the per-parameter checks in
    /// Admit.
    /// </summary>
    protected override bool IsRoutineAdmissible(SqlCreateProcedure node, TSqlPreProcessContext ctx)
    {
        return true;
    }
}

/// <summary>
/// Marks TVP declarations and references as lowerable only when the routine is admissible.
/// A TVP with a reference that is neither a row source nor a pass-through argument, or
/// without a user-defined table type, leaves all related names refused.
/// </summary>
public abstract class TSqlTableValuedParameterLoweringPreprocessBase<TRoutine> :
    BaseSearchAstDelegate<TRoutine, TSqlPreProcessContext>
    where TRoutine : class, ICompound
{
    /// <summary>
    /// Chooses between Admit and RefuseAll; it is called only when the routine has at least one
    /// named TVP.
    /// </summary>
    protected abstract bool IsRoutineAdmissible(TRoutine node, TSqlPreProcessContext ctx);

    protected override void Visit(TRoutine node, TSqlPreProcessContext ctx)
    {
        // TVPs declared anywhere below the routine. Unnamed ones are dropped, so later code can
        // read Name.Value.
        var parameters = node.Descendants(includeSelf: false)
            .OfType<TSqlProcedureParameter>()
            .Where(parameter => parameter.IsTableValuedParameter() && parameter.Name.HasValue)
            .ToList();

        if (parameters.Count > 0)
        {
            if (IsRoutineAdmissible(node, ctx))
                Admit(node, parameters, ctx);
            else
                RefuseAll(node, parameters, ctx);
        }

        // Reached for routines without TVPs too, so children are visited either way.
        base.Visit(node, ctx);
    }

    private static void RefuseAll(
        TRoutine node,
        IReadOnlyList<TSqlProcedureParameter> parameters,
        TSqlPreProcessContext ctx)
    {
        var parameterNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var parameter in parameters)
        {
            var name = parameter.Name.Value;
            var fullName = name.GetName(NameFormat.Original);
            parameterNames.Add(fullName);
            TSqlDecorations.MarkAsRefusedTableValuedParameterLowering(name, ctx.ItemInstance);
        }

        foreach (var name in node.Descendants(false).OfType<ISqlName>())
        {
            if (parameterNames.Contains(name.GetName(NameFormat.Original)))
                TSqlDecorations.MarkAsRefusedTableValuedParameterLowering(name, ctx.ItemInstance);
        }
    }

    /// <summary>
    /// A parameter is lowerable only if every reference is a row source or a pass-through argument,
    /// its type is a user-defined type, and that type's name is not blank. Otherwise the parameter
    /// and all its references are refused.
    /// </summary>
    private void Admit(
        TRoutine node,
        IReadOnlyList<TSqlProcedureParameter> parameters,
        TSqlPreProcessContext ctx)
    {
        // Collected so that CollectReferencesByParameter skips the declaration names themselves.
        var declarationNames = new HashSet<TSqlAtName>();
        foreach (var parameter in parameters)
        {
            if (parameter.Name.Value is TSqlAtName atName)
                declarationNames.Add(atName);
        }

        var rowSourceNames = new HashSet<TSqlAtName>();
        // A variable factor without an argument list, e.g. FROM @Rows, counts as a row source; one
        // with arguments does not.
        foreach (var variable in node.Descendants(false).OfType<TSqlVariableFactor>())
        {
            if (!variable.ArgumentList.HasValue && variable.Variable is TSqlAtName atName)
                rowSourceNames.Add(atName);
        }

        var (parameterNames, parameterTypesByName) = CreateParameterNameLookups(parameters);
        // Argument names that Collect accepts as pass-throughs, found using the parameter-to-type
        // lookup and the symbol resolver.
        var passThroughArguments = TSqlTableValuedParameterPassThroughAdmission.Collect(
            node, parameterTypesByName, ctx.SymbolResolver);
        var (referencesByParameter, passThroughOnlyParameterNames) =
            CollectReferencesByParameter(node, declarationNames, rowSourceNames, parameterNames,
                passThroughArguments);

        foreach (var parameter in parameters)
        {
            var name = parameter.Name.Value;
            var fullName = name.GetName(NameFormat.Original);
            // Refused when some reference failed both tests, or when the declared type is not a
            // user-defined type.
            if (passThroughOnlyParameterNames.Contains(fullName) || parameter.DataType is not SqlUserDefinedType userDefinedType)
            {
                MarkRefused(parameter, referencesByParameter, ctx);
                continue;
            }

            var typeName = userDefinedType.TypeName.GetName(NameFormat.Original);
            // A blank type name leaves nothing to carry on the lowerable mark, so the parameter is
            // refused.
            if (string.IsNullOrWhiteSpace(typeName))
            {
                MarkRefused(parameter, referencesByParameter, ctx);
                continue;
            }

            // A parameter with no references gets only its declaration marked.
            TSqlDecorations.MarkAsLowerableTableValuedParameter(name, ctx.ItemInstance, typeName);
            if (referencesByParameter.TryGetValue(fullName, out var references))
            {
                foreach (var reference in references)
                    TSqlDecorations.MarkAsLowerableTableValuedParameter(reference, ctx.ItemInstance, typeName);
            }
        }
    }

    /// <summary>
    /// Both lookups ignore case, and only non-blank user-defined type names enter the type map. For
    /// example, a TVP whose type is not user-defined is in ParameterNames but not in
    /// ParameterTypesByName. A repeated spelling overwrites the earlier type.
    /// </summary>
    private static (
        HashSet<string> ParameterNames,
        Dictionary<string, string> ParameterTypesByName) CreateParameterNameLookups(
            IReadOnlyList<TSqlProcedureParameter> parameters)
    {
        var parameterNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var parameterTypesByName = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var parameter in parameters)
        {
            var fullName = parameter.Name!.Value.GetName(NameFormat.Original);
            parameterNames.Add(fullName);
            if (parameter.DataType is SqlUserDefinedType userDefinedType)
            {
                var typeName = userDefinedType.TypeName.GetName(NameFormat.Original);
                if (!string.IsNullOrWhiteSpace(typeName))
                    parameterTypesByName[fullName] = typeName;
            }
        }

        return (parameterNames, parameterTypesByName);
    }

    /// <summary>
    /// Walks every descendant once and appends each non-declaration ISqlName whose spelling matches
    /// a parameter to that parameter's list. The second result holds each parameter name with at
    /// least one reference that is neither a row-source variable nor a pass-through argument.
    /// </summary>
    private static (
        Dictionary<string, List<ISqlName>> ReferencesByParameter,
        HashSet<string> PassThroughOnlyParameterNames) CollectReferencesByParameter(
            TRoutine node,
            IReadOnlySet<TSqlAtName> declarationNames,
            IReadOnlySet<TSqlAtName> rowSourceNames,
            IReadOnlySet<string> parameterNames,
            ISet<ISqlName> passThroughArguments)
    {
        var referencesByParameter = new Dictionary<string, List<ISqlName>>(StringComparer.OrdinalIgnoreCase);
        var refusedParameterNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var descendant in node.Descendants(false))
        {
            // && binds before ||, so this skips anything that is not a name, plus the declaration
            // names.
            if (descendant is not ISqlName name || descendant is TSqlAtName atName && declarationNames.Contains(atName))
                continue;

            var parameterName = name.GetName(NameFormat.Original);
            if (!parameterNames.Contains(parameterName))
                continue;

            if (!referencesByParameter.TryGetValue(parameterName, out var references))
            {
                references = new List<ISqlName>();
                referencesByParameter[parameterName] = references;
            }

            references.Add(name);

            // Only a TSqlAtName can count as a row source; other ISqlName kinds qualify only
            // through passThroughArguments.
            var isRowSourceReference = descendant is TSqlAtName referenceName
                && rowSourceNames.Contains(referenceName);
            if (!isRowSourceReference
                && !passThroughArguments.Contains(name))
            {
                refusedParameterNames.Add(parameterName);
            }
        }

        return (referencesByParameter, refusedParameterNames);
    }

    /// <summary>
    /// Refuses the declaration name and every reference grouped under its spelling; a parameter
    /// with no references gets only the declaration mark.
    /// </summary>
    private static void MarkRefused(
        TSqlProcedureParameter parameter,
        IReadOnlyDictionary<string, List<ISqlName>> referencesByParameter,
        TSqlPreProcessContext ctx)
    {
        var name = parameter.Name.Value;
        var fullName = name.GetName(NameFormat.Original);
        TSqlDecorations.MarkAsRefusedTableValuedParameterLowering(name, ctx.ItemInstance);
        if (!referencesByParameter.TryGetValue(fullName, out var references))
            return;

        foreach (var reference in references)
            TSqlDecorations.MarkAsRefusedTableValuedParameterLowering(reference, ctx.ItemInstance);
    }
}

/*
 * Collects SETVARIABLE, SETMAXVARIABLE, SETMINVARIABLE and SETCOUNTVARIABLE calls from the port
 * expressions of a mapping and of the mapplets it instantiates. Extract walks the mapping's
 * transformations, then each distinct mapplet found, and parses every non-empty field expression.
 * Each valid call becomes an InfPcSetVariableUsage recording the variable name, the aggregation it
 * implies, and the transformation and port it came from. Names are resolved against the variable
 * declarations of the mapping or mapplet being scanned, and mapplet usages carry a prefix.
 */
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;
using Snowflake.SnowConvert.InfPc.AST;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// One detected call. VariableConstantReference is the stripped, possibly prefixed variable name,
/// and SourceFunctionName keeps the function name as written in the expression.
/// </summary>
public record InfPcSetVariableUsage(
    string VariableConstantReference,
    string AggregationType,
    string TransformationInstanceName,
    string PortName,
    string SourceFunctionName)
{
    /// <summary>
    /// True only for SETVARIABLE calls whose aggregation is not COUNT, e.g. a variable declared
    /// with aggregate max, or one with no declared aggregate, which defaults to MAX.
    /// </summary>
    public bool RequiresVariableComparison =>
        string.Equals(SourceFunctionName, "setvariable", StringComparison.OrdinalIgnoreCase)
        && AggregationType != "COUNT";
}

public static class InfPcSetVariableUsageExtractor
{
    public static IReadOnlyList<InfPcSetVariableUsage> Extract(
        IEnumerable<InfPcFolder> allFolders,
        InfPcFolder folder,
        InfPcMapping mapping,
        ILogger? logger = null)
    {
        var mappingName = mapping.Name.Value?.AsString()?.Trim() ?? string.Empty;
        var usages = new List<InfPcSetVariableUsage>();
        var parser = new InfExprParser();

        foreach (var transformation in mapping.Transformations)
        {
            var transformName = transformation.Name.Value?.AsString()?.Trim() ?? string.Empty;
            ExtractUsagesFromTransformation(parser, transformation.TransformFields, transformName, mappingName, null, mapping.MappingVariables, usages, logger);
        }

        // Mapplet names come from instances that the utilities classify as mapplets; blanks are
        // dropped and duplicates are removed ignoring case, so a mapplet used twice is scanned
        // once.
        var mappletNames = mapping.Instances
            .Where(InfPcAstUtilities.IsMapplet)
            .Select(i => i.TransformationName.Value?.Value?.AsString()?.Trim())
            .Where(name => !string.IsNullOrEmpty(name))
            .Distinct(StringComparer.OrdinalIgnoreCase);

        foreach (var mappletName in mappletNames)
        {
            // A mapplet that cannot be found is skipped. Otherwise the second returned value
            // becomes the prefix for its usages, and the mapplet's own variable declarations are
            // searched.
            var (mapplet, mappletFolderName) = InfPcAstUtilities.FindMappletByName(allFolders, folder, mappletName!);
            if (mapplet is null)
            {
                continue;
            }

            foreach (var transformation in mapplet.Transformations)
            {
                var transformName = transformation.Name.Value?.AsString()?.Trim() ?? string.Empty;
                ExtractUsagesFromTransformation(parser, transformation.TransformFields, transformName, mappingName, mappletFolderName, mapplet.MappingVariables, usages, logger);
            }
        }

        return usages;
    }

    private static void ExtractUsagesFromTransformation(
        InfExprParser parser,
        IEnumerable<InfPcTransformField> fields,
        string transformName,
        string mappingName,
        string? namespacePrefix,
        Sequence<InfPcMappingVariable> mappingVariables,
        List<InfPcSetVariableUsage> usages,
        ILogger? logger)
    {
        foreach (var field in fields)
        {
            var expression = field.Expression.HasValue ? field.Expression.Value?.Value?.AsString() : null;
            if (string.IsNullOrEmpty(expression))
            {
                continue;
            }

            var portName = field.Name.Value?.AsString()?.Trim() ?? string.Empty;
            ExtractUsagesFromExpression(parser, expression, transformName, mappingName, portName, namespacePrefix, mappingVariables, usages, logger);
        }
    }

    private static void ExtractUsagesFromExpression(
        InfExprParser parser,
        string expression,
        string transformName,
        string mappingName,
        string portName,
        string? namespacePrefix,
        Sequence<InfPcMappingVariable> mappingVariables,
        List<InfPcSetVariableUsage> usages,
        ILogger? logger)
    {
        InfExprExpression? parsed;
        // A parse failure is logged and skips only this expression, so the rest of the mapping is
        // still scanned.
        try
        {
            parsed = parser.ParseExpr(expression);
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "Failed to parse expression for SET*VARIABLE detection: {Expression}", expression);
            return;
        }

        if (parsed is null)
        {
            return;
        }

        // Calls are matched by function name, ignoring case, among the call compounds returned by
        // DescendentCompounds.
        var allCompounds = parsed.DescendentCompounds().OfType<InfExprCall>();

        var setFunctions = allCompounds.Where(c =>
            string.Equals(c.FunctionName.Text, "setmaxvariable", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(c.FunctionName.Text, "setminvariable", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(c.FunctionName.Text, "setvariable", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(c.FunctionName.Text, "setcountvariable", StringComparison.OrdinalIgnoreCase));

        foreach (var call in setFunctions)
        {
            var usage = CreateInfPcSetVariableUsage(call, transformName, mappingName, portName, namespacePrefix, mappingVariables);
            if (usage is not null)
            {
                usages.Add(usage);
            }
        }
    }

    private static InfPcSetVariableUsage? CreateInfPcSetVariableUsage(
        InfExprCall call,
        string transformName,
        string mappingName,
        string portName,
        string? namespacePrefix,
        Sequence<InfPcMappingVariable> mappingVariables)
    {
        var functionName = call.FunctionName.Text;
        var isCount = string.Equals(functionName, "setcountvariable", StringComparison.OrdinalIgnoreCase);

        // SETCOUNTVARIABLE must have exactly one argument and the other three functions exactly
        // two. Any other count, or a first argument that is not a variable reference, yields no
        // usage.
        if (call.Args.Count != (isCount ? 1 : 2))
        {
            return null;
        }

        if (call.Args[0] is not InfExprVarRefAccess varRefAccess)
        {
            return null;
        }

        var varRefText = varRefAccess.VarRef.Text;

        var declaredVariable = FindDeclaredVariable(mappingVariables, varRefText);
        // The declared variable's trimmed name is preferred over the text in the expression before
        // the prefix is stripped. An empty result yields no usage.
        var constantReference = InfPcNameUtilities.StripVariablePrefix(DeclaredName(declaredVariable) ?? varRefText);
        if (string.IsNullOrEmpty(constantReference))
        {
            return null;
        }

        string aggregationType;
        if (isCount)
        {
            aggregationType = "COUNT";
        }
        else
        {
            var isSetVariable = string.Equals(functionName, "setvariable", StringComparison.OrdinalIgnoreCase);
            var isSetMaxVariable = string.Equals(functionName, "setmaxvariable", StringComparison.OrdinalIgnoreCase);
            // SETVARIABLE takes the declared aggregate upper-cased, or MAX when none is declared;
            // SETMAXVARIABLE gives MAX, and the only remaining function, SETMINVARIABLE, gives
            // MIN. E.g. SETVARIABLE($$LastId, ID) with $$LastId declared with aggregate min gives
            // MIN.
            aggregationType = isSetVariable
                ? DeclaredAggFunction(declaredVariable) ?? "MAX"
                : isSetMaxVariable ? "MAX" : "MIN";
        }

        // E.g. prefix P and a stripped name of LastId give P_LastId; usages found directly in the
        // mapping have no prefix.
        var fullConstantReference = string.IsNullOrEmpty(namespacePrefix)
            ? constantReference
            : $"{namespacePrefix}_{constantReference}";

        return new InfPcSetVariableUsage(fullConstantReference, aggregationType, transformName, portName, functionName);
    }

    private static InfPcMappingVariable? FindDeclaredVariable(Sequence<InfPcMappingVariable> mappingVariables, string variableRefText)
    {
        foreach (var mv in mappingVariables)
        {
            // The first declaration whose trimmed name matches, ignoring case, wins; the reference
            // text itself is compared without trimming.
            if (string.Equals(mv.Name.Value?.AsString()?.Trim(), variableRefText, StringComparison.OrdinalIgnoreCase))
            {
                return mv;
            }
        }
        return null;
    }

    private static string? DeclaredName(InfPcMappingVariable? declaredVariable)
    {
        return declaredVariable?.Name.Value?.AsString()?.Trim();
    }

    private static string? DeclaredAggFunction(InfPcMappingVariable? declaredVariable)
    {
        return declaredVariable?.AggFunction.Value?.Value?.AsString()?.Trim()?.ToUpperInvariant();
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

[Export(typeof(ISsisPathExpressionEvaluator))]
public sealed class SsisPathExpressionEvaluator : ISsisPathExpressionEvaluator
{
    // SSIS serializes a boolean variable's value as "True"/"False". Compared
    // case-insensitively on read.
    public const string DtsxBooleanTrue = "True";

    // The property of a package parameter that holds its declared value.
    private const string ParameterValueProperty = "ParameterValue";

    /// <summary>
    /// Matches an expression made of exactly one $Project:: or $Package:: reference with optional
    /// surrounding whitespace, e.g. "@[$Project::Root]" captures "$Project::Root".
    /// </summary>
    private static readonly Regex SingleParameter = new(
        @"^\s*@\[(?<name>\$(?:Project|Package)::[^\]]+)\]\s*$",
        RegexOptions.CultureInvariant);

    public string? Evaluate(
        string expression,
        SsisPreConversionAssessmentContext ctx,
        List<TestbedFlatFileVariable> variables,
        List<(string Reference, string Value)>? tokenValues = null)
    {
        // A path expression: every referenced variable/parameter is resolved to its
        // declared value and recorded; an unresolved one makes the whole path null.
        if (SsisPathExpressionUtils.TryParse(expression, out var parts))
        {
            // Every referenced token is recorded in variables even when it resolves to null, but
            // only resolved ones go into tokenValues.
            return Concatenated(parts, ctx, variables, tokenValues);
        }
        // Otherwise a file name expression with variable tokens.
        if (!SsisFileNameExpression.TryCreate(
                expression,
                static _ => null,
                out var folderExpression))
        {
            // Neither form parses, so no path can be given.
            return null;
        }
        // Keys compare case-insensitively; a token seen twice keeps its latest value but is
        // recorded in variables once per occurrence.
        var values = new Dictionary<string, string?>(StringComparer.OrdinalIgnoreCase);
        foreach (var token in folderExpression.VariableTokens)
        {
            values[token] = VariableValue(token, ctx);
            // The variables' declared values are recorded with the path.
            variables.Add(new TestbedFlatFileVariable(
                SsisVariableReferenceUtils.StripVariableMarkers(token), values[token]));
        }
        // A token missing from the map resolves to null, and EvaluatePath decides what that does
        // to the path.
        return folderExpression.EvaluatePath(token => values.GetValueOrDefault(token));
    }

    public string? EvaluateText(
        string expression,
        SsisPreConversionAssessmentContext ctx)
    {
        // Only a compile-time-complete fragment answers: a token with no declared
        // value makes the whole fragment null — the same pruning a path gets.
        return SsisPathExpressionUtils.TryParse(expression, true, out var parts)
            ? Concatenated(
                parts,
                ctx,
                [],
                null)
            : null;
    }

    private string Concatenated(
        IReadOnlyList<SsisPathExpressionPart> parts,
        SsisPreConversionAssessmentContext ctx,
        List<TestbedFlatFileVariable> variables,
        List<(string Reference, string Value)>? tokenValues) =>
        SsisPathExpressionUtils.Concatenate(parts, part =>
        {
            // The raw token, markers included, is resolved here; the stripped name is only used
            // for the record.
            var value = VariableValue(part.Value, ctx);
            variables.Add(new TestbedFlatFileVariable(
                SsisVariableReferenceUtils.StripVariableMarkers(part.Value), value));
            if (value != null)
                tokenValues?.Add((part.Value, value));
            return value;
        });

    // The value a variable token declares at assessment time. A project parameter
    // resolves through the project's parameters; a package parameter from the
    // package's Parameters collection; a package variable from its stored value,
    // unless it evaluates as an expression (then no value is declared).
    public string? VariableValue(
        string token,
        SsisPreConversionAssessmentContext ctx)
    {
        if (SsisVariableReferenceUtils.IsProjectVariable(token))
        {
            var parameterExpression = token;
            // Bare parameter references are wrapped, e.g. "$Project::Root" becomes
            // "@[$Project::Root]", so the resolver always sees the bracketed form.
            if (!parameterExpression.StartsWith("@[", StringComparison.Ordinal))
            {
                parameterExpression = "@[" + parameterExpression + "]";
            }
            // Without project parameters, or when resolution fails, a project parameter has no
            // value.
            return ctx.ProjectParameters != null
                && ctx.ProjectParameters.TryResolveParameterExpression(
                    parameterExpression,
                    ctx.ParentFilePath,
                    out var value)
                    ? value
                    : null;
        }
        // Everything below reads the package, so no package means no value for package parameters
        // or variables.
        if (ctx.Package == null)
            return null;
        if (SsisVariableReferenceUtils.IsPackageParameter(token))
            return PackageParameterValue(token, ctx.Package);
        var variable = DeclaredVariable(token, ctx.Package);
        // A variable that evaluates as an expression has no assessment-time value even if a
        // literal is stored; DesignValue returns that literal.
        return variable == null || EvaluatesAsExpression(variable)
            ? null
            : StoredValue(variable);
    }

    // The value a variable token has at execute time: for a package variable that
    // evaluates as an expression, its expression evaluated as a path (null when the
    // expression is blank); for everything else, the assessment-time value.
    public string? RunTimeValue(
        string token,
        SsisPreConversionAssessmentContext ctx)
    {
        // Only a declared package variable that evaluates as an expression takes this branch;
        // parameters fall through to VariableValue.
        if (ctx.Package != null
            && !SsisVariableReferenceUtils.IsProjectVariable(token)
            && !SsisVariableReferenceUtils.IsPackageParameter(token)
            && DeclaredVariable(token, ctx.Package) is { } packageVariable
            && EvaluatesAsExpression(packageVariable))
        {
            // The expression is evaluated through Evaluate, so a nested unresolved token makes the
            // result null; the recorded variables go to a throwaway list.
            return packageVariable.Expression.Value
                ?.Value.AsString() is { } expressionText
                && !string.IsNullOrWhiteSpace(expressionText)
                    ? Evaluate(expressionText, ctx, [], null)
                    : null;
        }
        return VariableValue(token, ctx);
    }

    // The expression of a package variable that evaluates as an expression; null for
    // parameters, undeclared variables and variables holding a plain value.
    public string? RunTimeExpression(
        string token,
        SsisPreConversionAssessmentContext ctx)
    {
        if (ctx.Package == null
            || SsisVariableReferenceUtils.IsProjectVariable(token)
            || SsisVariableReferenceUtils.IsPackageParameter(token)
            || DeclaredVariable(token, ctx.Package) is not { } variable
            || !EvaluatesAsExpression(variable))
        {
            return null;
        }
        return variable.Expression.Value?.Value.AsString();
    }

    // The parameter that decides a token's value: the token itself for a parameter,
    // the single parameter a variable's expression consists of, else null.
    public string? OverriddenParameter(
        string token,
        SsisPreConversionAssessmentContext ctx)
    {
        if (SsisVariableReferenceUtils.IsProjectVariable(token)
            || SsisVariableReferenceUtils.IsPackageParameter(token))
        {
            // A parameter decides its own value.
            return token;
        }
        var expression = RunTimeExpression(token, ctx);
        if (expression != null)
        {
            // Only an expression that is a single parameter reference counts; any concatenation or
            // function yields null.
            var match = SingleParameter.Match(expression);
            if (match.Success)
                return match.Groups["name"].Value;
        }
        return null;
    }

    // The value the package's own design declares for a variable token: the stored
    // literal of a declared package variable, whether or not it evaluates as an
    // expression; for everything else, the assessment-time value.
    public string? DesignValue(
        string token,
        SsisPreConversionAssessmentContext ctx)
    {
        // Unlike VariableValue, the stored literal is returned even when the variable evaluates as
        // an expression.
        if (ctx.Package != null
            && !SsisVariableReferenceUtils.IsProjectVariable(token)
            && !SsisVariableReferenceUtils.IsPackageParameter(token)
            && DeclaredVariable(token, ctx.Package) is { } variable)
        {
            return StoredValue(variable);
        }
        return VariableValue(token, ctx);
    }

    // The declared value of a parameter from the package's Parameters collection.
    private static string? PackageParameterValue(string token, DtsxExecutable package)
    {
        // The namespace part is ignored; parameters match by name only.
        var (_, name) = SsisVariableReferenceUtils.ParseVariableReference(token);
        return package.PackageParameters.FirstOrDefault(parameter =>
                SameName(parameter.ObjectName.Value?.AsString(), name))
            ?.Property.FirstOrDefault(property =>
                SameName(property.Name.Value?.AsString(), ParameterValueProperty))
            ?.TextContents.Value?.AsString();
    }

    // The variable the package declares under the token's name, matching the
    // namespace when the token names one.
    private static DtsxVariable? DeclaredVariable(string token, DtsxExecutable package)
    {
        var (variableNamespace, name) = SsisVariableReferenceUtils.ParseVariableReference(token);
        // A token without a namespace matches the first variable of that name in any namespace.
        return package.Variables.FirstOrDefault(variable =>
            SameName(variable.ObjectName.Value?.Value.AsString(), name)
            && (variableNamespace.Length == 0
                || SameName(variable.Namespace.Value?.AsString(), variableNamespace)));
    }

    // The text of the variable's first stored value.
    private static string? StoredValue(DtsxVariable variable) =>
        variable.VariableValue.FirstOrDefault()?.TextContents.Value?.AsString();

    /// <summary>
    /// Any casing of "True" counts; a missing or other value means the stored value is used.
    /// </summary>
    private static bool EvaluatesAsExpression(DtsxVariable variable) =>
        string.Equals(
            variable.EvaluateAsExpression.Value?.Value.AsString(),
            DtsxBooleanTrue,
            StringComparison.OrdinalIgnoreCase);

    // Names compare case-insensitively, with surrounding quotes stripped from the
    // declared name.
    private static bool SameName(string? declared, string expected) =>
        string.Equals(declared?.Trim('"'), expected, StringComparison.OrdinalIgnoreCase);
}

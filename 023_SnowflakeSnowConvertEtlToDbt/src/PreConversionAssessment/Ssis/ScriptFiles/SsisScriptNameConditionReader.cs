/*
 * Turns a C# if-condition that tests a file or subfolder name into a condition tagged with its
 * subject. Read accepts an equality against a string literal on either side, or a call to Equals,
 * Contains, StartsWith or EndsWith whose first argument is a string. NamedVariable then finds the
 * variable the name comes from, and Read matches it against the caller's file and subfolder
 * variables; anything else yields null.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles;

/// <summary>
/// Reads a test such as <c>name == "x"</c> or <c>name.Contains("x")</c> on a file or subfolder name into a
/// subject-tagged condition.
/// </summary>
public static class SsisScriptNameConditionReader
{
    /// <summary>Returns the name condition the <c>if</c> tests against the file or the subfolder; otherwise null.</summary>
    public static TestbedScriptNameCondition? Read(ExpressionSyntax condition, string fileVariable, string subfolderVariable)
    {
        // Peel any parentheses: C# keeps the grouping as its own node.
        if (condition is ParenthesizedExpressionSyntax parenthesized)
        {
            // Recursion strips any depth of nesting, so ((a == "x")) reads like a == "x".
            return Read(parenthesized.Expression, fileVariable, subfolderVariable);
        }

        ExpressionSyntax name;
        string value;
        TestbedScriptNameOperator op;
        if (condition is BinaryExpressionSyntax equals && equals.IsKind(Microsoft.CodeAnalysis.CSharp.SyntaxKind.EqualsExpression))
        {
            // The literal is looked for on the right first, so "x" == name works too; if neither
            // side is a string literal, the test is not a name comparison.
            if (SsisCSharpSyntax.StringValue(equals.Right) is { } right) { name = equals.Left; value = right; op = TestbedScriptNameOperator.EqualTo; }
            else if (SsisCSharpSyntax.StringValue(equals.Left) is { } left) { name = equals.Right; value = left; op = TestbedScriptNameOperator.EqualTo; }
            else
            {
                return null;
            }
        }
        else if (condition is InvocationExpressionSyntax { Expression: MemberAccessExpressionSyntax { Name.Identifier.Text: { } method } member,
            ArgumentList.Arguments: [var argument, ..] } && SsisCSharpSyntax.StringValue(argument) is { } text && Operator(method) is { } found)
        {
            // Only the first argument is read, so a trailing argument as in name.EndsWith(".xlsx",
            // StringComparison.OrdinalIgnoreCase) is ignored; the receiver becomes the named
            // expression.
            name = member.Expression;
            value = text;
            op = found;
        }
        else
        {
            return null;
        }

        var variable = NamedVariable(name);

        // For Contains and EndsWith, a bare variable as in file.EndsWith(".csv") is accepted as
        // the name itself; EqualTo and StartsWith need the name to come through GetFileName or
        // DirectoryInfo.
        if (variable is null && (op is TestbedScriptNameOperator.Contains or TestbedScriptNameOperator.EndsWith)
            && name is IdentifierNameSyntax { Identifier.ValueText: var direct })
        {
            variable = direct;
        }

        if (variable is null)
        {
            return null;
        }

        // The file variable is checked first, so it wins if both variables share a name. Example:
        // Path.GetFileName(f) == "a.xlsx" with fileVariable f gives FileName, EqualTo, "a.xlsx"; a
        // variable matching neither gives null.
        return variable == fileVariable
            ? new TestbedScriptNameCondition(TestbedScriptNameSubject.FileName, op, value)
            : variable == subfolderVariable
                ? new TestbedScriptNameCondition(TestbedScriptNameSubject.Subfolder, op, value)
                : null;
    }

    /// <summary>
    /// The variable whose name an expression takes: <c>Path.GetFileName(variable)</c> or
    /// <c>new DirectoryInfo(variable).Name</c>.
    /// </summary>
    public static string? NamedVariable(ExpressionSyntax value)
    {
        // Only a single identifier argument is matched, so Path.GetFileName(dir + x) or a call
        // with more arguments returns null.
        return value switch
        {
            // Path.GetFileName(variable)
            InvocationExpressionSyntax { ArgumentList.Arguments: [{ Expression: IdentifierNameSyntax combined }], Expression: MemberAccessExpressionSyntax
                {
                    Name.Identifier.Text: "GetFileName", Expression: { } path,
                }
            } when SsisCSharpSyntax.RightmostName(path) == "Path"
                => combined.Identifier.ValueText,

            // new DirectoryInfo(variable).Name
            MemberAccessExpressionSyntax { Name.Identifier.Text: "Name", Expression: ObjectCreationExpressionSyntax
                {
                    ArgumentList.Arguments: [{ Expression: IdentifierNameSyntax created }],
                } create
            } when SsisCSharpSyntax.RightmostName(create.Type) == "DirectoryInfo"
                => created.Identifier.ValueText,
            _ => null,
        };
    }

    /// <summary>
    /// Any other method name, such as IndexOf, gives null, which makes Read drop the condition.
    /// </summary>
    private static TestbedScriptNameOperator? Operator(string method) => method switch
    {
        "Equals" => TestbedScriptNameOperator.EqualTo,
        "Contains" => TestbedScriptNameOperator.Contains,
        "StartsWith" => TestbedScriptNameOperator.StartsWith,
        "EndsWith" => TestbedScriptNameOperator.EndsWith,
        _ => null,
    };
}

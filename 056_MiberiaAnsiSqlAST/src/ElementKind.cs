using System;
using System.Text.RegularExpressions;

namespace Miberia.AnsiSql.AST;

/// <summary>
/// These numeric values are fixed and must not be renumbered.
/// </summary>
public enum SetUnsetKeywords
{
	Set = 479,
	Unset = 562
}

public static class ElementKindExtensions
{
    /// <summary>
    /// These kinds get fixed names because splitting on capitals would not produce the dash or
    /// slash they need.
    /// </summary>
    private const string ExpectedCreatePackageBodyFunction = "CREATE PACKAGE BODY - FUNCTION";
    private const string ExpectedCreatePackageBodyProcedure = "CREATE PACKAGE BODY - PROCEDURE";
    private const string ExpectedBeginEnd = "BEGIN/END";
    private const string ExpectedGotoLabel = "GOTO/LABEL";
    /// <summary>
    /// Matches a capital letter that follows a lowercase one. For example, CreateTable becomes
    /// "CREATE TABLE", while runs of capitals are not split.
    /// </summary>
    private const string ExpectedUppercasePattern = "(?<=[a-z])([A-Z])";
    /// <summary>
    /// Gets a human-friendly representation of the AST node type.
    /// </summary>
    /// <returns>A friendly name for the AST element kind.</returns>
    public static string GetFriendlyName(this ElementKind kind) =>
        kind switch {
            ElementKind.CreatePackageBodyFunction => ExpectedCreatePackageBodyFunction,
            ElementKind.CreatePackageBodyProcedure => ExpectedCreatePackageBodyProcedure,
            ElementKind.GotoLabel => ExpectedGotoLabel,
            ElementKind.BeginEnd => ExpectedBeginEnd,
            _ => Regex.Replace(kind.ToString(), ExpectedUppercasePattern, " $1").ToUpper()
        };
}

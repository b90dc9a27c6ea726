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
    // GetFriendlyName(ElementKind) stands in EnumExtensions.cs with the same lines (two copies made
    // every call ambiguous); that copy is kept.
}

/*
 * Defines the grammar vocabulary for the AST: enums whose members carry explicit integer values,
 * plus string constants for command keywords and a category label. The explicit values keep each
 * member's number fixed however the members are ordered, and the same number recurs for the same
 * member name in different enums.
 */
namespace Miberia.Ora.Script.Ast;

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

#nullable enable

public enum AcceptDataTypeOptionEnum
{
    /// <summary>
    /// Num (99) and Number (100) carry the same values as the members of the same names in
    /// FunctionEnum, so converting either through its integer lands on the member with that name.
    /// </summary>
    Num = 99,
    Number = 100,
    Char = 28,
    Date = 48,
    Binary_Double = 13,
    Binary_Float = 14,
}
public enum BreakActionEnum
{
    On = 104,
    Row = 135,
    Report = 132,
    Ski = 145,
    Skip = 146,
    Page = 108,
    Nodup = 91,
    Noduplicates = 92,
    Dup = 53,
    Duplicates = 54,
}
public enum ClearOptionEnum
{
    /// <summary>
    /// Short and long forms are separate members with different values, such as Bre 19 and Breaks
    /// 21, so comparing the enum values does not treat them as equal.
    /// </summary>
    Bre = 19,
    Breaks = 21,
    Buff = 22,
    Buffer = 23,
    Col = 34,
    Columns = 36,
    Comp = 38,
    Computes = 40,
    Scr = 139,
    Screen = 140,
    Sql = 152,
    Timi = 162,
    Timing = 163,
}
public enum CommitRollbackNoneEnum
{
    Commit = 37,
    Rollback = 134,
    None = 97,
}
public enum ErrorObjectEnum
{
    Hierarchy = 68,
    Function = 65,
    Procedure = 116,
    Trigger = 164,
    View = 173,
    Dimension = 52,
}
public enum ExitQuitEnum
{
    Exit = 59,
    Quit = 118,
}
public enum FunctionEnum
{
    Avg = 12,
    Cou = 44,
    Count = 45,
    Max = 85,
    Maximum = 86,
    Min = 87,
    Minimum = 88,
    Num = 99,
    Number = 100,
    Sum = 160,
    Std = 158,
    Var = 171,
    Variance = 172,
}
public static class ElementsGrammarElements
{
    public const string ACCEPT = "ACCEPT";
    public const string APPEND = "APPEND";
    /// <summary>
    /// This keyword is two words separated by one space, unlike the single-word constants around
    /// it.
    /// </summary>
    public const string ARCHIVE_LOG = "ARCHIVE LOG";
    public const string ATTRIBUTE = "ATTRIBUTE";
    public const string BREAK = "BREAK";
    public const string BTITLE = "BTITLE";
    public const string CHANGE = "CHANGE";
    public const string CLEAR = "CLEAR";
    public const string COLUMN = "COLUMN";
    public const string COMPUTE = "COMPUTE";
    public const string DEFINE = "DEFINE";
    public const string EXIT = "EXIT";
    public const string HOST = "HOST";
    public const string PROMPT = "PROMPT";
    public const string REMARK = "REMARK";
    public const string SHOW = "SHOW";
    public const string SPOOL = "SPOOL";
}
public static class ElementsCategories
{
    /// <summary>
    /// This category label is a single const string that includes an asterisk.
    /// </summary>
    public const string SQLMULTPLUS = "SQL*Plus";
}

/*
 * Maps T-SQL SET option names and their ON/OFF state to the issue a translation should report, and
 * says whether that issue takes parameters. IsOnState turns a SET argument into a state string,
 * and its boolean result is suited to be the isOn argument of TryGetIssue. TryGetIssue looks the
 * option up in one shared immutable table and returns the ON or OFF half of the entry it finds.
 * The table is built once and never changed, so the methods need no setup and can be called in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Holds one table entry: the issue for ON and the issue for OFF, each with its own flag saying
/// whether that issue is parameterized. Both flags default to false, but every entry in the table
/// sets them explicitly.
/// </summary>
public sealed record TSqlSetOptionIssue(
    IssueName IssueForOn,
    IssueName IssueForOff,
    bool IsParameterizedOn = false,
    bool IsParameterizedOff = false);

public static class TSqlSetOptionIssues
{
    /// <summary>
    /// Option names used as table keys. Lookup ignores case, so these spellings only fix how the
    /// names appear in code.
    /// </summary>
    public const string AnsiPadding = "ANSI_PADDING";
    public const string AnsiNulls = "ANSI_NULLS";
    public const string AnsiWarnings = "ANSI_WARNINGS";
    public const string Arithabort = "ARITHABORT";
    public const string ConcatNullYieldsNull = "CONCAT_NULL_YIELDS_NULL";
    public const string FmtOnly = "FMTONLY";
    public const string ImplicitTransactions = "IMPLICIT_TRANSACTIONS";
    public const string NoCount = "NOCOUNT";
    public const string NumericRoundabort = "NUMERIC_ROUNDABORT";
    public const string QuotedIdentifier = "QUOTED_IDENTIFIER";
    public const string XactAbort = "XACT_ABORT";

    /// <summary>
    /// Compared to the readable argument with ordinal, case-sensitive equality, unlike the option
    /// lookup, which ignores case.
    /// </summary>
    private const string OnState = "ON";
    private const string OffState = "OFF";

    /// <summary>
    /// Returns true only when the argument reads as exactly "ON". The state parameter always gets a
    /// value, so callers can report it even when the result is false.
    /// </summary>
    public static bool IsOnState(SqlExpr argument, out string state)
    {
        if (TSqlSimpleSetStatementUtils.TryGetReadableArgumentName(argument, out state))
        {
            // A readable "on" in lower case returns false, and state keeps the text as it was
            // read, here "on".
            return state.Equals(OnState, StringComparison.Ordinal);
        }

        // When the argument can't be read, state falls back to "OFF" and the result is false, so
        // the caller sees it the same way as an OFF setting.
        state = OffState;
        return false;
    }

    /// <summary>
    /// The option is matched without regard to case, so "nocount" finds the NOCOUNT entry. The isOn
    /// flag picks which half of the entry is returned.
    /// </summary>
    public static bool TryGetIssue(string option, bool isOn, out IssueName issue, out bool isParameterized)
    {
        if (!OptionIssues.TryGetValue(option, out var optionIssue))
        {
            // Unknown options still set both out values, to IssueName.Unknow and false, as out
            // parameters require.
            issue = IssueName.Unknow;
            isParameterized = false;
            return false;
        }

        if (isOn)
        {
            issue = optionIssue.IssueForOn;
            isParameterized = optionIssue.IsParameterizedOn;
        }
        else
        {
            issue = optionIssue.IssueForOff;
            isParameterized = optionIssue.IsParameterizedOff;
        }

        return true;
    }

    /// <summary>
    /// Keys are compared with OrdinalIgnoreCase. An added entry whose name differs only by case
    /// from an existing one, but whose value differs, makes CreateRange throw. That failure would
    /// happen during type initialization, so this class would become unusable. ROWCOUNT is keyed by
    /// a string literal instead of a named constant.
    /// </summary>
    private static readonly ImmutableDictionary<string, TSqlSetOptionIssue> OptionIssues =
        ImmutableDictionary.CreateRange(
            StringComparer.OrdinalIgnoreCase,
            new List<KeyValuePair<string, TSqlSetOptionIssue>>
            {
                KeyValuePair.Create(
                    AnsiPadding,
                    new TSqlSetOptionIssue(
                        IssueName.TransactAnsiPaddingOnToSnowAnsiPaddingOn,
                        IssueName.TransactAnsiPaddingOffToSnowAnsiPaddingOff,
                        IsParameterizedOn: false,
                        IsParameterizedOff: false)),
                KeyValuePair.Create(
                    AnsiWarnings,
                    new TSqlSetOptionIssue(
                        IssueName.TransactAnsiWarningsToSnowAnsiWarnings,
                        IssueName.TransactAnsiWarningsToSnowAnsiWarnings,
                        IsParameterizedOn: true,
                        IsParameterizedOff: true)),
                KeyValuePair.Create(
                    Arithabort,
                    new TSqlSetOptionIssue(
                        IssueName.TransactArithabortToSnowDateFormat,
                        IssueName.TransactArithabortToSnowDateFormat,
                        IsParameterizedOn: true,
                        IsParameterizedOff: true)),
                KeyValuePair.Create(
                    ConcatNullYieldsNull,
                    new TSqlSetOptionIssue(
                        IssueName.TransactArithabortToSnowDateFormat,
                        IssueName.TransactFmtOnlyToImplicitTransaction,
                        IsParameterizedOn: true,
                        IsParameterizedOff: true)),
                KeyValuePair.Create(
                    FmtOnly,
                    new TSqlSetOptionIssue(
                        IssueName.TransactFmtOnlyToImplicitTransaction,
                        IssueName.TransactArithabortToSnowDateFormat,
                        IsParameterizedOn: true,
                        IsParameterizedOff: true)),
                KeyValuePair.Create(
                    ImplicitTransactions,
                    new TSqlSetOptionIssue(
                        IssueName.TransactFmtOnlyToImplicitTransaction,
                        IssueName.TransactArithabortToSnowDateFormat,
                        IsParameterizedOn: true,
                        IsParameterizedOff: true)),
                KeyValuePair.Create(
                    NoCount,
                    new TSqlSetOptionIssue(
                        IssueName.DataConversionRemoveSetNocountStatement,
                        IssueName.DataConversionRemoveSetNocountStatement,
                        IsParameterizedOn: false,
                        IsParameterizedOff: false)),
                KeyValuePair.Create(
                    NumericRoundabort,
                    new TSqlSetOptionIssue(
                        IssueName.TransactFmtOnlyToImplicitTransaction,
                        IssueName.TransactArithabortToSnowDateFormat,
                        IsParameterizedOn: true,
                        IsParameterizedOff: true)),
                KeyValuePair.Create(
                    QuotedIdentifier,
                    new TSqlSetOptionIssue(
                        IssueName.TransactQuotedIdentifierToImplicitTransaction,
                        IssueName.TransactFmtOnlyToImplicitTransaction,
                        IsParameterizedOn: false,
                        IsParameterizedOff: true)),
                KeyValuePair.Create(
                    XactAbort,
                    new TSqlSetOptionIssue(
                        IssueName.TransactArithabortToSnowDateFormat,
                        IssueName.TransactFmtOnlyToImplicitTransaction,
                        IsParameterizedOn: true,
                        IsParameterizedOff: true)),
                KeyValuePair.Create(
                    "ROWCOUNT",
                    new TSqlSetOptionIssue(
                        IssueName.TransactRowcountOnToSnowowrapping,
                        IssueName.TransactRowcountOnToSnowowrapping,
                        IsParameterizedOn: false,
                        IsParameterizedOff: false))
            });
}

using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Classifies parsed DBCC commands without inspecting the widened source text.
/// </summary>
public static class TSqlDbccEffectClassifier
{
    /// <summary>
    /// Compared case-insensitively against the second CHECKIDENT argument.
    /// </summary>
    private const string NoReseed = "NORESEED";

    // Stateless read/verification subcommands with no scripting reads or writes.
    private static readonly FrozenSet<string> StateFreeSubcommands =
        new[] { "CHECKDB", "FREEPROCCACHE", "SHRINKFILE", "UPDATEUSAGE", "DBREINDEX" }
            .ToFrozenSet(StringComparer.OrdinalIgnoreCase);

    // Message handling-only options; anything else is not classified here.
    private static readonly FrozenSet<string> MessageOnlyWithOptions =
        new[] { "NO_INFOMSGS", "ALL_ERRORMSGS" }.ToFrozenSet(StringComparer.OrdinalIgnoreCase);

    public static TSqlDbccEffect Classify(TSqlDbccStatement node)
    {
        // A statement with no command name cannot be classified, so it is kept.
        if (node.CommandName is not { } commandName)
            return TSqlDbccEffect.NotProvenHarmless;

        // Any WITH option other than the message-only ones might change behaviour, so the options
        // are checked before the subcommand is.
        if (!HasOnlyMessageOnlyWithOptions(node))
            return TSqlDbccEffect.NotProvenHarmless;

        var subcommand = commandName.GetName(NameFormat.UseTextWithBracketsIfNonTrivial);
        var arguments = GetArguments(node);

        // CHECKIDENT is not in the state-free set, so its report-only form has to be matched
        // before the set lookup.
        if (IsReportOnlyCheckIdent(subcommand, arguments))
            return TSqlDbccEffect.NoObservableEffect;

        if (StateFreeSubcommands.Contains(subcommand) && HasNoMutatingArgument(subcommand, arguments))
            return TSqlDbccEffect.NoObservableEffect;

        return TSqlDbccEffect.NotProvenHarmless;
    }

    // CHECKIDENT is state-free only with explicit report-only NORESEED. Its
    // mutating spelling takes no options, so mixed or unknown shapes stay unproven.
    private static bool IsReportOnlyCheckIdent(string subcommand, IReadOnlyList<SqlArgumentBase> arguments)
    {
        if (!string.Equals(subcommand, TSqlDbccSyntax.CheckIdent, StringComparison.OrdinalIgnoreCase))
            return false;

        // Exactly two arguments, table and NORESEED, count as report-only; the table-only form and
        // the RESEED forms stay unproven.
        return arguments.Count == 2 && TSqlDbccSyntax.IsOptionKeyword(arguments[1], NoReseed);
    }

    // CHECKDB also runs against a named table or catalog; only the bare
    // database-consistency form with its message-only options is state-free.
    private static bool HasNoMutatingArgument(string subcommand, IReadOnlyList<SqlArgumentBase> arguments)
    {
        if (!string.Equals(subcommand, TSqlDbccSyntax.CheckDb, StringComparison.OrdinalIgnoreCase))
            return true;

        // Zero arguments, or one argument naming the database, is the bare form; a second argument
        // selects a repair or a narrower target.
        return arguments.Count is 0 or 1;
    }

    public static bool HasOnlyMessageOnlyWithOptions(TSqlDbccStatement node)
    {
        // No WITH clause means there are no options to reject.
        if (!node.WithClause.HasValue)
            return true;

        foreach (var element in node.WithClause.Value.WithElements)
        {
            if (!MessageOnlyWithOptions.Contains(element.GetName(NameFormat.UseTextWithBracketsIfNonTrivial)))
                return false;
        }

        return true;
    }

    private static IReadOnlyList<SqlArgumentBase> GetArguments(TSqlDbccStatement node)
        => node.CommandArgumentList.HasValue
            ? [.. node.CommandArgumentList.Value.Arguments]
            : [];
}

/*
 * Within one script unit, it folds ALTER SEQUENCE restarts into the CREATE SEQUENCE that precedes
 * them. Created sequences are held open by name key, and each accepted restart updates the
 * holder's start and increment and marks the ALTER as folded. Close writes the collected values
 * onto the definitions and empties the open set. A batch containing any statement other than
 * sequence create or alter, comment, GO or empty closes everything and is skipped, and a rejected
 * create or alter also closes everything. The created set lasts for the whole unit, so a name is
 * never reopened once it has been created.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

//--suppress Bay.OBa18.Basic.RuleClass: Preprocessor
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSequenceRestartFoldPreprocess : BaseSearchAstDelegate<TSqlsUnit, TSqlPreProcessContext>
{
    protected override void Visit(TSqlsUnit node, TSqlPreProcessContext ctx)
    {
        // The whole pass is gated by this context flag.
        if (!ctx.CanFoldSequenceRestart)
        {
            return;
        }

        // Holders keyed by sequence name key; cleared by every Close, while created is never
        // cleared.
        var open = new Dictionary<string, FoldedSequenceRestart>();
        var created = new HashSet<string>();

        foreach (var batch in node.Batches)
        {
            // A batch with any unaccounted statement closes first and is then skipped entirely, so
            // its CREATEs are not tracked and its ALTERs are not folded.
            if (!batch.Statements.All(IsAccountedStatement))
            {
                Close(open, ctx);
                continue;
            }

            foreach (var scriptStatement in batch.Statements)
            {
                // Comments, GO and empty statements count as accounted without changing state.
                var accounted = scriptStatement is TSqlsStat { Statement: SqlSequenceGeneratorDefinition definition }
                    ? Create(definition, open, created)
                    : scriptStatement is TSqlsStat { Statement: SqlAlterSequenceStatement alter }
                        ? Restart(alter, open, ctx)
                        : true;

                // After a rejected statement, every open holder is saved and dropped, so later
                // ALTERs for those names fail because their key is no longer open.
                if (!accounted)
                {
                    Close(open, ctx);
                }
            }
        }

        Close(open, ctx);
    }

    /// <summary>
    /// Create or alter statements flagged IsError make the whole batch unaccounted.
    /// </summary>
    private static bool IsAccountedStatement(IScriptStat scriptStatement) => scriptStatement switch
    {
        TSqlsStat { Statement: SqlSequenceGeneratorDefinition definition } => !definition.IsError,
        TSqlsStat { Statement: SqlAlterSequenceStatement alter } => !alter.IsError,
        ITSqlsComment or TSqlsGo or TSqlsEmptyStat => true,
        _ => false
    };

    private static void Close(Dictionary<string, FoldedSequenceRestart> open, TSqlPreProcessContext ctx)
    {
        foreach (var holder in open.Values)
        {
            holder.Save(ctx);
        }

        open.Clear();
    }

    private static bool Create(
        SqlSequenceGeneratorDefinition definition,
        Dictionary<string, FoldedSequenceRestart> open,
        HashSet<string> created)
    {
        // Rejected for IF NOT EXISTS, a name without a key, or a second CREATE of a key already
        // seen in the unit, because HashSet.Add then returns false.
        if (definition.IfNotExists.HasValue || !TryGetNameKey(definition.SequenceGeneratorName, out var key)
            || !created.Add(key))
        {
            return false;
        }

        open.Add(key, new FoldedSequenceRestart(definition));
        return true;
    }

    private static bool Restart(
        SqlAlterSequenceStatement alter,
        Dictionary<string, FoldedSequenceRestart> open,
        TSqlPreProcessContext ctx)
    {
        // Needs no IF EXISTS, a name key, an open holder for that key, and options that
        // TryReadRestart accepts.
        if (alter.IfExists.HasValue || !TryGetNameKey(alter.SequenceName, out var key)
            || !open.TryGetValue(key, out var holder) || !TryReadRestart(alter, out var startValue, out var incrementValue))
        {
            return false;
        }

        // A null keeps the earlier value. For example, RESTART WITH 10 followed by a bare RESTART
        // with INCREMENT BY 5 leaves start "10" and increment "5".
        holder.StartValue = startValue ?? holder.StartValue;
        holder.IncrementValue = incrementValue ?? holder.IncrementValue;

        // Marked only after the holder has taken the values.
        TSqlDecorations.SetFoldedSequenceRestart(alter, ctx.ItemInstance);
        return true;
    }

    /// <summary>
    /// Only a single restart, optionally with at most one change of increment, is taken; cache options are ignored
    /// and any other option rejects the statement.
    /// </summary>
    private static bool TryReadRestart(SqlAlterSequenceStatement alter, out string startValue, out string incrementValue)
    {
        // Null means the option was not given, which lets Restart keep earlier values.
        startValue = null;
        incrementValue = null;
        var restarts = 0;
        var increments = 0;

        foreach (var option in alter.Options)
        {
            switch (option)
            {
                // A bare RESTART counts but leaves startValue null.
                case SqlAlterSequenceGeneratorRestartOption { RestartValue.HasValue: false }:
                    restarts++;
                    break;

                // A restart value that is not a plain integer literal falls through to default and
                // rejects the statement.
                case SqlAlterSequenceGeneratorRestartOption { RestartValue.Value: SqlSignedNumericLiteral value }
                    when TryReadInteger(value, out var read):
                    startValue = read;
                    restarts++;
                    break;

                // An increment that fails TryReadInteger likewise falls through to default and
                // rejects.
                case SqlSequenceGeneratorIncrementByOption increment
                    when TryReadInteger(increment.GeneratorIncrement.IncrementValue, out var read):
                    incrementValue = read;
                    increments++;
                    break;

                case SqlCache or SqlNoCache or TSqlDefaultCache:
                    break;

                default:
                    return false;
            }
        }

        // RESTART WITH 5 INCREMENT BY 2 passes; two RESTART options, or an INCREMENT with no
        // RESTART, fails.
        return restarts == 1 && increments <= 1;
    }

    /// <summary>
    /// Only a bare integer qualifies: an exponent or a decimal point is rejected.
    /// </summary>
    private static bool TryReadInteger(SqlSignedNumericLiteral literal, out string value)
    {
        value = string.Empty;
        var literalText = literal.Literal.Text;
        // Rejects an exponent, empty text, or any non-ASCII digit, so "1.5" fails; the sign is
        // held apart from the text.
        if (literal is TSqlSignedNumericELiteral { E: not null }
            || literalText.Length == 0 || !System.Linq.Enumerable.All(literalText, char.IsAsciiDigit))
        {
            return false;
        }

        value = literalText;
        // A minus sign is prefixed, so "3" becomes "-3"; a plus sign is dropped.
        if (literal.Sign is { HasValue: true, Value: SqlMinusOperator })
        {
            value = "-" + literalText;
        }

        return true;
    }

    /// <summary>
    /// If no key can be made, both Create and Restart reject the statement.
    /// </summary>
    private static bool TryGetNameKey(SqlName name, out string key) =>
        TSqlObjectNameStaticName.TryGetKey(name.GetName(), string.Empty, out key, out _);

    /// <summary>
    /// Mutable holder for one open sequence; it captures the definition that Save decorates.
    /// </summary>
    private sealed class FoldedSequenceRestart(SqlSequenceGeneratorDefinition definition)
    {
        public string StartValue { get; set; }

        public string IncrementValue { get; set; }

        /// <summary>
        /// Writes only the values that were set, leaving the definition untouched for a null start
        /// or increment.
        /// </summary>
        public void Save(TSqlPreProcessContext ctx)
        {
            if (StartValue != null)
            {
                TSqlDecorations.SetFoldedSequenceStartValue(definition, ctx.ItemInstance, StartValue);
            }

            if (IncrementValue != null)
            {
                TSqlDecorations.SetFoldedSequenceIncrementValue(definition, ctx.ItemInstance, IncrementValue);
            }
        }
    }
}

/*
 * Accumulates I/O entries while a walker drives it: EnterIf and ExitIf bracket IF blocks,
 * MarkLabel flags labels, Record runs at each I/O node, and Snapshot copies the results onto a
 * script. Nothing in the class resets its fields, so a snapshot holds every entry recorded on this
 * instance.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;
using Snowflake.SnowConvert.CodeUnitRegistry;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.T12ToSnow.PreConversionAssessment;

/// <summary>
/// Collects file I/O operations from a shell-script parse tree via the <see cref="IScriptIoVisitor"/>
/// callbacks, tagging each with whether it is conditionally reached (inside an <c>IF</c> block or
/// after a label), then snapshots them onto the script item.
/// </summary>
public sealed class ScriptIoHandler : IScriptIoVisitor
{
    private readonly List<ScriptIoEntry> entries = new();
    /// <summary>
    /// Counts the IF blocks currently open; any value above zero marks new entries as May.
    /// </summary>
    private int ifDepth;
    /// <summary>
    /// Once set, this is never cleared, so every I/O recorded after a label is marked May.
    /// </summary>
    private bool sawLabel;
    private int ordinal;

    public void EnterIf() => ifDepth++;

    public void ExitIf()
    {
        // The guard keeps an unmatched ExitIf from driving the depth below zero.
        if (ifDepth > 0)
        {
            ifDepth--;
        }
    }

    public void MarkLabel() => sawLabel = true;

    public void Record(ITdsScriptIo node)
    {
        // The ordinal advances before the path check, so skipped nodes still use a number; if the
        // second node has no file, the entries get ordinals 0 and 2.
        int position = ordinal++;
        ScriptIoPath? path = ResolvePath(node);

        if (path is null)
        {
            return;
        }

        // Top-level I/O before any label is Always; I/O nested in one IF, or recorded after a
        // label, is May.
        ScriptIoReachability reachability = ifDepth > 0 || sawLabel
            ? ScriptIoReachability.May
            : ScriptIoReachability.Always;

        entries.Add(new ScriptIoEntry
        {
            Direction = node.IsWrite ? ScriptIoDirection.Write : ScriptIoDirection.Read,
            Format = MapFormat(node.Format),
            FormatNative = node.FormatNative,
            Ordinal = position,
            Reachability = reachability,
            Path = path,
            FormatOptions = BuildFormatOptions(node)
        });
    }

    public void Snapshot(ScriptItem? script)
    {
        // With no entries, script.Io is left as it was rather than set to an empty list.
        if (script is null || entries.Count == 0)
        {
            return;
        }

        // A copy is stored so that later Record calls do not change what the script already holds.
        script.Io = entries.ToList();
    }

    private static ScriptIoFormat MapFormat(ScriptIoFormatKind kind)
        => System.Enum.Parse<ScriptIoFormat>(kind.ToString());

    private static ScriptIoPath? ResolvePath(ITdsScriptIo node)
    {
        TdsFileOrDdName? file = node.GetIoFile();

        if (file is null)
        {
            return null;
        }

        (ScriptIoPathClass pathClass, string source) = file.ResolveIoPath();

        // A Binding path becomes a DdName entry that also carries the bare variable name, and a
        // Literal path becomes a File entry with no Name. Any other class returns null, and Record
        // then drops the node.
        return pathClass switch
        {
            ScriptIoPathClass.Binding => new ScriptIoPath
            {
                Kind = ScriptIoPathKind.DdName,
                Name = BashVariable.StripWrapper(source),
                Source = source,
                Target = TdsToSnowBashVariableReplacingUtils.ConvertBashToCliSyntax(source)
            },
            ScriptIoPathClass.Literal => new ScriptIoPath
            {
                Kind = ScriptIoPathKind.File,
                Source = source,
                Target = TdsToSnowBashVariableReplacingUtils.ConvertBashToCliSyntax(source)
            },
            _ => null
        };
    }

    private static ScriptIoFormatOptions? BuildFormatOptions(ITdsScriptIo node)
    {
        string? separator = node.GetSeparator();

        // With no separator, FormatOptions stays null.
        if (separator is not null)
        {
            // Strip the quotes around the separator literal.
            return new ScriptIoFormatOptions { Separator = LiteralEmitterUtils.RemoveQuotes(separator) };
        }

        return null;
    }
}

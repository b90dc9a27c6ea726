using System;
using System.Collections.Generic;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast;

/// <summary>
/// Implements the script I/O members for <c>import report &lt;fileexp&gt;</c>.
/// The node reads a text file; <see cref="ExtractBindings"/> reports the
/// <c>$NAME</c> parts of the file name.
/// </summary>
public partial class TdsImportReport :
    ITdsScriptIo,
    ITdsScriptIoVisitable
{
    /// <inheritdoc />
    public override TdsFileOrDdName GetFile() => File;

    /// <summary>
    /// <c>true</c> when this node writes to a file; <c>false</c> for REPORT.
    /// </summary>
    public bool IsWrite => false;

    /// <summary>Text format: <c>ScriptIoFormatKind.Text</c>.</summary>
    public ScriptIoFormatKind Format => ScriptIoFormatKind.Text;

    /// <summary>The format keyword as written in the script: <c>"report"</c>.</summary>
    public string FormatNative => "report";

    /// <inheritdoc />
    public TdsFileOrDdName GetIoFile() => GetFile();

    /// <summary>Dispatch to <see cref="IScriptIoVisitor.Record"/>.</summary>
    public void Accept(IScriptIoVisitor visitor) => visitor.Record(this);

    /// <summary>No-op.</summary>
    public void Leave(IScriptIoVisitor visitor) { }

    /// <inheritdoc />
    public IEnumerable<ShellVariableSite> ExtractBindings()
    {
        // Only parts whose text begins with '$' are reported; parts with null text are skipped,
        // and the enumeration is lazy, so File is read when it is iterated.
        foreach (var part in File.Filename.Parts)
            if (part.Text is not null && part.Text.StartsWith('$'))
                yield return new ShellVariableSite(part.Text, ShellVariableSitePosition.RedirectEmbedded);
    }
}

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
///   Shared helpers for the DataStage profile's <c>PrettyPrint(TextWriter)</c>
///   implementations. Each profile AST node implements
///   <see cref="Artinsoft.Common.AST.IPrintableAstNode"/>; the framework's
///   single-string <c>PrettyPrint()</c> overload allocates a <c>StringWriter</c>
///   internally and forwards. When a profile node needs the
///   to-string-without-writer affordance — for example, a profile-internal
///   helper that decorates a writer-form helper — <see cref="CaptureOutput"/>
///   performs the round trip through the writer-form method and returns the
///   resulting text.
/// </summary>
internal static class DsxPrettyPrintUtils
{
    /// <summary>
    ///   Runs <paramref name="printAction"/> against a fresh
    ///   <see cref="System.IO.StringWriter"/> and returns the flushed buffer
    ///   contents.
    /// </summary>
    public static string CaptureOutput(System.Action<System.IO.TextWriter> printAction)
    {
        using System.IO.StringWriter writer = new();
        // The writer gets its text only through printAction, so anything the action writes to
        // another writer is missing from the result.
        printAction(writer);
        // A StringWriter holds no separate buffer, so this flush only keeps the sequence right if
        // the writer type ever changes.
        writer.Flush();
        return writer.ToString();
    }
}

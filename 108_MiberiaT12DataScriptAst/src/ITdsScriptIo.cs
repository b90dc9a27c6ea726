using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// The I/O node contract surface.
    /// </summary>
    public interface ITdsScriptIo : ITdsScriptIoVisitable
    {
        /// <summary>
        /// True when the node writes its target, false when it reads it.
        /// </summary>
        bool IsWrite { get; }

        /// <summary>Format kind of the content.</summary>
        ScriptIoFormatKind Format { get; }

        /// <summary>The format keyword as spelled in the source.</summary>
        string FormatNative { get; }

        /// <summary>The I/O target, a file or a DDNAME.</summary>
        TdsFileOrDdName GetIoFile();

        /// <summary>The separator used for delimited content.</summary>
        string GetSeparator();
    }
}

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>The format kind of the content an I/O node reads or writes.</summary>
    public enum ScriptIoFormatKind
    {
        /// <summary>
        /// Text is the zero value, so a default or uninitialized ScriptIoFormatKind reads as Text.
        /// </summary>
        Text,
        Binary,
        Delimited,
        Structured,
    }

    /// <summary>How the path of an I/O target is given.</summary>
    public enum ScriptIoPathClass
    {
        /// <summary>
        /// Binding is the zero value, so a default ScriptIoPathClass reads as Binding rather than
        /// Unresolvable.
        /// </summary>
        Binding,
        Literal,
        Unresolvable,
    }
}

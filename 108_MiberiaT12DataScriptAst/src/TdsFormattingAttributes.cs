using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Contract interface for the heading argument node types.
    /// </summary>
    public interface ITdsHeadingArgument : ITdsCompound, ICompound, IVisitable<IAst>
    {
        /// <summary>
        /// Source wording for this heading argument.
        /// </summary>
        string GetArgument();
    }

    /// <summary>
    /// Contract interface for the format specification node types.
    /// </summary>
    public interface ITdsFormatSpecification : ITdsCompound, ICompound, IVisitable<IAst>
    {
        /// <summary>
        /// The format keyword (for example <see cref="Keyword.Text"/> /
        /// <see cref="Keyword.Binary"/> / <see cref="Keyword.Vartext"/> / <see cref="Keyword.Formatted"/>).
        /// </summary>
        Keyword FormatSpecKeyword { get; }
    }
}

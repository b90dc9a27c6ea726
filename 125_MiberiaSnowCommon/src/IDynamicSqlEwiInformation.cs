using Zenletia.JavaScript.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Gathers EWIs raised inside dynamic SQL so they can be written into the generated template
    /// literal.
    /// </summary>
    public interface IDynamicSqlEwiInformation
    {
        /// <summary>
        /// Args supplies the values for the issue message.
        /// </summary>
        void Add(IssueName issue, string[] args);

        /// <summary>
        /// Writes the gathered EWIs into an existing builder and does not create a new literal.
        /// </summary>
        void TranscribeEwis(JSTemplateLiteral.Builder builder);

        /// <summary>
        /// Creates a new template literal based on the provided template literal 
        /// </summary>
        /// <param name="templateLiteral">The source template containing the sections to build on top on.</param>
        JSTemplateLiteral TranscribeEwis(JSTemplateLiteral templateLiteral);
    }
}

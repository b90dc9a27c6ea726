/*
 * Holds the two sequence builders for a macro: one for program elements and one for client-code
 * statements.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    public struct CreateMacroStruct
    {
        public SequenceBuilder<IJSProgramElement> MainBuilderSlot { get; set; }

        public SequenceBuilder<JSStat> ClientsCodeBuilder { get; set; }
    }
}

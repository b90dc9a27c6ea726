/*
 * An MEF-exported IOraOpenForStatementUtils used when converting OPEN ... FOR statements. It reads
 * the cursor variable's name, and when the statement is decorated as needing its new cursor
 * declaration renamed, it attaches a CursorWithSimilarNameDetected EWI before the generated cursor
 * assignment. Its only state is the EWI processor supplied through the importing constructor.
 */
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    [Export(typeof(IOraOpenForStatementUtils))]
    public class OraOpenForStatementUtils : IOraOpenForStatementUtils
    {
        private readonly IEwiProcessor ewiProcessor;

        [ImportingConstructor]
        public OraOpenForStatementUtils(
            IEwiProcessor ewiProcessor
        )
        {
            this.ewiProcessor = ewiProcessor;
        }

        /// <summary>
        /// Returns an empty string when the cursor variable's primary form is not an ISqlName.
        /// </summary>
        public string GetCursorVariableName(OraPlOpenForStatement openForStatement) =>
            openForStatement.CursorVariable.Value is not ISqlName sqlCursorName
                ? string.Empty
                : sqlCursorName.GetName(NameFormat.PlainText);

        public SfStat AddAlreadyUsedCursorNameErrorMessage(
            OraPlOpenForStatement openForStatement,
            SfStat cursorAssignment,
            OraToSnowContext context)
        {
            if (OraDecorations.ShouldNewCursorDeclarationBeRenamed(openForStatement, context.ItemInstance))
            {
                // Reads the primary form when it is a plain name, else Value2, the alternate form.
                string cursorVariableName = openForStatement.CursorVariable.Value is ISqlName
                    ? GetCursorVariableName(openForStatement)
                    : openForStatement.CursorVariable.Value2.GetName(NameFormat.PlainText);

                // The EWI is attached to the converted assignment, not to the source statement,
                // and carries the cursor name as its argument. The same assignment instance is
                // returned whether or not it is decorated.
                ewiProcessor.AddEwiDecoration(
                    cursorAssignment,
                    context,
                    IssueName.CursorWithSimilarNameDetected,
                    CommentPos.Before,
                    cursorVariableName);
            }

            return cursorAssignment;
        }
    }
}

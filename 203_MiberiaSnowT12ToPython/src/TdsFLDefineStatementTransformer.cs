/*
 * Turns a FastLoad DEFINE statement into two Python assignments, ssc_define_columns and
 * ssc_define_file, which the generated import_file_to_table call for a BEGIN LOADING insert reads
 * by name. The original statement is commented out with an issue marker, and the assignments
 * follow it.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Python.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.Snow.T12ToSnow;
using Zenletia.Common.AST;
using Miberia.Snow.Issues;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToPython
{
    /// <summary>
    /// This transformer transforms a FastLoad DEFINE statement into assignment statements for the defined columns and file
    /// </summary>
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsFLDefineStatementTransformer
        : TdBaseTransformAstDelegate<TdsFLDefineStatement, T12ToPythonContext>
    {
        protected override void Transform(TdsFLDefineStatement node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            // Stays empty when the DEFINE has no file clause, so the emitted line is an empty
            // string with a trailing note asking for a manual file name.
            var fileName = string.Empty; //default value
            if (node.DefineAssign is { HasValue: true } defineAssign)
            {
                // A DDNAME file uses its full original path; any other assignment is cast to the
                // INMOD form and its name text is used.
                var fileValue = defineAssign.Value is TdsFLFileDDnameAssign ddname
                    ? ddname.FiledID.FullOriginalPath
                    : ((TdsFLINMODAssign)defineAssign.Value).Name.Text;

                //Only the file name is enough (the defined handler is not needed for this)
                fileName = fileValue;
            }

            // The field list is pretty-printed as one literal string; it is empty when the DEFINE
            // lists no fields.
            var fieldNames = node.FieldNameSequence is {HasValue: true} fieldNameSeqOpt 
                ? NodePrinter.PrettyPrint(fieldNameSeqOpt.Value)
                : string.Empty;

            var assign1 = Py.Assignment2(
                Py.SingleAccess("ssc_define_columns"),
                    Py.SimpleLiteralExpr(fieldNames));

            var assign2 = Py.Assignment2(
                   Py.SingleAccess("ssc_define_file"),
                        Py.SimpleLiteralExpr(fileName.ToLString())).AddCommentInPosition(CommentPos.Trail,
                                                                                "Set file name manually if empty",
                                                                                SqlEmit.Instance,
                                                                                ctx.ItemInstance);
            // Adding the commented-out original before the assignments puts it above the generated
            // code in the output.
            Utilities.CommentOutWithEWI(node, target, ctx, IssueName.NotSupportedStatement,
                "TRANSLATED BELOW AS ASSIGNMENT STATEMENTS");
            target.Add(assign1);
            target.Add(assign2);
        }
    }
}

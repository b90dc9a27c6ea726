using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython
{
    /// <summary>
    /// This transformer pivots a SetRecordStatement into a PythonStatement that assigns an expression to a variable.
    /// It supports the following clauses: FORMATTED, UNFORMATTED and VARTEXT
    /// </summary>
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsFLSetRecordTransformer
        : TdBaseTransformAstDelegate<TdsFLSetRecord, T12ToPythonContext>
    {
        /// <summary>
        /// Must match the variable name the insert handler passes to import_file_to_table.
        /// </summary>
        private const string FieldDelimiterVariable = "ssc_set_record";
        
        private readonly HashSet<string> supportedKeywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "VARTEXT",
            "FORMATTED",
            "UNFORMATTED"
        };

        /// <summary>
        /// Keyword matching ignores case, so "vartext" and "VARTEXT" are handled alike.
        /// </summary>
        protected override void Transform(TdsFLSetRecord node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            string keyword = node.Keyword.Text;

            if (supportedKeywords.Contains(keyword))
            {
                /**
                 * Usually this would be converted through a statement transformer than is aware of the parent node
                 * and can check for the existence of a variable.
                 * However, having statement transformers that work for bulk does not seem a good ideal.
                 * Specially when the scope of this transformer is only when it has a parent BeginLoadingStatement.
                 */
                Utilities.CommentOutWithEWI(node, target, ctx, IssueName.NotSupportedStatement,
                    "TRANSLATED BELOW AS AN ASSIGNMENT STATEMENT");

                // Tells the next insert to pass ssc_set_record instead of the default ","
                // delimiter.
                ctx.HasSetRecord = true;

                var pyEmitInstance = PyEmit.Instance;
                // The upper-cased switch matches the case-insensitive set; any keyword it accepts
                // reaches one of the three named arms.
                var fieldDelimiter = keyword.ToUpperInvariant() switch
                {
                    "VARTEXT" => ProcessVartextDelimiter(node),
                    "FORMATTED" => ",",
                    //A FORMATTED set is only done at one time, so it's ok to set the 
                    //delimiter to 'unformatted' and check the content afterwards.
                    "UNFORMATTED" => "UNFORMATTED",

                    //It should never get to here.
                    _ => string.Empty,
                };

                var assign = pyEmitInstance.Assignment2(
                    pyEmitInstance.SingleAccess(FieldDelimiterVariable),
                    pyEmitInstance.SimpleLiteralExpr(fieldDelimiter));

                TargetUtils.Add(target, assign);
            }
            else
            { 
                // Unsupported keywords are commented out with no assignment, so the flag stays
                // unset and the default delimiter applies.
                string keywordMessage = "'" + keyword.ToUpper() + "' KEYWORD SPECIFICATION FOR SET RECORD";
                Utilities.CommentOutWithEWI(node, target, ctx, IssueName.NotSupportedFunction, keywordMessage);
            }
        }

        private string ProcessVartextDelimiter(TdsFLSetRecord node)
        {
            // Without a delimiter literal, VARTEXT yields an empty delimiter string.
            if (node.DelimiterOrL is { HasValue: true } opt && opt.Value.DelimiterOrL is { HasValue2: true } optExpr)
            {
                var literal = optExpr.Value2.Literal;
                // Strips double quotes, so "|" becomes |.
                return literal.Text.Replace("\"", string.Empty);
            }
            return string.Empty;
        }
    }
}

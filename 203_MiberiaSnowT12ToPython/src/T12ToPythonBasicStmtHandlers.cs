/*
 * Turns individual script-command nodes into Python statements, one exported transformer per node
 * type, each writing into the target builder slot it is given. Most of them build literal
 * arguments from the node, create a call (usually on the helper module named by the context)
 * through Utilities.CreateFunctionCall, and copy the node's comments onto the result. Some also
 * attach EWI issue text, and the repeat handler instead builds a Python for loop and sends its
 * inner request into the loop body. The run handlers hand the call and loop construction to an
 * injected RunStatUtils.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Python.AST;
using Miberia.Snow.T12ToSnow;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using SnowFlake.Common.Script.Ast;
using Miberia.Snow.Assessment;
using LiteralValue = Miberia.Python.AST.LiteralValue;



namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsNullTransfomer : TdBaseTransformAstDelegate<TdsNull, T12ToPythonContext>
    {
        /// <summary>
        /// Emits the lowercased keyword as the function name, so "NULL" becomes "null", with one
        /// literal argument and a NullFunctionEWI marker. When the node's argument yields no
        /// literal, the double-quoted single space passed as the default is used.
        /// </summary>
        protected override void Transform(TdsNull node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            //Get the literal of the parameter.
            LiteralValue literalValue = Utilities.GetLiteralValue(node.Argument, LiteralValue.String(" ", "\""));

            PyExpr[] arguments =
            {
                Py.SimpleLiteralExpr(literalValue),
            };

            var functionName = node.Null.Text.ToLower();
            Utilities.CreateFunctionCallWithEWI(node, target, ctx, IssueName.NullFunctionEWI, functionName, arguments: arguments);
        }
    }

    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsOsStatementTransformer : TdBaseTransformAstDelegate<TdsOs, T12ToPythonContext>
    {
        protected override void Transform(TdsOs node, IBuilderSlot target, T12ToPythonContext context)
        {
            string nodeValue = node.Os.Text;
            string moduleName = context.SnowConvertHelperModuleName;
            string functionName = "os";
            // Drops the first three characters, meaning the keyword and one following character,
            // so "os ls -l;" becomes "ls -l;". Text that does not start with "os" in any casing
            // gives an empty argument.
            string argument =
                nodeValue.StartsWith("os", System.StringComparison.OrdinalIgnoreCase)
                ? nodeValue.Substring(3)
                : string.Empty;
            // Removes one trailing semicolon, turning "ls -l;" into "ls -l" before it is wrapped
            // as a Python string literal.
            argument = argument.EndsWith(";") ? argument.Remove(argument.Length - 1) : argument;
            PyLiteral pyLiteralArgument = Py.Literal(argument.ToLString(""));
            var osFunctionCall =
                    Utilities.CreateFunctionCall(
                        moduleName,
                        functionName,
                        [
                            Py.SimpleLiteralExpr(pyLiteralArgument)
                        ]);

            // Carries the source node's comments over to the generated call so they survive the
            // translation.
            target.Add(osFunctionCall.AddOriginalComments(node.CopyNodeComments()));
        }
    }

    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsRecordModeTransfomer : TdBaseTransformAstDelegate<TdsRecordMode, T12ToPythonContext>
    {
        protected override void Transform(TdsRecordMode node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            //Extract the literal value for the function parameter.
            LiteralValue literalValue = Utilities.GetOnOrOffBoolValue(node.OnOrOff, LiteralValue.True);

            //Arguments for the new function:
            PyExpr[] arguments =
            {
                Py.SimpleLiteralExpr(
                    Py.Literal(literalValue))
            };

            //New function with EWI
            Utilities.CreateFunctionCallWithEWI(node, target, ctx, IssueName.RecordModeCommandEWI, "record_mode", arguments: arguments);
        }
    }

    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsRemarkTransformer : TdBaseTransformAstDelegate<TdsRemark, T12ToPythonContext>
    {
        protected override void Transform(TdsRemark node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            Dictionary<CommentPos, List<IComment>> comments = node.CopyNodeComments();
            // Strips the first and last characters of the parameter text, then turns each "//"
            // into a newline, so "'a//b'" becomes "a", newline, "b". The result is emitted as a
            // raw string because of the "r" prefix.
            string removeQuotes = RemoveQuotes(node.RemarkParameters.Text);
            removeQuotes = removeQuotes.Replace(@"//", "\n");
            PySimpleLiteralExpr remarkArg = Py.SimpleLiteralExpr(Py.LiteralString(removeQuotes.ToLString(prefix: "r")));
            target.Add(Utilities.CreateFunctionCall(ctx.SnowConvertHelperModuleName, "remark", remarkArg).AddOriginalComments(comments));

        }

        /// <summary>
        /// Expects the text to hold at least two characters, the surrounding quotes.
        /// </summary>
        private string RemoveQuotes(string text) => text.Substring(1, text.Length -2);
    }
   
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsRemoveTopLevelStatementTransformer :
       TdBaseTransformAstDelegate<ISqlTopLevelStatement, T12ToPythonContext>
    {
        /// <summary>
        /// Decides which top-level statements this transformer swallows.
        /// </summary>
        private readonly PythonCompoundManager CompoundManager;

        [ImportingConstructor]
        public TdsRemoveTopLevelStatementTransformer(
            PythonCompoundManager compoundManager)
        {
            CompoundManager = compoundManager;
        }

        // TdUsingRequestModifier statements are never removed.
        protected override bool IsApplicable(
            ISqlTopLevelStatement delegator,
            T12ToPythonContext context)
        {
            bool isUsingRequest = delegator is TdUsingRequestModifier;
            // Applies only when the compound manager marks the statement for removal and it is not
            // a using-request modifier.
            return CompoundManager.HasToBeRemoved(delegator, context) && !isUsingRequest;
        }

        /// <summary>
        /// Left empty on purpose: because nothing is added to the target, every statement that
        /// passes IsApplicable is dropped from the output.
        /// </summary>
        protected override void Transform(ISqlTopLevelStatement node, IBuilderSlot target, T12ToPythonContext ctx)
        {
        }
    }

    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsRepeatPreviousTransformer : TdBaseTransformAstDelegate<TdsRepeatPrevious, T12ToPythonContext>
    {
        protected override void Transform(TdsRepeatPrevious node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            Dictionary<CommentPos, List<IComment>> comments = node.CopyNodeComments();
            string moduleName = ctx.SnowConvertHelperModuleName;
            string methodName = "repeat_previous_sql_statement";

            var arguments = new List<PySimpleArgument>();

            // The repeat count is optional. When present it becomes the keyword argument n, so a
            // count of 3 yields n=3. Otherwise the helper is called with no arguments. int.Parse
            // needs the count text to be a plain integer.
            if (node.Times.HasValue)
            {
                arguments.Add(Py.SimpleArgument(Py.SingleAccess("n"),
                    Py.AssignExpr(Py.SimpleLiteralExpr(int.Parse(node.Times.Value.Text)))));
            }

            (target as ISequenceBuilder<PyStat>).Add(
                Utilities.CreateFunctionCall(moduleName, methodName, Py.ArgumentList(arguments.ToArray()).AddOriginalComments(comments)));
        }
    }
   
   [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsRepeatTransformer : TdBaseTransformAstDelegate<TdsRepeat, T12ToPythonContext>
    {
        private readonly RunStatUtils RunStatUtils;

        [ImportingConstructor]
        public TdsRepeatTransformer(
            
            [Import(AllowDefault = true)]
            RunStatUtils runStatUtils) : base()
        {
            RunStatUtils = runStatUtils;
        }

        /// <summary>
        /// Emits two assignments followed by a for loop over range(0, ssc_max_iterations), with the
        /// node's inner request placed as the loop body.
        /// </summary>
        protected override void Transform(TdsRepeat node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            //set the repeat parameter value
            string numberTimes = GetMaxIterationValue(node);
            // ssc_repeat_value keeps the raw loop argument, including the quoted '*' form produced
            // by GetMaxIterationValue.
            var repeatValue = Py.Assignment2(Py.SingleAccess("ssc_repeat_value"), Py.SingleAccess(numberTimes));
            target.Add(repeatValue);

            // The quoted '*' cannot serve as a range bound, so the iteration limit falls back to 1
            // in that case, while other values pass through unchanged.
            numberTimes = numberTimes == "'*'" ? "1": numberTimes;
            //set the default max iterations value
            var maxIterations = Py.Assignment2(Py.SingleAccess("ssc_max_iterations"), Py.SingleAccess(numberTimes));
            target.Add(maxIterations);

            var rangeExpression =
                Utilities.CreateFunctionCallExpr(
                    null,
                    "range",
                    new PyExpr[] { Py.SingleAccess("0"),
                    Py.SingleAccess("ssc_max_iterations") });

            var loopExpressions = Py.ExprSequence(rangeExpression);
            var iteratorVariable = Py.Name("ssc_repeat_position");
            var variable = Py.SingleAccess(iteratorVariable);

            // Takes the for-loop builder from a sequence builder when the target is one, and
            // otherwise from a single-statement slot.
            PyFor2.Builder forBuilder = target is ISequenceBuilder<PyStat> sequenceBuilder
                ? sequenceBuilder.AddWithFactory<PyFor2, PyFor2.Builder>(PyFor2.Factory)
                : (target as IBuilderSlot<PyStat>)?.GetBuilder<PyFor2, PyFor2.Builder>(PyFor2.Factory);
            forBuilder.ASequence = loopExpressions;
            forBuilder.Variable = variable;
            // Routes the inner request into the loop body's statement builder, so its translation
            // is emitted inside the for loop and not beside it.
            node.StatementRequest.SetTarget(forBuilder.GetBodyBuilder().StatsBuilder, ctx);
        }

        private string GetMaxIterationValue(TdsRepeat node)
        {
            
            if (node.LoopArg.HasValue1)
            {
                return node.LoopArg.Value1.Text;
            }
            else if (node.LoopArg.HasValue2)
            {
                return "'" + node.LoopArg.Value2.Text + "'"; 
            }
            else if (node.LoopArg.HasValue3)
            {
                return node.LoopArg.Value3.Integer.Text; 
            }
            else
                return "1";
        }
    }

    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsRunStatementTransformer : TdBaseTransformAstDelegate<TdsRun, T12ToPythonContext>
    {
        /// <summary>
        /// Because of AllowDefault, this is null when no RunStatUtils export is available.
        /// </summary>
        private readonly RunStatUtils RunStatUtils;

        [ImportingConstructor]
        public TdsRunStatementTransformer(
            [Import(AllowDefault = true)]
            RunStatUtils runStatUtils) : base()
        {
            RunStatUtils = runStatUtils;
        }

        protected override void Transform(TdsRun node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            string filename = node.Filename.Value.FullOriginalPath;
            // When the SKIP clause is present, its count text is passed as a third argument to the
            // call builder.
            PyStat functionCall = (!node.Skip.HasValue) ? RunStatUtils.CreateFunctionCall(filename, ctx) : RunStatUtils.CreateFunctionCall(filename, ctx, node.Skip.Value.N.Text);
            // GetNewNode wraps the call into the statement that is actually added to the target.
            var forStmt = RunStatUtils.GetNewNode(node, functionCall, ctx);
            target.Add(forStmt);
        }
    }

    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsRunWithIgnoreTransformer : TdBaseTransformAstDelegate<TdsRunWithIgnore, T12ToPythonContext>
    {
        private readonly RunStatUtils RunStatUtils;

        [ImportingConstructor]
        public TdsRunWithIgnoreTransformer(
            [Import(AllowDefault = true)]
            RunStatUtils runStatUtils) : base()
        {
            RunStatUtils = runStatUtils;
        }

        protected override void Transform(TdsRunWithIgnore node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            string filename = node.FileId.FullOriginalPath;
            var functionCall = RunStatUtils.CreateFunctionCall(filename, ctx);
            var forStmt = RunStatUtils.GetNewNode(node, functionCall, ctx);

            // An EWI comment is placed above the generated statement only when an IGNORE clause
            // exists.
            if (node.Ignore.HasValue)
            {
                var ewiMessage = EwiProcessor.ProcessEWI(node, ctx, IssueName.RunWithIgnore, GetEwiMessage(node.Ignore.Value));
                var comment = Utilities.GetComments(node, ewiMessage, CommentPos.Above);
                forStmt = forStmt.AddOriginalComments(comment);
            }

            target.Add(forStmt);
        }

        /// <summary>
        /// Returns the string that the generated comment will show
        /// </summary>
        /// <param name="ignoreValue">The IGNORE clause of the command</param>
        /// <returns>The predefined string for the comment</returns>
        private string GetEwiMessage(TdsIgnore ignoreValue)
        {
            string charValue = string.Empty;
            string thruClause = string.Empty;
            string charPosValue = string.Empty;


            // Both branches set the THRU text in the second form. For example, Charpos1 5 with
            // Charpos2 10 gives "IGNORE 5 THRU 10", Charpos1 5 alone gives "IGNORE 5", and the
            // second form with 10 gives "IGNORE THRU 10", each wrapped in double quotes.
            if (ignoreValue.Thru.HasValue1)
            {
                charValue = $" {ignoreValue.Thru.Value1.Charpos1.Literal.Text}";

                if (ignoreValue.Thru.Value1.Charpos2.HasValue)
                {
                    thruClause = $" THRU";
                    var charpos = ignoreValue.Thru.Value1.Charpos2.Value.Charpos;
                    charPosValue = charpos.HasValue ? $" {charpos.Value.Literal.Text}" : string.Empty;

                }
               
                
            }
            else
            {
                thruClause = $" THRU";
                charPosValue = $" {ignoreValue.Thru.Value2.Charpos.Value.Literal.Text}";
            }

            return $"\"IGNORE{charValue}{thruClause}{charPosValue}\"";
        }
    }
    
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsSeparatorTransformer : TdBaseTransformAstDelegate<TdsSeparator, T12ToPythonContext>
    {
        protected override void Transform(TdsSeparator node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            string seperatorName = node.Separator.Text.ToLower();
            // The function name is the lowercased keyword plus a suffix: "_width" for a numeric
            // separator and "_string" otherwise, so SEPARATOR with 3 gives separator_width. A
            // missing separator value also takes "_string".
            var exportFunctionName = $"{seperatorName}_" + ((node.ColumSeparator.Value?.Kind) == T12Data.Script.Ast.LiteralKind.Number ? "width" : "string");

            LiteralValue literalValue = Utilities.GetLiteralValue(node.ColumSeparator, LiteralValue.String(" ", "\""));
            //Create the PythonExpr arguments list
            PyExpr[] arguments =
            {
                Py.SimpleLiteralExpr(literalValue),
            };

            // Cuts the comments from the node, passed by ref, according to the context's
            // embedded-comment setting, so they can be reattached to the generated call.
            var comments = CommentUtils.CutNodeComments<TdsSeparator>(ref node, ctx.EmbeddedCommentsBehavior);

            // The call goes to the module named "Export" and not to the helper module used by the
            // other transformers.
            var separatorExportFunction = Utilities.CreateFunctionCall(moduleName: "Export", functionName: exportFunctionName, arguments).AddOriginalComments(comments);
            target.Add(separatorExportFunction);
        }
    }
    
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsSetErrorOutTransformer :
        TdBaseTransformAstDelegate<TdsErrorOut, T12ToPythonContext>

    {
        protected override void Transform(TdsErrorOut node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            // No Python call is produced. The output is a single comment holding the EWI text
            // followed by the pretty-printed original command.
            var commandDummy = Utilities.CreateComments(EwiProcessor.ProcessEWI(node, ctx, IssueName.SetErrorOutCommandEWIMessageChange, false, "COMMAND IS HANDLED BY snowconvert.helpers.configure_log()") + "\n" + NodePrinter.PrettyPrint(node));
            target.Add(commandDummy);
        }
    }
}

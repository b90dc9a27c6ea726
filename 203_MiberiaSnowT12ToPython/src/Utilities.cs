/*
 * Builds Python syntax-tree fragments for the script-to-Python conversion, all through the shared
 * PyEmit.Instance emitter. The call helpers stack on each other: CreateArguments wraps
 * expressions, the CreateFunctionCall overloads turn a function name with an optional module into
 * a call statement, and higher helpers such as CreateFunctionCallWithEWI,
 * CreateImportFileToTemplateCall and TransformImport combine those calls. Nodes that cannot be
 * converted become Python comments through CreateComments, with a message from ctx.EwiManager
 * placed above the printed source. Output goes into a builder slot the caller supplies, so
 * statements appear in the order these methods add them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.T12ToSnow;
using Miberia.Python.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.Text;
using System.Text.RegularExpressions;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using Miberia.Snow.Issues;
using LiteralValue = Miberia.Python.AST.LiteralValue;
using LiteralKind = Miberia.T12Data.Script.Ast.LiteralKind;

namespace Miberia.Snow.T12ToPython
{

    public static class Utilities
    {
        /// <summary>
        /// Wraps each expression in a simple argument and builds an argument list.
        /// </summary>
        public static PyArgumentList CreateArguments(PyExpr[] argumentsArray)
        {
            var arguments = new PyArgument[argumentsArray.Length];
            // Each expression is paired with its index so the result array keeps the input order.
            foreach (var (value, i) in argumentsArray.Select((value, i) => (value, i)))
            {
                arguments[i] = PyEmit.Instance.SimpleArgument(value);
            }
            return PyEmit.Instance.ArgumentList(args: arguments);
        }

        public static PyStat CreateComments(string comment)
        {
            // Carriage returns are dropped before splitting on newlines, so CRLF and LF text give
            // the same lines; an empty string still gives one empty comment line.
            var commentList = comment.Replace("\r", string.Empty).Split('\n');
            var comments = new List<IComment>();
            foreach (var line in commentList)
            {
                comments.Add(PyEmit.Instance.LineComment(line));
            }
            var commentsList = PyEmit.Instance.Comments(comments.ToSeq<IComment>());
            // The comments hang on an empty statement, so the result is a statement that only
            // prints as comment lines.
            return PyEmit.Instance.EmptyStat(commentsList);
        }

        public static PyStat CreateExecuteStatement(PyExpr first)
        {
            // Emits a bare call with no module, for example exec(<first>).
            return CreateFunctionCall(null, "exec", new PyExpr[] { first });
        }

        public static PyStat CreateExecuteStatementWithUsingParameter(PyExpr first, T12ToPythonContext ctx)
        {
            // The second argument is a keyword argument, so the output has the form exec(<first>,
            // using=using).
            return CreateFunctionCall(null, "exec", PyEmit.Instance.ArgumentList(
                PyEmit.Instance.SimpleArgument(first),
                PyEmit.Instance.SimpleArgument(PyEmit.Instance.SingleAccess("using"), PyEmit.Instance.AssignExpr("using"))));
        }

        public static PyStat CreateFunctionCall(string? moduleName, string functionName, params PyExpr[]? arguments)
        {
            // A null params array becomes an empty one, so the call prints with empty parentheses.
            arguments ??= new PyExpr[] { };
            return CreateFunctionCall(moduleName, functionName, CreateArguments(arguments));
        }

        public static PyStat CreateFunctionCall(string? moduleName, string functionName, PyArgumentList arguments)
        {
            var name = PyEmit.Instance.Name(functionName);
            // With a module the call is built as module.function(args): the module is the atom,
            // and a member-access trailer comes before the argument list.
            if (moduleName is not null)
            {
                var atom = PyEmit.Instance.SingleAccess(PyEmit.Instance.Name(moduleName));
                var memberAccess = PyEmit.Instance.MemberAccessExpr(name);
                var nameCallExpr = PyEmit.Instance.ExprAtomExpr(atom, memberAccess, arguments);
                return PyEmit.Instance.ExprStat(nameCallExpr);
            }
            else
            {
                var access = PyEmit.Instance.SingleAccess(name);
                var nameCallExpr = PyEmit.Instance.ExprAtomExpr(access, arguments);
                return PyEmit.Instance.ExprStat(nameCallExpr);
            }
        }

        /// <summary>
        /// Builds the same call shape as CreateFunctionCall but returns it as an expression, so it
        /// can be nested inside other expressions.
        /// </summary>
        public static PyExpr CreateFunctionCallExpr(string? moduleName, string functionName, PyExpr[]? arguments = null)
        {
            arguments ??= new PyExpr[] { };
            var argumentList = CreateArguments(arguments);
            var name = PyEmit.Instance.Name(functionName);
            if (moduleName is not null)
            {
                var atom = PyEmit.Instance.SingleAccess(PyEmit.Instance.Name(moduleName));
                var memberAccess = PyEmit.Instance.MemberAccessExpr(name);
                return PyEmit.Instance.ExprAtomExpr(atom, memberAccess, argumentList);
            }
            else
            {
                var access = PyEmit.Instance.SingleAccess(name);
                return PyEmit.Instance.ExprAtomExpr(access, argumentList);
            }
        }

        /// <summary>
        /// Takes a node and creates a function call with its comments and CommentOut message
        /// </summary>
        public static void CreateFunctionCallWithEWI(this Compound node, IBuilderSlot target, T12ToPythonContext ctx, IssueName issueName, string functionName, string? moduleName = null, PyExpr[]? arguments = null)
        {
            // The EWI message is produced from the node before its comments are cut away.
            var processed = ctx.EwiManager.ProcessEWI(node, ctx, issueName);
            var comments = CommentUtils.CutNodeComments(ref node, ctx.EmbeddedCommentsBehavior);
            // A null or empty moduleName falls back to ctx.ExportHelperModuleName, so these calls
            // default to the export helper module and not to a bare name.
            var call = CreateFunctionCall(string.IsNullOrEmpty(moduleName) ? ctx.ExportHelperModuleName : moduleName, functionName, arguments);
            // The original comments are attached first and the EWI text is added after them as a
            // Python comment.
            call = call.AddOriginalComments(comments).AddPythonComment(processed);
            TargetUtils.Add(target, call);
        }

        public static LiteralValue GetOnOrOffBoolValue(this Option<TdsKeyword> onOrOff, LiteralValue defaultValue)
        {
            var literalValue = defaultValue;
            if (onOrOff.HasValue)
            {
                // Only the text "on", in any letter case, gives True; any other keyword text gives
                // False, and an absent option keeps defaultValue.
                literalValue = onOrOff.Value.Text.Equals("on", StringComparison.OrdinalIgnoreCase) ? LiteralValue.True : LiteralValue.False;
            }
            return literalValue;
        }

        public static LiteralValue GetLiteralValue(this Option<TdsLiteral> literalValue, LiteralValue defaultValue)
        {
            LiteralValue literal = defaultValue;
            // An absent literal returns defaultValue unchanged, as do literal kinds other than the
            // three handled below.
            if (!literalValue.HasValue) return literal;
            switch (literalValue.Value.Kind)
            {
                case LiteralKind.NlString:
                case LiteralKind.Ident:
                    var str = literalValue.Value.Text;
                    // Text shorter than two characters cannot hold a pair of quotes and keeps
                    // defaultValue, so a one-character identifier such as "x" is not converted.
                    if (str.Length >= 2)
                    {
                        if (str[0] == '\'' && str[str.Length - 1] == '\'')
                        {
                            // Single-quoted text has its quotes removed and goes through
                            // ToSString, for example 'abc' becomes a literal built from abc.
                            literal = str.Substring(1, str.Length - 2).ToSString();
                        }
                        else if (str[0] == '\"' && str[str.Length - 1] == '\"')
                        {
                            // Double-quoted text has its quotes removed and is converted to a
                            // literal directly.
                            literal = str.Substring(1, str.Length - 2);
                        }
                        else
                        {
                            literal = str;
                        }
                    }
                    break;
                case LiteralKind.Number:
                    // Convert.ToInt32 throws if the text is not a whole number within Int32 range,
                    // for example "1.5" or "99999999999".
                    literal = Convert.ToInt32(literalValue.Value.Text);
                    break;
            }
            return literal;
        }

        /// <summary>
        /// Takes a node and comments it out using the EWI message
        /// </summary>
        public static void CommentOutWithEWI(this Zenletia.Common.AST.ICompound node, IBuilderSlot target,
            T12ToPythonContext ctx, IssueName issueName, params object[] args)
        {
            // The EWI message comes first and the pretty-printed node follows on new lines;
            // CreateComments then turns every line into its own Python comment.
            var comment = new StringBuilder(ctx.EwiManager.ProcessEWI(node, ctx, issueName, args))
                .Append($"\n{NodePrinter.PrettyPrint(node)}").ToString();

            TargetUtils.Add(target, CreateComments(comment));
            return;
        }

        public static PyExprStat.Builder CreateFunctionCallBuilder(IBuilderSlot<PyStat> elementOfProgram, string moduleName,
            string functionName, out ISequenceBuilder<PyArgument> args)
        {
            // With no slot, a detached builder is created, and the caller must place the returned
            // statement itself.
            var pyExprStatBuilder = elementOfProgram != null ?
                elementOfProgram.GetBuilder<PyExprStat, PyExprStat.Builder>(PyExprStat.Factory) :
                new PyExprStat.Builder();
            var pyExprAtomExprBuilder = pyExprStatBuilder.GetExprBuilder<PyExprAtomExpr, PyExprAtomExpr.Builder>
                    (PyExprAtomExpr.Factory);

            // The atom is the module name when one is given and otherwise the function name
            // itself.
            pyExprAtomExprBuilder.AnAtom = PyEmit.Instance.SingleAccess(PyEmit.Instance.Name(moduleName ?? functionName));

            if (moduleName is not null)
            {
                // The member-access trailer has to come before the argument list so that the
                // output reads module.function(...).
                pyExprAtomExprBuilder.GetTrailersBuilder().TrailersBuilder.Add(
                    PyEmit.Instance.MemberAccessExpr(functionName)
                );
            }

            // The argument list is added as the last trailer, and its builder is passed out so the
            // caller can fill the arguments after this method returns.
            args = pyExprAtomExprBuilder.GetTrailersBuilder().TrailersBuilder.AddWithFactory
                (PyArgumentList.Factory).ArgumentsBuilder;

            return pyExprStatBuilder;
        }

        public static PyStat CreateImportFileToTemplateCall(string layoutTableName, string layoutColumnsName,
            string layoutConditions, string filename, PyExpr? fieldDelimiter)
        {
            // The filename is written as an fr-prefixed Python string, so backslashes in paths
            // stay literal and braces are interpolated; the three layout names become bare
            // identifiers, which refer to Python variables.
            PyExpr[] arguments =
            [
                PyEmit.Instance.SingleAccess(PyEmit.Instance.Name("fr\"" + filename + "\"")), // filename
                PyEmit.Instance.SingleAccess(PyEmit.Instance.Name(layoutTableName)), // layoutClassName
                PyEmit.Instance.SingleAccess(PyEmit.Instance.Name(layoutColumnsName)), // columnsCameCase
                PyEmit.Instance.SingleAccess(PyEmit.Instance.Name(layoutConditions)), // conditions
                fieldDelimiter, // fieldDelimiter
            ];
            return CreateFunctionCall(ToPythonConstants.SnowConvertHelpers, "import_file_to_temptable", arguments);
        }

        public static Dictionary<CommentPos, List<IComment>> GetComments(ICompound node, string message, CommentPos position)
        {
            // All of the node's comments are copied, and the node itself is left as it is.
            var comments = CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.All);

            var warningComment = PyEmit.Instance.LineComment(message);
            if (comments is not null)
            {
                // The message is appended after any comments already at that position; a missing
                // position gets a new list.
                if (!comments.TryGetValue(position, out var currentComments))
                {
                    currentComments = new List<IComment>();
                    comments.Add(position, currentComments);
                }
                currentComments.Add(warningComment);
            }
            else
            {
                // When the copy yields null, a fresh dictionary is built that holds only the
                // message.
                comments = new Dictionary<CommentPos, List<IComment>>();
                var currentComments = new List<IComment> { warningComment };
                comments.Add(position, currentComments);
            }

            return comments;
        }

        public static void TransformImport(TdsCommonImport commonImport, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var builder = (ISequenceBuilder<PyStat>)target;
            // Expects a layout-name part; the first one found gives the prefix, for example a
            // layout "${L}" gives prefix "L" and the names L_TableName, L_Columns and
            // L_Conditions.
            var prefix = RenameIfNameIsDynamic(((TdsCommonImportLayoutName)commonImport.Parts
                    .FirstOrDefault(x => x is TdsCommonImportLayoutName)).LayoutName.Text);
            var layoutTableName = $"{prefix}_TableName";
            var layoutColumnsName = $"{prefix}_Columns";
            var layoutConditions = $"{prefix}_Conditions";
            var inputDataFileName = string.Empty;
            if (commonImport.InFileNode.HasValue)
            {
                inputDataFileName = commonImport.InFileNode.Value.InfileValue.FullOriginalPath;
            }
            // The import call is emitted only when an input file path is present; the apply calls
            // and the final DROP TABLE are emitted either way.
            if (!String.IsNullOrEmpty(inputDataFileName))
            {
                var fieldDelimiter = GetMloadFieldDelimiter((TdsCommonImportFormat)commonImport.Parts.FirstOrDefault(x => x is TdsCommonImportFormat), ctx, target, out var formatEwi);
                PyStat callConvertDataFrameToTable = CreateImportFileToTemplateCall(layoutTableName, layoutColumnsName, layoutConditions, inputDataFileName, fieldDelimiter);
                if (!string.IsNullOrEmpty(formatEwi))
                {
                    // When the format is not supported, the EWI text is attached to the import
                    // call as a Python comment.
                    callConvertDataFrameToTable = callConvertDataFrameToTable.AddPythonComment(formatEwi);
                }
                builder.Add(callConvertDataFrameToTable);
            }

            foreach (var applyLabel in commonImport.ApplyNode)
            {
                var applyFunctionName = applyLabel.Label.Text;
                // Each APPLY label becomes a call to a function named after the label, with the
                // table-name variable as its first argument.
                var arguments = new List<PyExpr>()
                {
                    PyEmit.Instance.SingleAccess(layoutTableName),
                };

                lock (ctx.FunctionLabels)
                {
                    // A WHERE string argument is added only when both the WHERE keyword and its
                    // condition are present, for example apply_x(L_TableName, "WHERE a = 1").
                    if (applyLabel.Where.HasValue && applyLabel.Condition.HasValue)
                    {
                        arguments.Add(
                            PyEmit.Instance.SingleAccess(
                                $"\"WHERE {NodePrinter.PrettyPrint(applyLabel.Condition.Value)}\""));
                    }
                }

                builder.Add(CreateFunctionCall(null, applyFunctionName, arguments.ToArray()));
            }

            if (commonImport.InModOrHoldFreeNode.HasValue)
            {
                // An INMOD clause is not converted; it is emitted as a comment after the apply
                // calls.
                commonImport.InModOrHoldFreeNode.Value.CommentOutWithEWI(target, ctx, IssueName.NotSupportedNode, "INMOD");
            }

            // Dropping the table comes last, after every apply call; with prefix "L" the emitted
            // code is exec(f"""DROP TABLE {L_TableName}"""), which Python fills in at run time.
            builder.Add(CreateExecuteStatement(PyEmit.Instance.SingleAccess($"f\"\"\"DROP TABLE {{{layoutTableName}}}\"\"\"")));
        }

        private static PyExpr GetMloadFieldDelimiter(TdsCommonImportFormat? formatNode, T12ToPythonContext ctx, IBuilderSlot target, out string formatEwi)
        {
            formatEwi = string.Empty;
            // Without a FORMAT part the delimiter defaults to a comma and no EWI is produced.
            if (formatNode is null)
            {
                return PyEmit.Instance.SingleAccess("','");
            }

            var formatSpecification = formatNode.FormatSpecification;
            string FormatSpecificationValue;
            if (formatSpecification is TdsCommonImportFormatNonVartext nonVartextFormat)
            {
                // For non-VARTEXT formats, only UNFORMATTED maps to a value; every other keyword
                // leaves the value empty.
                FormatSpecificationValue = nonVartextFormat.ValueKeywords.Kind switch
                {
                    T12Data.Script.Ast.Keyword.Unformatted => "'UNFORMATTED'",
                    _ => string.Empty,
                };
            }
            else if (formatSpecification is TdsCommonImportFormatVartext vartextFormat)
            {
                var literal = vartextFormat.Value.FirstOrDefault(x => x is TdsCommonImportFormatExpr) as TdsCommonImportFormatExpr;

                // For VARTEXT, the text of the first expression literal is used exactly as
                // written, quotes included.
                FormatSpecificationValue = literal is not null ? literal.Expr.Literal.Text : string.Empty;
            }
            else
            {
                FormatSpecificationValue = string.Empty;
            }
            // An empty value falls back to a comma delimiter, so the import call always gets a
            // delimiter argument.
            var result = PyEmit.Instance.SingleAccess(FormatSpecificationValue == string.Empty ? "','" : FormatSpecificationValue);

            if (FormatSpecificationValue == string.Empty)
            {
                // The EWI names the whole pretty-printed FORMAT clause in upper case and is
                // returned through formatEwi, not added to the target.
                var formatSpecificationName = $"'{NodePrinter.PrettyPrint(formatNode).ToUpper()}' FORMAT SPECIFICATION";
                formatEwi = ctx.EwiManager.ProcessEWI(formatNode, ctx, IssueName.NotSupportedSpecification, true, formatSpecificationName);
            }

            return result;
        }

        /// <summary>
        /// Transforms name into a valid name if it has a dynamic name
        /// </summary>
        /// <example>
        /// Dyn_${nameparameter} ---> nameparameter
        /// </example>
        public static string RenameIfNameIsDynamic(string name)
        {
            // Match finds only the first ${...} group, so "a${b}c${d}" gives "b", and "LAY_${x}_A"
            // gives "x"; names without a placeholder come back unchanged.
            var dynamicName = Regex.Match(name, @"\w*\$\{(?<extractedName>\w+)\}\w*");
            if (dynamicName.Success)
            {
                name = dynamicName.Groups["extractedName"].Value;
            }
            return name;
        }

        public static PyExpr TransformSqlSentenceToPyExpr(Compound node, T12ToPythonContext ctx)
        {
            var fullSQLSentences = node;
            // The orchestrator runs over ctx.ItemInstance before the node is printed.
            new T12ToSnow.T12ToSnowOrchestrator(ctx.T12ToSnowReplacerContext).Execute((AstSourceBuilder)ctx.ItemInstance, ctx);
            string value = NodePrinter.PrettyPrint(fullSQLSentences);
            // The printed SQL is wrapped in a Python string literal expression.
            PyLString strLiteral = PyEmit.Instance.LString(value);
            return PyEmit.Instance.SimpleLiteralExpr(strLiteral);
        }

        public static void CommentOutExprWithEwi(TdsExpr node, IBuilderSlot builder, IssueName issue, T12ToPythonContext context, string[] ewiArgs)
        {
            // Comments are cut from the node first, so the printed text below does not contain
            // them.
            var parameterComment = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
            var stringValue = NodePrinter.PrettyPrint(node);
            var expressionSpecification = context.EwiManager.ProcessEWI(node, context, issue, ewiArgs);
            // The removed comments go back onto the literal, and the EWI message is placed at its
            // head position.
            var literal = PyEmit.Instance.Literal(stringValue, CommentUtils.ToCommentsStruct(parameterComment));
            var simpleExpr = PyEmit.Instance.SimpleLiteralExpr(literal);
            simpleExpr = simpleExpr.AddCommentInPosition(CommentPos.Head, expressionSpecification, SqlEmit.Instance, context.ItemInstance);
            TargetUtils.Add(builder, simpleExpr);
        }
    }
}

/*
 * Turns TPT APPLY statements into Python method bodies whose statements run converted SQL.
 * TransformApplyStatements walks each apply-to operator and its DML expressions. Each SQL string
 * literal goes through the embedded SQL transformer in TransformLiteral. When an INSERT belongs to
 * the consumer operator of an APPLY with a query spec, the INSERT's VALUES list is rebuilt as a
 * SELECT whose FROM is a Python f-string call to the operator methods; any other converted SQL is
 * executed as is. Failures become empty statements carrying an EWI warning, and BuildApplyFunction
 * finally wraps the collected body in a `def name(self):`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Python.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToPython
{
    /// <summary>
    /// Exported for composition, so the EWI processor arrives through the importing constructor.
    /// </summary>
    [Export]
    public class TptApplyStatementTransformer
    {
        /// <summary>
        /// Argument to the EXEC_IMMEDIATE issue raised when an APPLY operator has no DML sequence.
        /// </summary>
        const string ApplyStat = "APPLY STATEMENT";
        readonly IEwiProcessor ewiProcessor;
        [ImportingConstructor]
        public TptApplyStatementTransformer(IEwiProcessor ewiProcessor)
        {
            this.ewiProcessor = ewiProcessor;
        }

        /// <summary>
        /// Wraps the collected body in a method definition and adds it to target, which must be an
        /// ISequenceBuilder&lt;PyStat&gt; or the cast throws.
        /// </summary>
        public void BuildApplyFunction(TdsStat node, IBuilderSlot target, string functionName, List<PyStat> body)
        {
            // The only parameter is self, so the generated function is a method of the job class
            // that can call the operator methods through self.
            var paramList = Emit.ParameterList(
                new PyDefParameter[] {
                    Emit.DefParameter(Emit.Parameter(Emit.Name("self")))
                });
            ISequenceBuilder<PyStat> builder = (ISequenceBuilder<PyStat>)target;
            // A body that is just one empty statement (such as a warning placeholder) is added
            // directly, with no def around it.
            if (body.Count == 1 && body[0] is PyEmptyStat)
            {
                builder.Add(body[0]);
                return;
            }
            PyBlock blockStatements = Emit.Block(body);
            PyFuncDef2 pyFunctionCall = Emit.FuncDef2(Emit.Name(functionName), paramList, null, blockStatements);

            // Copy original comments to def function generated.
            var comments = CommentUtils.CopyNodeComments(node);
            builder.Add(pyFunctionCall.AddOriginalComments(comments));
        }
       
        /// <summary>
        /// With a query spec, only the first apply-to operator is processed, as the consumer;
        /// without one, every operator gets an optional self call followed by its DML.
        /// </summary>
        public void TransformApplyStatements(TdsTptApplyStatement applyStatement, List<PyStat> body, T12ToPythonContext ctx)
        {
            var applyQuerySpec = applyStatement.ApplyQuerySpecification;
            if (applyQuerySpec.HasValue)
            {
                // Indexing at zero requires at least one apply-to operator; later entries are not
                // visited in this branch.
                var consumerOperator = applyStatement.ApplyToOperatorStatements[0];
                ProcessDlExprSequence(consumerOperator, body, ctx, applyStatement, true);
            }
            else
            {
                foreach (var item in applyStatement.ApplyToOperatorStatements)
                {
                    var producerOperatorName = item.OperatorSpec.Value1;
                    // The cast throws if the producer operator name is not a plain atom.
                    var instruction = (TdsAtom)producerOperatorName.Literal.ProducerOperatorName.Name;
                    // Builds the call self.<name>() that runs the operator method before its DML
                    // statements.
                    var producerSelfDef = Utilities.CreateFunctionCall("self", instruction.Text);
                    // Only an operator the job turns into a method is called (TYPE LOAD is kept as a comment).
                    if (TdsTptDefineOperatorTransformer.HasMethod(ctx.GetParents().FirstOfType<TdsTptDefineJob>(ctx), instruction.Text))
                        body.Add(producerSelfDef);
                    // Passing null means no query spec is used and no EWI comment is added when
                    // this operator has no DML sequence.
                    ProcessDlExprSequence(item, body, ctx, null);
                }
            }
        }

        /// <summary>
        /// Only expressions whose DmlExpression holds its second alternative are visited; querySpec
        /// is null whenever applyStatement is null.
        /// </summary>
        private void ProcessDlExprSequence(TdsTptApplyToOperator item, List<PyStat> body, T12ToPythonContext ctx, TdsTptApplyStatement applyStatement, bool isConsumerOperator = false)
        {
            var dmlExprSequence = item.DmlExprSequence;
            if (dmlExprSequence.HasValue)
            {
                dmlExprSequence = item.DmlExprSequence;
                foreach (var expressionItem in dmlExprSequence.Value.Expressions)
                {
                    var dmlExpression = expressionItem.DmlExpression;
                    if (dmlExpression.HasValue2)
                    {
                        dmlExpression = expressionItem.DmlExpression;
                        foreach (var dmlSpec in dmlExpression.Value2.DmlSpecification)
                        {
                            ValidateDmlExpression(dmlSpec, body, ctx, applyStatement?.ApplyQuerySpecification.GetValueOrDefault(), item, isConsumerOperator);
                        }
                    }
                }
            }
            else if (applyStatement != null)
            {
                // If DmlExprSequence is null.
                var args = new object[] { ApplyStat };
                // The EWI is returned as text and added to the body as a comment in place of the
                // missing DML.
                var comments = Utilities.CreateComments(ewiProcessor.ProcessEWI(applyStatement, ctx, IssueName.EXEC_IMMEDIATE, args));
                body.Add(comments);
            }
        }

        /// <summary>
        /// Statements that are not in their first alternative, or that are not a string literal,
        /// are skipped without output or warning.
        /// </summary>
        private void ValidateDmlExpression(TdsTptDmlSpecification dmlSpec, List<PyStat> body, T12ToPythonContext ctx, TdsTptApplyQuerySpec querySpec, TdsTptApplyToOperator item, bool isConsumerOperator)
        {
            var statement = dmlSpec.Statement;
            if (!statement.HasValue1) 
            {
                return; 
            }


            // Matches only a statement whose first alternative carries a TdsLiteralExpr as its
            // string expression.
            if (!(statement.Value1.Value is { HasValue1: true, Value1: { StringExpression: TdsLiteralExpr literal } }))
            {
                return;
            }

            var code = literal.Literal.Text;
            var wasTransformed = TransformLiteral(code, literal, ctx, out var newCode, out var ast);
            if (wasTransformed & isConsumerOperator) {
                // The consumer rewrite applies only when the first converted statement is an
                // INSERT; other consumer DML falls through to plain execution.
                if (ast is SqlCompilationUnit {Statements.First: SqlInsertStatement })
                {
                    TransformDmlWithConsumerOperator(body, ctx, querySpec, item.OperatorSpec.Value2, literal, newCode);
                    return;
                }
            }

            if (wasTransformed) {
                // TransformDml converts the literal again from its text, so newCode and ast from
                // this call are not passed on.
                TransformDml(body, ctx, literal);
                return;
            }

            AddEmptyStatWithWarning(body, ctx, literal, code);
        }

        /// <summary>
        /// Produces one execute statement holding an INSERT … SELECT f-string; if no VALUES clause
        /// is found, a warning placeholder with the untransformed text is added instead.
        /// </summary>
        private void TransformDmlWithConsumerOperator(List<PyStat> body, T12ToPythonContext ctx, TdsTptApplyQuerySpec querySpec, TdsTptConsumerOperatorSpec operatorSpec, TdsLiteralExpr literal, string newCode)
        {
            var oldCode = literal.Literal.Text;
            newCode = ModifyScriptVariablesReferences(newCode);
            newCode = GenerateNewInsertStatement(newCode, querySpec, operatorSpec);

            if (newCode == string.Empty)
            {
                AddEmptyStatWithWarning(body, ctx, literal, oldCode);
                return;
            }

            // An f-string, so the {name} placeholders made from script variables are filled from
            // Python variables when it runs.
            var pyLiteral = Emit.FString(Emit.LString(newCode));
            body.Add(Utilities.CreateExecuteStatement(pyLiteral));
        }

        private void TransformDml(List<PyStat> body, T12ToPythonContext ctx, TdsLiteralExpr literal)
        {
            var code = literal.Literal.Text;
            var isValid = TransformLiteral(code, literal, ctx, out var newCode, out _);
            if (isValid)
            {
                newCode = ModifyScriptVariablesReferences(newCode);
                var pyLiteral = Emit.FString(Emit.LString(newCode));
                body.Add(Utilities.CreateExecuteStatement(pyLiteral));
                return;
            }
            AddEmptyStatWithWarning(body, ctx, literal, code);
        }

        /// <summary>
        /// The original SQL text is kept in the empty statement so the warning shows what failed to
        /// convert.
        /// </summary>
        private void AddEmptyStatWithWarning(List<PyStat> body, T12ToPythonContext ctx, TdsLiteralExpr literal, string text)
        {
            var newItem = Emit.EmptyStat(text, "");
            ewiProcessor.AddEwiDecoration(newItem, literal, ctx, IssueName.SqlTransformFail);
            body.Add(newItem);
        }

        /// <summary>
        /// Keeps the text through the first ')' (the INSERT target and column list), then turns the
        /// values list into a SELECT list. For example, "INSERT INTO t (a, b) VALUES (:x, :y)"
        /// becomes "INSERT INTO t (a, b)", a line break, and then "SELECT x, y". With no ')' at
        /// all, the INSERT part is empty.
        /// </summary>
        private string GenerateNewInsertStatement(string code, TdsTptApplyQuerySpec querySpec, TdsTptConsumerOperatorSpec operatorSpec)
        {
            var sb = new StringBuilder();
            var index = code.IndexOf(')') + 1;
            var insertPart = code.Substring(0, index);
            sb.AppendLine(insertPart);
            // The character class matches any character, so the group runs from "values (" to the
            // last ')' after it.
            var regex = new Regex("values\\s*\\(([\\s\\S^\\)]*)\\)", RegexOptions.IgnoreCase);
            var match = regex.Match(code);
            if (match.Success)
            {
                // Removing ':' turns host-variable references into bare names; the split keeps
                // each item's surrounding spaces.
                var originalValues = match.Groups[1].Value.Replace(":", string.Empty).Split(',');
                var startValues = "SELECT ";
                sb.Append(startValues);
                int i;
                for (i = 0; i < originalValues.Length - 1; i++)
                {
                    sb.Append(originalValues[i] + ",");
                }
                sb.AppendLine(originalValues[i]);



                // Without a query spec the statement ends after the SELECT list, with no FROM.
                if (querySpec != null) sb = GenerateFromForInsertStatement(sb, querySpec, operatorSpec);

                return sb.ToString();


            }
            else {
                return string.Empty;
            }
        }

        /// <summary>
        /// Appends "FROM (" and an f-string replacement field, closed by ')', that passes a query
        /// over the producer method's result to the consumer method. With names C and P and columns
        /// a and b, it appends {self.C('SELECT a, b FROM ' + self.P() )}).
        /// </summary>
        private StringBuilder GenerateFromForInsertStatement(StringBuilder sb, TdsTptApplyQuerySpec querySpec, TdsTptConsumerOperatorSpec operatorSpec)
        {
            var consumerName = operatorSpec.Literal.ProducerOperatorName.Name.Text;
            var producerName = querySpec.QuerySpec.ProducerOperatorSpecification.TemplateSpec.ProducerOption.Name.Text;
            sb.AppendLine("FROM (");
            var columns = querySpec.QuerySpec.Columns;
            // The first alternative of Columns yields SELECT *; the second yields the listed
            // columns joined by ", ".
            if (columns.HasValue1)
            {
                sb.Append($"{{self.{consumerName}('SELECT * FROM ' + self.{producerName}() )}})");
            }
            else
            {
                var colum = new StringBuilder();
                columns = querySpec.QuerySpec.Columns;
                // The column sequence needs at least one entry, because the last element is read
                // at index i after the loop.
                var colums = columns.Value2.ColumnSequence;
                int i;
                for (i = 0; i < colums.Count - 1; i++)
                {
                    colum.Append(GetColumnName(colums[i].ColumnName) + ", ");
                }
                
                colum.Append(GetColumnName(colums[i].ColumnName));
                sb.Append($"{{self.{consumerName}('SELECT {colum} FROM ' + self.{producerName}() )}})");
            }
            return sb;
        }

        /// <summary>
        /// Column expressions that are neither a single name nor a literal become an empty string,
        /// leaving an empty slot in the list.
        /// </summary>
        private string GetColumnName(TdsExpr column)
        {
            string columnName;
            switch(column)
            {
                case TdsSingleAccess colum:
                    columnName = colum.Name.Text;
                    break;
                case TdsLiteralExpr colum:
                    columnName = colum.Literal.Text;
                    break;
                default:
                    columnName = string.Empty;
                    break;

            }
            return columnName;
        }

        private string ModifyScriptVariablesReferences(string code)
        {
            // Turns a script variable reference such as "&v" into {v}; every other double quote is
            // also replaced with '}'.
            return Regex.Replace(code, "\"&", "{").Replace("\"", "}");
        }

        /// <summary>
        /// Each call builds a new replacer context that copies the Python context's settings, then
        /// returns whether the embedded SQL converted, along with the new text and its parsed tree.
        /// </summary>
        private bool TransformLiteral(string code, IAst originalAst, T12ToPythonContext ctx, out string newCode, out IAst ast)
        {
            var t2snowCtx = new T12ToSnowReplacerContext(ctx.EwiManager, ctx.LocationService, ctx.ExceptionHandler)
            {
                CurrentTopObjectDetailsItem = ctx.CurrentTopObjectDetailsItem
            };
            t2snowCtx.CustomDatabaseName = ctx.T12ToSnowReplacerContext.CustomDatabaseName;
            t2snowCtx.CustomSchemaName = ctx.T12ToSnowReplacerContext.CustomSchemaName;
            t2snowCtx.ItemInstance = ctx.ItemInstance;
            t2snowCtx.CurrentItem = ctx.CurrentItem;
            t2snowCtx.ParentFileName = ctx.ParentFileName;
            t2snowCtx.SymbolResolver = ctx.T12ToSnowReplacerContext.SymbolResolver;
            t2snowCtx.TransformationVisitors = ctx.T12ToSnowReplacerContext.TransformationVisitors;
            t2snowCtx.CastTransformationObject = ctx.T12ToSnowReplacerContext.CastTransformationObject;
            t2snowCtx.IsScript = ctx.T12ToSnowReplacerContext.IsScript;
            t2snowCtx.UdfManager = ctx.T12ToSnowReplacerContext.UdfManager;
            t2snowCtx.PeriodDataTypeShouldBeSplitted = ctx.PeriodDataTypeShouldBeSplitted;
            t2snowCtx.UsePeriodDatatype = ctx.T12ToSnowReplacerContext.UsePeriodDatatype;
            t2snowCtx.CodeModelWriter = ctx.CodeModelWriter;
            t2snowCtx.OverrideInstanceAsFailed = ctx.OverrideInstanceAsFailed;
            t2snowCtx.AssessmentSetup = ctx.T12ToSnowReplacerContext.AssessmentSetup;
            t2snowCtx.AssessmentState = ctx.T12ToSnowReplacerContext.AssessmentState;
            t2snowCtx.CurrentFileLanguage = ctx.CurrentFileLanguage;
            t2snowCtx.CodeUnitInformationHierarchy = ctx.CodeUnitInformationHierarchy;

            var transformer = new TdEmbeddedTransformer<T12ToSnowReplacerContext>(t2snowCtx, originalAst);

            return transformer.TryTransformEmbeddedSql(code, out newCode, out ast, null, true);
        }

        /// <summary>
        /// Emitter shared by all instances for building the Python AST nodes.
        /// </summary>
        static readonly PyEmit Emit = PyEmit.Instance;
    }
}

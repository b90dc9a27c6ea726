/*
 * Decides whether a Transact-SQL scalar function body can be copied into its callers, and reads
 * the data that copy must carry. IsInlinableCallee checks the return type, body kind and
 * parameters, gathers parameter and local variable names into one name set, then walks the
 * statement list recursively, testing every expression with IsCarriedExpression against that set.
 * ReadLiterals records the ordinal of each marked literal. ReadInlinedCalls registers every
 * user-defined call in the body, ties each one to the variable assignment that contains it through
 * CollectEagerCalls, and returns null unless each registered call was tied. Both expression walks
 * treat the same arithmetic nodes and EagerBuiltIns names as transparent.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCalleeInline
{
    public static class TSqlScalarUdfCalleeInlineAdmitter
    {
        /// <summary>
        /// Case-insensitive built-in names. IsCarriedExpression accepts calls to these and walks
        /// their arguments, and CollectEagerCalls descends through them; any other function call is
        /// rejected or left unwalked.
        /// </summary>
        private static readonly ImmutableHashSet<string> EagerBuiltIns =
            ImmutableHashSet.Create(
                StringComparer.OrdinalIgnoreCase,
                "ABS", "ASCII", "CEILING", "CHAR", "CHARINDEX", "CONCAT", "CONVERT",
                "FLOOR", "LEFT", "LEN", "LOWER", "LTRIM", "NCHAR", "REPLACE",
                "REPLICATE", "REVERSE", "RIGHT", "ROUND", "RTRIM", "STR", "STUFF",
                "SUBSTRING", "UNICODE", "UPPER");

        /// <summary>
        /// True when the callee fits the inlinable subset: a scalar alias return type, a
        /// Transact-SQL body that is not already inline-emittable, positional scalar
        /// parameters and a statement list made only of inlinable statements.
        /// </summary>
        public static bool IsInlinableCallee(SqlCreateFunction node)
        {
            // Every condition must hold, or the method returns false. Bodies that
            // SnowScriptUdfInlineBody can already emit inline are excluded here.
            if (node.ReturnsClause.HasValue
                && node.ReturnsClause.Value.ReturnsType is SqlReturnsDataType returnType
                && returnType.DataType is { } returnDataType
                && TSqlTypeSolver.AliasBaseTypes.Contains(returnDataType.Value)
                && node.Body.HasValue
                && node.Body.Value is TSqlRoutineBody body
                && !SnowScriptUdfInlineBody.IsInlineEmittableSource(body)
                && body.GetStatements() is { } statements
                && HasPositionalScalarParameters(node))
            {
                // The case-insensitive set of names an expression may reference. An at-name that
                // IsCarriedExpression cannot find in it rejects the whole callee.
                var reservedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                if (node.ParameterList.HasValue)
                {
                    foreach (var parameter in node.ParameterList.Value.ParametersDeclarionList.OfType<TSqlProcedureParameter>())
                    {
                        // The null-forgiving Name! relies on HasPositionalScalarParameters, which
                        // already required Name.HasValue for every parameter earlier in the same
                        // condition.
                        reservedNames.Add(parameter.Name!.Value.GetName(NameFormat.WithNoDelimiters | NameFormat.WithSchema | NameFormat.UpperCase));
                    }
                }

                // Declarations are collected from all descendants before any statement is checked.
                // A reference is therefore accepted even when its DECLARE sits later or in another
                // branch.
                foreach (var declaredVariable in body.DescendentCompounds()
                    .OfType<SqlLocalVariableDeclare>())
                {
                    foreach (var variableName in declaredVariable.VariablesNames.Names)
                    {
                        reservedNames.Add(variableName.GetName(NameFormat.WithNoDelimiters | NameFormat.WithSchema | NameFormat.UpperCase));
                    }
                }

                // The top level starts outside any loop, so a BREAK or CONTINUE that is not nested
                // in a WHILE rejects the callee.
                return IsInlinableStatementList(statements, insideLoop: false, reservedNames);
            }

            return false;
        }

        /// <summary>
        /// The literal markings the inlined copy carries: one entry per literal marked with
        /// a hex integer width or an empty-string data type, each with its ordinal among all
        /// literals of the function in descendant order.
        /// </summary>
        public static IReadOnlyList<TSqlInlinedCalleeLiteral> ReadLiterals(SqlCreateFunction node, IDecorable instance)
        {
            var literals = new List<TSqlInlinedCalleeLiteral>();
            // The ordinal counts every literal, marked or not. With unmarked A, B marked hex width
            // 4, and C marked empty-string, the result is (1, 4, null) and (2, 0, type).
            var ordinal = 0;
            foreach (var literal in node.DescendentCompounds().OfType<SqlLiteralExpr>())
            {
                var hexWidth = literal.GetHexLiteralIntegerWidth(instance);
                var emptyStringType = literal.IsMarkedAsDataTypeEmptyString(instance);
                // A hex width of 0 together with a null empty-string type means the literal
                // carries no marking and gets no entry.
                if (hexWidth != 0 || emptyStringType is not null)
                {
                    literals.Add(new TSqlInlinedCalleeLiteral(ordinal, hexWidth, emptyStringType));
                }

                ordinal++;
            }

            return literals;
        }

        /// <summary>
        /// The user-defined function calls the body evaluates eagerly, in descendant order,
        /// each tied to the assignment statement that carries it. Null when the body is not
        /// a Transact-SQL body, when a call does not pass every parameter positionally, or
        /// when the calls cannot all be tied to an assignment.
        /// </summary>
        public static IReadOnlyList<TSqlInlinedCallSite>? ReadInlinedCalls(
            SqlCreateFunction node,
            ISymbolKey callerKey,
            TSqlPreProcessContext ctx)
        {
            // A body that is not a Transact-SQL body yields null rather than an empty list.
            if (!(node.Body.HasValue && node.Body.Value is TSqlRoutineBody body))
            {
                return null;
            }

            // Keys are compared by reference, so two textually identical calls remain separate
            // entries. Only the exact node found here will match later in CollectEagerCalls.
            var userCalls = new Dictionary<SqlFunctionExpr, ISymbolKey>(ReferenceEqualityComparer.Instance);
            foreach (var call in body.DescendentCompounds().OfType<SqlFunctionExpr>())
            {
                if (TSqlTypeSolver.Instance.IsUserDefinedFunction(
                        call,
                        key => ctx.SymbolResolver.GetSymbol(key),
                        out _,
                        out IFunctionSymbol? function))
                {
                    // A single user-defined call that is not a SignatureSymbol, or that fails
                    // PassesEveryParameter, rejects the whole body.
                    if (function is not SignatureSymbol signature || !PassesEveryParameter(call, signature))
                    {
                        return null;
                    }

                    userCalls[call] = call.GetDefinitionPatternKey();
                }
            }

            var inlined = new List<TSqlInlinedCallSite>();
            // Only assignments accepted by IsVariableAssignment are searched. A user call inside a
            // condition, RETURN or other statement is never collected, so the count check below
            // returns null.
            foreach (var assignment in body.DescendentCompounds().OfType<TSqlSetLocalVariableStatement>())
            {
                if (IsVariableAssignment(assignment))
                {
                    CollectEagerCalls(assignment.Expr!.Value, assignment, userCalls, inlined);
                }
            }

            // Every call has to record against its own registered call, and the copy that
            // translates it has to carry it on exactly that assignment.
            if (inlined.Count == 0
                || inlined.Count != userCalls.Count
                || inlined.Any(entry => entry.Callee.Equals(callerKey)
                    || entry.Call.ArgumentList.DescendentCompounds().OfType<SqlFunctionExpr>()
                        .Any(userCalls.ContainsKey)))
            {
                // Null also covers a body with no user calls, a call whose callee is the caller
                // itself, and a tied call whose arguments contain another registered user call.
                return null;
            }

            return inlined;
        }

        /// <summary>
        /// Every parameter is a named Transact-SQL parameter of a scalar alias base type,
        /// without a default value and neither OUT nor READONLY.
        /// </summary>
        private static bool HasPositionalScalarParameters(SqlCreateFunction node)
        {
            // A missing parameter list passes. An empty declaration list also passes, because All
            // over no items is true.
            return !node.ParameterList.HasValue
                || node.ParameterList.Value.ParametersDeclarionList.All(parameter =>
                    parameter is TSqlProcedureParameter
                    {
                        Name.HasValue: true,
                        Default.HasValue: false,
                        OutOrOutput.HasValue: false,
                        Readonly.HasValue: false,
                        DataType: { } dataType
                    }
                    && TSqlTypeSolver.AliasBaseTypes.Contains(dataType.Value));
        }

        /// <summary>
        /// Same arity as the signature and only plain arguments: the inlined copy declares
        /// one emitted parameter per signature parameter and binds the arguments positionally.
        /// </summary>
        private static bool PassesEveryParameter(SqlFunctionExpr call, SignatureSymbol signature)
        {
            // The signature's parameter count must equal the argument count. Any argument node
            // that is not a SqlArgument fails the check.
            return call.ArgumentList.Arguments.Count == signature.Parameters!.Count()
                && call.ArgumentList.Arguments.All(argument => argument is SqlArgument);
        }

        /// <summary>
        /// The callee the emitter inlines into a caller: scalar variable declarations without
        /// an initial value, scalar variable assignments, inlinable conditionals and loops,
        /// unlabelled loop interruptions and returns. Identifiers must resolve to a carried
        /// parameter or a declared variable.
        /// </summary>
        private static bool IsInlinableStatementList(
            IEnumerable<ISqlStatement> statements,
            bool insideLoop,
            IReadOnlySet<string> variables)
        {
            // Statements come from FlattenBlocks, and each one must match a case below. The first
            // mismatch ends the walk.
            foreach (var statement in statements.FlattenBlocks())
            {
                bool inlinable;
                switch (statement)
                {
                    case SqlDeclareStatement declare:
                        // Only uninitialised scalar declarations pass; see DeclaresScalarsOnly.
                        inlinable = DeclaresScalarsOnly(declare);
                        break;

                    // An assignment that fails IsVariableAssignment, for example one using another
                    // compound operator, falls through to the default case and is rejected.
                    case TSqlSetLocalVariableStatement assignment
                        when IsVariableAssignment(assignment):
                        inlinable = IsCarriedExpression(assignment.Expr!.Value, variables);
                        break;

                    // The condition, the THEN list, each ELSE IF condition and list, and any ELSE
                    // list must all pass. Branches keep the enclosing insideLoop value, so a BREAK
                    // inside an IF inside a WHILE is accepted.
                    case SqlBaseIf conditional
                        when IsCarriedExpression(conditional.ConditionalExpression, variables)
                        && IsInlinableStatementList(conditional.Statements, insideLoop, variables)
                        && conditional.ElseIf.All(elseIf =>
                            IsCarriedExpression(elseIf.ConditionalExpression, variables)
                            && IsInlinableStatementList(elseIf.Statements, insideLoop, variables))
                        && (!conditional.Else.HasValue
                            || IsInlinableStatementList(conditional.Else.Value.Statements, insideLoop, variables)):
                        inlinable = true;
                        break;

                    // The loop body is checked with insideLoop true, which admits unlabelled BREAK
                    // and CONTINUE anywhere inside it.
                    case SqlWhile @while
                        when IsCarriedExpression(@while.Condition, variables)
                        && IsInlinableStatementList(@while.Body.Statements, insideLoop: true, variables):
                        inlinable = true;
                        break;

                    // A labelled interruption, or any interruption outside a loop, is rejected by
                    // the default case.
                    case SqlFlowInterruptionStatement { LabelName.HasValue: false }
                        when insideLoop:
                        inlinable = true;
                        break;

                    // A RETURN with no value, or with a value that is not an SqlExpr, is rejected
                    // by the default case.
                    case SqlReturnStatement { ReturnValue.HasValue: true } returnStatement
                        when returnStatement.ReturnValue.Value is SqlExpr result
                        && IsCarriedExpression(result, variables):
                        inlinable = true;
                        break;

                    default:
                        inlinable = false;
                        break;
                }

                if (!inlinable)
                {
                    return false;
                }
            }

            return true;
        }

        private static bool DeclaresScalarsOnly(SqlDeclareStatement declare)
        {
            // A DECLARE with no value part is rejected.
            if (!declare.Value.HasValue)
            {
                return false;
            }

            foreach (var declaration in declare.Value.Value.GetDeclarationItems())
            {
                // Items wrapped with a semicolon are unwrapped so the variable declaration inside
                // them is checked.
                ISqlTopLevelStatement inner = declaration is SqlDeclarationItemWithSemiColon withSemiColon ? withSemiColon.Item : declaration;
                // Each item must be a local variable with a data type, no initial value and an
                // alias base type. For example, a declaration with "= 1" fails on
                // AssignExpression.
                if (inner is not SqlLocalVariableDeclare { DataType.HasValue: true, AssignExpression.HasValue: false } variable
                    || variable.DataType.Value is not SqlDataTypeAttribute { DataType: { } dataType }
                    || !TSqlTypeSolver.AliasBaseTypes.Contains(dataType.Value))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Every leaf is a parameter or variable reference, a literal, or an operation over
        /// such leaves. The only function calls allowed are the built-ins below, whose
        /// arguments are walked as well; cast expressions are read through.
        /// </summary>
        private static bool IsCarriedExpression(
            SqlExpr expression,
            IReadOnlySet<string> variables)
        {
            // Iterative depth-first walk. The order of cases matters: known at-names and literals
            // pass first, then remaining at-names and non-eager function calls fail.
            var stack = new Stack<IAst>();
            stack.Push(expression);
            while (stack.Count > 0)
            {
                var node = stack.Pop();
                switch (node)
                {
                    case TSqlAtNameExpr named when variables.Contains(named.Name.GetText()):
                        continue;
                    case SqlLiteralExpr:
                        continue;
                    case SqlFunctionExpr call
                        when FunctionArgumentUtils.GetFunctionName(
                                 call,
                                 NameFormat.WithNoDelimiters)
                             is { } knownName
                             && EagerBuiltIns.Contains(knownName):
                        stack.Push(call.ArgumentList);
                        continue;
                    case TSqlAtNameExpr:
                    case SqlFunctionExpr:
                        return false;
                    case SqlCastSpecification cast:
                        // Only the operand is walked, so the target type of the cast is never
                        // tested as an expression.
                        stack.Push(cast.CastOperand);
                        continue;
                    case SqlComparisonOperation:
                    case SqlAnd:
                    case SqlOr:
                    case SqlNot:
                    case SqlNullPredicate:
                    case SqlArgumentList:
                    case SqlArgument:
                    case SqlCastOperand:
                        // These nodes pass, and their children are pushed below.
                        break;
                    default:
                        // Arithmetic nodes pass. Any other expression kind fails, while
                        // non-expression nodes such as tokens pass and have their children walked.
                        if (!IsArithmeticOperation(node) && node is SqlExpr)
                        {
                            return false;
                        }

                        break;
                }

                if (node is ICompound compound)
                {
                    foreach (var child in compound.Children())
                    {
                        stack.Push(child);
                    }
                }
            }

            return true;
        }

        private static bool IsVariableAssignment(TSqlSetLocalVariableStatement? assignment)
        {
            // Accepts plain SET @v = expr, plus /= and %=. Any other operator, a name with a
            // RightName part, or a missing expression fails.
            if (assignment is not null
                && assignment.VariableName is TSqlAtName variable
                && !variable.RightName.HasValue
                && assignment.Expr.HasValue
                && (!assignment.Operator.HasValue
                    || assignment.Operator.Value.Kind is Operator.DivideAssignment or Operator.ModulusAssignment))
            {
                return true;
            }

            return false;
        }

        private static void CollectEagerCalls(
            IAst expression,
            TSqlSetLocalVariableStatement assignment,
            Dictionary<SqlFunctionExpr, ISymbolKey> userCalls,
            List<TSqlInlinedCallSite> inlined)
        {
            var stack = new Stack<IAst>();
            stack.Push(expression);
            while (stack.Count > 0)
            {
                var node = stack.Pop();
                // A registered call is recorded and not descended into. Nested user calls in its
                // arguments are caught by the final check in ReadInlinedCalls.
                if (node is SqlFunctionExpr call && userCalls.TryGetValue(call, out var calleeKey))
                {
                    inlined.Add(new TSqlInlinedCallSite(call, calleeKey, assignment));
                }
                else if (node is ICompound compound && EvaluatesEveryOperand(node))
                {
                    foreach (var child in compound.Children())
                    {
                        stack.Push(child);
                    }
                }
            }
        }

        /// <summary>
        /// Every operand of the node gets walked, so a call is collected only under an
        /// operation that evaluates all of its operands.
        /// </summary>
        private static bool EvaluatesEveryOperand(IAst node) =>
            IsArithmeticOperation(node)
            || node is SqlCastSpecification or SqlCastOperand
            || node is SqlArgumentList or SqlArgument
            || node is SqlFunctionExpr call
               && FunctionArgumentUtils.GetFunctionName(
                      call,
                      NameFormat.WithNoDelimiters)
                  is { } builtinName
               && EagerBuiltIns.Contains(builtinName);

        /// <summary>
        /// SqlParenthesizedExpr counts as arithmetic, so parentheses are transparent to both
        /// IsCarriedExpression and CollectEagerCalls.
        /// </summary>
        private static bool IsArithmeticOperation(IAst node) => node
            is SqlPlus or SqlMinus or SqlMult or SqlDiv or SqlMod or SqlConcatenation
            or SqlNegate or SqlPositive or SqlParenthesizedExpr;
    }
}

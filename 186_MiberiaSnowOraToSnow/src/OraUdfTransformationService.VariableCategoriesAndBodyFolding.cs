/*
 * Helpers for lifting an Oracle PL/SQL function body into one expression: they sort declared
 * parameters, local variables, literals and operator results into numeric, character, null or
 * unknown categories, then rewrite and fold the body's statements. NormalizeBodyStatements drops
 * cursor OPEN and CLOSE and turns each FETCH INTO into the cursor's own SELECT with an INTO
 * clause, using the map from BuildCursorMap. FoldTail and FoldIf then recurse over the statement
 * list, turning a trailing IF/RETURN chain into a CASE expression or into lifted steps plus a
 * final expression. GetDeclareSection is the shared entry point for finding declared variables,
 * cursors and nested routines in both function node shapes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.OraToSnow
{
    public partial class OraUdfTransformationService
    {
        /// <summary>
        /// Returns true when the projection reads no declared local variable except those being
        /// queried or assigned by a lifted step. Every declared name is collected, and each
        /// accounted-for name is removed from the set. If any names remain, they are looked for
        /// among the name nodes inside the projection. Example: declared {A, B}, queried {A}, no
        /// steps leaves {B}, so a projection of B + 1 returns false and one of A + 1 returns true.
        /// </summary>
        private static bool ProjectionReadsOnlyEmittedVariables(
            ICompound node,
            SqlExpr projection,
            IReadOnlyList<string> queriedVariables,
            IReadOnlyList<OraLiftedBodyStep> steps)
        {
            HashSet<string> unprojected = GetDeclaredVariableNames(node);

            foreach (string variable in queriedVariables)
            {
                unprojected.Remove(NormalizeVariableName(variable));
            }

            foreach (OraLiftedBodyStep step in steps)
            {
                unprojected.Remove(NormalizeVariableName(step.Variable));
            }

            // When every declared variable is accounted for, the projection cannot read an
            // unprojected one, so the scan is skipped.
            if (unprojected.Count == 0) return true;

            List<ISqlName> names = projection
                .DescendentCompounds(includeSelf: false)
                .OfType<ISqlName>()
                .ToList();

            // DescendentCompounds is called with includeSelf false, so a projection that is itself
            // a bare name would otherwise be missed.
            if (projection is ISqlName selfName) names.Add(selfName);

            return !names.Any(name => unprojected.Contains(NormalizeReadName(name)));
        }

        private static HashSet<string> GetDeclaredVariableNames(ICompound node)
        {
            // The comparer is ordinal, so matching relies on every caller normalizing names before
            // adding or looking them up.
            HashSet<string> names = new HashSet<string>(StringComparer.Ordinal);
            OraPlProcedureDeclareSectionBody declareSection = GetDeclareSection(node);

            // With no declare section there are no locals, and the empty set makes
            // ProjectionReadsOnlyEmittedVariables return true at once.
            if (declareSection == null) return names;

            foreach (OraPlVariableDeclaration declaration in declareSection
                .DescendentCompounds(includeSelf: false)
                .OfType<OraPlVariableDeclaration>())
            {
                // One declaration can list several names, and each one is added.
                foreach (SqlName variableName in declaration.VariablesNames.Names)
                {
                    names.Add(NormalizeVariableName(
                        variableName.GetName(NameFormat.NULL_QUALIFIER)));
                }
            }

            return names;
        }

        private static OraLiftedValueCategory GetDeclaredReturnCategory(ICompound node)
        {
            // A node with no recognizable return type passes null here, which categorizes as
            // Unknown.
            return CategorizeTypeName(GetDeclaredReturnType(node)?.GetTypeName());
        }

        /// <summary>
        /// Handles both a SQL CREATE FUNCTION and a PL/SQL function definition. It returns null for
        /// any other node, or when the return clause is not a plain data type.
        /// </summary>
        private static SqlDataType GetDeclaredReturnType(ICompound node)
        {
            if (node is SqlCreateFunction createFunction
                && createFunction.ReturnsClause.Value.ReturnsType is
                    SqlReturnsDataType returnsType)
            {
                return returnsType.DataType;
            }

            if (node is OraPlFunctionDefinition function
                && function.GetHeading().ReturnClause.ReturnsType is
                    SqlReturnsDataType oraReturnsType)
            {
                return oraReturnsType.DataType;
            }

            return null;
        }

        /// <summary>Records the category of a named variable under its read-normalized name; a later
        /// declaration of the same name replaces an earlier one, and unnamed ones are skipped.</summary>
        private static void AddVariable(string name, OraLiftedValueCategory category, Dictionary<string, OraLiftedValueCategory> categories)
        {
            if (!string.IsNullOrEmpty(name))
                categories[NormalizeVariableName(name)] = category;
        }

        /// <summary>
        /// Parameters are recorded first and declared variables second. Because AddVariable
        /// overwrites, a local whose normalized name matches a parameter takes the local's
        /// category. Parameters are gathered from every parameter declaration anywhere beneath the
        /// node.
        /// </summary>
        private static Dictionary<string, OraLiftedValueCategory>
            BuildVariableCategories(ICompound node)
        {
            Dictionary<string, OraLiftedValueCategory> categories =
                new Dictionary<string, OraLiftedValueCategory>(StringComparer.Ordinal);

            foreach (SqlParameterDeclaration parameter in node
                .DescendentCompounds(includeSelf: false)
                .OfType<SqlParameterDeclaration>())
            {
                AddVariable(
                    parameter.GetParameterName(),
                    CategorizeTypeName(parameter.GetParameterType()?.GetTypeName()),
                    categories);
            }

            OraPlProcedureDeclareSectionBody declareSection =
                GetDeclareSection(node);

            // Without a declare section, only the parameter categories are returned.
            if (declareSection == null)
            {
                return categories;
            }

            foreach (OraPlVariableDeclaration declaration in declareSection
                .DescendentCompounds(includeSelf: false)
                .OfType<OraPlVariableDeclaration>())
            {
                // Declarations with no explicit data type are left out, so CategorizeValue later
                // reports Unknown for reads of them.
                if (declaration.DataType.HasValue == false) continue;

                OraLiftedValueCategory category =
                    CategorizeTypeName(declaration.DataType.Value.GetTypeName());

                foreach (SqlName variableName in declaration.VariablesNames.Names)
                {
                    AddVariable(
                        variableName.GetName(NameFormat.NULL_QUALIFIER),
                        category,
                        categories);
                }
            }

            return categories;
        }

        /// <summary>
        /// Flattens a projection into the leaf expressions it can produce. Parentheses around a
        /// single expression are stripped, and a CASE expands into the expression of each WHEN and
        /// ELSE option, recursively. Any other expression is yielded as it is. Example: CASE WHEN …
        /// ELSE (v) END yields the WHEN option's expression and then v.
        /// </summary>
        private static IEnumerable<SqlExpr> GetProjectedValues(SqlExpr projection)
        {
            if (projection is SqlParenthesizedExpr parenthesized
                && parenthesized.Expr.Count == 1)
            {
                foreach (SqlExpr value in GetProjectedValues(parenthesized.Expr.First))
                {
                    yield return value;
                }

                // This stops the parenthesized wrapper itself from also being yielded.
                yield break;
            }

            if (projection is SqlCaseExpr caseExpr)
            {
                foreach (SqlCaseOption option in caseExpr.CaseOption)
                {
                    SqlExpr expr =
                        option is SqlCaseWhen whenOption ? whenOption.Expr
                        : option is SqlCaseElse elseOption ? elseOption.Expr
                        : null;

                    foreach (SqlExpr value in GetProjectedValues(expr))
                    {
                        yield return value;
                    }
                }

                yield break;
            }

            yield return projection;
        }

        /// <summary>
        /// Looks only at the top-level node, never at operands. A concatenation counts as Character
        /// even with numeric operands, the five arithmetic operators count as Numeric, and a name
        /// takes its variable's category. Anything else, such as a function call or an undeclared
        /// name, is Unknown. Example: 'a' || 1 gives Character; x * 2 gives Numeric.
        /// </summary>
        private static OraLiftedValueCategory CategorizeValue(
            SqlExpr expr,
            IReadOnlyDictionary<string, OraLiftedValueCategory> variables)
        {
            if (expr is SqlLiteralExpr literal)
            {
                return CategorizeLiteralKind(literal.Literal.Kind);
            }

            if (expr is SqlConcatenation)
            {
                return OraLiftedValueCategory.Character;
            }

            if (expr is SqlPlus || expr is SqlMinus || expr is SqlMult
                || expr is SqlDiv || expr is SqlMod)
            {
                return OraLiftedValueCategory.Numeric;
            }

            // The name is looked up in the categories map from BuildVariableCategories after read
            // normalization.
            if (expr is ISqlName name
                && variables.TryGetValue(NormalizeReadName(name), out OraLiftedValueCategory category))
            {
                return category;
            }

            return OraLiftedValueCategory.Unknown;
        }

        /// <summary>
        /// Maps literal kinds onto categories. Kinds not listed here, such as date or interval
        /// literals, fall to Unknown.
        /// </summary>
        private static OraLiftedValueCategory CategorizeLiteralKind(LiteralKind kind)
        {
            switch (kind)
            {
                case LiteralKind.Null:
                    return OraLiftedValueCategory.Null;
                case LiteralKind.Integer:
                case LiteralKind.Decimal:
                case LiteralKind.Float:
                case LiteralKind.Double:
                case LiteralKind.Number:
                    return OraLiftedValueCategory.Numeric;
                case LiteralKind.String:
                case LiteralKind.NlString:
                case LiteralKind.NString:
                case LiteralKind.Character:
                    return OraLiftedValueCategory.Character;
                default:
                    return OraLiftedValueCategory.Unknown;
            }
        }

        private static OraLiftedValueCategory CategorizeTypeName(string typeName)
        {
            // Trimming and upper-casing let inputs like " varchar2" match the VARCHAR2 case. Null
            // or blank type names give Unknown.
            string normalized = typeName?.Trim().ToUpperInvariant();
            if (string.IsNullOrEmpty(normalized))
            {
                return OraLiftedValueCategory.Unknown;
            }

            // Only these exact spellings are recognized, and any other type name, such as DATE, is
            // Unknown.
            switch (normalized)
            {
                case "NUMBER":
                case "DOUBLE":
                case "NUMERIC":
                case "NATURAL":
                case "DECIMAL":
                case "INTEGER":
                case "DEC":
                case "INT":
                case "SMALLINT":
                case "DECFLOAT":
                case "NATURALN":
                case "POSITIVE":
                case "SIGNTYPE":
                case "FLOAT":
                case "REAL":
                case "DOUBLE PRECISION":
                case "BINARY_FLOAT":
                case "BINARY_DOUBLE":
                case "PLS_INTEGER":
                case "BINARY_INTEGER":
                case "POSITIVEN":
                    return OraLiftedValueCategory.Numeric;
                case "VARCHAR":
                case "VARCHAR2":
                case "NVARCHAR":
                case "NVARCHAR2":
                case "NCHAR":
                case "NCLOB":
                case "CHAR":
                case "CLOB":
                case "CHAR VARYING":
                case "CHARACTER":
                case "CHARACTER VARYING":
                case "STRING":
                    return OraLiftedValueCategory.Character;
                default:
                    return OraLiftedValueCategory.Unknown;
            }
        }

        /// <summary>
        /// Unwraps each body statement and returns the list, or returns null for the whole body
        /// when any statement cannot be used. OPEN and CLOSE are dropped because the cursor's query
        /// is inlined at the point of FETCH.
        /// </summary>
        private static List<ISqlStatement> NormalizeBodyStatements(
            OraPlBody plBody,
            IReadOnlyDictionary<string, SqlSelect> cursors,
            OraToSnowContext ctx)
        {
            List<ISqlStatement> statements = new List<ISqlStatement>();

            foreach (ISqlStatement raw in plBody.Stats)
            {
                ISqlStatement statement = ExtractSqlStat(raw);

                if (statement is SqlOpenStatement || statement is SqlCloseStatement)
                {
                    continue;
                }

                if (statement is SqlFetchStatement fetch)
                {
                    SqlSelect fetchSelect = BuildFetchSelectInto(fetch, cursors, ctx);
                    // A FETCH that cannot be rewritten makes the entire body unusable, not just
                    // that statement.
                    if (fetchSelect == null) return null;
                    statements.Add(fetchSelect);
                    continue;
                }

                // This null check comes after the OPEN, CLOSE and FETCH checks, and it rejects
                // statements that ExtractSqlStat could not unwrap.
                if (statement == null) return null;
                statements.Add(statement);
            }

            return statements;
        }

        /// <summary>
        /// Accepts only FETCH cursor INTO single_variable, where the cursor is in the map. It
        /// returns the cursor's SELECT with a new INTO clause placed ahead of the body's existing
        /// clauses. Any other shape, such as several INTO targets or an unknown cursor, gives null.
        /// Example: cursor c IS SELECT MAX(x) FROM t with FETCH c INTO v yields the SELECT MAX(x)
        /// query with INTO v added.
        /// </summary>
        private static SqlSelect BuildFetchSelectInto(
            SqlFetchStatement fetch,
            IReadOnlyDictionary<string, SqlSelect> cursors,
            OraToSnowContext ctx)
        {
            if (!(fetch.FetchTarget is SqlFetchName cursorName))
            {
                return null;
            }

            string cursor = cursorName.Name.GetName(NameFormat.NULL_QUALIFIER);
            // When the map comes from BuildCursorMap, this lookup ignores case.
            if (!cursors.TryGetValue(cursor, out SqlSelect select))
            {
                return null;
            }

            if (!fetch.Action.HasValue
                || !(fetch.Action.Value is SqlFetchStatementInto into)
                || into.Into.Arguments.Count != 1
                || !(into.Into.Arguments.First is SqlArgument argument))
            {
                return null;
            }

            // Any qualifier on the target is dropped, and the bare name is emitted again as a
            // single-name expression.
            string variable = NameManipulationUtils.GetExpressionName(
                argument.Expr,
                NameFormat.NULL_QUALIFIER);
            if (string.IsNullOrEmpty(variable))
            {
                return null;
            }

            SqlEmit sql = SqlEmit.Instance;

            SqlInto normalized = sql.Into(
                Sequence.Create<SqlArgumentBase, SqlComma>(
                    sql.Argument(sql.SingleNameExpr(variable))));

            // A select body with no clauses is treated as an empty list, so the INTO clause
            // becomes its only clause.
            List<SqlSelectBodyClause> clauses =
                select.SelectBody.SelectBodyClauses?.ToList()
                ?? new List<SqlSelectBodyClause>();
            List<SqlSelectBodyClause> normalizedClauses =
                new List<SqlSelectBodyClause> { normalized };
            normalizedClauses.AddRange(clauses);

            SqlSelectBody body = select.SelectBody.Copy(
                startOptions: null,
                selectBodyClauses: Sequence.Create(normalizedClauses.ToArray()),
                trackerTokenSource: null);
            // Decorations from the cursor's body are carried onto the new body without overwriting
            // existing ones. This is skipped when no context is given.
            if (ctx != null)
            {
                ctx.CurrentItem.SourceBuilder.CopyDecorations(
                    body,
                    select.SelectBody,
                    overwrite: false);
            }

            return select.Copy(body);
        }

        /// <summary>
        /// Maps each declared cursor name, ignoring case, to its SELECT. A later cursor with the
        /// same name replaces an earlier one. Cursors whose query is not a plain SELECT are left
        /// out, so a FETCH from one makes BuildFetchSelectInto return null.
        /// </summary>
        private static IReadOnlyDictionary<string, SqlSelect> BuildCursorMap(ICompound node)
        {
            Dictionary<string, SqlSelect> cursors =
                new Dictionary<string, SqlSelect>(StringComparer.OrdinalIgnoreCase);
            OraPlProcedureDeclareSectionBody declareSection = GetDeclareSection(node);

            if (declareSection == null)
            {
                return cursors;
            }

            foreach (OraPlCursorDefinition cursor in declareSection
                .DescendentCompounds(includeSelf: false)
                .OfType<OraPlCursorDefinition>())
            {
                if (cursor.SelectQuery.QueryExpression is SqlSelect select)
                {
                    cursors[cursor.CursorNameParameters.CursorName
                        .GetName(NameFormat.NULL_QUALIFIER)] = select;
                }
            }

            return cursors;
        }

        /// <summary>
        /// Lifting is allowed when there is no declare section, when nested routine declarations
        /// are explicitly permitted, or when the declare section contains no routine element.
        /// </summary>
        private static bool DeclareSectionAllowsLift(
            ICompound node,
            bool allowNestedRoutineDeclarations = false)
        {
            OraPlProcedureDeclareSectionBody declareSection = GetDeclareSection(node);

            return declareSection == null
                || allowNestedRoutineDeclarations
                || !declareSection
                    .DescendentCompounds(includeSelf: false)
                    .OfType<OraPlRoutineElement>()
                    .Any();
        }

        /// <summary>
        /// Finds the declare section for either function node shape. It returns null when the body
        /// is not a routine body that has a declare section.
        /// </summary>
        private static OraPlProcedureDeclareSectionBody GetDeclareSection(ICompound node)
        {
            if (node is SqlCreateFunction sqlFunction
                && sqlFunction.Body.Value is OraPlRoutineBody sqlBody
                && sqlBody.SourceBody is OraPlProcedureDeclareSectionBody sqlDeclareSection)
            {
                return sqlDeclareSection;
            }

            if (node is OraPlFunctionDefinition plFunction
                && plFunction.RoutineBody.Value is OraPlRoutineBody plBody
                && plBody.SourceBody is OraPlProcedureDeclareSectionBody plDeclareSection)
            {
                return plDeclareSection;
            }

            return null;
        }

        /// <summary>
        /// Returns true only for a SELECT that has a FROM clause, no GROUP BY, no HAVING and no
        /// aggregate call in its first column. Example: SELECT col INTO v FROM t gives true, SELECT
        /// COUNT(*) INTO v FROM t gives false, and a SELECT without FROM gives false.
        /// </summary>
        private static bool RequiresAggregateToStayCallableFromQuery(
            SqlSelect select,
            OraPreprocessContext ctx)
        {
            SqlSelectBody body = select.SelectBody;
            if (body.FromClause == null
                || body.GroupByClause != null
                || body.HavingClause != null)
            {
                return false;
            }

            return !ProjectionAggregates(select, ctx);
        }

        /// <summary>
        /// Only the first column is checked, with any alias unwrapped. Function names are compared
        /// in invariant form against the context's aggregate inventory.
        /// </summary>
        private static bool ProjectionAggregates(
            SqlSelect select,
            OraPreprocessContext ctx)
        {
            SqlExpr projection = select.SelectBody.Columns.First;
            if (projection is SqlExprAliasBase alias)
            {
                projection = alias.Expr;
            }

            List<SqlFunctionExpr> functions = new List<SqlFunctionExpr>();

            // The projection is added separately because the descendant walk excludes it, so a
            // bare COUNT(x) would otherwise not be seen.
            if (projection is SqlFunctionExpr directFunction)
            {
                functions.Add(directFunction);
            }

            functions.AddRange(projection
                .DescendentCompounds(includeSelf: false)
                .OfType<SqlFunctionExpr>());

            return functions.Any(function =>
                ctx.AggregateFunctionsInventory.Contains(
                    FunctionArgumentUtils.GetFunctionName(function, NameFormat.INVARIANT)));
        }

        /// <summary>
        /// Succeeds for a single-column SELECT with exactly one INTO target whose expression
        /// resolves to a non-empty name, and outputs that name without its qualifier. intoVariable
        /// stays null on every failing path.
        /// </summary>
        private static bool IsScalarSelectInto(
            SqlSelect select,
            [NotNullWhen(true)] out string intoVariable)
        {
            intoVariable = null;

            if (select.SelectBody != null
                && select.IsSingleColumnQuery()
                && select.TryGetIntoClause(out SqlInto into)
                && into.Arguments != null
                && into.Arguments.Count == 1
                && into.Arguments.First is SqlArgument argument)
            {
                intoVariable = NameManipulationUtils.GetExpressionName(
                    argument.Expr,
                    NameFormat.NULL_QUALIFIER);
            }

            return !string.IsNullOrEmpty(intoVariable);
        }

        /// <summary>
        /// Folds the statements from index to the end into one expression, returning null when they
        /// cannot be folded. A RETURN with a value folds to its value, and an IF is handed to
        /// FoldIf. Running past the end, or any other statement kind, gives null. Example: with [IF
        /// …, RETURN v] at index 0, FoldIf folds index 1 to v as the fallback.
        /// </summary>
        private static SqlExpr FoldTail(
            IReadOnlyList<ISqlStatement> statements,
            int index,
            string intoVariable,
            List<OraLiftedBodyStep> steps,
            ConditionColumnNamer namer,
            IReadOnlyDictionary<string, SqlSelect> cursors,
            OraToSnowContext ctx)
        {
            if (index >= statements.Count)
            {
                return null;
            }

            ISqlStatement statement = statements[index];

            if (statement is SqlReturnStatement returnStatement
                && returnStatement.ReturnValue.Value is SqlExpr returned)
            {
                // A RETURN that is followed by more statements is rejected.
                return index == statements.Count - 1 ? returned : null;
            }

            if (statement is SqlIfStatement branch)
            {
                return FoldIf(
                    branch,
                    statements,
                    index,
                    intoVariable,
                    steps,
                    namer,
                    cursors,
                    ctx);
            }

            return null;
        }

        /// <summary>
        /// The statements after the IF are folded first and act as its fallthrough. If that fold
        /// produced no steps, the IF and the fallback are tried as one CASE expression, where the
        /// fallback may be null. Otherwise, or if the CASE attempt fails, the branches become
        /// lifted steps and the fallback expression is the result.
        /// </summary>
        private static SqlExpr FoldIf(
            SqlIfStatement ifStatement,
            IReadOnlyList<ISqlStatement> statements,
            int index,
            string intoVariable,
            List<OraLiftedBodyStep> steps,
            ConditionColumnNamer namer,
            IReadOnlyDictionary<string, SqlSelect> cursors,
            OraToSnowContext ctx)
        {
            // A separate list keeps steps from the fallthrough out of the caller's list until the
            // whole fold succeeds.
            List<OraLiftedBodyStep> elseSteps = new List<OraLiftedBodyStep>();

            SqlExpr elseExpr = FoldTail(
                statements,
                index + 1,
                intoVariable,
                elseSteps,
                namer,
                cursors,
                ctx);

            // The CASE form is attempted only when the remainder needed no steps.
            if (elseSteps.Count == 0)
            {
                SqlExpr caseExpr = FoldIfIntoCase(ifStatement, intoVariable, elseExpr, cursors, ctx);
                if (caseExpr != null)
                {
                    return caseExpr;
                }
            }

            // The step-based path needs a fallback expression to return, so a remainder that could
            // not fold ends the attempt here.
            if (elseExpr == null)
            {
                return null;
            }

            List<OraLiftedBodyStep> branchSteps = FoldBranchesIntoSteps(ifStatement, intoVariable, namer, cursors, ctx);
            if (branchSteps == null)
            {
                return null;
            }

            // Branch steps are added before the remainder's steps, so they keep their source
            // order.
            steps.AddRange(branchSteps);
            steps.AddRange(elseSteps);

            return elseExpr;
        }
    }
}

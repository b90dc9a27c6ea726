namespace Miberia.Snow.TSqlToSnow.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.SymbolTable;
    using Miberia.AnsiSql.SymbolTable.Interfaces;
    using Miberia.Snow.AnsiToSnow.Utils;
    using Miberia.Snow.Common;
    using Miberia.Transact.Sql.Ast;
    using Operator = Miberia.Transact.Sql.Ast.Operator;
    using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

    /// <summary>
    /// Recognizes a T-SQL <c>SELECT</c> that accumulates rows into a local variable: string
    /// concatenation, a same-type integer sum, or a separator-reset concatenation over a variable that
    /// starts as NULL. Any other assignment form is not recognized.
    /// </summary>
    public static class TSqlSelectAccumulationShape
    {
        private const int ResetCallArgumentCount = 2;
        private const long UnsizedVariableLength = 1L;
        private const long MaxFiniteLength = 8000L;
        private const int MaxNationalLength = 4000;

        private static readonly HashSet<SqlType> NationalTypes = new()
        {
            SqlType.NChar,
            SqlType.NVarchar,
            SqlType.NText,
            SqlType.NString,
            SqlType.NChar,
            SqlType.NVarchar,
            SqlType.Xml,
        };

        /// <summary>
        /// Recognizes the concatenation accumulator <c>variable = variable + row</c>, the
        /// integer accumulator <c>variable = variable + integer-column</c>, and the reset form
        /// <c>variable = COALESCE(variable + separator, '') + row</c> (or <c>ISNULL</c>), which also
        /// requires an ORDER BY and a variable that starts as NULL. Every other assignment shape returns
        /// null. Operands holding subqueries, windowed expressions or aggregate calls are rejected.
        /// </summary>
        public static TSqlSelectAccumulationKind? Recognize(
            SqlSelect select,
            ICompound body,
            IReadOnlyDictionary<string, SqlDataType> declaredTypes,
            AnsiTypeSolver typeSolver,
            IAnsiSymbolResolver resolver,
            ISet<string> aggregateFunctions)
        {
            // Every later check relies on this chain split, on the admitted clauses and on the
            // variable's declared type; a variable with no recorded type is never recognized.
            if (!TryGetChain(select, out var variable, out var head, out var elements) ||
                !HasAdmittedClauses(select, variable) ||
                !elements.All(element => IsRowValue(element, aggregateFunctions)) ||
                declaredTypes.GetValueOrDefault(variable) is not { } variableType)
            {
                return null;
            }

            // When the head is the bare variable, the statement can only be a plain concatenation
            // or an integer sum; any other head must be the COALESCE/ISNULL reset form.
            if (IsVariable(head, variable))
            {
                if (IsConcatenationTarget(
                        variableType,
                        elements,
                        operand => ResolveOperandType(operand, select, typeSolver, resolver)))
                {
                    return TSqlSelectAccumulationKind.Concatenation;
                }

                // An integer sum takes exactly one element, so @v = @v + a + b is not recognized
                // even when a and b are integers.
                return elements.Count == 1 &&
                       IsSameIntegerType(variableType, ResolveOperandType(elements[0], select, typeSolver, resolver))
                    ? TSqlSelectAccumulationKind.IntegerSum
                    : null;
            }

            // The reset form also needs an ORDER BY and proof that the variable starts as NULL,
            // because on the first row COALESCE(NULL + sep, '') yields '' and so no separator
            // comes before the first value.
            return GetOrderBy(select) is not null &&
                   TryGetResetSeparator(head, variable, out _) &&
                   IsConcatenationTarget(
                       variableType,
                       elements,
                       operand => ResolveOperandType(operand, select, typeSolver, resolver)) &&
                   StartsNull(body, select, variable)
                ? TSqlSelectAccumulationKind.ResetConcatenation
                : null;
        }

        public static bool NamesMatch(string left, string right)
            => left.Equals(right, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Splits <c>SELECT @variable = head + e1 + ... + en</c> into the variable, the innermost head
        /// and the elements in left-to-right order. No element may read the variable.
        /// </summary>
        public static bool TryGetChain(
            SqlSelect select,
            [NotNullWhen(true)] out string variable,
            [NotNullWhen(true)] out SqlExpr? head,
            [NotNullWhen(true)] out List<SqlExpr> elements)
        {
            (variable, head, elements) = (null, null, null);
            if (select.SelectBody is not { Columns.Count: 1 } body ||
                body.Columns[0] is not TSqlLocalVariableAssignExpression
                {
                    Variable: ISqlName variableName,
                    Expression: SqlPlus plus,
                    Operator.Kind: Operator.Assignment,
                })
            {
                return false;
            }

            var chainedElements = new List<SqlExpr>();
            // The parse nests SqlPlus to the left, so for @v + a + b + c the walk collects c, b, a
            // and stops at @v, which becomes the head.
            SqlExpr current = plus;
            while (current is SqlPlus item)
            {
                chainedElements.Add(item.Right);
                current = item.Left;
            }

            // Collected from right to left, so reversing gives the source order a, b, c.
            chainedElements.Reverse();
            var chainedVariable = variableName.GetName();
            // Only elements are checked; the head may read the variable, and for the accumulator
            // forms it must.
            if (chainedElements.Any(operand => Reads(operand, chainedVariable)))
            {
                return false;
            }

            variable = chainedVariable;
            head = current;
            elements = chainedElements;
            return true;
        }

        /// <summary>
        /// Returns the ORDER BY of the set query, or else the first ORDER BY among the select body clauses.
        /// </summary>
        public static SqlOrderBy? GetOrderBy(SqlSelect select)
            => select.OrderBy.HasValue
                ? select.OrderBy.Value
                : select.SelectBody?.SelectBodyClauses.OfType<SqlOrderBy>().FirstOrDefault();

        /// <summary>
        /// Proves that, among the top-level statements before the given SELECT, the variable is declared
        /// without an initial value and not referenced afterwards. Unknown containers and GOTO fail.
        /// </summary>
        public static bool StartsNull(ICompound body, SqlSelect select, string variable)
        {
            var statements = StatementsOf(body);
            // A GOTO anywhere in the body can jump over the declaration or reach the SELECT more
            // than once, so no start state is proven.
            if (statements is null ||
                body.DescendentCompounds(false).OfType<SqlGoto>().Any())
            {
                return false;
            }

            // The result follows the last DECLARE seen before the SELECT; any later statement that
            // names the variable, whether it reads or assigns it, clears the proof.
            var startsNull = false;
            foreach (var wrapper in statements)
            {
                var statement = SqlStatementUtils.GetStatement(wrapper);
                if (ReferenceEquals(statement, select))
                {
                    // Reaching the SELECT itself ends the scan; only statements before it count.
                    return startsNull;
                }

                if (statement is SqlDeclareStatement declaration &&
                    TryGetDeclaration(declaration, variable, out var declared))
                {
                    startsNull = !declared.AssignExpression.HasValue;
                    continue;
                }

                if (Reads(statement, variable))
                {
                    startsNull = false;
                }
            }

            // The SELECT was not found among the top-level statements, for example when it is
            // nested in an IF or a loop, so no start state is proven.
            return false;
        }

        /// <summary>
        /// Stored-procedure bodies and script batches are distinct statement containers, but the
        /// start check needs the same top-level order in both.
        /// </summary>
        private static IEnumerable<ISqlStatement>? StatementsOf(ICompound body)
            => body switch
            {
                TSqlRoutineBody routine => TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatements(routine),
                global::Miberia.Transact.Script.Ast.TSqlsBatch batch => batch.Statements
                    .OfType<global::Miberia.Transact.Script.Ast.TSqlsStat>()
                    .Select(statement => statement.Statement)
                    .OfType<ISqlStatement>(),
                _ => null,
            };

        /// <summary>
        /// Finds the declaration of the variable in a DECLARE statement, which may list several
        /// variables. Names compare case-insensitively.
        /// </summary>
        public static bool TryGetDeclaration(
            SqlDeclareStatement declaration,
            string variable,
            [NotNullWhen(true)] out SqlLocalVariableDeclare? local)
            => (local = declaration
                .DescendentCompounds(false)
                .OfType<SqlLocalVariableDeclare>()
                .FirstOrDefault(item => item.VariablesNames.Names.Any(name =>
                    NamesMatch(name.GetName(), variable))))
               is not null;

        /// <summary>
        /// Collects the declared data types of procedure parameters and DECLARE'd local variables,
        /// keyed case-insensitively by name.
        /// </summary>
        public static Dictionary<string, SqlDataType> DeclaredTypes(
            ICompound body,
            SqlParameterList? parameters)
        {
            // T-SQL variable names are case-insensitive; a later declaration of the same name
            // overwrites an earlier type.
            var types = new Dictionary<string, SqlDataType>(StringComparer.OrdinalIgnoreCase);
            foreach (var parameter in (parameters?.ParametersDeclarionList.OfType<TSqlProcedureParameter>()) ??
                                      Array.Empty<TSqlProcedureParameter>())
            {
                if (parameter.DataType is { } type)
                {
                    types[parameter.GetParameterName()] = type;
                }
            }

            // Locals are collected after parameters, so a local with the same name as a parameter
            // replaces its type.
            foreach (var local in body.DescendentCompounds(false).OfType<SqlLocalVariableDeclare>())
            {
                if (DeclaredType(local) is { } type)
                {
                    foreach (var name in local.VariablesNames.Names)
                    {
                        types[name.GetName()] = type;
                    }
                }
            }

            return types;
        }

        public static SqlDataType? DeclaredType(SqlLocalVariableDeclare local)
            => local.DataType.HasValue &&
               local.DataType.Value is SqlDataTypeAttribute { DataType: { } dataType }
                ? dataType
                : null;

        /// <summary>
        /// MAX is detected by TryGetDeclaredLength reporting long.MaxValue; the default of 0
        /// applies only to unsized declarations, which are therefore never MAX.
        /// </summary>
        public static bool IsMaxCharacterType(SqlDataType dataType)
            => dataType.Value is SqlType.NVarchar or SqlType.Varchar &&
               TSqlDataTypeSizeUtils.TryGetDeclaredLength(dataType, 0L, out var length) &&
               length == long.MaxValue;

        public static bool IsNationalType(SqlType type) => NationalTypes.Contains(type);

        /// <summary>
        /// Length of explicit VARCHAR/NVARCHAR declarations, an unsized one counting as 1. MAX,
        /// malformed, negative, zero, or over-8000 declarations have no fixed cut-off.
        /// </summary>
        public static int? CutLength(SqlDataType? dataType)
            => dataType?.Value is SqlType.NVarchar or SqlType.Varchar &&
               TSqlDataTypeSizeUtils.TryGetDeclaredLength(dataType, UnsizedVariableLength, out var length) &&
               length is >= 1 and <= MaxFiniteLength
                ? checked((int)length)
                : null;

        private static bool IsConcatenationTarget(
            SqlDataType variableType,
            List<SqlExpr> elements,
            Func<SqlExpr, SqlSymbolType?> resolveType)
        {
            if (!elements.All(element => IsCharacterOperand(element, resolveType)))
            {
                return false;
            }

            if (IsMaxCharacterType(variableType))
            {
                return true;
            }

            // A finite target longer than 4000 is admitted only when no element is national, since
            // a national element can make the concatenation national. For example VARCHAR(5000)
            // with an NVARCHAR element is rejected, and VARCHAR(3000) with the same element is
            // accepted.
            return CutLength(variableType) is { } length &&
                   (length <= MaxNationalLength || !elements.Any(element => IsNationalOperand(element, resolveType)));
        }

        private static bool IsNationalOperand(
            SqlExpr element,
            Func<SqlExpr, SqlSymbolType?> resolveType)
        {
            var type = resolveType(element);
            // An operand whose type cannot be resolved counts as national, so the length check
            // takes the stricter branch.
            return type is null || NationalTypes.Contains(type.Value);
        }

        /// <summary>
        /// Admits only FROM, WHERE and ORDER BY clauses without OFFSET or FETCH, and at most a plain
        /// literal TOP. No clause may read the variable, ORDER BY keys must read source columns, and with
        /// TOP those columns must not look like derived column names.
        /// </summary>
        private static bool HasAdmittedClauses(SqlSelect select, string variable)
        {
            var body = select.SelectBody!;
            // A FROM clause is required; a SELECT without one assigns only once and accumulates
            // nothing.
            if (body.FromClause is null ||
                select.ResultOffset.HasValue ||
                select.FetchFirstClause.HasValue ||
                body.SelectBodyClauses.Any(clause => clause
                    is not (SqlFromClause or SqlWhereClause or SqlOrderBy)) ||
                GetOrderBy(select) is TSqlOrderBy { ResultOffset.HasValue: true } or TSqlOrderBy { Fetch.HasValue: true } ||
                body.StartOptions.Count > 1 ||
                body.StartOptions.Count == 1 && !IsLiteralTop(body.StartOptions[0]))
            {
                return false;
            }

            if (body.SelectBodyClauses.Any(clause => Reads(clause, variable)) ||
                !OrdersByRowValues(GetOrderBy(select)))
            {
                return false;
            }

            // With TOP, the ordering decides which rows contribute, so keys that resemble
            // projected or derived names are refused.
            if (body.StartOptions.Count == 1 && !KeysNameOnlySourceColumns(GetOrderBy(select)))
            {
                return false;
            }

            // The set query's ORDER BY is checked on its own because it is not one of the body
            // clauses tested above.
            return !select.OrderBy.HasValue ||
                   !Reads(select.OrderBy.Value, variable);
        }

        /// <summary>
        /// Every ORDER BY key must be a stated direction over an expression that reads a source column.
        /// </summary>
        private static bool OrdersByRowValues(SqlOrderBy? orderBy)
            => orderBy is null ||
               TSqlForXmlElementOrder.CanBeStated(orderBy) &&
               orderBy.Columns.All(item => item is SqlOrderDirection
               {
                   // A key without an expression fails, and so does a key of literals or variables
                   // only, since that gives no row order.
                   Expr: { } expression,
               } && ReadsColumn(expression));

        private static bool KeysNameOnlySourceColumns(SqlOrderBy? orderBy)
            => orderBy is null ||
               orderBy.Columns.All(item => item is SqlOrderDirection
                   {
                       Expr: { } expression,
                   } &&
                   !ColumnNames(expression).Any(name => TSqlSelectAccumulationQuery.NamesLikeDerivedColumn(
                       TSqlParameterNameUtils.Normalize(name))));

        /// <summary>
        /// Only source column references count: function names and variables are not columns.
        /// </summary>
        private static bool ReadsColumn(SqlExpr expression)
            => ColumnNames(expression).Any();

        private static IEnumerable<ISqlName> ColumnNames(SqlExpr expression)
        {
            var nodes = expression.DescendentCompounds(false).Prepend(expression).ToList();
            // Reference equality keeps only the exact name nodes of function calls out, so a
            // column that shares a function's name text is still counted.
            var calledNames = new HashSet<object>(ReferenceEqualityComparer.Instance);
            foreach (var function in nodes.OfType<SqlFunctionExpr>())
            {
                // The Name of every function expression is assumed to be non-null.
                calledNames.UnionWith(function.Name!.DescendentCompounds(false).Prepend(function.Name));
            }

            // Names beginning with '@' are variables and empty names are not columns.
            return nodes.OfType<ISqlName>()
                .Where(name => !calledNames.Contains(name) &&
                               name.GetName() is { Length: > 0 } columnName && !columnName.StartsWith('@'));
        }

        /// <summary>
        /// Rejects operands that contain a subquery, a windowed (OVER) expression or an aggregate call.
        /// </summary>
        private static bool IsRowValue(SqlExpr element, ISet<string> aggregateFunctions)
            => !element.DescendentCompounds(false).Prepend(element).Any(node =>
                node is ISqlQuery ||
                node is SqlOverExpression ||
                node is SqlFunctionExpr function &&
                aggregateFunctions.Contains(function.GetFunctionName()));

        /// <summary>
        /// PERCENT and WITH TIES make the row count depend on data, so only a plain count is
        /// allowed.
        /// </summary>
        private static bool IsLiteralTop(ISqlSelectBodyStartOption option)
        {
            if (option is not TSqlTopClause { Percent.HasValue: false, WithTies.HasValue: false, } top)
            {
                return false;
            }

            var value = top.Expression;
            // Redundant parentheses such as TOP ((5)) are unwrapped; a parenthesized list with
            // more than one item fails.
            while (value is SqlParenthesizedExpr { Expr: { Count: 1, } inner })
            {
                value = inner[0];
            }

            return value is SqlLiteralExpr
            {
                // A signed literal with an explicit sign, such as -1 or +1, is rejected, and so is
                // any expression that is not a literal.
                Literal.Kind: LiteralKind.NumericLiteral
                or LiteralKind.Decimal,
            } and not SqlSignedNumericLiteral { Sign.HasValue: true };
        }

        /// <summary>
        /// Matches <c>COALESCE(variable + separator, '')</c> or <c>ISNULL(variable + separator, '')</c>,
        /// where the separator is a string literal, and the same calls over the bare variable, which
        /// have no separator. Other shapes fail.
        /// </summary>
        private static bool TryGetResetSeparator(SqlExpr head, string variable, out SqlExpr? separator)
        {
            separator = null;
            if (head is not SqlFunctionExpr
                {
                    // The call must have exactly two arguments, so a three-argument COALESCE is
                    // not a reset.
                    ArgumentList.Arguments: { Count: 2 } arguments,
                } function ||
                function.GetName() is not { } functionName ||
                !(functionName.GetName() is { } name &&
                  (NamesMatch(name, "COALESCE") || NamesMatch(name, "ISNULL"))) ||
                FunctionArgumentUtils.ToRegularArgument(arguments[0])?.Expr is not { } expression ||
                FunctionArgumentUtils.ToRegularArgument(arguments[1])?.Expr is not { } text ||
                !Utilities.TSqlStringLiteral.TryGetValue(text, out var stringText) ||
                stringText.Length != 0)
            {
                return false;
            }

            // COALESCE(@v, '') is accepted without a separator, so separator stays null.
            if (IsVariable(expression, variable))
            {
                return true;
            }

            // Only variable + string literal is a separator; @v + col or a longer chain fails.
            if (expression is not SqlPlus { Left: { } left, Right: { } right } ||
                !IsVariable(left, variable) ||
                !Utilities.TSqlStringLiteral.TryGetValue(right, out _))
            {
                return false;
            }

            separator = right;
            return true;
        }

        /// <summary>
        /// An operand counts as character data when its resolved type is a character type.
        /// </summary>
        private static bool IsCharacterOperand(
            SqlExpr element,
            Func<SqlExpr, SqlSymbolType?> resolveType)
        {
            var type = resolveType(element);
            return type is not null && TSqlPlusSemantics.IsCharacterType(type.Value);
        }

        /// <summary>
        /// Only the same canonical integer type on both sides is admitted.
        /// </summary>
        private static bool IsSameIntegerType(
            SqlDataType variableType,
            SqlSymbolType? elementType)
            => elementType is not null &&
               CanonicalInteger(variableType.Value) is { } expected &&
               CanonicalInteger(elementType.Value) == expected;

        /// <summary>
        /// INT and INTEGER are the same type, so either spelling matches the other; SMALLINT,
        /// TINYINT and non-integers give null and fail.
        /// </summary>
        private static SqlType? CanonicalInteger(SqlType type) => type switch
        {
            SqlType.Bigint => SqlType.Bigint,
            SqlType.Int or SqlType.Integer => SqlType.Int,
            _ => null,
        };

        /// <summary>
        /// Resolves an operand's type from its projected source column when it has one, otherwise
        /// through the type solver.
        /// </summary>
        private static SqlSymbolType? ResolveOperandType(
            SqlExpr operand,
            SqlSelect select,
            AnsiTypeSolver typeSolver,
            IAnsiSymbolResolver resolver)
            => global::Miberia.Transact.SymbolTable.TSqlProjectedColumnSource.TryGetSource(
                    operand,
                    select,
                    out var tableName,
                    out var columnPath)
                ? TSqlBitCharacterRendering.ResolveSourceColumnType(tableName, columnPath, resolver)
                : typeSolver.GetType(operand, key => resolver.GetSymbol(key), null, true);

        private static bool IsVariable(SqlExpr expression, string variable)
            => expression is ISqlName name && NamesMatch(name.GetName(), variable);

        /// <summary>
        /// Whether the node is, or contains, a name that matches the variable.
        /// </summary>
        private static bool Reads(ICompound root, string variable)
            => root is ISqlName name && NamesMatch(name.GetName(), variable) ||
               root.DescendentCompounds(false).OfType<ISqlName>()
                   .Any(name => NamesMatch(name.GetName(), variable));
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Ora.SymbolTable;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Hoists bind-position expressions of a dynamic SQL USING clause into plain scalar variables.
/// </summary>
/// <remarks>
/// <para>
/// Snowflake rejects non-scalar SQL query parameters. Each argument that is not a bare variable reference is
/// declared as a counter-named plain local variable (<c>sc_using_bind_&lt;n&gt;</c>, one counter shared by every
/// hoisted variable family) initialized with the converted expression, and the statement references the variable.
/// </para>
/// <para>
/// The hoist is skipped when the argument's type cannot be resolved — the argument passes through as it was
/// translated. A type that cannot be derived from the expression's shape, the collection element or the record
/// field is never guessed.
/// </para>
/// </remarks>
public static class OraUsingClauseBindHoistHelper
{
    /// <summary>Prefix of the hoisted bind-variable names; the counter is shared across all hoisted variables.</summary>
    public const string HoistedBindVariablePrefix = "sc_using_bind_";

    // Snowflake NUMBER() bounds; the exact-numeric declared type is derived from the value's own digits.
    private const int ExactNumericPrecision = 38;
    /// <summary>
    /// A scale of at most 37 always leaves at least one integer digit within the 38-digit
    /// precision.
    /// </summary>
    private const int MaxExactNumericScale = ExactNumericPrecision - 1;

    private enum BindTypeFamily
    {
        Character,
        ExactNumeric,
        ApproximateNumeric,
        Timestamp,
    }

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Returns whether an argument is already a plain scalar variable reference, i.e. safe to use as a
    /// bind parameter without hoisting.
    /// </summary>
    public static bool IsBindableAsIs(SqlExpr originalArgument, SqlExpr transformedArgument)
    {
        // Both forms must be bare names. The translation may have turned a bare Oracle name into a
        // non-scalar expression, and that case still needs hoisting.
        return IsBareVariableReference(originalArgument) && IsBareVariableReference(transformedArgument);
    }

    /// <summary>
    /// Builds the hoisted declaration and the reference substituted for a non-bare transformed argument.
    /// </summary>
    /// <returns>False when the argument's type cannot be resolved; the caller passes the argument through as it was translated.</returns>
    public static bool TryBuildHoistedBind(SqlExpr transformedArgument, SqlExpr originalArgument,
        OraToSnowContext ctx,
        out SqlSingleNameExpr reference, out SqlStat declaration)
    {
        reference = null;
        declaration = null;
        var dataType = TryResolveBindDataType(originalArgument, ctx);
        // A null type means the argument is left as translated, with no declaration and no
        // reference.
        if (dataType == null)
        {
            return false;
        }
        declaration = BuildCounterNamedDeclaration(HoistedBindVariablePrefix, dataType, transformedArgument, ctx, out reference);
        return true;
    }

    /// <summary>
    /// Declares a counter-named variable as an inline statement.
    /// </summary>
    /// <remarks>
    /// The counter is shared by every caller. The variable's initializer is evaluated where the declaration is
    /// placed, before the statement that references it.
    /// </remarks>
    public static SfInlineDeclaration BuildCounterNamedDeclaration(
        string variablePrefix, SqlDataType dataType, SqlExpr initializer, OraToSnowContext ctx, out SqlSingleNameExpr reference)
    {
        // The counter is incremented before the name is formed, so the first hoisted variable is
        // sc_using_bind_1. Because the counter is shared across prefixes, names never repeat
        // within one context.
        ctx.UsingClauseBindCounter = ctx.UsingClauseBindCounter + 1;
        var variableName = $"{variablePrefix}{ctx.UsingClauseBindCounter}";
        var assignment = Sql.LocalVariableAssignExpression(Sql.AssignEqual(Sql.AssignOperator(AssignOperators.ColonAssign)), initializer);
        reference = Sql.SingleNameExpr(variableName);
        var declare = Sql.LocalVariableDeclare(
            Sql.NameList(new List<SqlName> { Sql.SimpleName(variableName) }),
            Sql.DataTypeAttribute(dataType),
            assignment);
        return Sf.InlineDeclaration(declare);
    }

    /// <summary>
    /// Walks the parent chain from the innermost enclosing statement outward. The first executable body
    /// above it, or the body of an injected loop, decides: the position is injectable when that statement list
    /// holds the statement itself.
    /// </summary>
    public static bool IsInjectablePosition(OraToSnowContext ctx)
    {
        ArrayList<Compound>.Array parents = ctx.GetParents();
        ISqlStatementWithTermination statement = null;
        // The parents are walked from the innermost outward. The first node that is a terminated
        // statement is the statement being converted. Every later node is tested as a possible
        // host list, and the first list found decides the result.
        for (int index = 0; index < parents.Count; index++)
        {
            if (statement == null)
            {
                statement = parents[index] as ISqlStatementWithTermination;
            }
            else
            {
                // The node after the current one is passed as the owner, so a loop body can be
                // checked against the kind of loop that contains it.
                var injected = InjectedStatements(parents[index], index + 1 < parents.Count ? parents[index + 1] : null, ctx);
                if (injected != null)
                {
                    // Reference equality means only a statement sitting directly in that list
                    // counts. A statement nested deeper inside another statement in the list makes
                    // the position not injectable.
                    return injected.Any(stat => ReferenceEquals(stat, statement));
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Appends, as statements, the hoisted declarations recorded on the nodes owned by a transformed statement.
    /// </summary>
    public static void InjectHoistedBinds(List<ISqlStatement> statements, ISqlStatement transformedStatement, IDecorable instance)
    {
        foreach (var node in OwnedNodes(transformedStatement))
        {
            var declarations = OraDecorations.GetUsingClauseBindDeclarations(node, instance);
            if (declarations == null)
            {
                continue;
            }
            foreach (var declaration in declarations)
            {
                statements.Add(Sf.Stat(declaration, true));
            }
        }
    }

    /// <summary>
    /// Copies a loop's statements, each preceded by the hoisted declarations it needs.
    /// </summary>
    public static List<ISqlStatement> WithHoistedBinds(IEnumerable<ISqlStatement> loopStatements, IDecorable instance)
    {
        var statements = new List<ISqlStatement>();
        foreach (var statement in loopStatements)
        {
            // Declarations are added before their statement, so each initializer runs first and
            // the variable is set when the statement reads it.
            InjectHoistedBinds(statements, statement, instance);
            statements.Add(statement);
        }
        return statements;
    }

    /// <summary>
    /// The statement lists the walk of <see cref="IsInjectablePosition"/> reads: an executable body's own
    /// statements, or the statements of an injected loop outside a pipelined table function. Null otherwise.
    /// </summary>
    private static IEnumerable<ISqlStatement> InjectedStatements(object node, object owner, OraToSnowContext ctx)
    {
        switch (node)
        {
            case OraPlBody body:
                return body.Stats;
            // Loop bodies inside a pipelined table function never serve as injection targets. Only
            // loops accepted by IsInjectedLoop do.
            case SqlBaseLoopBody loopBody when !ctx.IsInsidePipelinedTableFunction && IsInjectedLoop(owner):
                return loopBody.Statements;
            default:
                return null;
        }
    }

    /// <summary>
    /// Whether a loop is a cursor FOR loop or a numeric FOR loop with a stepped control.
    /// </summary>
    public static bool IsInjectedLoop(object owner)
    {
        // A numeric FOR loop counts only when its first iteration control is stepped. Other
        // numeric FOR loops are not injection targets.
        return owner is OraPlCursorForLoop || (owner is OraPlForLoopStatement numericFor && numericFor.Iterator.IterationCtlSeq.First.IterationControl is OraPlSteppedControl);
    }

    /// <summary>
    /// The node and its content, descended without crossing a statement boundary.
    /// </summary>
    public static IEnumerable<ICompound> OwnedNodes(ICompound node)
    {
        yield return node;
        foreach (var child in node.Children(false))
        {
            // A nested statement is not descended into, so its declarations stay with that
            // statement and are injected before it, not before the enclosing one.
            if (child is ISqlStatementWithTermination)
            {
                continue;
            }
            foreach (var owned in OwnedNodes(child))
            {
                yield return owned;
            }
        }
    }

    /// <summary>
    /// Resolves the hoisted variable's declared type from the Oracle argument: a literal's own family, an
    /// associative-array element's type, or a record field's type. An unresolvable type is left null rather
    /// than guessed.
    /// </summary>
    private static SqlDataType TryResolveBindDataType(SqlExpr expression, OraToSnowContext ctx)
    {
        // Literals are checked first. A signed literal such as -3 is typed from its digits after
        // the sign is unwrapped.
        if (TryResolveLiteralFamily(expression) is { } literalFamily)
        {
            return DataTypeOf(literalFamily, LiteralExactNumericScale(expression), LiteralIntegerDigits(expression));
        }
        if (expression is SqlFunctionExpr elementAccess)
        {
            var elementType = ResolveAssociativeElementType(elementAccess, ctx);
            // A resolved element type still needs a family and a numeric shape, or no type is
            // produced.
            return elementType == null ? null : DeclaredDataTypeOf(elementType);
        }
        if (expression is SqlMemberAccessExpr recordAccess
            && recordAccess.Owner is SqlSingleNameExpr recordOwner
            && recordOwner.Names.Count() == 1)
        {
            var fieldType = ResolveRecordFieldType(recordAccess, recordOwner, ctx);
            // The owner must be a single-part name for the record lookup to apply.
            return fieldType == null ? null : DeclaredDataTypeOf(fieldType);
        }
        return null;
    }

    /// <summary>
    /// Declared type of a symbol type from its family and the scale and integer digits of its declared size.
    /// Null when either is unknown.
    /// </summary>
    private static SqlDataType DeclaredDataTypeOf(SqlSymbolType type)
    {
        if (MapToFamily(type) is not { } family || DeclaredNumericShape(type) is not { } shape)
        {
            return null;
        }
        return DataTypeOf(family, shape.Scale, shape.IntegerDigits);
    }

    /// <summary>
    /// Resolves the element type of an associative-array accessor. No type is invented when the collection's
    /// element type is unknown.
    /// </summary>
    private static SqlSymbolType ResolveAssociativeElementType(SqlFunctionExpr elementAccess, OraToSnowContext ctx)
    {
        // The accessor check only gates the lookup, and its outputs are discarded. The element
        // type is read by the collection's name.
        if (!OraCollectionHelper.TryGetAssociativeElementAccess(elementAccess, ctx, out _, out var key, out _))
        {
            return null;
        }
        return OraCollectionHelper.TryGetAssociativeCollectionElementType(elementAccess.Name, ctx.SymbolResolver, out var elementType)
            ? elementType
            : null;
    }

    /// <summary>
    /// Spells a declared type from its family. An exact numeric is declared with the fixed <c>38</c> precision
    /// and the given scale; it is null when the scale is unknown, negative, wider than <c>37</c>, or leaves too
    /// few digits for the integer part. Approximate numerics and timestamps carry no written scale.
    /// </summary>
    private static SqlDataType DataTypeOf(BindTypeFamily family, int? exactNumericScale, int? integerDigits)
    {
        switch (family)
        {
            case BindTypeFamily.Character:
                return CharacterType();
            case BindTypeFamily.ApproximateNumeric:
                return ApproximateNumericType();
            case BindTypeFamily.Timestamp:
                return TimestampType();
        }
        // The exact-numeric type is withheld when the scale is unknown or the digits do not fit in
        // 38. For example, 12.5 has scale 1 and 2 integer digits, 1 + 2 = 3 ≤ 38, so it becomes
        // NUMBER(38,1). A literal with 30 integer digits and 9 fraction digits gives 39 > 38, so
        // it is not hoisted. When the integer digit count is unknown, only the scale bound
        // applies.
        if (exactNumericScale is not { } scale || scale < 0 || scale > MaxExactNumericScale
            || (integerDigits is { } digits && digits + scale > ExactNumericPrecision))
        {
            return null;
        }
        return ExactNumericType(scale);
    }

    /// <summary>
    /// Strips an unparenthesized leading sign so a constant's written form can be read off its digits.
    /// </summary>
    private static SqlExpr UnwrapSign(SqlExpr expression)
    {
        return expression is SqlNegate negate ? negate.Expr
            : expression is SqlPositive positive ? positive.Expr
            : expression;
    }

    /// <summary>
    /// The family of a literal argument, read after unwrapping a leading sign. Null for anything that is
    /// not a literal.
    /// </summary>
    private static BindTypeFamily? TryResolveLiteralFamily(SqlExpr expression)
    {
        // An Oracle q-string is character data.
        if (expression is OraQStringLiteralExpr)
        {
            return BindTypeFamily.Character;
        }
        if (UnwrapSign(expression) is not SqlLiteralExpr literal)
        {
            return null;
        }
        switch (literal.Literal.Kind)
        {
            case LiteralKind.Blob:
            case LiteralKind.AnsiStr:
            case LiteralKind.NlString:
            case LiteralKind.NLiteral:
                return BindTypeFamily.Character;
            case LiteralKind.Integer:
            case LiteralKind.Decimal:
            case LiteralKind.Float:
            case LiteralKind.Number:
            case LiteralKind.Dec:
            case LiteralKind.Double:
                // Float and Double literals fall in the exact family too. When their text holds an
                // exponent, the scale comes back null, and such literals are not hoisted.
                return BindTypeFamily.ExactNumeric;
            case LiteralKind.Timestamp:
            case LiteralKind.Date:
            case LiteralKind.DateTime:
                return BindTypeFamily.Timestamp;
            default:
                return null;
        }
    }

    /// <summary>
    /// The written scale of an exact numeric literal — <c>1</c> for <c>0.1</c>, <c>0</c> for an integer.
    /// Forms with non-digit text carry no decimal scale.
    /// </summary>
    private static int? LiteralExactNumericScale(SqlExpr expression)
    {
        if (UnwrapSign(expression) is not SqlLiteralExpr literal)
        {
            return null;
        }
        // Leading sign characters in the literal text are dropped as well, so "+5" and "-5" read
        // like "5".
        var text = literal.Literal.Text.TrimStart('+', '-');
        var decimalPoint = text.IndexOf('.');
        if (decimalPoint < 0)
        {
            // Without a decimal point the text must be digits only to count as zero-scale.
            return text.Length == 0 || !text.All(char.IsDigit) ? null : 0;
        }
        var fraction = text[(decimalPoint + 1)..];
        // A missing integer part, an empty fraction or any non-digit is no recognized decimal-literal form.
        return decimalPoint == 0 || fraction.Length == 0 || !fraction.All(char.IsDigit) || !text[..decimalPoint].All(char.IsDigit)
            ? null
            : fraction.Length;
    }

    /// <summary>
    /// The integer digit count of an exact numeric literal's written form (<c>2</c> for <c>12.5</c>,
    /// leading zeros stripped). Forms with non-digit text are not digit-countable.
    /// </summary>
    private static int? LiteralIntegerDigits(SqlExpr expression)
    {
        if (UnwrapSign(expression) is not SqlLiteralExpr literal)
        {
            return null;
        }
        var text = literal.Literal.Text.TrimStart('+', '-');
        var decimalPoint = text.IndexOf('.');
        var integerPart = decimalPoint < 0 ? text : text[..decimalPoint];
        // Digits only: any other form (x'A1', 0xBF) is not digit-countable.
        if (integerPart.Length == 0 || !integerPart.All(char.IsDigit))
        {
            return null;
        }
        var significant = integerPart.TrimStart('0');
        // Leading zeros are not counted. "007.5" gives 1, and "000" gives 0 rather than null.
        return significant is { Length: > 0 } ? significant.Length : 0;
    }

    private static SqlDataType CharacterType()
    {
        return Sql.SimpleDataType(Sql.TypeAliasKeyword(global::Miberia.AnsiSql.AST.SqlTypeAlias.Varchar), null);
    }

    /// <summary>
    /// The declared exact-numeric type: the fixed <c>38</c> precision with the value's own scale.
    /// </summary>
    private static SqlDataType ExactNumericType(int scale)
    {
        return Sql.SimpleDataType(
            Sql.TypeAliasKeyword(global::Miberia.AnsiSql.AST.SqlTypeAlias.Numeric),
            Sql.DataTypeSize(Sql.LiteralPrecision(ExactNumericPrecision), true, Sql.LiteralPrecision(scale)));
    }

    private static SqlDataType ApproximateNumericType()
    {
        return Sql.SimpleDataType(Sql.TypeAliasKeyword(global::Miberia.AnsiSql.AST.SqlTypeAlias.Float), null);
    }

    private static SqlDataType TimestampType()
    {
        return Sql.SimpleDataType(Sql.TypeAliasKeyword(global::Miberia.AnsiSql.AST.SqlTypeAlias.Timestamp_Ntz), null);
    }

    /// <summary>
    /// Returns whether an expression is a plain single-part identifier reference other than <c>NULL</c>.
    /// </summary>
    private static bool IsBareVariableReference(SqlExpr expression)
    {
        if (expression is not SqlSingleNameExpr nameExpr)
        {
            return false;
        }
        if (nameExpr.Names.Count() != 1)
        {
            return false;
        }
        // An unquoted NULL parses as a single name but is no variable, so it is not treated as
        // bindable as-is.
        return !string.Equals(nameExpr.GetName(), "NULL", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The resolved data type of a record-field access <c>owner.field</c>: the cursor's own column type when
    /// the owner is a cursor FOR record, else the solved type of the access when the owner is a declared
    /// record variable.
    /// </summary>
    private static SqlSymbolType ResolveRecordFieldType(SqlMemberAccessExpr access, SqlSingleNameExpr owner,
        OraToSnowContext ctx)
    {
        // The cursor FOR loop record is tried first, so a loop record named like a declared record
        // resolves through the cursor's columns.
        if (TryGetEnclosingCursorLoop(owner, ctx) is { } forLoop)
        {
            return ResolveCursorColumnType(forLoop, access.Member, ctx);
        }
        // Only an owner declared as a record type resolves through the type solver.
        if (!OraTypeSolver.Instance.IsType(owner,
                key => ctx.SymbolResolver.GetSymbol(key), out _,
                typeof(IOraRecordCustomTypeSymbol)))
        {
            return null;
        }
        return ResolveSolvedType(access, ctx);
    }

    private static OraPlCursorForLoop TryGetEnclosingCursorLoop(SqlSingleNameExpr name, OraToSnowContext ctx)
    {
        var sought = name.GetName();
        foreach (var parent in ctx.GetParents())
        {
            // Names are compared case-insensitively, matching unquoted Oracle identifiers. The
            // innermost matching loop wins.
            if (parent is OraPlCursorForLoop forLoop && string.Equals(forLoop.CursorName.GetName(), sought, StringComparison.OrdinalIgnoreCase))
            {
                return forLoop;
            }
        }
        return null;
    }

    /// <summary>
    /// The type of a cursor FOR record's column: the cursor definition's own select-list column (a
    /// column, or an aliased expression's own resolution), or the inline query's select list for a
    /// <c>FOR R IN (SELECT ...)</c> loop.
    /// </summary>
    private static SqlSymbolType ResolveCursorColumnType(OraPlCursorForLoop forLoop, SqlSimpleName field, OraToSnowContext ctx)
    {
        var columnName = field.GetName();
        // Value1 holds a named cursor, resolved from its declaration in an enclosing block. Value2
        // holds an inline query.
        if (forLoop.CursorOrSelect.Value1 is { } parameters)
        {
            var definition = FindCursorDefinition(ctx, parameters.CursorName.GetName());
            if (definition == null)
            {
                return null;
            }
            var select = UnwrapSelect(definition.SelectQuery.QueryExpression);
            return select == null ? null : ResolveColumnTypeFromSelect(select, columnName, ctx);
        }
        if (UnwrapSelect(forLoop.CursorOrSelect.Value2) is { } inlineSelect)
        {
            return ResolveColumnTypeFromSelect(inlineSelect, columnName, ctx);
        }
        return null;
    }

    private static OraPlCursorDefinition FindCursorDefinition(OraToSnowContext ctx, string cursorName)
    {
        foreach (var parent in ctx.GetParents())
        {
            SqlDeclareStatement declareSection;
            switch (parent)
            {
                case OraPlSqlBlock block:
                    declareSection = block.DeclareSection.Value;
                    break;
                case OraPlProcedureDeclareSectionBody procedureDeclare:
                    declareSection = procedureDeclare.DeclareSection.Value as SqlDeclareStatement;
                    break;
                default:
                    declareSection = null;
                    break;
            }
            // Declaration items may be wrapped with their semicolon and are unwrapped before
            // matching. The innermost declare section holding the cursor wins.
            var definition = declareSection?.Value.Value?.GetDeclarationItems()
                .Select(item => item is SqlDeclarationItemWithSemiColon withSemicolon ? withSemicolon.Item : item)
                .OfType<OraPlCursorDefinition>()
                .FirstOrDefault(cursor => string.Equals(cursor.GetName()?.GetName(), cursorName, StringComparison.OrdinalIgnoreCase));
            if (definition != null)
            {
                return definition;
            }
        }
        return null;
    }

    private static SqlSymbolType ResolveColumnTypeFromSelect(SqlSelect select, string fieldName, OraToSnowContext ctx)
    {
        foreach (var item in select.SelectBody.Columns)
        {
            string columnName;
            SqlExpr expression;
            switch (item)
            {
                case SqlExprAliasBase aliased:
                    columnName = aliased.GetAliasName();
                    expression = aliased.GetExpression();
                    break;
                case SqlSingleNameExpr nameExpr:
                    columnName = nameExpr.GetName();
                    expression = nameExpr;
                    break;
                default:
                    columnName = null;
                    expression = item;
                    break;
            }
            // A column with no alias that is not a plain name has no name to match and is skipped.
            // The first matching column decides the type.
            if (columnName == null || !string.Equals(columnName, fieldName, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            // A plain column reference is typed from its base table when possible. Otherwise, as
            // for any other expression, the type solver decides.
            if (expression is SqlSingleNameExpr columnRef
                && ResolveColumnTypeFromTable(select, columnRef.GetName(), ctx) is { } columnType)
            {
                return columnType;
            }
            return ResolveSolvedType(expression, ctx);
        }
        return null;
    }

    /// <summary>
    /// The declared type of the named column in a cursor's own single base table.
    /// </summary>
    private static SqlSymbolType ResolveColumnTypeFromTable(SqlSelect select, string columnName, OraToSnowContext ctx)
    {
        // Only a single table source is used. Joins and other sources leave the type to the
        // solver.
        if (select.SelectBody.FromClause?.SingleTableSource is not ISqlSingleTableReference reference)
        {
            return null;
        }
        var tableName = reference.GetBaseTableName().GetName();
        // The table name is looked up as written, then qualified with the current implicit schema.
        var table = ctx.SymbolResolver.GetSymbol<ITableSymbol>(tableName)
            ?? ctx.SymbolResolver.GetSymbol<ITableSymbol>(ctx.CurrentImplicitSchema + "." + tableName);
        return table?.NamedSymbols().OfType<IColumnSymbol>()
            .FirstOrDefault(column => string.Equals(column.Name, columnName, StringComparison.OrdinalIgnoreCase))
            ?.Type;
    }

    private static SqlSelect UnwrapSelect(ISqlQuery query)
    {
        // Nested, parenthesized queries are peeled until a plain select is reached. Any other
        // query form yields null.
        while (true)
        {
            switch (query)
            {
                case SqlSelect select:
                    return select;
                case OraNestedQuery nested:
                    query = nested.GetInnerQuery();
                    continue;
                default:
                    return null;
            }
        }
    }

    private static (int Scale, int? IntegerDigits)? DeclaredNumericShape(SqlSymbolType type)
    {
        var size = type.Size;
        if (size == null)
        {
            return null;
        }
        if (size.HasScale)
        {
            var scale = (int)size.Scale;
            // With a declared scale, the integer digits are precision minus scale, floored at 0.
            // NUMBER(10,2) gives scale 2 and 8 integer digits, and NUMBER(5,7) gives scale 7 and 0
            // integer digits. A scale without a precision leaves the integer digits unknown.
            return (scale, size.HasPrecision ? Math.Max((int)size.Precision - scale, 0) : null);
        }
        // A precision without a scale is read as an integer, so NUMBER(9) gives scale 0 and 9
        // integer digits. When there is no size at all, the shape is null, and DeclaredDataTypeOf
        // then returns null for every family, character types included.
        return size.HasPrecision ? (0, (int)size.Precision) : null;
    }

    private static SqlSymbolType ResolveSolvedType(SqlExpr expression, OraToSnowContext ctx)
    {
        return OraTypeSolver.Instance.GetType(expression, key => ctx.SymbolResolver.GetSymbol(key));
    }

    private static BindTypeFamily? MapToFamily(SqlSymbolType type)
    {
        // The symbol type's value is first read as an Oracle type. Values not listed here are
        // mapped through the ANSI type enum.
        global::Miberia.Ora.Sql.Ast.OraType oraType = (global::Miberia.Ora.Sql.Ast.OraType)type.Value;
        switch (oraType)
        {
            case global::Miberia.Ora.Sql.Ast.OraType.Varchar2:
            case global::Miberia.Ora.Sql.Ast.OraType.NVarchar2:
                return BindTypeFamily.Character;
            case global::Miberia.Ora.Sql.Ast.OraType.Natural:
            case global::Miberia.Ora.Sql.Ast.OraType.Number:
            case global::Miberia.Ora.Sql.Ast.OraType.BinaryInteger:
            case global::Miberia.Ora.Sql.Ast.OraType.PlsInteger:
                return BindTypeFamily.ExactNumeric;
            case global::Miberia.Ora.Sql.Ast.OraType.BinaryDouble:
                return BindTypeFamily.ApproximateNumeric;
        }

        return MapAnsiTypeToFamily(type.Value);
    }

    private static BindTypeFamily? MapAnsiTypeToFamily(global::Miberia.AnsiSql.AST.SqlType type)
    {
        switch (type)
        {
            case global::Miberia.AnsiSql.AST.SqlType.Char:
            case global::Miberia.AnsiSql.AST.SqlType.Character:
            case global::Miberia.AnsiSql.AST.SqlType.CharacterVarying:
            case global::Miberia.AnsiSql.AST.SqlType.CharVarying:
            case global::Miberia.AnsiSql.AST.SqlType.NChar:
            case global::Miberia.AnsiSql.AST.SqlType.NCharVarying:
            case global::Miberia.AnsiSql.AST.SqlType.NText:
            case global::Miberia.AnsiSql.AST.SqlType.NVarchar:
            case global::Miberia.AnsiSql.AST.SqlType.Text:
            case global::Miberia.AnsiSql.AST.SqlType.Varchar:
                return BindTypeFamily.Character;
            case global::Miberia.AnsiSql.AST.SqlType.Bigint:
            case global::Miberia.AnsiSql.AST.SqlType.Int:
            case global::Miberia.AnsiSql.AST.SqlType.Integer:
            case global::Miberia.AnsiSql.AST.SqlType.Bit:
            case global::Miberia.AnsiSql.AST.SqlType.Smallint:
            case global::Miberia.AnsiSql.AST.SqlType.Tinyint:
            case global::Miberia.AnsiSql.AST.SqlType.Numeric:
            case global::Miberia.AnsiSql.AST.SqlType.ExactNumeric:
            case global::Miberia.AnsiSql.AST.SqlType.Dec:
            case global::Miberia.AnsiSql.AST.SqlType.Decimal:
                return BindTypeFamily.ExactNumeric;
            case global::Miberia.AnsiSql.AST.SqlType.Double:
            case global::Miberia.AnsiSql.AST.SqlType.Float:
            case global::Miberia.AnsiSql.AST.SqlType.Real:
                return BindTypeFamily.ApproximateNumeric;
            case global::Miberia.AnsiSql.AST.SqlType.Date:
            case global::Miberia.AnsiSql.AST.SqlType.Datetime:
            case global::Miberia.AnsiSql.AST.SqlType.SmallDateTime:
            case global::Miberia.AnsiSql.AST.SqlType.Time:
            case global::Miberia.AnsiSql.AST.SqlType.Timestamp:
                return BindTypeFamily.Timestamp;
            default:
                return null;
        }
    }
}

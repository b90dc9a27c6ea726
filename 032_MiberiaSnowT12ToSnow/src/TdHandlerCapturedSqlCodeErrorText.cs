/*
 * Recognizes, inside an exception handler, a single-row lookup of message text in dbc.ErrorMsgs
 * keyed by a variable just set from SQLCODE, and turns it into an assignment that slices SQLERRM
 * instead. Decorate runs during pre-processing. It parses the SELECT body, confirms the enclosing
 * statement is that SELECT (optionally under a row access lock), and checks that the handler's
 * earlier statements copy SQLCODE into the key. It then stores the target name and an encoded
 * slice as decorations on the statement. The replacer side reads them back through TryRead,
 * CanRewrite and IsRewrittenLookup, and Build produces the replacement, so Decorate must have run
 * on the same item instance first.
 */
namespace Miberia.Snow.T12ToSnow;

public static class TdHandlerCapturedSqlCodeErrorText
{
    private const string ErrorCodeColumn = "ErrorCode";
    private const string ErrorMsgsTable = "ErrorMsgs";
    private const string ErrorTextColumn = "ErrorText";
    /// <summary>
    /// Length used when the bare ErrorText column is projected, so the result becomes a slice from
    /// position 1 of 255 characters.
    /// </summary>
    private const int ErrorTextCharacterLength = 255;
    /// <summary>
    /// The unit-separator control character joins function name, start and length into one
    /// decoration string; digits and the two accepted function names never contain it, so splitting
    /// yields exactly three parts.
    /// </summary>
    private const char SliceSeparator = '\u001F';

    /// <summary>
    /// Checks run in order: the SELECT shape, then the enclosing statement, then the handler
    /// history; any mismatch leaves the tree undecorated. Example: inside a handler, code = SQLCODE
    /// followed by SELECT SUBSTR(ErrorText, 1, 80) INTO msg FROM dbc.ErrorMsgs WHERE ErrorCode =
    /// code stores target msg and slice SUBSTR, 1, 80 on the enclosing statement.
    /// </summary>
    public static void Decorate(Miberia.T12Data.Sql.Ast.TdSelectBody body,
        T12PreProcessContext context,
        TdBindingTransformer bindingTransformer)
    {
        if (!TryReadLookup(body, out var keyName, out var targetName,
                out var functionName, out var start, out var length, bindingTransformer))
        {
            return;
        }

        // The nearest SqlSelect and TdStat ancestors must be this body's select and the statement
        // holding it; otherwise the body is nested in some other statement and is left alone.
        var ancestors = context.GetParents();
        var select = ancestors.FirstOfType<Miberia.AnsiSql.AST.SqlSelect>(context);
        var statement = ancestors.FirstOfType<Miberia.T12Data.Sql.Ast.TdStat>(context);
        if (select is null || statement is null || !IsCapturedLookupStatement(statement, select))
        {
            return;
        }

        // Only the nearest exception handler is searched, and within its statements the key must
        // have been copied from SQLCODE before the lookup.
        var handler = ancestors.FirstOfType<Miberia.AnsiSql.AST.SqlExceptionHandler>(context);
        if (handler is null ||
            !KeyIsCapturedSqlCode(HandlerStatements(handler), statement, select, keyName))
        {
            return;
        }

        // The slice is stored as one encoded string and is parsed back by TryParseSlice when the
        // replacer reads it.
        TdDecorations.SetHandlerCapturedSqlCodeErrorTextTarget(
            statement,
            context.ItemInstance,
            targetName,
            SliceText(functionName, start, length));
    }

    /// <summary>
    /// True only when the statement carries both decorations and the migration targets Snow script;
    /// the parsed values are discarded.
    /// </summary>
    public static bool CanRewrite(Miberia.T12Data.Sql.Ast.TdStat node, T12ToSnowReplacerContext context)
    {
        return TryRead(node, context, out _, out _, out _, out _);
    }

    /// <summary>
    /// Looks at the nearest enclosing TdStat, so any node under a decorated lookup statement
    /// reports true.
    /// </summary>
    public static bool IsRewrittenLookup(T12ToSnowReplacerContext context)
    {
        var statement = context.GetParents().FirstOfType<Miberia.T12Data.Sql.Ast.TdStat>(context);
        return statement is not null && CanRewrite(statement, context);
    }

    /// <summary>
    /// All outputs are reset first, so on false callers get empty names and zero bounds; without
    /// ShouldMigrateToSnowScript the decorations are ignored entirely.
    /// </summary>
    public static bool TryRead(Miberia.T12Data.Sql.Ast.TdStat node,
        T12ToSnowReplacerContext context,
        out string targetName,
        out string functionName,
        out int start,
        out int length)
    {
        targetName = string.Empty;
        functionName = string.Empty;
        start = 0;
        length = 0;
        if (!context.ShouldMigrateToSnowScript)
        {
            return false;
        }

        return TryReadMarked(node, context.ItemInstance, out targetName, out functionName, out start, out length);
    }

    /// <summary>
    /// Produces an assignment of the target name to FUNC(SQLERRM, start, length); for target msg
    /// and slice SUBSTR, 1, 255 it assigns SUBSTR(SQLERRM, 1, 255) to msg. Inputs are expected to
    /// come from TryRead and are not validated here.
    /// </summary>
    public static Miberia.SnowFlake.Sql.Ast.SfStat Build(string targetName,
        string functionName,
        int start,
        int length)
    {
        var assign = Sf.AssignStat(
            Sql.SimpleName(targetName),
            SqlErrmSlice(functionName, start, length));
        return Sf.Stat(assign, true);
    }

    /// <summary>
    /// A missing or empty target decoration fails before the slice is read; both decorations must
    /// be present and the slice must parse.
    /// </summary>
    private static bool TryReadMarked(Miberia.T12Data.Sql.Ast.TdStat node,
        Zenletia.Common.AST.IDecorable instance,
        out string targetName,
        out string functionName,
        out int start,
        out int length)
    {
        targetName = TdDecorations.GetHandlerCapturedSqlCodeErrorTextTarget(node, instance) ?? string.Empty;
        functionName = string.Empty;
        start = 0;
        length = 0;
        if (string.IsNullOrEmpty(targetName))
        {
            return false;
        }
        return TryParseSlice(TdDecorations.GetHandlerCapturedSqlCodeErrorTextSlice(node, instance), out functionName, out start, out length);
    }

    /// <summary>
    /// Example: SUBSTRING, 2, 40 becomes SUBSTRING, separator, 2, separator, 40; invariant culture
    /// keeps the digits in a form TryParseSlice can read back.
    /// </summary>
    private static string SliceText(string functionName, int start, int length)
    {
        return string.Concat(functionName, SliceSeparator,
            start.ToString(System.Globalization.CultureInfo.InvariantCulture),
            SliceSeparator,
            length.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Rejects anything but three parts with digit-only numbers (NumberStyles.None permits no sign
    /// or spaces), a start of at least 1 and a non-negative length. The function name is mapped
    /// back to the canonical SUBSTR or SUBSTRING spelling; any other name fails.
    /// </summary>
    private static bool TryParseSlice(string slice,
        out string functionName,
        out int start,
        out int length)
    {
        functionName = string.Empty;
        start = 0;
        length = 0;
        if (string.IsNullOrEmpty(slice))
        {
            return false;
        }

        var parts = slice.Split(SliceSeparator);
        if (parts.Length != 3 ||
            !int.TryParse(parts[1], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out start) ||
            !int.TryParse(parts[2], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out length) ||
            start < 1 || length < 0)
        {
            return false;
        }
        if (SameIdentifier(parts[0], "SUBSTR"))
        {
            functionName = "SUBSTR";
            return true;
        }
        if (SameIdentifier(parts[0], "SUBSTRING"))
        {
            functionName = "SUBSTRING";
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds FUNC(SQLERRM, start, length) with SQLERRM as a plain name and both bounds as
    /// literals.
    /// </summary>
    private static Miberia.AnsiSql.AST.SqlFunctionExpr SqlErrmSlice(string functionName,
        int start,
        int length)
    {
        var arguments = new System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlArgumentBase>
        {
            Sql.Argument(Sql.SingleNameExpr("SQLERRM")),
            Sql.Argument(Sql.LiteralExpr(start)),
            Sql.Argument(Sql.LiteralExpr(length)),
        };
        return Sql.FunctionExpr(Sql.SingleNameExpr(functionName),
            Sql.ArgumentList(arguments));
    }

    /// <summary>
    /// Requires only FROM, WHERE and INTO clauses, exactly one projected column and a single
    /// dbc.ErrorMsgs table; the alias found there is then used to match ErrorText in the projection
    /// and ErrorCode in the condition. Key and target are assigned only at the end, but the slice
    /// outputs may already be filled when a later step fails.
    /// </summary>
    private static bool TryReadLookup(Miberia.T12Data.Sql.Ast.TdSelectBody body,
        out string keyName,
        out string targetName,
        out string functionName,
        out int start,
        out int length,
        TdBindingTransformer bindingTransformer)
    {
        keyName = string.Empty;
        targetName = string.Empty;
        functionName = string.Empty;
        start = 0;
        length = 0;
        if (!HasOnlyLookupClauses(body) ||
            body.Columns is not { Count: 1 } ||
            !TryReadErrorMsgs(body.FromClause, out var alias))
        {
            return false;
        }
        if (!TryReadProjectedText(body.Columns[0], alias, out functionName, out start, out length))
        {
            return false;
        }

        var condition = body.WhereClause?.Condition;
        if (condition is null)
        {
            return false;
        }
        var key = ReadKeyName(condition, alias);
        if (key is null)
        {
            return false;
        }
        var target = ReadTargetName(body, bindingTransformer);
        if (target is null)
        {
            return false;
        }
        keyName = key;
        targetName = target;
        return true;
    }

    /// <summary>
    /// A bare ErrorText column maps to the default slice SUBSTR from 1 for 255. A call must be
    /// named SUBSTR or SUBSTRING and take ErrorText as its value in either positional or FROM ...
    /// FOR form; the positional form is tried first.
    /// </summary>
    private static bool TryReadProjectedText(Miberia.AnsiSql.AST.SqlExpr column,
        string alias,
        out string functionName,
        out int start,
        out int length)
    {
        functionName = "SUBSTR";
        start = 1;
        length = ErrorTextCharacterLength;
        if (IsLookupColumn(column, ErrorTextColumn, alias))
        {
            return true;
        }

        if (column is not Miberia.AnsiSql.AST.SqlFunctionExpr call)
        {
            return false;
        }
        if (SameIdentifier(call.GetNodeName(), "SUBSTRING"))
        {
            functionName = "SUBSTRING";
        }
        else if (!SameIdentifier(call.GetNodeName(), "SUBSTR"))
        {
            return false;
        }
        return TryReadPositionalSlice(call, alias, out start, out length) ||
            TryReadFromForSlice(call, alias, out start, out length);
    }

    /// <summary>
    /// Matches FUNC(ErrorText, start, length) with exactly three plain arguments; start must be at
    /// least 1 and length at least 0.
    /// </summary>
    private static bool TryReadPositionalSlice(Miberia.AnsiSql.AST.SqlFunctionExpr call,
        string alias,
        out int start,
        out int length)
    {
        start = 0;
        length = 0;
        var arguments = call.ArgumentList.Arguments;
        if (arguments.Count != 3)
        {
            return false;
        }
        var value = ArgumentExpression(arguments[0]);
        var startExpr = ArgumentExpression(arguments[1]);
        var lengthExpr = ArgumentExpression(arguments[2]);
        if (value is null || startExpr is null || lengthExpr is null ||
            !IsLookupColumn(value, ErrorTextColumn, alias))
        {
            return false;
        }
        return TryReadSliceBound(startExpr, 1, out start) &&
            TryReadSliceBound(lengthExpr, 0, out length);
    }

    /// <summary>
    /// Matches FUNC(ErrorText FROM start FOR length): one composite argument with exactly a FROM
    /// post-argument followed by a FOR post-argument. A FROM without FOR leaves one post-argument
    /// and is rejected.
    /// </summary>
    private static bool TryReadFromForSlice(Miberia.AnsiSql.AST.SqlFunctionExpr call,
        string alias,
        out int start,
        out int length)
    {
        start = 0;
        length = 0;
        var arguments = call.ArgumentList.Arguments;
        if (arguments.Count != 1 || arguments.First is not Miberia.AnsiSql.AST.SqlCompositeArgument composite)
        {
            return false;
        }
        if (!composite.Argument.HasValue)
        {
            return false;
        }
        var value = ArgumentExpression(composite.Argument.Value);
        if (value is null || !IsLookupColumn(value, ErrorTextColumn, alias) ||
            composite.PostArguments.Count != 2 ||
            composite.PostArguments[0] is not Miberia.AnsiSql.AST.SqlFromExprPostArgument from ||
            composite.PostArguments[1] is not Miberia.AnsiSql.AST.SqlForExprPostArgument lengthArgument)
        {
            return false;
        }
        return TryReadSliceBound(from.Expr, 1, out start) &&
            TryReadSliceBound(lengthArgument.Expr, 0, out length);
    }

    /// <summary>
    /// Only plain arguments that carry an expression count; composite or other argument kinds yield
    /// null.
    /// </summary>
    private static Miberia.AnsiSql.AST.SqlExpr ArgumentExpression(Miberia.AnsiSql.AST.SqlArgumentBase argument)
    {
        if (argument is Miberia.AnsiSql.AST.SqlArgument { Expr: not null } plain)
        {
            return plain.Expr;
        }
        return null;
    }

    /// <summary>
    /// Accepts an unsigned integer literal, unwrapping at most three single-element parentheses, so
    /// ((7)) reads as 7 but four layers fail. Quoted literals, any non-digit character, values too
    /// large for int and values below minimum all fail; with minimum 1, a start of 0 is rejected.
    /// </summary>
    private static bool TryReadSliceBound(Miberia.AnsiSql.AST.SqlExpr expr,
        int minimum,
        out int value)
    {
        value = 0;
        var current = expr;
        var depth = 0;
        while (current is Miberia.AnsiSql.AST.SqlParenthesizedExpr { Expr.Count: 1 } parentheses && depth < 3)
        {
            current = parentheses.Expr.First;
            depth++;
        }
        // A leading quote marks a string literal such as '5', which is not taken as a number.
        if (current is not Miberia.AnsiSql.AST.SqlLiteralExpr { Literal.Text: { Length: > 0 } text } ||
            text[0] == '\'')
        {
            return false;
        }
        foreach (var character in text)
        {
            if (character is < '0' or > '9')
            {
                return false;
            }
        }
        if (!int.TryParse(text, System.Globalization.NumberStyles.None,
            System.Globalization.CultureInfo.InvariantCulture, out value))
        {
            return false;
        }
        return value >= minimum;
    }

    /// <summary>
    /// The statement's unwrapped body must be this select itself, or a LOCKING query whose locks
    /// are all row access locks and which wraps the select.
    /// </summary>
    private static bool IsCapturedLookupStatement(Miberia.T12Data.Sql.Ast.TdStat statement,
        Miberia.AnsiSql.AST.SqlSelect select)
    {
        var inner = InnerStatement(statement);
        if (inner == select)
        {
            return true;
        }
        return inner is Miberia.T12Data.Sql.Ast.TdLockingQuery locking &&
            IsRowAccessLockOnly(locking) && LockingQueryIs(locking, select);
    }

    /// <summary>
    /// An empty lock list fails; each clause must be a row lock of access type with the FOR
    /// preposition and no mode or NOWAIT option.
    /// </summary>
    private static bool IsRowAccessLockOnly(Miberia.T12Data.Sql.Ast.TdLockingQuery locking)
    {
        if (locking.Locking.Count == 0)
        {
            return false;
        }
        foreach (var clause in locking.Locking)
        {
            if (clause.Config is not Miberia.T12Data.Sql.Ast.TdLockingRowConfig ||
                clause.LockingType is not Miberia.T12Data.Sql.Ast.TdLockingAccessType ||
                clause.LockingPlace.Value is not Miberia.T12Data.Sql.Ast.TdLockingForPreposition ||
                clause.Mode.HasValue || clause.NoWait.HasValue)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The locked query may be the select itself or a TdStat wrapping it one level deep.
    /// </summary>
    private static bool LockingQueryIs(Miberia.T12Data.Sql.Ast.TdLockingQuery locking,
        Miberia.AnsiSql.AST.SqlSelect select)
    {
        if (!locking.Query.HasValue)
        {
            return false;
        }
        var query = locking.Query.Value;
        return query == select ||
            (query is Miberia.T12Data.Sql.Ast.TdStat stat && InnerStatement(stat) == select);
    }

    /// <summary>
    /// Start options, or any clause other than FROM, WHERE and INTO, rule out the lookup; all three
    /// of those must be present.
    /// </summary>
    private static bool HasOnlyLookupClauses(Miberia.T12Data.Sql.Ast.TdSelectBody body)
    {
        if (body.StartOptions.Count != 0 || body.FromClause is null ||
            body.WhereClause is null || body.IntoClause is null)
        {
            return false;
        }
        foreach (var clause in body.SelectBodyClauses)
        {
            if (clause is not Miberia.AnsiSql.AST.SqlFromClause and
                not Miberia.AnsiSql.AST.SqlWhereClause and
                not Miberia.AnsiSql.AST.SqlInto)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Only a single source table is accepted, either as a table reference whose base name is
    /// dbc.ErrorMsgs or as a table factor naming it. The alias is lowercased, or null when there is
    /// none.
    /// </summary>
    private static bool TryReadErrorMsgs(Miberia.AnsiSql.AST.SqlFromClause from, out string alias)
    {
        alias = null;
        if (from?.Tables is not { Count: 1 })
        {
            return false;
        }
        var table = from.Tables[0];
        if (table is Miberia.AnsiSql.AST.ISqlSingleTableReference single &&
            IsDbcErrorMsgs(single.GetBaseTableName()))
        {
            alias = TableAlias(table);
            return true;
        }
        if (table is Miberia.AnsiSql.AST.SqlTableOrQueryFactorExpression factor &&
            factor.TableOrQuery is Miberia.AnsiSql.AST.ISqlName name &&
            IsDbcErrorMsgs(name))
        {
            alias = TableAlias(table);
            return true;
        }
        return false;
    }

    private static string TableAlias(Miberia.AnsiSql.AST.SqlFromElement table)
    {
        if (table is not Miberia.AnsiSql.AST.SqlTableOrQueryFactor factor)
        {
            return null;
        }
        var alias = factor.GetTableAlias();
        return alias == null ? null : alias.GetName(Miberia.AnsiSql.AST.NameFormat.lowercase);
    }

    /// <summary>
    /// The name must have exactly two parts, dbc then ErrorMsgs; an unqualified ErrorMsgs or a
    /// longer path fails.
    /// </summary>
    private static bool IsDbcErrorMsgs(Miberia.AnsiSql.AST.ISqlName name)
    {
        string first = null;
        string last = null;
        var count = 0;
        foreach (var identifier in name.Names)
        {
            if (count == 0)
            {
                first = identifier;
            }
            last = identifier;
            count++;
        }
        return count == 2 && first != null && last != null &&
            SameIdentifier(first, "dbc") && SameIdentifier(last, ErrorMsgsTable);
    }

    /// <summary>
    /// An unqualified column name matches on its own; a qualified one matches when its single
    /// qualifier equals the FROM alias or the table name ErrorMsgs. dbc.ErrorMsgs.ErrorText is not
    /// matched because the left part must be a single name.
    /// </summary>
    private static bool IsLookupColumn(Miberia.AnsiSql.AST.SqlExpr expr,
        string column,
        string alias)
    {
        if (expr is Miberia.AnsiSql.AST.SqlSingleNameExpr single)
        {
            return SameIdentifier(single.GetName(Miberia.AnsiSql.AST.NameFormat.lowercase), column);
        }
        if (expr is Miberia.AnsiSql.AST.SqlQualifiedNameExpr { Left: Miberia.AnsiSql.AST.SqlSingleNameExpr left } qualified &&
            SameIdentifier(qualified.Right.GetName(Miberia.AnsiSql.AST.NameFormat.lowercase), column))
        {
            var qualifier = left.GetName(Miberia.AnsiSql.AST.NameFormat.lowercase);
            return alias != null && SameIdentifier(qualifier, alias) ||
                SameIdentifier(qualifier, ErrorMsgsTable);
        }
        return false;
    }

    /// <summary>
    /// Unwraps one level of parentheses and accepts only an unaliased equality with ErrorCode on
    /// either side. ErrorCode = code and code = ErrorCode both yield code; a host parameter yields
    /// its identifier name. If the left side is ErrorCode but the right is not a variable, the
    /// right side is still tested.
    /// </summary>
    private static string ReadKeyName(Miberia.AnsiSql.AST.SqlExpr condition, string alias)
    {
        var expr = condition;
        if (expr is Miberia.AnsiSql.AST.SqlParenthesizedBooleanValueExpression
            {
                BooleanValueExpression: { } inner,
            })
        {
            expr = inner;
        }
        else if (expr is Miberia.AnsiSql.AST.SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
        {
            expr = parenthesized.Expr.First;
        }
        if (expr is not Miberia.AnsiSql.AST.SqlEql { Alias.HasValue: false } eql)
        {
            return null;
        }
        if (IsLookupColumn(eql.Left, ErrorCodeColumn, alias))
        {
            var key = ReadVariableName(eql.Right);
            if (key != null)
            {
                return key;
            }
        }
        if (IsLookupColumn(eql.Right, ErrorCodeColumn, alias))
        {
            return ReadVariableName(eql.Left);
        }
        return null;
    }

    /// <summary>
    /// The INTO list must hold exactly one plain argument. A plain name is returned lowercased; a
    /// host parameter is resolved through the binding transformer, and an empty result counts as no
    /// target.
    /// </summary>
    private static string ReadTargetName(Miberia.T12Data.Sql.Ast.TdSelectBody body, TdBindingTransformer bindingTransformer)
    {
        var into = body.IntoClause?.Arguments;
        Miberia.AnsiSql.AST.SqlExpr target;
        if (into is { Count: 1 } &&
            (target = into[0] is Miberia.AnsiSql.AST.SqlArgument { Expr: { } expr } ? expr : null) is not null)
        {
          if (target is Miberia.AnsiSql.AST.SqlSingleNameExpr single)
            {
                return single.GetName(Miberia.AnsiSql.AST.NameFormat.lowercase);
            }

            if (target is Miberia.AnsiSql.AST.SqlHostParameterName { Identifier: Miberia.AnsiSql.AST.SqlSingleNameExpr identifier })
            {
                var supplied = bindingTransformer.GetParameterName(identifier);
                return string.IsNullOrEmpty(supplied) ? null : supplied;
            }
        }
        return null;
    }

    /// <summary>
    /// Host parameters return their lowercase identifier here, whereas ReadTargetName asks the
    /// binding transformer.
    /// </summary>
    private static string ReadVariableName(Miberia.AnsiSql.AST.SqlExpr expr)
    {
        if (expr is Miberia.AnsiSql.AST.SqlSingleNameExpr single)
        {
            return single.GetName(Miberia.AnsiSql.AST.NameFormat.lowercase);
        }
        if (expr is Miberia.AnsiSql.AST.SqlHostParameterName { Identifier: Miberia.AnsiSql.AST.SqlSingleNameExpr identifier })
        {
            return identifier.GetName(Miberia.AnsiSql.AST.NameFormat.lowercase);
        }
        return null;
    }

    /// <summary>
    /// Several or zero handler statements are scanned as they are. A single statement is unwrapped
    /// up to three times through single-statement handler wrappers. It resolves to a
    /// multiple-statement list, a compound block without its own exception handler or locals, or a
    /// one-element list; if three layers are still unresolved, the original list is used.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<Miberia.AnsiSql.AST.ISqlStatement> HandlerStatements(
        Miberia.AnsiSql.AST.SqlExceptionHandler handler)
    {
        if (handler.Statements.Count != 1)
        {
            return handler.Statements;
        }
        var inner = handler.Statements.First;
        for (var depth = 0; depth < 3; depth++)
        {
            var statement = InnerStatement(inner);
            if (statement is Miberia.T12Data.Sql.Ast.TdHandlerMultipleStatements multiple)
            {
                return multiple.HandlerStatements;
            }
            if (statement is Miberia.T12Data.Sql.Ast.TdHandlerSingleStatement single)
            {
                inner = single.HandlerStatement;
                continue;
            }
            if (statement is Miberia.AnsiSql.AST.SqlCompoundStat { Exception.HasValue: false } compound &&
                !DeclaresLocals(compound))
            {
                return compound.Statements;
            }
            return new[] { statement };
        }
        return handler.Statements;
    }

    /// <summary>
    /// Only a Snowflake compound whose declare section and its inner value are both present counts
    /// as declaring locals; any other compound reports false.
    /// </summary>
    private static bool DeclaresLocals(Miberia.AnsiSql.AST.SqlCompoundStat body)
    {
        if (body is Miberia.SnowFlake.Sql.Ast.SfCompoundStat compound && compound.DeclareSection.HasValue)
        {
            return compound.DeclareSection.Value.Value.HasValue;
        }
        return false;
    }

    /// <summary>
    /// Walks the statements in order, tracking whether the key's latest assignment was from
    /// SQLCODE. Assignments to other variables keep the flag, any non-assignment statement clears
    /// it, and reaching the lookup returns it. Example: code = SQLCODE; msg2 = 1; lookup gives
    /// true, while code = SQLCODE; CALL p(); lookup gives false. If the lookup is not in the list
    /// the result is false.
    /// </summary>
    private static bool KeyIsCapturedSqlCode(System.Collections.Generic.IEnumerable<Miberia.AnsiSql.AST.ISqlStatement> statements,
        Miberia.T12Data.Sql.Ast.TdStat lookup,
        Miberia.AnsiSql.AST.SqlSelect select,
        string keyName)
    {
        var capturedSqlCode = false;
        foreach (var statement in statements)
        {
            if (IsLookupStatement(statement, lookup, select))
            {
                return capturedSqlCode;
            }
            if (TryReadAssignment(statement, out var target, out var assignsSqlCode))
            {
                if (SameIdentifier(target, keyName))
                {
                    capturedSqlCode = assignsSqlCode;
                }
            }
            else
            {
                capturedSqlCode = false;
            }
        }
        return false;
    }

    /// <summary>
    /// Compares by reference against the decorated statement, its select and one level of
    /// unwrapping, including a LOCKING query over the select.
    /// </summary>
    private static bool IsLookupStatement(Miberia.AnsiSql.AST.ISqlStatement statement,
        Miberia.T12Data.Sql.Ast.TdStat lookup,
        Miberia.AnsiSql.AST.SqlSelect select)
    {
        if (statement == lookup || statement == select)
        {
            return true;
        }
        var inner = InnerStatement(statement);
        return inner == lookup || inner == select ||
            (inner is Miberia.T12Data.Sql.Ast.TdLockingQuery locking &&
                LockingQueryIs(locking, select));
    }

    /// <summary>
    /// Only a TdAssignmentStat to a one-part name counts; assignsSqlCode is true only when the
    /// right side is the bare name SQLCODE, so an expression such as SQLCODE + 0 clears the flag
    /// for that key.
    /// </summary>
    private static bool TryReadAssignment(Miberia.AnsiSql.AST.ISqlStatement statement,
        out string target,
        out bool assignsSqlCode)
    {
        target = string.Empty;
        assignsSqlCode = false;
        if (InnerStatement(statement) is not Miberia.T12Data.Sql.Ast.TdAssignmentStat assignment ||
            !IsSingleName(assignment.Left))
        {
            return false;
        }
        target = assignment.Left.GetName(Miberia.AnsiSql.AST.NameFormat.lowercase);
        assignsSqlCode = assignment.Right is Miberia.AnsiSql.AST.SqlSingleNameExpr variable &&
            SameIdentifier(variable.GetName(Miberia.AnsiSql.AST.NameFormat.lowercase), "SQLCODE");
        return !string.IsNullOrEmpty(target);
    }

    /// <summary>
    /// Counting stops at the second part, so only a name with exactly one part passes.
    /// </summary>
    private static bool IsSingleName(Miberia.AnsiSql.AST.SqlName name)
    {
        var count = 0;
        foreach (var part in name.Names)
        {
            count++;
            if (count > 1)
            {
                return false;
            }
        }
        return count == 1;
    }

    /// <summary>
    /// Removes one wrapper layer, either the T12 statement wrapper or a terminated statement, and
    /// otherwise returns the statement unchanged.
    /// </summary>
    private static Miberia.AnsiSql.AST.ISqlStatement InnerStatement(Miberia.AnsiSql.AST.ISqlStatement statement)
    {
        if (statement is Miberia.T12Data.Sql.Ast.TdStat t12)
        {
            return t12.Stat;
        }
        if (statement is Miberia.AnsiSql.AST.ISqlStatementWithTermination terminated)
        {
            return terminated.GetStatement();
        }
        return statement;
    }

    /// <summary>
    /// Compares through the SQL symbol key factory, so equality follows its identifier rules rather
    /// than plain string equality. A null or empty left side, or a null key, never matches.
    /// </summary>
    private static bool SameIdentifier(string left, string right)
    {
        if (string.IsNullOrEmpty(left))
        {
            return false;
        }
        var leftKey = Miberia.AnsiSql.SymbolTable.SqlSymbolKeyFactory.Instance.CreateKey(left);
        var rightKey = Miberia.AnsiSql.SymbolTable.SqlSymbolKeyFactory.Instance.CreateKey(right);
        return leftKey != null && rightKey != null && leftKey.Equals(rightKey);
    }

    /// <summary>
    /// Shared emitter instances used by Build and SqlErrmSlice to create the new nodes.
    /// </summary>
    private static readonly Miberia.AnsiSql.AST.SqlEmit Sql = Miberia.AnsiSql.AST.SqlEmit.Instance;
    private static readonly Miberia.SnowFlake.Sql.Ast.SfEmit Sf = Miberia.SnowFlake.Sql.Ast.SfEmit.Instance;
}

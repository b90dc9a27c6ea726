/*
 * Rewrites a list of statements so that reads of a named record's fields inside CALL arguments and
 * direct INSERT VALUES rows become host-parameter references to scalar locals.
 * BindRecordFieldsInSqlStatements walks the list, and BindOne recurses through compound blocks and
 * dispatches calls to BindCall and inserts to the VALUES rewrite. Both paths collect one
 * declaration per distinct field into a local list, then emit those declarations ahead of the
 * rewritten statement. Each local's type is derived from the matching aliased column of the row
 * source, through the type solver and LocalDataType. Describe and FromDescription encode and
 * rebuild such a type as a string, and VariantSelect rebuilds a VALUES row as a SELECT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Rewrites references to fields of a PL record inside INSERT ... VALUES rows and CALL
/// arguments: each field read is bound to a scalar local declared before the statement,
/// and the record reference is replaced by that local.
/// </summary>
public static class PgRecordFieldDmlBind
{
    /// <summary>
    /// Shared emitters: Sql builds generic SQL nodes, and Snowflake wraps the generated local
    /// declarations into Snowflake statements.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Snowflake = SfEmit.Instance;

    /// <summary>
    /// Output order is kept: each input statement expands in place to its declarations followed by
    /// its rewritten form, or to itself when nothing matched.
    /// </summary>
    public static List<ISqlStatement> BindRecordFieldsInSqlStatements(
        IEnumerable<ISqlStatement> statements,
        string recordName,
        ISqlQuery rowSource,
        PgToSnowContext ctx,
        IReadOnlySet<string>? sourceOwnedNames = null
    )
    {
        List<ISqlStatement> result = [];
        foreach (ISqlStatement stat in statements)
            result.AddRange(BindOne(stat, recordName, rowSource, ctx, sourceOwnedNames));
        return result;
    }

    /// <summary>
    /// Returns a sequence rather than one statement because a rewritten call or insert is preceded
    /// by the declarations it needs.
    /// </summary>
    private static IEnumerable<ISqlStatement> BindOne(
        ISqlStatement statement,
        string recordName,
        ISqlQuery rowSource,
        PgToSnowContext ctx,
        IReadOnlySet<string>? sourceOwnedNames
    )
    {
        // Blocks are rebuilt with recursively bound bodies, so fields read in nested statements
        // are bound next to the statement that reads them rather than before the whole block.
        if (statement is SqlCompoundStat compound)
        {
            List<ISqlStatement> body = BindRecordFieldsInSqlStatements(
                compound.Statements,
                recordName,
                rowSource,
                ctx,
                sourceOwnedNames
            );
            yield return compound.Copy(Sequence.Create(body), trackerTokenSource: ctx);
            yield break;
        }
        // Same recursion for a block wrapped in a PgStat: the inner compound is copied first, then
        // the wrapper is copied around it.
        if (
            statement is PgStat pgCompound
            && pgCompound.Stat is SqlCompoundStat pgCompoundBody
        )
        {
            List<ISqlStatement> body = BindRecordFieldsInSqlStatements(
                pgCompoundBody.Statements,
                recordName,
                rowSource,
                ctx,
                sourceOwnedNames
            );
            SqlCompoundStat rewritten = pgCompoundBody.Copy(Sequence.Create(body), trackerTokenSource: ctx);
            yield return pgCompound.Copy(rewritten, trackerTokenSource: ctx);
            yield break;
        }

        // Calls are checked before inserts, and only a call that is the statement itself or
        // directly inside a PgStat/SfStat wrapper qualifies.
        SqlCall? call = CallOf(statement);
        if (call != null)
        {
            foreach (ISqlStatement bound in BindCall(
                statement,
                call,
                recordName,
                rowSource,
                ctx,
                sourceOwnedNames
            ))
                yield return bound;
            yield break;
        }

        SqlInsertStatement? insert = InsertOf(statement);
        // An insert nested deeper than the statement or its direct wrapper is left in place, so
        // the surrounding statement is kept.
        if (
            insert == null
            || !(statement is SqlInsertStatement
                || statement is PgStat { Stat: SqlInsertStatement }
                || statement is SfStat { Stat: SqlInsertStatement })
        )
        {
            yield return statement;
            yield break;
        }

        // Only the first VALUES constructor of the insert is rewritten; an insert fed by a query
        // has none and is returned untouched.
        SqlInsertValuesConstructor? valuesConstructor = insert
            .DescendentCompounds(false)
            .OfType<SqlInsertValuesConstructor>()
            .FirstOrDefault();
        if (valuesConstructor == null)
        {
            yield return statement;
            yield break;
        }

        // seenFields is case-insensitive, so rec.Amount and rec.amount share one local and one
        // declaration within this statement.
        List<SqlExpr> values = [];
        List<ISqlStatement> lets = [];
        HashSet<string> seenFields = new(StringComparer.OrdinalIgnoreCase);
        bool changed = false;
        bool bindsVariant = false;
        // Short names are chosen only for an EXECUTE row source whose row reads exactly one record
        // field; for example, VALUES (rec.orderId, 1) gives the local v_order_id instead of
        // order_id_value.
        bool preferDynamicSingleStatementName = rowSource is SqlExecute
            && CountRecordFieldValues(valuesConstructor.TableValueConstructor, recordName) == 1;
        foreach (SqlExpr value in valuesConstructor.TableValueConstructor)
            values.Add(BindInsertValue(
                value,
                recordName,
                rowSource,
                lets,
                seenFields,
                ctx,
                preferDynamicSingleStatementName,
                sourceOwnedNames,
                ref changed,
                ref bindsVariant
            ));
        // Unchanged statements are returned as the same object, so untouched input passes through
        // without copies.
        if (!changed)
        {
            yield return statement;
            yield break;
        }

        // When any bound local is VARIANT the row is rebuilt as a SELECT through VariantSelect;
        // otherwise the VALUES constructor is copied with only its value list replaced.
        SqlInsertIntoValues valuesBody = bindsVariant
            ? VariantSelect(values, valuesConstructor.ColumnList)
            : valuesConstructor.Copy(
                    null,
                    null,
                    null,
                    Sequence.Create<SqlExpr, SqlComma>(values),
                    null,
                    null,
                    ctx
                );
        // The new values body is spliced in only when the insert body is a SqlInsertIntoBody;
        // other body shapes keep the insert as it was.
        SqlInsertStatement insertedFrom = insert;
        if (insert.Body is SqlInsertIntoBody insertedBody)
            insertedFrom = insert.Copy(
                body: insertedBody.Copy(
                    into: null,
                    insertionTarget: null,
                    insertBody: valuesBody,
                    ctx
                ),
                trackerTokenSource: ctx
            );

        // Declarations must come before the insert because its values now refer to those locals.
        foreach (ISqlStatement let in lets)
            yield return let;

        yield return Wrap(insertedFrom, statement, ctx);
    }

    /// <summary>
    /// Rewrites CALL arguments that read record fields; other arguments keep their position and
    /// form.
    /// </summary>
    private static IEnumerable<ISqlStatement> BindCall(
        ISqlStatement statement,
        SqlCall call,
        string recordName,
        ISqlQuery rowSource,
        PgToSnowContext ctx,
        IReadOnlySet<string>? sourceOwnedNames
    )
    {
        // A call with no argument list has nothing to bind.
        Option<SqlArgumentList> argumentList = call.RoutineInvocation.ArgumentList;
        if (!argumentList.HasValue)
        {
            yield return statement;
            yield break;
        }

        List<SqlArgumentBase> rewritten = [];
        List<ISqlStatement> lets = [];
        HashSet<string> seenFields = new(StringComparer.OrdinalIgnoreCase);
        bool changed = false;
        foreach (SqlArgumentBase argument in argumentList.Value.Arguments)
        {
            // Arguments that are not plain positional ones yield no expression here and are copied
            // unchanged.
            SqlExpr? value = FunctionArgumentUtils.ToRegularArgument(argument)?.Expr;
            if (
                value != null
                && TryRecordField(value, recordName, out string field, out SqlExpr initializer)
            )
            {
                // Call arguments always get the long name_value form, and no flags are passed, so
                // VARIANT locals do not change how the call is built.
                rewritten.Add(Sql.Argument(BindRecordFieldRead(
                    field,
                    initializer,
                    rowSource,
                    lets,
                    seenFields,
                    ctx,
                    false,
                    sourceOwnedNames,
                    null
                )));
                changed = true;
            }
            else
            {
                rewritten.Add(argument);
            }
        }
        // With no record field among the arguments, the original statement is returned and the
        // collected declarations are dropped.
        if (!changed)
        {
            yield return statement;
            yield break;
        }

        foreach (ISqlStatement let in lets)
            yield return let;

        // The invocation is rebuilt from the routine name and the new arguments; anything else on
        // the original call node is not carried over.
        SqlRoutineInvocation invocation = Sql.RoutineInvocation(
            call.RoutineInvocation.RoutineName,
            Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(rewritten))
        );
        SqlCall rewrittenCall = Sql.Call(invocation);
        yield return Wrap(rewrittenCall, statement, ctx);
    }

    /// <summary>The Snow local type for a scalar captured from a row-source field.</summary>
    public static SqlDataType DataTypeForCapturedField(
        ISqlQuery? rowSource,
        string field,
        PgToSnowPreProcessContext ctx
    )
    {
        // The alias's column expression in the row source is what gets typed; with no row source
        // or no matching column there is no expression and no solved type for LocalDataType to
        // use.
        SqlExpr? fieldSource = rowSource == null ? null : FieldSource(rowSource, field);
        SqlSymbolType? solved = fieldSource == null
            ? null
            : ctx.TypeSolver.GetType(
                fieldSource,
                key => ctx.SymbolResolver.GetSymbol(key),
                null
            );
        return LocalDataType(fieldSource, solved);
    }

    /// <summary>
    /// Encodes a data type as a "NAME[:precision[:scale]]" description that
    /// <see cref="FromDescription"/> can rebuild.
    /// </summary>
    public static string Describe(SqlDataType dataType)
    {
        // VARIANT and non-simple types are encoded first, and any type that is neither simple nor
        // VARIANT falls back to the text VARCHAR.
        if (dataType is SqlVariantType)
            return "VARIANT";
        if (dataType is not SqlSimpleDataType simple)
            return "VARCHAR";

        // An empty type name also falls back to VARCHAR, so the description never starts with an
        // empty name.
        string typeName = simple.TypeAlias.GetTypeName();
        if (string.IsNullOrEmpty(typeName))
            typeName = "VARCHAR";
        // No size clause means the bare name; for example, a type with precision 10 and scale 2
        // encodes as NAME:10:2, and precision 20 alone as NAME:20.
        if (!simple.DataTypeSize.HasValue)
            return typeName;

        ITypeSize size = simple.GetSize();
        if (size != null && size.HasPrecision && size.HasScale)
            return $"{typeName}:{size.Precision}:{size.Scale}";
        if (size != null && size.HasPrecision)
            return $"{typeName}:{size.Precision}";
        return typeName;
    }

    /// <summary>Rebuilds the SqlDataType that <see cref="Describe"/> encoded.</summary>
    public static SqlDataType FromDescription(string description)
    {
        // VARIANT is matched case-insensitively before parsing; empty input and names that do not
        // parse as a SqlTypeAlias both become VARCHAR rather than throwing.
        if (string.Equals(description, "VARIANT", StringComparison.OrdinalIgnoreCase))
            return Sql.VariantType();
        if (string.IsNullOrEmpty(description))
            return VarcharType();

        // For example, NAME:10:2 splits into three parts and gives precision 10 with scale 2;
        // NAME:20 gives a size of 20; a non-numeric part is ignored and the type is rebuilt
        // without a size.
        string[] parts = description.Split(':');
        if (!Enum.TryParse(parts[0], true, out SqlTypeAlias alias))
            return VarcharType();

        SqlDataTypeSize? size = null;
        if (parts.Length >= 3
            && int.TryParse(parts[1], out int precision)
            && int.TryParse(parts[2], out int scale))
            size = Sql.DataTypeSize(
                Sql.LiteralPrecision(precision),
                true,
                Sql.LiteralPrecision(scale)
            );
        else if (parts.Length >= 2 && int.TryParse(parts[1], out int bareSize))
            size = Sql.DataTypeSize(Sql.LiteralPrecision(bareSize));

        return Sql.SimpleDataType(Sql.TypeAliasKeyword(alias), size);
    }

    /// <summary>
    /// Rebuilds an INSERT's VALUES row as a SELECT of the bound values, keeping the
    /// insert's column list when it has one.
    /// </summary>
    public static SqlInsertValuesSubQuery VariantSelect(
        IReadOnlyList<SqlExpr> values,
        Option<SqlInsertColumnList> columnList
    )
    {
        // The bound values become the select list, and the insert's column list, if any, is kept
        // so the target columns stay the same.
        SqlSelect selectQuery = Sql.Select(
            Sql.SelectBody(columns: ColumnsOf(values))
        );
        if (columnList.HasValue)
            return Sql.InsertValuesSubQuery(selectQuery, columnList.Value);

        return Sql.InsertValuesSubQuery(selectQuery);
    }

    private static SqlDataType VarcharType()
    {
        return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));
    }

    /// <summary>
    /// A single parenthesized value is the whole row tuple, so its inner list becomes the columns;
    /// for example, ((a, b)) yields select columns a, b rather than one parenthesized column.
    /// </summary>
    private static Sequence<SqlExpr, SqlComma> ColumnsOf(IReadOnlyList<SqlExpr> values)
    {
        if (values.Count == 1 && values[0] is SqlParenthesizedExpr parenthesized)
            return parenthesized.Expr;
        return Sequence.Create<SqlExpr, SqlComma>(values.ToArray());
    }

    /// <summary>
    /// Types the field's row-source expression when one is found, and the record-field read itself
    /// otherwise; only the field source is passed on for the cast, concatenation and literal checks
    /// in LocalDataType.
    /// </summary>
    private static SqlDataType ResolvedDataType(
        SqlExpr? fieldSource,
        SqlExpr initializer,
        PgToSnowContext ctx
    )
    {
        SqlSymbolType? solved = ctx.TypeSolver.GetType(
            fieldSource ?? initializer,
            key => ctx.SymbolResolver.GetSymbol(key),
            null
        );
        return LocalDataType(fieldSource, solved);
    }

    /// <summary>
    /// Builds a declaration of the local with the record-field read as its initializer, so the
    /// local holds the value at the point the declaration runs.
    /// </summary>
    private static ISqlStatement Let(
        string localName,
        SqlExpr initializer,
        SqlExpr? fieldSource,
        PgToSnowContext ctx
    )
    {
        SqlDataType dataType = ResolvedDataType(fieldSource, initializer, ctx);

        SqlLocalVariableAssignExpression assignExpr = Sql.LocalVariableAssignExpression(
            Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
            initializer
        );
        SqlLocalVariableDeclare declaration = Sql.LocalVariableDeclare(
            Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(localName))),
            Sql.DataTypeAttribute(dataType),
            assignExpr
        );
        return Snowflake.Stat(Snowflake.InlineDeclaration(declaration), true);
    }

    /// <summary>
    /// Maps the source type to a Snow alias: an explicit cast wins over the solved type, JSON-like
    /// sources become VARIANT, concatenations become VARCHAR, and unknown types fall back to
    /// VARCHAR.
    /// </summary>
    private static SqlDataType LocalDataType(SqlExpr? sourceExpression, SqlSymbolType? solvedType)
    {
        SqlDataType? explicitType = (sourceExpression as SqlExplicitCast)?.DataType;
        SqlType? sourceType = explicitType?.Value ?? solvedType?.Value;
        if (IsVariantSource(sourceExpression, sourceType))
            return Sql.VariantType();

        if (sourceExpression is SqlConcatenation)
            return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));

        // An uncast numeric literal with no '.', 'e' or 'E' is typed INT; for example, 42 becomes
        // INT, while 4.2 and 1e3 keep the solved type.
        if (
            explicitType == null
            && sourceExpression is SqlSignedNumericLiteral numericLiteral
            && numericLiteral.Literal.Text.IndexOfAny(['.', 'e', 'E']) < 0
        )
            sourceType = SqlType.Int;

        SqlTypeAlias? alias = sourceType switch
        {
            SqlType.Binary or SqlType.BinaryLargeObject or SqlType.BinaryVarying
            or SqlType.Blob or SqlType.Varbinary or SqlType.Varbyte => SqlTypeAlias.Binary,
            SqlType.Bit or SqlType.Bool or SqlType.Boolean => SqlTypeAlias.Boolean,
            SqlType.Char or SqlType.Character or SqlType.CharacterLargeObject
            or SqlType.CharacterVarying or SqlType.Clob or DataTypes.PgSql.NATIONAL_CHAR
            or SqlType.NationalCharacter or SqlType.NationalCharacterVarying
            or SqlType.NChar or SqlType.NCharVarying or SqlType.NClob or SqlType.NText
            or SqlType.NVarchar or SqlType.String or SqlType.Varchar => SqlTypeAlias.Varchar,
            SqlType.Date => SqlTypeAlias.Date,
            SqlType.Dec or SqlType.Decimal => SqlTypeAlias.Decimal,
            SqlType.Float or SqlType.Float4 => SqlTypeAlias.Float,
            SqlType.Money or SqlType.Number or SqlType.Numeric => SqlTypeAlias.Numeric,
            SqlType.Double or SqlType.DoublePrecision or SqlType.Float8
            or SqlType.Real => SqlTypeAlias.Double,
            SqlType.Bigint or SqlType.Byteint or DataTypes.PgSql.MEDIUMINT or SqlType.Int
            or SqlType.Integer or SqlType.Smallint or SqlType.Tinyint => SqlTypeAlias.Int,
            SqlType.Time or SqlType.Timetz => SqlTypeAlias.Time,
            SqlType.Datetime or SqlType.Timestamp or SqlType.Timestamp_LTZ
            or SqlType.Timestamp_NTZ or SqlType.Timestamptz
            or SqlType.Timestamptz => SqlTypeAlias.Timestamp,
            _ => null,
        };
        // Types outside the mapping table, including a null source type, become VARCHAR with no
        // size.
        if (alias == null)
            return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));

        // Size follows the same priority as the type: the cast's size first, then the solved
        // type's. Precision and scale are cast to int and kept only when present.
        ITypeSize? size = explicitType?.GetSize() ?? solvedType?.GetSize();
        SqlDataTypeSize? dataTypeSize = null;
        if (size != null && size.HasPrecision && size.HasScale)
            dataTypeSize = Sql.DataTypeSize(
                Sql.LiteralPrecision((int)size.Precision),
                true,
                Sql.LiteralPrecision((int)size.Scale)
            );
        else if (size != null && size.HasPrecision)
            dataTypeSize = Sql.DataTypeSize(Sql.LiteralPrecision((int)size.Precision));

        return Sql.SimpleDataType(Sql.TypeAliasKeyword(alias.Value), dataTypeSize);
    }

    /// <summary>
    /// Arrays, JSON, JSONB and VARIANT types, and expressions the classifier sees as JSON parse
    /// calls, are all stored as VARIANT.
    /// </summary>
    private static bool IsVariantSource(SqlExpr? sourceExpression, SqlType? sourceType)
    {
        if (sourceType is SqlType.Array or SqlType.Json or (SqlType)PgType.Jsonb or SqlType.VARIANT)
            return true;
        return PgRecordUsageClassifier.IsJsonParseCall(sourceExpression);
    }

    /// <summary>
    /// Looks only at the first select body of the row source and matches columns by alias,
    /// case-insensitively; columns that are not alias expressions are never matched.
    /// </summary>
    private static SqlExpr? FieldSource(ISqlQuery rowSource, string field)
    {
        SqlSelectBody? selectBody = rowSource
            .DescendentCompounds(false)
            .OfType<SqlSelectBody>()
            .FirstOrDefault();
        if (selectBody == null)
            return null;

        SqlExprAliasBase? column = selectBody.Columns
            .OfType<SqlExprAliasBase>()
            .FirstOrDefault(column =>
                string.Equals(column.GetAliasName(), field, StringComparison.OrdinalIgnoreCase)
            );
        return column?.Expr;
    }

    /// <summary>
    /// Copies the ref flags into an object because a lambda cannot capture ref parameters, then
    /// copies the results back after the recursive walk.
    /// </summary>
    private static SqlExpr BindInsertValue(
        SqlExpr expr,
        string recordName,
        ISqlQuery rowSource,
        List<ISqlStatement> lets,
        HashSet<string> seenFields,
        PgToSnowContext ctx,
        bool useDynamicSingleFieldName,
        IReadOnlySet<string>? sourceOwnedNames,
        ref bool changed,
        ref bool bindsVariant
    )
    {
        // Flags start from the caller's values, so a true from an earlier value in the row is
        // never reset to false.
        InsertBindFlags flags = new(changed, bindsVariant);
        SqlExpr bound = PgParenthesizedExprBind.Recurse(
            expr,
            leaf => BindInsertLeaf(
                leaf,
                recordName,
                rowSource,
                lets,
                seenFields,
                ctx,
                useDynamicSingleFieldName,
                sourceOwnedNames,
                flags
            ),
            ctx
        );
        changed = flags.Changed;
        bindsVariant = flags.BindsVariant;
        return bound;
    }

    /// <summary>
    /// Mutable holder for the two flags shared between BindInsertValue and the leaf callbacks.
    /// </summary>
    private sealed class InsertBindFlags
    {
        public InsertBindFlags(bool changed, bool bindsVariant)
        {
            Changed = changed;
            BindsVariant = bindsVariant;
        }

        public bool Changed { get; set; }
        public bool BindsVariant { get; set; }
    }

    /// <summary>
    /// Handles one leaf of an insert value: a record-field read becomes a bound local, a bare name
    /// in sourceOwnedNames becomes a host-parameter reference to that name, and anything else is
    /// returned unchanged.
    /// </summary>
    private static SqlExpr BindInsertLeaf(
        SqlExpr expr,
        string recordName,
        ISqlQuery rowSource,
        List<ISqlStatement> lets,
        HashSet<string> seenFields,
        PgToSnowContext ctx,
        bool useDynamicSingleFieldName,
        IReadOnlySet<string>? sourceOwnedNames,
        InsertBindFlags flags
    )
    {
        // Record-field matching is done on the unwrapped expression, but an unmatched leaf is
        // returned in its original wrapped form.
        SqlExpr value = UnwrapValueExpr(expr);
        if (!TryRecordField(value, recordName, out string field, out SqlExpr initializer))
        {
            if (TrySourceOwnedName(value, sourceOwnedNames, out string sourceName))
            {
                flags.Changed = true;
                return Sql.HostParameterName(Sql.SingleNameExpr(sourceName));
            }
            return expr;
        }

        flags.Changed = true;
        return BindRecordFieldRead(
            field,
            initializer,
            rowSource,
            lets,
            seenFields,
            ctx,
            useDynamicSingleFieldName,
            sourceOwnedNames,
            flags
        );
    }

    /// <summary>
    /// Returns the host-parameter reference for the field's local, adding a declaration only the
    /// first time the field is seen in this statement.
    /// </summary>
    private static SqlExpr BindRecordFieldRead(
        string field,
        SqlExpr initializer,
        ISqlQuery rowSource,
        List<ISqlStatement> lets,
        HashSet<string> seenFields,
        PgToSnowContext ctx,
        bool useDynamicSingleFieldName,
        IReadOnlySet<string>? sourceOwnedNames,
        InsertBindFlags? flags
    )
    {
        // A repeated field reuses the spelling stored on first sight, so later differently-cased
        // reads map to the same local name.
        string local = LocalName(
            seenFields.TryGetValue(field, out string? seenField) ? seenField : field,
            useDynamicSingleFieldName,
            sourceOwnedNames
        );
        if (seenFields.Add(field))
        {
            SqlExpr? fieldSource = FieldSource(rowSource, field);
            // Only insert binding passes flags; a VARIANT local here switches the insert to the
            // SELECT form.
            if (
                flags != null
                && ResolvedDataType(fieldSource, initializer, ctx) is SqlVariantType
            )
                flags.BindsVariant = true;
            lets.Add(Let(local, initializer, fieldSource, ctx));
        }

        return Sql.HostParameterName(Sql.SingleNameExpr(local));
    }

    /// <summary>
    /// Counts record-field reads in a row, descending into parenthesized groups; for example,
    /// (rec.a, 1, rec.b) counts 2.
    /// </summary>
    private static int CountRecordFieldValues(
        IEnumerable<SqlExpr> expressions,
        string recordName
    )
    {
        int count = 0;
        foreach (SqlExpr expr in expressions)
        {
            if (expr is SqlParenthesizedExpr parenthesized)
            {
                count += CountRecordFieldValues(parenthesized.Expr, recordName);
                continue;
            }

            if (
                TryRecordField(
                    UnwrapValueExpr(expr),
                    recordName,
                    out _,
                    out _
                )
            )
                count++;
        }
        return count;
    }

    /// <summary>
    /// Derives the local name from the snake-cased field: v_&lt;field&gt; when the short form is
    /// requested and is not in sourceOwnedNames, else &lt;field&gt;_value, passed through
    /// UniqueScalarName when a name set is supplied.
    /// </summary>
    private static string LocalName(
        string field,
        bool useDynamicSingleFieldName,
        IReadOnlySet<string>? sourceOwnedNames = null
    )
    {
        string snake = SnakeCase(field);
        string dynamicName = $"v_{snake}";
        if (useDynamicSingleFieldName && !IsSourceOwnedName(dynamicName, sourceOwnedNames))
            return dynamicName;
        string scalarName = $"{snake}_value";
        return sourceOwnedNames == null
            ? scalarName
            : PgRecordUsageClassifier.UniqueScalarName(scalarName, sourceOwnedNames);
    }

    private static bool IsSourceOwnedName(
        string name,
        IReadOnlySet<string>? sourceOwnedNames
    ) => sourceOwnedNames != null && sourceOwnedNames.Contains(name);

    /// <summary>
    /// Matches a bare name against the set of names owned by the source; with no set, or for an
    /// expression that is not a name, it never matches.
    /// </summary>
    private static bool TrySourceOwnedName(
        SqlExpr expr,
        IReadOnlySet<string>? sourceOwnedNames,
        out string sourceName
    )
    {
        sourceName = string.Empty;
        if (sourceOwnedNames == null || expr is not ISqlName name)
            return false;

        sourceName = name.GetName(NameFormat.SimpleQualified) ?? string.Empty;
        return !string.IsNullOrEmpty(sourceName) && sourceOwnedNames.Contains(sourceName);
    }

    /// <summary>
    /// Inserts an underscore before each uppercase letter except the first and lowercases
    /// everything; for example, orderId gives order_id, OrderID gives order_i_d.
    /// </summary>
    private static string SnakeCase(string field)
    {
        List<char> chars = [];
        for (int i = 0; i < field.Length; i++)
        {
            char c = field[i];
            if (char.IsUpper(c) && i > 0)
                chars.Add('_');
            chars.Add(char.ToLowerInvariant(c));
        }
        return new string(chars.ToArray());
    }

    /// <summary>
    /// Strips argument wrappers and single-element parentheses repeatedly, so ((rec.a)) becomes
    /// rec.a, while (a, b) stays as it is.
    /// </summary>
    private static SqlExpr UnwrapValueExpr(SqlExpr expr)
    {
        while (true)
        {
            if (expr is SqlArgument argument && argument.Expr != null)
            {
                expr = argument.Expr;
                continue;
            }
            if (
                expr is SqlParenthesizedExpr parenthesized
                && parenthesized.Expr is { Count: 1 }
            )
            {
                expr = parenthesized.Expr.First;
                continue;
            }
            return expr;
        }
    }

    /// <summary>
    /// Recognises three shapes of record.field: a member access, a two-part qualified name, and any
    /// name whose full text starts with the record name and a dot. initializer is always the
    /// expression itself.
    /// </summary>
    private static bool TryRecordField(
        SqlExpr expr,
        string recordName,
        out string field,
        out SqlExpr initializer
    )
    {
        field = string.Empty;
        initializer = expr;

        if (
            expr is SqlMemberAccessExpr member
            && OwnerName(member) is string owner
            && string.Equals(owner, recordName, StringComparison.OrdinalIgnoreCase)
            && FieldName(member) is string memberField
        )
        {
            field = memberField;
            return true;
        }

        // When the left part has no simple name, the full text is split at its first dot instead;
        // for example, rec.total gives left rec and right total.
        if (expr is SqlQualifiedNameExpr qualified)
        {
            string fullName = qualified.GetName(NameFormat.FullyQualified) ?? string.Empty;
            string left = qualified.Left.GetName(NameFormat.SimpleQualified) ?? string.Empty;
            string right = qualified.Right.GetName(NameFormat.SimpleQualified) ?? string.Empty;
            if (
                string.IsNullOrEmpty(left)
                && fullName.Contains('.')
            )
            {
                int split = fullName.IndexOf('.');
                left = fullName.Substring(0, split);
                right = fullName.Substring(split + 1);
            }
            if (
                !string.IsNullOrEmpty(left)
                && !string.IsNullOrEmpty(right)
                && string.Equals(left, recordName, StringComparison.OrdinalIgnoreCase)
            )
            {
                field = right;
                return true;
            }
        }

        // Name fallback: only the first segment after the prefix is the field, so rec.a.b yields
        // field a; a name equal to rec. with nothing after it does not match.
        if (
            expr is ISqlName name
            && name.GetName(NameFormat.FullyQualified) is string fullParts
        )
        {
            string prefix = $"{recordName}.";
            if (fullParts.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                field = fullParts.Substring(prefix.Length);
                int split = field.IndexOf('.');
                if (split >= 0)
                    field = field.Substring(0, split);
                return !string.IsNullOrEmpty(field);
            }
        }
        return false;
    }

    /// <summary>
    /// Puts a rewritten statement back inside the PgStat or SfStat that wrapped the original, so
    /// the output keeps the input's wrapper.
    /// </summary>
    private static ISqlStatement Wrap(
        ISqlStatement rewritten,
        ISqlStatement original,
        PgToSnowContext ctx
    )
    {
        return original switch
        {
            PgStat stat => stat.Copy(rewritten, trackerTokenSource: ctx),
            SfStat sfStat => sfStat.Copy(rewritten, trackerTokenSource: ctx),
            _ => rewritten,
        };
    }

    /// <summary>
    /// Accepts a direct insert or one inside a PgStat/SfStat, and otherwise searches descendants;
    /// BindOne then rejects the descendant case.
    /// </summary>
    private static SqlInsertStatement? InsertOf(ISqlStatement statement)
    {
        return statement switch
        {
            SqlInsertStatement insert => insert,
            PgStat { Stat: SqlInsertStatement insert } => insert,
            SfStat { Stat: SqlInsertStatement insert } => insert,
            _ => statement.DescendentCompounds(false)
                .OfType<SqlInsertStatement>()
                .FirstOrDefault(),
        };
    }

    /// <summary>
    /// Unlike InsertOf, only direct or wrapper-level calls are found; calls nested deeper are not
    /// searched for.
    /// </summary>
    private static SqlCall? CallOf(ISqlStatement statement)
    {
        return statement switch
        {
            SqlCall call => call,
            PgStat { Stat: SqlCall call } => call,
            SfStat { Stat: SqlCall call } => call,
            _ => null,
        };
    }

    /// <summary>
    /// The owner must be a name; a member access on any other expression is never treated as a
    /// record field.
    /// </summary>
    private static string? OwnerName(SqlMemberAccessExpr access)
    {
        return access.Owner is ISqlName name
            ? PgRecordUsageClassifier.SimpleNameOf(name)
            : null;
    }

    private static string? FieldName(SqlMemberAccessExpr access)
    {
        return PgRecordUsageClassifier.SimpleNameOf(access.Member);
    }
}

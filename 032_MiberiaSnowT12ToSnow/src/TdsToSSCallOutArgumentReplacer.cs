/*
 * Turns bare-name arguments of a CALL in a BTEQ script translated to Snowflake SQL into host
 * parameters backed by generated local variable declarations. IsApplicable gates the replacement
 * on file language, target, procedure context and the presence of a bare-name argument. NewNode
 * then matches arguments to routine parameters by position, asks TryDeclare for a declaration and
 * rewrites each accepted argument. Declarations accumulate in the context's
 * GeneratedVariableDeclarations, and decorations on them record either a parameter type or an
 * any-type marker, so a later call reuses or rejects an existing declaration. Names given an
 * any-type declaration are also queued in CallOutArgumentResets.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Rewrites bare-name arguments of a call inside a script that bind to output parameters into host parameters,
/// declaring the matching local variables so the caller can use them after the call.
/// Applies only to T12 script sources that are translated to Snowflake SQL, outside of procedures.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TdsToSSCallOutArgumentReplacer(
    [Import("T12->SqlSnow", typeof(ISqlDataTypeMapper))] ISqlDataTypeMapper typeMapper,
    IOutParameterHelper outParameterHelper,
    [Import("SnowflakeReservedKeywords")] IReservedKeywordsInformation snowflakeReservedKeywords)
    : TdSingleReplaceAstDelegate<SqlArgumentList, SqlArgumentList, T12ToSnowReplacerContext>
{
    /// <summary>Internal script variables that are never declared for call-out arguments.</summary>
    private static readonly System.Collections.Generic.HashSet<string> ScriptVariableNames = new(
        System.StringComparer.OrdinalIgnoreCase)
    {
        "STATUS_OBJECT",
        "SC_LABEL"
    };

    /// <summary>Declaration names owned by the Snowflake scripting wrapper; never re-declare as locals.</summary>
    private static readonly System.Collections.Generic.HashSet<string> ScriptingBuiltInVariableNames = new(
        System.StringComparer.OrdinalIgnoreCase)
    {
        "ACTIVITY_COUNT",
        "SQLCODE",
        "SQLERRM",
        "SQLSTATE",
        "SQLROWCOUNT",
        "SQLFOUND",
        "SQLNOTFOUND",
        "SQLID"
    };

    /// <summary>Parameter types for which a local declaration can be derived from the routine definition.</summary>
    private static readonly System.Collections.Generic.HashSet<Miberia.AnsiSql.AST.SqlType> TypesDescribedBySymbol = new()
    {
        Miberia.AnsiSql.AST.SqlType.Bigint,
        Miberia.AnsiSql.AST.SqlType.Bigint,
        Miberia.AnsiSql.AST.SqlType.Binary,
        Miberia.AnsiSql.AST.SqlType.Bit,
        Miberia.AnsiSql.AST.SqlType.Char,
        Miberia.AnsiSql.AST.SqlType.Char,
        Miberia.AnsiSql.AST.SqlType.Char,
        Miberia.AnsiSql.AST.SqlType.Char,
        Miberia.AnsiSql.AST.SqlType.Clob,
        Miberia.AnsiSql.AST.SqlType.Clob,
        Miberia.AnsiSql.AST.SqlType.Clob,
        Miberia.AnsiSql.AST.SqlType.Varchar,
        Miberia.AnsiSql.AST.SqlType.Varchar,
        Miberia.AnsiSql.AST.SqlType.Varchar,
        Miberia.AnsiSql.AST.SqlType.Varchar,
        Miberia.AnsiSql.AST.SqlType.Varchar,
        Miberia.AnsiSql.AST.SqlType.Date,
        Miberia.AnsiSql.AST.SqlType.Decimal,
        Miberia.AnsiSql.AST.SqlType.Double,
        Miberia.AnsiSql.AST.SqlType.Float,
        Miberia.AnsiSql.AST.SqlType.Int,
        Miberia.AnsiSql.AST.SqlType.Integer,
        Miberia.AnsiSql.AST.SqlType.Number,
        Miberia.AnsiSql.AST.SqlType.Numeric,
        Miberia.AnsiSql.AST.SqlType.Real,
        Miberia.AnsiSql.AST.SqlType.Smallint,
        Miberia.AnsiSql.AST.SqlType.Smallint,
        Miberia.AnsiSql.AST.SqlType.Tinyint,
        Miberia.AnsiSql.AST.SqlType.SmallDateTime,
        Miberia.AnsiSql.AST.SqlType.Blob,
        Miberia.AnsiSql.AST.SqlType.Binary,
        Miberia.AnsiSql.AST.SqlType.Varbyte,
        Miberia.AnsiSql.AST.SqlType.Byteint,
        Miberia.AnsiSql.AST.SqlType.DoublePrecision
    };

    /// <summary>
    /// Rejects the list unless it is the argument list of a CALL statement's routine invocation in
    /// a BTEQ file targeting Snowflake SQL outside any procedure. It also needs at least one
    /// argument that is a plain single name, since only those can become host parameters.
    /// </summary>
    protected override bool IsApplicable(SqlArgumentList node, T12ToSnowReplacerContext context)
    {
        if (!base.IsApplicable(node, context)
            || context.CurrentFileLanguage != FileExtensions.BTEQ
            || !context.IsScriptTargetingSnowSql
            || context.IsInsideProcedureOrEmbeddedProcedure()
            || GetCall(node, context) is null)
        {
            return false;
        }

        return node.Arguments.Any(argument => argument is SqlArgument { Expr: SqlSingleNameExpr });
    }

    /// <summary>
    /// Called after the argument list has copied its children. The context may still contain the pre-copy node,
    /// so look the call up by parent linkage rather than by node identity.
    /// </summary>
    protected override SqlArgumentList NewNode(SqlArgumentList node, T12ToSnowReplacerContext ctx)
    {
        // The call is looked up again because applicability was decided on the pre-copy node; a
        // null here returns the list unchanged.
        var call = GetCall(node, ctx);
        if (call is null)
        {
            return node;
        }

        // When the routine cannot be resolved, the parameter list is empty and isProcedureKnown is
        // false. In that case every bare-name argument is a candidate, not only those bound to
        // output parameters.
        var procedure = ctx.SymbolResolver.GetSymbol<IProcedureSymbol>(call.RoutineInvocation.RoutineName, true);
        var parameters = procedure?.GetParameters(ctx.SymbolResolver.KeyFactory) ?? new System.Collections.Generic.List<IParameterSymbol>();
        var isProcedureKnown = procedure is not null;
        var arguments = node.Arguments.ToList();
        // Tracks names already rewritten in this one call. For CALL p(a, a) with p unknown, the
        // second a is rejected by TryDeclare and gets the unresolved-variable EWI.
        var boundNames = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

        for (var index = 0; index < arguments.Count; index++)
        {
            // Literals, expressions and qualified names are left untouched.
            if (arguments[index] is not SqlArgument argument || argument.Expr is not SqlSingleNameExpr nameExpr)
            {
                continue;
            }

            // Parameters are matched purely by position. With a known routine, an argument beyond
            // the last parameter gets null and is skipped, as is any argument bound to a
            // non-output parameter.
            var parameter = parameters.ElementAtOrDefault(index);
            if (isProcedureKnown && (parameter is null || !outParameterHelper.IsOutParameter(parameter)))
            {
                continue;
            }

            var name = nameExpr.GetName(NameFormat.RetainedOriginalName);
            // A rejected name keeps its original argument, and the EWI is attached right after it.
            if (!TryDeclare(nameExpr, name, parameter, isProcedureKnown, boundNames, ctx))
            {
                EwiProcessor.AddEwiDecoration(nameExpr, ctx,
                    Issues.IssueName.UnresolvedVariableForCallOutArgument, CommentPos.AfterNode, name);
                continue;
            }

            boundNames.Add(name);
            // Only the argument's expression is replaced, by a host parameter built from a fresh
            // single name. The original name node is not reused.
            arguments[index] = argument.Copy(null, Sql.HostParameterName(Sql.SingleNameExpr(name)), ctx);
        }

        // A new list is returned even when no argument changed.
        return node.Copy(arguments, ctx);
    }

    /// <summary>
    /// The parent must be a routine invocation, and the nearest enclosing SqlCall must own that
    /// exact invocation. An argument list of any other invocation below a CALL therefore yields
    /// null.
    /// </summary>
    private static SqlCall? GetCall(SqlArgumentList node, T12ToSnowReplacerContext ctx)
    {
        if (ctx.Parent is not SqlRoutineInvocation invocation)
        {
            return null;
        }

        var call = ctx.GetParents().FirstOfType<SqlCall>(ctx);
        return call is not null && call.RoutineInvocation == invocation ? call : null;
    }

    /// <summary>
    /// Only generated local declarations are searched, matching the first declared name
    /// case-insensitively. Variables declared elsewhere in the script are not seen here.
    /// </summary>
    private static SqlLocalVariableDeclare? FindDeclaration(string name, T12ToSnowReplacerContext ctx)
    {
        return ctx.GeneratedVariableDeclarations
            .Select(declaration => declaration.Item)
            .OfType<SqlLocalVariableDeclare>()
            .FirstOrDefault(declare =>
                string.Equals(declare.VariablesNames.Names.First.GetName(NameFormat.RetainedOriginalName), name,
                    System.StringComparison.OrdinalIgnoreCase));
    }

    private static bool IsUnresolvedName(SqlSingleNameExpr nameExpr, T12ToSnowReplacerContext ctx)
    {
        // A name that already resolves to any symbol is not treated as an undeclared variable, so
        // it is never given a generated declaration.
        return ctx.SymbolResolver.GetSymbol<ISymbol>(nameExpr, true) is null;
    }

    /// <summary>
    /// Handles names whose type cannot be known because the routine is unresolved; the declaration
    /// falls back to VARCHAR with an EWI.
    /// </summary>
    private bool EnsureDeclarationForAnyType(string name, T12ToSnowReplacerContext ctx)
    {
        if (ScriptVariableNames.Contains(name))
        {
            return false;
        }

        var existing = FindDeclaration(name, ctx);
        // A declaration created from a typed parameter has no any-type marker, so an untyped call
        // must not reuse it and the name is rejected.
        if (existing is not null && !TdDecorations.IsCallOutArgumentDeclaredForAnyType(existing, ctx.ItemInstance))
        {
            return false;
        }

        // An existing any-type declaration is reused as is; only a missing one is created, marked
        // and added.
        if (existing is null)
        {
            System.Collections.Generic.List<SqlName> names = [Sql.SimpleName(name)];
            var dataType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));
            var declaration = Sql.LocalVariableDeclare(
                Sql.NameList(names),
                Sql.DataTypeAttribute(dataType));
            EwiProcessor.AddEwiDecoration(declaration, ctx,
                Issues.IssueName.UnknownVariableTypeForCallOutArgument, CommentPos.AfterNode, name);
            TdDecorations.MarkCallOutArgumentDeclaredForAnyType(declaration, ctx.ItemInstance);
            ctx.GeneratedVariableDeclarations.Add(Sql.DeclarationItemWithSemiColon(declaration));
        }

        // The reset list gets each name once regardless of case, even when several calls reuse the
        // declaration.
        if (!ctx.CallOutArgumentResets.Contains(name, System.StringComparer.OrdinalIgnoreCase))
        {
            ctx.CallOutArgumentResets.Add(name);
        }

        return true;
    }

    private bool TryDeclare(SqlSingleNameExpr nameExpr, string name, IParameterSymbol? parameter,
        bool isProcedureKnown, System.Collections.Generic.IReadOnlySet<string> boundNames, T12ToSnowReplacerContext ctx)
    {
        // With an unknown routine, a name qualifies only if it is new in this call, a valid
        // non-reserved bare identifier, and not already a resolved symbol. The declaration step
        // runs last so no declaration is added for a name that fails an earlier check.
        if (!isProcedureKnown)
        {
            return !boundNames.Contains(name)
                && IsDeclarableVariableName(name)
                && IsUnresolvedName(nameExpr, ctx)
                && EnsureDeclarationForAnyType(name, ctx);
        }

        // The parameter is non-null here because NewNode skips null parameters when the routine is
        // known. A type outside TypesDescribedBySymbol makes the argument unresolvable rather than
        // falling back to VARCHAR.
        var parameterType = ((ISqlTypeSymbol?)parameter)?.Type;
        return parameterType is not null
            && TypesDescribedBySymbol.Contains(parameterType.Value)
            && EnsureDeclaration(name, parameterType, ctx);
    }

    private bool IsDeclarableVariableName(string name)
    {
        // A name must be a bare Snowflake identifier, must not be a Snowflake reserved keyword,
        // and must not clash with a scripting built-in such as SQLCODE.
        return TdPivotUnpivotHelper.IsBareSnowflakeIdentifier(name)
            && !snowflakeReservedKeywords.IsReservedKeyword(name)
            && !ScriptingBuiltInVariableNames.Contains(name);
    }

    private bool EnsureDeclaration(string name, Miberia.AnsiSql.SymbolTable.SqlSymbolType parameterType, T12ToSnowReplacerContext ctx)
    {
        if (ScriptVariableNames.Contains(name))
        {
            return false;
        }

        var existing = FindDeclaration(name, ctx);
        // An existing declaration is accepted only when its recorded type equals this parameter's
        // type. Two calls binding the same name to differently typed output parameters therefore
        // reject the second one.
        if (existing is not null)
        {
            var declaredType = TdDecorations.GetCallOutArgumentDeclaredType(existing, ctx.ItemInstance);
            return declaredType is not null && declaredType.Equals(parameterType);
        }

        System.Collections.Generic.List<SqlName> names = [Sql.SimpleName(name)];
        // The parameter's symbol type is turned back into an AST type and passed through the
        // T12-to-Snowflake type mapper to get the declared data type.
        var dataType = typeMapper.Transform(Miberia.Snow.AnsiToSnow.DataTypes.SqlDataTypeMapper.AstType(parameterType), ctx, false);
        var newDeclaration = Sql.LocalVariableDeclare(
            Sql.NameList(names),
            Sql.DataTypeAttribute(dataType));
        // Recording the type is what lets a later call verify compatibility through the check
        // above. Unlike the any-type path, the name is not queued in CallOutArgumentResets.
        TdDecorations.SetCallOutArgumentDeclaredType(newDeclaration, ctx.ItemInstance, parameterType);
        ctx.GeneratedVariableDeclarations.Add(Sql.DeclarationItemWithSemiColon(newDeclaration));

        return true;
    }
}

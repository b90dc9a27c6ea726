#nullable disable
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Translates Oracle type constructor calls like PERSON_T(1, 'X') to
/// OBJECT_CONSTRUCT_KEEP_NULL('ID', 1, 'NAME', 'X') cast to the type. Structured type
/// constructor calls are resolved from the symbol and transformed with keys from the
/// attribute symbols; collection constructors become ARRAY_CONSTRUCT cast to the type.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraUdtConstructorReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
{
    private readonly OraTypeEvolutionRegistry typeRegistry;

    [ImportingConstructor]
    public OraUdtConstructorReplacer(OraTypeEvolutionRegistry typeRegistry)
    {
        this.typeRegistry = typeRegistry;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        if (node.Name is not ISqlName nameExpr)
            return false;

        string typeName = nameExpr.GetName(NameFormat.CaseInsensitive);
        if (IsStructuredType(context, typeName))
        {
            // When this constructor call is itself the owner of a member access
            // (UDT(...).field) in procedural context, skip so the member-access replacer
            // produces a semi-structured access instead.
            if (context.ProceduralContext.To(TargetLanguages.SQL)
                && context.Parent is SqlMemberAccessExpr memberAccess
                && ReferenceEquals(memberAccess.Owner, node))
            {
                return false;
            }
            return true;
        }
        // Collection constructors are only rewritten outside Snow Scripting targets.
        if (OraCollectionHelper.IsCollection(context.SymbolResolver, typeName) && !context.IsSnowScriptTarget())
        {
            return true;
        }
        return false;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        if (node.Name is not ISqlName nameExpr)
            return node;

        string typeName = nameExpr.GetName(NameFormat.CaseInsensitive);

        // Non-structured types reach here only as collections, because IsApplicable admits nothing
        // else.
        if (!IsStructuredType(ctx, typeName))
        {
            // Collection type used as a constructor: ARRAY_CONSTRUCT cast to the type.
            SqlExpr constructCall = TransformCollectionConstructor(node);
            return Sql.ExplicitCast(constructCall,
                Sql.UserDefinedType(Sql.SimpleName(Sql.Ident(typeName))));
        }

        // Snow Scripting target: OBJECT_CONSTRUCT with the field names as keys, without a cast.
        if (ctx.IsSnowScriptTarget())
        {
            return TransformSnowScriptObjectConstructor(node, ctx, typeName);
        }

        // Structured type constructor → OBJECT_CONSTRUCT_KEEP_NULL('FIELD1', val1, 'FIELD2', val2, ...)
        return TransformStructuredObjectConstructor(node, ctx, typeName);
    }

    private SqlExpr TransformStructuredObjectConstructor(SqlFunctionExpr node, OraToSnowContext ctx, string typeName)
    {
        // Get AttributeSymbols from the SymbolResolver
        ISqlMemberNamesSymbol memberNames = (ctx.SymbolResolver.GetSymbol(
            SqlSymbolKeyFactory.Instance.CreateKey(typeName))
            as ISqlCustomTypeSymbol)?.Kind as ISqlMemberNamesSymbol;

        Sequence<SqlArgumentBase, SqlComma> callArgs = node.ArgumentList.Arguments;

        // A call matching a declared constructor's parameter count is passed through unchanged.
        if (IsExplicitConstructorCall(typeName, callArgs.Count))
            return node;

        // Values of an INSERT ... VALUES are also left as written, even when the field keys are
        // known.
        if (!OraRecordsUtils.TryGetStructuredObjectFieldKeys(memberNames?.TypeElementNameList, out var fieldKeys)
            || callArgs.Count != fieldKeys.Count
            || ctx.Parent is SqlInsertValuesConstructor)
        {
            // Constructor call can't be translated: either we don't have the type's field names
            // or the call is a value of an INSERT ... VALUES.
            // Emit EWI so the failure is observable, but leave the original expression in place.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.FunctionDefaultMapping,
                CommentPos.Right,
                typeName);
            return node;
        }

        // Build OBJECT_CONSTRUCT_KEEP_NULL('FIELD1', val1, 'FIELD2', val2, ...)
        var wrappedArgs = new List<SqlArgumentBase>();
        // Keys alternate with values; PERSON_T(1, 'X') becomes ('ID', 1, 'NAME', 'X') when the
        // fields are ID and NAME.
        for (int i = 0; i < callArgs.Count; i++)
        {
            wrappedArgs.Add(Sql.Argument(Sql.LiteralExpr(fieldKeys[i])));
            wrappedArgs.Add(Sql.Argument(callArgs[i]));
        }
        Sequence<SqlArgumentBase, SqlComma> wrappedSeq = Sequence.Create<SqlArgumentBase, SqlComma>(wrappedArgs);
        SqlArgumentList wrappedList = SqlEmit.Instance.ArgumentList(wrappedSeq);

        SqlFunctionExpr objectConstruct = Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident("OBJECT_CONSTRUCT_KEEP_NULL")),
            wrappedList);
        // Cast to the user-defined type of the constructor.
        return Sql.ExplicitCast(objectConstruct,
            Sql.UserDefinedType(Sql.SimpleName(Sql.Ident(typeName))));
    }

    /// <summary>
    /// Returns true when the constructor call <c>typeName(arg1, ..., argN)</c> corresponds
    /// to a declared constructor on the type definition, matching by argument count
    /// against the constructor's parameter list.
    /// </summary>
    private bool IsExplicitConstructorCall(string typeName, int argumentCount)
    {
        SqlCreateType createType = typeRegistry.TryGetCreateType(typeName);
        if (createType == null
            || !OraObjectTypeMemberClassifier.TryClassify(createType, out var classified))
            return false;
        // Only constructors carrying an out definition are counted; a declaration without one
        // cannot match.
        foreach (OraConstructorSpec spec in classified.Constructors)
        {
            if (!spec.OutDefinition.HasValue)
                continue;
            int declared = spec.OutDefinition.Value.ParameterList.ParametersDeclarionList.Count;
            if (declared == argumentCount)
                return true;
        }
        return false;
    }

    private SqlExpr TransformSnowScriptObjectConstructor(SqlFunctionExpr node, OraToSnowContext ctx, string typeName)
    {
        ISqlMemberNamesSymbol memberNames = (ctx.SymbolResolver.GetSymbol(
            SqlSymbolKeyFactory.Instance.CreateKey(typeName))
            as ISqlCustomTypeSymbol)?.Kind as ISqlMemberNamesSymbol;

        // Without field names the arguments pass through as-is, so OBJECT_CONSTRUCT receives them
        // unpaired.
        if (memberNames?.TypeElementNameList == null)
        {
            // Fallback if symbol not found
            return Sql.FunctionExpr(
                Sql.SingleNameExpr(Sql.Ident("OBJECT_CONSTRUCT")),
                node.ArgumentList);
        }

        // Build OBJECT_CONSTRUCT('FIELD1', val1, 'FIELD2', val2, ...)
        var mapArgs = new List<SqlArgumentBase>();
        var argsList = node.ArgumentList.Arguments;
        var typeElements = memberNames.TypeElementNameList;

        // Unlike the cast path, argument and field counts may differ here: extra arguments get
        // positional keys, e.g. the fourth argument of a three-field type gets FIELD_3.
        for (int i = 0; i < argsList.Count; i++)
        {
            string key;
            if (i < typeElements.Count)
            {
                // Single quotes are doubled so the key stays valid inside the emitted string
                // literal.
                key = OraRecordsUtils.GetStructuredObjectFieldKey(typeElements[i])
                    .Replace("'", "''");
            }
            else
            {
                key = $"FIELD_{i}";
            }

            mapArgs.Add(Sql.Argument(Sql.LiteralExpr(Sql.Literal(key))));
            mapArgs.Add(Sql.Argument(argsList[i]));
        }

        Sequence<SqlArgumentBase, SqlComma> mapSeq = Sequence.Create<SqlArgumentBase, SqlComma>(mapArgs);
        SqlArgumentList mapList = SqlEmit.Instance.ArgumentList(mapSeq);
        return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("OBJECT_CONSTRUCT")), mapList);
    }

    private SqlExpr TransformCollectionConstructor(SqlFunctionExpr node)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident("ARRAY_CONSTRUCT")),
            node.ArgumentList);
    }

    /// <summary>
    /// Checks if a type name resolves to a structured object type (not a collection).
    /// </summary>
    private bool IsStructuredType(OraToSnowContext ctx, string typeName)
    {
        return OraRecordsUtils.IsStructuredCustomType(typeName, ctx.SymbolResolver, out _);
    }
}

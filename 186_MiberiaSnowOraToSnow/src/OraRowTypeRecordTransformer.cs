/*
 * Turns a PL/SQL variable declared with %ROWTYPE into a JavaScript var whose initializer builds
 * the row record, exported as an "Ora->Js" delegate at very low priority. Transform registers the
 * ROWTYPE helper, then GetRowtypeCall picks cursor.ROWTYPE() when the type name resolves to a
 * cursor declaration and ROWTYPE("table") otherwise. For a table the symbol table flags as built
 * in, the call survives only as a comment above a null initializer and an issue is attached.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Common.Contracts;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Delegates;
using System.ComponentModel.Composition;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class OraRowTypeRecordTransformer(
    [Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
    : OraBaseTransformAstDelegate<OraPlVariableDeclaration, OraToJsContext>
{
    private readonly IdentifierConverter ProceduralIdentifierConverter = proceduralIdentifierConverter;

    public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

    protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

    /// <summary>
    /// Only %ROWTYPE attribute accesses apply; %TYPE and plain data types are not handled here.
    /// </summary>
    protected override bool IsApplicable(OraPlVariableDeclaration delegator, OraToJsContext context)
    {
        if (delegator.DataType.Value is OraPlTypeAttributeAccess typeAttributeAccess &&
            typeAttributeAccess.Keyword.Kind == Miberia.Ora.Sql.Ast.Keyword.Rowtype)
        {
            return true;
        }

        return false;
    }

    protected override bool Transform(OraPlVariableDeclaration node, ref PostfixResult postfixResult, OraToJsContext context,
        out ICompound result)
    {
        var ctable = CommentUtils.CopyNodeComments(node, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);

        // Registers the generator of the ROWTYPE helper function under the key "ROWTYPE" before
        // the call that uses it is built.
        context.HelpersManager.AddHelperGenerator("ROWTYPE", OraToJsProcedureUtils.AddRowtypeHelperFunction);
        var dataType = (dataType: (OraPlTypeAttributeAccess)node.DataType.Value, name: ((OraPlTypeAttributeAccess)node.DataType.Value).Name);
        var rowtypeCall = GetRowtypeCall(dataType.dataType, dataType.name, context);

        // Only the first declared name gets a declarator.
        JSVarDeclarator varDecl = Js.VarDeclarator(
            JSNameEmitterUtils.TransformNameToJSIdent(ProceduralIdentifierConverter, node.VariablesNames.Names.First, context), rowtypeCall);

        result = Js.VarStat(VarDeclarationKeyword.Var, new[] { varDecl }).AddOriginalComments(ctable);

        // Marks the %ROWTYPE type node as transformed in the context once the declaration has been
        // replaced.
        node.DataType.Value.MarkAsTransformed(context);

        return true;
    }

    private JSExpr GetRowtypeCall(OraPlTypeAttributeAccess dataType, ISqlName dataTypeName, OraToJsContext ctx)
    {
        // The cursor check comes first, so a cursor and a table of the same name resolve to the
        // cursor form; e.g. c%ROWTYPE for cursor c yields c.ROWTYPE().
        if (ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(dataTypeName.GetName(NameFormat.FullName))) is ISqlCursorDeclareSymbol)
            return GetCursorRowtypeCall(dataTypeName, ctx);

        var formattedTableName = dataType.Name.GetName(NameFormat.FullName);
        var formattedDataTypeName = dataTypeName.GetName(NameFormat.FullName);
        var tableRowtypeCall = GetTableRowtypeCall(formattedTableName, formattedDataTypeName);

        // For a built-in table the initializer is null with the pretty-printed ROWTYPE call as a
        // block comment above it, plus, when an EwiProcessor is present, a RowTypeOfBuiltInType
        // issue naming the type on the right.
        if (IsBuiltInSymbol(dataType, ctx))
        {                
            var line = CommonUtils.PrettyPrint(tableRowtypeCall, ctx.CurrentFileLocator);
            var placeholderExpression = NodeCommentsUtils.ApplyBlockCommentToSqlNodeAbove(new List<string> { line }, Js.Null(), "", false);

            EwiProcessor?.AddEwiDecoration(
                placeholderExpression,
                dataType,
                ctx,
                IssueName.RowTypeOfBuiltInType,
                CommentPos.Right,
                formattedDataTypeName);
            return placeholderExpression;                
        }

        return tableRowtypeCall;
    }

    private bool IsBuiltInSymbol(OraPlTypeAttributeAccess dataType, OraToJsContext ctx)
    {
        var dataTypeName = dataType.Name;

        // The lookup key is the name returned by OraNameProvider.GetNameWithoutSysSchema, and only
        // a DDL symbol flagged as a built-in element counts.
        var madeDataTypeName = OraNameProvider.GetNameWithoutSysSchema(dataTypeName);

        var dataTypeSymbol = ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(madeDataTypeName)) as IDdlSymbol;
        if (dataTypeSymbol is not null && dataTypeSymbol.IsBuiltInElement)
        {
            return true;
        }
        return false;
    }

    private JSExpr GetCursorRowtypeCall(ISqlName dataTypeName, OraToJsContext ctx)
    {
        var cursorName = Js.SingleAccess(JSNameEmitterUtils.TransformNameToJSIdent(ProceduralIdentifierConverter, dataTypeName, ctx));
        var rowtypeAccess = Js.ExprMemberAccess(cursorName, (JSIdent)"ROWTYPE");
        return Js.Call(rowtypeAccess);
    }

    private JSExpr GetTableRowtypeCall(string tableName, string dataTypeName)
    {
        var rowtypeFunction = Js.SingleAccess((JSIdent)"ROWTYPE");

        // A quoted type name absent from the table name replaces its unquoted spelling there, e.g.
        // table s.Emp with type "Emp" becomes s."Emp"; the replace is case-sensitive, and in every
        // other case the table name is used unchanged.
        var caseReplacedTableName = dataTypeName.StartsWith("\"") && !tableName.Contains(dataTypeName) ? tableName.Replace(dataTypeName.Trim('"'), dataTypeName) : tableName;

        var argList = Js.ArgList(Js.Literal(caseReplacedTableName));

        return Js.Call(rowtypeFunction, argList);
    }
}

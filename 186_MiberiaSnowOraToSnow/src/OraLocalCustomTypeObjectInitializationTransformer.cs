/*
 * Emits a let declaration for a PL/SQL variable whose declared type is a user-defined type with a
 * simple name. IsApplicable admits only that shape. Transform either replaces the declaration with
 * an empty statement carrying a not-supported EWI, or builds the let from the first declared name
 * and the initializer from GetVarInit. For a record type with an assignment, the initializer is
 * the transformed assigned expression. Otherwise it is a new object of the converted type name
 * with no arguments.
 */
using Miberia.Snow.Common;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraLocalCustomTypeObjectInitializationTransformer : OraBaseTransformAstDelegate<OraPlVariableDeclaration, OraToJsContext>
{
    readonly IdentifierConverter ProceduralIdentifierConverter;

    protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

    [ImportingConstructor]
    public OraLocalCustomTypeObjectInitializationTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
    {
        ProceduralIdentifierConverter = proceduralIdentifierConverter;
    }

    protected override bool IsApplicable(OraPlVariableDeclaration delegator, OraToJsContext context)
    {
        // Matches only when DataType has a value that is an attribute ref to a SqlUserDefinedType
        // whose TypeName is a SqlSimpleName, so qualified type names fall through to other
        // delegates.
        return delegator.DataType is { Value: OraPlDataTypeAttributeRef { DataType: SqlUserDefinedType { TypeName: SqlSimpleName } } };
    }

    protected override bool Transform(OraPlVariableDeclaration node, ref PostfixResult postfixResult, OraToJsContext context, [MaybeNullWhen(false)] out ICompound result)
    {
        if (OraCollectionHelper.ShouldBeCommented(node, context.SymbolResolver))
        {
            result = ToJsCommentUtils.GenerateEmptyStatWithEwi(node, Issues.IssueName.NotSupported, context);
            return true;
        }

        var originalComments = CommentUtils.CopyNodeComments(node, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);
        // Only the first name in VariablesNames is declared, even when the list holds more.
        var identifier = JSNameEmitterUtils.TransformNameToJSIdent(ProceduralIdentifierConverter, node.VariablesNames.Names.First, context);
        var init = GetVarInit(node, postfixResult, context);

        var varDeclaration = Js.VarDeclarator(identifier, init);

        result = Js.VarStat(VarDeclarationKeyword.Let, varDeclaration)
            .AddOriginalComments(originalComments);
        return true;
    }

    private JSVarInit GetVarInit(OraPlVariableDeclaration node, PostfixResult postfixResult, OraToJsContext context)
    {
        var userDefinedType = (node.DataType.Value as OraPlDataTypeAttributeRef)?.DataType as SqlUserDefinedType;

        SqlName? typeName = userDefinedType?.TypeName;

        var typeSolver = OraTypeSolver.Instance;

        // The record branch needs all of these: an assignment, a type name, and a symbol lookup
        // that resolves the name to a record custom type.
        if (node.AssignExpression.HasValue && typeName != null
            && typeSolver.IsType(typeName, key => context.SymbolResolver.GetSymbol(key), out _, typeof(IOraRecordCustomTypeSymbol)))
        {
            JSExpr expression = JSDefaults.DefaultExpression;

            // If several children are expressions the last one wins, and with none the default
            // expression is kept.
            for (int i = 0; i < postfixResult.Count; i++)
                if (postfixResult[i] is JSExpr expr)
                    expression = expr;

            return Js.VarInit(expression);
        }

        // Reached for non-record types or when there is no assignment. For example, a variable of
        // object type T with no := becomes let x = new T(), with T passed through the identifier
        // converter.
        var typeNameIdent = ProceduralIdentifierConverter.TransformNameToJSExprName(typeName!, context);
        return Js.VarInit(
            Js.NewObject(typeNameIdent, Js.ArgList())/*NOTE: ArgList() call is expected to be empty because there is no value expression to do an implicit assignment.*/);
    }
}

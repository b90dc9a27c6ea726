/*
 * Translates `SET DATEFIRST <value>` into a JavaScript `var` declaration named after the setting,
 * with its initializer coming from GetValue. The setting name is matched without regard to case,
 * and the declared identifier is the name as read from the node, not the DATEFIRST constant.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlSetDatefirstTransformer : TSqlBaseTransformer <TSqlSimpleSetStatement, TSqlToJSContext>
{
    private static readonly string DATEFIRST = "DATEFIRST";
    private readonly IProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

    public override PriorityLevel SCPriority => PriorityLevel.High;
    
    [ImportingConstructor]
    public TSqlSetDatefirstTransformer(IProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    {
        ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    protected override bool IsApplicable(TSqlSimpleSetStatement delegator, TSqlToJSContext context)
    {        
        return delegator.Value.GetName(NameFormat.FullyQualifiedUnquoted).Equals(DATEFIRST, System.StringComparison.OrdinalIgnoreCase);
    }

    protected override void Transform(TSqlSimpleSetStatement node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        JSVarDeclarator varDeclarator = Js.VarDeclarator(
            Js.Ident(node.Value.GetName(NameFormat.FullyQualifiedUnquoted)),
            GetValue(node.Argument, ctx)
        );

        var jsVarStat = Js.VarStat(
            VarDeclarationKeyword.Var,
            new[] { varDeclarator});

        target.Add(jsVarStat);        
    }

    private JSExpr GetValue(SqlExpr argument, TSqlToJSContext ctx)
    {
        if(argument is SqlLiteralExpr literalExpr)
        {
            // Example: `SET DATEFIRST 7` yields `var DATEFIRST = 7`; literal text that is not an
            // integer makes int.Parse throw.
            return Js.SimpleLiteralExpr(int.Parse(literalExpr.Literal.Text));
        }
        else if(argument is TSqlAtNameExpr atNameExpr)
        {
            // A variable argument becomes a reference to its transformed procedure-variable name.
            var name = Js.Ident(ProcedureVariableTransformationProvider.TransformName(atNameExpr, ctx));
            return Js.SingleAccess(name);
        }
        else
        {
            // Any other argument kind yields an empty string literal as the initializer.
            return Js.SimpleLiteralExpr(string.Empty);
        }
    }
}

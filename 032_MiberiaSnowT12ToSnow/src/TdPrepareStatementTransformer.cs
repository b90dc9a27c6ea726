/*
 * Converts a SQL PREPARE statement into a JavaScript variable declaration that binds the statement
 * name to its source variable. IsApplicable accepts the statement only when its statement variable
 * is a simple value specification name, and keeps that name in the local context. Transform reads
 * the variable again. When it refers to a local or a parameter, it is rebuilt with an upper-cased
 * identifier so it matches the upper-cased names used elsewhere. The declaration is built by
 * jsHelper and emitted with the statement's comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdPrepareStatementTransformer : TdBaseTransformAstDelegate<SqlPrepareStatement, T12ToJsTransformerContext, PrepareStatementContextStruct>
{
    private readonly JSEmit js = JSEmit.Instance;

    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override bool IsApplicable(SqlPrepareStatement delegator, T12ToJsTransformerContext context, out PrepareStatementContextStruct localCtx)
    {
        localCtx = new PrepareStatementContextStruct();

        // The statement variable's Value is read directly, so this depends on a PREPARE that has a
        // statement variable.
        Option<SqlStatementVariable> statementVariable = delegator.StatementVariable;

        localCtx.ValueSpecificationName = statementVariable.Value.ValueSpecification as SqlSimpleValueSpecificationName;

        return localCtx.ValueSpecificationName is not null;
    }

    protected override void Transform(SqlPrepareStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx, 
        ref PrepareStatementContextStruct localCtx)
    {
        List<IComment> comments = CommentUtils.ExtractAndPruneComments(ref node);

        Option<SqlStatementVariable> statementVariable = node.StatementVariable;
        SqlSimpleValueSpecificationName? valueSpec = 
            statementVariable.Value.ValueSpecification as SqlSimpleValueSpecificationName;

        if (valueSpec is not null && valueSpec.ParameterReference is SqlSimpleName paramName)
        {
            var em = SqlEmit.Instance;
            // For example PREPARE s FROM myVar, with myVar a local, gets a new statement variable
            // naming MYVAR; any other name is kept.
            statementVariable = paramName.IsLocalOrParameterSymbol(ctx.SymbolResolver) ?
                (Option<SqlStatementVariable>)em.StatementVariable(em.SimpleValueSpecificationName(em.SimpleName(em.Ident(paramName.Name.Text.ToUpper())))) :
                statementVariable;
        }

        // The cast unwraps the Option holding either the rebuilt or the original statement
        // variable.
        JSVarDeclarator jsVarDeclarator = jsHelper.BuildPrepareBindVariable(node.StatementName, (SqlStatementVariable)statementVariable);

        var jsStats = new List<JSStat>
        {
            NodeCommentsUtils.CommentAsJs(comments, js.VarStat(jsVarDeclarator))!
        };

        TargetUtils.AddRange(target, jsStats);
    }
}

/*
 * Five MEF-exported search delegates feed the condition SQLSTATE binding scope that the
 * preprocessing context exposes as CurrentConditionSqlStateBinding. They collect local condition
 * declarations, exception handler sections, SIGNAL statements that name a condition, and bare
 * identifiers. Each delegate does nothing while that property is null, so collection happens only
 * while other code has a scope open. Declarations, handlers and signals also pass
 * ctx.CompoundAncestors(), which lets the scope tie each one to its enclosing compound statements.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;

namespace Miberia.Snow.T12ToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdConditionSqlStateDeclarationPreProcess : BaseSearchAstDelegate<TdLocalConditionDeclaration, T12PreProcessContext>
{
    protected override void Visit(TdLocalConditionDeclaration node, T12PreProcessContext ctx)
    {
        TdConditionSqlStateBindingScope? scope = ctx.CurrentConditionSqlStateBinding;
        if (scope is null)
            return;

        scope.AddDeclaration(node, ctx.CompoundAncestors());
    }
}

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdConditionSqlStateHandlerReferencePreProcess : BaseSearchAstDelegate<SqlExceptionHandlerSection, T12PreProcessContext>
{
    protected override void Visit(SqlExceptionHandlerSection node, T12PreProcessContext ctx)
    {
        ctx.CurrentConditionSqlStateBinding?.CollectHandlerReferences(node, ctx.CompoundAncestors());
    }
}

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdConditionSqlStateSignalReferencePreProcess : BaseSearchAstDelegate<SqlSignal, T12PreProcessContext>
{
    protected override void Visit(SqlSignal node, T12PreProcessContext ctx)
    {
        // A SIGNAL whose condition is not a named condition, or whose name is absent, is skipped;
        // only the detokenized condition name is recorded.
        if (node.Condition is not SqlConditionName condition || condition.ConditionName is not { } conditionName)
            return;

        ctx.CurrentConditionSqlStateBinding?.AddSignalReference(
            conditionName.GetName(NameFormat.Detokenized),
            ctx.CompoundAncestors());
    }
}

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdConditionSqlStateSimpleNamePreProcess : BaseSearchAstDelegate<SqlSimpleName, T12PreProcessContext>
{
    protected override void Visit(SqlSimpleName node, T12PreProcessContext ctx)
    {
        // Identifiers are recorded by their raw token text, not by a detokenized name.
        ctx.CurrentConditionSqlStateBinding?.AddIdentifier(node.Name.Text);
    }
}

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdConditionSqlStateSingleNameExprPreProcess : BaseSearchAstDelegate<SqlSingleNameExpr, T12PreProcessContext>
{
    protected override void Visit(SqlSingleNameExpr node, T12PreProcessContext ctx)
    {
        ctx.CurrentConditionSqlStateBinding?.AddIdentifier(node.Name.Text);
    }
}

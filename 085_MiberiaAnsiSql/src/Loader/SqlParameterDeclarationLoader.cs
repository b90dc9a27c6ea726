/*
 * Adds a symbol for each parameter declaration during full semantic analysis. A per-signature
 * counter in the shared context is advanced on each declaration and names unnamed parameters by
 * position, and the symbol records the parameter's type, mode and any default expression.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlParameterDeclarationLoader : SymbolLoaderDelegate<SqlParameterDeclaration, SqlSymbolLoaderContext>
{
    public override int Priority => 0;

    protected override void EnterNode(SqlParameterDeclaration node, SqlSymbolLoaderContext ctx)
    {
        if (node.IsError)
        {
            // An erroneous declaration asks the visitor to skip the current node, but the code
            // below still runs for it.
            ctx.Visitor.SkipCurrent();
        }

        // The counter advances even for erroneous declarations, so positional names keep counting
        // them; SqlNodeWithSignatureVisitor sets it back to zero when the signature node is
        // exited.
        ctx.CurrentParameterIndex++;
        base.EnterNode(node, ctx);
    }

    protected override IEnumerable<SymbolData> CreateSymbolData(SqlParameterDeclaration node, SqlSymbolLoaderContext ctx)
    {
        // An unnamed parameter is named "$" plus the counter: with the counter at 3 when the data
        // is built, the name is "$3".
        var parameterName = node.Name.Value != null ? node.Name.Value.GetName(NameFormat.SimpleQualified) : $"${ctx.CurrentParameterIndex}";

        yield return new SymbolData(parameterName);
    }

    protected override ISymbol CreateSymbol(SqlParameterDeclaration node, SqlSymbolLoaderContext ctx, ref SymbolData data)
    {
        // Without a default value the null-conditional chain passes null to the symbol.
        var defaultValue = node.GetDefaultValue()?.GetExpressionValue();

        return new ParameterSymbol(data.Key, data.Name, ctx.TypeAnalyzer.CreateType(node.GetParameterType()),
            node.GetParameterMode(), defaultValue);
    }
}

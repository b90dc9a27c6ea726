/*
 * In the Ora->Snow pass, replaces a single-name SQL expression that refers to a parameter, a local
 * variable or a binding with a bind expression. NewNode records that bind in the context's
 * Bindings list. It then returns whatever OraBindingTransformer emits for the name's resolved
 * type. IsApplicable also updates the context's missing-dependency flag before any other check, so
 * the flag is updated even for names that are not replaced.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using ParameterSymbol = Miberia.AnsiSql.SymbolTable.ParameterSymbol;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSingleAccessBindingReplacer
        : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, OraEmbeddedStatementContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;
        private readonly OraBindingTransformer oraBindingTransformer;

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        [ImportingConstructor]
        public OraSingleAccessBindingReplacer(
            [Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter,
            OraBindingTransformer oraBindingTransformer)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
            this.oraBindingTransformer = oraBindingTransformer;
        }

        protected override bool IsApplicable(SqlSingleNameExpr node, OraEmbeddedStatementContext context)
        {
            // The |= keeps the flag set once any visited name reports missing dependencies; a
            // later name without them cannot clear it.
            context.StatementHasMissingDependencies |=
                OraBindingManager.Instance.HasMissingDependencies(node, context.ItemInstance);
            var symbol = context.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(node.GetName()));
            var isParameter = symbol is ParameterSymbol or LocalVariableSymbol;
            // A name that is a child of a member access is never replaced here, whatever its
            // symbol is.
            var isChildOfMemberAccess = context.Parent is SqlMemberAccessExpr;
            // The binding manager can make a name a candidate even when its symbol is neither a
            // parameter nor a local variable. MustNotBeBinded below can still veto it.
            isParameter = OraBindingManager.Instance.IsBinding(node, context.ItemInstance) || isParameter;
            return !isChildOfMemberAccess && isParameter &&
                   !OraBindingManager.Instance.MustNotBeBinded(node, context.ItemInstance);
        }

        protected override SqlExpr NewNode(SqlSingleNameExpr node,
            OraEmbeddedStatementContext ctx)
        {
            var bindExpr = OraToJsTransformationUtils.BuildBindingExpr(node, ctx, ProceduralIdentifierConverter);
            // Each replaced name adds one entry, in the order NewNode is called. The replacement
            // node itself comes from the type-based emission below.
            ctx.Bindings.Add(bindExpr);
            return TryAddCastToBind(node, ctx);
        }

        private SqlExpr TryAddCastToBind(SqlSingleNameExpr origNode, OraEmbeddedStatementContext ctx)
        {
            var symbolType = OraTypeSolver.Instance.GetType(origNode, key => ctx.SymbolResolver.GetSymbol(key));
            // When the type solver finds no type, null is passed as the type to the emitter.
            return oraBindingTransformer.EmitBindedExpression(symbolType?.Value, ctx);
        }
    }
}

/*
 * Replaces a qualified name inside an embedded SQL statement with a binding reference when the
 * binding manager marks it as a binding. NewNode builds a binding expression, appends it to the
 * context's binding list and then emits a bound reference typed from the symbol table. When no
 * type is found, the replacement carries an undefined-symbol issue marker instead. The type lookup
 * handles two cases: a field of a record type reached through the first name part, or a constant
 * named by the whole qualified name. The replacer runs at low priority.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraQualifiedNameBindingReplacer : SingleReplaceAstDelegate<SqlMemberAccessExpr, SqlExpr, OraEmbeddedStatementContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;

        private readonly OraBindingTransformer oraBindingTransformer;
        public override PriorityLevel SCPriority => PriorityLevel.Low;
        [ImportingConstructor]
        public OraQualifiedNameBindingReplacer([Import("ProceduralIdentifierConverter")] IdentifierConverter  proceduralIdentifierConverter, OraBindingTransformer oraBindingTransformer)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
            this.oraBindingTransformer = oraBindingTransformer;
        }
        protected override bool IsApplicable(SqlMemberAccessExpr node, OraEmbeddedStatementContext context)
        {
            // The missing-dependency flag is OR-ed, so once any name in the statement sets it, it
            // stays set. This runs even for nodes that are not replaced.
            context.StatementHasMissingDependencies |= OraBindingManager.Instance.HasMissingDependencies(node, context.ItemInstance);

            // Replacement needs both conditions: the manager must not forbid binding, and it must
            // recognise the node as a binding.
            return !OraBindingManager.Instance.MustNotBeBinded(node, context.ItemInstance) && OraBindingManager.Instance.IsBinding(node, context.ItemInstance);
        }

        protected override SqlExpr NewNode(SqlMemberAccessExpr node, OraEmbeddedStatementContext ctx)
        {
            var bindingExpr = OraToJsTransformationUtils.BuildBindingExpr(node, ctx, ProceduralIdentifierConverter);
            // Each replaced name appends one binding, so the list order follows the order in which
            // names are replaced.
            ctx.Bindings.Add(bindingExpr);

            var bindingVariableName = BindingTransformer.Instance.EmitBindedExpression();

            // The emitted variable is passed on, but it is used only when no type can be found.
            return AddCast(bindingVariableName, ctx);
        }

        private SqlExpr AddCast(SqlExpr newNode, OraEmbeddedStatementContext ctx)
        {
            // A null type sends the result to the issue branch. Otherwise the typed expression
            // from oraBindingTransformer is returned in place of newNode.
            SqlType? type = GetType(ctx);
            if (!type.HasValue)
            {
                return AddCastEwi(newNode, ctx);
            }

            return oraBindingTransformer.EmitBindedExpression(type, ctx);
        }

        private SqlExpr AddCastEwi(SqlExpr newNode, OraEmbeddedStatementContext ctx)
        {
            // The marker text uses the full qualified name of the original node.
            var oldName = (ctx.OriginalNode as SqlMemberAccessExpr).GetName(NameFormat.InternalQuotedOptions);

            var result = newNode;
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UndefinedImportedSymbolOrSubprogram, CommentPos.Start, oldName);

            return result;
        }

        private SqlType? GetType(OraEmbeddedStatementContext ctx)
        {
            if (ctx.OriginalNode is SqlMemberAccessExpr sqlMemberAccessExpr)
            {
                var originalName = sqlMemberAccessExpr.Member.GetName(NameFormat.InternalQuotedOptions);
                // The first name part is checked against record custom types; for example, in
                // r.amount, r must resolve to such a type.
                if (OraTypeSolver.Instance.IsType(sqlMemberAccessExpr.Names.FirstOrDefault(), key => ctx.SymbolResolver.GetSymbol(key), out var symbol, typeof(IOraRecordCustomTypeSymbol)))
                {
                    var typeSymbol = (IOraRecordCustomTypeSymbol)symbol;
                    // Element names are matched without regard to case, so member "amount" matches
                    // element "AMOUNT". The stored spelling then builds the symbol key
                    // "TypeName.AMOUNT".
                    var field = typeSymbol.TypeElementNameList.FirstOrDefault(field => field.Equals(originalName, StringComparison.OrdinalIgnoreCase));
                    var fieldSymbol = ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey($"{typeSymbol.Name}.{field}")) as OraFieldDefinitionSymbol;
                    // Null propagation yields null when the key resolves to no field definition or
                    // the field has no type.
                    return fieldSymbol?.Type?.Value;
                }
                else
                {
                    // In the non-record case, the whole dotted name is treated as one constant
                    // symbol key.
                    var variableName = sqlMemberAccessExpr.GetName(NameFormat.InternalQuotedOptions);
                    var symbolKey = SqlSymbolKeyFactory.Instance.CreateKey(variableName);
                    var constantSymbol = ctx.SymbolResolver.GetSymbol(symbolKey) as OraConstantSymbol;
                    return constantSymbol?.Type.Value;
                }
            }

            // Any original node that is not a member access yields null, which triggers the issue
            // marker in AddCast.
            return null;
        }
    }
}

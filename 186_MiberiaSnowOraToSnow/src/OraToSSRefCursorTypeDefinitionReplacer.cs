/*
 * Comments out each REF CURSOR type definition that parsed without error. Missing dependencies are
 * registered, and an EWI above the declaration tells whether the type resolved. Children are
 * skipped because the whole declaration becomes a comment.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraToSSRefCursorTypeDefinitionReplacer : OraToSSDeclarationItemReplacer
    {
        [ImportingConstructor]
        public OraToSSRefCursorTypeDefinitionReplacer([Import(AllowDefault = true)] MissingDependenciesHelper missingDependenciesHelper) : base(missingDependenciesHelper)
        {
        }

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override void BeforeChildren(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
        {
            // The declaration is commented out as a unit, so nested nodes are not visited or
            // transformed separately.
            ctx.Visitor.SkipChildren();
        }

        protected override bool CustomIsApplicable(SqlDeclarationItemWithSemiColon node, OraToSnowContext context)
        {
            // Declarations that failed to parse are left to other handlers.
            return node.Item is OraPlRefCursorTypeDefinition && !node.Item.IsError;
        }

        protected override SqlDeclarationItemWithSemiColon NewNode(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
        {
            SqlDeclarationItemWithSemiColon newNode = node;
            // Dependencies are recorded from the node before it is commented out.
            AddMissingDependencies<OraPlTypeDefinition>(newNode, ctx);

            var nodeName = NamingUtils.GetNodeTypeName(node.Item);
            // The issue depends on whether the symbol table resolves the type name to a REF CURSOR
            // type symbol: resolved gives the "emitted" issue, otherwise "not resolved".
            IssueName issue = RefCursorTypeResolves(node, ctx)
                ? IssueName.OraRefCursorDeclarationEmitted
                : IssueName.OraRefCursorDeclarationNotResolved;

            EwiProcessor.AddEwiDecoration(
                convertedNode: node,
                context: ctx,
                issue: issue,
                position: CommentPos.Above,
                args: nodeName);

            // newNode is the same reference as node, so the node that is returned is the input
            // itself, now commented out.
            PrettyPrinter.CommentOut(ctx.ItemInstance, newNode);

            return newNode;
        }

        private bool RefCursorTypeResolves(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
        {
            // A definition without a type name is treated as unresolved.
            if (node.Item is not OraPlTypeDefinition { TypeName: { } typeName })
                return false;

            return OraTypeSolver.Instance
                .IsType(typeName.GetName(), (k) => ctx.SymbolResolver.GetSymbol(k), out _, typeof(IOraRefCursorTypeSymbol));
        }
    }
}

/*
 * Turns a qualified name such as left.right into a host parameter when it is a binding inside a
 * procedure being migrated to Snow Script. A DML local binding keeps its own name. Any other
 * binding gets a generated variable named from both parts. That variable's declaration is
 * registered in the context, typed with the mapped Snow type, as VARIANT, or left untyped with an
 * EWI attached when no type can be found.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdToSSQualifiedNameBindingReplacer : TdSingleReplaceAstDelegate<SqlQualifiedNameExpr, SqlHostParameterName, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Maps the resolved source type to a Snow data type; NewNode calls it with ?. so a null
        /// mapper yields the untyped declaration path.
        /// </summary>
        private readonly ISqlDataTypeMapper TypeMapper;

        [ImportingConstructor]
        public TdToSSQualifiedNameBindingReplacer(
            [Import("T12->SqlSnow", typeof(ISqlDataTypeMapper))] ISqlDataTypeMapper typeMapper
            )
        {
            TypeMapper = typeMapper;
        }

        protected override bool IsApplicable(SqlQualifiedNameExpr node, T12ToSnowReplacerContext context)
        {
            var bindingManager = TdBindingManager.Instance;
            // A node qualifies either as a Snow Script DML local binding or as a binding known to
            // the shared TdBindingManager instance.
            var isBinding = node.IsSnowScriptDmlLocalBinding(context.ItemInstance) || bindingManager.IsBinding(node, context.ItemInstance);
            return context != null && context.ShouldMigrateToSnowScript && context.IsProcedure
                   && isBinding;
        }

        protected override SqlHostParameterName NewNode(SqlQualifiedNameExpr node, T12ToSnowReplacerContext ctx)
        {
            if (node.IsSnowScriptDmlLocalBinding(ctx.ItemInstance))
            {
                //Change from ':l_mm.field' to ':l_mm_field' splitting in two nodes with left and right name
                return Sql.HostParameterName(Sql.SingleNameExpr(node.GetName()));
            }
            // For left "rec" and right "col" the generated name is "temp_rec_col", and the node is
            // replaced by a host parameter of that name.
            var bindingName = $"temp_{node.Left.GetNonTopLevelObjectName()}_{node.Right.GetNonTopLevelObjectName()}";
            var nameOfProperty = Sql.HostParameterName(Sql.SingleNameExpr(bindingName));
            // Resolves the expression's source type through the context's symbol resolver; a null
            // result means the type is unknown.
            var sqlSymbolType = TdTypeSolver.Instance.GetType(node, key => ctx.SymbolResolver.GetSymbol(key), null);
            var newSnowDataType = TypeMapper?.Transform(Miberia.Snow.AnsiToSnow.DataTypes.SqlDataTypeMapper.AstType(sqlSymbolType), ctx);
            var nameList = new List<SqlName>() { Sql.SimpleName(bindingName) };
            // An unresolved type on a record variable marks the enclosing values insert; this flag
            // alone does not choose the declaration type.
            var shouldFallBackToVariant = sqlSymbolType is null && TdForLoopRecordField.IsRecord(node.Left.GetName(), ctx.SymbolResolver);
            if (shouldFallBackToVariant) {
                TdForLoopRecordField.MarkEnclosingValuesInsert(ctx.GetParents(), ctx.ItemInstance);
            }
            // VARIANT is used only when the type is unknown and the node is a plain value use
            // within its parents.
            var shouldUseVariant = sqlSymbolType is null && TdForLoopRecordField.IsPlainValueUse(node, ctx.GetParents());
            SqlLocalVariableDeclare declaration;
            if (shouldUseVariant) {
                declaration = Sql.LocalVariableDeclare(Sql.NameList(nameList), Sql.DataTypeAttribute(Sql.VariantType()));
            } else if (newSnowDataType is null || sqlSymbolType is null) {
                declaration = Sql.LocalVariableDeclare(Sql.NameList(nameList), null);
                ctx.EwiProcessor.AddEwiDecoration(
                declaration, ctx.OriginalNode, ctx, IssueName.DynamicDataTypeUndetectedForSnowScript, CommentPos.Leading);

                if (ctx.WasDeclarationDynamicallyCreated(declaration))
                {
                    // A dynamically created declaration is updated in the context before it is
                    // added on the following lines.
                    ctx.UpdateDeclarationItem(declaration);
                }
            } else {
                declaration = Sql.LocalVariableDeclare(Sql.NameList(nameList), Sql.DataTypeAttribute(newSnowDataType));
            }
            //Declare the new variable <name>_<fielName>
            ctx.AddDeclarationItem(declaration);
            //Replace the node with the variable declared
            return nameOfProperty;
        }
    }
}

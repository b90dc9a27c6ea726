/*
 * Turns PL/SQL variable declarations of collections into local declarations typed ARRAY or OBJECT.
 * Applicability first asks the symbol resolver about the first variable name, then falls back to
 * the collection decoration on an attribute-referenced user-defined type. NewNode handles built-in
 * package collections first, as ARRAY. Everything else takes the custom path, where a density
 * check picks OBJECT or ARRAY and EWI decorations note the choice.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Rewrites PL/SQL collection variable declarations into SnowFlake declarations.
    /// Handles both custom collection types (via symbol table) and built-in package collections.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSCollectionVariableDeclarationReplacer
        : OraToSSSingleReplaceAstDelegate<OraPlVariableDeclaration, ISqlDeclarationItem, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool CustomIsApplicable(OraPlVariableDeclaration node, OraToSnowContext context)
        {
            // The name may be null, and then only the type-based check below decides.
            var variableName = OraCustomTypeUsageTransformationUtils.TryGetFirstVariableName(node);
            if (variableName != null
                && OraCollectionHelper.IsCollection(context.SymbolResolver, variableName))
                return true;

            // Handle built-in package collections and custom type-based collections
            if (node.DataType.Value is OraPlDataTypeAttributeRef dataTypeAttr
                && dataTypeAttr.DataType is SqlUserDefinedType usertype)
            {
                // Reads the collection-type decoration of the user-defined type for the current
                // item instance.
                return Decorations.GetDecorationIsCollectionType(usertype, context.ItemInstance);
            }

            return false;
        }

        protected override ISqlDeclarationItem NewNode(OraPlVariableDeclaration node, OraToSnowContext ctx)
        {
            // Handle built-in package collections (DBMS_SQL.NUMBER_TABLE, etc.)
            if (node.DataType.Value is OraPlDataTypeAttributeRef dataTypeAttr
                && dataTypeAttr.DataType is SqlUserDefinedType usertype)
            {
                var typeName = usertype.TypeName.GetName(NameFormat.Default);
                // Describe collections from the catalog are excluded here and fall through to the
                // custom-collection path.
                if (OraBuiltInPackageUtils.IsBuiltInPackageCollection(typeName, ctx.SymbolResolver)
                    && !OraBuiltInDescribeTypeCatalog.IsDescribeCollection(ctx.SymbolResolver, typeName))
                {
                    SqlLocalVariableAssignExpression assignOp = null;
                    // An existing initializer is rebuilt as a local assign expression, and without
                    // one the declaration gets no initializer.
                    if (node.AssignExpression.HasValue)
                    {
                        assignOp = Sql.LocalVariableAssignExpression(
                            node.AssignExpression.Value.Assignment,
                            node.AssignExpression.Value.Value);
                    }

                    // The ARRAY type carries no element details and gets a right-side
                    // CustomCollection EWI naming the original type.
                    var arrayDataType = Sf.ArrayType(null, null, null, null);
                    EwiProcessor.AddEwiDecoration(arrayDataType, ctx, IssueName.CustomCollection, CommentPos.Right, typeName);

                    return Sql.LocalVariableDeclare(
                        node.VariablesNames,
                        Sql.DataTypeAttribute(arrayDataType),
                        assignOp);
                }
            }

            // Handle custom type collections
            var variableName = OraCustomTypeUsageTransformationUtils.TryGetFirstVariableName(node)
                ?? (node.DataType.Value is OraPlDataTypeAttributeRef ourAttr
                    ? (ourAttr.DataType is SqlUserDefinedType ourType
                        ? ourType.TypeName.GetName(NameFormat.Default)
                        : string.Empty)
                    : string.Empty);
            // Holds the first variable name, or else the user-defined type name, or else an empty
            // string, and serves as the key for every lookup below.
            var variableKind = variableName;
            // True when IsDenseCollection reports false for the key. True selects OBJECT and false
            // selects ARRAY.
            var isDenseCollectionVariable = !OraCollectionHelper.IsDenseCollection(ctx.SymbolResolver, variableKind);
            SqlLocalVariableAssignExpression assign = null;
            if (node.AssignExpression.HasValue)
            {
                assign = Sql.LocalVariableAssignExpression(node.AssignExpression.Value.Assignment, node.AssignExpression.Value.Value);
            }
            else if (isDenseCollectionVariable)
            {
                // Only an OBJECT declaration with no initializer of its own gets :=
                // OBJECT_CONSTRUCT(). An ARRAY declaration without one stays uninitialized.
                assign = Sql.LocalVariableAssignExpression(
                    Sql.AssignEqual(
                        Sql.AssignOperator(AssignOperators.ColonAssign, default)
                    ),
                    Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"OBJECT_CONSTRUCT"), null)
                );
            }

            SqlDataType datatype;
            if (isDenseCollectionVariable)
            {
                datatype = Sf.ObjectType(null, default);
            }
            else
            {
                var typeDescriptor = Sf.ArrayType(null, null, null, null);
                var typeKind = OraCollectionHelper.GetCollectionTypeName(ctx.SymbolResolver, variableKind);
                // The EWI is skipped only when the bulk-collect targets report this key as a
                // marker-free object array. A null target set still adds it, because null != true.
                if (ctx.BulkCollectIntoTargets?.IsMarkerFreeObjectArrayTarget(variableKind) != true)
                {
                    // Names the resolver's collection type name, or the key itself when that name
                    // is null or empty.
                    EwiProcessor.AddEwiDecoration(typeDescriptor, ctx, IssueName.CustomCollection,
                        CommentPos.Right, string.IsNullOrEmpty(typeKind) ? variableKind : typeKind);
                }

                datatype = typeDescriptor;
            }

            var resultado = Sql.LocalVariableDeclare(
                node.VariablesNames,
                Sql.DataTypeAttribute(datatype),
                assign
            );

            // OBJECT declarations also get a left-side OraDenseCollectionAsObject EWI on the whole
            // declaration.
            if (isDenseCollectionVariable)
            {
                EwiProcessor.AddEwiDecoration(
                    resultado,
                    ctx,
                    IssueName.OraDenseCollectionAsObject,
                    CommentPos.Left
                );
            }

            return resultado;
        }
    }
}

/*
 * Rewrites Oracle MULTISET UNION, EXCEPT and INTERSECT expressions as array function calls built
 * by OraCollectionExpressionBuilder. A rewrite applies only when every collection involved,
 * including nested multiset operands, has an element type whose equality can be compared. Scalar
 * types qualify, as do registered object types without a MAP or ORDER member. DISTINCT is handled
 * by adding an array-distinct call.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.OraToSnow.Utilities;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Constants;
using Zenletia.Common.AST;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export(ConversionDirectionName.Ora2Snow, typeof(IExtensibleAstDelegate))]
    public class OraMultisetOperatorReplacer : OraSingleReplaceAstDelegate<SqlCalculationOperation, SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// The symbol type helper decides scalar types, and the registry answers questions about
        /// object types it knows, including whether they define MAP or ORDER members.
        /// </summary>
        private readonly IOraSymbolTypeHelper _symbolTypeHelper;
        private readonly OraTypeEvolutionRegistry _typeEvolutionRegistry;

        [ImportingConstructor]
        public OraMultisetOperatorReplacer(IOraSymbolTypeHelper symbolTypeHelper, OraTypeEvolutionRegistry typeEvolutionRegistry)
        {
            _symbolTypeHelper = symbolTypeHelper;
            _typeEvolutionRegistry = typeEvolutionRegistry;
        }

        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Any other calculation operation is rejected before any type lookup is done.
        /// </summary>
        protected override bool IsApplicable(SqlCalculationOperation node, OraToSnowContext context)
        {
            if (node is not SqlMultisetUnion && node is not SqlMultisetExcept && node is not SqlMultisetIntersect)
            {
                return false;
            }

            return HasSupportedElementEquality(node.Left, context.SymbolResolver) &&
                   HasSupportedElementEquality(node.Right, context.SymbolResolver);
        }

        protected override SqlExpr NewNode(SqlCalculationOperation node, OraToSnowContext ctx)
        {
            if (node is SqlMultisetUnion multisetUnion)
            {
                // For example, a MULTISET UNION DISTINCT b becomes ArrayDistinct(ArrayCat(a, b)),
                // while UNION ALL or a union without a keyword stays as ArrayCat(a, b).
                return WrapDistinct(
                    OraCollectionExpressionBuilder.BuildArrayCat(node.Left, node.Right),
                    multisetUnion.AllOrDistinct);
            }

            if (node is SqlMultisetExcept multisetExcept)
            {
                SqlExpr left = node.Left;

                // For EXCEPT, DISTINCT is applied to the left operand before subtracting, rather
                // than wrapping the result as UNION and INTERSECT do.
                if (IsDistinct(multisetExcept.AllOrDistinct))
                {
                    left = OraCollectionExpressionBuilder.BuildArrayDistinct(left);
                }

                return OraCollectionExpressionBuilder.BuildArrayExcept(left, node.Right);
            }

            if (node is SqlMultisetIntersect multisetIntersect)
            {
                return WrapDistinct(
                    OraCollectionExpressionBuilder.BuildArrayIntersection(node.Left, node.Right),
                    multisetIntersect.AllOrDistinct);
            }

            // For any other operation kind, an EWI carrying the operator text is attached and the
            // node is returned unchanged.
            EwiProcessor.AddEwiDecoration(
                node,
                ctx,
                IssueName.OracleMultisetOperationEwi,
                default(CommentPos),
                node.Operator.Text);

            return node;
        }

        /// <summary>
        /// Recurses through nested multiset operations so both sides of each level must qualify. A
        /// leaf operand qualifies only if it resolves to a dense collection with a known element
        /// type.
        /// </summary>
        private bool HasSupportedElementEquality(SqlExpr operand, Miberia.AnsiSql.SymbolTable.Interfaces.IAnsiSymbolResolver symbolResolver)
        {
            if (operand is SqlCalculationOperation calculation &&
                calculation is SqlMultisetUnion or SqlMultisetExcept or SqlMultisetIntersect)
            {
                return HasSupportedElementEquality(calculation.Left, symbolResolver) &&
                       HasSupportedElementEquality(calculation.Right, symbolResolver);
            }

            if (!OraCollectionHelper.TryGetDenseCollectionElementType(operand, symbolResolver, out var elementType))
            {
                return false;
            }

            var elementDataType = elementType.Name;

            // For user-defined element types, the custom type name is used for the registry lookup
            // instead of the symbol's name.
            if (elementType is Miberia.AnsiSql.SymbolTable.SqlUserDefinedSymbolType userDefined)
            {
                elementDataType = userDefined.CustomType;
            }

            if (_typeEvolutionRegistry.TryGet(elementDataType) is not null)
            {
                return !_typeEvolutionRegistry.HasMapOrOrderMember(elementDataType);
            }

            // User-defined types the registry does not know, and record types, are treated as
            // having no usable equality.
            if (elementType is Miberia.AnsiSql.SymbolTable.SqlUserDefinedSymbolType ||
                elementType.Value == SqlType.Record)
            {
                return false;
            }

            return _symbolTypeHelper.IsScalarType(elementType);
        }

        private static SqlExpr WrapDistinct(SqlExpr expression, Option<SqlAllOrDistinctAlias> allOrDistinct)
        {
            return IsDistinct(allOrDistinct)
                ? OraCollectionExpressionBuilder.BuildArrayDistinct(expression)
                : expression;
        }

        /// <summary>
        /// False both when the keyword is absent and when it is ALL, so only an explicit DISTINCT
        /// triggers deduplication.
        /// </summary>
        private static bool IsDistinct(Option<SqlAllOrDistinctAlias> allOrDistinct)
        {
            return allOrDistinct.HasValue &&
                   allOrDistinct.Value.Kind == Miberia.AnsiSql.AST.Keyword.Distinct;
        }
    }
}

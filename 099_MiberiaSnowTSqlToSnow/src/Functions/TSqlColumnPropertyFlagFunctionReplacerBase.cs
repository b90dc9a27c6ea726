using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Shared machinery for the TSQL <c>COLUMNPROPERTY(t.object_id, t.name, '&lt;property&gt;')</c> flag family, which each replace one
    /// property with an <c>IFF</c> built from catalog columns. Subclasses supply the property name and the flag's predicate columns.
    /// </summary>
    public abstract class TSqlColumnPropertyFlagFunctionReplacerBase : TSqlColumnPropertyCatalogFunctionReplacer
    {
        protected abstract string Property { get; }

        /// <summary>
        /// True when the replacement may differ from the original for view columns; the replacement is then decorated with a warning.
        /// </summary>
        protected virtual bool DiffersForViewColumns => false;

        /// <summary>
        /// The predicate columns, each compared against its value; all comparisons must hold for the flag to be set.
        /// </summary>
        protected abstract IReadOnlyList<(string Column, string Value)> Conditions { get; }

        protected TSqlColumnPropertyFlagFunctionReplacerBase(ISystemCatalogMapper systemCatalogMapper)
            : base(systemCatalogMapper)
        {
        }

        /// <summary>
        /// The cheap property-literal test runs before DescribesOneColumnRow, and both must hold
        /// before NewNode runs.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) =>
            GetProperty(node).Equals(Property, System.StringComparison.OrdinalIgnoreCase) && DescribesOneColumnRow(node, context);

        /// <summary>
        /// Builds <c>IFF(&lt;and of conditions&gt;, 1, 0)</c>, where each condition compares a column next to the call's name argument
        /// with its quoted value.
        /// </summary>
        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // NewNode runs only after IsApplicable, whose DescribesOneColumnRow check guarantees
            // this argument exists, which is why it is dereferenced with !.
            SqlExpr? nameArgument = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 1)?.Expr;
            // Conditions must not be empty, since Aggregate with no seed throws on an empty
            // sequence; one condition yields just that comparison, and two yield (a = 'x') AND (b
            // = 'y').
            var condition = Conditions
                .Select(condition => Sql.Eql(BuildSiblingColumn(nameArgument!, condition.Column), Sql.LiteralExpr(Sql.Literal($"'{condition.Value}'", LiteralKind.String))))
                .Aggregate<SqlExpr>((left, right) => Sql.And(left, right));
            List<SqlArgumentBase> arguments =
            [
                Sql.Argument(condition),
                Sql.Argument(Sql.SignedNumericLiteral(1)),
                Sql.Argument(Sql.SignedNumericLiteral(0))
            ];
            // The call node is copied with a new name and argument list, giving IFF(condition, 1,
            // 0) in place of COLUMNPROPERTY.
            SqlExpr newNode = node.Copy(
                Sql.SingleNameExpr("IFF"),
                Sql.ArgumentList(arguments),
                ctx);
            if (DiffersForViewColumns)
            {
                // The warning is added to the new node, so it travels with the replacement
                // expression.
                EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.COLUMN_PROPERTY_VIEW_COLUMNS, CommentPos.Infix, Property);
            }

            return newNode;
        }
    }
}

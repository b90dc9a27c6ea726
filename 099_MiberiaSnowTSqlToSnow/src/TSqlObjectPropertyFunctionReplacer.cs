using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.SystemTables;
using ReplaceState = Zenletia.Common.Tools.ReplaceState;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Converts T-SQL OBJECTPROPERTY to a call of the OBJECTPROPERTY_UDF function.
    /// 
    /// For example:
    /// OBJECTPROPERTY(OBJECT_ID('dbo.T'), 'IsTable') becomes OBJECTPROPERTY_UDF(OBJECT_ID('dbo.T'), 'IsTable')
    /// 
    /// The first argument must be an OBJECT_ID call and a literal property name must be a supported property.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlObjectPropertyFunctionReplacer
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// Name of the helper UDF that replaces the call; the UdfManager resolves it when building
        /// the invocation.
        /// </summary>
        private const string UDFName = "OBJECTPROPERTY_UDF";
        private readonly ISystemCatalogMapper systemCatalogMapper;

        //We need it to be < Times and less than < INT_COLUMN_COMPARE_LITERAL //-10
        public override PriorityLevel SCPriority => (PriorityLevel)(-10);

        /// <summary>
        /// The replacer is only selected for function calls named OBJECTPROPERTY.
        /// </summary>
        protected override object SelectionKey => "OBJECTPROPERTY";

        /// <summary>
        /// Calls with fewer than two arguments are left untouched, so NewNode may index arguments 0
        /// and 1 without a bounds check. Calls admitted by the system-shipped user object filter
        /// are also skipped.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
            => node.ArgumentList?.Arguments.Count >= 2
               && !SystemShippedUserObjectFilter.IsAdmittedCall(node, context, systemCatalogMapper);

        [ImportingConstructor]
        public TSqlObjectPropertyFunctionReplacer(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        protected override SqlExpr NewNode(
            SqlFunctionExpr node,
            TSqlToSnowContext ctx
        )
        {
            // Safe to index here because IsApplicable guarantees at least two arguments.
            var objectIdArg = node.ArgumentList.Arguments[0];
            var propertyArg = node.ArgumentList.Arguments[1];

            // Validate that the first argument is an OBJECT_ID function
            if (!TSqlObjectPropertyObjectName.IsObjectIdFunction(objectIdArg.GetExpression()))
            {
                // Any first argument other than an OBJECT_ID call, such as a variable holding an
                // id, keeps the original call and gets a warning.
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.Tsql0703_ObjectPropertyNotConverted);
                return node;
            }

            // Validate the property name if it's a literal
            var propertyName = GetPropertyLiteral(propertyArg);
            // A literal property name must be in the supported set; a non-literal property
            // expression is passed through to the UDF as it is.
            if (propertyName != null && !SupportedProperties.Contains(propertyName))
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.Tsql0702_ObjectPropertyNotSupported, default, propertyName);
                return node;
            }

            // Reads the expressions again after validation; a null here is returned unchanged and
            // gets no warning.
            var objectIdExpression = objectIdArg.GetExpression();
            var propertyExpression = propertyArg.GetExpression();

            if (objectIdExpression == null || propertyExpression == null)
            {
                return node;
            }

            var arguments = new List<SqlArgumentBase>
            {
                Sql.Argument(objectIdExpression),
                Sql.Argument(propertyExpression)
            };

            // If the context has no UdfManager, this returns null instead of the original node.
            return ctx.UdfManager?.GetUdfInvocation(
                UDFName, 
                Sql.ArgumentList(arguments),
                ctx
            );
        }

        /// <summary>
        /// Returns null for anything that is not a literal, which tells NewNode to skip the
        /// supported-property check.
        /// </summary>
        private string? GetPropertyLiteral(SqlArgumentBase argument)
        {
            if (argument.GetExpression() is SqlLiteralExpr literalExpr)
            {
                // Removes surrounding single quotes, so 'IsTable' becomes IsTable. A leading N
                // prefix on a Unicode literal is not removed, so that form will not match the set.
                return literalExpr.Literal.Text.Trim('\'');
            }

            return null;
        }

        /// <summary>
        /// Matching ignores case, so 'istable' is accepted the same as 'IsTable'.
        /// </summary>
        private static readonly HashSet<string> SupportedProperties = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "IsView",
            "IsTable",
            "IsUserTable",
            "IsProcedure",
            "IsScalarFunction",
            "IsTableFunction",
            "IsInlineFunction",
            "IsPrimaryKey",
            "IsForeignKey",
            "IsUniqueCnst",
            "IsCheckCnst",
            "IsConstraint",
            "TableHasPrimaryKey",
            "TableHasForeignKey",
            "TableHasUniqueCnst",
            "TableHasCheckCnst",
            "TableHasForeignRef",
            "TableHasIdentity",
            "TableHasDefaultCnst"
        };
    }
}

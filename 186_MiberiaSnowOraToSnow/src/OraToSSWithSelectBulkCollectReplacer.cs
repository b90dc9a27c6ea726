/*
 * Rewrites a WITH ... SELECT ... BULK COLLECT INTO statement into an assignment of the CTE query,
 * as a subquery, to the collection variable. CustomIsApplicable accepts a node only when
 * OraBulkCollectHelper finds bulk-collect info and every target is a named collection item that
 * OraCollectionHelper.ShouldBeCommented approves. ReplaceNode then rebuilds the SELECT without the
 * INTO clause and assigns it to the first target.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
   [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
   public class OraToSSWithSelectBulkCollectReplacer
      : OraToSSMultiReplaceAstDelegate<SqlWithCte, ISqlStatement, OraToSnowContext>
   {
      /// <summary>
      /// This import is optional and is null when no export exists. It is handed to
      /// OraBulkCollectHelper for detection.
      /// </summary>
      private readonly IPackageForAllCollectionReferences PackageForAllCollectionReferences;

      public override PriorityLevel SCPriority => PriorityLevel.Highest;

      [ImportingConstructor]
      public OraToSSWithSelectBulkCollectReplacer([Import(AllowDefault = true)] IPackageForAllCollectionReferences packageForAllCollectionReferences)
      {
         PackageForAllCollectionReferences = packageForAllCollectionReferences;
      }

      protected override bool CustomIsApplicable(SqlWithCte node, OraToSnowContext context)
      {
         if (!OraBulkCollectHelper.TryGetBulkCollectInfo(node, PackageForAllCollectionReferences,
                out SqlSelect _, out OraPlBulkCollectIntoClause bulkCollectIntoClause))
         {
            return false;
         }

         // A single failing item rejects the whole statement. An empty argument list lets the loop
         // finish and return true.
         foreach (var item in bulkCollectIntoClause.Arguments)
         {
            if (item is not OraPlBulkCollectionItem bulkCollectionItem)
            {
               return false;
            }

            if (bulkCollectionItem.Item.Value is not ISqlName)
            {
               return false;
            }

            if (!OraCollectionHelper.ShouldBeCommented(bulkCollectionItem, context.SymbolResolver))
            {
               return false;
            }
         }

         return true;
      }

      protected override bool ReplaceNode(SqlWithCte node, OraToSnowContext ctx, out ISqlStatement[] result)
      {
         // These casts assume node.Statement is a SqlSelect whose IntoClause is a bulk-collect
         // clause; on any other shape they throw InvalidCastException.
         SqlSelect selectNode = (SqlSelect)node.Statement;
         OraPlBulkCollectIntoClause bulkCollectIntoClause = (OraPlBulkCollectIntoClause)selectNode.SelectBody.IntoClause;

         var selectBuilder = new SequenceBuilder<SqlSelectBodyClause>();

         //bulk collect clause is not supported in Snowflake, so it is excluded from select body clauses
         foreach (var item in selectNode.SelectBody.SelectBodyClauses)
         {
            if (item is not OraPlBulkCollectIntoClause)
            {
               selectBuilder.Add(item);
            }
         }
         // The select body is rebuilt from the original start options and columns plus the
         // filtered clauses.
         SqlSelectBody selectBody = Sql.SelectBody(selectNode.SelectBody.StartOptions, selectNode.SelectBody.Columns, selectBuilder.Build());

         // The ORDER BY, offset and fetch-first parts of the original select are carried over.
         var select = Sql.Select(
             selectBody,
             selectNode.OrderBy.Value,
             selectNode.ResultOffset.GetValueOrDefault(),
             selectNode.FetchFirstClause.GetValueOrDefault());

         var cte = Sql.WithCte(select, cTEs: node.CTEs);

         // The rebuilt WITH query is wrapped as a subquery so it can serve as the right-hand side
         // of the assignment.
         var cteSubQuery = Sql.SubQuery(cte, true, true);

         // The out parameter is set to an empty array up front, so it is also assigned on the
         // false path.
         result = Array.Empty<ISqlStatement>();

         // Only the first target is used, so with INTO a, b only a receives the query. If that
         // first target is not a named collection item, no replacement happens.
         if (bulkCollectIntoClause.Arguments.First is not OraPlBulkCollectionItem bulkCollection ||
            bulkCollection.Item.Value is not ISqlName colectionName)
         {
            return false;
         }
         // The collection name is taken value-only and becomes a single-name expression target.
         var variableName = colectionName.GetName(NameFormat.OnlyValue);

         var assignTarger = Ora.PlExpressionTarget(Sql.SingleNameExpr(variableName));
         var assignment = Ora.PlAssignmentStatement(assignTarger, cteSubQuery);

         // This one assignment replaces the original WITH statement.
         result = [assignment];

         return true;
      }
   }
}

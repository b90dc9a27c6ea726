using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common.Utils;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
   ///  <summary>
   ///  Replaces a T.ROWID reference with SC_ROW_UID when its target table requires it;
   ///  otherwise the reference is kept and marked with an issue.
   ///  </summary>
   [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
   public class OraRowIdExprReplacer : OraSingleReplaceAstDelegate<SqlMemberAccessExpr, SqlMemberAccessExpr, OraToSnowContext>
   {
      private const string RowId="ROWID";
      private readonly OraConversionService conversionService;
      private readonly RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;
      
      [ImportingConstructor]
      public OraRowIdExprReplacer(OraConversionService conversionService, RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
      {
         this.conversionService = conversionService;
         this.rowIdLocatorTablesRegistry = rowIdLocatorTablesRegistry;
      }

      protected override bool IsApplicable(SqlMemberAccessExpr node, OraToSnowContext context)
      {
         return node.Member.GetName().Equals(RowId, StringComparison.OrdinalIgnoreCase); 
      }

      protected override SqlMemberAccessExpr NewNode(SqlMemberAccessExpr node, OraToSnowContext ctx)
      {
         // If the table the rowid refers to is a registered rowid locator table,
         // the replacement is SC_ROW_UID; otherwise the node is kept and marked with an issue.
         string? qualifierName = OraDecorations.GetRowIdLocatorTargetTable(node, ctx.ItemInstance);
         // Needs the feature switch, a resolved target table and a registry entry; missing any one
         // of them falls through to the issue path.
         if (conversionService.EnableRowIdConversion && qualifierName != null && OraRowIdConversionUtils.RequiresScRowUid(CommonUtils.EmitSqlName(qualifierName), ctx, rowIdLocatorTablesRegistry))
         {
            // Only the member name changes to SC_ROW_UID; the qualifier is kept.
            SqlMemberAccessExpr replacedNode = node.Copy(null, Sql.SimpleName("SC_ROW_UID"), ctx);
            return replacedNode;
         }

         SqlMemberAccessExpr replacedByNode = node;
         // The node is returned unchanged with an issue attached, so unconverted ROWID references
         // stay visible in the output.
         EwiProcessor.AddEwiDecoration(replacedByNode, ctx, Miberia.Snow.Issues.IssueName.OraRowIdConversionNotGeneratedSNW003, default(CommentPos));
         return replacedByNode;
      }
   }
}

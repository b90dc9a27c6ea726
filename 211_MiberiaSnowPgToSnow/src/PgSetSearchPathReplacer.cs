/*
 * Replaces SET search_path with USE SCHEMA when PgSearchPathSchemaSwitch accepts the first list
 * item. NewNode takes the schema name from that first item. When more items follow, NewNode writes
 * them into a block comment to the statement's right and attaches an
 * UnsupportedSemanticMultiSetStatement EWI to the commented statement.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Text;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Replaces <c>SET search_path = ...</c> with <c>USE SCHEMA</c> on its first schema. Snowflake
/// holds one current schema, so when the setting names several schemas the remaining ones are
/// kept in an advisory comment and the statement is marked with an EWI.
/// </summary>
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgSetSearchPathReplacer : SingleReplaceAstDelegate<PgSetClause, SfUseStatement, PgToSnowContext>
{
   protected override bool IsApplicable(PgSetClause node, PgToSnowContext context)
   {
      return PgSearchPathSchemaSwitch.IsSchemaSwitch(node);
   }

   protected override void EnterNode(PgSetClause node, PgToSnowContext ctx)
   {
      ctx.Visitor.SkipChildren(false);
      // The skip flag is set before the base class's own EnterNode runs.
      base.EnterNode(node, ctx);
   }

   protected override SfUseStatement NewNode(PgSetClause node, PgToSnowContext ctx)
   {
      Sequence<SqlExpr, SqlComma> names = node.ConfParameter.Assignment.Value.Expression;
      // This is not null here, because IsApplicable already required SchemaName of the first item
      // to resolve.
      string schemaName = PgSearchPathSchemaSwitch.SchemaName(names.First);
      SqlSimpleName name = Sql.SimpleName((SqlIdent)schemaName);
      var result = Sf.UseStatement(StorageKind.Schema, name);
      if (names.Count > 1)
      {
         AddEwiAndCommentedItems(ctx, ref result, names);
      }
      return result;
   }

   private void AddEwiAndCommentedItems(PgToSnowContext ctx, ref SfUseStatement result, Sequence<SqlExpr, SqlComma> names)
   {
      string items = GetCommaSeparatedNameList(names);
      // The commented copy replaces result through ref before the EWI is added, so the decoration
      // sits on the node that is returned.
      result = result.ApplyBlockCommentToSqlNodeRight(items);
      EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnsupportedSemanticMultiSetStatement);
   }

   private string GetCommaSeparatedNameList(Sequence<SqlExpr, SqlComma> names)
   {
      var result = new StringBuilder();
      // Index 0 is the schema used in USE SCHEMA, so listing starts at 1. Every kept item is
      // prefixed with ", ", so a, b, c yields ", b, c". Items that are neither a name nor a string
      // literal give no RawText and are dropped.
      for (int index = 1; index < names.Count; index++)
      {
         if (PgSearchPathSchemaSwitch.RawText(names[index]) is string name)
         {
            result.Append(", ");
            result.Append(name);
         }
      }
      return result.ToString();
   }

}

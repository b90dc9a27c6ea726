/*
 * Handles the WITH NO DATA form of an AS table-or-view reference by turning it into a Snowflake
 * CREATE TABLE ... LIKE clause built from the same referenced table.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Replaces <see cref="TdAsTableOrViewReference" /> with (WITH NO DATA) into a <see cref="SfCreateTableLikeClause" />.
/// </summary>
[System.ComponentModel.Composition.Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdAsTableOrViewReferenceWithNoDataReplacer : TdSingleReplaceAstDelegate<TdAsTableOrViewReference, SfCreateTableLikeClause, T12ToSnowReplacerContext>
{
   protected override bool IsApplicable(TdAsTableOrViewReference node, T12ToSnowReplacerContext context)
   {
      // This check is the exact opposite of the WITH DATA replacer's check when a clause exists,
      // so at most one of the two replacers claims a node.
      return node.WithOrWithoutData is SqlWithOrWithoutData data && data.No.HasValue;
   }

   protected override SfCreateTableLikeClause NewNode(TdAsTableOrViewReference node, T12ToSnowReplacerContext ctx)
   {
      return Sf.CreateTableLikeClause(
            Sql.TableLikeClause(node.Reference));
   }
}

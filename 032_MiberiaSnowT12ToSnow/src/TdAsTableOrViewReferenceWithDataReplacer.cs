/*
 * Turns a Teradata AS table-or-view reference whose data clause has no NO keyword into a Snowflake
 * clone table source that wraps a cloned statement of the referenced table. The base delegate
 * filters nodes with IsApplicable and then builds the replacement with NewNode.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Replaces <see cref="TdAsTableOrViewReference" /> with (WITH DATA) into a <see cref="SfCloneTableSource" />.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdAsTableOrViewReferenceWithDataReplacer : TdSingleReplaceAstDelegate<TdAsTableOrViewReference, SfCloneTableSource, T12ToSnowReplacerContext>
{
   private readonly SfEmit sfEmit = SfEmit.Instance;

   protected override bool IsApplicable(TdAsTableOrViewReference node, T12ToSnowReplacerContext context)
   {
      // A reference with no WITH/WITHOUT DATA clause fails the pattern and is not replaced, and a
      // clause carrying NO is handled by the WITH NO DATA replacer.
      return node.WithOrWithoutData is SqlWithOrWithoutData data && !data.No.HasValue;   
   }

   protected override SfCloneTableSource NewNode(TdAsTableOrViewReference node, T12ToSnowReplacerContext ctx)
   {
       return this.sfEmit.CloneTableSource(
         this.sfEmit.CloneStatement(node.Reference));
   }
}

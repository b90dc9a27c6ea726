/*
 * Registers, through MEF under the T12->SqlSnow contract, a single-node replacer for character-set
 * data type attributes. Whenever the attribute has no TdPartitionBy or TdMacroArgumentAttributes
 * ancestor, the replacer yields null as the new node.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Common.Contracts;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdCharacterSetDataTypeAttributeReplacer : TdSingleReplaceAstDelegate<TdCharacterSetDataTypeAttribute, TdCharacterSetDataTypeAttribute, T12ToSnowReplacerContext>
{
   protected override bool IsApplicable(TdCharacterSetDataTypeAttribute node, T12ToSnowReplacerContext context)
   {
      var parents = context.GetParents();
      // The Any overload passes the context in as explicit state, so the lambda captures nothing.
      // One matching ancestor at any depth makes the node inapplicable, and an empty parent list
      // makes it applicable.
      return !parents.Any(context, (ctx, x) =>
      {
         return x is TdPartitionBy || x is TdMacroArgumentAttributes;
      });
   }

   protected override TdCharacterSetDataTypeAttribute NewNode(TdCharacterSetDataTypeAttribute node, T12ToSnowReplacerContext ctx)
   {
      return null;
   }
}

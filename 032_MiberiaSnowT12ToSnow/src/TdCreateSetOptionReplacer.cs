using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Replacer for CREATE SET TABLE, marks the context as a SET table and removes the option.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdCreateSetOptionReplacer : TdSingleReplaceAstDelegate<TdCreateSetOption, TdCreateSetOption, T12ToSnowReplacerContext>
{
   /// <inheritdoc />
   protected override TdCreateSetOption NewNode(TdCreateSetOption node, T12ToSnowReplacerContext ctx)
   {
      // Only a SET option marks the table; any other create option is removed without marking.
      if (node is TdSet)
      {
         ctx.IsCreateSetTable = true;
      }

      // Returning null removes the option from the output.
      return null;
   }
}

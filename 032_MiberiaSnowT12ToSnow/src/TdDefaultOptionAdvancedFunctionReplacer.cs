/*
 * Rewrites a default advanced function whose alias is a value option holding the Current_Role
 * keyword. The result is a default advanced function built on the Current_User keyword, and any
 * other default advanced function is left alone.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDefaultOptionAdvancedFunctionReplacer : TdSingleReplaceAstDelegate<SqlDefaultAdvancedFunction, SqlDefaultAdvancedFunction, T12ToSnowReplacerContext>
{
   protected override bool IsApplicable(SqlDefaultAdvancedFunction node, T12ToSnowReplacerContext context)
   {
      // The pattern match is false when Alias is null or another option type, so only Current_Role
      // value options qualify.
      return node.Alias is SqlAdvancedFunctionValueOption o && o.Alias.Kind is Keyword.Current_Role;
   }

   protected override SqlDefaultAdvancedFunction NewNode(SqlDefaultAdvancedFunction node, T12ToSnowReplacerContext ctx)
   {
      var currentUserKeyword = Sql.DefaultOptionAdvancedFunctionKeyword(AdvancedFunctionKeyword.Current_User);
      return SqlEmit.Instance.DefaultAdvancedFunction(Sql.AdvancedFunctionValueOption(currentUserKeyword));
   }
}

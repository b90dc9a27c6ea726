/*
 * Replaces every BigQuery language specification it is applied to with a Snowflake LANGUAGE PYTHON
 * clause.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.CreateFunction
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQSpecificLanguageReplacer : BaseReplaceAstDelegate<BQSpecificLanguage, SfSpecificLanguague, BQToSnowContext>
    {
        protected override bool Replace(BQSpecificLanguage node, BQToSnowContext ctx, out SfSpecificLanguague result)
        {
            // The input node's contents are not read; the result is always Python, whatever
            // language the source named.
            var spe = Sf.SpecificLanguague(Sf.LanguagueNameKeyword(Miberia.SnowFlake.Sql.Ast.LanguageName.Python));
            result = spe;
            return true;
        }
    }
}

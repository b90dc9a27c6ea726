// Added: SqlLanguageServices.GetTemplateReader creates this reader and the dialects' readers derive from it
// (058 SfTemplateReader, 059, 040, 084, 095 ...), but the first commit does not hold it; written from its
// callers. The dialect readers list their categories by hand; this one reads the ANSI categories from the
// language's own setup table, so the two cannot drift apart.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Reads the ANSI SQL pretty-printer template: a category name in the template (Expr, Stat,
    /// AlterTableAction ...) stands for every node kind of that category.
    /// </summary>
    public class SqlTemplateReader : TemplateReader
    {
        /// <summary>
        /// Maps each category of SqlConstants (the codes after the last leaf kind) to the node kinds
        /// the language setup lists for it. A new dictionary is built on every call.
        /// </summary>
        protected override Dictionary<string, int[]> Setup()
        {
            var services = SqlLanguageServices.Instance;
            var result = new Dictionary<string, int[]>();
            foreach (var field in typeof(SqlConstants).GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral || field.FieldType != typeof(int) || !field.Name.StartsWith("_"))
                    continue;
                var name = field.Name.Substring(1);
                if (name == "LastValue" || name == "LastLeafValue")
                    continue;
                var code = (int)field.GetRawConstantValue();
                if (code > SqlConstants._LastLeafValue && code <= SqlConstants._LastValue)
                    result[name] = services.GetCompoundSet(code).ToArray();
            }
            return result;
        }
    }
}

/*
 * Gives the text of Name's literal as this expression's name. GetName returns an empty string
 * unless the Simple format flag is set.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Spark.Sql.Ast
{
    public partial class SparkQueryParameterNameExpr
    {
        public override string GetName(NameFormat format)
        {
            // For example, a format that lacks the Simple bit returns an empty string, even when
            // Name has text.
            if ((format & NameFormat.Simple) == 0)
                return string.Empty;

            return Name.Literal.Text;
        }

        public override IEnumerable<string> Names
        {
            get { yield return Name.Literal.Text; }
        }
    }
}

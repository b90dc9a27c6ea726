/*
 * Builds a DISABLE option with an optional NOVALIDATE keyword and an optional rely-or-norely
 * keyword; UniqueConstraintDefinition and ReferentialConstraintDefinition take the result as their
 * disableOption.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvDisableOption DisableOption(bool? novalidate = null, RelyNorelyKeyword? relyOrNorely = null, Comments comments = default)
        {
            // A null novalidate falls back to disableOptionNovalidateDefaultValue. relyOrNorely is
            // a nullable value, so a SqlRelyNorelyKeyword of that kind is made by SqlEmit only
            // when it has a value. When the field is false, DisableOption() gives DISABLE alone.
            return CreateDisableOption
            (
                disable: Instance.Keyword(Ast.Keyword.Disable, comments),
                novalidate: (novalidate ?? this.disableOptionNovalidateDefaultValue)
                    ? Instance.Keyword(Ast.Keyword.Novalidate, comments)
                    : Option<HvKeyword>.Empty,
                relyOrNorely: relyOrNorely is null
                    ? Option<SqlRelyNorelyKeyword>.Empty
                    : SqlEmit.Instance.RelyNorelyKeyword(relyOrNorely.Value, comments)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvDisableOption CreateDisableOption(HvKeyword disable, Option<HvKeyword> novalidate, Option<SqlRelyNorelyKeyword> relyOrNorely)
        {
            return new HvDisableOption(disable, novalidate, relyOrNorely);
        }
    }
}

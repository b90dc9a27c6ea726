/*
 * Builds a CHECK constraint: the CHECK keyword, parentheses around an optional search condition,
 * and an optional enable-or-disable part. The tokens come from SqlEmit, and the internal Create
 * method only calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvCheckConstraintDefinition CheckConstraintDefinition(SqlSearchCondition? searchCondition = null, HvEnableOrDisable? enableOrDisableOption = null, Comments comments = default)
        {
            // The parentheses are always created, even when searchCondition is null. So
            // CheckConstraintDefinition() with no arguments still yields CHECK, a left and a right
            // parenthesis, and the search condition as wrapped by Option.New.
            return CreateCheckConstraintDefinition
            (
                check: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Check, comments),
                lpar: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                searchCondition: Option.New(searchCondition),
                rpar: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments),
                enableOrDisableOption: Option.New(enableOrDisableOption)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvCheckConstraintDefinition CreateCheckConstraintDefinition(SqlKeyword check, SqlPunctuator lpar, Option<SqlSearchCondition> searchCondition, SqlPunctuator rpar, Option<HvEnableOrDisable> enableOrDisableOption)
        {
            return new HvCheckConstraintDefinition
            (
                check: check,
                lpar: lpar,
                searchCondition: searchCondition,
                rpar: rpar,
                enableOrDisableOption: enableOrDisableOption
            );
        }
    }
}

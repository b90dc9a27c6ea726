/*
 * Builds a unique constraint from a unique specification, optional parentheses around a
 * comma-separated column list, an optional without-overlap specification and an optional disable
 * option made by DisableOption. Only the two parentheses are created here, from SqlEmit with the
 * same comments. The internal Create method only calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvUniqueConstraintDefinition UniqueConstraintDefinition(SqlUniqueSpecification unique, bool? lpar = null, Sequence<SqlColumnNameElement, SqlComma>? columnList = null, SqlWithoutOverlapSpecification overlapsSpecification = null, bool? rpar = null, HvDisableOption? disableOption = null, Comments comments = default)
        {
            // lpar and rpar fall back independently, to uniqueConstraintDefinitionLparDefaultValue
            // and uniqueConstraintDefinitionRparDefaultValue respectively. So with both fields
            // false, UniqueConstraintDefinition(u, lpar: true, rpar: true) is needed for a
            // parenthesized list. A null columnList becomes an empty sequence.
            return CreateUniqueConstraintDefinition
            (
                unique: unique,
                lpar: (lpar ?? this.uniqueConstraintDefinitionLparDefaultValue)
                    ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments)
                    : Option<SqlPunctuator>.Empty,
                columnList: columnList is null ? Sequence<SqlColumnNameElement, SqlComma>.Empty : columnList,
                overlapsSpecification: Option.New(overlapsSpecification),
                rpar: (rpar ?? this.uniqueConstraintDefinitionRparDefaultValue)
                    ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
                    : Option<SqlPunctuator>.Empty,
                disableOption: Option.New(disableOption)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvUniqueConstraintDefinition CreateUniqueConstraintDefinition(SqlUniqueSpecification unique, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, Option<SqlWithoutOverlapSpecification> overlapsSpecification, Option<SqlPunctuator> rpar, Option<HvDisableOption> disableOption)
        {
            return new HvUniqueConstraintDefinition
            (
                unique: unique,
                lpar: lpar,
                columnList: columnList,
                overlapsSpecification: overlapsSpecification,
                rpar: rpar,
                disableOption: disableOption
            );
        }
    }
}

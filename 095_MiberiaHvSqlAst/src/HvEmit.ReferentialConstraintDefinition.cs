/*
 * Builds a FOREIGN KEY constraint: FOREIGN KEY, a left parenthesis, the referencing column names,
 * an optional comma and period specification, a right parenthesis, the references specification
 * and an optional disable option. All tokens come from SqlEmit with the same comments, and the
 * internal Create method only calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvReferentialConstraintDefinition ReferentialConstraintDefinition(SqlReferencesSpecification referencesSpecification, SqlNameList? referencingColumnList = null, bool? comma = null, SqlReferencePeriodSpecification? referencingPeriodSpecification = null, HvDisableOption? disableOption = null, Comments comments = default)
        {
            // Both parentheses are always created, while the comma is optional: a null comma falls
            // back to referentialConstraintDefinitionCommaDefaultValue. A null
            // referencingColumnList becomes NameList(). So with the field false,
            // ReferentialConstraintDefinition(r) yields FOREIGN KEY, the parentheses around that
            // NameList() value, and then r. Passing comma: true inserts a Comma punctuator before
            // the period specification.
            return CreateReferentialConstraintDefinition
            (
                foreign: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Foreign, comments),
                key: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Key, comments),
                lpar: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                referencingColumnList: referencingColumnList ?? SqlEmit.Instance.NameList(),
                comma: (comma ?? this.referentialConstraintDefinitionCommaDefaultValue)
                    ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments)
                    : Option<SqlPunctuator>.Empty,
                referencingPeriodSpecification: Option.New(referencingPeriodSpecification),
                rpar: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments),
                referencesSpecification: referencesSpecification,
                disableOption: Option.New(disableOption)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvReferentialConstraintDefinition CreateReferentialConstraintDefinition(SqlKeyword foreign, SqlKeyword key, SqlPunctuator lpar, SqlNameList referencingColumnList, Option<SqlPunctuator> comma, Option<SqlReferencePeriodSpecification> referencingPeriodSpecification, SqlPunctuator rpar, SqlReferencesSpecification referencesSpecification, Option<HvDisableOption> disableOption)
        {
            return new HvReferentialConstraintDefinition
            (
                foreign: foreign,
                key: key,
                lpar: lpar,
                referencingColumnList: referencingColumnList,
                comma: comma,
                referencingPeriodSpecification: referencingPeriodSpecification,
                rpar: rpar,
                referencesSpecification: referencesSpecification,
                disableOption: disableOption
            );
        }
    }
}

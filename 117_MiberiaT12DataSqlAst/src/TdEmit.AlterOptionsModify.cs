/*
 * Builds the node for MODIFY with an optional CONSTRAINT keyword, an optional name and a check
 * constraint definition. The public method resolves each argument into a token, option or node
 * before the internal factory constructs the node.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //AlterOptionsModify: AnsiSQL.AltDropConstraintItem:
    //    MODIFY Constraint? Name? Check;

    public partial class TdEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAlterOptionsModify AlterOptionsModify(bool? constraint = default, SqlName name = default, SqlCheckConstraintDefinition checkNode = default, Comments comments = default)
        {
            // CONSTRAINT appears when the flag is true, or when the flag is null and the default
            // field is true. The name is wrapped with Option.New. A missing checkNode is replaced
            // by a CheckConstraintDefinition built with a default search condition, so the check
            // slot is always filled.
            return CreateAlterOptionsModify(
                 SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Modify,comments),
                (constraint == null ? alterOptionsModifyConstraintDefaultValue : constraint.Value)
                 ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Constraint,comments)
                 : Option<SqlKeyword>.Empty,
                Option.New(name),
                 checkNode is null ? SqlEmit.Instance.CheckConstraintDefinition(searchCondition:default) : checkNode
            );
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterOptionsModify CreateAlterOptionsModify(SqlKeyword modify, Option<SqlKeyword> constraint, Option<SqlName> name, SqlCheckConstraintDefinition checkNode)
        {
            return new TdAlterOptionsModify(modify,constraint,name,checkNode);
        }
    }
}

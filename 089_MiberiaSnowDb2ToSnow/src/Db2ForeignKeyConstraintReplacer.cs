/*
 * Gives unnamed foreign key constraints a generated name built from the table being created, the
 * referencing columns, the referenced table and any referenced columns. Named constraints and
 * other constraint kinds are left unchanged. The table name comes from the context, which
 * Db2CreateTableReplacer sets before it visits the table's children.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Linq;
using System.Text;

namespace Miberia.Snow.Db2ToSnow;

/// <summary>
/// Replacer for Ansi Sql Foreign Key Constraints. This it is used to create names based on the
/// Foreign Key columns.
/// </summary>
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2ForeignKeyConstraintReplacer : SingleReplaceAstDelegate<SqlTableConstraintDefinition, SqlTableConstraintDefinition, Db2ToSnowContext>
{
    #region BaseReplaceAstDelegate Members

    protected override bool IsApplicable(SqlTableConstraintDefinition node, Db2ToSnowContext context)
    {
        var definition = node.ConstraintNameDefinition;
        return !definition.HasValue && node.TableConstraint is SqlReferentialConstraintDefinition;
    }

    protected override SqlTableConstraintDefinition NewNode(SqlTableConstraintDefinition node, Db2ToSnowContext ctx)
    {
        // The cast holds because IsApplicable admits only referential constraints.
        var foreingKey = BuildConstraintName(ctx.CreateTableName, (SqlReferentialConstraintDefinition)node.TableConstraint);
        return node.Copy(foreingKey);
    }
    #endregion

    private SqlConstraintNameDefinition BuildConstraintName(string tablename, SqlReferentialConstraintDefinition foreignKey)
    {
        var sb = new StringBuilder();
        // The parts are joined with underscores, and dots in table names become underscores, so a
        // table name printed as S.T contributes S_T.
        var referencingColumnsAsString = string.Join("_", foreignKey.ReferencingColumnList.Names.Select(item => item.GetName(NameFormat.OneNamePerTerminal)));
        var referenceTableAsString = foreignKey.ReferencesSpecification.ReferencedTableAndColumns.TableName.GetName(NameFormat.TSql).Replace(".", "_");
        var referencedColumnAsString = GetReferenceColumns(foreignKey.ReferencesSpecification.ReferencedTableAndColumns.ReferencedColumnList.Value);
        var currentTableName = tablename.Replace(".", "_");
        sb.Append($"{currentTableName}_{referencingColumnsAsString}_{referenceTableAsString}");
        // The referenced-column suffix is added only when the reference lists columns; otherwise
        // the name ends at the referenced table.
        sb = !string.IsNullOrEmpty(referencedColumnAsString) ? sb.Append($"_{referencedColumnAsString}") : sb;
        var constraintName = Sql.ConstraintNameDefinition(Common.CommonUtils.EmitSqlName(sb.ToString()));
        return constraintName;
    }

    private string GetReferenceColumns(SqlNameList columns)
    {
        // A reference with no column list yields an empty string, which drops the suffix.
        if(columns == null)
        {
            return string.Empty;
        }

        return string.Join("_", columns.Names.Select(item => item.GetName(NameFormat.OneNamePerTerminal)));
    }
}

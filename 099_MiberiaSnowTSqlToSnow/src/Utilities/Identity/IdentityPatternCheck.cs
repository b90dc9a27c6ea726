/*
 * Reports whether a CREATE TABLE or ALTER TABLE statement declares an identity column. The walk
 * goes from statement to table elements to column definitions to their options, and it stops at
 * the first SqlIdentityColumnOption. Every other statement kind and every non-column element
 * yields false. A separate helper tests a single option and hands back the matched identity option
 * through an out parameter.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utilities.Identity;

public class IdentityPatternCheck
{
    /// <summary>
    /// This always returns true, so a caller that returns its result reports a match exactly when
    /// an identity option was passed in.
    /// </summary>
    protected bool SaveIdentityColumnOption(SqlIdentityColumnOption foundIdentity,
        out SqlIdentityColumnOption identityOption)
    {
        identityOption = foundIdentity;
        return true;
    }

    public bool AnalyzeForIdentity(ISqlStatement query)
    {
        // ALTER TABLE is tested first and CREATE TABLE second; every other statement type gives
        // false.
        if (query is SqlAlterTableStatement alterTable)
        {
            return AlterTableIdentityChecker(alterTable.AlterTableAction);
        }
        if (query is SqlCreateTable createTable)
        {
            return CreateTableIdentityChecker(createTable);
        }
        return false;
    }

    public bool CreateTableIdentityChecker(SqlCreateTable createTable)
    {
        var contentsSource = createTable.TableContentsSource;
        var tableContentsSource = contentsSource.Value;
        // Only a table element list is walked; any other content source gives false.
        if (tableContentsSource is SqlTableElementList tableElementList)
            return CreateTableElementsChecker(tableElementList.TableElements);
        return false;
    }

    /// <summary>
    /// True when any element carries an identity option; an empty list gives false.
    /// </summary>
    public bool CreateTableElementsChecker(IEnumerable<ISqlTableElement> tableElements)
    {
        foreach (var tableElement in tableElements)
        {
            if (ColumnElementChecker(tableElement)) return true;
        }

        return false;
    }

    public bool AlterTableIdentityChecker(IEnumerable<SqlAlterTableAction> alterTableActions)
    {
        // The result of the first SqlAddTableElement action is returned, so actions after it are
        // not examined. With no add action at all, the result is false.
        foreach (var action in alterTableActions)
        {
            if (action is SqlAddTableElement alterTableElement)
            {
                return AlterTableElementsChecker(alterTableElement.Elements);
            }
        }

        return false;
    }

    /// <summary>
    /// Like the create-table walk, true when any element carries an identity option.
    /// </summary>
    public bool AlterTableElementsChecker(IEnumerable<SqlAddColumnElement> columnElements)
    {
        foreach (var columnElement in columnElements)
        {
            if (SupportedTableElement(columnElement)) return true;
        }

        return false;
    }

    public bool SupportedTableElement(SqlAddColumnElement element)
    {
        {
            var table1 = element as SqlAddColumnTableElement;
            // Only an add-column element with a non-null Element reaches the column check. Any
            // other element gives false.
            if (table1 != null)
            {
                var table = table1;
                if (table.Element != null)
                {
                    return ColumnElementChecker(table.Element);
                }
            }
        }
        return false;
    }

    public bool ColumnElementChecker(ISqlTableElement tableElement)
    {
        {
            var table1 = tableElement as SqlColumnDefinition;
            // Only column definitions are checked for options; every other table element kind
            // gives false.
            if (table1 != null)
            {
                var table = table1;
                // A null option list counts as having no identity option.
                if (table.ColumnOptions != null)
                {
                    return ColumnOptionsChecker(table.ColumnOptions);
                }
            }
        }
        return false;
    }

    public bool ColumnOptionsChecker(IEnumerable<ISqlColumnDefinitionOption> columnOptions)
    {
        foreach (var option in columnOptions)
        {
            // The first identity option found ends the scan with true.
            if (option is SqlIdentityColumnOption)
            {
                return true;
            }
        }

        return false;
    }

    public bool AlterHasIdentityColumnOption(ISqlColumnDefinitionOption definitionOption,
        out SqlIdentityColumnOption identityOption)
    {
        // The out value stays null unless the option is an identity option. In that case it is set
        // to that option and the method returns true.
        identityOption = null;
        switch (definitionOption)
        {
            case SqlIdentityColumnOption foundIdentity:
                return SaveIdentityColumnOption(foundIdentity, out identityOption);
        }

        return false;
    }
}

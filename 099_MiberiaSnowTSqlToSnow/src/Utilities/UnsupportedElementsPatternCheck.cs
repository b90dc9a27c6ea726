using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Identifies unsupported elements.
/// </summary>
public class UnsupportedElementsPatternCheck
{
    public List<string> Message { get; internal set; } = [];

    public bool Found { get; internal set; }

    /// <summary>
    /// Adds a message to the list and marks that unsupported elements were found.
    /// </summary>
    /// <param name="unsupportedElement">Message to add.</param>
    /// <returns>Always true.</returns>
    public bool AddUnsupportedElement(string unsupportedElement)
    {
        Message.Add(unsupportedElement);
        Found = true;

        return true;
    }

    /// <summary>
    /// Identify if a unsupported column option exists in the tree.
    /// </summary>
    /// <param name="optionKeyword">A column option.</param>
    /// <returns>True if the option keyword is ON.</returns>
    public bool IsUnsupportedColumnOptionKeyword(TSqlColumnOptionKeyword optionKeyword)
    {
        // Only the ON keyword counts as unsupported; any other column option keyword passes.
        return optionKeyword.Keyword.Kind == Miberia.Transact.Sql.Ast.Keyword.On ? true : false;
    }

    /// <summary>
    /// Identify if a unsupported element exists in a column definition.
    /// </summary>
    /// <param name="columnDefinition">Has a array of column options.</param>
    /// <returns>True if exists a unsupported element.</returns>
    public bool AnalyzeColumnDefinition(SqlColumnDefinition columnDefinition)
    {
        Sequence<ISqlColumnDefinitionOption>? columnOptions = null;
        Sequence<ISqlColumnDefinitionOption> columnOptionsNotNull = null;

        columnOptions = columnDefinition.ColumnOptions;
        if (!MatcherOps.MλIsFail(columnOptions))
        {
            columnOptionsNotNull = columnOptions;
            // CheckColumnOptions always returns true, so any non-failed option list returns true
            // even when nothing unsupported was found; check Found for the real result.
            var checkOptions = CheckColumnOptions(columnOptionsNotNull);
            if (!MatcherOps.MλIsFail(checkOptions))
            {
                return true;
            }
        };

        return false;
    }

    private bool CheckColumnOptions(IEnumerable<ISqlColumnDefinitionOption> columnOptions)
    {
        foreach (var columnOption in columnOptions)
        {
            // Every option is checked, so all unsupported options are recorded rather than
            // stopping at the first.
            CheckColumnOption(columnOption);
        }
        return true;
    }

    private bool CheckColumnOption(ISqlColumnDefinitionOption columnOption)
    {

        TSqlColumnOptionKeyword? tSqlColumnOptionKeyword = null;
        var tSqlColumnOptionKeywordNotNull = false;
        bool result;
        var isTSqlColumnOptionKeyword = false;

        if (columnOption is TSqlColumnOptionKeyword keywordColumn)
        {
            tSqlColumnOptionKeyword = keywordColumn;
            isTSqlColumnOptionKeyword = IsUnsupportedColumnOptionKeyword(tSqlColumnOptionKeyword);
            // A keyword option returns here; it is never also checked as a CHECK constraint.
            if (!MatcherOps.MλIsFail(isTSqlColumnOptionKeyword))
            {
                tSqlColumnOptionKeywordNotNull = isTSqlColumnOptionKeyword;
                
                // Records the keyword text with " CLAUSE", for example "ON CLAUSE".
                return (tSqlColumnOptionKeywordNotNull
                    && AddUnsupportedElement(tSqlColumnOptionKeyword.Keyword.Text + " CLAUSE"));
            }
        };

        // Non-CHECK options return true; a CHECK constraint is recorded and also returns true.
        result = columnOption is not TSqlCheckColumnConstraint
            || AddUnsupportedElement("CHECK COLUMN CONSTRAINT");
        return result;
    }

    /// <summary>
    /// Identify if a unsupported element exists in a table constraint.
    /// </summary>
    /// <param name="constraint">Contains a <see cref="SqlTableConstraint"/>.</param>
    /// <returns>True if exists a unsupported element.</returns>
    public bool AnalyzeTableConstraint(SqlTableConstraint constraint)
    {
        // Each type is recorded at most once per call, since AddUnsupportedElement always returns
        // true and short-circuits the remaining tests.
        return constraint is TSqlDefaultConstraintDefinition
            && AddUnsupportedElement("DEFAULT TABLE CONSTRAINT")

            || constraint is TSqlCheckConstraintDefinition
            && AddUnsupportedElement("CHECK TABLE CONSTRAINT")

            || constraint is TSqlConnectionConstraint
            && AddUnsupportedElement("CONNECT TABLE CONSTRAINT");
    }
}

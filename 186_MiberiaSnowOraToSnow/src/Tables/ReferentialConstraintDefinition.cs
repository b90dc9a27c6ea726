namespace Miberia.Snow.OraToSnow.Tables;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Manages detection and validation of referential constraints that reference individual columns rather than entire tables.
/// </summary>
/// <remarks>This class identifies <see cref="SqlReferentialConstraintDefinition"/> elements in Oracle table definitions
/// that specify a referenced column list.</remarks>
public class ReferentialConstraintDefinition
{
    /// <summary>
    /// Scans an Oracle table definition and identifies the out-of-line referential constraints that have
    /// a referenced column list.
    /// </summary>
    /// <param name="node">The Oracle table definition node to analyze.</param>
    /// <param name="localCtx">The local context storing referential constraints.</param>
    public static void FillReferentialConstraintInfo(OraRelationalTable node, ref OraRelationalTableReplacerLocalContext localCtx)
    {
        foreach (var tableElement in node.TableElements)
        {
            // Only out-of-line foreign keys with an explicit referenced column list are queued;
            // this must match IsReferentialConstrainWithColumnReference so each match has one
            // queued entry.
            if (tableElement is OraOutOfLineConstraintProperty { Item.Constraint.TableConstraint: SqlReferentialConstraintDefinition referentialConstraint }
                && referentialConstraint.ReferencesSpecification.ReferencedTableAndColumns.ReferencedColumnList is Option<SqlNameList> { HasValue: true })
            {
                localCtx.ReferentialConstraint.Enqueue(referentialConstraint);
            }
        }
    }

    /// <summary>
    /// Determines whether a table element is an out-of-line referential constraint (foreign key) that has
    /// a column reference specification.
    /// </summary>
    /// <param name="element">The table element to check.</param>
    /// <returns><c>true</c> if the element is an out-of-line referential constraint with a references column list; otherwise, <c>false</c>.</returns>
    public static bool IsReferentialConstrainWithColumnReference(ISqlTableElement element)
    {
        return element is OraOutOfLineConstraintProperty { Item.Constraint.TableConstraint: SqlReferentialConstraintDefinition referentialConstraint }
        && referentialConstraint.ReferencesSpecification.ReferencedTableAndColumns.ReferencedColumnList is Option<SqlNameList> { HasValue: true };
    }
    /// <summary>
    /// Processes a referential constraint that references specific columns, validates it against Snowflake compatibility requirements,
    /// and adds it to the new table structure.
    /// </summary>
    /// <remarks>This method implements the following logic:
    /// <list type="bullet">
    /// <item>Extracts the referencing columns: like C1 on "CREATE TABLE D (c1 INT, FOREIGN KEY (C1) REFERENCES P (PK))"</item>
    /// <item>Extracts the referenced table and columns: like P (PK) on "CREATE TABLE D (c1 INT, FOREIGN KEY (C1) REFERENCES P (PK))"</item>
    /// <item>If the referenced table is a view, a warning is added and the node is commented out</item>
    /// <item>For each referencing column also present in the referenced columns, a warning is added when the column types differ</item>
    /// <item>Adds the out-of-line referential constraint to the new table node list</item>
    /// </list></remarks>
    /// <param name="ctx"> The replacer context.</param>
    /// <param name="referentialConstraint"> The list contains the <see cref="SqlReferentialConstraintDefinition"/> to be validated.</param>
    /// <param name="newList">A stack where the processed referential constraint is added.
    /// This stack is shared with other table element replacer.</param>
    /// <param name="comments">This comment would be saved if the element is added to the stack to preserve the comments above it when
    /// having a split of responsibility.</param>
    /// <param name="element">The element to be checked.</param>
    public static void CheckReferentialConstraintWithColumnReference(
        OraToSnowContext ctx,
        Queue<SqlReferentialConstraintDefinition> referentialConstraint,
        Stack<ISqlTableElement> newList,
        List<string> comments,
        ISqlTableElement element)
    {
        // Entries are taken in the order they were queued, so this relies on both scans visiting
        // the same elements in the same order.
        var referentialConstraintDefinition = referentialConstraint.Dequeue();
        var referentialConstraintProperty = (OraReferencesClause)referentialConstraintDefinition.ReferencesSpecification;
        var referencingColumns = ObtainNameList(referentialConstraintDefinition.ReferencingColumnList);
        var tableReference = referentialConstraintProperty.ReferencedTableAndColumns.TableName.GetName(NameFormat.Never);
        var referenceColummnClause = referentialConstraintProperty.ReferencedTableAndColumns.ReferencedColumnList;
        // The referenced column list has a value here because only constraints with one are ever
        // queued.
        var referenceColumns = ObtainNameList(referenceColummnClause!.Value);

        // A reference to a view is flagged and commented out, but the column type checks and
        // saving still run.
        CheckReferenceIsValid(ctx, element, tableReference);
        // Only names found in both lists are compared, for example FOREIGN KEY (A, B) REFERENCES P
        // (B, C) checks only B.
        var intersectReferenceCol = referencingColumns.Where(key => referenceColumns.Contains(key));
        foreach (var column in intersectReferenceCol)
        {
            // The column is looked up in the current table scope before the referenced table's
            // scope is opened.
            if (ctx.SymbolResolver.GetSymbol<IColumnSymbol>(column) is not ColumnSymbol referenceColumn)
            {
                // The column symbol was not found, so its type cannot be compared.
                continue;
            }

            // When the referenced table's scope cannot be opened, the type check is skipped for
            // this column.
            if (ctx.SymbolResolver.OpenScope(SqlSymbolKeyFactory.Instance.CreateKey(tableReference)))
            {
                if (ctx.SymbolResolver.GetSymbol<IColumnSymbol>(column) is ColumnSymbol refColumn
                    && refColumn.Type is not null
                && !refColumn.Type.Equals(referenceColumn.Type))
                {
                    // The two referenced columns has different types, from the Snowflake documentation:
                    // “Note that the declared data type of each column specified in the FOREIGN KEY clause must match
                    // the declared data type of each corresponding column in the referenced key>”
                    ctx.EwiProcessor.AddEwiDecoration(element!, ctx, Issues.IssueName.OraIndistinctTypesReferenceColumns);
                }

                // Closing the scope inside the branch keeps OpenScope and CloseScope paired, so
                // later lookups see the current table again.
                ctx.SymbolResolver.CloseScope();
            }
        }

        // The constraint is saved even when commented out, so its text and the comments above it
        // stay in the output.
        OraToSnowTableUtils.SaveNodeToStack(newList, comments, element!);
    }

    private static void CheckReferenceIsValid(OraToSnowContext ctx, ISqlTableElement element, string tableReference)
    {
        if (ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(tableReference)) is IViewSymbol)
        {
            // Snowflake doesn't support views in a referential constraint, this can trigger later validations.
            // It is not possible to map the referential constraint as is, so it is commented out.
            ctx.EwiProcessor.AddEwiDecoration(element!, ctx, Issues.IssueName.OraReferentialConstraintReferencesView, default, $"FOREIGN KEY REFERENCING VIEW {tableReference}");
            PrettyPrinter.CommentOut(ctx.ItemInstance, element!);
        }
    }

    private static List<string> ObtainNameList(SqlNameList nameList)
    { 
        // Names are taken unquoted so that referencing and referenced columns compare by plain
        // name.
        return nameList.Names.Select(name => name.GetName(NameFormat.Never)).ToList();
    }
}

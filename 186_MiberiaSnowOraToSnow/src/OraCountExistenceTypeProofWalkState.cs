/*
 * Tracks, during an AST walk, which names appear in the WHERE clause of count-existence function
 * queries and marks the data types of matching columns of the queried table with a count-existence
 * type proof. OnStartVisit stores CREATE TABLE nodes and flags count-existence compounds, while
 * OnEndVisit gathers the predicate names of each such query's source SELECT and records them
 * against its table. A table definition and a query may be visited in either order, so both
 * RegisterTable and RegisterProof mark columns once both sides are known. State lasts across nodes
 * until Clear is called.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
   public sealed class OraCountExistenceTypeProofWalkState
   {
      #region INTERNAL STATE

         /// <summary>
         /// Table definitions keyed case-insensitively by name without double quotes; a later
         /// definition with the same name replaces the earlier one.
         /// </summary>
         private readonly Dictionary<string, SqlCreateTable> tables
            = new(StringComparer.OrdinalIgnoreCase);

         /// <summary>
         /// Predicate names accumulated per table, kept even before the table's definition is seen
         /// so that a later CREATE TABLE can still be marked.
         /// </summary>
         private readonly Dictionary<string, HashSet<string>> provenTableColumns
            = new(StringComparer.OrdinalIgnoreCase);

      #endregion

      #region PUBLIC HOOKS

         public void OnStartVisit(IAst node, OraPreprocessContext context)
         {
            if (node is SqlCreateTable table && table.TableName != null)
            {
               RegisterTable(table, context);
            }

            if (node is ICompound compound && OraUdfTransformationService.IsCountExistenceFunction(compound))
            {
               OraDecorations.SetCountExistenceFunction(compound, context.ItemInstance);
            }
         }

         public void OnEndVisit(IAst node, OraPreprocessContext context)
         {
            if (node is not ICompound compound)
            {
               return;
            }

            // Only compounds whose source table and SELECT can be found go further; all other
            // compounds are ignored.
            if (!OraUdfTransformationService.TryGetCountExistenceSourceTable(compound, out SqlSelect? select, out string tableName))
            {
               return;
            }

            HashSet<string> predicateNames = GetPredicateNames(select!);
            RegisterProof(tableName, predicateNames, context);
         }

      #endregion

      #region INTERNALS

         public void Clear()
         {
             tables.Clear();
             provenTableColumns.Clear();
         }

         private static HashSet<string> GetPredicateNames(SqlSelect select)
         {
            var whereClause = select.SelectBody.WhereClause;
            if (whereClause == null)
            {
               return new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            }

            // Names are upper-cased to match the upper-cased column names in MarkTableColumnTypes;
            // for example WHERE status = 1 AND owner_id = p_id yields STATUS, OWNER_ID and P_ID,
            // and only those matching a column lead to marks.
            return new HashSet<string>(
               whereClause.DescendentCompounds()
                  .OfType<ISqlName>()
                  .Select(name => name.GetName(NameFormat.UpperIdentifierName))
                  .Where(name => !string.IsNullOrWhiteSpace(name)),
               StringComparer.OrdinalIgnoreCase
            );
         }

         private void RegisterTable(SqlCreateTable table, OraPreprocessContext context)
         {
            string tableName = NormalizeName(table.TableName!.GetName(NameFormat.RemoveIdentifierQuotes));
            tables[tableName] = table;

            // Covers the case where proofs for this table arrived before its definition.
            if (provenTableColumns.TryGetValue(tableName, out HashSet<string>? provenColumns))
            {
               MarkTableColumnTypes(table, provenColumns, context.ItemInstance);
            }
         }

         private void RegisterProof(string tableName, HashSet<string> columns, OraPreprocessContext context)
         {
            string normalizedTableName = NormalizeName(tableName);
            if (!provenTableColumns.TryGetValue(normalizedTableName, out HashSet<string>? provenColumns))
            {
               provenColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
               provenTableColumns.Add(normalizedTableName, provenColumns);
            }

            // Proofs from several queries against the same table add up rather than replace each
            // other.
            provenColumns.UnionWith(columns);

            if (tables.TryGetValue(normalizedTableName, out SqlCreateTable? table))
            {
               MarkTableColumnTypes(table, provenColumns, context.ItemInstance);
            }
         }

         private static void MarkTableColumnTypes(SqlCreateTable table, HashSet<string> provenColumns, IDecorable instance)
         {
            // Tables whose contents are not a table element list have no column definitions to
            // mark.
            if (!table.TableContentsSource.HasValue || table.TableContentsSource.Value is not SqlTableElementList tableList)
            {
               return;
            }

            foreach (var column in tableList.TableElements.OfType<SqlColumnDefinition>())
            {
               if (column.ColumnName == null || !provenColumns.Contains(column.ColumnName.GetName(NameFormat.UpperIdentifierName)))
               {
                  continue;
               }

               if (!column.ColumnType.HasValue)
               {
                  continue;
               }

               SqlDataType dataType = column.ColumnType.Value;

               OraDecorations.SetCountExistenceTypeProof(dataType, instance);

               // The type node and every descendant compound get the mark, so a check on any part
               // of the type sees it.
               foreach (Compound child in dataType.DescendentCompounds())
               {
                  OraDecorations.SetCountExistenceTypeProof(child, instance);
               }
            }
         }

         /// <summary>
         /// Only double quotes are removed; case is folded by the dictionaries' case-insensitive
         /// comparer.
         /// </summary>
         private static string NormalizeName(string name)
            => NameManipulationUtils.RemoveDoubleQuotes(name);

      #endregion
   }
}

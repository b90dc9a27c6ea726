/*
 * Records on an equality node, per item instance, that it is an admitted tables.object_id =
 * columns.object_id join and which operand plays the tables role. The marks are stored as
 * decorations under two fixed keys. The join replacer reads them back through the two query
 * methods.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.SystemTables
{
    public static class TSqlTableColumnIdJoinDecorations
    {
        /// <summary>
        /// The two keys only need to be distinct from each other and from other decoration keys.
        /// Their values carry no meaning.
        /// </summary>
        private const long AdmittedTableColumnIdJoinKey = 639078000000000001;
        private const long TablesOperandIsLeftKey = 639078000000000002;

        /// <summary>
        /// Marks an admitted <c>tables.object_id = columns.object_id</c> join so the
        /// replacer can extend it. <paramref name="tablesOperandIsLeft"/> records
        /// which operand reads the <c>tables</c> role.
        /// </summary>
        public static void MarkTableColumnIdJoin(this SqlEql node, IDecorable instance, bool tablesOperandIsLeft)
        {
            DecorationUtils.SetDecoration(node, instance, AdmittedTableColumnIdJoinKey, true);
            // Both flags are always written together, so a node marked as a join always carries
            // its operand side as well.
            DecorationUtils.SetDecoration(node, instance, TablesOperandIsLeftKey, tablesOperandIsLeft);
        }

        public static bool IsTableColumnIdJoin(this SqlEql node, IDecorable instance)
        {
            // An unmarked node reads as false, so it is never treated as a join.
            return DecorationUtils.GetDecoration(node, instance, AdmittedTableColumnIdJoinKey, false);
        }

        public static bool IsTablesOperandLeft(this SqlEql node, IDecorable instance)
        {
            // The default of false means an unmarked node is reported as having its tables operand
            // on the right.
            return DecorationUtils.GetDecoration(node, instance, TablesOperandIsLeftKey, false);
        }
    }
}

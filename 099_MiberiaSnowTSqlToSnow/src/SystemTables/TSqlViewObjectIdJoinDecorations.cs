/*
 * Records two decorations on AST nodes: the kind of a view object-id join on an equality, and a
 * flag on the qualified-name operands of such a join. Both are stored through DecorationUtils
 * against the given decorable instance. The writer class turns such a join into two equalities,
 * one on TABLE_SCHEMA and one on TABLE_NAME, combined with AND.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.PreProcessRules;

namespace Miberia.Snow.TSqlToSnow.SystemTables
{
    public static class TSqlViewObjectIdJoinDecorations
    {
        private const long ViewObjectIdJoinKindKey = 640520000000000001L;
        private const long ViewObjectIdJoinOperandKey = 640520000000000002L;

        public static void MarkViewObjectIdJoin(this SqlEql node, IDecorable instance, ViewObjectIdJoinKind kind)
        {
            // The enum is stored as an int and cast back when read.
            DecorationUtils.SetDecoration(node, instance, ViewObjectIdJoinKindKey, (int)kind);
        }

        public static ViewObjectIdJoinKind GetViewObjectIdJoinKind(this SqlEql node, IDecorable instance)
        {
            // An equality that was never marked reads as the kind whose value is 0.
            return (ViewObjectIdJoinKind)DecorationUtils.GetDecoration(node, instance, ViewObjectIdJoinKindKey, 0);
        }

        public static void MarkViewObjectIdJoinOperand(this TSqlQualifiedNameExpr node, IDecorable instance)
        {
            DecorationUtils.SetDecoration(node, instance, ViewObjectIdJoinOperandKey, true);
        }

        public static bool IsViewObjectIdJoinOperand(this TSqlQualifiedNameExpr node, IDecorable instance)
        {
            // Operands that were never marked read as false.
            return DecorationUtils.GetDecoration(node, instance, ViewObjectIdJoinOperandKey, false);
        }
    }

    public static class TSqlViewObjectIdJoinWriter
    {
        private static SqlEmit Sql => SqlEmit.Instance;
        private static TSqlEmit TSql => TSqlEmit.Instance;

        public static SqlExpr Write(TSqlQualifiedNameExpr left, TSqlQualifiedNameExpr right, TSqlToSnowContext ctx)
        {
            // Both operands are rewritten to the same key column, so the join holds only when
            // schema and table name both match.
            SqlEql schemaMatch = Sql.Eql(KeyColumn(left, "TABLE_SCHEMA", ctx), KeyColumn(right, "TABLE_SCHEMA", ctx));
            SqlEql nameMatch = Sql.Eql(KeyColumn(left, "TABLE_NAME", ctx), KeyColumn(right, "TABLE_NAME", ctx));
            return Sql.And(schemaMatch, nameMatch);
        }

        public static SqlExpr KeyColumn(TSqlQualifiedNameExpr operand, string keyColumn, TSqlToSnowContext ctx)
        {
            // The key column is built by copying the operand with a single-name expression for
            // that column as the new name, so any other parts of the operand come from the copy.
            return operand.Copy(null, null, TSql.SingleNameExpr(Sql.Ident(keyColumn)), ctx);
        }
    }
}

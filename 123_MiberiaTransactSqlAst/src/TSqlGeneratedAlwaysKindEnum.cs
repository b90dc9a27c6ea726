/*
 * Generated-always kinds ROW, TRANSACTION_ID and SEQUENCE_NUMBER, each holding its Keyword value.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlGeneratedAlwaysKindEnum
    {
        Row = Keyword.Row,
        Transaction_Id = Keyword.Transaction_Id,
        Sequence_Number = Keyword.Sequence_Number
    }
}

/*
 * Service broker options, each valued by its Keyword counterpart.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlServiceBroker
    {
        Enable_Brooker = Keyword.Enable_Broker,
        Error_Broker_Conversations = Keyword.Error_Broker_Conversations,
        New_Brooker = Keyword.New_Broker
    }
}

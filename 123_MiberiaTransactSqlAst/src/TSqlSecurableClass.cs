/*
 * Securable classes; only Login refers to Keyword, and the other six members use literal numbers.
 */
using System;

namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlSecurableClass
    {
        Login = Keyword.Login,
        Database = 137,
        Object = 382,
        Role = 478,
        Schema = 492,
        User = 608,
        Server = 505
        
    }
}

/*
 * Arranges CREATE USER statements as user elements; the principal base class fills in schema,
 * database and the printed text, and this class supplies only the user name.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Arrange.Interfaces;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Miberia.Snow.Arrange
{
    [Export(typeof(IObjectArranger))]
    public class TSqlCreateUserArranger : TSqlDatabasePrincipalArranger<CreateUserStatement>
    {
        protected override string ObjectType => ArrangeObjectTypes.User;

        protected override string GetPrincipalName(CreateUserStatement node) => node.Name.Value;
    }
}

/*
 * Arranges CREATE ROLE statements as role elements; the principal base class fills in schema,
 * database and the printed text, and this class supplies only the role name.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Miberia.Snow.Arrange.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Arrange
{
    [Export(typeof(IObjectArranger))]
    public class TSqlCreateRoleArranger : TSqlDatabasePrincipalArranger<CreateRoleStatement>
    {
        protected override string ObjectType => ArrangeObjectTypes.Role;

        protected override string GetPrincipalName(CreateRoleStatement node) => node.Name.Value;
    }
}

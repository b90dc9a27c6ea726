/*
 * Arranges CREATE DATABASE statements, using the database name as both the element name and its
 * database, and returns the printed statement.
 */
using System.ComponentModel.Composition;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Miberia.Snow.Arrange.Interfaces;

namespace Miberia.Snow.Arrange
{
    [Export(typeof(IObjectArranger))]
    public class TSqlCreateDatabaseArranger : TSqlArrangerDelegate<CreateDatabaseStatement>
    {
        protected override string ObjectType => "database";

        protected override string Arrange(CreateDatabaseStatement node, out string name, out string schema, out string database, string fileName = null)
        {
            name = node.DatabaseName.Value;
            database = node.DatabaseName.Value;
            // A database has no schema of its own, so the fixed dbo schema is filled in.
            schema = "dbo";
            return node.Print();
         }
    }
}

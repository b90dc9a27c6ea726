/*
 * Fallback arranger for any TSqlStatement, exported as unknown_type with Last print precedence. It
 * names the element after its source file and fills in dbo and database_unspecified.
 */
using System.ComponentModel.Composition;
using System.IO;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Miberia.Snow.Arrange.Interfaces;

namespace Miberia.Snow.Arrange
{
    [Export(typeof(IObjectArranger))]
    public class TSqlStatementArranger : TSqlArrangerDelegate<TSqlStatement>
    {
        protected override string ObjectType => "unknown_type";
        
        protected override PrintPrecedence PrintPrecedence => PrintPrecedence.Last;

        protected  override string Arrange(TSqlStatement node, out string name, out string schema, out string database, string fileName = null)
        {
            // Although fileName is optional, it is needed here: the FileInfo constructor throws on
            // null.
            FileInfo fileInfo = new FileInfo(fileName);
            // For example, a source file scripts/setup.sql gives the name setup.
            name = Path.GetFileNameWithoutExtension(fileInfo.Name);
            schema = "dbo";
            database = "database_unspecified";
            return node.Print();
        }
        
    }
}

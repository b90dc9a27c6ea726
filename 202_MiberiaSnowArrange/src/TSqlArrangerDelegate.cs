using System;
using System.Collections.Generic;

using Miberia.Snow.Arrange.Interfaces;

using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Miberia.Snow.Arrange
{
    /// <summary>
    /// Turns one kind of statement into an arranged element, filling in database binding and the
    /// USE prefix.
    /// </summary>
    public abstract class TSqlArrangerDelegate<TDelegator> : IObjectArranger where TDelegator : TSqlStatement
    {
        protected abstract string ObjectType { get; }

        protected abstract string Arrange(TDelegator node, out string name, out string schema, out string database, string fileName = null);

        /// <summary>
        /// The statement type the caller dispatches on; it must match the cast in Arrange.
        /// </summary>
        public Type Type => typeof(TDelegator);

        protected virtual string ObjectFolder => this.ObjectType;

        /// <summary>
        /// Defaults to First; ALTER arrangers override this to Last.
        /// </summary>
        protected virtual PrintPrecedence PrintPrecedence => PrintPrecedence.First;

        ArrangedElement IObjectArranger.Arrange(TSqlStatement node, string destinationFolder, string currentSource, ref HashSet<ArrangedItemKey> visitedElements, DatabaseInfo dbInfo, TSqlStatement printedStatement)
        {
            // This cast throws if the caller passes a statement of another type.
            string code = this.Arrange((TDelegator)node, out string name, out string schema, out string database, currentSource);
            // When the caller handed us a wider scope to print from, the code we
            // keep is that scope's. Object identity above keeps saying what this object is.
            if (printedStatement != null && printedStatement != node)
                code = printedStatement.Print(true, true);

            // An unqualified statement lands in the database the caller bound it to.
            bool fromUseBinding = database == "database_unspecified" && !string.IsNullOrEmpty(dbInfo.Name);
            // Only the "database_unspecified" marker is overridden; a database named in the
            // statement always wins.
            if (fromUseBinding) database = dbInfo.Name;

            var identifier = new ArrangedItemKey(name, database, schema, this.ObjectFolder, destinationFolder);
            // Prefix the database code once per object, on its first fragment; a
            // synthetic default only when the statement was bound to it.
            if (visitedElements.Add(identifier) && !string.IsNullOrEmpty(dbInfo.Code) && (!dbInfo.IsSyntheticDefault || fromUseBinding)) code = dbInfo.Code + code;

            return new ArrangedElement(currentSource)
            {
                Database = database,
                ObjectName = name,
                Schema = schema,
                ObjectFolder = this.ObjectFolder,
                ObjectType = this.ObjectType,
                Destination = destinationFolder,
                Code = code,
                Loc = code.Split('\n').Length,
                PrintPrecedence = this.PrintPrecedence,
                UsesSyntheticDefaultDatabase = fromUseBinding && dbInfo.IsSyntheticDefault
            };
        }

        protected static string ArrangeFromSchemaObjectName(TSqlFragment node, SchemaObjectName objectName, out string name, out string schema, out string database)
        {
            // A name with no database part yields the "database_unspecified" marker the binding
            // check relies on.
            database = objectName.GetDatabaseName();
            schema = objectName.GetName();
            name = objectName.BaseIdentifier.Value;
            return node.Print(true, true);
        }
    }
}

/*
 * Models an Oracle database link as a DDL symbol that holds a user name, password and connection
 * string, and works out from the connection string which database, and possibly which schema, the
 * link points to. Symbol lookups through the link go to the base resolver, and any lazy scope it
 * returns is rooted and followed to its target. A nested serializer writes the link's properties
 * and reads them back in the same order, and cloning copies the same set of properties.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using System.Threading;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
    public class OraDbLinkSymbol : DdlSymbol, IOraDbLinkSymbol
    {
        /// <summary>
        /// Case-sensitive match for an SID entry such as "SID=a1" inside a full connection
        /// descriptor.
        /// </summary>
        private const string ExpectedPattern = "SID=[A-Za-z0-9]+";

        /// <summary>
        /// Construct a new instance of database link
        /// </summary>
        /// <param name="name"></param>
        /// <param name="userName"></param>
        /// <param name="userPassword"></param>
        /// <param name="connectionString"></param>
        /// <param name="isBuiltIn"></param>
        public OraDbLinkSymbol(string name, string userName, string userPassword = "", string connectionString= "", bool isBuiltIn = false) 
            : base(new SymbolKey(name.ToLower()),name,null, isBuiltIn)
        {
            // The link name is lowercased only for the key, so lookups by key ignore case while
            // the name keeps its original spelling.
            UserName = userName;
            UserPassword = userPassword;
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Initializes an empty symbol
        /// </summary>
        private OraDbLinkSymbol()
        {
        }

        /// <summary>
        /// Username of this database link in the database
        /// </summary>
        public string UserName { get; private set; }

        /// <summary>
        /// User password to connect with the database.
        /// </summary>
        public string UserPassword { get; private set; }

        /// <summary>
        /// This field contains the information to connect with the remote database through the dblink.
        /// <list type="bullet">
        /// <item><description>When using an Oracle Service Name, it must go with quotes: 'sid'</description></item>
        /// <item><description>When using a complete connection string, it must be wrapped in the quotes: example: '(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(PORT=1521))(CONNECT_DATA=(SID=a1)))'</description></item>
        /// </list>
        /// </summary>
        public string ConnectionString { get; private set; }

        public string ReferencedDatabase
        {
            get
            {
                // Example: for a connection string ending in "(CONNECT_DATA=(SID=a1)))", the match
                // is "SID=a1".
                Match singleSID = Regex.Match(ConnectionString, ExpectedPattern);
                if(singleSID.Success)
                {
               
                // Substring(4) drops the four characters of "SID=", so "SID=a1" gives "a1".
                return singleSID.Value.Substring(4);
                } 
                // Without an SID entry, the first dot-separated part is used, so "'orcl.hr'" gives
                // "orcl".
                return GetReferenceParts()[0];
            }           
        }

        public string ReferencedSchema
        {
            get
            {
                string[] parts = GetReferenceParts();

                // "'orcl.hr'" gives "hr". With no dot, including an empty connection string, Split
                // returns a single part and the schema is null.
                return parts.Length == 1 ? null : parts[1];
            }
        }

        public override ElementKind ReferencedElementKind => ElementKind.CreateDatabaseLink;

        public override string SymbolTypeName => "DBLINK";

        protected override Scope CreateClone()
        {
            // Builds the copy through the private empty constructor and sets each property
            // explicitly. A property added to this class must also be added here and to both
            // serializer methods.
            var clonedObject= new OraDbLinkSymbol()
            {
                Key = Key,
                ObjectName = ObjectName,
                SchemaName = SchemaName,
                UserName = UserName,
                UserPassword = UserPassword,
                ConnectionString = ConnectionString
            };
            return clonedObject;
        }

        protected override ISymbol ResolveSymbol(ISymbolKey symbolKey, SymbolResolutionContext context,
            ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            ISymbol symbol;

            // Resolution is delegated to the inherited lookup first, and only its result is
            // post-processed.
            var bubling = base.ResolveSymbol(symbolKey, context, exceptionHandler, cancellationToken);

            if (bubling is ISqlLazyScope sqlLazyScope)
            {
                // The lazy scope is rooted at the context's root scope before it is dereferenced,
                // and a null context passes a null root. The symbol it references is returned in
                // place of the lazy scope itself.
                sqlLazyScope.SetRoot(context?.RootScope);
                symbol = sqlLazyScope.GetSymbolReference(context, exceptionHandler, cancellationToken);
            }
            else
            {
                symbol = bubling;
            }

            return symbol;
        }

        private string[] GetReferenceParts()
        {
            // Surrounding single quotes are trimmed before splitting, so a quoted "'orcl.hr'"
            // yields "orcl" and "hr", not "'orcl" and "hr'".
            var splitter = ConnectionString.Trim('\'').Split('.');
            
            return splitter;
        }

        /// <summary>
        /// Serialization delegate for <see cref="OraDbLinkSymbol"/> instances.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class OraDbLinkSymbolSerializer
            : ScopeItemSerializer<OraDbLinkSymbol>
        {
            /// <summary>
            /// Distinguishes this delegate from the other exported serializer delegates.
            /// </summary>
            public override long Key
            {
                get { return 637962577087766919l; }
            }

            protected override OraDbLinkSymbol CreateObject(SerializerContext ctx)
            {
                return new OraDbLinkSymbol();
            }

            protected override void DeserializeScope(OraDbLinkSymbol node, SerializerContext ctx)
            {
                // Reads the fields in exactly the order SerializeScope writes them, and each value
                // is cast to the type written at that position. Reordering either method alone
                // misassigns the fields.
                node.Key = (ISymbolKey)ctx.Read();
                node.ObjectName = (string)ctx.Read();
                node.SchemaName = (string)ctx.Read();
                node.UserName = (string)ctx.Read();
                node.UserPassword = (string)ctx.Read();
                node.ConnectionString = (string)ctx.Read();
            }

            protected override void SerializeScope(OraDbLinkSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.ObjectName);
                ctx.Write(node.SchemaName);
                ctx.Write(node.UserName);
                ctx.Write(node.UserPassword);
                ctx.Write(node.ConnectionString);
            }
        }

    }
}

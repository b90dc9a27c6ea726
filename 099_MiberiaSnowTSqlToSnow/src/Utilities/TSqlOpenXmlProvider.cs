/*
 * Holds what was read from an OPENXML call: column definitions, an invalid-parameters flag and a
 * collection name taken from the row path. A nested serializer persists those three values.
 */
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System;
using Zenletia.Common.Serialization;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    public class TSqlOpenXmlProvider
    {
        public Dictionary<string, string> ColumnDefinitions { get; internal set; } = [];

        public bool InvalidParameters { get; set; }

        public string CollectionName { get; internal set; } = string.Empty;

        /// <summary>
        /// Only the second argument is read, and only when it is a literal of type SqlNlString;
        /// with fewer than two arguments nothing changes.
        /// </summary>
        public void AddPath(SqlArgumentList? arguments)
        {
            if (arguments.Arguments.Count < 2)
            {
                return;
            }

            if (arguments.Arguments[1] is SqlArgument { } argument
                && argument.Expr is SqlLiteralExpr { } literal
                && literal.Literal is SqlNlString { } str)
            {
                AddPath(str.Text);
            }
        }

        /// <summary>
        /// Keeps the last path segment: "/root/items/item" gives "item", a name without slashes is
        /// used whole, and a trailing slash such as "root/" gives an empty name.
        /// </summary>
        private void AddPath(string path)
        {
            if (!path.Contains("/") && !string.IsNullOrEmpty(path))
            {
                CollectionName = path;
                return;
            }

            CollectionName = path.Split("/").Last();
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class TSqlOpenXmlProviderSerializer : SerializerDelegate<TSqlOpenXmlProvider>
        {
            public override long Key
            {
                get { return 638035508106782823L; }
            }

            protected override TSqlOpenXmlProvider CreateObject(SerializerContext ctx)
            {
                return new TSqlOpenXmlProvider();
            }

            protected override void Deserialize(TSqlOpenXmlProvider node, SerializerContext ctx)
            {
                // Reads must follow the write order in Serialize: the dictionary, then the flag,
                // then the name.
                node.ColumnDefinitions = (Dictionary<string, string>)ctx.Read();
                node.InvalidParameters = (bool)ctx.Read();
                node.CollectionName = (string)ctx.Read();
            }

            protected override void Serialize(TSqlOpenXmlProvider node, SerializerContext ctx)
            {
                ctx.Write<Dictionary<string, string>>(node.ColumnDefinitions);
                ctx.Write<bool>(node.InvalidParameters);
                ctx.Write<string>(node.CollectionName);
            }
        }
    }
}

/*
 * Symbol for a table-valued function built from a single statement. It holds the same data as the
 * multi-statement version: a SignatureSymbol plus language, parameters and result type. It acts as
 * its own table reference and reports itself as a FUNCTION. CreateClone and the nested serializer
 * handle key, object name, schema name, type, parameters, language and quote character. Only the
 * class and the serializer key differ, which lets the two kinds of function be told apart after
 * reading back.
 */
using System;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable.Interfaces;

namespace Miberia.Pg.SymbolTable
{
    public class PgSingleStatTableValuedFunctionSymbol : SignatureSymbol, IPgSingleStatementTableValuedFunction
    {
        /// <summary>
        /// Internal constructor. The key, name, schema and built-in flag go to SignatureSymbol, and
        /// the remaining arguments are kept on this type.
        /// </summary>
        internal PgSingleStatTableValuedFunctionSymbol(ISymbolKey key, string functionName, string schemaCustomName, SqlLanguageName language, SqlParameterList parameters, SqlSymbolType type, bool isBuiltInElement = false)
             : base(key, functionName, schemaCustomName, isBuiltInElement)
        {
            this.Language = language;
            this.Parameters = parameters;
            this.Type = type;
        }
        private PgSingleStatTableValuedFunctionSymbol()
        {
        }

        public SqlParameterList Parameters { get; set; }

        public SqlLanguageName Language { get; set; }

        public SqlSymbolType Type { get; set; }

        /// <summary>
        /// Reports the create-function element kind, as the multi-statement symbol does.
        /// </summary>
        public override Miberia.AnsiSql.AST.ElementKind ReferencedElementKind { get => ElementKind.CreateFunction; }

        /// <summary>
        /// The symbol is its own scope when it is used as a table source.
        /// </summary>
        public Scope TableReference => this;

        /// <summary>
        /// Kind name reported for this symbol.
        /// </summary>
        public override string SymbolTypeName => "FUNCTION";

        public bool RequireExplicitSchema { get; }

        /// <summary>
        /// The clone is given the same Type, Parameters and Language values; the built-in flag is
        /// not set on it.
        /// </summary>
        protected override Scope CreateClone()
        {
            return new PgSingleStatTableValuedFunctionSymbol 
            { 
                Key = Key,
                ObjectName = ObjectName, 
                SchemaName = SchemaName, 
                Type= Type,
                Parameters = Parameters,
                Language = Language,
                QuotedIdentifierCharacter = QuotedIdentifierCharacter
            };
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        protected class PgMultiStatementTableValuedFunctionSerializer : ScopeItemSerializer<PgSingleStatTableValuedFunctionSymbol>
        {
            /// <summary>
            /// This number, not the nested class name, ties stored data to this symbol type. It
            /// must stay distinct from the multi-statement key.
            /// </summary>
            public override long Key
            {
                get { return 638108571907982237; }
            }

            protected override PgSingleStatTableValuedFunctionSymbol CreateObject(SerializerContext ctx)
            {
                return new PgSingleStatTableValuedFunctionSymbol { };
            }


            /// <summary>
            /// The read order must match SerializeScope exactly: Key, ObjectName, SchemaName, Type,
            /// Parameters, Language, QuotedIdentifierCharacter.
            /// </summary>
            protected override void DeserializeScope(PgSingleStatTableValuedFunctionSymbol node, SerializerContext ctx)
            {
     
                node.Key = (ISymbolKey)ctx.Read();
                node.ObjectName = (string)ctx.Read();
                node.SchemaName = (string)ctx.Read();
                node.Type = (SqlSymbolType)ctx.Read();

                node.Parameters = (SqlParameterList)ctx.Read();
                node.Language = (SqlLanguageName)ctx.Read();
                // Nullable quote character, read back as char?.
                node.QuotedIdentifierCharacter = (char?)ctx.Read();
            }

            protected override void SerializeScope(PgSingleStatTableValuedFunctionSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.ObjectName);
                ctx.Write(node.SchemaName);
                ctx.Write(node.Type);

                ctx.Write(node.Parameters);
                ctx.Write(node.Language);
                ctx.Write(node.QuotedIdentifierCharacter);
            }
        }
    }
}

/*
 * Symbol for a function that returns a table. On top of the signature data held by
 * SignatureSymbol, it keeps the language, the parameter list and the result type. It acts as its
 * own table reference, reports itself as a FUNCTION of the create-function element kind, and can
 * be cloned or serialized. The nested serializer and CreateClone handle the same field set: key,
 * object name, schema name, type, parameters, language and quote character.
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
    public class PgMultiStatTableValuedFunctionSymbol : SignatureSymbol, IPgMultiStatementTableValuedFunction
    {
        /// <summary>
        /// Internal, so symbols are built only inside this assembly. The key, name, schema and
        /// built-in flag go to SignatureSymbol; the other values are kept here.
        /// </summary>
        internal PgMultiStatTableValuedFunctionSymbol(ISymbolKey key, string functionName, string schemaCustomName, SqlLanguageName language, SqlParameterList parameters, SqlSymbolType type, bool isBuiltInElement = false)
             : base(key, functionName, schemaCustomName, isBuiltInElement)
        {
            this.Language = language;
            this.Parameters = parameters;
            this.Type = type;
        }
        private PgMultiStatTableValuedFunctionSymbol()
        {
        }

        public SqlParameterList Parameters { get; set; }

        public SqlLanguageName Language { get; set; }

        public SqlSymbolType Type { get; set; }

        /// <summary>
        /// Marks the symbol as referring to a create-function element.
        /// </summary>
        public override Miberia.AnsiSql.AST.ElementKind ReferencedElementKind { get => ElementKind.CreateFunction; }

        /// <summary>
        /// Returns the symbol itself, so anything that reads the table reference reads this
        /// function's own scope.
        /// </summary>
        public Scope TableReference => this;

        /// <summary>
        /// Kind name reported for this symbol.
        /// </summary>
        public override string SymbolTypeName => "FUNCTION";

        public bool RequireExplicitSchema { get; }

        /// <summary>
        /// The clone gets the same values assigned by reference for Type, Parameters and Language;
        /// the built-in flag passed to the constructor is not set on the clone.
        /// </summary>
        protected override Scope CreateClone()
        {
            return new PgMultiStatTableValuedFunctionSymbol 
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
        protected class PgMultiStatementTableValuedFunctionSerializer : ScopeItemSerializer<PgMultiStatTableValuedFunctionSymbol>
        {
            /// <summary>
            /// Fixed number that identifies this serializer. It differs from the scalar and
            /// single-statement serializers, and it must not change once data has been written.
            /// </summary>
            public override long Key
            {
                get { return 638107853242966627; }
            }

            protected override PgMultiStatTableValuedFunctionSymbol CreateObject(SerializerContext ctx)
            {
                return new PgMultiStatTableValuedFunctionSymbol{ };
            }


            /// <summary>
            /// The read order must match SerializeScope exactly: Key, ObjectName, SchemaName, Type,
            /// Parameters, Language, QuotedIdentifierCharacter.
            /// </summary>
            protected override void DeserializeScope(PgMultiStatTableValuedFunctionSymbol node, SerializerContext ctx)
            {
     
                node.Key = (ISymbolKey)ctx.Read();
                node.ObjectName = (string)ctx.Read();
                node.SchemaName = (string)ctx.Read();
                node.Type = (SqlSymbolType)ctx.Read();

                node.Parameters = (SqlParameterList)ctx.Read();
                node.Language = (SqlLanguageName)ctx.Read();
                // The quote character is nullable, so it is read back as char?.
                node.QuotedIdentifierCharacter = (char?)ctx.Read();
            }

            protected override void SerializeScope(PgMultiStatTableValuedFunctionSymbol node, SerializerContext ctx)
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

/*
 * Symbol for a scalar function that keeps its language, parameter list and multi-statement flag.
 * Symbol lookup inside the function first rewrites a positional key such as "$2" to the key of the
 * matching declared parameter, then defers to ScalarFunction's resolution. Cloning and the nested
 * serializer carry the key, object name, schema name, type, parameters, language and quote
 * character.
 */
using System;
using Miberia.Common.SymbolTable;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.Threading;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable.Interfaces;

namespace Miberia.Pg.SymbolTable
{
    public class PgScalarFunctionSymbol : ScalarFunction, IPgCustomFunctionField
    {
        /// <summary>
        /// The type is passed to ScalarFunction and then assigned to base.Type again, so the base
        /// property holds this value after construction.
        /// </summary>
        internal PgScalarFunctionSymbol(ISymbolKey key, string functionName, string schemaCustomName, SqlLanguageName language, SqlParameterList parameters, SqlSymbolType type, bool isBuiltInElement = false, bool isMultistatement = false)
             : base(key, functionName, schemaCustomName, type, isBuiltInElement)
        {
            this.Language = language;
            this.Parameters = parameters;
            base.Type = type;
            this.IsMultiStatement = isMultistatement;
        }

        public PgScalarFunctionSymbol() : base()
        {

        }

        public SqlParameterList Parameters { get; set; }

        public SqlLanguageName Language { get; set; }

        /// <summary>
        /// Set only through the constructor; CreateClone and the serializer do not carry it.
        /// </summary>
        public virtual bool IsMultiStatement { get; set; }

        /// <summary>
        /// When the key names a parameter by position, the rewritten key is used; otherwise the
        /// original key goes to the base lookup unchanged.
        /// </summary>
        protected override ISymbol ResolveSymbol(ISymbolKey symbolKey, SymbolResolutionContext context, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            var fixedCustKey = PositionalParameterKey(symbolKey);
            var key = fixedCustKey ?? symbolKey;
            var resolvedSymbol = base.ResolveSymbol(key, context, exceptionHandler, cancellationToken);
            return resolvedSymbol;
        }

        /// <summary>
        /// Returns null when there are no parameters, the key is not positional, or the position is
        /// past the end of the list. Every null leads the caller back to the original key.
        /// </summary>
        private ISymbolKey PositionalParameterKey(ISymbolKey symbolKey)
        {
            if (Parameters == null || !TryGetPosition(symbolKey, out int position))
            {
                return null;
            }
            SqlParameterDeclaration declaration = null;
            // Positions count from 1, matching $1 as the first parameter. With parameters (a, b),
            // "$2" stops at b and returns the key "b".
            var index = 1;
            foreach (var parameter in Parameters.ParametersDeclarionList)
            {
                if (index == position)
                {
                    declaration = parameter;
                    break;
                }
                index++;
            }
            if (declaration == null)
            {
                return null;
            }
            var parameterName = declaration.GetParameterName();
            if (string.IsNullOrEmpty(parameterName))
            {
                // An unnamed parameter keeps the positional form, so "$2" maps to a key built from
                // "$2".
                parameterName = $"${position}";
            }
            return SqlSymbolKeyFactory.Instance.CreateKey(parameterName);
        }

        private static bool TryGetPosition(ISymbolKey symbolKey, out int position)
        {
            position = 0;
            var key = symbolKey.Key;
            // A bare "$" or any key that does not start with "$" is not positional.
            if (key.Length < 2 || key[0] != '$')
            {
                return false;
            }
            // Zero and negative numbers are rejected: "$0" fails, and "$x" fails the parse.
            // int.TryParse also accepts a leading sign, so "$+3" gives 3.
            return int.TryParse(key.Substring(1), out position) && position > 0;
        }

        /// <summary>
        /// The clone gets the same Type, Parameters and Language; IsMultiStatement keeps its
        /// default value.
        /// </summary>
        protected override Scope CreateClone()
        {
            return new PgScalarFunctionSymbol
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

        [Export(typeof(ISerializerDelegate))]
        protected class PgScalarFunctionSerializer : ScopeItemSerializer<PgScalarFunctionSymbol>
        {
            public override long Key
            {
                // Fixed number that identifies this serializer. It must not change once data has
                // been written.
                get { return 638108824466025638; }
            }

            protected override PgScalarFunctionSymbol CreateObject(SerializerContext ctx)
            {
                return new PgScalarFunctionSymbol{ };
            }


            /// <summary>
            /// The read order must match SerializeScope exactly: Key, ObjectName, SchemaName, Type,
            /// Parameters, Language, QuotedIdentifierCharacter.
            /// </summary>
            protected override void DeserializeScope(PgScalarFunctionSymbol node, SerializerContext ctx)
            {
                node.Key = (ISymbolKey)ctx.Read();
                node.ObjectName = (string)ctx.Read();
                node.SchemaName = (string)ctx.Read();
                node.Type = (SqlSymbolType)ctx.Read();

                node.Parameters = (SqlParameterList)ctx.Read();
                node.Language = (SqlLanguageName)ctx.Read();
                node.QuotedIdentifierCharacter = (char?)ctx.Read();
            }

            protected override void SerializeScope(PgScalarFunctionSymbol node, SerializerContext ctx)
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

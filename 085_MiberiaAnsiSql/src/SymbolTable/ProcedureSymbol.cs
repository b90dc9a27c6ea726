/*
 * Represents a stored procedure in the SQL symbol table, adding the ordered parameter names and
 * two flags (whether a commit is contained and whether a result set is produced) to the signature
 * data inherited from SignatureSymbol. A nested serializer writes and reads these fields in one
 * fixed sequence so that an instance can be rebuilt from a stream. Parameter lookups go through
 * the procedure's own child symbols. ResolveSymbol translates positional keys such as "$2" into
 * the matching parameter name before the base resolution runs.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Miberia.AnsiSql.SymbolTable
{
    public class ProcedureSymbol : SignatureSymbol, IProcedureSymbol
    {

        #region serialization

        /// <summary>
        /// The MEF Export attribute publishes this class under ISerializerDelegate so that a
        /// composition container can discover it. The Key constant differs from those of the other
        /// serializers in these files.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class ProcedureSymbolSerializer : ScopeItemSerializer<ProcedureSymbol>
        {

            #region Properties

            public override long Key
            {
                get
                {
                    return 538969881741276550L;
                }
            }

            #endregion

            #region Methods

            protected override ProcedureSymbol CreateObject(SerializerContext ctx)
            {
                return new ProcedureSymbol();
            }

            /// <summary>
            /// Each Read must come in exactly the same position as its Write in SerializeScope.
            /// Adding, removing or reordering a field on one side only would shift every later
            /// value and break the casts.
            /// </summary>
            protected override void DeserializeScope(ProcedureSymbol node, SerializerContext ctx)
            {
                node.Key = (ISymbolKey)ctx.Read();
                node.ObjectName = (string)ctx.Read();
                node.SchemaName = (string)ctx.Read();
                node.IsBuiltInElement = (bool)ctx.Read();

                // The names are read into a mutable list and then frozen. If ReadCollection yields
                // null, the null-conditional leaves ParametersNameList null.
                node.ParametersNameList = ctx.ReadCollection(
                    n => new List<string>(),
                    (i, set, ctx2) =>
                    {
                        set.Add(ctx2.Reader.ReadString());
                    })?.ToImmutableList();

                node.DatabaseName = (string)ctx.Read();

                node.ContainsCommit = (bool)ctx.Read();
                node.ProducesResultSet = (bool)ctx.Read();
            }

            protected override void SerializeScope(ProcedureSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.ObjectName);
                ctx.Write(node.SchemaName);
                ctx.Write(node.IsBuiltInElement);

                ctx.Write(node.ParametersNameList, (item, ctx2) =>
                {
                    ctx2.Writer.Write(item);

                });

                ctx.Write(node.DatabaseName);

                ctx.Write(node.ContainsCommit);
                ctx.Write(node.ProducesResultSet);
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Holds the parameter names in declaration order. Both positional resolution and
        /// GetParameters index into it, so its order defines what "$1", "$2" and so on refer to.
        /// </summary>
        public ImmutableList<string> ParametersNameList { get; protected set; }
        public bool ContainsCommit { get; protected set; }
        public bool ProducesResultSet { get; protected set; }

        public override ElementKind ReferencedElementKind => ElementKind.CreateProcedure;

        /// <summary>
        /// Only the name list is stored here; the parameter symbols themselves must exist as child
        /// symbols for GetParameters to find them.
        /// </summary>
        public ProcedureSymbol(ISymbolKey key, string procedureName, string schemaName, ImmutableList<string> parametersNameList, bool isBuiltInElement = false, string databaseName = null, bool containsCommit = false, bool producesResultSet = false) :
            base(key, procedureName, schemaName, isBuiltInElement, databaseName)
        {
            ParametersNameList = parametersNameList;
            ContainsCommit = containsCommit;
            ProducesResultSet = producesResultSet;
        }

        protected ProcedureSymbol() { }

        public override string SymbolTypeName => "PROCEDURE";

        /// <summary>
        /// Builds one key per stored name and looks it up among this scope's symbols, so the result
        /// always has as many entries as ParametersNameList, in the same order. A name whose symbol
        /// is missing or is not an IParameterSymbol yields a null entry because of the "as" cast.
        /// ParametersNameList must not be null, or the foreach throws.
        /// </summary>
        public List<IParameterSymbol> GetParameters(SqlSymbolKeyFactory keyFactory)
        {
            List<IParameterSymbol> parameters = new List<IParameterSymbol>();
            foreach (var parameter in this.ParametersNameList)
            {
                var parameterKey = keyFactory.CreateKey(parameter);
                var symbol = this.GetSymbol(parameterKey);
                parameters.Add(symbol as IParameterSymbol);
            }

            return parameters;
        }

        protected override ISymbol ResolveSymbol(
            ISymbolKey symbolKey,
            SymbolResolutionContext context,
            Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null,
            CancellationToken cancellationToken = default)
        {
            // A key such as "$2" parses to position 2, giving index 1. Null keys, keys without "$"
            // and keys like "$x" that fail to parse all fall back to Count, so they stay
            // unchanged. Example: with names ["@a","@b","@c"], "$2" becomes the key for "@b".
            var paramNumber = symbolKey is not null && symbolKey.Key.StartsWith("$") && int.TryParse(symbolKey.Key.Substring(1), out int parameterPosition)
                ? parameterPosition - 1
                : ParametersNameList.Count;
            // Out-of-range positions such as "$0" (index -1) or "$9" on a
            // three-parameter procedure are handled by this comparison; only indexes from zero up to below Count
            // are translated to a named key.
            var parameterKey = paramNumber >= 0 && paramNumber < ParametersNameList.Count
                ? SqlSymbolKeyFactory.Instance.CreateKey(ParametersNameList[paramNumber])
                : symbolKey;

            return base.ResolveSymbol(parameterKey, context, exceptionHandler, cancellationToken);
        }

        /// <summary>
        /// The parameter name list is shared rather than copied, which is harmless because
        /// ImmutableList cannot be modified.
        /// </summary>
        protected override Scope CreateClone() =>
            new ProcedureSymbol()
            {
                Key = this.Key,
                ObjectName = this.ObjectName,
                SchemaName = this.SchemaName,
                IsBuiltInElement = this.IsBuiltInElement,
                ParametersNameList = this.ParametersNameList,
                DatabaseName = this.DatabaseName,
                ContainsCommit = this.ContainsCommit,
                ProducesResultSet = this.ProducesResultSet,
            };
    }
}

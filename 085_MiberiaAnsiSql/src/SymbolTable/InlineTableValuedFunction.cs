/*
 * Builds the symbol-table entry for a table-valued function whose body is a single query. Its
 * columns, its table reference and its fallback symbol lookup all come from one query scope. That
 * scope is found through the first entry in Scopes. Parameter names are stored as an ordered list
 * and turned into parameter symbols on request through a key factory. A nested serializer writes
 * and reads the key, three names and the parameter list, always in the same order.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

#nullable enable
namespace Miberia.AnsiSql.SymbolTable;

public class InlineTableValuedFunction : SignatureSymbol, IInlineTableValuedFunction
{
    internal InlineTableValuedFunction(
        ISymbolKey key,
        string functionName,
        string schemaName,
        System.Collections.Immutable.ImmutableList<string> parameterNamesList,
        bool isBuiltInElement = false,
        string? databaseName = null)
        : base(key, functionName, schemaName, isBuiltInElement, databaseName)
    {
        // The list order is the order that GetParameters returns parameters in.
        ParametersNameList = parameterNamesList;
        RequireExplicitSchema = false;
    }

    // Parameterless constructor - required for serialization
    private InlineTableValuedFunction()
    {
    }

    public bool RequireExplicitSchema { get; protected set; }

    /// <summary>
    /// Filters lazily, so each enumeration reads Query.Symbols again and sees symbols added since
    /// the last pass.
    /// </summary>
    public IEnumerable<IColumnSymbol> Columns
    {
        get
        {
            foreach (var symbol in Query.Symbols)
            {
                if (symbol is IColumnSymbol columnSymbol)
                {
                    yield return columnSymbol;
                }
            }
        }
    }

    /// <summary>
    /// This cast throws when Query returns an IScope that is not a Scope.
    /// </summary>
    public Scope TableReference
        => (Scope)Query;

    public override string SymbolTypeName
        => "FUNCTION";

    public IScope Query
    {
        get
        {
            // Only the first scope is used. When it is a data-origin object, its Query is returned
            // in place of the object itself, so callers reach the inner query scope.
            var scope = GetScopeFromReference(Scopes.FirstOrDefault());
            return scope is IDataOriginObject dataOriginObject ? dataOriginObject.Query : scope;
        }
    }

    public System.Collections.Immutable.ImmutableList<string> ParametersNameList { get; private set; }

    public override ElementKind ReferencedElementKind => ElementKind.CreateFunction;

    /// <summary>
    /// Symbols this function defines itself take precedence. Only when the base lookup returns null
    /// is the key looked up locally in the query scope. When the query is not an ISqlScope, the
    /// result is null.
    /// </summary>
    protected override ISymbol? ResolveSymbol(ISymbolKey symbolKey, SymbolResolutionContext? context, ExceptionHandler? exceptionHandler, CancellationToken cancellationToken)
    {
        if (base.ResolveSymbol(symbolKey, context, exceptionHandler, cancellationToken) is { } symbol)
        {
            return symbol;
        }
        return Query is ISqlScope sqlscope ? sqlscope.GetLocalSymbol(symbolKey, context, exceptionHandler, cancellationToken) : null;
    }

    /// <summary>
    /// Each name goes through keyFactory and GetSymbol. When a symbol is not an IParameterSymbol,
    /// null is added in its slot, so the result always has one entry per stored name and keeps
    /// their order.
    /// </summary>
    public List<IParameterSymbol> GetParameters(SqlSymbolKeyFactory keyFactory)
    {
        List<IParameterSymbol> parameterSymbols = new List<IParameterSymbol>();
        foreach (string parameterName in ParametersNameList)
        {
            var key = keyFactory.CreateKey(parameterName);
            ISymbol symbol = GetSymbol(key);
            parameterSymbols.Add(symbol as IParameterSymbol);
        }
        return parameterSymbols;
    }

    protected override Scope CreateClone()
    {
        // The clone copies only the key, the names and the parameter names; scopes and
        // RequireExplicitSchema keep their defaults.
        return new InlineTableValuedFunction
        {
            ParametersNameList = ParametersNameList,
            Key = Key,
            ObjectName = ObjectName,
            SchemaName = SchemaName,
            DatabaseName = DatabaseName,
        };
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class InlineTableValuedFunctionSerializer
        : ScopeItemSerializer<InlineTableValuedFunction>
    {
        public override long Key => 637759292805049310;

        protected override InlineTableValuedFunction CreateObject(SerializerContext ctx)
        {
            return new InlineTableValuedFunction();
        }

        /// <summary>
        /// Fields are read in exactly the order SerializeScope writes them. Reordering either side
        /// alone misaligns every later field.
        /// </summary>
        protected override void DeserializeScope(InlineTableValuedFunction node, SerializerContext ctx)
        {
            node.Key = ctx.Read<ISymbolKey>();
            node.ObjectName = ctx.Read<string>();
            node.SchemaName = ctx.Read<string>();
            node.DatabaseName = ctx.Read<string>();
            // When the stored collection comes back null, the ?. leaves ParametersNameList null
            // instead of empty.
            node.ParametersNameList = ctx.ReadCollection(
                n => new List<string>(),
                (i, list, ctx2) => list.Add(ctx2.Reader.ReadString()))?.ToImmutableList();
        }

        protected override void SerializeScope(InlineTableValuedFunction node, SerializerContext ctx)
        {
            ctx.Write<ISymbolKey>(node.Key);
            ctx.Write<string>(node.ObjectName);
            ctx.Write<string>(node.SchemaName);
            ctx.Write<string>(node.DatabaseName);
            // Each parameter name is written raw with Writer.Write, matching the Reader.ReadString
            // used when reading it back.
            ctx.Write(node.ParametersNameList, (item, ctx2) => ctx2.Writer.Write(item));
        }
    }
}

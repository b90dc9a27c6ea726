/*
 * Traces a value expression back to the physical table column it copies, returning that column's
 * origin or null. CopiedName strips wrappers and copy-preserving calls through the CopyShape
 * visitor until a bare name remains. Trace then resolves that name and follows projected aliases
 * and lazy name references until it reaches a concrete table column. The injected origin resolver
 * supplies the final identity.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>The copied-column trace over both shared expression AST shapes.</summary>
[Export(typeof(ICopiedColumnTracer))]
public sealed class CopiedColumnTracer : ICopiedColumnTracer
{
    /// <summary>
    /// With exactly one argument these keep the copied value, so TRIM(code) traces through to code;
    /// any other argument count ends the trace.
    /// </summary>
    private static readonly HashSet<string> WidthPreservingFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "TRIM", "LTRIM", "RTRIM", "UPPER", "LOWER", "UCASE", "LCASE"
    };
    /// <summary>
    /// These count as a copy only when every argument after the first is a literal: COALESCE(code,
    /// '') traces to code, COALESCE(code, other) does not.
    /// </summary>
    private static readonly HashSet<string> NullFallbackFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "ISNULL", "COALESCE", "NVL", "IFNULL"
    };

    private readonly IColumnOriginResolver originResolver;

    [ImportingConstructor]
    public CopiedColumnTracer(IColumnOriginResolver originResolver)
    {
        this.originResolver = originResolver;
    }

    public ColumnOrigin? Trace(SqlExpr value, IAnsiSymbolResolver resolver)
    {
        if (CopiedName(value) is not { } copiedName)
        {
            return null;
        }

        var column = Resolve(copiedName, resolver, null);
        // Compared by reference, so an alias chain that leads back to a visited column stops the
        // loop and yields null.
        var seen = new HashSet<IColumnSymbol>(ReferenceEqualityComparer.Instance);
        while (column is not null && seen.Add(column))
        {
            // A column defined by an expression, such as a derived projection, is followed only if
            // that expression is itself a copy: UPPER(x) continues with x, x + 1 returns null.
            if (column is ILazyColumnExpressionSymbol { NodeReference: SqlExpr expression })
            {
                if (CopiedName(expression) is not { } innerName)
                {
                    return null;
                }
                // A projected alias's qualifier names the relation it renames, which lazy resolution
                // cannot resolve; only a headless alias reference reads as a structural column.
                column = Resolve(innerName, resolver, column);
                continue;
            }
            // A lazy name reference reads as the column it references.
            if (column is ILazyColumnNameSymbol nameSymbol && nameSymbol.GetReferencedColumn() is { } referencedColumn)
            {
                column = referencedColumn;
                continue;
            }
            if (column is ILazyColumn ||
                column.Parent is not ITableSymbol table ||
                ((ISqlSymbol)table).Name is { } owner && resolver.IsTemporaryTable(owner))
            {
                // Only a resolved column of a table other than an in-testbed temporary table, which never
                // exists in the production catalog, has a physical origin.
                return null;
            }
            var origin = originResolver.ResolveBaseColumnIdentity(column);
            // An identity missing either its table or its column part counts as no origin.
            return string.IsNullOrEmpty(origin.Table) || string.IsNullOrEmpty(origin.Column) ? null : origin;
        }
        return null;
    }

    /// <summary>
    /// Qualified names, or a lookup with no projecting column, use general resolution; an
    /// unqualified name inside a projection is read only from the relations of that projection's
    /// scope.
    /// </summary>
    private static IColumnSymbol Resolve(ISqlName name, IAnsiSymbolResolver resolver, IColumnSymbol projecting)
    {
        // A headless reference reads an enclosing scope the binder could not link, so it may only
        // name a projecting alias; the general search would adopt an unrelated column.
        return projecting is null || name is SqlQualifiedNameExprBase
            ? MiningResolution.ResolveColumn(name, resolver)
            : ReadColumn(projecting, name, resolver);
    }

    private static IColumnSymbol ReadColumn(IColumnSymbol projecting, ISqlName name, IAnsiSymbolResolver resolver)
    {
        if (projecting?.Parent is not { } enclosing)
        {
            return null;
        }
        // The reference and each candidate both go through the resolver's key factory and are then
        // compared ordinally on those keys.
        var columnName = resolver.KeyFactory.CreateKey(name.GetName(NameFormat.SimpleQualified))?.Key;
        if (string.IsNullOrEmpty(columnName))
        {
            return null;
        }
        // One underlying relation of the enclosing scope holding this exact name is the referenced
        // column; ambiguity or no match declines.
        var matches = enclosing.NamedSymbols().OfType<Miberia.Common.SymbolTable.Interfaces.IScope>()
            .SelectMany(relation => relation.NamedSymbols().OfType<IColumnSymbol>())
            .Where(candidate => string.Equals(resolver.KeyFactory.CreateKey(candidate.Name)?.Key, columnName,
                StringComparison.Ordinal))
            .Take(2)
            .ToList();
        // Taking two matches is enough to tell a unique match from an ambiguous one.
        return matches.Count == 1 ? matches[0] : null;
    }

    /// <summary>
    /// Each pass unwraps an argument or alias directly, or lets the visitor report a copied name or
    /// the next inner shape; a shape yielding neither, or a revisited shape, ends with null.
    /// </summary>
    private static ISqlName CopiedName(SqlExpr value)
    {
        IValueExpressionShape shape = value;
        var seen = new HashSet<IValueExpressionShape>(ReferenceEqualityComparer.Instance);
        var visitor = new CopyShape();
        while (shape is not null && seen.Add(shape))
        {
            switch (shape)
            {
                case SqlArgument argument:
                    shape = argument.Expr;
                    continue;
                case ISqlColumnAlias { } alias:
                    shape = alias.GetExpression();
                    continue;
            }
            // The single visitor is reused across passes, so both outputs are cleared; otherwise a
            // shape that sets neither would carry over the previous Next.
            visitor.Reset();
            shape.Accept(visitor);
            if (visitor.Copied is not null)
            {
                return visitor.Copied;
            }
            shape = visitor.Next;
        }
        return null;
    }

    /// <summary>Classifies the copy shapes the column query accepts without re-deriving the expression grammar.</summary>
    private sealed class CopyShape : IValueExpressionVisitor
    {
        /// <summary>
        /// Visitor return values are never used here; only Copied and Next carry results.
        /// </summary>
        private static readonly ValueNode Placeholder = ValueNode.Opaque(string.Empty);

        public ISqlName Copied { get; private set; }

        public IValueExpressionShape Next { get; private set; }

        public void Reset()
        {
            Copied = null;
            Next = null;
        }

        /// <summary>
        /// When the call qualifies, Next becomes its first argument; otherwise Next stays null and
        /// the trace ends.
        /// </summary>
        public ValueNode Call(string name, IEnumerable<IValueExpressionShape> arguments)
        {
            var args = arguments?.ToList() ?? [];
            if ((WidthPreservingFunctions.Contains(name) && args.Count == 1) ||
                (NullFallbackFunctions.Contains(name) && args.Count >= 2 && args.Skip(1).All(IsLiteral)))
            {
                Next = args[0];
            }
            return Placeholder;
        }

        public ValueNode Grouping(IValueExpressionShape inner)
        {
            Next = inner;
            return Placeholder;
        }

        /// <summary>
        /// A node that is not an ISqlName leaves Copied null, and with Next also null the walk
        /// stops.
        /// </summary>
        public ValueNode Name(IValueExpressionShape node)
        {
            Copied = node as ISqlName;
            return Placeholder;
        }

        /// <summary>
        /// Operators, casts, conditionals, literals and the remaining shapes set neither property,
        /// so such expressions are not copies.
        /// </summary>
        public ValueNode Binary(string token, IValueExpressionShape left, IValueExpressionShape right) => Placeholder;

        public ValueNode Unary(string token, IValueExpressionShape operand) => Placeholder;

        public ValueNode Cast(IValueExpressionShape value, string typeName) => Placeholder;

        public ValueNode Conditional(IValueExpressionShape condition, IValueExpressionShape whenTrue,
            IValueExpressionShape whenFalse) => Placeholder;

        public ValueNode Literal(string token, bool isStringLiteral) => Placeholder;

        public ValueNode Column(string name, string text) => Placeholder;

        public ValueNode Parameter(string name) => Placeholder;

        public ValueNode Opaque(IValueExpressionShape node) => Placeholder;

        /// <summary>
        /// Unwraps argument wrappers and single-element parentheses before testing, so ('x') counts
        /// as a literal; the reference set ends the loop if unwrapping revisits a node.
        /// </summary>
        private static bool IsLiteral(IValueExpressionShape argument)
        {
            var seen = new HashSet<IValueExpressionShape>(ReferenceEqualityComparer.Instance);
            while (seen.Add(argument))
            {
                switch (argument)
                {
                    case SqlArgument { Expr: { } wrapped }:
                        argument = wrapped;
                        continue;
                    case ISqlLiteral:
                        return true;
                    case SqlParenthesizedExpr { Expr: { Count: 1 } } parenthesized:
                        argument = parenthesized.Expr.First;
                        continue;
                    default:
                        return false;
                }
            }
            return false;
        }
    }
}

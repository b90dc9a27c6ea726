/*
 * Finds an XML local declared once in a routine body as a single name initialized straight from a
 * character-typed parameter, where both names appear only in that declaration and in `.nodes()`
 * reads of the local. The first request on a body builds a `BodyIndex` of its declarations, shred
 * receivers and @-name references, and later requests on that body reuse it. The out parameter
 * receives the parameter's name only when a declaration is returned.
 */
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using static Miberia.AnsiSql.AST.NameFormat;

namespace Miberia.Snow.TSqlToSnow.XML;

/// <summary>
/// Finds an <c>XML</c> local whose only value is read from a typed character parameter.
/// </summary>
public static class TSqlXmlShredReceiverDeclarationScanner
{
    // One index per enclosing routine body, built once and reused by every request on it.
    private static readonly ConditionalWeakTable<Compound, Lazy<BodyIndex>> IndexesByBody = new();

    public static TSqlLocalVariableDeclare? FindParameterTextDeclaration(
        Compound scope,
        IEnumerable<ITypedParameter>? parameters,
        string variableName,
        out string? parameterName )
    {
        parameterName = string.Empty;
        // The table is keyed by the scope object's identity, so the index reflects the body as it
        // was at the first request. `Lazy` makes sure `Collect` runs once even if several factory
        // calls race.
        var index = IndexesByBody.GetValue( scope, static body => new Lazy<BodyIndex>( () => BodyIndex.Collect( body ) ) ).Value;
        var declarations = index.Declarations( variableName );
        // No declaration or a name declared twice (for example in two blocks) gives null, since
        // the initializer could not be tied to one declaration.
        if( declarations.Count != 1 )
        {
            return null;
        }

        var declaration = declarations[0];
        // A declaration such as `DECLARE @a XML = @p, @b INT` declares two names and is rejected,
        // as is any initializer that is not a bare @-name.
        if( declaration.VariablesNames.Names.Count != 1 || !IsXmlTyped( declaration ) ||
            !declaration.AssignExpression.HasValue ||
            declaration.AssignExpression.Value.Value is not TSqlAtNameExpr initializer )
        {
            return null;
        }

        var parameter = parameters?.FirstOrDefault( candidate => TSqlXmlModifyDeleteIdiom.IsSameVariable( candidate.GetParameterName(), initializer.Name.Text ) );
        // A null parameter list leaves `parameter` null, so this check fails and null is returned.
        if( parameter?.GetParameterType() is not SqlDataType dataType || !TSqlPlusSemantics.IsCharacterType( dataType.Value ) )
        {
            return null;
        }

        if( !OnlyShredAndInitializerReferences( index, declaration, variableName, parameter.GetParameterName() ) )
        {
            return null;
        }

        parameterName = parameter.GetParameterName();
        return declaration;
    }

    private static bool IsXmlTyped( TSqlLocalVariableDeclare declaration ) =>
        declaration.DataType.HasValue
        && declaration.DataType.Value is SqlDataTypeAttribute { DataType: { Value: SqlType.Xml } };

    private static bool OnlyShredAndInitializerReferences(
        BodyIndex index,
        TSqlLocalVariableDeclare declaration,
        string variableName,
        string parameterName )
    {
        // The declaration's own subtree is owned, so the parameter read in its initializer does
        // not count as an outside use.
        var owned = new HashSet<Compound>( declaration.DescendentCompounds( false ) ) { declaration };
        foreach (var shredReceiver in index.ShredReceivers( variableName ))
        {
            owned.Add( shredReceiver );
            owned.UnionWith( shredReceiver.DescendentCompounds( false ) );
        }

        // Any reference outside the owned nodes, such as a later `SELECT @p` or `SET @x = ...`,
        // makes this false and rejects the declaration.
        return index.References( variableName ).Concat( index.References( parameterName ) )
            .All( owned.Contains );
    }

    /// <summary>
    /// One pass over a routine body collecting the three node kinds the scan correlates: declarations, shred
    /// receivers (variables read through <c>.nodes()</c>), and name references. Keys are
    /// compared case-insensitively, without the leading <c>@</c>.
    /// </summary>
    private sealed class BodyIndex
    {
        private readonly Dictionary<string, List<TSqlLocalVariableDeclare>> declarations = new( StringComparer.OrdinalIgnoreCase );
        private readonly Dictionary<string, List<TSqlAtName>> shredReceivers = new( StringComparer.OrdinalIgnoreCase );
        private readonly Dictionary<string, List<Compound>> references = new( StringComparer.OrdinalIgnoreCase );

        public static BodyIndex Collect( Compound body )
        {
            var index = new BodyIndex();
            foreach( var node in body.DescendentCompounds( false ) )
            {
                // Each node lands in the first matching case. A variable factor not read through
                // `nodes` is matched and skipped here, so the factor itself is never counted as a
                // reference.
                switch( node )
                {
                    case TSqlLocalVariableDeclare declaration:
                        foreach( var name in declaration.VariablesNames.Names )
                        {
                            Add( index.declarations, name.GetName( Full ), declaration );
                        }

                        break;

                    case TSqlVariableFactor { Variable: TSqlAtName { RightName.HasValue: true } name }:
                        // For `FROM @doc.nodes('/r') t(c)`, the right part `nodes` matches
                        // case-insensitively and `@doc` is recorded as a shred receiver under the
                        // key `doc`.
                        if( name.RightName.Value.GetName( NameOnly ).Equals( "nodes", StringComparison.OrdinalIgnoreCase ) )
                        {
                            Add( index.shredReceivers, name.Name.Text, name );
                        }

                        break;

                    case TSqlVariableFactor:
                        break;

                    case TSqlAtNameExpr expr:
                        Add( index.references, expr.Name.Text, expr );
                        break;

                    case TSqlAtName name:
                        Add( index.references, name.Name.Text, name );
                        break;
                }
            }

            return index;
        }

        public IReadOnlyList<TSqlLocalVariableDeclare> Declarations( string variableName ) => Get( declarations, variableName );

        public IReadOnlyList<TSqlAtName> ShredReceivers( string variableName ) => Get( shredReceivers, variableName );

        public IReadOnlyList<Compound> References( string variableName ) => Get( references, variableName );

        private static void Add<T>( Dictionary<string, List<T>> map, string name, T node )
        {
            // Trimming the leading @ together with the case-insensitive dictionaries makes `@Doc`
            // and `doc` share one key, which is how `Get` finds them again.
            var key = name.TrimStart( '@' );
            if( !map.TryGetValue( key, out var nodes ) )
            {
                nodes = [];
                map[key] = nodes;
            }

            nodes.Add( node );
        }

        private static IReadOnlyList<T> Get<T>( Dictionary<string, List<T>> map, string name ) =>
            map.TryGetValue( name.TrimStart( '@' ), out var nodes ) ? nodes : [];
    }
}

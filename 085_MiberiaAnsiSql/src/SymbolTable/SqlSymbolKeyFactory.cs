/*
 * Turns SQL names, signature definitions and calls into symbol table keys. Text is lowercased and
 * split into name parts with a regex, and quotes come off parts that need none. Parameter types,
 * names and optional flags are wrapped around the last part as a signature key. A shared Instance,
 * its language mappings and a lazily built types comparer take part in every signature key. The
 * serializer stores nothing and hands back that shared Instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public class SqlSymbolKeyFactory
{
    public virtual AnsiTypeSolver TypeSolver { get; set; } = AnsiTypeSolver.Instance;
    public virtual SqlTypeAnalyzer TypeAnalyzer { get; set; } = new SqlTypeAnalyzer();

    private static SqlSymbolKeyFactory instance;
    private readonly ILanguageMappings mappings;
    private SqlTypesComparer typesComparer;

    protected SqlSymbolKeyFactory(ILanguageMappings mappings = null)
    {
        // When no mappings are given, AnsiMappings is used. Reserved words and the types comparer
        // both come from these mappings.
        this.mappings = mappings ?? new AnsiMappings();
    }

    /// <summary>
    /// Created on first access and shared from then on. The serializer below also returns this same
    /// object.
    /// </summary>
    public static SqlSymbolKeyFactory Instance { get => instance ??= new SqlSymbolKeyFactory(); }
    public ILanguageMappings Mappings => mappings;
    public virtual bool FoldsIdentifierCase => false;

    public SqlTypesComparer TypesComparer
    {
        // Built from the mappings on first use and reused for every signature key.
        get => typesComparer ??= new SqlTypesComparer(mappings);
    }

    /// <summary>
    /// Each match is one name part: a run of word characters, #, $, {, } or :, or one or more
    /// double-quoted segments. Dots match neither branch, so they split the parts, e.g. dbo."my
    /// table" gives dbo and "my table".
    /// </summary>
    protected virtual string ExpectedQuotedPattern => @"[\w#${}:]+|(""([^""]+)"")+";

    public ISymbolKey CreateKey(string name)
    {
        return CreateKey(name, null, null, null, false);
    }

    public ISymbolKey CreateKey(string name, List<SqlType> parameterTypes, List<string> parameterNames, List<bool> optionalValue, bool isCallKey = false)
    {
        // A null or empty name gives no key at all, unlike text with no matches, which gives an
        // empty key.
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // The whole name is lowercased before matching, so quoted parts lose their case as well.
        var keys = Regex.Matches(name.ToLower(), ExpectedQuotedPattern).Select(CreateKey).ToList();

        // Text made only of separators, e.g. "..", matches nothing and gives an empty key.
        if (keys.Count == 0)
        {
            return new SymbolKey(string.Empty);
        }

        // Only the last part carries the signature. In s.f with types [Int], f becomes a signature
        // key and s stays plain.
        if (parameterTypes != null)
        {
            var signatureSymbolKey = new SignatureSymbolKey(keys[^1], parameterTypes, parameterNames, optionalValue, isCallKey, TypesComparer);
            keys[^1] = signatureSymbolKey;
        }

        // A single-part name comes back unwrapped, so callers get a QualifiedSymbolKey only for
        // names with two or more parts.
        if (keys.Count == 1)
        {
            return keys[0];
        }

        var qualifiedKey = new QualifiedSymbolKey(keys);
        return qualifiedKey;
    }

    public ISymbolKey CreateKey(ISqlNodeWithSignatureDefinition node, string customSchema = null)
    {
        // The schema is joined with a dot, so the regex later splits it into its own part.
        var name = node.GetName()?.GetName() ?? string.Empty;
        name = string.IsNullOrEmpty(customSchema) ? name : customSchema + "." + name;

        var parameterTypes = new List<SqlType>();
        var parameterNames = new List<string>();
        var optionalValue = new List<bool>();

        // Builds three parallel lists, one entry per parameter. A type the analyzer can't resolve
        // becomes SqlType.DefaultType, so the lists keep the same length.
        foreach (var param in node.StatementParameters ?? new List<ITypedParameter>())
        {
            var symbolType = TypeAnalyzer.CreateType(param.GetParameterType());
            parameterTypes.Add(symbolType?.Value ?? SqlType.DefaultType);
            parameterNames.Add(param.GetParameterName());
            optionalValue.Add(param.IsDefaultValue());
        }

        return CreateKey(name, parameterTypes, parameterNames, optionalValue);
    }

    public ISymbolKey CreatePathKey(string path)
    {
        return new SymbolKey(path);
    }

    public ISymbolKey CreateKey(ISqlNodeWithSignatureCall node, string customSchema = null, Func<ISymbolKey, ISymbol> getSymbol = null)
    {
        var name = node.GetName()?.GetName() ?? string.Empty;
        name = string.IsNullOrEmpty(customSchema) ? name : customSchema + "." + name;
        var parameterExpressions = node.GetParameterExpressions() ?? new List<IParameterExpression>();
        var parameterNames = new List<string>();
        var parameterTypes = new List<SqlType>();

        foreach (var parameterExpression in parameterExpressions)
        {
            // Argument types are inferred from the call's expressions. getSymbol is passed on so
            // that names in those expressions can be resolved.
            var symbolType = TypeSolver.GetType(parameterExpression.GetExpr(), getSymbol: getSymbol);
            parameterTypes.Add(symbolType?.Value ?? SqlType.DefaultType);
            parameterNames.Add(parameterExpression.GetParameterName());
        }

        // Calls have no optional flags, so the list is empty and the key is marked as a call key.
        return CreateKey(name, parameterTypes, parameterNames, new List<bool>(), true);
    }

    public ISymbolKey AddCustomSchemaToSignatureSymbolKey(ISymbolKey key, string customSchema)
    {
        var schemaKey = CreateKey(customSchema);

        // The child (signature) key stays last, and the prefix is re-split on dots into plain
        // keys. Adding schema s to a.b.f(...) gives [s, a, b, f(...)].
        if (key is QualifiedSymbolKey qualifiedKey)
        {
            var targetKey = qualifiedKey.ChildKey;
            var keys = new List<ISymbolKey> { schemaKey };
            keys.AddRange(qualifiedKey.PruneChild().Key.Split('.').Select(s => new SymbolKey(s)));
            keys.Add(targetKey);

            return new QualifiedSymbolKey(keys);
        }

        // A key that is not qualified just gets the schema put in front: [schema, key].
        return new QualifiedSymbolKey(new List<ISymbolKey> { schemaKey, key });
    }

    protected virtual bool ShouldRemoveQuotes(string name)
    {
        // Quotes come off only for a non-empty name that passes ContainsOnlyAlphaNumericCharacters
        // and is not a reserved word. Otherwise the quotes stay, so the key keeps the name apart
        // from a keyword.
        return !string.IsNullOrEmpty(name) && name.ContainsOnlyAlphaNumericCharacters() && !IsReservedWord(name);
    }

    protected bool IsReservedWord(string word)
    {
        return mappings.ReservedWords.Contains(word);
    }

    protected virtual ISymbolKey CreateKey(Match match)
    {
        // The pattern has two capture groups, so Groups[^1] is the text inside the last quoted
        // segment. For an unquoted part it is empty, so the match is used as it is. For "abc" the
        // key is abc, while "my table" keeps its quotes.
        if (match.Groups.Count > 0 && ShouldRemoveQuotes(match.Groups[^1].Value))
        {
            return new SymbolKey(match.Groups[^1].Value);
        }

        return new SymbolKey(match.Value);
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class SqlSymbolKeyFactorySerializer : SerializerDelegate<SqlSymbolKeyFactory>
    {
        /// <summary>
        /// Fixed identifier for this serializer delegate.
        /// </summary>
        public override long Key => 638227611679132410L;

        protected override SqlSymbolKeyFactory CreateObject(SerializerContext ctx)
        {
            // Deserializing gives back the shared Instance instead of a new object. The empty
            // Serialize and Deserialize methods store and restore no state.
            return SqlSymbolKeyFactory.Instance;
        }

        protected override void Deserialize(SqlSymbolKeyFactory node, SerializerContext ctx)
        {
        }

        protected override void Serialize(SqlSymbolKeyFactory node, SerializerContext ctx)
        {
        }
    }
}

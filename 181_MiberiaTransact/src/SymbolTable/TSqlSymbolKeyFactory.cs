/*
 * Produces symbol keys for T-SQL names from one shared instance that folds identifier case. A
 * quoted name loses its brackets or double quotes only when the bare text passes the
 * plain-identifier checks. Double-quoted names that keep their quotes are rewritten into bracketed
 * form, so both quoting styles give one key. The nested serializer stores nothing and restores the
 * shared instance.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable.Extensions;

namespace Miberia.Transact.SymbolTable;

public class TSqlSymbolKeyFactory : SqlSymbolKeyFactory
{
    private static TSqlSymbolKeyFactory? instance;

    protected TSqlSymbolKeyFactory()
        : base(new TSqlMappings())
    {
    }

    /// <summary>
    /// Created on first use; every caller then shares this one instance.
    /// </summary>
    public static TSqlSymbolKeyFactory Instance => instance ??= new TSqlSymbolKeyFactory();

    public override AnsiTypeSolver TypeSolver { get; set; } = TSqlTypeSolver.Instance;

    public override SqlTypeAnalyzer TypeAnalyzer { get; set; } = TSqlTypeAnalyzer.Instance;

    public override bool FoldsIdentifierCase => true;

    protected override string ExpectedQuotedPattern =>
        "([a-zA-Z_@#$][\\w@#$]*)|(?:\\[((?:[^\\]]|\\]\\])*)\\]|\"((?:[^\"]|\"\")*)\")|\\{(?:[^}]|\\}\\})*\\}";

    protected override bool ShouldRemoveQuotes(string name)
    {
        return !string.IsNullOrEmpty(name)
            && TSqlSymbolTableExtensions.ContainsOnlyAlphaNumericCharactersOrIsTemporal(name)
            && !IsReservedWord(name)
            && !StartsWithNumber(name);
    }

    protected override ISymbolKey CreateKey(Match match)
    {
        // Group 3 holds double-quoted content and group 2 bracketed content. For a plain
        // identifier both fail, the empty string is never removable, and the whole match is kept.
        var unquoted = match.Groups[3].Success ? match.Groups[3].Value : match.Groups[2].Value;
        // [Orders] becomes Orders, while a reserved word or a name starting with a digit keeps its
        // original quoting.
        var name = ShouldRemoveQuotes(unquoted) ? unquoted : match.Value;
        if (!name.StartsWith("\"") || !name.EndsWith("\""))
        {
            return new SymbolKey(name);
        }

        // Only the outer pair of quotes is swapped for brackets and doubled quotes inside are left
        // as they are, so "1x" becomes [1x].
        name = name.Substring(1, name.Length - 2);
        name = "[" + name + "]";
        return new SymbolKey(name);
    }

    private bool StartsWithNumber(string name)
    {
        return Regex.IsMatch(name, "^\\d");
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class TSqlSymbolKeyFactorySerializer : SerializerDelegate<TSqlSymbolKeyFactory>
    {
        public override long Key => 638227614149292530L;

        /// <summary>
        /// Returning the shared instance means deserialization never creates a second factory, and
        /// there is no state to read back.
        /// </summary>
        protected override TSqlSymbolKeyFactory CreateObject(SerializerContext ctx)
        {
            return TSqlSymbolKeyFactory.Instance;
        }

        protected override void Deserialize(TSqlSymbolKeyFactory node, SerializerContext ctx)
        {
        }

        protected override void Serialize(TSqlSymbolKeyFactory node, SerializerContext ctx)
        {
        }
    }
}

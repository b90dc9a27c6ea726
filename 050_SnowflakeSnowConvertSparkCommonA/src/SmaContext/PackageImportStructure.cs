/*
 * Models one import statement as an ordered list of name and alias pairs plus an optional source
 * name, where a set source name marks a selective import. Equals and GetHashCode are overridden
 * together so that two structures with the same source and the same pairs in the same order
 * compare equal and hash alike.
 */
using System.Linq;
using System.Text;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

public class PackageImportStructure
{

    public PackageImportStructure(IEnumerable<PackageImportStructureNameAlias> importNames, string? fromName = null)
    {
        ImportNames = importNames;
        FromName = fromName;
    }

    public bool IsSelectiveImport => FromName is not null;
    public IEnumerable<PackageImportStructureNameAlias> ImportNames {get;}
    public string? FromName { get; }

    /// <summary>
    /// Joins each name and alias in order, then FromName, into one string and hashes it, with null
    /// parts adding nothing. Equal structures give the same string, so this agrees with Equals.
    /// Name "ab" alone and name "a" with alias "b" hash alike, but Equals tells them apart.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCodeAggregation = new StringBuilder();

        foreach(var item in ImportNames)
        {
            hashCodeAggregation.Append(item.Name);
            hashCodeAggregation.Append(item.Alias);
        }

        hashCodeAggregation.Append(FromName);

        return hashCodeAggregation.ToString().GetHashCode();
    }

    public override bool Equals(object? obj)
    {
        // Equality compares FromName and each name and alias in turn. Order of ImportNames matters.
        return obj is PackageImportStructure object2
            && string.Equals(FromName, object2.FromName)
            && ImportNames.Select(n => (n.Name, n.Alias)).SequenceEqual(object2.ImportNames.Select(n => (n.Name, n.Alias)));
    }
}

public class PackageImportStructureNameAlias
{
    public PackageImportStructureNameAlias(string name, string? alias = null)
    {
        Name = name;
        Alias = alias;
    }

    public string Name {get; set;}
    public string? Alias {get; set;}
}

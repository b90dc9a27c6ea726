// Written for this build: IPackageForAllCollectionReferences declares IsCollection(string) and
// OraToSSPackageCollectionNameReplacer calls it; the first commit holds no body for it.
namespace Miberia.Snow.OraToSnow
{
    public partial class PackageForAllCollectionReferences
    {
        /// <summary>
        /// True when the name, optionally qualified as <c>PACKAGE.COLLECTION</c>, is a registered package collection.
        /// </summary>
        public bool IsCollection(string collectionName) => GetCollection(collectionName) is not null;
    }
}

/*
 * Plain data holders for a package body being split: the package body and each of its items, with
 * their source and converted text. All strings start empty instead of null.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Ora.Script.Ast;
using Miberia.Snow.Common;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow
{
    public class PackageBodyInformation
    {
        public string PackageName { get; set; } = string.Empty;
        public string SourceName { get; set; } = string.Empty;
        /// <summary>
        /// Filled by OraPackageUnitIdentifier with the rendered source unit.
        /// </summary>
        public string SourceModifiedNode { get; set; } = string.Empty;
        /// <summary>
        /// Filled by OraTransformedUnitReplacer with the rendered converted unit.
        /// </summary>
        public string Converted { get; set; } = string.Empty;

        /// <summary>
        /// Keyed by an integer. Adding an existing key with Add throws, while the indexer
        /// overwrites.
        /// </summary>
        public Dictionary<int, PackageItemInformation> Items { get; set; } = []; 
    }

    public class PackageItemInformation
    {
        public string ItemName { get; set; } = string.Empty;
        public string ItemType { get; set; } = string.Empty;
        public string Source { get; set; } = string.Empty;
        public string Transformed { get; set; } = string.Empty;
    }
}

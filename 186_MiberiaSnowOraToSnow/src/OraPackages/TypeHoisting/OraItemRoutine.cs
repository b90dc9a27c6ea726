/*
 * Pairs a compound AST node with a package name.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

public readonly record struct OraItemRoutine(Compound Node, string PackageName);

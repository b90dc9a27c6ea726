/*
 * A disposable catalog that returns all code units; the factory opens one for a given project
 * root.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testing.Coverage.Abstractions;

internal interface ICodeUnitCatalog : System.IDisposable
{
    IReadOnlyList<CodeUnit> FindAll();
}

internal interface ICodeUnitCatalogFactory
{
    ICodeUnitCatalog Open(string projectRoot);
}

/*
 * Base for placeholder symbols that carry an error message, placing each one under a package
 * prefixed with "_SpecialErrorPackage" and giving it origin Unknown.
 */
using System;
using System.Linq;
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public abstract class PySpecialErrorSymbol : PySymbol, IPySpecialErrorSymbol
{
    protected PySpecialErrorSymbol(string name, string parentFullName, string parentPackageName, string message)
        : base(
            name,
            CreateFullName(name, parentFullName),
            CreatePackageName(parentPackageName),
            Enums.Origin.Unknown
        )
    {
        this.Message = message;
    }
    
    public string Message { get; set; }

    /// <summary>
    /// Example: name "x" with parent full name "a.b" gives package "_SpecialErrorPackage.a.b" and
    /// full name "_SpecialErrorPackage.a.b.x"; when NamesHelper flags the name itself, its first
    /// dotted segment is dropped before joining.
    /// </summary>
    private static string CreateFullName(string name, string parentFullName)
    {
        var parentPackageName = CreatePackageName(parentFullName);

        //Patch to omit the _SpecialErrorPackage name if it is in the name
        if (NamesHelper.IsSpecialErrorPackage(name))
        {
            name = string.Join(".",
                name.Split('.')
                .Skip(1));
        }

        return parentPackageName + "." + name;
    }

    /// <summary>
    /// A null or empty input gives the bare "_SpecialErrorPackage"; an input that is already
    /// flagged is returned unchanged, so the prefix is not doubled.
    /// </summary>
    private static string CreatePackageName(string parentPackageName)
    {
        if (string.IsNullOrEmpty(parentPackageName))
        {
            return "_SpecialErrorPackage";
        }

        if(NamesHelper.IsSpecialErrorPackage(parentPackageName))
        {
            return parentPackageName;
        }

        return "_SpecialErrorPackage." + parentPackageName;
    }
}

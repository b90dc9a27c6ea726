using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Json.AST;

namespace Snowflake.SnowConvert.Databricks.AST;

/// <summary>
/// Base class for language expressions, statements and commands (compound syntax nodes)
/// </summary>
public abstract class DbxCompound : JsonCompound, IDbxCompound
{
    /// <inheritdoc />
    public const string NodeName = "Compound";

    #region constructors

    /// <summary>
    /// Compound constructor
    /// </summary>
    /// <param name="__filler"></param>
    [ExcludeFromCodeCoverage]
    protected DbxCompound(int __filler) : base(0)
    {
        // The filler argument only tells this overload apart; the base always receives 0.
        _ = InitToken;
    }
    /// <summary>
    /// Compound constructor
    /// </summary>
    /// <param name="locationInfo"></param>
    /// <param name="isError"></param>
    [ExcludeFromCodeCoverage]
    protected DbxCompound(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        // Every constructor reads InitToken so the language services start before any node exists.
        _ = InitToken;
    }

    /// <summary>
    /// Compound constructor
    /// </summary>
    /// <param name="text"></param>
    [ExcludeFromCodeCoverage]
    protected DbxCompound(Sequence<PlainAtom> text) : base(text)
    {
        // Error-node form that holds raw text instead of parsed children.
        _ = InitToken;
    }

    /// <summary>
    /// Compound constructor
    /// </summary>
    /// <param name="locationInfo"></param>
    [ExcludeFromCodeCoverage]
    protected DbxCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        // Always creates an error node, because true is passed as isError.
        _ = InitToken;
    }

    /// <summary>
    /// Compound constructor
    /// </summary>
    /// <param name="node"></param>
    [ExcludeFromCodeCoverage]
    protected DbxCompound(PlainAtom node) : base(node)
    {
        // Error-node form wrapping a single atom.
        _ = InitToken;
    }
    #endregion

    #region visitor_methods

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => DbxLanguageServices.Instance;

    /// <summary>
    /// Same static initialization hook used by DbxAtom.
    /// </summary>
    private static readonly Nil InitToken = DbxLanguageServices.InitToken;
    #endregion
}

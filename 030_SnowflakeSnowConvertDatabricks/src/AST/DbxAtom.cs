using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Snowflake.SnowConvert.Json.AST;

namespace Snowflake.SnowConvert.Databricks.AST;

/// <summary>
/// Base class for language tokens
/// </summary>
public abstract class DbxAtom : JsonAtom, IDbxAtom
{
    #region Constructors

    /// <summary>
    /// Atom constructor
    /// </summary>
    protected DbxAtom() : base()
    {
        // Touching the static field makes the language services initialize before any token
        // exists; discarding the value keeps the read.
        _ = InitToken;
    }

    /// <summary>
    /// Atom constructor
    /// </summary>
    /// <param name="text">Atom text</param>
    /// <param name="md">Atom EmitMetadata</param>
    protected DbxAtom(string text, ref EmitMetadata md) : base(text, ref md)
    {
        // Same initialization rule as the parameterless constructor.
        _ = InitToken;
    }

    /// <summary>
    /// Atom constructor
    /// </summary>
    /// <param name="text">Atom text</param>
    /// <param name="kind">Atom type</param>
    /// <param name="md">Atom EmitMetadata</param>
    protected DbxAtom(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md)
    {
        // The kind is stored by the base so that punctuators can keep their enum value.
        _ = InitToken;
    }

    /// <summary>
    /// Atom constructor
    /// </summary>
    /// <param name="text">Atom text</param>
    /// <param name="kind">Atom type</param>
    /// <param name="md">Atom AtomMetadata</param>
    protected DbxAtom(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md)
    {
        // Same initialization rule as the other constructors.
        _ = InitToken;
    }

    /// <summary>
    /// Atom constructor
    /// </summary>
    /// <param name="text">Atom text</param>
    /// <param name="md">Atom AtomMetadata</param>
    protected DbxAtom(string text, ref AtomMetadata md) : base(text, ref md)
    {
        // Same initialization rule as the other constructors.
        _ = InitToken;
    }

    /// <summary>
    /// A static field of this class, so it is read during type initialization and every constructor
    /// only has to reference it.
    /// </summary>
    private static readonly Nil InitToken = DbxLanguageServices.InitToken;

    #endregion
}

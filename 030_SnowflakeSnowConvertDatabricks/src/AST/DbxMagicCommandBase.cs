using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Databricks.AST;

/// <summary>
/// A magic command is a programming interface for a database, usually including 
/// sets of library commands to interact with databases, uploading or downloading 
/// files or metadata, etc.
/// </summary>
public abstract class DbxMagicCommandBase : DbxCompound
{
    /// <summary>
    /// The magic command denotation symbol
    /// </summary>

    [Compound.FirstAttribute]
    public readonly DbxPunctuator Percentage;

    /// <summary>
    /// The command identity
    /// </summary>

    [Compound.After("Percentage")]
    public readonly DbxName Name;

    /// <inheritdoc />
    public const string NodeName = "MagicCommandBase";

    #region copy_constructors

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected abstract DbxMagicCommandBase CopyMagicCommandBase(DbxName name,
        ICopyTrackerTokenSource trackerTokenSource);
    /// <summary>
    /// Create a copy of the compound
    /// </summary>
    [ExcludeFromCodeCoverage]
    public DbxMagicCommandBase Copy(DbxName name = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Dispatches to the derived type, so a copy keeps the derived members that are not passed
        // here.
        return CopyMagicCommandBase(name,
            trackerTokenSource);
    }
    #endregion

    #region constructors

    /// <summary>
    /// MagicCommandBase constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DbxMagicCommandBase(DbxPunctuator percentage, DbxName name, int __filler) : base(0)
    {
        // No null checks here; derived constructors validate when they need to.
        Percentage = percentage;
        Name = name;
    }
    #endregion

    #region layout_constructors

    /// <summary>
    /// MagicCommandBase constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DbxMagicCommandBase(ref LocationInfo locationInfo, DbxPunctuator percentage, DbxName name)
        : base(ref locationInfo, false)
    {
        // Passes false as isError, so this builds a normal node with a location.
        Percentage = percentage;
        Name = name;
    }
    #endregion
    #region error_node_constructors
    /// <summary>
    /// Error nodes leave Percentage and Name null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DbxMagicCommandBase(
        ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    { }
    #endregion

    #region error_node_literal_constructors
    /// <summary>
    /// Error token constructors with free text
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DbxMagicCommandBase(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error token constructors with free text
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DbxMagicCommandBase(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Error token constructors with free text
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DbxMagicCommandBase(PlainAtom node) : base(node)
    {
    }
    #endregion
}

/*
 * Represents a magic command node with three children in a fixed order: a percentage punctuator, a
 * name and free text. The percentage and name live in the base class, and the text lives here.
 * Internal constructors reject null members before chaining to protected constructors that only
 * assign them. Visitors reach the children through three indexed slots, and the serializer writes
 * and reads them in that same order. The nested Builder, Copy and Replace all create new nodes
 * through DbxEmit instead of changing an existing node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Databricks.AST;

/// <summary>
/// A magic command is a programming interface for a database, usually including 
/// sets of library commands to interact with databases, uploading or downloading 
/// files or metadata, etc.
/// </summary>
public class DbxMagicCommand : DbxMagicCommandBase
{
    /// <summary>
    /// Query text
    /// </summary>
    public readonly DbxText Text;

    /// <inheritdoc />
    public const string NodeName = "MagicCommand";

    /// <summary>
    /// Returned by the nested Serializer as its Key for this node type.
    /// </summary>
    private const long uniqueKey = 638309937992736120L;

    #region constructors

    /// <inheritdoc cref="DbxEmit.MagicCommand(DbxName, DbxText, Comments)"/>
    [ExcludeFromCodeCoverage]
    internal DbxMagicCommand(DbxPunctuator percentage, DbxName name, DbxText text)
        : this(MemberValidation(percentage, name, text) ? percentage : null, name, text, 0)
    { }

    /// <summary>
    /// Runs inside the constructor initializer, so the check happens before any base constructor.
    /// It either throws or returns true, so the conditional in the caller always passes percentage
    /// through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(DbxPunctuator percentage, DbxName name, DbxText text)
    {
        // Members are checked in order, and only the first null is reported: with a non-null
        // percentage, a null name and a null text, the exception names "Name".
        var nullMember =
            percentage == null
            ? "Percentage"
            : name == null
            ? "Name"
            : text == null
                ? "Text"
                : null;

        if (nullMember != null)
        {
            throw new ArgumentNullException(nullMember, "DbxMagicCommand must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Does no null checks. The trailing int only separates this signature from the validating
    /// internal constructor with the same first three parameters. The serializer builds nodes
    /// through this constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DbxMagicCommand(DbxPunctuator percentage, DbxName name, DbxText text, int __filler)
        : base(percentage, name, 0)
    {
        Text = text;
    }
    #endregion

    #region layout_constructors

    /// <inheritdoc cref="DbxEmit.MagicCommand(DbxName, DbxText, Comments)"/>
    [ExcludeFromCodeCoverage]
    internal DbxMagicCommand(DbxPunctuator percentage, DbxName name, DbxText text, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(percentage, name, text) ? percentage : null, name, text)
    { }

    /// <summary>
    /// Layout variant that keeps source location info; it assigns the members without validating
    /// them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DbxMagicCommand(ref LocationInfo locationInfo, DbxPunctuator percentage, DbxName name, DbxText text)
        : base(ref locationInfo, percentage, name)
    {
        Text = text;
    }
    #endregion

    #region error_node_constructors
    /// <summary>
    /// Error-node path: Text is left unassigned, and the base decides how percentage and name are
    /// treated.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DbxMagicCommand(
        ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    { }
    #endregion

    #region error_node_literal_constructors
    /// <summary>
    /// Error token constructors with free text
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal DbxMagicCommand(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error token constructors with free text
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal DbxMagicCommand(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Error token constructors with free text
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DbxMagicCommand(PlainAtom node) : base(node)
    {
    }
    #endregion

    #region visitor_methods

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int AstType => DbxConstants.MagicCommand;

    /// <summary>
    /// Index order 0, 1, 2 matches SlotCount and the order used by the serializer, so slot numbers
    /// line up with the serialized child order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Percentage);
            case 1: return slot.Fill(Name);
            case 2: return slot.Fill(Text);
            // Any index outside 0 to 2 throws, including negative values.
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;
    #endregion

    #region factory

    /// <summary>
    /// The factory is created on first access and cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<DbxMagicCommand, Builder> Factory => factory ?? (factory = new Factory533());
    private static Factory533 factory;

    /// <summary>
    /// Produces error nodes from either a location or raw atoms, and produces builders seeded from
    /// an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class Factory533 : Factory<DbxMagicCommand, Builder>
    {
        protected override DbxMagicCommand CreateErrorNode(ref LocationInfo location) =>
            new DbxMagicCommand(ref location);

        protected override DbxMagicCommand CreateErrorNode(Sequence<PlainAtom> text) =>
            new DbxMagicCommand(text);

        public override Builder CreateBuilder(DbxMagicCommand node) =>
            new Builder(node);
    }
    #endregion

    #region serializer

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<DbxMagicCommand>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order must match the read order in CreateObject, or children would be cast to
        /// the wrong token types.
        /// </summary>
        protected override void WriteChildren(DbxMagicCommand node, SerializerContext ctx)
        {
            ctx.Write(node.Percentage);
            ctx.Write(node.Name);
            ctx.Write(node.Text);
        }

        /// <summary>
        /// Reads the three children in write order and uses the filler constructor, so
        /// MemberValidation does not run during deserialization.
        /// </summary>
        protected override DbxMagicCommand CreateObject(SerializerContext ctx) => new DbxMagicCommand(
            (DbxPunctuator)ctx.Read(),
            (DbxName)ctx.Read(),
            (DbxText)ctx.Read(),
            0);
    }
    #endregion

    #region builder

    /// <summary>
    /// Seeds name and text from an origin node when one is given. The percentage is not held here:
    /// it is kept from the origin on copy, and left to DbxEmit otherwise.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<DbxMagicCommand>
    {
        private DbxName name;
        private DbxText text;

        public Builder(DbxMagicCommand origin = null) : base(origin)
        {
            if (origin != null)
            {
                name = origin.Name;
                text = origin.Text;
            }
        }

        public override int TypeId => DbxConstants.MagicCommand;

        public DbxName Name
        {
            get => name;
            set
            {
                // A null value is allowed only when an origin exists, because Copy treats a null
                // as "keep the origin's value".
                if (Origin == null && value == null)
                {
                    throw new ArgumentNullException(nameof(value), $"Name value can't be null.");
                }
                name = value;
                SetModified();
            }
        }

        public DbxText Text
        {
            get => text;
            set
            {
                if (Origin == null && value == null)
                {
                    throw new ArgumentNullException(nameof(value), $"Text value can't be null.");
                }
                text = value;
                SetModified();
            }
        }

        /// <summary>
        /// With an origin, unset or null members fall back to the origin's values. Without one,
        /// DbxEmit builds a new node, and a missing member surfaces as the ArgumentNullException
        /// that is translated below.
        /// </summary>
        protected override DbxMagicCommand BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(name, text, CopyTrackerToken);
            }

            try
            {
                return DbxEmit.Instance.MagicCommand(name, text, Comments);
            }
            catch (ArgumentNullException argumentNullException)
            {
                // Rewraps the null-argument failure so that it reports which builder member was
                // left unset.
                throw GetMissingMemberException(argumentNullException);
            }
        }
    }
    #endregion

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override DbxMagicCommandBase CopyMagicCommandBase(DbxName name, ICopyTrackerTokenSource trackerTokenSource)
    {
        // Passes null text, so the copy keeps this node's Text and replaces at most the name.
        return Copy(name, null, trackerTokenSource);
    }
    /// <summary>
    /// Create a copy of the compound
    /// </summary>
    [ExcludeFromCodeCoverage]
    public DbxMagicCommand Copy(DbxName name = null, DbxText text = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Null arguments fall back to the current children, and Percentage is always kept; for
        // example, Copy(text: t) keeps Name and Percentage and replaces only Text.
        var copy = DbxEmit.Instance.CreateMagicCommand(
            Percentage,
            name is null
                ? Name
                : name,
            text is null
                ? Text
                : text);
        // Records the copy against the optional tracker token source before returning it.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Applies the replacer to each child in slot order and builds a new node, leaving this one
        // unchanged.
        return DbxEmit.Instance.CreateMagicCommand(
            ctx.Apply<DbxPunctuator>(Percentage),
            ctx.Apply<DbxName>(Name),
            ctx.Apply<DbxText>(Text));
    }
}

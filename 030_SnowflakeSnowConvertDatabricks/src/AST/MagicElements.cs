/*
 * Two AST node types each wrap a magic command, one SQL and one Scala, between two punctuator
 * nodes, Quote1 and Quote2, and plug into the shared tree framework. Each node has three child
 * slots in a fixed order: Quote1, Command, Quote2. GetSlot, the serializer and Replace all walk
 * them in that order. The public constructors reject null members, while the error-node
 * constructors build nodes with no members. Nodes are not changed in place: Copy, Replace and the
 * Builder each produce a new node through DbxEmit, and callers can handle either type through
 * IDbxWithMagicCommand.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Databricks.AST;

/// <summary>
/// Element holding a SQL magic command between two quote punctuators; Quote1 and Quote2 are
/// inherited from DbxElement.
/// </summary>
public class DbxMagicSqlElement :
    DbxElement,
    IDbxWithMagicCommand
{
    /// <summary>
    /// Set only by the constructors that receive members; the error-node constructors leave it
    /// null.
    /// </summary>
    public readonly DbxMagicSqlCommand Command;
    public const string NodeName = "MagicSqlElement";
    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static MagicSqlElementFactory factory;
    /// <summary>
    /// Returned as Serializer.Key to tag stored nodes of this type; it has to stay distinct from
    /// the Scala element's key so each stored node reads back as the right type.
    /// </summary>
    private const long uniqueKey = 638309937992761310L;

    /// <summary>
    /// The explicit interface member exposes the command as the shared base type, while the public
    /// field keeps the SQL-specific type.
    /// </summary>
    DbxMagicCommandBase IDbxWithMagicCommand.Command => Command;

    /// <summary>
    /// MemberValidation runs inside the constructor chain and throws on any null member; its true
    /// result only lets quote1 pass through to the non-validating four-argument constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal DbxMagicSqlElement(DbxPunctuator quote1, DbxMagicSqlCommand command, DbxPunctuator quote2)
        : this(MemberValidation(quote1, command, quote2) ? quote1 : null, command, quote2, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(DbxPunctuator quote1, DbxMagicSqlCommand command, DbxPunctuator quote2)
    {
        // Checks Quote1, then Command, then Quote2, so only the first missing member is named; for
        // example, a null command and a null quote2 report "Command".
        string missingMember = quote1 is null ? "Quote1" : command is null ? "Command" : quote2 is null ? "Quote2" : null;
        if (missingMember != null)
        {
            throw new ArgumentNullException(missingMember, "DbxMagicSqlElement must not contain null members.");
        }
        // It only ever returns true; the bool result is what lets the check run inside a
        // constructor initializer expression.
        return true;
    }

    /// <summary>
    /// Stores the members without validation; the trailing int only separates this overload from
    /// the validating three-argument one. The serializer's CreateObject calls it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DbxMagicSqlElement(DbxPunctuator quote1, DbxMagicSqlCommand command, DbxPunctuator quote2, int __filler)
        : base(quote1, quote2, 0)
    {
        Command = command;
    }

    /// <summary>
    /// Same null check as the three-argument constructor, but also records the source location
    /// passed by reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal DbxMagicSqlElement(DbxPunctuator quote1, DbxMagicSqlCommand command, DbxPunctuator quote2, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(quote1, command, quote2) ? quote1 : null, command, quote2)
    {
    }

    [ExcludeFromCodeCoverage]
    protected DbxMagicSqlElement(ref LocationInfo locationInfo, DbxPunctuator quote1, DbxMagicSqlCommand command, DbxPunctuator quote2)
        : base(ref locationInfo, quote1, quote2)
    {
        Command = command;
    }

    /// <summary>
    /// Builds a node from a location alone, with Command left null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DbxMagicSqlElement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Member-less node built from raw text atoms; the factory's text-based CreateErrorNode uses
    /// it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal DbxMagicSqlElement(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Passes true as the error flag, so this always yields an error node; the factory's
    /// location-based CreateErrorNode uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal DbxMagicSqlElement(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected DbxMagicSqlElement(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => DbxConstants.MagicSqlElement;

    /// <summary>
    /// Positions 0, 1 and 2 map to Quote1, Command and Quote2, and any other index throws. This
    /// order must match SlotCount, WriteChildren and the read order in CreateObject.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                // The quotes are filled as Atom and the command as ICompound.
                return slot.Fill((Atom)Quote1);
            case 1:
                return slot.Fill((ICompound)Command);
            case 2:
                return slot.Fill((Atom)Quote2);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public static Factory<DbxMagicSqlElement, Builder> Factory =>
        factory ?? (factory = new MagicSqlElementFactory());

    /// <summary>
    /// Framework copy hook; passing null for the command keeps the current one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override DbxElement CopyElement(ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(null, trackerTokenSource);
    }

    /// <summary>
    /// Creates a new node through DbxEmit with the same quotes and either the given command or the
    /// existing one, then passes the tracker source, null by default, to TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public DbxMagicSqlElement Copy(DbxMagicSqlCommand command = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        DbxMagicSqlElement copy = DbxEmit.Instance.CreateMagicSqlElement(Quote1, command ?? Command, Quote2);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Applies the context to each child in slot order and emits a new node, since the readonly
    /// fields cannot be reassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return DbxEmit.Instance.CreateMagicSqlElement(ctx.Apply<DbxPunctuator>(Quote1), ctx.Apply<DbxMagicSqlCommand>(Command), ctx.Apply<DbxPunctuator>(Quote2));
    }

    /// <summary>
    /// Supplies error nodes and builders for this type through the static Factory property.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class MagicSqlElementFactory : Factory<DbxMagicSqlElement, Builder>
    {
        protected override DbxMagicSqlElement CreateErrorNode(ref LocationInfo location)
        {
            return new DbxMagicSqlElement(ref location);
        }

        protected override DbxMagicSqlElement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new DbxMagicSqlElement(text);
        }

        public override Builder CreateBuilder(DbxMagicSqlElement node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Export registers the serializer as an ISerializerDelegate for composition-based discovery.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<DbxMagicSqlElement>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Writes the three children in slot order, which CreateObject relies on when reading.
        /// </summary>
        protected override void WriteChildren(DbxMagicSqlElement node, SerializerContext ctx)
        {
            ctx.Write<DbxPunctuator>(node.Quote1);
            ctx.Write<DbxMagicSqlCommand>(node.Command);
            ctx.Write<DbxPunctuator>(node.Quote2);
        }

        protected override DbxMagicSqlElement CreateObject(SerializerContext ctx)
        {
            // The three reads come back in write order, and the casts depend on that. It uses the
            // non-validating constructor.
            return new DbxMagicSqlElement((DbxPunctuator)ctx.Read(), (DbxMagicSqlCommand)ctx.Read(), (DbxPunctuator)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Mutable staging for a new SQL element; only the command is held here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<DbxMagicSqlElement>
    {
        private BaseBuilder.Member<DbxMagicSqlCommand> command;

        public Builder(DbxMagicSqlElement origin = null)
            : base(origin)
        {
            // Seeding from an origin lets BuildImpl copy that node and replace just the command.
            if (origin is not null)
            {
                command.Value = origin.Command;
            }
        }

        public override int TypeId => DbxConstants.MagicSqlElement;

        public DbxMagicSqlCommand Command
        {
            get => command.Value;
            // Null is rejected when set, not later at build time.
            set => command.SetValue(value ?? throw new ArgumentNullException("value", "Command value can't be null."), this);
        }

        public TBuilder GetCommandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DbxMagicSqlCommand
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // The command member is passed by reference so a nested builder can be stored in this
            // builder's own field.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DbxMagicSqlCommand, TNode, TBuilder>(factory, ref command);
        }

        public void SetCommandBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : DbxMagicSqlCommand
        {
            command.SetBuilder((IAstBuilder<DbxMagicSqlCommand>)builder, this);
        }

        /// <summary>
        /// The ref accessor lets the proxy read and write this builder's command field directly.
        /// </summary>
        public MemberProxy<DbxMagicSqlCommand> GetCommandSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, DbxMagicSqlCommand>(
                this,
                new BaseBuilder.MemberAccessor<DbxMagicSqlCommand, Builder>(builder => ref builder.command));
        }

        /// <summary>
        /// With an origin, the build copies it, keeping its quotes and swapping in the current
        /// command. Otherwise DbxEmit builds the node from the command and Comments alone, and an
        /// ArgumentNullException for a missing member becomes the builder's missing-member
        /// exception.
        /// </summary>
        protected override DbxMagicSqlElement BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(command.GetValue(), CopyTrackerToken);
            }
            try
            {
                return DbxEmit.Instance.MagicSqlElement(command.GetValue(), Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}


/// <summary>
/// Scala counterpart of the SQL element, with the same slot layout, validation and copy rules.
/// </summary>
public class DbxMagicScalaElement :
    DbxElement,
    IDbxWithMagicCommand
{
    /// <summary>
    /// Null only in nodes made by the error-node constructors.
    /// </summary>
    public readonly DbxMagicScalaCommand Command;
    public const string NodeName = "MagicScalaElement";
    private static MagicScalaElementFactory factory;
    /// <summary>
    /// Serializer key for the Scala element; it must not clash with the SQL element's key.
    /// </summary>
    private const long uniqueKey = 638309937992759730L;

    /// <summary>
    /// Exposes the Scala command through the shared interface as its base type.
    /// </summary>
    DbxMagicCommandBase IDbxWithMagicCommand.Command =>
        Command;

    /// <summary>
    /// Validates before delegating. For example, a null quote1 throws with "Quote1" even when the
    /// command is also null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal DbxMagicScalaElement(DbxPunctuator quote1, DbxMagicScalaCommand command, DbxPunctuator quote2)
        : this(MemberValidation(quote1, command, quote2) ? quote1 : null, command, quote2, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(DbxPunctuator quote1, DbxMagicScalaCommand command, DbxPunctuator quote2)
    {
        string missingMember = quote1 is null ? "Quote1" : command is null ? "Command" : quote2 is null ? "Quote2" : null;
        if (missingMember != null)
        {
            throw new ArgumentNullException(missingMember, "DbxMagicScalaElement must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Used by CreateObject; it skips validation, and the int only picks this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DbxMagicScalaElement(DbxPunctuator quote1, DbxMagicScalaCommand command, DbxPunctuator quote2, int __filler)
        : base(quote1, quote2, 0)
    {
        Command = command;
    }

    /// <summary>
    /// Validating constructor that also keeps the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal DbxMagicScalaElement(DbxPunctuator quote1, DbxMagicScalaCommand command, DbxPunctuator quote2, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(quote1, command, quote2) ? quote1 : null, command, quote2)
    {
    }

    [ExcludeFromCodeCoverage]
    protected DbxMagicScalaElement(ref LocationInfo locationInfo, DbxPunctuator quote1, DbxMagicScalaCommand command, DbxPunctuator quote2)
        : base(ref locationInfo, quote1, quote2)
    {
        Command = command;
    }

    /// <summary>
    /// Location-only node; Command stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DbxMagicScalaElement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Text-based error node used by the factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal DbxMagicScalaElement(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Always an error node, because true is passed as the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal DbxMagicScalaElement(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected DbxMagicScalaElement(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => DbxConstants.MagicScalaElement;

    /// <summary>
    /// Same 0/1/2 order as the serializer; indexes outside 0 to 2 throw.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill((Atom)Quote1);
            case 1:
                return slot.Fill((ICompound)Command);
            case 2:
                return slot.Fill((Atom)Quote2);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// Lazily creates the factory on first access.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<DbxMagicScalaElement, Builder> Factory =>
        factory ?? (factory = new MagicScalaElementFactory());

    [ExcludeFromCodeCoverage]
    protected override DbxElement CopyElement(ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(null, trackerTokenSource);
    }

    /// <summary>
    /// A null command argument keeps the existing command; the quotes are always reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public DbxMagicScalaElement Copy(DbxMagicScalaCommand command = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        DbxMagicScalaElement copy = DbxEmit.Instance.CreateMagicScalaElement(Quote1, command ?? Command, Quote2);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Rebuilds the node from the context-applied children, in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return DbxEmit.Instance.CreateMagicScalaElement(ctx.Apply<DbxPunctuator>(Quote1), ctx.Apply<DbxMagicScalaCommand>(Command), ctx.Apply<DbxPunctuator>(Quote2));
    }

    [ExcludeFromCodeCoverage]
    private class MagicScalaElementFactory : Factory<DbxMagicScalaElement, Builder>
    {
        /// <summary>
        /// Error node for a parse location; the node has no members.
        /// </summary>
        protected override DbxMagicScalaElement CreateErrorNode(ref LocationInfo location)
        {
            return new DbxMagicScalaElement(ref location);
        }

        protected override DbxMagicScalaElement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new DbxMagicScalaElement(text);
        }

        public override Builder CreateBuilder(DbxMagicScalaElement node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<DbxMagicScalaElement>
    {
        /// <summary>
        /// Ties the serializer to this node type.
        /// </summary>
        public override long Key => uniqueKey;

        protected override void WriteChildren(DbxMagicScalaElement node, SerializerContext ctx)
        {
            ctx.Write<DbxPunctuator>(node.Quote1);
            ctx.Write<DbxMagicScalaCommand>(node.Command);
            ctx.Write<DbxPunctuator>(node.Quote2);
        }

        /// <summary>
        /// Reads three children in the order WriteChildren wrote them.
        /// </summary>
        protected override DbxMagicScalaElement CreateObject(SerializerContext ctx)
        {
            return new DbxMagicScalaElement((DbxPunctuator)ctx.Read(), (DbxMagicScalaCommand)ctx.Read(), (DbxPunctuator)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<DbxMagicScalaElement>
    {
        private BaseBuilder.Member<DbxMagicScalaCommand> command;

        /// <summary>
        /// With an origin, the command is taken from it so BuildImpl can copy the node.
        /// </summary>
        public Builder(DbxMagicScalaElement origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                command.Value = origin.Command;
            }
        }

        public override int TypeId => DbxConstants.MagicScalaElement;

        public DbxMagicScalaCommand Command
        {
            get => command.Value;
            // Throws at assignment if the command is null.
            set => command.SetValue(value ?? throw new ArgumentNullException("value", "Command value can't be null."), this);
        }

        public TBuilder GetCommandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DbxMagicScalaCommand
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DbxMagicScalaCommand, TNode, TBuilder>(factory, ref command);
        }

        /// <summary>
        /// Shortcut that requests the nested builder from DbxMagicScalaCommand.Factory; the SQL
        /// builder has only the generic form.
        /// </summary>
        public DbxMagicScalaCommand.Builder GetCommandBuilder()
        {
            return GetCommandBuilder<DbxMagicScalaCommand, DbxMagicScalaCommand.Builder>(DbxMagicScalaCommand.Factory);
        }

        public void SetCommandBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : DbxMagicScalaCommand
        {
            command.SetBuilder((IAstBuilder<DbxMagicScalaCommand>)builder, this);
        }

        /// <summary>
        /// The proxy works directly on this builder's command field through the ref accessor.
        /// </summary>
        public MemberProxy<DbxMagicScalaCommand> GetCommandSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, DbxMagicScalaCommand>(
                this,
                new BaseBuilder.MemberAccessor<DbxMagicScalaCommand, Builder>(builder => ref builder.command));
        }

        /// <summary>
        /// Copies the origin when one exists; otherwise the node is emitted fresh.
        /// </summary>
        protected override DbxMagicScalaElement BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(command.GetValue(), CopyTrackerToken);
            }
            try
            {
                // Only the command and Comments are passed here, so this builder never supplies
                // the quotes; a missing command surfaces as a missing-member exception.
                return DbxEmit.Instance.MagicScalaElement(command.GetValue(), Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}

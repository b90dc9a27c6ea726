using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Databricks.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Databricks.AST
{
    /// <summary>
    /// DbxMagicPythonElement compound.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DbxMagicPythonElement : DbxElement, IDbxWithMagicCommand
    {
        /// <summary>
        /// Node's Key.
        /// </summary>
        public const string NodeName = "MagicPythonElement";

        /// <summary>
        /// Child Command.
        /// </summary>
        public readonly DbxMagicPythonCommand Command;

        /// <summary>
        /// Initializes a new DbxMagicPythonElement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DbxMagicPythonElement(DbxPunctuator quote1, DbxMagicPythonCommand command, DbxPunctuator quote2)
            : this(   MemberValidation(quote1, command, quote2) ? quote1 : null, command, quote2, 0)
        { }

        /// <summary>
        /// Validates if neccesary memebers are ready to construct the node.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if is a valid node, otherwise <c>false</c>.
        /// </returns>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DbxPunctuator quote1, DbxMagicPythonCommand command, DbxPunctuator quote2)
        {
            // Members are checked in slot order, so only the first null one is named; with every
            // member null the exception reports Quote1.
            string errorMemberName =
                  quote1 == null ? "Quote1"
                : command == null ? "Command"
                : quote2 == null ? "Quote2"
                : null;

            if (errorMemberName != null)
            {
              // Throws instead of returning false, so no constructor that calls this ever produces
              // a node with a null quote or command.
              throw new System.ArgumentNullException(errorMemberName, "DbxMagicPythonElement must not contain null members.");
            }

            // Only ever returns true; the constructor conditional exists to run this check before
            // the base constructor is chained.
            return true;
        }

        /// <summary>
        /// Initializes a new DbxMagicPythonElement.
        /// </summary>
        /// <remarks>
        /// This constructor is only meant to use by the unique key.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected DbxMagicPythonElement(DbxPunctuator quote1, DbxMagicPythonCommand command, DbxPunctuator quote2, int __filler)
            : base(quote1, quote2, 0)
        {
            // The quotes go to the base class and only Command is kept here, so the three must
            // stay together when this constructor changes.
            this.Command = command;
        }

        /// <summary>
        /// Initializes a new DbxMagicPythonElement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DbxMagicPythonElement(DbxPunctuator quote1, DbxMagicPythonCommand command, DbxPunctuator quote2, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(quote1, command, quote2) ? quote1 : null, command, quote2)
        { }

        /// <summary>
        /// Initializes a new DbxMagicPythonElement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DbxMagicPythonElement(ref LocationInfo locationInfo, DbxPunctuator quote1, DbxMagicPythonCommand command, DbxPunctuator quote2)
            : base(ref locationInfo, quote1, quote2)
        {
            // Null checks happen in the internal constructor that chains here; a subclass calling
            // this directly skips them.
            this.Command = command;
        }

        /// <summary>
        /// Initializes a new DbxMagicPythonElement.
        /// </summary>
        /// <param name="locationInfo">
        /// The input location information.
        /// </param>
        /// <param name="isError">
        /// You must specify whether this node is considered to be an
        /// error node, i.e. a node that was created to represent a piece
        /// of unparsble input.  If this value is <c>false</c>, the node
        /// is considered to contain valid input (but it will be checked
        /// to ensure that the members are consistent with the expected
        /// type of input).
        /// </param>
        [ExcludeFromCodeCoverage]
        protected DbxMagicPythonElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            /* The fields are not initialized if isError is true */
        }

        /// <summary>
        /// Initializes a new error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DbxMagicPythonElement(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Initializes a new error node.
        /// </summary>
        /// <param name="locationInfo">
        /// The input location information.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal DbxMagicPythonElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        /// <summary>
        /// Initializes a copy of a DbxMagicPythonElement.
        /// </summary>
        /// <param name="node">
        /// The node to copy.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected DbxMagicPythonElement(PlainAtom node)
            : base(node)
        {
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Must agree with the Builder's TypeId so that nodes of this type match their
                // builders.
                return DbxConstants.MagicPythonElement;
            }
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {

            { 
                // Slot order Quote1, Command, Quote2 is shared with SlotCount, WriteChildren and
                // CreateObject, and all four must change together.
                switch (index)
                {
                    case 0: return slot.Fill(Quote1);
                    case 1: return slot.Fill(Command);
                    case 2: return slot.Fill(Quote2);
                    // Indexes outside 0 to 2 throw, so callers must stay below SlotCount.
                    default: throw new System.ArgumentException("Index out of bounds");
                }
            }
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Has to match the number of cases in GetSlot.
                return 3;
            }
        }

        /// <summary>
        /// Returns the factory instance of DbxMagicPythonElement.
        /// </summary>
        /// <value>
        /// The factory instance of DbxMagicPythonElement.
        /// </value>
        [ExcludeFromCodeCoverage]
        public static Factory<DbxMagicPythonElement, DbxMagicPythonElement.Builder> Factory
        {
            get
            {
                // The factory is created on first use; two threads racing here may each create
                // one, and the last assignment is kept.
                return DbxMagicPythonElement.factory ?? (DbxMagicPythonElement.factory = new Factory538());
            }
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override DbxElement CopyElement(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Leaves command null so the copy keeps this node's Command.
            return this.Copy(trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Returns a clone of this object.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxMagicPythonElement Copy(DbxMagicPythonCommand command = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null command means keep the current one, so Copy cannot be used to remove the
            // child.
            var result = DbxEmit.Instance.CreateMagicPythonElement(Quote1, command ?? Command, Quote2);
            // Records the copy against this node through the token source, when one is given, so
            // later passes can relate the two.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each slot passes through the replacer context, and the result is validated again, so
            // a replacement that gives null throws.
            return DbxEmit.Instance.CreateMagicPythonElement(ctx.Apply(Quote1), ctx.Apply(Command), ctx.Apply(Quote2));
        }

        /// <summary>
        /// Default node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory538 : Factory<DbxMagicPythonElement, DbxMagicPythonElement.Builder>
        {
            protected override DbxMagicPythonElement CreateErrorNode(ref LocationInfo location)
            {
                // Builds an error node whose Command field is never set.
                return new DbxMagicPythonElement(ref location);
            }

            protected override DbxMagicPythonElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DbxMagicPythonElement(text);
            }

            /// <inheritdoc />
            public override DbxMagicPythonElement.Builder CreateBuilder(DbxMagicPythonElement node)
            {
                return new DbxMagicPythonElement.Builder(node);
            }
        }

        /// <summary>
        /// Represents a serializer of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DbxMagicPythonElement>
        {
            public override long Key
            {
                get
                {
                  // This key marks the node type in serialized data; changing it makes earlier
                  // serialized data unreadable as this type.
                  return uniqueKey;
                }
            }

            /// <inheritdoc />
            protected override void WriteChildren(DbxMagicPythonElement node, SerializerContext ctx)
            {
                // The write order Quote1, Command, Quote2 must match the reads in CreateObject.
                ctx.Write(node.Quote1);
                ctx.Write(node.Command);
                ctx.Write(node.Quote2);
            }

            /// <inheritdoc />
            protected override DbxMagicPythonElement CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right in C#, so the reads match the write order;
                // the int overload does no null validation.
                return new DbxMagicPythonElement((DbxPunctuator)ctx.Read(), (DbxMagicPythonCommand)ctx.Read(), (DbxPunctuator)ctx.Read(), 0);
            }
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        DbxMagicCommandBase IDbxWithMagicCommand.Command => Command;

        /// <summary>
        /// Response Compound's Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DbxMagicPythonElement>
        {
            /// <summary>Command getter</summary>
            /// <summary>Command setter</summary>
            public DbxMagicPythonCommand Command {
                // Returns the stored value, which is null until a command is set or copied from an
                // origin.
                get => command.Value;
                // Null values are rejected here, so this setter can never clear the command.
                set => command.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Command value can't be null."), this);
            }

            private BaseBuilder.Member<DbxMagicPythonCommand> command;

            /// <inheritdoc />
            public override int TypeId {
                get {
                    return DbxConstants.MagicPythonElement;
                }
            }

            public Builder(DbxMagicPythonElement origin = null)
              : base(origin)
            {
                if (origin != null) {
                  // Copies the origin's command so that building without edits gives back an
                  // equivalent node.
                  command.Value = origin.Command;
                }
            }

            /// <summary>
            /// Returns the Command's builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node whose builder is to be built.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder to be build</typeparam>
            /// <param name="factory">The factory used to create the nodes builder.</param>
            /// <returns>
            /// The node builder as an instance of <typeparamref name="TBuilder"/>
            /// </returns>
            public TBuilder GetCommandBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DbxMagicPythonCommand
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The ref member keeps the returned builder attached, so edits made through it are
                // used when this element is built.
                return this.GetBuilder(factory, ref command);
            }

            /// <summary>
            /// Returns the magic command's builder.
            /// </summary>
            /// <returns>
            /// The magic command's builder.
            /// </returns>
            public DbxMagicPythonCommand.Builder GetCommandBuilder()
            {
                // Shortcut for the common case, using the default DbxMagicPythonCommand factory
                // and builder.
                return this.GetCommandBuilder<DbxMagicPythonCommand, DbxMagicPythonCommand.Builder>(DbxMagicPythonCommand.Factory);
            }

            /// <summary>
            /// Set a builder for the magic command's property
            /// </summary>
            /// <typeparam name="TNode">The type of the node whose command is to be built.</typeparam>
            /// <param name="builder">The builder to be preserved.</param>
            public void SetCommandBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : DbxMagicPythonCommand
            {
                command.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns the slot providing access to the Command.
            /// </summary>
            /// <returns>
            /// The slot providing access to the Command.
            /// </returns>
            public MemberProxy<DbxMagicPythonCommand> GetCommandSlot()
            {
                // The ref lambda lets the proxy read and write this builder's command member in
                // place.
                return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.command);
            }

            /// <summary>
            /// Builds the node with the Argument.
            /// </summary>
            /// <returns>
            /// The built node.
            /// </returns>
            protected override DbxMagicPythonElement BuildImpl()
            {
                // When built from an origin, the result is a copy that keeps the origin's quotes
                // and copy tracking, so only the command can change.
                if (Origin != null)
                {
                    return Origin.Copy(
                        command: command.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                }
                try {
                    // Without an origin, only the command and comments are passed and the emitter
                    // supplies the quotes.
                    return  DbxEmit.Instance.MagicPythonElement(
                        command: command.GetValue(),
                        comments: Comments);
                }
                catch (System.ArgumentNullException e) {
                    // A null member reported by the emitter is turned into a missing-member error
                    // for this builder.
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Default node factory.
        /// </summary>
        private static Factory538 factory;
        /// <summary>
        /// Unique Key
        /// </summary>
        private const long uniqueKey = 638309937992758120;
    }
}

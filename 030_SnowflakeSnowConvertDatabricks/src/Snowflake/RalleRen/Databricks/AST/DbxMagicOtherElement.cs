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
    /// DbxMagicOtherElement compound.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DbxMagicOtherElement : DbxElement, IDbxWithMagicCommand
    {
        /// <summary>
        /// Node's Key.
        /// </summary>
        public const string NodeName = "MagicOtherElement";

        /// <summary>
        /// Child Command.
        /// </summary>
        public readonly DbxMagicCommand Command;

        /// <summary>
        /// Initializes a new DbxMagicOtherElement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DbxMagicOtherElement(DbxPunctuator quote1, DbxMagicCommand command, DbxPunctuator quote2)
            : this(   MemberValidation(quote1, command, quote2) ? quote1 : null, command, quote2, 0)
        { }

        /// <summary>
        /// Validates if neccesary memebers are ready to construct the node.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if is a valid node, otherwise <c>false</c>.
        /// </returns>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DbxPunctuator quote1, DbxMagicCommand command, DbxPunctuator quote2)
        {
            // The first null member in slot order is reported, so with both quotes null the
            // exception names Quote1 only.
            string errorMemberName =
                  quote1 == null ? "Quote1"
                : command == null ? "Command"
                : quote2 == null ? "Quote2"
                : null;

            if (errorMemberName != null)
            {
              // Validation fails by throwing rather than returning false, so callers never see a
              // node built from null members.
              throw new System.ArgumentNullException(errorMemberName, "DbxMagicOtherElement must not contain null members.");
            }

            // Always true when reached; the constructors use this in a conditional only to run the
            // check before chaining to the base constructor.
            return true;
        }

        /// <summary>
        /// Initializes a new DbxMagicOtherElement.
        /// </summary>
        /// <remarks>
        /// This constructor is only meant to use by the unique key.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected DbxMagicOtherElement(DbxPunctuator quote1, DbxMagicCommand command, DbxPunctuator quote2, int __filler)
            : base(quote1, quote2, 0)
        {
            // Quote1 and Quote2 are held by the base class; only Command is stored here, so all
            // three must be passed down together.
            this.Command = command;
        }

        /// <summary>
        /// Initializes a new DbxMagicOtherElement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DbxMagicOtherElement(DbxPunctuator quote1, DbxMagicCommand command, DbxPunctuator quote2, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(quote1, command, quote2) ? quote1 : null, command, quote2)
        { }

        /// <summary>
        /// Initializes a new DbxMagicOtherElement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DbxMagicOtherElement(ref LocationInfo locationInfo, DbxPunctuator quote1, DbxMagicCommand command, DbxPunctuator quote2)
            : base(ref locationInfo, quote1, quote2)
        {
            // Reached through the validating internal constructor, so Command is non-null here
            // unless a subclass calls this directly.
            this.Command = command;
        }

        /// <summary>
        /// Initializes a new DbxMagicOtherElement.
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
        protected DbxMagicOtherElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            /* The fields are not initialized if isError is true */
        }

        /// <summary>
        /// Initializes a new error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DbxMagicOtherElement(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Initializes a new error node.
        /// </summary>
        /// <param name="locationInfo">
        /// The input location information.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal DbxMagicOtherElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        /// <summary>
        /// Initializes a copy of a DbxMagicOtherElement.
        /// </summary>
        /// <param name="node">
        /// The node to copy.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected DbxMagicOtherElement(PlainAtom node)
            : base(node)
        {
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // This type id must match the Builder's TypeId, or nodes and their builders will
                // not pair up.
                return DbxConstants.MagicOtherElement;
            }
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {

            { 
                // Slot order Quote1, Command, Quote2 must match SlotCount, the serializer's write
                // order and the order read back in CreateObject.
                switch (index)
                {
                    case 0: return slot.Fill(Quote1);
                    case 1: return slot.Fill(Command);
                    case 2: return slot.Fill(Quote2);
                    // Any index outside 0 to 2 throws, so walkers must stay below SlotCount.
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
                // Must equal the number of cases handled in GetSlot.
                return 3;
            }
        }

        /// <summary>
        /// Returns the factory instance of DbxMagicOtherElement.
        /// </summary>
        /// <value>
        /// The factory instance of DbxMagicOtherElement.
        /// </value>
        [ExcludeFromCodeCoverage]
        public static Factory<DbxMagicOtherElement, DbxMagicOtherElement.Builder> Factory
        {
            get
            {
                // Created lazily on first access; concurrent first calls may each build a factory,
                // and the last assignment wins.
                return DbxMagicOtherElement.factory ?? (DbxMagicOtherElement.factory = new Factory537());
            }
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override DbxElement CopyElement(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Copies with the current Command, since the command argument is left null.
            return this.Copy(trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Returns a clone of this object.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxMagicOtherElement Copy(DbxMagicCommand command = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null command keeps the current one, so passing null cannot clear the child.
            var result = DbxEmit.Instance.CreateMagicOtherElement(Quote1, command ?? Command, Quote2);
            // Links the copy to this node so the copy can be traced back through the token source,
            // when one is given.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every slot goes through the replacer context, and the rebuilt node is validated
            // again, so a replacement that yields null throws.
            return DbxEmit.Instance.CreateMagicOtherElement(ctx.Apply(Quote1), ctx.Apply(Command), ctx.Apply(Quote2));
        }

        /// <summary>
        /// Default node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory537 : Factory<DbxMagicOtherElement, DbxMagicOtherElement.Builder>
        {
            protected override DbxMagicOtherElement CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes come from the constructors that leave Command unset.
                return new DbxMagicOtherElement(ref location);
            }

            protected override DbxMagicOtherElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DbxMagicOtherElement(text);
            }

            /// <inheritdoc />
            public override DbxMagicOtherElement.Builder CreateBuilder(DbxMagicOtherElement node)
            {
                return new DbxMagicOtherElement.Builder(node);
            }
        }

        /// <summary>
        /// Represents a serializer of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DbxMagicOtherElement>
        {
            public override long Key
            {
                get
                {
                  // The key identifies this node type in serialized data; changing it breaks
                  // reading data written with the old key.
                  return uniqueKey;
                }
            }

            /// <inheritdoc />
            protected override void WriteChildren(DbxMagicOtherElement node, SerializerContext ctx)
            {
                // Write order must stay Quote1, Command, Quote2 to match CreateObject.
                ctx.Write(node.Quote1);
                ctx.Write(node.Command);
                ctx.Write(node.Quote2);
            }

            /// <inheritdoc />
            protected override DbxMagicOtherElement CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads come back in the order
                // written; the int overload skips null validation.
                return new DbxMagicOtherElement((DbxPunctuator)ctx.Read(), (DbxMagicCommand)ctx.Read(), (DbxPunctuator)ctx.Read(), 0);
            }
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        DbxMagicCommandBase IDbxWithMagicCommand.Command => Command;

        /// <summary>
        /// Response Compound's Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DbxMagicOtherElement>
        {
            /// <summary>Command getter</summary>
            /// <summary>Command setter</summary>
            public DbxMagicCommand Command {
                // Returns the stored value directly, which may be null when no command has been
                // set.
                get => command.Value;
                // Null is rejected here, so a command can only be cleared through the builder slot
                // or member proxy.
                set => command.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Command value can't be null."), this);
            }

            private BaseBuilder.Member<DbxMagicCommand> command;

            /// <inheritdoc />
            public override int TypeId {
                get {
                    return DbxConstants.MagicOtherElement;
                }
            }

            public Builder(DbxMagicOtherElement origin = null)
              : base(origin)
            {
                if (origin != null) {
                  // Seeds the builder with the origin's command so an unchanged build reproduces
                  // the origin.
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
              where TNode : DbxMagicCommand
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Takes the member by ref so the builder it returns is kept in this member and
                // picked up at build time.
                return this.GetBuilder(factory, ref command);
            }

            /// <summary>
            /// Set a builder for the magic command's property
            /// </summary>
            /// <typeparam name="TNode">The type of the node whose command is to be built.</typeparam>
            /// <param name="builder">The builder to be preserved.</param>
            public void SetCommandBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : DbxMagicCommand
            {
                command.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns the slot providing access to the Command.
            /// </summary>
            /// <returns>
            /// The slot providing access to the Command.
            /// </returns>
            public MemberProxy<DbxMagicCommand> GetCommandSlot()
            {
                // The ref lambda gives the proxy access to this builder's own command member.
                return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.command);
            }

            /// <summary>
            /// Builds the node with the Argument.
            /// </summary>
            /// <returns>
            /// The built node.
            /// </returns>
            protected override DbxMagicOtherElement BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's quotes and
                // tracking; only the command can differ.
                if (Origin != null)
                {
                    return Origin.Copy(
                        command: command.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                }
                try {
                    // Without an origin the node is built from the command and comments alone, and
                    // the emitter supplies the quotes.
                    return  DbxEmit.Instance.MagicOtherElement(
                        command: command.GetValue(),
                        comments: Comments);
                }
                catch (System.ArgumentNullException e) {
                    // A null member from the emitter is rethrown as a missing-member error for
                    // this builder.
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Default node factory.
        /// </summary>
        private static Factory537 factory;
        /// <summary>
        /// Unique Key
        /// </summary>
        private const long uniqueKey = 638309937992756470;
    }
}

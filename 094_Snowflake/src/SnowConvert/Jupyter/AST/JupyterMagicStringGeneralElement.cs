/*
 * Defines the concrete magic-string node, made of an opening quote, a magic command and a closing
 * quote, along with its factory, serializer and builder. The internal constructors null-check all
 * three children, then hand the quotes to the base class and keep the command here. The filler
 * overloads skip that check, and the serializer uses one when deserializing. Slots and
 * serialization both follow quote, command, quote order. The Builder tracks only the command and
 * either copies its origin with that command or asks JupyterEmit for a new node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Jupyter.AST
{
    public class JupyterMagicStringGeneralElement : JupyterMagicStringElement
    {
        public readonly JupyterMagicCommand Command;

        public const string NodeName = "MagicStringGeneralElement";
        private static Factory549 factory;
        private const long uniqueKey = 638309937996465360L;

        /// <summary>
        /// The validation runs inside the chain argument, before the base constructor stores the
        /// quotes. It either throws or returns true, so quote1 always passes through.
        /// </summary>
        internal JupyterMagicStringGeneralElement(JupyterPunctuator quote1, JupyterMagicCommand command, JupyterPunctuator quote2) : this(MemberValidation(quote1, command, quote2) ? quote1 : null, command, quote2, 0)
        {
        }

        private static bool MemberValidation(JupyterPunctuator quote1, JupyterMagicCommand command, JupyterPunctuator quote2)
        {
            // Reports the first null child in order Quote1, Command, Quote2. For example, a null
            // command with a null quote2 names Command.
            string __member__ = quote1 is null ? "Quote1" : command is null ? "Command" : quote2 is null ? "Quote2" : null;
            if (__member__ != null)
            {
                throw new ArgumentNullException(__member__, "JupyterMagicStringGeneralElement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int is never read. It only selects this overload, which performs no null check.
        /// </summary>
        protected JupyterMagicStringGeneralElement(JupyterPunctuator quote1, JupyterMagicCommand command, JupyterPunctuator quote2, int __filler) : base(quote1, quote2, 0)
        {
            Command = command;
        }

        internal JupyterMagicStringGeneralElement(JupyterPunctuator quote1, JupyterMagicCommand command, JupyterPunctuator quote2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(quote1, command, quote2) ? quote1 : null, command, quote2)
        {
        }

        protected JupyterMagicStringGeneralElement(ref LocationInfo locationInfo, JupyterPunctuator quote1, JupyterMagicCommand command, JupyterPunctuator quote2) : base(ref locationInfo, quote1, quote2)
        {
            Command = command;
        }

        /// <summary>
        /// This constructor and the error-node constructors below leave Quote1, Command and Quote2
        /// null.
        /// </summary>
        protected JupyterMagicStringGeneralElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        protected internal JupyterMagicStringGeneralElement(Sequence<PlainAtom> text) : base(text)
        {
        }

        protected internal JupyterMagicStringGeneralElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected JupyterMagicStringGeneralElement(PlainAtom node) : base(node)
        {
        }

        protected override int AstType => JupyterConstants.MagicStringGeneralElement;

        /// <summary>
        /// Index 0 is the opening quote, 1 the command and 2 the closing quote, which matches
        /// SlotCount of 3. Any other index throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                default:
                    throw new ArgumentException("Index out of bounds");
                case 0:
                    return slot.Fill(Quote1);
                case 1:
                    return slot.Fill(Command);
                case 2:
                    return slot.Fill(Quote2);
            }
        }

        protected override int SlotCount => 3;

        public static Factory<JupyterMagicStringGeneralElement, JupyterMagicStringGeneralElement.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory549());
            }
        }

        /// <summary>
        /// Satisfies the base class's untyped Copy by calling the typed Copy with a null command,
        /// which keeps the current command.
        /// </summary>
        protected override JupyterMagicStringElement CopyMagicStringElement(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, trackerTokenSource);
        }

        /// <summary>
        /// Keeps both quotes and replaces the command only when a non-null one is given. TrackCopy
        /// is then called with the result and the optional token source.
        /// </summary>
        public JupyterMagicStringGeneralElement Copy(JupyterMagicCommand command = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JupyterMagicStringGeneralElement result = JupyterEmit.Instance.CreateMagicStringGeneralElement(Quote1, command ?? Command, Quote2);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies ctx to each child in slot order and creates a new node from the results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return JupyterEmit.Instance.CreateMagicStringGeneralElement(ctx.Apply(Quote1), ctx.Apply(Command), ctx.Apply(Quote2));
        }

        /// <summary>
        /// Creates error nodes from a location or raw text, and builders seeded from an existing
        /// node.
        /// </summary>
        private class Factory549 : Factory<JupyterMagicStringGeneralElement, JupyterMagicStringGeneralElement.Builder>
        {
            protected override JupyterMagicStringGeneralElement CreateErrorNode(ref LocationInfo location)
            {
                return new JupyterMagicStringGeneralElement(ref location);
            }

            protected override JupyterMagicStringGeneralElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JupyterMagicStringGeneralElement(text);
            }

            public override JupyterMagicStringGeneralElement.Builder CreateBuilder(JupyterMagicStringGeneralElement node)
            {
                return new JupyterMagicStringGeneralElement.Builder(node);
            }
        }

        /// <summary>
        /// Exported for MEF composition as an ISerializerDelegate, with this type's fixed uniqueKey
        /// as its Key.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JupyterMagicStringGeneralElement>
        {
            public override long Key
            {
                get
                {
                    return JupyterMagicStringGeneralElement.uniqueKey;
                }
            }

            protected override void WriteChildren(JupyterMagicStringGeneralElement node, SerializerContext ctx)
            {
                ctx.Write(node.Quote1);
                ctx.Write(node.Command);
                ctx.Write(node.Quote2);
            }

            /// <summary>
            /// Reads children in the same order WriteChildren wrote them and uses the filler
            /// constructor, which skips the null check.
            /// </summary>
            protected override JupyterMagicStringGeneralElement CreateObject(SerializerContext ctx)
            {
                return new JupyterMagicStringGeneralElement((JupyterPunctuator)ctx.Read(), (JupyterMagicCommand)ctx.Read(), (JupyterPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Stores only the command. A node built without an origin gets its quotes from
        /// JupyterEmit.MagicStringGeneralElement.
        /// </summary>
        public class Builder : CompoundBuilder<JupyterMagicStringGeneralElement>
        {
            /// <summary>
            /// Shared by all builders and created on the first call to GetCommandSlot.
            /// </summary>
            private static BaseBuilder.MemberAccessor<JupyterMagicCommand, Builder> commandAccessor;

            private BaseBuilder.Member<JupyterMagicCommand> command;

            /// <summary>
            /// Copies the origin's command so that an unchanged build reuses it.
            /// </summary>
            public Builder(JupyterMagicStringGeneralElement origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    this.command.Value = origin.Command;
                }
            }

            public override int TypeId
            {
                get
                {
                    return JupyterConstants.MagicStringGeneralElement;
                }
            }

            public JupyterMagicCommand Command
            {
                get
                {
                    return this.command.Value;
                }
                set
                {
                    // Throws ArgumentNullException on null instead of storing it.
                    this.command.SetValue(value ?? throw new ArgumentNullException("value", "Command value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a child builder for the command from the factory, working on the member field
            /// by reference.
            /// </summary>
            public TBuilder GetCommandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JupyterMagicCommand where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.command);
            }

            public void SetCommandBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JupyterMagicCommand
            {
                this.command.SetBuilder(builder, this);
            }

            public MemberProxy<JupyterMagicCommand> GetCommandSlot()
            {
                // Binds the static ref accessor to this builder through a proxy that reads and
                // writes this instance's command member.
                return BaseBuilder.CreateMemberProxy(this, commandAccessor ?? (commandAccessor = new BaseBuilder.MemberAccessor<JupyterMagicCommand, Builder>(AccessCommand)));
            }

            private static ref BaseBuilder.Member<JupyterMagicCommand> AccessCommand(Builder builder)
            {
                return ref builder.command;
            }

            /// <summary>
            /// With an origin, the origin is copied with the current command and the copy tracker
            /// token. Otherwise JupyterEmit builds the node with the builder's comments, and any
            /// ArgumentNullException on that path is rethrown as the base class's missing-member
            /// exception.
            /// </summary>
            protected override JupyterMagicStringGeneralElement BuildImpl()
            {
                if (base.Origin is not null)
                {
                    return base.Origin.Copy(this.command.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    return JupyterEmit.Instance.MagicStringGeneralElement(this.command.GetValue(), base.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}

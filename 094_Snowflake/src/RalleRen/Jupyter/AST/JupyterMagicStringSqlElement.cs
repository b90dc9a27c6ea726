/*
 * Models a Jupyter magic string whose contents are a SQL magic command, as a node with three
 * children: the two quote punctuators held by the base class and the Command held here. Nodes come
 * from the validating internal constructors, from Factory552 for error nodes, or from Builder,
 * which tracks only the command and copies its origin when it has one so the origin's quotes are
 * kept. GetSlot, WriteChildren, CreateObject, Copy and Replace all handle the children in the
 * order quote, command, quote, and that order must stay the same in each of them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using System.Collections.Immutable;

using Snowflake.SnowConvert.Jupyter.AST;

namespace Snowflake.SnowConvert.Jupyter.AST;

public class JupyterMagicStringSqlElement : JupyterMagicStringElement
{
    /// <summary>
    /// Assigned only by the two member constructors; the error-node constructors never set it, so
    /// it is null on error nodes.
    /// </summary>
    public readonly JupyterMagicSqlCommand Command;
    public const string NodeName = "MagicStringSqlElement";
    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always forwards quote1;
    /// running it inside the initializer makes the null check happen before any base constructor
    /// runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal JupyterMagicStringSqlElement(JupyterPunctuator quote1, JupyterMagicSqlCommand command, JupyterPunctuator quote2)
        : this(MemberValidation(quote1, command, quote2) ? quote1 : null, command, quote2, 0)
    {
    }

    /// <summary>
    /// Checks quote1, command and quote2 in that order and names only the first null one, e.g. a
    /// null command and a null quote2 give "Command". It never returns false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(JupyterPunctuator quote1, JupyterMagicSqlCommand command, JupyterPunctuator quote2)
    {
        var message =
            quote1 == null ? nameof(Quote1) :
            command == null ? nameof(Command) :
            quote2 == null ? nameof(Quote2) : null;
        if (message != null)
        {
            throw new ArgumentNullException(message, "JupyterMagicStringSqlElement must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The __filler argument is ignored and only separates this unchecked overload from the
    /// validating one; the Serializer calls it directly, so deserialized nodes skip the null
    /// checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JupyterMagicStringSqlElement(JupyterPunctuator quote1, JupyterMagicSqlCommand command, JupyterPunctuator quote2, int __filler)
        : base(quote1, quote2, 0)
    {
        this.Command = command;
    }

    /// <summary>
    /// Same null checks as the other internal constructor, but the location is passed on so the
    /// node records where it came from.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal JupyterMagicStringSqlElement(JupyterPunctuator quote1, JupyterMagicSqlCommand command, JupyterPunctuator quote2, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(quote1, command, quote2) ? quote1 : null, command, quote2)
    {
    }
    [ExcludeFromCodeCoverage]
    protected JupyterMagicStringSqlElement(ref LocationInfo locationInfo, JupyterPunctuator quote1, JupyterMagicSqlCommand command, JupyterPunctuator quote2)
        : base(ref locationInfo, quote1, quote2)
    {
        this.Command = command;
    }

    /// <summary>
    /// Lets a subclass choose whether the located node is an error node; Command stays unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JupyterMagicStringSqlElement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node built from raw text atoms; Factory552 uses it, and Command stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal JupyterMagicStringSqlElement(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Always builds an error node, because it passes true as isError.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal JupyterMagicStringSqlElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected JupyterMagicStringSqlElement(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => JupyterConstants.MagicStringSqlElement;

    /// <summary>
    /// Gives generic tree walks positional access to the children: 0 is Quote1, 1 is Command, 2 is
    /// Quote2, and any other index throws. SlotCount must match the number of cases.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(this.Quote1);
            case 1: return slot.Fill(this.Command);
            case 2: return slot.Fill(this.Quote2);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    static Factory<JupyterMagicStringSqlElement, Builder> factory;
    /// <summary>
    /// Created on first access and then reused from the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<JupyterMagicStringSqlElement, Builder> Factory => factory ?? (factory = new Factory552());

    /// <summary>
    /// Supplies error nodes and builders to the shared AST machinery for this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class Factory552 : Factory<JupyterMagicStringSqlElement, Builder>
    {
        protected override JupyterMagicStringSqlElement CreateErrorNode(ref LocationInfo location)
        {
            return new JupyterMagicStringSqlElement(ref location);
        }

        protected override JupyterMagicStringSqlElement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new JupyterMagicStringSqlElement(text);
        }

        public override Builder CreateBuilder(JupyterMagicStringSqlElement node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Found through its MEF export as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<JupyterMagicStringSqlElement>
    {
        /// <summary>
        /// Returns the uniqueKey constant that tags this node type in serialized data.
        /// </summary>
        public override long Key => uniqueKey;
        protected override void WriteChildren(JupyterMagicStringSqlElement node, SerializerContext ctx)
        {
            ctx.Write(node.Quote1);
            ctx.Write<JupyterMagicSqlCommand>(node.Command);
            ctx.Write(node.Quote2);
        }
        /// <summary>
        /// Reads the children in exactly the order WriteChildren wrote them; if the two methods
        /// disagree, the casts fail or the children land in the wrong places.
        /// </summary>
        protected override JupyterMagicStringSqlElement CreateObject(SerializerContext ctx)
        {
            return new JupyterMagicStringSqlElement((JupyterPunctuator)ctx.Read(), (JupyterMagicSqlCommand)ctx.Read(), (JupyterPunctuator)ctx.Read(), 0);
        }
    }
    const long uniqueKey = 638340224701014120L;

    /// <summary>
    /// Lets code that holds the base magic-string type copy this node without knowing its subtype;
    /// no command is passed, so the current one is kept.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override JupyterMagicStringElement CopyMagicStringElement(ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(trackerTokenSource: trackerTokenSource);
    }

    /// <summary>
    /// With no command argument the current one is reused, so Copy() duplicates the node; the
    /// quotes are always taken from this node. TrackCopy then links the copy to this node through
    /// the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public JupyterMagicStringSqlElement Copy(JupyterMagicSqlCommand command = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        Snowflake.SnowConvert.Jupyter.AST.JupyterMagicStringSqlElement copy = JupyterEmit.Instance.CreateMagicStringSqlElement(this.Quote1, command ?? this.Command, this.Quote2);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Rebuilds the node from the replacer's result for each child, so replacements made lower in
    /// the tree reach this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return JupyterEmit.Instance.CreateMagicStringSqlElement(ctx.Apply(this.Quote1), ctx.Apply(this.Command), ctx.Apply(this.Quote2));
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<JupyterMagicStringSqlElement>
    {
        Member<JupyterMagicSqlCommand> command;

        public Builder(JupyterMagicStringSqlElement origin = null)
            : base(origin)
        {
            // Seeds the command from the origin, so a builder that is never edited copies the
            // origin's command.
            if (origin != null)
            {
                this.command.Value = origin.Command;
            }
        }

        public override int TypeId => JupyterConstants.MagicStringSqlElement;

        public JupyterMagicSqlCommand Command
        {
            get
            {
                return command.Value;
            }
            set
            {
                // Rejects null when the value is set rather than when the node is built.
                command.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Command value can't be null."), this);
            }
        }

        /// <summary>
        /// Returns a nested builder for the command slot, created through the given factory, so the
        /// command can be edited in place.
        /// </summary>
        public TBuilder GetCommandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JupyterMagicSqlCommand where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref command);
        }

        public void SetCommandBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JupyterMagicSqlCommand
        {
            command.SetBuilder(builder, this);
        }

        public MemberProxy<JupyterMagicSqlCommand> GetCommandSlot()
        {
            // The proxy is bound to the command field by reference, so writes through it change
            // this builder.
            return CreateMemberProxy(this, b => ref b.command);
        }

        /// <summary>
        /// With an origin it copies that origin, which keeps its quotes and its copy-tracking link;
        /// otherwise it emits a new node. An ArgumentNullException from the emitter, such as when
        /// no command was ever set, is turned into the missing-member exception.
        /// </summary>
        protected override JupyterMagicStringSqlElement BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(command: command.GetValue(), trackerTokenSource: this.CopyTrackerToken);
            }
            try
            {
                return JupyterEmit.Instance.MagicStringSqlElement(command.GetValue(), this.Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}

/*
 * Represents a syntax-tree node whose only child is a comma-separated sequence of TdOption items.
 * The internal constructors check that the sequence is not null and then hand it to a protected
 * constructor that stores it. The error constructors build a node without a sequence. The tree
 * walker reaches the sequence as slot 0. The shared factory gives out error nodes and builders,
 * Copy and Replace produce new nodes through TdEmit, and the exported Serializer writes the
 * sequence and reads it back. The Builder edits the sequence either directly or through a sequence
 * builder, then copies its origin node or emits a new node.
 */
namespace Miberia.T12Data.Sql.Ast;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using System;

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;


public class TdCreateUserFirstOptions : TdCompound
{
    public const string NodeName = "CreateUserFirstOptions";

    #region Data Members
    /// <summary>
    /// The node's only child. The validating constructors reject null, but the error-node
    /// constructors never assign it.
    /// </summary>
    public readonly Sequence<TdOption, SqlComma> CreateUserFirstOptions;
    #endregion

    #region Constructors

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so the check happens before the
    /// base constructor runs. It returns true or throws, so the ternary always passes the argument
    /// through. The trailing 0 only selects the storing overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCreateUserFirstOptions(
        Sequence<TdOption, SqlComma> createUserFirstOptions)
        : this(MemberValidation(createUserFirstOptions) ? createUserFirstOptions : null!, 0)
    {
        // delegated
    }

    /// <summary>
    /// Throws ArgumentNullException with NodeName as the parameter name when the sequence is null.
    /// Otherwise it returns true so it can be used inside an initializer expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        Sequence<TdOption, SqlComma> createUserFirstOptions)
    {
        var nullMember = createUserFirstOptions == null ? NodeName : null;
        if (nullMember != null)
        {
            throw new System.ArgumentNullException(nullMember,
                $"{nameof(TdCreateUserFirstOptions)} must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Stores the sequence without checking it. The Serializer calls this overload directly, so a
    /// sequence read from a stream is not validated here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCreateUserFirstOptions(
        Sequence<TdOption, SqlComma> createUserFirstOptions, int __filler)
        : base(0)
    {
        this.CreateUserFirstOptions = createUserFirstOptions;
    }
    #endregion

    #region Constructors With Location Info

    /// <summary>
    /// Runs the same validation as the plain constructor, but also passes the location info to the
    /// base constructor with isError set to false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCreateUserFirstOptions(
        Sequence<TdOption, SqlComma> createUserFirstOptions,
        ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(createUserFirstOptions) ? createUserFirstOptions : null!)
    {
        // delegated
    }

    [ExcludeFromCodeCoverage]
    protected TdCreateUserFirstOptions(
        ref LocationInfo locationInfo,
        Sequence<TdOption, SqlComma> createUserFirstOptions)
        : base(ref locationInfo, false)
    {
        this.CreateUserFirstOptions = createUserFirstOptions;
    }


    /// <summary>
    /// The constructors from here to the end of the region leave the sequence unset. The
    /// location-only overload passes isError as true, the text overload wraps raw atoms, and this
    /// overload lets a subclass choose the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCreateUserFirstOptions(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        // delegated
    }

    [ExcludeFromCodeCoverage]
    protected internal TdCreateUserFirstOptions(Sequence<PlainAtom> text)
      : base(text)
    {
        // delegated
    }

    [ExcludeFromCodeCoverage]
    protected internal TdCreateUserFirstOptions(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        // delegated
    }

    [ExcludeFromCodeCoverage]
    protected TdCreateUserFirstOptions(PlainAtom node)
        : base(node)
    {
        // delegated
    }


    #endregion

    #region Virtual Behavior

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.CreateUserFirstOptions;

    /// <summary>
    /// Index 0 lets the sequence fill the slot and returns its result. Any other index, for example
    /// 1, throws ArgumentException, which matches a SlotCount of 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return this.CreateUserFirstOptions.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    #endregion

    #region Factory

    private static NodeFactory factory;

    /// <summary>
    /// Created on first access and reused for every later call.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdCreateUserFirstOptions, Builder> Factory =>
        factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Makes error nodes from a location or from raw text, and opens a Builder on an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<TdCreateUserFirstOptions, Builder>
    {
        protected override TdCreateUserFirstOptions CreateErrorNode(ref LocationInfo location)
          => new(ref location);

        protected override TdCreateUserFirstOptions CreateErrorNode(Sequence<PlainAtom> text)
          => new(text);

        public override Builder
          CreateBuilder(TdCreateUserFirstOptions node) => new(node);
    }
    #endregion

    #region Copy Factory

    /// <summary>
    /// A null argument keeps the current sequence, so Copy() with no arguments emits a new node
    /// with the same child. TrackCopy then links the new node to this one, using the optional token
    /// source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCreateUserFirstOptions Copy(
        Sequence<TdOption, SqlComma> createUserFirstOptions = null!,
        ICopyTrackerTokenSource trackerTokenSource = null!)
    {
        var node = TdEmit.Instance.CreateCreateUserFirstOptions(createUserFirstOptions??this.CreateUserFirstOptions);
        this.TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Rebuilds the node through TdEmit after applying the replacer context to the sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => TdEmit.Instance.CreateCreateUserFirstOptions(
                ctx.Apply(CreateUserFirstOptions));
    #endregion

    #region Serialization

    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723624404895L;

    /// <summary>
    /// Exported under ISerializerDelegate so MEF composition can discover it. WriteChildren writes
    /// the single sequence, and CreateObject reads it back and passes it to the non-validating
    /// constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: Compound.CompoundSerializer<TdCreateUserFirstOptions>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(
            TdCreateUserFirstOptions node,
            SerializerContext ctx)
        {
            node.CreateUserFirstOptions.Serialize(ctx);
        }

        protected override TdCreateUserFirstOptions CreateObject(
            SerializerContext ctx)
            => new(Sequence<TdOption, SqlComma>.Read(ctx), 0);
    }

    #endregion

    #region Node Builder

    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<TdCreateUserFirstOptions>
    {
         private SequenceBuilder<TdOption, SqlComma> createUserFirstOptionsBuilder;

        private Sequence<TdOption, SqlComma> createUserFirstOptions;

        /// <summary>
        /// When an origin is given, seeds the sequence from it, so building without any edits
        /// reproduces the origin's content.
        /// </summary>
        public Builder(TdCreateUserFirstOptions origin = null) : base(origin)
        {
            if (this.Origin != null)
            {
                createUserFirstOptions = this.Origin.CreateUserFirstOptions;
            }
        }

        public override int TypeId => TdConstants.CreateUserFirstOptions;

        /// <summary>
        /// Created on first read from the current sequence. Once it exists, its built result takes
        /// precedence over the plain field in BuildImpl.
        /// </summary>
        public SequenceBuilder<TdOption, SqlComma> CreateUserFirstOptionsBuilder => createUserFirstOptionsBuilder
            ?? (createUserFirstOptionsBuilder = this.CreateSequenceBuilder(createUserFirstOptions));

        public Sequence<TdOption, SqlComma> CreateUserFirstOptions
        {
            get => createUserFirstOptions;
            // Assigning a sequence marks the builder modified and discards any sequence builder,
            // so BuildImpl uses the assigned value until the builder property is read again.
            set
            {
                createUserFirstOptions = value;
                this.SetModified();
                createUserFirstOptionsBuilder = null;
            }
        }

        /// <summary>
        /// With an origin, delegates to Copy, where a null sequence means the origin's sequence is
        /// kept. Without an origin, TdEmit creates the node, and an ArgumentNullException from that
        /// call is rethrown through GetMissingMemberException.
        /// </summary>
        protected override TdCreateUserFirstOptions BuildImpl()
        {
            if (this.Origin != null)
            {
                return this.Origin.Copy(createUserFirstOptionsBuilder?.Build() ?? createUserFirstOptions, CopyTrackerToken);
            }
            try
            {
                return TdEmit.Instance.CreateUserFirstOptions(createUserFirstOptionsBuilder?.Build() ?? createUserFirstOptions);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

    #endregion


}

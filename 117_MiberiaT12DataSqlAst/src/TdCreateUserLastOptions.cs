/*
 * Represents a syntax-tree node holding a single comma-separated sequence of TdOption items.
 * Internal constructors validate the sequence before a protected constructor stores it, while the
 * error constructors create nodes without one. Walkers see the sequence as slot 0. A lazily
 * created factory supplies error nodes and builders, and Copy and Replace emit new nodes through
 * TdEmit. An exported Serializer round-trips the sequence. The nested Builder collects a sequence
 * directly or through a sequence builder, then either copies its origin or emits a new node.
 */
namespace Miberia.T12Data.Sql.Ast;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using System;

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;


public class TdCreateUserLastOptions : TdCompound
{
    public const string NodeName = "CreateUserLastOptions";

    #region Data Members
    /// <summary>
    /// The only child. It is non-null when created through a validating constructor and unassigned
    /// on error nodes.
    /// </summary>
    public readonly Sequence<TdOption, SqlComma> CreateUserLastOptions;
    #endregion

    #region Constructors

    /// <summary>
    /// Validation runs in the initializer, before the base constructor. Because MemberValidation
    /// either throws or returns true, the ternary always forwards the argument. The 0 only picks
    /// the storing overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCreateUserLastOptions(
        Sequence<TdOption, SqlComma> createUserLastOptions)
        : this(MemberValidation(createUserLastOptions) ? createUserLastOptions : null!, 0)
    {
        // delegated
    }

    /// <summary>
    /// Reports a null sequence as ArgumentNullException with NodeName as the parameter name. The
    /// true result lets the call appear inside a constructor initializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        Sequence<TdOption, SqlComma> createUserLastOptions)
    {
        var nullMember = createUserLastOptions == null ? NodeName : null;
        if (nullMember != null)
        {
            throw new System.ArgumentNullException(nullMember,
                $"{nameof(TdCreateUserLastOptions)} must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Stores the sequence unchecked. Deserialization reaches this overload directly, skipping
    /// MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCreateUserLastOptions(
        Sequence<TdOption, SqlComma> createUserLastOptions, int __filler)
        : base(0)
    {
        this.CreateUserLastOptions = createUserLastOptions;
    }
    #endregion

    #region Constructors With Location Info

    /// <summary>
    /// Same check as the plain constructor, plus the location info, with the error flag passed as
    /// false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCreateUserLastOptions(
        Sequence<TdOption, SqlComma> createUserLastOptions,
        ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(createUserLastOptions) ? createUserLastOptions : null!)
    {
        // delegated
    }

    [ExcludeFromCodeCoverage]
    protected TdCreateUserLastOptions(
        ref LocationInfo locationInfo,
        Sequence<TdOption, SqlComma> createUserLastOptions)
        : base(ref locationInfo, false)
    {
        this.CreateUserLastOptions = createUserLastOptions;
    }


    /// <summary>
    /// The constructors from here to the end of the region never assign the sequence. The
    /// location-only overload passes isError as true, the text overload wraps raw atoms, and this
    /// one leaves the flag to a subclass.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCreateUserLastOptions(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        // delegated
    }

    [ExcludeFromCodeCoverage]
    protected internal TdCreateUserLastOptions(Sequence<PlainAtom> text)
      : base(text)
    {
        // delegated
    }

    [ExcludeFromCodeCoverage]
    protected internal TdCreateUserLastOptions(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        // delegated
    }

    [ExcludeFromCodeCoverage]
    protected TdCreateUserLastOptions(PlainAtom node)
        : base(node)
    {
        // delegated
    }


    #endregion

    #region Virtual Behavior

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.CreateUserLastOptions;

    /// <summary>
    /// Slot 0 is filled by the sequence itself. Index 1 or higher throws ArgumentException,
    /// consistent with a SlotCount of 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return this.CreateUserLastOptions.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    #endregion

    #region Factory

    private static NodeFactory factory;

    /// <summary>
    /// Built on first access, then reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdCreateUserLastOptions, Builder> Factory =>
        factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Produces error nodes from a location or from raw text, and a Builder for an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<TdCreateUserLastOptions, Builder>
    {
        protected override TdCreateUserLastOptions CreateErrorNode(ref LocationInfo location)
          => new(ref location);

        protected override TdCreateUserLastOptions CreateErrorNode(Sequence<PlainAtom> text)
          => new(text);

        public override Builder
          CreateBuilder(TdCreateUserLastOptions node) => new(node);
    }
    #endregion

    #region Copy Factory

    /// <summary>
    /// Null means keep the current sequence, so Copy() emits an equivalent new node. TrackCopy
    /// records the link from this node to the copy, using the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCreateUserLastOptions Copy(
        Sequence<TdOption, SqlComma> createUserLastOptions = null!,
        ICopyTrackerTokenSource trackerTokenSource = null!)
    {
        var node = TdEmit.Instance.CreateCreateUserLastOptions(createUserLastOptions??this.CreateUserLastOptions);
        this.TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Applies the replacer context to the sequence and emits a new node from the result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => TdEmit.Instance.CreateCreateUserLastOptions(
                ctx.Apply(CreateUserLastOptions));
    #endregion

    #region Serialization

    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723624405902L;

    /// <summary>
    /// Discovered through the ISerializerDelegate export. It writes the one sequence and reads it
    /// back into the constructor that skips validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: Compound.CompoundSerializer<TdCreateUserLastOptions>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(
            TdCreateUserLastOptions node,
            SerializerContext ctx)
        {
            node.CreateUserLastOptions.Serialize(ctx);
        }

        protected override TdCreateUserLastOptions CreateObject(
            SerializerContext ctx)
            => new(Sequence<TdOption, SqlComma>.Read(ctx), 0);
    }

    #endregion

    #region Node Builder

    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<TdCreateUserLastOptions>
    {
         private SequenceBuilder<TdOption, SqlComma> createUserLastOptionsBuilder;

        private Sequence<TdOption, SqlComma> createUserLastOptions;

        /// <summary>
        /// When an origin is given, its sequence becomes the starting value, so an unedited builder
        /// rebuilds the same content.
        /// </summary>
        public Builder(TdCreateUserLastOptions origin = null) : base(origin)
        {
            if (this.Origin != null)
            {
                createUserLastOptions = this.Origin.CreateUserLastOptions;
            }
        }

        public override int TypeId => TdConstants.CreateUserLastOptions;

        /// <summary>
        /// Lazily wraps the current sequence. After this property has been read, the sequence
        /// builder's output wins over the plain field when building.
        /// </summary>
        public SequenceBuilder<TdOption, SqlComma> CreateUserLastOptionsBuilder => createUserLastOptionsBuilder
            ?? (createUserLastOptionsBuilder = this.CreateSequenceBuilder(createUserLastOptions));

        public Sequence<TdOption, SqlComma> CreateUserLastOptions
        {
            get => createUserLastOptions;
            // Marks the builder modified and drops the sequence builder, so the assigned sequence
            // is what gets built unless the builder property is read again.
            set
            {
                createUserLastOptions = value;
                this.SetModified();
                createUserLastOptionsBuilder = null;
            }
        }

        /// <summary>
        /// With an origin, builds through Copy, which keeps the origin's sequence when the passed
        /// sequence is null. Otherwise TdEmit creates the node, and an ArgumentNullException from
        /// it is turned into a missing-member exception.
        /// </summary>
        protected override TdCreateUserLastOptions BuildImpl()
        {
            if (this.Origin != null)
            {
                return this.Origin.Copy(createUserLastOptionsBuilder?.Build() ?? createUserLastOptions, CopyTrackerToken);
            }
            try
            {
                return TdEmit.Instance.CreateUserLastOptions(createUserLastOptionsBuilder?.Build() ?? createUserLastOptions);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

    #endregion


}

namespace Miberia.Transact.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

/// <summary>
/// ALTER COLUMN (ADD/DROP) MASKED keyword.
/// </summary>
public class TSqlAlterColumnAddDropColumnMaskedOption : SqlAlterColumnAction
{
    /// <summary>The ADD or DROP keyword.</summary>
    public readonly TSqlAddDropKeyword AddOrDrop;

    /// <summary>The MASKED option.</summary>
    public readonly TSqlColumnMaskedOption Masked;

    /// <summary>The name of this type.</summary>
    public const string NodeName = "AlterColumnAddDropColumnMaskedOption";
    /// <summary>
    /// Only read by the constructors as a discard, so each constructor touches this static before
    /// it sets any fields.
    /// </summary>
    private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

    /// <summary> Initialize an instance of <see cref="TSqlAlterColumnAddDropColumnMaskedOption"/>.</summary>
    [ExcludeFromCodeCoverage]
    internal TSqlAlterColumnAddDropColumnMaskedOption( TSqlAddDropKeyword addOrDrop, TSqlColumnMaskedOption masked ) : this(
        MemberValidation( addOrDrop, masked ) ? addOrDrop : null! /* validated above */,
        masked, 0 ) { }

    /// <summary>
    /// Throws ArgumentNullException naming the first null member, checking AddOrDrop before Masked.
    /// It returns true so it can sit inside a constructor initializer as a conditional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlAddDropKeyword addOrDrop, TSqlColumnMaskedOption masked)
    {
        // If both members are null, only AddOrDrop is reported.
        var nullMember = addOrDrop == null ? nameof(AddOrDrop) : masked == null ? nameof(Masked) : null;
        if (nullMember != null)
            throw new ArgumentNullException( nullMember, $"TSqlAlterColumnAddDropColumnMaskedOption must not contain null members.");
        return true;
    }

    /// <summary> Initialize an instance of <see cref="TSqlAlterColumnAddDropColumnMaskedOption"/>.</summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAlterColumnAddDropColumnMaskedOption( TSqlAddDropKeyword addOrDrop, TSqlColumnMaskedOption masked, int __filler )
		: base( 0 )
	{
        // The discard only reads the static InitToken field. It has no effect on the node.
        _ = InitToken; // please the compiler
		this.AddOrDrop = addOrDrop;
		this.Masked = masked;
	}
#pragma warning disable SA1137 // Explicit line pragma to ignore formatting issues after line break.
    /// <summary>Initializes a new instance of the <see cref="TSqlAlterColumnAddDropColumnMaskedOption"/> class.</summary>
    /// <param name="addOrDrop">The <see cref="TSqlAddDropKeyword"/> of the clause.</param>
    /// <param name="masked">Property <see cref="Masked"/>.</param>
    [ExcludeFromCodeCoverage]
    internal TSqlAlterColumnAddDropColumnMaskedOption(TSqlAddDropKeyword addOrDrop, TSqlColumnMaskedOption masked, ref LocationInfo locationInfo) : this(
        ref locationInfo,
        MemberValidation( addOrDrop, masked ) ? addOrDrop : null! /* validated above */,
        masked ) { }
#pragma warning restore SA1137

    /// <summary>Initializes a new instance of the <see cref="TSqlAlterColumnAddDropColumnMaskedOption"/> class.</summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAlterColumnAddDropColumnMaskedOption( ref LocationInfo locationInfo, TSqlAddDropKeyword addOrDrop, TSqlColumnMaskedOption masked )
        : base( ref locationInfo, false /* errorNode */)
    {
        _ = InitToken; // please the compiler
        this.AddOrDrop = addOrDrop;
        this.Masked = masked;
    }

    /// <summary>Initializes a new instance of the <see cref="TSqlAlterColumnAddDropColumnMaskedOption"/> class.</summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAlterColumnAddDropColumnMaskedOption( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError )
    {
        _ = InitToken; // please the compiler
    }

    /// <summary>
    /// Creates a new instance of the <see cref="TSqlAlterColumnAddDropColumnMaskedOption"/> class which has an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlAlterColumnAddDropColumnMaskedOption(Sequence<PlainAtom> text) : base(text)
    {
	    _ = InitToken;
    }

    /// <summary>Initializes a new instance of the <see cref="TSqlAlterColumnAddDropColumnMaskedOption"/> class.</summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlAlterColumnAddDropColumnMaskedOption(ref LocationInfo locationInfo) 
	    : base(ref locationInfo, true)
    {
	    _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlAlterColumnAddDropColumnMaskedOption(PlainAtom node) : base(node)
    {
	    _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.AlterColumnAddDropColumnMaskedOption;
    /// <summary>
    /// Gets or sets a child.
    /// </summary>
    /// <param name="index">0 = <see cref="AddOrDrop"/>, 1 = <see cref="Masked"/>.</param>
    /// <param name="slot">The contents of the slot.</param>
    /// <returns>The index of the next slot, or -1 if there is no next slot.</returns>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        // Slot 0 is filled as an atom and slot 1 as a compound. An index outside 0..1 throws
        // rather than returning -1, so callers must stay within SlotCount.
        return index switch
        {
            0 => slot.Fill( (Atom)AddOrDrop ) ,
            1 => slot.Fill( (ICompound)Masked ) ,
            _ => throw new ArgumentException("Index out of bounds"),
        };
    }

#pragma warning restore CA1062 // Validate arguments of public methods

    /// <summary>Gets the number of child slots.</summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;
    /// <summary>
    /// Produces error nodes from a location or from raw text, and builders seeded from an existing
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlAlterColumnAddDropColumnMaskedOption, Builder>
    {
        protected override TSqlAlterColumnAddDropColumnMaskedOption CreateErrorNode(ref LocationInfo location)
            => new TSqlAlterColumnAddDropColumnMaskedOption(ref location);
        protected override TSqlAlterColumnAddDropColumnMaskedOption CreateErrorNode(Sequence<PlainAtom> text)
           => new TSqlAlterColumnAddDropColumnMaskedOption(text);
        public override Builder CreateBuilder(TSqlAlterColumnAddDropColumnMaskedOption node) => new Builder(node);
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate. Key selects this delegate, so uniqueKey must
    /// stay distinct from every other node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlAlterColumnAddDropColumnMaskedOption>
    {
        public override long Key => uniqueKey;
        /// <summary>
        /// Children are written in slot order, AddOrDrop then Masked. CreateObject reads them back
        /// in the same order, so the two must change together.
        /// </summary>
        protected override void WriteChildren(TSqlAlterColumnAddDropColumnMaskedOption node, SerializerContext ctx)
        {
            ctx.Write( node.AddOrDrop );
            ctx.Write( node.Masked );
        }

        /// <summary>
        /// Uses the filler constructor, which skips MemberValidation and takes no location.
        /// Deserialized values are cast and stored as they are read.
        /// </summary>
        protected override TSqlAlterColumnAddDropColumnMaskedOption CreateObject(SerializerContext ctx)
        {
            var addOrDrop = (TSqlAddDropKeyword)ctx.Read()!;
            var masked = (TSqlColumnMaskedOption)ctx.Read()!;
            return new TSqlAlterColumnAddDropColumnMaskedOption( addOrDrop, masked, 0 );
        }
    }

    /// <summary>
    /// A flat attribute value class for updating instances of <see cref="TSqlAlterColumnAddDropColumnMaskedOption"/>. Can be initialized with
    /// values from another node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlAlterColumnAddDropColumnMaskedOption>
    {
        /// <summary>
        /// Starts null. A builder with no origin must have AddOrDrop set before Build, otherwise
        /// the emit call fails and BuildImpl reports the missing member.
        /// </summary>
        TSqlAddDropKeyword addOrDrop = null!;

        private Member<TSqlColumnMaskedOption> masked;

        public Builder(TSqlAlterColumnAddDropColumnMaskedOption origin = null)
            : base(origin)
        {
            if (origin == null)
                return;
            this.addOrDrop = origin.AddOrDrop;
            // Masked is held as a Member so that either a plain value or a nested builder can
            // supply it. BuildImpl prefers the builder.
            masked.Value = origin.Masked;
        }

        public override int TypeId => TSqlConstants.AlterColumnAddDropColumnMaskedOption;

        public TSqlAddDropKeyword AddOrDrop
        {
            get { return this.addOrDrop; }
            set
            {
                // Null is accepted only when there is an origin, because Copy then falls back to
                // the origin's AddOrDrop.
                if( Origin == null && value == null )
                    throw new ArgumentNullException(nameof(value), "AddOrDrop value can't be null.");
                this.addOrDrop = value;
                this.SetModified();
            }
        }

        public TSqlColumnMaskedOption Masked
        {
            get { return this.masked.Value; }
            set
            {
                // Unlike AddOrDrop, Masked rejects null even when there is an origin.
                if( value == null )
                    throw new ArgumentNullException(nameof(value), "Masked value can't be null.");
                this.masked.SetValue( value, this );
            }
        }

        public TBuilder GetMaskedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TSqlColumnMaskedOption
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.masked);
        }

        public void SetMaskedBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TSqlColumnMaskedOption
        {
            masked.SetBuilder(builder, this);
        }

        public MemberProxy<TSqlColumnMaskedOption> GetMaskedSlot() {
            return CreateMemberProxy<Builder, TSqlColumnMaskedOption>( this, b => ref b.masked );
        }

        /// <summary>
        /// With an origin, the node is rebuilt through Copy, so null fields keep the origin's
        /// values and the copy is tracked. Without one, the emit call validates the members.
        /// </summary>
        protected override TSqlAlterColumnAddDropColumnMaskedOption BuildImpl()
        {
            if (Origin != null)
                return Origin.Copy (addOrDrop, masked.Builder?.Build() ?? masked.Value, CopyTrackerToken);

            try
            {
                return TSqlEmit.Instance.AlterColumnAddDropColumnMaskedOption(
                    addOrDrop,
                    masked.Builder?.Build() ?? masked.Value );
            }
            catch (ArgumentNullException ex)
            {
                // Turns the emit's ArgumentNullException into the base class's missing-member
                // exception.
                throw GetMissingMemberException (ex);
            }
        }
    }
	/// <summary/>
	private static NodeFactory? factory;
	/// <summary/>
	[ExcludeFromCodeCoverage]
	public new static Factory<TSqlAlterColumnAddDropColumnMaskedOption, Builder> Factory => factory ??= new NodeFactory();

	private const long uniqueKey = 639276723842044576;
	/// <summary>
	/// Returns a copy of this node with some different values.
	/// </summary>
	/// <param name="addOrDrop">May be null to use the value from this node.</param>
	/// <param name="masked">May be null to use the value from this node.</param>
	/// <param name="trackerTokenSource">Optional copy tracking.</param>
	/// <returns></returns>
	[ExcludeFromCodeCoverage]
	public TSqlAlterColumnAddDropColumnMaskedOption Copy(TSqlAddDropKeyword addOrDrop = default, TSqlColumnMaskedOption masked = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
	{
		// A null argument keeps this node's value. So Copy can never set a member to null, and
		// calling it with no arguments produces an equal but new node.
		var result = TSqlEmit.Instance.CreateAlterColumnAddDropColumnMaskedOption( addOrDrop ?? this.AddOrDrop, masked ?? this.Masked );
        this.TrackCopy (result, trackerTokenSource);
        return result;
	}

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		// Each child passes through the replacer context, and a new node is built from the
		// results.
		return TSqlEmit.Instance.CreateAlterColumnAddDropColumnMaskedOption( ctx.Apply( this.AddOrDrop), ctx.Apply( this.Masked) );
	}

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => TSqlLanguageServices.Instance;
}

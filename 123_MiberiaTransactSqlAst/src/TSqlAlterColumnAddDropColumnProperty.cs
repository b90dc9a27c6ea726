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
/// ALTER COLUMN DROP property.
/// </summary>
public class TSqlAlterColumnAddDropColumnProperty : SqlAlterColumnAction
{
    /// <summary>The ADD or DROP keyword.</summary>
    public readonly TSqlAddDropKeyword AddOrDrop;

    /// <summary>The property that is added or dropped.</summary>
    public readonly Choice<TSqlPropertyKeyword, TSqlNotForReplicationOption> Property;

    /// <summary>The name of this type.</summary>
    public const string NodeName = "AlterColumnAddDropColumnProperty";
    /// <summary>
    /// Only read by the constructors as a discard, so each constructor touches this static before
    /// it sets any fields.
    /// </summary>
    private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

    /// <summary> Initialize an instance of <see cref="TSqlAlterColumnAddDropColumnProperty"/>.</summary>
    [ExcludeFromCodeCoverage]
    internal TSqlAlterColumnAddDropColumnProperty(TSqlAddDropKeyword addOrDrop, Choice<TSqlPropertyKeyword, TSqlNotForReplicationOption> property) : this(
        MemberValidation( addOrDrop, property ) ? addOrDrop : null! /* validated above */,
        property, 0 ) { }

    /// <summary>
    /// Property is a struct Choice, so its emptiness is checked through Value rather than by
    /// comparing the Choice itself to null. AddOrDrop is checked first.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlAddDropKeyword addOrDrop, Choice<TSqlPropertyKeyword, TSqlNotForReplicationOption> property)
    {
        // If both members are missing, only AddOrDrop is reported.
        var nullMember = addOrDrop == null ? nameof(AddOrDrop) : property.Value == null ? nameof(Property) : null;
        if (nullMember != null)
            throw new ArgumentNullException( nullMember, $"TSqlAlterColumnAddDropColumnProperty must not contain null members.");
        return true;
    }

    /// <summary> Initialize an instance of <see cref="TSqlAlterColumnAddDropColumnProperty"/>.</summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAlterColumnAddDropColumnProperty( TSqlAddDropKeyword addOrDrop, Choice<TSqlPropertyKeyword, TSqlNotForReplicationOption> property, int __filler )
		: base( 0 )
	{
        _ = InitToken; // please the compiler
		this.AddOrDrop = addOrDrop;
		this.Property = property;
	}
#pragma warning disable SA1137 // Explicit line pragma to ignore formatting issues after line break.
    /// <summary>Initializes a new instance of the <see cref="TSqlAlterColumnAddDropColumnProperty"/> class.</summary>
    /// <param name="addOrDrop">The <see cref="TSqlAddDropKeyword"/> of the clause.</param>
    /// <param name="property">Property <see cref="Property"/>.</param>
    [ExcludeFromCodeCoverage]
    internal TSqlAlterColumnAddDropColumnProperty(TSqlAddDropKeyword addOrDrop, Choice<TSqlPropertyKeyword, TSqlNotForReplicationOption> property, ref LocationInfo locationInfo) : this(
        ref locationInfo,
        MemberValidation( addOrDrop, property ) ? addOrDrop : null! /* validated above */,
        property ) { }
#pragma warning restore SA1137

    /// <summary>Initializes a new instance of the <see cref="TSqlAlterColumnAddDropColumnProperty"/> class.</summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAlterColumnAddDropColumnProperty( ref LocationInfo locationInfo, TSqlAddDropKeyword addOrDrop, Choice<TSqlPropertyKeyword, TSqlNotForReplicationOption> property )
        : base( ref locationInfo, false /* errorNode */)
    {
        _ = InitToken; // please the compiler
        this.AddOrDrop = addOrDrop;
        this.Property = property;
    }

    /// <summary>Initializes a new instance of the <see cref="TSqlAlterColumnAddDropColumnProperty"/> class.</summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAlterColumnAddDropColumnProperty( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError )
    {
        _ = InitToken; // please the compiler
    }

    /// <summary>
    /// Creates a new instance of the <see cref="TSqlAlterColumnAddDropColumnProperty"/> class which has an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlAlterColumnAddDropColumnProperty(Sequence<PlainAtom> text) : base(text)
    {
	    _ = InitToken;
    }

    /// <summary>Initializes a new instance of the <see cref="TSqlAlterColumnAddDropColumnProperty"/> class.</summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlAlterColumnAddDropColumnProperty(ref LocationInfo locationInfo) 
	    : base(ref locationInfo, true)
    {
	    _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlAlterColumnAddDropColumnProperty(PlainAtom node) : base(node)
    {
	    _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.AlterColumnAddDropColumnProperty;
    /// <summary>
    /// Gets or sets a child.
    /// </summary>
    /// <param name="index">0 = <see cref="AddOrDrop"/>, 1 = <see cref="Property"/>.</param>
    /// <param name="slot">The contents of the slot.</param>
    /// <returns>The index of the next slot, or -1 if there is no next slot.</returns>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        // Slot 1 is filled by the Choice itself, which writes whichever alternative it holds. An
        // index outside 0..1 throws.
        return index switch
        {
            0 => slot.Fill( (Atom)AddOrDrop ) ,
            1 => Property.Fill( ref slot ) ,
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
    private class NodeFactory : Factory<TSqlAlterColumnAddDropColumnProperty, Builder>
    {
        protected override TSqlAlterColumnAddDropColumnProperty CreateErrorNode(ref LocationInfo location)
            => new TSqlAlterColumnAddDropColumnProperty(ref location);
        protected override TSqlAlterColumnAddDropColumnProperty CreateErrorNode(Sequence<PlainAtom> text)
           => new TSqlAlterColumnAddDropColumnProperty(text);
        public override Builder CreateBuilder(TSqlAlterColumnAddDropColumnProperty node) => new Builder(node);
    }

    /// <summary>
    /// Exported through MEF. uniqueKey identifies this node type in the stream and must not collide
    /// with another type's key.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlAlterColumnAddDropColumnProperty>
    {
        public override long Key => uniqueKey;
        /// <summary>
        /// The Choice serializes itself after AddOrDrop. CreateObject reads in the same order using
        /// Choice.Read, so the two methods must stay paired.
        /// </summary>
        protected override void WriteChildren(TSqlAlterColumnAddDropColumnProperty node, SerializerContext ctx)
        {
            ctx.Write( node.AddOrDrop );
            node.Property.Serialize( ctx );
        }

        /// <summary>
        /// Uses the filler constructor, which skips MemberValidation. Values come back exactly as
        /// stored.
        /// </summary>
        protected override TSqlAlterColumnAddDropColumnProperty CreateObject(SerializerContext ctx)
        {
            var addOrDrop = (TSqlAddDropKeyword)ctx.Read()!;
            var property = Choice<TSqlPropertyKeyword, TSqlNotForReplicationOption>.Read( ctx );
            return new TSqlAlterColumnAddDropColumnProperty( addOrDrop, property, 0 );
        }
    }

    /// <summary>
    /// A flat attribute value class for updating instances of <see cref="TSqlAlterColumnAddDropColumnProperty"/>. Can be initialized with
    /// values from another node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlAlterColumnAddDropColumnProperty>
    {
        TSqlAddDropKeyword addOrDrop = null!;

        /// <summary>
        /// Default Choice until set. Without an origin, Build fails unless Property gets a value or
        /// the choice builder produces one.
        /// </summary>
        Choice<TSqlPropertyKeyword, TSqlNotForReplicationOption> property;

        public Builder(TSqlAlterColumnAddDropColumnProperty origin = null)
            : base(origin)
        {
            if (origin == null)
                return;
            this.addOrDrop = origin.AddOrDrop;
            this.property = origin.Property;
        }

        public override int TypeId => TSqlConstants.AlterColumnAddDropColumnProperty;

        public TSqlAddDropKeyword AddOrDrop
        {
            get { return this.addOrDrop; }
            set
            {
                if( Origin == null && value == null )
                    throw new ArgumentNullException(nameof(value), "AddOrDrop value can't be null.");
                this.addOrDrop = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Created lazily from the current Property the first time it is requested.
        /// </summary>
        ChoiceBuilder<TSqlPropertyKeyword, TSqlNotForReplicationOption>? propertyBuilder;

        public ChoiceBuilder<TSqlPropertyKeyword, TSqlNotForReplicationOption> PropertyBuilder
        {
            get { return this.propertyBuilder ??= CreateChoiceBuilder( property ); }
        }

        public Choice<TSqlPropertyKeyword, TSqlNotForReplicationOption> Property
        {
            get { return this.property; }
            set
            {
                // An empty Choice is allowed only with an origin, because Copy replaces a Choice
                // whose Kind is 0 with the origin's Property.
                if( Origin == null && value.Value == null )
                    throw new ArgumentNullException(nameof(value), "Property value can't be null.");
                this.property = value;
                this.SetModified();
                // The cached choice builder was seeded from the old value. Dropping it makes the
                // next PropertyBuilder access reflect the new value.
                propertyBuilder = null;
            }
        }

        /// <summary>
        /// A pending choice builder takes priority over the plain field, and its result is also
        /// written back into the field. So a later build without that builder still sees the value.
        /// </summary>
        protected override TSqlAlterColumnAddDropColumnProperty BuildImpl()
        {
            if (Origin != null)
                return Origin.Copy (addOrDrop, this.property = propertyBuilder?.Build()! ?? property, CopyTrackerToken);

            try
            {
                return TSqlEmit.Instance.AlterColumnAddDropColumnProperty(
                    addOrDrop,
                    this.property = propertyBuilder?.Build()! ?? property );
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
	public new static Factory<TSqlAlterColumnAddDropColumnProperty, Builder> Factory => factory ??= new NodeFactory();

	private const long uniqueKey = 639276723842045825;
	/// <summary>
	/// Returns a copy of this node with some different values.
	/// </summary>
	/// <param name="addOrDrop">May be null to use the value from this node.</param>
	/// <param name="property">May be null to use the value from this node.</param>
	/// <param name="trackerTokenSource">Optional copy tracking.</param>
	/// <returns></returns>
	[ExcludeFromCodeCoverage]
	public TSqlAlterColumnAddDropColumnProperty Copy(TSqlAddDropKeyword addOrDrop = default, Choice<TSqlPropertyKeyword, TSqlNotForReplicationOption> property = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
	{
		// A Choice with Kind 0 counts as not given and keeps this node's Property, much as a null
		// addOrDrop keeps AddOrDrop.
		var result = TSqlEmit.Instance.CreateAlterColumnAddDropColumnProperty( addOrDrop ?? this.AddOrDrop, property.Kind != (0) ? property : this.Property );
        this.TrackCopy (result, trackerTokenSource);
        return result;
	}

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		// Both children pass through the replacer context before a new node is created.
		return TSqlEmit.Instance.CreateAlterColumnAddDropColumnProperty( ctx.Apply( this.AddOrDrop) , ctx.Apply( this.Property) );
	}

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => TSqlLanguageServices.Instance;
}

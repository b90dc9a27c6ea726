/*
 * Holds one parsed drop-partition clause as a node with six readonly members: Drop, Default,
 * Partition, IfExists, Value and Cascade, in that slot order. Drop and Partition are required; the
 * other four are Option wrappers that may be empty. Nodes come from the validating constructors,
 * from the nested factory for error nodes, from Copy and Replace through GPEmit, or from the
 * Serializer, which writes and reads the members in slot order. The Builder edits a node through
 * nullable keyword flags and member slots. Its BuildImpl either copies the origin node with the
 * changes or asks GPEmit for a fresh node.
 */
namespace Miberia.GP.Sql.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

public class GPDropPartition : GPPartitionAction
{
	public readonly SqlKeyword Drop;
	public readonly Option<SqlKeyword> Default;
	public readonly SqlKeyword Partition;
	public readonly Option<SqlIfNotExists> IfExists;
	public readonly Option<GPAlterPartitionChoiceValue> Value;
	public readonly Option<SqlKeyword> Cascade;
	public const string NodeName = "DropPartition";

	#region Constructors
	/// <summary>
	/// MemberValidation runs inside the this(...) argument list, so the check happens before any
	/// field is assigned. It either throws or returns true, so the conditional always passes drop
	/// through unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal GPDropPartition( SqlKeyword drop, Option<SqlKeyword> @default, SqlKeyword partition, Option<SqlIfNotExists> ifExists, Option<GPAlterPartitionChoiceValue> value, Option<SqlKeyword> cascade )
	  : this( MemberValidation( drop, partition ) ? drop : null, @default, partition, ifExists, value, cascade, 0 )
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation( SqlKeyword drop, SqlKeyword partition )
	{
		// Only the first missing required member is reported: if both are null, the exception
		// names Drop.
		string missingMember = drop == null ? "Drop"
			 : partition == null ? "Partition"
			 : null;
		if( missingMember != null )
		{
			throw new System.ArgumentNullException( missingMember, "GPDropPartition must not contain null members." );
		}
		return true;
	}

	/// <summary>
	/// The unused int only makes this signature differ from the internal constructor. This
	/// constructor assigns fields without any null check, and it is the path the Serializer takes.
	/// </summary>
	[ExcludeFromCodeCoverage] protected GPDropPartition(
		 SqlKeyword drop,
		 Option<SqlKeyword> @default,
		 SqlKeyword partition,
		 Option<SqlIfNotExists> ifExists,
		 Option<GPAlterPartitionChoiceValue> value,
		 Option<SqlKeyword> cascade,
		 int __filler ) : base( 0 )
	{
		this.Drop = drop;
		this.Default = @default;
		this.Partition = partition;
		this.IfExists = ifExists;
		this.Value = value;
		this.Cascade = cascade;
	}

	/// <summary>
	/// Applies the same required-member validation as the first constructor, but also hands the
	/// source location by reference to the base.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal GPDropPartition( SqlKeyword drop, Option<SqlKeyword> @default, SqlKeyword partition, Option<SqlIfNotExists> ifExists, Option<GPAlterPartitionChoiceValue> value, Option<SqlKeyword> cascade, ref LocationInfo locationInfo )
	  : this( ref locationInfo, MemberValidation( drop, partition ) ? drop : null, @default, partition, ifExists, value, cascade )
	{
	}

	/// <summary>
	/// Passes false as isError, so a node built from real parts is not flagged as an error node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected GPDropPartition( ref LocationInfo locationInfo, SqlKeyword drop, Option<SqlKeyword> @default, SqlKeyword partition, Option<SqlIfNotExists> ifExists, Option<GPAlterPartitionChoiceValue> value, Option<SqlKeyword> cascade )
	  : base( ref locationInfo, false )
	{
		this.Drop = drop;
		this.Default = @default;
		this.Partition = partition;
		this.IfExists = ifExists;
		this.Value = value;
		this.Cascade = cascade;
	}

	[ExcludeFromCodeCoverage]
	protected GPDropPartition( ref LocationInfo locationInfo, bool isError )
	  : base( ref locationInfo, isError )
	{
	}

	/// <summary>
	/// Builds from raw text atoms on the factory's error path. No member is assigned, so all six
	/// keep their default values.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal GPDropPartition( Sequence<PlainAtom> text )
	  : base( text )
	{
	}
	/// <summary>
	/// Passes true as isError and assigns no members; this is the location-based error node the
	/// factory creates.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal GPDropPartition( ref LocationInfo locationInfo )
	  : base( ref locationInfo, true )
	{
	}

	[ExcludeFromCodeCoverage]
	protected GPDropPartition( PlainAtom node )
	  : base( node )
	{
	}
	#endregion Constructors

	[ExcludeFromCodeCoverage]
	protected override int AstType => GPConstants.DropPartition;

	/// <summary>
	/// Maps indexes 0 through 5 to the members in declaration order, matching SlotCount. Optional
	/// members delegate to the Option's own Fill. Any other index throws ArgumentException.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot( int index, ref Slot slot )
	{
		switch( index )
		{
			case 0: return slot.Fill( Drop );
			case 1: return Default.Fill( ref slot );
			case 2: return slot.Fill( Partition );
			case 3: return IfExists.Fill( ref slot );
			case 4: return Value.Fill( ref slot );
			case 5: return Cascade.Fill( ref slot );
			default: throw new System.ArgumentException( "Index out of bounds" );
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 6;

	/// <summary>
	/// Supplies error nodes for both the location case and the text case, plus builders seeded with
	/// an existing node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<GPDropPartition, Builder>
	{
		#region Methods

		protected override GPDropPartition CreateErrorNode( ref LocationInfo location )
		{
			return new GPDropPartition( ref location );
		}
		protected override GPDropPartition CreateErrorNode( Sequence<PlainAtom> text )
		{
			return new GPDropPartition( text );
		}

		public override Builder CreateBuilder( GPDropPartition node )
		{
			return new Builder( node );
		}
		#endregion Methods
	} // Factory

	private static NodeFactory factory;

	[ExcludeFromCodeCoverage]
	public static Factory<GPDropPartition, Builder> Factory
	{
		get
		{
			// The factory is created on first access and reused afterwards.
			return factory ?? (factory = new NodeFactory());
		}
	}

	/// <summary>
	/// Each argument left null keeps this node's current member, and Drop and Partition always
	/// carry over. For the two keyword flags, true inserts the stock Default or Cascade keyword and
	/// false empties the member. For example, Copy(cascade: false) on a node with Cascade yields
	/// the same clause without it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public GPDropPartition Copy( bool? @default = null, Option<SqlIfNotExists>? ifExists = null, Option<GPAlterPartitionChoiceValue>? value = null, bool? cascade = null, ICopyTrackerTokenSource trackerTokenSource = null )
	{
		GPDropPartition copy = GPEmit.Instance.CreateDropPartition(
			Drop,
			@default.HasValue ? (@default.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Default : Option.Empty) : Default,
			Partition,
			ifExists.HasValue ? ifExists.Value : IfExists,
			value.HasValue ? value.Value : Value,
			cascade.HasValue ? (cascade.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Cascade : Option.Empty) : Cascade );
		// Records the link between this node and its copy, using the optional token source.
		this.TrackCopy( copy, trackerTokenSource );
		return copy;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace( ReplacerContext ctx )
	{
		// Every member, required ones included, passes through the replacer context, so a
		// substitution can reach any slot. The result is built through GPEmit rather than a
		// constructor.
		return GPEmit.Instance.CreateDropPartition( ctx.Apply<SqlKeyword>( Drop ), ctx.Apply<SqlKeyword>( Default ), ctx.Apply<SqlKeyword>( Partition ), ctx.Apply<SqlIfNotExists>( IfExists ), ctx.Apply<GPAlterPartitionChoiceValue>( Value ), ctx.Apply<SqlKeyword>( Cascade ) );
	}

	private const long uniqueKey = 639276723827848624L;

	/// <summary>
	/// Serializer for GPDropPartition Objects.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<GPDropPartition>
	{
		/// <summary>
		/// Unique key for GPDropPartition Objects..
		/// </summary>
		public override long Key => uniqueKey;

		/// <summary>
		/// Serializes the members of the object.
		/// </summary>
		/// <param name="ctx">An instance of <see cref="SerializerContext"/> encapsulating the serializer context.</param>
		/// <exception cref="System.ArgumentNullException">Thrown when <paramref name="ctx"/> is null.</exception>
		/// <exception cref="System.IO.IOException">Thrown when an I/O error occurs.</exception>
		protected override void WriteChildren( GPDropPartition node, SerializerContext ctx )
		{
			// This write order must stay identical to the read order in CreateObject; changing one
			// without the other misaligns every later member.
			ctx.Write( node.Drop );
			node.Default.Serialize( ctx );
			ctx.Write( node.Partition );
			node.IfExists.Serialize( ctx );
			node.Value.Serialize( ctx );
			node.Cascade.Serialize( ctx );
		}

		/// <summary>
		/// Creates an instance of GPDropPartition.
		/// </summary>
		/// <param name="ctx">Current serializer context.</param>
		/// <returns>An instance of GPDropPartition.</returns>
		/// <exception cref="System.ArgumentNullException">Thrown when <paramref name="ctx"/> is null.</exception>
		/// <exception cref="System.IO.IOException">Thrown when an I/O error occurs.</exception>
		protected override GPDropPartition CreateObject( SerializerContext ctx )
		{
			// Reads the members in the order WriteChildren wrote them. It uses the filler
			// constructor, so deserialized members skip the null validation.
			return new GPDropPartition( (SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read( ctx ), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read( ctx ), Option<GPAlterPartitionChoiceValue>.Read( ctx ), Option<SqlKeyword>.Read( ctx ), 0 );
		}
	} // Serializer

	/// <summary>
	/// Builder pattern for GPDropPartition.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<GPDropPartition>
	{
		/// <summary>
		/// For the keyword flags, null means unset, which keeps the origin's member when copying.
		/// True means the keyword is present and false means it is absent.
		/// </summary>
		private bool? @default;
		private BaseBuilder.Member<SqlIfNotExists> ifExists;
		private BaseBuilder.Member<GPAlterPartitionChoiceValue> value;
		private bool? cascade;

		public Builder( GPDropPartition origin = null ) : base( origin )
		{
			if( origin != null )
			{
				// Because the assignment sits inside the HasValue check, the flag can only become
				// true here. An origin without the keyword leaves the flag null.
				if( origin.Default.HasValue )
					@default = origin.Default.HasValue;
				if( origin.IfExists.HasValue )
					this.ifExists.Value = origin.IfExists.Value;
				if( origin.Value.HasValue )
					this.value.Value = origin.Value.Value;
				if( origin.Cascade.HasValue )
					cascade = origin.Cascade.HasValue;
			}
		}

		public override int TypeId { get { return GPConstants.DropPartition; } }

		public bool? Default
		{
			get
			{
				return @default;
			}
			set
			{
				@default = value;
				// Plain flags mark the builder modified directly, whereas the Member-backed
				// setters pass the builder into SetValue instead.
				base.SetModified();
			}
		}

		public SqlIfNotExists IfExists
		{
			get
			{
				return this.ifExists.Value;
			}
			set
			{
				this.ifExists.SetValue( value, this );
			}
		}

		/// <summary>
		/// Returns a nested builder for the IfExists slot. At build time a nested builder's output
		/// takes precedence over a value assigned directly, following the ?? order in BuildImpl.
		/// </summary>
		public TBuilder GetIfExistsBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder<SqlIfNotExists, TNode, TBuilder>( factory, ref this.ifExists );
		}

		public void SetIfExistsBuilder<TNode>( IAstBuilder<TNode> builder ) where  TNode : SqlIfNotExists
		{
			this.ifExists.SetBuilder( builder, this );
		}

		public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
		{
			// The proxy reaches the field through a static ref lambda, so edits made through the
			// proxy change this builder's own slot.
			return CreateMemberProxy<Builder, SqlIfNotExists>( this, static builder => ref builder.ifExists );
		}

		public GPAlterPartitionChoiceValue Value
		{
			get
			{
				return this.value.Value;
			}
			set
			{
				this.value.SetValue( value, this );
			}
		}

		public TBuilder GetValueBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TNode : GPAlterPartitionChoiceValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder<GPAlterPartitionChoiceValue, TNode, TBuilder>( factory, ref this.value );
		}

		/// <summary>
		/// Convenience overload that uses the default factory of GPAlterPartitionChoiceValue.
		/// </summary>
		public GPAlterPartitionChoiceValue.Builder GetValueBuilder()
		{
			return this.GetValueBuilder( GPAlterPartitionChoiceValue.Factory );
		}

		public void SetValueBuilder<TNode>( IAstBuilder<TNode> builder ) where  TNode : GPAlterPartitionChoiceValue
		{
			this.value.SetBuilder( builder, this );
		}

		public MemberProxy<GPAlterPartitionChoiceValue> GetValueSlot()
		{
			return CreateMemberProxy<Builder, GPAlterPartitionChoiceValue>( this, static builder => ref builder.value );
		}

		public bool? Cascade
		{
			get
			{
				return cascade;
			}
			set
			{
				cascade = value;
				base.SetModified();
			}
		}

		protected override GPDropPartition BuildImpl()
		{
			// With an origin, the build goes through Copy, so null flags keep the origin's
			// keywords. IfExists and Value are always passed wrapped, with a nested builder's
			// result taking precedence over the stored value.
			if( Origin != null )
			{
				return Origin.Copy( @default, Option.New(this.ifExists.Builder?.Build() ?? this.ifExists.Value), Option.New(this.value.Builder?.Build() ?? this.value.Value), cascade, this.CopyTrackerToken );
			}
			try
			{
				// Without an origin, GPEmit receives the flags, the members and the builder's
				// comments. An ArgumentNullException thrown for a missing member is turned into
				// the builder's missing-member exception.
				return GPEmit.Instance.DropPartition( @default, this.ifExists.Builder?.Build() ?? this.ifExists.Value, this.value.Builder?.Build() ?? this.value.Value, cascade, base.Comments );
			}
			catch( System.ArgumentNullException ex )
			{
				throw this.GetMissingMemberException( ex );
			}
		}
	}
}

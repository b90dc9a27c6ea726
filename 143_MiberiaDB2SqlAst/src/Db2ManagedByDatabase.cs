/*
 * Models a DB2 MANAGED BY DATABASE clause as an immutable syntax-tree node. It holds the MANAGED
 * and BY keywords (passed to the base class), a DATABASE keyword, a required sequence of
 * containers and an optional size-attributes member. The public-path constructors reject null
 * required members before any field is set, while the filler and error-node constructors skip that
 * check. Slot access, serialization and deserialization all walk the children in one fixed order.
 * Copy, Replace and the nested Builder never mutate a node; each produces a new one through
 * Db2Emit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Represents a MANAGED BY DATABASE clause.
	/// </summary>
	/// <remarks>
	///   <para>
	///     This <see cref="Compound"/> node represents a <see cref="Db2ManagedByDatabase"/> syntax construct.
	///     For reference, a <see cref="Db2ManagedByDatabase"/> construct may consist of the following members:
	///     <see cref="Db2Keyword.MANAGED"/>, <see cref="SqlKeyword.By"/>, <see cref="SqlKeyword.Database"/>, <see cref="UsingContainers"/>
	///     and <see cref="SizeAttributes"/>.
	///   </para>
	///   <para>
	///     To create instance of this node you may use the factory class <see cref="Factory"/>.
	///   </para> 
	/// </remarks>
	public class Db2ManagedByDatabase: Db2ManagedBy
	{
		/// <summary>
		/// Gets the string value that identifies a <see cref="Db2ManagedByDatabase"/> node.
		/// </summary>
		/// <value>The string value "ManagedByDatabase".</value>
		public const string NodeName = "ManagedByDatabase";

		/// <summary>
		/// Represents the database keyword
		/// </summary>
		public readonly SqlKeyword Database;
		/// <summary>
		/// Represents the containers of the clause
		/// </summary>
		public readonly Sequence<Db2DatabaseContainer> UsingContainers;
		/// <summary>
		/// Represents the size attributes
		/// </summary>
		public readonly Option<Db2SizeAttributes> SizeAttributes;

		/// <summary>
		/// Stays null until the Factory getter first runs, then holds that single NodeFactory for
		/// every later call.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to tag this node type's serialized records.
		/// </summary>
		private const long uniqueKey = 639276723740795409L;

		#region Constructors

		/// <summary>
		/// MemberValidation runs inside the chained-constructor argument, so nulls are rejected
		/// before the base constructor executes. It either throws or returns true, so mANAGED
		/// passes through unchanged. SizeAttributes is an Option and is not checked.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		internal Db2ManagedByDatabase(Db2Keyword mANAGED, SqlKeyword by, SqlKeyword database, Sequence<Db2DatabaseContainer> usingContainers, Option<Db2SizeAttributes> sizeAttributes)
			: this(MemberValidation(mANAGED,by,database,usingContainers) ? mANAGED : null, by, database, usingContainers, sizeAttributes,0)
		{
		}

		/// <summary>
		/// Reports only the first null found, checked in the order MANAGED, By, Database,
		/// UsingContainers. For example, if both by and database are null, the exception names
		/// "By".
		/// </summary>
		[ExcludeFromCodeCoverage()]
		private static bool MemberValidation(Db2Keyword mANAGED, SqlKeyword by, SqlKeyword database, Sequence<Db2DatabaseContainer> usingContainers)
		{
			string __messageParameter = mANAGED == null?"MANAGED":
				by == null?"By":
				database == null?"Database":
				usingContainers == null?"UsingContainers":
				null;
			if(__messageParameter != null)
			{
				throw new ArgumentNullException(__messageParameter,"Db2ManagedByDatabase must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The trailing int only makes this overload distinct from the validating one. It stores
		/// the members without any null check, which is what CreateObject relies on.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected Db2ManagedByDatabase(Db2Keyword mANAGED, SqlKeyword by, SqlKeyword database, Sequence<Db2DatabaseContainer> usingContainers, Option<Db2SizeAttributes> sizeAttributes, int __filler)
			: base(mANAGED, by,0)
		{
			this.Database = database;
			this.UsingContainers = usingContainers;
			this.SizeAttributes = sizeAttributes;
		}

		/// <summary>
		/// Same validation as the plain internal constructor, but it also passes the source
		/// location to the base class.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		internal Db2ManagedByDatabase(Db2Keyword mANAGED, SqlKeyword by, SqlKeyword database, Sequence<Db2DatabaseContainer> usingContainers, Option<Db2SizeAttributes> sizeAttributes, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(mANAGED,by,database,usingContainers) ? mANAGED : null, by, database, usingContainers, sizeAttributes)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected Db2ManagedByDatabase(ref LocationInfo locationInfo, Db2Keyword mANAGED, SqlKeyword by, SqlKeyword database, Sequence<Db2DatabaseContainer> usingContainers, Option<Db2SizeAttributes> sizeAttributes)
			: base(ref locationInfo, mANAGED, by)
		{
			this.Database = database;
			this.UsingContainers = usingContainers;
			this.SizeAttributes = sizeAttributes;
		}

		/// <summary>
		/// Error-node constructor that leaves Database, UsingContainers and SizeAttributes at their
		/// default values.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected Db2ManagedByDatabase(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Returns instance of <see cref="Db2ManagedByDatabase"/>
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected internal Db2ManagedByDatabase(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Used by NodeFactory.CreateErrorNode to build an error node at a location; the base
		/// receives isError set to true.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected internal Db2ManagedByDatabase(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected Db2ManagedByDatabase(PlainAtom node): base(node)
		{
		}

		#endregion Constructors

		#region Common Properties

		[ExcludeFromCodeCoverage()]
		protected override int AstType
		{
			get
			{
				return Db2Constants.ManagedByDatabase;
			}
		}

		#endregion Common Properties

		#region Serialization

		/// <summary>
		/// Indices 0 to 4 must stay aligned with SlotCount and with the order in WriteChildren and
		/// CreateObject. Adding a member means updating all four places together.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.MANAGED);
				case 1:
					return slot.Fill(this.By);
				case 2:
					return slot.Fill(this.Database);
				case 3:
					// The sequence and the option fill the slot themselves, and their return value
					// is passed straight back.
					return this.UsingContainers.Fill(ref slot);
				case 4:
					return this.SizeAttributes.Fill(ref slot);
				default:
					// Any index outside 0..4 ends up here.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage()]
		protected override int SlotCount
		{
			get
			{
				return 5;
			}
		}

		[ExcludeFromCodeCoverage()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<Db2ManagedByDatabase>
		{
			public override long Key
			{
				get
				{
					return Db2ManagedByDatabase.uniqueKey;
				}
			}
			
			/// <summary>
			/// The write order must match the read order in CreateObject exactly, or deserialized
			/// nodes get their members swapped.
			/// </summary>
			protected override void WriteChildren(Db2ManagedByDatabase node, SerializerContext ctx)
			{
				ctx.Write(node.MANAGED);
				ctx.Write(node.By);
				ctx.Write(node.Database);
				node.UsingContainers.Serialize(ctx);
				node.SizeAttributes.Serialize(ctx);
			}

			protected override Db2ManagedByDatabase CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the reads consume the stream in the
				// same order WriteChildren wrote it. The filler overload means no null validation
				// is done on deserialized data.
				return new Db2ManagedByDatabase((Db2Keyword)ctx.Read(),(SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(), Sequence<Db2DatabaseContainer>.Read(ctx), Option<Db2SizeAttributes>.Read(ctx),0);
			}
		}

		#endregion Serialization

		#region Node Factory

		/// <summary>
		/// Gets the factory for this node.
		/// </summary>
		/// <value>
		/// A instance of <see cref="Factory"/> that can be used
		/// to build this node.
		/// </value>
		[ExcludeFromCodeCoverage()]
		public static Factory<Db2ManagedByDatabase,Db2ManagedByDatabase.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		[ExcludeFromCodeCoverage()]
		private class NodeFactory: Factory<Db2ManagedByDatabase,Builder>
		{
			protected override Db2ManagedByDatabase CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ManagedByDatabase(ref location);
			}
			
			protected override Db2ManagedByDatabase CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ManagedByDatabase(text);
			}
			
			public override Builder CreateBuilder(Db2ManagedByDatabase node)
			{
				return new Builder(node);
			}
		}

		#endregion Node Factory

		#region Copy Methods

		[ExcludeFromCodeCoverage()]
		protected override Db2ManagedBy CopyManagedBy(ICopyTrackerTokenSource trackerTokenSource)
		{
			// Passing null for both overrides makes Copy keep the current containers and size
			// attributes.
			return this.Copy(null,null,trackerTokenSource);
		}

		[ExcludeFromCodeCoverage()]
		public Db2ManagedByDatabase Copy(Sequence<Db2DatabaseContainer> usingContainers = null, Option<Db2SizeAttributes>? sizeAttributes = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null usingContainers keeps the current sequence. A null sizeAttributes keeps the
			// current option, while any supplied Option, even an empty one, replaces it. The
			// keywords are always taken from this node.
			Db2ManagedByDatabase tNode = Db2Emit.Instance.CreateManagedByDatabase(this.MANAGED, this.By, this.Database, usingContainers ?? this.UsingContainers, sizeAttributes.HasValue ? sizeAttributes.Value : this.SizeAttributes);
			// Records the new node as a copy of this one against the given token source.
			this.TrackCopy(tNode, trackerTokenSource);
			return tNode;
		}

		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to each member in slot order and emits a new node from
			// the results.
			return Db2Emit.Instance.CreateManagedByDatabase(ctx.Apply(this.MANAGED), ctx.Apply(this.By), ctx.Apply(this.Database), ctx.Apply(this.UsingContainers), ctx.Apply(this.SizeAttributes));
		}

		#endregion Copy Methods

		#region Builder

		/// <summary>
		/// Represents a mutable <see cref="Db2ManagedByDatabase"/> object. 
		/// </summary>
		/// <remarks>
		///   <para>
		///     This type is part of the framework's code factory infrastructure and 
		///     is used to construct <see cref="Db2ManagedByDatabase"/> objects.
		///     For more flexible options for working with <see cref="Db2ManagedByDatabase"/> objects
		///     see members of the <see cref="Factory"/> type.
		///   </para>
		/// </remarks>
		[ExcludeFromCodeCoverage()]
		public class Builder : CompoundBuilder<Db2ManagedByDatabase>
		{
			/// <summary>
			/// Either this plain sequence or the lazily made usingContainersBuilder supplies the
			/// containers. BuildImpl prefers the builder when one exists.
			/// </summary>
			Sequence<Db2DatabaseContainer> usingContainers;
			SequenceBuilder<Db2DatabaseContainer> usingContainersBuilder;
			/// <summary>
			/// Holds either a concrete value or a nested builder for the optional size attributes.
			/// </summary>
			BaseBuilder.Member<Db2SizeAttributes> sizeAttributes;

			public Builder(Db2ManagedByDatabase origin = null)
				: base(origin)
			{
				// Without an origin, every member starts at its default value.
				if (origin != null)
				{
					this.usingContainers = origin.UsingContainers;
					// Copies the size attributes only when the origin has one; otherwise the
					// member stays unset.
					if(origin.SizeAttributes.HasValue)
					{
						this.sizeAttributes.Value = origin.SizeAttributes.Value;
					}
				}
			}

			public override int TypeId
			{
				get
				{
					return Db2Constants.ManagedByDatabase;
				}
			}

			public SequenceBuilder<Db2DatabaseContainer> UsingContainersBuilder
			{
				get
				{
					// The first access seeds a sequence builder from the current usingContainers,
					// and later accesses reuse it.
					return this.usingContainersBuilder ?? (this.usingContainersBuilder = base.CreateSequenceBuilder(this.usingContainers));
				}
			}

			public Sequence<Db2DatabaseContainer> UsingContainers
			{
				get
				{
					return this.usingContainers;
				}
				set
				{
					this.usingContainers = value;
					this.SetModified();
					// Drops the sequence builder so that BuildImpl uses the newly assigned
					// sequence instead of stale builder contents.
					this.usingContainersBuilder = null;
				}
			}

			public Db2SizeAttributes SizeAttributes
			{
				get
				{
					return this.sizeAttributes.Value;
				}
				set
				{
					// SetValue receives this builder, so the member can update builder state when
					// the value changes.
					this.sizeAttributes.SetValue(value, this);
				}
			}

			public TBuilder GetSizeAttributesBuilder<TNode,TBuilder> (IBuilderFactory<TNode,TBuilder> factory)
				where TNode:Db2SizeAttributes
				where TBuilder:BaseBuilder, IAstBuilder<TNode>
			{
				// The member is passed by ref so that a builder created from the factory can be
				// stored back into the field.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.sizeAttributes);
			}

			public void SetSizeAttributesBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode:Db2SizeAttributes
			{
				this.sizeAttributes.SetBuilder(builder, this);
			}

			public MemberProxy<Db2SizeAttributes> GetSizeAttributesSlot()
			{
				// The lambda returns a reference to the field, so the proxy reads and writes this
				// builder's own member.
				return CreateMemberProxy<Builder, Db2SizeAttributes>(this, builder => ref builder.sizeAttributes);
			}

			protected override Db2ManagedByDatabase BuildImpl()
			{
				if (this.Origin != null)
				{
					// With an origin, the keywords come from the origin through Copy. Any pending
					// nested builders win over stored values, and the size attributes are wrapped
					// in Option.New before being passed on.
					return this.Origin.Copy(this.usingContainersBuilder?.Build() ?? this.usingContainers, Option.New(this.sizeAttributes.Builder?.Build() ?? this.sizeAttributes.Value), this.CopyTrackerToken);
				}
				else
				{
        				try
        				{
          					// Without an origin, the node is emitted from only the containers, the
          					// size attributes and the builder's comments.
          					return Db2Emit.Instance.ManagedByDatabase(this.usingContainersBuilder?.Build() ?? this.usingContainers, this.sizeAttributes.Builder?.Build() ?? this.sizeAttributes.Value, this.Comments);
        				}
        				catch(ArgumentNullException __exception)
        				{
          					// Turns an ArgumentNullException from the emit call into the builder's
          					// missing-member exception.
          					throw this.GetMissingMemberException(__exception);
        				}
  				}
			}
		}
		#endregion
	}
}

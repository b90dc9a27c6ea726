/*
 * Models the Spark SQL ALTER TABLE action that sets a table location as an AST node with two
 * readonly children: the SET keyword and a SparkLocation. It follows the same construction, copy,
 * replace and serialization pattern as SparkRenamePartition. New nodes come from SparkEmit through
 * Copy, Replace or the nested Builder, which exposes only the location and never passes a Set
 * keyword. The nested Serializer writes Set and then Location and reads them back in that order,
 * and GetSlot exposes them at index 0 and 1.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;



using Miberia.AnsiSql.AST;



namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	public class SparkSetLocation
	  :SqlAlterTableAction, ISparkAst
	{
		#region Node Definition
		// Node type implementation
		public readonly SqlKeyword Set;
		public readonly SparkLocation Location;

		public const string NodeName = "SetLocation";

		#region Constructors

		// This is the constructor that gets called by the static factory.
		[ExcludeFromCodeCoverage]
		internal SparkSetLocation(SqlKeyword set, SparkLocation location)
			:this(MemberValidation(set, location) ? set : null, location, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException naming Set when set is null, otherwise naming Location when
		/// location is null. Returning true lets the constructor initializer call it before
		/// delegating.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword set, SparkLocation location)
		{
			string emptyMemberName = set == null ? "Set" : location == null ? "Location" :  null;
			if (emptyMemberName != null)
				throw new ArgumentNullException(emptyMemberName, "SparkSetLocation must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns without validation; the unused int parameter only tells this overload apart from
		/// the validating one, and the Serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkSetLocation(SqlKeyword set, SparkLocation location, int __filler)
			: base(0)
		{
			// Reading the static InitToken makes sure this class's static initializer has run
			// before the node is used.
			_ = InitToken;
			// Members initialization
			Set = set;
			Location = location;
		}


		/// <summary>
		/// Validates in the initializer argument list, then passes the location to the base with
		/// isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkSetLocation(SqlKeyword set, SparkLocation location, ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(set, location) ? set : null, location)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SparkSetLocation(ref LocationInfo locationInfo, SqlKeyword set, SparkLocation location)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			// Members initialization
			Set = set;
			Location = location;
		}

		/// <summary>
		/// This and the following constructors leave Set and Location null. Factory1108 uses the
		/// LocationInfo-only and text overloads to create error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkSetLocation(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal SparkSetLocation(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal SparkSetLocation(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected SparkSetLocation(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SparkConstants.SetLocation;
			}
		}

		/// <summary>
		/// Slot order matches the field and serializer order, and indexes other than 0 and 1 throw.
		/// SlotCount must stay at 2 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Set);
				case 1: return slot.Fill(Location);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		#region Factory

		/// <summary>
		/// The factory is created on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SparkSetLocation, Builder> Factory
		{
			get
			{
				if (factory == null)
					factory = new Factory1108();
				return factory;
			}
		}

		#endregion

		#region Copy

	/// <summary>
	/// Set is always reused, and a null location keeps the current Location, so Copy() gives a node
	/// with the same two children. TrackCopy then records the copy with the optional token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
    public SparkSetLocation Copy(SparkLocation location = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
    	var result = SparkEmit.Instance.CreateSetLocation(Set, location ?? Location);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

		#endregion

		#region Replace

		/// <summary>
		/// Builds a new node from the replacer's results for Set and Location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreateSetLocation(ctx.Apply(Set), ctx.Apply(Location));
		}

		#endregion

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return SparkLanguageServices.Instance;
			}
		}

		#endregion
		/// <summary>
		/// Hides the inherited InitToken with the Spark one that the constructors read.
		/// </summary>
		new static private readonly Nil InitToken = SparkLanguageServices.InitToken;
		private static Factory1108 factory = null;
		[ExcludeFromCodeCoverage]
		private class Factory1108 : Factory<SparkSetLocation, Builder>
		{

			protected override SparkSetLocation CreateErrorNode(ref LocationInfo location)
			{
				return new SparkSetLocation(ref location);
			}

			protected override SparkSetLocation CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkSetLocation(text);
			}

			public override Builder CreateBuilder(SparkSetLocation node)
			{
				return new Builder(node);
			}
		}

		#region Serialization
		/// <summary>
		/// The Serializer reports this value as its Key.
		/// </summary>
		const long uniqueKey = 638352127333610103;
		/// <summary>
		/// The serializer class for this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkSetLocation>
		{
			public override long Key { get { return SparkSetLocation.uniqueKey; } }

			/// <summary>
			/// Must be written in the order CreateObject reads: Set, then Location.
			/// </summary>
			protected override void WriteChildren(SparkSetLocation node, SerializerContext ctx)
			{
				// Directly write the objects to the given Stream.
				ctx.Write<SqlKeyword>(node.Set);
				ctx.Write<SparkLocation>(node.Location);
			}

			/// <summary>
			/// Uses the filler constructor, so the null checks of MemberValidation are skipped on
			/// read.
			/// </summary>
			protected override SparkSetLocation CreateObject(SerializerContext ctx)
			{
				// Read again all the objects...
				// and put them back into one object
				return new SparkSetLocation(
					(SqlKeyword)ctx.Read(),
					(SparkLocation)ctx.Read(), 0);
			}
		}

		#endregion

		#region Builder
		/// <summary>
		/// The builder for this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder
		  : CompoundBuilder<SparkSetLocation>
		{
			/// <summary>
			/// The only editable member; Set is not held by the builder.
			/// </summary>
			private Member<SparkLocation> location;

			/// <summary>
			/// With an origin, the location starts as that node's Location.
			/// </summary>
			public Builder(SparkSetLocation origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					location.Value = origin.Location;

				}
			}

			public override int TypeId
			{
				get
				{
					return SparkConstants.SetLocation;
				}
			}

			public SparkLocation Location
			{
				get
				{
					return location.Value;
				}
				set
				{
					// Null is rejected before SetValue is called.
					location.SetValue(value ?? throw new ArgumentNullException("value", "Location value can't be null."), this);
				}
			}

			/// <summary>
			/// Returns a sub-builder for the location member, made by the given factory through the
			/// base GetBuilder on the field by reference.
			/// </summary>
			public TBuilder GetLocationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SparkLocation
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SparkLocation, TNode, TBuilder>(factory, ref location);
			}

			public void SetLocationBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SparkLocation
			{
				location.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns a proxy bound to the location field through a ref-returning lambda.
			/// </summary>
			public MemberProxy<SparkLocation> GetLocationSlot()
			{
				return CreateMemberProxy(this, (SparkSetLocation.Builder builder) => ref builder.location);
			}

			/// <summary>
			/// Reads the location with location.GetValue() on both paths. With an origin it goes
			/// through Copy, which keeps the origin's Set; otherwise it goes through
			/// SparkEmit.SetLocation with the collected Comments.
			/// </summary>
			protected override SparkSetLocation BuildImpl()
			{
				if (this.Origin != null)
				{
					return Origin.Copy(location.GetValue(), CopyTrackerToken);
				}
				else
				{
					try
					{
						return SparkEmit.Instance.SetLocation(location.GetValue(), Comments);
					}
					catch (ArgumentNullException ex)
					{
						// An ArgumentNullException raised while creating the node is converted by
						// GetMissingMemberException and thrown instead.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}

		#endregion
		
	}
}

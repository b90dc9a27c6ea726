/*
 * An immutable syntax-tree node that holds one required schema element and one optional location
 * value, and exposes them as two indexed child slots: 0 for Value and 1 for LocationValue. New
 * instances come from three paths: the mutable Builder, the Serializer reading data back, and Copy
 * or Replace, which go through Db2Emit. A lazily created factory makes error nodes and builders
 * for this type. The Serializer writes and reads the children in the same order, and the Builder
 * can seed itself from an existing node and then rebuild it through Copy.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Zenletia.Common.Serialization;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>UriNoNamespaceLocation</summary>
	public class Db2XmlSchemaUriNoNamespaceLocation : Db2XmlSchemaElement
	{

		/// <summary>
		/// MemberValidation either throws or returns true, so the ternary's null branch never runs.
		/// It exists only to run the check inside the constructor initializer, ahead of the chained
		/// call.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2XmlSchemaUriNoNamespaceLocation(Db2XmlSchemaElement value, Option<Db2XmlSchemaUriLocationValue> locationValue) : this( MemberValidation( value )? value: null, locationValue, 0 )
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation( Db2XmlSchemaElement value ) {
			if (value == null) {
				throw new ArgumentNullException("Value", "Db2XmlSchemaUriNoNamespaceLocation must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only separates this overload from the validating one. Callers
		/// that reach it directly, such as the serializer, skip the null check on value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2XmlSchemaUriNoNamespaceLocation(Db2XmlSchemaElement value, Option<Db2XmlSchemaUriLocationValue> locationValue, int __filler ) : base(0)
		{
			Value = value;
			LocationValue = locationValue;
		}

		[ExcludeFromCodeCoverage]
		internal Db2XmlSchemaUriNoNamespaceLocation(Db2XmlSchemaElement value, Option<Db2XmlSchemaUriLocationValue> locationValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation( value )? value: null, locationValue)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2XmlSchemaUriNoNamespaceLocation(ref LocationInfo locationInfo, Db2XmlSchemaElement value, Option<Db2XmlSchemaUriLocationValue> locationValue) : base(ref locationInfo, false)
		{
			Value = value;
			LocationValue = locationValue;
		}

		/// <summary>
		/// The isError flag is passed straight to the base class; the error-node paths below use
		/// the overloads that fix it to true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2XmlSchemaUriNoNamespaceLocation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2XmlSchemaUriNoNamespaceLocation(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// This is used by the factory's CreateErrorNode, giving a node whose Value and
		/// LocationValue are left at their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2XmlSchemaUriNoNamespaceLocation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2XmlSchemaUriNoNamespaceLocation(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return Db2Constants.XmlSchemaUriNoNamespaceLocation; }
		}

		public const string NodeName = "XmlSchemaUriNoNamespaceLocation";

		/// <summary>
		/// The index mapping must stay consistent with SlotCount: 0 fills Value, 1 fills
		/// LocationValue, and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Value);
			if (index == 1)
				return LocationValue.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		public readonly Db2XmlSchemaElement Value;

		public readonly Option<Db2XmlSchemaUriLocationValue> LocationValue;

		#region Factory
		/// <summary>
		/// This field is set on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2XmlSchemaUriNoNamespaceLocation, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2XmlSchemaUriNoNamespaceLocation, Builder>
		{

			protected override Db2XmlSchemaUriNoNamespaceLocation CreateErrorNode(ref LocationInfo location)
			{
				return new Db2XmlSchemaUriNoNamespaceLocation( ref location );
			}

			protected override Db2XmlSchemaUriNoNamespaceLocation CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2XmlSchemaUriNoNamespaceLocation( text );
			}

			public override Builder CreateBuilder(Db2XmlSchemaUriNoNamespaceLocation node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Emit Creation
		/// <summary>
		/// The Serializer reports this as its Key, linking serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723740583533L;

		#endregion

		#region Serialization
		[ExcludeFromCodeCoverage]
		[Export( typeof(ISerializerDelegate) )]
		internal class Serializer : CompoundSerializer<Db2XmlSchemaUriNoNamespaceLocation>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Value is written before the option, and CreateObject reads them in that same order,
			/// so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(Db2XmlSchemaUriNoNamespaceLocation node, SerializerContext ctx)
			{
				ctx.Write( node.Value );
				node.LocationValue.Serialize( ctx );
			}

			protected override Db2XmlSchemaUriNoNamespaceLocation CreateObject(SerializerContext ctx)
			{
				// This uses the non-validating constructor, so a null element read from the
				// context is not rejected here.
				return new Db2XmlSchemaUriNoNamespaceLocation( (Db2XmlSchemaElement)ctx.Read(), Option<Db2XmlSchemaUriLocationValue>.Read(ctx), 0 );
			}
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2XmlSchemaUriNoNamespaceLocation>
		{
			/// <summary>
			/// The location member is seeded only when the origin's option holds a value, so an
			/// empty option stays unset.
			/// </summary>
			public Builder( Db2XmlSchemaUriNoNamespaceLocation origin = null )
				: base(origin)
			{
				if (origin != null)
				{
					value.Value = origin.Value;
					if (origin.LocationValue.HasValue)
					{
						locationValue.Value = origin.LocationValue.Value;
					}
				}
			}

			public override int TypeId
			{
				get { return Db2Constants.XmlSchemaUriNoNamespaceLocation; }
			}

			private BaseBuilder.Member< Db2XmlSchemaElement > value;
			public Db2XmlSchemaElement Value
			{
				get { return value.Value; }
				set
				{
					// Value is required and null is refused at once. LocationValue's setter
					// accepts null because that member is optional.
					if (value == null)
					{
						throw new ArgumentNullException("value", "Value value can't be null.");
					}
					this.value.SetValue(value, this);
				}
			}
			public TBuilder GetValueBuilder< TNode, TBuilder >( IBuilderFactory< TNode, TBuilder > factory ) where TNode: Db2XmlSchemaElement where TBuilder: BaseBuilder, IAstBuilder< TNode >
			{
				return GetBuilder(factory, ref value);
			}
			public void SetValueBuilder< TNode >(IAstBuilder< TNode > builder) where TNode : Db2XmlSchemaElement
			{
				value.SetBuilder(builder, this);
			}
			public MemberProxy< Db2XmlSchemaElement > GetValueSlot()
			{
				return CreateMemberProxy<Builder, Db2XmlSchemaElement>(this, (builder) => ref builder.value);
			}

			private BaseBuilder.Member< Db2XmlSchemaUriLocationValue > locationValue;
			public Db2XmlSchemaUriLocationValue LocationValue
			{
				get { return locationValue.Value; }
				set
				{
					locationValue.SetValue(value, this);
				}
			}
			public TBuilder GetLocationValueBuilder< TNode, TBuilder >( IBuilderFactory< TNode, TBuilder > factory ) where TNode: Db2XmlSchemaUriLocationValue where TBuilder: BaseBuilder, IAstBuilder< TNode >
			{
				return GetBuilder(factory, ref locationValue);
			}
			public void SetLocationValueBuilder< TNode >(IAstBuilder< TNode > builder) where TNode : Db2XmlSchemaUriLocationValue
			{
				locationValue.SetBuilder(builder, this);
			}
			public MemberProxy< Db2XmlSchemaUriLocationValue > GetLocationValueSlot()
			{
				return CreateMemberProxy<Builder, Db2XmlSchemaUriLocationValue>(this, (builder) => ref builder.locationValue);
			}

			/// <summary>
			/// A nested builder set for the location takes precedence over a directly assigned
			/// value. With an origin, the node is rebuilt through Copy using the origin's tracker
			/// token. Without one, it is created fresh, and an ArgumentNullException for a missing
			/// member is rethrown through GetMissingMemberException.
			/// </summary>
			protected override Db2XmlSchemaUriNoNamespaceLocation BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						value.GetValue(),
						Option.New(locationValue.Builder?.Build() ?? locationValue.Value),
						CopyTrackerToken
						);
				}

				try
				{
					return Db2Emit.Instance.XmlSchemaUriNoNamespaceLocation(
						value.GetValue(),
						locationValue.Builder?.Build() ?? locationValue.Value);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion

		#region Copy Methods
		/// <summary>
		/// A null argument keeps the current member. Because locationValue is a nullable Option,
		/// passing null keeps LocationValue, while passing an empty Option replaces it with an
		/// empty one. For example, Copy(locationValue: someEmptyOption) keeps Value and clears the
		/// location. The result is then registered with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2XmlSchemaUriNoNamespaceLocation Copy(Db2XmlSchemaElement value = null, System.Nullable<Option<Db2XmlSchemaUriLocationValue>> locationValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
		    Db2XmlSchemaUriNoNamespaceLocation result = Db2Emit.Instance.CreateXmlSchemaUriNoNamespaceLocation(value ?? Value, ((locationValue == null) ? LocationValue : locationValue.Value));
		    this.TrackCopy(result, trackerTokenSource);
		    return result;
		}
		#endregion

		/// <summary>
		/// Replace applies the context to each of the two children and builds a new node from the
		/// results, leaving this one unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateXmlSchemaUriNoNamespaceLocation(
				ctx.Apply(this.Value),
				ctx.Apply(this.LocationValue));
		}
	}
}

/*
 * Defines the Hive storage-clause AST nodes: an abstract HvStoredOption base and two concrete
 * forms. HvStoredAsFileType holds a file-type keyword, and HvStoredByBody holds a class-name
 * literal plus optional SerDe properties. Every concrete node follows one pattern. It validates
 * members in chained constructors and exposes children through GetSlot and SlotCount. It rebuilds
 * itself through HvEmit in Copy and Replace, round-trips through an exported Serializer, and is
 * edited through a Builder that either copies an origin node or emits a new one. The static
 * Factory supplies error nodes and builders for each type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Hv.Sql.Ast
{
	/// <summary>
	///   <code>file_format</code> AST node.
	/// </summary>
	public class HvStoredAsFileType : HvStoredOption
	{
		/// <summary>
		/// The single child; GetSlot exposes it at index 0, and StoredType derives from its text.
		/// </summary>
		public readonly HvStoredAsKeyword StoredAsKeyword;
		public const string NodeName = "StoredAsFileType";

		/// <summary>
		/// MemberValidation throws on a null keyword, or else returns true so the ternary passes
		/// the keyword through unchanged; this lets validation run inside the constructor
		/// initializer before chaining.
		/// </summary>
		internal HvStoredAsFileType(
			HvStoredAsKeyword storedAsKeyword) :
			this(
				MemberValidation(storedAsKeyword) ? storedAsKeyword : null,
				0)
		{
		}

		private static bool MemberValidation(
			HvStoredAsKeyword storedAsKeyword)
		{
			if(storedAsKeyword == null)
			{
				throw new ArgumentNullException(
					"StoredAsKeyword",
					"HvStoredAsFileType must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int argument only selects this overload, which skips MemberValidation; the
		/// Serializer's CreateObject relies on it.
		/// </summary>
		protected HvStoredAsFileType(
			HvStoredAsKeyword storedAsKeyword,
			int __filler) :
			base(
				0)
		{
			StoredAsKeyword = storedAsKeyword;
		}


		/// <summary>
		/// Upper-cases the keyword text with the invariant culture, so a keyword written "parquet"
		/// yields "PARQUET" whatever the current culture.
		/// </summary>
		public override string StoredType
		{
			get
			{
				return StoredAsKeyword.Text.ToUpperInvariant( );
			}
		}

		internal HvStoredAsFileType(
			HvStoredAsKeyword storedAsKeyword,
			ref LocationInfo locationInfo) :
			this(
				ref locationInfo,
				MemberValidation(storedAsKeyword) ? storedAsKeyword : null)
		{
		}

		protected HvStoredAsFileType(
			ref LocationInfo locationInfo,
			HvStoredAsKeyword storedAsKeyword) :
			base(
				ref locationInfo,
				false)
		{
			StoredAsKeyword = storedAsKeyword;
		}

		/// <summary>
		/// Lets subclasses choose the error flag themselves, without setting StoredAsKeyword.
		/// </summary>
		protected HvStoredAsFileType(
			ref LocationInfo locationInfo,
			bool isError) :
			base(
				ref locationInfo,
				isError)
		{
		}

		protected internal HvStoredAsFileType(
			Sequence<PlainAtom> text) :
			base(
				text)
		{
		}

		/// <summary>
		/// Passes true for isError, so this builds an error node with no keyword;
		/// NodeFactory.CreateErrorNode uses it.
		/// </summary>
		protected internal HvStoredAsFileType(
			ref LocationInfo locationInfo) :
			base(
				ref locationInfo,
				true)
		{
		}

		protected HvStoredAsFileType(
			PlainAtom node) :
			base(
				node)
		{
		}


		protected override int AstType
		{
			get
			{
				return HvConstants.StoredAsFileType;
			}
		}

		/// <summary>
		/// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
		/// ArgumentException.
		/// </summary>
		protected override int GetSlot(
			int index,
			ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(StoredAsKeyword);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Created on first access and cached in the static field below.
		/// </summary>
		public static Factory<HvStoredAsFileType, HvStoredAsFileType.Builder> Factory
		{
			get
			{
				return
					factory ??
					(
						factory = new NodeFactory()
					);
			}
		}
		static NodeFactory factory;

		/// <summary>
		/// A null argument keeps the current keyword, so Copy() with no arguments clones the node
		/// through HvEmit and records the copy against the tracker token source.
		/// </summary>
		public HvStoredAsFileType Copy(
			HvStoredAsKeyword storedAsKeyword = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			HvStoredAsFileType result =
				HvEmit
					.Instance
						.CreateStoredAsFileType(
							storedAsKeyword ?? StoredAsKeyword);

			TrackCopy(result, trackerTokenSource);

			return result;
		}

		/// <summary>
		/// Rebuilds the node from the keyword after the replacer context has processed it.
		/// </summary>
		protected override Compound Replace(
			ReplacerContext ctx)
		{
			return
				HvEmit
					.Instance
						.CreateStoredAsFileType(
							ctx.Apply(StoredAsKeyword));
		}

		private class NodeFactory : Factory<HvStoredAsFileType, Builder>
		{
			protected override HvStoredAsFileType CreateErrorNode(
				ref LocationInfo location)
			{
				return new HvStoredAsFileType(ref location);
			}

			protected override HvStoredAsFileType CreateErrorNode(
				Sequence<PlainAtom> text)
			{
				return
					new HvStoredAsFileType(
						text);
			}

			public override Builder CreateBuilder(
				HvStoredAsFileType node)
			{
				return new Builder(node);
			}
		}

		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer :
			Compound.CompoundSerializer<HvStoredAsFileType>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Writes the single child; CreateObject must read children in this same order.
			/// </summary>
			protected override void WriteChildren(
				HvStoredAsFileType node,
				SerializerContext ctx)
			{
				ctx.Write(node.StoredAsKeyword);
			}

			protected override HvStoredAsFileType CreateObject(
				SerializerContext ctx)
			{
				return
					new HvStoredAsFileType(
						(HvStoredAsKeyword)ctx.Read(),
						0);
			}
		}
		private const long uniqueKey = 639276723729403948L;

		/// <summary>
		/// Edits an existing node (Origin) or assembles a new one from scratch.
		/// </summary>
		public class Builder :
			CompoundBuilder<HvStoredAsFileType>
		{
			public Builder(
				HvStoredAsFileType origin = null) :
				base(origin)
			{
				if(origin != null)
				{
					storedAsKeyword = origin.StoredAsKeyword;
				}
			}


			public override int TypeId
			{
				get
				{
					return HvConstants.StoredAsFileType;
				}
			}

			public HvStoredAsKeyword StoredAsKeyword
			{
				get
				{
					return storedAsKeyword;
				}

				set
				{
					// A null is rejected only when there is no Origin; with an Origin, a null
					// keyword reaches Copy, where the ?? keeps the origin's keyword.
					if(Origin == null && value == null)
					{
						throw new ArgumentNullException(
							"value",
							"StoredAsKeyword value can't be null.");
					}
					storedAsKeyword = value;
					SetModified( );
				}
			}
			private HvStoredAsKeyword storedAsKeyword;

			/// <summary>
			/// With an Origin, the node is copied with the builder's keyword. Otherwise HvEmit
			/// constructs it, and an ArgumentNullException from a missing member is turned into the
			/// builder's missing-member exception.
			/// </summary>
			protected override HvStoredAsFileType BuildImpl()
			{
				if(Origin != null)
				{
					return
						Origin.Copy(
							storedAsKeyword: storedAsKeyword,
							trackerTokenSource: CopyTrackerToken);
				}

				try
				{
					return
						HvEmit
							.Instance
								.StoredAsFileType(
									storedAsKeyword);
				}
				catch (ArgumentNullException e)
				{
					throw
						GetMissingMemberException(e);
				}
			}
		}
	}

	/// <summary>
	///   <code>file_format</code> AST node.
	/// </summary>
	public class HvStoredByBody : HvStoredOption
	{
		/// <summary>
		/// Required child at slot 0; StoredType is its upper-cased text.
		/// </summary>
		public readonly SqlLiteral ClassName;
		/// <summary>
		/// Optional child at slot 1; it may be absent, and only ClassName is validated.
		/// </summary>
		public readonly Option<HvWithSerdeProperties> WithSerdeProperties;
		public const string NodeName = "StoredByBody";

		internal HvStoredByBody(
			SqlLiteral className,
			Option<HvWithSerdeProperties> withSerdeProperties) :
			this(
				MemberValidation(className) ? className : null,
				withSerdeProperties,
				0)
		{
		}

		private static bool MemberValidation(
			SqlLiteral className)
		{
			if(className == null)
			{
				throw new ArgumentNullException(
					"ClassName",
					"HvStoredByBody must not contain null members.");
			}
			return true;
		}

		protected HvStoredByBody(
			SqlLiteral className,
			Option<HvWithSerdeProperties> withSerdeProperties,
			int __filler) :
			base(
				0)
		{
			ClassName = className;
			WithSerdeProperties = withSerdeProperties;
		}


		/// <summary>
		/// Upper-cases the literal's text invariantly, so "a.B" becomes "A.B".
		/// </summary>
		public override string StoredType
		{
			get
			{
				return ClassName.Text.ToUpperInvariant( );
			}
		}

		internal HvStoredByBody(
			SqlLiteral className,
			Option<HvWithSerdeProperties> withSerdeProperties,
			ref LocationInfo locationInfo) :
			this(
				ref locationInfo,
				MemberValidation(className) ? className : null,
				withSerdeProperties)
		{
		}

		protected HvStoredByBody(
			ref LocationInfo locationInfo,
			SqlLiteral className,
			Option<HvWithSerdeProperties> withSerdeProperties) :
			base(
				ref locationInfo,
				false)
		{
			ClassName = className;
			WithSerdeProperties = withSerdeProperties;
		}

		protected HvStoredByBody(
			ref LocationInfo locationInfo,
			bool isError) :
			base(
				ref locationInfo,
				isError)
		{
		}

		protected internal HvStoredByBody(
			Sequence<PlainAtom> text) :
			base(
				text)
		{
		}

		protected internal HvStoredByBody(
			ref LocationInfo locationInfo) :
			base(
				ref locationInfo,
				true)
		{
		}

		protected HvStoredByBody(
			PlainAtom node) :
			base(
				node)
		{
		}


		protected override int AstType
		{
			get
			{
				return HvConstants.StoredByBody;
			}
		}

		/// <summary>
		/// Slot 0 is the class name. Slot 1 is delegated to the Option, which fills the slot from
		/// its own contents. SlotCount is 2.
		/// </summary>
		protected override int GetSlot(
			int index,
			ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(ClassName);

				case 1:
					return WithSerdeProperties.Fill(ref slot);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		public static Factory<HvStoredByBody, HvStoredByBody.Builder> Factory
		{
			get
			{
				return
					factory ??
					(
						factory = new NodeFactory()
					);
			}
		}
		static NodeFactory factory;

		/// <summary>
		/// Null arguments keep the current members, so a caller can replace just the class name or
		/// just the SerDe option.
		/// </summary>
		public HvStoredByBody Copy(
			SqlLiteral className = null,
			Option<HvWithSerdeProperties>? withSerdeProperties = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			HvStoredByBody result =
				HvEmit
					.Instance
						.CreateStoredByBody(
							className ?? ClassName,
							withSerdeProperties ?? WithSerdeProperties);

			TrackCopy(result, trackerTokenSource);

			return result;
		}

		protected override Compound Replace(
			ReplacerContext ctx)
		{
			return
				HvEmit
					.Instance
						.CreateStoredByBody(
							ctx.Apply(ClassName),
							ctx.Apply(WithSerdeProperties));
		}

		private class NodeFactory : Factory<HvStoredByBody, HvStoredByBody.Builder>
		{
			protected override HvStoredByBody CreateErrorNode(
				ref LocationInfo location)
			{
				return new HvStoredByBody(ref location);
			}

			protected override HvStoredByBody CreateErrorNode(
				Sequence<PlainAtom> text)
			{
				return
					new HvStoredByBody(
						text);
			}

			public override Builder CreateBuilder(
				HvStoredByBody node)
			{
				return new Builder(node);
			}
		}

		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer :
			Compound.CompoundSerializer<HvStoredByBody>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// The order here is the class name first, then the option's own serialized form, and
			/// CreateObject reads back in exactly this order.
			/// </summary>
			protected override void WriteChildren(
				HvStoredByBody node,
				SerializerContext ctx)
			{
				ctx.Write(node.ClassName);
				node.WithSerdeProperties.Serialize(ctx);
			}

			protected override HvStoredByBody CreateObject(
				SerializerContext ctx)
			{
				return
					new HvStoredByBody(
						(SqlLiteral)ctx.Read(),
						Option<HvWithSerdeProperties>.Read(ctx),
						0);
			}
		}
		private const long uniqueKey = 639276723729405820L;

		public class Builder :
			CompoundBuilder<HvStoredByBody>
		{
			public Builder(
				HvStoredByBody origin = null) :
				base(origin)
			{
				// The SerDe member is set only when the origin actually has one, so an absent
				// option stays unset in the builder.
				if(origin != null)
				{
					className = origin.ClassName;
					if(origin.WithSerdeProperties.HasValue)
					{
						withSerdeProperties.Value = origin.WithSerdeProperties.Value;
					}
				}
			}


			public override int TypeId
			{
				get
				{
					return HvConstants.StoredByBody;
				}
			}

			public SqlLiteral ClassName
			{
				get
				{
					return className;
				}

				set
				{
					// As in HvStoredAsFileType.Builder, null is only rejected when building from
					// scratch; with an Origin it means keeping the origin's class name.
					if(Origin == null && value == null)
					{
						throw new ArgumentNullException(
							"value",
							"ClassName value can't be null.");
					}
					className = value;
					SetModified( );
				}
			}
			private SqlLiteral className;

			public HvWithSerdeProperties WithSerdeProperties
			{
				get
				{
					return withSerdeProperties.Value;
				}

				set
				{
					withSerdeProperties.SetValue(
						value,
						this);
				}
			}
			private BaseBuilder.Member<HvWithSerdeProperties> withSerdeProperties;

			/// <summary>
			/// Returns a nested builder for the SerDe member from the given factory, working on the
			/// field by reference so the member records the builder.
			/// </summary>
			public TBuilder GetWithSerdePropertiesBuilder
				<TNode, TBuilder>(
				IBuilderFactory
					<TNode, TBuilder> factory)
				where TNode :
					HvWithSerdeProperties
				where TBuilder : 
					BaseBuilder, IAstBuilder<TNode>
			{
				return
					((BaseBuilder.IBaseBuilder)this).GetBuilder(
						factory,
						ref withSerdeProperties);
			}

			/// <summary>
			/// Convenience overload that uses the default HvWithSerdeProperties factory.
			/// </summary>
			public HvWithSerdeProperties.Builder GetWithSerdePropertiesBuilder( )
			{
				return
					GetWithSerdePropertiesBuilder
						<HvWithSerdeProperties, HvWithSerdeProperties.Builder>(
							factory: HvWithSerdeProperties.Factory);
			}

			public void SetWithSerdePropertiesBuilder
				<TNode>(
				IAstBuilder<TNode> builder)
				where TNode:
					HvWithSerdeProperties
			{
				withSerdeProperties.SetBuilder(
					builder,
					this);
			}

			/// <summary>
			/// Exposes the SerDe member field by reference through a proxy.
			/// </summary>
			public MemberProxy<HvWithSerdeProperties> GetWithSerdePropertiesSlot( )
			{
				return CreateMemberProxy(
					this,
					_ => ref _.withSerdeProperties);
			}

			/// <summary>
			/// The SerDe value is taken from a nested builder's Build result when one was set,
			/// falling back to the stored Value. With an Origin it is wrapped in an Option and
			/// passed to Copy; otherwise it goes to HvEmit, with missing-member errors converted as
			/// above.
			/// </summary>
			protected override HvStoredByBody BuildImpl()
			{
				if(Origin != null)
				{
					return
						Origin.Copy(
							className: className,
							withSerdeProperties:
								Option.New
								(
									withSerdeProperties.Builder?.Build() ??
									withSerdeProperties.Value
								),
							trackerTokenSource: CopyTrackerToken);
				}

				try
				{
					return
						HvEmit
							.Instance
								.StoredByBody(
									className,
									withSerdeProperties.Builder?.Build() ??
									withSerdeProperties.Value);
				}
				catch (ArgumentNullException e)
				{
					throw
						GetMissingMemberException(e);
				}
			}
		}
	}

	/// <summary>
	///   Base class for Hive storage options.
	/// </summary>
	public abstract class HvStoredOption : HvCompound
	{
		/// <summary>
		/// Abstract base for the storage clause forms; each subclass must provide StoredType.
		/// </summary>
		public const string NodeName = "StoredOption";

		protected HvStoredOption(
			int __filler) :
			base(
				0)
		{
		}


		public abstract string StoredType
		{
			get;
		}

		protected HvStoredOption(
			ref LocationInfo locationInfo,
			bool isError) :
			base(
				ref locationInfo,
				isError)
		{
		}

		protected HvStoredOption(
			Sequence<PlainAtom> text) :
			base(
				text)
		{
		}

		/// <summary>
		/// Passes true for isError, marking the node as an error node.
		/// </summary>
		protected HvStoredOption(
			ref LocationInfo locationInfo) :
			base(
				ref locationInfo,
				true)
		{
		}

		protected HvStoredOption(
			PlainAtom node) :
			base(
				node)
		{
		}
	}
}

using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Node TdsKeywordOrNumber
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class TdsKeywordOrNumber : TdsCompound , IBteqAst
	{
		#region node fields
		/// <summary>
		/// Holds exactly one of a keyword or a literal. Value gives whichever is set.
		/// </summary>
		public Choice<TdsKeyword, TdsLiteral> KeywordOrLiteral;
		#endregion	// node fields
		#region node validation
		/// <summary>
		/// Node name constant
		/// </summary>
		public const string NodeName = "KeywordOrNumber";
		/// <summary>
		/// Validation of members. If argument set it throws an exception when validation fails. This method is called by reflection on node creation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<TdsKeyword, TdsLiteral> keywordOrLiteral)
		{
			// Checks the chosen value, not the Choice itself. A Choice with neither side set fails
			// here.
			if(keywordOrLiteral.Value == null)
				throw new ArgumentNullException("KeywordOrLiteral", "TdsKeywordOrNumber must not contain null members.");
			return true;
		}
		#endregion	// node validation
		#region constructors
		/// <summary>
		/// Compound constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsKeywordOrNumber(Choice<TdsKeyword, TdsLiteral> keywordOrLiteral) : this(MemberValidation(keywordOrLiteral) ? keywordOrLiteral : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsKeywordOrNumber(Choice<TdsKeyword, TdsLiteral> keywordOrLiteral, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keywordOrLiteral) ? keywordOrLiteral : default) { }

		[ExcludeFromCodeCoverage]
		protected TdsKeywordOrNumber(Choice<TdsKeyword, TdsLiteral> keywordOrLiteral, int __filler)
			:  base(0)
		{
			// The __filler argument only tells this overload apart from the others. The base gets
			// 0.
			KeywordOrLiteral = keywordOrLiteral;
		}
		/// <summary>
		/// Compoud Constructor with Location Info
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsKeywordOrNumber(ref LocationInfo locationInfo, Choice<TdsKeyword, TdsLiteral> keywordOrLiteral)
			: base(ref locationInfo, false)
		{
			KeywordOrLiteral = keywordOrLiteral;
		}
		/// <summary>
		/// Compound Constructor for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsKeywordOrNumber(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			
		}
		/// <summary>
		/// Plain Constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected TdsKeywordOrNumber(Sequence<PlainAtom> text)
			: base(text)
		{
			
		}
		/// <summary>
		/// Plain node constructor for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected TdsKeywordOrNumber(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			
		}
		/// <summary>
		/// Plain node Constructor from a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsKeywordOrNumber(PlainAtom node):base(node)
		{ 
		}
		#endregion validation
		#region decendents
		/// <summary>
		/// Returns the node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.KeywordOrNumber; } }
		/// <summary>
		/// Returns child at index. This is not ordered by child position but how the childs are declared.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					// The single slot is whichever side of the choice is present.
					return KeywordOrLiteral.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Returns the number of children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		#endregion descendants
		#region factory
		private static NodeFactory factory;
		/// <summary>
		/// The serializer uses this as the node's key. It must stay unique and unchanged for stored
		/// data to be read back.
		/// </summary>
		private const long uniqueKey = 639276723738631640L;
		/// <summary>
		/// Create a builder that has this node as origin.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsKeywordOrNumber,Builder> Factory
		{
			get
			{
				// Created lazily on first access with no locking. Concurrent first calls may each
				// create a factory.
				return factory ?? (factory = new NodeFactory());
			}
		}
		#region interfacesImpl
		/// <summary>
		/// Copy method
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsKeywordOrNumber Copy(Choice<TdsKeyword, TdsLiteral> keywordOrLiteral = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Nodes call their private constructors to avoid user validation.
			var result = TdsEmit.Instance.CreateKeywordOrNumber((keywordOrLiteral.Kind == 0?KeywordOrLiteral:keywordOrLiteral));
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// Replace implementation method
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Nodes call their private constructors to avoid user validation.
			return TdsEmit.Instance.CreateKeywordOrNumber(ctx.Apply(KeywordOrLiteral));
		}
		#endregion interfacesImpl
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsKeywordOrNumber, Builder>
		{
			/// <summary>
			/// Create node error method
			/// </summary>
			protected override TdsKeywordOrNumber CreateErrorNode(ref LocationInfo location)
			{
				return new TdsKeywordOrNumber(ref location);
			}
			/// <summary>
			/// Create plain node error method
			/// </summary>
			protected override TdsKeywordOrNumber CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsKeywordOrNumber(text);
			}
			/// <summary>
			/// Create node builder method
			/// </summary>
			public override Builder CreateBuilder(TdsKeywordOrNumber node)
			{
				return new Builder(node);
			}
		}
		#endregion factory
		/// <summary>
		/// XML Serializer
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsKeywordOrNumber>
		{
			/// <summary>
			/// Unique node key
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// Children serialize method.
			/// </summary>
			protected override void WriteChildren(TdsKeywordOrNumber node, SerializerContext ctx)
			{
				// CreateObject reads this back with Choice.Read, so both sides must keep the same
				// format.
				node.KeywordOrLiteral.Serialize(ctx);
			}
			protected override TdsKeywordOrNumber CreateObject(SerializerContext ctx)
			{
				return new TdsKeywordOrNumber(Choice<TdsKeyword, TdsLiteral>.Read(ctx), 0);
			}
		}
		/// <summary>
		/// Mutable node builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsKeywordOrNumber>
		{
			/// <summary>
			/// The plain value and the sub-builder are alternatives. When the sub-builder exists,
			/// it takes priority at build time.
			/// </summary>
			private Choice<TdsKeyword, TdsLiteral> keywordOrLiteral;
			private ChoiceBuilder<TdsKeyword, TdsLiteral> keywordOrLiteralBuilder;
			/// <summary>
			/// Builder constructor.
			/// </summary>
			public Builder(TdsKeywordOrNumber origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					keywordOrLiteral = origin.KeywordOrLiteral;
				}
			}
			/// <summary>
			/// Egx node type tag.
			/// </summary>
			public override int TypeId { get { return TdsConstants.KeywordOrNumber; } }
			/// <summary>
			/// KeywordOrLiteralBuilder
			/// </summary>
			public ChoiceBuilder<TdsKeyword, TdsLiteral> KeywordOrLiteralBuilder
			{
				// Created on first access, seeded from the current value.
				get { return this.keywordOrLiteralBuilder 
					?? (this.keywordOrLiteralBuilder = CreateChoiceBuilder(this.keywordOrLiteral));
				}
			}
			/// <summary>
			/// KeywordOrLiteral
			/// </summary>
			public Choice<TdsKeyword, TdsLiteral> KeywordOrLiteral 
			{
				get { return keywordOrLiteral; }
				set
				{
					// A null value is only rejected when there is no origin. With an origin, a
					// Choice whose Value is null is accepted and passed to Copy as is.
					if(Origin == null && value.Value == null)
						throw new ArgumentNullException("value", "KeywordOrLiteral value can't be null.");
					this.keywordOrLiteral = value;
					SetModified();
					// Drops the sub-builder so the value just set is not overwritten by an older
					// sub-builder at build time.
					keywordOrLiteralBuilder = null;
				}
			}
			/// <summary>
			/// Build implementation method
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override TdsKeywordOrNumber BuildImpl()
			{
				if(Origin != null)
				{
					// The sub-builder's result is stored back into keywordOrLiteral, so later
					// reads of KeywordOrLiteral see the built value.
					return Origin.Copy(keywordOrLiteralBuilder != null?keywordOrLiteral = keywordOrLiteralBuilder.Build() : keywordOrLiteral, this.CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, a null choice makes the emitter throw
						// ArgumentNullException, which is turned into a missing-member exception
						// below.
						return TdsEmit.Instance.KeywordOrNumber(keywordOrLiteralBuilder != null?keywordOrLiteral = keywordOrLiteralBuilder.Build() : keywordOrLiteral);
					}
					catch(ArgumentNullException e)
					{
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}
}

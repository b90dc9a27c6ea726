/*
 * Represents a TPump DML label SerializeOn action as an immutable syntax-tree node. Its children
 * are a SerializeOn keyword, an Lpar punctuator, SerizalizeOnField (a sequence of TdsIdent items
 * separated by TdsComma), and an Rpar punctuator. The public construction paths null-check all
 * four children, while the serializer and error-node constructors skip that check. The node
 * exposes the children through four slots and rebuilds itself through TdsEmit on copy or replace.
 * The nested Serializer writes the children in a fixed order and reads them back in that order,
 * and the nested Builder edits only the identifier list, either as a plain sequence or through a
 * lazily created SequenceBuilder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary />
	public class TdsTPumpDmlLabelSerializeOn : TdsTPumpDmlLabelAction
	{
		/// <summary />
		public readonly TdsKeyword SerializeOn;

		/// <summary />
		public readonly TdsPunctuator Lpar;

		/// <summary />
		public readonly Sequence<TdsIdent, TdsComma> SerizalizeOnField;

		/// <summary />
		public readonly TdsPunctuator Rpar;

		/// <summary />
		public const string NodeName = "TPumpDmlLabelSerializeOn";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to tag serialized data of this node type.
		/// </summary>
		private const long uniqueKey = 639276723739456016L;

		/// <summary>
		/// Validation runs in the this(...) argument list, so a null child throws before any field
		/// is assigned. Because MemberValidation returns only true, serializeOn always passes
		/// through, and the trailing 0 picks the constructor that does no checking.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTPumpDmlLabelSerializeOn(TdsKeyword serializeOn, TdsPunctuator lpar, Sequence<TdsIdent, TdsComma> serizalizeOnField, TdsPunctuator rpar) : this
		(
			MemberValidation(serializeOn, lpar, serizalizeOnField, rpar)
				? serializeOn
				: default(TdsKeyword)
			,
			lpar,
			serizalizeOnField,
			rpar,
			0
		)
		{}	

		/// <summary>
		/// Names only the first null child, in the order SerializeOn, Lpar, SerizalizeOnField,
		/// Rpar; for example, if Lpar and Rpar are both null, the ParamName is "Lpar". Only a null
		/// sequence is rejected, and its contents are not inspected.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword serializeOn, TdsPunctuator lpar, Sequence<TdsIdent, TdsComma> serizalizeOnField, TdsPunctuator rpar)
		{
			var missing =
				serializeOn == null ? "SerializeOn" :
				lpar == null ? "Lpar" :
				serizalizeOnField == null ? "SerizalizeOnField" :
				rpar == null ? "Rpar" :
				null;
				
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TdsTPumpDmlLabelSerializeOn must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// __filler only separates this signature from the validating internal constructor;
		/// CreateObject in the Serializer calls it with 0, so deserialized children are not
		/// null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTPumpDmlLabelSerializeOn(TdsKeyword serializeOn, TdsPunctuator lpar, Sequence<TdsIdent, TdsComma> serizalizeOnField, TdsPunctuator rpar, int __filler) : 
			base(0)
		{
			SerializeOn = serializeOn;
			Lpar = lpar;
			SerizalizeOnField = serizalizeOnField;
			Rpar = rpar;
		}

		/// <summary>
		/// Performs the same checks as the first constructor, then records the source location and
		/// passes false as the base error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTPumpDmlLabelSerializeOn(TdsKeyword serializeOn, TdsPunctuator lpar, Sequence<TdsIdent, TdsComma> serizalizeOnField, TdsPunctuator rpar, ref LocationInfo locationInfo) : this
		(
			ref locationInfo,
			MemberValidation(serializeOn, lpar, serizalizeOnField, rpar)
				? serializeOn
				: default(TdsKeyword),
			lpar,
			serizalizeOnField,
			rpar
		)
		{}

		[ExcludeFromCodeCoverage]
		protected TdsTPumpDmlLabelSerializeOn(ref LocationInfo locationInfo, TdsKeyword serializeOn, TdsPunctuator lpar, Sequence<TdsIdent, TdsComma> serizalizeOnField, TdsPunctuator rpar) : 
			base(ref locationInfo, false)
		{
			SerializeOn = serializeOn;
			Lpar = lpar;
			SerizalizeOnField = serizalizeOnField;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTPumpDmlLabelSerializeOn(ref LocationInfo locationInfo, bool isError) : 
			base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpDmlLabelSerializeOn(Sequence<PlainAtom> text) : 
			base(text)
		{}

		/// <summary>
		/// Error-node constructors like this one leave all four children null; NodeFactory uses
		/// this location form and the text form.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpDmlLabelSerializeOn(ref LocationInfo locationInfo) : 
			base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected TdsTPumpDmlLabelSerializeOn(PlainAtom node) : 
			base(node)
		{}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.TPumpDmlLabelSerializeOn;
			}
		}

		/// <summary>
		/// Indexes 0 to 3 follow the child order and must agree with SlotCount. The list at index 2
		/// fills the slot itself through its own Fill method, rather than through slot.Fill as the
		/// single nodes do.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(SerializeOn);
			}
			if (index == 1)
			{
				return slot.Fill(Lpar);
			}
			if (index == 2)
			{
				return SerizalizeOnField.Fill(ref slot);
			}
			if (index == 3)
			{
				return slot.Fill(Rpar);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTPumpDmlLabelSerializeOn, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Only the identifier list can be replaced, and passing null keeps the current list. The
		/// keyword and both punctuators are always reused, and TrackCopy links the copy to this
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTPumpDmlLabelSerializeOn Copy(Sequence<TdsIdent, TdsComma> serizalizeOnField = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{	
			var result = TdsEmit.Instance.CreateTPumpDmlLabelSerializeOn(
				serializeOn: SerializeOn,
				lpar: Lpar,
				serizalizeOnField: serizalizeOnField ?? SerizalizeOnField,
				rpar: Rpar);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Runs every child, including the list, through the replacer context and emits a new node,
		/// so this node is not modified.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{	
			return TdsEmit.Instance.CreateTPumpDmlLabelSerializeOn(
				serializeOn: ctx.Apply(SerializeOn),
				lpar: ctx.Apply(Lpar),
				serizalizeOnField: ctx.Apply(SerizalizeOnField),
				rpar: ctx.Apply(Rpar));		
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTPumpDmlLabelSerializeOn, Builder>
		{
			protected override TdsTPumpDmlLabelSerializeOn CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTPumpDmlLabelSerializeOn(ref location);
			}

			protected override TdsTPumpDmlLabelSerializeOn CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTPumpDmlLabelSerializeOn(text);
			}

			public override Builder CreateBuilder(TdsTPumpDmlLabelSerializeOn node)
			{
				return new Builder(node);
			}
		}

		/// <summary />
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdsTPumpDmlLabelSerializeOn>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// The list serializes itself between the two punctuators, and CreateObject must read
			/// the children back in exactly this order.
			/// </summary>
			protected override void WriteChildren(TdsTPumpDmlLabelSerializeOn node, SerializerContext ctx)
			{
				ctx.Write(node.SerializeOn);
				ctx.Write(node.Lpar);
				node.SerizalizeOnField.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// Sequence.Read consumes what Serialize wrote for the list. The filler value 0 routes
			/// to the constructor that does no checking.
			/// </summary>
			protected override TdsTPumpDmlLabelSerializeOn CreateObject(SerializerContext ctx)
			{
				return new TdsTPumpDmlLabelSerializeOn(
					(TdsKeyword)ctx.Read(),
					(TdsPunctuator)ctx.Read(),
					Sequence<TdsIdent, TdsComma>.Read(ctx),
					(TdsPunctuator)ctx.Read(), 
					0);
			}
		}
		
		/// <summary />
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTPumpDmlLabelSerializeOn>
		{
			/// <summary>
			/// The pending list lives either in the plain sequence or in a SequenceBuilder seeded
			/// from it, and BuildImpl prefers the builder when it exists.
			/// </summary>
			private Sequence<TdsIdent, TdsComma> serizalizeOnField;
			private SequenceBuilder<TdsIdent, TdsComma> serizalizeOnFieldBuilder;


			public Builder(TdsTPumpDmlLabelSerializeOn origin = null) : base (origin)
			{
				if (origin != null)
				{
					// Starts from the origin's list so that an unedited build keeps it.
					serizalizeOnField = origin.SerizalizeOnField;
				}
			}

			public override int TypeId
			{
				get
				{
					return TdsConstants.TPumpDmlLabelSerializeOn;
				}
			}

			/// <summary>
			/// Created on first access from the current serizalizeOnField, so edits made through it
			/// start from that list.
			/// </summary>
			public SequenceBuilder<TdsIdent, TdsComma> SerizalizeOnFieldBuilder
			{
				get
				{
					return serizalizeOnFieldBuilder ?? (serizalizeOnFieldBuilder = CreateSequenceBuilder(serizalizeOnField));
				}
			}

			public Sequence<TdsIdent, TdsComma> SerizalizeOnField
			{
				get
				{
					return serizalizeOnField;
				}
				// Assigning a list discards any sequence builder, so earlier edits made through it
				// are dropped and the assigned value is what gets built. Null is not rejected
				// here.
				set
				{
					serizalizeOnField = value;
					SetModified();
					serizalizeOnFieldBuilder = null;
				}
			}
			
			/// <summary>
			/// The built list comes from the sequence builder if one was created, and from the
			/// stored sequence otherwise. With an origin, a null result makes Copy keep the
			/// origin's list. Without an origin, TdsEmit creates the node with Comments, and an
			/// ArgumentNullException is turned into the builder's missing-member exception.
			/// </summary>
			protected override TdsTPumpDmlLabelSerializeOn BuildImpl()
			{					
				if (Origin != null)
				{
					return Origin.Copy(
						serizalizeOnFieldBuilder?.Build() ?? serizalizeOnField, 
						CopyTrackerToken);				
				}

				try
				{
					return TdsEmit.Instance.TPumpDmlLabelSerializeOn(
						serizalizeOnField: serizalizeOnFieldBuilder?.Build() ?? serizalizeOnField,
						comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}

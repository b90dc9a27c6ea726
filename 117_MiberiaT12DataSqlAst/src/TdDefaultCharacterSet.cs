using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Node for DefaultCharacterSet
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class TdDefaultCharacterSet : TdOption
	{
		/// <summary>
		/// Node name
		/// </summary>
		public const string NodeName = "DefaultCharacterSet";

		/// <summary>
		/// Serializer key for this node type; every node type needs its own distinct value, and
		/// existing serialized data depends on this one.
		/// </summary>
		private const long uniqueKey = 639276723624409225L;

		/// <summary>
		/// Default
		/// </summary>
		public readonly SqlKeyword Default;

		/// <summary>
		/// Character set phrase
		/// </summary>
		public readonly TdAbstractCharacterDataType CharaterSetPhrase;

		/// <summary>
		/// Normal constructor
		/// </summary>
		/// <param name="default">Default</param>
		/// <param name="charaterSetPhrase">Character set phrase</param>
		internal TdDefaultCharacterSet (SqlKeyword @default, TdAbstractCharacterDataType charaterSetPhrase)
		:this(MemberValidation(@default, charaterSetPhrase) ? @default : null, charaterSetPhrase, 0)
		{}
		/// <summary>
		/// Reports the first null member in declaration order, so when both are null only "Default"
		/// is named.
		/// </summary>
		private static bool MemberValidation(SqlKeyword @default, TdAbstractCharacterDataType charaterSetPhrase)
		{
			string msg = null;
			if (@default == null)
				msg = "Default";
			else if (charaterSetPhrase == null)
				msg = "CharaterSetPhrase";
			if (msg != null)
				throw new ArgumentNullException(msg,"TdDefaultCharacterSet must not contain null members.");
			return true;
		}


		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="@default">Default</param>
		/// <param name="charaterSetPhrase">Character set phrase</param>
		/// <param name="__filler">Ignore</param>
		protected TdDefaultCharacterSet(SqlKeyword @default, TdAbstractCharacterDataType charaterSetPhrase, int __filler)
		: base(0)
		{	Default = @default;
			// Skips validation; it is used by the serializer, which restores members that were
			// validated when the node was first built.
			CharaterSetPhrase = charaterSetPhrase;
		}

		/// <summary>
		/// Normal constructor
		/// </summary>
		/// <param name="@default">Default</param>
		/// <param name="charaterSetPhrase">Character set phrase</param>
		internal TdDefaultCharacterSet (SqlKeyword @default, TdAbstractCharacterDataType charaterSetPhrase, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(@default, charaterSetPhrase) ? @default : null, charaterSetPhrase)
		{}

		/// <summary>
		/// Normal constructor
		/// </summary>
		/// <param name="@default">Default</param>
		/// <param name="charaterSetPhrase">Character set phrase</param>
		protected TdDefaultCharacterSet(ref LocationInfo locationInfo, SqlKeyword @default, TdAbstractCharacterDataType charaterSetPhrase)
		: base(ref locationInfo, false)
		{
			Default = @default;
			CharaterSetPhrase = charaterSetPhrase;
		}

		/// <summary>
		/// Build error node
		/// </summary>
		/// <param name="isError">Whether node is an error</param>
		protected TdDefaultCharacterSet(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{ }

		/// <summary>
		/// Build error node
		/// </summary>
		/// <param name="text">Text of node</param>
		protected internal TdDefaultCharacterSet(Sequence<PlainAtom> text)
		: base(text)
		{ }

		/// <summary>
		/// Build failure node
		/// </summary>
		protected internal TdDefaultCharacterSet(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{ }
		/// <summary>
		/// Build plain node
		/// </summary>
		protected TdDefaultCharacterSet(PlainAtom node)
		: base(node)
		{ }

		/// <summary>
		/// Type of node
		/// </summary>
		protected override int AstType => TdConstants.DefaultCharacterSet;

		/// <inheritdoc />
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
				case 0:
					// Slot order (Default, then CharaterSetPhrase) is the source order and must
					// stay in step with SlotCount.
					return slot.Fill (Default);
				case 1:
					return slot.Fill (CharaterSetPhrase);
				default:
					throw new ArgumentException ("Index out of bounds");
			}
		}

		/// <inheritdoc />
		protected override int SlotCount => 2;

		private static NodeFactory factory;
		/// <summary>
		/// Node Factory
		/// </summary>
		public static Factory<TdDefaultCharacterSet,Builder> Factory => factory ?? (factory = new NodeFactory());
		private class NodeFactory : Factory<TdDefaultCharacterSet,Builder>
		{
			protected override TdDefaultCharacterSet CreateErrorNode(ref LocationInfo location)
			{
				return new TdDefaultCharacterSet(ref location);
			}

			protected override TdDefaultCharacterSet CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdDefaultCharacterSet(text);
			}


			public override Builder CreateBuilder(TdDefaultCharacterSet node)
			{ return new Builder(node);}
		}

		/// <summary>
		/// Recreate node
		/// </summary>
		/// <param name="charaterSetPhrase">Character set phrase</param>
		/// <param name="trackerTokenSource">Token Source to track for copies</param>
		/// <returns>New node</returns>
		public TdDefaultCharacterSet Copy (TdAbstractCharacterDataType charaterSetPhrase = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Default is always reused; only the phrase can be replaced, and a null argument keeps
			// the current one.
			var result = TdEmit.Instance.CreateDefaultCharacterSet(Default, (charaterSetPhrase ?? this.CharaterSetPhrase));
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <inheritdoc />
		protected override Compound Replace(ReplacerContext ctx)
		{ return TdEmit.Instance.CreateDefaultCharacterSet(ctx.Apply(Default), ctx.Apply(CharaterSetPhrase));}



		/// <summary>
		/// Serializer for TdDefaultCharacterSet
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer: CompoundSerializer<TdDefaultCharacterSet>
		{
			/// <inheritdoc />
			public override long Key => TdDefaultCharacterSet.uniqueKey;

			/// <inheritdoc />
			protected override void WriteChildren (TdDefaultCharacterSet node, SerializerContext ctx)
			{
				
				// Write order must match the read order in CreateObject.
				ctx.Write (node.Default);
				ctx.Write (node.CharaterSetPhrase);
			}

			/// <inheritdoc />
			protected override TdDefaultCharacterSet CreateObject (SerializerContext ctx)
			{
				// Casts assume the stream holds these two members in this order; the copy
				// constructor skips null validation.
				return new TdDefaultCharacterSet((SqlKeyword)ctx.Read (), (TdAbstractCharacterDataType)ctx.Read (),0);
			}
		}

		/// <summary>
		/// Builder for TdDefaultCharacterSet
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TdDefaultCharacterSet>
		{
			/// <summary>
			/// Holds either a value or a nested builder; Default has no builder member because Copy
			/// and the emitter supply it.
			/// </summary>
			private BaseBuilder.Member<TdAbstractCharacterDataType> charaterSetPhrase;

			/// <summary>
			/// Node Constructor
			/// </summary>
			/// <param name="origin">Original node</param>
			public Builder(TdDefaultCharacterSet origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					// Seeded from the origin so an unmodified builder rebuilds an equivalent node.
					charaterSetPhrase.Value = origin.CharaterSetPhrase;
				}
			}

			/// <inheritdoc />
			public override int TypeId {
				get {
					return TdConstants.DefaultCharacterSet;
				}
			}

			/// <summary>
			/// Character set phrase
			/// </summary>
			public TdAbstractCharacterDataType CharaterSetPhrase {
				get {
					return charaterSetPhrase.Value;
				}
				set {
					// Null is rejected here because the node requires a phrase.
					charaterSetPhrase.SetValue((value ?? throw new ArgumentNullException("value","CharaterSetPhrase value can't be null.")), this);
				}
			}
			

			/// <summary>
			/// Gets builder for CharaterSetPhrase
			/// </summary>
			public TBuilder GetCharaterSetPhraseBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
							where TNode: TdAbstractCharacterDataType
							where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				// Exposes an editable child builder through the member reference, so later edits
				// reach this builder's result.
				return this.GetBuilder<TdAbstractCharacterDataType,TNode,TBuilder>(factory, ref charaterSetPhrase);
			}
			/// <summary>
			/// Sets builder for CharaterSetPhrase
			/// </summary>
			public void SetCharaterSetPhraseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: TdAbstractCharacterDataType
			{
				charaterSetPhrase.SetBuilder(builder, this);
			}
			/// <summary>
			/// Gets MemberProxy representing CharaterSetPhrase
			/// </summary>
			public MemberProxy<TdAbstractCharacterDataType> GetCharaterSetPhraseSlot()
			{return BaseBuilder.CreateMemberProxy<TdDefaultCharacterSet.Builder,TdAbstractCharacterDataType>(this, (_builder => ref _builder.charaterSetPhrase));}

			/// <inheritdoc />
			protected override TdDefaultCharacterSet BuildImpl()
			{
				if (this.Origin != null)
				{
					// GetValue resolves a nested builder, if one is set, before copying; a null
					// result keeps the origin's phrase.
					return Origin.Copy(charaterSetPhrase.GetValue(), CopyTrackerToken);
				}
				else
				{
					try {
						// With no origin the phrase must be set; otherwise the emitter's null
						// check surfaces as a missing-member error.
						return TdEmit.Instance.DefaultCharacterSet(charaterSetPhrase.GetValue(), Comments);
					} catch (ArgumentNullException e) {
						throw GetMissingMemberException (e);
					}
				}
			}
		}
	}
}

/*
 * Holds a node whose single child is one of three alternatives, an OraKeyword, an OraWait or an
 * OraSkipLocked, wrapped in a Choice. The internal constructors check that the choice carries a
 * value and then chain to protected constructors that only store it. The serializer and the
 * error-node factory call those protected constructors directly. GetSlot exposes the choice as the
 * only slot, and Copy, Replace and the Builder all make new nodes through OraEmit.Instance instead
 * of changing this one.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;



namespace Miberia.Ora.Sql.Ast
{
	//--------------------------- Compound Definition ------------------------

	/// <summary>
	/// OraNowaitOrWaitOrSkipLocked Compound Type
	/// <para>
	/// Member        | Type        | Only Read | Position | Optional | Is List |
	/// --------------|-------------|-----------|----------|----------|---------|
	/// Item_1        | OraKeyword      | False     | 0.0      | False    | False   |
	/// Item_2        | OraWait      | False     | 0.1      | False    | False   |
	/// Item_3        | OraSkipLocked      | False     | 0.2      | False    | False   |
	/// </para>
	/// </summary>
	public class OraNowaitOrWaitOrSkipLocked : OraCompound	{

		#region Members
		/// <summary>
		/// The chosen alternative. Only constructors assign it, so every variant of a node is
		/// produced as a new node.
		/// </summary>
		public readonly Choice<OraKeyword, OraWait, OraSkipLocked> Item;
		#endregion Members

		#region Static members
		public const string NodeName = "NowaitOrWaitOrSkipLocked";
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Choice<OraKeyword, OraWait, OraSkipLocked> item) {
			string message =
					item.Value == null ? "Item" :
					null;
			if (message != null)
				throw new ArgumentNullException(message, "OraNowaitOrWaitOrSkipLocked must not contain null members.");
			return true;
		}
		#endregion Static members

		#region Constructors
		/// <summary>
		/// Validates the choice, then chains to the overload that takes the filler int, which calls
		/// the base with 0. The filler value only selects that overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraNowaitOrWaitOrSkipLocked(Choice<OraKeyword, OraWait, OraSkipLocked> item) : this(MemberValidation(item) ? item : default, 0) { }

		/// <summary>
		/// Same validation, then the LocationInfo overload, which passes false to the base as its
		/// error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraNowaitOrWaitOrSkipLocked(Choice<OraKeyword, OraWait, OraSkipLocked> item, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(item) ? item : default) { }

		[ExcludeFromCodeCoverage]
		protected OraNowaitOrWaitOrSkipLocked(Choice<OraKeyword, OraWait, OraSkipLocked> item, int __filler) : base(0) {
			this.Item = item;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraNowaitOrWaitOrSkipLocked(
				ref LocationInfo locationInfo,
				Choice<OraKeyword, OraWait, OraSkipLocked> item) : base(ref locationInfo, false) {
			this.Item = item;
		}

		[ExcludeFromCodeCoverage]
		protected OraNowaitOrWaitOrSkipLocked(ref LocationInfo locationInfo,bool isError) : base(ref locationInfo,isError) {}


		/// <summary>
		/// Builds an error node from raw atoms with Item left at its default.
		/// NodeFactory.CreateErrorNode uses this one and the LocationInfo overload below, which
		/// passes true as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraNowaitOrWaitOrSkipLocked(Sequence<PlainAtom> text) : base(text) {
		}

		[ExcludeFromCodeCoverage]
		protected internal OraNowaitOrWaitOrSkipLocked(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		
		[ExcludeFromCodeCoverage]
		protected OraNowaitOrWaitOrSkipLocked(PlainAtom node):base(node) {
		}
		#endregion Constructors

		#region AST Override Members 
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.NowaitOrWaitOrSkipLocked; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Index 0 is the only valid index, in line with SlotCount of 1. Any other index throws
			// ArgumentException.
			if(index == 0)
				return Item.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		#endregion AST Override Members

		#region Factory
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<OraNowaitOrWaitOrSkipLocked, Builder> Factory {
			// Created on first access and then cached in the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraNowaitOrWaitOrSkipLocked, Builder> {
			protected override OraNowaitOrWaitOrSkipLocked CreateErrorNode(ref LocationInfo location) {
				return new OraNowaitOrWaitOrSkipLocked(ref location);
			}
			protected override OraNowaitOrWaitOrSkipLocked CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraNowaitOrWaitOrSkipLocked(text);
			}
			public override Builder CreateBuilder(OraNowaitOrWaitOrSkipLocked node) {
				return new Builder(node);
			}
		}
		#endregion Factory

		#region Serialization
		/// <summary>
		/// Identifies this type's serializer; the exported ISerializerDelegate returns it as its
		/// Key.
		/// </summary>
		const long uniqueKey = 639276723780230785;
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraNowaitOrWaitOrSkipLocked> {
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraNowaitOrWaitOrSkipLocked node, SerializerContext ctx) {
				node.Item.Serialize(ctx);
			}
			protected override OraNowaitOrWaitOrSkipLocked CreateObject(SerializerContext ctx) {
				// Reads the choice back and calls the filler constructor, so deserialized nodes
				// skip MemberValidation.
				return new OraNowaitOrWaitOrSkipLocked(Choice<OraKeyword, OraWait, OraSkipLocked>.Read(ctx),0);
			}
		}
		#endregion Serialization

		#region Copy Methods
		/// <summary>
		/// Creates a new instance of OraNowaitOrWaitOrSkipLocked to build an alter instance of this node 
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraNowaitOrWaitOrSkipLocked Copy(
				Choice<OraKeyword, OraWait, OraSkipLocked> item = default(Choice<OraKeyword, OraWait, OraSkipLocked>),
				ICopyTrackerTokenSource trackerTokenSource = null
				) {
			// A passed choice with Kind 0 keeps the node's current Item, and any other choice
			// replaces it. TrackCopy then records the new node against the tracker token source.
			var result = OraEmit.Instance.CreateNowaitOrWaitOrSkipLocked(
					item.Kind == 0? Item : item
					);
			TrackCopy (result, trackerTokenSource);
			return result;
		}
		#endregion Copy Methods

		#region Replacer Methods
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
			return OraEmit.Instance.CreateNowaitOrWaitOrSkipLocked(
					ctx.Apply(Item)
					);
		}
		#endregion Replacer Methods

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraNowaitOrWaitOrSkipLocked> {
			/// <summary>
			/// item holds the plain value. When itemBuilder exists, it takes precedence in
			/// BuildImpl.
			/// </summary>
			Choice<OraKeyword, OraWait, OraSkipLocked> item;
			ChoiceBuilder<OraKeyword, OraWait, OraSkipLocked> itemBuilder;
			public Builder(OraNowaitOrWaitOrSkipLocked origin = null)
				: base(origin){
					if(origin != null)
					{
						item = origin.Item;
					}
				}
			

			public override int TypeId { get { return OraConstants.NowaitOrWaitOrSkipLocked; } }
			

			/// <summary>
			/// If there is a builder for the value of Item, gets it; otherwise, gets a builder over the current value.
			/// </summary>
			public ChoiceBuilder<OraKeyword, OraWait, OraSkipLocked> ItemBuilder { get { return itemBuilder ?? (itemBuilder = CreateChoiceBuilder(item)); } }
			/// <summary>
			/// Setting Item drops any pending itemBuilder, so the new value is the one that gets
			/// built. A null Value is rejected only when the builder has no Origin.
			/// </summary>
			public Choice<OraKeyword, OraWait, OraSkipLocked> Item {
				get { return item; }
				set {
					if (Origin == null && value.Value == null)
						throw new ArgumentNullException("value", "Item value can't be null.");
					item = value;
					SetModified();
					itemBuilder = null;
				}
			}
			
			protected override OraNowaitOrWaitOrSkipLocked BuildImpl() {
				if(Origin != null) {
					var result = Origin;
							Choice<OraKeyword, OraWait, OraSkipLocked> itemValue;
							// A pending itemBuilder is built and its result is also written back
							// into item, so later reads of Item return the built value.
							if(itemBuilder != null) itemValue = item = itemBuilder.Build();
							else itemValue = item;
					return result.Copy(
							itemValue,
							CopyTrackerToken
							);
				}
				// Without an origin the node is emitted from scratch. An ArgumentNullException
				// raised while emitting is rethrown as the builder's missing-member exception.
				try {
					var result = OraEmit.Instance;
							Choice<OraKeyword, OraWait, OraSkipLocked> itemValue;
							if(itemBuilder != null) itemValue = item = itemBuilder.Build();
							else itemValue = item;
					return result.NowaitOrWaitOrSkipLocked(
							itemValue
					);
				}
				catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion Builder
	} /*class NowaitOrWaitOrSkipLocked*/



} /*namespace Miberia.Ora.Sql.Ast*/

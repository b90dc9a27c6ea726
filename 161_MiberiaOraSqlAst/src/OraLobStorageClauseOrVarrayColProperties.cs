/*
 * Represents a syntax node with one member, Item, which holds either a LOB storage clause or
 * varray column properties. The internal constructors check Item through MemberValidation before
 * storing it. The protected constructors store Item as given, or build error nodes from a location
 * or from raw text. Tree walkers reach Item through GetSlot and SlotCount, and Copy and Replace
 * rebuild the node through OraEmit. The nested Serializer writes and reads Item, and the Builder
 * collects an edited Item, directly or through a lazily created choice builder, before BuildImpl
 * produces the node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
namespace Miberia.Ora.Sql.Ast
{
	public class OraLobStorageClauseOrVarrayColProperties : OraCompound
	{
		/// <summary>
		/// Holds one of the two alternatives; a null Value is rejected by MemberValidation and by
		/// the builder's setter, and GetSlot exposes it as slot 0.
		/// </summary>
		public readonly Choice<OraLobStorageClause, OraVarrayColProperties> Item;

		public const string NodeName = "LobStorageClauseOrVarrayColProperties";

		/// <summary>
		/// Returned by Serializer.Key so that serialized data can be matched back to this node
		/// type.
		/// </summary>
		private const long uniqueKey = 639276723778614186L;

		private static OraLobStorageClauseOrVarrayColProperties.NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		/// <summary>This node's construction requires explicit members in the definition to be non null values, except in case of error.</summary>       
		private static bool MemberValidation(Choice<OraLobStorageClause, OraVarrayColProperties> item)
		{
			// Only Item.Value is tested, and a null Value names "Item" as the missing parameter.
			// Because a failed check throws, callers only ever see a true result.
			string text = item.Value == null ? "Item" : null;
			bool result;
			if (text != null)
			{
				throw new ArgumentNullException(text, "OraLobStorageClauseOrVarrayColProperties must not contain null members.");
			}
			else
			{
				result = true;
			}

			return result;
		}

		/// <summary>
		/// Validation runs inside the constructor initializer so that it happens before chaining.
		/// The default branch of the conditional is never taken, since MemberValidation throws
		/// rather than returning false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLobStorageClauseOrVarrayColProperties(Choice<OraLobStorageClause, OraVarrayColProperties> item) : this(MemberValidation(item) ? item : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraLobStorageClauseOrVarrayColProperties(Choice<OraLobStorageClause, OraVarrayColProperties> item, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(item) ? item : default) { }

		/// <summary>
		/// Unchecked overload that stores Item as given; the serializer rebuilds nodes through it,
		/// and the int parameter only tells this signature apart.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLobStorageClauseOrVarrayColProperties(Choice<OraLobStorageClause, OraVarrayColProperties> item, int __filler) : base(0)
		{
			Item = item;
		}

		[ExcludeFromCodeCoverage]
		/// <summary>Factory method used to construct a new instance of 'OraLobStorageClauseOrVarrayColProperties'.</summary>       
		protected OraLobStorageClauseOrVarrayColProperties(ref LocationInfo locationInfo, Choice<OraLobStorageClause, OraVarrayColProperties> item) : base(ref locationInfo, false)
		{
			Item = item;
		}

		[ExcludeFromCodeCoverage]
		protected OraLobStorageClauseOrVarrayColProperties(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		/// <summary>Factory method used to construct a new lexical error node with given characters.</summary>       
		protected internal OraLobStorageClauseOrVarrayColProperties(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Marks the node as an error at the given location and leaves Item at its default, as
		/// NodeFactory.CreateErrorNode requests.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraLobStorageClauseOrVarrayColProperties(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraLobStorageClauseOrVarrayColProperties(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.LobStorageClauseOrVarrayColProperties;
			}
		}

		/// <summary>
		/// Index 0 is the only valid slot, matching SlotCount of 1, and Item fills it with
		/// whichever alternative it holds; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return Item.Fill(ref slot);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraLobStorageClauseOrVarrayColProperties, OraLobStorageClauseOrVarrayColProperties.Builder> Factory
		{
			get
			{
				// Creates the NodeFactory on the first read and returns the cached instance
				// afterwards.
				return factory ?? (factory = new OraLobStorageClauseOrVarrayColProperties.NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		/// <summary>Creates a new node equal to this one, replacing given members with new values. Null arguments are interpreted as
		/// requests to just copy the current node's corresponding member.</summary>
		public OraLobStorageClauseOrVarrayColProperties Copy(Choice<OraLobStorageClause, OraVarrayColProperties> item = default(Choice<OraLobStorageClause, OraVarrayColProperties>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A choice whose Kind is 0 keeps the current Item, and any other choice replaces it.
			// The new node is then registered through TrackCopy with the optional token source.
			OraLobStorageClauseOrVarrayColProperties result = OraEmit.Instance.CreateLobStorageClauseOrVarrayColProperties(item.Kind == 0 ? Item : item);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes Item through the replacer context and rebuilds the node from the result.
			return OraEmit.Instance.CreateLobStorageClauseOrVarrayColProperties(ctx.Apply(Item));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraLobStorageClauseOrVarrayColProperties>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraLobStorageClauseOrVarrayColProperties node, SerializerContext ctx)
			{
				node.Item.Serialize(ctx);
			}

			protected override OraLobStorageClauseOrVarrayColProperties CreateObject(SerializerContext ctx)
			{
				// Reads back the single Item written by WriteChildren and uses the unchecked
				// constructor, so a deserialized node is not validated again.
				return new OraLobStorageClauseOrVarrayColProperties(Choice<OraLobStorageClause, OraVarrayColProperties>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraLobStorageClauseOrVarrayColProperties, OraLobStorageClauseOrVarrayColProperties.Builder>
		{
			protected override OraLobStorageClauseOrVarrayColProperties CreateErrorNode(ref LocationInfo location)
			{
				return new OraLobStorageClauseOrVarrayColProperties(ref location);
			}

			protected override OraLobStorageClauseOrVarrayColProperties CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLobStorageClauseOrVarrayColProperties(text);
			}

			public override OraLobStorageClauseOrVarrayColProperties.Builder CreateBuilder(OraLobStorageClauseOrVarrayColProperties node)
			{
				return new OraLobStorageClauseOrVarrayColProperties.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraLobStorageClauseOrVarrayColProperties>
		{
			private Choice<OraLobStorageClause, OraVarrayColProperties> item;
			private ChoiceBuilder<OraLobStorageClause, OraVarrayColProperties> itemBuilder;

			public override int TypeId
			{
				get
				{
					return OraConstants.LobStorageClauseOrVarrayColProperties;
				}
			}

			public ChoiceBuilder<OraLobStorageClause, OraVarrayColProperties> ItemBuilder
			{
				get
				{
					// Seeded once from the current item; edits then go through this builder until
					// Item is assigned again.
					return itemBuilder ?? (itemBuilder = CreateChoiceBuilder<OraLobStorageClause, OraVarrayColProperties>(item));
				}
			}

			public Builder(OraLobStorageClauseOrVarrayColProperties origin = null) : base(origin)
			{
				if (origin != null)
				{
					item = origin.Item;
				}
			}

			public Choice<OraLobStorageClause, OraVarrayColProperties> Item
			{
				get
				{
					return item;
				}
				set
				{
					// A null Value is rejected only when the builder has no Origin. Assigning
					// marks the builder as modified and drops any item builder, so an older
					// builder can't overwrite the new value at build time.
					if (Origin == null && value.Value == null)
					{
						throw new ArgumentNullException("value", "Item value can't be null.");
					}

					item = value;
					SetModified();
					itemBuilder = null;
				}
			}

			protected override OraLobStorageClauseOrVarrayColProperties BuildImpl()
			{
				// With an Origin, the result is a copy carrying the built or assigned Item plus
				// this builder's copy-tracker token, and a built choice is stored back into item.
				if (Origin != null)
				{
					OraLobStorageClauseOrVarrayColProperties origin = Origin;
					Choice<OraLobStorageClause, OraVarrayColProperties> argument;
					if (itemBuilder != null)
					{
						argument = item = itemBuilder.Build();
					}
					else
					{
						argument = item;
					}

					return origin.Copy(argument, CopyTrackerToken);
				}
				try
				{
					OraEmit instance = OraEmit.Instance;
					Choice<OraLobStorageClause, OraVarrayColProperties> item;
					if (itemBuilder != null)
					{
						item = this.item = itemBuilder.Build();
					}
					else
					{
						item = this.item;
					}
					return instance.LobStorageClauseOrVarrayColProperties(item);
				}
				catch (ArgumentNullException e)
				{
					// An ArgumentNullException, such as one raised for a missing Item, is rethrown
					// as the base builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

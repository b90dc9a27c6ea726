// Added: NzsEmptyStat of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsEmtpyStat of 048_MiberiaPgScriptAst.
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Netezza.Script.Ast
{
    /// <summary>
    /// Statement node whose only child is an optional semicolon. It has one slot, at index 0.
    /// </summary>
    public class NzsEmptyStat : NzsStat
    {
		#region Members definition
		public readonly Option<NzsPunctuator> Semicolon;
		public const string NodeName = "EmptyStat";
		#endregion
		#region Version control constants
		/// <summary>
		/// Serialization key. Changing it breaks reading of data already serialized with this key.
		/// </summary>
		private const long uniqueKey = 639277017483347073L;
		#endregion

		#region Fix-up (string constant) generated code
		/// <summary>
		/// Verifies the nullity of mandatory members.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">
		/// If any mandatory member is null in a non-error node.
		/// </exception>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation()
		{
			// This node has no mandatory members, so the check never throws and always returns
			// true.
			string nullName = null;
			if (nullName != null)
				throw new System.ArgumentNullException(nullName, "NzsEmptyStat must not contain null members.");
			return true;
		}
		#endregion

		#region Constructors generated code
			/// <summary> Initializes a new <see cref="NzsEmptyStat"/> instance. </summary>
			[ExcludeFromCodeCoverage]
			protected NzsEmptyStat(
				Option<NzsPunctuator> semicolon, int __filler) 
				: base(0)
			{
				this.Semicolon = semicolon;
			}

			/// <summary> Initializes a new <see cref="NzsEmptyStat"/> instance. </summary>
			[ExcludeFromCodeCoverage]
			protected NzsEmptyStat(
				ref LocationInfo locationInfo,
				Option<NzsPunctuator> semicolon
				) : base(ref locationInfo, false)
			{
				this.Semicolon = semicolon;
			}

			/// <summary> Initializes a new erroneous <see cref="NzsEmptyStat"/> instance. </summary>
			[ExcludeFromCodeCoverage]
			protected NzsEmptyStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

			/// <summary> Initializes a new erroneous <see cref="NzsEmptyStat"/> instance. </summary>
			[ExcludeFromCodeCoverage]
			protected internal NzsEmptyStat(Sequence<PlainAtom> text) : base(text) { }

			/// <summary> Initializes a new erroneous <see cref="NzsEmptyStat"/> instance. </summary>
			[ExcludeFromCodeCoverage]
			protected internal NzsEmptyStat(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

			/// <summary> Initializes a new <see cref="NzsEmptyStat"/> instance. </summary>
			[ExcludeFromCodeCoverage]
			internal NzsEmptyStat(Option<NzsPunctuator> semicolon)
				: this(MemberValidation() ? semicolon : default, 0)
			{
			}

			/// <summary> Initializes a new <see cref="NzsEmptyStat"/> instance at a given location. </summary>
			[ExcludeFromCodeCoverage]
			internal NzsEmptyStat(Option<NzsPunctuator> semicolon, ref LocationInfo locationInfo)
				: this(ref locationInfo, MemberValidation() ? semicolon : default)
			{
			}

			#region Plain instance constructor
			/// <summary> Initializes a new <see cref="NzsEmptyStat"/> instance. </summary>
			[ExcludeFromCodeCoverage]
			protected NzsEmptyStat(PlainAtom node)
				: base(node)
			{
			}
			#endregion
		
		#endregion

		#region Members and child nodes
		/// <summary>
		/// Gets the AST type id of this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => NzsConstants.EmptyStat;

		
		/// <summary>
		/// Returns the child at position <paramref name="index"/>.
		/// If this node is an error node, the child at this position may be null.
		/// </summary>
		/// <param name="index"> the child's position index </param>
		/// <returns> the result </returns>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				// Slot 0 is the semicolon. An empty Option still fills the slot.
				return Semicolon.Fill(ref slot);
			}
			
			// Any index other than 0 is out of range, because SlotCount is 1.
			throw new System.ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// Returns the current number of children length.
		/// If this node is an error node, the some children may be null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;
		#endregion

		#region Factories
			/// <summary>
			/// Built lazily without locking. A race may create two factories, but they carry no
			/// state, so either one works.
			/// </summary>
			private static NodeFactory factory = null;
			/// <summary>
			/// Returns the factory for this node.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public static Factory<NzsEmptyStat, Builder> Factory => factory ?? (factory = new NodeFactory());

			#region Factory implementation
			[ExcludeFromCodeCoverage]
			private class NodeFactory : Factory<NzsEmptyStat, Builder>
			{
				protected override NzsEmptyStat CreateErrorNode(ref LocationInfo location) { return new NzsEmptyStat(ref location); }
				protected override NzsEmptyStat CreateErrorNode(Sequence<PlainAtom> text) { return new NzsEmptyStat(text); }
				public override Builder CreateBuilder(NzsEmptyStat node) { return new Builder(node); }
			}
			#endregion
		#endregion

		#region Copy and Replace
			#region Copy with regeneration
			
				/// <summary>
				/// Returns a copy of this node with the specified overrides.
				/// </summary>
				/// <param name="semicolon">If non-null, an override for field "Semicolon".</param>
				/// <param name="trackerTokenSource"> A tracker for old nodes to new nodes. </param>
				/// <returns> The resulting new <see cref="NzsEmptyStat"/>. </returns>
				[ExcludeFromCodeCoverage]
				public NzsEmptyStat Copy(
					bool? semicolon = null,
					ICopyTrackerTokenSource trackerTokenSource = null)
				{
					// A null argument keeps the current semicolon. True forces a new semicolon
					// token. False removes it.
					var __res = NzsEmit.Instance.CreateEmptyStat((semicolon != null ? (semicolon.Value ? (NzsPunctuator)Punctuator.Semicolon : Option.Empty) : Semicolon));
					base.TrackCopy(__res, trackerTokenSource);
					return __res;
				}
			#endregion
			#region Replace
			[ExcludeFromCodeCoverage]
			protected override Compound Replace(ReplacerContext ctx)
			{
				// Rebuilds the node with the replaced semicolon, so substitutions reach the
				// optional child.
				return NzsEmit.Instance.CreateEmptyStat(
					ctx.Apply(this.Semicolon));
			}
			#endregion
		#endregion

		#region Serialization
		/// <summary>
		/// Manages serialization and deserialization of <see cref="NzsEmptyStat"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<NzsEmptyStat>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(NzsEmptyStat node, SerializerContext ctx)
			{
					// Writes only the semicolon option. CreateObject must read it back in the same
					// order.
					node.Semicolon.Serialize(ctx);
			}
			
			protected override NzsEmptyStat CreateObject(SerializerContext ctx)
			{
				// Uses the constructor with the filler parameter, which passes 0 to the base
				// constructor.
				return new NzsEmptyStat(Option<NzsPunctuator>.Read(ctx), 0);
			}
		}
		#endregion

		#region Builder class
		/// <summary> A builder for <see cref="NzsEmptyStat"/> nodes. </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<NzsEmptyStat>
		{
			#region Initialized constructors
				/// <summary> Initializes a new <see cref="Builder"/> instance. </summary>
				/// <param name="origin"> The node to copy. </param>
				public Builder(NzsEmptyStat origin = null) : base(origin)
				{
					// The builder keeps only whether a semicolon is present. The semicolon token
					// itself is not copied into it.
					if (origin != null)
					{
						if (origin.Semicolon.HasValue)
							semicolon = origin.Semicolon.HasValue;
						
					}
				}
			#endregion
			#region Generic constructors
			#endregion

			#region Type and kind
			/// <summary> Gets the type id (node id without kind). </summary>
			public override int TypeId => NzsConstants.EmptyStat;
			#endregion

			#region Members definition
			private System.Nullable<bool> semicolon;
			/// <summary> Gets or sets the value of member Semicolon. </summary>
			public System.Nullable<bool> Semicolon
			{
				get => semicolon;
				// Every assignment marks the builder as modified, even when the value does not
				// change.
				set { semicolon = value; SetModified(); }
			}
			#endregion

			#region Build overrides
			/// <summary> Constructs a new <see cref="NzsEmptyStat"/> instance from this builder. </summary>
			/// <returns> A new node. </returns>
			protected override NzsEmptyStat BuildImpl()
			{
				// Check if we should just replace members
				if (this.Origin != null)
					return Origin.Copy(semicolon, this.CopyTrackerToken);


				// A missing mandatory member shows up as an ArgumentNullException. It is rethrown
				// as a missing-member error for this builder.
				try { return NzsEmit.Instance.EmptyStat(Semicolon, this.Comments); }
				catch (ArgumentNullException argNull) { 
					throw this.GetMissingMemberException(argNull); 
				}
			}
			#endregion
		}
		#endregion
	}
}

/*
 * Models a clause made of a keyword followed by a sequence of name-value pair nodes, as an
 * immutable syntax tree node. Nodes are created through TdEmit, either directly, by Copy, by
 * Replace or by the nested Builder. The internal constructors check for null members and the
 * protected ones store members unchecked. GetSlot and SlotCount expose the two children by index.
 * The Serializer writes and reads those children in one fixed order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdJsonKeysUsingClause : TdCompound
	{
		public readonly SqlKeyword Using;
		public readonly Sequence<TdNameValuePair> NameValuePairs;
		public const string NodeName = "JsonKeysUsingClause";
		/// <summary>
		/// Returned by Serializer.Key as the serialization key of this node type.
		/// </summary>
		private const long uniqueKey = 639276723623916253L;

		#region T12Data

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TdJsonKeysUsingClause, Builder> Factory
			=> factory ?? (factory = new NodeFactory());
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public TdJsonKeysUsingClause Copy(
			Sequence<TdNameValuePair> nameValuePairs = default(Sequence<TdNameValuePair>), 
			ICopyTrackerTokenSource trackerTokenSource = null) 
		{
			// Using is always taken from this node, and a null nameValuePairs falls back to the
			// current pairs, so Copy() reproduces both children; TrackCopy then records the new
			// node against the token source.
			var copy = TdEmit.Instance.CreateJsonKeysUsingClause(Using, nameValuePairs ?? NameValuePairs);

			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

	#endregion
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateJsonKeysUsingClause(ctx.Apply(Using), ctx.Apply(NameValuePairs));

		#region Constructors 

		[ExcludeFromCodeCoverage]
		internal TdJsonKeysUsingClause(SqlKeyword @using, Sequence<TdNameValuePair> nameValuePairs)
			: this(
				MemberValidation(@using, nameValuePairs) ? @using : default, 
				nameValuePairs, 
				0)
		{}

		#endregion

		#region Validation
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @using, Sequence<TdNameValuePair> nameValuePairs)
		{
			// The first null member is reported, with Using checked before NameValuePairs, so if
			// both are null the exception names Using.
			var paramName = @using == null
				? nameof(Using)
				: (nameValuePairs == null
					? nameof(NameValuePairs)
					: null);

			if (paramName != null) {
				throw new ArgumentNullException(paramName, "TdJsonKeysUsingClause must not contain null members.");
			}

			return true;
		}
		#endregion

		#region Protected Constructors

		[ExcludeFromCodeCoverage]
		protected TdJsonKeysUsingClause(SqlKeyword @using, Sequence<TdNameValuePair> nameValuePairs, int __filler)
			: base(0)
		{
			Using = @using;
			NameValuePairs = nameValuePairs;
		}

		#endregion

		#region Internal Constructors

		[ExcludeFromCodeCoverage]
		internal TdJsonKeysUsingClause(
			SqlKeyword @using,
			Sequence<TdNameValuePair> nameValuePairs,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(@using, nameValuePairs) ? @using : default,
				nameValuePairs)
		{}
		#endregion

		#region Protected Constructors

		[ExcludeFromCodeCoverage]
		protected TdJsonKeysUsingClause(ref LocationInfo locationInfo, SqlKeyword @using, Sequence<TdNameValuePair> nameValuePairs)
			: base(ref locationInfo, false)
		{
			Using = @using;
			NameValuePairs = nameValuePairs;
		}
		
		[ExcludeFromCodeCoverage]
		protected TdJsonKeysUsingClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		
		[ExcludeFromCodeCoverage]
		protected internal TdJsonKeysUsingClause(Sequence<PlainAtom> text) : base(text) {}
		
		[ExcludeFromCodeCoverage]
		protected internal TdJsonKeysUsingClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected TdJsonKeysUsingClause(PlainAtom node) : base(node) {}

		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.JsonKeysUsingClause;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Index 0 gives Using and index 1 lets the sequence fill the slot itself; any other
			// index throws, which keeps it consistent with SlotCount of 2.
			switch(index) {
			case 0: return slot.Fill(Using);
			case 1: return NameValuePairs.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdJsonKeysUsingClause, Builder> {
			protected override TdJsonKeysUsingClause CreateErrorNode(ref LocationInfo location) {
				return new TdJsonKeysUsingClause(ref location);
			}
			protected override TdJsonKeysUsingClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new TdJsonKeysUsingClause(text);
			}
			public override Builder CreateBuilder(TdJsonKeysUsingClause node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdJsonKeysUsingClause>
		{
            public override long Key => TdJsonKeysUsingClause.uniqueKey;
			/// <summary>
			/// CreateObject reads the children back in exactly this order, Using then pairs, so the
			/// two methods must change together.
			/// </summary>
			protected override void WriteChildren(TdJsonKeysUsingClause node, SerializerContext ctx) {
				ctx.Write(node.Using);
				node.NameValuePairs.Serialize(ctx);
			}
			protected override TdJsonKeysUsingClause CreateObject(SerializerContext ctx) {
				return new TdJsonKeysUsingClause((SqlKeyword)ctx.Read(), Sequence<TdNameValuePair>.Read(ctx), 0);
			}
		}



		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdJsonKeysUsingClause>
		{
			#region Constructors

			public Builder(TdJsonKeysUsingClause origin = null)
				:base(origin)
			{
				// Only the pairs are taken from origin; Using is never held by the builder, so a
				// built copy keeps the origin's keyword.
				if (origin != null)
				{
					nameValuePairs = origin.NameValuePairs;
				}
			}

			#endregion
			public override int TypeId => TdConstants.JsonKeysUsingClause;

			#region Members
			private Sequence<TdNameValuePair> nameValuePairs;
			#endregion

			#region Methods

			/// <summary>
			/// Created lazily from the current pairs, and on build its output takes precedence over
			/// the nameValuePairs field.
			/// </summary>
			public SequenceBuilder<TdNameValuePair> NameValuePairsBuilder
				=> nameValuePairsBuilder ?? (nameValuePairsBuilder = CreateSequenceBuilder(nameValuePairs));
			private SequenceBuilder<TdNameValuePair> nameValuePairsBuilder;

			#endregion

			#region Properties

			public Sequence<TdNameValuePair> NameValuePairs
			{
				get { return nameValuePairs; }
				set {             
					nameValuePairs = value;
					SetModified();
					// Dropping the sequence builder makes the assigned sequence win at build time,
					// because a builder left in place would override it.
					nameValuePairsBuilder = null;
				}
			}

			#endregion

			#region Build
			private bool TryBuildCopy(out TdJsonKeysUsingClause copy)
			{
				if (Origin == null)
				{
					copy = default(TdJsonKeysUsingClause);
					return false;
				}

				// If both the sequence builder and the field are null, Copy falls back to the
				// origin's own pairs.
				copy = Origin.Copy(
					nameValuePairsBuilder?.Build() ?? nameValuePairs,
					CopyTrackerToken);

				return true;
			}

			protected override TdJsonKeysUsingClause BuildImpl() 
			{
				if (TryBuildCopy(out TdJsonKeysUsingClause copy)) return copy;

				try
				{
					// Without an origin, only the pairs and Comments are passed; a missing
					// member's ArgumentNullException is rethrown through
					// GetMissingMemberException.
					return TdEmit.Instance.JsonKeysUsingClause(
						nameValuePairsBuilder?.Build() ?? nameValuePairs,
						Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
            #endregion
		}
	}
}

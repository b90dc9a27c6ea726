/*
 * An immutable syntax-tree node that holds an override keyword, an optional NOT keyword, and ON
 * and ERROR keywords. The public constructors check that the three required keywords are non-null.
 * A constructor marked by an extra int skips that check, and deserialization uses it. Generic
 * traversal sees the children through four ordered slots, and serialization, Replace and Copy all
 * follow that same order. Changes go through the nested Builder, which either copies an existing
 * node with a new NOT setting or emits a fresh node through TdEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdOverrideOnError : TdCompound
	{
		public readonly TdKeyword Override;
		public readonly Zenletia.Common.AST.Option<SqlKeyword> Not;
		public readonly SqlKeyword On;
		public readonly SqlKeyword Error;
		public const string NodeName = "OverrideOnError";


		[SuppressMessage ("Microsoft.Performance", "CA1801", Justification = "Ignoring unused 'validate' parameter; we can't check for null alone because this is a class.")]
		[ExcludeFromCodeCoverage ()]
		internal TdOverrideOnError (
			TdKeyword @override,
			Zenletia.Common.AST.Option<SqlKeyword> @not,
			SqlKeyword on,
			SqlKeyword error)
			: this (MemberValidation (@override, on, error) ? @override : null, @not, on, error, 0)
		{
		}
		/// <summary>
		/// Checks the required members in declaration order and reports only the first null one.
		/// For example, with both on and error null the exception names "On". Not is an Option and
		/// is not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation (
			TdKeyword @override,
			SqlKeyword on,
			SqlKeyword error)
		{
			var argumentName =
				@override == null ? "Override" :
				on == null ? "On" :
				error == null ? "Error" :
				 null;
			if (argumentName != null)
				throw new ArgumentNullException (argumentName, "TdOverrideOnError must not contain null members.");
			return true;
		}
		/// <summary>
		/// Stores the members without validation. The unused int only gives this overload a
		/// signature distinct from the validating one, and the deserializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage ("Microsoft.Usage", "CA1801", Justification = "Ignoring __filler parameter (only used to prevent infinite recursion'")]
		protected TdOverrideOnError (
			TdKeyword @override,
			Zenletia.Common.AST.Option<SqlKeyword> @not,
			SqlKeyword on,
			SqlKeyword error,
			int __filler)
			: base (0)
		{
			this.Override = @override;;
			this.Not = @not;;
			this.On = on;;
			this.Error = error;;
		}

		/// <summary>
		/// Applies the same validation as the plain constructor, then records the source location
		/// through the ref LocationInfo overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdOverrideOnError (
			TdKeyword @override,
			Zenletia.Common.AST.Option<SqlKeyword> @not,
			SqlKeyword on,
			SqlKeyword error,
			ref LocationInfo locationInfo)
			: this (ref locationInfo, MemberValidation (@override, on, error) ? @override : null, @not, on, error)
		{
		}
		[ExcludeFromCodeCoverage]
		protected TdOverrideOnError (ref LocationInfo locationInfo,
			TdKeyword @override,
			Zenletia.Common.AST.Option<SqlKeyword> @not,
			SqlKeyword on,
			SqlKeyword error)
			: base (ref locationInfo, false)
		{
			this.Override = @override;;
			this.Not = @not;;
			this.On = on;;
			this.Error = error;;
		}

		/// <summary>
		/// These error-node constructors assign none of the four members, so code reading an error
		/// node's fields or slots gets their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdOverrideOnError (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal TdOverrideOnError (Sequence<PlainAtom> text) : base (text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal TdOverrideOnError (ref LocationInfo locationInfo) : base (ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdOverrideOnError (PlainAtom node) : base (node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.OverrideOnError; }
		}

		/// <summary>
		/// Maps a slot index to a child in source order: 0 is the override keyword, 1 is NOT
		/// (filled through its Option), 2 is ON and 3 is ERROR. SlotCount must stay 4 to match, and
		/// any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			switch (index) {
				case 0: return slot.Fill (Override); 
				case 1: return Not.Fill (ref slot); 
				case 2: return slot.Fill (On); 
				case 3: return slot.Fill (Error); 
				default: throw new ArgumentException ("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		/// <summary>
		/// Created on the first access to Factory and reused after that.
		/// </summary>
		static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		public static Factory<TdOverrideOnError, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory ()); }
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdOverrideOnError, Builder>
		{
			protected override TdOverrideOnError CreateErrorNode (ref LocationInfo location)
			{
				return new TdOverrideOnError (ref location);
			}
			protected override TdOverrideOnError CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new TdOverrideOnError (text);
			}
			public override Builder CreateBuilder (TdOverrideOnError node)
			{
				return new Builder (node);
			}
		}

		/// <summary>
		/// A null not keeps the current NOT option, true inserts the NOT keyword and false removes
		/// it. For example, Copy(false) on a node with NOT yields a node without it. The other
		/// keywords are reused, and TrackCopy links the copy through the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdOverrideOnError Copy (
			bool? not = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = TdEmit.Instance.CreateOverrideOnError (
				Override,
				not.HasValue ? (not.Value ? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Not : Zenletia.Common.AST.Option.Empty) : Not,
				On,
				Error);
			TrackCopy (newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Rebuilds the node from its children after passing each one through the replacer context,
		/// in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace (ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateOverrideOnError (
				ctx.Apply (Override),
				ctx.Apply (Not),
				ctx.Apply (On),
				ctx.Apply (Error));
		}

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdOverrideOnError>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes the children in slot order, and CreateObject must read them back in this same
			/// order.
			/// </summary>
			protected override void WriteChildren (TdOverrideOnError node, SerializerContext ctx)
			{
				ctx.Write (node.Override);
				node.Not.Serialize (ctx);
				ctx.Write (node.On);
				ctx.Write (node.Error);
			}

			/// <summary>
			/// Passes 0 to reach the non-validating constructor, so the members are stored exactly
			/// as read.
			/// </summary>
			protected override TdOverrideOnError CreateObject (SerializerContext ctx)
			{
				return new TdOverrideOnError (
					(TdKeyword)ctx.Read (),
					Zenletia.Common.AST.Option<SqlKeyword>.Read (ctx),
					(SqlKeyword)ctx.Read (),
					(SqlKeyword)ctx.Read (), 0);
			}

		}
		const long uniqueKey = 639276723623535004L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdOverrideOnError>
		{
			/// <summary>
			/// A present NOT sets the builder's flag to true. An absent one leaves the flag null,
			/// which Copy treats as keeping the origin's option.
			/// </summary>
			public Builder (TdOverrideOnError origin = null) : base (origin)
			{
				if (origin != null) {
					if (origin.Not.HasValue) {
						this.not = origin.Not.HasValue;
					}
				}
			}

			public override int TypeId { get { return TdConstants.OverrideOnError; } }
			bool? not = null;
			public bool? Not {
				get {
					return not;
				}
				set {
					not = value;
					SetModified ();
				}
			}

			/// <summary>
			/// With an origin, builds by copying it with the current NOT flag and the copy-tracker
			/// token. Otherwise it emits a new node from the flag and the collected comments, and
			/// turns an ArgumentNullException into a missing-member error.
			/// </summary>
			protected override TdOverrideOnError BuildImpl ()
			{
				if (Origin != null) {
					return Origin.Copy (
						not,
						CopyTrackerToken);
				}
				try {
					return TdEmit.Instance.OverrideOnError (
						not,
						Comments);
				} catch (ArgumentNullException e) {
					throw GetMissingMemberException (e);
				}
			}
		}
	}
}

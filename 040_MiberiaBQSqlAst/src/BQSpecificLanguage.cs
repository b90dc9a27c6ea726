/*
 * Represents a language name made of a single BQ keyword, stored in Js, as a kind of
 * SqlLanguageName. It has validating internal constructors, filler and location overloads without
 * validation, and error and leaf constructors. It also has one slot, a factory created on first
 * use, a Serializer that writes and reads only the keyword, and a Builder with no member state.
 * Copy and Replace go through BQEmit, and the static constructor reads
 * BQLanguageServices.InitToken so that type is initialized first.
 */
#pragma warning disable
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.BQ.Sql.Ast {
	public class BQSpecificLanguage : SqlLanguageName {
		public const string NodeName = "SpecificLanguage";

		private static readonly Zenletia.Common.Nil InitToken;

		static BQSpecificLanguage()
		{
			InitToken = BQLanguageServices.InitToken;
		}

		/// <summary>
		/// The only child: it sits in slot 0 and MemberValidation rejects null for it.
		/// </summary>
		public readonly BQKeyword Js;
		#region Construction from constituents
        [ExcludeFromCodeCoverage]
		internal BQSpecificLanguage(BQKeyword js)
			: this(MemberValidation(js) ? js : null, 0)
		{}

        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(BQKeyword js)
		{
			// Returns true when js is present so the calling constructor passes it through;
			// otherwise throws ArgumentNullException naming Js.
			if (!((js == null ? "Js" : (string)null) is string paramName)) return true;
			throw new System.ArgumentNullException(paramName, "BQSpecificLanguage must not contain null members.");
		}

        /// <summary>
        /// No validation here; the int only separates the signature, and the Serializer's
        /// CreateObject calls this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected BQSpecificLanguage(BQKeyword js, int __filler)
			: base(0)
		{
			var initToken = BQSpecificLanguage.InitToken;
			Js = js;
		}

        [ExcludeFromCodeCoverage]
		internal BQSpecificLanguage(BQKeyword js, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(js) ? js : null)
		{}

        [ExcludeFromCodeCoverage]
		protected BQSpecificLanguage(ref LocationInfo locationInfo, BQKeyword js)
			: base(ref locationInfo, false)
		{
			var initToken = BQSpecificLanguage.InitToken;
			Js = js;
		}
		#endregion
		#region Unmapped construction members (should be protected)
		#region Error construction
        /// <summary>
        /// The error and leaf constructors never assign Js, so it stays null on those nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected BQSpecificLanguage(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			var initToken = BQSpecificLanguage.InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected internal BQSpecificLanguage(Sequence<PlainAtom> text)
			: base(text)
		{
			var initToken = BQSpecificLanguage.InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected internal BQSpecificLanguage(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			var initToken = BQSpecificLanguage.InitToken;
		}
		#endregion
		#region Leaf token construction
        [ExcludeFromCodeCoverage]
		protected BQSpecificLanguage(PlainAtom node)
			: base(node)
		{
			var initToken = BQSpecificLanguage.InitToken;
		}
		#endregion
		#endregion

		#region Internal construction tools
        [ExcludeFromCodeCoverage]
		protected override int AstType => BQConstants.SpecificLanguage;

        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Only index 0 is valid, matching SlotCount of 1; any other index throws
			// ArgumentException.
			switch (index) {
				case 0: return slot.Fill(Js);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

        [ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;
		#endregion

		#region Node factory/provider
		private static NodeFactory factory;

        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public static Factory<BQSpecificLanguage, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQSpecificLanguage, Builder>
		{
			protected override BQSpecificLanguage CreateErrorNode(ref LocationInfo location) => new BQSpecificLanguage(ref location);

			protected override BQSpecificLanguage CreateErrorNode(Sequence<PlainAtom> text) => new BQSpecificLanguage(text);

			public override BQSpecificLanguage.Builder CreateBuilder(BQSpecificLanguage node) => new BQSpecificLanguage.Builder(node);
		}
		#endregion
		#region Copy/Visitation support
        /// <summary>
        /// Takes no child overrides because Js is passed unchanged to BQEmit; only copy tracking
        /// can be set.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public BQSpecificLanguage Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = BQEmit.Instance.CreateSpecificLanguage(Js);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

        [ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The single keyword goes through ctx.Apply before BQEmit rebuilds the node.
			return BQEmit.Instance.CreateSpecificLanguage(ctx.Apply(Js));
		}
		#endregion
		#region Service request helpers

        [ExcludeFromCodeCoverage]
		public override LanguageServices Services => BQLanguageServices.Instance;
		#endregion
		#region Serialization

        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQSpecificLanguage>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(BQSpecificLanguage node, SerializerContext ctx)
			{
				ctx.Write(node.Js);
			}

			/// <summary>
			/// Reads back the single keyword and skips MemberValidation by using the filler
			/// constructor.
			/// </summary>
			protected override BQSpecificLanguage CreateObject(SerializerContext ctx) => new BQSpecificLanguage((BQKeyword)ctx.Read(), 0);
		}
		private const long uniqueKey = 639276723729994176L;
		#endregion
		#region Builder support

        [ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<BQSpecificLanguage>
		{
			/// <summary>
			/// The builder has no member fields, so its result depends only on Origin and Comments.
			/// </summary>
			public Builder(BQSpecificLanguage origin = null)
				: base(origin)
			{
			}

			public override int TypeId => BQConstants.SpecificLanguage;

			protected override BQSpecificLanguage BuildImpl()
			{
				if(Origin != null)
					return Origin.Copy(CopyTrackerToken);
				try
				{
					// Without an origin, BQEmit creates the node from Comments alone, and any
					// ArgumentNullException it throws is rethrown as the missing-member exception.
					return BQEmit.Instance.SpecificLanguage(Comments);
				}
				catch(System.ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
		#endregion
	}
}

/*
 * Represents a syntax-tree node holding a single SqlKeyword child, used as an ISqlPreArgument. The
 * internal constructors reject a null keyword before chaining to protected constructors that store
 * it, and the error-node constructors leave it unassigned. GetSlot exposes the one child. Copy and
 * Replace create new nodes through TdEmit, and the nested Serializer writes and reads that child.
 * The nested Builder holds no members of its own, so it either copies its origin or asks TdEmit
 * for a new node with just the collected comments.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;


using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
	public partial class TdOnPreArgument : SqlCompound, ISqlPreArgument {

		public const string NodeName = "OnPreArgument";
		 
		/// <summary>
		/// Only child of the node; null is rejected by the validating constructors but left in
		/// place by the error-node constructors.
		/// </summary>
		public readonly SqlKeyword On;
		
		/// <summary>
		/// Validation runs in the constructor initializer, so a null keyword throws
		/// ArgumentNullException named "On" before the base constructor runs; otherwise the ternary
		/// always yields on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdOnPreArgument(SqlKeyword on)
			: this(MemberValidation(on) ? on : null, 0) {

		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword on) {
			var _missingMember = on == null ? "On" : null;
			if (_missingMember != null) {
				throw new ArgumentNullException(_missingMember, "TdOnPreArgument must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The unused __filler only separates this overload from the internal single-argument
		/// constructor; the serializer calls it, bypassing validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdOnPreArgument(SqlKeyword on, int __filler) : base(0) {
			_ = InitToken;
			this.On = on;

		}
		[ExcludeFromCodeCoverage]
		internal TdOnPreArgument(SqlKeyword on, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(on) ? on : null) {

		}
		[ExcludeFromCodeCoverage]
		protected TdOnPreArgument(ref LocationInfo locationInfo, SqlKeyword on) : base(ref locationInfo, false) {
			_ = InitToken;
			this.On = on;

		}
		/// <summary>
		/// The isError flag goes straight to the base; these and the following constructors never
		/// assign On.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdOnPreArgument(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) {
			_ = InitToken;

		}
		[ExcludeFromCodeCoverage]
		protected internal TdOnPreArgument(Sequence<PlainAtom> text) : base(text) {
			_ = InitToken;

		}
		[ExcludeFromCodeCoverage]
		protected internal TdOnPreArgument(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
			_ = InitToken;

		}
		[ExcludeFromCodeCoverage]
		protected TdOnPreArgument(PlainAtom node) : base(node) {
			_ = InitToken;

		}
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return TdConstants.OnPreArgument;
			}
		}
		/// <summary>
		/// Only index 0 is valid, matching a SlotCount of 1; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) {
				return slot.Fill(On);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdOnPreArgument, TdOnPreArgument.Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// No child can be changed here, so the copy always carries the same On keyword, linked to
		/// this node by TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdOnPreArgument Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
			var clone = TdEmit.Instance.CreateOnPreArgument(this.On);
			this.TrackCopy(clone, trackerTokenSource);
			return clone;
		}

		/// <summary>
		/// Builds a fresh node from whatever ctx.Apply maps On to.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return TdEmit.Instance.CreateOnPreArgument(ctx.Apply(On));
		}

		private const long uniqueKey = 639276723623593698L;
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			get { return TdLanguageServices.Instance; }
		}


		private static readonly Nil InitToken;
		static TdOnPreArgument() {
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdOnPreArgument, TdOnPreArgument.Builder> {
			protected override TdOnPreArgument CreateErrorNode(ref LocationInfo location) {
				return new TdOnPreArgument(ref location);
			}
			protected override TdOnPreArgument CreateErrorNode(Sequence<PlainAtom> text) {
				return new TdOnPreArgument(text);
			}
			public override TdOnPreArgument.Builder CreateBuilder(TdOnPreArgument node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// WriteChildren and CreateObject must agree on the single child they write and read back.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdOnPreArgument> {

			public override long Key {
				get {
					return TdOnPreArgument.uniqueKey;
				}
			}

			protected override void WriteChildren(TdOnPreArgument node, SerializerContext ctx) {
				ctx.Write(node.On);
			}
			protected override TdOnPreArgument CreateObject(SerializerContext ctx) {
				return new TdOnPreArgument((SqlKeyword)ctx.Read( ), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdOnPreArgument> {
			/// <summary>
			/// The builder keeps only the origin; there is no member through which On could be set.
			/// </summary>
			public Builder(TdOnPreArgument origin = null) : base(origin) {
			}
			public override int TypeId {
				get {
					return TdConstants.OnPreArgument;
				}
			}

			/// <summary>
			/// With an origin, the node is copied with the builder's tracker token. Otherwise
			/// TdEmit.OnPreArgument gets only Comments, and an ArgumentNullException it throws
			/// becomes the missing-member exception.
			/// </summary>
			protected override TdOnPreArgument BuildImpl() {
				if(Origin != null) {
					return Origin.Copy(CopyTrackerToken);
				}
				try {
					return TdEmit.Instance.OnPreArgument(Comments);
				} catch (System.ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

/*
 * Models a DB2 UPDATE option node that holds exactly one Db2WaitTimeSec child, on the same shared
 * SQL update option base; the using brings in SqlLiteralExpr for Copy. The internal constructors
 * reject a null child, then delegate to protected constructors that just store it. The error-node
 * constructors keep the child null and set the error flag. The child is exposed as slot 0, and
 * copies and replacements rebuild the node through Db2Emit. A nested factory, a MEF-exported
 * serializer and a mutable Builder complete the node's lifecycle.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast {

	public partial class Db2UpdateWaitTimeSecOption : Miberia.AnsiSql.AST.SqlUpdateOption, IDb2Ast  {
		/// <summary>
		/// Null only on error nodes made from a location or from text.
		/// </summary>
		public readonly Db2WaitTimeSec WaitTimeSec;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2UpdateWaitTimeSecOption(Db2WaitTimeSec waitTimeSec)
			: this(MemberValidation(waitTimeSec) ? waitTimeSec : null, 0)
		{ }

		/// <summary>
		/// Throws ArgumentNullException naming WaitTimeSec for a null child; otherwise returns
		/// true, so the constructor initializer's conditional always passes the child through.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2WaitTimeSec waitTimeSec) {
			string nullMembers = waitTimeSec == null ? "WaitTimeSec" : null;
			if (nullMembers != null) {
				throw new System.ArgumentNullException(nullMembers, "Db2UpdateWaitTimeSecOption must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores the child unchecked. The unused int argument only separates this overload from
		/// the validating one-argument constructor, and the serializer calls it directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UpdateWaitTimeSecOption(Db2WaitTimeSec waitTimeSec, int __filler)
			: base(0) {
			_ = InitToken;
			WaitTimeSec = waitTimeSec;
		}

		/// <summary>
		/// Runs the same null check, then keeps the source location on a valid node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2UpdateWaitTimeSecOption(Db2WaitTimeSec waitTimeSec, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(waitTimeSec) ? waitTimeSec : null)
		{ }

		/// <summary>
		/// Passes false as the error flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UpdateWaitTimeSecOption(ref Zenletia.Common.AST.LocationInfo locationInfo, Db2WaitTimeSec waitTimeSec)
			: base(ref locationInfo, false) {
			_ = InitToken;
			WaitTimeSec = waitTimeSec;
		}

		/// <summary>
		/// Lets a subclass set the error flag without a child.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UpdateWaitTimeSecOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			_ = InitToken;
		}

		/// <summary>
		/// Text error node created by NodeFactory; WaitTimeSec stays null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2UpdateWaitTimeSecOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text) {
			_ = InitToken;
		}

		/// <summary>
		/// Location-only error node created by NodeFactory; passes true as the error flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2UpdateWaitTimeSecOption(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UpdateWaitTimeSecOption(Zenletia.Common.AST.PlainAtom node)
			: base(node) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			// Matches Builder.TypeId.
			get { return Db2Constants.UpdateWaitTimeSecOption; }
		}

		/// <summary>
		/// Slot 0 is the only valid index, in step with SlotCount of 1; any other index throws
		/// ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
			switch (index) {
				case 0: return slot.Fill(WaitTimeSec);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		/// <summary>
		/// Lazily created and cached in the static field; hides the base Factory member.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Zenletia.Common.AST.Factory<Db2UpdateWaitTimeSecOption, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Passes timeSec, which defaults to null, together with the tracker source to
		/// WaitTimeSec.Copy, so what a null timeSec means is decided there. It then creates the new
		/// node through Db2Emit and records the copy against this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2UpdateWaitTimeSecOption Copy(SqlLiteralExpr timeSec = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
			var result = Db2Emit.Instance.CreateUpdateWaitTimeSecOption(WaitTimeSec.Copy(timeSec, trackerTokenSource));
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Runs the replacer over the single child and returns a new node built from the result.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			return Db2Emit.Instance.CreateUpdateWaitTimeSecOption(ctx.Apply<Db2WaitTimeSec>(WaitTimeSec));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services { get { return Db2LanguageServices.Instance; } }
	}
}

namespace Miberia.DB2.Sql.Ast {

	partial class Db2UpdateWaitTimeSecOption {

		public const string NodeName = "UpdateWaitTimeSecOption";

		/// <summary>
		/// Assigned in the static constructor and only read, then discarded, by instance
		/// constructors.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Used as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723740843281L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<Db2UpdateWaitTimeSecOption, Builder> {
			protected override Db2UpdateWaitTimeSecOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
				return new Db2UpdateWaitTimeSecOption(ref location);
			}
			protected override Db2UpdateWaitTimeSecOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
				return new Db2UpdateWaitTimeSecOption(text);
			}
			public override Builder CreateBuilder(Db2UpdateWaitTimeSecOption node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// Found by MEF as an ISerializerDelegate. Children must be read in the same order and
		/// number as WriteChildren writes them, which here is one.
		/// </summary>
		[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2UpdateWaitTimeSecOption> {
			public override long Key {
				get { return Db2UpdateWaitTimeSecOption.uniqueKey; }
			}

			protected override void WriteChildren(Db2UpdateWaitTimeSecOption node, Zenletia.Common.Serialization.SerializerContext ctx) {
				ctx.Write<Db2WaitTimeSec>(node.WaitTimeSec);
			}

			/// <summary>
			/// Casts the value read back to Db2WaitTimeSec and uses the constructor that skips
			/// MemberValidation.
			/// </summary>
			protected override Db2UpdateWaitTimeSecOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
				return new Db2UpdateWaitTimeSecOption((Db2WaitTimeSec)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Copying Db2LanguageServices.InitToken makes that type's initializer run before any node
		/// of this type is built.
		/// </summary>
		static Db2UpdateWaitTimeSecOption() {
			InitToken = Db2LanguageServices.InitToken;
		}
	}
}

namespace Miberia.DB2.Sql.Ast {

	partial class Db2UpdateWaitTimeSecOption {

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2UpdateWaitTimeSecOption> {
			/// <summary>
			/// Starts from the origin's child value when an origin is given, and empty otherwise.
			/// </summary>
			public Builder(Db2UpdateWaitTimeSecOption origin = null)
				: base(origin) {
				if (origin != null) {
					waitTimeSec.Value = origin.WaitTimeSec;
				}
			}
			public override int TypeId {
				get { return Db2Constants.UpdateWaitTimeSecOption; }
			}

			private Zenletia.Common.AST.BaseBuilder.Member<Db2WaitTimeSec> waitTimeSec;
			public Db2WaitTimeSec WaitTimeSec {
				get { return waitTimeSec.Value; }
				set {
					waitTimeSec.SetValue(value ?? throw new System.ArgumentNullException("value", "WaitTimeSec value can't be null."), this);
				}
			}
			/// <summary>
			/// Hands the base GetBuilder a reference to the member field, tying the returned
			/// builder to this member.
			/// </summary>
			public TBuilder GetWaitTimeSecBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2WaitTimeSec where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
				return GetBuilder<Db2WaitTimeSec, TNode, TBuilder>(factory, ref waitTimeSec);
			}
			public void SetWaitTimeSecBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Db2WaitTimeSec {
				waitTimeSec.SetBuilder(builder, this);
			}
			/// <summary>
			/// Exposes the member through a ref accessor wrapped in a MemberProxy.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<Db2WaitTimeSec> GetWaitTimeSecSlot() {
				return CreateMemberProxy<Builder, Db2WaitTimeSec>(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Db2WaitTimeSec, Builder>(s => ref s.waitTimeSec));
			}

			/// <summary>
			/// The child comes from the member's GetValue rather than from a direct read of the
			/// stored value. Any ArgumentNullException raised while building is rethrown as the
			/// base class's missing-member exception.
			/// </summary>
			protected override Db2UpdateWaitTimeSecOption BuildImpl() {
				try {
					return Db2Emit.Instance.UpdateWaitTimeSecOption(waitTimeSec.GetValue());
				} catch (System.ArgumentNullException e) {
					throw base.GetMissingMemberException(e);
				}
			}
		}
	}
}

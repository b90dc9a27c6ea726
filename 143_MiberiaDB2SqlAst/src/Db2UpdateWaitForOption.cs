/*
 * Models a DB2 UPDATE option node that holds exactly one Db2WaitForOutcome child and sits on the
 * shared SQL update option base. The internal constructors check that the child is not null, then
 * hand off to protected constructors that only store it. The error-node constructors leave the
 * child null and set the error flag. Tree walkers see the child as slot 0, and copies and
 * replacements rebuild the node through Db2Emit. A nested factory creates error nodes and
 * builders, a MEF-exported serializer writes and reads the single child, and a mutable Builder
 * puts together a node from either a value or a child builder.
 */
namespace Miberia.DB2.Sql.Ast {

	public partial class Db2UpdateWaitForOption : Miberia.AnsiSql.AST.SqlUpdateOption, IDb2Ast  {
		/// <summary>
		/// Set only by the non-error constructors; the location-only and text error nodes leave it
		/// null.
		/// </summary>
		public readonly Db2WaitForOutcome WaitForOutcome;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2UpdateWaitForOption(Db2WaitForOutcome waitForOutcome)
			: this(MemberValidation(waitForOutcome) ? waitForOutcome : null, 0)
		{ }

		/// <summary>
		/// Throws ArgumentNullException naming WaitForOutcome when the child is null, and otherwise
		/// returns true, so the call can sit inside a constructor initializer's conditional whose
		/// null branch is never taken.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2WaitForOutcome waitForOutcome) {
			string nullMembers = waitForOutcome == null ? "WaitForOutcome" : null;
			if (nullMembers != null) {
				throw new System.ArgumentNullException(nullMembers, "Db2UpdateWaitForOption must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores the child without checking it. The unused int argument only keeps this signature
		/// apart from the one-argument internal constructor, and the serializer calls this overload
		/// directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UpdateWaitForOption(Db2WaitForOutcome waitForOutcome, int __filler)
			: base(0) {
			_ = InitToken;
			WaitForOutcome = waitForOutcome;
		}

		/// <summary>
		/// Runs the same null check as the one-argument constructor, but the node keeps the given
		/// source location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2UpdateWaitForOption(Db2WaitForOutcome waitForOutcome, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(waitForOutcome) ? waitForOutcome : null)
		{ }

		/// <summary>
		/// Passes false as the error flag, giving a valid node that has a location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UpdateWaitForOption(ref Zenletia.Common.AST.LocationInfo locationInfo, Db2WaitForOutcome waitForOutcome)
			: base(ref locationInfo, false) {
			_ = InitToken;
			WaitForOutcome = waitForOutcome;
		}

		/// <summary>
		/// Lets a subclass pick the error flag; the child is not set.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UpdateWaitForOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			_ = InitToken;
		}

		/// <summary>
		/// Error node built from a text sequence, created by NodeFactory; WaitForOutcome stays
		/// null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2UpdateWaitForOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text) {
			_ = InitToken;
		}

		/// <summary>
		/// Passes true as the error flag; this is the location-only error node that NodeFactory
		/// creates.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2UpdateWaitForOption(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UpdateWaitForOption(Zenletia.Common.AST.PlainAtom node)
			: base(node) {
			_ = InitToken;
		}

		/// <summary>
		/// Reports the same type code as Builder.TypeId.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return Db2Constants.UpdateWaitForOption; }
		}

		/// <summary>
		/// Index 0 is the only slot, which matches SlotCount of 1; any other index throws
		/// ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
			switch (index) {
				case 0: return slot.Fill(WaitForOutcome);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		/// <summary>
		/// Created on first access and then cached in the static factory field; hides the base
		/// class's Factory member.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Zenletia.Common.AST.Factory<Db2UpdateWaitForOption, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Copies the child first, passing the tracker source down, then builds a new node through
		/// Db2Emit and records the copy against this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2UpdateWaitForOption Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
			var result = Db2Emit.Instance.CreateUpdateWaitForOption(WaitForOutcome.Copy(trackerTokenSource));
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the replacer context to the single child and wraps the result in a new node;
		/// this node's readonly field is left as it was.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			return Db2Emit.Instance.CreateUpdateWaitForOption(ctx.Apply<Db2WaitForOutcome>(WaitForOutcome));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services { get { return Db2LanguageServices.Instance; } }
	}
}

namespace Miberia.DB2.Sql.Ast {

	partial class Db2UpdateWaitForOption {

		public const string NodeName = "UpdateWaitForOption";

		/// <summary>
		/// Filled by the static constructor; the instance constructors read it only to discard the
		/// value.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723740841329L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<Db2UpdateWaitForOption, Builder> {
			protected override Db2UpdateWaitForOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
				return new Db2UpdateWaitForOption(ref location);
			}
			protected override Db2UpdateWaitForOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
				return new Db2UpdateWaitForOption(text);
			}
			public override Builder CreateBuilder(Db2UpdateWaitForOption node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, so a composition container can find it.
		/// WriteChildren and CreateObject must agree on the one child they write and read.
		/// </summary>
		[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2UpdateWaitForOption> {
			public override long Key {
				get { return Db2UpdateWaitForOption.uniqueKey; }
			}

			protected override void WriteChildren(Db2UpdateWaitForOption node, Zenletia.Common.Serialization.SerializerContext ctx) {
				ctx.Write<Db2WaitForOutcome>(node.WaitForOutcome);
			}

			/// <summary>
			/// Casts the value read back to Db2WaitForOutcome and stores it through the constructor
			/// that does not run MemberValidation.
			/// </summary>
			protected override Db2UpdateWaitForOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
				return new Db2UpdateWaitForOption((Db2WaitForOutcome)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Because a static constructor runs before the first instance is made, reading
		/// Db2LanguageServices.InitToken here makes that type's initializer run before any node of
		/// this type exists.
		/// </summary>
		static Db2UpdateWaitForOption() {
			InitToken = Db2LanguageServices.InitToken;
		}
	}
}

namespace Miberia.DB2.Sql.Ast {

	partial class Db2UpdateWaitForOption {

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2UpdateWaitForOption> {
			/// <summary>
			/// Given an origin node, the builder starts from that node's child value; given null,
			/// it starts empty.
			/// </summary>
			public Builder(Db2UpdateWaitForOption origin = null)
				: base(origin) {
				if (origin != null) {
					waitForOutcome.Value = origin.WaitForOutcome;
				}
			}
			public override int TypeId {
				get { return Db2Constants.UpdateWaitForOption; }
			}

			private Zenletia.Common.AST.BaseBuilder.Member<Db2WaitForOutcome> waitForOutcome;
			public Db2WaitForOutcome WaitForOutcome {
				get { return waitForOutcome.Value; }
				set {
					waitForOutcome.SetValue(value ?? throw new System.ArgumentNullException("value", "WaitForOutcome value can't be null."), this);
				}
			}
			/// <summary>
			/// Hands the base GetBuilder a reference to the member field, so the builder it returns
			/// is tied to this member.
			/// </summary>
			public TBuilder GetWaitForOutcomeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2WaitForOutcome where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
				return GetBuilder<Db2WaitForOutcome, TNode, TBuilder>(factory, ref waitForOutcome);
			}
			public void SetWaitForOutcomeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Db2WaitForOutcome {
				waitForOutcome.SetBuilder(builder, this);
			}
			/// <summary>
			/// Wraps a ref accessor to the member field, so callers can read or set the child
			/// through a MemberProxy.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<Db2WaitForOutcome> GetWaitForOutcomeSlot() {
				return CreateMemberProxy<Builder, Db2WaitForOutcome>(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Db2WaitForOutcome, Builder>(s => ref s.waitForOutcome));
			}

			/// <summary>
			/// A child builder, when one is set, wins over a stored value, and its Build result is
			/// what goes to Db2Emit. An ArgumentNullException on this path is rethrown as the base
			/// class's missing-member exception.
			/// </summary>
			protected override Db2UpdateWaitForOption BuildImpl() {
				try {
					return Db2Emit.Instance.UpdateWaitForOption(waitForOutcome.Builder?.Build() ?? waitForOutcome.Value);
				} catch (System.ArgumentNullException e) {
					throw base.GetMissingMemberException(e);
				}
			}
		}
	}
}

/*
 * Represents the RESULT SET form of ALLOCATE CURSOR as a syntax-tree node with two keyword
 * children, Result and Set. The internal constructors reject null children before passing them to
 * the protected ones, and the error-node constructors carry a location or raw text instead.
 * Generic traversal reads the children through GetSlot by index, 0 for Result and 1 for Set. Copy
 * and Replace rebuild the node through HvEmit. The serializer writes and reads the children in the
 * same fixed order, and the Builder either copies an origin node or asks HvEmit to create one.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.Hv.Sql.Ast {

	/// <summary>
	///  <see href="https://www.ibm.com/docs/en/db2/11.5?topic=statements-allocate-cursor">ALLOCATE CURSOR</see>
	/// </summary>
	public class HvAllocateCursorResult : HvAllocateCursorProcedureOrResult {

		/// <summary>
		/// Exposed as slot 0 and serialized first; Set follows as slot 1.
		/// </summary>
		public readonly HvKeyword Result;
		public readonly HvKeyword Set;

		#region Constructors
		/// <summary>
		/// Constructor: HvAllocateCursorResult
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvAllocateCursorResult(HvKeyword result, HvKeyword set)
			: this(MemberValidation(result, set)
					? result : null, set, 0) {
		}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(HvKeyword result, HvKeyword set) {
			// Result is checked before Set, so when both are null the exception names "Result".
			var argName = 
				result == null ? "Result" :
				set == null ? "Set" : 
				null;
			if(argName != null) {
				throw new System.ArgumentNullException(argName, "HvAllocateCursorResult must not contain null members.");
			}
			// Returns a bool only so the check can run inside a constructor initializer; it either
			// throws or returns true, so the ternary in the caller never yields null.
			return true;
		}

		/// <summary>
		/// The unused int only separates this signature from the validating internal constructor,
		/// so calls here skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvAllocateCursorResult(HvKeyword result, HvKeyword set, int __filler)
			: base(0)  {
			this.Result = result;
			this.Set = set;
		}

		//Error node version.
		[ExcludeFromCodeCoverage]
		internal HvAllocateCursorResult(HvKeyword result, HvKeyword set, ref LocationInfo locationInfo)
			: this(ref locationInfo, 
						MemberValidation(result, set) ? result : null, set) {}

		//Error node version.
		[ExcludeFromCodeCoverage]
		protected HvAllocateCursorResult(ref LocationInfo locationInfo,HvKeyword result, HvKeyword set)
			: base(ref locationInfo, false) {
			this.Result = result;
			this.Set = set;
		}
		/// <summary>
		/// Lets a subclass choose the error flag, whereas the location-only constructor below
		/// always passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvAllocateCursorResult(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal HvAllocateCursorResult(Sequence<PlainAtom> text)
			: base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal HvAllocateCursorResult(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected HvAllocateCursorResult(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return HvConstants.AllocateCursorResult; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Any index other than 0 or 1 throws, so these branches must stay in step with
			// SlotCount.
			if(index == 0) {
				return slot.Fill(Result);
			}
			if (index == 1) {
				return slot.Fill(Set);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		#endregion

		#region Node Name

		/// <summary>
		/// NodeName: "AllocateCursorResult".
		/// </summary>
		public const string NodeName = "AllocateCursorResult";

		#endregion

		#region Factory

		/// <summary>
		/// The factory is created on first access and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<HvAllocateCursorResult, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvAllocateCursorResult, Builder> {
			protected override HvAllocateCursorResult CreateErrorNode(ref LocationInfo location) {
				return new HvAllocateCursorResult(ref location);
			}
			protected override HvAllocateCursorResult CreateErrorNode(Sequence<PlainAtom> text) {
				return new HvAllocateCursorResult(text);
			}
			public override Builder CreateBuilder(HvAllocateCursorResult node) {
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

		#endregion

		#region Copy

		[ExcludeFromCodeCoverage]
		public HvAllocateCursorResult Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
			// The new node is built from this node's current children, then TrackCopy records the
			// copy against the token source, which defaults to null.
			var ret = HvEmit.Instance.CreateAllocateCursorResult(this.Result,this.Set);
			TrackCopy(ret, trackerTokenSource);
			return ret;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Each child passes through the replacer context first, and a new node is built from
			// the results.
			return HvEmit.Instance.CreateAllocateCursorResult(ctx.Apply(this.Result), ctx.Apply(this.Set));
		}
		#endregion

		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvAllocateCursorResult> {
			/// <summary>
			/// Returns the constant declared at the end of the class, which identifies this node
			/// type's serialized records.
			/// </summary>
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(HvAllocateCursorResult node, SerializerContext ctx) {
				ctx.Write(node.Result);
				ctx.Write(node.Set);
			}

			protected override HvAllocateCursorResult CreateObject(SerializerContext ctx) {
				// The reads must follow WriteChildren's order, Result then Set, and the filler
				// constructor accepts them without the null check.
				return new HvAllocateCursorResult((HvKeyword)ctx.Read(), (HvKeyword)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvAllocateCursorResult> {
			public Builder(HvAllocateCursorResult origin = null)
				: base(origin) { }

			public override int TypeId { get { return HvConstants.AllocateCursorResult; } }

			protected override HvAllocateCursorResult BuildImpl() {
				// With an origin, building copies it under the builder's tracker token. Otherwise
				// HvEmit builds from the collected comments, and a null-member failure is turned
				// into a missing-member exception.
				if (Origin != null) {
					return Origin.Copy(CopyTrackerToken);
				} else {
					try {
						return HvEmit.Instance.AllocateCursorResult(Comments);
					} catch (System.ArgumentNullException ex) {
						throw GetMissingMemberException(ex);
					}
				}
			}
		}

		#endregion

		#region UniqueKey
		/// <summary>
		/// Unique Serialization key.
		/// </summary>
		private const long uniqueKey = 639276723729457665L;
		#endregion
	}
}

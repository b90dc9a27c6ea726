using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace Miberia.Ora.Sql.Ast
{

	/// <summary>
	/// Syntax-tree node holding the validate or no-validate keyword as its single child.
	/// </summary>
	public class OraConstraintStateValidateNoValidate : OraConstraintStateItem
	{
		#region Members

		public readonly OraValidateNoValidateKeyword ValidateNoValidateKeyword;

		public const string NodeName = "ConstraintStateValidateNoValidate";
		
		#endregion
		#region Constructors

		/// <summary>
		/// Internal constructor that initializes the instance with the given values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraConstraintStateValidateNoValidate(OraValidateNoValidateKeyword validateNoValidateKeyword)
			: this(MemberValidation(validateNoValidateKeyword) ? validateNoValidateKeyword : null, 
					0) {
		}

		/// <exception cref="System.ArgumentNullException" />
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OraValidateNoValidateKeyword validateNoValidateKeyword) {
			// Names the first null member so the exception reports which child is missing.
			string missing = 
				validateNoValidateKeyword == null ? "ValidateNoValidateKeyword" :
				null;
			if (missing != null) {
			    throw new System.ArgumentNullException(missing, "OraConstraintStateValidateNoValidate must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Skips validation; used by deserialization.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConstraintStateValidateNoValidate(OraValidateNoValidateKeyword validateNoValidateKeyword, int __filler)
			: base(0) {
				ValidateNoValidateKeyword = validateNoValidateKeyword;
		}

		/// <summary>
		/// Validates before chaining, so a null keyword throws instead of creating an incomplete
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraConstraintStateValidateNoValidate(OraValidateNoValidateKeyword validateNoValidateKeyword, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(validateNoValidateKeyword) ? validateNoValidateKeyword : null) {
		}


		[ExcludeFromCodeCoverage]
		protected OraConstraintStateValidateNoValidate(ref LocationInfo locationInfo, OraValidateNoValidateKeyword validateNoValidateKeyword)
			: base(ref locationInfo, false) {
				ValidateNoValidateKeyword = validateNoValidateKeyword;
		}

		[ExcludeFromCodeCoverage]
		protected OraConstraintStateValidateNoValidate(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}

		/// <summary>
		/// Explicit error constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraConstraintStateValidateNoValidate(Sequence<PlainAtom> text)
            : base(text) {
		}

		/// <summary>
		/// Partial initialization constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraConstraintStateValidateNoValidate(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected OraConstraintStateValidateNoValidate(PlainAtom node)
			: base(node) {
		}
		
		#endregion
		#region Accessors
		
		/// <include file='CommonNodeDoc.xml' path='CommonNodeDoc/AstNodeType/*' />
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.ConstraintStateValidateNoValidate; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) return slot.Fill(ValidateNoValidateKeyword);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		#endregion
		#region Factory

		/// <summary>
		/// The node factory for this type of node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraConstraintStateValidateNoValidate, OraConstraintStateValidateNoValidate.Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Serialization key for this node type; it must stay stable for stored trees to load.
		/// </summary>
		const long uniqueKey = 639276723778349215L;
		static OraConstraintStateValidateNoValidate.NodeFactory factory;

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraConstraintStateValidateNoValidate, Builder> {
			protected override OraConstraintStateValidateNoValidate CreateErrorNode(ref LocationInfo location) {
				return new OraConstraintStateValidateNoValidate(ref location);
			}

			protected override OraConstraintStateValidateNoValidate CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraConstraintStateValidateNoValidate(text);
			}

			public override OraConstraintStateValidateNoValidate.Builder CreateBuilder(OraConstraintStateValidateNoValidate node) {
				return new Builder(node);
			}
		}

		#endregion
		#region Copy
		
		/// <remarks>Generated auto-tracking version of the copy.</remarks>
		[ExcludeFromCodeCoverage]
		public OraConstraintStateValidateNoValidate Copy(OraValidateNoValidateKeyword validateNoValidateKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			// A null argument means keep the current keyword, so Copy cannot be used to clear it.
			OraConstraintStateValidateNoValidate newNode = OraEmit.Instance.CreateConstraintStateValidateNoValidate(validateNoValidateKeyword == null ? ValidateNoValidateKeyword : validateNoValidateKeyword);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return OraEmit.Instance.CreateConstraintStateValidateNoValidate(ctx.Apply(ValidateNoValidateKeyword));
		}
		
		#endregion

		#region Serialization

		/// <summary>
		/// Custom serializer for OraConstraintStateValidateNoValidate nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraConstraintStateValidateNoValidate>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraConstraintStateValidateNoValidate node, SerializerContext ctx) {
				ctx.Write(node.ValidateNoValidateKeyword);
			}

			protected override OraConstraintStateValidateNoValidate CreateObject(SerializerContext ctx) {
				// Reads the single child written by WriteChildren.
				return new OraConstraintStateValidateNoValidate((OraValidateNoValidateKeyword)ctx.Read(), 0);
			}
		}

		#endregion

		#region Builder
		
		/// <summary>
		/// Builder class for OraConstraintStateValidateNoValidate.
		/// </summary>
	    [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraConstraintStateValidateNoValidate> {

			OraValidateNoValidateKeyword validateNoValidateKeyword;

			public Builder(OraConstraintStateValidateNoValidate origin = null) : base(origin) {
				if (origin != null) {
					validateNoValidateKeyword = origin.ValidateNoValidateKeyword;
				}
			}

			/// <summary>
			/// Node type id in integer token format.
			/// </summary>
			public override int TypeId { get { return OraConstants.ConstraintStateValidateNoValidate; } }
			/// <include file='CommonNodeDoc.xml' path='CommonNodeDoc/BuilderProperties/*' />
			public OraValidateNoValidateKeyword ValidateNoValidateKeyword {
				get { return validateNoValidateKeyword; }
				set {
					// Null is accepted only when building from an origin, where it means keep the
					// origin's keyword.
					if (base.Origin == null && value == null) {
						throw new ArgumentNullException(nameof(value), "ValidateNoValidateKeyword value can't be null.");
					}
					validateNoValidateKeyword = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, Copy treats a null keyword as keep, so the result always has a
			/// keyword.
			/// </summary>
			protected override OraConstraintStateValidateNoValidate BuildImpl() {
				if (Origin != null) {
					return Origin.Copy(validateNoValidateKeyword, CopyTrackerToken);
				}
				try {
					// Without an origin a null keyword throws, which is reported as a missing
					// member.
					return OraEmit.Instance.ConstraintStateValidateNoValidate(validateNoValidateKeyword);
				} catch (ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
		
		#endregion
	}
}

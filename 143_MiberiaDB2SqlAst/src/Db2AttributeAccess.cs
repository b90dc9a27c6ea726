/*
 * Defines the DB2 syntax-tree node for an attribute access: a double-dot punctuator followed by an
 * attribute name, together with its serializer, error-node factory and builder. Nodes are created
 * through Db2Emit, copied with Copy and rebuilt child by child in Replace, and GetSlot exposes the
 * two children by index. The public constructors run MemberValidation before storing fields, while
 * the serializer uses the protected constructor with the filler argument, which skips validation.
 * The Builder edits only AttributeName, and when it starts from an existing node it builds its
 * result through Copy, so the double dot is carried over.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

#nullable enable

namespace Miberia.DB2.Sql.Ast {
	using Cmp = Db2AttributeAccess;
	using Builder = Db2AttributeAccess.Builder;

	public class Db2AttributeAccess : Db2Compound {
		/// <summary>
		/// Slot 0; Copy reuses it unchanged and the Builder offers no way to set it.
		/// </summary>
		public readonly SqlPunctuator DoubleDot;
		public readonly SqlIdent AttributeName;

		#region Node Name
		public const string NodeName = "AttributeAccess";
		#endregion

		#region Factory
		static NodeFactory? factory;

		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[ExcludeFromCodeCoverage]
		public static Factory<Cmp, Builder> Factory {
			get {
				// Created on first access and cached in the static field for later calls.
				return factory ?? (factory = new NodeFactory());
			}
		}
		#endregion
		#region Copy

		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[ExcludeFromCodeCoverage]
		public Cmp Copy(SqlIdent? attributeName = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
			// A null attributeName keeps the current name, so Copy() with no arguments reproduces
			// both children; the double dot always comes from this node.
			var ret = Db2Emit.Instance.CreateAttributeAccess(DoubleDot, attributeName ?? AttributeName);
			// Links the new node to this one through the optional token source before returning
			// it.
			TrackCopy(ret, trackerTokenSource);
			return ret;
		}
		#endregion
		#region Replace

		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Each child goes through the replacer context in slot order, and a new node is built
			// from the results.
			return Db2Emit.Instance.CreateAttributeAccess(ctx.Apply(DoubleDot), ctx.Apply(AttributeName));
		}
		#endregion
		#region Children

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.AttributeAccess;

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Indices follow field order: 0 is DoubleDot and 1 is AttributeName. Any other index,
			// including a negative one, throws, so this must stay in step with SlotCount.
			switch(index) {
				case 0: return slot.Fill(DoubleDot);
				case 1: return slot.Fill(AttributeName);
				default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		#endregion
		#region Member validation

		/// <summary>
		/// Validates that <paramref name="doubleDot"/> and <paramref name="attributeName"/> are not null
		/// </summary>
		/// <param name="doubleDot"></param>
		/// <param name="attributeName"></param>
		/// <exception cref="ArgumentNullException">
		/// If <paramref name="doubleDot"/> or <paramref name="attributeName"/> is null.
		/// </exception>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlPunctuator doubleDot, SqlIdent attributeName) {
			// Checks run in field order, so when both are null the exception names DoubleDot.
			var selector = doubleDot == null ? nameof(DoubleDot)
				         : attributeName == null ? nameof(AttributeName)
				         : null;
			if(selector != null) {
				throw new ArgumentNullException(selector, "Db2AttributeAccess must not contain null members.");
			}
			// The method returns true or throws, never false, so the conditional in the
			// constructor initializers always passes doubleDot through; it exists only to run
			// validation before the chained constructor.
			return true;
		}
		#endregion
		#region Constructors

		[ExcludeFromCodeCoverage]
		internal Db2AttributeAccess(
			SqlPunctuator doubleDot, 
			SqlIdent attributeName) 
			: this(MemberValidation(doubleDot, attributeName) ? doubleDot : null!,
			       attributeName,
			       0) {
		}
		#region Internal constructors used by factory

		/// <summary>
		/// Stores the children without validation and passes 0 to the base constructor; the
		/// serializer reaches this overload through the named filler argument.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AttributeAccess(
			SqlPunctuator doubleDot, 
			SqlIdent attributeName,
			int __filler) : base(0) {
			DoubleDot = doubleDot;
			AttributeName = attributeName;
		}

		/// <summary>
		/// Validates as the plain constructor does, then records the source location with the error
		/// flag set to false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2AttributeAccess(
			SqlPunctuator doubleDot, 
			SqlIdent attributeName, 
			ref LocationInfo locationInfo) 
			: this(ref locationInfo,
			       MemberValidation(doubleDot, attributeName) ? doubleDot : null!,
			       attributeName) {
		}

		[ExcludeFromCodeCoverage]
		protected Db2AttributeAccess(
			ref LocationInfo locationInfo, 
			SqlPunctuator doubleDot, 
			SqlIdent attributeName) 
			: base(ref locationInfo, false) {
			DoubleDot = doubleDot;
			AttributeName = attributeName;
		}

		#endregion
		#region Private constructors used by factory

		[ExcludeFromCodeCoverage]
		protected Db2AttributeAccess(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2AttributeAccess(Sequence<PlainAtom> text) : base(text) {
		}

		/// <summary>
		/// Used by NodeFactory.CreateErrorNode; it passes true as the error flag and leaves both
		/// readonly children unassigned, so they are null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2AttributeAccess(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected Db2AttributeAccess(PlainAtom node) : base(node) {
		}
		#endregion
		#endregion

		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Cmp> {
			public override long Key => uniqueKey;

			const long uniqueKey = 639276723740528004L;

			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(Cmp node, SerializerContext ctx) {
				// The write order must match the read order in CreateObject: double dot first,
				// then attribute name.
				ctx.Write(node.DoubleDot);
				ctx.Write(node.AttributeName);
			}

			[ExcludeFromCodeCoverage]
			protected override Cmp CreateObject(SerializerContext ctx) {
				// Reads and casts the children in the order WriteChildren wrote them; the filler
				// overload skips MemberValidation.
				return new Cmp(
				    (SqlPunctuator) ctx.Read(),
				    (SqlIdent) ctx.Read(),
				    __filler: 0);
			}
		}
		#endregion
		#region NodeFactory

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Cmp, Builder>
			{
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			protected override Cmp CreateErrorNode(ref LocationInfo location) {
				return new Cmp(ref location);
			}

			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			protected override Cmp CreateErrorNode(Sequence<PlainAtom> text) {
				return new Cmp(text);
			}

			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(Cmp node) {
				return new Builder(node);
			}
		}
		#endregion
		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Cmp> {
			/// <summary>
			/// The only editable member, because the double dot has no builder field.
			/// </summary>
			SqlIdent? attributeName;

			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			[ExcludeFromCodeCoverage]
			public Builder(Cmp? origin = null) : base(origin) {
				if(origin != null) {
					attributeName = origin.AttributeName;
				}
			}

			public override int TypeId {
				[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
				[ExcludeFromCodeCoverage]
				get { return Db2Constants.AttributeAccess; }
			}

			#region Properties
			[ExcludeFromCodeCoverage]
			public SqlIdent? AttributeName {
				get {
					return attributeName;
				}
				[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
				
				set {
					// Null is refused only for a builder without an origin; with an origin, null
					// makes BuildImpl's Copy keep the origin's attribute name.
					if(Origin == null && value == null) {
						throw new ArgumentNullException(nameof(value), "AttributeName value can't be null.");
					}
					attributeName = value;
					SetModified();
				}
			}
			#endregion
			#region Buildimpl

			[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
			[ExcludeFromCodeCoverage]
			protected override Cmp BuildImpl() {
				// With an origin the node is copied, which keeps its double dot and passes the
				// tracker token so the copy is linked to the original.
				if(Origin != null) {
					return Origin.Copy(
						attributeName,
						CopyTrackerToken);
				}

				// Without an origin a new node is emitted from the stored name and the builder's
				// comments; an ArgumentNullException from that call is rethrown as the exception
				// GetMissingMemberException builds from it.
				try {
					return Db2Emit.Instance.AttributeAccess(
						attributeName!,
						comments	: Comments);
				} catch(ArgumentNullException exc) {
					throw GetMissingMemberException(exc);
				}
			}
			#endregion
		}
		#endregion
	}
}

/*
 * Holds a node made of two keywords: a SqlKeyword stored here as Null and an OraKeyword, Edition,
 * handed to the OraEvaluationEditionOption base. The validating constructors reject a null in
 * either member before chaining to protected constructors that only store the values. The
 * serializer and the error-node factory use those protected constructors directly. Both members
 * are exposed as slots 0 and 1 and are serialized in that order, and every copy or replacement is
 * a new node built through OraEmit.Instance.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;



namespace Miberia.Ora.Sql.Ast
{
	//--------------------------- Compound Definition ------------------------

	/// <summary>
	/// OraNullEdition Compound Type
	/// <para>
	/// Member        | Type        | Only Read | Position | Optional | Is List |
	/// --------------|-------------|-----------|----------|----------|---------|
	/// Null          | SqlKeyword      | False     | 0        | False    | False   |
	/// Edition       | OraKeyword   | False     | 1        | False    | False   |
	/// </para>
	/// </summary>
	public class OraNullEdition : OraEvaluationEditionOption	{

		#region Members
		[Zenletia.Common.AST.Compound.First]
		public readonly SqlKeyword Null;
		#endregion Members

		#region Static members
		public const string NodeName = "NullEdition";
		/// <summary>
		/// Although it sits among the static members, this is the validating constructor:
		/// MemberValidation must pass before the filler constructor stores the values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraNullEdition(SqlKeyword @null, OraKeyword edition) :
				this(MemberValidation(@null, edition)? @null : null, edition,0) { }
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword @null, OraKeyword edition) {
			string message =
					@null == null? "Null" :
					edition == null? "Edition" :
					null;
			if (message != null)
				throw new ArgumentNullException(message, "OraNullEdition must not contain null members.");
			return true;
		}
		#endregion Static members

		#region Constructors
		/// <summary>
		/// Edition goes to the base constructor together with the filler 0, and only Null is kept
		/// in this class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraNullEdition(SqlKeyword @null, OraKeyword edition, int __filler) : base(edition,0) {
			this.Null = @null;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraNullEdition(SqlKeyword @null, OraKeyword edition, ref LocationInfo locationInfo) :
				this(ref locationInfo, MemberValidation(@null, edition)? @null : null, edition) { }

		[ExcludeFromCodeCoverage]
		protected OraNullEdition(
				ref LocationInfo locationInfo,
				SqlKeyword @null,
				OraKeyword edition) : base(ref locationInfo, edition) {
			this.Null = @null;
		}

		[ExcludeFromCodeCoverage]
		protected OraNullEdition(ref LocationInfo locationInfo,bool isError) : base(ref locationInfo,isError) {}


		[ExcludeFromCodeCoverage]
		protected internal OraNullEdition(Sequence<PlainAtom> text) : base(text) {
		}

		[ExcludeFromCodeCoverage]
		protected internal OraNullEdition(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		
		[ExcludeFromCodeCoverage]
		protected OraNullEdition(PlainAtom node):base(node) {
		}
		#endregion Constructors

		#region AST Override Members 
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.NullEdition; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Slot order is Null, then Edition, matching SlotCount of 2 and the order in which the
			// serializer writes and reads the members.
			if(index == 0)
				return slot.Fill(Null);
			if(index == 1)
				return slot.Fill(Edition);
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		#endregion AST Override Members

		#region Factory
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<OraNullEdition, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraNullEdition, Builder> {
			protected override OraNullEdition CreateErrorNode(ref LocationInfo location) {
				return new OraNullEdition(ref location);
			}
			protected override OraNullEdition CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraNullEdition(text);
			}
			public override Builder CreateBuilder(OraNullEdition node) {
				return new Builder(node);
			}
		}
		#endregion Factory

		#region Serialization
		const long uniqueKey = 639276723780233093;
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraNullEdition> {
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraNullEdition node, SerializerContext ctx) {
				// Must match the read order in CreateObject: Null first, then Edition.
				ctx.Write(node.Null);
				ctx.Write(node.Edition);
			}
			protected override OraNullEdition CreateObject(SerializerContext ctx) {
				// Calls the filler constructor, so a deserialized node skips MemberValidation.
				return new OraNullEdition((SqlKeyword) ctx.Read(),(OraKeyword) ctx.Read(),0);
			}
		}
		#endregion Serialization

		#region Copy Methods
		/// <summary>
		/// Creates a new instance of OraNullEdition to build an alter instance of this node 
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override OraEvaluationEditionOption CopyEvaluationEditionOption(
				ICopyTrackerTokenSource trackerTokenSource) {
			// Lets a caller that holds the base OraEvaluationEditionOption copy this node without
			// knowing its concrete type.
			return Copy(trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public OraNullEdition Copy(
				ICopyTrackerTokenSource trackerTokenSource = null
				) {
			// There are no member arguments to change, so the copy carries the same Null and
			// Edition. TrackCopy then links it to the tracker token source.
			var result = OraEmit.Instance.CreateNullEdition(
					Null,
					Edition
					);
			TrackCopy (result, trackerTokenSource);
			return result;
		}
		#endregion Copy Methods

		#region Replacer Methods
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
			// Runs the replacer context over both members and emits a new node from the results.
			return OraEmit.Instance.CreateNullEdition(
                     ctx.Apply(Null),
                     ctx.Apply(Edition)
                    );
		}
		#endregion Replacer Methods

		#region Builder
		[ExcludeFromCodeCoverage]
		public new  class Builder : CompoundBuilder<OraNullEdition> {
		
			/// <summary>
			/// The builder has no member setters, so only its origin, tracker token and comments
			/// affect what it builds.
			/// </summary>
			public Builder(OraNullEdition origin = null)
				: base(origin){}
			

			public override int TypeId { get { return OraConstants.NullEdition; } }
			
			
			protected override OraNullEdition BuildImpl() {
				if(Origin != null) {
					return Origin.Copy(
							CopyTrackerToken
							);
				}
				try {
					// Without an origin the node is emitted with only the builder's comments. An
					// ArgumentNullException is rethrown as the builder's missing-member exception.
					return OraEmit.Instance.NullEdition(
							Comments
					);
				}
				catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion Builder
	} /*class NullEdition*/



} /*namespace Miberia.Ora.Sql.Ast*/

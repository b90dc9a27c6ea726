/*
 * Defines a syntax-tree node for a VARYING keyword followed by an option typed only by the
 * ITdVaryingClauseOption interface. Through the interfaces it implements, the node can stand as a
 * routine characteristic or as a DDL option whose order matters. The internal constructors reject
 * null members through MemberValidation and then chain to protected constructors that assign the
 * two fields. The error-node constructors leave both fields null. Slot access, serialization, Copy
 * and Replace all handle the keyword first and the option second. The Builder tracks only the
 * option and takes the keyword from the origin node when copying.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	///		<para> Start 'VARYING' finish 'ITdVaryingClauseOption' </para>
	/// </summary>
	public class TdVaryingClause 
		: TdCompound, 
		ISqlRoutineCharacteristic,
		ISqlDdlOption,
		ISqlOrderSensitiveOption
	{
		/// <summary>Slot 'Varying'</summary>
		public readonly SqlKeyword Varying;
		/// <summary>Slot 'VaryingOption'</summary>
		public readonly ITdVaryingClauseOption VaryingOption;
		/// <summary>NodeName corresponding to this class</summary>
		public const string NodeName = "VaryingClause";

		/// <summary>
		/// Validation runs while the chained-constructor arguments are evaluated, so a null member
		/// throws before any field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdVaryingClause(SqlKeyword varying, ITdVaryingClauseOption varyingOption) :
			this(MemberValidation(varying, varyingOption) ? varying : null, varyingOption, 0) {
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword varying, ITdVaryingClauseOption varyingOption) {
			// Varying is checked before VaryingOption, so the exception names "Varying" when both
			// are null.
			string param = (
				varying == null ? "Varying" :
				varyingOption == null ? "VaryingOption" :
                 null);
			if (param != null) {
				throw new System.ArgumentNullException(param, "TdVaryingClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Holds TdLanguageServices.InitToken and copies it when this type's static fields are
		/// initialized.
		/// </summary>
		static readonly Nil InitToken = TdLanguageServices.InitToken;

		/// <summary>
		/// The int argument only distinguishes this overload; it assigns without checks and is used
		/// by the validated constructor and by deserialization.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdVaryingClause(SqlKeyword varying, ITdVaryingClauseOption varyingOption, int __filler) : base(0) {
			Varying = varying;
			VaryingOption = varyingOption;
		}

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal TdVaryingClause(SqlKeyword varying, ITdVaryingClauseOption varyingOption, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(varying, varyingOption) ? varying : null, varyingOption) {
		}

		[ExcludeFromCodeCoverage]
		protected TdVaryingClause(ref LocationInfo locationInfo, SqlKeyword varying, ITdVaryingClauseOption varyingOption) : base(ref locationInfo, false) {
			Varying = varying;
			VaryingOption = varyingOption;
		}

		/// <summary>
		/// Members stay null on error nodes, so readers of Varying or VaryingOption must allow for
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdVaryingClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		/// <summary>
		/// Builds an error node from raw text with both slots null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdVaryingClause(Sequence<PlainAtom> text) : base(text) {
		}

		[ExcludeFromCodeCoverage]
		protected internal TdVaryingClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected TdVaryingClause(PlainAtom node) : base(node) {
		}

		#endregion // Constructors

		[ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.VaryingClause;

		/// <summary>
		/// Index 0 yields the keyword and index 1 the option, matching SlotCount of 2; any other
		/// index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) {
				return slot.Fill(Varying);
			} else if (index == 1) {
				return slot.Fill(VaryingOption);
			}
			throw new System.ArgumentException("Index out of bounds");

		}

		[ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;



		#region Factory methods

		/// <summary>
		/// Created on first access to Factory and reused afterwards.
		/// </summary>
		static NodeFactory factory = null;
		[ExcludeFromCodeCoverage]
		public static new Factory<TdVaryingClause, Builder> Factory => 
			factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory
			: Factory<TdVaryingClause, Builder> {
			/// <summary>
			/// Both error-node overloads route to the constructors that leave the members null.
			/// </summary>
			protected override TdVaryingClause CreateErrorNode(ref LocationInfo location) =>
				new(ref location);

			protected override TdVaryingClause CreateErrorNode(Sequence<PlainAtom> text) =>
				new(text);

			public override Builder CreateBuilder(TdVaryingClause node) =>
				new Builder(node);
		}
		#endregion // Factory methods


		

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdVaryingClause> {

			/// <summary>
			/// Fixed key by which the serialization framework matches stored records to this
			/// serializer.
			/// </summary>
			const long uniqueKey = 639276723623474149L;

			public override long Key => uniqueKey;

			protected override void WriteChildren(TdVaryingClause node, SerializerContext ctx) {
				// Keyword first, then option; CreateObject must read them back in the same order.
				ctx.Write(node.Varying);
				ctx.Write(node.VaryingOption);
			}

			protected override TdVaryingClause CreateObject(SerializerContext ctx) {
				// The second value is cast to the interface type, so any serialized node
				// implementing ITdVaryingClauseOption is accepted without a null check.
				return new TdVaryingClause(
					(SqlKeyword) ctx.Read(),
					(ITdVaryingClauseOption) ctx.Read(), 0);
			}
		}

		// END Node Serialization code

		#region Copy template

		[ExcludeFromCodeCoverage]
		public TdVaryingClause Copy(
			ITdVaryingClauseOption varyingOption = null,
			ICopyTrackerTokenSource trackerTokenSource = null) {

			// Keeps the VARYING keyword and replaces the option only when a non-null one is given,
			// so passing null returns a copy with the same option.
			TdVaryingClause copy = TdEmit.Instance.CreateVaryingClause(
				Varying,
				varyingOption ?? VaryingOption);

			// Records the link between this node and its copy using the optional token source.
			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		#endregion // Copy submethods

        #region Replace template

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to both children, so replacements inside the option
            // are carried into the new node.
            return TdEmit.Instance.CreateVaryingClause(
                ctx.Apply(Varying), 
                ctx.Apply(VaryingOption));
        }
        #endregion // Replace template
        #region LanguageServices template

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
        #endregion // LanguageServices template
        #region Builder

        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdVaryingClause> {

			/// <summary>
			/// Only the option is a builder member; the keyword is not tracked here.
			/// </summary>
			Member<ITdVaryingClauseOption> varyingOption;

			public Builder(TdVaryingClause origin = null) : base(origin) {
				if (origin != null) {
					// Seeds the builder with the origin's option so an unmodified build reproduces
					// it.
					varyingOption.Value = origin.VaryingOption;
				}
			}

			public override int TypeId => TdConstants.VaryingClause;
			public ITdVaryingClauseOption VaryingOption {
				get => varyingOption.Value;
				// Null is rejected when the option is assigned, not only at build time.
				set => varyingOption.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "VaryingOption value can't be null."), this);
			}
			/// <summary>
			/// The class constraint keeps TNode a reference type that implements the option
			/// interface, so a built node can be stored in the member.
			/// </summary>
			public TBuilder GetVaryingOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ITdVaryingClauseOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref varyingOption);
			}
			public void SetVaryingOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ITdVaryingClauseOption
			{
				varyingOption.SetBuilder(builder, this);
			}

			public MemberProxy<ITdVaryingClauseOption> GetVaryingOptionSlot()
			{
				// The proxy refers to the struct field by reference, so changes through it reach
				// this builder's member.
				return CreateMemberProxy(this, ret => ref ret.varyingOption);
			}

		protected override TdVaryingClause BuildImpl() {
				// With an origin, the build is a Copy that keeps the origin's keyword and replaces
				// the option.
				if (this.Origin != null) {
					return Origin.Copy(
						varyingOption.GetValue(),
						CopyTrackerToken);
				}

				try {
					return TdEmit.Instance.VaryingClause(
						varyingOption.GetValue(),
						Comments);
				} catch (System.ArgumentNullException e) {
					// An ArgumentNullException from emitting a new node is rethrown as the
					// builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion // Builder		
	}
}

/*
 * Models the optional NOT followed by FINAL or INSTANTIABLE in an ALTER TYPE clause as an
 * immutable syntax node with two child slots: NOT in slot 0 and the keyword in slot 1. New nodes
 * come from OraEmit, either directly, through Copy (which overrides chosen children), or through
 * Replace (which maps every child through a replacer context). The nested Serializer writes and
 * reads the children in slot order, tagged by a fixed key. The nested Builder keeps editable plain
 * values, a nullable bool for NOT and an enum for the keyword, and turns them back into a node in
 * BuildImpl.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Compound node for <c>[ NOT ] ( FINAL | INSTANTIABLE )</c>
	/// </summary>
	public class OraAlterTypeInstantiableFlag : SqlCompound
	{
		/// <summary>
		/// Holds the NOT keyword when the source has it; an empty Option means the plain FINAL or
		/// INSTANTIABLE form.
		/// </summary>
		public readonly Option<SqlKeyword> Not;
		/// <summary>
		/// Holds the FINAL or INSTANTIABLE keyword node; the Builder reads its Kind and casts it to
		/// the FinalInstantiableKeyword enum.
		/// </summary>
		public readonly SqlFinalInstantiableKeyword FinalInstantiableKeyword;

		public const string NodeName = "AlterTypeInstantiableFlag";

		/// <summary>
		/// Set by the static constructor from OraLanguageServices.InitToken, so that class's static
		/// setup has run before any node of this type exists; each constructor reads it for the
		/// same reason.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to tag this node type in serialized data, so it must stay
		/// fixed and distinct from other node keys.
		/// </summary>
		private const long uniqueKey = 639276723778303345L;

		static OraAlterTypeInstantiableFlag()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		/// <summary>Validates not null of members.</summary>
		[ExcludeFromCodeCoverage]
		private static Boolean MemberValidation(SqlFinalInstantiableKeyword finalInstantiableKeyword)
		{
			// The cast to object makes this a reference comparison, so any == overload on the
			// keyword type is not involved.
			var paramName = (object)finalInstantiableKeyword == null ? "FinalInstantiableKeyword" : null;
			if (paramName != null) throw new ArgumentNullException(paramName, "OraAlterTypeInstantiableFlag must not contain null members.");
			return true;
		}

		/// <summary>Constructs a new instance.</summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterTypeInstantiableFlag(Option<SqlKeyword> not, SqlFinalInstantiableKeyword finalInstantiableKeyword) : this(not, finalInstantiableKeyword, 0) { }

		/// <summary>
		/// Takes location info last and forwards to the protected overload that takes it first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterTypeInstantiableFlag(Option<SqlKeyword> not, SqlFinalInstantiableKeyword finalInstantiableKeyword, ref LocationInfo locationInfo) : this(ref locationInfo, not, finalInstantiableKeyword) { }

		/// <summary>
		/// The Int32 argument only selects this overload; it builds a node with no location info
		/// through base(0).
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeInstantiableFlag(Option<SqlKeyword> not, SqlFinalInstantiableKeyword finalInstantiableKeyword, Int32 __filler)
			: base(0)
		{
			var _ = InitToken;
			this.Not = not;
			this.FinalInstantiableKeyword = finalInstantiableKeyword;
		}

		/// <summary>Constructs a new instance.</summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeInstantiableFlag(ref LocationInfo locationInfo, Option<SqlKeyword> not, SqlFinalInstantiableKeyword finalInstantiableKeyword)
			: base(ref locationInfo, false)
		{
			var _ = InitToken;
			this.Not = not;
			this.FinalInstantiableKeyword = finalInstantiableKeyword;
		}

		/// <summary>Constructs a new error instance.</summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeInstantiableFlag(ref LocationInfo locationInfo, Boolean isError)
			: base(ref locationInfo, isError)
		{
			var _ = InitToken;
		}

		/// <summary>Constructs a new error instance.</summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeInstantiableFlag(Sequence<PlainAtom> text)
			: base(text)
		{
			var _ = InitToken;
		}

		/// <summary>Constructs a new missing instance.</summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeInstantiableFlag(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			var _ = InitToken;
		}

		/// <summary>Constructs a merge instance.</summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeInstantiableFlag(PlainAtom node)
			: base(node)
		{
			var _ = InitToken;
		}

		/// <summary>Indexes the child node.</summary>
		/// <value>Number of total children nodes.</value>
		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount
		{
			// Must match the cases in GetSlot and the order in the Serializer: 0 is Not and 1 is
			// FinalInstantiableKeyword.
			get { return 2; }
		}

		/// <summary>Gets the node child by its slot number.</summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch (index)
			{
				// Not goes through the Option's own Fill because it may be empty; the keyword in
				// slot 1 is filled directly.
				case 0: return this.Not.Fill(ref slot);
				case 1: return slot.Fill(this.FinalInstantiableKeyword);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>Gets the AST type identification number for now.</summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 AstType
		{
			get { return OraConstants.AlterTypeInstantiableFlag; }
		}

        /// <summary>Gets a factory that contains only <see cref="OraAlterTypeInstantiableFlag"/> compounds.</summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<OraAlterTypeInstantiableFlag, Builder> Factory
		{
			// The factory is created on first access and cached in the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>Constructs a copy of the node.</summary>
		[ExcludeFromCodeCoverage]
		public OraAlterTypeInstantiableFlag Copy(Boolean? not = null, FinalInstantiableKeyword? finalInstantiableKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current child. not true makes a fresh NOT keyword, and
			// false gives an empty Option; a keyword enum value is turned into a new node by
			// SqlEmit. For example, Copy(not: false) on NOT FINAL yields FINAL.
			var copy = OraEmit.Instance.CreateAlterTypeInstantiableFlag(
				not == null ? this.Not : not.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Not : Option.Empty,
				!finalInstantiableKeyword.HasValue ? this.FinalInstantiableKeyword : SqlEmit.Instance.FinalInstantiableKeyword(finalInstantiableKeyword.Value)
			);
            // Records the new node as a copy of this one, using the optional token source.
            this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>Constructs an equal node but with different children.</summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through ctx.Apply in slot order, and the result is rebuilt by
			// the same emitter that Copy uses.
			return OraEmit.Instance.CreateAlterTypeInstantiableFlag(
				ctx.Apply<SqlKeyword>(this.Not),
				ctx.Apply<SqlFinalInstantiableKeyword>(this.FinalInstantiableKeyword)
			);
		}

		/// <summary>Gets the LanguageServices instance for this Language..</summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}

		/// <summary>
		/// Supplies error nodes, built from a location or from raw text, and builders seeded from
		/// an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAlterTypeInstantiableFlag, Builder>
		{
			protected override OraAlterTypeInstantiableFlag CreateErrorNode(ref LocationInfo location)
			{
				// Uses the missing-instance constructor, which passes true as the error flag to
				// the base.
				return new OraAlterTypeInstantiableFlag(ref location);
			}

			protected override OraAlterTypeInstantiableFlag CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAlterTypeInstantiableFlag(text);
			}

			public override Builder CreateBuilder(OraAlterTypeInstantiableFlag node)
			{
				return new Builder(node);
			}
        }
		
        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAlterTypeInstantiableFlag>
		{
			public override Int64 Key
			{
				get { return uniqueKey; }
			}
			
			/// <summary>
			/// The write order (Not, then keyword) must stay the same as the read order in
			/// CreateObject.
			/// </summary>
			protected override void WriteChildren(OraAlterTypeInstantiableFlag node, SerializerContext ctx)
			{
				node.Not.Serialize(ctx);
				ctx.Write(node.FinalInstantiableKeyword);
			}

			protected override OraAlterTypeInstantiableFlag CreateObject(SerializerContext ctx)
			{
				var _Not = Option<SqlKeyword>.Read(ctx);
				var _FinalInstantiableKeyword = ((SqlFinalInstantiableKeyword)ctx.Read());
				// Rebuilds through the overload without location info, so a deserialized node
				// carries none.
				return new OraAlterTypeInstantiableFlag(_Not, _FinalInstantiableKeyword, 0);
			}
		}

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraAlterTypeInstantiableFlag>
        {
            public Builder(OraAlterTypeInstantiableFlag origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // not becomes true only when the origin has NOT; otherwise it stays null,
                    // which Copy in BuildImpl treats as "keep the origin's value".
                    if (origin.Not.HasValue)this.not = origin.Not.HasValue;
                    this.finalInstantiableKeyword = (FinalInstantiableKeyword)origin.FinalInstantiableKeyword.Kind;
                }
            }

            public override Int32 TypeId
            {
                get { return OraConstants.AlterTypeInstantiableFlag; }
            }

            public Boolean? Not
            {
                get { return not; }
                set { not = value; SetModified(); }
            }
            public FinalInstantiableKeyword FinalInstantiableKeyword
            {
                get { return finalInstantiableKeyword; }
                set { var _ = Origin; finalInstantiableKeyword = value; SetModified(); }
            }

            protected override OraAlterTypeInstantiableFlag BuildImpl()
            {
                // With an origin, the node is built through Copy, so values left null keep the
                // origin's children and the copy is tracked with the builder's token.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        not,
                        finalInstantiableKeyword,
                        base.CopyTrackerToken
                    );
                }
                // With no origin, the emitter takes the keyword first, then not, then the
                // builder's Comments, which is a different order from the node's slots.
                try
                {
                    return OraEmit.Instance.AlterTypeInstantiableFlag(
                        finalInstantiableKeyword,
                        not,
                        Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from the emitter is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }

            private Boolean? not;
            private FinalInstantiableKeyword finalInstantiableKeyword;
        }
    }
} // namespace Miberia.Ora.Sql.Ast

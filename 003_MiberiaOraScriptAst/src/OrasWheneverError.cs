/*
 * Models an error-handling command made of a leading keyword, an error kind, and a choice between
 * an exit clause and a continue clause. The checked constructors call MemberValidation, which
 * tests the three members in order, then delegate to overloads that only assign fields; the
 * error-node overloads leave all three unset. Slots, serialization and Replace handle the members
 * in the order Whenever, ErrorKind, WheneverErrorOption. Copy and the Builder can change only the
 * kind and the option: Copy reuses this node's Whenever keyword, and the Builder has no field for
 * it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
	public class OrasWheneverError : OrasScriptTopLevelCommand
	{
		/// <summary>
		/// A plain keyword node, filled into slot 0 with slot.Fill rather than through a Choice.
		/// </summary>
		public readonly OrasKeyword Whenever;

		/// <summary>
		/// The checked constructors reject null here; Copy treats a null errorKind argument as keep
		/// this node's value.
		/// </summary>
		public readonly OrasWheneverErrorKind ErrorKind;

		public readonly Choice<OrasExitClause, OrasContinueClause> WheneverErrorOption;

		[ExcludeFromCodeCoverage]
		public static new Factory<OrasWheneverError, Builder> Factory => _factory ??= new NodeFactory();

		public override ElementKind GetElementKind() => ElementKind.WheneverError;

		public const string NodeName = "WheneverError";

		/// <summary>
		/// The 0 selects the unchecked overload once MemberValidation has passed. The ternary never
		/// yields default, because validation throws instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasWheneverError(OrasKeyword whenever, OrasWheneverErrorKind errorKind, Choice<OrasExitClause, OrasContinueClause> wheneverErrorOption) : this(MemberValidation(whenever, errorKind, wheneverErrorOption) ? whenever : default, errorKind, wheneverErrorOption, 0)
        {
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OrasKeyword whenever, OrasWheneverErrorKind errorKind, Choice<OrasExitClause, OrasContinueClause> wheneverErrorOption)
		{
			var missingMemberName = whenever == null ? "Whenever"         : 
                                    errorKind == null ? "ErrorKind"       : 
                                    wheneverErrorOption.Value == null? "WheneverErrorOption": 
                                    null;
			if (missingMemberName != null)
			{
				throw new ArgumentNullException(missingMemberName, $"OrasWheneverError must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OrasWheneverError(OrasKeyword whenever, OrasWheneverErrorKind errorKind, Choice<OrasExitClause, OrasContinueClause> wheneverErrorOption, int __filler) : base(0)
		{
			this.Whenever = whenever;
			this.ErrorKind = errorKind;
			this.WheneverErrorOption = wheneverErrorOption;
		}

		[ExcludeFromCodeCoverage]
		internal OrasWheneverError(OrasKeyword whenever, OrasWheneverErrorKind errorKind, Choice<OrasExitClause, OrasContinueClause> wheneverErrorOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(whenever, errorKind, wheneverErrorOption) ? whenever : default, errorKind, wheneverErrorOption)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OrasWheneverError(ref LocationInfo locationInfo, OrasKeyword whenever, OrasWheneverErrorKind errorKind, Choice<OrasExitClause, OrasContinueClause> wheneverErrorOption) : base(ref locationInfo, false)
		{
			this.Whenever = whenever;
			this.ErrorKind = errorKind;
			this.WheneverErrorOption = wheneverErrorOption;
		}

		[ExcludeFromCodeCoverage]
		protected OrasWheneverError(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OrasWheneverError(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OrasWheneverError(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OrasWheneverError(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OrasConstants.WheneverError;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the keyword, 1 the kind and 2 the choice. The first two are single nodes
			// filled with slot.Fill, while the choice fills the slot itself; SlotCount must stay
			// 3.
			switch (index)
			{
				case 0:
					return slot.Fill(this.Whenever);
				case 1:
					return slot.Fill(this.ErrorKind);
				case 2:
					return this.WheneverErrorOption.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		private static NodeFactory _factory;

		[ExcludeFromCodeCoverage]
		public OrasWheneverError Copy(OrasWheneverErrorKind errorKind = default(OrasWheneverErrorKind), Choice<OrasExitClause, OrasContinueClause> wheneverErrorOption = default(Choice<OrasExitClause, OrasContinueClause>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OrasEmit.Instance.CreateWheneverError(
							this.Whenever, (errorKind == null) ? this.ErrorKind : errorKind, (wheneverErrorOption.Kind == 0) ? this.WheneverErrorOption : wheneverErrorOption);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, this builds the new node from all three members after ctx.Apply, the
			// keyword included.
			return OrasEmit.Instance.CreateWheneverError(ctx.Apply(this.Whenever), ctx.Apply(this.ErrorKind), ctx.Apply(this.WheneverErrorOption));
		}



		private const long uniqueKey = 639276724018040926L;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OrasWheneverError, Builder>
		{
			protected override OrasWheneverError CreateErrorNode(ref LocationInfo location) => new OrasWheneverError(ref location);

			protected override OrasWheneverError CreateErrorNode(Sequence<PlainAtom> text) => new OrasWheneverError(text);

			public override Builder CreateBuilder(OrasWheneverError node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OrasWheneverError>
		{
			public override long Key => OrasWheneverError.uniqueKey;

			protected override void WriteChildren(OrasWheneverError node, SerializerContext ctx)
			{
				// Written in the order keyword, kind, option. CreateObject reads them with
				// ctx.Read in the same order, relying on C#'s left-to-right argument evaluation,
				// and casts each result back to its type.
				ctx.Write<OrasKeyword>(node.Whenever);
				ctx.Write<OrasWheneverErrorKind>(node.ErrorKind);
				node.WheneverErrorOption.Serialize(ctx);
			}

			protected override OrasWheneverError CreateObject(SerializerContext ctx)
			{
				return new OrasWheneverError((OrasKeyword)ctx.Read(), (OrasWheneverErrorKind)ctx.Read(), Choice<OrasExitClause, OrasContinueClause>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OrasWheneverError>
		{
			/// <summary>
			/// The builder has no field for Whenever; on the Origin path, Copy supplies it from the
			/// origin.
			/// </summary>
			private OrasWheneverErrorKind errorKind;

			private Choice<OrasExitClause, OrasContinueClause> wheneverErrorOption;

			private ChoiceBuilder<OrasExitClause, OrasContinueClause> wheneverErrorOptionBuilder;

			public Builder(OrasWheneverError origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.errorKind = origin.ErrorKind;
					this.wheneverErrorOption = origin.WheneverErrorOption;
				}
			}

			public override int TypeId => OrasConstants.WheneverError;

			public OrasWheneverErrorKind ErrorKind
			{
				get => this.errorKind;
				set
				{
					// Null is refused only on a fresh builder. With an Origin, a null kind reaches
					// Copy, which then keeps the origin's kind.
					if (this.Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "ErrorKind value can't be null.");
					}
					this.errorKind = value;
					this.SetModified();
				}
			}

			public ChoiceBuilder<OrasExitClause, OrasContinueClause> WheneverErrorOptionBuilder => this.wheneverErrorOptionBuilder ??= this.CreateChoiceBuilder(this.wheneverErrorOption);

			public Choice<OrasExitClause, OrasContinueClause> WheneverErrorOption
			{
				get => this.wheneverErrorOption;
				set
				{
					if (this.Origin == null && value.Value == null)
					{
						throw new ArgumentNullException("value", "WheneverErrorOption value can't be null.");
					}
					this.wheneverErrorOption = value;
					this.SetModified();
					// Clearing the cached sub-builder makes this assignment win over edits made
					// through WheneverErrorOptionBuilder.
					this.wheneverErrorOptionBuilder = null;
				}
			}

			protected override OrasWheneverError BuildImpl()
			{
				// With an Origin, the node comes from Copy, so null or default members fall back
				// to the origin's values. The built sub-builder value is written back into
				// wheneverErrorOption so a second build reuses it.
				if (this.Origin != null)
				{
					var kindValue = this.errorKind;
					var optionValue = this.wheneverErrorOptionBuilder != null ? (this.wheneverErrorOption = this.wheneverErrorOptionBuilder.Build()) : this.wheneverErrorOption;
					return this.Origin.Copy(kindValue, optionValue, this.CopyTrackerToken);
				}
				try
				{
					var emit = OrasEmit.Instance;
					var kindValue = this.errorKind;
					var optionValue = this.wheneverErrorOptionBuilder != null ? (this.wheneverErrorOption = this.wheneverErrorOptionBuilder.Build()) : this.wheneverErrorOption;
					// Unlike the Origin path, this call passes the builder's Comments along with
					// the kind and option, and passes no keyword.
					return emit.WheneverError(kindValue, optionValue, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from emit.WheneverError is converted through
					// GetMissingMemberException before rethrowing.
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}

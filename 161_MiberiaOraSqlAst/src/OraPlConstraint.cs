/*
 * Holds a constraint node with a single child: a choice of either an
 * OraNumberPrecisionWithoutParenthesis or an OraPlRangeBoundsClauseLowerUpper. The internal
 * constructors reject a choice whose Value is null, while the protected ones used by serialization
 * and error paths store it as given. The child is exposed as slot 0 and serialized by the Choice
 * type itself. Copy, Replace and the nested Builder create new nodes through OraEmit. The Builder
 * can edit the choice directly or through a ChoiceBuilder created on first use.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Miberia.AnsiSql.AST;
	using SnowFlake.Common.Script.Ast;
	using Zenletia.Common.AST;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;

	public class OraPlConstraint : OraCompound
	{
		#region Fields

		/// <summary>
		/// Holds whichever of the two alternatives was chosen; it is set only in constructors.
		/// </summary>
		public readonly Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> ConstraintChoice;

		public const string NodeName = "PlConstraint";

		private static NodeFactory factory;
		private const long uniqueKey = 639276723780340247L;

		#endregion

		/// <summary>
		/// Checks only the choice's Value, not its Kind; a null Value throws with ParamName
		/// "ConstraintChoice".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> constraintChoice)
		{
			string missingMember = constraintChoice.Value is null ? "ConstraintChoice" : null;
			if (missingMember != null)
			{
				throw new System.ArgumentNullException(missingMember, "OraPlConstraint must not contain null members.");
			}
			return true;
		}

		#region Constructors

		/// <summary>
		/// Validation throws or returns true, so the choice is forwarded unchanged, and the 0 picks
		/// the constructor that only stores it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlConstraint(Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> constraintChoice) : this(MemberValidation(constraintChoice) ? constraintChoice : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraPlConstraint(Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> constraintChoice, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(constraintChoice) ? constraintChoice : default) { }

		[ExcludeFromCodeCoverage]
		protected OraPlConstraint(Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> constraintChoice, int __filler)
			: base(0)
		{
			ConstraintChoice = constraintChoice;
		}

		/// <summary>
		/// Stores the choice with its source location, unvalidated; the base receives false, so the
		/// node is not flagged as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlConstraint(ref LocationInfo locationInfo, Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> constraintChoice)
			: base(ref locationInfo, false)
		{
			ConstraintChoice = constraintChoice;
		}

		/// <summary>
		/// The error-path constructors below leave ConstraintChoice at its default value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlConstraint(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraPlConstraint(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraPlConstraint(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlConstraint(PlainAtom node)
			: base(node)
		{
		}

		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.PlConstraint; }
		}

		/// <summary>
		/// Slot 0 is the only slot, matching SlotCount, and the choice fills the slot itself; any
		/// other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return ConstraintChoice.Fill(ref slot);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraPlConstraint, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// An argument whose Kind equals the default, as with the parameter's default, keeps this
		/// node's choice; any other argument replaces it. TrackCopy then links the copy to this
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlConstraint Copy(Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> constraintChoice = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraPlConstraint copy = OraEmit.Instance.CreatePlConstraint(constraintChoice.Kind == default ? ConstraintChoice : constraintChoice);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer context to the choice as a whole, whichever alternative it holds,
		/// and rebuilds the node from the result.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreatePlConstraint(ctx.Apply<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper>(ConstraintChoice));
		}

		#region Nested types

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlConstraint, Builder>
		{
			protected override OraPlConstraint CreateErrorNode(ref LocationInfo location)
			{
				return new OraPlConstraint(ref location);
			}

			protected override OraPlConstraint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPlConstraint(text);
			}

			public override Builder CreateBuilder(OraPlConstraint node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraPlConstraint>
		{
			#region CompoundSerializer overridden methods

			public override long Key
			{
				get { return uniqueKey; }
			}

			#endregion

			protected override void WriteChildren(OraPlConstraint node, SerializerContext ctx)
			{
				node.ConstraintChoice.Serialize(ctx);
			}

			/// <summary>
			/// Choice.Read consumes what Choice.Serialize wrote. The unvalidated constructor means
			/// a null Value is not rejected here.
			/// </summary>
			protected override OraPlConstraint CreateObject(SerializerContext ctx)
			{
				return new OraPlConstraint(global::Zenletia.Common.AST.Choice<global::Miberia.Ora.Sql.Ast.OraNumberPrecisionWithoutParenthesis, global::Miberia.Ora.Sql.Ast.OraPlRangeBoundsClauseLowerUpper>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPlConstraint>
		{
			private Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> constraintChoice;
			/// <summary>
			/// A nested builder that is either null or reflects the last edits made through
			/// ConstraintChoiceBuilder; GetConstraintChoice prefers it over constraintChoice.
			/// </summary>
			private ChoiceBuilder<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> constraintChoiceBuilder;

			public Builder(OraPlConstraint origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					constraintChoice = origin.ConstraintChoice;
				}
			}

			public override int TypeId
			{
				get { return OraConstants.PlConstraint; }
			}

			/// <summary>
			/// Created on first access from the current choice and kept until ConstraintChoice is
			/// set directly.
			/// </summary>
			public ChoiceBuilder<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> ConstraintChoiceBuilder
			{
				get { return constraintChoiceBuilder ?? (constraintChoiceBuilder = CreateChoiceBuilder<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper>(constraintChoice)); }
			}

			public Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> ConstraintChoice
			{
				get { return constraintChoice; }
				set
				{
					// A null Value is rejected only when there is no origin; with an origin, it is
					// stored as given.
					if (Origin is null && value.Value is null)
					{
						throw new System.ArgumentNullException("value", "ConstraintChoice value can't be null.");
					}
					constraintChoice = value;
					SetModified();
					// Dropping the nested builder makes later builds use the value just set
					// instead of older edits made through the builder.
					constraintChoiceBuilder = null;
				}
			}

			private Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> GetConstraintChoice()
			{
				// A nested builder's result overwrites the stored choice, so edits made through
				// ConstraintChoiceBuilder win over the last direct value.
				if (constraintChoiceBuilder is not null)
				{
					constraintChoice = constraintChoiceBuilder.Build();
				}
				return constraintChoice;
			}

			/// <summary>
			/// With an origin, the choice goes to Copy, where a choice with a default Kind keeps
			/// the origin's. Without one, OraEmit builds the node, and an ArgumentNullException
			/// becomes the builder's missing-member exception.
			/// </summary>
			protected override OraPlConstraint BuildImpl()
			{
				if (Origin is not null)
				{
					OraPlConstraint origin = Origin;
					return origin.Copy(GetConstraintChoice(), CopyTrackerToken);
				}
				try
				{
					OraEmit emit = OraEmit.Instance;
					return emit.PlConstraint(GetConstraintChoice());
				}
				catch (System.ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}

		#endregion
	}
}

/*
 * Represents the argument of a TITLEDASHES statement as a single-slot node holding a choice
 * between a keyword and a literal punctuator sequence. The internal constructors reject a choice
 * whose value is null, and Copy, Replace and the Builder create new nodes through TdsEmit. The
 * Builder keeps a choice value and, optionally, a choice builder created on demand. When the
 * choice builder exists, its result is written back into the stored value at build time. The
 * Serializer writes the one choice and reads it back through the unvalidated constructor.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Parameters for TITLEDASHES: a keyword or a punctuation sequence.
	/// </summary>
	public class TdsTitleDashesParameters : TdsCompound, IBteqAst
	{
		/// <summary>
		/// Slot 0 and the only member. MemberValidation checks the value inside the choice, not the
		/// choice itself.
		/// </summary>
		public Choice<TdsKeyword, TdsLiteralPunctuatorSequence> Parameters;

		public const string NodeName = "TitleDashesParameters";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723738814218L;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
		{
			if (parameters.Value is null)
				throw new ArgumentNullException("Parameters", "TdsTitleDashesParameters must not contain null members.");

			return true;
		}

		/// <summary>
		/// Runs MemberValidation while the chained arguments are evaluated, so a choice with a null
		/// value throws before the node is built. The 0 picks the unlocated overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTitleDashesParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters) : this(MemberValidation(parameters) ? parameters : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsTitleDashesParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(parameters) ? parameters : default) { }

		/// <summary>
		/// The int filler only tells this unvalidated overload apart from the validating one; the
		/// serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTitleDashesParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters, int __filler)
			: base(0)
		{
			Parameters = parameters;
		}

		/// <summary>
		/// Passes false so that a node built from real members is not flagged as an error, unlike
		/// the located error constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTitleDashesParameters(ref LocationInfo locationInfo, Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
			: base(ref locationInfo, false)
		{
			Parameters = parameters;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTitleDashesParameters(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTitleDashesParameters(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always an error node; NodeFactory.CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTitleDashesParameters(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsTitleDashesParameters(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.TitleDashesParameters;

		/// <summary>
		/// Only index 0 is valid, which matches a SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return Parameters.Fill(ref slot);

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTitleDashesParameters, TdsTitleDashesParameters.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A default choice argument has Kind 0 and keeps the current Parameters, while any choice
		/// with a set alternative replaces it. For example, Copy() returns a new node holding the
		/// same choice.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTitleDashesParameters Copy(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsTitleDashesParameters copy = TdsEmit.Instance.CreateTitleDashesParameters(parameters.Kind == 0 ? Parameters : parameters);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the context to whichever alternative the choice holds and emits a new node.
			return TdsEmit.Instance.CreateTitleDashesParameters(ctx.Apply<TdsKeyword, TdsLiteralPunctuatorSequence>(Parameters));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTitleDashesParameters>
		{
			/// <summary>
			/// The stored choice. When parametersBuilder exists, BuildImpl overwrites this field
			/// with the builder's result.
			/// </summary>
			private Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters;
			private ChoiceBuilder<TdsKeyword, TdsLiteralPunctuatorSequence> parametersBuilder;

			[SuppressMessage("Correctness", "AST0003:The type of parameter in a factory creating method must match the node of the builder", Justification = "This parameter is used to copy the values of the origin node to the new node")]
			public Builder(TdsTitleDashesParameters origin = default(TdsTitleDashesParameters))
				: base(origin)
			{
				if (origin != null)
				{
					this.parameters = origin.Parameters;
				}
			}

			public override int TypeId => TdsConstants.TitleDashesParameters;
			/// <summary>
			/// Created on first access from the current choice, so it starts from whatever
			/// Parameters held at that moment.
			/// </summary>
			public ChoiceBuilder<TdsKeyword, TdsLiteralPunctuatorSequence> ParametersBuilder => parametersBuilder ?? (parametersBuilder = CreateChoiceBuilder(parameters));
			public Choice<TdsKeyword, TdsLiteralPunctuatorSequence> Parameters
			{
				get => this.parameters;
				// A choice with a null value is rejected only when there is no origin. Clearing
				// the choice builder makes this value the one BuildImpl uses.
				set
				{
					if (this.Origin == null && value.Value is null)
						throw new ArgumentNullException("value", "Parameters value can't be null.");

					this.parameters = value;
					SetModified();
					// We should not implicity copy FromBuilders.
					this.parametersBuilder = null;
				}
			}

			/// <summary>
			/// Both branches first resolve the choice from the choice builder when one exists and
			/// store the result. With an origin, the choice goes through Copy. Otherwise TdsEmit
			/// creates the node, and an ArgumentNullException for a missing member is converted by
			/// GetMissingMemberException.
			/// </summary>
			protected override TdsTitleDashesParameters BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						(parametersBuilder != null ? this.parameters = parametersBuilder.Build() : this.parameters), CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.TitleDashesParameters((parametersBuilder != null ? this.parameters = parametersBuilder.Build() : this.parameters));
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTitleDashesParameters, TdsTitleDashesParameters.Builder>
		{
			/// <summary>
			/// Error node at a location, built through the constructor that always sets the error
			/// flag.
			/// </summary>
			protected override TdsTitleDashesParameters CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTitleDashesParameters(ref location);
			}

			protected override TdsTitleDashesParameters CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTitleDashesParameters(text);
			}

			public override TdsTitleDashesParameters.Builder CreateBuilder(TdsTitleDashesParameters node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsTitleDashesParameters>
		{
			/// <summary>
			/// Differs from the key used by the TdsTitleDashes serializer.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsTitleDashesParameters node, SerializerContext ctx)
			{
				node.Parameters.Serialize(ctx);
			}

			/// <summary>
			/// Reads the single choice written by WriteChildren and skips member validation.
			/// </summary>
			protected override TdsTitleDashesParameters CreateObject(SerializerContext ctx)
			{
				return new TdsTitleDashesParameters(
					Choice<TdsKeyword, TdsLiteralPunctuatorSequence>.Read(ctx),
					0);
			}
		}
	}
}

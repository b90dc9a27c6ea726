#pragma warning disable 1591

namespace Miberia.T12Data.Script.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;

	
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;

	public class TdsSuppressParameters : TdsCompound, IBteqAst
	{
		public Choice<TdsKeyword, TdsLiteralPunctuatorSequence> Parameters;
		/// <summary>
		/// Name of the node
		/// </summary>
		public const string NodeName = "SuppressParameters";

		#region Factory
		/// <summary>
		/// Represent the validation to perform.
		/// </summary>
		/// <param name="parameters"></param>
		/// <returns></returns>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
		{
			// The cast to object checks the chosen alternative for null, whichever kind it is.
			string errorParameter = (object)parameters.Value == null ? "Parameters" : null;
			if (errorParameter != null)
				throw new ArgumentNullException(errorParameter, "TdsSuppressParameters must not contain null members.");
			return true;
		}

		/// <summary>
		/// This type represents a node factory.
		/// This type is a singleton.
		/// </summary>
		private class NodeFactory : Zenletia.Common.AST.Factory<TdsSuppressParameters, Builder>
		{
			protected override TdsSuppressParameters CreateErrorNode(ref LocationInfo location)
			{
				return new TdsSuppressParameters(ref location);
			}

			protected override TdsSuppressParameters CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new TdsSuppressParameters(text);
			}

			public override Builder CreateBuilder(TdsSuppressParameters node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The unique factory that represents the type of this node.
		/// </summary>
		private static NodeFactory factory = null;

		/// <summary>
		/// Gets the unique factory that represents the type of this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TdsSuppressParameters, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		#endregion


		#region Constructors
		/// <summary>
		/// Initializes a new instance of type TdsSuppressParameters.
		/// Direct serialization constructor. For internal use only.
		/// </summary>
		/// <param name="text"></param>
		[ExcludeFromCodeCoverage]
		protected internal TdsSuppressParameters(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }

		/// <summary>
		/// Initializes a new instance of type TdsSuppressParameters as error.
		/// </summary>
		/// <param name="locationInfo">Location information for the error node.</param>
		[ExcludeFromCodeCoverage]
		protected internal TdsSuppressParameters(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		/// <summary>
		/// Initializes a new instance of type TdsSuppressParameters with location information.
		/// </summary>
		/// <param name="locationInfo">Location information for the node.</param>
		/// <param name="isError">Whether the node is an error node.</param>
		[ExcludeFromCodeCoverage]
		protected TdsSuppressParameters(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		/// <summary>
		/// Initialize a new type TdsSuppressParameters.
		/// </summary>
		/// <param name="node">Atom that forms the node.</param>
		[ExcludeFromCodeCoverage]
		protected TdsSuppressParameters(Zenletia.Common.AST.PlainAtom node) : base(node) { }

		/// <summary>
		/// Initializes a new instance of type TdsSuppressParameters.
		/// Low level constructor. For internal use only.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsSuppressParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters) : this(MemberValidation(parameters) ? parameters : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsSuppressParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(parameters) ? parameters : default) { }

		[ExcludeFromCodeCoverage]
		protected TdsSuppressParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters, int __filler) : base(0)
		{
			Parameters = parameters;
		}

		/// <summary>
		/// Initialize a new instance of type TdsSuppressParameters.
		/// Medium level constructor. For internal use only.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsSuppressParameters(ref LocationInfo locationInfo, Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters) : base(ref locationInfo, false)
		{
			Parameters = parameters;
		}

		#endregion //Constructors

		#region Navigation

		/// <summary>
		/// Gets the type id of this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.SuppressParameters; } }

		/// <summary>
		/// Gets the slot of a member of this instance.
		/// </summary>
		/// <param name="index">Member index</param>
		/// <param name="slot">Memory space to fill with the slot.</param>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Index 0 is the only valid slot, matching SlotCount of 1.
				case 0: return Parameters.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Gets the count of child nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		#endregion //Navigation

		#region Copy

		/// <summary>
		/// Creates a new node that is a copy of this node but with the provided marks.
		/// </summary>
		/// <param name="parameters"></param>
		/// <returns></returns>
		[ExcludeFromCodeCoverage]
		public TdsSuppressParameters Copy(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A default Choice has Kind None, which means keep the current parameters. Any other
			// choice replaces them.
			var result = TdsEmit.Instance.CreateSuppressParameters(parameters.Kind == ChoiceKind.None ? Parameters : parameters);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		#endregion //Copy

		#region Replace
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateSuppressParameters(
				ctx.Apply(this.Parameters)
);
		}
		#endregion //Replace

		#region Serializer
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "MEF components are instantiated by the framework.")]
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdsSuppressParameters>
		{
			/// <summary>
			/// This key identifies the type in serialized data, so changing it breaks reading
			/// existing output.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(TdsSuppressParameters node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Must stay in step with CreateObject, which reads exactly one choice.
				node.Parameters.Serialize(ctx);
			}
			protected override TdsSuppressParameters CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The trailing 0 selects the low-level constructor, which assigns the choice
				// without validation.
				return new TdsSuppressParameters(
								Choice<TdsKeyword, TdsLiteralPunctuatorSequence>.Read(ctx), 0);
			}
		}
		/// <summary>Unique id for the node type.</summary>
		const long uniqueKey = 639276723738803802L;
		#endregion //Serializer

		#region Builder

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "This builder class is instantiated in the Replacer.")]
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsSuppressParameters>
		{
			public Builder(TdsSuppressParameters origin = null) : base(origin)
			{
				if (origin != null)
				{
					parameters = origin.Parameters;
				}
			}

			public override int TypeId
			{
				get { return TdsConstants.SuppressParameters; }
			}

			private Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters;
			private ChoiceBuilder<TdsKeyword, TdsLiteralPunctuatorSequence> parametersBuilder;
			public ChoiceBuilder<TdsKeyword, TdsLiteralPunctuatorSequence> ParametersBuilder
			{
				// The choice builder is created lazily from the current choice on first access.
				get { return parametersBuilder ?? (parametersBuilder = CreateChoiceBuilder(parameters)); }
			}
			public Choice<TdsKeyword, TdsLiteralPunctuatorSequence> Parameters
			{
				get { return parameters; }
				set
				{
					// A null choice is rejected only when building from scratch. With an origin
					// the value is passed on to Copy unchecked.
					if (Origin == null && value.Value == null)
						throw new ArgumentNullException(nameof(value), "Parameters value can't be null.");
					// Dropping the cached choice builder stops a stale builder from overriding the
					// value set here when BuildImpl runs.
					parameters = value; SetModified(); parametersBuilder = null;
				}
			}

			protected override TdsSuppressParameters BuildImpl()
			{
				if (Origin != null)
				{
					var origin = Origin;
					// A child builder, when present, takes precedence over the stored choice. Its
					// result is written back into parameters so later reads see it.
					return origin.Copy(
						parametersBuilder != null ? (parameters = parametersBuilder.Build()) : parameters, CopyTrackerToken
);
				}
				// Without an origin, a null choice from the emitter's validation is turned into a
				// missing-member error.
				try { return TdsEmit.Instance.SuppressParameters(parametersBuilder != null ? (parameters = parametersBuilder.Build()) : parameters); }
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
		#endregion //Builder
	}

}

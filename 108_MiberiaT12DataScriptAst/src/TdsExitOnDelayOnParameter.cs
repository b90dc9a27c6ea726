/*
 * Defines the syntax-tree node for the ON part of an EXITONDELAY parameter, made of a required ON
 * keyword and an optional TdsOnParameters child. The validating constructors reject a null
 * keyword, while the filler and error constructors skip validation and are used by the Serializer
 * and the NodeFactory. Children are exposed through two ordered slots, and Copy, Replace and
 * Builder all produce new nodes through TdsEmit.Instance. The Builder holds only the OnParameters
 * member, either as a value or as a nested builder that it builds on demand.
 */
#pragma warning disable 1591 // Suppress checking for doc comments

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsExitOnDelayOnParameter : TdsCompound, IBteqAst
	{
		#region Fields
		/// <summary>
		/// Unlike the readonly members of TdsExitOnDelay, these fields are publicly assignable.
		/// </summary>
		public TdsKeyword On;
		public Option<TdsOnParameters> OnParameters;


		#endregion

		public const string NodeName = "ExitOnDelayOnParameter";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723738542242L;

		#region Constructors
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "0")]
		internal TdsExitOnDelayOnParameter(TdsKeyword on, Option<TdsOnParameters> onParameters)
			: this(MemberValidation(on) ? on : null, onParameters, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword on)
		{
			var name = on == null ? "On" : null;
			if (name != null)
				throw new ArgumentNullException(name, "TdsExitOnDelayOnParameter must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TdsExitOnDelayOnParameter(TdsKeyword on, Option<TdsOnParameters> onParameters, int __filler)
			: base(0)
		{
			On = on;
			OnParameters = onParameters;
		}

		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "1")]
		internal TdsExitOnDelayOnParameter(TdsKeyword on, Option<TdsOnParameters> onParameters, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(on) ? on : null, onParameters)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsExitOnDelayOnParameter(ref LocationInfo locationInfo, TdsKeyword on, Option<TdsOnParameters> onParameters)
			: base(ref locationInfo, false)
		{
			On = on;
			OnParameters = onParameters;
		}

		[ExcludeFromCodeCoverage]
		protected TdsExitOnDelayOnParameter(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsExitOnDelayOnParameter(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsExitOnDelayOnParameter(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsExitOnDelayOnParameter(PlainAtom node)
			: base(node)
		{
		}
		#endregion
	
		#region Language compound handling API
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.ExitOnDelayOnParameter;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the keyword and slot 1 the optional parameters. This order must agree with
			// SlotCount and with the Serializer.
			if (index == 0)
				return slot.Fill(On);
			if (index == 1)
				return OnParameters.Fill(ref slot);

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsExitOnDelayOnParameter, Builder> Factory
		{
			// Created on first access and cached in the static field for later calls.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsExitOnDelayOnParameter, Builder>
		{
			protected override TdsExitOnDelayOnParameter CreateErrorNode(ref LocationInfo location)
			{
				return new TdsExitOnDelayOnParameter(ref location);
			}

			protected override TdsExitOnDelayOnParameter CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsExitOnDelayOnParameter(text);
			}

			public override Builder CreateBuilder(TdsExitOnDelayOnParameter node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public TdsExitOnDelayOnParameter Copy(Option<TdsOnParameters>? onParameters = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The outer nullable decides whether to replace: null keeps the current OnParameters,
			// while any supplied Option replaces it, even an empty one. The On keyword is always
			// carried over.
			var ret = TdsEmit.Instance.CreateExitOnDelayOnParameter(this.On, onParameters.HasValue ? onParameters.Value : this.OnParameters);
			TrackCopy(ret, trackerTokenSource);
			return ret;
		}
		#endregion

		#region Grammar transformation API
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to both children and builds a fresh node from the results.
			return TdsEmit.Instance.CreateExitOnDelayOnParameter(ctx.Apply(this.On), ctx.Apply(this.OnParameters));
		}
		#endregion
	    #region ISerializable Members

	    [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        [SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible")]
		internal class Serializer : Compound.CompoundSerializer<TdsExitOnDelayOnParameter>
		{
			public override Int64 Key
			{
				// Fixed type key for the serialized stream; changing it would stop existing data
				// from being read back.
				get { return uniqueKey; }
			}

			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "1")]
			protected override void WriteChildren(TdsExitOnDelayOnParameter node, SerializerContext ctx)
			{
				// The keyword is written first and the option second, matching the read order in
				// CreateObject.
				ctx.Write(node.On);
				node.OnParameters.Serialize(ctx);
			}

			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "1")]
			protected override TdsExitOnDelayOnParameter CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating constructor, so a null keyword read from the stream is
				// not rejected here.
				return new TdsExitOnDelayOnParameter((TdsKeyword) ctx.Read(), Option<TdsOnParameters>.Read(ctx), 0);
			}
		}

		#endregion

		#region Class Builder ...

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsExitOnDelayOnParameter>
		{
			/// <summary>
			/// Holds either a plain value or a nested builder for the optional parameters, and
			/// BuildImpl prefers the builder when one is set.
			/// </summary>
			private BaseBuilder.Member<TdsOnParameters> onParameters;

			public Builder(TdsExitOnDelayOnParameter origin = null)
				: base(origin)
			{
  				if (origin != null)
				{
					// Only a present value is copied from the origin; when the origin has none,
					// the member stays unset.
					if (origin.OnParameters.HasValue) this.onParameters.Value = origin.OnParameters.Value;
				}
			}

			public override int TypeId
			{
				get { return TdsConstants.ExitOnDelayOnParameter; }
			}

			public TdsOnParameters OnParameters
			{
				get { return this.onParameters.Value; }
				// SetValue receives this builder so it can mark the builder as modified.
				set { this.onParameters.SetValue(value, this); }
			}

			public TBuilder GetOnParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsOnParameters where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the member by reference so the nested builder created by the factory is
				// stored in this builder's member and used later by BuildImpl.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsOnParameters, TNode, TBuilder>(factory, ref this.onParameters);
			}

			public TdsOnParameters.Builder GetOnParametersBuilder()
			{
				return this.GetOnParametersBuilder<TdsOnParameters, TdsOnParameters.Builder>(TdsOnParameters.Factory);
			}

			public void SetOnParametersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsOnParameters
			{
				this.onParameters.SetBuilder(builder, this);
			}

			public MemberProxy<TdsOnParameters> GetOnParametersSlot()
			{
				// The lambda returns the field by reference, so the proxy reads and writes this
				// builder's member directly.
				return CreateMemberProxy<Builder, TdsOnParameters>(this, builder => ref builder.onParameters);
			}

			protected override TdsExitOnDelayOnParameter BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, the nested builder's result is used if one exists, otherwise
					// the stored value. It is always wrapped in an Option, so Copy replaces
					// OnParameters instead of keeping the origin's.
					return Origin.Copy(Option.New(((IBuilder<TdsOnParameters>) this.onParameters.Builder)?.Build() ?? this.onParameters.Value), CopyTrackerToken);
				}
				try
				{
					// Without an origin, only the parameters and comments are passed, because this
					// builder keeps no On keyword of its own.
					return TdsEmit.Instance.ExitOnDelayOnParameter(((IBuilder<TdsOnParameters>) this.onParameters.Builder)?.Build() ?? this.onParameters.Value, comments: Comments);
				}
				catch (ArgumentNullException e)
				{
					// Converts a null-member error into the builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}

		#endregion

	}
}

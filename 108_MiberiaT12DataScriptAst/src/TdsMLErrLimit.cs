/*
 * Defines the syntax tree node for the ERRLIMIT option of a multi-load BEGIN, which holds the
 * keyword, a required error count and an optional error percent. Nodes are immutable and validated
 * on construction. ErrLimit and ErrCount must be non-null, while ErrPercent is an Option that may
 * be empty. New versions come from Copy, Replace or the nested Builder, all via TdsEmit. The
 * builder keeps each literal either as a value or as a child builder, and it prefers the child
 * builder's result when building. The serializer and GetSlot both use the order keyword, count,
 * percent.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// A class that represents the analysis of MLErrLimit.
	/// </summary>
	public class TdsMLErrLimit : TdsMLBeginOption
	{
		/// <summary>
		/// The ERRLIMIT keyword.
		/// </summary>
		public readonly TdsKeyword ErrLimit;

		/// <summary>
		/// The integer expression that represents the maximum number of errors.
		/// </summary>
		public readonly TdsLiteralExpr ErrCount;

		/// <summary>
		/// The optional real expression that represents the maximum percent of errors.
		/// </summary>
		public readonly Option<TdsLiteralExpr> ErrPercent;

		/// <summary>
		/// The name associated with this node kind.
		/// </summary>
		public const string NodeName = "MLErrLimit";

		#region Predefined Children

		/// <summary>
		/// Created on first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;

		#endregion //Predefined Children

		/// <summary>
		/// Identifies this node kind to the serialization layer through Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723739008776L;

		[ExcludeFromCodeCoverage]
		internal TdsMLErrLimit(TdsKeyword errLimit, TdsLiteralExpr errCount, Option<TdsLiteralExpr> errPercent)
			: this(MemberValidation(errLimit, errCount) ? errLimit : null, errCount, errPercent, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword errLimit, TdsLiteralExpr errCount)
		{
			String argName = null;

			if (errLimit == null)
				argName = "ErrLimit";
			else if (errCount == null)
				argName = "ErrCount";

			if (argName != null)
				throw new ArgumentNullException(argName, "TdsMLErrLimit must not contain null members.");

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLErrLimit(TdsKeyword errLimit, TdsLiteralExpr errCount, Option<TdsLiteralExpr> errPercent, int __filler)
			: base(0)

		{
			this.ErrLimit = errLimit;
			this.ErrCount = errCount;
			this.ErrPercent = errPercent;
		}

		[ExcludeFromCodeCoverage]
		internal TdsMLErrLimit(TdsKeyword errLimit, TdsLiteralExpr errCount, Option<TdsLiteralExpr> errPercent, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(errLimit, errCount) ? errLimit : null, errCount, errPercent)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLErrLimit(ref LocationInfo locationInfo, TdsKeyword errLimit, TdsLiteralExpr errCount, Option<TdsLiteralExpr> errPercent)
			: base(ref locationInfo, false)
		{
			this.ErrLimit = errLimit;
			this.ErrCount = errCount;
			this.ErrPercent = errPercent;
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLErrLimit(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsMLErrLimit(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsMLErrLimit(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLErrLimit(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.MLErrLimit;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(this.ErrLimit);
				case 1: return slot.Fill(this.ErrCount);
				case 2: return this.ErrPercent.Fill(ref slot);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsMLErrLimit, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public TdsMLErrLimit Copy(TdsLiteralExpr errCount = default(TdsLiteralExpr), Option<TdsLiteralExpr>? errPercent = default(Option<TdsLiteralExpr>?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			// Omitted or null arguments keep the current children. For errPercent, null keeps the
			// existing option, while any supplied Option, including an empty one, replaces it. The
			// ERRLIMIT keyword is always carried over.
			var comp = TdsEmit.Instance.CreateMLErrLimit(this.ErrLimit, errCount ?? this.ErrCount, errPercent == null ? this.ErrPercent : errPercent.Value);
			TrackCopy(comp, trackerTokenSource);
			return comp;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace (ReplacerContext ctx)
		{
			// Every child, the optional percent included, is passed through the replacer so
			// substitutions below this node are applied.
			return TdsEmit.Instance.CreateMLErrLimit(ctx.Apply(this.ErrLimit), ctx.Apply(this.ErrCount), ctx.Apply(this.ErrPercent));
		}

		/// <summary>
		/// A Factory for <see cref="TdsMLErrLimit"/>s and associated builders.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsMLErrLimit, Builder>
		{
			protected override TdsMLErrLimit CreateErrorNode(ref LocationInfo location)
			{
				return new TdsMLErrLimit(ref location);
			}

			protected override TdsMLErrLimit CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsMLErrLimit(text);
			}

			public override Builder CreateBuilder(TdsMLErrLimit node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The <see cref="TdsMLErrLimit"/> serializer delegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsMLErrLimit>
		{
			/// <summary>
			/// See <see cref="ISerializerDelegate.Key"/> for more information.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// See <see cref="CompoundSerializer.WriteChildren"/> for more information.
			/// </summary>
			protected override void WriteChildren(TdsMLErrLimit node, SerializerContext ctx)
			{
				// Order must match CreateObject: keyword, count, then the percent option.
				ctx.Write(node.ErrLimit);
				ctx.Write(node.ErrCount);
				node.ErrPercent.Serialize(ctx);
			}

			/// <summary>
			/// See <see cref="CompoundSerializer.CreateObject"/> for more information.
			/// </summary>
			protected override TdsMLErrLimit CreateObject(SerializerContext ctx)
			{
				// Reads children in the order WriteChildren wrote them and casts the first two to
				// their node types.
				return new TdsMLErrLimit((TdsKeyword)ctx.Read(), (TdsLiteralExpr)ctx.Read(), Option<TdsLiteralExpr>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// A <see cref="TdsMLErrLimit"/> builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMLErrLimit>
		{
			/// <summary>
			/// Each member can hold a plain value or a child builder; BuildImpl decides which to
			/// use.
			/// </summary>
			private BaseBuilder.Member<TdsLiteralExpr> errCount;
			private BaseBuilder.Member<TdsLiteralExpr> errPercent;

			/// <summary>
			/// Builder initialization.
			/// </summary>
			/// <param name="origin">The node that will be updated.</param>
			public Builder(TdsMLErrLimit origin = null)
				: base (origin)
			{
				if (origin != null)
				{
					this.errCount.Value = origin.ErrCount;
					// An empty origin percent leaves the member unset.
					if (origin.ErrPercent.HasValue)
					{
						 this.errPercent.Value = origin.ErrPercent.Value;
					}
				}
			}

			/// <summary>
			/// See <see cref="IBuilder.TypeId"/> for more information.
			/// </summary>
			public override int TypeId
			{
				get
				{
					return TdsConstants.MLErrLimit;
				}
			}

			public TdsLiteralExpr ErrCount
			{
				get
				{
					return this.errCount.Value;
				}
				set
				{
					// The count is mandatory, so null is rejected here instead of at build time.
					this.errCount.SetValue(value ?? throw new ArgumentNullException("value", "ErrCount value can't be null."), this);
				}
			}

			public TBuilder GetErrCountBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Gets a child builder for the count from the factory and stores it in the member
				// by reference.
				return GetBuilder(factory, ref errCount);
			}

			public void SetErrCountBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsLiteralExpr
			{
				errCount.SetBuilder(builder, this);
			}

			public MemberProxy<TdsLiteralExpr> GetErrCountSlot()
			{
				// The ref-returning lambda lets the proxy read and write this builder's own field
				// rather than a copy of the struct.
				return CreateMemberProxy(this, (Builder _this) => ref _this.errCount);
			}

			public TdsLiteralExpr ErrPercent
			{
				get
				{
					return this.errPercent.Value;
				}
				set
				{
					// Unlike ErrCount, null is accepted because the percent is optional.
					this.errPercent.SetValue(value, this);
				}
			}

			public TBuilder GetErrPercentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref errPercent);
			}

			public void SetErrPercentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsLiteralExpr
			{
				errPercent.SetBuilder(builder, this);
			}

			public MemberProxy<TdsLiteralExpr> GetErrPercentSlot()
			{
				return CreateMemberProxy(this, (Builder _this) => ref _this.errPercent);
			}

			/// <summary>
			/// See <see cref="AstBuilder{T}.BuildImpl"/> for more information.
			/// </summary>
			protected override TdsMLErrLimit BuildImpl()
			{
				if (Origin != null)
				{
					// The percent is always passed as a present Option wrapper, so Copy never
					// falls back to the origin's percent; this builder's state always decides it.
					// A child builder's result wins over the stored value.
					return Origin.Copy(errCount: this.errCount.GetValue(), errPercent: Option.New<TdsLiteralExpr>(this.errPercent.Builder?.Build() ?? this.errPercent.Value), trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdsEmit.Instance.MLErrLimit(
							errCount: this.errCount.GetValue(),
							errPercent: this.errPercent.Builder?.Build() ?? this.errPercent.Value,
							comments: Comments
						);
					}
					catch (ArgumentNullException ex)
					{
						// Converts a null-argument failure, such as an unset count, into the
						// builder's missing-member error.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}

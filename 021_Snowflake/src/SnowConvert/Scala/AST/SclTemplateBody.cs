/*
 * Holds the syntax node for a Scala template body: a left brace, an optional self type, a sequence
 * of template statements separated by SclSemi, and a right brace. The internal constructors
 * null-check the three required members before chaining to protected constructors that only store
 * fields, while the serializer and error-node paths skip that check. GetSlot and SlotCount expose
 * the four members in a fixed order, and the nested Serializer writes and reads them in that same
 * order. Copy, Replace and the nested Builder never change this node; they create new ones through
 * SclEmit.Instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;


namespace Snowflake.SnowConvert.Scala.AST{

	public class SclTemplateBody: SclCompound
	{
		/// <summary>
		/// SclPunctuator component
		/// </summary>
		public readonly Snowflake.SnowConvert.Scala.AST.SclPunctuator Lbrace;
		/// <summary>
		/// SclSelfType optional component
		/// </summary>
		public readonly Zenletia.Common.AST.Option<Snowflake.SnowConvert.Scala.AST.SclSelfType> SelfType;
		/// <summary>
		/// SclTemplateStat sequence component
		/// </summary>
		public readonly Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTemplateStat, Snowflake.SnowConvert.Scala.AST.SclSemi> TemplateStats;
		/// <summary>
		/// SclPunctuator component
		/// </summary>
		public readonly Snowflake.SnowConvert.Scala.AST.SclPunctuator Rbrace;
		/// <summary>
		/// Name of the corresponding AST node
		/// </summary>
		public new const string NodeName = "TemplateBody";

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null Lbrace,
		/// TemplateStats or Rbrace throws before any base constructor runs. SelfType is an Option
		/// and is not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SclTemplateBody(Snowflake.SnowConvert.Scala.AST.SclPunctuator lbrace, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Scala.AST.SclSelfType> selfType, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTemplateStat, Snowflake.SnowConvert.Scala.AST.SclSemi> templateStats, Snowflake.SnowConvert.Scala.AST.SclPunctuator rbrace)
		: this(MemberValidation(lbrace, templateStats, rbrace) ? lbrace : null, selfType, templateStats, rbrace, 0)
		{
		}

		/// <summary>
		/// It either throws or returns true, so the ternary in each caller always forwards lbrace.
		/// The conditional only lets the check run inside a constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Snowflake.SnowConvert.Scala.AST.SclPunctuator lbrace, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTemplateStat, Snowflake.SnowConvert.Scala.AST.SclSemi> templateStats, Snowflake.SnowConvert.Scala.AST.SclPunctuator rbrace)
		{
			// The checks follow member order, and only the first null is reported. For example,
			// with lbrace set and both templateStats and rbrace null, memberName is
			// "TemplateStats", and that becomes the exception's ParamName.
			string memberName = lbrace == null ? "Lbrace" : templateStats == null ? "TemplateStats" : rbrace == null ? "Rbrace" : null;
			if (memberName != null)
				throw new System.ArgumentNullException(memberName, $"{nameof(SclTemplateBody)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the members with no null check. The __filler parameter keeps this overload's
		/// signature apart from the validating internal one. Serializer.CreateObject calls it
		/// directly, so deserialized nodes skip validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclTemplateBody(Snowflake.SnowConvert.Scala.AST.SclPunctuator lbrace, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Scala.AST.SclSelfType> selfType, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTemplateStat, Snowflake.SnowConvert.Scala.AST.SclSemi> templateStats, Snowflake.SnowConvert.Scala.AST.SclPunctuator rbrace, int __filler)
		:base(0)
		{
			Lbrace = lbrace;
			SelfType = selfType;
			TemplateStats = templateStats;
			Rbrace = rbrace;
		}

		/// <summary>
		/// Validates like the first internal constructor but keeps the caller's source location,
		/// which is passed by ref down the chain.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SclTemplateBody(Snowflake.SnowConvert.Scala.AST.SclPunctuator lbrace, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Scala.AST.SclSelfType> selfType, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTemplateStat, Snowflake.SnowConvert.Scala.AST.SclSemi> templateStats, Snowflake.SnowConvert.Scala.AST.SclPunctuator rbrace, ref Zenletia.Common.AST.LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(lbrace, templateStats, rbrace) ? lbrace : null, selfType, templateStats, rbrace)
		{
		}

		/// <summary>
		/// Passes isError false to mark a well-formed node. The fields are stored unchecked,
		/// because the internal caller has already validated them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclTemplateBody(ref Zenletia.Common.AST.LocationInfo locationInfo, Snowflake.SnowConvert.Scala.AST.SclPunctuator lbrace, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Scala.AST.SclSelfType> selfType, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTemplateStat, Snowflake.SnowConvert.Scala.AST.SclSemi> templateStats, Snowflake.SnowConvert.Scala.AST.SclPunctuator rbrace)
		:base(ref locationInfo, false)
		{
			Lbrace = lbrace;
			SelfType = selfType;
			TemplateStats = templateStats;
			Rbrace = rbrace;
		}

		[ExcludeFromCodeCoverage]
		protected SclTemplateBody(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		:base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Factory21 also builds error nodes from raw text atoms through this overload, and again
		/// no member field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SclTemplateBody(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		:base(text)
		{
		}

		/// <summary>
		/// Factory21.CreateErrorNode uses this overload: the node is flagged as an error and all
		/// four member fields stay null, so readers of an error node must not assume the required
		/// members exist.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SclTemplateBody(ref Zenletia.Common.AST.LocationInfo locationInfo)
		:base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SclTemplateBody(Zenletia.Common.AST.PlainAtom node)
		:base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SclConstants.TemplateBody;
			}
		}

		/// <summary>
		/// Slot indices follow source order: Lbrace, SelfType, TemplateStats, Rbrace. They must
		/// stay in step with SlotCount (4). The Option and Sequence members fill the slot
		/// themselves. Index 4 or a negative index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Lbrace);
				case 1:
					return SelfType.Fill(ref slot);
				case 2:
					return TemplateStats.Fill(ref slot);
				case 3:
					return slot.Fill(Rbrace);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		/// <summary>
		/// The factory is created on first access and cached in the static field, and later reads
		/// reuse that same Factory21.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Scala.AST.SclTemplateBody, Snowflake.SnowConvert.Scala.AST.SclTemplateBody.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new Factory21());
			}
		}
		private static Snowflake.SnowConvert.Scala.AST.SclTemplateBody.Factory21 factory;

		/// <summary>
		/// Serializer.Key returns this value to identify this node type.
		/// </summary>
		private const long uniqueKey = 637642814046842511L;

		/// <summary>
		/// Lbrace and Rbrace always come from this node. selfType is a nullable Option: omitting it
		/// (null) keeps the current SelfType, while an explicit empty Option clears it. A null
		/// templateStats keeps the current sequence. TrackCopy then records the new node with the
		/// optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclTemplateBody Copy(System.Nullable<Zenletia.Common.AST.Option<Snowflake.SnowConvert.Scala.AST.SclSelfType>> selfType = default, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTemplateStat, Snowflake.SnowConvert.Scala.AST.SclSemi> templateStats = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			Snowflake.SnowConvert.Scala.AST.SclTemplateBody copy = SclEmit.Instance.CreateTemplateBody(Lbrace, selfType.HasValue ? selfType.Value : SelfType, templateStats ?? TemplateStats, Rbrace);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Every member, the braces included, goes through the replacer context before SclEmit
			// rebuilds the node. Unlike Copy, the result is not passed to TrackCopy.
			return SclEmit.Instance.CreateTemplateBody(ctx.Apply(Lbrace), ctx.Apply(SelfType), ctx.Apply(TemplateStats), ctx.Apply(Rbrace));
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Snowflake.SnowConvert.Scala.AST.SclTemplateBody>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// CreateObject reads the values back one after another, so this write order must match
			/// its read order: Lbrace, SelfType, TemplateStats, Rbrace.
			/// </summary>
			protected override void WriteChildren(Snowflake.SnowConvert.Scala.AST.SclTemplateBody node, SerializerContext ctx)
			{
				ctx.Write(node.Lbrace);
				node.SelfType.Serialize(ctx);
				SequenceExt.Serialize(node.TemplateStats, ctx);
				ctx.Write(node.Rbrace);
			}

			protected override Snowflake.SnowConvert.Scala.AST.SclTemplateBody CreateObject(SerializerContext ctx)
			{
				// Uses the unvalidated constructor, so a null punctuator read from the stream is
				// stored without an exception.
				return new Snowflake.SnowConvert.Scala.AST.SclTemplateBody((SclPunctuator)ctx.Read(), Option<SclSelfType>.Read(ctx), Sequence<SclTemplateStat, SclSemi>.Read(ctx), (SclPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		private class Factory21 : Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Scala.AST.SclTemplateBody, Snowflake.SnowConvert.Scala.AST.SclTemplateBody.@Builder>
		{
			protected override Snowflake.SnowConvert.Scala.AST.SclTemplateBody CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new Snowflake.SnowConvert.Scala.AST.SclTemplateBody(ref location);
			}

			protected override Snowflake.SnowConvert.Scala.AST.SclTemplateBody CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new Snowflake.SnowConvert.Scala.AST.SclTemplateBody(text);
			}

			public override Snowflake.SnowConvert.Scala.AST.SclTemplateBody.@Builder CreateBuilder(Snowflake.SnowConvert.Scala.AST.SclTemplateBody node)
			{
				return new Snowflake.SnowConvert.Scala.AST.SclTemplateBody.@Builder(node);
			}
		}

		/// <summary>
		/// Builder for SclTemplateBody node
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class @Builder: Zenletia.Common.AST.CompoundBuilder<Snowflake.SnowConvert.Scala.AST.SclTemplateBody>
		{
			/// <summary>
			/// Builder for SelfType member
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Scala.AST.SclSelfType> selfType;
			private Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTemplateStat, Snowflake.SnowConvert.Scala.AST.SclSemi> templateStats;
			private Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Scala.AST.SclTemplateStat, Snowflake.SnowConvert.Scala.AST.SclSemi> templateStatsBuilder;
			/// <summary>
			/// SelfType is copied only when the origin has one; otherwise the selfType member stays
			/// unset. The builder holds no braces at all.
			/// </summary>
			public @Builder(Snowflake.SnowConvert.Scala.AST.SclTemplateBody origin = null)
			:base(origin)
			{
				if (origin != null)
				{
					if (origin.SelfType.HasValue)
						selfType.Value = origin.SelfType.Value;
					templateStats = origin.TemplateStats;
				}
			}

			public override int TypeId
			{
				get
				{
					return Snowflake.SnowConvert.Scala.AST.SclConstants.TemplateBody;
				}
			}

			public Snowflake.SnowConvert.Scala.AST.SclSelfType SelfType
			{
				get
				{
					return this.selfType.Value;
				}

				set
				{
					this.selfType.SetValue(value, this);
				}
			}

			public TBuilder GetSelfTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
			where TNode : Snowflake.SnowConvert.Scala.AST.SclSelfType
			where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Snowflake.SnowConvert.Scala.AST.SclSelfType, TNode, TBuilder>(factory, ref this.selfType);
			}
			public void SetSelfTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
			where TNode : Snowflake.SnowConvert.Scala.AST.SclSelfType
			{
				this.selfType.SetBuilder(builder, this);
			}
			public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Scala.AST.SclSelfType> GetSelfTypeSlot()
			{
				// The ref-returning lambda gives the proxy the selfType field itself, so writes
				// through the proxy land in this builder.
				return CreateMemberProxy<Snowflake.SnowConvert.Scala.AST.SclTemplateBody.@Builder, Snowflake.SnowConvert.Scala.AST.SclSelfType>(this, (Snowflake.SnowConvert.Scala.AST.SclTemplateBody.@Builder builder) => ref builder.selfType);
			}

			public Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Scala.AST.SclTemplateStat, Snowflake.SnowConvert.Scala.AST.SclSemi> TemplateStatsBuilder
			{
				get
				{
					// The sequence builder is created lazily from the current templateStats. Once
					// it exists, BuildImpl uses its Build result rather than the raw sequence.
					return templateStatsBuilder ?? (templateStatsBuilder = CreateSequenceBuilder(templateStats));
				}
			}

			public Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTemplateStat, Snowflake.SnowConvert.Scala.AST.SclSemi> TemplateStats
			{
				get
				{
					return templateStats;
				}

				set
				{
					// Dropping the sequence builder is required: otherwise BuildImpl would still
					// prefer the builder's contents over the value just assigned.
					templateStats = value;
					SetModified();
					templateStatsBuilder = null;
				}
			}


			/// <summary>
			/// With an origin, Origin.Copy keeps the origin's braces. It receives SelfType and
			/// statements, each taken from a nested builder when one is set and from the stored
			/// value otherwise. Without an origin, SclEmit.TemplateBody gets no braces, only
			/// SelfType, the statements and Comments.
			/// </summary>
			protected override Snowflake.SnowConvert.Scala.AST.SclTemplateBody BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(
						(Zenletia.Common.AST.Option<Snowflake.SnowConvert.Scala.AST.SclSelfType>)(((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Scala.AST.SclSelfType>)selfType.Builder)?.Build() ?? selfType.Value),
						templateStatsBuilder?.Build() ?? templateStats,
						CopyTrackerToken);
				// Only the path without an origin turns an ArgumentNullException into
				// GetMissingMemberException's result; exceptions from Origin.Copy pass through
				// unchanged.
				try
				{
					return SclEmit.Instance.TemplateBody(
						((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Scala.AST.SclSelfType>)selfType.Builder)?.Build() ?? selfType.Value,
						templateStatsBuilder?.Build() ?? templateStats,
						Comments);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
		}
	}
}

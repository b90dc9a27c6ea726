/*
 * Immutable syntax-tree node holding a Logging keyword, an optional All keyword, an Errors keyword
 * and an optional TdLoggingWith child, always in that order. Internal constructors run
 * MemberValidation and then delegate to protected constructors that only assign fields. The
 * error-node constructors leave the members unset. GetSlot, Replace and the Serializer all walk
 * the four children in the same order, so adding a member means updating each of them and
 * SlotCount together. The nested Builder holds editable All and WithNode values and turns them
 * into a node, either by copying an origin node or through TdEmit.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdLoggingErrors : SqlCompound
    {
		/// <summary>
		/// Required: the internal constructors throw ArgumentNullException when it is null.
		/// </summary>
		public readonly TdKeyword Logging;

		
		/// <summary>
		/// Empty when the keyword is absent; Copy and the Builder expose it only as a bool?, where
		/// null means keep the current value.
		/// </summary>
		public readonly Option<SqlKeyword> All;

		public readonly TdKeyword Errors;

		
		public readonly Option<TdLoggingWith> WithNode;

		
		public const string NodeName = "LoggingErrors";

		private static readonly Nil InitToken = TdLanguageServices.InitToken;

		[ExcludeFromCodeCoverage]
		internal TdLoggingErrors(TdKeyword logging, Option<SqlKeyword> all, TdKeyword errors, Option<TdLoggingWith> withNode)
			: this((MemberValidation(logging, errors)) ? logging : null, all, errors, withNode, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdKeyword logging, TdKeyword errors)
		{
			// Logging is checked first, so when both are null the exception names "Logging";
			// "Errors" is reported only when Logging is present and Errors is null.
			string text = ((logging == null) ? "Logging" : ((errors != null) ? null : "Errors"));
			if (text != null)
			{
				throw new ArgumentNullException(text, "TdLoggingErrors must not contain null members.");
			}
			// Returning true lets the call sit inside the constructor-chaining conditional, so
			// validation runs before any base constructor and logging is always passed through.
			return true;
		}

		/// <summary>
		/// The unused __filler parameter only gives this overload a signature distinct from the
		/// internal one; this overload skips MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLoggingErrors(TdKeyword logging, Option<SqlKeyword> all, TdKeyword errors, Option<TdLoggingWith> withNode, int __filler)
			: base(0)
		{
			_ = InitToken;
			Logging = logging;
			All = all;
			Errors = errors;
			WithNode = withNode;
		}

		[ExcludeFromCodeCoverage]
		internal TdLoggingErrors(TdKeyword logging, Option<SqlKeyword> all, TdKeyword errors, Option<TdLoggingWith> withNode, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(logging, errors)) ? logging : null, all, errors, withNode)
		{
		}

		/// <summary>
		/// Same assignment-only role as the filler constructor, but it records the source location
		/// and passes isError false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLoggingErrors(ref LocationInfo locationInfo, TdKeyword logging, Option<SqlKeyword> all, TdKeyword errors, Option<TdLoggingWith> withNode)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Logging = logging;
			All = all;
			Errors = errors;
			WithNode = withNode;
		}

		[ExcludeFromCodeCoverage]
		protected TdLoggingErrors(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			 _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdLoggingErrors(Sequence<PlainAtom> text)
			: base(text)
		{
			 _ = InitToken;
		}

		/// <summary>
		/// Used by NodeFactory for error nodes: it passes isError true and assigns no members, so
		/// Logging and Errors stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdLoggingErrors(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			 _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdLoggingErrors(PlainAtom node)
			: base(node)
		{
			 _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.LoggingErrors;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0 to 3 follow declaration order and must stay in step with SlotCount and the
			// Serializer; the optional members fill the slot through their Option.
			switch (index)
			{
				case 0: return slot.Fill(Logging);
				case 1: return All.Fill(ref slot);
				case 2: return slot.Fill(Errors);
				case 3: return WithNode.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdLoggingErrors, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps the current value. For example, Copy(all: false) yields an empty
		/// All with the same WithNode, while Copy(all: true) substitutes Keyword.All whatever All
		/// held before.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdLoggingErrors Copy(bool? all = null, Option<TdLoggingWith>? withNode = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdLoggingErrors obj = TdEmit.Instance.CreateLoggingErrors(Logging, all.HasValue ? (all.Value ? ((Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.All) : Option.Empty) : All, Errors, withNode ?? WithNode);
			TrackCopy(obj, trackerTokenSource);
			return obj;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply in slot order before the node is recreated.
			return TdEmit.Instance.CreateLoggingErrors(ctx.Apply(Logging), ctx.Apply(All), ctx.Apply(Errors), ctx.Apply(WithNode));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdLoggingErrors, Builder>
		{
			protected override TdLoggingErrors CreateErrorNode(ref LocationInfo location)
			{
				return new TdLoggingErrors(ref location);
			}

			protected override TdLoggingErrors CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdLoggingErrors(text);
			}

			public override Builder CreateBuilder(TdLoggingErrors node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Returned as the Serializer's Key to identify this node type.
		/// </summary>
		private const long uniqueKey = 639276723624120641L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdLoggingErrors>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order must match the read order in CreateObject: Logging, All, Errors,
			/// WithNode.
			/// </summary>
			protected override void WriteChildren(TdLoggingErrors node, SerializerContext ctx)
			{
				ctx.Write(node.Logging);
				node.All.Serialize(ctx);
				ctx.Write(node.Errors);
				node.WithNode.Serialize(ctx);
			}

			protected override TdLoggingErrors CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized nodes bypass MemberValidation.
				return new TdLoggingErrors((TdKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (TdKeyword)ctx.Read(), Option<TdLoggingWith>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdLoggingErrors>
		{

			/// <summary>
			/// When the Builder starts from an origin, a null here means Copy keeps the origin's
			/// All.
			/// </summary>
			private bool? all;

			private Member<TdLoggingWith> withNode;

			public Builder(TdLoggingErrors origin = null) : base(origin)
			{
				if (origin != null)
				{
					// When the origin lacks All, the field stays null, which Copy treats as
					// keeping the origin's empty All.
					if (origin.All.HasValue)
						this.all = origin.All.HasValue;

					if (origin.WithNode.HasValue)
						this.withNode.Value = origin.WithNode.Value;
				}
			}

			public override int TypeId => TdConstants.LoggingErrors;

			public bool? All
			{
				get
				{
					return all;
				}

				set
				{
					this.all = value;
					SetModified();
				}
			}

			public TdLoggingWith WithNode
			{
				get
				{
					return withNode.Value;
				}

				set
				{
					this.withNode.SetValue(value, this);
				}
			}

			/// <summary>
			/// Gets the builder of WithNode if it exists; otherwise, creates the builder from the Factory implementing IBuilderFactory<TdLoggingWith,TNode>.
			/// If the existing value is not a builder, its converted into one.
			/// </summary>
			public TBuilder GetWithNodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdLoggingWith where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<TdLoggingWith, TNode, TBuilder>(factory, ref this.withNode);
			}

			/// <summary>
			/// Gets the builder of WithNode if it exists; otherwise, creates the builder from the Factory implementing IBuilderFactory<TdLoggingWith,TNode>.
			/// If the existing value is not a builder, its converted into one.
			/// </summary>
			public TdLoggingWith.Builder GetWithNodeBuilder()
			{
				return GetWithNodeBuilder<TdLoggingWith, TdLoggingWith.Builder>(TdLoggingWith.Factory);
			}

			/// <summary>
			/// Set the builder of WithNode to the received builder.
			/// </summary>
			public void SetWithNodeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdLoggingWith
			{
				this.withNode.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets the node builder for WithNode if it exists; otherwise, tries to converted existing value into a builder. 
			/// Nulls are explicitly supported.
			/// </summary>
			public MemberProxy<TdLoggingWith> GetWithNodeSlot()
			{
				return CreateMemberProxy<Builder, TdLoggingWith>(this, (Builder builder) => ref builder.withNode);
			}

			protected override TdLoggingErrors BuildImpl()
			{
				if (Origin != null)
				{
					// Copy supplies the unchanged Logging and Errors from the origin; a pending
					// WithNode builder is built first and takes precedence over the stored value.
					return Origin.Copy(all, Option.New(((IBuilder<TdLoggingWith>)withNode.Builder)?.Build() ?? withNode.Value), CopyTrackerToken);
				}

				try
				{
					// Only all, WithNode and Comments are passed here; an ArgumentNullException
					// from TdEmit is rethrown as the builder's missing-member exception.
					return TdEmit.Instance.LoggingErrors(all, ((IBuilder<TdLoggingWith>)withNode.Builder)?.Build() ?? withNode.Value, Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
    }
}

/*
 * Immutable syntax-tree node with a required With keyword and a required Limit that holds either a
 * TdNoLimit or a TdLimitOfError. Internal constructors validate both members before delegating to
 * assignment-only protected constructors. GetSlot, Replace and the Serializer walk With and then
 * Limit. The nested Builder edits only Limit, either directly or through a lazily created
 * ChoiceBuilder. Its BuildImpl either copies the origin node or asks TdEmit for a new one.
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
    public class TdLoggingWith : SqlCompound
    {
		public readonly SqlKeyword With;

		
		public readonly Choice<TdNoLimit, TdLimitOfError> Limit;

		
		public const string NodeName = "LoggingWith";

		private static readonly Nil InitToken = TdLanguageServices.InitToken;

		[ExcludeFromCodeCoverage]
		internal TdLoggingWith(SqlKeyword with, Choice<TdNoLimit, TdLimitOfError> limit)
			: this((MemberValidation(with, limit)) ? with : null, limit, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword with, Choice<TdNoLimit, TdLimitOfError> limit)
		{
			// With is checked first; Limit counts as missing when the Choice's Value is null.
			string text = ((with == null) ? "With" : ((limit.Value != null) ? null : "Limit"));
			if (text != null)
			{
				throw new ArgumentNullException(text, "TdLoggingWith must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The __filler parameter only separates this signature from the internal constructor; this
		/// overload skips validation and is used by the Serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLoggingWith(SqlKeyword with, Choice<TdNoLimit, TdLimitOfError> limit, int __filler)
			: base(0)
		{
			_ = InitToken;
			With = with;
			Limit = limit;
		}

		[ExcludeFromCodeCoverage]
		internal TdLoggingWith(SqlKeyword with, Choice<TdNoLimit, TdLimitOfError> limit, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(with, limit)) ? with : null, limit)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLoggingWith(ref LocationInfo locationInfo, SqlKeyword with, Choice<TdNoLimit, TdLimitOfError> limit)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			With = with;
			Limit = limit;
		}

		[ExcludeFromCodeCoverage]
		protected TdLoggingWith(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			 _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdLoggingWith(Sequence<PlainAtom> text)
			: base(text)
		{
			 _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdLoggingWith(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			 _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdLoggingWith(PlainAtom node)
			: base(node)
		{
			 _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.LoggingWith;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is With and slot 1 is Limit, matching SlotCount 2 and the serialization
			// order.
			if (index == 0)
			{
				return slot.Fill(With);
			}
			if (index == 1)
			{
				return Limit.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdLoggingWith, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public TdLoggingWith Copy(Choice<TdNoLimit, TdLimitOfError> limit = default(Choice<TdNoLimit, TdLimitOfError>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A Kind of 0, which the default argument supplies, means no replacement, so Copy()
			// keeps the current Limit; any other Kind replaces it.
			TdLoggingWith obj = TdEmit.Instance.CreateLoggingWith(With, (limit.Kind == 0) ? Limit : limit);
			TrackCopy(obj, trackerTokenSource);
			return obj;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateLoggingWith(ctx.Apply(With), ctx.Apply(Limit));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdLoggingWith, Builder>
		{
			protected override TdLoggingWith CreateErrorNode(ref LocationInfo location)
			{
				return new TdLoggingWith(ref location);
			}

			protected override TdLoggingWith CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdLoggingWith(text);
			}

			public override Builder CreateBuilder(TdLoggingWith node)
			{
				return new Builder(node);
			}
		}

		private const long uniqueKey = 639276723624121795L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdLoggingWith>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdLoggingWith node, SerializerContext ctx)
			{
				ctx.Write(node.With);
				node.Limit.Serialize(ctx);
			}

			protected override TdLoggingWith CreateObject(SerializerContext ctx)
			{
				// Reads in the same order WriteChildren writes, through the filler constructor, so
				// MemberValidation does not run.
				return new TdLoggingWith((SqlKeyword)ctx.Read(), Choice<TdNoLimit, TdLimitOfError>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdLoggingWith>
		{

			private Choice<TdNoLimit, TdLimitOfError> limit;

			/// <summary>
			/// When non-null at build time, this builder's result takes precedence over the limit
			/// field.
			/// </summary>
			private ChoiceBuilder<TdNoLimit, TdLimitOfError> limitBuilder;

			public Builder(TdLoggingWith origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.limit = origin.Limit;
				}
			}

			public override int TypeId => TdConstants.LoggingWith;

			public ChoiceBuilder<TdNoLimit, TdLimitOfError> LimitBuilder
			{
				// The ChoiceBuilder is created from the current limit on first read and cached
				// until Limit is set.
				get { return limitBuilder ?? (limitBuilder = CreateChoiceBuilder(limit)); }
			}

			public Choice<TdNoLimit, TdLimitOfError> Limit
			{
				get
				{
					return limit;
				}

				set
				{
					// Verify non-null assignment
					if (Origin == null && value.Value == null)
					{
						throw new ArgumentNullException("value", "Limit value can't be null.");
					}
					// When there is an origin, a null Limit is accepted. Clearing limitBuilder
					// afterwards makes BuildImpl use the assigned value rather than an older
					// builder.
					this.limit = value;
					SetModified();
					this.limitBuilder = null;
				}
			}

			protected override TdLoggingWith BuildImpl()
			{
				if (Origin != null)
				{
					// Building the ChoiceBuilder also stores its result back into limit, so a
					// later read of Limit returns the built choice.
					return Origin.Copy(limitBuilder != null ? (limit = limitBuilder.Build()) : this.limit, CopyTrackerToken);
				}

				try
				{
					// Only limit and Comments are passed, so With is not taken from the Builder;
					// an ArgumentNullException is rethrown as the builder's missing-member
					// exception.
					return TdEmit.Instance.LoggingWith(limitBuilder != null ? (limit = limitBuilder.Build()) : this.limit, Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
    }
}

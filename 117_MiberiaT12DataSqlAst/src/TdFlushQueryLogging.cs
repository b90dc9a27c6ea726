/*
 * Models a statement made of five keyword children as an immutable syntax node: Flush, Query,
 * Logging, With and a flush-options keyword. Internal constructors check every member for null.
 * The filler, error and text constructors do not. GetSlot and SlotCount expose the children by
 * index, and Copy and Replace rebuild the node through TdEmit. The nested Serializer writes and
 * reads the same five members in slot order, and the Builder edits only the options keyword before
 * producing a new node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdFlushQueryLogging : SqlStat, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, IScriptTopLevelElement, IT12DataAst
	{
		/// <summary>
		/// These five fields are set only by the member-taking constructors; the error and text
		/// constructors leave them null.
		/// </summary>
		public readonly TdKeyword Flush;
		public readonly SqlKeyword Query;
		public readonly TdKeyword Logging;
		public readonly SqlKeyword With;
		public readonly TdFlushOptionsKeyword FlushOptions;
		public const string NodeName = "FlushQueryLogging";
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723623791984L;

		/// <summary>
		/// MemberValidation runs inside the chained-constructor argument, so the null check happens
		/// before any field is assigned; it either throws or returns true, so flush is passed on
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdFlushQueryLogging(TdKeyword flush, SqlKeyword query, TdKeyword logging, SqlKeyword @with, TdFlushOptionsKeyword flushOptions)
			: this(MemberValidation(flush, query, logging, @with, flushOptions) ? flush : null, query, logging, @with, flushOptions, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdKeyword flush, SqlKeyword query, TdKeyword logging, SqlKeyword @with, TdFlushOptionsKeyword flushOptions)
		{
			// Names the first null member in declaration order; for example, with Query and With
			// both null the exception names "Query".
			string missing = flush is null ? "Flush"
				: query is null ? "Query"
				: logging is null ? "Logging"
				: @with is null ? "With"
				: flushOptions is null ? "FlushOptions"
				: null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TdFlushQueryLogging must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused __filler parameter gives this unchecked constructor a signature distinct from
		/// the validating internal one; the Serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdFlushQueryLogging(TdKeyword flush, SqlKeyword query, TdKeyword logging, SqlKeyword @with, TdFlushOptionsKeyword flushOptions, int __filler)
			: base(0)
		{
			_ = InitToken;
			Flush = flush;
			Query = query;
			Logging = logging;
			With = @with;
			FlushOptions = flushOptions;
		}

		/// <summary>
		/// Same validation as the first constructor, but chained to the located constructor so the
		/// node keeps its source position.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdFlushQueryLogging(TdKeyword flush, SqlKeyword query, TdKeyword logging, SqlKeyword @with, TdFlushOptionsKeyword flushOptions, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(flush, query, logging, @with, flushOptions) ? flush : null, query, logging, @with, flushOptions)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdFlushQueryLogging(ref LocationInfo locationInfo, TdKeyword flush, SqlKeyword query, TdKeyword logging, SqlKeyword @with, TdFlushOptionsKeyword flushOptions)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Flush = flush;
			Query = query;
			Logging = logging;
			With = @with;
			FlushOptions = flushOptions;
		}

		/// <summary>
		/// Error-node constructors leave every member null; NodeFactory.CreateErrorNode uses the
		/// located overload, which passes isError true, and the text overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdFlushQueryLogging(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdFlushQueryLogging(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdFlushQueryLogging(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdFlushQueryLogging(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Runs once before the first instance is created; each constructor then reads the stored
		/// token through a discard.
		/// </summary>
		static TdFlushQueryLogging()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.FlushQueryLogging; }
		}

		/// <summary>
		/// Indexes 0 to 4 follow field declaration order and the Serializer's write order; any
		/// other index throws ArgumentException, so SlotCount must stay in step with these cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Flush);
				case 1:
					return slot.Fill(Query);
				case 2:
					return slot.Fill(Logging);
				case 3:
					return slot.Fill(With);
				case 4:
					return slot.Fill(FlushOptions);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 5; }
		}

		/// <summary>
		/// The factory is created on first access and then cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdFlushQueryLogging, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null flushOptions keeps the current options, so Copy can replace the options keyword
		/// but not clear it; the other four keywords are reused as they are, and TrackCopy links
		/// the copy with the tracker source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdFlushQueryLogging Copy(TdFlushOptionsKeyword flushOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdFlushQueryLogging copy = TdEmit.Instance.CreateFlushQueryLogging(Flush, Query, Logging, With, flushOptions ?? FlushOptions);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer context to each child in slot order and builds a fresh node from
		/// the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateFlushQueryLogging(
				ctx.Apply<TdKeyword>(Flush),
				ctx.Apply<SqlKeyword>(Query),
				ctx.Apply<TdKeyword>(Logging),
				ctx.Apply<SqlKeyword>(With),
				ctx.Apply<TdFlushOptionsKeyword>(FlushOptions));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TdLanguageServices.Instance; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdFlushQueryLogging, Builder>
		{
			protected override TdFlushQueryLogging CreateErrorNode(ref LocationInfo location)
			{
				return new TdFlushQueryLogging(ref location);
			}

			protected override TdFlushQueryLogging CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdFlushQueryLogging(text);
			}

			public override Builder CreateBuilder(TdFlushQueryLogging node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdFlushQueryLogging>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TdFlushQueryLogging node, SerializerContext ctx)
			{
				ctx.Write<TdKeyword>(node.Flush);
				ctx.Write<SqlKeyword>(node.Query);
				ctx.Write<TdKeyword>(node.Logging);
				ctx.Write<SqlKeyword>(node.With);
				ctx.Write<TdFlushOptionsKeyword>(node.FlushOptions);
			}

			/// <summary>
			/// Reads the five members in the exact order WriteChildren wrote them and goes through
			/// the filler constructor, so deserialized members get no null check.
			/// </summary>
			protected override TdFlushQueryLogging CreateObject(SerializerContext ctx)
			{
				return new TdFlushQueryLogging((TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TdFlushOptionsKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdFlushQueryLogging>
		{
			/// <summary>
			/// The only member this builder edits; when copying, the other keywords come from
			/// Origin.
			/// </summary>
			private TdFlushOptionsKeyword flushOptions;

			public Builder(TdFlushQueryLogging origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					flushOptions = origin.FlushOptions;
				}
			}

			public override int TypeId
			{
				get { return TdConstants.FlushQueryLogging; }
			}

			public TdFlushOptionsKeyword FlushOptions
			{
				get { return flushOptions; }
				set
				{
					// Null is rejected only when building from scratch; with an origin, null is
					// accepted, and BuildImpl's Copy then keeps the origin's options.
					if (Origin is null && value is null)
					{
						throw new ArgumentNullException("value", "FlushOptions value can't be null.");
					}
					flushOptions = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin the result is a copy carrying the edited options and the copy-tracker
			/// token. Otherwise TdEmit builds the node from the options and the collected comments,
			/// and an ArgumentNullException (for example when FlushOptions was never set) is
			/// converted by GetMissingMemberException.
			/// </summary>
			protected override TdFlushQueryLogging BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(flushOptions, CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.FlushQueryLogging(flushOptions, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

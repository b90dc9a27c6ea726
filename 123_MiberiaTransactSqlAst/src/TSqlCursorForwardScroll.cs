/*
 * Represents a T-SQL cursor option node with two optional keywords: a forward-only keyword in slot
 * 0 and a scroll keyword in slot 1, either of which may be absent. The two-option constructors
 * build parsed nodes, and the location or text constructors build error nodes. Copy, Replace and
 * the Builder all create new nodes through TSqlEmit.Instance. The Builder treats each keyword as a
 * nullable bool: null keeps the origin's value, true inserts the keyword and false removes it. The
 * nested Serializer writes and reads the two options in a fixed order.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlCursorForwardScroll : SqlCursorOption, ITSqlAst
	{
		public readonly Option<TSqlKeyword> Forward_Only;

		public readonly Option<SqlKeyword> Scroll;

		public const string NodeName = "CursorForwardScroll";

		/// <summary>
		/// Set from TSqlLanguageServices.InitToken in the static constructor, and read by every
		/// instance constructor, so creating a node is tied to that type's initialization.
		/// </summary>
		private static readonly Nil InitToken;

		static TSqlCursorForwardScroll()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation()
		{
			string message = null;
			if (message != null)
			{
				throw new ArgumentNullException(message, "TSqlCursorForwardScroll must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlCursorForwardScroll(Option<TSqlKeyword> forward_Only, Option<SqlKeyword> scroll) : this(MemberValidation() ? forward_Only : default, scroll, 0) { }

		[ExcludeFromCodeCoverage]
		internal TSqlCursorForwardScroll(Option<TSqlKeyword> forward_Only, Option<SqlKeyword> scroll, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? forward_Only : default, scroll) { }

		[ExcludeFromCodeCoverage]
		protected TSqlCursorForwardScroll(Option<TSqlKeyword> forward_Only, Option<SqlKeyword> scroll, int __filler) : base(0)
		{
			_ = InitToken;
			Forward_Only = forward_Only;
			Scroll = scroll;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlCursorForwardScroll(ref LocationInfo locationInfo, Option<TSqlKeyword> forward_Only, Option<SqlKeyword> scroll) : base(ref locationInfo, false)
		{
			_ = InitToken;
			Forward_Only = forward_Only;
			Scroll = scroll;
		}

		/// <summary>
		/// Error-node constructors leave both options at their defaults, and only the location,
		/// text or error flag reaches the base; a node built from a location alone is flagged as an
		/// error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlCursorForwardScroll(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlCursorForwardScroll(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlCursorForwardScroll(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlCursorForwardScroll(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.CursorForwardScroll; }
		}

		/// <summary>
		/// Slot 0 is filled from Forward_Only and slot 1 from Scroll, and any other index throws,
		/// so SlotCount must change together with this mapping.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return Forward_Only.Fill(ref slot);
			}
			if (index == 1)
			{
				return Scroll.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlCursorForwardScroll, Builder>
		{
			protected override TSqlCursorForwardScroll CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlCursorForwardScroll(ref location);
			}
			protected override TSqlCursorForwardScroll CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlCursorForwardScroll(text);
			}

			public override Builder CreateBuilder(TSqlCursorForwardScroll node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlCursorForwardScroll, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Each flag chooses its option: null keeps this node's value, true puts in the keyword
		/// from Keyword.Forward_Only or Keyword.Scroll, and false gives an empty option. For
		/// example, Copy(false) yields a node with no forward-only keyword and the same Scroll as
		/// this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlCursorForwardScroll Copy(bool? forward_Only = null,bool? scroll = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var other = TSqlEmit.Instance.CreateCursorForwardScroll(forward_Only != null
					? (forward_Only == true ? (Option<TSqlKeyword>)(TSqlKeyword)Keyword.Forward_Only : (Option<TSqlKeyword>)Option.Empty)
					: Forward_Only, scroll != null
					? (scroll == true ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Scroll : (Option<SqlKeyword>)Option.Empty)
					: Scroll);
			TrackCopy(other, trackerTokenSource);
			return other;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return  TSqlEmit.Instance.CreateCursorForwardScroll(ctx.Apply(Forward_Only),
			ctx.Apply(Scroll));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TSqlLanguageServices.Instance; }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof (ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlCursorForwardScroll>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Forward_Only is written before Scroll, and CreateObject must read them back in that
			/// same order.
			/// </summary>
			protected override void WriteChildren(TSqlCursorForwardScroll node, SerializerContext ctx)
			{
			node.Forward_Only.Serialize(ctx);
			node.Scroll.Serialize(ctx);
			}

			protected override TSqlCursorForwardScroll CreateObject(SerializerContext ctx)
			{
				return new TSqlCursorForwardScroll(Option<TSqlKeyword>.Read(ctx),
					Option<SqlKeyword>.Read(ctx), 0);
			}
		}

		private const long uniqueKey = 639276723842255262L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlCursorForwardScroll>
		{
			bool? forward_Only;
			bool? scroll;
			public Builder(TSqlCursorForwardScroll origin = null)
				: base(origin)
			{
				// Flags start as null, which means keep the origin's value. An origin option that
				// holds a keyword sets its flag to true, but an empty one leaves the flag null,
				// not false.
				if ((origin != null))
				{
					if ((origin.Forward_Only.HasValue)){
						this.forward_Only = origin.Forward_Only.HasValue;
					}
					if (origin.Scroll.HasValue){
						this.scroll = origin.Scroll.HasValue;
					}
				}
			}

			public override int TypeId
			{
				get { return TSqlConstants.CursorForwardScroll; }
			}
			public bool? Forward_Only
			{
				get { return this.forward_Only; }
				set { this.forward_Only = value; SetModified(); }
			}
			public bool? Scroll
			{
				get { return this.scroll; }
				set { this.scroll = value; SetModified(); }
			}
			protected override TSqlCursorForwardScroll BuildImpl()
			{
				// With an origin, building goes through Copy, so flags that are still null keep
				// the origin's options. For example, an origin with only Scroll plus Forward_Only
				// set to true gives both keywords. Without an origin, the emitter builds from the
				// flags and the collected comments, and an ArgumentNullException is rethrown
				// through GetMissingMemberException.
				if (Origin != null)
				{
					return Origin.Copy(forward_Only,scroll, CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.CursorForwardScroll(forward_Only, scroll, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

/*
 * Represents a RETURNING clause node that adds a second keyword, Content, after the inherited
 * Returning keyword. Nodes come from the internal validating constructors or from the Builder and
 * SqlEmit, while Copy and Replace rebuild a node from its two children through SqlEmit. The nested
 * Serializer writes Returning then Content and reads them back in that order, and GetSlot exposes
 * the same two children at indices 0 and 1.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public class SqlReturningContent : SqlReturning
	{
		[AfterAttribute("" + "Returning")]
		public readonly SqlKeyword Content;

		public const string NodeName = "ReturningContent";

		/// <summary>
		/// Created on the first read of Factory and reused by every later read.
		/// </summary>
		private static NodeFactory factory;
		private const long uniqueKey = 639276723486373987L;

		#region Public constructors

		/// <summary>
		/// MemberValidation runs inside the argument list because a constructor initializer cannot
		/// run statements first; it throws before any null reaches the chained constructor, and its
		/// true result lets returning pass through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlReturningContent(SqlKeyword returning, SqlKeyword content)
			: this((MemberValidation(returning, content) ? returning : null), content, 0 /*filler*/)
		{}

		/// <summary>
		/// Returns true or throws; Returning is checked before Content, so when both are null the
		/// exception names the inherited NodeName constant rather than Content.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword returning, SqlKeyword content)
		{
			string missingMemberName =
				returning == null ? SqlReturning.NodeName :
				content == null ? "Content" :
				null;
			if (missingMemberName != null)
			{
				throw new ArgumentNullException(missingMemberName, "SqlReturningContent must not contain null members.");
			}

			return true;
		}

		#endregion

		#region Protected constructors
		/// <summary>
		/// Assigns without validation; the trailing int only gives this overload a signature
		/// distinct from the validating one, and the Serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlReturningContent(SqlKeyword returning, SqlKeyword content, int __filler)
			: base(returning, 0 /*filler*/)
		{
			Content = content;
		}

		/// <summary>
		/// Runs the same null check as the first constructor, then records the source location
		/// through the location-taking overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlReturningContent(SqlKeyword returning, SqlKeyword content, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(returning, content) ? returning : null), content)
		{}

		[ExcludeFromCodeCoverage]
		protected SqlReturningContent(ref LocationInfo locationInfo, SqlKeyword returning, SqlKeyword content)
			: base(ref locationInfo, returning)
		{
			Content = content;
		}

		[ExcludeFromCodeCoverage]
		protected SqlReturningContent(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		#endregion

		#region Error constructors
		/// <summary>
		/// Error nodes carry raw text or a location instead of children; the location-only form
		/// passes true as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlReturningContent(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal SqlReturningContent(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected SqlReturningContent(PlainAtom node) : base(node) {}

		#endregion

		#region Ast methods
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.ReturningContent; }}

		/// <summary>
		/// Index 0 is Returning and 1 is Content, matching SlotCount of 2; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(Returning);
			if (index == 1) return slot.Fill(Content);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SqlReturningContent, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); }}

		/// <summary>
		/// Lets code holding a SqlReturning copy this node through the base type by delegating to
		/// Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlReturning CopyReturning(ICopyTrackerTokenSource trackerTokenSource) { return Copy(trackerTokenSource: trackerTokenSource); }

		/// <summary>
		/// Takes no replacement members, so the copy reuses the same Returning and Content
		/// instances; TrackCopy then records the copy against the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlReturningContent Copy(
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateReturningContent(
				Returning,
				Content);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// Applies the context to each child first and builds a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) { return SqlEmit.Instance.CreateReturningContent(ctx.Apply<SqlKeyword>(Returning), ctx.Apply<SqlKeyword>(Content)); }
		#endregion

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlReturningContent, Builder>
		{
			protected override SqlReturningContent CreateErrorNode (ref LocationInfo location) { return new SqlReturningContent(ref location); }

			protected override SqlReturningContent CreateErrorNode (Sequence<PlainAtom> text) { return new SqlReturningContent(text); }
			public override Builder CreateBuilder (SqlReturningContent node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlReturningContent>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(SqlReturningContent node, SerializerContext ctx)
			{
				ctx.Write(node.Returning);
				ctx.Write(node.Content);
			}

			/// <summary>
			/// Reads must follow the order of WriteChildren, and the filler constructor means
			/// read-back children are not null-checked.
			/// </summary>
			protected override SqlReturningContent CreateObject(SerializerContext ctx)
			{
				return new SqlReturningContent(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					0 /*filler*/);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlReturningContent>
		{
			public Builder(SqlReturningContent origin = null) : base(origin) {}

			public override int TypeId { get {return SqlConstants.ReturningContent;}}

			/// <summary>
			/// With an origin the builder returns a copy of it; otherwise SqlEmit builds from
			/// Comments alone, and an ArgumentNullException is rethrown as the exception from
			/// GetMissingMemberException.
			/// </summary>
			protected override SqlReturningContent BuildImpl()
			{
				if(Origin != null) return Origin.Copy(CopyTrackerToken);
				
				try
				{
					return SqlEmit.Instance.ReturningContent(Comments);
				}
				catch (ArgumentNullException ex){ throw GetMissingMemberException(ex); }
			}
		}
	}
}

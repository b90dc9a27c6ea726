/*
 * Represents an Oracle SQL member expression whose only child is the SqlKeyword Null, an immutable
 * tree node with that keyword in slot 0. Construction, slot access, rewriting and serialization
 * follow the same pattern as the neighbouring node types, and the keyword is the one child the
 * Serializer writes and reads. The nested Builder carries no child of its own: it either copies
 * its origin node or asks OraEmit to build a node from the builder's Comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	#region Node Constructor
	public class OraMemberExpressionNull : OraMemberExpression
	{
		/// <summary>
		/// Holds the keyword token; it is null only on error nodes made from a location or from raw
		/// text.
		/// </summary>
		public readonly SqlKeyword Null;
		public const string NodeName = "MemberExpressionNull";

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal OraMemberExpressionNull(SqlKeyword @null)
			: this(MemberValidation(@null) ? @null : null, 0)
		{
		}
		/// <summary>
		/// Throws ArgumentNullException with parameter name "Null" when the keyword is missing;
		/// otherwise it returns true so that it can sit inside the constructor's ternary.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
		SqlKeyword @null)
		{
			string nullMemberName = null
										 ?? (@null == null ? "Null" : null);
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "OraMemberExpressionNull must not contain null members.");


			return true;
		}
		/// <summary>
		/// Skips validation and stores the keyword as given, which is how the Serializer rebuilds a
		/// node from a stream.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraMemberExpressionNull(
		SqlKeyword @null,
		int __filler) : base(0)
		{
			Null = @null;
		}

		[ExcludeFromCodeCoverage]
		internal OraMemberExpressionNull(SqlKeyword @null, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@null) ? @null : null)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraMemberExpressionNull(
		ref LocationInfo locationInfo,
		SqlKeyword @null)
			: base(ref locationInfo, false)
		{
			Null = @null;
		}


		[ExcludeFromCodeCoverage]
		protected OraMemberExpressionNull(
		ref LocationInfo locationInfo,
		bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraMemberExpressionNull(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraMemberExpressionNull(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraMemberExpressionNull(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		#endregion

		protected override int AstType
		{
			[ExcludeFromCodeCoverage]
			get
			{
				return OraConstants.MemberExpressionNull;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Only index 0 is valid, in line with SlotCount of 1; any other index throws
			// ArgumentException.
			if (index == 0)
				return slot.Fill(Null);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			[ExcludeFromCodeCoverage]
			get
			{
				return 1;
			}
		}

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraMemberExpressionNull, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		const long uniqueKey = 639276723780122278L;

		[ExcludeFromCodeCoverage]
		/// <summary>
		/// Copy
		/// </summary>
		public OraMemberExpressionNull Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The new node receives this node's keyword instance itself, not a copy of it.
			var copy = OraEmit.Instance.CreateMemberExpressionNull(Null);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The keyword is passed through ctx.Apply so that a replacer can substitute it; the
			// result is always a new node.
			return OraEmit.Instance.CreateMemberExpressionNull(
				ctx.Apply<SqlKeyword>(Null));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraMemberExpressionNull, Builder>
		{
			protected override OraMemberExpressionNull CreateErrorNode(ref LocationInfo location)
			{
				return new OraMemberExpressionNull(ref location);
			}

			protected override OraMemberExpressionNull CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraMemberExpressionNull(text);
			}

			public override Builder CreateBuilder(OraMemberExpressionNull node)
			{
				return new Builder(node);
			}
		}
		#region Serializer
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraMemberExpressionNull>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(
			OraMemberExpressionNull node,
			SerializerContext ctx)
			{
				ctx.Write(node.Null);
			}

			protected override OraMemberExpressionNull CreateObject(SerializerContext ctx)
			{
				// Reads back the single child that WriteChildren wrote and casts it to SqlKeyword.
				return new OraMemberExpressionNull((SqlKeyword)ctx.Read(), 0);
			}
		}

		#endregion Serializer


		#region Node Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraMemberExpressionNull>
		{
			/// <summary>
			/// Keeps no child value from the origin; BuildImpl uses the origin node itself.
			/// </summary>
			public Builder(OraMemberExpressionNull origin = null)
				: base(origin)
			{
			}
			public override int TypeId
			{
				get { return OraConstants.MemberExpressionNull; }

			}



			protected override OraMemberExpressionNull BuildImpl()
			{
				if (Origin != null) // Excludes copies
				{
					// With an origin, building returns a fresh copy of it, passing
					// CopyTrackerToken along to TrackCopy.
					return Origin.Copy(CopyTrackerToken);
				}

				try
				{
					// Without an origin only the builder's Comments are passed; an
					// ArgumentNullException from OraEmit becomes the missing-member exception.
					return OraEmit.Instance.MemberExpressionNull(
						Comments
					);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		#endregion Node Builder
	}


	#endregion Node Constructor

}

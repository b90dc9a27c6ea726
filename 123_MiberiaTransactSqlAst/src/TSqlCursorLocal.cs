/*
 * Represents a cursor option node holding the single keyword stored by TSqlCursorLocalGlobal,
 * exposed under the name Local. The internal constructors check the keyword for null and throw an
 * ArgumentNullException naming Keyword before chaining to the base, while the protected and error
 * constructors forward their arguments unchanged. New nodes from Copy, Replace and the Builder
 * come from TSqlEmit.Instance, and the nested Serializer stores and restores the one keyword.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlCursorLocal : TSqlCursorLocalGlobal
	{
		public SqlKeyword Local
		{
			get { return this.Keyword; }
		}

		public const string NodeName = "CursorLocal";

        /// <summary>
        /// The null check runs inside the constructor initializer, before the filler overload
        /// stores the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TSqlCursorLocal(SqlKeyword keyword) : this(MemberValidation(keyword) ? keyword : null, 0) { }

        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword keyword) {
			// The string passed first to ArgumentNullException is its parameter name, here
			// Keyword.
			string message = keyword == null ? "Keyword" : null;
			if (message != null) {
				throw new ArgumentNullException(message, "TSqlCursorLocal must not contain null members.");
			}

			return true;
		}

        /// <summary>
        /// The int argument only keeps this signature apart from the checked internal constructor;
        /// Serializer.CreateObject uses it with 0 and so skips validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected TSqlCursorLocal(SqlKeyword keyword, int __filler) : base(keyword, 0) { }

        [ExcludeFromCodeCoverage]
		internal TSqlCursorLocal(SqlKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null) { }

        [ExcludeFromCodeCoverage]
		protected TSqlCursorLocal(ref LocationInfo locationInfo, SqlKeyword keyword) : base(ref locationInfo, keyword) { }

        [ExcludeFromCodeCoverage]
		protected TSqlCursorLocal(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
		protected internal TSqlCursorLocal(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Built from a location alone, the node is marked as an error and holds no keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal TSqlCursorLocal(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
		protected TSqlCursorLocal(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.CursorLocal; } }

        /// <summary>
        /// Only index 0, the keyword, is valid, in step with SlotCount returning 1; other indexes
        /// throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(this.Keyword);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlCursorLocal, TSqlCursorLocal.Builder>
		{
			protected override TSqlCursorLocal CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlCursorLocal(ref location);
			}
			protected override TSqlCursorLocal CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlCursorLocal(text);
			}

			public override TSqlCursorLocal.Builder CreateBuilder(TSqlCursorLocal node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

        /// <summary>
        /// Hides the inherited Factory to return one typed to TSqlCursorLocal and its Builder; it
        /// is built on first use and kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public new static Factory<TSqlCursorLocal, TSqlCursorLocal.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

        /// <summary>
        /// Supplies the concrete copy that the base class Copy returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override TSqlCursorLocalGlobal CopyCursorLocalGlobal(ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public TSqlCursorLocal Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var other = TSqlEmit.Instance.CreateCursorLocal(this.Keyword);
			TrackCopy(other, trackerTokenSource);
			return other;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return  TSqlEmit.Instance.CreateCursorLocal(ctx.Apply(Keyword));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof (ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlCursorLocal>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The single written keyword is what CreateObject reads and casts back to SqlKeyword.
			/// </summary>
			protected override void WriteChildren(TSqlCursorLocal node, SerializerContext ctx)
			{
				ctx.Write(node.Keyword);
			}

			protected override TSqlCursorLocal CreateObject(SerializerContext ctx)
			{
				return new TSqlCursorLocal((SqlKeyword)ctx.Read(), 0);
			}
		}

		private const long uniqueKey = 639276723842257530L;

        [ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TSqlCursorLocal>
		{
			public Builder(TSqlCursorLocal origin = null)
				: base(origin)
			{
			}

			public override int TypeId
			{
				get { return TSqlConstants.CursorLocal; }
			}

			/// <summary>
			/// With no keyword member, the builder copies an origin when one is set, and otherwise
			/// has the emitter create a node from the collected comments, turning an
			/// ArgumentNullException into a missing-member exception.
			/// </summary>
			protected override TSqlCursorLocal BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.CursorLocal(Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

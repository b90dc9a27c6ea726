/*
 * Represents a cursor option node holding the single keyword stored by TSqlCursorLocalGlobal,
 * exposed here as Global. Internal constructors reject a null keyword with an
 * ArgumentNullException naming Keyword before chaining to the base; protected and error
 * constructors pass their values straight through. Copy, Replace and the Builder create nodes
 * through TSqlEmit.Instance, and the nested Serializer writes and reads the one keyword.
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
	public class TSqlCursorGlobal : TSqlCursorLocalGlobal
	{
		public SqlKeyword Global
		{
			get { return this.Keyword; }
		}

		public const string NodeName = "CursorGlobal";

        /// <summary>
        /// Validation runs in the constructor initializer, so a null keyword throws before any base
        /// constructor executes; the filler overload then stores the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TSqlCursorGlobal(SqlKeyword keyword) : this(MemberValidation(keyword) ? keyword : null, 0) { }

        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword keyword) {
			// The message variable becomes the parameter name given to ArgumentNullException,
			// while the second argument is the message text.
			string message = keyword == null ? "Keyword" : null;
			if (message != null) {
				throw new ArgumentNullException(message, "TSqlCursorGlobal must not contain null members.");
			}

			return true;
		}

        /// <summary>
        /// The int parameter only distinguishes this signature from the validating internal one;
        /// the Serializer calls it with 0, which bypasses the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected TSqlCursorGlobal(SqlKeyword keyword, int __filler) : base(keyword, 0) { }

        [ExcludeFromCodeCoverage]
		internal TSqlCursorGlobal(SqlKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null) { }

        [ExcludeFromCodeCoverage]
		protected TSqlCursorGlobal(ref LocationInfo locationInfo, SqlKeyword keyword) : base(ref locationInfo, keyword) { }

        [ExcludeFromCodeCoverage]
		protected TSqlCursorGlobal(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
		protected internal TSqlCursorGlobal(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// A node built from only a location is flagged as an error and has no keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal TSqlCursorGlobal(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
		protected TSqlCursorGlobal(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.CursorGlobal; } }

        /// <summary>
        /// Slot 0 is the keyword and any other index throws, which matches the SlotCount of 1.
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
		private class NodeFactory : Factory<TSqlCursorGlobal, TSqlCursorGlobal.Builder>
		{
			protected override TSqlCursorGlobal CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlCursorGlobal(ref location);
			}
			protected override TSqlCursorGlobal CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlCursorGlobal(text);
			}

			public override TSqlCursorGlobal.Builder CreateBuilder(TSqlCursorGlobal node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

        /// <summary>
        /// Hides the base Factory so that callers get a factory typed to this class and its
        /// Builder; it is created on first access and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public new static Factory<TSqlCursorGlobal, TSqlCursorGlobal.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

        /// <summary>
        /// Lets the base Copy return a TSqlCursorGlobal when it is called through the abstract
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override TSqlCursorLocalGlobal CopyCursorLocalGlobal(ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public TSqlCursorGlobal Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var other = TSqlEmit.Instance.CreateCursorGlobal(this.Keyword);
			TrackCopy(other, trackerTokenSource);
			return other;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return  TSqlEmit.Instance.CreateCursorGlobal(ctx.Apply(Keyword));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof (ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlCursorGlobal>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes only the keyword, which CreateObject reads back and casts to SqlKeyword.
			/// </summary>
			protected override void WriteChildren(TSqlCursorGlobal node, SerializerContext ctx)
			{
				ctx.Write(node.Keyword);
			}

			protected override TSqlCursorGlobal CreateObject(SerializerContext ctx)
			{
				return new TSqlCursorGlobal((SqlKeyword)ctx.Read(), 0);
			}
		}

		private const long uniqueKey = 639276723842256529L;

        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlCursorGlobal>
		{
			public Builder(TSqlCursorGlobal origin = null)
				: base(origin)
			{
			}

			public override int TypeId
			{
				get { return TSqlConstants.CursorGlobal; }
			}

			/// <summary>
			/// The builder has no keyword member. With an origin it copies the origin; without one
			/// it asks the emitter for a node from the collected comments and rethrows an
			/// ArgumentNullException through GetMissingMemberException.
			/// </summary>
			protected override TSqlCursorGlobal BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.CursorGlobal(Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

/*
 * Defines an immutable syntax-tree node for an empty SnowFlake query whose only child is one
 * keyword token. The internal constructors validate that token and throw ArgumentNullException on
 * null, while the protected, error-node and serializer paths assign it without checking. Tree
 * walkers see the token as slot 0, and copies and replacements are rebuilt through SfEmit. The
 * nested Builder either copies an origin node or asks SfEmit to create a new one from its
 * comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using SnowFlake.Common;

using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.SnowFlake.Sql.Ast
{
	[SuppressMessage("Build", "CA1720")]
	[SuppressMessage("Build", "CA1716")]
	public class SfEmptyQuery
		: SqlStat
		, ISqlQuery
		, ISqlReturnValue
	{
		/// <summary>
		/// The node's single child, exposed through slot 0 and written by the serializer; it stays
		/// null on error nodes.
		/// </summary>
		public readonly SfKeyword EmptyToken;

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always forwards
		/// emptyToken unchanged once it is known to be non-null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfEmptyQuery(SfKeyword emptyToken)
			: this(MemberValidation(emptyToken) ? emptyToken : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SfKeyword emptyToken)
		{
			// The conditional chain yields the name of the first null member, here only
			// EmptyToken, or null when every member is present.
			string argumentNull =
				  emptyToken == null ? "EmptyToken" :
				null;
			if (argumentNull != null)
			{
				throw new ArgumentNullException(argumentNull, "SfEmptyQuery must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int argument is never read; it only gives this overload a signature apart from the
		/// validating one, so the serializer can build a node without the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfEmptyQuery(SfKeyword emptyToken, int __filler)
			: base(0)
		{
			_ = InitToken;

			EmptyToken = emptyToken;
		}

		[ExcludeFromCodeCoverage]
		internal SfEmptyQuery(SfKeyword emptyToken, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(emptyToken) ? emptyToken : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfEmptyQuery(ref LocationInfo locationInfo, SfKeyword emptyToken)
			: base(ref locationInfo, false)
		{
			_ = InitToken;

			EmptyToken = emptyToken;
		}

		/// <summary>
		/// Error-node constructors, reached through NodeFactory, never assign EmptyToken, so it
		/// stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfEmptyQuery(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfEmptyQuery(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfEmptyQuery(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfEmptyQuery(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		public const string NodeName = "EmptyQuery";

		/// <summary>
		/// Set by the static constructor from SfLanguageServices.InitToken, so SfLanguageServices
		/// is initialized before any instance exists; each constructor reads it into a discard and
		/// keeps nothing.
		/// </summary>
		private static readonly Nil InitToken;

		#region Type & Children

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SfConstants.EmptyQuery; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 maps to EmptyToken; any other index throws, matching SlotCount of 1.
			switch (index)
			{
				case 0: return slot.Fill(EmptyToken);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }


		#endregion

		#region Factory

		[ExcludeFromCodeCoverage]
		private class NodeFactory
			: Factory<SfEmptyQuery, Builder>
		{
			protected override SfEmptyQuery CreateErrorNode(ref LocationInfo location)
			{
				return new SfEmptyQuery(ref location);
			}

			protected override SfEmptyQuery CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfEmptyQuery(text);
			}

			public override Builder CreateBuilder(SfEmptyQuery node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<SfEmptyQuery, Builder> Factory
		{
			// Created on first access and cached in the static field for later calls.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public SfEmptyQuery Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Rebuilds through SfEmit with the same token, then TrackCopy links the copy to this
			// node through the optional tracker source.
			var copy = SfEmit.Instance.CreateEmptyQuery(
				EmptyToken
				);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// ctx.Apply maps the token to its replacement and a new node is returned; this node is
			// left unchanged.
			var copy = SfEmit.Instance.CreateEmptyQuery(
				ctx.Apply(EmptyToken)
				);
			return copy;
		}

		#endregion

		#region Serialization
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfEmptyQuery>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// Returned as Key to tell this serializer apart from the other exported
			/// ISerializerDelegate parts.
			/// </summary>
			private const long uniqueKey = 639276724022945784L;

			protected override void WriteChildren(SfEmptyQuery node, SerializerContext ctx)
			{
				ctx.Write(node.EmptyToken);
			}

			protected override SfEmptyQuery CreateObject(SerializerContext ctx)
			{
				// Reads the token in the same order WriteChildren wrote it and uses the
				// constructor that skips MemberValidation.
				return new SfEmptyQuery((SfKeyword)ctx.Read(), __filler: 0);
			}
		}
		#endregion

		[ExcludeFromCodeCoverage]
		public class Builder
				: CompoundBuilder<SfEmptyQuery>
			{

			public Builder(SfEmptyQuery origin = null)
					: base(origin)
			{ //default constructor for builder Design Pattern
			}

			public override int TypeId { get { return SfConstants.EmptyQuery; } }
			#region Members
			protected override SfEmptyQuery BuildImpl()
			{
				// With an origin the result is a tracked copy of it; otherwise SfEmit builds a new
				// node from the builder's Comments alone.
				if (this.Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return SfEmit.Instance.EmptyQuery(
						Comments
						);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from SfEmit is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SfLanguageServices.Instance; } }

		static SfEmptyQuery()
		{
			InitToken = SfLanguageServices.InitToken;
		}
	}
}

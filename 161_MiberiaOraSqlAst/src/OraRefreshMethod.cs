/*
 * Defines a refresh element that wraps a single OraRefreshMethodKeyword child. Like the other
 * nodes, it validates on construction, copies and replaces through OraEmit, and serializes its one
 * child. Its Builder enforces a non-null keyword only when no origin node exists, because
 * otherwise a missing keyword falls back to the origin's value.
 */
#nullable enable
using System.Collections.Immutable; 

using Zenletia.Common;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
	#region Node Class
	/// <summary>OracleDB compound node.</summary>
	public class OraRefreshMethod : OraRefreshElement
	{
		/// <summary>Child <see cref="OraRefreshMethod"/> keyword.</summary>
		public readonly OraRefreshMethodKeyword Keyword;

		public const string NodeName = "RefreshMethod";

		private const long uniqueKey = 639276723778441709L;

		#region Constructors

		/// <summary>
		/// Throws ArgumentNullException naming "Keyword" when keyword is null. Otherwise it passes
		/// keyword on unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraRefreshMethod(OraRefreshMethodKeyword keyword)
			: this(MemberValidation(keyword) ? keyword : default, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static private bool MemberValidation(OraRefreshMethodKeyword keyword)
		{
			string arg = keyword == null ? "Keyword" : null;
			if (arg != null)
				throw new ArgumentNullException(arg, "OraRefreshMethod must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int selects this unchecked overload, which the deserializer calls.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraRefreshMethod(OraRefreshMethodKeyword keyword, int __filler) : base(0) => Keyword = keyword;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraRefreshMethod(OraRefreshMethodKeyword keyword, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keyword) ? keyword : default) { }

		/// <summary>
		/// Passes isError as false, so a located node built from a keyword is never an error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraRefreshMethod(ref LocationInfo locationInfo, OraRefreshMethodKeyword keyword)
			: base(ref locationInfo, false) => Keyword = keyword;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraRefreshMethod(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraRefreshMethod(Sequence<PlainAtom> text) : base(text) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraRefreshMethod(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraRefreshMethod(PlainAtom node) : base(node) { }

		#endregion
		#region Properties

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.RefreshMethod;

		/// <summary>
		/// Only index 0, the keyword, is valid, in line with SlotCount 1.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Keyword);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		static private Factory<OraRefreshMethod, Builder> factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraRefreshMethod, Builder> Factory => factory ?? (factory = new NodeFactory());

		#endregion
		#region Copy

		/// <summary>
		/// A null keyword falls back to the current Keyword. For example, Copy() reproduces the
		/// node with the same keyword, and Copy(k) swaps in k.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraRefreshMethod Copy(OraRefreshMethodKeyword keyword = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateRefreshMethod(keyword ?? Keyword);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		#endregion
		#region Replace

		/// <summary>
		/// The keyword goes through the replacer, and a new node is emitted from the result.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateRefreshMethod(ctx.Apply(Keyword));	
		#endregion

		/// <summary>The node Factory class.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraRefreshMethod, Builder>
		{
			#region Factory methods

			protected override OraRefreshMethod CreateErrorNode(ref LocationInfo location) => new OraRefreshMethod(ref location);

			protected override OraRefreshMethod CreateErrorNode(Sequence<PlainAtom> text) => new OraRefreshMethod(text);

			public override Builder CreateBuilder(OraRefreshMethod node) => new Builder(node);

			#endregion
		}

		/// <summary>The node Serializer class.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraRefreshMethod>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraRefreshMethod node, SerializerContext ctx)
			{
				ctx.Write<OraRefreshMethodKeyword>(node.Keyword);
			}

			/// <summary>
			/// Reads back the single keyword written by WriteChildren and builds the node without
			/// null checks.
			/// </summary>
			protected override OraRefreshMethod CreateObject(SerializerContext ctx) => new OraRefreshMethod((OraRefreshMethodKeyword)ctx.Read(), 0);
		}

		/// <summary>The node Builder class.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraRefreshMethod>
		{
			#region Constructors

			/// <summary>
			/// Starting from an origin, the builder copies its keyword so that reads return the
			/// current value.
			/// </summary>
			public Builder(OraRefreshMethod origin = default) : base(origin)
			{
				if (origin != null)
					this.keyword = origin.Keyword;
			}

			#endregion
			#region Properties

			public override int TypeId => OraConstants.RefreshMethod;

			OraRefreshMethodKeyword keyword;
			/// <summary>The Keyword child, never a null.</summary>
			public OraRefreshMethodKeyword Keyword
			{
				get => keyword;
				set
				{
					// Null is rejected only without an origin. With an origin, a null keyword
					// later makes Copy reuse the origin's keyword.
					if (Origin == null && value == null)
						throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
					keyword = value;
					SetModified();
				}
			}

			#endregion
			#region Build

			protected override OraRefreshMethod BuildImpl()
			{
				// The keyword field is passed as is. A null value keeps the origin's keyword
				// through the fallback in Copy.
				if (Origin != null)
					return Origin.Copy(keyword, CopyTrackerToken);
				try
				{
					// Without an origin, the keyword may still be null if it was never set. An
					// ArgumentNullException from the emitter is then rethrown as a missing-member
					// exception.
					return OraEmit.Instance.RefreshMethod(keyword);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
		}
	}
	#endregion
}

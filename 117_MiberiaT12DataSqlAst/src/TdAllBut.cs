/*
 * Models a node implementing ISqlRevokeOption that holds exactly two keyword children, All and
 * But, and never changes them after construction. The internal constructors reject null members
 * and then chain to protected constructors that store them. The serializer rebuilds nodes through
 * the unchecked filler constructor instead. GetSlot exposes the children by position, Copy and
 * Replace rebuild the node through TdEmit, and the nested factory and builder produce error nodes
 * and builder-driven instances.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast
{
	public class TdAllBut : TdCompound, ISqlRevokeOption
	{
		public readonly SqlKeyword All;
		public readonly TdKeyword But;
		public const string NodeName = "AllBut";
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723623920789L;

		[ExcludeFromCodeCoverage]
		internal TdAllBut(SqlKeyword all, TdKeyword but) : this(MemberValidation(all, but) ? all : null, but, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword all, TdKeyword but)
		{
			// Only the first null member is reported, checked in declaration order: if both are
			// null, the exception names All.
			string missing = all == null ? "All" : but == null ? "But" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TdAllBut must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TdAllBut(SqlKeyword all, TdKeyword but, int filler) : base(0)
		{
			All = all;
			But = but;
		}

		[ExcludeFromCodeCoverage]
		internal TdAllBut(SqlKeyword all, TdKeyword but, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(all, but) ? all : null, but)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdAllBut(ref LocationInfo locationInfo, SqlKeyword all, TdKeyword but) : base(ref locationInfo, false)
		{
			All = all;
			But = but;
		}

		[ExcludeFromCodeCoverage]
		protected TdAllBut(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdAllBut(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Passing true for the error flag yields an error node with no members; NodeFactory uses
		/// this overload for location-based error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdAllBut(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdAllBut(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.AllBut;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill((Atom)All);
			}
			if (index == 1)
			{
				return slot.Fill((Atom)But);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TdAllBut, TdAllBut.Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public TdAllBut Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Copy takes no member overrides, so it hands the current All and But to TdEmit as
			// they are.
			TdAllBut copy = TdEmit.Instance.CreateAllBut(All, But);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer context before the node is rebuilt, so
			// replacing either keyword yields a new node.
			return TdEmit.Instance.CreateAllBut(ctx.Apply<SqlKeyword>(All), ctx.Apply<TdKeyword>(But));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

        static TdAllBut()
        {
            InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdAllBut, TdAllBut.Builder>
		{
			protected override TdAllBut CreateErrorNode(ref LocationInfo location)
			{
				return new TdAllBut(ref location);
			}

			protected override TdAllBut CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdAllBut(text);
			}

			public override TdAllBut.Builder CreateBuilder(TdAllBut node)
			{
				return new TdAllBut.Builder(node);
			}

		}
		
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdAllBut>
		{
			
			public Builder(TdAllBut origin = null) : base (origin)
			{
			}
			
            public override int TypeId => TdConstants.AllBut;
			
			protected override TdAllBut BuildImpl()
			{
				// With an origin, building copies that origin; otherwise TdEmit creates the node
				// from the collected comments alone, and an ArgumentNullException from that call
				// is rethrown as the builder's missing-member exception.
				if (Origin != null)
				{
					var copyResult = Origin.Copy(CopyTrackerToken);
					return copyResult;
				}
				try {
					return TdEmit.Instance.AllBut(Comments);
				} catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}

		}
		#endregion
		
		
		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdAllBut>
		{
			public override long Key => TdAllBut.uniqueKey;

			protected override void WriteChildren(TdAllBut node, SerializerContext ctx)
			{
                // Children are written in slot order, and CreateObject reads them back by
                // position, so the two methods must change together.
                ctx.Write(node.All);
				ctx.Write(node.But);
			}
			
			protected override TdAllBut CreateObject(SerializerContext ctx)
			{
				// This goes through the filler constructor, which skips the null check on
				// deserialized members.
				return new TdAllBut((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), 0);
			}
		}
		#endregion


	}
}

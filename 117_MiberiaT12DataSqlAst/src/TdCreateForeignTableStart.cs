/*
 * Holds the opening keywords of a foreign-table CREATE statement as an immutable syntax-tree node
 * with four ordered slots: Create, an optional Multiset, Foreign and Table. Nodes come from the
 * validating constructors, from Copy and Replace through TdEmit, from the Builder, or from the
 * Serializer. The Serializer reads the slots back in the same order that GetSlot and WriteChildren
 * use. The error-node constructors leave the slots unset. The Builder tracks only whether Multiset
 * is present, and the three required keywords come from the origin node or from TdEmit.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
namespace Miberia.T12Data.Sql.Ast
{
	public class TdCreateForeignTableStart : TdCompound, ISqlCreateTableStart
	{
	    [NotNull]
		public readonly SqlKeyword Create;
		/// <summary>
		/// This is the only member that may be absent: MemberValidation skips it, and an empty
		/// Option means there is no MULTISET keyword.
		/// </summary>
		public readonly Option<SqlKeyword> Multiset;
		[NotNull]
		public readonly SqlKeyword Foreign;
		[NotNull]
		public readonly SqlKeyword Table;

		public new const string NodeName = "CreateForeignTableStart";

		private static readonly Nil InitToken;
		private static TdCreateForeignTableStart.NodeFactory factory;
		private const long uniqueKey = 639276723623480351L;

        /// <summary>
        /// Always returns null, as does GetIfNotExists below, because the node has no slot for
        /// either clause.
        /// </summary>
        public SqlOrReplace GetOrReplace() => null;

        public SqlIfNotExists GetIfNotExists() => null;

        /// <summary>
        /// Validation runs inside the chained constructor argument, so a null keyword throws before
        /// any field is assigned. The trailing 0 selects the non-validating constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCreateForeignTableStart(SqlKeyword create, Option<SqlKeyword> multiset, SqlKeyword foreign, SqlKeyword table)
		    : this((MemberValidation(create, foreign, table) ? create : null), multiset, foreign, table, 0)
		{
		}
	
		/// <summary>
		/// Checks Create, Foreign and Table in that order and names only the first null one. For
		/// example, a null Foreign and a null Table report "Foreign". It returns true only so that
		/// it can sit inside a constructor-initializer expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword foreign, SqlKeyword table)
		{
            var name =
                create == null ? "Create" :
                foreign == null ? "Foreign" :
                table == null ? "Table" :
                 default(string);
			if(name != null) throw new System.ArgumentNullException(name, "TdCreateForeignTableStart must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Assigns the slots without validation. The Serializer calls this constructor directly
		/// with the values it reads back.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCreateForeignTableStart(SqlKeyword create, Option<SqlKeyword> multiset, SqlKeyword foreign, SqlKeyword table, int __filler)
		        : base(0)
		{
            Create = create;
            Multiset = multiset;
            Foreign = foreign;
            Table = table;
        }

		/// <summary>
		/// Validates the same way, but also records the source location and passes false as the
		/// error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdCreateForeignTableStart(SqlKeyword create, Option<SqlKeyword> multiset, SqlKeyword foreign, SqlKeyword table, ref LocationInfo locationInfo)
		    : this(ref locationInfo, (MemberValidation(create, foreign, table) ? create : null), multiset, foreign, table)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdCreateForeignTableStart(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlKeyword> multiset, SqlKeyword foreign, SqlKeyword table)
			: base(ref locationInfo, false)
		{
            Create = create;
            Multiset = multiset;
            Foreign = foreign;
            Table = table;
        }

		
		[ExcludeFromCodeCoverage]
		protected TdCreateForeignTableStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TdCreateForeignTableStart(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Builds an error node for a location, passing true as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdCreateForeignTableStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdCreateForeignTableStart(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.CreateForeignTableStart; } }

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		/// <summary>
		/// Slot indexes must match the write and read order in Serializer. The Option fills its own
		/// slot, so an absent Multiset is handled there. Any index outside 0..3 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    switch (index)
		    {
		        case 0: return slot.Fill(this.Create);
		        case 1: return this.Multiset.Fill(ref slot);
		        case 2: return slot.Fill(this.Foreign);
		        case 3: return slot.Fill(this.Table);
		        default: throw new System.ArgumentException("Index out of bounds");
		    }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdCreateForeignTableStart, Builder> Factory
		    => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdCreateForeignTableStart, Builder>
		{
			protected override TdCreateForeignTableStart CreateErrorNode(ref LocationInfo location)
			    => new TdCreateForeignTableStart(ref location);

		    protected override TdCreateForeignTableStart CreateErrorNode(Sequence<PlainAtom> text)
			    => new TdCreateForeignTableStart(text);

		    public override Builder CreateBuilder(TdCreateForeignTableStart node) => new Builder(node);
		}

		/// <summary>
		/// A null multiset keeps the current Multiset, true inserts the shared Multiset keyword,
		/// and false clears it. For example, Copy(false) on a node with MULTISET returns one
		/// without it. Create, Foreign and Table are always reused, and the result is passed to
		/// TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdCreateForeignTableStart Copy(bool? multiset = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
            var result = TdEmit.Instance.CreateCreateForeignTableStart(Create, (multiset.HasValue ? (multiset.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Multiset : (Option<SqlKeyword>)Option.Empty) : Multiset), Foreign, Table);
            TrackCopy(result, trackerTokenSource);
            return result;
		}
	
		/// <summary>
		/// Passes each slot through the context in slot order and rebuilds the node through TdEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateCreateForeignTableStart(ctx.Apply(this.Create), ctx.Apply(this.Multiset), ctx.Apply(this.Foreign), ctx.Apply(this.Table));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdCreateForeignTableStart>
	    {
	        public override long Key => uniqueKey;

	        protected override void WriteChildren(TdCreateForeignTableStart node, SerializerContext ctx)
	        {
	            ctx.Write(node.Create);
                node.Multiset.Serialize(ctx);
                ctx.Write(node.Foreign);
                ctx.Write(node.Table);
            }

	        protected override TdCreateForeignTableStart CreateObject(SerializerContext ctx)
	        {
			    return new TdCreateForeignTableStart(((SqlKeyword)ctx.Read()), Option<SqlKeyword>.Read(ctx), ((SqlKeyword)ctx.Read()), ((SqlKeyword)ctx.Read()),  0);
		    }
		}

        /// <summary>
        /// Reading TdLanguageServices.InitToken forces that type's static initialization before
        /// this type is used.
        /// </summary>
        static TdCreateForeignTableStart()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdCreateForeignTableStart>
		{
		    private bool? multiset;
			public Builder(TdCreateForeignTableStart origin = null) : base(origin)
			{
                if (origin != null)
                {
                    if (origin.Multiset.HasValue)
                    {
                        // Recorded as true or left null, never false. As a result, an origin
                        // without MULTISET passes null to Copy, which keeps its empty Option.
                        multiset = origin.Multiset.HasValue ? true : default(bool?);
                    }
                }
			}
			public override int TypeId => TdConstants.CreateForeignTableStart;
			public bool? Multiset
			{
				get => multiset;
				set { multiset = value; SetModified(); }
			}

			protected override TdCreateForeignTableStart BuildImpl()
			{
			    // With an origin, the node is built through Copy, so the origin's keywords are
			    // reused. Otherwise TdEmit supplies the keywords and attaches Comments, and an
			    // ArgumentNullException it raises is rethrown as the builder's missing-member
			    // exception.
			    if (Origin != null) return Origin.Copy(multiset, CopyTrackerToken);
			    try
			    {
					return TdEmit.Instance.CreateForeignTableStart(multiset, Comments);
			    }
			    catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}

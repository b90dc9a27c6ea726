/*
 * Defines a SQL syntax tree node for a window frame exclusion, whose only child is a keyword. The
 * internal constructors reject a null keyword before storing it, while the protected filler
 * constructor used by the serializer and the error-node constructors skip that check. The node
 * exposes one slot, serializes the keyword under its own key, and copies or replaces itself
 * through SqlEmit. Its Builder has no members of its own: it either copies an origin node or emits
 * a new node from its comments alone.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Option = Zenletia.Common.AST.Option;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// SchemaDef: WindowFrameExclusion
	/// </summary>
	public class SqlWindowFrameExclusion : SqlCompound
	{
		/// <summary>
		/// Required child, held in slot 0 and the only value serialized.
		/// </summary>
		public readonly SqlKeyword Exclude;

		/// <summary>
		/// Validation runs inside the chained call, so a null keyword throws before the base
		/// constructor runs. The conditional always yields exclude.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlWindowFrameExclusion(SqlKeyword exclude)
		    : this(MemberValidation(exclude) ? exclude : default(SqlKeyword), 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword exclude)
		{
		    if (exclude == null) throw new ArgumentNullException("Exclude", "SqlWindowFrameExclusion must not contain null members.");
		    return true;
		}

		/// <summary>
		/// __filler only tells this unchecked overload apart from the validating one.
		/// Serializer.CreateObject calls it, so a deserialized keyword is stored without the null
		/// check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlWindowFrameExclusion(SqlKeyword exclude, int __filler)
		    : base(0)
		{
		    this.Exclude = exclude;
		}

		[ExcludeFromCodeCoverage]
		internal SqlWindowFrameExclusion(SqlKeyword exclude, ref LocationInfo locationInfo)
		    : this(ref locationInfo, MemberValidation(exclude) ? exclude : default(SqlKeyword))
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlWindowFrameExclusion(ref LocationInfo locationInfo, SqlKeyword exclude)
		    : base(ref locationInfo, false)
		{
		    this.Exclude = exclude;
		}

		[ExcludeFromCodeCoverage]
		protected SqlWindowFrameExclusion(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlWindowFrameExclusion(Sequence<PlainAtom> text)
		    : base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlWindowFrameExclusion(ref LocationInfo locationInfo)
		    : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlWindowFrameExclusion(PlainAtom node)
		    : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.WindowFrameExclusion; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    // Only index 0 is valid, matching a SlotCount of 1; any other index throws.
		    switch (index)
		    {
			case 0: return slot.Fill(this.Exclude);
		        default: throw new ArgumentException("Index out of bounds");
		    }
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		const string NamePrefix = "WindowFrameExclusion";
		static NodeFactory factory;
		const long uniqueKey = 639276723486588812L;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlWindowFrameExclusion, SqlWindowFrameExclusion.Builder> Factory
		{
		    get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlWindowFrameExclusion, SqlWindowFrameExclusion.Builder>
		{
			protected override SqlWindowFrameExclusion CreateErrorNode(ref LocationInfo location)
			{
				return new SqlWindowFrameExclusion(ref location);
			}
			
			protected override SqlWindowFrameExclusion CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlWindowFrameExclusion(text);
			}

			public override Builder CreateBuilder(SqlWindowFrameExclusion node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlWindowFrameExclusion>
		{
		    public override long Key { get { return SqlWindowFrameExclusion.uniqueKey; } }

		    /// <summary>
		    /// Writes the single child. CreateObject reads it back as the first and only value and
		    /// casts it to SqlKeyword.
		    /// </summary>
		    protected override void WriteChildren(SqlWindowFrameExclusion node, SerializerContext ctx)
		    {
		        ctx.Write(node.Exclude);
		    }

		    protected override SqlWindowFrameExclusion CreateObject(SerializerContext ctx)
		    {
		        return new SqlWindowFrameExclusion((SqlKeyword)ctx.Read(), 0);
		    }
		}
		
		public const string NodeName = NamePrefix;
		
		/// <summary>
		/// Forwards to the virtual CopyWindowFrameExclusion so that a derived node type can supply
		/// its own copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlWindowFrameExclusion Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
		    return this.CopyWindowFrameExclusion(trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected virtual SqlWindowFrameExclusion CopyWindowFrameExclusion(ICopyTrackerTokenSource trackerTokenSource)
		{
		    // Emits a node with the same keyword and registers it through TrackCopy as a copy of
		    // this one.
		    var newNode = SqlEmit.Instance.CreateWindowFrameExclusion(this.Exclude);
		    this.TrackCopy(newNode, trackerTokenSource);
		    return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
		    return SqlEmit.Instance.CreateWindowFrameExclusion(ctx.Apply(this.Exclude));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlWindowFrameExclusion>
		{
			/// <summary>
			/// Unlike the clause builder, nothing is read from the origin here; the base class
			/// keeps it for BuildImpl.
			/// </summary>
			public Builder(SqlWindowFrameExclusion origin = null)
				: base(origin)
			{
			}
			
			public override int TypeId { get { return SqlConstants.WindowFrameExclusion; } }

			/// <summary>
			/// With an origin, the result is a tracked copy of it, so the keyword always comes from
			/// the origin. Without one, only the builder's Comments reach the emit call, and an
			/// ArgumentNullException from that call is turned into the missing-member exception.
			/// </summary>
			protected override SqlWindowFrameExclusion BuildImpl()
			{
				if (this.Origin != null)
				{
				    return this.Origin.Copy(this.CopyTrackerToken);
				}

				try
				{
				    return SqlEmit.Instance.WindowFrameExclusion(this.Comments);
				}
				catch (ArgumentNullException e)
				{
				    throw GetMissingMemberException(e);
				}
			}
		}
	}
}

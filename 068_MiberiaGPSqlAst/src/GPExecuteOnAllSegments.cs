/*
 * Syntax-tree node for an EXECUTE ON ALL SEGMENTS form that extends GPExecuteOnClause. The base
 * class holds the Execute and On keywords, and this class adds the All and Segments keywords.
 * Constructors validate all four children before handing Execute and On to the base constructor,
 * and the error constructors produce childless nodes. Slots, serialization and Replace all use the
 * order Execute, On, All, Segments. Copy rebuilds through GPEmit.Instance and also serves the base
 * class's CopyExecuteOnClause hook.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public class GPExecuteOnAllSegments : GPExecuteOnClause
	{
		public readonly SqlKeyword All;
		public readonly GPKeyword Segments;
		public const string NodeName = "ExecuteOnAllSegments";
		private static GPExecuteOnAllSegments.NodeFactory factory = null;
		/// <summary>
		/// Value reported by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723827910195L;

		/// <summary>
		/// Validation runs first in the initializer, so a null child of any of the four throws
		/// before the base constructor stores Execute and On.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPExecuteOnAllSegments(Miberia.AnsiSql.AST.SqlKeyword execute, Miberia.AnsiSql.AST.SqlKeyword on, SqlKeyword all, GPKeyword segments)
			: this(GPExecuteOnAllSegments.MemberValidation(execute, on, all, segments) ? execute : null, on, all, segments, 0)
		{
		}

		/// <summary>
		/// Reports the first null child in the order Execute, On, All, Segments. For example, if on
		/// and segments are both null, ParamName is "On".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword execute, Miberia.AnsiSql.AST.SqlKeyword on, SqlKeyword all, GPKeyword segments)
		{
			var memberName = (execute == null) ? "Execute" : (on == null) ? "On" : (all == null) ? "All" : (segments == null) ? "Segments" : null;
			if (memberName != null)
			{
				throw new System.ArgumentNullException(memberName, "GPExecuteOnAllSegments must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The dummy int selects the unchecked path. Execute and On go to the base constructor, and
		/// only All and Segments are stored here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPExecuteOnAllSegments(Miberia.AnsiSql.AST.SqlKeyword execute, Miberia.AnsiSql.AST.SqlKeyword on, SqlKeyword all, GPKeyword segments, int __filler)
			: base(execute, on, 0)
		{
			this.All = all;
			this.Segments = segments;
		}

		/// <summary>
		/// Validating constructor that also carries a source location through to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPExecuteOnAllSegments(Miberia.AnsiSql.AST.SqlKeyword execute, Miberia.AnsiSql.AST.SqlKeyword on, SqlKeyword all, GPKeyword segments, ref LocationInfo locationInfo)
			: this(ref locationInfo, (GPExecuteOnAllSegments.MemberValidation(execute, on, all, segments) ? execute : null), on, all, segments)
		{
		}

		[ExcludeFromCodeCoverage]
		protected GPExecuteOnAllSegments(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword execute, Miberia.AnsiSql.AST.SqlKeyword on, SqlKeyword all, GPKeyword segments)
			: base(ref locationInfo, execute, on)
		{
			this.All = all;
			this.Segments = segments;
		}

		[ExcludeFromCodeCoverage]
		protected GPExecuteOnAllSegments(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal GPExecuteOnAllSegments(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node: the base receives isError true and all four children remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal GPExecuteOnAllSegments(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected GPExecuteOnAllSegments(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return GPConstants.ExecuteOnAllSegments;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots 0 and 1 read the inherited Execute and On, and slots 2 and 3 read this class's
			// own fields. The total must agree with SlotCount 4.
			switch (index)
			{
				case 0:
					return slot.Fill(this.Execute);
				case 1:
					return slot.Fill(this.On);
				case 2:
					return slot.Fill(this.All);
				case 3:
					return slot.Fill(this.Segments);
			}
			// Any index outside 0 to 3 throws.
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<GPExecuteOnAllSegments, GPExecuteOnAllSegments.Builder> Factory
		{
			get
			{
				// Created on first access and cached in the static field.
				return GPExecuteOnAllSegments.factory ?? (GPExecuteOnAllSegments.factory = new GPExecuteOnAllSegments.NodeFactory());
			}
		}

		/// <summary>
		/// Lets code holding only a GPExecuteOnClause obtain a copy of this exact subtype.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override GPExecuteOnClause CopyExecuteOnClause(ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public GPExecuteOnAllSegments Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Reuses all four child references, then links the copy to this node through
			// TrackCopy.
			GPExecuteOnAllSegments gPExecuteOnAllSegments = GPEmit.Instance.CreateExecuteOnAllSegments(this.Execute, this.On, this.All, this.Segments);
			base.TrackCopy(gPExecuteOnAllSegments, trackerTokenSource);
			return gPExecuteOnAllSegments;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, inherited or not, is passed through ctx.Apply before the node is
			// rebuilt.
			return GPEmit.Instance.CreateExecuteOnAllSegments(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Execute), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.On), ctx.Apply<SqlKeyword>(this.All), ctx.Apply<GPKeyword>(this.Segments));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<GPExecuteOnAllSegments, GPExecuteOnAllSegments.Builder>
		{
			protected override GPExecuteOnAllSegments CreateErrorNode(ref LocationInfo location)
			{
				return new GPExecuteOnAllSegments(ref location);
			}

			protected override GPExecuteOnAllSegments CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPExecuteOnAllSegments(text);
			}

			public override GPExecuteOnAllSegments.Builder CreateBuilder(GPExecuteOnAllSegments node)
			{
				return new GPExecuteOnAllSegments.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPExecuteOnAllSegments>
		{
			public override long Key
			{
				get
				{
					return GPExecuteOnAllSegments.uniqueKey;
				}
			}

			/// <summary>
			/// Writes the inherited children first, then the own ones, in slot order. CreateObject
			/// depends on this order for its four casts.
			/// </summary>
			protected override void WriteChildren(GPExecuteOnAllSegments node, SerializerContext ctx)
			{
				ctx.Write(node.Execute);
				ctx.Write(node.On);
				ctx.Write(node.All);
				ctx.Write(node.Segments);
			}

			protected override GPExecuteOnAllSegments CreateObject(SerializerContext ctx)
			{
				// Uses the unchecked constructor, so null children read from the stream are
				// accepted as they are.
				return new GPExecuteOnAllSegments
				(
					(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
					(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(GPKeyword)ctx.Read(),
					0
				);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<GPExecuteOnAllSegments>
		{
			public Builder(GPExecuteOnAllSegments origin = null)
				: base(origin)
			{
			}

			public override int TypeId
			{
				get
				{
					return GPConstants.ExecuteOnAllSegments;
				}
			}

			protected override GPExecuteOnAllSegments BuildImpl()
			{
				// A builder seeded from an existing node returns a tracked copy of it.
				if (base.Origin != null)
				{
					return base.Origin.Copy(base.CopyTrackerToken);
				}
				try
				{
					// Only comments are supplied. An ArgumentNullException during creation is
					// turned into the base builder's missing-member exception.
					return GPEmit.Instance.ExecuteOnAllSegments(base.Comments);
				}
				catch (System.ArgumentNullException innerException)
				{
					throw base.GetMissingMemberException(innerException);
				}
			}
		}
	}
}

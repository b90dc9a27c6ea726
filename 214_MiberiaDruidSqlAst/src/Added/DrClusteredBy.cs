// Added: the first commit uses this node class (DrEmit.CreateClusteredBy, DrConstants.ClusteredBy, DrExtent.DrClusteredBy, the
// delegate provider, the matcher factory, the parser (122) and the converter (087)) but does not hold it;
// written from its callers, in the form of the other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Druid.Sql.Ast
{
	/// <summary>
	/// CLUSTERED BY expr, ... of a Druid INSERT or REPLACE.
	/// </summary>
	public class DrClusteredBy : DrCompound
	{
		/// <summary>
		/// Clustered and By are the fixed keyword tokens; Exprs is the comma-separated expression
		/// list. It is the only member the Builder and Copy let callers change.
		/// </summary>
		public readonly DrKeyword Clustered;
		public readonly SqlKeyword By;
		public readonly Sequence<SqlExpr, SqlComma> Exprs;

		public const string NodeName = "ClusteredBy";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer Key, so serialized streams can tell this node kind apart from
		/// others. It must stay distinct from every other node's key.
		/// </summary>
		private const long uniqueKey = 639276725214000002L;

		/// <summary>
		/// MemberValidation runs in the constructor initializer, before any base constructor. It
		/// either throws or returns true, so the conditional always passes clustered through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DrClusteredBy(DrKeyword clustered, SqlKeyword by, Sequence<SqlExpr, SqlComma> exprs)
			: this(MemberValidation(clustered, by, exprs) ? clustered : null, by, exprs, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(DrKeyword clustered, SqlKeyword by, Sequence<SqlExpr, SqlComma> exprs)
		{
			// For example, clustered set with by and exprs both null gives "By".
			string missing =
				clustered == null ? "Clustered" :
				by == null ? "By" :
				exprs == null ? "Exprs" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "DrClusteredBy must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores the members without checking them. The serializer's CreateObject relies on this.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrClusteredBy(DrKeyword clustered, SqlKeyword by, Sequence<SqlExpr, SqlComma> exprs, int __filler)
			: base(0)
		{
			Clustered = clustered;
			By = by;
			Exprs = exprs;
		}

		[ExcludeFromCodeCoverage]
		internal DrClusteredBy(DrKeyword clustered, SqlKeyword by, Sequence<SqlExpr, SqlComma> exprs, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(clustered, by, exprs) ? clustered : null, by, exprs)
		{
		}

		/// <summary>
		/// Same as the filler constructor but keeps source location; false marks the node as not an
		/// error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrClusteredBy(ref LocationInfo locationInfo, DrKeyword clustered, SqlKeyword by, Sequence<SqlExpr, SqlComma> exprs)
			: base(ref locationInfo, false)
		{
			Clustered = clustered;
			By = by;
			Exprs = exprs;
		}

		/// <summary>
		/// Error-node form: no members are assigned, so Clustered, By and Exprs stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrClusteredBy(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal DrClusteredBy(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Used by NodeFactory for error nodes; it always passes isError as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DrClusteredBy(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected DrClusteredBy(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => DrConstants.ClusteredBy;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 3.
			switch (index)
			{
				case 0:
					return slot.Fill(Clustered);
				case 1:
					return slot.Fill(By);
				case 2:
					// The sequence fills the third slot itself rather than through slot.Fill.
					return Exprs.Fill(ref slot);
				default:
					// Any index outside 0 to 2 throws.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<DrClusteredBy, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DrClusteredBy Copy(Sequence<SqlExpr, SqlComma> exprs = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Goes through DrEmit, so the copy is built the same way as a new node; a null exprs
			// argument keeps the current list.
			var copy = DrEmit.Instance.CreateClusteredBy(Clustered, By, exprs ?? Exprs);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, the replacer context is applied to the keyword tokens too, so they can
			// be swapped as well.
			return DrEmit.Instance.CreateClusteredBy(ctx.Apply(Clustered), ctx.Apply(By), ctx.Apply(Exprs));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<DrClusteredBy, Builder>
		{
			protected override DrClusteredBy CreateErrorNode(ref LocationInfo location)
			{
				return new DrClusteredBy(ref location);
			}

			protected override DrClusteredBy CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new DrClusteredBy(text);
			}

			public override Builder CreateBuilder(DrClusteredBy node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<DrClusteredBy>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(DrClusteredBy node, SerializerContext ctx)
			{
				// The write order Clustered, By, Exprs must match the read order in CreateObject.
				ctx.Write(node.Clustered);
				ctx.Write(node.By);
				node.Exprs.Serialize(ctx);
			}

			protected override DrClusteredBy CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new DrClusteredBy((DrKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<DrClusteredBy>
		{
			private Sequence<SqlExpr, SqlComma> exprs;

			/// <summary>
			/// Seeded with the origin's Exprs so that BuildImpl reproduces it unless Exprs is set.
			/// </summary>
			public Builder(DrClusteredBy origin = null) : base(origin)
			{
				if (origin != null)
				{
					exprs = origin.Exprs;
				}
			}

			public override int TypeId => DrConstants.ClusteredBy;

			public Sequence<SqlExpr, SqlComma> Exprs
			{
				get => exprs;
				set
				{
					exprs = value;
					// Marks the builder as changed; the keyword tokens have no setter.
					SetModified();
				}
			}

			protected override DrClusteredBy BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin the keyword tokens are reused and a null exprs keeps the
					// origin's list.
					return Origin.Copy(exprs, CopyTrackerToken);
				}
				try
				{
					// Without an origin the node is built from exprs and the builder's Comments.
					// An ArgumentNullException from this call is rethrown through
					// GetMissingMemberException.
					return DrEmit.Instance.ClusteredBy(exprs, Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}

// Added: the first commit uses this node class (OraEmit's factories, the delegate provider, the AMG
// matchers, the parser and callers take it) but does not hold it; written from its callers, in the form of
// the other node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// PARALLEL_ENABLE [(PARTITION argument BY ...)] of a PL/SQL function heading.
	/// </summary>
	public class OraPlParallelEnableClause : OraPlPropertyClause
	{
		/// <summary>
		/// Only Parallel_enable is required. The two parentheses and the PARTITION part are
		/// Options, and any of them may be empty.
		/// </summary>
		public readonly OraKeyword Parallel_enable;
		public readonly Option<SqlPunctuator> Lpar;
		public readonly Option<OraPlPartitionArgumentBy> PartitionArg;
		public readonly Option<SqlPunctuator> Rpar;

		public new const string NodeName = "PlParallelEnableClause";
		/// <summary>
		/// Holds the NodeFactory once Factory is first read, so later reads return the same
		/// instance.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serializer identity for this node type. It must stay the same for stored data to load
		/// and must not collide with another node type's key.
		/// </summary>
		private const long uniqueKey = 639371900972226845L;

		/// <summary>
		/// The validation is placed inside the initializer's argument. MemberValidation either
		/// throws or yields true, so the ternary forwards parallel_enable, and only then does the
		/// int overload assign the four fields.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlParallelEnableClause(OraKeyword parallel_enable, Option<SqlPunctuator> lpar, Option<OraPlPartitionArgumentBy> partitionArg, Option<SqlPunctuator> rpar) : this(MemberValidation(parallel_enable, lpar, partitionArg, rpar) ? parallel_enable : default(OraKeyword), lpar, partitionArg, rpar, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword parallel_enable, Option<SqlPunctuator> lpar, Option<OraPlPartitionArgumentBy> partitionArg, Option<SqlPunctuator> rpar)
		{
			// Parallel_enable is the only member checked. An empty Option is not null, so a clause
			// holding just the keyword passes.
			string missingMember =
				parallel_enable == null ? "Parallel_enable" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraPlParallelEnableClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter exists only to tell this overload apart from the validating one.
		/// CreateObject in Serializer calls it with 0, so no null check runs when reading.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlParallelEnableClause(OraKeyword parallel_enable, Option<SqlPunctuator> lpar, Option<OraPlPartitionArgumentBy> partitionArg, Option<SqlPunctuator> rpar, int __filler) : base(0)
		{
			Parallel_enable = parallel_enable;
			Lpar = lpar;
			PartitionArg = partitionArg;
			Rpar = rpar;
		}

		/// <summary>
		/// Validating counterpart that also records the given source location. The same
		/// MemberValidation runs before any field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlParallelEnableClause(OraKeyword parallel_enable, Option<SqlPunctuator> lpar, Option<OraPlPartitionArgumentBy> partitionArg, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(parallel_enable, lpar, partitionArg, rpar) ? parallel_enable : default(OraKeyword), lpar, partitionArg, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlParallelEnableClause(ref LocationInfo locationInfo, OraKeyword parallel_enable, Option<SqlPunctuator> lpar, Option<OraPlPartitionArgumentBy> partitionArg, Option<SqlPunctuator> rpar) : base(ref locationInfo, false)
		{
			Parallel_enable = parallel_enable;
			Lpar = lpar;
			PartitionArg = partitionArg;
			Rpar = rpar;
		}

		/// <summary>
		/// The base constructor receives the isError flag as given. The location-only overload
		/// below passes true, and it and the text overload are the ones NodeFactory uses for error
		/// nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlParallelEnableClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraPlParallelEnableClause(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraPlParallelEnableClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlParallelEnableClause(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.PlParallelEnableClause;

		/// <summary>
		/// Slots 1 to 3 fill through their Options, so any of them can be empty while slot 0 holds
		/// the keyword on a validated node. The order matches WriteChildren and SlotCount 4.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Parallel_enable);
				case 1: return Lpar.Fill(ref slot);
				case 2: return PartitionArg.Fill(ref slot);
				case 3: return Rpar.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		/// <summary>
		/// Returns the shared NodeFactory, whose CreateErrorNode overloads and CreateBuilder give
		/// error nodes and builders for this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraPlParallelEnableClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Each null argument keeps this node's Option in that position, and a supplied one
		/// replaces it. For example, Copy(partitionArg: x) keeps Lpar and Rpar and takes x.
		/// Parallel_enable always comes from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlParallelEnableClause Copy(Option<SqlPunctuator>? lpar = null, Option<OraPlPartitionArgumentBy>? partitionArg = null, Option<SqlPunctuator>? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraPlParallelEnableClause copy = OraEmit.Instance.CreatePlParallelEnableClause(Parallel_enable, lpar ?? Lpar, partitionArg ?? PartitionArg, rpar ?? Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// All four children are passed through ctx.Apply in slot order, and the replacement
			// node is created by OraEmit from what Apply returns.
			return OraEmit.Instance.CreatePlParallelEnableClause(ctx.Apply(Parallel_enable), ctx.Apply(Lpar), ctx.Apply(PartitionArg), ctx.Apply(Rpar));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlParallelEnableClause, Builder>
		{
			protected override OraPlParallelEnableClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraPlParallelEnableClause(ref location);
			}

			protected override OraPlParallelEnableClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPlParallelEnableClause(text);
			}

			public override Builder CreateBuilder(OraPlParallelEnableClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraPlParallelEnableClause>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraPlParallelEnableClause node, SerializerContext ctx)
			{
				ctx.Write<OraKeyword>(node.Parallel_enable);
				// The keyword is written first, then the three Options in slot order, each through
				// its own Serialize. CreateObject reads them back with Option.Read in that same
				// order.
				node.Lpar.Serialize(ctx);
				node.PartitionArg.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}

			protected override OraPlParallelEnableClause CreateObject(SerializerContext ctx)
			{
				return new OraPlParallelEnableClause((OraKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Option<OraPlPartitionArgumentBy>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPlParallelEnableClause>
		{
			private OraKeyword parallel_enable;
			private Option<SqlPunctuator> lpar;
			private Option<OraPlPartitionArgumentBy> partitionArg;
			private Option<SqlPunctuator> rpar;

			public Builder(OraPlParallelEnableClause origin = null) : base(origin)
			{
				// Starting from an origin copies its keyword and all three Options. Otherwise
				// every field waits for a setter.
				if (origin != null)
				{
					parallel_enable = origin.Parallel_enable;
					lpar = origin.Lpar;
					partitionArg = origin.PartitionArg;
					rpar = origin.Rpar;
				}
			}

			public override int TypeId => OraConstants.PlParallelEnableClause;

			public OraKeyword Parallel_enable
			{
				get => parallel_enable;
				set
				{
					// Each setter refuses changes through CheckReadOnly first and only marks the
					// builder modified after storing the value.
					CheckReadOnly();
					parallel_enable = value;
					SetModified();
				}
			}

			public Option<SqlPunctuator> Lpar
			{
				get => lpar;
				set
				{
					CheckReadOnly();
					lpar = value;
					SetModified();
				}
			}

			public Option<OraPlPartitionArgumentBy> PartitionArg
			{
				get => partitionArg;
				set
				{
					CheckReadOnly();
					partitionArg = value;
					SetModified();
				}
			}

			public Option<SqlPunctuator> Rpar
			{
				get => rpar;
				set
				{
					CheckReadOnly();
					rpar = value;
					SetModified();
				}
			}

			protected override OraPlParallelEnableClause BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, Copy gets all three builder Options as values, so each one
					// replaces the origin's, while Parallel_enable stays the origin's.
					return Origin.Copy(lpar, partitionArg, rpar, CopyTrackerToken);
				}
				try
				{
					// Without an origin, only parallel_enable must have been set, and the Options
					// are passed as they stand.
					return OraEmit.Instance.CreatePlParallelEnableClause(parallel_enable, lpar, partitionArg, rpar);
				}
				catch (ArgumentNullException exception)
				{
					// A null-argument failure during creation surfaces as
					// GetMissingMemberException's error instead of the raw exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}

/*
 * Models the ALL keyword of a Transact-SQL partition clause as an immutable compound node with one
 * SqlKeyword child. The internal constructors reject a null keyword and then delegate to protected
 * constructors that store it. Error constructors build placeholder nodes from a location or from
 * raw text. The slot accessors expose the keyword as child 0, the nested serializer writes and
 * reads that single child, and the builder either copies an origin node or asks TSqlEmit for a new
 * one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast
{

	/// <summary>
	/// TSqlPartitionAll represents ALL in a partition <br/>
	/// Type: Compound
	/// </summary>
	public class TSqlPartitionAll : TSqlCompound
	{
		/// <summary>
		/// All<br/>
		/// Type: SqlKeyword
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword All;
		public const string NodeName = "PartitionAll";

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes all
		/// through unchanged; the trailing 0 only selects the protected overload that stores the
		/// field without checking.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlPartitionAll(Miberia.AnsiSql.AST.SqlKeyword all) : this(MemberValidation(all) ? all : null, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException with parameter name "All" when the keyword is null.
		/// Returning true lets callers run the check inside a constructor initializer, before any
		/// field is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword all)
		{
			var paramName = all == null ? nameof(All) : default;
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName,
					$"{nameof(TSqlPartitionAll)} must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Stores the keyword with no null check; the serializer calls this overload directly,
		/// skipping MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlPartitionAll(Miberia.AnsiSql.AST.SqlKeyword all, int __filler) : base(0)
		{
			this.All = all;
		}


		/// <summary>
		/// Location-aware form of the validating constructor: the check runs first, then the
		/// arguments are handed on in swapped order to reach the storing overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlPartitionAll(Miberia.AnsiSql.AST.SqlKeyword all, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(all) ? all : null)
		{
		}

		/// <summary>
		/// Passing isError false to the base marks a well-formed node spanning locationInfo.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlPartitionAll(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword all) : base(ref locationInfo, false)
		{
			this.All = all;
		}
		[ExcludeFromCodeCoverage]
		protected TSqlPartitionAll(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal TSqlPartitionAll(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <summary>
		/// Error node for a location: the base receives isError true and All is never assigned, so
		/// it stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlPartitionAll(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected TSqlPartitionAll(PlainAtom node) : base(node)
		{
		}




		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.PartitionAll; }
		}

		/// <summary>
		/// Index 0 is the keyword; any other index, including a negative one, throws
		/// ArgumentException. This must stay in step with SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.All);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		/// <summary>
		/// The factory is created on the first read and cached in the static field, so later reads
		/// return the same NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlPartitionAll, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		private static NodeFactory factory;

		private class NodeFactory : Factory<TSqlPartitionAll, Builder>
		{

			[ExcludeFromCodeCoverage]
			protected override TSqlPartitionAll CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlPartitionAll(ref location);
			}
			[ExcludeFromCodeCoverage]
			protected override TSqlPartitionAll CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlPartitionAll(text);
			}
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(TSqlPartitionAll node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Rebuilds the node through TSqlEmit from the current keyword, then records the copy with
		/// TrackCopy using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlPartitionAll Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TSqlEmit.Instance.CreatePartitionAll(this.All);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}




		/// <summary>
		/// Runs the replacer on the single child and emits a new node from the result.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreatePartitionAll(ctx.Apply(this.All));
		}

		/// <summary>
		/// Returned by Serializer.Key to identify this node type when serializing.
		/// </summary>
		private const long uniqueKey = 639276723842540938L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlPartitionAll>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TSqlPartitionAll node, SerializerContext ctx)
			{
				ctx.Write(node.All);
			}

			/// <summary>
			/// Reads the one child that WriteChildren wrote, and builds the node through the
			/// unchecked overload.
			/// </summary>
			protected override TSqlPartitionAll CreateObject(SerializerContext ctx)
			{
				return new TSqlPartitionAll((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlPartitionAll>
		{
			[ExcludeFromCodeCoverage]
			public Builder(TSqlPartitionAll origin = null) : base(origin)
			{
			}

			public override int TypeId
			{
				get { return TSqlConstants.PartitionAll; }
			}


			/// <summary>
			/// With an origin, the builder returns a tracked copy of it. Without one, TSqlEmit
			/// builds the node from the collected comments alone, and any ArgumentNullException is
			/// rethrown through GetMissingMemberException.
			/// </summary>
			protected override TSqlPartitionAll BuildImpl()
			{
				var origin = this.Origin;
				if (origin != null)
				{
					return origin.Copy(CopyTrackerToken);
				}

				try
				{
					return TSqlEmit.Instance.PartitionAll(this.Comments);
				}

				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

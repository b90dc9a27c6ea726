/*
 * Represents a T-SQL FOR REPLICATION clause as a syntax tree node holding two keyword children,
 * For then Replication. The internal constructors reject null children before chaining to
 * protected constructors that store them, while the error constructors build nodes flagged as
 * errors from a location or from raw text. Children are exposed in a fixed order through GetSlot.
 * They are copied or rewritten through TSqlEmit, serialized by the nested Serializer in that same
 * order, and produced either from scratch or from an existing node by the nested Builder.
 */
using System;
using System.Security.Permissions;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// FOR REPLICATION
	/// </summary>
	public class TSqlForReplicationClause : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, ISqlOrderSensitiveOption, ITSqlAst
	{
		/// <summary>
		/// First child, slot 0; it is not null on nodes built through the validating constructors,
		/// but error nodes leave it unset.
		/// </summary>
		public readonly SqlKeyword For;
		public readonly TSqlKeyword Replication;

		public const string NodeName = "ForReplicationClause";

		private static readonly Zenletia.Common.Nil InitToken;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		internal TSqlForReplicationClause(SqlKeyword @for, TSqlKeyword replication)
            : this(MemberValidation(@for, replication)? @for : null, replication, 0)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @for, TSqlKeyword replication)
        {
            // Picks the name of the first null member, checking For before Replication, so with
            // both null the exception names For.
            var validationError=
            @for == null? "For":
            replication == null? "Replication": 
            null;
            if (validationError != null)
            {
                throw new ArgumentNullException(validationError, "TSqlForReplicationClause must not contain null members.");
            }
            return true;
        }
		/// <summary>
		/// Stores the children without null checks; the int parameter only separates this overload
		/// from the validating one, and the serializer calls it directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected TSqlForReplicationClause(SqlKeyword @for, TSqlKeyword replication, int __filler) : base(0) 
		{
			// Discarded read of InitToken; the static constructor, which sets it from
			// TSqlLanguageServices.InitToken, runs before any instance is created.
			_ = InitToken;
			For = @for;
			Replication = replication;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		internal TSqlForReplicationClause(SqlKeyword @for, TSqlKeyword replication, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@for, replication)? @for : null , replication)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected TSqlForReplicationClause(ref LocationInfo locationInfo, SqlKeyword @for, TSqlKeyword replication) : base(ref locationInfo, false) 
		{
			_ = InitToken;
			For = @for;
			Replication = replication;
		}
		/// <summary>
		/// Builds a node with no children, so For and Replication stay null and code reading slots
		/// must allow for that.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected TSqlForReplicationClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
			_ = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected internal TSqlForReplicationClause(Sequence<PlainAtom> text) : base(text) 
		{
			_ = InitToken;
		}
		/// <summary>
		/// Used by NodeFactory.CreateErrorNode; passes isError true to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected internal TSqlForReplicationClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
		{
			_ = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected TSqlForReplicationClause(PlainAtom node) : base(node) 
		{
			_ = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected override int AstType { get { return TSqlConstants.ForReplicationClause; } }
		/// <summary>
		/// Maps index 0 to For and 1 to Replication; any other index throws, so SlotCount has to
		/// stay 2 to match.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(For);
			if (index == 1) return slot.Fill(Replication);
			throw new ArgumentException("Index out of bounds");
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected override int SlotCount { get { return 2; } }
		private static Factory<TSqlForReplicationClause, Builder> factory;
		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		public static Factory<TSqlForReplicationClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		private class NodeFactory : Factory<TSqlForReplicationClause, Builder>
		{
			protected override TSqlForReplicationClause CreateErrorNode(ref LocationInfo location) { return new TSqlForReplicationClause(ref location); }
			protected override TSqlForReplicationClause CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlForReplicationClause(text); }
			public override Builder CreateBuilder(TSqlForReplicationClause node) { return new Builder(node); }
		}
		/// <summary>
		/// Builds a fresh node from the same two children through TSqlEmit, then TrackCopy links
		/// the result to this node using the optional token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		public TSqlForReplicationClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TSqlForReplicationClause res = TSqlEmit.Instance.CreateForReplicationClause(For, Replication);
			TrackCopy(res, trackerTokenSource);
			return res;
		}
		/// <summary>
		/// Applies the replacer to each child and builds a new node from the results instead of
		/// changing this one.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateForReplicationClause(ctx.Apply(For), ctx.Apply(Replication));
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
		static TSqlForReplicationClause()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}
		private const long uniqueKey = 639276723842149076L;
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so a composition container can find it;
		/// Key reports uniqueKey to identify this node type.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		internal class Serializer : CompoundSerializer<TSqlForReplicationClause>
		{
			public override long Key { get {
				return uniqueKey;
			}}
			protected override void WriteChildren(TSqlForReplicationClause node, SerializerContext ctx)
			{
				ctx.Write(node.For);
				ctx.Write(node.Replication);
			}
			protected override TSqlForReplicationClause CreateObject(SerializerContext ctx)
			{
				// Reads the children in the order WriteChildren wrote them, For then Replication,
				// and uses the non-validating constructor.
				return new TSqlForReplicationClause((SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), 0);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		public class Builder : CompoundBuilder<TSqlForReplicationClause> 
		{
			public Builder(TSqlForReplicationClause origin = null) : base(origin) {}
			public override int TypeId { get { return TSqlConstants.ForReplicationClause; } }
			/// <summary>
			/// With an origin, returns a copy tagged with the builder's tracker token; otherwise
			/// asks TSqlEmit for a new clause carrying the collected comments, turning an
			/// ArgumentNullException into the base builder's missing-member exception.
			/// </summary>
			protected override TSqlForReplicationClause BuildImpl()
			{
				if (Origin != null) 
				{ 
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.ForReplicationClause(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}

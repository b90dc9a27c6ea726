/*
 * Represents the T-SQL trigger scope ON ALL SERVER as a syntax-tree node. The On keyword lives in
 * the base SqlBaseTriggerOnClause, while All and Server are stored here, and GetSlot exposes the
 * three keywords in that order. The static constructor reads TSqlLanguageServices.InitToken, which
 * makes the runtime initialize TSqlLanguageServices before this type is used. The internal
 * constructors check all three keywords for null and then hand off to protected constructors that
 * pass On to the base. Copy, Replace, the private NodeFactory, Builder and the Serializer follow
 * the same pattern as the other node types, with the three keywords written and read in order.
 */
using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// A <see cref="SqlBaseTriggerOnClause"/> scoping a trigger to the whole server.
	/// </summary>
	/// <remarks>
	/// Grammar:
	/// <code>
	/// TriggerOnAllServerClause =
	///     On=´ON´
	///     All=´ALL´
	///     Server=´SERVER´
	/// results in nodes of type {@ref T:TSqlTriggerOnAllServerClause}.
	/// </code>
	/// </remarks>
	public class TSqlTriggerOnAllServerClause : SqlBaseTriggerOnClause, ITSqlAst
	{
		#region Children

		/// <summary>
		/// The After attribute places All after the base class's On keyword, and Server after All,
		/// matching the grammar's order.
		/// </summary>
		[Compound.After("On")]
		public readonly SqlKeyword All;

		[Compound.After("All")]
		public readonly SqlKeyword Server;

		#endregion

		#region Constants

		/// <summary>
		/// The AST type name.
		/// </summary>
		public const string NodeName = "TriggerOnAllServerClause";

		/// <summary>
		/// Serializer.Key returns this value, which tags serialized data for this node type.
		/// </summary>
		private const long uniqueKey = 639276723842431799L;

		#endregion

		#region Initialization

		private static readonly Zenletia.Common.Nil InitToken;

		/// <summary>
		/// Reading TSqlLanguageServices.InitToken here forces that type's static initialization to
		/// run before this class is used.
		/// </summary>
		static TSqlTriggerOnAllServerClause()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		#endregion

		#region Static node factory

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returns the builder for this type of TSqlAst.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlTriggerOnAllServerClause, Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		#endregion

		#region Constructor(s)

		#region TSqlTriggerOnAllServerClause(SqlKeyword on, SqlKeyword all, SqlKeyword server)

		/// <summary>
		/// All three keywords are checked before base construction; for example, with on set and
		/// all null, it throws ArgumentNullException naming "All".
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlTriggerOnAllServerClause(SqlKeyword on, SqlKeyword all, SqlKeyword server)
			: this(MemberValidation(on, all, server) ? on : null, all, server, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword on, SqlKeyword all, SqlKeyword server)
		{
			// Checks in the order On, All, Server and reports only the first null one.
			var param =
				null == on ? "On"
				: null == all ? "All"
				: null == server ? "Server"
				: null;
			if (null != param)
				throw new ArgumentNullException(param, 
					"TSqlTriggerOnAllServerClause must not contain null members.");
			
			return true;
		}

		/// <summary>
		/// The int parameter only separates this overload; On goes to the base, and this
		/// constructor stores All and Server without checking them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlTriggerOnAllServerClause(SqlKeyword on, SqlKeyword all, SqlKeyword server, int __filler)
			: base(on, 0)
		{
			_ = InitToken;
			this.All = all;
			this.Server = server;
		}

		#endregion

		#region TSqlTriggerOnAllServerClause(SqlKeyword on, SqlKeyword all, SqlKeyword server, ref LocationInfo)

		[ExcludeFromCodeCoverage]
		internal TSqlTriggerOnAllServerClause(SqlKeyword on, SqlKeyword all, SqlKeyword server, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(on, all, server) ? on : null, all, server)
		{
		}

		/// <summary>
		/// Passes the location and On to the base, then stores the remaining two keywords.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlTriggerOnAllServerClause(ref LocationInfo locationInfo, SqlKeyword on, SqlKeyword all, SqlKeyword server)
			: base(ref locationInfo, on)
		{
			_ = InitToken;
			this.All = all;
			this.Server = server;
		}

		#endregion

		#region TSqlTriggerOnAllServerClause(ref LocationInfo, bool)

		[ExcludeFromCodeCoverage]
		protected TSqlTriggerOnAllServerClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		#endregion

		#region TSqlTriggerOnAllServerClause(Sequence<PlainAtom>)

		[ExcludeFromCodeCoverage]
		protected internal TSqlTriggerOnAllServerClause(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		#endregion

		#region TSqlTriggerOnAllServerClause(ref LocationInfo)

		/// <summary>
		/// Passes true as the error flag, so On, All and Server all stay null on this error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlTriggerOnAllServerClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		#endregion

		#region TSqlTriggerOnAllServerClause(PlainAtom)

		[ExcludeFromCodeCoverage]
		protected TSqlTriggerOnAllServerClause(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		#endregion

		#endregion

		#region AST handling

		#region AstType

		/// <summary>
		/// The AST type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => TSqlConstants.TriggerOnAllServerClause;

		#endregion

		#region GetSlots

		/// <summary>
		/// The ordered enumeration of children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order On, All, Server matches SlotCount of 3 and the keyword order in the
			// grammar; any other index throws ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(this.On);
				case 1: return slot.Fill(this.All);
				case 2: return slot.Fill(this.Server);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		#endregion

		#region SlotCount

		/// <summary>
		/// The slot count.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		#endregion

		#endregion

		#region Copy

		/// <summary>
		/// Creates a copy of this instance.
		/// </summary>
		/// <returns>
		/// A deep copy of this instance.
		/// </returns>
		[ExcludeFromCodeCoverage]
		protected override SqlBaseTriggerOnClause CopyBaseTriggerOnClause(ICopyTrackerTokenSource trackerTokenSource)
		{
			// The base class's copy hook delegates to the typed Copy, so both paths produce the
			// same result.
			return Copy(trackerTokenSource);
		}

		/// <summary>
		/// Creates a copy of this instance.
		/// </summary>
		/// <returns>
		/// A deep copy of this instance.
		/// </returns>
		[ExcludeFromCodeCoverage]
		public TSqlTriggerOnAllServerClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Builds the new node from the current three keywords, then hands it and the token
			// source to TrackCopy.
			var newNode = TSqlEmit.Instance.CreateTriggerOnAllServerClause(this.On, this.All, this.Server);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		#endregion

		#region Replace
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each keyword is mapped separately through ctx.Apply, in slot order, and a new node
			// is built from the results.
			return TSqlEmit.Instance.CreateTriggerOnAllServerClause(ctx.Apply(On), ctx.Apply(All), ctx.Apply(Server));
		}
		#endregion

		#region NodeFactory

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlTriggerOnAllServerClause, Builder>
		{
			#region CreateErrorNode

			/// <summary>
			/// These hooks route the factory's error-node requests to the protected-internal error
			/// constructors.
			/// </summary>
			protected override TSqlTriggerOnAllServerClause CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlTriggerOnAllServerClause(ref location);
			}

			protected override TSqlTriggerOnAllServerClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlTriggerOnAllServerClause(text);
			}

			#endregion

			#region CreateBuilder

			public override Builder CreateBuilder(TSqlTriggerOnAllServerClause node)
			{
				return new Builder(node);
			}

			#endregion
		}

		#endregion

		#region CurrentLanguageServices
		/// <summary>
		/// Reports the T-SQL language services for this node, although its On child is declared in
		/// the base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
		#endregion

		#region Serializer


		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlTriggerOnAllServerClause>
		{
			public override long Key { get => uniqueKey; }

			protected override void WriteChildren(TSqlTriggerOnAllServerClause node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The write order On, All, Server must match the read order in CreateObject.
				ctx.Write<SqlKeyword>(node.On);
				ctx.Write<SqlKeyword>(node.All);
				ctx.Write<SqlKeyword>(node.Server);
			}

			protected override TSqlTriggerOnAllServerClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read returns On, the second
				// All and the third Server; this goes straight to the unchecked constructor.
				return new TSqlTriggerOnAllServerClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder

		/// <summary>
		/// Defines a modifiable {@ref T:TSqlTriggerOnAllServerClause}.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlTriggerOnAllServerClause>
		{
			#region Constructor(s)

			#region TriggerOnAllServerClauseBuilder(origin)
			public Builder(TSqlTriggerOnAllServerClause origin = null) : base(origin) { }
			#endregion
			#endregion

			#region TypeId

			public override int TypeId => TSqlConstants.TriggerOnAllServerClause;

			#endregion

			#region BuildImpl

			protected override TSqlTriggerOnAllServerClause BuildImpl()
			{
				// When the builder wraps an existing node it returns a copy of it; otherwise
				// TSqlEmit builds a node carrying the collected comments, and an
				// ArgumentNullException is rethrown as the missing-member exception.
				if (null != Origin) return Origin.Copy(CopyTrackerToken);
				try
				{
					return TSqlEmit.Instance.TriggerOnAllServerClause(comments: Comments);
				}
				catch (ArgumentNullException exc)
				{
					throw GetMissingMemberException(exc);
				}
			}
			#endregion
		}

		#endregion

	}
}

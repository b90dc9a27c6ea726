/*
 * Represents the T-SQL LOGON trigger clause as a syntax-tree node with one keyword child, Logon.
 * The internal constructors first run MemberValidation, which throws ArgumentNullException for a
 * null keyword, and then hand off to a protected constructor that stores the keyword. The other
 * constructors create error nodes from a location, raw text or a PlainAtom, and the private
 * NodeFactory returns those together with Builder instances. Tree walkers read the child through
 * GetSlot and SlotCount, Copy and Replace build new nodes through TSqlEmit, and the nested
 * Serializer writes and reads the keyword under a fixed key.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// A <see cref="ISqlTriggerClause"/> containing a logon trigger.
	/// </summary>
	/// <remarks>
	/// Grammar:
	/// <code>
	/// LogonTriggerClause =
	///     ´LOGON´
	/// </code>
	/// </remarks>
	public class TSqlLogonTriggerClause : TSqlCompound, ISqlTriggerClause
	{
		#region Children

		/// <summary>
		/// Only the non-error constructors assign this, so it stays null on nodes built from a bare
		/// location, raw text or a PlainAtom.
		/// </summary>
		public readonly SqlKeyword Logon;

		#endregion

		#region Constants

		/// <summary>
		/// The AST type name.
		/// </summary>
		public const string NodeName = "LogonTriggerClause";

		/// <summary>
		/// Serializer.Key returns this value, which tags serialized data as belonging to this node
		/// type.
		/// </summary>
		private const long uniqueKey = 639276723842429431L;

		#endregion

		#region Static node factory

		/// <summary>
		/// Created on the first read of Factory and reused on every later read.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returns the builder for this type of TSqlAst.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlLogonTriggerClause, Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		#endregion

		#region Constructor(s)

		#region TSqlLogonTriggerClause(SqlKeyword logon)

		/// <summary>
		/// Validation runs inside the constructor initializer, before base construction, so a null
		/// logon throws ArgumentNullException with parameter name "Logon" and the ternary's null
		/// branch is never used.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlLogonTriggerClause(SqlKeyword logon)
			: this(MemberValidation(logon) ? logon : null, 0)
		{
		}

		/// <summary>
		/// Returns true or throws; the bool result is what lets the check sit inside a
		/// constructor-initializer expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword logon)
		{
			// Holds the name of the first null member, or null when every member is present.
			var param =
				null == logon ? "Logon"
				: null;
			if (null != param)
				throw new ArgumentNullException(param, 
					"TSqlLogonTriggerClause must not contain null members.");
			
			return true;
		}

		/// <summary>
		/// The unused int parameter only separates this overload from the public one, and it stores
		/// the keyword without checking it; the serializer calls this constructor directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlLogonTriggerClause(SqlKeyword logon, int __filler)
			: base(0)
		{
			this.Logon = logon;
		}

		#endregion

		#region TSqlLogonTriggerClause(SqlKeyword logon, ref LocationInfo)

		/// <summary>
		/// Runs the same check, then forwards to the protected overload; the two take their
		/// parameters in opposite order, which keeps their signatures distinct.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlLogonTriggerClause(SqlKeyword logon, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(logon) ? logon : null)
		{
		}

		/// <summary>
		/// Passes false to the base, marking this as a regular node rather than an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlLogonTriggerClause(ref LocationInfo locationInfo, SqlKeyword logon)
			: base(ref locationInfo, false)
		{
			this.Logon = logon;
		}

		#endregion

		#region TSqlLogonTriggerClause(ref LocationInfo, bool)

		[ExcludeFromCodeCoverage]
		protected TSqlLogonTriggerClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		#endregion

		#region TSqlLogonTriggerClause(Sequence<PlainAtom>)

		[ExcludeFromCodeCoverage]
		protected internal TSqlLogonTriggerClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		#endregion

		#region TSqlLogonTriggerClause(ref LocationInfo)

		/// <summary>
		/// Passes true as the error flag; NodeFactory.CreateErrorNode uses this overload for a
		/// location with no parsed content.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlLogonTriggerClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		#endregion

		#region TSqlLogonTriggerClause(PlainAtom)

		[ExcludeFromCodeCoverage]
		protected TSqlLogonTriggerClause(PlainAtom node)
			: base(node)
		{
		}

		#endregion

		#endregion

		#region AST handling

		#region AstType

		/// <summary>
		/// The AST type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => TSqlConstants.LogonTriggerClause;

		#endregion

		#region GetSlots

		/// <summary>
		/// The ordered enumeration of children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
			// ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(Logon);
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
		protected override int SlotCount => 1;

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
		public TSqlLogonTriggerClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = TSqlEmit.Instance.CreateLogonTriggerClause(Logon);
			// Hands the new node and the optional token source to TrackCopy before returning it.
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		#endregion

		#region Replace
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// ctx.Apply maps the single child, and a new node is built from the result instead of
			// changing this one.
			return TSqlEmit.Instance.CreateLogonTriggerClause(ctx.Apply(Logon));
		}
		#endregion

		#region NodeFactory

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlLogonTriggerClause, Builder>
		{
			#region CreateErrorNode

			/// <summary>
			/// These hooks route the factory's error-node requests to the protected-internal error
			/// constructors.
			/// </summary>
			protected override TSqlLogonTriggerClause CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlLogonTriggerClause(ref location);
			}

			protected override TSqlLogonTriggerClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlLogonTriggerClause(text);
			}

			#endregion

			#region CreateBuilder

			public override Builder CreateBuilder(TSqlLogonTriggerClause node)
			{
				return new Builder(node);
			}

			#endregion
		}

		#endregion

		#region Serializer


		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlLogonTriggerClause>
		{
			public override long Key { get => uniqueKey; }

			protected override void WriteChildren(TSqlLogonTriggerClause node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Writes the one child; CreateObject must read it back in the same position.
				ctx.Write<SqlKeyword>(node.Logon);
			}

			protected override TSqlLogonTriggerClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new TSqlLogonTriggerClause((SqlKeyword)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder

		/// <summary>
		/// Defines a modifiable {@ref T:TSqlLogonTriggerClause}.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlLogonTriggerClause>
		{
			#region Constructor(s)

			#region LogonTriggerClauseBuilder(origin)
			public Builder(TSqlLogonTriggerClause origin = null) : base(origin) { }
			#endregion
			#endregion

			#region TypeId

			public override int TypeId => TSqlConstants.LogonTriggerClause;

			#endregion

			#region BuildImpl

			protected override TSqlLogonTriggerClause BuildImpl()
			{
				// When the builder wraps an existing node it returns a copy of it; otherwise
				// TSqlEmit builds a fresh node carrying the collected comments, and an
				// ArgumentNullException is rethrown as the base class's missing-member exception.
				if (null != Origin) return Origin.Copy(CopyTrackerToken);
				try
				{
					return TSqlEmit.Instance.LogonTriggerClause(comments: Comments);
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

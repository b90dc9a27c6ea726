/*
 * Defines an immutable node for the two keywords WITH and LOG, together with its factory,
 * serializer and builder. The internal constructors check that both keywords are non-null before
 * storing them, while the error constructors leave them null. The Builder keeps no members of its
 * own: it either copies its origin or asks TSqlEmit for a new node, passing only the collected
 * comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// Creates an immutable WithLog node to be added to a <see cref="IAST"/> tree.
	/// </summary>
	/// <remarks>
	/// This class requires a string constructor call to provide the following members that constitute the node:
	/// <list type="table">
	/// <item>
	/// <term><c><paramref name="with"/></c</term>
	/// <description><c><see cref="Miberia.AnsiSql.AST.SqlKeyword"/></c> — This member must not be <c>null</c>.</description>
	/// </item>
	/// <item>
	/// <term><c><paramref name="log"/></c</term>
	/// <description><c><see cref="Miberia.AnsiSql.AST.SqlKeyword"/></c> — This member must not be <c>null</c>.</description>
	/// </item>
	/// </list>
	/// </remarks>
	public class TSqlWithLog
		: TSqlCompound
	{
		public readonly SqlKeyword With;
		public readonly SqlKeyword Log;
		public const string NodeName = "WithLog";

		/// <remarks>
		/// This constructor should not be invoked directly. It is needed by the <see cref="Factory"/> interface.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		internal TSqlWithLog(SqlKeyword with, SqlKeyword log)
			: this(MemberValidation(with, log) ? with : null, log, 0)
		{
		}

		/// <summary>
		/// Checks With before Log, so when both are null the exception names "With"; it returns
		/// true whenever it does not throw.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword with, SqlKeyword log)
		{
			string memberWithNullValue = null;
			if (with == null) memberWithNullValue = "With";
			else if (log == null) memberWithNullValue = "Log";
			if (memberWithNullValue != null)
			throw new ArgumentNullException(memberWithNullValue, "TSqlWithLog must not contain null members.");

			return true;
		}

		/// <summary>
		/// Do not use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlWithLog(SqlKeyword with, SqlKeyword log, int __filler)
			: base(0)
		{
			// No validation happens here; CreateObject deserializes through this constructor.
			this.With = with;
			this.Log = log;
		}

		/// <remarks>
		/// This constructor should not be invoked directly. It is needed by the <see cref="Factory"/> interface.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		internal TSqlWithLog(SqlKeyword with, SqlKeyword log, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(with, log) ? with : null, log) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlWithLog(ref LocationInfo locationInfo, SqlKeyword with, SqlKeyword log)
			: base(ref locationInfo, false)
		{
			this.With = with;
			this.Log = log;
		}

		/// <summary>
		/// Passes isError to the base without setting With or Log, so both remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlWithLog(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlWithLog(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node for a source location; With and Log stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlWithLog(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlWithLog(PlainAtom node)
			:base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.WithLog; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is With and slot 1 is Log, matching SlotCount of 2; any other index throws
			// ArgumentException.
			return
				index == 0? slot.Fill(this.With): 
				index == 1? slot.Fill(this.Log): 
				throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount 
		{
			get	{ return 2; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory
			: Factory<TSqlWithLog, Builder>
		{
			protected override TSqlWithLog CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlWithLog(ref location);
			}

			protected override TSqlWithLog CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlWithLog(text);
			}

			public override Builder CreateBuilder(TSqlWithLog node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Filled on the first read of Factory and reused on every later read.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlWithLog, Builder> Factory 
		{
			get	{ return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer
			: CompoundSerializer<TSqlWithLog>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order must match CreateObject, which reads With first and then Log.
			/// </summary>
			protected override void WriteChildren(TSqlWithLog node, SerializerContext ctx)
			{
				ctx.Write(node.With);
				ctx.Write(node.Log);
			}

			protected override TSqlWithLog CreateObject(SerializerContext ctx)
			{
				return new TSqlWithLog((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder
			: CompoundBuilder<TSqlWithLog>
		{
			/// <summary>
			/// Nothing is copied from the origin because the node has no editable members;
			/// BuildImpl takes both keywords from Origin or from TSqlEmit.
			/// </summary>
			public Builder(TSqlWithLog origin = null)
				:base(origin)
			{
			}

			public override int TypeId
			{
				get { return TSqlConstants.WithLog; }
			}

			protected override TSqlWithLog BuildImpl()
			{
				if (Origin != null)
				{
					// Copying the origin keeps both keywords and records the copy under
					// CopyTrackerToken.
					return Origin.Copy(CopyTrackerToken);
				}
				else
				{
					try
					{
						// Only Comments are passed, so the keywords come from TSqlEmit; an
						// ArgumentNullException from it is rewrapped as a missing-member error.
						return TSqlEmit.Instance.WithLog(Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}

		#region Misc
		[ExcludeFromCodeCoverage]
		public TSqlWithLog Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Builds a node from the same two keywords through TSqlEmit and then records it with
			// TrackCopy using the optional token source.
			var copy = TSqlEmit.Instance.CreateWithLog(this.With, this.Log);
			base.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each keyword goes through the replacer context in slot order before the new node is
			// created.
			return TSqlEmit.Instance.CreateWithLog(
				ctx.Apply(this.With),
				ctx.Apply(this.Log));
		}

		const long uniqueKey = 639276723842625924;
		#endregion
	}
}

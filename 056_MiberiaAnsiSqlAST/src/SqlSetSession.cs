/*
 * Defines the syntax-tree node holding a Set keyword followed by a Session keyword. The internal
 * constructors require both keywords, the node exposes them as two slots, and the serializer
 * writes and reads them Set first, then Session. Copy and Replace rebuild the node through
 * SqlEmit. The nested Builder either copies an origin node or asks SqlEmit for a new node built
 * from its Comments alone.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public class SqlSetSession
		: SqlSetSessionAbstract
	{
		
		public readonly SqlKeyword Set;
		
		public readonly SqlKeyword Session;
		
		public const string NodeName = "SetSession";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723486033757L;
		
		/// <exception cref="System.ArgumentNullException" />
		[ExcludeFromCodeCoverage]
		internal SqlSetSession(
			SqlKeyword set, 
			SqlKeyword session)
			: this(
				MemberValidation(set, session) ? set : null, 
				session, 
				0)
		{
		}
		/// <summary>
		/// Checks Set before Session, so when both are null the exception names Set; it returns
		/// true or throws, so the calling conditional always forwards the original set keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword set, 
			SqlKeyword session)
		{
			string missingMemberName =
				(set == null) ? "Set"
				: (session == null) ? "Session"
				: null;

			if (missingMemberName != null)
				throw new ArgumentNullException(
					missingMemberName, 
					"SqlSetSession must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Non-validating constructor selected by the int parameter; the serializer's CreateObject
		/// uses it, so deserialized nodes skip the null checks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlSetSession(
			SqlKeyword set, 
			SqlKeyword session,
			int __filler)
			: base(0)
		{
			this.Set = set;
			this.Session = session;
		}
		
		[ExcludeFromCodeCoverage]
		internal SqlSetSession(
			SqlKeyword set, 
			SqlKeyword session, 
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(set, session) ? set : null, 
				session)
		{
		}
		
		/// <summary>
		/// Stores both keywords along with the location and passes false, so the node is not marked
		/// as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlSetSession(
			ref LocationInfo locationInfo,
			SqlKeyword set, 
			SqlKeyword session)
			: base(ref locationInfo, false)
		{
			this.Set = set;
			this.Session = session;
		}

		[ExcludeFromCodeCoverage]
		protected SqlSetSession(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlSetSession(Sequence<PlainAtom> text)
			: base(text)
		{}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlSetSession(
			ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}
		
		[ExcludeFromCodeCoverage]
		protected SqlSetSession(PlainAtom node)
			: base(node)
		{}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.SetSession; }
		}

		/// <summary>
		/// Slot 0 is Set and slot 1 is Session, matching SlotCount of 2; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
				return slot.Fill(Set);
			if(index == 1)
				return slot.Fill(Session);
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SqlSetSession, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		

		/// <summary>
		/// Both keywords are reused as they are; TrackCopy records the new node as a copy of this
		/// one using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlSetSession Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateSetSession(Set, Session);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Each keyword goes through the replacer context before the node is rebuilt, so either
		/// keyword can be substituted independently.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateSetSession(
				ctx.Apply<SqlKeyword>(Set), 
				ctx.Apply<SqlKeyword>(Session));
		}
		
		
		[ExcludeFromCodeCoverage]
		class NodeFactory
			: Factory<SqlSetSession, Builder>
		{

			protected override SqlSetSession CreateErrorNode(ref LocationInfo location)
			{
				return new SqlSetSession(ref location);
			}

			protected override SqlSetSession CreateErrorNode(
				Sequence<PlainAtom> text)
			{
				return new SqlSetSession(text);
			}
			
			public override Builder CreateBuilder(SqlSetSession node)
			{
				return new Builder(node);
			}
		}
		
		
		
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer
			: Compound.CompoundSerializer<SqlSetSession>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(
				SqlSetSession node, 
				SerializerContext ctx)
			{
				ctx.Write(node.Set);
				ctx.Write(node.Session);
			}
			
			/// <summary>
			/// The constructor arguments are evaluated left to right, so the first Read yields Set
			/// and the second yields Session, mirroring the write order in WriteChildren.
			/// </summary>
			protected override SqlSetSession CreateObject(SerializerContext ctx)
			{
				return new SqlSetSession(
					(SqlKeyword)ctx.Read(), 
					(SqlKeyword)ctx.Read(), 
					0);
			}
		}
		
		
		[ExcludeFromCodeCoverage]
		public class Builder
			: CompoundBuilder<SqlSetSession>
		{
			
			public Builder(SqlSetSession origin = null)
				: base(origin)
			{
			
			}
			
			
			public override int TypeId { get { return SqlConstants.SetSession; } }
			
			/// <exception cref="MissingMemberException" />
			protected override SqlSetSession BuildImpl()
			{
				// A builder made from an existing node returns a copy of it with the builder's
				// copy-tracker token; neither keyword is editable here.
				if(Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				
				// Without an origin, only the Comments are passed to SqlEmit; an
				// ArgumentNullException from that call is rethrown as a MissingMemberException.
				try
				{
					return SqlEmit.Instance.SetSession(Comments);
				}
				catch(ArgumentNullException argumentNull)
				{
					throw GetMissingMemberException(argumentNull);
				}
			}
		}
		
	}
}

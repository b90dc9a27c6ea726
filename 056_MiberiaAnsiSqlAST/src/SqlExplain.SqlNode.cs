/*
 * Represents an EXPLAIN statement as an immutable node holding the EXPLAIN keyword and the
 * statement it wraps, and marks it as a top-level SQL and script element. The internal
 * constructors reject null children, while the protected ones serve chaining, error nodes and
 * deserialization. The wrapped statement can be swapped but the keyword cannot: Copy accepts a
 * replacement statement. Builder keeps the statement as an editable member that can be set
 * directly, through a nested builder or through a slot proxy. BuildImpl turns the builder back
 * into a node, either by copying the origin with the current statement or by asking
 * SqlEmit.Instance for a new one.
 */
#pragma warning disable 109
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
	public class SqlExplain	: SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement
	{	
		public readonly SqlKeyword Explain;
		public readonly ISqlStatement Statement;
		public const string NodeName = "Explain";
		private static NodeFactory factory;
		#region Constructors
		[ExcludeFromCodeCoverage]
		internal SqlExplain(SqlKeyword explain, ISqlStatement statement)
			: this(MemberValidation(explain, statement) ? explain : null, statement, 0)
		{
		}		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword explain, ISqlStatement statement)
		{
			// Explain is checked before statement, so when both are null the exception names
			// Explain.
			var nullMember = explain == null ? nameof(Explain) :
				statement == null ? nameof(Statement) : null;
			if(nullMember != null)
			{
				throw new ArgumentNullException(nullMember, "SqlExplain must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The int filler only marks this unvalidated overload; Serializer.CreateObject calls it
		/// after reading both children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlExplain(SqlKeyword explain, ISqlStatement statement, int __filler)
		: base(0)
		{
			this.Explain = explain;
			this.Statement = statement;
		}
		[ExcludeFromCodeCoverage]
		internal SqlExplain(SqlKeyword explain, ISqlStatement statement, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(explain, statement) ? explain : null, statement)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlExplain(ref LocationInfo locationInfo, SqlKeyword explain, ISqlStatement statement)
			: base(ref locationInfo, false)
		{
			this.Explain = explain;
			this.Statement = statement;
		}
		[ExcludeFromCodeCoverage]
		protected SqlExplain(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SqlExplain(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SqlExplain(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{		
		}
		[ExcludeFromCodeCoverage]
		protected SqlExplain(PlainAtom node)
			: base(node)
		{		
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.Explain; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the keyword and slot 1 the wrapped statement; any other index throws, in
			// line with SlotCount 2.
			if(index == 0)
			{
				return slot.Fill(Explain);
			}
			if(index == 1)
			{
				return slot.Fill(Statement);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		[ExcludeFromCodeCoverage]
		public static Factory<SqlExplain,Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory());}
		}
		[ExcludeFromCodeCoverage]
		public SqlExplain Copy(ISqlStatement statement = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			
			// A null statement argument keeps this node's statement, and the EXPLAIN keyword is
			// carried over unchanged in every case.
			var result = SqlEmit.Instance.CreateExplain(
				Explain, statement ?? this.Statement);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateExplain(ctx.Apply(Explain), ctx.Apply(Statement));
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlExplain,Builder>
		{
			protected override SqlExplain CreateErrorNode(ref LocationInfo location)
			{
				return new SqlExplain(ref location);
			}
			protected override SqlExplain CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlExplain(text);
			}
			public override Builder CreateBuilder(SqlExplain node)
			{
				return new Builder(node);
			}		
		}
		#endregion
		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlExplain>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SqlExplain node, SerializerContext ctx)
			{
				ctx.Write(node.Explain);
				ctx.Write(node.Statement);
			}
			protected override SqlExplain CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the keyword is read first and the
				// statement second, the same order WriteChildren uses.
				return new SqlExplain((SqlKeyword)ctx.Read(), (ISqlStatement)ctx.Read(), 0);
			}
		}
		private const long uniqueKey = 639276723486272832L;
		#endregion
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlExplain>
		{
			/// <summary>
			/// Holds the statement being edited; the constructor seeds it from the origin, so an
			/// untouched builder rebuilds with the same statement.
			/// </summary>
			Member<ISqlStatement> statement;
			public Builder(SqlExplain origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					this.statement.Value = origin.Statement;
				}
			}
			public override int TypeId { get { return SqlConstants.Explain; } }
			public ISqlStatement Statement
			{
				get
				{
					return this.statement.Value;
				}
				set
				{
					// The throw expression rejects null before SetValue is reached, so this
					// property can never store null; SetValue is also handed this builder.
					this.statement.SetValue(value == null ?
						throw new ArgumentNullException ("value", "Statement value can't be null.") :
						value, this);
				}
			}
			/// <summary>
			/// Returns a typed builder for the statement member via the given factory, so the
			/// statement can be edited in place rather than replaced wholesale.
			/// </summary>
			public TBuilder GetStatementBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
			 where TNode : class, ISqlStatement
			 where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<ISqlStatement,TNode,TBuilder>(factory, ref this.statement);
			}
			public void SetStatementBuilder<TNode>(IAstBuilder<TNode> builder)
			 where TNode : class, ISqlStatement
			{
				((IAstBuilder<ISqlStatement>) builder).SetBuilder(ref this.statement, this);
			}
			public MemberProxy<ISqlStatement> GetStatementSlot()
			{
				// The static lambda returns a reference to the statement field, so the proxy reads
				// and writes this builder's own member.
				return CreateMemberProxy<Builder, ISqlStatement>(this, static b => ref b.statement);
			}
			protected override SqlExplain BuildImpl()
			{
				if(Origin != null)
				{
					// Reuses the origin's keyword, while the statement comes from the member,
					// which may hold an edited or nested-built value.
					return Origin.Copy(statement.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin only the statement and Comments are passed; a null
					// statement surfaces as ArgumentNullException and is turned into the builder's
					// missing-member error.
					return SqlEmit.Instance.Explain(statement.GetValue(), Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}
}

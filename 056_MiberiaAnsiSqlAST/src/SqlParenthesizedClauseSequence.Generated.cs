/*
 * Models a parenthesized sequence of clauses as an immutable syntax-tree node with three children:
 * an opening punctuator, a Sequence of SqlClause and a closing punctuator. Nodes come from
 * SqlEmit.Instance through Factory, Copy, Replace or the Builder. The internal constructors
 * null-check all three children first, while the deserialization and error-node constructors skip
 * that check. Tree walkers read the children through GetSlot in source order. The Builder edits
 * only the clause list, either as a whole Sequence or through a lazily created SequenceBuilder.
 * When it starts from an origin it rebuilds through Copy, so the punctuators are kept.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>SYNTAX: ParenthesizedClauseSequence: lpar &lt;Clause&gt;* rpar</summary>
	///<remarks><para>Lpar: SqlPunctuator</para><para>Clauses: SqlClause</para><para>Rpar: SqlPunctuator</para></remarks>
	public class SqlParenthesizedClauseSequence: SqlCompound
	{
		/// <summary>
		/// Lpar, Clauses and Rpar stay null in error nodes, which never assign them.
		/// </summary>
		public readonly SqlPunctuator Lpar;
		public readonly Sequence<SqlClause> Clauses;
		public readonly SqlPunctuator Rpar;

		static NodeFactory factory;
		
		new public const string NodeName = "ParenthesizedClauseSequence";
		
		/// <summary> Do not use to create new instances.</summary>
		 [ExcludeFromCodeCoverage]
		internal SqlParenthesizedClauseSequence(SqlPunctuator lpar, Sequence<SqlClause> clauses, SqlPunctuator rpar) : this(MemberValidation(lpar, clauses, rpar) ? lpar : null, clauses, rpar, 0)
		{
		}
		
		/// <summary>
		/// This runs inside the constructor initializer, so all three checks happen before the base
		/// constructor. It throws for the first null member in the order Lpar, Clauses, Rpar, or
		/// else returns true so the ternary passes lpar through unchanged. An empty Clauses
		/// sequence passes; only null is rejected.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlClause> clauses, SqlPunctuator rpar) 
		{
			if (lpar == null)
				throw new ArgumentNullException("Lpar", "SqlParenthesizedClauseSequence must not contain null members.");
			if (clauses == null)
				throw new ArgumentNullException("Clauses", "SqlParenthesizedClauseSequence must not contain null members.");
			if (rpar == null)
				throw new ArgumentNullException("Rpar", "SqlParenthesizedClauseSequence must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// __filler only separates this overload from the validating one that shares the same first
		/// three parameters. The serializer uses it to skip the null checks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlParenthesizedClauseSequence(SqlPunctuator lpar, Sequence<SqlClause> clauses, SqlPunctuator rpar, int __filler) : base(0)
		{
			this.Lpar = lpar;
			this.Clauses = clauses;
			this.Rpar = rpar;
		}
		
		/// <summary> Do not use to create new instances.</summary>
		[ExcludeFromCodeCoverage]
		internal SqlParenthesizedClauseSequence(SqlPunctuator lpar, Sequence<SqlClause> clauses, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, clauses, rpar) ? lpar : null, clauses, rpar)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlParenthesizedClauseSequence(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlClause> clauses, SqlPunctuator rpar) : base(ref locationInfo, false)
		{
			this.Lpar = lpar;
			this.Clauses = clauses;
			this.Rpar = rpar;
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlParenthesizedClauseSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlParenthesizedClauseSequence(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlParenthesizedClauseSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlParenthesizedClauseSequence(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.ParenthesizedClauseSequence; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots follow source order: 0 is Lpar, 1 is the whole clause sequence and 2 is Rpar.
			// Index 3 or higher throws.
			switch(index)
			{
			case 0: return slot.Fill(Lpar);
			// The sequence fills the slot through its own Fill method rather than through
			// slot.Fill.
			case 1: return Clauses.Fill(ref slot);
			case 2: return slot.Fill(Rpar);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		[ExcludeFromCodeCoverage]
		public static Factory<SqlParenthesizedClauseSequence, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		[ExcludeFromCodeCoverage]
		public SqlParenthesizedClauseSequence Copy(Sequence<SqlClause> clauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only the clauses can be replaced; Lpar and Rpar are always reused. Passing null
			// keeps the current Clauses, so Copy() reproduces the node with the same children.
			var result = SqlEmit.Instance.CreateParenthesizedClauseSequence(Lpar, clauses ?? Clauses, Rpar);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child, including the whole sequence, goes through ctx.Apply before a new node
			// is created.
			return SqlEmit.Instance.CreateParenthesizedClauseSequence(ctx.Apply(Lpar), ctx.Apply(Clauses), ctx.Apply(Rpar));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory: Factory<SqlParenthesizedClauseSequence, Builder>
		{
		    protected override SqlParenthesizedClauseSequence CreateErrorNode(ref LocationInfo location)
			{
				return new SqlParenthesizedClauseSequence(ref location);
			}
		
			protected override SqlParenthesizedClauseSequence CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlParenthesizedClauseSequence(text);
			}
			
			public override Builder CreateBuilder(SqlParenthesizedClauseSequence node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<SqlParenthesizedClauseSequence>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SqlParenthesizedClauseSequence node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				// The sequence serializes itself between the two punctuators. CreateObject must
				// read back in this same order: punctuator, sequence, punctuator.
				node.Clauses.Serialize(ctx);
				ctx.Write(node.Rpar);
			}
			
			protected override SqlParenthesizedClauseSequence CreateObject(SerializerContext ctx)
			{
				return new SqlParenthesizedClauseSequence((SqlPunctuator)ctx.Read(), Sequence<SqlClause>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}
		
		const long uniqueKey = 639276723486334658;
		
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SqlParenthesizedClauseSequence>
		{
			/// <summary>
			/// clauses holds a whole sequence. Once clausesBuilder exists, its result takes
			/// precedence at build time.
			/// </summary>
			Sequence<SqlClause> clauses;
			SequenceBuilder<SqlClause> clausesBuilder;
			
			public Builder(SqlParenthesizedClauseSequence origin = null): base(origin)
			{
				if (origin != null)
				{
                    clauses = origin.Clauses;
                           
                 }
			}
			
			public override int TypeId { get { return SqlConstants.ParenthesizedClauseSequence; } }
			public SequenceBuilder<SqlClause> ClausesBuilder
			{
				get
				{
					// The builder is created on first access, seeded from the current clauses, and
					// kept until Clauses is assigned again.
					return clausesBuilder ?? (clausesBuilder = CreateSequenceBuilder(clauses));
				}
			}
			
			
			public Sequence<SqlClause> Clauses
			{
				get
				{
					return clauses;
				}
				set
				{
					clauses = value;
					SetModified();
					// Dropping the builder makes the assigned sequence win at build time;
					// otherwise the older builder's output would be used instead.
					clausesBuilder = null;
				}
			}
			
			protected override SqlParenthesizedClauseSequence BuildImpl()
			{
				// The builder's output is used whenever a builder exists, and otherwise the stored
				// sequence. With an origin, Copy keeps the origin's punctuators. For example, once
				// ClausesBuilder has been read, Build uses its result even if no item was added.
				if (Origin != null) 
					return Origin.Copy(
						clausesBuilder?.Build() ?? clauses,
						CopyTrackerToken);
				try 
				{
					// Without an origin, only the clauses and Comments are passed. Any
					// ArgumentNullException is rethrown through GetMissingMemberException.
					return SqlEmit.Instance.ParenthesizedClauseSequence(
					    clausesBuilder?.Build() ?? clauses,
						Comments);
				}
				catch (ArgumentNullException argumentNull)
				{
					throw GetMissingMemberException(argumentNull);
				}
			}
		}
	}
}

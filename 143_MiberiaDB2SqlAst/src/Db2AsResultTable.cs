/*
 * Represents a DB2 result-table definition, built from an AS subquery clause and a sequence of
 * table-like copy options, as an immutable AST node. Most construction goes through
 * MemberValidation, which throws on a null member. The exceptions are the protected filler
 * constructor used by deserialization and the error-node constructors. The two children are
 * exposed by position through GetSlot and SlotCount, rebuilt through Copy and Replace via Db2Emit,
 * and written and read in the same order by Serializer. The nested Builder collects member values,
 * optionally taken from an existing node, and produces a new node in BuildImpl.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
namespace Miberia.DB2.Sql.Ast
{
	public class Db2AsResultTable : Db2SubqueryTableDefinition, ISqlAsSubquery
	{
		public readonly SqlAsSubqueryClause AsSubqueryClause;
		public readonly Sequence<SqlTableLikeClauseOption> CopyOptions;
		public const string NodeName = "AsResultTable";
		static readonly Nil InitToken = Db2LanguageServices.InitToken;
		/// <summary>
		/// Returned by Serializer.Key to tell this node type's serializer apart from the others.
		/// </summary>
		const long uniqueKey = 639276723740213308L;
		/// <summary>
		/// This is the validating entry point. The conditional runs MemberValidation inside the
		/// constructor initializer, so a null member throws before the base constructor runs. The
		/// default branch is never taken, because validation either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2AsResultTable(SqlAsSubqueryClause asSubqueryClause, Sequence<SqlTableLikeClauseOption> copyOptions)
		: this(MemberValidation(asSubqueryClause, copyOptions) ? asSubqueryClause : default, copyOptions, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlAsSubqueryClause asSubqueryClause, Sequence<SqlTableLikeClauseOption> copyOptions)
		{
			// Members are checked in declaration order and only the first null one is reported, so
			// with both null the exception names AsSubqueryClause.
			var __whichCheck = (asSubqueryClause == null) ? "AsSubqueryClause" : (copyOptions == null) ? "CopyOptions" : default(string);
			if (__whichCheck != null) throw new System.ArgumentNullException(__whichCheck, "Db2AsResultTable must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns members without validation; the int argument only separates this overload from
		/// the validating one, which takes the same two member types.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AsResultTable(SqlAsSubqueryClause asSubqueryClause, Sequence<SqlTableLikeClauseOption> copyOptions, int __filler)
		: base(0)
		{
			AsSubqueryClause = asSubqueryClause;
			CopyOptions = copyOptions;
		}

		[ExcludeFromCodeCoverage]
		internal Db2AsResultTable(SqlAsSubqueryClause asSubqueryClause, Sequence<SqlTableLikeClauseOption> copyOptions, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(asSubqueryClause, copyOptions) ? asSubqueryClause : default, copyOptions)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2AsResultTable(ref LocationInfo locationInfo, SqlAsSubqueryClause asSubqueryClause, Sequence<SqlTableLikeClauseOption> copyOptions)
		: base(ref locationInfo, false)
		{
			AsSubqueryClause = asSubqueryClause;
			CopyOptions = copyOptions;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AsResultTable(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2AsResultTable(Sequence<PlainAtom> text)
		: base(text)
		{
		}

		/// <summary>
		/// This error node carries only a source location. It passes true as the base error flag
		/// and leaves both readonly members at null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2AsResultTable(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2AsResultTable(PlainAtom node)
		: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.AsResultTable;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow the child order also used by Serializer, and any index other
			// than 0 or 1 throws.
			switch (index)
			{
				case 0: return slot.Fill(AsSubqueryClause);
				case 1: return CopyOptions.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				// Must equal the number of cases handled in GetSlot.
				return 2;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2AsResultTable, Builder>
		{
			protected override Db2AsResultTable CreateErrorNode(ref LocationInfo location)
			{
				return new Db2AsResultTable(ref location);
			}

			protected override Db2AsResultTable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2AsResultTable(text);
			}

			public override Builder CreateBuilder(Db2AsResultTable node)
			{
				return new Builder(node);
			}
		}

		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<Db2AsResultTable, Builder> Factory
		{
			get
			{
				if (factory == null) factory = new NodeFactory();
				return factory;
			}
		}

		[ExcludeFromCodeCoverage]
		public Db2AsResultTable Copy(SqlAsSubqueryClause asSubqueryClause = null, Sequence<SqlTableLikeClauseOption> copyOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps this node's current member, so Copy cannot clear a member. The
			// new node is made by Db2Emit rather than by a constructor.
			var result = Db2Emit.Instance.CreateAsResultTable(asSubqueryClause ?? AsSubqueryClause, copyOptions ?? CopyOptions);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to each child and emits a new node from the results.
			return Db2Emit.Instance.CreateAsResultTable(ctx.Apply(AsSubqueryClause), ctx.Apply(CopyOptions));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2AsResultTable>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2AsResultTable node, SerializerContext ctx)
			{
				// Write order must match the read order in CreateObject: the clause first, then
				// the option sequence.
				ctx.Write(node.AsSubqueryClause);
				node.CopyOptions.Serialize(ctx);
			}

			protected override Db2AsResultTable CreateObject(SerializerContext ctx)
			{
				// Reads the children in write order and builds the node through the filler
				// constructor, which does not validate.
				return new Db2AsResultTable((SqlAsSubqueryClause)ctx.Read(), Sequence<SqlTableLikeClauseOption>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return Db2LanguageServices.Instance;
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2AsResultTable>
		{
			Member<SqlAsSubqueryClause> asSubqueryClause;
			Sequence<SqlTableLikeClauseOption> copyOptions;
			SequenceBuilder<SqlTableLikeClauseOption> copyOptionsBuilder;

			/// <summary>
			/// Starts from an existing node's member values when one is given; with no origin both
			/// members start unset.
			/// </summary>
			public Builder(Db2AsResultTable origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					this.asSubqueryClause.Value = origin.AsSubqueryClause;
					this.copyOptions = origin.CopyOptions;
				}
			}

			public override int TypeId
			{
				get
				{
					return Db2Constants.AsResultTable;
				}
			}

			public SqlAsSubqueryClause AsSubqueryClause
			{
				get
				{
					return this.asSubqueryClause.Value;
				}
				set
				{
					// Null is rejected here, unlike the CopyOptions setter, which accepts any
					// value.
					this.asSubqueryClause.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "AsSubqueryClause value can't be null."), this);
				}
			}

			public TBuilder GetAsSubqueryClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsSubqueryClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.asSubqueryClause);
			}

			public void SetAsSubqueryClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsSubqueryClause
			{
				asSubqueryClause.SetBuilder(builder, this);
			}

			public MemberProxy<SqlAsSubqueryClause> GetAsSubqueryClauseSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.asSubqueryClause);
			}

			public SequenceBuilder<SqlTableLikeClauseOption> CopyOptionsBuilder
			{
				get
				{
					// Created on first use from the current copyOptions. Later edits go through
					// this builder until CopyOptions is assigned again.
					return copyOptionsBuilder ??= CreateSequenceBuilder(this.copyOptions);
				}
			}

			public Sequence<SqlTableLikeClauseOption> CopyOptions
			{
				get
				{
					return copyOptions;
				}
				set
				{
					copyOptions = value;
					SetModified();
					// Dropping the sequence builder makes BuildImpl use the newly assigned
					// sequence instead of the old builder's contents.
					copyOptionsBuilder = null;
				}
			}

			protected override Db2AsResultTable BuildImpl()
			{
				// With an origin, the node is rebuilt through Copy. The options come from the
				// sequence builder if one was created, else from the stored sequence, and a null
				// clause keeps the origin's.
				if(Origin != null) 
					return Origin.Copy(asSubqueryClause.GetValue(), ((BaseBuilder< Sequence<SqlTableLikeClauseOption>>)copyOptionsBuilder )?.Build() ?? copyOptions, CopyTrackerToken);
				try
				{
					return Db2Emit.Instance.AsResultTable(asSubqueryClause.GetValue(), (copyOptionsBuilder?.Build() ?? copyOptions));
				}
				catch (System.ArgumentNullException e)
				{
					// A null member reported by Db2Emit is turned into the builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

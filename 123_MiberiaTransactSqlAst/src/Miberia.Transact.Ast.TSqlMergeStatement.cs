/*
 * Models one T-SQL MERGE statement as an immutable syntax node. The T-SQL-only parts (leading
 * WITH, TOP, target merge hint, OUTPUT and OPTION) are stored here, and MERGE, INTO, target,
 * alias, USING, ON, the search condition and the match operations are kept by the
 * SqlMergeStatement base. The node's fourteen children are walked in one fixed order by GetSlot,
 * Replace, the nested Serializer and the constructor parameter lists, so adding or moving a child
 * means changing all of them together. New nodes are emitted through TSqlEmit by Copy, by Replace
 * or by the mutable Builder, which in BuildImpl either copies its origin or emits a fresh
 * statement. Error nodes are made through the static Factory from a location or from raw text.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Serialization;
namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// Represents a Transact-SQL MERGE statement.
	/// Extends the ANSI SQL merge statement with T-SQL-specific features.
	/// Reference: https://msdn.microsoft.com/en-us/library/bb510625.aspx
	/// </summary>
	/// <example>
	/// Code sample:
	/// <code>
	/// MERGE TOP (10) INTO target t
	/// WITH (HOLDLOCK) AS cte
	/// USING source s ON t.Id = s.Id
	/// WHEN MATCHED THEN UPDATE SET col = s.col
	/// WHEN NOT MATCHED THEN INSERT (col) VALUES (s.col)
	/// OUTPUT INSERTED.Id INTO audit
	/// OPTION (HASH JOIN);
	/// </code>
	/// Syntax:
	/// <code>
	/// [ WITH &lt;common_table_expression&gt; [ , ...n ] ]
	/// MERGE
	///     [ TOP ( expression ) [ PERCENT ] ]
	///     [ INTO ]
	///     &lt; target_table &gt; [ WITH ( &lt; merge_hint &gt; ) ] [ [ AS ] table_alias ]
	///     USING &lt; table_source &gt; [ [ AS ] table_alias ]
	///     ON &lt; merge_search_condition &gt;
	///     [ WHEN MATCHED [ AND &lt; clause_search_condition &gt; ]
	///         THEN &lt; merge_matched &gt; ] [ ...n ]
	///     [ WHEN NOT MATCHED BY TARGET [ AND &lt; clause_search_condition &gt; ]
	///         THEN &lt; merge_not_matched &gt; ]
	///     [ WHEN NOT MATCHED BY SOURCE [ AND &lt; clause_search_condition &gt; ]
	///         THEN &lt; merge_matched &gt; ]
	///     [ &lt;output_clause&gt; ]
	///     [ OPTION ( &lt; query_hint &gt; [ , ...n ] ) ]
	/// ;
	/// </code>
	/// </example>
	[GrammarElement("MERGE", true, false)]
	[Category("DML", true, false)]
	public class TSqlMergeStatement : SqlMergeStatement
	{
		/// <summary>
		/// Represents the WITH clause that specifies the common table expression.
		/// </summary>
		[First()]
		public readonly Option<TSqlWithExprSequence> WithCommonTableExpressions;
		/// <summary>
		/// Represents the TOP clause that limits the number of rows affected.
		/// </summary>
		[Zenletia.Common.AST.Compound.After("Merge")]
		public readonly Option<TSqlTopClause> TopClause;
		/// <summary>
		/// Represents the optional WITH merge hint applied to the target object.
		/// </summary>
		[Zenletia.Common.AST.Compound.After("Target")]
		public readonly Option<TSqlWithMergeHint> WithMergeHint;
		/// <summary>
		/// Represents the output clause that returns updated or deleted rows.
		/// </summary>
		[Zenletia.Common.AST.Compound.After("MergeOperation")]
		public readonly Option<SqlOutputClause> OutputClause;
		/// <summary>
		/// Represents the option clause that specifies additional query hints.
		/// </summary>
		public readonly Option<TSqlOptionClause> OptionClause;

		/// <summary>
		/// Compound of the syntax node.
		/// merge [ top_clause ] [ into ] &lt;target&gt; [ with_merge_hint ] [ as_correlation_name ] using &lt;merge_using&gt; on &lt;merge_search_condition&gt; &lt;merge_match_operation&gt; [ ...n ] [ &lt;output_clause&gt; ] :: merge_statement
		/// </summary>
		#region Constructors
		[ExcludeFromCodeCoverage]
		internal TSqlMergeStatement(Option<TSqlWithExprSequence> withCommonTableExpressions, SqlKeyword merge, Option<TSqlTopClause> topClause, Option<SqlKeyword> into, SqlMergeTarget target, Option<TSqlWithMergeHint> withMergeHint, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation, Option<SqlOutputClause> outputClause, Option<TSqlOptionClause> optionClause) : this(withCommonTableExpressions, merge, topClause, into, target, withMergeHint, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation, outputClause, optionClause, 0) { }

		/// <summary>
		/// Forwards to the protected constructor that takes the location first, so the base
		/// receives the source position. The overload above it instead passes 0 to reach the
		/// constructor that records no location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlMergeStatement(Option<TSqlWithExprSequence> withCommonTableExpressions, SqlKeyword merge, Option<TSqlTopClause> topClause, Option<SqlKeyword> into, SqlMergeTarget target, Option<TSqlWithMergeHint> withMergeHint, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation, Option<SqlOutputClause> outputClause, Option<TSqlOptionClause> optionClause, ref LocationInfo locationInfo) : this(ref locationInfo, withCommonTableExpressions, merge, topClause, into, target, withMergeHint, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation, outputClause, optionClause) { }

		/// <summary>
		/// Stores the T-SQL-only parts and hands the shared parts to the base with a trailing 0, so
		/// no location is recorded. Serializer.CreateObject uses this overload to rebuild nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlMergeStatement(
			  Option<TSqlWithExprSequence> withCommonTableExpressions
			, SqlKeyword merge
			, Option<TSqlTopClause> topClause
			, Option<SqlKeyword> into
			, SqlMergeTarget target
			, Option<TSqlWithMergeHint> withMergeHint
			, Option<SqlAsCorrelationName> asCorrelationName
			, SqlKeyword @using
			, SqlMergeUsing mergeUsing
			, SqlKeyword on
			, SqlExpr searchCondition
			, Sequence<ISqlMergeMatchOperation> mergeOperation
			, Option<SqlOutputClause> outputClause
			, Option<TSqlOptionClause> optionClause
			, int __filler) : base(
			 merge
			,into
			,target
			,asCorrelationName
			,@using
			,mergeUsing
			,on
			,searchCondition
			,mergeOperation
			,0
			)
		{
			// Reads the static InitToken, which the static constructor copies from
			// TSqlLanguageServices.InitToken, and discards the value. Each constructor does this
			// before it touches any field.
			_ = InitToken;
			
			// These fields are readonly, so a constructor is the only place they can be set. An
			// absent clause is an empty Option value, since Option is a struct and can't be null.
			this.WithCommonTableExpressions = withCommonTableExpressions;
			
			this.TopClause = topClause;
			
			this.WithMergeHint = withMergeHint;
			
			this.OutputClause = outputClause;
			
			this.OptionClause = optionClause;
			
		}
		/// <summary>
		/// Same as the overload above, but passes the source location by reference to the base so
		/// the node keeps its position in the parsed text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlMergeStatement(
			  ref LocationInfo locationInfo
			, Option<TSqlWithExprSequence> withCommonTableExpressions
			, SqlKeyword merge
			, Option<TSqlTopClause> topClause
			, Option<SqlKeyword> into
			, SqlMergeTarget target
			, Option<TSqlWithMergeHint> withMergeHint
			, Option<SqlAsCorrelationName> asCorrelationName
			, SqlKeyword @using
			, SqlMergeUsing mergeUsing
			, SqlKeyword on
			, SqlExpr searchCondition
			, Sequence<ISqlMergeMatchOperation> mergeOperation
			, Option<SqlOutputClause> outputClause
			, Option<TSqlOptionClause> optionClause
			) : base(
			 ref locationInfo
			, merge
			,into
			,target
			,asCorrelationName
			,@using
			,mergeUsing
			,on
			,searchCondition
			,mergeOperation
			)
		{
			// As in the other protected constructor, only the five T-SQL fields are stored here,
			// and the base keeps the shared members.
			_ = InitToken;
			
			this.WithCommonTableExpressions = withCommonTableExpressions;
			
			this.TopClause = topClause;
			
			this.WithMergeHint = withMergeHint;
			
			this.OutputClause = outputClause;
			
			this.OptionClause = optionClause;
			
		}
		/// <summary>
		/// Builds a node that holds only a location and an error flag. None of the T-SQL fields are
		/// assigned, so each keeps its default value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlMergeStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Error node made from a sequence of raw text atoms. NodeFactory.CreateErrorNode(text)
		/// calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlMergeStatement(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Passes true to the same base overload that the isError constructor uses, so this always
		/// yields an error node. NodeFactory.CreateErrorNode(location) calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlMergeStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Wraps a single plain atom through the base and, like the other error-shaped overloads,
		/// leaves every T-SQL field unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlMergeStatement(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		#endregion
		#region CompoundKey
		/// <summary>
		/// Compound key type identifier for <see cref="TSqlMergeStatement"/>.
		/// </summary>
		public const string NodeName = "MergeStatement";
		#endregion
		/// <summary>
		/// Numeric type tag for this node. Builder.TypeId returns the same TSqlConstants value, so
		/// the two must agree.
		/// </summary>
		protected override int AstType
		{
			[ExcludeFromCodeCoverage]
			get { return TSqlConstants.MergeStatement; }
		}
		/// <summary>
		/// Exposes the children by position, 0 to 13, in the order the statement is written, from
		/// the leading WITH to OPTION. Option and sequence members fill the slot themselves, while
		/// required members are cast to Atom for keywords or to ICompound for subtrees.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This is a generated method.")]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Any index outside 0 to 13, including a negative one, reaches the default case and
			// throws ArgumentException.
			switch (index)
			{
			// Slot 0 is the leading WITH list, which comes before the MERGE keyword in slot 1.
			case 0: return this.WithCommonTableExpressions.Fill(ref slot);
			case 1: return slot.Fill((Atom)this.Merge);
			case 2: return this.TopClause.Fill(ref slot);
			case 3: {
				// Into and AsCorrelationName come from base properties, and each is copied into a
				// local Option before Fill is called on it.
				Option<SqlKeyword> local = this.Into;
				return local.Fill(ref slot); }
			case 4: return slot.Fill((ICompound)this.Target);
			case 5: return this.WithMergeHint.Fill(ref slot);
			case 6: {
				Option<SqlAsCorrelationName> local = this.AsCorrelationName;
				return local.Fill(ref slot); }
			case 7: return slot.Fill((Atom)this.Using);
			case 8: return slot.Fill((ICompound)this.MergeUsing);
			case 9: return slot.Fill((Atom)this.On);
			case 10: return slot.Fill((ICompound)this.SearchCondition);
			// All WHEN clauses share index 11 because they are filled as one sequence.
			case 11: return this.MergeOperation.Fill(ref slot);
			case 12: return this.OutputClause.Fill(ref slot);
			case 13: return this.OptionClause.Fill(ref slot);
			default:
				throw new System.ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Must equal the number of cases in GetSlot. A larger value would make a slot walk hit the
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 14; } }
		/// <summary>
		/// Static token that only the static constructor assigns. Instance constructors read it and
		/// discard the value.
		/// </summary>
		private static readonly Nil InitToken;
		#region NodeFactory
		/// <summary>
		/// Backing field for Factory. It is null until Factory is first read.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlMergeStatement, Builder> Factory
		{
			// Creates the NodeFactory on first access and returns the same instance afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		/// <summary>
		/// Supplies both kinds of error node, and a Builder seeded from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlMergeStatement, Builder>
		{
			protected override TSqlMergeStatement CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlMergeStatement(ref location);
			}
			protected override TSqlMergeStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlMergeStatement(text);
			}
			public override Builder CreateBuilder(TSqlMergeStatement node)
			{
				return new Builder(node);
			}
		}
		#endregion
		// ------------------- API -------------------
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			  SqlKeyword merge
			, SqlMergeTarget target
			, SqlKeyword @using
			, SqlMergeUsing mergeUsing
			, SqlKeyword on
			, SqlExpr searchCondition
			, Sequence<ISqlMergeMatchOperation> mergeOperation
			)
		{
			// Picks the name of the first null required member, checking in statement order. For
			// example, with merge set but target null the result is "Target" and the later checks
			// are not reached. Option members are structs, so they are not checked.
			string fieldName =
             merge == null? "Merge":
             target == null? "Target":
             @using == null? "Using":
             mergeUsing == null? "MergeUsing":
             on == null? "On":
             searchCondition == null? "SearchCondition":
             mergeOperation == null? "MergeOperation": null;
			
			if (fieldName != null)
			{
				// The member name becomes the exception's parameter name, so the caller can see
				// which part was missing.
				throw new ArgumentNullException(fieldName, "TSqlMergeStatement must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// Create a copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This is a generated method.")]
		public TSqlMergeStatement Copy(
			  Option<TSqlWithExprSequence>? withCommonTableExpressions = null
			, Option<TSqlTopClause>? topClause = null
			, bool? into = null
			, SqlMergeTarget target = null
			, Option<TSqlWithMergeHint>? withMergeHint = null
			, Option<SqlAsCorrelationName>? asCorrelationName = null
			, SqlMergeUsing mergeUsing = null
			, SqlExpr searchCondition = null
			, Sequence<ISqlMergeMatchOperation> mergeOperation = null
			, Option<SqlOutputClause>? outputClause = null
			, Option<TSqlOptionClause>? optionClause = null
			, ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			// Each nullable argument tells "not given" apart from "given". Null keeps this node's
			// value, and an empty Option clears an optional clause. Reference arguments use ??, so
			// null always keeps the current Target, MergeUsing, SearchCondition or MergeOperation,
			// and those can't be removed here. For into, true maps to the INTO keyword, false to
			// an empty Option and null to this node's Into. The Merge, Using and On keywords are
			// always reused from this node.
			var node = TSqlEmit.Instance.CreateMergeStatement(
				  withCommonTableExpressions.HasValue? withCommonTableExpressions.Value : this.WithCommonTableExpressions
				, Merge
				, topClause.HasValue? topClause.Value : this.TopClause
				, into.HasValue? (into.Value == true? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Into : (Option<SqlKeyword>)Option.Empty) : this.Into
				, target ?? this.Target
				, withMergeHint.HasValue? withMergeHint.Value : this.WithMergeHint
				, asCorrelationName.HasValue? asCorrelationName.Value : this.AsCorrelationName
				, Using
				, mergeUsing ?? this.MergeUsing
				, On
				, searchCondition ?? this.SearchCondition
				, mergeOperation ?? this.MergeOperation
				, outputClause.HasValue? outputClause.Value : this.OutputClause
				, optionClause.HasValue? optionClause.Value : this.OptionClause
			);
			// Records the new node as a copy through the tracker source, which is null unless a
			// caller passes one. The Builder passes its CopyTrackerToken here.
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		/// <summary>
		/// Passes every child, required or optional, through the context in slot order and emits a
		/// new statement from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This is a generated method.")]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// A new node is emitted on every call, even when the context leaves each child as it
			// was.
			return TSqlEmit.Instance.CreateMergeStatement(
				 ctx.Apply(this.WithCommonTableExpressions)
				,ctx.Apply(this.Merge)
				,ctx.Apply(this.TopClause)
				,ctx.Apply(this.Into)
				,ctx.Apply(this.Target)
				,ctx.Apply(this.WithMergeHint)
				,ctx.Apply(this.AsCorrelationName)
				,ctx.Apply(this.Using)
				,ctx.Apply(this.MergeUsing)
				,ctx.Apply(this.On)
				,ctx.Apply(this.SearchCondition)
				,ctx.Apply(this.MergeOperation)
				,ctx.Apply(this.OutputClause)
				,ctx.Apply(this.OptionClause)
			);
		}
		#region Node Serializer
		/// <summary>
		/// Exported through System.ComponentModel.Composition as an ISerializerDelegate, so it is
		/// found by the code that composes those delegates rather than being referenced by name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TSqlMergeStatement>
		{
			/// <summary>
			/// Identifies this node type in serialized data. Changing uniqueKey would stop existing
			/// data from mapping back to this type.
			/// </summary>
			public override long Key => TSqlMergeStatement.uniqueKey;
			/// <summary>
			/// Writes the children in slot order, and CreateObject reads them back in exactly this
			/// order, so the two lists must change together. Option members write their own
			/// presence.
			/// </summary>
			protected override void WriteChildren(TSqlMergeStatement node, SerializerContext ctx)
			{
				node.WithCommonTableExpressions.Serialize(ctx);
				ctx.Write(node.Merge);
				node.TopClause.Serialize(ctx);
				{
					Option<SqlKeyword> tmp = node.Into;
					tmp.Serialize(ctx);
				}
				ctx.Write(node.Target);
				node.WithMergeHint.Serialize(ctx);
				{
					Option<SqlAsCorrelationName> tmp = node.AsCorrelationName;
					tmp.Serialize(ctx);
				}
				ctx.Write(node.Using);
				ctx.Write(node.MergeUsing);
				ctx.Write(node.On);
				ctx.Write(node.SearchCondition);
				// The match operations are written as one sequence through SequenceExt, and
				// CreateObject reads them back with Sequence.Read.
				Zenletia.Common.AST.SequenceExt.Serialize(node.MergeOperation, ctx);
				node.OutputClause.Serialize(ctx);
				node.OptionClause.Serialize(ctx);
			}
			protected override TSqlMergeStatement CreateObject(SerializerContext ctx)
			{
				// Reads the children in the order WriteChildren wrote them and ends with the 0
				// argument, which selects the constructor without a location. The rebuilt node
				// therefore carries no source position.
				return new TSqlMergeStatement(
					  Option<TSqlWithExprSequence>.Read(ctx)
					, ((SqlKeyword)ctx.Read())
					, Option<TSqlTopClause>.Read(ctx)
					, Option<SqlKeyword>.Read(ctx)
					, ((SqlMergeTarget)ctx.Read())
					, Option<TSqlWithMergeHint>.Read(ctx)
					, Option<SqlAsCorrelationName>.Read(ctx)
					, ((SqlKeyword)ctx.Read())
					, ((SqlMergeUsing)ctx.Read())
					, ((SqlKeyword)ctx.Read())
					, ((SqlExpr)ctx.Read())
					, Sequence<ISqlMergeMatchOperation>.Read(ctx)
					, Option<SqlOutputClause>.Read(ctx)
					, Option<TSqlOptionClause>.Read(ctx), 0);
			}
		}
		/// <summary>
		/// Stream key for this node type. Only Serializer.Key reads it.
		/// </summary>
		private const long uniqueKey = 639276723842520291L;
		#endregion
		#region Builder
		/// <summary>
		/// Mutable <see cref="TSqlMergeStatement"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlMergeStatement>
		{
			/// <summary>
			/// Each Member holds either a node value or a child builder. BuildImpl prefers the
			/// child builder's result over the stored value.
			/// </summary>
			private Member<TSqlWithExprSequence> withCommonTableExpressions;
			private Member<TSqlTopClause> topClause;
			/// <summary>
			/// Plain bool? instead of a Member. Null means no choice was made: with an origin it
			/// keeps the origin's Into, and on a fresh build it is passed on as null. True adds
			/// INTO and false removes it when copying.
			/// </summary>
			private bool? into;
			private Member<SqlMergeTarget> target;
			private Member<TSqlWithMergeHint> withMergeHint;
			private Member<SqlAsCorrelationName> asCorrelationName;
			private Member<SqlMergeUsing> mergeUsing;
			private Member<SqlExpr> searchCondition;
			/// <summary>
			/// The match operations are kept as a plain sequence plus a builder over it that is
			/// created only when needed.
			/// </summary>
			private Sequence<ISqlMergeMatchOperation> mergeOperation;
			/// <summary>
			/// Once this builder exists, BuildImpl uses its result and ignores the plain sequence.
			/// </summary>
			private SequenceBuilder<ISqlMergeMatchOperation> mergeOperationBuilder;
			private Member<SqlOutputClause> outputClause;
			private Member<TSqlOptionClause> optionClause;
			/// <summary>
			/// With an origin, each member is seeded from it, and optional members only when
			/// present. Without an origin, all members start unset.
			/// </summary>
			public Builder( TSqlMergeStatement origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					if (origin.WithCommonTableExpressions.HasValue)
					{
						this.withCommonTableExpressions.Value = origin.WithCommonTableExpressions.Value;
					}
					if (origin.TopClause.HasValue)
					{
						this.topClause.Value = origin.TopClause.Value;
					}
					{
						Option<SqlKeyword> tmp = origin.Into;
						if (tmp.HasValue)	{
							// Always assigns true, because this branch runs only when the origin
							// has INTO. When the origin has no INTO, into stays null.
							this.into = tmp.HasValue;
						}
					}
					this.target.Value = origin.Target;
					if (origin.WithMergeHint.HasValue)
					{
						this.withMergeHint.Value = origin.WithMergeHint.Value;
					}
					{
						Option<SqlAsCorrelationName> tmp = origin.AsCorrelationName;
						if (tmp.HasValue)						{
							this.asCorrelationName.Value = origin.AsCorrelationName.Value;
						}
					}
					this.mergeUsing.Value = origin.MergeUsing;
					this.searchCondition.Value = origin.SearchCondition;
					// Shares the origin's sequence. A builder over it is made only when
					// MergeOperationBuilder is first read.
					this.mergeOperation = origin.MergeOperation;
					if (origin.OutputClause.HasValue)
					{
						this.outputClause.Value = origin.OutputClause.Value;
					}
					if (origin.OptionClause.HasValue)
					{
						this.optionClause.Value = origin.OptionClause.Value;
					}
				}
			}
			public override int TypeId
			{ get { return TSqlConstants.MergeStatement; } }
			/// <summary>
			/// Optional clause: the setter accepts null, unlike Target, MergeUsing and
			/// SearchCondition.
			/// </summary>
			public TSqlWithExprSequence WithCommonTableExpressions
			{
				get { return withCommonTableExpressions.Value; }
				set {
					withCommonTableExpressions.SetValue(value, this);
				}
			}
			/// <summary>
			/// Returns a child builder bound to this slot through the given factory, and BuildImpl
			/// later uses that slot's builder result.
			/// </summary>
			public TBuilder GetWithCommonTableExpressionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : TSqlWithExprSequence
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref withCommonTableExpressions);
			}
			public TSqlWithExprSequence.Builder GetWithCommonTableExpressionsBuilder()
			{
				return GetWithCommonTableExpressionsBuilder<TSqlWithExprSequence, TSqlWithExprSequence.Builder>(TSqlWithExprSequence.Factory);
			}
			public void SetWithCommonTableExpressionsBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : TSqlWithExprSequence
			{
				withCommonTableExpressions.SetBuilder((IAstBuilder<TSqlWithExprSequence>)builder, this);
			}
			public MemberProxy<TSqlWithExprSequence> GetWithCommonTableExpressionsSlot()
			{
				// The lambda returns the field by reference, so writes through the proxy land in
				// this builder's own slot.
				return CreateMemberProxy<Builder, TSqlWithExprSequence>(this, (Builder builder)=> ref builder.withCommonTableExpressions);
			}
			public TSqlTopClause TopClause
			{
				get { return topClause.Value; }
				set {
					topClause.SetValue(value, this);
				}
			}
			public TBuilder GetTopClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : TSqlTopClause
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref topClause);
			}
			public void SetTopClauseBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : TSqlTopClause
			{
				topClause.SetBuilder((IAstBuilder<TSqlTopClause>)builder, this);
			}
			public MemberProxy<TSqlTopClause> GetTopClauseSlot()
			{
				return CreateMemberProxy<Builder, TSqlTopClause>(this, (Builder builder)=> ref builder.topClause);
			}
			/// <summary>
			/// Reading gives null, true or false exactly as stored. See the into field for what
			/// each value means when building.
			/// </summary>
			public bool? Into
			{
				get { return this.into; }
				set {
					this.into = value;
					// Into is not a Member, so the change is flagged explicitly with SetModified.
					SetModified();
				}
			}
			public SqlMergeTarget Target
			{
				get { return target.Value; }
				set {
					// Required member: null is rejected here at once instead of failing later in
					// BuildImpl.
					target.SetValue(value ?? throw new System.ArgumentNullException("value", "Target value can't be null."), this);
				}
			}
			public TBuilder GetTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlMergeTarget
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref target);
			}
			public void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlMergeTarget
			{
				target.SetBuilder((IAstBuilder<SqlMergeTarget>)builder, this);
			}
			public MemberProxy<SqlMergeTarget> GetTargetSlot()
			{
				return CreateMemberProxy<Builder, SqlMergeTarget>(this, (Builder builder)=> ref builder.target);
			}
			public TSqlWithMergeHint WithMergeHint
			{
				get { return withMergeHint.Value; }
				set {
					withMergeHint.SetValue(value, this);
				}
			}
			public TBuilder GetWithMergeHintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : TSqlWithMergeHint
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref withMergeHint);
			}
			public TSqlWithMergeHint.Builder GetWithMergeHintBuilder()
			{
				return GetWithMergeHintBuilder<TSqlWithMergeHint, TSqlWithMergeHint.Builder>(TSqlWithMergeHint.Factory);
			}
			public void SetWithMergeHintBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : TSqlWithMergeHint
			{
				withMergeHint.SetBuilder((IAstBuilder<TSqlWithMergeHint>)builder, this);
			}
			public MemberProxy<TSqlWithMergeHint> GetWithMergeHintSlot()
			{
				return CreateMemberProxy<Builder, TSqlWithMergeHint>(this, (Builder builder)=> ref builder.withMergeHint);
			}
			public SqlAsCorrelationName AsCorrelationName
			{
				get { return asCorrelationName.Value; }
				set {
					asCorrelationName.SetValue(value, this);
				}
			}
			public TBuilder GetAsCorrelationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlAsCorrelationName
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref asCorrelationName);
			}
			public void SetAsCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlAsCorrelationName
			{
				asCorrelationName.SetBuilder((IAstBuilder<SqlAsCorrelationName>)builder, this);
			}
			public MemberProxy<SqlAsCorrelationName> GetAsCorrelationNameSlot()
			{
				return CreateMemberProxy<Builder, SqlAsCorrelationName>(this, (Builder builder)=> ref builder.asCorrelationName);
			}
			public SqlMergeUsing MergeUsing
			{
				get { return mergeUsing.Value; }
				set {
					// Required member, like Target.
					mergeUsing.SetValue(value ?? throw new System.ArgumentNullException("value", "MergeUsing value can't be null."), this);
				}
			}
			public TBuilder GetMergeUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlMergeUsing
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref mergeUsing);
			}
			public void SetMergeUsingBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlMergeUsing
			{
				mergeUsing.SetBuilder((IAstBuilder<SqlMergeUsing>)builder, this);
			}
			public MemberProxy<SqlMergeUsing> GetMergeUsingSlot()
			{
				return CreateMemberProxy<Builder, SqlMergeUsing>(this, (Builder builder)=> ref builder.mergeUsing);
			}
			public SqlExpr SearchCondition
			{
				get { return searchCondition.Value; }
				set {
					// Required member, like Target.
					searchCondition.SetValue(value ?? throw new System.ArgumentNullException("value", "SearchCondition value can't be null."), this);
				}
			}
			public TBuilder GetSearchConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlExpr
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref searchCondition);
			}
			public void SetSearchConditionBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlExpr
			{
				searchCondition.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
			}
			public MemberProxy<SqlExpr> GetSearchConditionSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder)=> ref builder.searchCondition);
			}
			/// <summary>
			/// Created from the current mergeOperation on first read. Later reads return the same
			/// builder.
			/// </summary>
			public SequenceBuilder<ISqlMergeMatchOperation> MergeOperationBuilder
			{ get { return mergeOperationBuilder ?? (mergeOperationBuilder = CreateSequenceBuilder(this.mergeOperation)); } }
			public Sequence<ISqlMergeMatchOperation> MergeOperation
			{
				get { return this.mergeOperation; }
				// Replacing the sequence drops any builder made over the old one, so edits made
				// through that builder no longer reach BuildImpl.
				set { this.mergeOperation = value; SetModified(); mergeOperationBuilder = null; }
			}
			public SqlOutputClause OutputClause
			{
				get { return outputClause.Value; }
				set {
					outputClause.SetValue(value, this);
				}
			}
			public TBuilder GetOutputClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlOutputClause
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref outputClause);
			}
			public SqlOutputClause.Builder GetOutputClauseBuilder()
			{
				return GetOutputClauseBuilder<SqlOutputClause, SqlOutputClause.Builder>(SqlOutputClause.Factory);
			}
			public void SetOutputClauseBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlOutputClause
			{
				outputClause.SetBuilder((IAstBuilder<SqlOutputClause>)builder, this);
			}
			public MemberProxy<SqlOutputClause> GetOutputClauseSlot()
			{
				return CreateMemberProxy<Builder, SqlOutputClause>(this, (Builder builder)=> ref builder.outputClause);
			}
			public TSqlOptionClause OptionClause
			{
				get { return optionClause.Value; }
				set {
					optionClause.SetValue(value, this);
				}
			}
			public TBuilder GetOptionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : TSqlOptionClause
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref optionClause);
			}
			public TSqlOptionClause.Builder GetOptionClauseBuilder()
			{
				return GetOptionClauseBuilder<TSqlOptionClause, TSqlOptionClause.Builder>(TSqlOptionClause.Factory);
			}
			public void SetOptionClauseBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : TSqlOptionClause
			{
				optionClause.SetBuilder((IAstBuilder<TSqlOptionClause>)builder, this);
			}
			public MemberProxy<TSqlOptionClause> GetOptionClauseSlot()
			{
				return CreateMemberProxy<Builder, TSqlOptionClause>(this, (Builder builder)=> ref builder.optionClause);
			}
			/// <summary>
			/// Each member is taken from its child builder's Build result when one is attached, and
			/// otherwise from its stored value.
			/// </summary>
			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This is a generated method.")]
			protected override TSqlMergeStatement BuildImpl()
			{
				// With an origin, builds through Copy, so the result is tracked with
				// CopyTrackerToken and the keywords are reused from the origin. Each optional
				// member is rewrapped with Option.New.
				if (Origin != null)
				{
					return Origin.Copy(
						  Option.New<TSqlWithExprSequence>(((IBuilder<TSqlWithExprSequence>)withCommonTableExpressions.Builder)?.Build() ?? withCommonTableExpressions.Value)
						, Option.New<TSqlTopClause>(((IBuilder<TSqlTopClause>)topClause.Builder)?.Build() ?? topClause.Value)
						, into
						, target.GetValue()
						, Option.New<TSqlWithMergeHint>(((IBuilder<TSqlWithMergeHint>)withMergeHint.Builder)?.Build() ?? withMergeHint.Value)
						, Option.New<SqlAsCorrelationName>(((IBuilder<SqlAsCorrelationName>)asCorrelationName.Builder)?.Build() ?? asCorrelationName.Value)
						, mergeUsing.GetValue()
						, searchCondition.GetValue()
						, mergeOperationBuilder?.Build() ?? mergeOperation
						, Option.New<SqlOutputClause>(((IBuilder<SqlOutputClause>)outputClause.Builder)?.Build() ?? outputClause.Value)
						, Option.New<TSqlOptionClause>(((IBuilder<TSqlOptionClause>)optionClause.Builder)?.Build() ?? optionClause.Value)
						, CopyTrackerToken
					);
				}
				
				// Without an origin, emits a new statement with the required members first and the
				// collected Comments last.
				try {
					return TSqlEmit.Instance.MergeStatement(
						   target.GetValue()
						 , mergeUsing.GetValue()
						 , searchCondition.GetValue()
						 , ((IBuilder<TSqlWithExprSequence>)withCommonTableExpressions.Builder)?.Build() ?? withCommonTableExpressions.Value
						 , ((IBuilder<TSqlTopClause>)topClause.Builder)?.Build() ?? topClause.Value
						 , into
						 , ((IBuilder<TSqlWithMergeHint>)withMergeHint.Builder)?.Build() ?? withMergeHint.Value
						 , ((IBuilder<SqlAsCorrelationName>)asCorrelationName.Builder)?.Build() ?? asCorrelationName.Value
						 , mergeOperationBuilder?.Build() ?? mergeOperation
						 , ((IBuilder<SqlOutputClause>)outputClause.Builder)?.Build() ?? outputClause.Value
						 , ((IBuilder<TSqlOptionClause>)optionClause.Builder)?.Build() ?? optionClause.Value
						 , Comments
					);
				}
				catch(System.ArgumentNullException ex) {
					// An ArgumentNullException from the emitter is converted by
					// GetMissingMemberException before being rethrown.
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
		#region Node Services
		/// <summary>
		/// Returns the T-SQL language services for this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
		#endregion
		/// <summary>
		/// Runs once, before the type is first used, and is the only place that assigns InitToken.
		/// </summary>
		static TSqlMergeStatement() {
			InitToken = TSqlLanguageServices.InitToken;
		}
	}
}

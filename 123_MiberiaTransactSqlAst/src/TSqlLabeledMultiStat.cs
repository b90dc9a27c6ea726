/*
 * Defines an immutable statement node made of a label and a sequence of statements, where the
 * label fills slot 0 and the whole sequence fills slot 1. Public constructors validate both
 * members for null before chaining to protected constructors that assign them. Every instance
 * constructor reads InitToken, whose static constructor fetches TSqlLanguageServices.InitToken,
 * and Services returns TSqlLanguageServices.Instance. Copy, Replace and the nested Builder create
 * new nodes through TSqlEmit.Instance. The Builder holds the statements either as a plain sequence
 * or as a lazily created sequence builder, and the sequence builder wins when both exist.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlLabeledMultiStat: SqlBaseLabeledStat, ITSqlAst, IAst, IVisitable<IAst>, ILocatable
	{
		public readonly SqlLabelNameColon Label;
		public readonly Sequence<ISqlStatement> Statements;

		/// <summary>
		/// reserved node name for serialization
		/// </summary>
		public new const string NodeName = "LabeledMultiStat";

		/// <summary>
		/// Read by each instance constructor so the static constructor, and its read of
		/// TSqlLanguageServices.InitToken, has run before any node of this type exists.
		/// </summary>
		private static readonly Nil InitToken;

		private static NodeFactory factory;

		private const long uniqueKey = 639276723842508869L;

		/// <summary>DO NOT USE: Internal constructor that validate and creates a new instance of the syntax node identified by SqlConstants.LabeledMultiStat.
		/// Use TSqlEmitExtensions.CreateLabeledMultiStat for a safe construction. This constructor check for a null values, violation generates an ArgumentNullException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlLabeledMultiStat(SqlLabelNameColon label, Sequence<ISqlStatement> statements): 
			this(MemberValidation(label, statements) ? label : null, statements, 0)
		{
		}

		/// <summary>
		/// Label is checked before Statements, and the first null one names the
		/// ArgumentNullException. It returns true so it can be used inside the constructor
		/// initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlLabelNameColon label, Sequence<ISqlStatement> statements)
		{
			string message = 
				label == null ? "Label" :
				statements == null ? "Statements" :
				null;
				
			if (message != null)
				 throw new ArgumentNullException(message, "TSqlLabeledMultiStat must not contain null members.");
				
			return true;
		}

		/// <summary>
		/// The int argument only selects this overload; this path skips validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlLabeledMultiStat(SqlLabelNameColon label, Sequence<ISqlStatement> statements, int __filler) : base(0)
		{
			_ = InitToken;
			this.Label = label;
			this.Statements = statements;
		}

		/// <summary>DO NOT USE: Internal constructor that validate and creates a new instance of the syntax node identified by SqlConstants.LabeledMultiStat.
		/// Use TSqlEmitExtensions.CreateLabeledMultiStat for a safe construction. This constructor check for a null values, violation generates an ArgumentNullException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlLabeledMultiStat(SqlLabelNameColon label, Sequence<ISqlStatement> statements, ref LocationInfo locationInfo): 
			this(ref locationInfo, MemberValidation(label, statements) ? label : null, statements)
		{ }

		[ExcludeFromCodeCoverage]
		protected TSqlLabeledMultiStat(ref LocationInfo locationInfo, SqlLabelNameColon label, Sequence<ISqlStatement> statements) : base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Label = label;
			this.Statements = statements;
		}

		/// <summary>
		/// These error-node constructors leave Label and Statements null and still touch InitToken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlLabeledMultiStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlLabeledMultiStat(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlLabeledMultiStat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlLabeledMultiStat(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		static TSqlLabeledMultiStat()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.LabeledMultiStat; } }

		/// <summary>
		/// Slot 1 is filled by the sequence itself rather than by slot.Fill, so it describes the
		/// statement list as a whole.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(this.Label);
				case 1:
					return this.Statements.Fill(ref slot);
				
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static new Factory<TSqlLabeledMultiStat, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Null arguments keep the current Label or Statements, so neither can be cleared through
		/// Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlLabeledMultiStat Copy(
				SqlLabelNameColon label = null,
				Sequence<ISqlStatement> statements = null,
				ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TSqlLabeledMultiStat result = TSqlEmit.Instance.CreateLabeledMultiStat(
				label ?? Label,
				statements ?? Statements);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the context to the label and to the statement sequence before re-creating the
		/// node through TSqlEmit.Instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateLabeledMultiStat(
				ctx.Apply<SqlLabelNameColon>(this.Label),
				ctx.Apply<ISqlStatement>(this.Statements));
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TSqlLabeledMultiStat, Builder>
		{
			protected override TSqlLabeledMultiStat CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlLabeledMultiStat(ref location);
			}

			protected override TSqlLabeledMultiStat CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlLabeledMultiStat(text);
			}

			public override Builder CreateBuilder(TSqlLabeledMultiStat node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Serializer
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TSqlLabeledMultiStat>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The label is written first and then the sequence; CreateObject reads them back in
			/// that same order.
			/// </summary>
			protected override void WriteChildren(TSqlLabeledMultiStat node, SerializerContext ctx)
			{	
				ctx.Write<SqlLabelNameColon>(node.Label);
				SequenceExt.Serialize<ISqlStatement>(node.Statements, ctx);
			}

			protected override TSqlLabeledMultiStat CreateObject(SerializerContext ctx)
			{
				// The unvalidated constructor is used, so null values read back are stored as they
				// are.
				return new TSqlLabeledMultiStat((SqlLabelNameColon)ctx.Read(), Sequence<ISqlStatement>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Builder
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TSqlLabeledMultiStat>
		{
			private Member<SqlLabelNameColon> label;
			/// <summary>
			/// Holds the statement list as a whole value; statementsBuilder below, once created,
			/// replaces it as the source at build time.
			/// </summary>
			private Sequence<ISqlStatement> statements;

			private SequenceBuilder<ISqlStatement> statementsBuilder;
			/// 		 Constructor that create a new instance copiing an original node.
			public Builder(TSqlLabeledMultiStat origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Both members are seeded from the origin, and the sequence builder is left
					// unset until StatementsBuilder is first read.
					label.Value = origin.Label;
					statements = origin.Statements;

				}
			}

			/// <summary> Give the type identification of the resulting node.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override int TypeId => TSqlConstants.LabeledMultiStat;

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SqlLabelNameColon Label {
				get => label.Value;
				set => label.SetValue(value ?? throw new System.ArgumentNullException("value", "Label value can't be null."), this);
			}

    		public TBuilder GetLabelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlLabelNameColon
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
        	{ 
        		return GetBuilder(factory, ref label);
        	}

			public void SetLabelBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlLabelNameColon
			{
				 label.SetBuilder(builder, this);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<SqlLabelNameColon> GetLabelSlot()
			{
    			return CreateMemberProxy<Builder, SqlLabelNameColon>(this, b => ref b.label);
			}
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SequenceBuilder<ISqlStatement> StatementsBuilder
			{
				// Created on first access from the current statements, and then reused until
				// Statements is assigned again.
				get => statementsBuilder ?? (statementsBuilder = CreateSequenceBuilder(statements));
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public Sequence<ISqlStatement> Statements
			{
				get => statements;
				// Assigning marks the builder as modified and drops any sequence builder, so edits
				// made through an earlier StatementsBuilder are discarded.
				set { statements = value; SetModified(); statementsBuilder = null;}
			}



			/// <summary>
			/// Create a instance of Ast validating that all non null members was provided
			/// </summary>
			/// <exception cref="System.ArgumentNullException">
			/// Throw when some member was not provided.
			/// </exception>
			/// <returns>A new compound for this builder</returns>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override TSqlLabeledMultiStat BuildImpl()
			{
				// `statementsBuilder?.Build() ?? statements` prefers the sequence builder when one
				// exists. A null result then makes Copy keep the origin's statements.
				if (Origin != null)
					return Origin.Copy(
						label.GetValue(),
						statementsBuilder?.Build() ?? statements,
						CopyTrackerToken);

				TSqlLabeledMultiStat result;
				try
				{
					// Without an origin, an ArgumentNullException from the emit call is rethrown
					// as the builder's missing-member exception.
					result = TSqlEmit.Instance.LabeledMultiStat(
						label.GetValue() ,
						statementsBuilder?.Build() ?? statements );
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
				return result;
			}
		}
	}
}

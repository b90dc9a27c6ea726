/*
 * Holds an immutable syntax node with four children in fixed order: an optional leading comma
 * punctuator, a keyword name, an operator and a value that is either an expression or an on/off
 * keyword. The nested Builder collects edits and then either copies its origin node or asks
 * TSqlEmit for a new one. Copy and Replace also create their result through TSqlEmit. The
 * serializer writes the children in slot order and reads them back in that order, and GetSlot
 * exposes the same four children by index.
 */
using System;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlBeginDialogWithElement : TSqlCompound
	{
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so a composition container can discover
		/// it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlBeginDialogWithElement>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Comma and LeftValue serialize themselves, while Keyword and Equal are written
			/// through the context; this order must match CreateObject.
			/// </summary>
			protected override void WriteChildren(TSqlBeginDialogWithElement node, SerializerContext ctx)
			{
				node.Comma.Serialize(ctx);
				ctx.Write(node.Keyword);
				ctx.Write(node.Equal);
				node.LeftValue.Serialize(ctx);
			}

			protected override TSqlBeginDialogWithElement CreateObject(SerializerContext ctx)
			{
				// Reads comma, keyword, operator and value in exactly the order WriteChildren
				// wrote them; the trailing 0 selects the constructor that assigns the fields
				// directly without location info.
				return new TSqlBeginDialogWithElement(Option<SqlPunctuator>.Read(ctx), (SqlName)ctx.Read(), (SqlOperator)ctx.Read(), Choice<SqlExpr, SqlOnOffKeyword>.Read(ctx), 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlBeginDialogWithElement, Builder>
		{
			/// <summary>
			/// Error nodes are built either from a source location or from raw text, with no
			/// children set.
			/// </summary>
			protected override TSqlBeginDialogWithElement CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlBeginDialogWithElement(ref location);
			}
			protected override TSqlBeginDialogWithElement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlBeginDialogWithElement(text);
			}

			public override Builder CreateBuilder(TSqlBeginDialogWithElement node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlBeginDialogWithElement>
		{
			/// <summary>
			/// Null means keep the origin's comma when copying; true adds a comma and false removes
			/// it.
			/// </summary>
			bool? comma;
			Member<SqlName> keyword;
			Choice<SqlExpr, SqlOnOffKeyword> leftValue;
			ChoiceBuilder<SqlExpr, SqlOnOffKeyword> leftValueBuilder;

			public Builder(TSqlBeginDialogWithElement origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					// Only a present comma is taken over, as true, so an origin without a comma
					// leaves this null, and Copy then keeps the origin's empty comma.
					if (origin.Comma.HasValue)
						comma = origin.Comma.HasValue;
					keyword.Value = origin.Keyword;
					leftValue = origin.LeftValue;
				}
			}

			public override int TypeId => TSqlConstants.BeginDialogWithElement;

			public bool? Comma
			{
				get 
				{
					return comma;
				}
				set 
				{
					comma = value;
					SetModified();
				}
			}

			public SqlName Keyword
			{
				get
				{
                    return keyword.Value;
				}
				set
				{
					keyword.SetValue(value ?? throw new ArgumentNullException("value", "Keyword value can't be null."), this);
				}
			}

			public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				
				return GetBuilder(factory, ref keyword);
				
			}
			
			public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				keyword.SetBuilder(builder, this);
			}
            
			public MemberProxy<SqlName> GetKeywordSlot()
			{
				// Gives callers a by-ref slot over the keyword field so they can read or replace
				// the member through this builder.
				return CreateMemberProxy<Builder, SqlName>(this, (builder => ref builder.keyword));
			}

			/// <summary>
			/// Created lazily from the current leftValue; once it exists, BuildImpl builds the
			/// value from it instead of from leftValue.
			/// </summary>
			public ChoiceBuilder<SqlExpr, SqlOnOffKeyword> LeftValueBuilder { get => leftValueBuilder ?? (leftValueBuilder = base.CreateChoiceBuilder(leftValue)); }
			
			public Choice<SqlExpr, SqlOnOffKeyword> LeftValue
			{
				get
				{
					return leftValue;
				}
				set
				{
					// A null value is rejected only when building from scratch; with an origin it
					// is accepted. Dropping leftValueBuilder makes the new value win over edits
					// made through an older builder.
					if (Origin == null && value.Value == null)
						throw new ArgumentNullException("value", "LeftValue value can't be null.");
					leftValue = value;
					SetModified();
					leftValueBuilder = null;
				}
			}


			protected override TSqlBeginDialogWithElement BuildImpl()
			{
				// With an origin, Copy keeps the origin's Equal operator, since the builder has no
				// member for it; a built LeftValueBuilder result is also stored back into
				// leftValue.
				if (Origin != null)
					return Origin.Copy(comma, keyword.GetValue(), leftValueBuilder != null ? (leftValue = leftValueBuilder.Build()) : leftValue, CopyTrackerToken);

				// Without an origin a missing required member surfaces as ArgumentNullException,
				// which is rethrown through GetMissingMemberException.
				try { return TSqlEmit.Instance.BeginDialogWithElement(keyword.GetValue(), leftValueBuilder != null ? (leftValue = leftValueBuilder.Build()) : leftValue, comma, Comments); }
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}

		}

		public readonly Option<SqlPunctuator> Comma;
		public readonly SqlName Keyword;
		public readonly SqlOperator Equal;
		public readonly Choice<SqlExpr, SqlOnOffKeyword> LeftValue;
		public const string NodeName = "BeginDialogWithElement";

		private static NodeFactory factory = null;
		private const long uniqueKey = 639276723842446329;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName keyword, SqlOperator equal, Choice<SqlExpr, SqlOnOffKeyword> leftValue)
		{
			string memberName =
					keyword is null ? "Keyword"
					: equal is null ? "Equal"
					: leftValue.Value is null ? "LeftValue"
					: null;

			if (memberName != null)
				throw new ArgumentNullException(memberName, "TSqlBeginDialogWithElement must not contain null members.");
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlBeginDialogWithElement(Option<SqlPunctuator> comma, SqlName keyword, SqlOperator equal, Choice<SqlExpr, SqlOnOffKeyword> leftValue) : this(comma, keyword, equal, leftValue, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlBeginDialogWithElement(Option<SqlPunctuator> comma, SqlName keyword, SqlOperator equal, Choice<SqlExpr, SqlOnOffKeyword> leftValue, ref LocationInfo locationInfo) : this(ref locationInfo, comma, keyword, equal, leftValue) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlBeginDialogWithElement(Option<SqlPunctuator> comma, SqlName keyword, SqlOperator equal, Choice<SqlExpr, SqlOnOffKeyword> leftValue, int __filler)
			: base(0)
		{
			this.Comma = comma;
			this.Keyword = keyword;
			this.Equal = equal;
			this.LeftValue = leftValue;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlBeginDialogWithElement(ref LocationInfo locationInfo, Option<SqlPunctuator> comma, SqlName keyword, SqlOperator equal, Choice<SqlExpr, SqlOnOffKeyword> leftValue)
			: base(ref locationInfo, false)
		{
			this.Comma = comma;
			this.Keyword = keyword;
			this.Equal = equal;
			this.LeftValue = leftValue;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlBeginDialogWithElement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlBeginDialogWithElement(Sequence<PlainAtom> text)
			: base(text)
		{}

		/// <summary>
		/// Passes true to the base, marking a node built from a location alone as an error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlBeginDialogWithElement(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlBeginDialogWithElement(PlainAtom node)
			: base(node)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => TSqlConstants.BeginDialogWithElement;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0 : return this.Comma.Fill(ref slot);
				case 1 : return slot.Fill(this.Keyword);
				case 2 : return slot.Fill(this.Equal);
				case 3 : return this.LeftValue.Fill(ref slot);
				default : throw new System.ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get => 4; }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TSqlBeginDialogWithElement, Builder> Factory 
		{ 
			// Built on first access and reused afterwards.
			get => factory ?? (factory = new NodeFactory()); 
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlBeginDialogWithElement Copy(bool? comma = null, SqlName keyword = null, 
			Choice<SqlExpr, SqlOnOffKeyword> leftValue = new Choice<SqlExpr, SqlOnOffKeyword>(), 
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TSqlEmit.Instance.CreateBeginDialogWithElement(comma: comma == null ? this.Comma : (comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty), keyword: keyword ?? this.Keyword, equal: this.Equal, leftValue: leftValue.Kind == ChoiceKind.None ? this.LeftValue:  leftValue);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each of the four children is passed through the replacer context, and a new node is
			// created from the results.
			return TSqlEmit.Instance.CreateBeginDialogWithElement(comma: ctx.Apply(this.Comma), keyword: ctx.Apply(this.Keyword), equal: ctx.Apply(this.Equal), leftValue: ctx.Apply(this.LeftValue));
		}
	}
}

/*
 * Represents a SQL*Plus COLUMN command as an immutable syntax node holding its keyword, a literal
 * column name and a sequence of options. The internal constructors check all three members for
 * null before chaining to protected constructors that only assign them. The serializer rebuilds
 * nodes through the unchecked overload, in the same member order it writes them. The Builder keeps
 * the column name in a member slot that can hold a value or a nested builder, and keeps the
 * options as a sequence or a sequence builder. BuildImpl resolves both, then either copies its
 * origin or emits a new node through OrasEmit.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Script.Ast
{
	[CategoryAttribute("SQL*Plus",true), GrammarElementAttribute("COLUMN",true)]
	public class OrasColumn : OrasScriptTopLevelCommand
	{
		public override ElementKind GetElementKind() 
		{
			return ElementKind.Column;
		}
		public readonly OrasKeyword Column;
		public readonly OrasLiteralExpr ColumnName;
		public readonly Sequence< OrasColumnOption > Options;

		#region Constructors
    /// <summary>
    /// MemberValidation either throws or returns true, so column always passes through; the call
    /// exists to run the null checks before the unchecked constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OrasColumn(OrasKeyword column, OrasLiteralExpr columnName, Sequence<OrasColumnOption> options)
			: this(MemberValidation(column, columnName, options)? column : null, columnName, options, 0)
		{
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(OrasKeyword column, OrasLiteralExpr columnName, Sequence< OrasColumnOption> options)
    {
    	// Checks in field order (keyword, then ColumnName, then Options) and names only the first
    	// null one; a null keyword is reported as NodeName, which is "Column".
    	string failingAttributeName = (column == null) ? NodeName :
    		(columnName == null) ? "ColumnName" :
    		(options == null) ? "Options" : null;
    	if (failingAttributeName != null) {
    		throw new ArgumentNullException(failingAttributeName, "OrasColumn must not contain null members.");
    	}
    	return true;
    }

    /// <summary>
    /// The int parameter only distinguishes this unchecked overload from the validating one with
    /// the same three members; CreateObject uses it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OrasColumn(OrasKeyword column, OrasLiteralExpr columnName, Sequence< OrasColumnOption> options, int __filler)
			: base(0)
		{
			this.Column = column;
			this.ColumnName = columnName;
			this.Options = options;
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OrasColumn(OrasKeyword column, OrasLiteralExpr columnName, Sequence< OrasColumnOption> options, ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(column, columnName, options)? column : null, columnName, options)
		{
		}

    /// <summary>
    /// Passes false as isError; the constructor taking only locationInfo passes true and leaves
    /// every member null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OrasColumn(ref LocationInfo locationInfo, OrasKeyword column, OrasLiteralExpr columnName, Sequence< OrasColumnOption> options)
			: base(ref locationInfo, false)
		{
			this.Column = column;
			this.ColumnName = columnName;
			this.Options = options;
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OrasColumn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		#endregion
		#region Foundation
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OrasColumn(Sequence< PlainAtom> text) : base(text) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OrasColumn(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OrasColumn(PlainAtom node) : base(node) { }

		public const string NodeName = "Column";

		/// <summary>
		/// Serializer key for this node type; it differs from the keys of OrasClear and
		/// OrasClearClause.
		/// </summary>
		private const long uniqueKey = 639276724018012128L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OrasConstants.Column; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// The slot order of keyword, column name, then options matches SlotCount of 3 and the
			// serializer's write order.
			switch (index) {
				case 0: return slot.Fill(this.Column);
				case 1: return slot.Fill(this.ColumnName);
				case 2: return this.Options.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		private static Factory<OrasColumn, Builder> factory;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OrasColumn, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OrasColumn Copy(OrasLiteralExpr columnName = null, Sequence<OrasColumnOption> options = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var replacement = OrasEmit.Instance.CreateColumn(this.Column, columnName ?? this.ColumnName, options ?? this.Options);
			TrackCopy(replacement, trackerTokenSource);
			return replacement;
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			// Every child, the keyword included, passes through ctx.Apply before the new node is
			// emitted.
			return OrasEmit.Instance.CreateColumn(ctx.Apply(this.Column), ctx.Apply(this.ColumnName), ctx.Apply(this.Options));
		}
		#endregion Foundation

		#region NodeFactory
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OrasColumn, Builder>
		{
      /// <summary>
      /// Error nodes are built by the location or raw-text constructors, which leave all three
      /// members null.
      /// </summary>
      protected override OrasColumn CreateErrorNode(ref LocationInfo location)
      {
        return new OrasColumn(ref location);
      }
      protected override OrasColumn CreateErrorNode(Sequence<PlainAtom> text) 
      {
        return new OrasColumn(text);
      }
			public override Builder CreateBuilder(OrasColumn node) { return new Builder(node); }
		}
		#endregion NodeFactory

		#region Serializer
    /// <summary>
    /// Exported through MEF under ISerializerDelegate, with uniqueKey as its Key.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OrasColumn>
		{
      public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OrasColumn node, SerializerContext ctx) 
			{
				// Must stay in the order CreateObject reads: keyword, column name, then the
				// options sequence.
				ctx.Write(node.Column);
				ctx.Write(node.ColumnName);
				node.Options.Serialize(ctx);
			}

			protected override OrasColumn CreateObject(SerializerContext ctx) 
			{
				return new OrasColumn((OrasKeyword)ctx.Read(), (OrasLiteralExpr)ctx.Read(), Sequence<OrasColumnOption>.Read(ctx), 0);
			}
		}
		#endregion Serializer
		#region Builder
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder< OrasColumn>
		{
      public Builder(OrasColumn origin = null) : base(origin)
      {
        // Seeds the column name and options from origin; the keyword is never stored in the
        // builder and comes from the origin in BuildImpl.
        if (origin != null) 
        {
          this.columnName.Value = origin.ColumnName;
          this.options = origin.Options;
        }
      }

			public override int TypeId 
			{
				get { return OrasConstants.Column; }
			}
			/// <summary>
			/// Holds either a column name value or a nested builder for one; BuildImpl reads it
			/// through GetValue.
			/// </summary>
			BaseBuilder.Member< OrasLiteralExpr> columnName;
			public OrasLiteralExpr ColumnName 
			{
				get { return this.columnName.Value; }
				// Null is rejected here with ArgumentNullException, unlike the Options setter,
				// which accepts any sequence.
				set { this.columnName.SetValue(value ?? throw new ArgumentNullException("value", $"ColumnName value can't be null."), this); }
			}
			public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : OrasLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{
				// Passes the columnName field by reference, so the base builder reads and updates
				// this slot itself rather than a copy.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder< OrasLiteralExpr, TNode, TBuilder>(factory, ref this.columnName);
			}
			public void SetColumnNameBuilder<TNode>(IAstBuilder< TNode> builder) where TNode : OrasLiteralExpr
			{
				this.columnName.SetBuilder(builder, this);
			}
			public MemberProxy< OrasLiteralExpr> GetColumnNameSlot() 
			{
				// The lambda returns the field by reference, which lets the proxy read and replace
				// columnName in this builder.
				return CreateMemberProxy< Builder, OrasLiteralExpr>(this, (builder) => ref builder.columnName);
			}

      Sequence< OrasColumnOption> options;
      public SequenceBuilder<OrasColumnOption> OptionsBuilder 
      {
        // Created from the current options on first read; once present, BuildImpl uses its Build
        // result instead of the options field.
        get { return (this.optionsBuilder ?? (this.optionsBuilder = CreateSequenceBuilder<OrasColumnOption>(this.options))); }
      }
			public Sequence< OrasColumnOption> Options 
			{
				get { return this.options; }
				set 
        {
          // Clearing optionsBuilder stops edits made through an older sequence builder from
          // overriding this assignment.
          this.options = value;
          this.SetModified();
          this.optionsBuilder = null;
        }
			}

      private SequenceBuilder<OrasColumnOption> optionsBuilder;

			protected override OrasColumn BuildImpl() 
			{
        if (this.Origin != null) 
        {
          // When copying, a null column name or options result falls back to the origin's value
          // through Copy, while the keyword is always the origin's.
          return this.Origin.Copy(this.columnName.GetValue(), this.optionsBuilder?.Build() ?? this.options, this.CopyTrackerToken);
        }
				try {
					// Without an origin, no keyword is passed to OrasEmit; any
					// ArgumentNullException raised here becomes the builder's missing-member
					// exception.
					return OrasEmit.Instance.Column(this.columnName.GetValue(), this.optionsBuilder?.Build() ?? this.options, this.Comments);
				} catch(ArgumentNullException ane) {throw this.GetMissingMemberException(ane);}
			}
		}
		#endregion Builder
	}
}

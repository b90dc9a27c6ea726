/*
 * Models one T-SQL result-sets definition item: an optional AS keyword, held by the base class,
 * followed by a parenthesised, comma-separated list of column definitions. Nodes never change
 * after construction. Edits go through Copy, Replace or the nested Builder, and each of them
 * builds a new node through TSqlEmit. The child order Aas, Lpar, Column, Rpar is repeated in
 * GetSlot, the serializer and Replace, so these must change together. The internal constructors
 * null-check the three required members and then delegate to the protected, unchecked constructors
 * that store them.
 */
using System.CodeDom.Compiler;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlResultSetsDefinitionColumn : TSqlResultSetsDefinitionItem
	{

		public readonly SqlPunctuator Lpar;
		public const string NodeName = "ResultSetsDefinitionColumn";
		/// <summary>
		/// Required list of column definitions, with SqlComma separators between them; it sits
		/// between Lpar and Rpar.
		/// </summary>
		public readonly Sequence<SqlColumnDefinition, SqlComma> Column;
		public readonly SqlPunctuator Rpar;
		private static NodeFactory factory;
		/// <summary>
		/// Value handed to the serialization layer through Serializer.Key to tag this node type.
		/// </summary>
		private const long uniqueKey = 639276723842299435L;
		
		/// <summary>
		/// Returns true or throws, so it can run inside a constructor-chaining expression before
		/// the delegated constructor executes. Aas is not checked, because an empty Option is a
		/// valid value.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> column, SqlPunctuator rpar)
		{
			// Checks run in the order Lpar, Column, Rpar, and only the first null is reported. For
			// example, if column and rpar are both null, ParamName is "Column".
			var paramName = lpar == null ? "Lpar" : column == null ? "Column" : rpar == null ? "Rpar" : null;
			if (paramName != null)
				throw new System.ArgumentNullException(paramName, "TSqlResultSetsDefinitionColumn must not contain null members.");
			return true;
		}
			
		/// <summary>
		/// The ternary always yields aas, since MemberValidation either returns true or throws. The
		/// default branch is therefore never reached.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlResultSetsDefinitionColumn(Option<SqlKeyword> aas, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> column, SqlPunctuator rpar) : this(MemberValidation(lpar, column, rpar) ? aas : default, lpar, column, rpar, 0) { }

		/// <summary>
		/// Performs the same validation as the constructor above, but also passes the source
		/// location to the location-aware base constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlResultSetsDefinitionColumn(Option<SqlKeyword> aas, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> column, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, column, rpar) ? aas : default, lpar, column, rpar) { }

		/// <summary>
		/// Stores the members without null checks. The unused __filler argument only gives this
		/// constructor a signature distinct from the internal four-argument one.
		/// Serializer.CreateObject builds nodes through it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlResultSetsDefinitionColumn(Option<SqlKeyword> aas, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> column, SqlPunctuator rpar, int __filler)
			: base(aas, 0)
		{
			this.Lpar = lpar;
			this.Column = column;
			this.Rpar = rpar;

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlResultSetsDefinitionColumn(ref LocationInfo locationInfo, Option<SqlKeyword> aas, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> column, SqlPunctuator rpar)
			: base(ref locationInfo, aas)
		{
			
			this.Lpar = lpar;
			this.Column = column;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Error-node constructor; Aas, Lpar, Column and Rpar stay at their defaults.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlResultSetsDefinitionColumn(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}


		/// <summary>
		/// Builds an error node from raw text atoms. NodeFactory uses it, and the typed members
		/// stay unset.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlResultSetsDefinitionColumn(Sequence<PlainAtom> text)
			: base(text)
		{

		}



		/// <summary>
		/// Location-only error node, which passes isError as true to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlResultSetsDefinitionColumn(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		
		protected TSqlResultSetsDefinitionColumn(PlainAtom node) : base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TSqlConstants.ResultSetsDefinitionColumn;
			}
		}

		

		/// <summary>
		/// Maps each child index to its member in source order: 0 is Aas, 1 is Lpar, 2 is Column
		/// and 3 is Rpar. The optional Aas and the Column sequence fill the slot themselves. Any
		/// other index throws, so SlotCount must stay at 4.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		switch(index)
			{
				case 0:
					return this.Aas.Fill(ref slot);
				case 1:
					return slot.Fill(this.Lpar);
				case 2:
					return this.Column.Fill(ref slot);
				case 3:
					return slot.Fill(this.Rpar);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		/// <summary>
		/// Created on first access and cached in the static factory field for later calls.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TSqlResultSetsDefinitionColumn, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Supplies error nodes, built from a location or from raw text, and Builders seeded from
		/// an existing node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlResultSetsDefinitionColumn, Builder>
		{
			protected override TSqlResultSetsDefinitionColumn CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlResultSetsDefinitionColumn(ref location);
			}

			protected override TSqlResultSetsDefinitionColumn CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlResultSetsDefinitionColumn(text);
			}

			public override Builder CreateBuilder(TSqlResultSetsDefinitionColumn node)
			{
				return new Builder(node);
			}
		}


		/// <summary>
		/// Handles the base-class Copy. Passing null for column keeps the current column list.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override TSqlResultSetsDefinitionItem CopyResultSetsDefinitionItem(bool? aas, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(aas, null, trackerTokenSource);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlResultSetsDefinitionColumn Copy(bool? aas = null, Sequence<SqlColumnDefinition, SqlComma> column = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Trace of the nested ternary: aas true gives an Option holding the AS keyword, false
			// gives Option.Empty, and null keeps this.Aas. Lpar and Rpar always come from this
			// node.
			var newNode = TSqlEmit.Instance.CreateResultSetsDefinitionColumn(aas.HasValue ? aas.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas : Option.Empty : this.Aas, this.Lpar, column ?? this.Column, this.Rpar);
			// Lets the tracker token source record that newNode was copied from this node.
			base.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to every child, including both punctuators, and then rebuilds
			// the node through the same emitter method that Copy uses.
			return TSqlEmit.Instance.CreateResultSetsDefinitionColumn((ctx.Apply(this.Aas)), (ctx.Apply(this.Lpar)), (ctx.Apply(this.Column)), (ctx.Apply(this.Rpar)));
		}

		/// <summary>
		/// The MEF Export attribute registers this serializer as an ISerializerDelegate, so
		/// composition can discover it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TSqlResultSetsDefinitionColumn>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order here must match the read order in CreateObject, or children would be
			/// read back into the wrong members.
			/// </summary>
			protected override void WriteChildren(TSqlResultSetsDefinitionColumn node, SerializerContext ctx)
			{
				node.Aas.Serialize(ctx);
				ctx.Write(node.Lpar);
				node.Column.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override TSqlResultSetsDefinitionColumn CreateObject(SerializerContext ctx)
			{
				// The reads happen in argument order, left to right. The filler constructor stores
				// the values without MemberValidation.
				return new TSqlResultSetsDefinitionColumn(Option<SqlKeyword>.Read(ctx), (SqlPunctuator)ctx.Read(), Sequence<SqlColumnDefinition, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Edits only Aas and Column. Lpar and Rpar always come from the origin node when there is
		/// one.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlResultSetsDefinitionColumn>
		{
			bool? aas;
			Sequence<SqlColumnDefinition, SqlComma> column;
			SequenceBuilder<SqlColumnDefinition, SqlComma> columnBuilder;
				
			public Builder(TSqlResultSetsDefinitionColumn origin=null) : base(origin)
			{
				if (origin != null)
				{
					if(origin.Aas.HasValue)
					{
						// aas becomes true only when the origin has an AS keyword. Otherwise it
						// stays null, which Copy treats as keeping the origin's empty Aas.
						this.aas = origin.Aas.HasValue;
					}
					this.column = origin.Column;
				}
			}

			public override int TypeId
			{
				get
				{
					return TSqlConstants.ResultSetsDefinitionColumn;
				}
			}

			public bool? Aas
			{
				get{return this.aas;}
				set
				{
					this.aas = value;
					base.SetModified();
				}
			}

			public SequenceBuilder<SqlColumnDefinition, SqlComma> ColumnBuilder
			{
				// Created on first use from the current column value, and reused after that until
				// Column is set again.
				get { return this.columnBuilder ?? (this.columnBuilder = this.CreateSequenceBuilder<SqlColumnDefinition, SqlComma>(this.column)); }
			}

			public Sequence<SqlColumnDefinition, SqlComma> Column
			{
				get { return this.column; }
				set
				{
					this.column = value;
					base.SetModified();
					// Dropping the sequence builder makes the newly assigned list take effect.
					// Otherwise BuildImpl would prefer edits made through the old builder.
					this.columnBuilder = null;
				}
			}

			protected override TSqlResultSetsDefinitionColumn BuildImpl()
			{
				if (this.Origin != null)
				{
					// When a sequence builder exists, its result takes precedence over the column
					// field. Building from an origin copies it, so the unedited parts are carried
					// over.
					return this.Origin.Copy(this.aas, (this.columnBuilder != null ? this.columnBuilder.Build() : null) ?? this.column, this.CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.ResultSetsDefinitionColumn(this.aas, (this.columnBuilder != null ? this.columnBuilder.Build() : null) ?? this.column, Comments);
				}
				catch(System.ArgumentNullException argEx)
				{
					// Converts a null-member failure from the emitter into the builder's
					// missing-member exception.
					throw GetMissingMemberException(argEx);
				}
			}
		}

	}
}

/*
 * Models a parenthesised, comma-separated list of column names as a tree node. It can be used both
 * as a view specification and as a table-factor option. The node holds an opening punctuator, a
 * name sequence with comma separators and a closing punctuator, exposed as three ordered slots.
 * The internal constructors null-check all three members before chaining to protected constructors
 * that only assign, while deserialization and the error factory use the protected ones. Copy and
 * Replace emit new nodes through SqlEmit, and the nested Builder edits only the name sequence,
 * either as a whole Sequence or through a lazily created SequenceBuilder.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

using System.ComponentModel.Composition;
namespace Miberia.AnsiSql.AST {
	#region Main Scope
	[Category("DDL Content", true)]
    [GrammarElement("COLUMN NAME LIST", true)]
	public class SqlColumnNameList:SqlViewSpecification,ISqlTableFactorOption {
		#region Fields and Properties
		public readonly SqlPunctuator Lpar;
		/// <summary>
		/// Names interleaved with SqlComma separators; the validating constructors reject null, but
		/// nothing here checks that the sequence holds any names.
		/// </summary>
		public readonly Sequence<SqlName,SqlComma> ColumnNames;
		public readonly SqlPunctuator Rpar;
		#endregion
		#region Constants
		public const string NodeName = "ColumnNameList";
		#endregion
		#region Constructors
		/// <summary>
		/// MemberValidation runs as a constructor argument, so any null member throws before the
		/// chained constructor runs.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		internal SqlColumnNameList(SqlPunctuator lpar
			,Sequence<SqlName,SqlComma> columnNames
			,SqlPunctuator rpar
			):this(MemberValidation(lpar,columnNames,rpar)? lpar:null
                   ,columnNames
                   ,rpar
                   ,0
                   ){
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlName,SqlComma> columnNames, SqlPunctuator rpar) {
			var nullMemberName=
				lpar==null? "Lpar":
				columnNames==null? "ColumnNames":
				rpar==null? "Rpar":null;
			if(nullMemberName!=null)
				throw new ArgumentNullException(nullMemberName,"SqlColumnNameList must not contain null members.");
			return true;
		}
		/// <summary>
		/// The ignored int gives this assigning overload a signature distinct from the validating
		/// one above.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected SqlColumnNameList(SqlPunctuator lpar
			,Sequence<SqlName,SqlComma> columnNames
			,SqlPunctuator rpar
			,int __filler
			):base(0) {
			Lpar=lpar;
			ColumnNames=columnNames;
			Rpar=rpar;
		}
		/// <summary>
		/// Validates like the first constructor, then records the location with the error flag
		/// false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		internal SqlColumnNameList(SqlPunctuator lpar
			,Sequence<SqlName,SqlComma> columnNames
			,SqlPunctuator rpar
			,ref LocationInfo locationInfo 
			):this(ref locationInfo,MemberValidation(lpar,columnNames,rpar)? lpar:null
				,columnNames
				,rpar){
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected SqlColumnNameList(ref LocationInfo locationInfo,SqlPunctuator lpar
			,Sequence<SqlName,SqlComma> columnNames
			,SqlPunctuator rpar

			):base(ref locationInfo,false) {
			Lpar=lpar;
			ColumnNames=columnNames;
			Rpar=rpar;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected SqlColumnNameList(ref LocationInfo locationInfo,bool isError):base(ref locationInfo,isError) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected internal SqlColumnNameList(Sequence<PlainAtom> text):
            base(text) {
		}
		/// <summary>
		/// Error node at a location, with the error flag true and no members assigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected internal SqlColumnNameList(ref LocationInfo locationInfo)
			:base(ref locationInfo,true) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected SqlColumnNameList(PlainAtom node):base(node) {
		}
		#endregion
		#region BaseOverrides
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected override int AstType {
            get { return SqlConstants.ColumnNameList; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override int GetSlot(int index,ref Slot slot) {
			// Slot order is Lpar, names, Rpar, and the sequence fills its own slot. SlotCount must
			// stay at 3 to match these cases.
			switch(index) {
				case 0: return slot.Fill(Lpar);
				case 1: return ColumnNames.Fill(ref slot);
				case 2: return slot.Fill(Rpar);
				default:throw new ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected override int SlotCount {
			get { return 3;}
		}
		#endregion
		#region Factory
		private static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		public static Factory<SqlColumnNameList,Builder> Factory {
			// Created on first access and then reused.
			get { return factory??= new NodeFactory();}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		private class NodeFactory:Factory<SqlColumnNameList,Builder> {

			protected override SqlColumnNameList CreateErrorNode(ref LocationInfo location) {
				return new SqlColumnNameList(ref location);
			}

			protected override SqlColumnNameList CreateErrorNode(Sequence<PlainAtom> text) {
				return new SqlColumnNameList(text);
			}

			public override Builder CreateBuilder(SqlColumnNameList node) {
				return new Builder(node);
			}
		}
		#endregion
		#region Copy
		/// <summary>
		/// Only the name sequence can be replaced; Lpar and Rpar always come from this node. A null
		/// argument keeps ColumnNames, and the copy is tracked against the token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		public SqlColumnNameList Copy(Sequence<SqlName,SqlComma> columnNames=null
			,ICopyTrackerTokenSource trackerTokenSource=null
			) {
			var copy=SqlEmit.Instance.CreateColumnNameList(Lpar
				,columnNames??ColumnNames
				,Rpar);
			TrackCopy(copy,trackerTokenSource);
			return copy;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected override Compound Replace(ReplacerContext ctx) {
			// Every child, parentheses included, passes through the replacer context before a new
			// node is emitted.
			return SqlEmit.Instance.CreateColumnNameList(ctx.Apply(Lpar),ctx.Apply(ColumnNames),ctx.Apply(Rpar));
		}
		#endregion
		#region Serializer
		const long uniqueKey=639276723486231076L;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		[Export(typeof(ISerializerDelegate))]
		internal class Serializer:CompoundSerializer<SqlColumnNameList> {
			public override long Key {
				get { return uniqueKey;}
			}

			/// <summary>
			/// The order Lpar, names, Rpar must match the reads in CreateObject.
			/// </summary>
			protected override void WriteChildren(SqlColumnNameList node,SerializerContext ctx) {
				ctx.Write(node.Lpar);
				node.ColumnNames.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override SqlColumnNameList CreateObject(SerializerContext ctx) {
				// Deserializes through the filler constructor, which does no null check.
				return new SqlColumnNameList((SqlPunctuator)ctx.Read()
					,Sequence<SqlName,SqlComma>.Read(ctx)
					,(SqlPunctuator)ctx.Read()
                    ,0

                    );
			}
		}
		#endregion
		#region Builder
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		public class Builder:CompoundBuilder<SqlColumnNameList> {
			/// <summary>
			/// The sequence and its builder are alternative sources; when the builder exists, its
			/// built result wins in BuildImpl.
			/// </summary>
			private Sequence<SqlName,SqlComma> columnNames;SequenceBuilder<SqlName,SqlComma> columnNamesBuilder;
			public Builder(SqlColumnNameList origin=null):base(origin) {
				if(origin!=null) {
					// Only the names are taken over; with an origin, the punctuators come back
					// through Origin.Copy at build time.
					columnNames=origin.ColumnNames;
				}
			}

			public override int TypeId {
                get { return SqlConstants.ColumnNameList; }
            }
			public SequenceBuilder<SqlName,SqlComma> ColumnNamesBuilder {
				// Created on first access from the sequence held at that moment, so edits start
				// from those names.
				get { return columnNamesBuilder??=this.CreateSequenceBuilder<SqlName,SqlComma>(columnNames); }
			}

			public Sequence<SqlName,SqlComma> ColumnNames {
				get { return columnNames; }
				set {
					// Dropping the cached builder makes a later Build use this sequence instead of
					// the old builder's output.
					columnNames=value;
					SetModified();
					columnNamesBuilder=null;
				}
			}
			#region Methods to Build
			protected override SqlColumnNameList BuildImpl() {
				// With an origin, only the names go to Copy, which keeps the origin's parentheses
				// and tracks the copy with this builder's token.
				if(Origin!=null)
					return Origin.Copy(columnNamesBuilder?.Build()?? columnNames
                                                                       , CopyTrackerToken
                    );
				// Without an origin, only the names and the builder's Comments go to
				// SqlEmit.ColumnNameList; an ArgumentNullException from it is rethrown as the
				// missing-member exception.
				try {
					return SqlEmit.Instance.ColumnNameList
						(columnNamesBuilder?.Build()?? columnNames
                                                                       ,Comments);
				}catch(ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
		}
		#endregion
	}
	#endregion
}

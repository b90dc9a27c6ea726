/*
 * Represents a column paired with an optional data type in the SQL syntax tree. It holds a
 * required column name and an Option-wrapped data type in readonly fields, and exposes them to the
 * generic tree code as two ordered slots. The internal constructors null-check the name, then
 * chain to protected constructors that only assign. Deserialization and the error factory call
 * those protected constructors directly. Copy and Replace emit new nodes through SqlEmit rather
 * than changing this one, and the nested Builder gathers values or nested builders and, on Build,
 * either copies its origin node or emits a new one.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using System.ComponentModel.Composition;
namespace Miberia.AnsiSql.AST {
	#region Main Scope
	public class SqlColumnNameDataType:SqlCompound {
		#region Fields and Properties
		/// <summary>
		/// Checked for null only by the internal constructors; error nodes and the protected
		/// constructors leave it as given or unset.
		/// </summary>
		public readonly SqlName ColumnName;
		/// <summary>
		/// Absence is carried by the Option rather than by null; GetSlot, the serializer and the
		/// Builder all go through Option's own members to read it.
		/// </summary>
		public readonly Option<SqlDataType> DataType;
		#endregion
		#region Constants
		public const string NodeName = "ColumnNameDataType";
		#endregion
		#region Constructors
		/// <summary>
		/// MemberValidation runs inside the chained-constructor argument, so a null name throws
		/// ArgumentNullException before any base constructor executes. Because it either returns
		/// true or throws, the conditional always passes columnName on.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		internal SqlColumnNameDataType(SqlName columnName
			,Option<SqlDataType> dataType
			):this(MemberValidation(columnName)? columnName:null
                   ,dataType
                   ,0
                   ){
		}
		/// <summary>
		/// Reports the null member by name; DataType is not checked here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		private static bool MemberValidation(SqlName columnName) {
			var nullMemberName=
				columnName==null? "ColumnName":null;
			if(nullMemberName!=null)
				throw new ArgumentNullException(nullMemberName,"SqlColumnNameDataType must not contain null members.");
			return true;
		}
		/// <summary>
		/// The int argument is ignored; it only gives this assigning overload a signature distinct
		/// from the validating internal one with the same member parameters.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected SqlColumnNameDataType(SqlName columnName
			,Option<SqlDataType> dataType
			,int __filler
			):base(0) {
			ColumnName=columnName;
			DataType=dataType;
		}
		/// <summary>
		/// Same validation as the first constructor, but keeps source location through the
		/// location-aware base constructor with the error flag false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		internal SqlColumnNameDataType(SqlName columnName
			,Option<SqlDataType> dataType
			,ref LocationInfo locationInfo 
			):this(ref locationInfo,MemberValidation(columnName)? columnName:null
				,dataType){
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected SqlColumnNameDataType(ref LocationInfo locationInfo,SqlName columnName
			,Option<SqlDataType> dataType

			):base(ref locationInfo,false) {
			ColumnName=columnName;
			DataType=dataType;
		}
		/// <summary>
		/// Members stay unset here; subclasses choose the error flag themselves.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected SqlColumnNameDataType(ref LocationInfo locationInfo,bool isError):base(ref locationInfo,isError) {
		}
		/// <summary>
		/// Error node built from raw atoms, reached through NodeFactory.CreateErrorNode; ColumnName
		/// stays null and DataType at its default.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected internal SqlColumnNameDataType(Sequence<PlainAtom> text):
            base(text) {
		}
		/// <summary>
		/// Error node at a location: passes true as the error flag and assigns no members.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected internal SqlColumnNameDataType(ref LocationInfo locationInfo)
			:base(ref locationInfo,true) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected SqlColumnNameDataType(PlainAtom node):base(node) {
		}
		#endregion
		#region BaseOverrides
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected override int AstType {
            get { return SqlConstants.ColumnNameDataType; }
        }
        /// <summary>
        /// Index 0 yields the name and index 1 defers to the Option's own Fill; any other index
        /// throws, so this switch and SlotCount must list the same members in the same order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override int GetSlot(int index,ref Slot slot) {
			switch(index) {
				case 0: return slot.Fill(ColumnName);
				case 1: return DataType.Fill(ref slot);
				default:throw new ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected override int SlotCount {
			// Must equal the number of cases handled in GetSlot.
			get { return 2;}
		}
		#endregion
		#region Factory
		private static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		public static Factory<SqlColumnNameDataType,Builder> Factory {
			// Created on first access and then reused for every later call.
			get { return factory??= new NodeFactory();}
		}
		/// <summary>
		/// Supplies error nodes for the two failure shapes, a location or a run of raw atoms, and a
		/// Builder seeded from an existing node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		private class NodeFactory:Factory<SqlColumnNameDataType,Builder> {

			protected override SqlColumnNameDataType CreateErrorNode(ref LocationInfo location) {
				return new SqlColumnNameDataType(ref location);
			}

			protected override SqlColumnNameDataType CreateErrorNode(Sequence<PlainAtom> text) {
				return new SqlColumnNameDataType(text);
			}

			public override Builder CreateBuilder(SqlColumnNameDataType node) {
				return new Builder(node);
			}
		}
		#endregion
		#region Copy
		/// <summary>
		/// A null argument means keep the current member, so Copy() with no arguments re-emits the
		/// same name and type. The result is registered through TrackCopy with the given token
		/// source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		public SqlColumnNameDataType Copy(SqlName columnName=null
			,Option<SqlDataType>? dataType=null
			,ICopyTrackerTokenSource trackerTokenSource=null
			) {
			var copy=SqlEmit.Instance.CreateColumnNameDataType(columnName??ColumnName
				,dataType??DataType);
			TrackCopy(copy,trackerTokenSource);
			return copy;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		protected override Compound Replace(ReplacerContext ctx) {
			// Each child passes through the replacer context and a fresh node is emitted; this
			// node's readonly fields are left as they were.
			return SqlEmit.Instance.CreateColumnNameDataType(ctx.Apply(ColumnName),ctx.Apply(DataType));
		}
		#endregion
		#region Serializer
		const long uniqueKey=639276723486229853L;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		[Export(typeof(ISerializerDelegate))]
		internal class Serializer:CompoundSerializer<SqlColumnNameDataType> {
			public override long Key {
				get { return uniqueKey;}
			}

			/// <summary>
			/// Writes the name, then the Option; CreateObject must read them back in this same
			/// order.
			/// </summary>
			protected override void WriteChildren(SqlColumnNameDataType node,SerializerContext ctx) {
				ctx.Write(node.ColumnName);
				node.DataType.Serialize(ctx);
			}

			/// <summary>
			/// Goes through the filler constructor, so a deserialized node skips the null check on
			/// ColumnName.
			/// </summary>
			protected override SqlColumnNameDataType CreateObject(SerializerContext ctx) {
				return new SqlColumnNameDataType((SqlName)ctx.Read()
					,Option<SqlDataType>.Read(ctx)
                    ,0

                    );
			}
		}
		#endregion
		#region Builder
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

		public class Builder:CompoundBuilder<SqlColumnNameDataType> {
			/// <summary>
			/// Each Member holds either a direct value or a nested builder for that child.
			/// </summary>
			private Member<SqlName> columnName;
			private Member<SqlDataType> dataType;
			public Builder(SqlColumnNameDataType origin=null):base(origin) {
				if(origin!=null) {
					columnName.Value=origin.ColumnName;
					// An absent data type leaves the member untouched instead of storing an empty
					// value.
					if(origin.DataType.HasValue)
						dataType.Value=origin.DataType.Value;
				}
			}

			public override int TypeId {
                get { return SqlConstants.ColumnNameDataType; }
            }
			#region Member Property for ColumnName
			public SqlName ColumnName {
				get { return columnName.Value; }
				set {
					// Null is rejected here, unlike DataType, because the node needs a column
					// name.
					columnName.SetValue(value??throw new ArgumentNullException("value","ColumnName value can't be null.")
						,this);
				}
			}

			public TBuilder GetColumnNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
				where TNode:SqlName
				where TBuilder:BaseBuilder,IAstBuilder<TNode> {
				return GetBuilder(factory,ref this.columnName);
			}

			public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlName {
				this.columnName.SetBuilder(builder,this);
			}

			/// <summary>
			/// The lambda returns the private field by reference, so edits made through the proxy
			/// land in this builder's columnName.
			/// </summary>
			public MemberProxy<SqlName> GetColumnNameSlot() {
				return BaseBuilder.CreateMemberProxy<Builder,SqlName>(this,builder=>ref builder.columnName);
			}
			#endregion
			#region Member Property for DataType
			public SqlDataType DataType {
				get { return dataType.Value; }
				set {
					// Accepts null, since the data type is optional.
					dataType.SetValue(value,this);
				}
			}

			public TBuilder GetDataTypeBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
				where TNode:SqlDataType
				where TBuilder:BaseBuilder,IAstBuilder<TNode> {
				return GetBuilder(factory,ref this.dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlDataType {
				this.dataType.SetBuilder(builder,this);
			}

			public MemberProxy<SqlDataType> GetDataTypeSlot() {
				return BaseBuilder.CreateMemberProxy<Builder,SqlDataType>(this,builder=>ref builder.dataType);
			}
			#endregion
			#region Methods to Build
			protected override SqlColumnNameDataType BuildImpl() {
				// With an origin, the node comes from Origin.Copy, so unset members fall back to
				// the origin's values and the copy is tracked with this builder's token. A nested
				// data-type builder's result takes precedence over a directly set value.
				if(Origin!=null)
					return Origin.Copy(columnName.GetValue()
                                       , dataType.Builder?.Build()?? dataType.Value
                                       , CopyTrackerToken
                    );
				// Without an origin, an ArgumentNullException from SqlEmit, such as one caused by
				// a missing name, is rethrown as the builder's missing-member exception.
				try {
					return SqlEmit.Instance.ColumnNameDataType
						(columnName.GetValue()
                           , dataType.Builder?.Build()?? dataType.Value
                    );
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

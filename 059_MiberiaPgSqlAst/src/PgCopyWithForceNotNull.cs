using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// PgCopyWithForceNotNull Node.
	/// 
	/// 
	/// </summary>
	public class PgCopyWithForceNotNull : PgCompound, IPgCopyWithOption
	{
		///<summary>
		///Represents the node nam using in text format.
		///</summary>
		public new const string NodeName = "CopyWithForceNotNull";

		/// <summary>
		/// The Force_not_null
		/// </summary>
		public readonly PgKeyword Force_not_null;

		/// <summary>
		/// The ColumnList
		/// </summary>
		public readonly SqlColumnNameList ColumnList;
		/// <summary>
		/// Creates a new PgCopyWithForceNotNull node.
		/// 
		/// </summary>
		/// <exception cref="System.ArgumentNullException">Any of the specified nodes is null.</exception>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgCopyWithForceNotNull(PgKeyword force_not_null, SqlColumnNameList columnList) : 
				this((MemberValidation(force_not_null, columnList) ? force_not_null : default(PgKeyword)), columnList, default(int))
		{
		}

		/// <summary>
		/// Checks members in order and names only the first null one: Force_not_null before
		/// ColumnList.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword force_not_null, SqlColumnNameList columnList)
        {
			string nullMemberName = default(string);
			if (force_not_null == null) nullMemberName = "Force_not_null";
			else
			if (columnList == null) nullMemberName = "ColumnList";
			if (nullMemberName != null) throw new System.ArgumentNullException(nullMemberName, "PgCopyWithForceNotNull must not contain null members.");
			return true;
		}

		/// <summary>
		/// Non-validating constructor. The int only separates this overload and is used by
		/// deserialization.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgCopyWithForceNotNull(PgKeyword force_not_null, SqlColumnNameList columnList, int __filler)
				: base(default(int))
		{
			Force_not_null = force_not_null;
			ColumnList = columnList;
		}

		/// <summary>
		/// Validation sits in the chained-call arguments, since no statement may run before
		/// this(...).
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgCopyWithForceNotNull(PgKeyword force_not_null, SqlColumnNameList columnList, ref LocationInfo locationInfo)
				: this(ref locationInfo, (MemberValidation(force_not_null, columnList) ? force_not_null : default(PgKeyword)), columnList)
		{
		}

		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgCopyWithForceNotNull(ref LocationInfo locationInfo, PgKeyword force_not_null, SqlColumnNameList columnList) : base(ref locationInfo, false)
		{
			Force_not_null = force_not_null;
			ColumnList = columnList;
		}

		/// <summary>
		/// Error nodes leave both members null. Readers of Force_not_null and ColumnList must allow
		/// for this.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgCopyWithForceNotNull(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgCopyWithForceNotNull(Sequence<PlainAtom> text) : base(text)
		{
		}

		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgCopyWithForceNotNull(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgCopyWithForceNotNull(PlainAtom node) : base(node)
		{
		}

		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => PgConstants.CopyWithForceNotNull;

		/// <summary>
		/// Index 0 is the keyword and index 1 is the column list. Keep this in step with SlotCount
		/// and the serializer's order.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return  slot.Fill(Force_not_null);
				case 1:
					return  slot.Fill(ColumnList);
				default:
                    throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must match the number of GetSlot cases. Larger indexes throw.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		private static NodeFactory factory;

		/// <summary>
		/// Returns a factory to create PgCopyWithForceNotNull nodes.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<PgCopyWithForceNotNull,Builder> @Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Factory class for PgCopyWithForceNotNull nodes.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgCopyWithForceNotNull,Builder>
		{
			protected override PgCopyWithForceNotNull CreateErrorNode(ref LocationInfo location)
			{
				return new PgCopyWithForceNotNull(ref location);
			}
		
			protected override PgCopyWithForceNotNull CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgCopyWithForceNotNull(text);
			}

			public override Builder CreateBuilder(PgCopyWithForceNotNull node) => new Builder(node);
		}


		/// <summary>
		/// Serialized data refers to this node type by this key. Altering it stops existing data
		/// from being matched.
		/// </summary>
		private const long uniqueKey = 639276723731611376L;
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global:: System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<PgCopyWithForceNotNull>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The read order in CreateObject must mirror this write order.
			/// </summary>
			protected override void WriteChildren(PgCopyWithForceNotNull node, SerializerContext ctx)
			{
				ctx.Write(node.Force_not_null);
				ctx.Write(node.ColumnList);
			}

			/// <summary>
			/// Bypasses null validation, so whatever the stream yields is stored as is.
			/// </summary>
			protected override PgCopyWithForceNotNull CreateObject(SerializerContext ctx)
			{
				return new PgCopyWithForceNotNull((PgKeyword)ctx.Read(), (SqlColumnNameList)ctx.Read(), default(int));
			}
		}

		/// <summary>
		/// Represents the builder of PgCopyWithForceNotNull nodes.
		/// Use this builder to create new PgCopyWithForceNotNull instances 
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<PgCopyWithForceNotNull>
		{
			/// <summary>
			/// Only ColumnList is editable. The Force_not_null keyword is always reused from the
			/// origin, or supplied by the emitter for a new node.
			/// </summary>
			Member<SqlColumnNameList> columnList;

			public Builder(PgCopyWithForceNotNull origin = default(PgCopyWithForceNotNull)) : base(origin)
			{
				if ((origin) != null)
				{
					this.columnList.Value = origin.ColumnList;
				}
			}

			public override int TypeId => PgConstants.CopyWithForceNotNull;

			/// <summary>
			/// Sets or gets the ColumnList of the PgCopyWithForceNotNull node that this Builder will create.
			/// The ColumnList will be replaced if previously specified.
			/// </summary>
			/// <value>
			/// The ColumnList node.
			/// </value>
			/// <exception cref="System.ArgumentNullException">If value is null.</exception>
			public SqlColumnNameList ColumnList
			{
				get
				{
					return columnList.Value;
				}
				set
				{ columnList.SetValue(value ?? throw new System.ArgumentNullException("value", "ColumnList value can't be null."), this); }
			}

			/// <summary>
			/// Returns a builder for the ColumnList of the PgCopyWithForceNotNull node that this Builder will create.
			/// Use this function to update or set the ColumnList
			/// </summary>
			public TBuilder GetColumnListBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlColumnNameList
			where TBuilder :BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref columnList);
			}

			/// <summary>
			/// Gets the builder for the ColumnList the PgCopyWithForceNotNull node that this Builder will create.
			/// </summary>
			/// <remarks>
			/// If the node was not already set, a new builder is created.
			/// </remarks>
			/// <seealso cref="GetColumnListBuilder{TNode,TBuilder}(IBuilderFactory{TNode,TBuilder})"/>
			public SqlColumnNameList.Builder GetColumnListBuilder()
			{
				return GetColumnListBuilder(SqlColumnNameList.Factory);
			}

			/// <summary>
			/// Sets the builder for the ColumnList of the PgCopyWithForceNotNull node that this Builder will create.
			/// </summary>
			public void SetColumnListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlColumnNameList
			{
				SetBuilder(builder, ref columnList);
			}

			/// <summary>
			/// Returns a proxy that allows access to the columnList.
			/// </summary>
			public MemberProxy<SqlColumnNameList> GetColumnListSlot()
			{
				return CreateMemberProxy<Builder, SqlColumnNameList>(this, (self) => ref self.columnList);
			}
			/// <summary>
			/// Builds the PgCopyWithForceNotNull
			/// </summary>
			protected override PgCopyWithForceNotNull BuildImpl()
			{
				// A child builder, if one was set, takes precedence over a directly assigned
				// ColumnList value.
				if ((this.Origin) != null)return Origin.Copy(columnList.Builder?.Build() ?? columnList.Value, CopyTrackerToken);
				try
				{
					return PgEmit.Instance.CopyWithForceNotNull(columnList.Builder?.Build() ?? columnList.Value, Comments);
				}
                catch (System.ArgumentNullException ex)
                {
                    // Reports a missing ColumnList as the builder's missing-member error rather
                    // than a bare ArgumentNullException.
                    throw GetMissingMemberException(ex);
                }
			}
		}
	
		/// <summary>
		/// Creates a copy of this node with the specified members replaced.
		/// </summary>
		/// <param name="columnList">
		/// The ColumnList
		/// </param>
		/// <param name="trackerTokenSource">
		/// The token used to track the old nodes for replacement
		/// </param>
		/// <returns>
		/// A copy of this node.
		/// </returns>
		/// <exception cref="ArgumentNullException">If any of the specified nodes is null.</exception>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgCopyWithForceNotNull Copy(SqlColumnNameList columnList = default(SqlColumnNameList), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			// A null columnList keeps the current list. The keyword node is never replaced by
			// Copy.
			var clone = PgEmit.Instance.CreateCopyWithForceNotNull(Force_not_null, (columnList ?? ColumnList));
			TrackCopy(clone, trackerTokenSource);
			return clone;
		}

		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
            // Runs the replacer over both children, so the keyword can also be substituted here,
            // unlike in Copy.
            return PgEmit.Instance.CreateCopyWithForceNotNull(ctx.Apply(Force_not_null), ctx.Apply(ColumnList));
		}
	}
}

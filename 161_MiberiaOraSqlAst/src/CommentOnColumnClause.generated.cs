/*
 * Holds the COLUMN target of a COMMENT ON statement: the COLUMN keyword and the column name,
 * exposed as slots 0 and 1. The internal constructors reject a null child before chaining to
 * protected constructors that store the fields. The error and raw-text constructors leave both
 * children null for the factory's error nodes. The nested Serializer writes and reads the two
 * children in slot order, Copy and Replace rebuild the clause through OraEmit, and the nested
 * Builder edits only the column name.
 */
using System;
using AnsiSqlAst = Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
	public class OraCommentOnColumnClause : OraCommentOnBaseClause
	{
		public readonly AnsiSqlAst.SqlKeyword Column;
		public readonly AnsiSqlAst.SqlName ColumnName;
		
		const long uniqueKey = 637472734048661027;
		
		/// <summary>
		/// MemberValidation runs in the chained call's argument list, so a null child throws before
		/// the base constructor. It only ever returns true, so column is passed on unchanged, and
		/// the trailing 0 picks the storing constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		internal OraCommentOnColumnClause(AnsiSqlAst.SqlKeyword column, AnsiSqlAst.SqlName columnName) : this
		(
			MemberValidation(column, columnName) ? column : null,
			columnName,
			0
		)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		private static bool MemberValidation(AnsiSqlAst.SqlKeyword column, AnsiSqlAst.SqlName columnName)
		{
			// Column is checked first, so when both children are null the exception names Column.
			string memberName = column == null ? nameof(Column) : columnName == null ? nameof(ColumnName) : null;
			if (memberName != null)
				throw new ArgumentNullException(memberName, $"{nameof(OraCommentOnColumnClause)} must not contain null members.");

			return true;
		}

		/// <summary>
		/// __filler only separates this signature from the internal two-argument one. The arguments
		/// are stored unchecked, which is the path the Serializer takes on read.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected OraCommentOnColumnClause(AnsiSqlAst.SqlKeyword column, AnsiSqlAst.SqlName columnName, int __filler)
		: base(default(int))
		{
			this.Column = column;
			this.ColumnName = columnName;
			
		}
		
		/// <summary>
		/// Validates like the other internal constructor and also records the location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		internal OraCommentOnColumnClause(AnsiSqlAst.SqlKeyword column, AnsiSqlAst.SqlName columnName, ref LocationInfo locationInfo) : this
		(
			ref locationInfo,
			MemberValidation(column, columnName) ? column : null,
			columnName
		)
		{}

		/// <summary>
		/// Passes false as the error flag for a well-formed clause.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected OraCommentOnColumnClause(ref LocationInfo locationInfo, AnsiSqlAst.SqlKeyword column, AnsiSqlAst.SqlName columnName)
		: base(ref locationInfo, false)
		{
			this.Column = column;
			this.ColumnName = columnName;
			
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected OraCommentOnColumnClause(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected internal OraCommentOnColumnClause(Sequence<PlainAtom> text)
		: base(text)
		{
		}
		
		/// <summary>
		/// Error node with a location and no children; the factory's location-based CreateErrorNode
		/// uses it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected internal OraCommentOnColumnClause(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected OraCommentOnColumnClause(PlainAtom node)
		: base(node)
		{
		}

		public const string NodeName = "CommentOnColumnClause";
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]		
		protected override int AstType { get { return OraConstants.CommentOnColumnClause; } }
		
		/// <summary>
		/// Index 0 is the keyword and 1 the name; any other index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Column);
				case 1: return slot.Fill(ColumnName);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases handled by GetSlot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override int SlotCount { get { return 2; } }

		static Factory1394 factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		public static Factory<OraCommentOnColumnClause, OraCommentOnColumnClause.Builder> Factory
		{
			get
			{ return factory ?? (factory = new Factory1394()); }
		}
				

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		private class Factory1394 : Factory<OraCommentOnColumnClause , Builder>
		{
			protected override OraCommentOnColumnClause CreateErrorNode(ref LocationInfo location)
			{ return new OraCommentOnColumnClause(ref location); }

			protected override OraCommentOnColumnClause CreateErrorNode(Sequence<PlainAtom> text)
			{ return new OraCommentOnColumnClause(text); }

			public override Builder CreateBuilder(OraCommentOnColumnClause node)
			{ return new Builder(node); }
		}

		/// <summary>
		/// A null columnName keeps the current one, and the COLUMN keyword is always reused from
		/// this node. The copy is registered with TrackCopy before it is returned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		public OraCommentOnColumnClause Copy(AnsiSqlAst.SqlName columnName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var r = OraEmit.Instance.CreateCommentOnColumnClause(Column, columnName ?? ColumnName);
			TrackCopy(r, trackerTokenSource);
			return r;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the context to both children in slot order and emits a new clause from the
			// results.
			return OraEmit.Instance.CreateCommentOnColumnClause(ctx.Apply(Column), ctx.Apply(ColumnName));
		}

		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]		
		internal class Serializer : CompoundSerializer<OraCommentOnColumnClause>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraCommentOnColumnClause node, SerializerContext ctx)
			{
				ctx.Write(node.Column);
				ctx.Write(node.ColumnName);
			}

			/// <summary>
			/// Reads the children back in the order WriteChildren wrote them and calls the
			/// unchecked storing constructor.
			/// </summary>
			protected override OraCommentOnColumnClause CreateObject(SerializerContext ctx)
			{
				return new OraCommentOnColumnClause(
					(AnsiSqlAst.SqlKeyword)ctx.Read(),//column
					(AnsiSqlAst.SqlName)ctx.Read(),//columnName
					default(int)
				);
			}

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		public class Builder : CompoundBuilder<OraCommentOnColumnClause>
		{
			/// <summary>
			/// Only the column name is editable; the builder holds no keyword.
			/// </summary>
			Member<AnsiSqlAst.SqlName> columnName;

			public Builder(OraCommentOnColumnClause origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					columnName.Value = origin.ColumnName;
				}
			}

			public override int TypeId { get { return OraConstants.CommentOnColumnClause; } }

			public AnsiSqlAst.SqlName ColumnName
			{
				get { return columnName.Value; }
				// Rejects null at assignment with ArgumentNullException.
				set { columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnName value can't be null."), this); }
			}

			public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSqlAst.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			//columnName
				 { return ((IBaseBuilder)this).GetBuilder(factory, ref columnName); }

			public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSqlAst.SqlName
				{ columnName.SetBuilder(builder, this); }

			/// <summary>
			/// The proxy binds to the columnName field through a ref-returning lambda, so writes
			/// through it change this builder.
			/// </summary>
			public MemberProxy<AnsiSqlAst.SqlName> GetColumnNameSlot()
				{ return CreateMemberProxy(this, builder => ref builder.columnName); }//columnName field name

			/// <summary>
			/// With an origin, the clause is copied from it, and a null value falls back to the
			/// origin's name. Otherwise a new clause is emitted from the name and the collected
			/// Comments, and an ArgumentNullException becomes the builder's missing-member
			/// exception.
			/// </summary>
			protected override OraCommentOnColumnClause BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(columnName.GetValue(), CopyTrackerToken);
				
				try
				{
					return OraEmit.Instance.CommentOnColumnClause(
						columnName.GetValue(),//1
						Comments
					);
				}
				catch(ArgumentNullException error)
				{
					throw GetMissingMemberException(error);
				}
			}
		}
		
	}
}

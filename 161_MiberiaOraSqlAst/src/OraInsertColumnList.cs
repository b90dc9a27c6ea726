/*
 * Wraps an ANSI SqlInsertColumnList as an Oracle insert-values node with a single member, so it
 * can stand where a SqlInsertIntoValues is expected and report Oracle language services. The
 * internal constructors validate the wrapped list and chain to protected constructors that assign
 * it; the error constructors leave it null. GetSlot, the Serializer and the Builder each handle
 * only that one member. Copy and Replace both build a fresh node through OraEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public class OraInsertColumnList : SqlInsertIntoValues, IOraAst
	{
		public readonly SqlInsertColumnList InsertColumnList;
		#region Construction

		public const string NodeName = "InsertColumnList";
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723780168809L;

		/// <summary>
		/// Reading OraLanguageServices.InitToken here makes sure OraLanguageServices is initialized
		/// before any instance or static member of this type is used.
		/// </summary>
		static OraInsertColumnList()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		internal OraInsertColumnList(SqlInsertColumnList insertColumnList)
			: this(MemberValidation(insertColumnList) ? insertColumnList : null, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException with NodeName as the parameter name when the wrapped list
		/// is null. Otherwise it returns true, so the caller's conditional passes the list through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlInsertColumnList insertColumnList)
		{
			string paramName;
			if (insertColumnList == null)
				paramName = NodeName;
			else
				paramName = null;

			if (paramName != null)
				throw new ArgumentNullException(paramName, "OraInsertColumnList must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns without validation; the Serializer's CreateObject rebuilds nodes through this
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraInsertColumnList(SqlInsertColumnList insertColumnList, int __filler)
			: base(0)
		{
			_ = InitToken;

			this.InsertColumnList = insertColumnList;
		}

		[ExcludeFromCodeCoverage]
		internal OraInsertColumnList(SqlInsertColumnList insertColumnList, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(insertColumnList) ? insertColumnList : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraInsertColumnList(ref LocationInfo locationInfo, SqlInsertColumnList insertColumnList)
			: base(ref locationInfo, false)
		{
			_ = InitToken;

			this.InsertColumnList = insertColumnList;
		}

		[ExcludeFromCodeCoverage]
		protected OraInsertColumnList(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraInsertColumnList(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error-node constructor used by NodeFactory; InsertColumnList stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraInsertColumnList(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraInsertColumnList(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		#endregion

		#region Compound members

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.InsertColumnList;

		/// <summary>
		/// Index 0 is the only slot, which matches SlotCount; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.InsertColumnList);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<OraInsertColumnList, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// The wrapped list is always copied: columnList and the token source are passed to its own
		/// Copy. The result is then wrapped in a new node, which is registered with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraInsertColumnList Copy(Sequence<SqlExpr, SqlComma> columnList = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateInsertColumnList(
			  this.InsertColumnList.Copy(columnList, trackerTokenSource)
			);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		  => OraEmit.Instance.CreateInsertColumnList(
				 ctx.Apply(this.InsertColumnList)
			 );

		/// <summary>
		/// Reports Oracle services for this node, although its base type comes from the ANSI
		/// namespace.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
			=> OraLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraInsertColumnList, Builder>
		{
			protected override OraInsertColumnList CreateErrorNode(ref LocationInfo location)
				=> new OraInsertColumnList(ref location);

			protected override OraInsertColumnList CreateErrorNode(Sequence<PlainAtom> text)
				=> new OraInsertColumnList(text);

			public override Builder CreateBuilder(OraInsertColumnList node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraInsertColumnList>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the single child that CreateObject casts back to SqlInsertColumnList.
			/// CreateObject uses the filler constructor, so no validation runs on read.
			/// </summary>
			protected override void WriteChildren(OraInsertColumnList node, SerializerContext ctx)
			{
				ctx.Write(node.InsertColumnList);
			}

			protected override OraInsertColumnList CreateObject(SerializerContext ctx)
				=> new OraInsertColumnList(
							 (SqlInsertColumnList)ctx.Read(),
							 0);
		}
		#endregion

		#region Builder class

		/// <summary>
		/// Editor that holds the wrapped list either as a plain value or as a nested builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraInsertColumnList>
		{
			private Member<SqlInsertColumnList> insertColumnList;

			#region Construction

			public Builder(OraInsertColumnList origin = null) : base(origin)
			{
				if (origin != null)
				{
					insertColumnList.Value = origin.InsertColumnList;
				}
			}

			public override int TypeId => OraConstants.InsertColumnList;

			#endregion

			public SqlInsertColumnList InsertColumnList
			{
				get => insertColumnList.Value;
				set => insertColumnList.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(this.InsertColumnList)} value can't be null."), this);
			}

			public TBuilder GetInsertColumnListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			  where TNode : SqlInsertColumnList
			  where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref insertColumnList);

			/// <summary>
			/// Shortcut that gets the nested builder through SqlInsertColumnList.Factory.
			/// </summary>
			public SqlInsertColumnList.Builder GetInsertColumnListBuilder()
			  => GetInsertColumnListBuilder(SqlInsertColumnList.Factory);

			public void SetInsertColumnListBuilder<TNode>(IAstBuilder<TNode> builder)
			  where TNode : SqlInsertColumnList
				=> insertColumnList.SetBuilder(builder, this);

			public MemberProxy<SqlInsertColumnList> GetInsertColumnListSlot()
			  => CreateMemberProxy(this, (Builder b) => ref b.insertColumnList);

			/// <summary>
			/// Unlike Copy, this path always creates a fresh node, with no Origin branch and no
			/// copy tracking. A nested builder's result takes priority over the stored value, and a
			/// null-member failure becomes the builder's missing-member exception.
			/// </summary>
			protected override OraInsertColumnList BuildImpl()
			{
				try
				{
					return OraEmit.Instance.InsertColumnList(((IBuilder<SqlInsertColumnList>)this.insertColumnList.Builder)?.Build() ?? this.insertColumnList.Value);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		#endregion
	}
}

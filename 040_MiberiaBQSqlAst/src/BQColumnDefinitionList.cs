/*
 * Models a parenthesized, comma-separated list of SQL column definitions as a syntax tree node
 * whose three children, the opening parenthesis, the definitions and the closing parenthesis, are
 * all required. The internal constructors run MemberValidation before delegating to protected
 * constructors that only assign fields, and the error-node constructors back the nested factory.
 * GetSlot, Replace and the serializer all handle the children in the same left-to-right order. The
 * nested Builder edits only the definitions list: Copy reuses the origin's parentheses, and
 * without an origin only the list and Comments are passed to BQEmit.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Miberia.BQ.Sql.Ast
{
	public class BQColumnDefinitionList : BQCompound
	{
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> ColumnsDefinition;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
		public new const string NodeName = "ColumnDefinitionList";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723729972124L;
		/// <summary>
		/// MemberValidation returns true or throws, so the conditional always yields lpar. Running
		/// it inside the this(...) argument list makes a null child throw before any field is set.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal BQColumnDefinitionList(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> columnsDefinition, Miberia.AnsiSql.AST.SqlPunctuator rpar) : this(MemberValidation(lpar, columnsDefinition, rpar)?lpar:null, columnsDefinition, rpar, 0) 
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> columnsDefinition, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			// Checks in slot order and names only the first null child; for example, lpar set but
			// columnsDefinition and rpar null reports "ColumnsDefinition".
			string argName;
			argName=(lpar==null?"Lpar":(columnsDefinition==null?"ColumnsDefinition":(rpar==null?"Rpar":null)));
			if (argName!=null) throw new ArgumentNullException(argName, "BQColumnDefinitionList must not contain null members.");
			return true;
		}
		/// <summary>
		/// Does no validation. The int parameter only distinguishes this overload, and the
		/// Serializer calls it with 0.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQColumnDefinitionList(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> columnsDefinition, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler) : base(0)
		{
			this.Lpar = lpar;
			this.ColumnsDefinition = columnsDefinition;
			this.Rpar = rpar;
		}
		/// <summary>
		/// Validating variant that also records the source location and passes false as isError.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal BQColumnDefinitionList(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> columnsDefinition, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, columnsDefinition, rpar)?lpar:null, columnsDefinition, rpar)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQColumnDefinitionList(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> columnsDefinition, Miberia.AnsiSql.AST.SqlPunctuator rpar) : base(ref locationInfo, false)
		{
			this.Lpar = lpar;
			this.ColumnsDefinition = columnsDefinition;
			this.Rpar = rpar;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQColumnDefinitionList(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal BQColumnDefinitionList(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <summary>
		/// Error node with a location only: isError is true and the children stay unassigned, so
		/// code reading Lpar, ColumnsDefinition or Rpar on such a node must handle null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal BQColumnDefinitionList(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQColumnDefinitionList(PlainAtom node) : base(node)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return BQConstants.ColumnDefinitionList; } }
		/// <summary>
		/// Slots 0 to 2 follow source order and must agree with SlotCount of 3; any other index
		/// throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index) {
			case 0:
				return slot.Fill(Lpar);
			case 1:
				return ColumnsDefinition.Fill(ref slot);
			case 2:
				return slot.Fill(Rpar);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		/// <summary>
		/// Created on first access and cached in the static field.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<BQColumnDefinitionList, BQColumnDefinitionList.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// Only the definitions list can be swapped: null keeps the current one, and both
		/// parentheses are always reused. TrackCopy then links the new node to this one through the
		/// optional token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public BQColumnDefinitionList Copy(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> columnsDefinition = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = BQEmit.Instance.CreateColumnDefinitionList(Lpar, columnsDefinition ?? ColumnsDefinition, Rpar);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Applies the context to every child, the parentheses included, and emits a new node from
		/// the results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return BQEmit.Instance.CreateColumnDefinitionList(ctx.Apply(Lpar), ctx.Apply(ColumnsDefinition), ctx.Apply(Rpar));
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQColumnDefinitionList, BQColumnDefinitionList.Builder>
		{
			protected override BQColumnDefinitionList CreateErrorNode (ref LocationInfo location)
			{
				return new BQColumnDefinitionList(ref location);
			}
			protected override BQColumnDefinitionList CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new BQColumnDefinitionList(text);
			}
			public override Builder CreateBuilder (BQColumnDefinitionList node)
			{
				return new Builder (node);
			}
		}
		/// <summary>
		/// Writes the punctuators as plain nodes and the list through its own Serialize.
		/// CreateObject reads them back in the same order and casts each punctuator, so changing
		/// one order without the other breaks round-tripping.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQColumnDefinitionList>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(BQColumnDefinitionList node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				node.ColumnsDefinition.Serialize(ctx);
				ctx.Write(node.Rpar);
			}
			/// <summary>
			/// Goes through the unvalidated constructor, so nothing here rejects null values read
			/// back.
			/// </summary>
			protected override BQColumnDefinitionList CreateObject(SerializerContext ctx)
		{
				return new BQColumnDefinitionList((Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
			}
		}
		
			
		/// <summary>
		/// Tracks only the definitions list; the parentheses cannot be edited through this builder.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<BQColumnDefinitionList>
		{
			public Builder(BQColumnDefinitionList origin = null) : base(origin)
			{
				if (!(origin is null))
				{
					columnsDefinition = origin.ColumnsDefinition;
				}
			}
			public override int TypeId { get { return BQConstants.ColumnDefinitionList; } }
			/// <summary>
			/// Created on first use from the current list. Assigning ColumnsDefinition drops it, so
			/// edits made against the old list are not built.
			/// </summary>
			public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> ColumnsDefinitionBuilder 
			{
				get { return columnsDefinitionBuilder??(columnsDefinitionBuilder = CreateSequenceBuilder(columnsDefinition)); }
			}
			public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> ColumnsDefinition { get { return columnsDefinition; } set { columnsDefinition = value; SetModified(); columnsDefinitionBuilder = null; } }
			
		
			
			private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> columnsDefinition;
			private Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> columnsDefinitionBuilder;
			/// <summary>
			/// The sequence builder's output takes precedence over the field. With an origin, Copy
			/// keeps the origin's parentheses. Otherwise only the list and Comments go to BQEmit,
			/// and a missing required child comes out as the builder's missing-member exception
			/// instead of a raw ArgumentNullException.
			/// </summary>
			protected override BQColumnDefinitionList BuildImpl()
			{
				if (!(Origin is null))
				{
					return Origin.Copy(columnsDefinitionBuilder?.Build() ?? columnsDefinition, CopyTrackerToken);
				}
				try 
				{
					return BQEmit.Instance.ColumnDefinitionList(columnsDefinitionBuilder?.Build() ?? columnsDefinition, Comments);
				}
				catch(ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
	}
}

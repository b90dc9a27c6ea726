/*
 * Defines the immutable PostgreSQL local variable declaration node, which adds CONSTANT, COLLATE
 * and NOT NULL children to the ANSI SQL declaration it extends. The internal constructors check
 * that the name list is present, then chain to protected ones that store the three extra children
 * while the base stores names, type and assignment. The six children keep one fixed order:
 * VariablesNames, Constant, DataType, Collate, NotNull, AssignExpression. GetSlot, Copy, Replace
 * and the serializer's write and read all use that order, so a change to one must be made in all.
 * New nodes come from PgEmit through Copy or Replace, and error nodes come from the nested
 * factory.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// PostgreSQL-specific local variable declaration. Extends the ANSI SQL local variable declaration
	/// with an optional CONSTANT keyword, collation, and support for adding NOT NULL after the type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public partial class PgLocalVariableDeclare : SqlLocalVariableDeclare, IPgAst
	{
		/// <summary>
		/// Each After attribute names the member this extra child follows, which places the
		/// PostgreSQL children among the inherited ones in the same order GetSlot uses.
		/// </summary>
		[After("VariablesNames")]
		public readonly Option<SqlKeyword> Constant;
		
		[After("DataType")]
		public readonly Option<SqlCollate> Collate;
		
		[After("Collate")]
		public readonly Option<SqlNotNullClause> NotNull;
		
		/// <summary>
		/// Creation path that validates first; the trailing 0 selects the protected overload, which
		/// does no validation itself.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		internal PgLocalVariableDeclare(SqlNameList variablesNames,
			Option<SqlKeyword> constant,
			Option<SqlTypeAttribute> dataType,
			Option<SqlCollate> collate,
			Option<SqlNotNullClause> notNull,
			Option<SqlLocalVariableAssignExpression> assignExpression)
			: this(MemberValidation(variablesNames) ? variablesNames : null,
				constant,
				dataType,
				collate,
				notNull,
				assignExpression,
				0)
		{
		}
		
		/// <summary>
		/// Returns true or throws, so it can run inside a constructor initializer, where only
		/// expressions are allowed, before the name list reaches the base constructor.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		private static bool MemberValidation(SqlNameList variablesNames)
		{
			// Validacion de existencia de miembros obligatorios
			if(variablesNames == null)
			{
				throw new ArgumentNullException("VariablesNames", "PgLocalVariableDeclare must not contain null members.");
			}
			return true;
		}
		
		[ExcludeFromCodeCoverage()]
		protected PgLocalVariableDeclare(SqlNameList variablesNames, Option<SqlKeyword> constant, Option<SqlTypeAttribute> dataType, Option<SqlCollate> collate, Option<SqlNotNullClause> notNull, Option<SqlLocalVariableAssignExpression> assignExpression, int __filler)
			:
				base(variablesNames, dataType, assignExpression, 0)
		{
			// Reads the static token that the static constructor set from
			// PgLanguageServices.InitToken; every constructor here does the same.
			_ = InitToken;
			Constant = constant;
			Collate = collate;
			NotNull = notNull;
		}
		
		[ExcludeFromCodeCoverage()]
		internal PgLocalVariableDeclare(SqlNameList variablesNames,
			Option<SqlKeyword> constant,
			Option<SqlTypeAttribute> dataType,
			Option<SqlCollate> collate,
			Option<SqlNotNullClause> notNull,
			Option<SqlLocalVariableAssignExpression> assignExpression,
			ref LocationInfo locationInfo)
			: this(ref locationInfo,
				MemberValidation(variablesNames) ? variablesNames : null,
				constant,
				dataType,
				collate,
				notNull,
				assignExpression)
		{
		}
		
		/// <summary>
		/// Same as the filler overload, but it forwards the source location to the base.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected PgLocalVariableDeclare(ref LocationInfo locationInfo, SqlNameList variablesNames, Option<SqlKeyword> constant, Option<SqlTypeAttribute> dataType, Option<SqlCollate> collate, Option<SqlNotNullClause> notNull, Option<SqlLocalVariableAssignExpression> assignExpression)
			:
				base(ref locationInfo, variablesNames, dataType, assignExpression)
		{
			_ = InitToken;
			Constant = constant;
			Collate = collate;
			NotNull = notNull;
		}
		
		/// <summary>
		/// Error-node constructors: the overload with isError and the single ref LocationInfo
		/// overload reach the base error constructor, and the text overload builds from raw atoms.
		/// None of them sets Constant, Collate or NotNull, so those keep their default Option
		/// values.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected PgLocalVariableDeclare(ref LocationInfo locationInfo, bool isError)
			:
				base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage()]
		protected internal PgLocalVariableDeclare(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage()]
		protected internal PgLocalVariableDeclare(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage()]
		protected PgLocalVariableDeclare(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		
		static PgLocalVariableDeclare()
		{
			InitToken = PgLanguageServices.InitToken;
		}
		
		public const string NodeName = "LocalVariableDeclare";
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType
		{
			get
			{
				return PgConstants.LocalVariableDeclare;
			}
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Maps an index to a child in the fixed order; 0 to 5 are valid, matching SlotCount,
			// and any other index throws. The name list fills the slot directly, while optional
			// children fill it through Option.Fill.
			switch (index)
			{
				case 0:
					return slot.Fill(VariablesNames);
				case 1:
					return Constant.Fill(ref slot);
				case 2:
					return DataType.Fill(ref slot);
				case 3:
					return Collate.Fill(ref slot);
				case 4:
					return NotNull.Fill(ref slot);
				case 5:
					return AssignExpression.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int SlotCount
		{
			get
			{
				return 6;
			}
		}
		
		[ExcludeFromCodeCoverage()]
		private class NodeFactory : Factory<PgLocalVariableDeclare, Builder>
		{
			protected override PgLocalVariableDeclare CreateErrorNode(ref LocationInfo location)
			{
				return new PgLocalVariableDeclare(ref location);
			}
			
			protected override PgLocalVariableDeclare CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgLocalVariableDeclare(text);
			}
			
			public override Builder CreateBuilder(PgLocalVariableDeclare node)
			{
				return new Builder(node);
			}
		}
		
		private static readonly Nil InitToken;
		
		/// <summary>
		/// Created on the first read of Factory and reused on later reads.
		/// </summary>
		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage()]
		public static Factory<PgLocalVariableDeclare, Builder> Factory
		{
			get
			{
				if (factory == null)
				{
					factory = new NodeFactory();
				}
				return factory;
			}
		}
		
		[ExcludeFromCodeCoverage()]
		public PgLocalVariableDeclare Copy(
			SqlNameList variablesNames = null,
			bool? constant = default,
			Option<SqlTypeAttribute>? dataType = default,
			Option<SqlCollate>? collate = default,
			Option<SqlNotNullClause>? notNull = default,
			Option<SqlLocalVariableAssignExpression>? assignExpression = default,
			ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// A null name list or an omitted optional argument keeps this node's child, while an
			// explicitly passed Option replaces it, even when empty. Example: Copy(constant: true)
			// gives Keyword.Constant, Copy(constant: false) gives Option.Empty, and Copy() keeps
			// this.Constant.
			var result = PgEmit.Instance.CreateLocalVariableDeclare(variablesNames == null ? this.VariablesNames: variablesNames,
				constant.HasValue ? (constant.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Constant : Option.Empty): this.Constant,
				dataType.HasValue ? dataType.Value : this.DataType,
				collate.HasValue ? collate.Value : this.Collate,
				notNull.HasValue ? notNull.Value : this.NotNull,
				assignExpression.HasValue ? assignExpression.Value : this.AssignExpression);
			// Records the new node as a copy of this one using the given token source.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to every child, including empty optional ones, and
			// builds a new node from the results in slot order.
			return PgEmit.Instance.CreateLocalVariableDeclare(ctx.Apply<SqlNameList>(VariablesNames), ctx.Apply<SqlKeyword>(Constant), ctx.Apply<SqlTypeAttribute>(DataType), ctx.Apply<SqlCollate>(Collate), ctx.Apply<SqlNotNullClause>(NotNull), ctx.Apply<SqlLocalVariableAssignExpression>(AssignExpression));
		}
		
		[ExportAttribute(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage()]
		internal class Serializer : CompoundSerializer<PgLocalVariableDeclare>
		{
			
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			
			protected override void WriteChildren(PgLocalVariableDeclare node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Writes the required name list directly and each optional child through its own
				// Serialize, in slot order; CreateObject must read them back in the same order.
				ctx.Write(node.VariablesNames);
				node.Constant.Serialize(ctx);
				node.DataType.Serialize(ctx);
				node.Collate.Serialize(ctx);
				node.NotNull.Serialize(ctx);
				node.AssignExpression.Serialize(ctx);
			}
			
			protected override PgLocalVariableDeclare CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Reads the children in the order WriteChildren wrote them and uses the filler
				// constructor, so the name list is not passed through MemberValidation here.
				return new Ast.PgLocalVariableDeclare((Miberia.AnsiSql.AST.SqlNameList)ctx.Read(),
					Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
					Option<Miberia.AnsiSql.AST.SqlTypeAttribute>.Read(ctx),
					Option<Miberia.AnsiSql.AST.SqlCollate>.Read(ctx),
					Option<Miberia.AnsiSql.AST.SqlNotNullClause>.Read(ctx),
					Option<Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression>.Read(ctx),
					0);
			}
		}
	
		/// <summary>
		/// Fixed key returned by the serializer's Key property for this node type.
		/// </summary>
		const long uniqueKey = 639276723732076642L;
		
		[ExcludeFromCodeCoverage()]
		public override LanguageServices Services
		{
			get
			{
				return PgLanguageServices.Instance;
			}
		}
}
}

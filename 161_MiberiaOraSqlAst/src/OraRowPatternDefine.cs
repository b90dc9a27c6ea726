/*
 * Represents a row-pattern DEFINE clause as a syntax-tree node made of a keyword followed by a
 * comma-separated sequence of definitions. The internal constructors first check the members for
 * null and then chain to protected constructors that assign the fields. Other constructors create
 * error nodes from a location or from raw text. GetSlot exposes the children in the order Define,
 * then Definitions, and the serializer writes and reads them in that same order. Copy, Replace and
 * the Builder all create new nodes through OraEmit.Instance rather than changing this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// <para>Represents the &quot;Primary DEFINE ItemList&quot; rule.</para>
	/// <para>ItemList corresponds to the &quot; RowPatternDefine &quot; rule</para>
	/// <para>Node declaration: </para>
	/// <c>
	/// primaryDefine:
	///		DEFINE itemList   #OraRowPatternDefine ;
	/// </c>
	/// </summary>
	public partial class OraRowPatternDefine : OraCompound
	{

        [First]
        public readonly OraKeyword Define;
        [After("Define")]
        public readonly Zenletia.Common.AST.Sequence<OraRowPatternDefinition, Miberia.AnsiSql.AST.SqlComma> Definitions;
		public const string NodeName =  "RowPatternDefine" ;
		private static OraRowPatternDefine.NodeFactory factory ;
		private const long uniqueKey = 639276723780814405L;

		/// <summary>
		/// MemberValidation runs inside the chained constructor's argument list, so nulls are
		/// rejected before any field is set. Because it returns true or throws, the conditional
		/// always passes define through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraRowPatternDefine (OraKeyword define, Zenletia.Common.AST.Sequence<OraRowPatternDefinition, Miberia.AnsiSql.AST.SqlComma> definitions)
			: this(MemberValidation(define, definitions)?define:null, definitions, 0)
        {
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OraKeyword define, Zenletia.Common.AST.Sequence<OraRowPatternDefinition, Miberia.AnsiSql.AST.SqlComma> definitions)
		{
			// Members are checked in declaration order, so when both are null the exception names
			// Define.
			var paramName =
				define is null? "Define" :
				definitions is null? "Definitions" :
				null;
			if (paramName is object)
			{
				throw new ArgumentNullException(paramName, "OraRowPatternDefine must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns the members without any check. The serializer also calls this overload, passing
		/// 0 for the filler parameter so that this overload is chosen over the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRowPatternDefine (OraKeyword define, Zenletia.Common.AST.Sequence<OraRowPatternDefinition, Miberia.AnsiSql.AST.SqlComma> definitions, int __filler)
			: base(0)
        {
            this.Define = define;
            this.Definitions = definitions;
		}

		[ExcludeFromCodeCoverage]
		internal OraRowPatternDefine (OraKeyword define, Zenletia.Common.AST.Sequence<OraRowPatternDefinition, Miberia.AnsiSql.AST.SqlComma> definitions, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(define, definitions)? define: null, definitions)
        {
		}

		[ExcludeFromCodeCoverage]
		protected OraRowPatternDefine (ref LocationInfo locationInfo, OraKeyword define, Zenletia.Common.AST.Sequence<OraRowPatternDefinition, Miberia.AnsiSql.AST.SqlComma> definitions)
			: base (ref locationInfo, false)
		{
            this.Define = define;
            this.Definitions = definitions;
		}

		[ExcludeFromCodeCoverage]
		protected OraRowPatternDefine (ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
        {
		}

		[ExcludeFromCodeCoverage]
		protected internal OraRowPatternDefine (Zenletia.Common.AST.Sequence<PlainAtom> text)
			: base(text)
        {
		}

		/// <summary>
		/// Error node at a location: isError is true and both members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraRowPatternDefine (ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
        {
		}

		[ExcludeFromCodeCoverage]
		protected OraRowPatternDefine (PlainAtom node)
			: base(node)
        {
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.RowPatternDefine ;
			}
		}

		/// <summary>
		/// Index 0 is the keyword, and index 1 hands the slot to the sequence's own Fill. Any other
		/// index throws, so the valid indexes must match SlotCount's 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill (this.Define) ;
			}
			if (index == 1)
			{
				return this.Definitions.Fill(ref slot);
			}
			throw new System.ArgumentException("Index out of bounds") ;
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2 ;
			}
		}

		/// <summary>
		/// The factory is created on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public new static Zenletia.Common.AST.Factory<OraRowPatternDefine, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// The Define keyword is always taken from this node, and a null definitions argument keeps
		/// the current list. TrackCopy links the new node to this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraRowPatternDefine Copy(Sequence<OraRowPatternDefinition, SqlComma> definitions = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraRowPatternDefine newNode = OraEmit.Instance.CreateRowPatternDefine (this.Define, definitions ?? this.Definitions);
			this.TrackCopy (newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace (ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateRowPatternDefine (ctx.Apply (this.Define), ctx.Apply(this.Definitions));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraRowPatternDefine, Builder>
		{
			protected override OraRowPatternDefine CreateErrorNode (ref LocationInfo location)
			{
				return new OraRowPatternDefine (ref location);
			}

			protected override OraRowPatternDefine CreateErrorNode (Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new OraRowPatternDefine (text);
			}

			public override Builder CreateBuilder (OraRowPatternDefine node)
			{
				return new Builder(node) ;
			}
		}

		/// <summary>
		/// CreateObject must read the keyword and then the sequence, the same order WriteChildren
		/// writes them. It rebuilds the node through the unvalidated constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraRowPatternDefine>
		{
			public override long Key => uniqueKey ;

			protected override void WriteChildren (OraRowPatternDefine node, SerializerContext ctx)
			{
				ctx.Write (node.Define);
				node.Definitions.Serialize(ctx);
			}

			protected override OraRowPatternDefine CreateObject (SerializerContext ctx)
			{
				return new OraRowPatternDefine ((OraKeyword)ctx.Read(), Sequence<OraRowPatternDefinition, SqlComma>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<OraRowPatternDefine>
		{
			/// <summary>
			/// definitions holds the value that was assigned. definitionsBuilder, once created,
			/// takes precedence over it at build time.
			/// </summary>
			Sequence<OraRowPatternDefinition, SqlComma> definitions;
			SequenceBuilder<OraRowPatternDefinition, SqlComma> definitionsBuilder;

			public Builder(OraRowPatternDefine origin = null)
				: base(origin)
			{
				if (origin is object)
				{
					this.definitions = origin.Definitions;
				}
			}

			public override int TypeId => OraConstants.RowPatternDefine ;
			/// <summary>
			/// The first access creates a sequence builder seeded from the current definitions.
			/// </summary>
			public SequenceBuilder<OraRowPatternDefinition, SqlComma> DefinitionsBuilder => definitionsBuilder ?? (definitionsBuilder = this.CreateSequenceBuilder(definitions));
			public Sequence<OraRowPatternDefinition, SqlComma> Definitions
			{
				get { return this.definitions ; }
				// Dropping the pending sequence builder makes the newly assigned value the one
				// that gets built.
				set
				{
					this.definitions = value ;
					SetModified() ;
					definitionsBuilder = null ;
				}
			}

			/// <summary>
			/// With an origin, the node is rebuilt through Copy, which keeps the origin's DEFINE
			/// keyword. Without one, OraEmit.RowPatternDefine receives the definitions and the
			/// Comments, and any ArgumentNullException it throws is replaced by the exception
			/// GetMissingMemberException returns.
			/// </summary>
			protected override OraRowPatternDefine BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						definitionsBuilder?.Build() ?? definitions, 
						CopyTrackerToken);
				}
				try
				{
				  return OraEmit.Instance.RowPatternDefine (
						definitionsBuilder?.Build() ?? definitions, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex) ;
				}
			}
		}

	}
}

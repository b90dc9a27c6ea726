/*
 * Models an Oracle CONNECT BY clause as a syntax-tree node: the base SqlConnectBy holds CONNECT,
 * BY and the condition, and this type adds an optional NOCYCLE keyword that follows BY. Nodes come
 * from validating constructors, from the nested serializer, from Copy and Replace, or from the
 * nested Builder. The builder either copies an origin node or asks OraEmit to create a new one.
 * Slot enumeration, serialization and deserialization all walk the members in the same order:
 * Connect, By, Nocycle, Condition.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast
{
  [Category("Query", true, false)]
  [GrammarElementAttribute("CONNECT BY",true)]
  public class OraConnectBy : SqlConnectBy
  {
    /// <summary>
    /// Optional, so an empty Option means the clause was written without NOCYCLE.
    /// </summary>
    [After("By")]
    public readonly Option<OraKeyword> Nocycle;
    

		#region NodeName
		public const string NodeName = "ConnectBy";
		#endregion

		/// <summary>
		/// Reading this field in every constructor makes the static constructor run first, which in
		/// turn pulls OraLanguageServices.InitToken.
		/// </summary>
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723780691155L;

		#region Constructors
		
	
		[ExcludeFromCodeCoverage]
		internal OraConnectBy(SqlKeyword connect, SqlKeyword by, Option< OraKeyword> nocycle, SqlExpr condition) : this((MemberValidation(connect, by, condition) ? connect : null),  by, nocycle,  condition, 0)
		{ }
		#pragma warning disable 168, 219
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword connect, SqlKeyword by, SqlExpr condition)
		{
			// Only the first null member is reported, checked in the order Connect, By, Condition;
			// Nocycle is never checked because an empty Option is valid.
			string missingMember = 
				(connect == null ? "Connect" :
				(by == null ? "By" :
				(condition == null ? "Condition" :
				 null)));
	
					
			if (missingMember != null) {
				throw new ArgumentNullException(missingMember, "OraConnectBy must not contain null members.");
			}
			return true;
			
		}
		#pragma warning restore 168, 219
		[ExcludeFromCodeCoverage]
		protected OraConnectBy(SqlKeyword connect, SqlKeyword by, Option< OraKeyword> nocycle, SqlExpr condition, int __filler) : base( connect,  by,  condition, 0)
		{
			var _ = InitToken; // ensure static initialization
			Nocycle = nocycle;
		}
		
		
		[ExcludeFromCodeCoverage]
		internal OraConnectBy(SqlKeyword connect, SqlKeyword by, Option< OraKeyword> nocycle, SqlExpr condition, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(connect, by, condition) ? connect : null),  by, nocycle,  condition)
		{ }
		[ExcludeFromCodeCoverage]
		protected OraConnectBy(ref LocationInfo locationInfo, SqlKeyword connect, SqlKeyword by, Option< OraKeyword> nocycle, SqlExpr condition) : base(ref locationInfo, connect, by, condition)
		{
			var _ = InitToken; // ensure static initialization
			Nocycle = nocycle;
		}
		


		[ExcludeFromCodeCoverage]
		protected OraConnectBy(ref LocationInfo locationInfo, 
			bool isError) : base(ref locationInfo, isError)
		{
			var _ = InitToken;
		}


		[ExcludeFromCodeCoverage]
		protected internal OraConnectBy(Sequence<PlainAtom> text)
			: base(text)
		{
			var _ = InitToken;
		}


		[ExcludeFromCodeCoverage]
		protected internal OraConnectBy(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraConnectBy(PlainAtom node)
			: base(node)
		{
			var _ = InitToken;
		}

		static OraConnectBy()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		#endregion

		#region Properties
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.ConnectBy; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index order must match SlotCount (4) and the serializer's write order; an empty
			// Nocycle still takes slot 2 through Option.Fill.
			switch (index)
			{
				case 0:
					return slot.Fill(Connect);
				case 1:
					return slot.Fill(By);
				case 2:
					return this.Nocycle.Fill(ref slot);
				case 3:
					return slot.Fill(Condition);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		    
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4;  }
		}





		[ExcludeFromCodeCoverage]
		public static Factory<OraConnectBy, OraConnectBy.Builder> Factory
		{
			// Created on first access and then cached in the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraConnectBy, Builder>
		{
			protected override OraConnectBy CreateErrorNode(ref LocationInfo location)
			{
				return new OraConnectBy(ref location);
			}
			protected override OraConnectBy CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraConnectBy(text);
			}

			public override OraConnectBy.Builder CreateBuilder(OraConnectBy node)
			{
				return new OraConnectBy.Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraConnectBy>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraConnectBy node, SerializerContext ctx)
			{
				// CreateObject reads these four values back in exactly this order, so any
				// reordering here must be mirrored there.
				ctx.Write(node.Connect);
				ctx.Write(node.By);
				node.Nocycle.Serialize(ctx);
				ctx.Write(node.Condition);
			}

			protected override OraConnectBy CreateObject(SerializerContext ctx)
			{
				return new OraConnectBy((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<OraKeyword>.Read(ctx), (SqlExpr)ctx.Read(), 0);
			}
		}

	

	
		
		
		#region Custom Copy Method
		[ExcludeFromCodeCoverage]
		public OraConnectBy Copy(bool? nocycle = null	, SqlExpr condition = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraConnectBy copy = OraEmit.Instance.CreateConnectBy(this.Connect, this.By, nocycle == null ? this.Nocycle : nocycle.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Nocycle : (Option<OraKeyword>)Option.Empty, condition ?? this.Condition);
			
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion
		#region Replace Method
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member, including the Option, is passed through the replacer context, and a new
			// node is built from the results.
			return OraEmit.Instance.CreateConnectBy(ctx.Apply(Connect), ctx.Apply(By), ctx.Apply(Nocycle), ctx.Apply(Condition));
		}
		#endregion

		#region Services
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}
		#endregion
		#endregion

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder< OraConnectBy>
		{	
			/// <summary>
			/// A null value means "not set"; in BuildImpl with an origin, that keeps the origin's
			/// Nocycle unchanged through Copy.
			/// </summary>
			private bool? nocycle;
			
			private Member<SqlExpr> condition;

			public Builder(OraConnectBy origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// The flag is set only when the origin has NOCYCLE, so an origin without it
					// leaves nocycle null rather than false.
					if (origin.Nocycle.HasValue) 
					 {
						 this.nocycle = origin.Nocycle.HasValue;
					
					 }
					 this.condition.Value = origin.Condition;
					
				}
			}

			public override int TypeId => OraConstants.ConnectBy;

			public bool? Nocycle
			{
				
				get { return nocycle; }
				set
				{
					nocycle = value;
					SetModified();
				}
			}
			
			public SqlExpr Condition
			{
				
				get { return condition.Value; }
				set
				{
					// Null is rejected at once rather than at build time.
					condition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Condition value can't be null."),this);
				}
			}
			public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{
				return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref condition);
			}
			public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				condition.SetBuilder(builder, this);
			}
			public MemberProxy<SqlExpr> GetConditionSlot()
			{
				// The lambda returns a reference to the field, so the proxy reads and writes the
				// builder's own condition member.
				return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.condition);
			}
			protected override OraConnectBy BuildImpl()
			{
				 // An existing origin is rebuilt through Copy, which keeps its Connect and By
				 // tokens and records the copy with the tracker token.
				 if (Origin != null)
  	 			 {
	        		return Origin.Copy( this.nocycle			,  this.condition.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin the node is created from only the condition, flag and
					// comments. A missing condition surfaces as ArgumentNullException, which is
					// turned into the builder's missing-member exception.
					return OraEmit.Instance.ConnectBy(this.condition.GetValue(), this.nocycle, Comments);
				}
				catch (ArgumentNullException ex) {	throw GetMissingMemberException(ex); }
			}


		}
	}
}

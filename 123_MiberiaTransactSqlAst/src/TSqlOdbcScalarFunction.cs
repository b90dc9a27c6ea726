/*
 * Models an ODBC scalar function call as an immutable syntax-tree node with four children in fixed
 * order: opening brace, name, wrapped function expression and closing brace. The validating
 * constructors reject a null child before any field is set. The int-filler constructor stores
 * children unchecked, and the nested Serializer uses it when reading. GetSlot, Replace and the
 * Serializer's write and read all share one child order, so reordering one of them without the
 * others mismatches the children. The nested Builder edits only Name and Function and produces a
 * new node through Copy or TSqlEmit.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using T = Miberia.Transact.Sql.Ast.TSqlEmit;
using M = Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506")]
	public class TSqlOdbcScalarFunction : SqlExpr, ITSqlAst, IAst, IVisitable<IAst>, ILocatable
	{
	
		/// <summary>
		/// Set once by the static constructor from TSqlLanguageServices.InitToken. Each instance
		/// constructor reads it and discards the value.
		/// </summary>
		private static readonly Nil InitToken;
		public readonly SqlPunctuator Lbrace;
		public readonly SqlName Name;
		public readonly SqlExpr Function;
		public readonly SqlPunctuator Rbrace;
	
		
    	public const string NodeName = "OdbcScalarFunction";
	
		/// <summary>
		/// Validation runs inside the constructor-chain argument. MemberValidation either throws or
		/// returns true, so lbrace passes through unchanged and the chained constructor never
		/// receives a null child.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "MemberValidation ensures that lbrace parameter is not null.")]
		[ExcludeFromCodeCoverage]
		internal TSqlOdbcScalarFunction(SqlPunctuator lbrace, SqlName name, SqlExpr function, SqlPunctuator rbrace) : this(MemberValidation(lbrace, name, function, rbrace)  ? lbrace : null, name, function, rbrace, 0)
	    {}
	    
	    [SuppressMessage("Microsoft.Design", "CA1062", Justification = "Tests return values.")]
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlPunctuator lbrace, SqlName name, SqlExpr function, SqlPunctuator rbrace)
	    {
	        // Checks the children in slot order and reports only the first null one. For example,
	        // with name and function both null, the exception names "Name".
	        string paramName = (lbrace == null) ? "Lbrace"
	 : (name == null) ? "Name"
	 : (function == null) ? "Function"
	 : (rbrace == null) ? "Rbrace" : null;
	        if(paramName != null)
			{
				throw new ArgumentNullException(paramName, "TSqlOdbcScalarFunction must not contain null members.");
			}
            return true;
	    }
		/// <summary>
		/// Assigns children with no null check. Serializer.CreateObject calls this constructor
		/// directly, so a deserialized node is not validated.
		/// </summary>
		[ExcludeFromCodeCoverage]
		// Opted for a filler arg instead of allocate factory method since
		// ctor is internal and will limit the users' ability to derive
		// from this class.
		protected TSqlOdbcScalarFunction(SqlPunctuator lbrace, SqlName name, SqlExpr function, SqlPunctuator rbrace, int __filler) : base(0)
	    {
			_ = InitToken;
	        this.Lbrace = lbrace;
			this.Name = name;
			this.Function = function;
			this.Rbrace = rbrace;
		}
		
		/// <summary>
		/// Applies the same validation as the four-argument constructor, but passes the given
		/// source location to the base instead of 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlOdbcScalarFunction(SqlPunctuator lbrace, SqlName name, SqlExpr function, SqlPunctuator rbrace, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lbrace, name, function, rbrace)  ? lbrace : null, name, function, rbrace) 
		{
		}
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "MemberValidation ensures that function parameter is not null.")]
		[ExcludeFromCodeCoverage]
		protected TSqlOdbcScalarFunction(ref LocationInfo locationInfo, SqlPunctuator lbrace, SqlName name, SqlExpr function, SqlPunctuator rbrace) : base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Lbrace = lbrace;
			this.Name = name;
			this.Function = function;
			this.Rbrace = rbrace;
		}
		[ExcludeFromCodeCoverage]
		protected TSqlOdbcScalarFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
		[ExcludeFromCodeCoverage]
		protected internal TSqlOdbcScalarFunction(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
		/// <summary>
		/// Passes isError true and leaves all four children null. NodeFactory uses this constructor
		/// to create error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlOdbcScalarFunction(ref LocationInfo locationInfo) : base (ref locationInfo, true) { _ = InitToken; }
		[ExcludeFromCodeCoverage]
		protected TSqlOdbcScalarFunction(PlainAtom node) : base(node) {_ = InitToken; }
	
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.OdbcScalarFunction; } }

		/// <summary>
		/// Indexes 0 to 3 map to the children in serializer order, and SlotCount must stay 4 to
		/// match. Any other index, such as 4 or -1, throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(Lbrace);
				case 1:
					return slot.Fill(Name);
				case 2:
					return slot.Fill(Function);
				case 3:
					return slot.Fill(Rbrace);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		
		static TSqlOdbcScalarFunction()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlOdbcScalarFunction, Builder>
		{
		    protected override TSqlOdbcScalarFunction CreateErrorNode(ref LocationInfo location) { return new TSqlOdbcScalarFunction(ref location); }
		    protected override TSqlOdbcScalarFunction CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlOdbcScalarFunction(text); }
			public override Builder CreateBuilder(TSqlOdbcScalarFunction node) { return new Builder(node); }
		}
	
		private static NodeFactory factory;

		private const long uniqueKey = 639276723842525156L;

		/// <summary>
		/// Reports Primary precedence as a constant, regardless of the precedence of the wrapped
		/// Function.
		/// </summary>
		protected override Precedence Precedence	
		{ 
			get
				{
					return Precedence.Primary ;
				}
		}
		
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlOdbcScalarFunction, Builder> Factory
		{
		    // The factory is created on first access and then cached in the static field.
		    get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// A null argument keeps the current child, so Copy cannot clear a member, and the braces
		/// are always carried over. For example, Copy(function: f) yields the old Name with f. The
		/// new node is built through TSqlEmit and then registered by TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlOdbcScalarFunction Copy(SqlName name = null, SqlExpr function = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var cloneObj = T.Instance.CreateOdbcScalarFunction(	Lbrace, name ?? Name, function ?? Function, Rbrace) ;
			TrackCopy(cloneObj, trackerTokenSource);
			return cloneObj ;
		}
		
		/// <summary>
		/// Applies ctx to every child, braces included, in slot order, then rebuilds the node
		/// through TSqlEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return T.Instance.CreateOdbcScalarFunction(	ctx.Apply(Lbrace) ,
					ctx.Apply(Name) ,
					ctx.Apply(Function) ,
					ctx.Apply(Rbrace) ) ;
		}
	
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		[SuppressMessage("Microsoft.Design", "CA1034", Justification = "Nested classes provides better encapsulation.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506")]
		internal class Serializer : CompoundSerializer<TSqlOdbcScalarFunction>
		{
		
			public override long Key { get { return uniqueKey; } } 
			/// <summary>
			/// This write order must match the read order in CreateObject. If the two differ, the
			/// casts there receive the wrong child types.
			/// </summary>
			protected override void WriteChildren(TSqlOdbcScalarFunction node, SerializerContext ctx)
			{
				ctx.Write(node.Lbrace);
				ctx.Write(node.Name);
				ctx.Write(node.Function);
				ctx.Write(node.Rbrace);
			}
			protected override TSqlOdbcScalarFunction CreateObject(SerializerContext ctx)
			{
				return new TSqlOdbcScalarFunction((SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}
		
		
	
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			[ExcludeFromCodeCoverage]
			get {
				return TSqlLanguageServices.Instance;
				}
		}

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlOdbcScalarFunction>
        {
			[ExcludeFromCodeCoverage]
            public Builder(TSqlOdbcScalarFunction origin = null) : base(origin)
            {
                // An origin seeds only Name and Function. BuildImpl takes the braces from the
                // origin through Copy.
                if (origin != null)
                {
					this.name.Value = origin.Name;
					this.function.Value = origin.Function;
                }
            }
			[ExcludeFromCodeCoverage]
			public override int TypeId { get { return TSqlConstants.OdbcScalarFunction; } }
			
			Member<SqlName> name;
			[ExcludeFromCodeCoverage]
			public SqlName Name
			{
				get
				{
					return name.Value;
				}
				set 
				{
					// Null is rejected here, so once Name is set it cannot be cleared through this
					// property.
					name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
				}
			}
			[ExcludeFromCodeCoverage]
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : M::SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.name);
			}
			[ExcludeFromCodeCoverage]
			public void SetNameBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : M::SqlName
			{
				this.name.SetBuilder(builder, this);
			}
			[ExcludeFromCodeCoverage]
			public MemberProxy<M::SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, ((TSqlOdbcScalarFunction.Builder x) => ref x.name));
			}
			
			Member<SqlExpr> function;
			[ExcludeFromCodeCoverage]
			public SqlExpr Function
			{
				get
				{
					return function.Value;
				}
				set 
				{
					function.SetValue(value ?? throw new ArgumentNullException("value", "Function value can't be null."), this);
				}
			}
			[ExcludeFromCodeCoverage]
			public TBuilder GetFunctionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : M::SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.function);
			}
			[ExcludeFromCodeCoverage]
			public void SetFunctionBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : M::SqlExpr
			{
				this.function.SetBuilder(builder, this);
			}
			[ExcludeFromCodeCoverage]
			public MemberProxy<M::SqlExpr> GetFunctionSlot()
			{
				return CreateMemberProxy(this, ((TSqlOdbcScalarFunction.Builder x) => ref x.function));
			}
			
			[ExcludeFromCodeCoverage]
			protected override TSqlOdbcScalarFunction BuildImpl()
            {
				// With an origin, the node is built by Copy, so the braces and copy tracking come
				// from the original node. Without one, TSqlEmit builds the node from the two
				// members plus the collected Comments.
				if(this.Origin != null)
				{
					return this.Origin.Copy(
					this.name.GetValue(), 
					this.function.GetValue(), 
					CopyTrackerToken);
				}
				try
                {
                    return T.Instance.OdbcScalarFunction(
				    this.name.GetValue(), 
				    this.function.GetValue(), 
				    Comments);
				}
                catch(ArgumentNullException missing)
                {
					// An ArgumentNullException from TSqlEmit means a member was never set. It is
					// rethrown as the base builder's missing-member exception.
					throw GetMissingMemberException(missing);
                }
            }
        }
	}
}

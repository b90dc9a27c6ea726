/*
 * Models an ON CONTRACT clause as an immutable T-SQL node with three children in fixed order: the
 * ON keyword, the CONTRACT keyword and the contract name. The validating constructors reject a
 * null child before any field is set, while the int-filler constructor stores children unchecked
 * for the nested Serializer. GetSlot, Replace and the Serializer's write and read must keep the
 * same child order. The nested Builder edits only ContractName and builds a new node through Copy
 * or TSqlEmit, taking both keywords from the origin or from TSqlEmit.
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
	public class TSqlOnContract : TSqlCompound
	{
	
		public readonly SqlKeyword On;
		public readonly TSqlKeyword Contract;
		public readonly SqlName ContractName;
	
		
    	public const string NodeName = "OnContract";
	
		/// <summary>
		/// MemberValidation runs as the chain argument and throws on the first null child;
		/// otherwise it returns true, so on passes through unchanged.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "MemberValidation ensures that on parameter is not null.")]
		[ExcludeFromCodeCoverage]
		internal TSqlOnContract(SqlKeyword on, TSqlKeyword contract, SqlName contractName) : this(MemberValidation(on, contract, contractName)  ? on : null, contract, contractName, 0)
	    {}
	    
	    [SuppressMessage("Microsoft.Design", "CA1062", Justification = "Tests return values.")]
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword on, TSqlKeyword contract, SqlName contractName)
	    {
	        // Checks the children in slot order and reports only the first null one. With contract
	        // and contractName both null, the exception names "Contract".
	        string paramName = (on == null) ? "On"
	 : (contract == null) ? "Contract"
	 : (contractName == null) ? "ContractName" : null;
	        if(paramName != null)
			{
				throw new ArgumentNullException(paramName, "TSqlOnContract must not contain null members.");
			}
            return true;
	    }
		/// <summary>
		/// Stores children without a null check. Serializer.CreateObject calls this constructor
		/// directly, so deserialized nodes skip validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		// Opted for a filler arg instead of allocate factory method since
		// ctor is internal and will limit the users' ability to derive
		// from this class.
		protected TSqlOnContract(SqlKeyword on, TSqlKeyword contract, SqlName contractName, int __filler) : base(0)
	    {
	        this.On = on;
			this.Contract = contract;
			this.ContractName = contractName;
		}
		
		/// <summary>
		/// Validates like the three-argument constructor, but also hands the source location to the
		/// base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlOnContract(SqlKeyword on, TSqlKeyword contract, SqlName contractName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(on, contract, contractName)  ? on : null, contract, contractName) 
		{
		}
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "MemberValidation ensures that contract parameter is not null.")]
		[ExcludeFromCodeCoverage]
		protected TSqlOnContract(ref LocationInfo locationInfo, SqlKeyword on, TSqlKeyword contract, SqlName contractName) : base(ref locationInfo, false)
		{
			this.On = on;
			this.Contract = contract;
			this.ContractName = contractName;
		}
		[ExcludeFromCodeCoverage]
		protected TSqlOnContract(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		protected internal TSqlOnContract(Sequence<PlainAtom> text) : base(text) { }
		/// <summary>
		/// Passes isError true and leaves every child null. NodeFactory uses this constructor for
		/// error nodes built from a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlOnContract(ref LocationInfo locationInfo) : base (ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected TSqlOnContract(PlainAtom node) : base(node) { }
	
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.OnContract; } }

		/// <summary>
		/// Indexes 0 to 2 follow serializer order, and SlotCount must remain 3. Any other index
		/// throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(On);
				case 1:
					return slot.Fill(Contract);
				case 2:
					return slot.Fill(ContractName);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlOnContract, Builder>
		{
		    protected override TSqlOnContract CreateErrorNode(ref LocationInfo location) { return new TSqlOnContract(ref location); }
		    protected override TSqlOnContract CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlOnContract(text); }
			public override Builder CreateBuilder(TSqlOnContract node) { return new Builder(node); }
		}
	
		private static NodeFactory factory;

		private const long uniqueKey = 639276723842526458L;
	
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlOnContract, Builder> Factory
		{
		    // The factory is built on first access and then reused.
		    get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// A null contractName keeps the existing one, so ContractName cannot be cleared here. On
		/// and Contract are always copied as they are. The clone is created by TSqlEmit and then
		/// passed to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlOnContract Copy(SqlName contractName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var cloneObj = T.Instance.CreateOnContract(	On, Contract, contractName ?? ContractName) ;
			TrackCopy(cloneObj, trackerTokenSource);
			return cloneObj ;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies ctx to all three children, keywords included, and rebuilds the node through
			// TSqlEmit.
			return T.Instance.CreateOnContract(	ctx.Apply(On) ,
					ctx.Apply(Contract) ,
					ctx.Apply(ContractName) ) ;
		}
	
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		[SuppressMessage("Microsoft.Design", "CA1034", Justification = "Nested classes provides better encapsulation.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506")]
		internal class Serializer : CompoundSerializer<TSqlOnContract>
		{
		
			public override long Key { get { return uniqueKey; } } 
			/// <summary>
			/// This write order must match the read order and casts in CreateObject, or
			/// deserialization assigns children of the wrong type.
			/// </summary>
			protected override void WriteChildren(TSqlOnContract node, SerializerContext ctx)
			{
				ctx.Write(node.On);
				ctx.Write(node.Contract);
				ctx.Write(node.ContractName);
			}
			protected override TSqlOnContract CreateObject(SerializerContext ctx)
			{
				return new TSqlOnContract((SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}
		
		
	
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlOnContract>
        {
			[ExcludeFromCodeCoverage]
            public Builder(TSqlOnContract origin = null) : base(origin)
            {
                // An origin seeds only ContractName, because the keywords are not editable through
                // this builder.
                if (origin != null)
                {
					this.contractName.Value = origin.ContractName;
                }
            }
			[ExcludeFromCodeCoverage]
			public override int TypeId { get { return TSqlConstants.OnContract; } }
			
			Member<SqlName> contractName;
			[ExcludeFromCodeCoverage]
			public SqlName ContractName
			{
				get
				{
					return contractName.Value;
				}
				set 
				{
					// A null value throws, so the property accepts only a real name.
					contractName.SetValue(value ?? throw new ArgumentNullException("value", "ContractName value can't be null."), this);
				}
			}
			[ExcludeFromCodeCoverage]
			public TBuilder GetContractNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : M::SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.contractName);
			}
			[ExcludeFromCodeCoverage]
			public void SetContractNameBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : M::SqlName
			{
				this.contractName.SetBuilder(builder, this);
			}
			[ExcludeFromCodeCoverage]
			public MemberProxy<M::SqlName> GetContractNameSlot()
			{
				return CreateMemberProxy(this, ((TSqlOnContract.Builder x) => ref x.contractName));
			}
			
			[ExcludeFromCodeCoverage]
			protected override TSqlOnContract BuildImpl()
            {
				// With an origin, the node is built by Copy, so the keywords and copy tracking
				// follow the original node. Otherwise TSqlEmit builds it from the contract name
				// and the collected Comments.
				if(this.Origin != null)
				{
					return this.Origin.Copy(
					this.contractName.GetValue(), 
					CopyTrackerToken);
				}
				try
                {
                    return T.Instance.OnContract(
				    this.contractName.GetValue(), 
				    Comments);
				}
                catch(ArgumentNullException missing)
                {
					// A missing contract name surfaces from TSqlEmit as an ArgumentNullException.
					// It is rethrown as the base builder's missing-member exception.
					throw GetMissingMemberException(missing);
                }
            }
        }
	}
}

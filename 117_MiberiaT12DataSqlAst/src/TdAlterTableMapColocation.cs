namespace Miberia.T12Data.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;


[SuppressMessage("ReSharper", "partial type with only a single part")]
public partial class TdAlterTableMapColocation : SqlAlterStatement, IT12DataAst
{
    ///<summary>Class <c>Builder</c> builds a particular type of node.</summary>
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    public class Builder : CompoundBuilder<TdAlterTableMapColocation>
    {
        BaseBuilder.Member<SqlName> name;
        BaseBuilder.Member<TdMapOption> mapOption;
                
        public Builder(TdAlterTableMapColocation origin = null) : base(origin)
        {
            // With an origin, both members start from the node's current children, so a caller
            // only needs to set the slots it changes.
            if (origin is not null)
            {                          
                name.Value = origin.Name;
                mapOption.Value = origin.MapOption;                            
            }            
        }
        
        public override int TypeId => TdConstants.AlterTableMapColocation;
        
        public SqlName Name
        {
            get { return name.Value; }
            /// <exception cref="System.ArgumentException">When the property is set</exception>
            /// <exception cref="System.ArgumentNullException">When the property is set</exception>
            /// <exception cref="InvalidOperationException">When the property is set</exception>
            set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
        }
        
        ///<summary>Method to Get the builder of a SqlName child so you can modify it.</summary>
        ///<param name= "factory">A builder factory for the resultant builder</param>
        ///<typeparam name="TNode">The resultant type of the resultant builder.</typeparam>
        ///<typeparam name="TBuilder">Derived builder type of the Factory you specify.</typeparam>
        ///<returns>A builder created the specified factory/inflated from the node.</returns>
        public TBuilder GetNameBuilder<TNode, TBuilder>
            (IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // The member is passed by ref so that the builder returned here is linked to this
            // slot.
            return this.GetBuilder(factory, ref name);
        }
            
        ///<summary>Sets a new child to the Name.</summary>
        ///<param name= "builder">The new builder to set the child Name.</param> 
        /// <exception cref="System.ArgumentException">When the property is set</exception>
        /// <exception cref="System.ArgumentNullException">When the property is set</exception>
        public void SetNameBuilder<TNode>
            (IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            this.name.SetBuilder(builder, this);
        }
            
        /// <summary>Method to get a Proxy of a Name slot. It does not get the actual node, only class that helps to modify it.</summary>
        ///<returns>Returns a MemberProxy of the type SqlName.</returns>
        public MemberProxy<SqlName> GetNameSlot()
        {
            // The lambda returns a ref to this builder's own field, so edits through the proxy
            // land in this builder. Being static, it cannot capture any other state.
            return CreateMemberProxy(this, static builder => ref builder.name);
        }
        
        public TdMapOption MapOption
        {
            get { return mapOption.Value; }
            /// <exception cref="System.ArgumentException">When the property is set</exception>
            /// <exception cref="System.ArgumentNullException">When the property is set</exception>
            /// <exception cref="InvalidOperationException">When the property is set</exception>
            set { mapOption.SetValue(value ?? throw new ArgumentNullException(nameof(value), "MapOption value can't be null."), this); }
        }
        
        ///<summary>Method to Get the builder of a TdMapOption child so you can modify it.</summary>
        ///<param name= "factory">A builder factory for the resultant builder</param>
        ///<typeparam name="TNode">The resultant type of the resultant builder.</typeparam>
        ///<typeparam name="TBuilder">Derived builder type of the Factory you specify.</typeparam>
        ///<returns>A builder created the specified factory/inflated from the node.</returns>
        public TBuilder GetMapOptionBuilder<TNode, TBuilder>
            (IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdMapOption
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder(factory, ref mapOption);
        }
            
        ///<summary>Sets a new child to the MapOption.</summary>
        ///<param name= "builder">The new builder to set the child MapOption.</param> 
        /// <exception cref="System.ArgumentException">When the property is set</exception>
        /// <exception cref="System.ArgumentNullException">When the property is set</exception>
        public void SetMapOptionBuilder<TNode>
            (IAstBuilder<TNode> builder)
            where TNode : TdMapOption
        {
            this.mapOption.SetBuilder(builder, this);
        }
            
        /// <summary>Method to get a Proxy of a MapOption slot. It does not get the actual node, only class that helps to modify it.</summary>
        ///<returns>Returns a MemberProxy of the type TdMapOption.</returns>
        public MemberProxy<TdMapOption> GetMapOptionSlot()
        {
            // The lambda returns a ref to this builder's own mapOption field, as in GetNameSlot.
            return CreateMemberProxy(this, static builder => ref builder.mapOption);
        }
                
        protected override TdAlterTableMapColocation BuildImpl()
        {
            // An origin node keeps its own Alter, Table and Comma tokens, which this builder never
            // holds, so Copy reuses them and swaps in only the edited Name and MapOption.
            if(Origin is not null) return Origin.Copy(name.GetValue(), mapOption.GetValue(), CopyTrackerToken);
            try                    
            {                
                // A fresh node has no origin to take tokens from, so the emitter creates them and
                // attaches the builder's pending Comments.
                return TdEmit.Instance.AlterTableMapColocation(name.GetValue(), mapOption.GetValue(), Comments);
            }
            catch (ArgumentNullException e)
            {
                // A null from an unset Name or MapOption is reported as a missing member of this
                // builder rather than as a raw argument error.
                throw GetMissingMemberException(e);
            }            
        }
    }
}

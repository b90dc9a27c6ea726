/*
 * Collects edits to an RSCreateDataShare node's name and comma-separated clause sequence, then
 * produces a node from them. When started from an existing node, it copies that node's values and
 * builds through Origin.Copy, so the two keywords stay those of the origin. Otherwise it creates a
 * fresh node through RSEmit. Clauses are held either as a plain sequence or as a lazily created
 * sequence builder, and the builder's result wins at build time once it has been requested.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
	public partial class RSCreateDataShare
	{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<RSCreateDataShare>
	{
		private BaseBuilder.Member<SqlName> name;
		private Sequence<IRSDataShareClause, SqlComma> clauses;
		private Zenletia.Common.AST.SequenceBuilder<IRSDataShareClause, SqlComma> clausesBuilder;

	    /// <summary>
	    /// Only Name and Clauses are copied from the origin; the clause builder stays null until
	    /// ClausesBuilder is first read.
	    /// </summary>
	    public Builder(RSCreateDataShare origin = null): base(origin)
		{
			if(origin != null) {
				name.Value = origin.Name;
				clauses = origin.Clauses;
			}
		}
	
		public override int TypeId { get { return RSConstants.CreateDataShare; } }
		
		#region Properties
		public SqlName Name 
		{ 
			get 
			{ 
				return name.Value; 
			}
			set 
			{
			
				// A null name is rejected here, so this property can't clear the member back to
				// null once it is set.
				name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this); 
			}
		}
		public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
		{ 
			// The member is passed by ref so that the slot can switch from a plain value to a
			// nested builder made by the factory.
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name); 
		}
		public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
		{ 
			name.SetBuilder(builder, this); 
		}
		public MemberProxy<SqlName> GetNameSlot()
		{
			return CreateMemberProxy<RSCreateDataShare.Builder, SqlName>(
				this,
				(builder) => ref builder.name
		    );
		}
		public Zenletia.Common.AST.SequenceBuilder<IRSDataShareClause, SqlComma> ClausesBuilder 
		{ 
			get
			{
				// Created on first read from the current clauses, and kept until the Clauses
				// setter discards it.
				return clausesBuilder ?? (clausesBuilder = CreateSequenceBuilder(clauses));
			}
		}		

		public Sequence<IRSDataShareClause, SqlComma> Clauses 
		{ 
			get 
			{ 
				return clauses; 
			}
			set 
			{ 
				clauses = value;
				SetModified();
        		// Discarding the builder makes BuildImpl use the newly assigned sequence instead
        		// of an older builder's edits.
        		clausesBuilder = null;
		    }
	    }
				
		#endregion
		
		#region Build
		protected override RSCreateDataShare BuildImpl()
		{ 
			// Copy treats null arguments as keep-current, so an unset name or unbuilt clause list
			// keeps the origin's value.
			if(Origin != null)
				return Origin.Copy(name: name.GetValue(), clauses: clausesBuilder?.Build() ?? (this.clauses), trackerTokenSource: CopyTrackerToken);
			// An ArgumentNullException from the emit call, such as one raised for a name never
			// set, is rethrown through GetMissingMemberException.
			try
				{ return RSEmit.Instance.CreateDataShare(name: name.GetValue(), clauses: clausesBuilder?.Build() ?? (this.clauses), comments: Comments); }
			catch(ArgumentNullException ex)
				{ throw GetMissingMemberException(ex); }
		}
		#endregion	
	}
	}
}

/*
 * Edits an RSManagedByClause through two nullable flags for its optional Set keyword and equals
 * operator, then builds a node from them. For an existing node, each flag starts as true where
 * that part is present and null where it is absent, and BuildImpl copies the origin. Otherwise
 * RSEmit creates a new node.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
	public partial class RSManagedByClause
	{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<RSManagedByClause>
	{
		private bool? set;
		private bool? equals;

	    public Builder(RSManagedByClause origin = null): base(origin)
		{
			if(origin != null) {
				if(
          origin.Set.HasValue
        )  set = new bool?(origin.Set.HasValue);
				if(
          origin.Equals.HasValue
        )  equals = new bool?(origin.Equals.HasValue);
			}
		}
	
		public override int TypeId { get { return RSConstants.ManagedByClause; } }
		
		#region Properties
		public bool? Set 
		{ 
			get 
			{ 
				return set; 
			}
			set 
			{ 
				set = value;
				SetModified();
			}
		}

		public bool? Equals 
		{ 
			get 
			{ 
				return equals; 
			}
			set 
			{ 
				equals = value;
				SetModified();
			}
		}

				
		#endregion
		
		#region Build
		protected override RSManagedByClause BuildImpl()
		{ 
			if(Origin != null)
				return Origin.Copy(set: set, equals: equals, trackerTokenSource: CopyTrackerToken);
			try
				{ return RSEmit.Instance.ManagedByClause(set: set, equals: equals, comments: Comments); }
			catch(ArgumentNullException ex)
				{ throw GetMissingMemberException(ex); }
		}
		#endregion	
	}
	}
}

/*
 * Defines the constructors of the HASH SPACE node. The internal constructors reject any null
 * child, then chain to protected constructors that store Hash, Space and Integer, with or without
 * a source location. The remaining constructors build error or text nodes and assign no children.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Node defining the HASH SPACE clause in a partition
	/// </summary>
	public partial class Db2PartitionHashSpace : Db2Compound
	{
		/// <summary>
		/// The conditional exists so that MemberValidation runs inside the initializer; because it
		/// throws or returns true, hash is the value that gets passed.
		/// </summary>
		[SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Check overload implementation for explenation")]
		[ExcludeFromCodeCoverage/*UnitTested with pattern recognition, which is excluded from code coverage*/]
		internal Db2PartitionHashSpace(
		    SqlKeyword hash,
		    SqlKeyword space,
		    SqlLiteralExpr integer
		)	:
			this(			
				MemberValidation( hash, space, integer ) ? hash : null,
				space,
				integer,
				__filler: 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword hash, SqlKeyword space, SqlLiteralExpr integer)
		{
		    // Checks Hash, then Space, then Integer, and reports only the first null: with hash
		    // set and both space and integer null, the exception names Space.
		    string nullParameterName = null;
		    if ( hash == null )
		    {
				nullParameterName = nameof( Hash );
			}
			else if ( space == null )
			{
				nullParameterName = nameof( Space );
			}
			else if ( integer == null )
			{
				nullParameterName = nameof( Integer );
			}
			if (nullParameterName != null)
			{
			    throw new ArgumentNullException( nullParameterName, $"{ nameof(Db2PartitionHashSpace) } must not contain null members.");
			}
			return true;
		}


#pragma warning disable UniversalRuleChecker003//Match class constructor access modifier with the AST unique key access modifier and proper summary
		/// <summary>
		/// The unused __filler only separates this unvalidated overload's signature from the
		/// validating one; the serializer calls it.
		/// </summary>
		[ExcludeFromCodeCoverage/*Fallback when error */]
		protected Db2PartitionHashSpace(
		    SqlKeyword hash,
		    SqlKeyword space,
		    SqlLiteralExpr integer,
		    int __filler/*To change the signature*/
		)	: base(0)
		{
			Hash = hash;
			Space = space;
			Integer = integer;
		}

#pragma warning restore UniversalRuleChecker003//Match class constructor access modifier with the AST unique key access modifier and proper summary
		/// <summary>
		/// Location-carrying variant: validates first, then stores the children through the
		/// constructor that passes isError: false.
		/// </summary>
		[ExcludeFromCodeCoverage/*Fallback when error */]
		[SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Check overload implementation for explenation")]
		internal Db2PartitionHashSpace(
		    SqlKeyword hash,
		    SqlKeyword space,
		    SqlLiteralExpr integer,
		    ref LocationInfo locationInfo
		)	: 
			this(	
				ref locationInfo, 
				MemberValidation( hash, space, integer ) ? hash : null,
				space,
				integer
			)
		{ }

		[ExcludeFromCodeCoverage/*Fallback when error */]
		protected Db2PartitionHashSpace(
		    ref LocationInfo locationInfo,
		    SqlKeyword hash,
		    SqlKeyword space,
		    SqlLiteralExpr integer
		)	: base(ref locationInfo, isError: false)
		{
			Hash = hash;
			Space = space;
			Integer = integer;
		}

		[ExcludeFromCodeCoverage/*Fallback when error */]
		protected Db2PartitionHashSpace(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		/// <summary>
		/// Text-only node; no children are assigned.
		/// </summary>
		[ExcludeFromCodeCoverage/*Fallback when error */]
		protected internal Db2PartitionHashSpace(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Error node from a location: passes isError: true and assigns no children.
		/// </summary>
		[ExcludeFromCodeCoverage/*Fallback when error */]
		protected internal Db2PartitionHashSpace(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

		[ExcludeFromCodeCoverage/*Fallback when error */]
		protected Db2PartitionHashSpace(PlainAtom node) : base(node) { }
	}
}

/*
 * Defines the constructors of the partition element node. The internal constructors check that
 * BoundarySpec is non-null, then chain to protected constructors that only store the four
 * children, either with or without a source location. The remaining constructors build error or
 * text-based nodes and leave the children unset.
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
	/// A PartitionElement in Partition By Clause
	/// </summary>
	public partial class Db2PartitionElement : Db2Compound
	{
		/// <summary>
		/// Validation runs inside the this(...) initializer, before any field is stored.
		/// MemberValidation either throws or returns true, so the condition reduces to
		/// partition.HasValue, and a partition without a value is passed on as default.
		/// </summary>
		[SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Check overload implementation for explenation")]
		[ExcludeFromCodeCoverage/*UnitTested with pattern recognition, which is excluded from code coverage*/]
		internal Db2PartitionElement(
		    Option<Db2PartitionKeyword> partition,
		    Option<SqlExpr> partitionName,
		    Db2BoundarySpec boundarySpec,
		    Option<Db2PartitionProperty> partitionProperties
		)	:
			this(			
				MemberValidation( boundarySpec ) && partition.HasValue ? partition : default,
				partitionName,
				boundarySpec,
				partitionProperties,
				__filler: 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2BoundarySpec boundarySpec)
		{
		    // Records the name of the null member and throws once; only BoundarySpec is checked,
		    // since the other children are Option values.
		    string nullParameterName = null;
		    if ( boundarySpec == null )
		    {
				nullParameterName = nameof( BoundarySpec );
			}
			if (nullParameterName != null)
			{
			    throw new ArgumentNullException( nullParameterName, $"{ nameof(Db2PartitionElement) } must not contain null members.");
			}
			return true;
		}


#pragma warning disable UniversalRuleChecker003//Match class constructor access modifier with the AST unique key access modifier and proper summary
		/// <summary>
		/// The unused __filler int only gives this unvalidated constructor a signature distinct
		/// from the validating internal one; the serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage/*Fallback when error */]
		protected Db2PartitionElement(
		    Option<Db2PartitionKeyword> partition,
		    Option<SqlExpr> partitionName,
		    Db2BoundarySpec boundarySpec,
		    Option<Db2PartitionProperty> partitionProperties,
		    int __filler/*To change the signature*/
		)	: base(0)
		{
			Partition = partition;
			PartitionName = partitionName;
			BoundarySpec = boundarySpec;
			PartitionProperties = partitionProperties;
		}

#pragma warning restore UniversalRuleChecker003//Match class constructor access modifier with the AST unique key access modifier and proper summary
		[ExcludeFromCodeCoverage/*Fallback when error */]
		[SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Check overload implementation for explenation")]
		internal Db2PartitionElement(
		    Option<Db2PartitionKeyword> partition,
		    Option<SqlExpr> partitionName,
		    Db2BoundarySpec boundarySpec,
		    Option<Db2PartitionProperty> partitionProperties,
		    ref LocationInfo locationInfo
		)	: 
			this(	
				ref locationInfo, 
				MemberValidation( boundarySpec ) && partition.HasValue ? partition : default,
				partitionName,
				boundarySpec,
				partitionProperties
			)
		{ }

		/// <summary>
		/// Same storing as the __filler constructor, but it also records the source location and
		/// marks the node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage/*Fallback when error */]
		protected Db2PartitionElement(
		    ref LocationInfo locationInfo,
		    Option<Db2PartitionKeyword> partition,
		    Option<SqlExpr> partitionName,
		    Db2BoundarySpec boundarySpec,
		    Option<Db2PartitionProperty> partitionProperties
		)	: base(ref locationInfo, isError: false)
		{
			Partition = partition;
			PartitionName = partitionName;
			BoundarySpec = boundarySpec;
			PartitionProperties = partitionProperties;
		}

		[ExcludeFromCodeCoverage/*Fallback when error */]
		protected Db2PartitionElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		/// <summary>
		/// Builds a node from raw text only; none of the children is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage/*Fallback when error */]
		protected internal Db2PartitionElement(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Builds an error node from a location, passing isError: true; the children stay at their
		/// defaults.
		/// </summary>
		[ExcludeFromCodeCoverage/*Fallback when error */]
		protected internal Db2PartitionElement(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

		[ExcludeFromCodeCoverage/*Fallback when error */]
		protected Db2PartitionElement(PlainAtom node) : base(node) { }
	}
}

/*
 * Builds Sybase-dialect SQL syntax tree nodes through one shared factory, SyEmit.Instance. Most
 * public methods create the fixed keywords and punctuators a construct needs. They turn null
 * sequences into empty ones, wrap optional parts with Option.New and pass everything in order to
 * an internal Create method that only calls the node's constructor. Keywords come from three
 * emitters: SqlEmit for ANSI words, TSqlEmit for Transact-SQL words and this class's own Keyword
 * for Sybase words. Boolean switches fall back to per-feature default fields, all false, when null
 * is passed. The private constructor also installs a static comma factory for SqlComma separators.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Keywords = Miberia.AnsiSql.AST.Keyword;
using Operators = Miberia.AnsiSql.AST.Operator;
using Punctuators = Miberia.AnsiSql.AST.Punctuator;
using SyKeywords = Miberia.Sybase.Sql.Ast.Keyword;
using TSqlKeywords = Miberia.Transact.Sql.Ast.Keyword;

namespace Miberia.Sybase.Sql.Ast
{
	/// <summary>
	/// Factory for Sybase syntax nodes, reachable from outside only through the static Instance at
	/// the end because its one constructor is private. Each construct gets a public builder that
	/// takes the variable parts plus an optional Comments value, and an internal Create method that
	/// takes every token ready-made and forwards them to the node's constructor in the same order.
	/// </summary>
	public class SyEmit : Emit
	{
		/// <summary>
		/// Runs once, when the static Instance field is initialised. It assigns the static
		/// NewSeparator of SeparatorFactory&lt;SqlComma&gt;, so later requests for a fresh SqlComma
		/// separator through that factory get SqlEmit's Comma. The assignment is unconditional, so
		/// whatever factory was stored there before SyEmit was first touched is replaced.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private SyEmit() 
		{
			SeparatorFactory<SqlComma>.NewSeparator = () =>
			{
				return Miberia.AnsiSql.AST.SqlEmit.Instance.Comma();
			};
		}

		#region SyObjectName
		/// <summary>
		/// Takes no Comments and creates no token of its own: the object-name keyword arrives
		/// already built, for example from ObjectNameKeyword further down, and is forwarded with
		/// the name unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyObjectName ObjectName(
		#region objectNameKeyword
			SyObjectNameKeyword keyword,			
		#endregion
			SqlName objectName)
		{
			return CreateObjectName(keyword, objectName);
		}

		[ExcludeFromCodeCoverage]
		internal SyObjectName CreateObjectName(
			SyObjectNameKeyword objectNameKeyword, 
			SqlName objectName)
		{
			return new SyObjectName(objectNameKeyword, objectName);			
		}
		#endregion

		#region SyAtLocation
		/// <summary>
		/// Creates the single AT keyword, from the ANSI keyword set, and places the caller's
		/// Comments on it; the location expression is forwarded as given and follows the keyword in
		/// the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyAtLocation AtLocation(
			SqlExpr location,
			Comments comments = default(Comments))
		{
			return CreateAtLocation(
				#region at
				SqlEmit.Instance.Keyword(Keywords.At, comments),
				#endregion
				location);
		}

		[ExcludeFromCodeCoverage]
		internal SyAtLocation CreateAtLocation(
			SqlKeyword at, 
			SqlExpr location)
		{
			return new SyAtLocation(at, location);			
		}
		#endregion

		#region SyCompositePartitioningScheme
		/// <summary>
		/// Assembles a composite scheme from a hash scheme, the words SUBPARTITION and BY, and a
		/// range scheme. The public parameter order puts the range scheme first, while the node
		/// takes the hash scheme first. The hash scheme is optional, and the range scheme has no
		/// default and is passed on exactly as received.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyCompositePartitioningScheme CompositePartitioningScheme(
        #region syRangePartitioningScheme
            SyRangePartitioningScheme rangePartitioningScheme,
        #endregion
        #region syHashPartitioningScheme
            SyHashPartitioningScheme hashPartitioningScheme = null, 
        #endregion

            Comments comments = default(Comments))
		{
        #region syHashPartitioningScheme
            var processedHashPartitioningScheme = hashPartitioningScheme ?? Instance.HashPartitioningScheme(null, default(Comments));
        #endregion

            // Arguments follow the constructor's order, not the public parameter order: hash
            // scheme, SUBPARTITION (a Sybase keyword), BY (an ANSI keyword), then the range
            // scheme. Swapping the two schemes here would compile only if their types matched, so
            // the order is enforced by the types.
            return CreateCompositePartitioningScheme(
            #region syHashPartitioningScheme
                processedHashPartitioningScheme,
            #endregion
                
            #region subPartition
                Instance.Keyword(SyKeywords.SubPartition, comments),
            #endregion

            #region by
                SqlEmit.Instance.Keyword(Keywords.By, comments),
            #endregion

            #region syRangePartitioningScheme
                rangePartitioningScheme);
            #endregion
        }

		/// <summary>
		/// Forwards the four parts unchanged; callers that already hold built keywords, for example
		/// with different comments per token, can use this instead of the public builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyCompositePartitioningScheme CreateCompositePartitioningScheme(
        #region syHashPartitioningScheme
            SyHashPartitioningScheme hashPartitioningScheme,
        #endregion
        #region subPartition
            SyKeyword subPartition, 
        #endregion
        #region by
            SqlKeyword by, 
        #endregion
        #region syRangePartitioningScheme
            SyRangePartitioningScheme rangePartitioningScheme)
        #endregion
        {
			return new SyCompositePartitioningScheme(
			#region syHashPartitioningScheme
				hashPartitioningScheme,
			#endregion
				
			#region subPartition
				subPartition, 
			#endregion

			#region by
				by, 
			#endregion

			#region syRangePartitioningScheme
				rangePartitioningScheme);
			#endregion
		}
		#endregion

		#region SyCurrent
		/// <summary>
		/// Builds CURRENT followed by a value keyword. The enum value is turned into a token
		/// through this class's CurrentValueKeyword, so both the ANSI CURRENT keyword and the
		/// Sybase value keyword carry the same Comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyCurrent Current(
		#region currentValueKeyword
			CurrentValueKeyword keyword, 
		#endregion
			Comments comments = default(Comments))
		{
			return CreateCurrent(
				#region current
				SqlEmit.Instance.Keyword(Keywords.Current, comments), 
				#endregion
				#region currentValueKeyword
				Instance.CurrentValueKeyword(keyword, comments));
				#endregion
		}

		/// <summary>
		/// Expects the Sybase value-keyword token, not the enum; the public Current does that
		/// conversion before calling here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyCurrent CreateCurrent(
			SqlKeyword current,
		#region currentValueKeyword
			SyCurrentValueKeyword keyword)
		#endregion
		{
			return new SyCurrent(current, keyword);
		}
		#endregion

		#region SyCurrentRemoteUser
		/// <summary>
		/// Draws its three words from two keyword sets: CURRENT and USER from the ANSI emitter,
		/// REMOTE from the Transact-SQL emitter. The parameter types of CreateCurrentRemoteUser
		/// mirror this split, so a keyword from the wrong set is rejected at compile time.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyCurrentRemoteUser CurrentRemoteUser(Comments comments = default(Comments))
		{
			return CreateCurrentRemoteUser(
				#region current
				SqlEmit.Instance.Keyword(Keywords.Current, comments), 
				#endregion
				#region remote
				TSqlEmit.Instance.Keyword(TSqlKeywords.Remote, comments),
				#endregion
				#region user
				SqlEmit.Instance.Keyword(Keywords.User, comments));
				#endregion
        }

		[ExcludeFromCodeCoverage]
		internal SyCurrentRemoteUser CreateCurrentRemoteUser(
		#region current, remote and user
			SqlKeyword current,
			TSqlKeyword remote,
			SqlKeyword user)
		#endregion
		{
			return new SyCurrentRemoteUser(current, remote, user);
		}
		#endregion

		#region SyCurrentTimestamp
		/// <summary>
		/// Default for the utc switch of CurrentTimestamp when the caller passes null. It is an
		/// ordinary mutable instance field on the shared Instance, so changing it would change the
		/// default for every caller.
		/// </summary>
		bool currentTimestampUtcDefaultValue = false;

		/// <summary>
		/// The nullable utc switch chooses between two shapes. With utc null the default field,
		/// false, applies and the node gets CURRENT, an empty UTC slot and TIMESTAMP. With utc true
		/// it gets CURRENT, the Sybase UTC keyword and TIMESTAMP, in that order. Passing false
		/// explicitly gives the same result as null while the default field stays false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyCurrentTimestamp CurrentTimestamp(
		#region utc
			bool? utc = null, 
		#endregion
			Comments comments = default(Comments))
		{
			return CreateCurrentTimestamp(
				#region current
				SqlEmit.Instance.Keyword(Keywords.Current, comments), 
				#endregion
				#region utc
				(utc ?? currentTimestampUtcDefaultValue) ? Instance.Keyword(SyKeywords.Utc, comments) : Option<SyKeyword>.Empty, 
				#endregion
				#region timestamp
				SqlEmit.Instance.Keyword(Keywords.Timestamp, comments));
				#endregion
        }

		/// <summary>
		/// The UTC part is an Option, so an empty option rather than null marks its absence;
		/// CURRENT and TIMESTAMP are always required here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyCurrentTimestamp CreateCurrentTimestamp(
		#region current, utc and timestamp
			SqlKeyword current,
			Option<SyKeyword> utc,
			SqlKeyword timestamp)
		#endregion
		{
			return new SyCurrentTimestamp(current, utc, timestamp);
		}
		#endregion

		#region SyHashPartitioningScheme
		/// <summary>
		/// Produces HASH ( keys ). A null key sequence becomes the empty sequence, so the node
		/// always holds a sequence object; with no keys this yields an empty pair of parentheses,
		/// which is also what CompositePartitioningScheme builds when no hash scheme is supplied.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyHashPartitioningScheme HashPartitioningScheme(
		#region partitionKeys
			Sequence<SqlName, SqlComma> partitionKeys = null, 
		#endregion
			Comments comments = default(Comments))
		{
			return CreateHashPartitioningScheme(
				#region hash
				SqlEmit.Instance.Keyword(Keywords.Hash, comments),
				#endregion
				#region lpar
				SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments),
				#endregion
				#region partitionKeys
				partitionKeys ?? Sequence<SqlName, SqlComma>.Empty,
				#endregion
				#region rpar
				SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments));
				#endregion
		}

		/// <summary>
		/// Takes both parentheses as separate tokens so their comments and positions can differ;
		/// the key sequence carries its own comma separators.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyHashPartitioningScheme CreateHashPartitioningScheme(
		#region hash, lpar, partitionKeys and rpar
			SqlKeyword hash,
			SqlPunctuator lpar,
			Sequence<SqlName, SqlComma> partitionKeys,
			SqlPunctuator rpar)
		#endregion
		{
			return new SyHashPartitioningScheme(hash, lpar, partitionKeys, rpar);
		}
		#endregion

		#region SyInDbSpace
		/// <summary>
		/// Builds IN followed by a dbspace name. The result is a required part of PartitionElement
		/// and an optional part of RangePartitionDeclaration.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyInDbSpace InDbSpace(
		#region dbSpaceName
			SqlName dbSpaceName, 
		#endregion
			Comments comments = default(Comments))
		{
			return CreateInDbSpace(
				#region in
				SqlEmit.Instance.Keyword(Keywords.In, comments),
				#endregion
				#region dbSpaceName
				dbSpaceName);
				#endregion
        }
        
		[ExcludeFromCodeCoverage]
		internal SyInDbSpace CreateInDbSpace(
		#region in
			SqlKeyword @in,
		#endregion
		#region dbSpaceName
			SqlName dbSpaceName)
		#endregion
		{
			return new SyInDbSpace(@in, dbSpaceName);
		}
		#endregion

		#region SyIqUniqueConstraint
		/// <summary>
		/// Produces five tokens in order: the Sybase IQ keyword, the ANSI UNIQUE keyword, an
		/// opening parenthesis, the size expression and a closing parenthesis. All four created
		/// tokens share the caller's Comments; the size is forwarded as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyIqUniqueConstraint IqUniqueConstraint(
		#region size
			SqlExpr size, 
		#endregion
			Comments comments = default(Comments))
		{
			return CreateIqUniqueConstraint(
				#region iQ
				Instance.Keyword(SyKeywords.IQ, comments),
				#endregion
				#region unique
				SqlEmit.Instance.Keyword(Keywords.Unique, comments),
				#endregion
				#region lpar
				SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments),
				#endregion
				#region size
				size,
				#endregion
				#region rpar
				SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments));
				#endregion
        }
        
		[ExcludeFromCodeCoverage]
		internal SyIqUniqueConstraint CreateIqUniqueConstraint(
		#region iQ
			SyKeyword iQ,
		#endregion
		#region unique
			SqlKeyword unique,
		#endregion
		#region lpar
			SqlPunctuator lpar,
		#endregion
		#region size
			SqlExpr size,
		#endregion
		#region rpar
			SqlPunctuator rpar)
		#endregion
		{
			return new SyIqUniqueConstraint(iQ, unique, lpar, size, rpar);
		}
		#endregion

		#region SyLastUser
		/// <summary>
		/// Two ANSI keywords, LAST then USER, with no variable part; the Comments value is the only
		/// input.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyLastUser LastUser(Comments comments = default(Comments))
		{
			return CreateLastUser(
				#region last
				SqlEmit.Instance.Keyword(Keywords.Last, comments),
				#endregion
				#region user
				SqlEmit.Instance.Keyword(Keywords.User, comments));
				#endregion
		}

		[ExcludeFromCodeCoverage]
		internal SyLastUser CreateLastUser(
		#region last and user
			SqlKeyword last,
			SqlKeyword user)
		#endregion
		{
			return new SyLastUser(last, user);
		}
		#endregion

		#region SyLock
		/// <summary>
		/// Creates the Sybase LOCK keyword and places the caller-built lock-type token after it.
		/// The lock type is not rebuilt, so its own comments come from wherever it was made, for
		/// example LockTypeKeyword below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyLock Lock(
		#region lockType
			SyLockTypeKeyword lockType,			
		#endregion
			Comments comments = default(Comments))
		{
			return CreateLock(
				#region lock
				Instance.Keyword(SyKeywords.Lock, comments), 
				#endregion
				#region lockType
				lockType);
				#endregion				
		}

		[ExcludeFromCodeCoverage]
		internal SyLock CreateLock(
			SyKeyword @lock,
			#region lockType
			SyLockTypeKeyword lockType)
			#endregion				
		{
			return new SyLock(@lock, lockType);			
		}
		#endregion

		#region SyPartitionBy
		/// <summary>
		/// Produces PARTITION BY followed by any ISyPartitionSpecification the caller supplies; the
		/// specification is forwarded unchanged and both keywords come from the ANSI set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyPartitionBy PartitionBy(
			#region specification
			ISyPartitionSpecification specification,			
			#endregion
			Comments comments = default(Comments))
		{
			return CreatePartitionBy(
				#region partition
				SqlEmit.Instance.Keyword(Keywords.Partition, comments), 
				#endregion
				#region by
				SqlEmit.Instance.Keyword(Keywords.By, comments), 
				#endregion
				#region specification
				specification);
				#endregion				
		}

		[ExcludeFromCodeCoverage]
		internal SyPartitionBy CreatePartitionBy(
			#region partition
			SqlKeyword partition,
			#endregion
			#region by
			SqlKeyword by,
			#endregion
			#region specification
			ISyPartitionSpecification specification)
			#endregion
		{
			return new SyPartitionBy(partition, by, specification);			
		}
		#endregion

		#region SyPartitionSubpartitionOption
		/// <summary>
		/// The partition-or-subpartition keyword is used as passed and gets none of the caller's
		/// Comments; only the two parentheses created here do. A null partition list becomes the
		/// empty sequence, giving an empty pair of parentheses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyPartitionSubpartitionOption PartitionSubpartitionOption(
		#region keyword
			SyPartitionSubpartitionKeyword keyword, 
		#endregion
		#region partitions
		Sequence<SyPartitionElement, SqlComma> partitions = null, 
		#endregion
			Comments comments = default(Comments))
		{
			return CreatePartitionSubpartitionOption(keyword, 
			#region lpar
			SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments),
			#endregion
			#region partitions
			partitions ?? Sequence<SyPartitionElement, SqlComma>.Empty,
			#endregion
			#region rpar
			SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments));
			#endregion
		}
		/// <summary>
		/// Forwards keyword, parentheses and partition list unchanged to the node constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyPartitionSubpartitionOption CreatePartitionSubpartitionOption(
		#region keyword
			SyPartitionSubpartitionKeyword keyword, 
		#endregion
			#region lpar
			SqlPunctuator lpar, 
			#endregion
			#region partitions
			Sequence<SyPartitionElement, SqlComma> partitions, 
			#endregion
			#region rpar
			SqlPunctuator rpar)
			#endregion
		{
			return new SyPartitionSubpartitionOption(keyword, lpar, partitions, rpar);			
		}
		#endregion

		#region SyPartitionElement
		/// <summary>
		/// Has no Comments parameter and creates no tokens: name and dbspace clause are both
		/// required and forwarded as they are. Unlike RangePartitionDeclaration, the dbspace clause
		/// here is not wrapped in an Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public SyPartitionElement PartitionElement(
			#region partitionName,
			SqlName partitionName, 
			#endregion
			#region inDbspace
			SyInDbSpace inDbspace) 
			#endregion
		{
			return CreatePartitionElement(
				#region partitionName
				partitionName,
				#endregion
				#region inDbspace
				inDbspace);
				#endregion
        }

		/// <summary>
		/// Mirrors the public builder exactly; both accept the same two arguments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyPartitionElement CreatePartitionElement(
			#region partitionName
			SqlName partitionName,
			#endregion
			#region inDbspace
			SyInDbSpace inDbspace)
			#endregion
		{
			return new SyPartitionElement(partitionName, inDbspace);
		}
		#endregion

        #region SyRangePartitionDeclaration
		/// <summary>
		/// Produces name VALUES &lt;= ( constant ) with an optional IN dbspace clause. For a
		/// partition p1 with constant 100 and no dbspace, the node gets p1, VALUES, the &lt;=
		/// operator, an opening parenthesis, 100, a closing parenthesis and an Option made from the
		/// null dbspace argument. The operator is the ANSI LtEquals, not a Sybase operator token.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public SyRangePartitionDeclaration RangePartitionDeclaration(
            #region partitionName, values, lessThanEquals and constant
            SqlName partitionName, 
            SqlExpr constant,
            #endregion
            #region inDbSpace
            SyInDbSpace inDbSpace = null,
            #endregion

			Comments comments = default(Comments))
		{
			return CreateRangePartitionDeclaration(
				#region partitionName
				partitionName,
                #endregion
                #region values
                SqlEmit.Instance.Keyword(Keywords.Values, comments),
				#endregion
				#region ltEquals
				SqlEmit.Instance.Operator(Operators.LtEquals, comments),
				#endregion
				#region lpar
				SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments),
				#endregion
				#region constant
				constant,
				#endregion
				#region rpar
				SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments),
				#endregion
				#region inDbSpace
				Option.New(inDbSpace));
				#endregion
        }

		/// <summary>
		/// The dbspace part is an Option here, which is why the public builder wraps its nullable
		/// argument with Option.New before calling.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyRangePartitionDeclaration CreateRangePartitionDeclaration(
			#region partitionName and values
			SqlName partitionName,
            SqlKeyword values,
			#endregion
			#region ltEquals
			SqlOperator ltEquals,
			#endregion
			#region lpar
			SqlPunctuator lpar,
			#endregion
			#region constant
			SqlExpr constant,
			#endregion
			#region rpar
			SqlPunctuator rpar,
			#endregion
			#region inDbSpace
			Option<SyInDbSpace> inDbSpace)
			#endregion
		{
			return new SyRangePartitionDeclaration(partitionName, values, ltEquals, lpar, constant, rpar, inDbSpace);
		}
		#endregion

		#region SyRangePartitioningScheme
		/// <summary>
		/// Creates two parenthesised groups: RANGE ( column ) followed by ( declarations ). Each
		/// pair of parentheses is a separate token, four in all, so lpar2 and rpar2 belong to the
		/// declaration list. A null declaration list becomes the empty sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyRangePartitioningScheme RangePartitioningScheme(
			#region columnName
			SqlName columnName, 
			#endregion
			#region rangePartitionDeclarations
			Sequence<SyRangePartitionDeclaration, SqlComma> rangePartitionDeclarations = null, 
			#endregion
			Comments comments = default(Comments))
		{
			return CreateRangePartitioningScheme(
				#region range
				SqlEmit.Instance.Keyword(Keywords.Range, comments),
				#endregion
				#region lpar
				SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments),
				#endregion
				#region columnName
				columnName,
				#endregion
				#region rpar
				SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments),
				#endregion
				#region lpar2
				SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments),
				#endregion
				#region rangePartitionDeclarations
				rangePartitionDeclarations ?? Sequence<SyRangePartitionDeclaration, SqlComma>.Empty,
				#endregion
				#region rpar2
				SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments));
				#endregion
		}

		/// <summary>
		/// Parameter order matches the written order of the clause: range, first pair around the
		/// column, second pair around the declarations.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyRangePartitioningScheme CreateRangePartitioningScheme(
			#region range
			SqlKeyword range,
			#endregion
			#region lpar
			SqlPunctuator lpar,
			#endregion
			#region columnName
			SqlName columnName,
			#endregion
			#region rpar
			SqlPunctuator rpar,
			#endregion
			#region lpar2
			SqlPunctuator lpar2,
			#endregion
			#region rangePartitionDeclarations
			Sequence<SyRangePartitionDeclaration, SqlComma> rangePartitionDeclarations,
			#endregion
			#region rpar2
			SqlPunctuator rpar2)
			#endregion
		{
			return new SyRangePartitioningScheme(range, lpar, columnName, rpar, lpar2, rangePartitionDeclarations, rpar2);			
		}
		#endregion

		#region SyRLV
		/// <summary>
		/// The enable-or-disable keyword comes first and is used as passed, followed by two Sybase
		/// keywords, RLV then STORE; only those two receive the caller's Comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyRLV RLV(
			SqlEnableDisableKeyword
				enableDisabledKeyword,
			Comments comments = default(Comments))
		{
			return CreateRLV(
				#region enableDisabledKeyword
				enableDisabledKeyword,
				#endregion
				#region rLV
				Instance.Keyword(SyKeywords.RLV, comments),
				#endregion
				#region store
				Instance.Keyword(SyKeywords.Store, comments));
				#endregion
        }
        
		[ExcludeFromCodeCoverage]
		internal SyRLV CreateRLV(
			#region enableDisabledKeyword
			SqlEnableDisableKeyword enableDisabledKeyword,
			#endregion
			#region rLV
			SyKeyword rLV,
			#endregion
			#region store
			SyKeyword store)
			#endregion
		{
			return new SyRLV(enableDisabledKeyword, rLV, store);
		}
		#endregion

		#region SyWithTableOption
		/// <summary>
		/// Produces WITH followed by a comma-separated list of name-value options; no parentheses
		/// are created, and a null list becomes the empty sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyWithTableOption WithTableOption(
		#region options
			Sequence<SqlNameExprValue, SqlComma> options = null, 
		#endregion
			Comments comments = default(Comments))
		{
			return CreateWithTableOption(
				#region with
				SqlEmit.Instance.Keyword(Keywords.With, comments),
				#endregion
				#region options
				options ?? Sequence<SqlNameExprValue, SqlComma>.Empty);
				#endregion
        }
        
		[ExcludeFromCodeCoverage]
		internal SyWithTableOption CreateWithTableOption(
		#region with
			SqlKeyword with,
		#endregion
		#region options
			Sequence<SqlNameExprValue, SqlComma> options)
		#endregion
		{
			return new SyWithTableOption(with, options);
		}
		#endregion
		#region SyCreateVariable
		/// <summary>
		/// Default for the equals switch of CreateVariable when null is passed; like the other
		/// default fields it is mutable shared state on the single Instance.
		/// </summary>
		bool createVariableEqualsDefaultValue = false;

		/// <summary>
		/// Produces CREATE VARIABLE name type, then an optional = and an optional default value.
		/// The two optional parts are decided separately: the = token depends only on equals (or
		/// its false default), and the default value only on whether defaultValue is non-null. For
		/// example equals true with a value 0 gives CREATE, VARIABLE, name, type, =, 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyCreateVariable CreateVariable(
		#region variableName
			SqlName variableName, 
		#endregion
		#region dataType
			SqlDataType dataType, 
		#endregion
		#region equals
			bool? equals = null, 
		#endregion
		#region defaultValue
			SqlExpr defaultValue = null, 
		#endregion
			Comments comments = default(Comments))
		{
			return CreateCreateVariable(
				#region create
                SqlEmit.Instance.Keyword(Keywords.Create, comments),
				#endregion
				#region variable
				Instance.Keyword(SyKeywords.Variable, comments),
				#endregion
				#region variableName
				variableName,
				#endregion
				#region dataType
				dataType,
				#endregion
				#region equals
				(equals ?? createVariableEqualsDefaultValue) ? SqlEmit.Instance.Operator(Operators.Equals, comments) : Option<SqlOperator>.Empty,
				#endregion
				#region defaultValue
				Option.New(defaultValue));
				#endregion
        }

		/// <summary>
		/// Takes both optional parts as Options, so the constructor sees presence or absence for
		/// the operator and the value independently.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyCreateVariable CreateCreateVariable(
			#region create
			SqlKeyword create,
			#endregion
			#region variable
			SyKeyword variable,
			#endregion
			#region variableName
			SqlName variableName,
			#endregion
			#region dataType
			SqlDataType dataType,
			#endregion
			#region equals
			Option<SqlOperator> equals,
			#endregion
			#region defaultValue
			Option<SqlExpr> defaultValue)
			#endregion
		{
			return new SyCreateVariable(create, variable, variableName, dataType, equals, defaultValue);
		}
		#endregion

		#region SyDropVariable
		/// <summary>
		/// Produces DROP VARIABLE followed by a comma-separated name list; DROP is ANSI, VARIABLE
		/// is the Sybase keyword also used by CreateVariable. A null list becomes the empty
		/// sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyDropVariable DropVariable(
		#region variableNames
			Sequence<SqlName, SqlComma> variableNames = null, 
		#endregion
			Comments comments = default(Comments))
		{
			return CreateDropVariable(
				#region drop
				SqlEmit.Instance.Keyword(Keywords.Drop, comments),
				#endregion
				#region variable
				Instance.Keyword(SyKeywords.Variable, comments),
				#endregion
				#region variableNames
				variableNames ?? Sequence<SqlName, SqlComma>.Empty);
				#endregion
		}

		[ExcludeFromCodeCoverage]
		internal SyDropVariable CreateDropVariable(
		#region drop
			SqlKeyword drop,
		#endregion
			#region variable
			SyKeyword variable,
			#endregion
			#region variableNames
			Sequence<SqlName, SqlComma> variableNames)
			#endregion
		{
			return new SyDropVariable(drop, variable, variableNames);
		}
        #endregion
		#region ByteOrderMark
		/// <summary>
		/// Combines one word from each keyword set: BYTE from the Sybase set, ORDER from ANSI, MARK
		/// from Transact-SQL, then an ON or OFF token built by SqlEmit from the enum. All four
		/// tokens share the caller's Comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyByteOrderMark ByteOrderMark(
				OnOffKeyword onOff,
			Comments comments = default(Comments))
		{
			return CreateByteOrderMark(
				Instance.Keyword(SyKeywords.Byte, comments),
				SqlEmit.Instance.Keyword(Keywords.Order, comments),
				TSqlEmit.Instance.Keyword(TSqlKeywords.Mark, comments),
				SqlEmit.Instance.OnOffKeyword(onOff, comments));	
		}
		#region CreateByteOrderMark
		/// <summary>
		/// The parameter types fix which emitter each of the four tokens must come from.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyByteOrderMark CreateByteOrderMark(
			SyKeyword @byte,
			SqlKeyword order, 
			TSqlKeyword mark, 
			SqlOnOffKeyword onOff)
		{
			return new SyByteOrderMark(@byte, order, mark, onOff);
		}
		#endregion
        #endregion

		#region CommentsIntroducedBy
		/// <summary>
		/// Three keywords precede the prefix expression: two Sybase keywords and the ANSI BY. The
		/// prefix expression is forwarded unchanged and carries none of the Comments given here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyCommentsIntroducedBy CommentsIntroducedBy(SqlExpr commentPrefix,
			Comments comments = default(Comments))
		{
			return CreateCommentsIntroducedBy(
				Instance.Keyword(SyKeywords.Comments_, comments),
				Instance.Keyword(SyKeywords.Introduced, comments),
				SqlEmit.Instance.Keyword(Keywords.By, comments),
                commentPrefix);
		}

		[ExcludeFromCodeCoverage]
		internal SyCommentsIntroducedBy CreateCommentsIntroducedBy(
		#region comments_, introduced and by
			SyKeyword comments_,
			SyKeyword introduced,
			SqlKeyword by,
		#endregion
		#region commentPrefix
			SqlExpr commentPrefix)
		#endregion
		{
			return new SyCommentsIntroducedBy(comments_, introduced, by, commentPrefix);
		}
		#endregion

		#region DelimitedBy
		/// <summary>
		/// The Sybase DELIMITED keyword followed by the ANSI BY and the literal expression;
		/// RowDelimitedBy builds the same words with ROW in front.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyDelimitedBy DelimitedBy(SqlExpr literalExpr,
			Comments comments = default(Comments))
		{
			return CreateDelimitedBy(
				Instance.Keyword(SyKeywords.Delimited, comments),
			SqlEmit.Instance.Keyword(Keywords.By, comments),
				literalExpr);	
		}

		[ExcludeFromCodeCoverage]
		internal SyDelimitedBy CreateDelimitedBy(SyKeyword delimited, SqlKeyword by, 
		#region literalExpr
			SqlExpr literalExpr)
		#endregion
		{
			return new SyDelimitedBy(delimited, by, literalExpr);
		}
		#endregion

		#region SyEncoding
		/// <summary>
		/// One Sybase keyword followed by the encoding value expression, which is forwarded
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyEncoding Encoding(SqlExpr encodingValue,
			Comments comments = default(Comments))
		{
			return CreateEncoding(
				Instance.Keyword(SyKeywords.Encoding, comments),
				encodingValue);	
		}
		
		[ExcludeFromCodeCoverage]
		internal SyEncoding CreateEncoding(SyKeyword encoding, 
		#region encodingValue
			SqlExpr encodingValue)
		#endregion
		{
			return new SyEncoding(encoding, encodingValue);
		}
		#endregion

		#region SyEscapeCharacter
		/// <summary>
		/// Two ANSI keywords, ESCAPE then CHARACTER, followed by the literal expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyEscapeCharacter EscapeCharacter(SqlExpr literal,
			Comments comments = default(Comments))
		{
			return CreateEscapeCharacter(
				#region escape
				SqlEmit.Instance.Keyword(Keywords.Escape, comments),
				#endregion
				#region character
				SqlEmit.Instance.Keyword(Keywords.Character, comments),
				#endregion
				#region literal
				literal);
				#endregion

		}
		
		[ExcludeFromCodeCoverage]
		internal SyEscapeCharacter CreateEscapeCharacter(
			#region escape
			SqlKeyword escape,
			#endregion
			#region character
			SqlKeyword character, 
			#endregion
			#region literal
			SqlExpr literal)
			#endregion
		{
			return new SyEscapeCharacter(escape, character, literal);
		}
		#endregion

		#region SyEscapes
		/// <summary>
		/// A Sybase keyword followed by an ON or OFF token made from the enum by SqlEmit; Quotes
		/// and HexadecimalOnOff below follow the same two-token shape.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyEscapes Escapes(OnOffKeyword onOff,
			Comments comments = default(Comments))
		{
			return CreateEscapes(
				Instance.Keyword(SyKeywords.Escapes, comments), 
				SqlEmit.Instance.OnOffKeyword(onOff, comments));	
		}

		[ExcludeFromCodeCoverage]
		internal SyEscapes CreateEscapes(SyKeyword escapes, SqlOnOffKeyword onOff)
		{
			return new SyEscapes(escapes, onOff);
		}
		#endregion

		#region SyFormat
		/// <summary>
		/// The ANSI FORMAT keyword followed by a caller-built text-or-bcp token; that token keeps
		/// its own comments, as it is not rebuilt here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyFormat Format(SyTextBcpKeyword textBcp,
			Comments comments = default(Comments))
		{
			return CreateFormat(
				#region format
				SqlEmit.Instance.Keyword(Keywords.Format, comments), 
				#endregion
				#region textBcp
				textBcp);
				#endregion
				
		}

		[ExcludeFromCodeCoverage]
		internal SyFormat CreateFormat(
		#region format
			SqlKeyword format, 
		#endregion
		#region textBcp
			SyTextBcpKeyword textBcp)
		#endregion
		{
			return new SyFormat(format, textBcp);
		}
		#endregion

		#region SyHexadecimal
		/// <summary>
		/// Same shape as Escapes: a Sybase keyword plus an ON or OFF token built from the enum.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyHexadecimalOnOff HexadecimalOnOff(OnOffKeyword onOff,
			Comments comments = default(Comments))
		{
			return CreateHexadecimalOnOff(
				Instance.Keyword(SyKeywords.Hexadecimal, comments), 
				SqlEmit.Instance.OnOffKeyword(onOff, comments));	
		}

		[ExcludeFromCodeCoverage]
		internal SyHexadecimalOnOff CreateHexadecimalOnOff(SyKeyword hexadecimal, SqlOnOffKeyword onOff)
		{
			return new SyHexadecimalOnOff(hexadecimal, onOff);
		}
		#endregion

		#region SyQuote
		/// <summary>
		/// Takes a literal expression after the keyword. Quotes below takes an ON or OFF switch
		/// instead; the two differ only in keyword and second part.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyQuote Quote(SqlExpr literal,
			Comments comments = default(Comments))
		{
			return CreateQuote(
				Instance.Keyword(SyKeywords.Quote, comments), 
				literal);	
		}

		[ExcludeFromCodeCoverage]
		internal SyQuote CreateQuote(SyKeyword quote, SqlExpr literal)
		{
			return new SyQuote(quote, literal);
		}
		#endregion

		#region SyQuotes
		/// <summary>
		/// A Sybase keyword followed by an ON or OFF token, the same shape as Escapes and
		/// HexadecimalOnOff.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyQuotes Quotes(OnOffKeyword onOff,
			Comments comments = default(Comments))
		{
			return CreateQuotes(
				Instance.Keyword(SyKeywords.Quotes, comments), 
				SqlEmit.Instance.OnOffKeyword(onOff, comments));	
		}
		
		[ExcludeFromCodeCoverage]
		internal SyQuotes CreateQuotes(SyKeyword quotes, SqlOnOffKeyword onOff)
		{
			return new SyQuotes(quotes, onOff);
		}
		#endregion

		#region SyRowDelimitedBy
		/// <summary>
		/// Produces ROW DELIMITED BY literal: ROW and BY from the ANSI set, DELIMITED from the
		/// Sybase set, matching the mixed parameter types of CreateRowDelimitedBy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyRowDelimitedBy RowDelimitedBy(SqlExpr literal,
			Comments comments = default(Comments))
		{
			return CreateRowDelimitedBy(
				SqlEmit.Instance.Keyword(Keywords.Row, comments), 
				Instance.Keyword(SyKeywords.Delimited, comments),
			    SqlEmit.Instance.Keyword(Keywords.By, comments),
				literal);	
		}

		[ExcludeFromCodeCoverage]
		internal SyRowDelimitedBy CreateRowDelimitedBy(SqlKeyword row, SyKeyword delimited, SqlKeyword by, 
		#region literal
			SqlExpr literal)
		#endregion
		{
			return new SyRowDelimitedBy(row, delimited, by, literal);
		}
		#endregion

		#region SySkip
		/// <summary>
		/// The ANSI SKIP keyword followed by the literal expression, which is forwarded unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SySkip Skip(SqlExpr literal,
			Comments comments = default(Comments))
		{
			return CreateSkip(
				#region skip
				SqlEmit.Instance.Keyword(Keywords.Skip, comments), 
				#endregion
				#region literal
				literal);
				#endregion
		}

		[ExcludeFromCodeCoverage]
		internal SySkip CreateSkip(
			#region skip
			SqlKeyword skip, 
			#endregion
			#region literal
			SqlExpr literal)
			#endregion
		{
			return new SySkip(skip, literal);
		}
		#endregion

		#region SyStrip
		/// <summary>
		/// A Sybase keyword followed by a caller-built strip-mode token, which keeps its own
		/// comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyStrip Strip(SyStripModeKeyword mode,
			Comments comments = default(Comments))
		{
			return CreateStrip(
				Instance.Keyword(SyKeywords.Strip, comments), 
				mode);
		}

		[ExcludeFromCodeCoverage]
		internal SyStrip CreateStrip(SyKeyword strip, SyStripModeKeyword mode)
		{
			return new SyStrip(strip, mode);
		}

		#endregion

		#region SyContainsExpression
		/// <summary>
		/// Produces CONTAINS ( items ) with a comma-separated expression list; a null list becomes
		/// the empty sequence, giving empty parentheses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyContainsExpression ContainsExpression(
		#region items
			Sequence<SqlExpr, SqlComma> items = null, 
		#endregion
			Comments comments = default(Comments))
		{
			return CreateContainsExpression(
				#region contains
				SqlEmit.Instance.Keyword(Keywords.Contains, comments),
				#endregion
				#region lpar
				SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments),
				#endregion
				#region items
				items ?? Sequence<SqlExpr, SqlComma>.Empty,
				#endregion
				#region rpar
				SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments));
				#endregion
		}
		
		[ExcludeFromCodeCoverage]
		internal SyContainsExpression CreateContainsExpression(
		#region contains lpar items and rpar
			SqlKeyword contains,
			SqlPunctuator lpar,
			Sequence<SqlExpr, SqlComma> items,
			SqlPunctuator rpar)
		#endregion
		{
			return new SyContainsExpression(contains, lpar, items, rpar);
		}
        #endregion

        #region DmlTableFactor
		/// <summary>
		/// Places REFERENCING ( version name ) after the Transact-SQL table-factor source, then any
		/// table-factor options. The options sequence has no separator type, unlike most lists in
		/// this class, and a null options argument becomes its empty sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public SyDmlTableFactor DmlTableFactor(
			#region source
			TSqlDmlTableFactorSource dmlTableFactorSource,
			#endregion
			#region tableVersionName
			SyTableVersionName tableVersionName,
			#endregion
			#region options
			Sequence<ISqlTableFactorOption> options = null,
			#endregion
			Comments comments = default(Comments)
			)
		{
			return CreateDmlTableFactor(
				#region source
				dmlTableFactorSource,
				#endregion
				#region referencing
				SqlEmit.Instance.Keyword(Keywords.Referencing, comments),
				#endregion
				#region lpar
				SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments),
				#endregion
				#region tableVersionName
				tableVersionName,
				#endregion
				#region rpar
				SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments),
				#endregion
				#region options
				options ?? Sequence<ISqlTableFactorOption>.Empty
				#endregion
				);

		}

		/// <summary>
		/// Names its parentheses lpar2 and rpar2 though the public builder creates only one pair;
		/// they are the ones around the table version name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyDmlTableFactor CreateDmlTableFactor(
		#region source, referencing, lpar, tableVersionName, rpar and options
		TSqlDmlTableFactorSource dmlTableFactorSource,
		SqlKeyword referencing,
		SqlPunctuator lpar2,
		SyTableVersionName tableVersionName,
		SqlPunctuator rpar2,
		Sequence<ISqlTableFactorOption> options
		#endregion
		)
		{
			return new SyDmlTableFactor(dmlTableFactorSource, referencing, lpar2, tableVersionName, rpar2, options);
		}
		#endregion

		#region ForceIndex
		/// <summary>
		/// Produces FORCE INDEX ( name ), all four created tokens from the ANSI emitter and sharing
		/// the caller's Comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyForceIndex ForceIndex(
			SqlName indexName,
		Comments comments = default(Comments)
		)
		{
			return CreateForceIndex(
				SqlEmit.Instance.Keyword(Keywords.Force, comments),
				SqlEmit.Instance.Keyword(Keywords.Index, comments),
				SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments),
				indexName,
				SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments)
		);
		}

		[ExcludeFromCodeCoverage]
		internal SyForceIndex CreateForceIndex(
		#region force
		SqlKeyword force,
		#endregion
		#region index
		SqlKeyword index,
		#endregion
		#region lpar
		SqlPunctuator lpar,
		#endregion
		#region indexName
		SqlName indexName,
		#endregion
		#region rpar
		SqlPunctuator rpar
		#endregion
		)
		{
			return new SyForceIndex(force, index, lpar, indexName, rpar);
		}
		#endregion

		#region SyKeyJoin
		/// <summary>
		/// A node made of the single ANSI KEY keyword; the Comments value is its only input.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyKeyJoin KeyJoin(
		Comments comments = default(Comments)
		)
		{
			return CreateKeyJoin(SqlEmit.Instance.Keyword(Keywords.Key, comments));
		}

		[ExcludeFromCodeCoverage]
		internal SyKeyJoin CreateKeyJoin(SqlKeyword key)
		{
			return new SyKeyJoin(key);
		}
		#endregion

		#region SyNoneTableVersionName
		/// <summary>
		/// A node made of the single ANSI NONE keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyNoneTableVersionName NoneTableVersionName(
		Comments comments = default(Comments)
		)
		{
			return CreateNoneTableVersionName(SqlEmit.Instance.Keyword(Keywords.None, comments));
		}

		[ExcludeFromCodeCoverage]
		internal SyNoneTableVersionName CreateNoneTableVersionName(SqlKeyword none)
		{
			return new SyNoneTableVersionName(none);
		}
		#endregion

		#region SyOldFinalTableVersionName
		/// <summary>
		/// Default for the old switch of OldFinalTableVersionName when null is passed.
		/// </summary>
		bool oldFinalTableVersionNameOldDefaultValue = false;
		/// <summary>
		/// Default for the final switch of OldFinalTableVersionName when null is passed.
		/// </summary>
		bool oldFinalTableVersionNameFinalDefaultValue = false;

		/// <summary>
		/// Each of OLD and FINAL is an optional keyword with its own optional AS-correlation
		/// clause, giving four independent parts. With every argument left at its default, all four
		/// parts come out empty; with old true and a correlation name for it, only the first two
		/// parts are filled.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyOldFinalTableVersionName OldFinalTableVersionName(
		#region old
		bool? old = null,
		#endregion
		#region asClause
		SqlAsCorrelationName asClause = null,
		#endregion
		#region final
		bool? final = null,
		#endregion
		#region asClause2
		SqlAsCorrelationName asClause2 = null,
		#endregion
		Comments comments = default(Comments)
		)
		{
			return CreateOldFinalTableVersionName(
				#region old
				(old ?? oldFinalTableVersionNameOldDefaultValue) ? SqlEmit.Instance.Keyword(Keywords.Old, comments): Option<SqlKeyword>.Empty,
				#endregion
				#region asClause
				Option.New(asClause),
				#endregion
				#region final
				(final ?? oldFinalTableVersionNameFinalDefaultValue) ? SqlEmit.Instance.Keyword(Keywords.Final, comments): Option<SqlKeyword>.Empty,
				#endregion
				#region asClause2
				Option.New(asClause2)
				#endregion
			);
		}

		/// <summary>
		/// Picks between two constructors depending on whether any of the four parts is present.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyOldFinalTableVersionName CreateOldFinalTableVersionName(
		#region old
		Option<SqlKeyword> old,
		#endregion
		#region asClause
		Option<SqlAsCorrelationName> asClause,
		#endregion
		#region final
		Option<SqlKeyword> final,
		#endregion
		#region asClause2
		Option<SqlAsCorrelationName> asClause2
		#endregion
		)
		{
			// Location value passed by reference to the second constructor; it stays at its
			// default.
			LocationInfo via = default(LocationInfo);
			// When at least one part is present, the plain four-argument constructor is used. When
			// all four are empty, the overload that also takes the default LocationInfo by
			// reference is used instead, so an all-empty node is still given explicit location
			// data.
			return old.HasValue || asClause.HasValue || final.HasValue || asClause2.HasValue 
				? new SyOldFinalTableVersionName(old, asClause, final, asClause2) 
				: new SyOldFinalTableVersionName(old, asClause, final, asClause2, ref via);
		}

		#endregion

		#region SyOpenStringTableFactor
		/// <summary>
		/// Default for the table switch of OpenStringTableFactor when null is passed.
		/// </summary>
		bool openStringTableFactorTableDefaultValue = false;

		/// <summary>
		/// Produces OPENSTRING ( file-value expression ) WITH [TABLE] [name] ( columns ), then an
		/// optional scanning option, a correlation name and table-factor options. The file-value
		/// token is used as passed. Unlike the other optional parts, a missing correlation name is
		/// not made an Option; SqlEmit's AsCorrelationName() is built instead, so the node always
		/// receives a correlation-name object.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyOpenStringTableFactor OpenStringTableFactor(
			#region fileValue
			SyFileValueKeyword fileValue,			
			#endregion
			#region stringExpression
			SqlExpr stringExpression,			
			#endregion
			#region table
			bool? table = null,
			#endregion
			#region tableName
			SqlName tableName = null,
			#endregion
			#region columns
			Sequence<SqlColumnDefinition, SqlComma> columns = null,
			#endregion
			#region scanningOption
			SyScanningOption scanningOption = null,
			#endregion
			#region asCorrelationName
			SqlAsCorrelationName asCorrelationName = null,
			#endregion
			#region options
			Sequence<ISqlTableFactorOption> options = null,
			#endregion
			Comments comments = default(Comments))
		{
			return CreateOpenStringTableFactor(
				#region openString
				Instance.Keyword(SyKeywords.OpenString, comments), 
				#endregion
				#region lpar
				SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments),
				#endregion
				#region fileValue
				fileValue,
				#endregion
				#region stringExpression
				stringExpression,
				#endregion
				#region rpar
				SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments),
				#endregion
				#region with
				SqlEmit.Instance.Keyword(Keywords.With, comments),
				#endregion
				#region table
				(table ?? openStringTableFactorTableDefaultValue) ? SqlEmit.Instance.Keyword(Keywords.Table, comments): Option<SqlKeyword>.Empty,
				#endregion
				#region tableName
				Option.New(tableName),
				#endregion
				#region lpar2
				SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments),
				#endregion
				#region columns
				columns ?? Sequence<SqlColumnDefinition, SqlComma>.Empty,
				#endregion
				#region rpar2
				SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments),
				#endregion
				#region scanningOption
				Option.New(scanningOption),
				#endregion
				#region asCorrelationName
				asCorrelationName ?? SqlEmit.Instance.AsCorrelationName(),
				#endregion
				#region options
				options ?? Sequence<ISqlTableFactorOption>.Empty);
				#endregion
		}

		/// <summary>
		/// Takes fourteen parts in written order; the two parenthesis pairs are separate tokens,
		/// the first around the file value and expression, the second around the column list.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyOpenStringTableFactor CreateOpenStringTableFactor(
		#region openString, lpar, fileValue, stringExpression, rpar, with, table, tableName, lpar2, columns, rpar2, scanningOption, asCorrelationName and options
			SyKeyword openString,
		#endregion
		#region lpar
			SqlPunctuator lpar, 
		#endregion
		#region fileValue
			SyFileValueKeyword fileValue, 
		#endregion
		#region stringExpression
			SqlExpr stringExpression, 
		#endregion
		#region rpar
			SqlPunctuator rpar, 
		#endregion
		#region with
			SqlKeyword with, 
		#endregion
		#region table
			Option<SqlKeyword> table, 
		#endregion
		#region tableName
			Option<SqlName> tableName, 
		#endregion
		#region lpar2
			SqlPunctuator lpar2, 
		#endregion
		#region columns
			Sequence<SqlColumnDefinition, SqlComma> columns, 
		#endregion
		#region rpar2
			SqlPunctuator rpar2, 
		#endregion
		#region scanningOption
			Option<SyScanningOption> scanningOption, 
		#endregion
		#region asCorrelationName
			SqlAsCorrelationName asCorrelationName, 
		#endregion
		#region options
			Sequence<ISqlTableFactorOption> options)
		#endregion
		{
			return new SyOpenStringTableFactor(openString, lpar, fileValue, stringExpression, rpar, with, table, tableName, lpar2, columns, rpar2, scanningOption, asCorrelationName, options);
		}
		#endregion

		#region SyScanningOption
		/// <summary>
		/// Produces OPTION ( scan options ) using the ANSI Option_ keyword; the scan options form a
		/// sequence without separator type, and a null one becomes the empty sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyScanningOption ScanningOption(
		#region scanOptions
		Sequence<ISyScanOption> scanOptions = null,
		#endregion
		Comments comments = default(Comments)
		)
		{
			return CreateScanningOption(
			SqlEmit.Instance.Keyword(Keywords.Option_, comments),
			SqlEmit.Instance.Punctuator(Punctuators.Lpar, comments),
			#region scanOptions
			scanOptions ?? Sequence<ISyScanOption>.Empty,
			#endregion
			SqlEmit.Instance.Punctuator(Punctuators.Rpar, comments)
			);
		}

		[ExcludeFromCodeCoverage]
		internal SyScanningOption CreateScanningOption(
		#region option_ lpar
		SqlKeyword option_,
		SqlPunctuator lpar,
		#endregion
		#region scanOptions
		Sequence<ISyScanOption> scanOptions, 
		#endregion
		#region rpar
		SqlPunctuator rpar
		#endregion
		)
		{
			return new SyScanningOption(option_, lpar, scanOptions, rpar);
		}
		#endregion

		#region SyMessageClientDestination
		/// <summary>
		/// A destination made of the single Sybase CLIENT keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyMessageClientDestination MessageClientDestination(
		Comments comments = default(Comments)
		)
		{
			return CreateMessageClientDestination(Instance.Keyword(SyKeywords.Client, comments));
		}

		[ExcludeFromCodeCoverage]
		internal SyMessageClientDestination CreateMessageClientDestination(SyKeyword client)
		{
			return new SyMessageClientDestination(client);
		}
		#endregion

		#region SyMessageClientType
		/// <summary>
		/// The ANSI TYPE keyword followed by a caller-built message-type token; the token keeps its
		/// own comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyMessageClientType MessageClientType(
		#region messageType
		SyMessageTypeKeyword messageType,
		#endregion
		Comments comments = default(Comments)
		)
		{
			return CreateMessageClientType(
			#region type
			SqlEmit.Instance.Keyword(Keywords.Type, comments),
			#endregion
			#region messageType
			messageType
			#endregion
			);
		}

		[ExcludeFromCodeCoverage]
		internal SyMessageClientType CreateMessageClientType(
		#region type and messageType
		SqlKeyword type,
		SyMessageTypeKeyword messageType
		#endregion
		)
		{
			return new SyMessageClientType(type, messageType);	
		}
		#endregion

		#region SyMessageConsoleDestination
		/// <summary>
		/// A destination made of the single Sybase CONSOLE keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyMessageConsoleDestination MessageConsoleDestination(
		Comments comments = default(Comments)
		)
		{
			return CreateMessageConsoleDestination(Instance.Keyword(SyKeywords.Console, comments));
		}

		[ExcludeFromCodeCoverage]
		internal SyMessageConsoleDestination CreateMessageConsoleDestination(SyKeyword console)
		{
			return new SyMessageConsoleDestination(console);
		}
		#endregion

		#region MessageDebugOnly
		/// <summary>
		/// Two ANSI keywords, DEBUG then ONLY; used as the optional tail of MessageDestination.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyMessageDebugOnly MessageDebugOnly(
			Comments comments = default(Comments)
		)
		{
			return CreateMessageDebugOnly(
				SqlEmit.Instance.Keyword(Keywords.Debug, comments),
				SqlEmit.Instance.Keyword(Keywords.Only, comments)
			);
		}
		[ExcludeFromCodeCoverage]
		internal SyMessageDebugOnly CreateMessageDebugOnly(SqlKeyword debug, SqlKeyword only)
		{
			return new SyMessageDebugOnly(debug, only);
		}
		#endregion

		#region SyMessageDestination
		/// <summary>
		/// Produces TO, then the destination type, then an optional debug-only clause. The
		/// destination type is any ISyMessageDestinationType, such as the client, console or log
		/// destinations built in this class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyMessageDestination MessageDestination(
		#region messageDestinationType
		ISyMessageDestinationType messageDestinationType,
		#endregion
		#region debugOnly
		SyMessageDebugOnly debugOnly = null,
		#endregion
		Comments comments = default(Comments)
		)
		{
			return CreateMessageDestination(
			#region to
			SqlEmit.Instance.Keyword(Keywords.To, comments),
			#endregion
			#region messageDestinationType
			messageDestinationType,
			#endregion
			#region debugOnly
			Option.New(debugOnly)
			#endregion
			);
		}
		#region Create
		/// <summary>
		/// The debug-only part arrives as an Option; the public builder creates it from a possibly
		/// null argument with Option.New.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyMessageDestination CreateMessageDestination(
		#region to
		SqlKeyword to,
		#endregion
		#region messageDestinationType
		ISyMessageDestinationType messageDestinationType,
		#endregion
		#region debugOnly
		Option<SyMessageDebugOnly> debugOnly
		#endregion
		)
		{
			return new SyMessageDestination(to, messageDestinationType, debugOnly);
		}
		#endregion
		#endregion

		#region SyMessageLogDestination
		/// <summary>
		/// The optional log type comes before the ANSI LOG keyword in the node. Both the log type
		/// and the Comments are optional, so with no arguments only the LOG keyword is created.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyMessageLogDestination MessageLogDestination(
		#region logType
		SyMessageLogTypeKeyword logType = null,
		#endregion
		Comments comments = default(Comments)
		)
		{
			return CreateMessageLogDestination(
			#region logType
			Option.New(logType),
			#endregion
			#region log
			SqlEmit.Instance.Keyword(Keywords.Log, comments)
			#endregion
			);
		}
		
		/// <summary>
		/// Order of parameters matches the written order: the optional log type, then LOG.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyMessageLogDestination CreateMessageLogDestination(
		#region logType
		Option<SyMessageLogTypeKeyword> logType,
		#endregion
		#region log
		SqlKeyword log
		#endregion
		)
		{
			return new SyMessageLogDestination(logType, log);
		}
		#endregion

		#region SyMessageStatement
		/// <summary>
		/// Produces MESSAGE, from the Transact-SQL keyword set, followed by a comma-separated
		/// expression list, an optional TYPE clause and an optional TO destination. A null
		/// expression list becomes the empty sequence, so a call with no arguments yields just the
		/// MESSAGE keyword with empty parts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyMessageStatement MessageStatement(
		#region expressions
		Sequence<SqlExpr, SqlComma> expressions = null,
		#endregion
		#region messageType
		SyMessageClientType messageType = null,
		#endregion
		#region destination
		SyMessageDestination destination = null,
		#endregion
		Comments comments = default(Comments)
		)
		{
			return CreateMessageStatement(
				#region message
				TSqlEmit.Instance.Keyword(TSqlKeywords.Message, comments),
				#endregion
				#region expressions
				expressions ?? Sequence<SqlExpr, SqlComma>.Empty,
				#endregion
				#region messageType
				Option.New(messageType),
				#endregion
				#region destination
				Option.New(destination)
				#endregion
				);
		}
		
		/// <summary>
		/// The two optional clauses are Options here; the expression list is a plain sequence that
		/// may be empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyMessageStatement CreateMessageStatement(
		#region message, expressions, messageType and destination
		TSqlKeyword message,
		Sequence<SqlExpr, SqlComma> expressions,
		Option<SyMessageClientType> messageType,
		Option<SyMessageDestination> destination
		#endregion
		)
		{
			return new SyMessageStatement(message, expressions, messageType, destination);
		}
		#endregion

		#region SyCommentOnForeignKey
		/// <summary>
		/// Produces FOREIGN KEY followed by the object name; both keywords come from the ANSI set
		/// and share the caller's Comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyCommentOnForeignKey CommentOnForeignKey(
			SqlName objectName,
			Comments comments = default(Comments)
		)
		{
			return CreateCommentOnForeignKey(
				#region foreign
				SqlEmit.Instance.Keyword(Keywords.Foreign, comments),
				#endregion
				#region key
				SqlEmit.Instance.Keyword(Keywords.Key, comments),
				#endregion
				objectName);
		}
		
		[ExcludeFromCodeCoverage]
		internal SyCommentOnForeignKey CreateCommentOnForeignKey(
			#region foreign and key
			SqlKeyword foreign,
			SqlKeyword key,
			#endregion
			SqlName objectName
		)
		{
			return new SyCommentOnForeignKey(foreign, key, objectName);
		}
		#endregion
		
		#region SyDelete
		/// <summary>
		/// Default for the from switch of Delete when null is passed; left false, DELETE is emitted
		/// without FROM.
		/// </summary>
		bool deleteFromDefaultValue = false;
		/// <summary>
		/// Every part but the DELETE keyword is optional. The FROM keyword depends only on the from
		/// switch, and each other clause becomes an Option from its possibly null argument. For
		/// example Delete(from: true, tableName: t, where: w) gives DELETE, an empty TOP slot,
		/// FROM, t, empty alias, hint and output slots, an empty second FROM-clause slot, w, and
		/// empty option and using slots.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyDelete Delete(
			#region topClause
			TSqlTopClause topClause = null,
			#endregion
			#region from
			bool? from = null,
			#endregion
			#region tableName
			SqlName tableName = null,
			#endregion
			#region alias
			SqlAsCorrelationName alias = null,
			#endregion
			#region withHint
			TSqlWithTableHintLimitedClause withHint = null,
			#endregion
			#region outputClause
			SqlOutputClause outputClause = null,
			#endregion
			#region fromClause
			SqlFromClause fromClause = null,
			#endregion
			#region where
			SqlWhereClause where = null,
			#endregion
			#region optionClause
			TSqlOptionClause optionClause = null,
			#endregion
			#region using
			SqlUsing @using = null,
			#endregion
			Comments comments = default(Comments)
		)
		{
			return CreateDelete(
				#region delete
				SqlEmit.Instance.Keyword(Keywords.Delete, comments),
				#endregion
				#region topClause
				Option.New(topClause),
				#endregion
				#region from
				(from ?? deleteFromDefaultValue) ? SqlEmit.Instance.Keyword(Keywords.From, comments) : Option<SqlKeyword>.Empty,
				#endregion
				#region tableName
				Option.New(tableName),
				#endregion
				#region alias
				Option.New(alias),
				#endregion
				#region withHint
				Option.New(withHint),
				#endregion
				#region outputClause
				Option.New(outputClause),
				#endregion
				#region fromClause
				Option.New(fromClause),
				#endregion
				#region where
				Option.New(where),
				#endregion
				#region optionClause
				Option.New(optionClause),
				#endregion
				#region using
				Option.New(@using)
				#endregion
			);
		}
		
		[ExcludeFromCodeCoverage]
		internal SyDelete CreateDelete(
		#region delete, topClause, from, tableName, alias, withHint, outputClause, fromClause, where, optionClause, using
		SqlKeyword delete,
		Option<TSqlTopClause> topClause,
		Option<SqlKeyword> from,
		Option<SqlName> tableName,
		Option<SqlAsCorrelationName> alias,
		Option<TSqlWithTableHintLimitedClause> withHint,
		Option<SqlOutputClause> outputClause,
		Option<SqlFromClause> fromClause,
		Option<SqlWhereClause> where,
		Option<TSqlOptionClause> optionClause,
		Option<SqlUsing> _using
		#endregion
		)
		{
			return new SyDelete(delete, topClause, from, tableName, alias, withHint, outputClause, fromClause, where, optionClause, _using);
		}
		#endregion
		
		#region SyFirstClause
		/// <summary>
		/// A clause made of the single ANSI FIRST keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyFirstClause FirstClause(
			Comments comments = default(Comments)
		)
		{
			return CreateFirstClause(
				SqlEmit.Instance.Keyword(Keywords.First, comments)
			);
		}
		
		[ExcludeFromCodeCoverage]
		internal SyFirstClause CreateFirstClause(SqlKeyword first)
		{
			return new SyFirstClause(first);
		}
		#endregion
		
		#region SyInto
		/// <summary>
		/// Always creates INTO LOCAL TEMPORARY TABLE, all four words from the ANSI set; none of
		/// them can be left out through this builder. The comma-separated argument list follows,
		/// and a null list becomes the empty sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyInto Into(
		#region arguments
			Sequence<SqlArgumentBase, SqlComma> arguments = null,
		#endregion
			Comments comments = default(Comments)
		)
		{
			return CreateInto(
				SqlEmit.Instance.Keyword(Keywords.Into, comments),
				SqlEmit.Instance.Keyword(Keywords.Local, comments),
				SqlEmit.Instance.Keyword(Keywords.Temporary, comments),
				SqlEmit.Instance.Keyword(Keywords.Table, comments),
				arguments ?? Sequence<SqlArgumentBase, SqlComma>.Empty
			);
		}
		#region CreateInto
		/// <summary>
		/// Forwards the four keywords and the argument list in the same order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyInto CreateInto(
		#region into, local, temporary, table and arguments
			SqlKeyword into,
			SqlKeyword local,
			SqlKeyword temporary,
			SqlKeyword table,
			Sequence<SqlArgumentBase, SqlComma> arguments
		#endregion
		)
		{
			return new SyInto(into, local, temporary, table, arguments);
		}
		#endregion
		#endregion
		
		#region SySetTemporaryOptionStatement
		/// <summary>
		/// Default for the temporary switch of SetTemporaryOptionStatement when null is passed.
		/// </summary>
		bool setTemporaryOptionStatementTemporaryDefaultValue = false;

		/// <summary>
		/// Produces SET [TEMPORARY] OPTION name = value. Only TEMPORARY is optional; the = operator
		/// is always created, so for temporary null the node holds SET, an empty slot, OPTION,
		/// name, = and value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SySetTemporaryOptionStatement SetTemporaryOptionStatement(
		#region optionName
			SqlName optionName,
		#endregion
		#region optionValue
			SqlExpr optionValue,
		#endregion
		#region temporary
			bool? temporary = null,
		#endregion
			Comments comments = default(Comments)
		)
		{
			return CreateSetTemporaryOptionStatement(
				SqlEmit.Instance.Keyword(Keywords.Set, comments),
				(temporary ?? setTemporaryOptionStatementTemporaryDefaultValue) ? SqlEmit.Instance.Keyword(Keywords.Temporary, comments) : Option<SqlKeyword>.Empty,
				SqlEmit.Instance.Keyword(Keywords.Option_, comments),
				optionName,
				SqlEmit.Instance.Operator(Operators.Equals, comments),
				optionValue
			);
		}
		#region CreateSetTemporaryOptionStatement
		/// <summary>
		/// TEMPORARY is the only Option among the six parts; the others must be supplied.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SySetTemporaryOptionStatement CreateSetTemporaryOptionStatement(
			SqlKeyword set,
			Option<SqlKeyword> temporary,
			SqlKeyword option_,
			SqlName optionName,
			SqlOperator equals,
			SqlExpr optionValue
		)
		{
			return new SySetTemporaryOptionStatement(set, temporary, option_, optionName, equals, optionValue);
		}
		#endregion
		#endregion

		#region SyStartAt
		/// <summary>
		/// The Sybase START keyword followed by the ANSI AT and the expression; the result is the
		/// optional last part of TopClause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyStartAt StartAt(
		#region expression
			SqlExpr expression,
		#endregion
			Comments comments = default(Comments)
		)
		{
			return CreateStartAt(
				Instance.Keyword(SyKeywords.Start, comments),
				SqlEmit.Instance.Keyword(Keywords.At, comments),
				#region expression
				expression
				#endregion
			);
		}

		/// <summary>
		/// Parameter types fix START to the Sybase set and AT to the ANSI set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyStartAt CreateStartAt(
		#region start, at
			SyKeyword start,
			SqlKeyword at,
		#endregion
		#region expression
			SqlExpr expression)
		#endregion
		{
			return new SyStartAt(start, at, expression);
		}
		#endregion
	
		#region SyStat
		/// <summary>
		/// Default for the semicolon switch of Stat when null is passed.
		/// </summary>
		bool statSemicolonDefaultValue = false;

		/// <summary>
		/// Wraps any statement with an optional trailing semicolon. With semicolon null the default
		/// field, false, applies and no semicolon token is created; only semicolon true adds one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyStat Stat(
		#region stat
			ISqlStatement stat,
		#endregion
		#region semicolon
			bool? semicolon = null,
		#endregion
			Comments comments = default(Comments)
		)
		{
			return CreateStat(
				#region stat
				stat, 
				#endregion
				#region semicolon
				(semicolon ?? statSemicolonDefaultValue) ? SqlEmit.Instance.Punctuator(Punctuators.Semicolon, comments) : Option<SqlPunctuator>.Empty
				#endregion
			);
		}
		#region Stat
		/// <summary>
		/// The statement is stored as given; only the semicolon is an Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyStat CreateStat(
			#region stat and semicolon
			ISqlStatement stat,
			Option<SqlPunctuator> semicolon
			#endregion
		)
		{
			return new SyStat(stat, semicolon);
		}
		#endregion
		#endregion

		#region SyTopClause
		/// <summary>
		/// Default for the percent switch of TopClause when null is passed.
		/// </summary>
		bool topClausePercentDefaultValue = false;

		/// <summary>
		/// Produces TOP expression, then an optional PERCENT, optional WITH TIES and optional START
		/// AT. TOP comes from the Transact-SQL keyword set, PERCENT from the ANSI set. For
		/// TopClause(10, percent: true) the node gets TOP, 10, PERCENT and two empty Options.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyTopClause TopClause(
		#region expression
			SqlExpr expression,
		#endregion
		#region percent
			bool? percent = null,
		#endregion
		#region withTies
			SqlWithTies withTies = null,
		#endregion
		#region startAt
			SyStartAt startAt = null,
		#endregion
			Comments comments = default(Comments)
		)
		{
			return CreateTopClause(
				TSqlEmit.Instance.Keyword(TSqlKeywords.Top, comments),
				expression,
				(percent ?? topClausePercentDefaultValue) ? SqlEmit.Instance.Keyword(Keywords.Percent, comments) : Option<SqlKeyword>.Empty,
				Option.New(withTies),
				Option.New(startAt)
			);
		}

		/// <summary>
		/// The expression is required; the three trailing parts are Options, in the order they are
		/// written.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyTopClause CreateTopClause(
			#region top, expression, percent, withTies and startAt
			TSqlKeyword top,
			SqlExpr expression,
			Option<SqlKeyword> percent,
			Option<SqlWithTies> withTies,
			Option<SyStartAt> startAt
			#endregion
		)
		{
			return new SyTopClause(top, expression, percent, withTies, startAt);

		}
		#endregion

		/// <summary>
		/// Builds a Comments value from up to four sequences, one per side of a token, by adding
		/// them to a fresh Comments. The result is what the Comments parameters of the builders
		/// above accept.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Comments Comments(Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
		{
			return new Comments().Add(above, left, right, below);
		}

		/// <summary>
		/// Same as the overload above but also hands atomText to Add along with the four side
		/// sequences.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Comments Comments(
			string atomText,
			Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
		{
			return new Comments().Add(atomText, above, left, right, below);
		}

		#region SyBinaryOperator
		/// <summary>
		/// Turns an operator enum into a Sybase token. The metadata local starts at its default and
		/// is passed by reference to Emit.CreateEmitMetadata with SyLanguageServices.Instance and
		/// the Comments; the reference it returns goes straight into the constructor. The token
		/// factories below all follow this same pattern.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyBinaryOperator BinaryOperator(
			BinaryOperator kind,
			Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata = default(EmitMetadata);
			return new SyBinaryOperator(kind,
				ref Emit.CreateEmitMetadata(SyLanguageServices.Instance, comments, ref emitMetadata));
		}
		#endregion

		#region SyCurrentValueKeyword
		/// <summary>
		/// Same metadata pattern as BinaryOperator; Current above uses this to wrap its enum
		/// argument, so the value keyword carries the same Comments as CURRENT.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyCurrentValueKeyword CurrentValueKeyword(
			CurrentValueKeyword kind,
			Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata = default(EmitMetadata);
			return new SyCurrentValueKeyword(kind,
				ref Emit.CreateEmitMetadata(SyLanguageServices.Instance, comments, ref emitMetadata));
		}
		#endregion

		#region SyFileValueKeyword
		/// <summary>
		/// Same metadata pattern; produces the file-value token that OpenStringTableFactor places
		/// inside its first parentheses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyFileValueKeyword FileValueKeyword(
			FileValue kind,
			Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata = default(EmitMetadata);
			return new SyFileValueKeyword(kind,
				ref Emit.CreateEmitMetadata(SyLanguageServices.Instance, comments, ref emitMetadata));
		}
		#endregion

		#region SyLockTypeKeyword
		/// <summary>
		/// Same metadata pattern; produces the lock-type token that Lock places after LOCK.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyLockTypeKeyword LockTypeKeyword(
			SyLockType kind,
			Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata = default(EmitMetadata);
			return new SyLockTypeKeyword(kind,
				ref Emit.CreateEmitMetadata(SyLanguageServices.Instance, comments, ref emitMetadata));
		}
		#endregion

		#region SyMessageLogTypeKeyword
		/// <summary>
		/// Same metadata pattern; produces the optional log-type token used by
		/// MessageLogDestination.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyMessageLogTypeKeyword MessageLogTypeKeyword(
			SyMessageLogType kind,
			Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata = default(EmitMetadata);
			return new SyMessageLogTypeKeyword(kind,
				ref Emit.CreateEmitMetadata(SyLanguageServices.Instance, comments, ref emitMetadata));
		}
		#endregion

		#region SyMessageTypeKeyword
		/// <summary>
		/// Same metadata pattern; produces the token MessageClientType places after TYPE.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyMessageTypeKeyword MessageTypeKeyword(
			SyMessageType kind,
			Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata = default(EmitMetadata);
			return new SyMessageTypeKeyword(kind,
				ref Emit.CreateEmitMetadata(SyLanguageServices.Instance, comments, ref emitMetadata));
		}
		#endregion

		#region SyObjectNameKeyword
		/// <summary>
		/// Same metadata pattern; produces the keyword that ObjectName places before the name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyObjectNameKeyword ObjectNameKeyword(
			ObjectNameKeywords kind,
			Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata = default(EmitMetadata);
			return new SyObjectNameKeyword(kind,
				ref Emit.CreateEmitMetadata(SyLanguageServices.Instance, comments, ref emitMetadata));
		}
		#endregion

		#region SyOperator
		/// <summary>
		/// Same metadata pattern applied to the Operator kind, producing a Sybase operator token;
		/// the builders above use SqlEmit's Operator instead for = and &lt;=.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyOperator Operator(
			Operator kind,
			Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata = default(EmitMetadata);
			return new SyOperator(kind,
				ref Emit.CreateEmitMetadata(SyLanguageServices.Instance, comments, ref emitMetadata));
		}
		#endregion

		#region SyPartitionSubpartitionKeyword
		/// <summary>
		/// Same metadata pattern; produces the leading keyword PartitionSubpartitionOption uses as
		/// passed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyPartitionSubpartitionKeyword PartitionSubpartitionKeyword(
			PartitionSubpartition kind,
			Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata = default(EmitMetadata);
			return new SyPartitionSubpartitionKeyword(kind,
				ref Emit.CreateEmitMetadata(SyLanguageServices.Instance, comments, ref emitMetadata));
		}
		#endregion

		#region SyPunctuator
		/// <summary>
		/// Same metadata pattern for punctuators; the builders above use SqlEmit's Punctuator for
		/// parentheses and semicolons, not this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyPunctuator Punctuator(
			Punctuator kind,
			Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata = default(EmitMetadata);
			return new SyPunctuator(kind,
				ref Emit.CreateEmitMetadata(SyLanguageServices.Instance, comments, ref emitMetadata));
		}
		#endregion

		#region SyStripModeKeyword
		/// <summary>
		/// Same metadata pattern; produces the mode token that Strip places after its keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyStripModeKeyword StripModeKeyword(
			StripMode kind,
			Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata = default(EmitMetadata);
			return new SyStripModeKeyword(kind,
				ref Emit.CreateEmitMetadata(SyLanguageServices.Instance, comments, ref emitMetadata));
		}
		#endregion

		#region SyTextBcpKeyword
		/// <summary>
		/// Same metadata pattern; produces the token that Format places after FORMAT.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyTextBcpKeyword TextBcpKeyword(
			TextBcp kind,
			Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata = default(EmitMetadata);
			return new SyTextBcpKeyword(kind,
				ref Emit.CreateEmitMetadata(SyLanguageServices.Instance, comments, ref emitMetadata));
		}
		#endregion

		#region SyTypeAliasKeyword
		/// <summary>
		/// Same metadata pattern, producing a type-alias keyword token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyTypeAliasKeyword TypeAliasKeyword(
			SyTypeAlias kind,
			Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata = default(EmitMetadata);
			return new SyTypeAliasKeyword(kind,
				ref Emit.CreateEmitMetadata(SyLanguageServices.Instance, comments, ref emitMetadata));
		}
		#endregion

		#region SyKeyword
		/// <summary>
		/// Creates every Sybase keyword used in this class through Instance.Keyword, for example
		/// SUBPARTITION, UTC, LOCK and VARIABLE. Each call builds new metadata from
		/// SyLanguageServices.Instance and the given Comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyKeyword Keyword(
			Keyword kind,
			Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata = default(EmitMetadata);
			return new SyKeyword(kind,
				ref Emit.CreateEmitMetadata(SyLanguageServices.Instance, comments, ref emitMetadata));
		}
		#endregion
		
		/// <summary>
		/// The single shared emitter; every Instance reference in this class, such as
		/// Instance.Keyword, points here. Its initialiser runs the private constructor, which is
		/// what installs the SqlComma separator factory.
		/// </summary>
		public static readonly SyEmit Instance = new SyEmit();
	}
}

/*
 * Builds Oracle syntax-tree nodes for trigger ordering clauses, object-type constructor and member
 * specs, CREATE TYPE and type-body parts, varray headers and type declaration bodies. Each region
 * pairs a public method, which takes easy arguments such as nullable flags and null references,
 * with an internal Create method that receives finished tokens and Options and hands them straight
 * to the node constructor. A flag left null falls back to the matching ...DefaultValue field of
 * this class. A flag resolving to false gives an empty Option, and true gives a keyword or
 * punctuator token. Fixed ANSI tokens come from SqlEmit.Instance and Oracle-only keywords from
 * this class's own Instance.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
		#region OraTriggerOrderingClause

		/// <summary>
		/// Builds the FOLLOWS/PRECEDES ordering clause; a null triggerNameList is replaced by a
		/// fresh empty name list from SqlEmit, so the node never receives null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraTriggerOrderingClause TriggerOrderingClause( OraFollowsPrecedesKeyword followsPrecedes, SqlNameList triggerNameList = null )
		{
			return CreateTriggerOrderingClause( followsPrecedes, triggerNameList ?? SqlEmit.Instance.NameList() );
		}

		[ExcludeFromCodeCoverage]
		internal OraTriggerOrderingClause CreateTriggerOrderingClause( OraFollowsPrecedesKeyword followsPrecedes, SqlNameList triggerNameList )
		{
			return new OraTriggerOrderingClause( followsPrecedes, triggerNameList );
		}

		#endregion

		#region OraConstructorSpec

		/// <summary>
		/// Constructor spec for an object type: the optional Final and Instantiable keywords come
		/// from the flags, while the Constructor, Function, Return, Self, Aas and Result keywords
		/// are always created. For example, final: true gives a Final token, final: false gives an
		/// empty Option, and final: null uses constructorSpecFinalDefaultValue. The same comments
		/// value is handed to every token factory call here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraConstructorSpec ConstructorSpec( SqlDataType dataType, bool? final = null, bool? instantiable = null, OraConstructorSpecOutDefinition outDefinition = null, OraIsAsKeyword isAs = null, OraPlProceduralSourceBody body = null, Comments comments = default )
		{
			// Arguments are positional and most are SqlKeyword, so swapping two of them would
			// still compile but put tokens in the wrong slots; keep this order matching
			// CreateConstructorSpec's parameters.
			return CreateConstructorSpec
				(
					(((final ?? constructorSpecFinalDefaultValue) == false) ? Option<SqlKeyword>.Empty : (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiKeyword.Final, comments )),
					(((instantiable ?? constructorSpecInstantiableDefaultValue) == false) ? Option<SqlKeyword>.Empty : (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiKeyword.Instantiable, comments )),
					SqlEmit.Instance.Keyword( AnsiKeyword.Constructor, comments ),
					SqlEmit.Instance.Keyword( AnsiKeyword.Function, comments ),
					dataType,
					Option.New( outDefinition ),
					SqlEmit.Instance.Keyword( AnsiKeyword.Return, comments ),
					Instance.Keyword( Ast.Keyword.Self, comments ),
					SqlEmit.Instance.Keyword( AnsiKeyword.Aas, comments ),
					SqlEmit.Instance.Keyword( AnsiKeyword.Result, comments ),
					Option.New( isAs ),
					Option.New( body )
				);
		}

		/// <summary>
		/// Takes already-resolved tokens and applies no defaults, so callers such as a parser must
		/// supply every mandatory keyword themselves.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraConstructorSpec CreateConstructorSpec( Option<SqlKeyword> final, Option<SqlKeyword> instantiable, SqlKeyword constructor, SqlKeyword function, SqlDataType dataType, Option<OraConstructorSpecOutDefinition> outDefinition, SqlKeyword @return, OraKeyword self, SqlKeyword aas, SqlKeyword result, Option<OraIsAsKeyword> isAs, Option<OraPlProceduralSourceBody> body )
		{
			return new OraConstructorSpec( final, instantiable, constructor, function, dataType, outDefinition, @return, self, aas, result, isAs, body );
		}

		#endregion

		#region OraConstructorSpecOutDefinition

		/// <summary>
		/// Builds the parenthesised out-definition of a constructor spec: Lpar and Rpar are always
		/// produced, and Self, In, Out and the comma are each switched by their own flag and
		/// default field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraConstructorSpecOutDefinition ConstructorSpecOutDefinition( bool? self = null, bool? @in = null, bool? @out = null, SqlDataType dataType = null, bool? comma = null, SqlParameterList parameterList = null, Comments comments = default )
		{
			SqlPunctuator lpar = SqlEmit.Instance.Punctuator( AnsiSql.AST.Punctuator.Lpar, comments );
			// Self is an Oracle keyword, so it comes from this class's Instance, while In and Out
			// below are ANSI keywords from SqlEmit.
			Option<OraKeyword> selfToken = (((self ?? constructorSpecOutDefinitionSelfDefaultValue) == false) ? Option<OraKeyword>.Empty : (Option<OraKeyword>)Instance.Keyword( Ast.Keyword.Self, comments ));
			Option<SqlKeyword> inToken = (((@in ?? constructorSpecOutDefinitionInDefaultValue) == false) ? Option<SqlKeyword>.Empty : (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiKeyword.In, comments ));
			Option<SqlKeyword> outToken = (((@out ?? constructorSpecOutDefinitionOutDefaultValue) == false) ? Option<SqlKeyword>.Empty : (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiKeyword.Out, comments ));
			Option<SqlDataType> dataTypeToken = Option.New( dataType );
			// The comma token is decided by its own flag only; nothing here checks whether a data
			// type or parameters are present around it.
			Option<SqlPunctuator> commaToken = ((comma ?? constructorSpecOutDefinitionCommaDefaultValue) == false) ? Option<SqlPunctuator>.Empty : (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator( AnsiSql.AST.Punctuator.Comma, comments );
			// A null parameterList becomes an empty list, so the node always holds a list object
			// even when there are no parameters.
			SqlParameterList parameters = parameterList ?? SqlEmit.Instance.ParameterList();
			SqlPunctuator rpar = SqlEmit.Instance.Punctuator( AnsiSql.AST.Punctuator.Rpar, comments );

			// Token order in this call is lpar, self, in, out, data type, comma, parameters, rpar,
			// matching the internal method's parameters.
			return CreateConstructorSpecOutDefinition( lpar, selfToken, inToken, outToken, dataTypeToken, commaToken, parameters, rpar );
		}

		/// <summary>
		/// Pass-through used by the public overload above; all Option and token values must already
		/// be built.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraConstructorSpecOutDefinition CreateConstructorSpecOutDefinition( SqlPunctuator lpar,
			Option<OraKeyword> self, Option<SqlKeyword> @in, Option<SqlKeyword> @out, Option<SqlDataType> dataType, Option<SqlPunctuator> comma, SqlParameterList parameterList, SqlPunctuator rpar )
		{
			return new OraConstructorSpecOutDefinition( lpar, self, @in, @out, dataType, comma, parameterList, rpar );
		}

		#endregion

		#region OraCreateTypeElementSpec

		[ExcludeFromCodeCoverage]
		public OraCreateTypeElementSpec CreateTypeElementSpec( Sequence<OraCreateTypeInheritanceClause> inheritanceClauses = null,
			Sequence<OraCreateTypeElementSpecItem> specItem = null, bool? comma = null, OraPlPragmaRestrictReferences restrictReferences = null,
			Comments comments = default )
		{
			return CreateCreateTypeElementSpec
				(
					inheritanceClauses ?? Sequence<OraCreateTypeInheritanceClause>.Empty,
					specItem ?? Sequence<OraCreateTypeElementSpecItem>.Empty,
					((comma ?? createTypeElementSpecCommaDefaultValue) == false) ? Option<SqlPunctuator>.Empty : (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator( AnsiSql.AST.Punctuator.Comma, comments ),
					Option.New( restrictReferences )
				);
		}

		/// <summary>
		/// Picks between two node constructors depending on whether the spec has any content at
		/// all.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCreateTypeElementSpec CreateCreateTypeElementSpec( Sequence<OraCreateTypeInheritanceClause> inheritanceClauses,
			Sequence<OraCreateTypeElementSpecItem> specItem, Option<SqlPunctuator> comma, Option<OraPlPragmaRestrictReferences> restrictReferences )
		{
			// All four parts empty (no inheritance clauses, no items, no comma and no
			// restrictReferences) is the only case that uses the overload taking a location by
			// ref. For example, calling the public method with no arguments, with the comma
			// default resolving to false, reaches this branch.
			if (inheritanceClauses.IsEmpty && specItem.IsEmpty && !comma.HasValue && !restrictReferences.HasValue)
			{
				// A default LocationInfo is passed because an empty spec has no tokens to take a
				// position from.
				LocationInfo location = default(LocationInfo);
				return new OraCreateTypeElementSpec( inheritanceClauses, specItem, comma, restrictReferences, ref location );
			}
			return new OraCreateTypeElementSpec( inheritanceClauses, specItem, comma, restrictReferences );
		}

		#endregion

		#region OraCreateTypeInheritanceClause

		/// <summary>
		/// Builds one inheritance clause: an optional Not keyword followed by the
		/// OVERRIDING/FINAL/INSTANTIABLE keyword passed in.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateTypeInheritanceClause CreateTypeInheritanceClause( OraOverridingOrFinalOrInstantiableKeyword overridingOrFinalOrInstantiable, bool? not = null,
			Comments comments = default )
		{
			// The public parameters list the keyword first, but the internal method takes the Not
			// Option first, so the order is flipped here.
			return CreateCreateTypeInheritanceClause( ((not ?? createTypeInheritanceClauseNotDefaultValue) == false) ? Option<SqlKeyword>.Empty : (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiKeyword.Not, comments ), overridingOrFinalOrInstantiable );
		}

		[ExcludeFromCodeCoverage]
		internal OraCreateTypeInheritanceClause CreateCreateTypeInheritanceClause( Option<SqlKeyword> not, OraOverridingOrFinalOrInstantiableKeyword overridingOrFinalOrInstantiable )
		{
			return new OraCreateTypeInheritanceClause( not, overridingOrFinalOrInstantiable );
		}

		#endregion

		#region OraMapOrderFunctionSpec

		/// <summary>
		/// Map/order function spec: the map-or-order keyword, member-or-static keyword and
		/// definition are required, while isAs and body are wrapped as Options and may be absent.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraMapOrderFunctionSpec MapOrderFunctionSpec( OraMapOrOrderKeyword mapOrOrder, OraMemberOrStaticKeyword memberOrStatic,
			IOraSubProgramSpecDefinition definition, OraIsAsKeyword isAs = null, OraPlProceduralSourceBody body = null )
		{
			return CreateMapOrderFunctionSpec
				(
					mapOrOrder,
					memberOrStatic,
					definition,
					Option.New( isAs ),
					Option.New( body )
				);
		}

		/// <summary>
		/// Pass-through to the node constructor with already-wrapped Options.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraMapOrderFunctionSpec CreateMapOrderFunctionSpec( OraMapOrOrderKeyword mapOrOrder, OraMemberOrStaticKeyword memberOrStatic, IOraSubProgramSpecDefinition definition, Option<OraIsAsKeyword> isAs, Option<OraPlProceduralSourceBody> body )
		{
			return new OraMapOrderFunctionSpec( mapOrOrder, memberOrStatic, definition, isAs, body );
		}

		#endregion

		#region OraSubProgramSpec

		/// <summary>
		/// Same shape as the map/order spec, only without the map-or-order keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraSubProgramSpec SubProgramSpec( OraMemberOrStaticKeyword memberOrStatic, IOraSubProgramSpecDefinition definition, OraIsAsKeyword isAs = null, OraPlProceduralSourceBody body = null )
		{
			return CreateSubProgramSpec
				(
					memberOrStatic,
					definition,
					Option.New( isAs ),
					Option.New( body )
				);
		}

		/// <summary>
		/// Pass-through to the node constructor; nothing is defaulted here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraSubProgramSpec CreateSubProgramSpec( OraMemberOrStaticKeyword memberOrStatic, IOraSubProgramSpecDefinition definition, Option<OraIsAsKeyword> isAs, Option<OraPlProceduralSourceBody> body )
		{
			return new OraSubProgramSpec( memberOrStatic, definition, isAs, body );
		}

		#endregion

		#region OraCreateTypeArrayOrTableDefinition

		/// <summary>
		/// Array or nested-table type definition: the Of keyword is always emitted after
		/// definitionStart. Lpar, Not, Null and Rpar are each resolved from their own flag, so
		/// balanced parentheses need both lpar and rpar set to true, or both defaults true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateTypeArrayOrTableDefinition CreateTypeArrayOrTableDefinition( Choice<SqlKeyword, OraCreateTypeVarrayStart> definitionStart,
			SqlTypeAttribute definitionDatatype, bool? lpar = null, bool? not = null, bool? @null = null, bool? rpar = null,
			Comments comments = default )
		{
			// Argument order is start, Of, lpar, data type, not, null, rpar; several parameters
			// share a type, so a misplaced one would still compile.
			return CreateCreateTypeArrayOrTableDefinition
				(
					definitionStart,
					SqlEmit.Instance.Keyword( AnsiKeyword.Of, comments ),
					((lpar ?? createTypeArrayOrTableDefinitionLparDefaultValue) == false) ? Option<SqlPunctuator>.Empty: (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator( AnsiSql.AST.Punctuator.Lpar, comments ),
					definitionDatatype,
					(((not ?? createTypeArrayOrTableDefinitionNotDefaultValue) == false) ? Option<SqlKeyword>.Empty : (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiKeyword.Not, comments )),
					(((@null ?? createTypeArrayOrTableDefinitionNullDefaultValue) == false) ? Option<SqlKeyword>.Empty : (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiKeyword.Null, comments )),
					((rpar ?? createTypeArrayOrTableDefinitionRparDefaultValue) == false) ? Option<SqlPunctuator>.Empty : (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator( AnsiSql.AST.Punctuator.Rpar, comments )
				);
		}

		[ExcludeFromCodeCoverage]
		internal OraCreateTypeArrayOrTableDefinition CreateCreateTypeArrayOrTableDefinition( Choice<SqlKeyword, OraCreateTypeVarrayStart> definitionStart, SqlKeyword of, Option<SqlPunctuator> lpar, SqlTypeAttribute definitionDatatype, Option<SqlKeyword> not, Option<SqlKeyword> @null, Option<SqlPunctuator> rpar )
		{
			return new OraCreateTypeArrayOrTableDefinition( definitionStart, of, lpar, definitionDatatype, not, @null, rpar );
		}

		#endregion

		#region OraCreateTypeBody

		/// <summary>
		/// Type body header: Force is an Oracle keyword switched by its flag, and every other
		/// clause is optional and wrapped as an Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateTypeBody CreateTypeBody( 
			bool? force = null, OraCreateTypeOidClause oidClause = null, OraPlSharingClause sharingClause = null,
			OraPlDefaultCollationClause defaultCollationClause = null, OraPlPropertyClause typeProperty = null,
			SqlCreateTypeDefinition typeDefinition = null, SqlCreateTypeOptionList optionList = null,
			Comments comments = default )
		{
			return CreateCreateTypeBody
				(
					(((force ?? createTypeBodyForceDefaultValue) == false) ? Option<OraKeyword>.Empty : (Option<OraKeyword>)Instance.Keyword( Ast.Keyword.Force, comments )),
					Option.New( oidClause ),
					Option.New( sharingClause ),
					Option.New( defaultCollationClause ),
					Option.New( typeProperty ),
					Option.New( typeDefinition ),
					Option.New( optionList )
				);
		}

		/// <summary>
		/// Chooses a constructor overload the same way CreateCreateTypeElementSpec does, here over
		/// seven optional parts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCreateTypeBody CreateCreateTypeBody( Option<OraKeyword> force,
			Option<OraCreateTypeOidClause> oidClause, Option<OraPlSharingClause> sharingClause, Option<OraPlDefaultCollationClause> defaultCollationClause, Option<OraPlPropertyClause> typeProperty,
			Option<SqlCreateTypeDefinition> typeDefinition, Option<SqlCreateTypeOptionList> optionList )
		{
			// Only when none of the seven Options has a value does the node get an explicitly
			// defaulted location passed by ref; any single present part selects the ordinary
			// overload.
			if (!force.HasValue && !oidClause.HasValue && !sharingClause.HasValue && !defaultCollationClause.HasValue && !typeProperty.HasValue && !typeDefinition.HasValue && !optionList.HasValue)
			{
				LocationInfo location = default(LocationInfo);
				return new OraCreateTypeBody( force, oidClause, sharingClause, defaultCollationClause, typeProperty, typeDefinition, optionList, ref location );
			}
			return new OraCreateTypeBody( force, oidClause, sharingClause, defaultCollationClause, typeProperty, typeDefinition, optionList );
		}

		#endregion

		#region OraCreateTypeObjectDefinition

		/// <summary>
		/// Object type definition: the Aas and Object keywords are always created ahead of the
		/// supplied definition body.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateTypeObjectDefinition CreateTypeObjectDefinition( SqlCreateTypeDefinitionBody definitionBody, Comments comments = default )
		{
			return CreateCreateTypeObjectDefinition( SqlEmit.Instance.Keyword( AnsiKeyword.Aas, comments ), SqlEmit.Instance.Keyword( AnsiKeyword.Object, comments ), definitionBody );
		}

		[ExcludeFromCodeCoverage]
		internal OraCreateTypeObjectDefinition CreateCreateTypeObjectDefinition( SqlKeyword aas, SqlKeyword @object, SqlCreateTypeDefinitionBody definitionBody )
		{
			return new OraCreateTypeObjectDefinition( aas, @object, definitionBody );
		}

		#endregion

		#region OraCreateTypeOidClause

		/// <summary>
		/// OID clause: an Oracle Oid keyword followed by the given identifier literal.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateTypeOidClause CreateTypeOidClause( SqlLiteral objectIdentifier, Comments comments = default )
		{
			return CreateCreateTypeOidClause( Instance.Keyword( Ast.Keyword.Oid, comments ), objectIdentifier );
		}

		[ExcludeFromCodeCoverage]
		internal OraCreateTypeOidClause CreateCreateTypeOidClause( OraKeyword oid, SqlLiteral objectIdentifier )
		{
			return new OraCreateTypeOidClause( oid, objectIdentifier );
		}

		#endregion

		#region OraCreateTypeOption

		/// <summary>
		/// Type option: an optional Not keyword, decided by the flag and
		/// createTypeOptionNotDefaultValue, in front of the option keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateTypeOption CreateTypeOption( OraCreateTypeOptionKeywords typeOption, bool? not = null, Comments comments = default )
		{
			// As in the inheritance clause, the Not Option is passed first even though the public
			// method takes it last.
			return CreateCreateTypeOption( ((not ?? createTypeOptionNotDefaultValue) == false) ? Option<SqlKeyword>.Empty : (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiKeyword.Not, comments ), typeOption );
		}

		[ExcludeFromCodeCoverage]
		internal OraCreateTypeOption CreateCreateTypeOption( Option<SqlKeyword> not, OraCreateTypeOptionKeywords typeOption )
		{
			return new OraCreateTypeOption( not, typeOption );
		}

		#endregion

		#region OraCreateTypeStart

		/// <summary>
		/// Start of a type-body statement: Create, any start options (null becomes empty), the Type
		/// keyword from SqlEmit's TypeOrDomainKeyword, and an Oracle Body keyword, which is always
		/// included.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateTypeStart CreateTypeStart( Sequence<SqlStartOption> startOptions = null, Comments comments = default )
		{
			return CreateCreateTypeStart( SqlEmit.Instance.Keyword( AnsiKeyword.Create, comments ), startOptions ?? Sequence<SqlStartOption>.Empty, SqlEmit.Instance.TypeOrDomainKeyword( TypeOrDomainKeyword.Type, comments ), Instance.Keyword( Ast.Keyword.Body, comments ) );
		}

		[ExcludeFromCodeCoverage]
		internal OraCreateTypeStart CreateCreateTypeStart( SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlTypeOrDomainKeyword type, OraKeyword body )
		{
			return new OraCreateTypeStart( create, startOptions, type, body );
		}

		#endregion

		#region OraCreateTypeSubtypeDefinition

		/// <summary>
		/// Subtype definition: the Under keyword is always created ahead of the named supertype and
		/// the definition body.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateTypeSubtypeDefinition CreateTypeSubtypeDefinition( SqlName subTypeName, SqlCreateTypeDefinitionBody definitionBody, Comments comments = default )
		{
			return CreateCreateTypeSubtypeDefinition( SqlEmit.Instance.Keyword( AnsiKeyword.Under, comments ), subTypeName, definitionBody );
		}

		[ExcludeFromCodeCoverage]
		internal OraCreateTypeSubtypeDefinition CreateCreateTypeSubtypeDefinition( SqlKeyword under, SqlName subTypeName, SqlCreateTypeDefinitionBody definitionBody )
		{
			return new OraCreateTypeSubtypeDefinition( under, subTypeName, definitionBody );
		}

		#endregion

		#region OraCreateTypeVarrayStart

		/// <summary>
		/// Varray header: the start is either a single Oracle keyword or a varying-array start, and
		/// the size limit literal is always wrapped in Lpar and Rpar.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateTypeVarrayStart CreateTypeVarrayStart( Choice<OraKeyword, OraCreateTypeVaryingArrayStart> varrayStart,
			SqlLiteral sizeLimit, Comments comments = default )
		{
			return CreateCreateTypeVarrayStart( varrayStart, SqlEmit.Instance.Punctuator( AnsiSql.AST.Punctuator.Lpar, comments ), sizeLimit, SqlEmit.Instance.Punctuator( AnsiSql.AST.Punctuator.Rpar, comments ) );
		}

		[ExcludeFromCodeCoverage]
		internal OraCreateTypeVarrayStart CreateCreateTypeVarrayStart( Choice<OraKeyword, OraCreateTypeVaryingArrayStart> varrayStart, SqlPunctuator lpar, SqlLiteral sizeLimit, SqlPunctuator rpar )
		{
			return new OraCreateTypeVarrayStart( varrayStart, lpar, sizeLimit, rpar );
		}

		#endregion

		#region OraCreateTypeVaryingArrayStart

		/// <summary>
		/// Varying-array start: an optional Varying keyword, switched by its flag and default
		/// field, followed by the Array keyword, which is always present.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateTypeVaryingArrayStart CreateTypeVaryingArrayStart( bool? varying = null, Comments comments = default )
		{
			return CreateCreateTypeVaryingArrayStart( (((varying ?? createTypeVaryingArrayStartVaryingDefaultValue) == false) ? Option<SqlKeyword>.Empty : (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiKeyword.Varying, comments )), SqlEmit.Instance.Keyword( AnsiKeyword.Array, comments ) );
		}

		[ExcludeFromCodeCoverage]
		internal OraCreateTypeVaryingArrayStart CreateCreateTypeVaryingArrayStart( Option<SqlKeyword> varying, SqlKeyword array )
		{
			return new OraCreateTypeVaryingArrayStart( varying, array );
		}

		#endregion

		#region OraTypeDeclBody

		/// <summary>
		/// Type declaration body: the IS/AS keyword supplied, the body elements (null becomes an
		/// empty sequence) and an End_ keyword that is always added.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraTypeDeclBody TypeDeclBody( OraIsAsKeyword asIsKeyword, Sequence<OraTypeDeclElement> bodyElements = null, Comments comments = default )
		{
			return CreateTypeDeclBody( asIsKeyword, bodyElements ?? Sequence<OraTypeDeclElement>.Empty, SqlEmit.Instance.Keyword( AnsiKeyword.End_, comments ) );
		}

		/// <summary>
		/// Pass-through to the node constructor; the element sequence must not be null here because
		/// no default is applied.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraTypeDeclBody CreateTypeDeclBody( OraIsAsKeyword asIsKeyword, Sequence<OraTypeDeclElement> bodyElements, SqlKeyword end_ )
		{
			return new OraTypeDeclBody( asIsKeyword, bodyElements, end_ );
		}

		#endregion

	}
}

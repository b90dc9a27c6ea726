/*
 * Builds PostgreSQL syntax-tree nodes: operators, punctuators, many enum-selected keyword nodes,
 * comment bundles and the two UPDATE target forms. Most factories follow one path. A default
 * EmitMetadata local is passed by ref to CreateEmitMetadata together with
 * PgLanguageServices.Instance and the caller's comments, and the by-ref result goes into the
 * node's constructor beside the kind or text. The UPDATE target factories work differently: they
 * turn an optional bool into an optional asterisk or ONLY token made through SqlEmit.Instance,
 * then hand plain Option values to internal Create methods. Apart from the two default-value
 * members those factories read, no state is shared between calls, and calls need no order.
 */
namespace Miberia.Pg.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Miberia.Pg.Sql.Ast.Enum;
    using System.Diagnostics.CodeAnalysis;

    public partial class PgEmit : Zenletia.Common.AST.Emit
    {
        #region Operators by text
        /// <summary>
        /// The node gets both the caller's text and the kind. The kind arrives as the ANSI operator
        /// enum and is cast to the Pg operator enum. An enum cast keeps the underlying number and
        /// checks nothing. So the Pg member chosen is whichever one holds the same number as the
        /// ANSI member passed in, and a number with no Pg member still goes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage] public PgOperator Operator(string text, AnsiSql.AST.Operator kind, Comments comments = default)
        {
            // CreateEmitMetadata takes this local by ref and returns by reference, and that
            // reference goes straight into the constructor's ref parameter. The local gives the
            // call storage owned by this method's frame. Every factory below that builds metadata
            // repeats this pattern with a fresh local, so no metadata is shared between nodes.
            EmitMetadata emitMetadata = default;

            return new PgOperator(
                    text,
                    (Miberia.Pg.Sql.Ast.Operator)kind,
                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        /// <summary>
        /// This overload passes no text, only the kind, so the node is built from the kind alone.
        /// The comments are attached through the metadata in the same way as in the text overload
        /// above.
        /// </summary>
        [ExcludeFromCodeCoverage] public PgOperator Operator(Operator kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgOperator(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }
        #endregion

        #region Others
        /// <summary>
        /// The keyword factories from here down share one shape. Each takes its own enum of allowed
        /// words and optional comments, where omitting the comments uses the default Comments
        /// value. Each returns a new node of the matching Pg keyword type, with the kind passed
        /// through without any check or cast.
        /// </summary>
        [ExcludeFromCodeCoverage] public PgActionKeyword ActionKeyword(PgActionKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgActionKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage]  public PgPseudoTypeKeyword PseudoTypeKeyword(PgPseudoTypeKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgPseudoTypeKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        /// <summary>
        /// This takes Miberia.Pg.Sql.Ast.Punctuator, named in full so it does not resolve to a
        /// punctuator type from the AnsiSql namespace.
        /// </summary>
        [ExcludeFromCodeCoverage] public PgPunctuator Punctuator(Miberia.Pg.Sql.Ast.Punctuator kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgPunctuator(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        /// <summary>
        /// This takes Miberia.Pg.Sql.Ast.Keyword, named in full to separate it from
        /// AnsiSql.AST.Keyword. The UPDATE ONLY factory below uses the ANSI one.
        /// </summary>
        [ExcludeFromCodeCoverage] public PgKeyword Keyword(Miberia.Pg.Sql.Ast.Keyword kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgLanguageNameKeyword LanguageNameKeyword(PgLanguageNameKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgLanguageNameKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage]  public PgInOrVariadicKeyword InOrVariadicKeyword(PgInOrVariadicKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgInOrVariadicKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgGlobalOrLocalKeyword GlobalOrLocalKeyword(PgGlobalOrLocalKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgGlobalOrLocalKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgRoleSpecificationKeyword RoleSpecificationKeyword(PgRoleSpecificationKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgRoleSpecificationKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        /// <summary>
        /// The parameter type here has the same name as the method. That compiles because, where a
        /// type is expected, C# lookup looks only for types, so the method of the same name is
        /// skipped. ReplicaAlwaysKeyword, LoggedUnloggedKeyword and the other factories whose enum
        /// is named like the method rely on the same rule.
        /// </summary>
        [ExcludeFromCodeCoverage] public PgIsOrNotKeyword IsOrNotKeyword(IsOrNotKeyword kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgIsOrNotKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgTypeAliasKeyword TypeAliasKeyword(PgTypeAlias kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgTypeAliasKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgMaxvalueOrMinvalueKeyword MaxvalueOrMinvalueKeyword(PgMaxvalueOrMinvalueKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgMaxvalueOrMinvalueKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgFirstOrLastKeyword FirstOrLastKeyword(PgFirstOrLastKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgFirstOrLastKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgObjectIdentifierTypeKeyword ObjectIdentifierTypeKeyword(PgObjectIdentifierTypeKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgObjectIdentifierTypeKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgReplicaAlwaysKeyword ReplicaAlwaysKeyword(ReplicaAlwaysKeyword kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgReplicaAlwaysKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgLoggedUnloggedKeyword LoggedUnloggedKeyword(LoggedUnloggedKeyword kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgLoggedUnloggedKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgReferenceKeyword ReferenceKeyword(PgReferenceKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgReferenceKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgRangeOrListOrHashKeyword RangeOrListOrHashKeyword(PgRangeOrListOrHashKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgRangeOrListOrHashKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgClusterOidsKeyword ClusterOidsKeyword(ClusterOidsKeyword kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgClusterOidsKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgSetStorageKeyword SetStorageKeyword(SetStorageKeyword kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgSetStorageKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        /// <summary>
        /// The enum here is named SetReset, without the Keyword suffix, while the node type is
        /// still PgSetResetKeyword. Search by the enum name when looking for the allowed values.
        /// </summary>
        [ExcludeFromCodeCoverage] public PgSetResetKeyword SetResetKeyword(SetReset kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgSetResetKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgRaiseLevelKeyword RaiseLevelKeyword(RaiseLevel kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgRaiseLevelKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgSelectIntoKeyword SelectIntoKeyword(PgSelectIntoKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgSelectIntoKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgDefaultFullNothingKeyword DefaultFullNothingKeyword(DefaultFullNothingKeyword kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgDefaultFullNothingKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgFinalFuncModifyKeyword FinalFuncModifyKeyword(PgFinalFuncModifyKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgFinalFuncModifyKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgDeferredOrImmediateKeyword DeferredOrImmediateKeyword(PgDeferredOrImmediateKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgDeferredOrImmediateKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgCommentOnTextKeyword CommentOnTextKeyword(PgCommentOnTextKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgCommentOnTextKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgCommentOnObjectKeyword CommentOnObjectKeyword(PgCommentOnObjectKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgCommentOnObjectKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgCommentOnObjectOnKeyword CommentOnObjectOnKeyword(PgCommentOnObjectOnKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgCommentOnObjectOnKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgAfterOrBeforeKeyword AfterOrBeforeKeyword(PgAfterOrBeforeKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgAfterOrBeforeKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgLikeOptionKeyword LikeOptionKeyword(PgLikeOptionKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgLikeOptionKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage]  public PgParallelKeyword ParallelKeyword(PgParallelKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgParallelKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgOwnerToKeyword OwnerToKeyword(OwnerToKeyword kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgOwnerToKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgAggregateOptionKeyword AggregateOptionKeyword(PgAggregateOptionKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgAggregateOptionKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgClassFamilyKeyword ClassFamilyKeyword(PgClassFamilyKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgClassFamilyKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgAllUserKeyword AllUserKeyword(AllUserKeyword kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgAllUserKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgCreateUserKeyword CreateUserKeyword(PgCreateUserKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgCreateUserKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgDataTableKeyword DataTableKeyword(PgDataTableKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgDataTableKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgAllSchemaObjectKeyword AllSchemaObjectKeyword(PgAllSchemaObjectKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgAllSchemaObjectKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgDeleteOrPreserveKeyword DeleteOrPreserveKeyword(PgDeleteOrPreserveKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgDeleteOrPreserveKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgAnalyseOrAnalyzeKeyword AnalyseOrAnalyzeKeyword(PgAnalyseOrAnalyzeKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgAnalyseOrAnalyzeKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgConcurrentlyFinalizeKeyword ConcurrentlyFinalizeKeyword(ConcurrentlyFinalize kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgConcurrentlyFinalizeKeyword(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        /// <summary>
        /// Unlike the node factories, this builds no EmitMetadata. It starts from the default
        /// Comments value and returns whatever Add produces from it and the four comment positions.
        /// Any position left out is passed to Add as null.
        /// </summary>
        [ExcludeFromCodeCoverage] public Comments Comments(Sequence<Zenletia.Common.AST.IComment> above = null, Sequence<Zenletia.Common.AST.IComment> left = null, Sequence<Zenletia.Common.AST.IComment> right = null, Sequence<Zenletia.Common.AST.IComment> below = null)
        {
            // The Add call is made on this local. The method returns Add's result rather than the
            // local, so callers get the value Add gives back.
            Comments comments = default;

            return comments.Add(above, left, right, below);
        }

        /// <summary>
        /// This is the same as the overload above, except that atomText goes to Add ahead of the
        /// four positions. The bundle is thereby tied to a piece of text as well as to the
        /// positions.
        /// </summary>
        [ExcludeFromCodeCoverage] public Comments Comments(string atomText, Sequence<Zenletia.Common.AST.IComment> above = null, Sequence<Zenletia.Common.AST.IComment> left = null, Sequence<Zenletia.Common.AST.IComment> right = null, Sequence<Zenletia.Common.AST.IComment> below = null)
        {
            Comments comments = default;
            
            return comments.Add(atomText, above, left, right, below);
        }

        /// <summary>
        /// A user-defined operator node carries only its text, with no operator enum. Any spelling
        /// can therefore be emitted through this factory, whereas the Operator factories above are
        /// tied to a kind.
        /// </summary>
        [ExcludeFromCodeCoverage] public PgUserDefinedOperator UserDefinedOperator(string text, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgUserDefinedOperator(
text,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        /// <summary>
        /// As in the text overload of Operator, the ANSI operator kind is cast by number to the Pg
        /// operator enum before it reaches the node. The Pg member chosen is therefore the one with
        /// the same underlying value, and nothing is checked.
        /// </summary>
        [ExcludeFromCodeCoverage] public PgCompoundAssignmentOperator CompoundAssignmentOperator(AnsiSql.AST.Operator kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgCompoundAssignmentOperator(
(Miberia.Pg.Sql.Ast.Operator)kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        [ExcludeFromCodeCoverage] public PgLikeOperator LikeOperator(PgLikeOperators kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgLikeOperator(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }

        /// <summary>
        /// These two factories return processor nodes rather than keyword nodes. They still take a
        /// plain enum kind and follow the same metadata path as the keyword factories.
        /// </summary>
        [ExcludeFromCodeCoverage] public PgExcludeOperatorProcessor ExcludeOperatorProcessor(ExcludeOperator kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgExcludeOperatorProcessor(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }


        [ExcludeFromCodeCoverage] public PgUsingOperatorProcessor UsingOperatorProcessor(UsingOperator kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgUsingOperatorProcessor(
kind,
                                    ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata)
            );
        }


        /// <summary>
        /// This is the same pattern as the factories above, written with the constructor call on
        /// one line. The remaining factories in this region behave identically apart from their
        /// enum and node types.
        /// </summary>
        [ExcludeFromCodeCoverage] public PgPredicateKeyword PredicateKeyword(PgPredicateKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgPredicateKeyword(kind, ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata));
        }

        [ExcludeFromCodeCoverage] public PgRowTypeOrTypeKeyword RowTypeOrTypeKeyword(PgRowTypeOrTypeKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgRowTypeOrTypeKeyword(kind, ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata));
        }

        [ExcludeFromCodeCoverage] public PgGeometryTypeKeyword GeometryTypeKeyword(PgGeometryTypeKeywords kind, Comments comments = default)
        {
            EmitMetadata emitMetadata = default;

            return new PgGeometryTypeKeyword(kind, ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata));
        }
        #endregion

        #region UPDATE target name
        /// <summary>
        /// This builds an UPDATE target name that may carry a trailing asterisk. The bool only
        /// decides whether an asterisk token exists, and the correlation name is optional.
        /// Decisions are made here, and the node itself is built by CreateUpdateTargetName from
        /// Option values.
        /// </summary>
        [ExcludeFromCodeCoverage] public PgUpdateTargetName UpdateTargetName(SqlName nameTarget, bool? multiply = null, SqlAsCorrelationName? asCorrelationName = null, Comments comments = default)
        {
            // The asterisk slot is typed for the ANSI SqlOperator, which is why the token is built
            // through SqlEmit.Instance rather than through this class's Operator overloads.
            Option<SqlOperator> asterisk;
            // When multiply is null, the class's updateTargetNameMultiplyDefaultValue decides.
            // Passing true gives the node an asterisk and passing false leaves it out, whatever
            // that default is. For example, UpdateTargetName(name) follows the default, while
            // UpdateTargetName(name, false) never adds an asterisk.
            if (multiply ?? updateTargetNameMultiplyDefaultValue)
            {
                // The comments argument is used only here, so it is attached to the asterisk
                // token. When the branch below runs, the comments passed in are not used anywhere
                // in the result.
                asterisk = SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Multiply, comments);
            }
            else
            {
                // With no asterisk, the slot holds an empty option, not null, so the node always
                // receives an Option value.
                asterisk = Option<SqlOperator>.Empty;
            }

            // The nullable correlation name is turned into an Option with Option.New, so the
            // internal method only deals with Option values.
            return CreateUpdateTargetName(nameTarget, asterisk, Option.New(asCorrelationName));
        }

        /// <summary>
        /// This is internal, so code in the same assembly that already holds Option values can
        /// build the node directly, without going through the bool and default-value logic above.
        /// The arguments pass through unchanged in the order name, asterisk, correlation name.
        /// </summary>
        [ExcludeFromCodeCoverage] internal PgUpdateTargetName CreateUpdateTargetName(SqlName nameTarget, Option<SqlOperator> multiply, Option<SqlAsCorrelationName> asCorrelationName)
        {
            return new PgUpdateTargetName(nameTarget, multiply, asCorrelationName);
        }
        #endregion

        #region UPDATE target only
        /// <summary>
        /// This builds an UPDATE target that may start with ONLY. It mirrors UpdateTargetName, but
        /// the optional token is a keyword placed before the name, not an operator after it.
        /// </summary>
        [ExcludeFromCodeCoverage] public PgUpdateTargetOnly UpdateTargetOnly(SqlName name, bool? only = null, SqlAsCorrelationName? asCorrelationName = null, Comments comments = default)
        {
            Option<SqlKeyword> keywordOnly;
            // When only is null, updateTargetOnlyOnlyDefaultValue decides. For example,
            // UpdateTargetOnly(name, true) gets an ONLY keyword, UpdateTargetOnly(name, false)
            // gets an empty option, and UpdateTargetOnly(name) follows the default.
            if (only ?? updateTargetOnlyOnlyDefaultValue)
            {
                // The slot is typed for the ANSI SqlKeyword, so the keyword comes from
                // SqlEmit.Instance and the ANSI Keyword.Only member. The caller's comments are
                // attached to this ONLY token and to nothing else.
                keywordOnly = SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Only, comments);
            }
            else
            {
                // An empty option here means no ONLY keyword, and the comments passed in are then
                // not used anywhere in the result.
                keywordOnly = Option<SqlKeyword>.Empty;
            }

            // The keyword goes first and the name second. This order differs from
            // UpdateTargetName, where the name comes first, so check each Create method's
            // parameter order when editing calls.
            return CreateUpdateTargetOnly(
                keywordOnly,
                name,
                Option.New(asCorrelationName));
        }

        /// <summary>
        /// This is internal, like CreateUpdateTargetName. It passes the keyword option, name and
        /// correlation-name option unchanged, in that order, to the PgUpdateTargetOnly constructor.
        /// </summary>
        [ExcludeFromCodeCoverage] internal PgUpdateTargetOnly CreateUpdateTargetOnly(Option<SqlKeyword> only, SqlName name, Option<SqlAsCorrelationName> asCorrelationName)
        {
            return new PgUpdateTargetOnly(only, name, asCorrelationName);
        }
        #endregion

    }
}

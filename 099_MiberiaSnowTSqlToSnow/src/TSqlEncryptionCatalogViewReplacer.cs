/*
 * Replaces references to three SQL Server encryption catalog views with an empty derived table
 * whose columns copy the view's names and types, so queries against them still parse and return no
 * rows. IsApplicable and NewNode both call TryGetProjection, which asks the system catalog mapper
 * whether the reference is a builtin system object and then looks up its object name in a
 * case-insensitive table of projections. NewNode builds `SELECT CAST(NULL AS type) AS col, ...
 * WHERE FALSE`, aliases it like the original reference, and attaches a system-view-replacement
 * issue naming the original object. The column types are stored as closures, so each type node is
 * built only when a replacement column is built.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.InteropServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces references to the SQL Server encryption-management catalog
    /// views (`certificates`, `asymmetric_keys`, `symmetric_keys`) with empty
    /// relations. Snowflake has no certificate/key catalog, but preserving
    /// queryable replacements avoids broken object references.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlEncryptionCatalogViewReplacer
        : TSqlSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableFactor, TSqlToSnowContext>
    {
        /// <summary>
        /// These names are the keys of ProjectionsByViewName; only the object name is compared, so
        /// any schema qualifier is ignored.
        /// </summary>
        private const string CertificatesViewName = "certificates";
        private const string AsymmetricKeysViewName = "asymmetric_keys";
        private const string SymmetricKeysViewName = "symmetric_keys";

        /// <summary>
        /// The length constants become size literals in the sized type helpers; NameLength sizes
        /// both `name` and `string_sid`.
        /// </summary>
        private const int NameLength = 128;
        private const int DescriptionLength = 60;
        private const int AlgorithmCodeLength = 2;
        private const int IssuerNameLength = 442;
        private const int SerialNumberLength = 64;
        private const int SecurityIdentifierLength = 85;
        private const int SubjectLength = 4000;
        private const int ThumbprintLength = 64;
        private const int AttestedByLength = 260;
        /// <summary>
        /// This is the fractional-second precision passed to the timestamp type that Datetime
        /// builds.
        /// </summary>
        private const int DatetimeFractionalSecondPrecision = 3;

        /// <summary>
        /// The mapper is used only in TryGetProjection, to tell builtin system objects from user
        /// objects that have the same name.
        /// </summary>
        private readonly ISystemCatalogMapper systemCatalogMapper;

        /// <summary>
        /// MEF composition supplies the mapper when it creates the delegate exported under the
        /// "TSql-&gt;Snow" contract.
        /// </summary>
        [ImportingConstructor]
        public TSqlEncryptionCatalogViewReplacer(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Transformation;

        protected override bool IsApplicable(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
        {
            // When the factor's immediate parent is a CROSS/OUTER APPLY clause, the reference is
            // left as written and no lookup is done.
            if (IsApplyRightHandSide(ctx))
            {
                return false;
            }

            // Two-step gate: (1) the system catalog mapper recognizes this as a
            // builtin system object reference, AND (2) its object name matches
            // one of the encryption-mgmt catalog views we know how to replace.
            return TryGetProjection(node, ctx, out _);
        }

        protected override SqlTableFactor NewNode(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
        {
            // The lookup is repeated here, and if it fails the original factor is returned
            // unchanged, so NewNode never builds a relation with an empty projection.
            if (!TryGetProjection(node, ctx, out var projection))
            {
                return node;
            }

            // The issue is attached to the derived table's subquery, and its single argument is
            // the original fully qualified name, so the warning shows which catalog view was
            // replaced.
            var replacement = BuildEmptyRelation(node, projection);
            EwiProcessor.AddEwiDecoration(
                replacement.DerivedTable,
                ctx,
                IssueName.SystemViewReplacement,
                default(CommentPos),
                new[] { node.TableOrQuery.GetName(NameFormat.FullyQualified) });
            return replacement;
        }

        /// <summary>
        /// Only ctx.Parent is checked, so an apply clause further up the tree does not block the
        /// replacement.
        /// </summary>
        private static bool IsApplyRightHandSide(TSqlToSnowContext ctx)
        {
            return ctx.Parent is SqlCrossOuterApplyClause;
        }

        /// <summary>
        /// This matches TSqlEmptyRelation.BuildQuery followed by BuildDerivedTable, except that the
        /// filter comes from this class's BuildNoRowsFilter. The alias follows
        /// ResolveCorrelationName: an explicit alias is kept; otherwise the last name part is used
        /// with its delimiters removed, so `sys.[certificates]` with no alias becomes `(...) AS
        /// certificates`.
        /// </summary>
        private static SqlDerivedTableFactor BuildEmptyRelation(
            SqlTableOrQueryFactor node,
            ImmutableArray<(string Name, Func<SqlDataType> DataType)> projection)
        {
            // Output columns follow the order of the projection array, and each column is a NULL
            // cast to its type and aliased to its name.
            var columns = projection.Select(TSqlEmptyRelation.BuildNullColumn).ToList();
            var selectBody = Sql.SelectBody(
                null,
                Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(columns),
                Sql.SelectBodySequence(BuildNoRowsFilter()));
            var query = Sql.SubQuery(Sql.Select(selectBody), true, true);
            return Sql.DerivedTableFactor(
                query,
                TableFactorOptionEmitter.CreateSequence(
                    TSqlEmptyRelation.ResolveCorrelationName(node)));
        }

        // ---- Filter and type helpers (the column-cell helpers reuse the
        // shared TSqlEmptyRelation type builders). ---------

        private static SqlWhereClause BuildNoRowsFilter()
        {
            // The filter is a constant FALSE literal, so the derived table keeps its column list
            // and returns no rows.
            return Sql.WhereClause(Sql.LiteralExpr(Sql.Literal(LiteralValue.False)));
        }

        private static Func<SqlDataType> NVarchar(int length)
            => () => TSqlEmptyRelation.Sized(SqlTypeAlias.NVarchar, length);

        private static Func<SqlDataType> Character(int length)
            => () => TSqlEmptyRelation.Sized(SqlTypeAlias.Character, length);

        private static Func<SqlDataType> VarBinary(int length)
            => () => TSqlEmptyRelation.Sized(SqlTypeAlias.Varbinary, length);

        private static Func<SqlDataType> Bit()
            => () => TSqlEmptyRelation.Simple(SqlTypeAlias.Bit);

        /// <summary>
        /// No size is given, so this produces a plain VARBINARY for the unbounded `public_key`
        /// column.
        /// </summary>
        private static Func<SqlDataType> VarBinaryMax()
            => () => TSqlEmptyRelation.Simple(SqlTypeAlias.Varbinary);

        /// <summary>
        /// The uniqueidentifier keyword comes from the T-SQL emitter's type alias set, not from the
        /// SqlTypeAlias values that the other helpers use.
        /// </summary>
        private static Func<SqlDataType> UniqueIdentifier()
            => () => Sql.SimpleDataType(Miberia.Transact.Sql.Ast.TSqlEmit.Instance.TypeAliasKeyword(Miberia.Transact.Sql.Ast.TSqlTypeAlias.Uniqueidentifier));

        /// <summary>
        /// Each datetime column becomes a timestamp without time zone with precision 3.
        /// </summary>
        private static Func<SqlDataType> Datetime()
            => () => Sql.DateTimeType(
                Sql.TimestampNTZ(
                    Sql.DataTypeSize(
                        Sql.LiteralPrecision((SqlLiteral)DatetimeFractionalSecondPrecision))));

        /// <summary>
        /// `sql_variant` columns are typed with the variant type.
        /// </summary>
        private static Func<SqlDataType> SqlVariant()
            => () => Sql.VariantType();

        /// <summary>
        /// There are 17 certificate columns. AsImmutableArray wraps the array without copying it,
        /// and nothing else holds a reference to the array.
        /// </summary>
        private static readonly ImmutableArray<(string Name, Func<SqlDataType> DataType)> CertificatesProjection =
            ImmutableCollectionsMarshal.AsImmutableArray(new (string Name, Func<SqlDataType> DataType)[]
            {
                ("name", NVarchar(NameLength)),
                ("certificate_id", TSqlEmptyRelation.Integer()),
                ("principal_id", TSqlEmptyRelation.Integer()),
                ("pvt_key_encryption_type", Character(AlgorithmCodeLength)),
                ("pvt_key_encryption_type_desc", NVarchar(DescriptionLength)),
                ("is_active_for_begin_dialog", Bit()),
                ("issuer_name", NVarchar(IssuerNameLength)),
                ("cert_serial_number", NVarchar(SerialNumberLength)),
                ("sid", VarBinary(SecurityIdentifierLength)),
                ("string_sid", NVarchar(NameLength)),
                ("subject", NVarchar(SubjectLength)),
                ("expiry_date", Datetime()),
                ("start_date", Datetime()),
                ("thumbprint", VarBinary(ThumbprintLength)),
                ("attested_by", NVarchar(AttestedByLength)),
                ("pvt_key_last_backup_date", Datetime()),
                ("key_length", TSqlEmptyRelation.Integer()),
            });

        /// <summary>
        /// There are 16 asymmetric-key columns; `public_key` is the only one with an unsized binary
        /// type.
        /// </summary>
        private static readonly ImmutableArray<(string Name, Func<SqlDataType> DataType)> AsymmetricKeysProjection =
            ImmutableCollectionsMarshal.AsImmutableArray(new (string Name, Func<SqlDataType> DataType)[]
            {
                ("name", NVarchar(NameLength)),
                ("principal_id", TSqlEmptyRelation.Integer()),
                ("asymmetric_key_id", TSqlEmptyRelation.Integer()),
                ("pvt_key_encryption_type", Character(AlgorithmCodeLength)),
                ("pvt_key_encryption_type_desc", NVarchar(DescriptionLength)),
                ("thumbprint", VarBinary(ThumbprintLength)),
                ("algorithm", Character(AlgorithmCodeLength)),
                ("algorithm_desc", NVarchar(DescriptionLength)),
                ("key_length", TSqlEmptyRelation.Integer()),
                ("sid", VarBinary(SecurityIdentifierLength)),
                ("string_sid", NVarchar(NameLength)),
                ("public_key", VarBinaryMax()),
                ("attested_by", NVarchar(AttestedByLength)),
                ("provider_type", NVarchar(DescriptionLength)),
                ("cryptographic_provider_guid", UniqueIdentifier()),
                ("cryptographic_provider_algid", SqlVariant()),
            });

        /// <summary>
        /// There are 13 symmetric-key columns; `key_thumbprint` and `cryptographic_provider_algid`
        /// are typed as variant.
        /// </summary>
        private static readonly ImmutableArray<(string Name, Func<SqlDataType> DataType)> SymmetricKeysProjection =
            ImmutableCollectionsMarshal.AsImmutableArray(new (string Name, Func<SqlDataType> DataType)[]
            {
                ("name", NVarchar(NameLength)),
                ("principal_id", TSqlEmptyRelation.Integer()),
                ("symmetric_key_id", TSqlEmptyRelation.Integer()),
                ("key_length", TSqlEmptyRelation.Integer()),
                ("key_algorithm", Character(AlgorithmCodeLength)),
                ("algorithm_desc", NVarchar(DescriptionLength)),
                ("create_date", Datetime()),
                ("modify_date", Datetime()),
                ("key_guid", UniqueIdentifier()),
                ("key_thumbprint", SqlVariant()),
                ("provider_type", NVarchar(DescriptionLength)),
                ("cryptographic_provider_guid", UniqueIdentifier()),
                ("cryptographic_provider_algid", SqlVariant()),
            });

        /// <summary>
        /// Static initializers run in textual order, so this dictionary must stay below the three
        /// projection fields; placed above them, it would capture default arrays. The comparer
        /// makes `Certificates` and `certificates` resolve to the same projection.
        /// </summary>
        private static readonly ImmutableDictionary<string, ImmutableArray<(string Name, Func<SqlDataType> DataType)>> ProjectionsByViewName =
            ImmutableDictionary.Create<string, ImmutableArray<(string Name, Func<SqlDataType> DataType)>>(StringComparer.OrdinalIgnoreCase)
                .Add(CertificatesViewName, CertificatesProjection)
                .Add(AsymmetricKeysViewName, AsymmetricKeysProjection)
                .Add(SymmetricKeysViewName, SymmetricKeysProjection);

        private bool TryGetProjection(
            SqlTableOrQueryFactor node,
            TSqlToSnowContext ctx,
            out ImmutableArray<(string Name, Func<SqlDataType> DataType)> projection)
        {
            // The out value must be set before the early return; callers use it only when the
            // method returns true.
            projection = default;
            // Step 1: ask the system catalog mapper whether this is a builtin
            // system object reference. If not, it is a user-defined object
            // with a colliding name — leave it alone.
            if (!TSqlSystemCatalogObject.TryGetBuiltinSysSymbol(
                    node.TableOrQuery,
                    systemCatalogMapper,
                    ctx.SymbolResolver,
                    out var qualified))
            {
                // The mapper did not recognize a builtin system object, so a user table named, for
                // example, `certificates` is left unchanged.
                return false;
            }

            // Step 2: match the object name (case-insensitively) against the
            // known encryption-mgmt catalog views; the schema is not checked.
            return ProjectionsByViewName.TryGetValue(qualified.ObjectName, out projection);
        }
    }
}

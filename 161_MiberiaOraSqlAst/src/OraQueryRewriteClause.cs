/*
 * Represents an immutable syntax-tree node for a query rewrite clause, made of an enable or
 * disable keyword followed by Query and Rewrite keywords, all three required. The nested Builder
 * exposes only the enable/disable keyword: editing an existing node copies it with Copy, while
 * building a new one goes through OraEmit together with the builder's comments. NodeFactory
 * supplies builders and error nodes. Serializer writes the three keywords in slot order and casts
 * them back when reading. Copy and Replace rebuild the node through OraEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraQueryRewriteClause : OraClause
    {
        public const string NodeName = "QueryRewriteClause";

        public readonly SqlEnableDisableKeyword EnableDisable;

        public readonly SqlKeyword Query;

        public readonly OraKeyword Rewrite;

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraQueryRewriteClause>
        {
            private SqlEnableDisableKeyword enableDisable;

            public Builder(OraQueryRewriteClause origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    // Query and Rewrite are not held by the builder; an edited node keeps the
                    // origin's keywords because BuildImpl goes through Origin.Copy.
                    enableDisable = origin.EnableDisable;
                }
            }

            public override int TypeId => OraConstants.QueryRewriteClause;

            /// <summary>
            /// Determines whether the clause should enable or disable query rewrite.
            /// </summary>
            public SqlEnableDisableKeyword EnableDisable
            {
                get => enableDisable;
                set
                {
                    // Null is rejected only when building from scratch. With an origin, null is
                    // accepted, and BuildImpl then passes null to Copy, which falls back to the
                    // origin's EnableDisable, so assigning null reverts the edit.
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException(
                            nameof(value),
                            $"{nameof(EnableDisable)} value can't be null."
                        );
                    }

                    enableDisable = value;
                    SetModified();
                }
            }

            protected override OraQueryRewriteClause BuildImpl()
            {
                // Copy replaces only the enable/disable keyword, so comments set on this builder
                // are not forwarded in this branch.
                if (Origin is not null)
                {
                    return Origin.Copy(enableDisable, CopyTrackerToken);
                }

                try
                {
                    // Only the enable/disable keyword and the builder's comments are passed; a
                    // null keyword surfaces as ArgumentNullException and is turned into the
                    // missing-member exception below.
                    return OraEmit.Instance.QueryRewriteClause(
                        enableDisable,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraQueryRewriteClause, Builder>
        {
            protected override OraQueryRewriteClause CreateErrorNode(
                ref LocationInfo location)
            {
                return new OraQueryRewriteClause(ref location);
            }

            protected override OraQueryRewriteClause
                CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraQueryRewriteClause(text);
            }

            public override Builder CreateBuilder(OraQueryRewriteClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// MemberValidation throws before the chained constructor runs, and its true result passes
        /// enableDisable through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraQueryRewriteClause(SqlEnableDisableKeyword enableDisable, SqlKeyword query, OraKeyword rewrite)
            : this(
                MemberValidation(enableDisable, query, rewrite) ? enableDisable : default,
                query,
                rewrite,
                0
            )
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlEnableDisableKeyword enableDisable, SqlKeyword query, OraKeyword rewrite)
        {
            // The members are checked in order, so when several are null the exception names
            // EnableDisable first, then Query, then Rewrite.
            if (enableDisable is null)
            {
                throw new ArgumentNullException(nameof(EnableDisable),
                    $"{nameof(OraQueryRewriteClause)} must not contain null members.");
            }

            if (query is null)
            {
                throw new ArgumentNullException(nameof(Query),
                    $"{nameof(OraQueryRewriteClause)} must not contain null members.");
            }

            if (rewrite is null)
            {
                throw new ArgumentNullException(nameof(Rewrite),
                    $"{nameof(OraQueryRewriteClause)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only separates this unvalidated constructor from the validating
        /// internal one; Serializer.CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraQueryRewriteClause(
            SqlEnableDisableKeyword enableDisable,
            SqlKeyword query,
            OraKeyword rewrite,
            int __filler
        )
            : base(0)
        {
            EnableDisable = enableDisable;
            Query = query;
            Rewrite = rewrite;
        }

        [ExcludeFromCodeCoverage]
        internal OraQueryRewriteClause(
            SqlEnableDisableKeyword enableDisable,
            SqlKeyword query,
            OraKeyword rewrite,
            ref LocationInfo locationInfo
        )
            : this(
                ref locationInfo,
                MemberValidation(enableDisable, query, rewrite) ? enableDisable : default,
                query,
                rewrite
            )
        { }

        /// <summary>
        /// The false flag marks a node built from members as not being an error node, in contrast
        /// to the location-only constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraQueryRewriteClause(
            ref LocationInfo locationInfo,
            SqlEnableDisableKeyword enableDisable,
            SqlKeyword query,
            OraKeyword rewrite
        )
            : base(ref locationInfo, false)
        {
            EnableDisable = enableDisable;
            Query = query;
            Rewrite = rewrite;
        }

        [ExcludeFromCodeCoverage]
        protected OraQueryRewriteClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraQueryRewriteClause(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraQueryRewriteClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraQueryRewriteClause(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.QueryRewriteClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow the same keyword order as the serializer; an index outside 0 to 2
            // throws.
            return index switch
            {
                0 => slot.Fill(EnableDisable),
                1 => slot.Fill(Query),
                2 => slot.Fill(Rewrite),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraQueryRewriteClause, Builder> Factory
            => factory ??= new();

        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723778469727;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraQueryRewriteClause>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraQueryRewriteClause node,
                SerializerContext ctx)
            {
                // Write order must match the Read order in CreateObject.
                ctx.Write(node.EnableDisable);
                ctx.Write(node.Query);
                ctx.Write(node.Rewrite);
            }

            protected override OraQueryRewriteClause CreateObject(
                SerializerContext ctx)
            {
                // Each read value is cast to its member type, so a mismatched stream fails with
                // InvalidCastException; no null check is made here.
                return new OraQueryRewriteClause(
                    (SqlEnableDisableKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (OraKeyword)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// Creates a new instance of this node, using the same values as this
        /// instance. The arguments can be used to override any of the current
        /// instance’s properties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraQueryRewriteClause Copy(
            SqlEnableDisableKeyword enableDisable = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only enableDisable can be overridden; Query and Rewrite are always reused from this
            // instance, and a null argument keeps the current keyword.
            var result = OraEmit.Instance.CreateQueryRewriteClause(
                enableDisable ?? EnableDisable,
                Query,
                Rewrite
            );

            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, all three keywords go through the replacer context, so Query and
            // Rewrite can change here.
            return OraEmit.Instance.CreateQueryRewriteClause(
                ctx.Apply(EnableDisable),
ctx.Apply(Query),
ctx.Apply(Rewrite));
        }
    }
}

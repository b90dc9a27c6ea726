/*
 * Represents a T-SQL empty statement made of a single semicolon punctuator. Its one slot,
 * Semicolon, is visited by GetSlot, Replace, Copy and the Serializer. The internal constructors
 * reject a null semicolon, while the protected ones used by serialization, error nodes and derived
 * types do not. The nested Builder stores no members of its own: it copies its origin or asks
 * TSqlEmit.EmptyStat for a new statement that carries only the builder's comments.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlEmptyStat : SqlStat, ITSqlAst
    {
        public readonly SqlPunctuator Semicolon;

        /// <summary>
        /// Validation runs in the initializer and throws ArgumentNullException naming "Semicolon"
        /// before any base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TSqlEmptyStat(SqlPunctuator semicolon) : this(MemberValidation(semicolon) ? semicolon : default(SqlPunctuator), 0)
        {
            
        }

        [ExcludeFromCodeCoverage()]
        static bool MemberValidation(SqlPunctuator semicolon)
        {
            var fails = semicolon == null ? "Semicolon" : null;
            if (fails != null)
                throw new ArgumentNullException(fails, "TSqlEmptyStat must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter tells this unvalidated overload apart from the internal one;
        /// Serializer.CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TSqlEmptyStat(SqlPunctuator semicolon, int __filler)
            : base(0)
        {
            // Reads InitToken, which the static constructor sets, and discards the value.
            _ = InitToken;
            this.Semicolon = semicolon;
        }

        /// <summary>
        /// Same validation as the first internal constructor, but it also records the location
        /// through the protected location overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TSqlEmptyStat(SqlPunctuator semicolon, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(semicolon) ? semicolon : default(SqlPunctuator))
        {
        }

        [ExcludeFromCodeCoverage()]
        protected TSqlEmptyStat(ref LocationInfo locationInfo, SqlPunctuator semicolon)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Semicolon = semicolon;
        }
        /// <summary>
        /// Error-node constructor: Semicolon stays null, and isError is forwarded to the base.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TSqlEmptyStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage()]
        protected internal TSqlEmptyStat(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes isError as true; NodeFactory uses this overload for error nodes created from a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal TSqlEmptyStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage()]
        protected TSqlEmptyStat(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return TSqlConstants.EmptyStat; }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, which matches SlotCount 1; any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(this.Semicolon);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount { get { return 1; } }

        public const string NodeName = "EmptyStat";
        static readonly Zenletia.Common.Nil InitToken;
        static NodeFactory factory;

        [ExcludeFromCodeCoverage()]
        public static Factory<TSqlEmptyStat, Builder> Factory
        {
            // The factory is created on the first access to this property and then reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage()]
        public TSqlEmptyStat Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlEmit emit = TSqlEmit.Instance;
            TSqlEmptyStat result = emit.CreateEmptyStat(this.Semicolon);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer to the single member and emits a new statement from the result.
            TSqlEmit emit = TSqlEmit.Instance;
            return emit.CreateEmptyStat(
                ctx.Apply(Semicolon));
        }

        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }

        static TSqlEmptyStat()
        {
            // Runs before the first instance is built, so every read of InitToken sees the
            // assigned value.
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage()]
        class NodeFactory : Factory<TSqlEmptyStat, TSqlEmptyStat.Builder>
        {
            protected override TSqlEmptyStat CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlEmptyStat(ref location);
            }

            protected override TSqlEmptyStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlEmptyStat(text);
            }

            public override TSqlEmptyStat.Builder CreateBuilder(TSqlEmptyStat node)
            {
                return new TSqlEmptyStat.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage()]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlEmptyStat>
        {
            /// <summary>
            /// Returned by the Serializer's Key property.
            /// </summary>
            const long uniqueKey = 639276723842485815L;

            [ExcludeFromCodeCoverage()]
            public override long Key
            {
                get { return uniqueKey; }
            }

            [ExcludeFromCodeCoverage()]
            protected override void WriteChildren(TSqlEmptyStat node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the single child that CreateObject reads back; the two must stay aligned.
                ctx.Write<SqlPunctuator>(node.Semicolon);
            }

            [ExcludeFromCodeCoverage()]
            protected override TSqlEmptyStat CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the unvalidated filler constructor, so a null read back is not
                // rejected here.
                return new TSqlEmptyStat((SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TSqlEmptyStat>
        {
            /// <summary>
            /// Nothing is copied from the origin, because the builder exposes no member setters.
            /// </summary>
            [ExcludeFromCodeCoverage()]
            public Builder(TSqlEmptyStat origin = null)
                : base(origin)
            {
            }

            [ExcludeFromCodeCoverage()]
            public override int TypeId
            {
                get { return TSqlConstants.EmptyStat; }
            }

            [ExcludeFromCodeCoverage()]
            protected override TSqlEmptyStat BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the result is a copy that keeps the origin's semicolon,
                    // tracked with the builder's token.
                    TSqlEmptyStat result = this.Origin.Copy(this.CopyTrackerToken);
                    return result;
                }
                else
                {
                    TSqlEmit emit = TSqlEmit.Instance;
                    try
                    {
                        // Without an origin, only the builder's comments are supplied, and
                        // TSqlEmit supplies the semicolon. Any ArgumentNullException is rethrown
                        // as the builder's missing-member exception.
                        return emit.EmptyStat(this.Comments);
                    }
                    catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
                }
            }
        }
    }
}

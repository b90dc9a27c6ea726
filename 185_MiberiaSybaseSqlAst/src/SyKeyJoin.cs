/*
 * Defines a join-type syntax-tree node with a single Key keyword child, whose partial grammar
 * element is the literal "KEY". Normal construction rejects a null keyword, while error-node
 * constructors hold only a location or raw text. Slot access, Copy, Replace and the serializer all
 * handle just that one child. Every constructor touches a static token taken from
 * SyLanguageServices, and the node reports SyLanguageServices.Instance as its language services.
 * The Builder has no editable members: it either copies an origin or asks SyEmit for a new node
 * with comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Sybase.Sql.Ast
{
    public class SyKeyJoin : SqlJoinType
    {
        public readonly SqlKeyword Key;
        public const string NodeName = "KeyJoin";
        /// <summary>
        /// Holds SyLanguageServices.InitToken. The constructors read it only for its side effect of
        /// forcing type initialization.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723919706575L;

        static SyKeyJoin()
        {
            // Reading SyLanguageServices.InitToken here means SyLanguageServices has initialized
            // before any SyKeyJoin instance exists.
            InitToken = SyLanguageServices.InitToken;
        }

        public override string GetPartialGrammarElement(IElementsContext context)
        {
            // The same fixed text is returned whatever the context holds.
            return "KEY";
        }

        /// <summary>
        /// MemberValidation either throws for a null key or returns true, so key passes through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyKeyJoin(SqlKeyword key)
            : this(MemberValidation(key) ? key : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword key)
        {
            string missing = key == null ? "Key" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SyKeyJoin must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SyKeyJoin(SqlKeyword key, int __filler)
            : base(0)
        {
            // The read is discarded, but it makes sure the static constructor, and through it
            // SyLanguageServices, has run.
            _ = InitToken;
            Key = key;
        }

        [ExcludeFromCodeCoverage]
        internal SyKeyJoin(SqlKeyword key, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(key) ? key : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SyKeyJoin(ref LocationInfo locationInfo, SqlKeyword key)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Key = key;
        }

        [ExcludeFromCodeCoverage]
        protected SyKeyJoin(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Error-node path: the token is still touched, but Key is left null.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SyKeyJoin(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SyKeyJoin(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SyKeyJoin(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SyConstants.KeyJoin; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only slot 0 exists, and it maps to Key, matching SlotCount of 1.
            if (index == 0)
            {
                return slot.Fill(Key);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SyKeyJoin, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SyKeyJoin Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy reuses the same Key keyword, then gets registered with the optional tracker
            // source.
            SyKeyJoin copy = SyEmit.Instance.CreateKeyJoin(Key);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SyEmit.Instance.CreateKeyJoin(ctx.Apply<SqlKeyword>(Key));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            // Ties this node to the Sybase language services instead of whatever the base type
            // reports.
            get { return SyLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyKeyJoin, Builder>
        {
            protected override SyKeyJoin CreateErrorNode(ref LocationInfo location)
            {
                return new SyKeyJoin(ref location);
            }

            protected override SyKeyJoin CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyKeyJoin(text);
            }

            public override Builder CreateBuilder(SyKeyJoin node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SyKeyJoin>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SyKeyJoin node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Key);
            }

            protected override SyKeyJoin CreateObject(SerializerContext ctx)
            {
                // The keyword goes through the filler constructor, so it is not null-checked on
                // deserialization.
                return new SyKeyJoin((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyKeyJoin>
        {
            public Builder(SyKeyJoin origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return SyConstants.KeyJoin; }
            }

            protected override SyKeyJoin BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // The builder has no members, so only Comments is passed. SyEmit supplies the
                    // keyword, and a null failure becomes a missing-member exception.
                    return SyEmit.Instance.KeyJoin(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

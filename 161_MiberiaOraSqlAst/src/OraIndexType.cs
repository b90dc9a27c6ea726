/*
 * Represents an index type node made of an index-type keyword, an IS keyword, and a choice between
 * a domain index clause and an XML index clause. MemberValidation checks all three members before
 * the valid-node constructors assign them, while the error constructors leave them unset. Slots,
 * serialization and Replace all visit the members in the same order: keyword, IS, then the choice.
 * Copy and the builder can change only the choice. Copy carries both keywords over from this node,
 * and a builder without an origin hands only the choice and its Comments to
 * OraEmit.Instance.IndexType.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Ora.Sql.Ast
{
    public class OraIndexType : OraIndexProperties
    {
        public const string NodeName = "IndexType";

        private const long uniqueKey = 639276723778357715L;

        public readonly OraKeyword Indextype;

        public readonly SqlKeyword Is;

        /// <summary>
        /// Copy treats a choice whose Kind is None as "no replacement", and validation treats a
        /// choice with a null Value as missing.
        /// </summary>
        public readonly Choice<OraDomainIndexClause, OraXMLIndexClause> DomainOrXmlClause;
        
        [ExcludeFromCodeCoverage]
        internal OraIndexType(OraKeyword indextype
            , SqlKeyword @is
            , Choice<OraDomainIndexClause, OraXMLIndexClause> domainOrXmlClause)
            : this(MemberValidation(indextype, @is, domainOrXmlClause) ? indextype : null, @is, domainOrXmlClause, default) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword indextype
            , SqlKeyword @is
            , Choice<OraDomainIndexClause, OraXMLIndexClause> domainOrXmlClause)
        {
            // Checks the members in order and reports only the first missing one. For example, a
            // non-null indextype with a null @is reports "Is" even when the choice is also empty.
            string argName = indextype == null ? "Indextype" : @is == null ? "Is" : domainOrXmlClause.Value == null ? "DomainOrXmlClause" : null;

            if (argName != null)
                throw new ArgumentNullException(argName, "OraIndexType must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraIndexType(OraKeyword indextype
            , SqlKeyword @is
            , Choice<OraDomainIndexClause, OraXMLIndexClause> domainOrXmlClause
            , int __filler)
            : base(0)
        {
            this.Indextype = indextype;
            this.Is = @is;
            this.DomainOrXmlClause = domainOrXmlClause;
        }

        [ExcludeFromCodeCoverage]
        internal OraIndexType(OraKeyword indextype
            , SqlKeyword @is
            , Choice<OraDomainIndexClause, OraXMLIndexClause> domainOrXmlClause
            , ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(indextype, @is, domainOrXmlClause) ? indextype : null, @is, domainOrXmlClause)
        { }

        [ExcludeFromCodeCoverage]
        protected OraIndexType(ref LocationInfo locationInfo
            , OraKeyword indextype
            , SqlKeyword @is
            , Choice<OraDomainIndexClause, OraXMLIndexClause> domainOrXmlClause)
            : base(ref locationInfo, false)
        {
            this.Indextype = indextype;
            this.Is = @is;
            this.DomainOrXmlClause = domainOrXmlClause;
        }

        [ExcludeFromCodeCoverage]
        protected OraIndexType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraIndexType(Sequence<PlainAtom> text)
            : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraIndexType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraIndexType(PlainAtom node)
            : base(node)
        { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.IndexType;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Indextype
                case 0: return slot.Fill(this.Indextype);
                // Is
                case 1: return slot.Fill(this.Is);
                // DomainOrXmlClause
                case 2: return DomainOrXmlClause.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        
        /// <summary>
        /// Creates the node factory.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraIndexType, OraIndexType.Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        public OraIndexType Copy(
            Choice<OraDomainIndexClause, OraXMLIndexClause> domainOrXmlClause = default,
            ICopyTrackerTokenSource trackerTokenSource = default
            )
        {
            // Only the choice can be replaced. Copy() keeps all three members, while Copy(c), with
            // c not of Kind None, swaps in c and keeps Indextype and Is.
            var newCopy = OraEmit.Instance.CreateIndexType(Indextype, Is, domainOrXmlClause.Kind == ChoiceKind.None ? DomainOrXmlClause : domainOrXmlClause);
            TrackCopy(newCopy, trackerTokenSource);
            return newCopy;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Applies ctx to each of the three children in slot order and builds a new node from
            // the results.
            return OraEmit.Instance.CreateIndexType(
                ctx.Apply(Indextype),
                ctx.Apply(Is),
                ctx.Apply(DomainOrXmlClause)
            );
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraIndexType, OraIndexType.Builder>
        {
            protected override OraIndexType CreateErrorNode(ref LocationInfo location)
            {
                return new OraIndexType(ref location);
            }
            protected override OraIndexType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraIndexType(text);
            }

            public override OraIndexType.Builder CreateBuilder(OraIndexType node)
            {
                return new OraIndexType.Builder(node);
            }
        }

        /// <summary>
        /// Serializes and deserializes the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraIndexType>
        {
            [ExcludeFromCodeCoverage]
            public override long Key => uniqueKey;

            /// <summary>
            /// Serializes the node's children.
            /// </summary>
            protected override void WriteChildren(
                OraIndexType node, SerializerContext ctx)
            {
                // Indextype
                ctx.Write(node.Indextype);
                // Is
                ctx.Write(node.Is);
                // DomainOrXmlClause
                node.DomainOrXmlClause.Serialize(ctx);
            }

            /// <summary>
            /// Creates a new node for deserialization.
            /// </summary>
            protected override OraIndexType CreateObject(
                SerializerContext ctx)
            {
                // Reads the children in the order they were written and uses the filler
                // constructor, which skips the null checks.
                return new OraIndexType(
                    // Indextype
                    (OraKeyword)ctx.Read(),
                    // Is
                    (SqlKeyword)ctx.Read(),
                    // DomainOrXmlClause
                    Choice<OraDomainIndexClause, OraXMLIndexClause>.Read(ctx),
                    default);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraIndexType>
        {
            public Builder(OraIndexType origin = default)
                : base(origin)
            {
                // Only the choice is taken from the origin; the builder holds no members for the
                // two keywords.
                if (origin != null)
                {
                    this.domainOrXmlClause = origin.DomainOrXmlClause;
                }
            }
        
            public override int TypeId => OraConstants.IndexType;

            Choice<OraDomainIndexClause, OraXMLIndexClause> domainOrXmlClause;
            ChoiceBuilder<OraDomainIndexClause, OraXMLIndexClause> domainOrXmlClauseBuilder;
            
            public ChoiceBuilder<OraDomainIndexClause, OraXMLIndexClause> DomainOrXmlClauseBuilder
            {
                // Created on first access from the current choice, so edits made through it start
                // from that value.
                get => domainOrXmlClauseBuilder ?? (domainOrXmlClauseBuilder = CreateChoiceBuilder<OraDomainIndexClause, OraXMLIndexClause>(domainOrXmlClause));
            }

            public Choice<OraDomainIndexClause, OraXMLIndexClause> DomainOrXmlClause
            {
                get => domainOrXmlClause; 
                set
                {
                    // The null check looks only at the choice's Value and applies only without an
                    // origin. Setting the choice clears any choice builder, so edits made through
                    // it earlier are dropped.
                    if (Origin == null && value.Value == null)
                        throw new ArgumentNullException(nameof(value), "DomainOrXmlClause value can't be null.");
                    domainOrXmlClause = value; SetModified();
                    domainOrXmlClauseBuilder = null;
                }
            }

            protected override OraIndexType BuildImpl()
            {
                // When a choice builder exists, the assignment inside the conditional stores its
                // result back into the field. Later reads of DomainOrXmlClause then return the
                // built choice rather than the value held before the edits.
                if (Origin != null)
                    return Origin.Copy(domainOrXmlClauseBuilder != null ? domainOrXmlClause = domainOrXmlClauseBuilder.Build() : domainOrXmlClause, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.IndexType(
                        // DomainOrXmlClause
                        domainOrXmlClauseBuilder != null ? domainOrXmlClause = domainOrXmlClauseBuilder.Build() : domainOrXmlClause,
                        Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised while creating the node, such as from a
                    // choice that was never set, is rethrown through GetMissingMemberException.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

} // end namespace

/*
 * Represents a parsed HELP JOIN INDEX statement as an immutable syntax-tree node. It adds a
 * required Join keyword to the Help, Index and Name children held by TdBaseHelpIndex. Unlike
 * TdHelpIndex, all four children are required. Validation, slot access, serialization and Replace
 * all use the order Help, Join, Index, Name. The Builder edits only the name, and overriding
 * CopyBaseHelpIndex lets code holding the base type copy this node as a TdHelpJoinIndex.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast
{
    /// <Keyword>
    /// TdHelpJoinIndex :=
    ///     TdHelp SqlKeyword''Index' SqlName
    /// 	|   ^^^^
    /// </Keyword>
    public class TdHelpJoinIndex : TdBaseHelpIndex, IT12DataAst
    {
        
        /// <Access Term="SqlKeyword">
        /// TdHelpJoinIndex :=
        ///     TdHelp SqlKeyword''Index' SqlName
        /// 	|  TdHelp 	   ^^^^^
        /// </Access>
        [Compound.After("Help")]
        public readonly SqlKeyword Join;

        /// <summary>
        /// Name constant. The numeric kind comes from TdConstants.HelpJoinIndex.
        /// </summary>
        public const string NodeName = "HelpJoinIndex";

        /// <summary>
        /// Validating entry point. MemberValidation runs within the this(...) arguments, so a null
        /// among the four children throws before the base constructor stores anything. The 0
        /// selects the raw overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdHelpJoinIndex(
            TdKeyword help,
            SqlKeyword join,
            SqlKeyword index,
            SqlName name
            ) : this(
            MemberValidation(help, join, index, name) ? help : null,
            join,
            index,
            name,
            0
            )
        {
        }

        /// <summary>
        /// Checks Help, Join, Index and Name in that order and reports the first null, so with both
        /// Join and Name null the exception names Join. It returns a bool only so it can appear
        /// inside a constructor-chain expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdKeyword help,
            SqlKeyword join,
            SqlKeyword index,
            SqlName name
            )
        {
            var missingMemberName = 
                help == null ? nameof(Help) :
                join == null ? nameof(Join) :
                index == null ? nameof(Index) :
                name == null ? nameof(Name) :
                null;
            if (missingMemberName != null)
                throw new System.ArgumentNullException(missingMemberName, "TdHelpJoinIndex must not contain null members.");
            return true;
        }

        /// <summary>
        /// Raw constructor. The base stores Help, Index and Name, and Join is assigned here
        /// afterwards. It makes no null checks, which lets the serializer rebuild nodes directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpJoinIndex(
            TdKeyword help,
            SqlKeyword join,
            SqlKeyword index,
            SqlName name,
            int __filler
            ) : base(
            help,
            index,
            name,
            0
            )
        {
            Join = join;
        }

        /// <summary>
        /// Validating constructor that also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdHelpJoinIndex(
            TdKeyword help,
            SqlKeyword join,
            SqlKeyword index,
            SqlName name,
            ref LocationInfo locationInfo
            ) : this(
            ref locationInfo,
            MemberValidation(help, join, index, name) ? help : null,
            join,
            index,
            name
            )
        {
        }

        /// <summary>
        /// Passes the location and the three shared children to the base, then sets Join.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpJoinIndex(
            ref LocationInfo locationInfo,
            TdKeyword help,
            SqlKeyword join,
            SqlKeyword index,
            SqlName name
            ) : base(
            ref locationInfo,
            help,
            index,
            name
            )
        {
            Join = join;
        }

        /// <summary>
        /// This and the error constructors below set no children, so Join stays unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpJoinIndex(
            ref LocationInfo locationInfo,
            bool isError
            ) : base(
            ref locationInfo,
            isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdHelpJoinIndex(
            Sequence<PlainAtom> text
            ) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdHelpJoinIndex(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdHelpJoinIndex(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.HelpJoinIndex;

        /// <summary>
        /// Slot order puts Join between Help and Index, matching the grammar and the
        /// Compound.After("Help") mark on the field. SlotCount is 4 to match, and any other index
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Help);
                case 1: return slot.Fill(Join);
                case 2: return slot.Fill(Index);
                case 3: return slot.Fill(Name);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Supplies error nodes and builders to generic parsing code, mirroring the NodeFactory in
        /// TdHelpIndex.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdHelpJoinIndex, Builder>
        {
            protected override TdHelpJoinIndex CreateErrorNode(ref LocationInfo location)
            {
                return new TdHelpJoinIndex(ref location);
            }

            protected override TdHelpJoinIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdHelpJoinIndex(text);
            }

            public override Builder CreateBuilder(TdHelpJoinIndex node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdHelpJoinIndex, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Serializer key for this class, distinct from the one in TdHelpIndex.
        /// </summary>
        const long uniqueKey = 639276723624060896L;

        /// <summary>
        /// Writes the four children and reads them back in the same order through the raw
        /// constructor. Join and Index are both SqlKeyword, so swapping them on one side only would
        /// silently exchange the two keywords on read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdHelpJoinIndex>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdHelpJoinIndex node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Help);
                ctx.Write(node.Join);
                ctx.Write(node.Index);
                ctx.Write(node.Name);
            }

            protected override TdHelpJoinIndex CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdHelpJoinIndex(
                    (TdKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0
                    );
            }
        }

        /// <summary>
        /// Lets callers that hold a TdBaseHelpIndex copy with a new name and still get a
        /// TdHelpJoinIndex, because it forwards to Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdBaseHelpIndex CopyBaseHelpIndex(SqlName name, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(name, trackerTokenSource);
        }

        /// <summary>
        /// Keeps the three keywords and replaces only Name. A null argument means keep the current
        /// name, so this method cannot clear it. The copy is recorded through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdHelpJoinIndex Copy(
            SqlName name = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            var copy = TdEmit.Instance.CreateHelpJoinIndex(
                Help,
                Join,
                Index,
                name ?? this.Name
                );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node after applying the replacer context to each child in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateHelpJoinIndex(ctx.Apply(Help),ctx.Apply(Join),ctx.Apply(Index),ctx.Apply(Name));
        }

        /// <summary>
        /// Editor for the name only. When building from an origin, Copy carries the keywords over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdHelpJoinIndex>
        {
            Member<SqlName> name;

            /// <summary>
            /// Unlike the TdHelpIndex builder, the name is copied without a presence check, since
            /// here it is a required member.
            /// </summary>
            public Builder(TdHelpJoinIndex origin = null) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId => TdConstants.HelpJoinIndex;
            /// <summary>
            /// Rejects null on assignment, so the property cannot clear a required child.
            /// </summary>
            public SqlName Name { get => name.Value; set => name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.name);
            }

            /// <summary>
            /// With an origin, it delegates to Copy, where a null member value keeps the origin's
            /// name. Otherwise TdEmit builds the node from the name and Comments. An
            /// ArgumentNullException from that call becomes the builder's missing-member exception.
            /// </summary>
            protected override TdHelpJoinIndex BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        name.GetValue(),
                        CopyTrackerToken
                        );
                try
                {
                    return TdEmit.Instance.HelpJoinIndex(
                        name.GetValue(),
                        Comments
                        );
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

/*
 * Represents a parsed HELP INDEX statement as an immutable syntax-tree node. It has two required
 * keyword children and three optional ones: the temporary marker, the name and the column list.
 * Nodes come from the validating constructors, the error constructors used by the node factory,
 * the serializer, Copy, Replace or the nested Builder, and each of these fills the same five
 * fields. GetSlot exposes the children to generic tree walkers by position, and the serializer
 * writes and reads them in that same order. The Builder edits only the three optional children,
 * then either copies an existing node or asks TdEmit for a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common;

namespace Miberia.T12Data.Sql.Ast
{
    /// <Keyword>
    /// TdHelpIndex := 'HELP' 'INDEX' TdTemporary? SqlName TdMultipleColumns?
    /// 	|   			^^^^
    /// </Keyword>
    public class TdHelpIndex : SqlStat, ISqlTopLevelStatement, IT12DataAst
    {
        
        /// <Access Term="TdKeyword">
        /// TdHelpIndex := 'HELP' 'INDEX' TdTemporary? SqlName TdMultipleColumns?
        /// 	|  ^^^^
        /// </Access>
        public readonly TdKeyword Help;

        /// <Access Term="SqlKeyword">
        /// TdHelpIndex := 'HELP' 'INDEX' TdTemporary? SqlName TdMultipleColumns?
        /// 	|  	  	  ^^^^^
        /// </Access>
        public readonly SqlKeyword Index;

        /// <Access Term="TdTemporary?">
        /// TdHelpIndex := 'HELP' 'INDEX' TdTemporary? SqlName TdMultipleColumns?
        /// 	|  	  	  	  	^^^^^^^^^^^^
        /// </Access>
        public readonly Option<TdTemporary> Temporary;

        /// <Access Term="SqlName">
        /// TdHelpIndex := 'HELP' 'INDEX' TdTemporary? SqlName TdMultipleColumns?
        /// 	|  	  	  	  	  	  	  ^^^^^^^
        /// </Access>
        public readonly Option<SqlName> Name;

        /// <Access Term="TdMultipleColumns?">
        /// TdHelpIndex := 'HELP' 'INDEX' TdTemporary? SqlName TdMultipleColumns?
        /// 	|  	  	  	  	  	  	  	  	  	^^^^^^^^^^^^^^^^^^^
        /// </Access>
        public readonly Option<TdMultipleColumns> Column;

        /// <summary>
        /// Public name constant. The numeric kind reported by AstType and by the Builder's TypeId
        /// comes from TdConstants.HelpIndex, not from this string.
        /// </summary>
        public const string NodeName = "HelpIndex";
        
        /// <summary>
        /// Every constructor reads this field, which forces the class's static initialization. That
        /// initialization reads TdLanguageServices.InitToken, so that type is initialized before
        /// any instance exists.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// Validating entry point. MemberValidation runs inside the constructor-chain arguments, so
        /// a null Help or Index throws before any field is set. The trailing 0 only selects the
        /// protected raw overload, and the three Option children are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdHelpIndex(
            TdKeyword help,
            SqlKeyword index,
            Option<TdTemporary> temporary,
            Option<SqlName> name,
            Option<TdMultipleColumns> column
            ) : this(
            MemberValidation(help, index) ? help : null,
            index,
            temporary,
            name,
            column,
            0
            )
        {
        }

        /// <summary>
        /// Returns true or throws. It is a bool only so it can sit in a ternary inside a this(...)
        /// call, where statements are not allowed. Help is tested first, so when both are null the
        /// exception names Help.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdKeyword help,
            SqlKeyword index
            )
        {
            var missingMemberName = 
                help == null ? nameof(Help) :
                index == null ? nameof(Index) :
                null;
            if (missingMemberName != null)
                throw new System.ArgumentNullException(missingMemberName, "TdHelpIndex must not contain null members.");
            return true;
        }

        /// <summary>
        /// Raw constructor that stores the children without any null checks. The serializer calls
        /// it directly, so deserialized nodes skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpIndex(
            TdKeyword help,
            SqlKeyword index,
            Option<TdTemporary> temporary,
            Option<SqlName> name,
            Option<TdMultipleColumns> column,
            int __filler
            ) : base(0)
        {
            _ = InitToken;
            Help = help;
            Index = index;
            Temporary = temporary;
            Name = name;
            Column = column;
        }

        /// <summary>
        /// Applies the same validation as the first constructor and also records the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdHelpIndex(
            TdKeyword help,
            SqlKeyword index,
            Option<TdTemporary> temporary,
            Option<SqlName> name,
            Option<TdMultipleColumns> column,
            ref LocationInfo locationInfo
            ) : this(
            ref locationInfo,
            MemberValidation(help, index) ? help : null,
            index,
            temporary,
            name,
            column
            )
        {
        }

        /// <summary>
        /// Passes false as the error flag, unlike the error constructor further down, which passes
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpIndex(
            ref LocationInfo locationInfo,
            TdKeyword help,
            SqlKeyword index,
            Option<TdTemporary> temporary,
            Option<SqlName> name,
            Option<TdMultipleColumns> column
            ) : base(
            ref locationInfo,
            false
            )
        {
            _ = InitToken;
            Help = help;
            Index = index;
            Temporary = temporary;
            Name = name;
            Column = column;
        }

        /// <summary>
        /// Location-only constructor with the error flag chosen by the caller. It sets no children,
        /// so the keywords stay null and the Options keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpIndex(
            ref LocationInfo locationInfo,
            bool isError
            ) : base(
            ref locationInfo,
            isError)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Error node built from raw text atoms and used by NodeFactory. Its children stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdHelpIndex(
            Sequence<PlainAtom> text
            ) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a source location, with the error flag fixed to true.
        /// NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdHelpIndex(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Wraps a single plain atom. Like the other non-validating constructors, it leaves every
        /// child unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHelpIndex(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.HelpIndex;

        /// <summary>
        /// Maps slot positions 0 to 4 to the children in grammar order. Required keywords fill the
        /// slot directly, while each optional child delegates to its Option's Fill. Any other index
        /// throws ArgumentException, so SlotCount must stay in step with these cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Help);
                case 1: return slot.Fill(Index);
                case 2: return Temporary.Fill(ref slot);
                case 3: return Name.Fill(ref slot);
                case 4: return Column.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Gives generic parsing code a way to create error nodes through the error constructors
        /// and a Builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdHelpIndex, Builder>
        {
            protected override TdHelpIndex CreateErrorNode(ref LocationInfo location)
            {
                return new TdHelpIndex(ref location);
            }

            protected override TdHelpIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdHelpIndex(text);
            }

            public override Builder CreateBuilder(TdHelpIndex node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first access of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdHelpIndex, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Returned as Serializer.Key to tie serialized data to this class. TdHelpJoinIndex uses
        /// its own value.
        /// </summary>
        const long uniqueKey = 639276723624059675L;

        /// <summary>
        /// Exported as a serializer delegate. WriteChildren and CreateObject must agree on order:
        /// two keywords, then the three Options in grammar order. CreateObject passes 0 to reach
        /// the non-validating constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdHelpIndex>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdHelpIndex node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Help);
                ctx.Write(node.Index);
                node.Temporary.Serialize(ctx);
                node.Name.Serialize(ctx);
                node.Column.Serialize(ctx);
            }

            protected override TdHelpIndex CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdHelpIndex(
                    (TdKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<TdTemporary>.Read(ctx),
                    Option<SqlName>.Read(ctx),
                    Option<TdMultipleColumns>.Read(ctx),
                    0
                    );
            }
        }

        /// <summary>
        /// Returns a new node that keeps Help and Index. For each nullable Option argument, null
        /// keeps this node's child, and any supplied Option, even an empty one, replaces it. For
        /// example, Copy(name: Option.New(x)) keeps Temporary and Column and swaps only Name. The
        /// copy is registered with TrackCopy using the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdHelpIndex Copy(
            Option<TdTemporary>? temporary = null,
            Option<SqlName>? name = null,
            Option<TdMultipleColumns>? column = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            var copy = TdEmit.Instance.CreateHelpIndex(
                Help,
                Index,
                temporary.HasValue ? temporary.Value : this.Temporary,
                name.HasValue ? name.Value : this.Name,
                column.HasValue ? column.Value : this.Column
                );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Mutable editor for the three optional children only. Help and Index cannot be set
        /// through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdHelpIndex>
        {
            Member<TdTemporary> temporary;
            Member<SqlName> name;
            Member<TdMultipleColumns> column;

            /// <summary>
            /// When seeded from a node, only children that are present are copied in, and an absent
            /// Option leaves its member unset.
            /// </summary>
            public Builder(TdHelpIndex origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Temporary.HasValue)
                        temporary.Value = origin.Temporary.Value;
                    if (origin.Name.HasValue)
                        name.Value = origin.Name.Value;
                    if (origin.Column.HasValue)
                        column.Value = origin.Column.Value;
                }
            }

            public override int TypeId => TdConstants.HelpIndex;
            public TdTemporary Temporary { get => temporary.Value; set => temporary.SetValue(value, this); }
            public TBuilder GetTemporaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdTemporary
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<TdTemporary, TNode, TBuilder>(factory, ref temporary);
            }
            public void SetTemporaryBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdTemporary
            {
                temporary.SetBuilder(builder, this);
            }
            /// <summary>
            /// The static lambda returns a reference to the builder's own field, so the proxy reads
            /// and writes that member in place.
            /// </summary>
            public MemberProxy<TdTemporary> GetTemporarySlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.temporary);
            }
            public SqlName Name { get => name.Value; set => name.SetValue(value, this); }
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
            public TdMultipleColumns Column { get => column.Value; set => column.SetValue(value, this); }
            public TBuilder GetColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdMultipleColumns
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<TdMultipleColumns, TNode, TBuilder>(factory, ref column);
            }
            /// <summary>
            /// Overload that uses the TdMultipleColumns factory, so callers get a
            /// TdMultipleColumns.Builder without supplying one.
            /// </summary>
            public TdMultipleColumns.Builder GetColumnBuilder()
            {
                return GetColumnBuilder(TdMultipleColumns.Factory);
            }
            public void SetColumnBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdMultipleColumns
            {
                column.SetBuilder(builder, this);
            }
            public MemberProxy<TdMultipleColumns> GetColumnSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.column);
            }

            /// <summary>
            /// With an origin, it wraps every member in Option.New before calling Copy. As a
            /// result, all three optional children come from the builder's state rather than
            /// falling back to the origin. Without an origin, TdEmit creates the node together with
            /// the builder's Comments. An ArgumentNullException on that path is rethrown as the
            /// builder's missing-member exception.
            /// </summary>
            protected override TdHelpIndex BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        Option.New(temporary.GetValue()),
                        Option.New(name.GetValue()),
                        Option.New(column.GetValue()),
                        CopyTrackerToken
                        );
                try
                {
                    return TdEmit.Instance.HelpIndex(
                        temporary.GetValue(),
                        name.GetValue(),
                        column.GetValue(),
                        Comments
                        );
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Rebuilds the node after passing each of the five children through the replacer context,
        /// in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateHelpIndex(ctx.Apply(Help),ctx.Apply(Index),ctx.Apply(Temporary),ctx.Apply(Name),ctx.Apply(Column));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
    }
}

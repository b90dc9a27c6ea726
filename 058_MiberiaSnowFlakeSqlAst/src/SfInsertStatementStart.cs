/*
 * Models the opening of a Snowflake INSERT statement as a syntax-tree node with a required INSERT
 * keyword and an optional OVERWRITE keyword, both held in readonly fields. The internal
 * constructors check the keyword and then chain to protected constructors that store the members.
 * The error constructors leave the members at their defaults. GetSlot exposes the children as
 * Insert then Overwrite, and the nested Serializer writes and reads them in that same order. The
 * Builder tracks OVERWRITE only as a nullable flag: BuildImpl either turns an origin node into a
 * new node through Copy or asks SfEmit for a fresh node. The lazily created NodeFactory supplies
 * error nodes and builders.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfInsertStatementStart : SqlInsertStatementStart
    {
        /// <summary>
        /// Required child; error nodes built by the error constructors leave it null.
        /// </summary>
        public readonly SqlKeyword Insert;
    
        /// <summary>
        /// Empty when the statement has no OVERWRITE keyword; Copy and Builder treat its presence
        /// as a true flag.
        /// </summary>
        public readonly Option<SqlKeyword> Overwrite;
    
        public const string NodeName = "InsertStatementStart";
    
        /// <summary>
        /// Each constructor reads this field, which makes the type's static initialization, and so
        /// the read of SfLanguageServices.InitToken, happen before any instance is set up.
        /// </summary>
        private static readonly Nil InitToken = SfLanguageServices.InitToken;
    
        private static NodeFactory factory;
    
        /// <summary>
        /// Key under which the Serializer identifies this node type; data written under one key is
        /// matched to this class only through the same value.
        /// </summary>
        private const long uniqueKey = 639276724022886098L;
    
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword insert)
        {
            String name = insert is null ? "Insert" : null;
            if (name != null)
                throw new ArgumentNullException(name, "SfInsertStatementStart must not contain null members.");
            return true;
        }
    
        [ExcludeFromCodeCoverage]
        internal SfInsertStatementStart(SqlKeyword insert, Option<SqlKeyword> overwrite) : this(MemberValidation(insert) ? insert : null, overwrite, 0)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected SfInsertStatementStart(SqlKeyword insert, Option<SqlKeyword> overwrite, int __filler) : base(0)
        {
            _ = InitToken;
            this.Insert = insert;
            this.Overwrite = overwrite;
        }
    
        [ExcludeFromCodeCoverage]
        internal SfInsertStatementStart(SqlKeyword insert, Option<SqlKeyword> overwrite, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(insert) ? insert : null, overwrite)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected SfInsertStatementStart(ref LocationInfo locationInfo, SqlKeyword insert, Option<SqlKeyword> overwrite) : base(ref locationInfo, isError: false)
        {
            _ = InitToken;
            this.Insert = insert;
            this.Overwrite = overwrite;
        }
    
        [ExcludeFromCodeCoverage]
        protected SfInsertStatementStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
    
        [ExcludeFromCodeCoverage]
        protected internal SfInsertStatementStart(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
    
        [ExcludeFromCodeCoverage]
        protected internal SfInsertStatementStart(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }
    
        [ExcludeFromCodeCoverage]
        protected SfInsertStatementStart(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.InsertStatementStart;
    
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Insert);
                case 1:
                    return this.Overwrite.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
    
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfInsertStatementStart>
        {
            public override long Key => SfInsertStatementStart.uniqueKey;
            
            protected override void WriteChildren(SfInsertStatementStart node, SerializerContext ctx)
            {
                ctx.Write(node.Insert);
                node.Overwrite.Serialize(ctx);
            }
    
            protected override SfInsertStatementStart CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a null Insert read from the stream is stored
                // without a check.
                return new SfInsertStatementStart((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SfInsertStatementStart, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        [ExcludeFromCodeCoverage]
        public SfInsertStatementStart Copy(
            bool? overwrite = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var node = SfEmit.Instance.CreateInsertStatementStart(
                this.Insert, 
                overwrite == null ? this.Overwrite : overwrite.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Overwrite : (Option<SqlKeyword>)Option.Empty
            );
            // Links the new node to this one through the given token source.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node through SfEmit, with each child passed through ctx.Apply so that
            // replacements inside it take effect.
            return SfEmit.Instance.CreateInsertStatementStart(ctx.Apply(this.Insert), ctx.Apply(this.Overwrite));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfInsertStatementStart, Builder>
        {
            protected override SfInsertStatementStart CreateErrorNode(ref LocationInfo location)
            {
                return new SfInsertStatementStart(ref location);
            }
    
            protected override SfInsertStatementStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfInsertStatementStart(text);
            }
    
            public override Builder CreateBuilder(SfInsertStatementStart node)
            { 
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfInsertStatementStart>
        {
            /// <summary>
            /// The flag is seeded only when the origin has OVERWRITE, so from an origin it is
            /// either true or null and never false; null makes Copy keep the origin's value.
            /// </summary>
            public Builder(SfInsertStatementStart origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.Overwrite.HasValue)
                        this.overwrite = origin.Overwrite.HasValue;
                    
                }
            }
    
            public override int TypeId => SfConstants.InsertStatementStart;
    
            bool? overwrite;
            public bool? Overwrite
            {
                get => overwrite;
                // SetModified records the change so that the builder knows it differs from its
                // origin.
                set
                {
                    this.overwrite = value;
                    SetModified();
                }
            }
    
            protected override SfInsertStatementStart BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(overwrite, CopyTrackerToken);
                } 
                
                try
                {
                    return SfEmit.Instance.InsertStatementStart(overwrite, this.Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw this.GetMissingMemberException(ane);
                }
            }
        }
    }
}

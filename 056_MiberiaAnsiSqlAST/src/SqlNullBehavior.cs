/*
 * Represents the NULL keyword as a JSON table behavior in the syntax tree, keeping that keyword as
 * its single child. Nodes are created by the validating internal constructors, by Copy and Replace
 * through SqlEmit.Instance, by the nested Builder, or by the Serializer. The Serializer writes and
 * reads the one keyword and rebuilds through the unvalidated filler constructor. GetSlot and
 * SlotCount expose that one child to generic traversal, and the static Factory property creates
 * its NodeFactory on first use.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using SnowFlake.Common.Script.Ast;
    
    public class SqlNullBehavior: SqlJsonTableBehaviorStart
    {
        /// <summary>
        /// Required child; only the error and text constructors leave it at its default.
        /// </summary>
        public readonly SqlKeyword Null;
        
        public const string NodeName = "NullBehavior";
        
        private static NodeFactory factory = null;
        private const long uniqueKey = 639276723485986116L;

        
        [ExcludeFromCodeCoverage]
        internal SqlNullBehavior(SqlKeyword @null) : this(MemberValidation(@null) ? @null : default(SqlKeyword), 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @null)
        {
            var invalidMember = @null == null ? "Null" : null;
            if (invalidMember != null)
            {
                throw new ArgumentNullException(invalidMember, "SqlNullBehavior must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected SqlNullBehavior(SqlKeyword @null, int __filler) : base(0)
        {
            this.Null = @null;
        }
        [ExcludeFromCodeCoverage]
        internal SqlNullBehavior(SqlKeyword @null, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@null) ? @null : default(SqlKeyword))
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlNullBehavior(ref LocationInfo locationInfo, SqlKeyword @null) : base(ref locationInfo, false)
        {
            this.Null = @null;
        }
        [ExcludeFromCodeCoverage]
        protected SqlNullBehavior(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlNullBehavior(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlNullBehavior(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlNullBehavior(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return SqlConstants.NullBehavior; } }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Null);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        
        [ExcludeFromCodeCoverage]
        public static Factory<SqlNullBehavior, SqlNullBehavior.Builder> Factory
        {
            get
            {
                return SqlNullBehavior.factory ?? (SqlNullBehavior.factory = new NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        public SqlNullBehavior Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateNullBehavior(this.Null);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from whatever the replacer returns for the keyword.
            return SqlEmit.Instance.CreateNullBehavior(ctx.Apply<SqlKeyword>(this.Null));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory<SqlNullBehavior, SqlNullBehavior.Builder>
        {
            protected override SqlNullBehavior CreateErrorNode(ref LocationInfo location)
            {
                return new SqlNullBehavior(ref location);
            }

            protected override SqlNullBehavior CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlNullBehavior(text);
            }

            public override SqlNullBehavior.Builder CreateBuilder(SqlNullBehavior node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlNullBehavior>
        {
            public override long Key
            {
                get
                {
                    return SqlNullBehavior.uniqueKey;
                }
            }
            protected override void WriteChildren(SqlNullBehavior node, SerializerContext ctx)
            {
                ctx.Write(node.Null);
            }
            protected override SqlNullBehavior CreateObject(SerializerContext ctx)
            {
                return new SqlNullBehavior((SqlKeyword)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlNullBehavior>
        {
            public Builder(SqlNullBehavior origin = null): base(origin)
            {

            }

            public override int TypeId { get { return SqlConstants.NullBehavior; } }

            protected override SqlNullBehavior BuildImpl()
            {
                // With an origin the node is copied, keeping the origin's keyword and passing the
                // copy tracker token.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin the node is emitted from the builder's Comments. An
                    // ArgumentNullException is turned into the builder's missing-member exception.
                    return SqlEmit.Instance.NullBehavior(this.Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw this.GetMissingMemberException(x);
                }
            }
        }
    }
}

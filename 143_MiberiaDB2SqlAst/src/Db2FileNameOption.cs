/*
 * Represents a DB2 importing option made of a FILENAME keyword followed by a SQL expression, as an
 * immutable tree node with two child slots. The validating constructors reject null children. The
 * filler-argument and error-node constructors skip that check, and the serializer uses the filler
 * one to rebuild nodes from a stream. Edits never mutate a node. Copy swaps the expression,
 * Replace rebuilds both children through a ReplacerContext, and the nested Builder either copies
 * an origin node or asks the shared Db2Emit instance for a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

// Miberia.DB2.Sql.Ast.Db2FileNameOption
namespace Miberia.DB2.Sql.Ast
{
    public class Db2FileNameOption: Db2ImportingOption
    {
        /// <summary>
        /// Both fields are assigned once in a constructor. After a validating constructor neither
        /// is null, but the error-node constructors leave both null.
        /// </summary>
        public readonly Db2Keyword /*readonly*/ FILENAME;
        public readonly Miberia.AnsiSql.AST.SqlExpr /*readonly*/ Name;
        public const string NodeName = "FileNameOption";
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned by Serializer.Key as the identifier the serializer uses for this node type.
        /// </summary>
        private const long uniqueKey = 639276723740377982L;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2FileNameOption(Db2Keyword fILENAME, Miberia.AnsiSql.AST.SqlExpr name)
            : this(MemberValidation(fILENAME, name) ? fILENAME : null, name, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword fILENAME, Miberia.AnsiSql.AST.SqlExpr name)
        {
            // Members are checked in field order and only the first null is reported. With both
            // arguments null, the exception names FILENAME.
            string memberErrors = null;
            if (fILENAME == null)
                memberErrors = "FILENAME";
            else if (name == null)
                memberErrors = "Name";
            if (memberErrors != null)
                throw new global::System.ArgumentNullException(memberErrors, "Db2FileNameOption must not contain null members.");
            return true;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2FileNameOption(Db2Keyword fILENAME, Miberia.AnsiSql.AST.SqlExpr name, int __filler)
            : base(0)
        {
            this.FILENAME = fILENAME;
            this.Name = name;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2FileNameOption(Db2Keyword fILENAME, Miberia.AnsiSql.AST.SqlExpr name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fILENAME, name) ? fILENAME : null, name)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2FileNameOption(ref LocationInfo locationInfo, Db2Keyword fILENAME, Miberia.AnsiSql.AST.SqlExpr name)
            : base(ref locationInfo, false)
        {
            this.FILENAME = fILENAME;
            this.Name = name;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2FileNameOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2FileNameOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2FileNameOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2FileNameOption(PlainAtom node)
            : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Db2Constants.FileNameOption;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.FILENAME);
            if (index == 1) return slot.Fill(this.Name);
            throw new ArgumentException("Index out of bounds");
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<Db2FileNameOption, Builder> Factory
        {
            get
            {
                // The factory is created on first access and kept in the static field, so later
                // reads return that same NodeFactory.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        // COPY METHOD
        public Miberia.DB2.Sql.Ast.Db2FileNameOption Copy(Miberia.AnsiSql.AST.SqlExpr name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Miberia.DB2.Sql.Ast.Db2FileNameOption copy = Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateFileNameOption(this.FILENAME, name == null ? this.Name : name);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply separately. The result is always whatever
            // CreateFileNameOption returns for the two applied children, even when neither
            // changed.
            return Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateFileNameOption(ctx.Apply(this.FILENAME), ctx.Apply(this.Name));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2FileNameOption, Builder>
        {
            protected override Db2FileNameOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2FileNameOption(ref location);
            }

            protected override Db2FileNameOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2FileNameOption(text);
            }

            public override Builder CreateBuilder(Db2FileNameOption node)
            {
                var builder = new Builder(node);
                return builder;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2FileNameOption>
        {
            public override long Key
            {
                get { return Db2FileNameOption.uniqueKey; }
            }

            protected override void WriteChildren(Db2FileNameOption node, SerializerContext ctx)
            {
                ctx.Write(node.FILENAME);
                ctx.Write(node.Name);
            }

            protected override Db2FileNameOption CreateObject(SerializerContext ctx)
            {
                // A null read passes both casts and is stored as is by the filler constructor. A
                // node of another type at either position makes the cast throw
                // InvalidCastException.
                var obj = new Db2FileNameOption((Db2Keyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
                return obj;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2FileNameOption>
        {
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> name;

            public Builder(Db2FileNameOption origin = null): base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get
                {
                    return Db2Constants.FileNameOption;
                }
            }

            // ENSURED OBLIGATORY VALUE (for-ctor-params)
            public Miberia.AnsiSql.AST.SqlExpr Name
            {
                get
                {
                    return this.name.Value;
                }
                // Null is refused here. The member can still be empty if it was never set, and
                // BuildImpl handles that case.
                set
                {
                    // ENSURED STRICT OBLIGATORY VALUE (for-ctor-params)
                    if (value == null)
                        throw new ArgumentNullException("value", "Name value can't be null.");
                    this.name.SetValue(value, this);
                }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // GetBuilder receives the name member by ref, so it can store a nested builder in
                // this builder's own field rather than in a copy of it.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlExpr
            {
                this.name.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlExpr>)builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetNameSlot()
            {
                // The ref-returning lambda gives the proxy access to the name field itself instead
                // of a copy of the member struct.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (Builder builder) => ref builder.name);
            }

            protected override Db2FileNameOption BuildImpl()
            {
                // With an origin, the result is a Copy of it. If name.GetValue() yields null, Copy
                // keeps the origin's expression.
                if (this.Origin != null) return this.Origin.Copy(this.name.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, Db2Emit builds the node with the collected Comments. Any
                    // ArgumentNullException raised there is replaced by the exception
                    // GetMissingMemberException returns.
                    return Miberia.DB2.Sql.Ast.Db2Emit.Instance.FileNameOption(this.name.GetValue(), Comments);
                }
                catch (ArgumentNullException ae)
                {
                    throw GetMissingMemberException(ae);
                }
            }
        }
    }
}

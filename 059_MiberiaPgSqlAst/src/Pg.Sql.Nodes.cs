/*
 * Defines three immutable PostgreSQL syntax-tree nodes: a USING clause with a method name, a WITH
 * clause holding a parenthesized, comma-separated list of storage parameters, and a WITHOUT clause
 * followed by a second keyword. Each node keeps its children as readonly fields and exposes them
 * in a fixed order through GetSlot and SlotCount. Rewriting works through Replace, Copy or a
 * nested Builder, and each of these produces a new node through PgEmit.Instance rather than
 * changing the existing one. Each node has a lazily created error-node factory and a serializer
 * exported through MEF, whose WriteChildren and CreateObject must handle children in the same
 * order.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Node for a USING keyword followed by a name; it implements several option and specification
    /// interfaces, so the same node type can appear in each of those positions of the tree.
    /// </summary>
    public class PgUsing : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, IPgAst, ISqlViewSpecification
    {
        /// <summary>
        /// Keyword token; Copy and the builder always keep the original one, and only Method can be
        /// swapped.
        /// </summary>
        public readonly SqlKeyword Using;
        /// <summary>
        /// Name that follows the keyword; the only child that Copy and the Builder allow to be
        /// replaced.
        /// </summary>
        public readonly SqlName Method;
        public const string NodeName = "Using";
        /// <summary>
        /// Never holds data of its own; instance constructors read it so that the static
        /// constructor, which copies PgLanguageServices.InitToken, is tied to the first
        /// construction of a node.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Identifier returned by the serializer's Key; it must stay distinct from the keys of
        /// other node serializers.
        /// </summary>
        private const long uniqueKey = 639276723731741949L;
        [ExcludeFromCodeCoverage]
        internal PgUsing(SqlKeyword @using, SqlName method) : this(MemberValidation(@using, method) ? @using : null, method, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @using, SqlName method)
        {
            // Reports the first null member in declaration order, so if both are null the
            // exception names the keyword and not "Method".
            string paramName = (@using == null) ? NodeName : (method == null) ? "Method" : null;
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "PgUsing must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PgUsing(SqlKeyword @using, SqlName method, int __filler) : base(0)
        {
            // Discarding the read still counts as access to the static field, which is why each
            // constructor repeats it.
            _ = InitToken;
            this.Using = @using;
            this.Method = method;
        }
        [ExcludeFromCodeCoverage]
        internal PgUsing(SqlKeyword @using, SqlName method, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@using, method) ? @using : null, method) { }
        [ExcludeFromCodeCoverage]
        protected PgUsing(ref LocationInfo locationInfo, SqlKeyword @using, SqlName method) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Using = @using;
            this.Method = method;
        }
        [ExcludeFromCodeCoverage]
        protected PgUsing(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal PgUsing(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal PgUsing(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected PgUsing(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.Using;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword and slot 1 the name; this order must match SlotCount and the
            // order in which the serializer writes.
            if (index == 0)
                return slot.Fill(Using);
            if (index == 1)
                return slot.Fill(Method);
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<PgUsing, Builder> Factory
        {
            get
            {
                // Created on first access and then cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        public PgUsing Copy(SqlName method = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateUsing(this.Using, method ?? this.Method);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context first, and a new node is emitted with
            // whatever the context returns.
            return PgEmit.Instance.CreateUsing(ctx.Apply(this.Using), ctx.Apply(this.Method));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return PgLanguageServices.Instance;
            }
        }
        /// <summary>
        /// Runs before the first construction or static member access, so InitToken is set before
        /// any constructor reads it.
        /// </summary>
        static PgUsing()
        {
            InitToken = PgLanguageServices.InitToken;
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgUsing, Builder>
        {
            protected override PgUsing CreateErrorNode(ref LocationInfo location)
            {
                return new PgUsing(ref location);
            }
            protected override PgUsing CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgUsing(text);
            }
            public override Builder CreateBuilder(PgUsing node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgUsing>
        {
            /// <summary>
            /// Written with the node so CreateObject for this type can be chosen on read.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(PgUsing node, SerializerContext ctx)
            {
                ctx.Write(node.Using);
                ctx.Write(node.Method);
            }
            protected override PgUsing CreateObject(SerializerContext ctx)
            {
                // Reads children in the order WriteChildren wrote them and uses the filler
                // constructor, so stored nodes are not checked for null again.
                return new PgUsing((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgUsing>
        {
            /// <summary>
            /// Wraps either a concrete name or a nested builder for it, so a caller may set the
            /// name directly or build it in place.
            /// </summary>
            private Member<SqlName> method;
            /// <summary>
            /// With an origin, the builder is seeded with that node's method, so an untouched build
            /// reproduces the same value.
            /// </summary>
            public Builder(PgUsing origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.method.Value = origin.Method;
                }
            }

            public override int TypeId { get { return PgConstants.Using; } }
            public SqlName Method
            {
                get
                {
                    return method.Value;
                }
                set
                {
                    // Nulls are rejected here; an unset member is instead reported at build time.
                    if (value == null)
                        throw new System.ArgumentNullException(nameof(value), "Method value can't be null.");
                    method.SetValue(value, this);
                }
            }
            public TBuilder GetMethodBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands out a nested builder for the method, passing the field by ref so the
                // member's state is updated in place.
                return GetBuilder(factory, ref method);
            }

            public void SetMethodBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                method.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetMethodSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's own member and not a copy.
                return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.method);
            }

            protected override PgUsing BuildImpl()
            {
                // The cast to object forces a reference comparison that no overloaded operator can
                // change; with an origin the node is rebuilt by Copy, keeping its keyword and
                // tracking the copy.
                if ((object)this.Origin != null)
                    return this.Origin.Copy(
                        method.GetValue(),
                        CopyTrackerToken);
                // Without an origin only the method and the collected comments are passed to the
                // emitter.
                try
                {
                    return PgEmit.Instance.Using(
                        method.GetValue(),
                        Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null argument raised while building is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
    /// <summary>
    /// Node for WITH followed by a parenthesized list of name/value storage parameters separated by
    /// commas.
    /// </summary>
    public class PgWithClause : PgWithTableOption
    {
        public readonly SqlKeyword With;
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Separated sequence: values alternate with comma tokens, and it takes up a single slot in
        /// GetSlot.
        /// </summary>
        public readonly Sequence<SqlNameExprValue, SqlComma> StorageParameters;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "WithClause";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723731744184L;
        [ExcludeFromCodeCoverage]
        internal PgWithClause(SqlKeyword @with, SqlPunctuator lpar, Sequence<SqlNameExprValue, SqlComma> storageParameters, SqlPunctuator rpar) : this(MemberValidation(@with, lpar, storageParameters, rpar) ? @with : null, lpar, storageParameters, rpar, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @with, SqlPunctuator lpar, Sequence<SqlNameExprValue, SqlComma> storageParameters, SqlPunctuator rpar)
        {
            // Checks run in source order, so for example a null Lpar with a null Rpar reports
            // "Lpar".
            string paramName = (@with == null) ? "With" : (lpar == null) ? "Lpar" : (storageParameters == null) ? "StorageParameters" : (rpar == null) ? "Rpar" : null;
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "PgWithClause must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PgWithClause(SqlKeyword @with, SqlPunctuator lpar, Sequence<SqlNameExprValue, SqlComma> storageParameters, SqlPunctuator rpar, int __filler) : base(0)
        {
            this.With = @with;
            this.Lpar = lpar;
            this.StorageParameters = storageParameters;
            this.Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        internal PgWithClause(SqlKeyword @with, SqlPunctuator lpar, Sequence<SqlNameExprValue, SqlComma> storageParameters, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@with, lpar, storageParameters, rpar) ? @with : null, lpar, storageParameters, rpar) { }
        [ExcludeFromCodeCoverage]
        protected PgWithClause(ref LocationInfo locationInfo, SqlKeyword @with, SqlPunctuator lpar, Sequence<SqlNameExprValue, SqlComma> storageParameters, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.With = @with;
            this.Lpar = lpar;
            this.StorageParameters = storageParameters;
            this.Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        protected PgWithClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PgWithClause(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PgWithClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PgWithClause(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.WithClause;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Four slots: keyword, open paren, the parameter list and close paren, matching
            // SlotCount.
            switch (index)
            {
            case 0:
                return slot.Fill(this.With);
            case 1:
                return slot.Fill(this.Lpar);
            case 2:
                // The sequence fills the slot itself rather than being stored as one child by
                // slot.Fill.
                return this.StorageParameters.Fill(ref slot);
            case 3:
                return slot.Fill(this.Rpar);
            default:
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<PgWithClause, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        public PgWithClause Copy(Sequence<SqlNameExprValue, SqlComma> storageParameters = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the parameter list can be replaced; keyword and both parentheses are reused,
            // and a null argument keeps the current list.
            var result = PgEmit.Instance.CreateWithClause(this.With, this.Lpar, storageParameters ?? this.StorageParameters, this.Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The generic Apply overload rewrites the separated sequence with both its element and
            // separator types.
            return PgEmit.Instance.CreateWithClause(ctx.Apply(this.With), ctx.Apply(this.Lpar), ctx.Apply<SqlNameExprValue, SqlComma>(this.StorageParameters), ctx.Apply(this.Rpar));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgWithClause, Builder>
        {
            protected override PgWithClause CreateErrorNode(ref LocationInfo location)
            {
                return new PgWithClause(ref location);
            }
            protected override PgWithClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgWithClause(text);
            }
            public override Builder CreateBuilder(PgWithClause node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgWithClause>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(PgWithClause node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Lpar);
                // The sequence serializes itself between the two parentheses, and CreateObject
                // reads it back at the same position with Sequence.Read.
                node.StorageParameters.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            protected override PgWithClause CreateObject(SerializerContext ctx)
            {
                // Reads in write order: keyword, open paren, sequence, close paren.
                return new PgWithClause((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlNameExprValue, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgWithClause>
        {
            /// <summary>
            /// Raw sequence, taken from the origin or from the StorageParameters setter.
            /// </summary>
            private Sequence<SqlNameExprValue, SqlComma> storageParameters;
            /// <summary>
            /// Created only on demand; null means no element-level edits are pending.
            /// </summary>
            private SequenceBuilder<SqlNameExprValue, SqlComma> storageParametersBuilder;
            public Builder(PgWithClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.storageParameters = origin.StorageParameters;
                }
            }

            public override int TypeId { get { return PgConstants.WithClause; } }
            public SequenceBuilder<SqlNameExprValue, SqlComma> StorageParametersBuilder
            {
                get 
                {
                    // The first access seeds a builder from the current sequence and later
                    // accesses reuse it, so edits made through it accumulate.
                    return storageParametersBuilder ?? (storageParametersBuilder = CreateSequenceBuilder(storageParameters));
                }
            }
            public Sequence<SqlNameExprValue, SqlComma> StorageParameters
            {
                get
                {
                    return storageParameters;
                }
                set
                {
                    // Marks the builder modified before a later Build.
                    storageParameters = value;
                    SetModified();
                    // Dropping the builder is required: otherwise BuildImpl would prefer the old
                    // builder's output and ignore the sequence just assigned.
                    storageParametersBuilder = null;
                }
            }

            protected override PgWithClause BuildImpl()
            {
                // The builder's output takes priority over the raw sequence; if neither was set
                // and there is no origin, null is passed on.
                if ((object)this.Origin != null)
                    return this.Origin.Copy(
                        storageParametersBuilder?.Build() ?? storageParameters,
                        CopyTrackerToken);
                try
                {
                    // Only the parameter list and comments go to the emitter; a null list raising
                    // ArgumentNullException becomes a missing-member error below.
                    return PgEmit.Instance.WithClause(storageParametersBuilder?.Build() ?? storageParameters, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
    /// <summary>
    /// Node for WITHOUT followed by one more PostgreSQL keyword; it has no replaceable child.
    /// </summary>
    public class PgWithOutClause : PgWithTableOption
    {
        public readonly SqlKeyword Without;
        public readonly PgKeyword Oids;
        public const string NodeName = "WithOutClause";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723731746047L;
        [ExcludeFromCodeCoverage]
        internal PgWithOutClause(SqlKeyword without, PgKeyword oids) : this(MemberValidation(without, oids) ? without : null, oids, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword without, PgKeyword oids)
        {
            // Checks Without first, so a node missing both reports "Without".
            string paramName = (without == null) ? "Without" : (oids == null) ? "Oids" : null;
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "PgWithOutClause must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PgWithOutClause(SqlKeyword without, PgKeyword oids, int __filler) : base(0)
        {
            this.Without = without;
            this.Oids = oids;
        }
        [ExcludeFromCodeCoverage]
        internal PgWithOutClause(SqlKeyword without, PgKeyword oids, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(without, oids) ? without : null, oids) { }
        [ExcludeFromCodeCoverage]
        protected PgWithOutClause(ref LocationInfo locationInfo, SqlKeyword without, PgKeyword oids) : base(ref locationInfo, false)
        {
            this.Without = without;
            this.Oids = oids;
        }
        [ExcludeFromCodeCoverage]
        protected PgWithOutClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PgWithOutClause(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PgWithOutClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PgWithOutClause(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.WithOutClause;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Without);
            if (index == 1)
                return slot.Fill(this.Oids);
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<PgWithOutClause, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        public PgWithOutClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copy takes no members to replace, so it always rebuilds from this node's own two
            // tokens.
            var result = PgEmit.Instance.CreateWithOutClause(this.Without, this.Oids);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both tokens pass through the replacer context, so a rewrite may still swap either
            // keyword.
            return PgEmit.Instance.CreateWithOutClause(ctx.Apply(this.Without), ctx.Apply(this.Oids));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgWithOutClause, Builder>
        {
            protected override PgWithOutClause CreateErrorNode(ref LocationInfo location)
            {
                return new PgWithOutClause(ref location);
            }
            protected override PgWithOutClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgWithOutClause(text);
            }
            public override Builder CreateBuilder(PgWithOutClause node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgWithOutClause>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(PgWithOutClause node, SerializerContext ctx)
            {
                ctx.Write(node.Without);
                ctx.Write(node.Oids);
            }
            protected override PgWithOutClause CreateObject(SerializerContext ctx)
            {
                // Casts assume the stream holds a SqlKeyword followed by a PgKeyword, as
                // WriteChildren wrote them.
                return new PgWithOutClause((SqlKeyword)ctx.Read(), (PgKeyword)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgWithOutClause>
        {
            public Builder(PgWithOutClause origin = null) : base(origin)
            {
            }

            public override int TypeId { get { return PgConstants.WithOutClause; } }

            protected override PgWithOutClause BuildImpl()
            {
                // With an origin, the build is a tracked copy of it.
                if ((object)this.Origin != null)
                    return this.Origin.Copy(
                        CopyTrackerToken);
                try
                {
                    // Without an origin only the comments are passed, so the emitter supplies both
                    // tokens.
                    return PgEmit.Instance.WithOutClause(Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

/*
 * Defines a Sybase SQL syntax-tree node for a table version name made of four optional parts: an
 * OLD keyword, an AS correlation name, a FINAL keyword and a second AS correlation name. Nodes
 * come from the parser-facing constructors, from Copy, from Replace or from the Builder, and those
 * paths go through SyEmit.Instance. Children are exposed through GetSlot in a fixed order: Old,
 * AsClause, Final, AsClause2. The Serializer writes and reads children in that same order. Builder
 * keeps the two keywords as nullable flags and the correlation names as members that may hold a
 * nested builder, then produces a node in BuildImpl.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Sql.Ast
{
    public class SyOldFinalTableVersionName : SyTableVersionName
    {
        /// <summary>
        /// Empty when OLD is absent. Slot 0, and the first child written by the serializer.
        /// </summary>
        public readonly Option<SqlKeyword> Old;
        /// <summary>
        /// Slot 1: the correlation name that follows OLD.
        /// </summary>
        public readonly Option<SqlAsCorrelationName> AsClause;
        public readonly Option<SqlKeyword> Final;
        /// <summary>
        /// Slot 3: the correlation name that follows FINAL.
        /// </summary>
        public readonly Option<SqlAsCorrelationName> AsClause2;
        public const string NodeName = "OldFinalTableVersionName";
        private static NodeFactory factory;
        /// <summary>
        /// Reported as Serializer.Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723919709645L;
    
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            // The error string stays null here, so the method falls through to return true.
            string error = null;

            if (error != null)
            {
              throw new ArgumentNullException(error, "SyOldFinalTableVersionName must not contain null members.");
            }
            return true;
        }
    
        [ExcludeFromCodeCoverage]
        internal SyOldFinalTableVersionName(Option<SqlKeyword> old, Option<SqlAsCorrelationName> asClause, Option<SqlKeyword> final, Option<SqlAsCorrelationName> asClause2) : this(MemberValidation() ? old : default, asClause, final, asClause2, 0) { }

        [ExcludeFromCodeCoverage]
        internal SyOldFinalTableVersionName(Option<SqlKeyword> old, Option<SqlAsCorrelationName> asClause, Option<SqlKeyword> final, Option<SqlAsCorrelationName> asClause2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? old : default, asClause, final, asClause2) { }

        [ExcludeFromCodeCoverage]
        protected SyOldFinalTableVersionName(Option<SqlKeyword> old, Option<SqlAsCorrelationName> asClause, Option<SqlKeyword> final, Option<SqlAsCorrelationName> asClause2, int __filler)
          :base(0)
        {
            this.Old = old;
            this.AsClause = asClause;
            this.Final = final;
            this.AsClause2 = asClause2;
        }
    
        [ExcludeFromCodeCoverage]
        protected SyOldFinalTableVersionName(ref LocationInfo locationInfo, Option<SqlKeyword> old, Option<SqlAsCorrelationName> asClause, Option<SqlKeyword> final, Option<SqlAsCorrelationName> asClause2)
          : base(ref locationInfo, false)
        {
            this.Old = old;
            this.AsClause = asClause;
            this.Final = final;
            this.AsClause2 = asClause2;
        }
    
        [ExcludeFromCodeCoverage]
        protected SyOldFinalTableVersionName(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal SyOldFinalTableVersionName(Sequence<PlainAtom> text)
          :base(text)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal SyOldFinalTableVersionName(ref LocationInfo locationInfo)
          :base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected SyOldFinalTableVersionName(PlainAtom node)
          :base(node)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType => SyConstants.OldFinalTableVersionName;
    
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return this.Old.Fill(ref slot);
                case 1:
                    return this.AsClause.Fill(ref slot);
                case 2:
                    return this.Final.Fill(ref slot);
                case 3:
                    return this.AsClause2.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
    
        [ExcludeFromCodeCoverage]
          protected override int SlotCount => 4;
    
        [ExcludeFromCodeCoverage]
        public new static Factory<SyOldFinalTableVersionName, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public SyOldFinalTableVersionName Copy(bool? old = null, Option<SqlAsCorrelationName>? asClause = null, bool? final = null, Option<SqlAsCorrelationName>? asClause2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SyOldFinalTableVersionName result = SyEmit.Instance.CreateOldFinalTableVersionName(
                old.HasValue ? (old.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Old : (Option<SqlKeyword>)Option.Empty) : this.Old,
                asClause.HasValue ? asClause.Value : this.AsClause,
                final.HasValue ? (final.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Final : (Option<SqlKeyword>)Option.Empty) : this.Final,
                asClause2.HasValue ? asClause2.Value : this.AsClause2);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over each child in slot order and builds a fresh node from
            // the results.
            return SyEmit.Instance.CreateOldFinalTableVersionName(
                ctx.Apply<SqlKeyword>(this.Old),
                ctx.Apply<SqlAsCorrelationName>(this.AsClause),
                ctx.Apply<SqlKeyword>(this.Final),
                ctx.Apply<SqlAsCorrelationName>(this.AsClause2));
        }
    
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyOldFinalTableVersionName, Builder>
        {
            protected override SyOldFinalTableVersionName CreateErrorNode(ref LocationInfo location)
            {
                return new SyOldFinalTableVersionName(ref location);
            }
            protected override SyOldFinalTableVersionName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyOldFinalTableVersionName(text);
            }
            public override Builder CreateBuilder(SyOldFinalTableVersionName node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SyOldFinalTableVersionName>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order must match the Read order in CreateObject, or fields would load into
            /// the wrong parts.
            /// </summary>
            protected override void WriteChildren(SyOldFinalTableVersionName node, SerializerContext ctx)
            {
                node.Old.Serialize(ctx);
                node.AsClause.Serialize(ctx);
                node.Final.Serialize(ctx);
                node.AsClause2.Serialize(ctx);
            }
            protected override SyOldFinalTableVersionName CreateObject(SerializerContext ctx)
            {
                // Reads the four options in the order they were written and uses the filler
                // constructor, so no validation or location is involved.
                return new SyOldFinalTableVersionName(
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlAsCorrelationName>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlAsCorrelationName>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyOldFinalTableVersionName>
        {
            /// <summary>
            /// Null means "leave as in origin", true means the keyword is present, and false means
            /// it is removed, matching Copy's bool? parameters.
            /// </summary>
            private bool? old;
            /// <summary>
            /// Holds either a finished SqlAsCorrelationName or a nested builder. BuildImpl prefers
            /// the builder.
            /// </summary>
            private Member<SqlAsCorrelationName> asClause;
            private bool? final;
            private Member<SqlAsCorrelationName> asClause2;
            public Builder(SyOldFinalTableVersionName origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    // old and final are set only when the origin has the keyword, and then they
                    // are always true. An absent keyword leaves them null, so Copy keeps the empty
                    // option.
                    if (origin.Old.HasValue)
                    {
                        this.old = origin.Old.HasValue;
                    }
                    if (origin.AsClause.HasValue)
                    {
                        this.asClause.Value = origin.AsClause.Value;
                    }
                    if (origin.Final.HasValue)
                    {
                        this.final = origin.Final.HasValue;
                    }
                    if (origin.AsClause2.HasValue)
                    {
                        this.asClause2.Value = origin.AsClause2.Value;
                    }
                }
            }
            public override int TypeId => SyConstants.OldFinalTableVersionName;
            public bool? Old
            {
                get { return old; }
                set
                {
                    this.old = value;
                    // SetModified records the change, because keyword flags are plain fields
                    // rather than Member values.
                    SetModified();
                }
            }
            public SqlAsCorrelationName AsClause
            {
                get { return this.asClause.Value; }
                set { this.asClause.SetValue(value, this);}
            }

            public TBuilder GetAsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsCorrelationName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the AS clause through the base helper, using the
                // given factory and the asClause member by reference.
                return this.GetBuilder<SqlAsCorrelationName, TNode, TBuilder>(factory, ref this.asClause);
            }

            public void SetAsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsCorrelationName
            {
                this.asClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAsCorrelationName> GetAsClauseSlot()
            {
                // The ref-returning lambda gives the proxy direct access to the asClause field
                // rather than to a copy of it.
                return CreateMemberProxy<Builder, SqlAsCorrelationName>(this, builder => ref builder.asClause);
            }
            public bool? Final
            {
                get { return final; }
                set
                {
                    this.final = value;
                    SetModified();
                }
            }
            public SqlAsCorrelationName AsClause2
            {
                get { return this.asClause2.Value; }
                set { this.asClause2.SetValue(value, this);}
            }

            public TBuilder GetAsClause2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsCorrelationName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlAsCorrelationName, TNode, TBuilder>(factory, ref this.asClause2);
            }

            public void SetAsClause2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsCorrelationName
            {
                this.asClause2.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAsCorrelationName> GetAsClause2Slot()
            {
                return CreateMemberProxy<Builder, SqlAsCorrelationName>(this, builder => ref builder.asClause2);
            }

            protected override SyOldFinalTableVersionName BuildImpl()
            {
                // When the builder started from a node, building goes through Copy so that
                // unchanged parts carry over and the copy is tracked with CopyTrackerToken.
                if (Origin != null)
                {
                    return Origin.Copy(
                        this.old,
                        Option.New(this.asClause.Builder?.Build() ?? this.asClause.Value),
                        this.final,
                        Option.New(this.asClause2.Builder?.Build() ?? this.asClause2.Value),
                        CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is built from scratch, and the builder's
                    // Comments are attached to it.
                    return SyEmit.Instance.OldFinalTableVersionName(
                        this.old,
                        this.asClause.Builder?.Build() ?? this.asClause.Value,
                        this.final,
                        this.asClause2.Builder?.Build() ?? this.asClause2.Value,
                        this.Comments);
                }
                catch (ArgumentNullException error)
                {
                    // A null required member in emission surfaces as the builder's missing-member
                    // exception instead.
                    throw GetMissingMemberException(error);
                }
            }
        }
    }
}

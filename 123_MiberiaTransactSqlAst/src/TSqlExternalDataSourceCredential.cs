/*
 * Models one credential option of an external data source as an immutable syntax node with three
 * children: a keyword, an equals operator and a name value. The public-facing constructors reject
 * null children before the protected constructors assign the fields. GetSlot, Replace and the
 * nested Serializer all walk the children in one fixed order. The nested Builder lets only Value
 * be changed. It produces a node either by copying an origin node or by calling TSqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    
    [ExcludeFromCodeCoverage]
    public partial class TSqlExternalDataSourceCredential : TSqlCompound, ITSqlExternalDataSourceOption
    {
        /// <summary>
        /// These are the children in source order. GetSlot, Replace, WriteChildren and CreateObject
        /// all rely on this order, so a reorder has to change all of them together.
        /// </summary>
        public readonly TSqlKeyword Credential;
        public readonly SqlOperator Equals;
        public readonly SqlName Value;

        public const string NodeName = "ExternalDataSourceCredential";

        /// <summary>
        /// A constructor initializer cannot hold statements, so the null check runs inside the
        /// ternary. MemberValidation either throws or returns true, and credential then passes
        /// through unchanged to the filler overload.
        /// </summary>
        internal TSqlExternalDataSourceCredential(TSqlKeyword credential, SqlOperator equals, SqlName value)
            : this(MemberValidation(credential, equals, value) ? credential : default(TSqlKeyword),equals,value, 0)
        {
        }

        /// <summary>
        /// Members are checked in declaration order and only the first null one is reported. For
        /// example, if credential is set but equals and value are null, the exception names Equals.
        /// </summary>
        private static bool MemberValidation(TSqlKeyword credential, SqlOperator equals, SqlName value)
        {
            var nullName = credential is null ? "Credential" :
                           equals is null ? "Equals" :
                           value is null ? "Value" :
                           default(string);

            if (nullName is object)
            {
                throw new ArgumentNullException(nullName, $"{nameof(TSqlExternalDataSourceCredential)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int only gives this overload its own signature apart from the validating one.
        /// It assigns the fields with no null check and passes 0 to the base.
        /// </summary>
        protected TSqlExternalDataSourceCredential(TSqlKeyword credential, SqlOperator equals, SqlName value, int __filler)
            : base(0)
        {
            Credential = credential;
            Equals = equals;
            Value = value;
        }

        /// <summary>
        /// The validation happens through the ternary in the same way as the other validating
        /// constructor. The location info is then handed to the protected constructor, which marks
        /// the node as not an error.
        /// </summary>
        internal TSqlExternalDataSourceCredential(TSqlKeyword credential, SqlOperator equals, SqlName value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(credential, equals, value) ? credential : default(TSqlKeyword), equals, value)
        {
        }

        protected TSqlExternalDataSourceCredential(ref LocationInfo locationInfo, TSqlKeyword credential, SqlOperator equals, SqlName value)
            : base(ref locationInfo, false)
        {
            Credential = credential;
            Equals = equals;
            Value = value;
        }

        protected TSqlExternalDataSourceCredential(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal TSqlExternalDataSourceCredential(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// This builds an error node at a location and leaves all three fields null. The factory's
        /// CreateErrorNode uses this overload and the Sequence one.
        /// </summary>
        protected internal TSqlExternalDataSourceCredential(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        protected TSqlExternalDataSourceCredential(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType => TSqlConstants.ExternalDataSourceCredential;

        /// <summary>
        /// The index must lie in 0..2, matching SlotCount of 3. Any other index throws
        /// ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0 : return slot.Fill(Credential);
                case 1 : return slot.Fill(Equals);
                case 2 : return slot.Fill(Value);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 3;
        
        static NodeFactory factory;
        /// <summary>
        /// The factory is created on first access and cached in the static field.
        /// </summary>
        public static new Factory<TSqlExternalDataSourceCredential, Builder> Factory => factory ?? (factory = new NodeFactory());
        private class NodeFactory : Factory<TSqlExternalDataSourceCredential, Builder>
        {
            protected override TSqlExternalDataSourceCredential CreateErrorNode(ref LocationInfo location) => new TSqlExternalDataSourceCredential(ref location);

            protected override TSqlExternalDataSourceCredential CreateErrorNode(Sequence<PlainAtom> text) => new TSqlExternalDataSourceCredential(text);

            public override Builder CreateBuilder(TSqlExternalDataSourceCredential node) => new Builder(node);
        }

        /// <summary>
        /// A null value argument keeps the current Value, so Copy() with no arguments rebuilds the
        /// same three children. Credential and Equals are always reused. The copy is passed to
        /// TrackCopy together with the optional token source.
        /// </summary>
        public TSqlExternalDataSourceCredential Copy(SqlName value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateExternalDataSourceCredential(Credential, Equals, value ?? Value);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// The context is applied to each child in slot order, and a new node is built from the
        /// results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateExternalDataSourceCredential(ctx.Apply(Credential), ctx.Apply(Equals), ctx.Apply(Value));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlExternalDataSourceCredential>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// CreateObject reads the children back in this exact order and casts each one, so the
            /// two methods must change together.
            /// </summary>
            protected override void WriteChildren(TSqlExternalDataSourceCredential node, SerializerContext ctx)
            {
                ctx.Write(node.Credential);
                ctx.Write(node.Equals);
                ctx.Write(node.Value);
            }

            /// <summary>
            /// This goes through the filler constructor, which assigns the read children without
            /// running MemberValidation.
            /// </summary>
            protected override TSqlExternalDataSourceCredential CreateObject(SerializerContext ctx) => new TSqlExternalDataSourceCredential(
                                                                                                            (TSqlKeyword) ctx.Read(),
                                                                                                            (SqlOperator) ctx.Read(),
                                                                                                            (SqlName) ctx.Read(), 0);
        }

        /// <summary>
        /// This is the value returned as the serializer's Key.
        /// </summary>
        new private const long uniqueKey = 639276723842123494L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlExternalDataSourceCredential>
        {
                /// <summary>
                /// Value is the only member this builder holds. Credential and Equals cannot be set
                /// through it.
                /// </summary>
                private BaseBuilder.Member<SqlName> value;

            public Builder(TSqlExternalDataSourceCredential origin = null)
                : base(origin)
            {
                // Value is seeded from the origin so that BuildImpl's Copy keeps it unless it is
                // replaced.
                if (origin is object)
                {
                        value.Value = origin.Value;
                }
            }

            public override int TypeId => TSqlConstants.ExternalDataSourceCredential;
        
        
            public SqlName Value
            {
                get => this.value.Value;
                set
                {
                    // The throw expression rejects null before SetValue runs.
                    this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
                }
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.value);

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => 
                this.value.SetBuilder(builder, this);
            public MemberProxy<SqlName> GetValueSlot() => CreateMemberProxy(this, static builder => ref builder.value);

            /// <summary>
            /// With an origin, the node is built by copying the origin, so Credential and Equals
            /// carry over. Without one, TSqlEmit is asked for a new node from Value and Comments,
            /// and any ArgumentNullException is rethrown as the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override TSqlExternalDataSourceCredential BuildImpl()
            {
                if (Origin is object)
                    return Origin.Copy(this.value.GetValue(), CopyTrackerToken);

                try { return TSqlEmit.Instance.ExternalDataSourceCredential(this.value.GetValue(), comments: Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}

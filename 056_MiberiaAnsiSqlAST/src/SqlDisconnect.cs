/*
 * Represents a statement node in the SQL syntax tree with a required keyword and two optional
 * children: a disconnect target and a USING clause. The internal constructors run MemberValidation
 * inside their constructor chains. The protected overloads, which take an extra int or a
 * LocationInfo, skip that check and serve the serializer and error recovery. GetSlot, the
 * Serializer and Replace all walk the members in the same order: keyword, target, USING. Edits go
 * through the nested Builder. It either copies an existing node through Copy or asks SqlEmit for a
 * new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
    public class SqlDisconnect
        : SqlStat
            , ISqlTopLevelStatement
            , SnowFlake.Common.Script.Ast.IScriptTopLevelElement
    {
        /// <summary>
        /// Required member, rejected when null by the validating constructors. The non-validating
        /// overloads assign it as given.
        /// </summary>
        public readonly SqlKeyword Disconnect;
        public readonly Option<SqlDisconnectObject> DisconnectObject;
        public readonly Option<SqlUsing> Using;

        /// <summary>
        /// Also passed as the parameter name of the ArgumentNullException in MemberValidation.
        /// </summary>
        public const string NodeName = "Disconnect";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723486262836L;

        /// <summary>
        /// Validation runs inside the this(...) argument, so a null keyword throws before any base
        /// constructor runs. The null branch of the conditional is never reached because
        /// MemberValidation either returns true or throws. The trailing 0 picks the non-validating
        /// overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDisconnect(SqlKeyword disconnect, Option<SqlDisconnectObject> disconnectObject, Option<SqlUsing> @using) : this(MemberValidation(disconnect) ? disconnect : null, disconnectObject, @using, 0)
        {
        }

        /// <summary>
        /// Returns true so it can sit inside a constructor initializer expression. The exception
        /// names NodeName rather than the argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword disconnect)
        {
            var __parent = disconnect == null ? NodeName : null;
            if (__parent != null)
            {
                throw new ArgumentNullException(__parent, "SqlDisconnect must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only separates this overload from the validating one. The Serializer
        /// calls it with 0, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDisconnect(SqlKeyword disconnect, Option<SqlDisconnectObject> disconnectObject, Option<SqlUsing> @using, int __filler)
            : base(0)
        {
            Disconnect = disconnect;
            DisconnectObject = disconnectObject;
            Using = @using;
        }

        /// <summary>
        /// Location-carrying form of the validating constructor. The check again runs before the
        /// base call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDisconnect(SqlKeyword disconnect, Option<SqlDisconnectObject> disconnectObject, Option<SqlUsing> @using, 
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(disconnect) ? disconnect : null, disconnectObject, @using)
        {
        }

        /// <summary>
        /// Passes isError false to the base, marking a normal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDisconnect(ref LocationInfo locationInfo, SqlKeyword disconnect, Option<SqlDisconnectObject> disconnectObject, Option<SqlUsing> @using)
            : base(ref locationInfo, false)
        {
            Disconnect = disconnect;
            DisconnectObject = disconnectObject;
            Using = @using;
        }

        /// <summary>
        /// Leaves every member at its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDisconnect(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, used by NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDisconnect(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a source location. It passes isError true and leaves the members unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDisconnect(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDisconnect(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.Disconnect;
            }
        }

        /// <summary>
        /// Index 0 is the keyword, 1 the target and 2 USING, matching SlotCount of 3. Any other
        /// index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((Atom)Disconnect);
                case 1: return DisconnectObject.Fill(ref slot);
                case 2: return Using.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Created on first access and cached in the static field, so later calls return the same
        /// NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlDisconnect, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlDisconnect Copy(Option<SqlDisconnectObject>? disconnectObject = null, Option<SqlUsing>? @using = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateDisconnect(Disconnect, disconnectObject ?? DisconnectObject, @using ?? Using);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes each member through ctx.Apply in slot order and builds a fresh node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDisconnect(
                ctx.Apply(Disconnect),
                ctx.Apply(DisconnectObject),
                ctx.Apply(Using)
               );
        }

        /// <summary>
        /// Supplies error nodes and builders to the generic Factory base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDisconnect, Builder>
        {
            protected override SqlDisconnect CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDisconnect(ref location);
            }

            protected override SqlDisconnect CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDisconnect(text);
            }

            public override Builder CreateBuilder(SqlDisconnect node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, keyed by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlDisconnect>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the keyword first, then the two Options. CreateObject must read them back in
            /// this same order.
            /// </summary>
            protected override void WriteChildren(SqlDisconnect node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Disconnect);
                node.DisconnectObject.Serialize(ctx);
                node.Using.Serialize(ctx);
            }

            /// <summary>
            /// Uses the int-filler constructor, so a null keyword read from the stream is not
            /// rejected here.
            /// </summary>
            protected override SqlDisconnect CreateObject(SerializerContext ctx)
            {
                return new SqlDisconnect(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlDisconnectObject>.Read(ctx),
                    Option<SqlUsing>.Read(ctx), 0
                );
            }
        }

        /// <summary>
        /// Holds only the optional members. The keyword has no setter here, so a node built from an
        /// Origin keeps the Origin's keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlDisconnect>
        {
            private Member<SqlDisconnectObject> disconnectObject = new Member<SqlDisconnectObject>(); // nullable
            private Member<SqlUsing> @using = new Member<SqlUsing>(); // nullable

            public Builder(SqlDisconnect origin = null)
                : base(origin)
            {
                // Only Options that carry a value are copied into the Members. The others stay
                // empty.
                if (origin != null)
                {
                    if (origin.DisconnectObject.HasValue)
                    {
                       disconnectObject.Value = origin.DisconnectObject.Value;
                    }
                    if (origin.Using.HasValue)
                    {
                       @using.Value = origin.Using.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.Disconnect; }
            }

            public SqlDisconnectObject DisconnectObject
            {
                get
                {
                    return disconnectObject.Value;
                }
                set
                {
                    disconnectObject.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets or creates a child builder for the target through the base GetBuilder. The
            /// field is passed by ref so it can be updated in place.
            /// </summary>
            public TBuilder GetDisconnectObjectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDisconnectObject
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDisconnectObject, TNode, TBuilder>(factory, ref this.disconnectObject);
            }

            /// <summary>
            /// Shortcut that uses the target's own default Factory.
            /// </summary>
            public SqlDisconnectObject.Builder GetDisconnectObjectBuilder()
            {
                return GetDisconnectObjectBuilder<SqlDisconnectObject, SqlDisconnectObject.Builder>(SqlDisconnectObject.Factory);
            }

            public void SetDisconnectObjectBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDisconnectObject
            {
                disconnectObject.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the field by ref, so writes through it land in this builder.
            /// </summary>
            public MemberProxy<SqlDisconnectObject> GetDisconnectObjectSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlDisconnectObject>(this, x => ref x.disconnectObject);
            }

            public SqlUsing Using
            {
                get
                {
                    return @using.Value;
                }
                set
                {
                    @using.SetValue(value, this);
                }
            }

            /// <summary>
            /// Same pattern as the target builder, applied to the USING member.
            /// </summary>
            public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlUsing
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlUsing, TNode, TBuilder>(factory, ref this.@using);
            }

            public SqlUsing.Builder GetUsingBuilder()
            {
                return GetUsingBuilder<SqlUsing, SqlUsing.Builder>(SqlUsing.Factory);
            }

            public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlUsing
            {
                @using.SetBuilder(builder, this);
            }

            public MemberProxy<SqlUsing> GetUsingSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlUsing>(this, x => ref x.@using);
            }

            /// <summary>
            /// A pending child builder takes precedence over a stored value. With an Origin, both
            /// Options are always passed to Copy non-null. The builder's state therefore replaces
            /// the Origin's members instead of falling back to them.
            /// </summary>
            protected override SqlDisconnect BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        Option.New(disconnectObject.Builder?.Build() ?? disconnectObject.Value),
                        Option.New(@using.Builder?.Build() ?? @using.Value),
                        CopyTrackerToken
                    );
                }

                // Without an Origin, a new node is made together with the builder's Comments. An
                // ArgumentNullException from SqlEmit becomes the base class's missing-member
                // exception.
                try
                {
                    return SqlEmit.Instance.Disconnect(
                        disconnectObject.Builder?.Build() ?? disconnectObject.Value,
                        @using.Builder?.Build() ?? @using.Value,
                        Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

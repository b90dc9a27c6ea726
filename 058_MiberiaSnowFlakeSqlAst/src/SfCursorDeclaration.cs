/*
 * Builds and holds an immutable syntax-tree node for a Snowflake cursor declaration made of a
 * name, a CURSOR keyword, an optional argument list, a FOR keyword and a query or result-set name.
 * The internal constructors reject null required members before any field is stored. The other
 * constructors make error nodes from a location or raw text. The nested Serializer writes and
 * reads the five children in the order GetSlot numbers them, and Copy and Replace rebuild nodes
 * through SfEmit. The nested Builder edits the name, arguments and query members, then copies its
 * origin node or emits a new one.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

#pragma warning disable IDE0063
#pragma warning disable IDE1006

namespace Miberia.SnowFlake.Sql.Ast {
    public class SfCursorDeclaration : SqlCompound, ISqlDeclarationItem, ISqlTopLevelStatement, IScriptTopLevelElement {
        public readonly SqlName Name;
        public readonly SqlKeyword Cursor;
        public readonly Option<SqlArgumentList> Arguments;
        public readonly SqlKeyword For;
        public readonly SqlCursorSetQueryOrName QueryOrResultsetName;

        public const string NodeName = "CursorDeclaration";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Key of the nested Serializer, tying serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276724022988960L;


        [ExcludeFromCodeCoverage]
        internal SfCursorDeclaration(
            SqlName name,
            SqlKeyword cursor,
            Option<SqlArgumentList> arguments,
            SqlKeyword @for,
            SqlCursorSetQueryOrName queryOrResultsetName)
        : this(MemberValidation(name, cursor, @for, queryOrResultsetName) ? name : null, cursor, arguments, @for, queryOrResultsetName, 0) {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlName name, SqlKeyword cursor, SqlKeyword @for, SqlCursorSetQueryOrName queryOrResultsetName) {
            // Members are checked in declaration order and only the first null one is reported: if
            // both cursor and @for are null, the exception's parameter name is "Cursor".
            string propName =
                name == null ? nameof(Name) :
                cursor == null ? nameof(Cursor) :
                @for == null ? nameof(For) :
                queryOrResultsetName == null ? nameof(QueryOrResultsetName) :
                null;
            if (propName != null)
                throw new System.ArgumentNullException(
                    propName, $"{nameof(SfCursorDeclaration)} must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected SfCursorDeclaration(
            SqlName name,
            SqlKeyword cursor,
            Option<SqlArgumentList> arguments,
            SqlKeyword @for,
            SqlCursorSetQueryOrName queryOrResultsetName,
            int __filler)
            : base( 0) {
            _ = InitToken;
            Name =  name;
            Cursor =  cursor;
            Arguments =  arguments;
            For =  @for;
            QueryOrResultsetName =  queryOrResultsetName;
        }


        [ExcludeFromCodeCoverage]
        internal SfCursorDeclaration(
            SqlName name,
            SqlKeyword cursor,
            Option<SqlArgumentList> arguments,
            SqlKeyword @for,
            SqlCursorSetQueryOrName queryOrResultsetName,
            ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(name, cursor, @for, queryOrResultsetName) ? name : null, cursor, arguments, @for, queryOrResultsetName) {}
        [ExcludeFromCodeCoverage]
        protected SfCursorDeclaration(
            ref LocationInfo locationInfo,
            SqlName name, SqlKeyword cursor, Option<SqlArgumentList> arguments, SqlKeyword @for, SqlCursorSetQueryOrName queryOrResultsetName)
        : base(ref locationInfo,  false) {
            _ = InitToken;
            Name =  name;
            Cursor =  cursor;
            Arguments =  arguments;
            For =  @for;
            QueryOrResultsetName =  queryOrResultsetName;
        }
        /// <summary>
        /// Error-node constructors set no members, so Name, Cursor, For and QueryOrResultsetName
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCursorDeclaration(
            ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken;
        }
        /// <summary>
        /// Used by NodeFactory to make an error node from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfCursorDeclaration(Sequence<PlainAtom> text)
            : base(text) {
            _ = InitToken;
        }
        /// <summary>
        /// Used by NodeFactory to make an error node at a location; isError is always true here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfCursorDeclaration(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError:true ) {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected SfCursorDeclaration(PlainAtom node)
            : base(node) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.CursorDeclaration;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Slot numbers follow source order: name, CURSOR, arguments, FOR, query. Arguments
            // fills the slot itself because it may be absent. Any index outside 0 to 4 throws,
            // matching SlotCount.
            switch (index) {
                case 0: return slot.Fill(Name);
                case 1: return slot.Fill(Cursor);
                case 2: return Arguments.Fill(ref slot);
                case 3: return slot.Fill(For);
                case 4: return slot.Fill(QueryOrResultsetName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfCursorDeclaration,SfCursorDeclaration.Builder> {
            protected override SfCursorDeclaration CreateErrorNode(ref LocationInfo location) {
                return new SfCursorDeclaration(ref location);
            }
            protected override SfCursorDeclaration CreateErrorNode(Sequence<PlainAtom> text) {
                return new SfCursorDeclaration(text);
            }
            public override SfCursorDeclaration.Builder CreateBuilder(SfCursorDeclaration node) {
                return new SfCursorDeclaration.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfCursorDeclaration> {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject. Arguments is written
            /// through Option's own Serialize so an absent list round-trips as absent.
            /// </summary>
            protected override void WriteChildren(SfCursorDeclaration node, SerializerContext ctx) {
                ctx.Write<SqlName>(node.Name);
                ctx.Write<SqlKeyword>(node.Cursor);
                node.Arguments.Serialize(ctx);
                ctx.Write<SqlKeyword>(node.For);
                ctx.Write<SqlCursorSetQueryOrName>(node.QueryOrResultsetName);
            }
            protected override SfCursorDeclaration CreateObject(SerializerContext ctx) {
                // C# evaluates arguments left to right, so the five reads happen in the order they
                // were written. The trailing 0 picks the protected constructor, which skips the
                // null checks.
                return new SfCursorDeclaration(
                    (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlArgumentList>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlCursorSetQueryOrName)ctx.Read(), 0);
            }
        }
        #region Factory constructor methods
#pragma warning disable 109
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SfCursorDeclaration,SfCursorDeclaration.Builder> Factory => factory ?? (factory = new NodeFactory());
#pragma warning restore 109
        #endregion
        #region General members. Constructor, Copy and Replace methods.
        /// <summary>
        /// Null or default parameters keep this node's current values: Copy(name: n) keeps
        /// Arguments and QueryOrResultsetName. Cursor and For are always taken from this node and
        /// cannot be changed here. TrackCopy links the new node to this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCursorDeclaration Copy(SqlName name = null, Option<SqlArgumentList>? arguments = default, SqlCursorSetQueryOrName queryOrResultsetName = default, ICopyTrackerTokenSource trackerTokenSource = default) {
            var newNode = SfEmit.Instance.CreateCursorDeclaration(name ?? Name, Cursor, arguments ?? Arguments, For, queryOrResultsetName ?? QueryOrResultsetName);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SfEmit.Instance.CreateCursorDeclaration(ctx.Apply<SqlName>(Name), ctx.Apply<SqlKeyword>(Cursor), ctx.Apply<SqlArgumentList>(Arguments), ctx.Apply<SqlKeyword>(For), ctx.Apply(QueryOrResultsetName));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        static SfCursorDeclaration() {
            // Copies the shared token from SfLanguageServices. Each instance constructor reads it
            // and discards the value.
            InitToken=SfLanguageServices.InitToken;
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<SfCursorDeclaration> {
            Member<SqlName> name;
            Member<SqlArgumentList> arguments;
            Member<SqlCursorSetQueryOrName> queryOrResultsetName;

            public Builder(SfCursorDeclaration origin = null) : base(origin) {
                // Arguments is copied only when the origin has one, so an absent list stays unset.
                if (origin != null) {
                    name.Value = origin.Name;
                    if(origin.Arguments.HasValue)
                        arguments.Value = origin.Arguments.Value;
                    queryOrResultsetName.Value = origin.QueryOrResultsetName;
                }
            }
            [ExcludeFromCodeCoverage]
            public override int TypeId => SfConstants.CursorDeclaration ;
            [ExcludeFromCodeCoverage]
            public SqlName Name {
                get { return name.Value; }
                // Null is rejected here, unlike the Arguments setter, since a cursor declaration
                // always needs a name.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null."), this); }
            } 

        /// <summary>
        /// Returns a nested builder for the name member, created with the given factory, so the
        /// name can be edited in place.
        /// </summary>
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode :  SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return GetBuilder(factory, ref name);
        }
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode :  SqlName {
            name.SetBuilder((IAstBuilder<SqlName>)builder, this);
        }
        /// <summary>
        /// The proxy reaches the member field by reference, so callers read and write the builder's
        /// own slot rather than a copy.
        /// </summary>
        public MemberProxy<SqlName> GetNameSlot()
            => CreateMemberProxy(this, (@this) => ref @this.name);
            
            [ExcludeFromCodeCoverage]
            public SqlArgumentList Arguments {
                get { return arguments.Value; }
                // Accepts null, which leaves the optional argument list absent.
                set {arguments.SetValue(value, this); }
            } 

        public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode :  SqlArgumentList
            where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return GetBuilder(factory, ref arguments);
        }
        /// <summary>
        /// Shortcut that uses SqlArgumentList.Factory for the nested builder.
        /// </summary>
        public SqlArgumentList.Builder GetArgumentsBuilder() => GetArgumentsBuilder( SqlArgumentList.Factory);
        public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode :  SqlArgumentList {
            arguments.SetBuilder((IAstBuilder<SqlArgumentList>)builder, this);
        }
        public MemberProxy<SqlArgumentList> GetArgumentsSlot()
            => CreateMemberProxy(this, (@this) => ref @this.arguments);
            [ExcludeFromCodeCoverage]
            public SqlCursorSetQueryOrName QueryOrResultsetName {
                get { return queryOrResultsetName.Value; }
                // Null is rejected, because the node needs either a query or a result-set name.
                set { queryOrResultsetName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(QueryOrResultsetName)} value can't be null."), this); }
            } 

        public TBuilder GetQueryOrResultsetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode :  SqlCursorSetQueryOrName
            where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return GetBuilder(factory, ref queryOrResultsetName);
        }
        /// <summary>
        /// Shortcut that uses SqlCursorSetQueryOrName.Factory for the nested builder.
        /// </summary>
        public SqlCursorSetQueryOrName.Builder GetQueryOrResultsetNameBuilder() => GetQueryOrResultsetNameBuilder( SqlCursorSetQueryOrName.Factory);
        public void SetQueryOrResultsetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode :  SqlCursorSetQueryOrName {
            queryOrResultsetName.SetBuilder((IAstBuilder<SqlCursorSetQueryOrName>)builder, this);
        }
        public MemberProxy<SqlCursorSetQueryOrName> GetQueryOrResultsetNameSlot()
            => CreateMemberProxy(this, (@this) => ref @this.queryOrResultsetName);
            [ExcludeFromCodeCoverage]
            protected override SfCursorDeclaration BuildImpl() {
                // With an origin, Copy keeps its keywords and records the copy through
                // CopyTrackerToken. Any member left unset falls back to the origin's value.
                if (Origin != null)
                    return Origin.Copy(
                        name.GetValue(), arguments: arguments.GetValue(), queryOrResultsetName.GetValue(),CopyTrackerToken);
                else {
                    try {
                        // The emitter takes name, query, arguments and comments in a different
                        // order from the constructors.
                        return SfEmit.Instance.CursorDeclaration(
                            name.GetValue(), queryOrResultsetName.GetValue(), arguments.GetValue(), Comments);
                    }
                    catch (System.ArgumentNullException ex) {
                        // A null required member is rethrown as the builder's missing-member
                        // error, so callers see which member was not set.
                        throw GetMissingMemberException(ex);
                    }
                }
            }

        }
        #endregion
    }
}

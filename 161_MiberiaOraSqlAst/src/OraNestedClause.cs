/*
 * Defines a syntax-tree table-reference node built on another table reference. It has five
 * required members (a table reference, a keyword named Nested, an identifier, a behaviour sequence
 * and a columns clause) and three optional ones held in Option wrappers. The internal constructors
 * reject nulls in the required members through MemberValidation; the serializer and the error-node
 * paths use constructors that assign without checks. GetSlot, the serializer and Replace all visit
 * the eight members in field order. A node is changed either by Copy, which keeps any member not
 * given, or by the nested Builder, which either copies its origin on Build or asks OraEmit to
 * create a new node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using AST = Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// The readonly fields are set only by constructors, so a changed node is always a new instance
    /// produced by Copy, Replace or the Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OraNestedClause : AnsiSql.AST.SqlTableReference, IOraAst
    {
        public readonly AnsiSql.AST.SqlTableReference TableRefence;
        public readonly AnsiSql.AST.SqlKeyword Nested;
        /// <summary>
        /// Copy and the Builder treat this as a flag: present means the Keyword.Path keyword, empty
        /// means absent.
        /// </summary>
        public readonly Option<AnsiSql.AST.SqlKeyword> Path;
        public readonly AnsiSql.AST.SqlIdent Identifier;
        public readonly Option<OraNestedIdentifierExt> Ext;
        public readonly Sequence<AnsiSql.AST.SqlJsonTableBehavior> EmptyErrorClause;
        public readonly AnsiSql.AST.SqlJsonTableColumnsClause ColumnsClause;
        public readonly Option<AnsiSql.AST.SqlAsCorrelationName> CorrelationName;


        public const string NodeName = "NestedClause";

        [ExcludeFromCodeCoverage]
        internal OraNestedClause(AnsiSql.AST.SqlTableReference tableRefence, AnsiSql.AST.SqlKeyword nested, Option<AnsiSql.AST.SqlKeyword> path, AnsiSql.AST.SqlIdent identifier, Option<OraNestedIdentifierExt> ext, Sequence<AnsiSql.AST.SqlJsonTableBehavior> emptyErrorClause, AnsiSql.AST.SqlJsonTableColumnsClause columnsClause, Option<AnsiSql.AST.SqlAsCorrelationName> correlationName) : this(MemberValidation(tableRefence, nested, identifier, emptyErrorClause, columnsClause) ? tableRefence : null, nested, path, identifier, ext, emptyErrorClause, columnsClause, correlationName, 0)
        {
            
        }

        /// <summary>
        /// Checks the required members in field order and names only the first null one. For
        /// example, with identifier and columnsClause both null the exception names Identifier. The
        /// Option members are structs and are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(AnsiSql.AST.SqlTableReference tableRefence, AnsiSql.AST.SqlKeyword nested, AnsiSql.AST.SqlIdent identifier, Sequence<AnsiSql.AST.SqlJsonTableBehavior> emptyErrorClause, AnsiSql.AST.SqlJsonTableColumnsClause columnsClause)
        {
            string member;
            if (tableRefence == null)
                member = "TableRefence";
            else if (nested == null)
                member = "Nested";
            else if (identifier == null)
                member = "Identifier";
            else if (emptyErrorClause == null)
                member = "EmptyErrorClause";
            else if (columnsClause == null)
                member = "ColumnsClause";
            else
                member = null;
            // Returning true lets callers use the result inside a constructor's argument list,
            // where only an expression is allowed.
            if (member != null)
                throw new ArgumentNullException(member, "OraNestedClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns members with no null check. The validating constructor reaches it after
        /// MemberValidation has passed, and the serializer calls it directly with whatever the
        /// stream supplies. The trailing int exists only to tell this overload apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNestedClause(AnsiSql.AST.SqlTableReference tableRefence, AnsiSql.AST.SqlKeyword nested, Option<AnsiSql.AST.SqlKeyword> path, AnsiSql.AST.SqlIdent identifier, Option<OraNestedIdentifierExt> ext, Sequence<AnsiSql.AST.SqlJsonTableBehavior> emptyErrorClause, AnsiSql.AST.SqlJsonTableColumnsClause columnsClause, Option<AnsiSql.AST.SqlAsCorrelationName> correlationName, int __filler) : base(0)
        {
            // Reading the static InitToken forces this class's static field initializer, and so
            // OraLanguageServices.InitToken, to be evaluated before the instance is used.
            _ = InitToken;
            TableRefence = tableRefence;
            Nested = nested;
            Path = path;
            Identifier = identifier;
            Ext = ext;
            EmptyErrorClause = emptyErrorClause;
            ColumnsClause = columnsClause;
            CorrelationName = correlationName;
        }

        /// <summary>
        /// Same check-then-assign path as the other internal constructor, but it carries the source
        /// location to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraNestedClause(AnsiSql.AST.SqlTableReference tableRefence, AnsiSql.AST.SqlKeyword nested, Option<AnsiSql.AST.SqlKeyword> path, AnsiSql.AST.SqlIdent identifier, Option<OraNestedIdentifierExt> ext, Sequence<AnsiSql.AST.SqlJsonTableBehavior> emptyErrorClause, AnsiSql.AST.SqlJsonTableColumnsClause columnsClause, Option<AnsiSql.AST.SqlAsCorrelationName> correlationName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableRefence, nested, identifier, emptyErrorClause, columnsClause) ? tableRefence : null, nested, path, identifier, ext, emptyErrorClause, columnsClause, correlationName)
        {
        }

        /// <summary>
        /// Passes false as isError, marking a regular node, unlike the location-only constructor
        /// below, which passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNestedClause(ref LocationInfo locationInfo, AnsiSql.AST.SqlTableReference tableRefence, AnsiSql.AST.SqlKeyword nested, Option<AnsiSql.AST.SqlKeyword> path, AnsiSql.AST.SqlIdent identifier, Option<OraNestedIdentifierExt> ext, Sequence<AnsiSql.AST.SqlJsonTableBehavior> emptyErrorClause, AnsiSql.AST.SqlJsonTableColumnsClause columnsClause, Option<AnsiSql.AST.SqlAsCorrelationName> correlationName) : base(ref locationInfo, false)
        {
            _ = InitToken;
            TableRefence = tableRefence;
            Nested = nested;
            Path = path;
            Identifier = identifier;
            Ext = ext;
            EmptyErrorClause = emptyErrorClause;
            ColumnsClause = columnsClause;
            CorrelationName = correlationName;
        }

        /// <summary>
        /// Lets a derived class choose the error flag itself. No members are assigned, so reference
        /// members stay null and Options stay empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNestedClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text; no members are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraNestedClause(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory to build an error node that holds only a location, with isError set
        /// to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraNestedClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraNestedClause(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Shares the NestedClause constant with Builder.TypeId, so nodes and builders report the
        /// same type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.NestedClause;

        /// <summary>
        /// Index 0 to 7 follows field order. Option and Sequence members fill the slot through
        /// their own Fill, which decides what an empty value contributes. Adding a member needs a
        /// new case here, a matching SlotCount, and the same position in the serializer and in
        /// Replace.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(TableRefence);
                case 1:
                    return slot.Fill(Nested);
                case 2:
                    return Path.Fill(ref slot);
                case 3:
                    return slot.Fill(Identifier);
                case 4:
                    return Ext.Fill(ref slot);
                case 5:
                    return EmptyErrorClause.Fill(ref slot);
                case 6:
                    return slot.Fill(ColumnsClause);
                case 7:
                    return CorrelationName.Fill(ref slot);
                default:
                    // Any index outside 0 to 7 ends up here.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 8;

        /// <summary>
        /// Builds error nodes from a location or from text, and creates Builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraNestedClause, Builder>
        {
            protected override OraNestedClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraNestedClause(ref location);
            }
            protected override OraNestedClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraNestedClause(text);
            }
            public override Builder CreateBuilder(OraNestedClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Found through the MEF export of ISerializerDelegate. Key tells this node type's records
        /// apart from those of other node types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : AST.Compound.CompoundSerializer<OraNestedClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly, because the
            /// reads are positional and cast each value to the type expected at that position.
            /// </summary>
            protected override void WriteChildren(OraNestedClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.TableRefence);
                ctx.Write(node.Nested);
                node.Path.Serialize(ctx);
                ctx.Write(node.Identifier);
                node.Ext.Serialize(ctx);
                node.EmptyErrorClause.Serialize(ctx);
                ctx.Write(node.ColumnsClause);
                node.CorrelationName.Serialize(ctx);
            }

            /// <summary>
            /// The trailing 0 selects the unvalidated constructor, so required members read as null
            /// are not rejected here.
            /// </summary>
            protected override OraNestedClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraNestedClause(
                    (AnsiSql.AST.SqlTableReference)ctx.Read(), (AnsiSql.AST.SqlKeyword)ctx.Read(), AST.Option<AnsiSql.AST.SqlKeyword>.Read(ctx), (AnsiSql.AST.SqlIdent)ctx.Read(), AST.Option<OraNestedIdentifierExt>.Read(ctx), AST.Sequence<AnsiSql.AST.SqlJsonTableBehavior>.Read(ctx), (AnsiSql.AST.SqlJsonTableColumnsClause)ctx.Read(), AST.Option<AnsiSql.AST.SqlAsCorrelationName>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// The NodeFactory is created on first access and cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraNestedClause, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;

        /// <summary>
        /// A null argument or a default argument means "keep the current value", so Copy cannot set
        /// a required member to null. Nested is not a parameter and is always kept. For the Option
        /// parameters, a supplied Option, even an empty one, replaces the current value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraNestedClause Copy(
    AnsiSql.AST.SqlTableReference tableRefence = null,
    bool? path = default,
    AnsiSql.AST.SqlIdent identifier = null,
    Option<OraNestedIdentifierExt>? ext = default,
    Sequence<AnsiSql.AST.SqlJsonTableBehavior> emptyErrorClause = null,
    AnsiSql.AST.SqlJsonTableColumnsClause columnsClause = null,
    Option<AnsiSql.AST.SqlAsCorrelationName>? correlationName = default,
    ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Path is traced as follows: null keeps Path; true stores the Keyword.Path keyword;
            // false stores an empty Option. For example, Copy(path: false) on a node with PATH
            // gives the same node without it.
            var ret = OraEmit.Instance.CreateNestedClause(
            tableRefence ?? TableRefence,
            Nested,
            path.HasValue ? path.Value ? (Option<AnsiSql.AST.SqlKeyword>)(AnsiSql.AST.SqlKeyword)AnsiSql.AST.Keyword.Path : (Option<AnsiSql.AST.SqlKeyword>)Option.Empty : Path,
            identifier ?? Identifier,
            ext.HasValue ? ext.Value : Ext,
            emptyErrorClause ?? EmptyErrorClause,
            columnsClause ?? ColumnsClause,
            correlationName.HasValue ? correlationName.Value : CorrelationName);
            // Records the new node against this one through the optional token source before
            // returning it.
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// Runs the context over every member in slot order and builds a fresh node from the
        /// results, including the Option and Sequence members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
          return OraEmit.Instance.CreateNestedClause(
          ctx.Apply(TableRefence),
          ctx.Apply(Nested),
          ctx.Apply(Path),
          ctx.Apply(Identifier),
          ctx.Apply(Ext),
          ctx.Apply(EmptyErrorClause),
          ctx.Apply(ColumnsClause),
          ctx.Apply(CorrelationName));
        }

        /// <summary>
        /// Collects member values or child builders. On Build it either copies Origin, keeping
        /// unset members, or creates a new node. Nested has no field here: a copy keeps the
        /// origin's Nested, and a new node is built without one being passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraNestedClause>
        {
            /// <summary>
            /// Each Member wrapper holds either a value or a child builder. When both exist,
            /// BuildImpl prefers the child builder's result.
            /// </summary>
            Member<AnsiSql.AST.SqlTableReference> tableRefence;
            bool? path;
            AnsiSql.AST.SqlIdent identifier;
            Member<OraNestedIdentifierExt> ext;
            Member<AnsiSql.AST.SqlJsonTableColumnsClause> columnsClause;
            Member<AnsiSql.AST.SqlAsCorrelationName> correlationName;

            /// <summary>
            /// Option members are copied only when present, so an empty Option leaves the builder
            /// field at its default.
            /// </summary>
            public Builder(OraNestedClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    tableRefence.Value = origin.TableRefence;
                    // Inside the check HasValue is always true, so path becomes true; without PATH
                    // it stays null, which Copy reads as "keep".
                    if (origin.Path.HasValue)
                        path = origin.Path.HasValue;
                    identifier = origin.Identifier;
                    if (origin.Ext.HasValue)
                        ext.Value = origin.Ext.Value;
                    emptyErrorClause = origin.EmptyErrorClause;
                    columnsClause.Value = origin.ColumnsClause;
                    if (origin.CorrelationName.HasValue)
                        correlationName.Value = origin.CorrelationName.Value;
                }
            }

            public override int TypeId => OraConstants.NestedClause;

            public AnsiSql.AST.SqlTableReference TableRefence
            {
                get => tableRefence.Value;
                // Null is rejected even when an Origin exists, because a required member cannot be
                // cleared.
                set => tableRefence.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(TableRefence)} value can't be null."), this);
            }
            /// <summary>
            /// Gets or creates a child builder for this member through the given factory. The built
            /// result then takes precedence over the stored value in BuildImpl.
            /// </summary>
            public TBuilder GetTableRefenceBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)where TNode : AnsiSql.AST.SqlTableReference where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
             =>  GetBuilder(factory, ref tableRefence);

            public void SetTableRefenceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: AnsiSql.AST.SqlTableReference => tableRefence.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public AST.MemberProxy<AnsiSql.AST.SqlTableReference> GetTableRefenceSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's own storage.
                return CreateMemberProxy(this, static buildr => ref buildr.tableRefence);
            }

            public bool? Path
            {
                get => path;
                set
                {
                    path = value;
                    SetModified();
                }
            }

            public AnsiSql.AST.SqlIdent Identifier
            {
                get => identifier;
                set
                {
                    // Null is rejected only without an Origin. With one, null is allowed and Copy
                    // then keeps the origin's Identifier.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), $"{nameof(Identifier)} value can't be null.");
                    identifier = value;
                    SetModified();
                }
            }

            public OraNestedIdentifierExt Ext
            {
                get => ext.Value;
                // Accepts null because Ext is optional.
                set => ext.SetValue(value, this);
            }
            public TBuilder GetExtBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)where TNode : OraNestedIdentifierExt where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
             =>  GetBuilder(factory, ref ext);

            public void SetExtBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OraNestedIdentifierExt => ext.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public AST.MemberProxy<OraNestedIdentifierExt> GetExtSlot()
            {
                return CreateMemberProxy(this, static buildr => ref buildr.ext);
            }

            /// <summary>
            /// The plain sequence and its lazily created builder are alternatives. When the builder
            /// exists, BuildImpl uses its result instead of this field.
            /// </summary>
            Sequence<AnsiSql.AST.SqlJsonTableBehavior> emptyErrorClause;
            SequenceBuilder<AnsiSql.AST.SqlJsonTableBehavior> emptyErrorClauseBuilder;
            /// <summary>
            /// The first access seeds the sequence builder from the current sequence. Later edits
            /// go to the builder.
            /// </summary>
            public SequenceBuilder<AnsiSql.AST.SqlJsonTableBehavior> EmptyErrorClauseBuilder => emptyErrorClauseBuilder ?? (emptyErrorClauseBuilder = CreateSequenceBuilder(emptyErrorClause));
            public Sequence<AnsiSql.AST.SqlJsonTableBehavior> EmptyErrorClause
            {
                get => emptyErrorClause;
                set
                {
                    emptyErrorClause = value;
                    SetModified();
                    // Dropping the builder makes the value just set win in BuildImpl; otherwise an
                    // earlier builder's result would override it.
                    emptyErrorClauseBuilder = null;
                }
            }
            public AnsiSql.AST.SqlJsonTableColumnsClause ColumnsClause
            {
                get => columnsClause.Value;
                set => columnsClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ColumnsClause)} value can't be null."), this);
            }
            public TBuilder GetColumnsClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)where TNode : AnsiSql.AST.SqlJsonTableColumnsClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
             =>  GetBuilder(factory, ref columnsClause);

            /// <summary>
            /// Shorthand for the generic overload that uses the columns clause's own Factory.
            /// </summary>
            public AnsiSql.AST.SqlJsonTableColumnsClause.Builder GetColumnsClauseBuilder()
            {
                return GetColumnsClauseBuilder(AnsiSql.AST.SqlJsonTableColumnsClause.Factory);
            }

            public void SetColumnsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: AnsiSql.AST.SqlJsonTableColumnsClause => columnsClause.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public AST.MemberProxy<AnsiSql.AST.SqlJsonTableColumnsClause> GetColumnsClauseSlot()
            {
                return CreateMemberProxy(this, static buildr => ref buildr.columnsClause);
            }

            public AnsiSql.AST.SqlAsCorrelationName CorrelationName
            {
                get => correlationName.Value;
                // Accepts null because CorrelationName is optional.
                set => correlationName.SetValue(value, this);
            }
            public TBuilder GetCorrelationNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)where TNode : AnsiSql.AST.SqlAsCorrelationName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
             =>  GetBuilder(factory, ref correlationName);

            public void SetCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: AnsiSql.AST.SqlAsCorrelationName => correlationName.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public AST.MemberProxy<AnsiSql.AST.SqlAsCorrelationName> GetCorrelationNameSlot()
            {
                return CreateMemberProxy(this, static buildr => ref buildr.correlationName);
            }

            /// <summary>
            /// For every member, a child builder's result is preferred, and the stored value is
            /// used otherwise.
            /// </summary>
            protected override OraNestedClause BuildImpl()
            {
                // Ext and CorrelationName are always passed as a supplied Option. Copy therefore
                // replaces them with whatever the builder holds instead of falling back to the
                // origin.
                if (Origin != null)
                    return Origin.Copy(
                        tableRefence.GetValue(),
                        path,
                        identifier,
                        Option.New(((IBuilder<OraNestedIdentifierExt>)ext.Builder)?.Build() ?? ext.Value),
                        ((AST.BaseBuilder<Sequence<AnsiSql.AST.SqlJsonTableBehavior>>)emptyErrorClauseBuilder)?.Build() ?? emptyErrorClause,
                        ((IBuilder<AnsiSql.AST.SqlJsonTableColumnsClause>)columnsClause.Builder)?.Build() ?? columnsClause.Value,
                        Option.New(((IBuilder<AnsiSql.AST.SqlAsCorrelationName>)correlationName.Builder)?.Build() ?? correlationName.Value),
                        CopyTrackerToken);
                // Without an origin, OraEmit builds the node, taking identifier before path, plus
                // the builder's Comments.
                try
                {
                return OraEmit.Instance.NestedClause(
                tableRefence.GetValue(),
                identifier,
                path,
                ((IBuilder<OraNestedIdentifierExt>)ext.Builder)?.Build() ?? ext.Value,
                ((AST.BaseBuilder<Sequence<AnsiSql.AST.SqlJsonTableBehavior>>)emptyErrorClauseBuilder)?.Build() ?? emptyErrorClause,
                ((IBuilder<AnsiSql.AST.SqlJsonTableColumnsClause>)columnsClause.Builder)?.Build() ?? columnsClause.Value,
                ((IBuilder<AnsiSql.AST.SqlAsCorrelationName>)correlationName.Builder)?.Build() ?? correlationName.Value,
                Comments);
                }
                catch (ArgumentNullException mnne)
                {
                    // A null required member surfaces here from the node's own checks and is
                    // turned into the builder's missing-member exception.
                    throw GetMissingMemberException(mnne);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Read by every constructor so that the static initializer runs before an instance is
        /// used.
        /// </summary>
        private static readonly Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serialized records.
        /// </summary>
        const long uniqueKey = 639276723780775952L;
    }
}

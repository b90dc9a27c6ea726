/*
 * Defines two syntax-tree node types for T-SQL. One is an ORDER bulk option made of a keyword, a
 * left parenthesis, a comma-separated column list and a right parenthesis. The other is an
 * assembly permission-set clause made of WITH, PERMISSION_SET, an equals operator and a level
 * name. Each node keeps its four children in read-only fields and exposes them as four numbered
 * slots in source order. Each can be copied with one member swapped, rebuilt child-by-child
 * through a ReplacerContext, and serialized in the same order it is read back. A nested Builder
 * edits the one replaceable member and produces a new node through TSqlEmit.
 */
namespace Miberia.Transact.Sql.Ast
{
    #pragma warning disable 1591
    
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    using Snowflake.SnowConvert.Testbed.Contracts;
    /// <summary>
    /// Node for an ORDER bulk option; it derives from TSqlBulkOption. When the node is built
    /// through the validating constructors, all four children are non-null.
    /// </summary>
    public class TSqlOrderBulkOption : TSqlBulkOption
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Order;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        /// <summary>
        /// The column list keeps both the column-name elements and the commas between them, so the
        /// node can reproduce the original text.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> Options;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
        /// <summary>
        /// MemberValidation runs inside the constructor initializer so the check happens before
        /// chaining. It either returns true or throws, so the ternary always passes order through
        /// unchanged. The trailing 0 selects the protected overload that assigns the fields without
        /// checking them again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOrderBulkOption(Miberia.AnsiSql.AST.SqlKeyword order, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> options, Miberia.AnsiSql.AST.SqlPunctuator rpar) : 
                this(MemberValidation(order, lpar, options, rpar) ? order : null, lpar, options, rpar, 0)
        {
        }
        /// <summary>
        /// Checks the members in declaration order and reports only the first null one. For
        /// example, if both lpar and rpar are null, the ArgumentNullException carries the parameter
        /// name "Lpar".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword order, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> options, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            string missingMember = order == null ? "Order" : 
                lpar == null ? "Lpar" : 
                options == null ? "Options" : 
                rpar == null ? "Rpar" : null;
            if ((missingMember != null))
            {
                throw new System.ArgumentNullException(missingMember, "TSqlOrderBulkOption must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns the fields without null checks and calls base(0), so no location is attached.
        /// The deserializer calls this overload, so a stream holding null children yields a node
        /// with null fields and no exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOrderBulkOption(Miberia.AnsiSql.AST.SqlKeyword order, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> options, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler) : 
                base(0)
        {
            this.Order = order;
            this.Lpar = lpar;
            this.Options = options;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Same validation as the plain internal constructor, but it forwards the caller's
        /// LocationInfo by reference to the base with isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOrderBulkOption(Miberia.AnsiSql.AST.SqlKeyword order, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> options, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(order, lpar, options, rpar) ? order : null, lpar, options, rpar)
        {
        }
        /// <summary>
        /// Unchecked assignment path for nodes that carry a source location; the validating
        /// internal overload above chains here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOrderBulkOption(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword order, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> options, Miberia.AnsiSql.AST.SqlPunctuator rpar) : 
                base(ref locationInfo, false)
        {
            this.Order = order;
            this.Lpar = lpar;
            this.Options = options;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Leaves all four fields null; the caller decides through isError whether the base marks
        /// the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOrderBulkOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node built from raw atoms; the four structured fields stay null. NodeFactory uses
        /// this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlOrderBulkOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        /// <summary>
        /// Location-only error node: it passes isError as true and leaves every field null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlOrderBulkOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlOrderBulkOption(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        /// <summary>
        /// Returns the same constant as Builder.TypeId, so a node and its builder report the same
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.OrderBulkOption;
            }
        }
        /// <summary>
        /// Maps indexes 0–3 to Order, Lpar, Options and Rpar in source order. Options fills the
        /// slot through the sequence's own Fill, not slot.Fill, because it is a list rather than a
        /// single node. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Order);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return this.Options.Fill(ref slot);
                case 3:
                    return slot.Fill(this.Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases handled in GetSlot; a walker that loops from 0 to
        /// SlotCount - 1 never reaches the default branch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
        public const string NodeName = "OrderBulkOption";
        /// <summary>
        /// Created on the first read of Factory and cached for every later call.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TSqlOrderBulkOption, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Only Options can be replaced. Passing null keeps the current list, so Copy cannot clear
        /// it. The other three tokens are reused. The result comes from TSqlEmit.Instance, and
        /// TrackCopy then records the source–copy link using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlOrderBulkOption Copy(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlOrderBulkOption result = TSqlEmit.Instance.CreateOrderBulkOption(this.Order, this.Lpar, options ?? this.Options, this.Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Every child, including the column sequence, is passed through ctx.Apply, and a new node
        /// is emitted from the results. The original node is not modified.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateOrderBulkOption(ctx.Apply(this.Order), ctx.Apply(this.Lpar), ctx.Apply(this.Options), ctx.Apply(this.Rpar));
        }
        /// <summary>
        /// Connects the generic Factory to this type. It produces error nodes from a location or
        /// from raw text, and it wraps an existing node in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlOrderBulkOption, Builder>
        {
            protected override TSqlOrderBulkOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TSqlOrderBulkOption(ref location);
            }
            protected override TSqlOrderBulkOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlOrderBulkOption(text);
            }
            public override Builder CreateBuilder(TSqlOrderBulkOption node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; the Key property identifies this node
        /// type's records.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlOrderBulkOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// The write order must match the read order in CreateObject: Order, Lpar, Options,
            /// Rpar. The sequence writes itself, and Sequence.Read restores it.
            /// </summary>
            protected override void WriteChildren(TSqlOrderBulkOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Order);
                ctx.Write(node.Lpar);
                node.Options.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            /// <summary>
            /// Each ctx.Read result is cast to the expected member type, and the unchecked
            /// constructor is used, so no null validation happens on load.
            /// </summary>
            protected override TSqlOrderBulkOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TSqlOrderBulkOption(((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlPunctuator)(ctx.Read())), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), ((Miberia.AnsiSql.AST.SqlPunctuator)(ctx.Read())), 0);
            }
        }
        /// <summary>
        /// Serializer.Key returns this value to tag records of this node type.
        /// </summary>
        private const long uniqueKey = 639276723842118888L;
        /// <summary>
        /// Edits only the column list. The other three tokens come from Origin when a node is
        /// copied, or from TSqlEmit when a new node is made.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlOrderBulkOption>
        {
            /// <summary>
            /// Holds a plain sequence. If optionsBuilder is non-null, it takes priority at build
            /// time.
            /// </summary>
            private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> options;
            private Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> optionsBuilder;
            /// <summary>
            /// With an origin, the builder starts from the origin's column list; without one,
            /// options stays null until it is set.
            /// </summary>
            public Builder(TSqlOrderBulkOption origin = default(TSqlOrderBulkOption)) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.options = origin.Options;
                }
            }
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.OrderBulkOption;
                }
            }
            /// <summary>
            /// Created on first access from the current options, so edits made through it start
            /// from the list that exists at that moment.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> OptionsBuilder
            {
                get
                {
                    return this.optionsBuilder ?? (this.optionsBuilder = this.CreateSequenceBuilder(this.options));
                }
            }
            public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> Options
            {
                get
                {
                    return this.options;
                }
                // Discards any sequence builder so that the assigned list is the one BuildImpl
                // uses. SetModified marks the builder as changed.
                set
                {
                    this.options = value;
                    base.SetModified();
                    this.optionsBuilder = null;
                }
            }
            /// <summary>
            /// With an origin, copies it and substitutes the built or assigned list. Without one,
            /// it asks TSqlEmit.OrderBulkOption for a fresh node from the list and the builder's
            /// Comments. An ArgumentNullException from that call is turned into the builder's
            /// missing-member exception.
            /// </summary>
            protected override TSqlOrderBulkOption BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy((this.optionsBuilder?.Build()) ?? this.options, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TSqlEmit.Instance.OrderBulkOption((this.optionsBuilder?.Build()) ?? this.options, this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Node for an assembly permission-set clause. When it is built through the validating
    /// constructors, all four children are non-null.
    /// </summary>
    public class TSqlAssemblyPermissionSet : TSqlCompound
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword With;
        /// <summary>
        /// Typed as the T-SQL keyword class, while With is the ANSI SQL keyword type.
        /// </summary>
        public readonly TSqlKeyword Permission_Set;
        public readonly Miberia.AnsiSql.AST.SqlOperator Equal;
        public readonly Miberia.AnsiSql.AST.SqlName Level;
        /// <summary>
        /// Validates inside the initializer, then chains with 0 to the overload that assigns the
        /// fields without checking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAssemblyPermissionSet(Miberia.AnsiSql.AST.SqlKeyword @with, TSqlKeyword permission_Set, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName level) : 
                this(MemberValidation(@with, permission_Set, equal, level) ? @with : null, permission_Set, equal, level, 0)
        {
        }
        /// <summary>
        /// Checks With, Permission_Set, Equal and Level in that order and names only the first null
        /// one. For example, if equal and level are both null, ParamName is "Equal".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @with, TSqlKeyword permission_Set, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName level)
        {
            string missingMember = @with == null ? "With" : 
                permission_Set == null ? "Permission_Set" : 
                equal == null ? "Equal" : 
                level == null ? "Level" : null;
            if ((missingMember != null))
            {
                throw new System.ArgumentNullException(missingMember, "TSqlAssemblyPermissionSet must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Unchecked assignment with no location attached; the deserializer uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAssemblyPermissionSet(Miberia.AnsiSql.AST.SqlKeyword @with, TSqlKeyword permission_Set, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName level, int __filler) : 
                base(0)
        {
            this.With = @with;
            this.Permission_Set = permission_Set;
            this.Equal = equal;
            this.Level = level;
        }
        /// <summary>
        /// Validating constructor that also forwards the LocationInfo to the base as a non-error
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAssemblyPermissionSet(Miberia.AnsiSql.AST.SqlKeyword @with, TSqlKeyword permission_Set, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName level, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(@with, permission_Set, equal, level) ? @with : null, permission_Set, equal, level)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlAssemblyPermissionSet(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @with, TSqlKeyword permission_Set, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName level) : 
                base(ref locationInfo, false)
        {
            this.With = @with;
            this.Permission_Set = permission_Set;
            this.Equal = equal;
            this.Level = level;
        }
        /// <summary>
        /// Leaves the four fields null; the base receives the caller's isError flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAssemblyPermissionSet(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlAssemblyPermissionSet(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        /// <summary>
        /// Error node at a location; every member stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAssemblyPermissionSet(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlAssemblyPermissionSet(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.AssemblyPermissionSet;
            }
        }
        /// <summary>
        /// All four children are single nodes, so each slot is filled directly. Indexes outside 0–3
        /// throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.With);
                case 1:
                    return slot.Fill(this.Permission_Set);
                case 2:
                    return slot.Fill(this.Equal);
                case 3:
                    return slot.Fill(this.Level);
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
        public const string NodeName = "AssemblyPermissionSet";
        private static NodeFactory factory;
        /// <summary>
        /// Lazily creates the NodeFactory, the same way as the ORDER option node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TSqlAssemblyPermissionSet, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Only Level can be replaced. A null argument, which is the default, keeps the current
        /// Level. The keyword tokens and the operator are reused, and the copy is recorded through
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAssemblyPermissionSet Copy(Miberia.AnsiSql.AST.SqlName level = default(Miberia.AnsiSql.AST.SqlName), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlAssemblyPermissionSet result = TSqlEmit.Instance.CreateAssemblyPermissionSet(this.With, this.Permission_Set, this.Equal, level ?? this.Level);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateAssemblyPermissionSet(ctx.Apply(this.With), ctx.Apply(this.Permission_Set), ctx.Apply(this.Equal), ctx.Apply(this.Level));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlAssemblyPermissionSet, Builder>
        {
            protected override TSqlAssemblyPermissionSet CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TSqlAssemblyPermissionSet(ref location);
            }
            protected override TSqlAssemblyPermissionSet CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlAssemblyPermissionSet(text);
            }
            public override Builder CreateBuilder(TSqlAssemblyPermissionSet node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlAssemblyPermissionSet>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Writes the four children in slot order; CreateObject reads them back in the same
            /// sequence.
            /// </summary>
            protected override void WriteChildren(TSqlAssemblyPermissionSet node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Permission_Set);
                ctx.Write(node.Equal);
                ctx.Write(node.Level);
            }
            protected override TSqlAssemblyPermissionSet CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The casts assume the stream order With, Permission_Set, Equal, Level that
                // WriteChildren produces.
                return new TSqlAssemblyPermissionSet(((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), ((TSqlKeyword)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlOperator)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlName)(ctx.Read())), 0);
            }
        }
        private const long uniqueKey = 639283858058533910L;
        /// <summary>
        /// Edits only Level. The member can hold either a finished name node or a child builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlAssemblyPermissionSet>
        {
            /// <summary>
            /// A member slot rather than a plain field, so the builder methods below can store a
            /// value or a nested builder in it.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> level;
            public Builder(TSqlAssemblyPermissionSet origin = default(TSqlAssemblyPermissionSet)) : 
                    base(origin)
            {
                // With an origin, the slot is seeded with the origin's Level; otherwise it starts
                // empty.
                if ((origin != null))
                {
                    this.level.Value = origin.Level;
                }
            }
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.AssemblyPermissionSet;
                }
            }
            public Miberia.AnsiSql.AST.SqlName Level
            {
                get
                {
                    return this.level.Value;
                }
                // Rejects null with an ArgumentNullException. Passing the builder to SetValue lets
                // the member record the change against it.
                set
                {
                    this.level.SetValue(value ?? throw new System.ArgumentNullException("value", "Level value can\'t be null."), this);
                }
            }
            /// <summary>
            /// Gets a builder for the Level member from the supplied factory through the shared
            /// GetBuilder helper, which operates on the level member by reference.
            /// </summary>
            public TBuilder GetLevelBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.level);
            }
            /// <summary>
            /// Stores a nested builder in place of a finished Level value.
            /// </summary>
            public void SetLevelBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.level.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy reaches the level field by reference, so code holding the proxy can read
            /// or replace Level without knowing this builder type.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetLevelSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.level);
            }
            /// <summary>
            /// GetValue supplies Level from the member slot. With an origin, the result is a
            /// tracked copy; otherwise a new clause comes from TSqlEmit with the Comments. A
            /// null-argument failure becomes the builder's missing-member exception.
            /// </summary>
            protected override TSqlAssemblyPermissionSet BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.level.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TSqlEmit.Instance.AssemblyPermissionSet(this.level.GetValue(), this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}

/*
 * Represents a DB2 tablespace definition as an immutable syntax-tree node that holds a required
 * tablespace name and an optional database option. The internal constructors null-check the name
 * before they delegate to protected constructors that only assign fields. The serializer and the
 * error paths call those protected constructors directly. Tree walkers read the two members
 * through GetSlot in a fixed order, and the nested Serializer writes and reads them in that same
 * order. Changes go through the Builder, Copy or Replace, and each of these makes a new node
 * through Db2Emit.Instance instead of changing this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Visitor;

namespace Miberia.DB2.Sql.Ast
{
    ///<summary>
    ///Text := 'DDL_TablespaceDefinition'
    ///</summary>
    public class Db2TablespaceDefinition : Db2Compound
    {
        /// <summary>
        /// Slot 0 always belongs to this member, whether or not the option holds a value.
        /// </summary>
        public readonly Option<Db2TablespaceDatabaseOption> DatabaseOption;

        /// <summary>
        /// Required: the internal constructors and the builder setter both reject null for it.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlName TablespaceName;

        public const string NodeName = "TablespaceDefinition";


        /// <summary>
        /// Returns true or throws, so it can sit inside a constructor-chaining argument and run
        /// before the chained constructor body; for a null name the ArgumentNullException names the
        /// member "TablespaceName".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
                                  Miberia.AnsiSql.AST.SqlName tablespaceName
        )
        {
            {
                var argumentName = tablespaceName == null ? "TablespaceName" : null;
                if (argumentName != null)
                    throw new System.ArgumentNullException(argumentName, 
                    "Db2TablespaceDefinition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validates the name, then delegates to the filler overload, which assigns the fields
        /// without any check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2TablespaceDefinition(Option<Db2TablespaceDatabaseOption> databaseOption, Miberia.AnsiSql.AST.SqlName tablespaceName) : this(MemberValidation(tablespaceName) ? databaseOption : default, tablespaceName, 0) { }

        /// <summary>
        /// Runs the same validation but keeps the source location, and delegates to the overload
        /// that marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2TablespaceDefinition(Option<Db2TablespaceDatabaseOption> databaseOption, Miberia.AnsiSql.AST.SqlName tablespaceName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tablespaceName) ? databaseOption : default, tablespaceName) { }

        /// <summary>
        /// Assigns fields with no null check; the extra int only keeps this signature apart from
        /// the internal two-argument one, and the serializer calls it directly, so deserialized
        /// values skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2TablespaceDefinition(
            Option<Db2TablespaceDatabaseOption> databaseOption,
            Miberia.AnsiSql.AST.SqlName tablespaceName,
            int __filler) // __filler is added to workaround the type erased issue
            : base(0)
        {

            this.DatabaseOption = databaseOption;

            this.TablespaceName = tablespaceName;
        }


        /// <summary>
        /// Passes false as the error flag to the base, so nodes made here are regular nodes with a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2TablespaceDefinition(
            ref LocationInfo locationInfo,
            Option<Db2TablespaceDatabaseOption> databaseOption,
            Miberia.AnsiSql.AST.SqlName tablespaceName)
        : base(ref locationInfo, false)
        {

            this.DatabaseOption = databaseOption;

            this.TablespaceName = tablespaceName;
        }

        /// <summary>
        /// Lets derived types choose the error flag; neither member is assigned, so both keep their
        /// default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2TablespaceDefinition(ref LocationInfo locationInfo,bool isError)
                : base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// Error-node constructor that NodeFactory uses for recovered text; both members keep their
        /// default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2TablespaceDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor that NodeFactory uses with a location: it passes true as the
        /// error flag and leaves both members at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2TablespaceDefinition(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2TablespaceDefinition(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Db2Constants.TablespaceDefinition;
            }
        }

        /// <summary>
        /// Exposes members by position for generic traversal: 0 is the database option and 1 is the
        /// tablespace name, and any other index, negative ones included, throws; this must stay in
        /// step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
             // The Option fills the slot itself, so its empty case is handled by Option.Fill and
             // not here.
             if (index == 0)
                 return DatabaseOption.Fill(ref slot);

             if (index == 1)
                 return slot.Fill(TablespaceName);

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

        /// <summary>
        /// Cached NodeFactory, created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2TablespaceDefinition, Builder>
        {

            protected override Db2TablespaceDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new Db2TablespaceDefinition(ref location);
            }
            protected override Db2TablespaceDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2TablespaceDefinition(text);
            }
            public override Builder CreateBuilder(Db2TablespaceDefinition node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<Db2TablespaceDefinition, Db2TablespaceDefinition.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate; Key identifies this node type in serialized data, so
        /// data written under one key no longer maps here if the key changes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2TablespaceDefinition>
        {
            /// <summary>
            /// The unique identifier for nodes of type Db2TablespaceDefinition.
            /// </summary>
            const long uniqueKey = 639276723740205028L;
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the option first and the name second; CreateObject reads them back in that
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(Db2TablespaceDefinition node, SerializerContext ctx)
            {
                node.DatabaseOption.Serialize(ctx);

                ctx.Write(node.TablespaceName);
            }

            /// <summary>
            /// Uses the filler constructor, so a null name read from the stream is not rejected
            /// here.
            /// </summary>
            protected override Db2TablespaceDefinition CreateObject(SerializerContext ctx)
            {
                return new Db2TablespaceDefinition(
                    Option<Db2TablespaceDatabaseOption>.Read(ctx),
                    (Miberia.AnsiSql.AST.SqlName)ctx.Read(),
                    0);
            }
        }
        /// <summary>
        /// Mutable counterpart of the node: each member can hold either a plain value or a nested
        /// builder, and BuildImpl turns them back into a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2TablespaceDefinition>
        {
            private Member<Db2TablespaceDatabaseOption> databaseOption;
            private Member<Miberia.AnsiSql.AST.SqlName> tablespaceName;


            /// <summary>
            /// With an origin, the builder starts from its members; an empty option leaves
            /// databaseOption unset instead of storing an empty value.
            /// </summary>
            public Builder(Db2TablespaceDefinition origin = null) : base(origin)
            {

                if (origin != null)
                {
                    if (origin.DatabaseOption.HasValue)
                        this.databaseOption.Value = origin.DatabaseOption.Value;
                    this.tablespaceName.Value = origin.TablespaceName;

                }
            }
            public override int TypeId => Db2Constants.TablespaceDefinition;

            /// <summary>
            /// Unlike TablespaceName, this setter does no null check of its own.
            /// </summary>
            public Db2TablespaceDatabaseOption DatabaseOption {
                get => this.databaseOption.Value;
                set => this.databaseOption.SetValue(value, this);
            }


            /// <summary>
            /// Passes the factory and the option member to GetBuilder so that the option can be
            /// edited through a nested builder.
            /// </summary>
            public TBuilder GetDatabaseOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2TablespaceDatabaseOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.databaseOption);
            }
            public void SetDatabaseOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2TablespaceDatabaseOption
            {
                this.databaseOption.SetBuilder(builder, this);
            }
            /// <summary>
            /// The lambda returns the field by ref, so edits made through the proxy change this
            /// builder's member directly.
            /// </summary>
            public MemberProxy<Db2TablespaceDatabaseOption> GetDatabaseOptionSlot()
            {
                return CreateMemberProxy<Builder, Db2TablespaceDatabaseOption>(this, b=>ref b.databaseOption);
            }
            public  Miberia.AnsiSql.AST.SqlName TablespaceName {
                get => this.tablespaceName.Value;
                // Null is rejected at once with an ArgumentNullException, so the name stays
                // required even before building.
                set => this.tablespaceName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TablespaceName value can't be null."), this);
            }


            public TBuilder GetTablespaceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.tablespaceName);
            }
            public void SetTablespaceNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.tablespaceName.SetBuilder(builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetTablespaceNameSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, b=>ref b.tablespaceName);
            }


            /// <summary>
            /// With an origin, builds by copying it with the current members and the copy tracker
            /// token; otherwise it creates a new node through Db2Emit; on both paths a nested
            /// option builder takes precedence over a stored value.
            /// </summary>
            protected override Db2TablespaceDefinition BuildImpl()
            {
                if (Origin != null)
                {
                    // Option.New wraps the built or stored option, so the origin's option is
                    // replaced, while Copy keeps the origin's name only when
                    // tablespaceName.GetValue returns null.
                    return Origin.Copy(
                             Option.New<Db2TablespaceDatabaseOption>(
                                 databaseOption.Builder?.Build() 
                                 ?? databaseOption.Value
                            ),
                            tablespaceName.GetValue(),
                            CopyTrackerToken);
                }
                try
                {
                    // Db2Emit takes the name before the option; a missing required member surfaces
                    // as ArgumentNullException and is rethrown through GetMissingMemberException.
                    return Db2Emit.Instance.TablespaceDefinition(
                        tablespaceName.GetValue(),
                        databaseOption.Builder?.Build() ?? databaseOption.Value);
                }
                catch (ArgumentNullException exc) { throw GetMissingMemberException(exc); }
            }
        }


        ///<summary>
        ///Creates a copy of this Db2TablespaceDefinition and replaces the specified members with new values.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public Db2TablespaceDefinition Copy(
            Option<Db2TablespaceDatabaseOption>? databaseOption = default,
            Miberia.AnsiSql.AST.SqlName tablespaceName = default,
            ICopyTrackerTokenSource trackerTokenSource=default)
        {
            // A null databaseOption (the Nullable wrapper, not an empty Option) keeps the current
            // option, and a null tablespaceName keeps the current name; so Copy() with no
            // arguments duplicates the node, and this method cannot clear the name.
            var result = Db2Emit.Instance.CreateTablespaceDefinition(
                databaseOption.HasValue ? databaseOption.Value : this.DatabaseOption,
                tablespaceName ?? this.TablespaceName);
            // Records the new node as a copy of this one, using the given token source.
            this.TrackCopy(result,trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to each member and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateTablespaceDefinition(
                ctx.Apply(this.DatabaseOption),
                ctx.Apply(this.TablespaceName));
        }

    }
}

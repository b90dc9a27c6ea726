using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {
    /// <summary>
    /// Syntax node for the MODIFY NAME = newName option of ALTER DATABASE; all four parts are
    /// required, and only NewDatabaseName can be changed through Copy or the Builder.
    /// </summary>
    public class TSqlModifyDatabaseName : TSqlCompound, ITSqlAlterDatabaseOptions {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Modify;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Name;
        public readonly Miberia.AnsiSql.AST.SqlOperator Equal;
        public readonly Miberia.AnsiSql.AST.SqlName NewDatabaseName;
        public const string NodeName = "ModifyDatabaseName";
        
        /// <summary>
        /// Validation runs inside the chained constructor argument, so a null part throws before
        /// any field is assigned; the ternary never yields null because MemberValidation returns
        /// true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlModifyDatabaseName(Miberia.AnsiSql.AST.SqlKeyword modify, Miberia.AnsiSql.AST.SqlKeyword name, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName newDatabaseName) : this(MemberValidation(modify, name, equal, newDatabaseName) ? modify : null, name, equal, newDatabaseName, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword modify, Miberia.AnsiSql.AST.SqlKeyword name, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName newDatabaseName) {
            // Names the first null part in declaration order, so with several nulls the exception
            // reports only the earliest of Modify, Name, Equal, NewDatabaseName.
            string argName = modify == null ? "Modify" : name == null ? "Name" : equal == null ? "Equal" : newDatabaseName == null ? "NewDatabaseName" : null;
            if (argName != null) {
                throw new System.ArgumentNullException(argName, "TSqlModifyDatabaseName must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Skips validation; the unused int parameter only tells this overload apart from the
        /// validating one. The serializer relies on it, so deserialized nodes are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlModifyDatabaseName(Miberia.AnsiSql.AST.SqlKeyword modify, Miberia.AnsiSql.AST.SqlKeyword name, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName newDatabaseName, int __filler) : base(0) {
          this.Modify = modify;
          this.Name = name;
          this.Equal = equal;
          this.NewDatabaseName = newDatabaseName;
        }

        /// <summary>
        /// Same validation as the plain constructor, but keeps the source location and marks the
        /// node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlModifyDatabaseName(Miberia.AnsiSql.AST.SqlKeyword modify, Miberia.AnsiSql.AST.SqlKeyword name, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName newDatabaseName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(modify, name, equal, newDatabaseName) ? modify : null, name, equal, newDatabaseName) {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlModifyDatabaseName(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword modify, Miberia.AnsiSql.AST.SqlKeyword name, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName newDatabaseName) : base(ref locationInfo, false) {
            this.Modify = modify;
            this.Name = name;
            this.Equal = equal;
            this.NewDatabaseName = newDatabaseName;
        }

        /// <summary>
        /// Builds a node with no parts; callers must not read the member fields, which stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlModifyDatabaseName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlModifyDatabaseName(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text) {
        }

        /// <summary>
        /// Error node at a location: the base receives true, so all four parts stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlModifyDatabaseName(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlModifyDatabaseName(PlainAtom node) : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return TSqlConstants.ModifyDatabaseName; }
        }

        /// <summary>
        /// Slot order must match SlotCount, the serializer order and Replace; reordering any one of
        /// them breaks slot access and stored data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(this.Modify);
                case 1: return slot.Fill(this.Name);
                case 2: return slot.Fill(this.Equal);
                case 3: return slot.Fill(this.NewDatabaseName);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 4; }
        }

        /// <summary>
        /// Creates error nodes and builders for this type; error nodes come from the location or
        /// raw-text constructors and have no parts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlModifyDatabaseName, TSqlModifyDatabaseName.Builder> {

            protected override TSqlModifyDatabaseName CreateErrorNode(ref LocationInfo location) {
                return new TSqlModifyDatabaseName(ref location);
            }

            protected override TSqlModifyDatabaseName CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) {
                return new TSqlModifyDatabaseName(text);
            }

            public override TSqlModifyDatabaseName.Builder CreateBuilder(TSqlModifyDatabaseName node) {
                return new TSqlModifyDatabaseName.Builder(node);
            }
        }

        /// <summary>
        /// Serializer key for this type; it must stay unique and unchanged, or data written earlier
        /// can no longer be read back.
        /// </summary>
        private const long uniqueKey = 639276723841994741L;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlModifyDatabaseName, TSqlModifyDatabaseName.Builder> Factory {
          // Lazy creation without a lock; a race can make two factories, which is harmless only
          // because NodeFactory has no state.
          get { return factory ?? (factory = new TSqlModifyDatabaseName.NodeFactory()); }
        }

        private static TSqlModifyDatabaseName.NodeFactory factory;

        /// <summary>
        /// Exported through MEF, so it is found by discovery and registered under Key without being
        /// referenced directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlModifyDatabaseName> {
            public override long Key {
                get { return TSqlModifyDatabaseName.uniqueKey; }
            }

            /// <summary>
            /// Write order must match the Read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TSqlModifyDatabaseName node, SerializerContext ctx) {
                ctx.Write(node.Modify);
                ctx.Write(node.Name);
                ctx.Write(node.Equal);
                ctx.Write(node.NewDatabaseName);
            }

            protected override TSqlModifyDatabaseName CreateObject(SerializerContext ctx) {
                return
                    new TSqlModifyDatabaseName(
                        (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(),
                        0);
            }
        }

        /// <summary>
        /// Returns a copy of the current <see cref="TSqlModifyDatabaseName" /> node.
        /// </summary>
        /// <param name="newDatabaseName">The <see cref="SqlName" /> that contains the new name of the database.</param>
        /// <param name="trackerTokenSource">The tracker token source to use in copy.</param>
        /// <returns>Returns the copy of the current <see cref="TSqlModifyDatabaseName" />.</returns>
        [ExcludeFromCodeCoverage]
        public TSqlModifyDatabaseName Copy(
            Miberia.AnsiSql.AST.SqlName newDatabaseName = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null argument keeps the current name, so Copy cannot be used to clear
            // NewDatabaseName.
            var result = TSqlEmit.Instance.CreateModifyDatabaseName(
                this.Modify,
                this.Name,
                this.Equal,
                newDatabaseName ?? this.NewDatabaseName);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return TSqlEmit.Instance.CreateModifyDatabaseName(
                ctx.Apply(Modify),
                ctx.Apply(Name),
                ctx.Apply(Equal),
                ctx.Apply(NewDatabaseName));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlModifyDatabaseName> {
            private Member<Miberia.AnsiSql.AST.SqlName> newDatabaseName;

            public Builder(TSqlModifyDatabaseName origin = null) : base(origin) {
                if (origin != null) {
                    this.newDatabaseName.Value = origin.NewDatabaseName;
                }
            }

            public override int TypeId {
                get { return TSqlConstants.ModifyDatabaseName; }
            }

            /// <summary>
            /// Gets and sets the node stored in the slot NewDatabaseName, updating the member data to represent the new status.
            /// </summary>
            /// <value>The node which is stored into the slot NewDatabaseName.</value>
            public Miberia.AnsiSql.AST.SqlName NewDatabaseName {
                get { return this.newDatabaseName.Value; }
                // Null is rejected here so the builder never stores an empty required slot through
                // this setter.
                set { this.newDatabaseName.SetValue(value ?? throw new System.ArgumentNullException("value", "NewDatabaseName value can't be null."), this); }
            }

            /// <summary>
            /// Gets the builder associated to last assigned NewDatabaseName of type <typeparamref name="TBuilder" />. If the NewDatabaseName contains a node of type <typeparamref name="TNode" />, this builder will represent it. An assigned node will be created if neccesary. 
            /// </summary>
            /// <param name="factory">A factory which can create builders of the expected type.</param>
            /// <typeparam name="TNode">The type of the expected node.</typeparam>
            /// <typeparam name="TBuilder">The expected type of the builder that represents the node of NewDatabaseName.</typeparam>
            /// <returns>Returns the same and only instance of the builder type <typeparamref name="TBuilder" /> of the assigned node of type <typeparamref name="TNode" />
            /// that represents the last issued builder for the NewDatabaseName.</returns>
            public TBuilder GetNewDatabaseNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.newDatabaseName);
            }

            /// <summary>
            /// Sets the the NewDatabaseName node to inherit from the given builder. This give an special behavior, where NewDatabaseName node will be builded from the current status of the given builder.
            /// </summary>
            /// <param name="builder">A builder of the given type of the node that NewDatabaseName must have.</param>
            /// <typeparam name="TNode">The type of the node that is expected to exist in the slot NewDatabaseName.</typeparam>
            public void SetNewDatabaseNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName {
                this.newDatabaseName.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlName>)builder, this);
            }

            /// <summary>
            /// Gets a MemberProxy for the "NewDatabaseName" slot.
            /// </summary>
            /// <returns>The current <see cref="Miberia.AnsiSql.AST.SqlName" /> contained by the builder in the slot "NewDatabaseName".</returns>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNewDatabaseNameSlot() {
                return CreateMemberProxy<TSqlModifyDatabaseName.Builder, Miberia.AnsiSql.AST.SqlName>(this, (Builder builder) => ref builder.newDatabaseName);
            }

            /// <summary>
            /// With an origin the node is copied so tracking is kept; without one it is built from
            /// scratch, and a missing NewDatabaseName turns into the builder's missing-member
            /// error.
            /// </summary>
            protected override TSqlModifyDatabaseName BuildImpl() {
                if (this.Origin != null) {
                    return this.Origin.Copy(this.newDatabaseName.GetValue(), this.CopyTrackerToken);
                }
                try {
                    return TSqlEmit.Instance.ModifyDatabaseName(this.newDatabaseName.GetValue(), this.Comments);
                } catch (ArgumentNullException e) {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}

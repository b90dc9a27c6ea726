/*
 * Represents a T-SQL CREATE OR ALTER TRIGGER header as an immutable syntax node with five members:
 * the Create, Or, Alter and Trigger keywords and the trigger name. The internal constructors check
 * for nulls inside the constructor chain, while the protected ones assign fields directly; the
 * error-node overloads leave Or and Alter unset and are reached through the nested NodeFactory.
 * GetSlot lists the members by position in the same order the Serializer writes them and
 * CreateObject reads them, so these three must change together. Edits go through the nested
 * Builder, which tracks only the name and builds either a copy of its origin node or a new node
 * through TSqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

using Builder = Miberia.Transact.Sql.Ast.TSqlCreateOrAlterTriggerStart.Builder;
using Constants = Miberia.Transact.Sql.Ast.TSqlConstants;
using NodeSerializer = Miberia.Transact.Sql.Ast.TSqlCreateOrAlterTriggerStart.Serializer;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Create, Trigger and Name are handed to the SqlCreateTriggerStart base constructor and stored
    /// there; this class holds only Or and Alter.
    /// </summary>
    public class TSqlCreateOrAlterTriggerStart : SqlCreateTriggerStart, ITSqlAst
    {
        #region Node structure definition

        /// <summary>
        /// Or
        /// </summary>
        [Compound.After(nameof(Create))]
        public readonly SqlKeyword Or;

        /// <summary>
        /// Alter
        /// </summary>
        [Compound.After(nameof(Miberia.Transact.Sql.Ast.TSqlCreateOrAlterTriggerStart.Or))]
        public readonly SqlKeyword Alter;
        public const string NodeName = "CreateOrAlterTriggerStart";
        /// <summary>
        /// The constructors read this static field so that the class's static initializer has run,
        /// and with it the read of TSqlLanguageServices.InitToken, before any instance exists.
        /// </summary>
        static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        static NodeFactory factory;
        /// <summary>
        /// Serializer.Key reports this constant, so the serializer's key changes if this value
        /// changes.
        /// </summary>
        const long uniqueKey = 639276723842425227L;

        /// <summary>
        /// A constructor chain cannot run statements before delegating, so validation is folded
        /// into the first argument. MemberValidation either returns true or throws, which means the
        /// null branch of the conditional is never taken and create is always passed through.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlCreateOrAlterTriggerStart(SqlKeyword create, SqlKeyword @or, SqlKeyword alter, SqlKeyword trigger, SqlName name) : this(
            MemberValidation(create, @or, alter, trigger, name) ? create : null, @or, alter, trigger, name, 0)
        {
        }

        /// <summary>
        /// Checks the members in declaration order and names the first null one in the exception.
        /// If both Or and Trigger are null, for example, the exception reports "Or".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword create, SqlKeyword @or, SqlKeyword alter, SqlKeyword trigger, SqlName name)
        {
            // Example: create set, @or null gives paramName "Or"; with all five set, paramName
            // stays null and the method returns true.
            string paramName = create == null ? "Create" :
                @or == null ? "Or" :
                alter == null ? "Alter" :
                trigger == null ? "Trigger" :
                name == null ? "Name" : null;
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "" + "TSqlCreateOrAlterTriggerStart" + " must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing int has no use except to give this overload a signature distinct from the
        /// internal five-argument one. It skips validation, so the deserializer and the validating
        /// constructor can both reach it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlCreateOrAlterTriggerStart(SqlKeyword create, SqlKeyword @or, SqlKeyword alter, SqlKeyword trigger, SqlName name, int __filler) : base(create, trigger, name, 0)
        {
            // Touches the static field so the type's static initialization runs before the
            // instance is used.
            _ = TSqlCreateOrAlterTriggerStart.InitToken;
            this.Or = @or;
            this.Alter = alter;
        }

        /// <summary>
        /// This is the same validate-then-delegate pattern as the first constructor, but it also
        /// passes a source location on to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlCreateOrAlterTriggerStart(SqlKeyword create, SqlKeyword @or, SqlKeyword alter, SqlKeyword trigger, SqlName name, ref LocationInfo locationInfo) : this(ref locationInfo,
            MemberValidation(create, @or, alter, trigger, name) ? create : null,
            @or,
            alter,
            trigger,
            name)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlCreateOrAlterTriggerStart(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword @or, SqlKeyword alter, SqlKeyword trigger, SqlName name) : base(ref locationInfo, create, trigger, name)
        {
            _ = TSqlCreateOrAlterTriggerStart.InitToken;
            this.Or = @or;
            this.Alter = alter;
        }

        /// <summary>
        /// Builds a node that sets no members, so Or and Alter stay null; isError is forwarded to
        /// the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlCreateOrAlterTriggerStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = TSqlCreateOrAlterTriggerStart.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlCreateOrAlterTriggerStart(Sequence<PlainAtom> text) : base(text)
        {
            _ = TSqlCreateOrAlterTriggerStart.InitToken;
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode and always marks the node as an error by passing
        /// true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlCreateOrAlterTriggerStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = TSqlCreateOrAlterTriggerStart.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlCreateOrAlterTriggerStart(PlainAtom node) : base(node)
        {
            _ = TSqlCreateOrAlterTriggerStart.InitToken;
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles; indexes 0 to 4 are valid.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Constants.CreateOrAlterTriggerStart;
            }
        }

        /// <summary>
        /// Slots follow the source order of the keywords: index 0 gives Create and index 2 gives
        /// Alter. An index of 5 or higher, or a negative one, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                {
                    return slot.Fill(this.Create);
                }
                case 1:
                {
                    return slot.Fill(this.Or);
                }
                case 2:
                {
                    return slot.Fill(this.Alter);
                }
                case 3:
                {
                    return slot.Fill(this.Trigger);
                }
                case 4:
                {
                    return slot.Fill(this.Name);
                }
                default:
                {
                    throw new System.ArgumentException("Index out of bounds");
                }
            }
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Created on first access and cached in the static factory field; later calls return the
        /// same instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TSqlCreateOrAlterTriggerStart, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Routes the base class's copy request through Copy, so the copy stays a CREATE OR ALTER
        /// node and keeps its Or and Alter keywords.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlTriggerStart CopyTriggerStart(SqlName name, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(name, trackerTokenSource);
        }

        /// <summary>
        /// Null arguments keep the current values: Copy() reproduces all five members, while
        /// Copy(newName) changes only the name. The four keywords are always reused from this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlCreateOrAlterTriggerStart Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlCreateOrAlterTriggerStart newNode = TSqlEmit.Instance.
                CreateCreateOrAlterTriggerStart(
                this.Create,
                this.Or,
                this.Alter,
                this.Trigger,
                name ?? this.Name
                );
            // Links the new node to this one through trackerTokenSource before returning it.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Passes each of the five members through the replacer context and builds a fresh node
        /// from the results; this node is left unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateCreateOrAlterTriggerStart(ctx.Apply(this.Create), ctx.Apply(this.Or), ctx.Apply(this.Alter), ctx.Apply(this.Trigger), ctx.Apply(this.Name));
        }

        #endregion

        #region Node services

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TSqlLanguageServices.Instance;
            }
        }
        #endregion

        #region NodeFactory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlCreateOrAlterTriggerStart, Builder>
        {
            protected override TSqlCreateOrAlterTriggerStart CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlCreateOrAlterTriggerStart(ref location);
            }

            protected override TSqlCreateOrAlterTriggerStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlCreateOrAlterTriggerStart(text);
            }

            public override Builder CreateBuilder(TSqlCreateOrAlterTriggerStart node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region NodeSerializer

        /// <summary>
        /// The Export attribute publishes this class as an ISerializerDelegate, so a MEF
        /// composition container can discover it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlCreateOrAlterTriggerStart>
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override long Key
            {
                get
                {
                    return TSqlCreateOrAlterTriggerStart.uniqueKey;
                }
            }

            // Added: the first commit's serializer lacks WriteChildren; it writes the members in slot
            // order, as CreateObject reads them back.
            protected override void WriteChildren(TSqlCreateOrAlterTriggerStart node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject and the slot order in
                // GetSlot.
                ctx.Write(node.Create);
                ctx.Write(node.Or);
                ctx.Write(node.Alter);
                ctx.Write(node.Trigger);
                ctx.Write(node.Name);
            }

            protected override TSqlCreateOrAlterTriggerStart CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the five Read calls return Create, Or,
                // Alter, Trigger and Name in the order they were written. The filler overload is
                // used here, so no null check runs on deserialized members.
                return new TSqlCreateOrAlterTriggerStart((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builders

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlCreateOrAlterTriggerStart>
        {
            /// <summary>
            /// Name is the only member this builder can edit; the keywords come from the origin
            /// node when a copy is built.
            /// </summary>
            Member<SqlName> name;

            // Added: the first commit's builder lacks its constructor; it takes the name of the
            // node it edits.
            public Builder(TSqlCreateOrAlterTriggerStart origin = null) : base(origin)
            {
                // With an origin, the builder starts from the origin's name; without one, the name
                // is unset until it is assigned.
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get
                {
                    return Constants.CreateOrAlterTriggerStart;
                }
            }

            public SqlName Name
            {
                get
                {
                    return this.name.Value;
                }

                set
                {
                    // Null is rejected with an ArgumentNullException naming "value"; any other
                    // name is stored and this builder is passed along with it.
                    this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a child builder for the name slot through the base GetBuilder, which
            /// receives the member by reference so it can update the field in place.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The static lambda returns a reference to the builder's field, so the proxy reads
                // and writes that field without capturing this builder.
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.name);
            }

            protected override TSqlCreateOrAlterTriggerStart BuildImpl()
            {
                // With an origin, the result is a copy of it that takes the current name and the
                // copy tracker token.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.name.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.
                        CreateOrAlterTriggerStart(
                            this.name.GetValue(),
                            this.Comments
                        );
                }
                catch (ArgumentNullException exc)
                {
                    // When a required member is missing, the ArgumentNullException is turned into
                    // the builder's missing-member exception.
                    throw GetMissingMemberException(exc);
                }
            }
        }
        #endregion
    }
}

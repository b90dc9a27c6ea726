/*
 * Models one DB2 ALTER TABLE action that carries a single compress clause as a read-only syntax
 * node, and supplies what the shared AST framework expects of it. The Copy, Replace and Builder
 * paths all create new nodes through Db2Emit. The constructors either check the one member or
 * build error nodes from a location or from raw text. Generic traversal sees the member as slot 0
 * of a single slot. A nested Serializer writes and reads that member under a fixed key, and a
 * nested Builder holds it in mutable form until BuildImpl emits a node.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2AlterTableCompress : SqlAlterTableAction, IDb2Ast, IAst, IVisitable<IAst>, ILocatable
    {
        /// <summary>
        /// Every constructor reads this field, so Db2LanguageServices.InitToken is evaluated before
        /// any node of this type exists, whichever constructor is used.
        /// </summary>
        private static readonly Nil InitToken = Db2LanguageServices.InitToken;

        private static Db2AlterTableCompress.NodeFactory factory = null;

        /// <summary>
        /// Set only by the non-error constructors, so it stays null on nodes built from a bare
        /// location or from text.
        /// </summary>
        public readonly Db2CompressClause Value;

        #region Constructor
        

        
        /// <summary>
        /// Checks the member first and then chains to the unchecked constructor, so a null clause
        /// throws before the base constructor runs.
        /// </summary>
        internal Db2AlterTableCompress(Db2CompressClause value)
            : this(MemberValidation(value) ? value : null, 0)
        {}

        /// <summary>
        /// Returns true only so the check can sit inside the constructor-chaining expression; it
        /// throws on null, so the null branch of that conditional is never taken.
        /// </summary>
        private static bool MemberValidation(Db2CompressClause value)
        {
            if (value == null)
                throw new ArgumentNullException("Value", "Db2AlterTableCompress must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only keeps this signature apart from the internal one-argument
        /// constructor; the serializer calls it directly and so skips MemberValidation.
        /// </summary>
        protected Db2AlterTableCompress(Db2CompressClause value , int __filler)
            : base(0)
        {
            _ = InitToken;
            Value = value;
        }

        internal Db2AlterTableCompress(Db2CompressClause value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(value) ? value : null)
        {}

        protected Db2AlterTableCompress(ref LocationInfo locationInfo, Db2CompressClause value)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Value = value;
        }

        /// <summary>
        /// Passes isError through to the base, and Value is never assigned, so it stays null.
        /// </summary>
        protected Db2AlterTableCompress(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        protected internal Db2AlterTableCompress(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error; NodeFactory.CreateErrorNode uses it for a parse
        /// failure at a known location.
        /// </summary>
        protected internal Db2AlterTableCompress(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected Db2AlterTableCompress(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion
        
        #region Node Implementation
        protected override int AstType { get { return Db2Constants.AlterTableCompress; } }
        /// <summary>
        /// Slot 0 is the compress clause, and any other index throws; this must agree with
        /// SlotCount, which reports 1.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Value);
            throw new System.ArgumentException("Index out of bounds");
        }
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        #endregion

        #region NodeBuilder
        #region Builder Constructor
        /// <summary>The factory instance associated with this AST node type.</summary>
        public static Factory<Db2AlterTableCompress, Db2AlterTableCompress.Builder> Factory
        {
            // Created on first access and then reused from the static field.
            get { return Db2AlterTableCompress.factory ?? (Db2AlterTableCompress.factory = new Db2AlterTableCompress.NodeFactory()); }
        }

        /// <summary>Creates a copy of the current node with the option of changing any slot value.</summary>
        public Db2AlterTableCompress Copy(Db2YesNoKeyword yesNo = null, System.Nullable<Option<Db2StaticAdaptiveKeyword>> staticAdaptive = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The yes/no and static/adaptive arguments are forwarded to the clause's own Copy, and
            // the copied clause is wrapped in a new node by Db2Emit.
            Db2AlterTableCompress newNode = Db2Emit.Instance.CreateAlterTableCompress(this.Value.Copy(yesNo, staticAdaptive, trackerTokenSource));
            // Hands the original and the new node, with the optional token source, to TrackCopy
            // before the copy is returned.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        #endregion

        #region Replace Implementation
        /// <summary>Replaces children compounds stored in the ReplacerContext.</summary>
        /// <param name="ctx">The context used to replace the children.</param>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, and the node is rebuilt from what
            // it returns.
            return Db2Emit.Instance.CreateAlterTableCompress(ctx.Apply<Db2CompressClause>(this.Value));
        }
        #endregion

        public override LanguageServices Services
        {
            get { return Db2LanguageServices.Instance; }
        }
        
        #region NodeFactory
        private class NodeFactory : Factory<Db2AlterTableCompress, Db2AlterTableCompress.Builder>
        {
            protected override Db2AlterTableCompress CreateErrorNode(ref LocationInfo location)
            {
                return new Db2AlterTableCompress(ref location);
            }

            protected override Db2AlterTableCompress CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterTableCompress(text);
            }

            public override Db2AlterTableCompress.Builder CreateBuilder(Db2AlterTableCompress node)
            {
                return new Db2AlterTableCompress.Builder(node);
            }
        }
        #endregion
        #endregion
        
        public const string NodeName = "AlterTableCompress";
        private const long uniqueKey = 639276723739996680L;
        /// <summary>
        /// The MEF export lets composition discover this serializer as an ISerializerDelegate.
        /// </summary>
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2AlterTableCompress>
        {
            /// <summary>Access the serialization key.</summary>
            public override long Key { get { return Db2AlterTableCompress.uniqueKey; } }
            /// <summary>Writes the compound children.</summary>
            protected override void WriteChildren(Db2AlterTableCompress node, SerializerContext ctx)
            {
                ctx.Write(node.Value);
            }
            /// <summary>Creates an instance of the specified type during deserialization.</summary>
            /// <returns>an instance of the class T, with no members or children set.</returns>
            protected override Db2AlterTableCompress CreateObject(SerializerContext ctx)
            {
                // Reads the clause back in the order WriteChildren wrote it and uses the filler
                // constructor, so no null check is run on deserialized data.
                return new Db2AlterTableCompress((Db2CompressClause)ctx.Read(), 0);
            }
        }

        public class Builder : CompoundBuilder<Db2AlterTableCompress>
        {
            private Member<Db2CompressClause> value;

            /// <summary>
            /// With an origin, the builder starts from the origin's clause; without one, the member
            /// is left unset until assigned.
            /// </summary>
            public Builder(Db2AlterTableCompress origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId { get { return Db2Constants.AlterTableCompress; } }
            

            /// <summary>
            /// Value of the <see cref="compress clause" /> for this
            /// <see cref="alter table compress" />.
            /// </summary>
            public Db2CompressClause Value
            {
                get
                {
                    return this.value.Value;
                }
                set
                {
                    // The throw expression rejects null before SetValue runs, so the member is
                    // never cleared through this setter.
                    this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
                }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2CompressClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the clause slot, obtained through the base builder's
                // GetBuilder with a reference to the member.
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Db2CompressClause
            {
                this.value.SetBuilder<TNode>(builder, this);
            }

            public MemberProxy<Db2CompressClause> GetValueSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own member
                // field, not a copy of it.
                return CreateMemberProxy(this, builder => ref builder.value);
            }

            protected override Db2AlterTableCompress BuildImpl()
            {
                try
                {
                    // Any ArgumentNullException from reading the member or emitting the node is
                    // rethrown as the exception that GetMissingMemberException builds from it.
                    return Db2Emit.Instance.AlterTableCompress(this.value.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw base.GetMissingMemberException(e);
                }
            }
        }
    }
}

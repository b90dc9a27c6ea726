/*
 * Models one DB2 ALTER TABLE data-capture action as a read-only syntax node, with a required
 * data-capture member and an optional include member held in an Option. Db2Emit creates the nodes
 * for the Copy, Replace and Builder paths. The constructors check only the required member and
 * leave both fields unassigned on error nodes. Traversal sees the required member as slot 0 and
 * the optional one as slot 1. The nested Serializer writes them in that order and reads them back
 * in the same order. The nested Builder keeps both members mutable, and when it was started from
 * an existing node it builds through that node's Copy.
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
    public class Db2AlterTableDataCapture : SqlAlterTableAction, IDb2Ast, IAst, IVisitable<IAst>, ILocatable
    {
        /// <summary>
        /// Every constructor reads this field, so Db2LanguageServices.InitToken is evaluated before
        /// any node of this type exists.
        /// </summary>
        private static readonly Nil InitToken = Db2LanguageServices.InitToken;

        private static Db2AlterTableDataCapture.NodeFactory factory = null;

        /// <summary>
        /// Required member; it is checked against null in the validating constructors and is null
        /// only on error nodes.
        /// </summary>
        public readonly Db2DataCapture Data;
        /// <summary>
        /// Optional member; unlike Data, no constructor checks it.
        /// </summary>
        public readonly Option<Db2IncludeLongVarColumns> Include;

        #region Constructor
        

        
        /// <summary>
        /// Only data is checked; include is passed on unchanged to the unchecked constructor.
        /// </summary>
        internal Db2AlterTableDataCapture(Db2DataCapture data, Option<Db2IncludeLongVarColumns> include)
            : this(MemberValidation(data) ? data : null, include, 0)
        {}

        /// <summary>
        /// Returns true so it can be used inside the chaining conditional; it throws first on null,
        /// so the null branch is never taken.
        /// </summary>
        private static bool MemberValidation(Db2DataCapture data)
        {
            if (data == null)
                throw new ArgumentNullException("Data", "Db2AlterTableDataCapture must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing int only keeps this overload apart from the internal two-argument one; the
        /// serializer calls it and bypasses validation.
        /// </summary>
        protected Db2AlterTableDataCapture(Db2DataCapture data , Option<Db2IncludeLongVarColumns> include , int __filler)
            : base(0)
        {
            _ = InitToken;
            Data = data;
            Include = include;
        }

        internal Db2AlterTableDataCapture(Db2DataCapture data, Option<Db2IncludeLongVarColumns> include, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(data) ? data : null, include)
        {}

        protected Db2AlterTableDataCapture(ref LocationInfo locationInfo, Db2DataCapture data, Option<Db2IncludeLongVarColumns> include)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Data = data;
            Include = include;
        }

        /// <summary>
        /// Neither Data nor Include is assigned here, so both keep their default values.
        /// </summary>
        protected Db2AlterTableDataCapture(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        protected internal Db2AlterTableDataCapture(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always an error node; NodeFactory uses it when only a location is known.
        /// </summary>
        protected internal Db2AlterTableDataCapture(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected Db2AlterTableDataCapture(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion
        
        #region Node Implementation
        protected override int AstType { get { return Db2Constants.AlterTableDataCapture; } }
        /// <summary>
        /// Slot 0 is filled directly from Data, while slot 1 is filled by the Option itself, which
        /// decides how an absent include is reported.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Data);
            if (index == 1)
                return this.Include.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        #endregion

        #region NodeBuilder
        #region Builder Constructor
        /// <summary>The factory instance associated with this AST node type.</summary>
        public static Factory<Db2AlterTableDataCapture, Db2AlterTableDataCapture.Builder> Factory
        {
            get { return Db2AlterTableDataCapture.factory ?? (Db2AlterTableDataCapture.factory = new Db2AlterTableDataCapture.NodeFactory()); }
        }

        /// <summary>Creates a copy of the current node with the option of changing any slot value.</summary>
        public Db2AlterTableDataCapture Copy(Db2DataCapture data = null, System.Nullable<Option<Db2IncludeLongVarColumns>> include = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null data argument keeps this.Data, and a null include keeps this.Include. For
            // example, Copy(include: x) keeps the current Data and replaces only Include.
            Db2AlterTableDataCapture newNode = Db2Emit.Instance.CreateAlterTableDataCapture(data ?? this.Data, include == null ? this.Include : (Option<Db2IncludeLongVarColumns>)include);
            // The new node and the optional token source go to TrackCopy before the copy is
            // returned.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        #endregion

        #region Replace Implementation
        /// <summary>Replaces children compounds stored in the ReplacerContext.</summary>
        /// <param name="ctx">The context used to replace the children.</param>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context, the optional one through the Option
            // overload of Apply, and the node is rebuilt from the results.
            return Db2Emit.Instance.CreateAlterTableDataCapture(ctx.Apply<Db2DataCapture>(this.Data), ctx.Apply<Db2IncludeLongVarColumns>(this.Include));
        }
        #endregion

        public override LanguageServices Services
        {
            get { return Db2LanguageServices.Instance; }
        }
        
        #region NodeFactory
        private class NodeFactory : Factory<Db2AlterTableDataCapture, Db2AlterTableDataCapture.Builder>
        {
            protected override Db2AlterTableDataCapture CreateErrorNode(ref LocationInfo location)
            {
                return new Db2AlterTableDataCapture(ref location);
            }

            protected override Db2AlterTableDataCapture CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterTableDataCapture(text);
            }

            public override Db2AlterTableDataCapture.Builder CreateBuilder(Db2AlterTableDataCapture node)
            {
                return new Db2AlterTableDataCapture.Builder(node);
            }
        }
        #endregion
        #endregion
        
        public const string NodeName = "AlterTableDataCapture";
        private const long uniqueKey = 639276723739998380L;
        /// <summary>
        /// The MEF export makes this serializer discoverable as an ISerializerDelegate.
        /// </summary>
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2AlterTableDataCapture>
        {
            /// <summary>Access the serialization key.</summary>
            public override long Key { get { return Db2AlterTableDataCapture.uniqueKey; } }
            /// <summary>Writes the compound children.</summary>
            protected override void WriteChildren(Db2AlterTableDataCapture node, SerializerContext ctx)
            {
                // Data is written before Include, and CreateObject relies on reading them back in
                // exactly this order.
                ctx.Write(node.Data);
                node.Include.Serialize(ctx);
            }
            /// <summary>Creates an instance of the specified type during deserialization.</summary>
            /// <returns>an instance of the class T, with no members or children set.</returns>
            protected override Db2AlterTableDataCapture CreateObject(SerializerContext ctx)
            {
                // Reads Data and then the Option, and uses the filler constructor, so no null
                // check runs on deserialized data.
                return new Db2AlterTableDataCapture((Db2DataCapture)ctx.Read(), Option<Db2IncludeLongVarColumns>.Read(ctx), 0);
            }
        }

        public class Builder : CompoundBuilder<Db2AlterTableDataCapture>
        {
            private Member<Db2DataCapture> data;
            private Member<Db2IncludeLongVarColumns> include;

            public Builder(Db2AlterTableDataCapture origin = null)
                : base(origin)
            {
                // Copies the origin's members; include is set only when the origin's Option has a
                // value, otherwise that member stays unset.
                if (origin != null)
                {
                    this.data.Value = origin.Data;
                    if (origin.Include.HasValue)
                    {
                        this.include.Value = origin.Include.Value;
                    }
                }
            }

            public override int TypeId { get { return Db2Constants.AlterTableDataCapture; } }
            

            /// <summary>
            /// data of the <see cref="data capture" /> for this
            /// <see cref="alter table data capture" />.
            /// </summary>
            public Db2DataCapture Data
            {
                get
                {
                    return this.data.Value;
                }
                set
                {
                    // Null is rejected by the throw expression before SetValue runs.
                    this.data.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Data value can't be null."), this);
                }
            }

            public TBuilder GetDataBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2DataCapture
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the data slot through GetBuilder, with a reference
                // to the member field.
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.data);
            }

            public void SetDataBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Db2DataCapture
            {
                this.data.SetBuilder<TNode>(builder, this);
            }

            public MemberProxy<Db2DataCapture> GetDataSlot()
            {
                // The ref-returning lambda gives the proxy direct access to this builder's data
                // member.
                return CreateMemberProxy(this, builder => ref builder.data);
            }
            /// <summary>
            /// include of the <see cref="include" /> for this
            /// <see cref="alter table data capture" />.
            /// </summary>
            public Db2IncludeLongVarColumns Include
            {
                get
                {
                    return this.include.Value;
                }
                set
                {
                    // Unlike Data, this setter does not check for null.
                    this.include.SetValue(value, this);
                }
            }

            public TBuilder GetIncludeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2IncludeLongVarColumns
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.include);
            }

            public void SetIncludeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Db2IncludeLongVarColumns
            {
                this.include.SetBuilder<TNode>(builder, this);
            }

            public MemberProxy<Db2IncludeLongVarColumns> GetIncludeSlot()
            {
                // The proxy reads and writes the include member field through the ref-returning
                // lambda.
                return CreateMemberProxy(this, builder => ref builder.include);
            }

            protected override Db2AlterTableDataCapture BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the result is built through the origin's Copy. The include
                    // comes from its child builder when one is set, else from the stored value,
                    // and is wrapped with Option.New before being passed on.
                    return this.Origin.Copy(this.data.GetValue(), Option.New<Db2IncludeLongVarColumns>(this.include.Builder?.Build() ?? this.include.Value), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the include is passed unwrapped to Db2Emit, taken from
                    // the child builder's Build if one is set and otherwise from the stored value.
                    return Db2Emit.Instance.AlterTableDataCapture(this.data.GetValue(), this.include.Builder?.Build() ?? this.include.Value);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from this path is rethrown as the exception that
                    // GetMissingMemberException builds from it.
                    throw base.GetMissingMemberException(e);
                }
            }
        }
    }
}

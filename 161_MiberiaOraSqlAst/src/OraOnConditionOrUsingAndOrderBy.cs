/*
 * Defines two syntax tree node types for Oracle SQL. The first holds either an ON condition or a
 * USING clause. The second is an ORDER BY node that adds an optional SIBLINGS keyword to the ANSI
 * form. Each node checks its members in its internal constructors, exposes its children through
 * numbered slots, and rebuilds itself through OraEmit when it is copied or replaced. A nested
 * Serializer writes the children in slot order and reads them back in the same order, and a nested
 * Builder either edits an existing node by copying its origin or creates a new one through the
 * emitter.
 */
using System;
using System.Linq;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Node whose only child is a Choice between SqlOnCondition and SqlUsing; the Choice itself
    /// records which of the two it holds.
    /// </summary>
    public class OraOnConditionOrUsing : OraCompound
    {
        
        public readonly Choice<SqlOnCondition, SqlUsing> Item;
        
        public const string NodeName = "OnConditionOrUsing";

        /// <summary>
        /// Throws ArgumentNullException naming "Item" when the Choice holds no value, and otherwise
        /// returns true so the check can sit inside a constructor argument expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<SqlOnCondition, SqlUsing> item)
        {
            var name = 
                item.Value == null ? "Item" : null;
            if (name != null)
                throw new ArgumentNullException(name, nameof(OraOnConditionOrUsing) + " must not contain null members.");
            return true;
        }
    
        /// <summary>
        /// MemberValidation runs while the arguments for the chained constructor are evaluated, so
        /// a null Item throws before any base constructor runs. The default branch is never taken,
        /// because the check either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOnConditionOrUsing(Choice<SqlOnCondition, SqlUsing> item) : this(MemberValidation(item) ? item : default, 0) { }

        /// <summary>
        /// Performs the same check as the constructor above, then keeps the supplied location by
        /// way of the ref overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOnConditionOrUsing(Choice<SqlOnCondition, SqlUsing> item, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(item) ? item : default) { }

        /// <summary>
        /// The extra int parameter only gives this constructor a distinct signature that skips
        /// validation; the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOnConditionOrUsing(Choice<SqlOnCondition, SqlUsing> item, int __filler)
            : base(0)
        {
            Item = item;
        }
        
        [ExcludeFromCodeCoverage]
        protected OraOnConditionOrUsing(ref LocationInfo locationInfo, Choice<SqlOnCondition, SqlUsing> item) 
            : base(ref locationInfo, false)
        {
            Item = item;
        }

        /// <summary>
        /// Used for error nodes: isError is passed to the base and Item keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOnConditionOrUsing(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal OraOnConditionOrUsing(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraOnConditionOrUsing(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraOnConditionOrUsing(PlainAtom node)
            : base(node)
        {
        }
        
        /// <summary>
        /// Returns the same id as the Builder's TypeId, so a node and its builder report the same
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.OnConditionOrUsing;
            }
        }

        /// <summary>
        /// Slot 0 is the only child and any other index throws, which matches the SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Item.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Cached factory, created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Zenletia.Common.AST.Factory<OraOnConditionOrUsing, OraOnConditionOrUsing.Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// An item whose Kind equals default means the current Item is kept, so Copy() with no
        /// arguments gives an equal node. The new node is registered through TrackCopy with the
        /// given token source, which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnConditionOrUsing Copy(Choice<SqlOnCondition, SqlUsing> item = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateOnConditionOrUsing(item.Kind == default ? this.Item : item);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Lets the replacer context substitute the Item child, then builds a new node through the
        /// emitter instead of changing this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateOnConditionOrUsing(ctx.Apply<SqlOnCondition, SqlUsing>(this.Item));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraOnConditionOrUsing, OraOnConditionOrUsing.Builder>
        {
            protected override OraOnConditionOrUsing CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraOnConditionOrUsing(ref location);
            }
            protected override OraOnConditionOrUsing CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraOnConditionOrUsing(text);
            }
            public override OraOnConditionOrUsing.Builder CreateBuilder(OraOnConditionOrUsing node)
            {
                return new OraOnConditionOrUsing.Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate; Key returns uniqueKey, which differs from the key of
        /// the OrderBy serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraOnConditionOrUsing>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraOnConditionOrUsing node, SerializerContext ctx)
            {
                node.Item.Serialize(ctx);
            }
            /// <summary>
            /// Reads the Choice written by WriteChildren and uses the unvalidated constructor, so a
            /// stored empty value is not rejected here.
            /// </summary>
            protected override OraOnConditionOrUsing CreateObject(SerializerContext ctx)
            {
                return new OraOnConditionOrUsing(Choice<SqlOnCondition, SqlUsing>.Read(ctx), 0);
            }
        }
        
        private const long uniqueKey = 639276723780695228L;

        /// <summary>
        /// Editor for the node: with an origin it starts from that node's Item, and without one it
        /// builds a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraOnConditionOrUsing>
        {
            private Choice<SqlOnCondition, SqlUsing> item;
            private Zenletia.Common.AST.ChoiceBuilder<SqlOnCondition, SqlUsing> itemBuilder;

            [ExcludeFromCodeCoverage]
            public Builder(OraOnConditionOrUsing origin = null) 
                : base(origin)
            {
                if (origin != null)
                {
                    this.item = origin.Item;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get
                {
                    return OraConstants.OnConditionOrUsing;
                }
            }
            
            /// <summary>
            /// Created on first access from the current item. Later changes go through this builder
            /// until Item is assigned again.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Zenletia.Common.AST.ChoiceBuilder<SqlOnCondition, SqlUsing> ItemBuilder
            {
                get
                {
                    if (this.itemBuilder == null)
                        this.itemBuilder = this.CreateChoiceBuilder<SqlOnCondition, SqlUsing>(this.item);
                    return this.itemBuilder;
                }
            }
    
            [ExcludeFromCodeCoverage]
            public Choice<SqlOnCondition, SqlUsing> Item
            {
                get
                {
                    return this.item;
                }
                // The null check applies only when there is no Origin, so editing an existing node
                // accepts an empty value. Assigning Item drops any pending ItemBuilder so the
                // assigned value is the one used at build time.
                set
                {
                    if (this.Origin == null)
                    {
                        if (value.Value == null)
                            throw new System.ArgumentNullException(nameof(value), "Item value can't be null.");
                    }
                    this.item = value;
                    this.SetModified();
                    this.itemBuilder = null;
                }
            }
            
            /// <summary>
            /// A pending ItemBuilder takes precedence over item, and its result is stored back into
            /// item in both branches.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override OraOnConditionOrUsing BuildImpl()
            {
                // With an origin the result comes from origin.Copy, which links it to the origin
                // through TrackCopy and CopyTrackerToken.
                if (this.Origin != null)
                {
                    var currentOrigin = this.Origin;
                    var itemCopy = this.itemBuilder != null ? this.item = this.itemBuilder.Build() : this.item;
                    return currentOrigin.Copy(itemCopy, this.CopyTrackerToken);
                }
                var emitter = OraEmit.Instance;
                try
                {
                    var itemCopy = this.itemBuilder != null ? this.item = this.itemBuilder.Build() : this.item;
                    return emitter.OnConditionOrUsing(itemCopy
                        );
                }
                catch (ArgumentNullException e)
                {
                    // The emitter reports a missing member as ArgumentNullException; this turns it
                    // into the builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
    
    /// <summary>
    /// ORDER BY clause for Oracle that extends SqlOrderBy with an optional SIBLINGS keyword
    /// following ORDER, as in ORDER SIBLINGS BY.
    /// </summary>
    [Category("Query", true, false)]
    [GrammarElement("ORDER BY", true, false)]
    public class OraOrderBy : SqlOrderBy
    {
        
        [Compound.AfterAttribute("Order")]
        public readonly Option<OraKeyword> Siblings;
        
        public const string NodeName = "OrderBy";

        private static readonly Nil InitToken;

        /// <summary>
        /// Copies OraLanguageServices.InitToken once for the type. Every constructor reads this
        /// field into a discard before it sets its own fields.
        /// </summary>
        static OraOrderBy()
        {
            InitToken = OraLanguageServices.InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        internal OraOrderBy(SqlKeyword order, Option<OraKeyword> siblings, SqlKeyword by,
            Sequence<SqlOrderByValue, SqlComma> columns)
            : this(MemberValidation(order, by, columns) ? order : null, siblings, by, columns, 0)
        {

        }
    
        /// <summary>
        /// Checks Order, By and Columns in that order and reports the first null. For example, with
        /// order set and both by and columns null, the exception names "By". Siblings is an Option
        /// and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword order, SqlKeyword by,
            Sequence<SqlOrderByValue, SqlComma> columns)
        {
            var name = 
                order == null ? "Order" : 
                by == null ? "By" : 
                columns == null ? "Columns" : 
                null;
            if (name != null)
                throw new ArgumentNullException(name, nameof(OraOrderBy) + " must not contain null members.");
            return true;
        }
    
        /// <summary>
        /// Passes 0 on to the base filler constructor; this is the unvalidated path that the
        /// serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOrderBy(SqlKeyword order, Option<OraKeyword> siblings, SqlKeyword by, 
            Sequence<SqlOrderByValue, SqlComma> columns, int __filler)
            : base(order, by, columns, 0)
        {
            _ = InitToken;
            this.Siblings = siblings;
        }
        
        [ExcludeFromCodeCoverage]
        internal OraOrderBy(SqlKeyword order, Option<OraKeyword> siblings, SqlKeyword by,
            Sequence<SqlOrderByValue, SqlComma> columns, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(order, by, columns) ? order : null, siblings, by, columns)
        {

        }
        
        [ExcludeFromCodeCoverage]
        protected OraOrderBy(ref LocationInfo locationInfo, SqlKeyword order, Option<OraKeyword> siblings, SqlKeyword by,
            Sequence<SqlOrderByValue, SqlComma> columns) 
            : base(ref locationInfo, order, by, columns)
        {
            _ = InitToken;
            this.Siblings = siblings;
        }

        [ExcludeFromCodeCoverage]
        protected OraOrderBy(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
    
        [ExcludeFromCodeCoverage]
        protected internal OraOrderBy(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraOrderBy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraOrderBy(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.OrderBy;
            }
        }

        /// <summary>
        /// Slots follow source order: 0 is ORDER, 1 is SIBLINGS, 2 is BY and 3 is the column list.
        /// This must stay consistent with the SlotCount of 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: 
                    return slot.Fill(this.Order);
                case 1:
                    return this.Siblings.Fill(ref slot);
                case 2: 
                    return slot.Fill(this.By);
                case 3:
                    return this.Columns.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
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

        /// <summary>
        /// Cached factory, created on the first read of Factory.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Zenletia.Common.AST.Factory<OraOrderBy, OraOrderBy.Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// A null siblings keeps the current Siblings, true creates a new SIBLINGS keyword, and
        /// false empties it; a null columns keeps the current list. Order and By always come from
        /// this node. For example, Copy(false) on an ORDER SIBLINGS BY node gives ORDER BY with the
        /// same columns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOrderBy Copy(bool? siblings = null, Sequence<SqlOrderByValue, SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Option<OraKeyword> siblingsCopy;
            if (siblings.HasValue)
                siblingsCopy = siblings.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Siblings : Option.Empty;
            else
                siblingsCopy = this.Siblings;
            var copy = OraEmit.Instance.CreateOrderBy(this.Order, siblingsCopy, this.By, columns ?? this.Columns);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the four children, including the optional Siblings, is passed through the
            // replacer context before the node is rebuilt.
            return OraEmit.Instance.CreateOrderBy(ctx.Apply<SqlKeyword>(this.Order), ctx.Apply<OraKeyword>(this.Siblings), ctx.Apply<SqlKeyword>(this.By), ctx.Apply<SqlOrderByValue, SqlComma>(this.Columns));
        }

        /// <summary>
        /// Overrides the base services so that this node reports the Oracle language services.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraOrderBy, OraOrderBy.Builder>
        {
            protected override OraOrderBy CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraOrderBy(ref location);
            }
            protected override OraOrderBy CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraOrderBy(text);
            }
            public override OraOrderBy.Builder CreateBuilder(OraOrderBy node)
            {
                return new OraOrderBy.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraOrderBy>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the children in slot order. CreateObject must read them in exactly this
            /// order, because each read takes the next value from the context.
            /// </summary>
            protected override void WriteChildren(OraOrderBy node, SerializerContext ctx)
            {
                ctx.Write(node.Order);
                node.Siblings.Serialize(ctx);
                ctx.Write(node.By);
                node.Columns.Serialize(ctx);
            }
            protected override OraOrderBy CreateObject(SerializerContext ctx)
            {
                // The casts assume the first and third values read are keywords, matching the two
                // ctx.Write calls in WriteChildren.
                return new OraOrderBy((SqlKeyword)ctx.Read(), Option<OraKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), Sequence<SqlOrderByValue, SqlComma>.Read(ctx), 0);
            }
        }
        
        private const long uniqueKey = 639276723780697080L;

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraOrderBy>
        {
            /// <summary>
            /// SIBLINGS is tracked as bool? rather than an Option: null leaves it unchanged, true
            /// makes it present and false removes it.
            /// </summary>
            private bool? siblings;
            private Sequence<SqlOrderByValue, SqlComma> columns;
            private Zenletia.Common.AST.SequenceBuilder<SqlOrderByValue, SqlComma> columnsBuilder;

            [ExcludeFromCodeCoverage]
            public Builder(OraOrderBy origin = null) 
                : base(origin)
            {
                if (origin != null)
                {
                    // siblings becomes true only when the origin has the keyword; otherwise it
                    // stays null, which Copy treats as keeping the origin's empty Siblings.
                    if (origin.Siblings.HasValue)
                    {
                        this.siblings = origin.Siblings.HasValue;
                    }
                    this.columns = origin.Columns;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get
                {
                    return OraConstants.OrderBy;
                }
            }
            
            [ExcludeFromCodeCoverage]
            public bool? Siblings
            {
                get
                {
                    return this.siblings;
                }
                // Assigning null returns to keeping the origin's Siblings when building from an
                // origin.
                set
                {
                    this.siblings = value;
                    this.SetModified();
                }
            }
    
            [ExcludeFromCodeCoverage]
            public Zenletia.Common.AST.SequenceBuilder<SqlOrderByValue, SqlComma> ColumnsBuilder
            {
                get
                {
                    // Created from the current columns on first access; it stays in use until
                    // Columns is assigned.
                    if (this.columnsBuilder == null)
                        this.columnsBuilder = this.CreateSequenceBuilder<SqlOrderByValue, SqlComma>(this.columns);
                    return this.columnsBuilder;
                }
            }
    
            [ExcludeFromCodeCoverage]
            public Sequence<SqlOrderByValue, SqlComma> Columns
            {
                get
                {
                    return this.columns;
                }
                // Assigning Columns drops any pending ColumnsBuilder so the assigned list is used.
                set
                {
                    this.columns = value;
                    this.SetModified();
                    this.columnsBuilder = null;
                }
            }
            
            [ExcludeFromCodeCoverage]
            protected override OraOrderBy BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A pending ColumnsBuilder wins over columns through ?. and ??; unlike the
                    // other builder, its result is not stored back.
                    return this.Origin.Copy(this.siblings, this.columnsBuilder?.Build() ?? this.columns, this.CopyTrackerToken);
                }
                var emitter = OraEmit.Instance;
                try
                {
                    // Without an origin, the builder passes only siblings, the columns and its
                    // Comments to the emitter; it does not supply Order or By.
                    return emitter.OrderBy(this.siblings, this.columnsBuilder?.Build() ?? this.columns, this.Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
